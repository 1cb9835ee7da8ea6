/*
 * Holds a monetary amount and a charge code as nested components and converts them to and from
 * delimited text. The parser cuts the text once at this level's separator and builds each
 * non-empty piece in subcomponent mode, with the amount at position 0 and the charge code at
 * position 1. The writer joins the rendered components with that separator, writing a separator
 * for a missing amount only when a charge code follows.
 */
using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    /// <summary>
    /// Represents HL7 Data Type "Monetary Amount With Charge Code (MOC)"
    /// </summary>
    public class MOC_DataType : DataType
    {
        private MO_DataType _MonetaryAmount;

        /// <summary>
        /// Monetary Amount
        /// </summary>
        public MO_DataType monetaryAmount { get { return _MonetaryAmount; } set { _MonetaryAmount = value; } }
        private CWE_DataType _ChargeCode;
        /// <summary>
        /// Charge Code
        /// </summary>
        public CWE_DataType chargeCode { get { return _ChargeCode; } set { _ChargeCode = value; } }


        public MOC_DataType() { }

        public MOC_DataType(string str, bool isSubcomponent)
        {
            this.DataTypeParser(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent);
        }


        public MOC_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            this.DataTypeParser(str, encodingChars, isSubcomponent);
        }
        /// <summary>
        /// Shorthand for the component context, not the subcomponent context, with caller-supplied
        /// encoding characters.
        /// </summary>
        public MOC_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }


        /// <summary>
        /// Splits only on this level's separator ('&amp;' as a subcomponent, '^' otherwise), so the
        /// monetary amount keeps its own subcomponents. Empty pieces leave their component null.
        /// </summary>
        protected override void Parser(String str, char[] encodingChars, bool isSubComponent)
        {
            string[] splitArr = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            for (var i = 0; i < splitArr.Length; ++i)
            {
                if (splitArr[i] != "")
                {
                    if (i == 0)
                        this.monetaryAmount = new MO_DataType(splitArr[i], encodingChars, true);
                    else if (i == 1)
                        this.chargeCode = new CWE_DataType(splitArr[i], encodingChars, true);
                }
            }
        }

        /// <summary>
        /// Results by case: both present gives amount, separator, code; the amount alone gives just
        /// the amount; the code alone gives a separator then the code; both null gives an empty
        /// string, because separators queued in sectionBuilder are copied out only when a charge
        /// code is written.
        /// </summary>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder dataTypeBuilder = new StringBuilder();
            StringBuilder sectionBuilder = new StringBuilder();
            char fieldSeperator = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            //MonetaryAmount
            if (monetaryAmount != null)
            {
                sectionBuilder.Append(monetaryAmount.ToString(encodingChars, true));
                dataTypeBuilder.Append(sectionBuilder);
                sectionBuilder = new StringBuilder();
            }
            else
            {
                sectionBuilder.Append(fieldSeperator);
            }
            //ChargeCode
            if (chargeCode != null)
            {
                // An empty sectionBuilder means the amount was written, so a separator is needed
                // here. When the amount is missing, the separator queued above already fills that
                // role, and adding another would move the code to position 2.
                if (sectionBuilder.Length == 0)
                    sectionBuilder.Append(fieldSeperator);
                sectionBuilder.Append(chargeCode.ToString(encodingChars, true));
                dataTypeBuilder.Append(sectionBuilder);
                sectionBuilder = new StringBuilder();
            }
            else
            {
                sectionBuilder.Append(fieldSeperator);
            }
            return dataTypeBuilder.ToString();
        }
    }
}
