/*
 * Holds a repeat interval as a CWE repeat pattern and an ST explicit time interval, parsed from
 * one delimited string and written back. Construction routes the text through the base
 * DataTypeParser to the Parser override. DataTypeToString rebuilds the text from the properties
 * that are not null.
 */
using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    public class RI_DataType : DataType
    {
        private CWE_DataType repeatPatternField;
        private ST_DataType explicitTimeIntervalField;
        public CWE_DataType repeatPattern
        {
            get
            {
                return this.repeatPatternField;
            }
            set
            {
                this.repeatPatternField = value;
            }
        }
        public ST_DataType explicitTimeInterval
        {
            get
            {
                return this.explicitTimeIntervalField;
            }
            set
            {
                this.explicitTimeIntervalField = value;
            }
        }
        public RI_DataType() : base()
        {
        }
        public RI_DataType(string str, bool isSubcomponent) : base()
        {
            // The array is the HL7 default order of component, repetition, escape and subcomponent
            // characters.
            this.DataTypeParser(str, new char[] {'^', '~', '\\', '&'}, isSubcomponent);
        }
        public RI_DataType(string str, char[] encodingChars, bool isSubcomponent) : base()
        {
            // The caller chooses the level: true splits on the subcomponent separator, false on
            // the component separator.
            this.DataTypeParser(str, encodingChars, isSubcomponent);
        }
        /// <summary>
        /// Piece 0 becomes repeatPattern and piece 1 explicitTimeInterval. Further pieces and empty
        /// pieces are ignored. The split uses only the separator for this level, so a nested
        /// repeat pattern joined by the subcomponent separator stays whole at component level.
        /// </summary>
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            string[] components = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            for (int index = 0; index < components.Length; index++)
            {
                if (components[index] != "")
                {
                    // Both children get isSubcomponent true, so any further split inside them uses
                    // the subcomponent separator.
                    if (index == 0)
                        this.repeatPattern = new CWE_DataType(components[index], encodingChars, true);
                    else
                        if (index == 1)
                            this.explicitTimeInterval = new ST_DataType(components[index], encodingChars, true);
                }
            }
        }
        /// <summary>
        /// With both parts set, the result is the pattern's text, then the separator, then the
        /// interval's text. With only the interval it starts with the separator, and with neither
        /// it is an empty string.
        /// </summary>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            System.Text.StringBuilder pending = new System.Text.StringBuilder();
            char separator = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            if (this.repeatPattern != null)
            {
                pending.Append(this.repeatPattern.ToString(encodingChars, true));
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            }
            if (this.explicitTimeInterval != null)
            {
                pending.Append(separator);
                pending.Append(this.explicitTimeInterval.ToString(encodingChars, true));
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            } else {
                // The separator held for a missing interval is never copied into result, so no
                // trailing separator is written.
                pending.Append(separator);
            }
            return result.ToString();
        }
    }
}
