using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    /// <summary>
    /// The Delay, Days, Monetary Amount (DDI) data type specifies a block 
    /// of time with a number of days, a minimum length of time (the delay) in days at the beginning of that block, 
    /// and a monetary amount payable for the length of time without the delay.
    /// <para>It consists of a delay days(NM), monetary amount(MO),
    /// and number of days(NM).</para>
    /// </summary>
    public class DDI_DataType: DataType
    {
        NM_DataType _delayDays;
        MO_DataType _monetaryAmount;
        NM_DataType _numberOfDays;

        /// <summary>
        /// Get or set the delay days
        /// </summary>
        public NM_DataType delayDays
        {
            get { return _delayDays; }
            set { _delayDays = value; }
        }

        /// <summary>
        /// Get or set the monetary amount for the remaining days
        /// </summary>
        public MO_DataType monetaryAmount
        {
            get { return _monetaryAmount; }
            set { _monetaryAmount = value; }
        }


        /// <summary>
        /// Get or set the remaining number of days
        /// </summary>
        public NM_DataType numberOfDays
        {
            get { return _numberOfDays; }
            set { _numberOfDays = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DDI_DataType() { }

        /// <summary>
        /// Constructor that initializes the composite type fields
        /// in the DDI (Delay, Days, Monetary Amount) object
        /// </summary>
        /// <param name="str">the input DDI (Delay, Days, Monetary Amount) string</param>
        /// <param name="isSubcomponent">indicates whether this datatype is a subcomponent</param>
        public DDI_DataType(string str, bool isSubcomponent)
        {
            // Default separators in order: component, repetition, escape and subcomponent. The
            // encoder relies on index 0 and index 3.
            char[] encodingChars = { '^', '~', '\\', '&' };
            DataTypeParser(str, encodingChars, isSubcomponent);
        }

        /// <summary>
        /// Constructor that initializes the composite type fields
        /// in the DDI (Delay, Days, Monetary Amount) object
        /// </summary>
        /// <param name="str">the input DDI (Delay, Days, Monetary Amount) string</param>
        /// <param name="encodingChars">contains the separators</param>
        /// <param name="isSubcomponent">indicates whether this datatype is a subcomponent</param>
        public DDI_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            // A custom array must follow the same order and hold at least four entries.
            DataTypeParser(str, encodingChars, isSubcomponent);
        }

        /// <summary>
        /// Parser that decodes the input string to DDI (Delay, Days, Monetary Amount)
        /// elements and store those elements in the DataType object
        /// </summary>
        /// <param name="str">the input DDI (Delay, Days, Monetary Amount) string</param>
        /// <param name="encodingChars">contains the separators</param>
        /// <param name="isSubComponent">indicate whether this datatype is a subcomponent</param>
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            // Split uses only the separator for this level, so the inner separators of the
            // composite MO stay inside its item.
            string[] items = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            // Position 0 is the delay, 1 the amount and 2 the number of days. "3^500^10" sets all
            // three, and further items are ignored.
            for (int i = 0; i < items.Length; i++)
            {
                // An empty position keeps the property null.
                if (items[i] != "")
                {
                    // Parts are parsed as subcomponents.
                    if (i == 0)
                        this.delayDays = new NM_DataType(items[i], encodingChars, true);
                    else if (i == 1)
                        this.monetaryAmount = new MO_DataType(items[i], encodingChars, true);
                    else if (i == 2)
                        this.numberOfDays = new NM_DataType(items[i], encodingChars, true);
                }
            }
        }

        /// <summary>
        /// Encoder that encodes the DDI (Delay, Days, Monetary Amount) elements in the DataType object
        /// to string using the DDI (Delay, Days, Monetary Amount) encoding rule
        /// </summary>
        /// <param name="encodingChars">contains the separators</param>
        /// <param name="isSubcomponent">indicate whether this datatype is a subcomponent</param>
        /// <returns>the encoded string using the DDI (Delay, Days, Monetary Amount) encoding rule</returns>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder buffer = new StringBuilder();
            StringBuilder tempBuffer = new StringBuilder();
            // The join character is '&' for a subcomponent and '^' otherwise.
            char subcomponentSeparator = (isSubcomponent) ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];

            // The delay days value is written first, with no leading separator.
            if (this.delayDays != null)
            {
                tempBuffer.Append(this.delayDays.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
                tempBuffer = new StringBuilder();

            // The amount always gets a leading separator. When the amount is missing, a lone
            // separator keeps the days in third place, so "3^^10".
            if (this.monetaryAmount != null)
            {
                tempBuffer.Append(subcomponentSeparator);
                tempBuffer.Append(this.monetaryAmount.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
            {
                tempBuffer.Append(subcomponentSeparator);
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }

            if (this.numberOfDays != null)
            {
                tempBuffer.Append(subcomponentSeparator);
                tempBuffer.Append(this.numberOfDays.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
                tempBuffer.Append(subcomponentSeparator);

            // Text left in tempBuffer is not part of the result.
            return buffer.ToString();
        }
    }
}
