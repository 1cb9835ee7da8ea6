/*
 * Holds a money-or-percentage value as an indicator, a quantity and a denomination, read from one
 * delimited string and written back. The constructors hand the text to the base DataTypeParser,
 * whose Parser override fills the three properties by position. DataTypeToString joins whichever
 * parts are set with the separator for the requested level.
 */
using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    public class MOP_DataType : DataType
    {
        private ID_DataType moneyOrPercentageIndicatorField;
        private NM_DataType moneyOrPercentageQuantityField;
        private ID_DataType monetaryDenominationField;
        public ID_DataType moneyOrPercentageIndicator
        {
            get
            {
                return this.moneyOrPercentageIndicatorField;
            }
            set
            {
                this.moneyOrPercentageIndicatorField = value;
            }
        }
        public NM_DataType moneyOrPercentageQuantity
        {
            get
            {
                return this.moneyOrPercentageQuantityField;
            }
            set
            {
                this.moneyOrPercentageQuantityField = value;
            }
        }
        public ID_DataType monetaryDenomination
        {
            get
            {
                return this.monetaryDenominationField;
            }
            set
            {
                this.monetaryDenominationField = value;
            }
        }
        public MOP_DataType() : base()
        {
        }
        public MOP_DataType(string str, bool isSubcomponent) : base()
        {
            // The array is the HL7 default order of component, repetition, escape and subcomponent
            // characters.
            this.DataTypeParser(str, new char[] {'^', '~', '\\', '&'}, isSubcomponent);
        }
        public MOP_DataType(string str, char[] encodingChars, bool isSubcomponent) : base()
        {
            this.DataTypeParser(str, encodingChars, isSubcomponent);
        }
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            // This splits on every encoding character, so any of them, including the repetition
            // and escape characters, starts a new piece. An empty piece leaves its property null,
            // and pieces past the third are ignored.
            string[] components = str.Split(encodingChars);
            for (int index = 0; index < components.Length; index++)
            {
                if (components[index] != "")
                {
                    // Each part is built with isSubcomponent true, so its own split uses the
                    // subcomponent separator.
                    if (index == 0)
                        this.moneyOrPercentageIndicator = new ID_DataType(components[index], encodingChars, true);
                    else
                        if (index == 1)
                            this.moneyOrPercentageQuantity = new NM_DataType(components[index], encodingChars, true);
                        else
                            if (index == 2)
                                this.monetaryDenomination = new ID_DataType(components[index], encodingChars, true);
                }
            }
        }
        /// <summary>
        /// With the default characters at component level, indicator P, quantity 10 and
        /// denomination USD give "P^10^USD".
        /// </summary>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            System.Text.StringBuilder pending = new System.Text.StringBuilder();
            char separator = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            if (this.moneyOrPercentageIndicator != null)
            {
                pending.Append(this.moneyOrPercentageIndicator.ToString(encodingChars, true));
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            } else {
                // With no indicator, pending is empty here, so nothing is written and the output
                // begins with the quantity's separator.
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            }
            if (this.moneyOrPercentageQuantity != null)
            {
                pending.Append(separator);
                pending.Append(this.moneyOrPercentageQuantity.ToString(encodingChars, true));
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            } else {
                // A missing quantity writes its separator straight into result. So indicator P
                // alone gives "P^", and denomination USD alone gives "^^USD".
                pending.Append(separator);
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            }
            if (this.monetaryDenomination != null)
            {
                pending.Append(separator);
                pending.Append(this.monetaryDenomination.ToString(encodingChars, true));
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            } else {
                // This separator stays in pending and is never written, so an absent denomination
                // adds nothing.
                pending.Append(separator);
            }
            return result.ToString();
        }
    }
}
