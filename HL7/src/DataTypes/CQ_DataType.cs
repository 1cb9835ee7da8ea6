/*
 * Holds a quantity paired with its units as an NM value and a CWE value, read from one delimited
 * string and written back to one. The constructors pass the text and encoding characters to the
 * base DataTypeParser, and the Parser override fills the two properties. DataTypeToString rebuilds
 * the text from whichever properties are set.
 */
using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    public class CQ_DataType : DataType
    {
        private NM_DataType quantityField;
        private CWE_DataType unitsField;
        public NM_DataType quantity
        {
            get
            {
                return this.quantityField;
            }
            set
            {
                this.quantityField = value;
            }
        }
        public CWE_DataType units
        {
            get
            {
                return this.unitsField;
            }
            set
            {
                this.unitsField = value;
            }
        }
        public CQ_DataType() : base()
        {
        }
        public CQ_DataType(string str, bool isSubcomponent) : base()
        {
            // The array follows the HL7 default order: component, repetition, escape, then
            // subcomponent. This class picks separators out of it through the COMPONENT_SEPERATOR
            // and SUBCOMPONENT_SEPERATOR indexes.
            this.DataTypeParser(str, new char[] {'^', '~', '\\', '&'}, isSubcomponent);
        }
        public CQ_DataType(string str, char[] encodingChars, bool isSubcomponent) : base()
        {
            this.DataTypeParser(str, encodingChars, isSubcomponent);
        }
        /// <summary>
        /// Without the flag the value counts as a component, so Parser splits on the component
        /// separator.
        /// </summary>
        public CQ_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }
        /// <summary>
        /// Piece 0 is the quantity and piece 1 the units. Empty and extra pieces are ignored. Only
        /// this level's separator splits, so units with their own '&amp;' parts reach the CWE
        /// constructor whole.
        /// </summary>
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            string[] components = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            for (int index = 0; index < components.Length; index++)
            {
                if (components[index] != "")
                {
                    // Both parts are built with isSubcomponent true, so any split inside them uses
                    // the subcomponent separator.
                    if (index == 0)
                        this.quantity = new NM_DataType(components[index], encodingChars, true);
                    else
                        if (index == 1)
                            this.units = new CWE_DataType(components[index], encodingChars, true);
                }
            }
        }
        /// <summary>
        /// A separator for an absent part waits in pending and reaches result only when a later
        /// part is written, so trailing empty parts are dropped. With quantity 5 and no units the
        /// result is "5". With only units it is the separator followed by the units text. With
        /// nothing set it is an empty string.
        /// </summary>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            System.Text.StringBuilder pending = new System.Text.StringBuilder();
            char separator = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            if (this.quantity != null)
            {
                pending.Append(this.quantity.ToString(encodingChars, true));
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            }
            if (this.units != null)
            {
                pending.Append(separator);
                pending.Append(this.units.ToString(encodingChars, true));
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            } else {
                // This separator is never appended to result, so a missing unit adds no trailing
                // separator.
                pending.Append(separator);
            }
            return result.ToString();
        }
    }
}
