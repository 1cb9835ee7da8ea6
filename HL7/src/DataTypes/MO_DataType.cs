/*
 * Holds a money amount as two child data types, a quantity and a denomination, and converts it to
 * and from a delimited string. Both parsing constructors hand the input and encoding characters to
 * the base class's DataTypeParser. The overridden Parser fills the two properties by position, and
 * DataTypeToString writes them back in the same order with one separator between them.
 */
using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    /// <summary>
    /// Money
    /// </summary>
    public class MO_DataType : DataType
    {
        private NM_DataType _quantity;
        /// <summary>
        /// Quantity
        /// </summary>
        public NM_DataType quantity{ get { return _quantity; } set { _quantity = value; } }

        private ID_DataType _denomination;
        /// <summary>
        /// Denomination
        /// </summary>
        public ID_DataType denomination{ get { return _denomination; } set { _denomination = value; } }

        /// <summary>
        /// Constructor
        /// </summary>
        public MO_DataType(){}

        /// <summary>
        /// Constructor
        /// </summary>
        public MO_DataType(string str, bool isSubcomponent)
            : base()
        {
            // Without caller-supplied encoding characters, a fresh default array of four
            // characters is used.
            DataTypeParser(str, new char[]{'^', '~', '\\', '&'}, isSubcomponent);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MO_DataType(string str, char[] encodingChars, bool isSubcomponent)
            : base()
        {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }

        /// <summary>
        /// Parser
        /// </summary>
        protected override void Parser(String str, char[] encodingChars, bool isSubComponent)
        {
            // Splits on every encoding character, not on one separator, so with the defaults both
            // "10^USD" and "10&USD" give the pieces "10" and "USD".
            String[] splitComponents = str.Split(encodingChars);
            for (int i = 0; i < splitComponents.Length; i++)
            {
                // Empty pieces are skipped, leaving that property null, and any piece past the
                // second is ignored.
                if (splitComponents[i] != "")
                {
                    if (i == 0)
                    {
                        quantity = new NM_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 1)
                    {
                        denomination = new ID_DataType(splitComponents[i], encodingChars, true);
                    }
                }
            }
        }

        /// <summary>
        /// Returns HL7 string representation of this data type.
        /// </summary>
        protected override String DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder dataType = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            // In subcomponent mode the fields are joined with encodingChars[SUBCOMPONENT_SEPERATOR] instead of
            // encodingChars[COMPONENT_SEPERATOR].
            char component = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];

            // A missing field's separator waits in temp and reaches the output only if a later
            // field is written. For example, quantity "10" with denomination "USD" gives 10,
            // separator, USD; a null quantity gives separator, USD; a null denomination gives just
            // 10; both null give an empty string.
            if (quantity != null)
            {
                temp.Append(quantity.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            if (denomination != null)
            {
                // Adds a separator only when quantity was written; otherwise temp already holds
                // the pending one, so exactly one separator comes before the denomination.
                if (temp.Length == 0) temp.Append(component);
                temp.Append(denomination.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            return dataType.ToString();
        }
    }
}
