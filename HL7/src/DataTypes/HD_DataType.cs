/*
 * Holds the three parts of an HD value, each as its own data type object, and converts between
 * them and delimited text. The constructors pass the text and encoding characters to
 * DataTypeParser. Parser splits the text on either the component or the subcomponent separator and
 * builds each non-empty piece as a child parsed in subcomponent mode. DataTypeToString goes the
 * other way: it joins the children with the same separator, chosen by isSubcomponent, and leaves
 * out separators after the last present field, so a parsed value is written back in the same
 * positions.
 */
using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    /// <summary>
    /// Represents the HD (Hierarchic Designator) HL7 Data Type.
    /// </summary>
    public class HD_DataType : DataType
    {
        private HL7.DataTypes.IS_DataType _namespaceId;
        private HL7.DataTypes.ST_DataType _universalId;
        private HL7.DataTypes.ID_DataType _universalIdType;

        public HL7.DataTypes.IS_DataType namespaceId
        {
            get
            {
                return this._namespaceId;
            }
            set
            {
                this._namespaceId = value;
            }
        }

        public HL7.DataTypes.ST_DataType universalId
        {
            get
            {
                return this._universalId;
            }
            set
            {
                this._universalId = value;
            }
        }

        public HL7.DataTypes.ID_DataType universalIdType
        {
            get
            {
                return this._universalIdType;
            }
            set
            {
                this._universalIdType = value;
            }
        }

        public HD_DataType() : 
                base()
        {
        }

        /// <summary>
        /// Parses with a fixed default encoding array instead of one taken from a message.
        /// </summary>
        public HD_DataType(string str, bool isSubcomponent) 
        {
            this.DataTypeParser(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent);
        }

        public HD_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            this.DataTypeParser(str, encodingChars, isSubcomponent);
        }
        /// <summary>
        /// Chains to the three-argument constructor with isSubcomponent false, so the text is split
        /// on the component separator.
        /// </summary>
        public HD_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }

        /// <summary>
        /// Splits on this level's separator. Index 0 is namespaceId, 1 is universalId and 2 is
        /// universalIdType, so "LAB&amp;1.2.3&amp;ISO" parsed as a subcomponent fills all three.
        /// Pieces past index 2 are ignored.
        /// </summary>
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            string[] componentStr;
            componentStr = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            for (int i = 0; i < componentStr.Length; i++)
            {
                // An empty piece leaves its field as it was (null on a new object), which is how
                // the empty middle position of "LAB&&ISO" stays absent.
                if (!((componentStr[i] == "")))
                {
                    if (i == 0)
                        this.namespaceId = new IS_DataType(componentStr[i], encodingChars, true);
                    else if (i == 1)
                        this.universalId = new ST_DataType(componentStr[i], encodingChars, true);
                    else if (i == 2)
                        this.universalIdType = new ID_DataType(componentStr[i], encodingChars, true);
                }
            }
        }

        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder value = new StringBuilder();
            // component holds separators owed by absent fields until a later present field flushes
            // them into value; separators still pending at the end are dropped, so trailing empty
            // fields leave nothing behind.
            StringBuilder component = new StringBuilder();
            char componentSep = ((isSubcomponent) ? 
                        encodingChars[SUBCOMPONENT_SEPERATOR] : 
                        encodingChars[COMPONENT_SEPERATOR]);
            // The first field has no leading separator, so nothing is queued when it is null.
            if (!((namespaceId == null)))
            {
                component.Append(namespaceId.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            if (!((universalId == null)))
            {
                component.Append(componentSep);
                component.Append(universalId.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                // Queues the separator for the absent universalId: with only "LAB" and "ISO" set
                // and '&' as separator, component becomes "&" here and "&&ISO" below, giving
                // "LAB&&ISO".
                component.Append(componentSep);
            }
            if (!((universalIdType == null)))
            {
                component.Append(componentSep);
                component.Append(universalIdType.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            // With every field null this returns an empty string.
            return value.ToString();
        }
    }
}
