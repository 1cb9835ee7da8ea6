/*
 * Holds the six components of a price with unit of measure, from the price itself to the range
 * type, and converts them to and from delimited text. Parsing cuts the text once at this level's
 * separator and builds each non-empty piece, by position, as a nested type in subcomponent mode.
 * Writing joins the present components with this level's separator, queuing separators for missing
 * ones so later components keep their positions, and drops trailing missing components.
 */
using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    /// <summary>
    /// Represents HL7 Data Type "Price With Unit Of Measure (CP)"
    /// </summary>
    public class CP_DataType : DataType
    {
        /// <summary>
        /// Backing fields for components 0 through 5 in parse and write order; null means the
        /// component was empty or absent.
        /// </summary>
        private MO_DataType _Price;

        /// <summary>
        /// Monetary Amount
        /// </summary>
        public MO_DataType price { get { return _Price; } set { _Price = value; } }
        private ID_DataType _PriceType;
        public ID_DataType priceType { get { return _PriceType; } set { _PriceType = value; } }
        private NM_DataType _FromValue;
        public NM_DataType fromValue { get { return _FromValue; } set { _FromValue = value; } }
        private NM_DataType _ToValue;
        public NM_DataType toValue { get { return _ToValue; } set { _ToValue = value; } }
        private CWE_DataType _RangeUnits;
        public CWE_DataType rangeUnits { get { return _RangeUnits; } set { _RangeUnits = value; } }
        private ID_DataType _RangeType;
        public ID_DataType rangeType { get { return _RangeType; } set { _RangeType = value; } }

        public CP_DataType() { }

        public CP_DataType(string str, bool isSubcomponent)
        {
            this.DataTypeParser(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent);
        }


        public CP_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            this.DataTypeParser(str, encodingChars, isSubcomponent);
        }
        /// <summary>
        /// Shorthand for the component context, not the subcomponent context, with caller-supplied
        /// encoding characters.
        /// </summary>
        public CP_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }


        /// <summary>
        /// Splitting only on this level's separator keeps a component's own separators, such as the
        /// price's currency, inside its position.
        /// </summary>
        protected override void Parser(String str, char[] encodingChars, bool isSubComponent)
        {
            // Example with '^' as the component separator: "10^X^^5" gives price "10", price type
            // "X", no from value and to value "5", while range units and range type stay null.
            string[] splitArr = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            for (var i = 0; i < splitArr.Length; ++i)
            {
                if (splitArr[i] != "")
                {
                    // Pieces beyond index 5 fall through every branch and are ignored.
                    if (i == 0)
                        this.price = new MO_DataType(splitArr[i], encodingChars, true);
                    else if (i == 1)
                        this.priceType = new ID_DataType(splitArr[i], encodingChars, true);
                    else if (i == 2)
                        this.fromValue = new NM_DataType(splitArr[i], encodingChars, true);
                    else if (i == 3)
                        this.toValue = new NM_DataType(splitArr[i], encodingChars, true);
                    else if (i == 4)
                        this.rangeUnits = new CWE_DataType(splitArr[i], encodingChars, true);
                    else if (i == 5)
                        this.rangeType = new ID_DataType(splitArr[i], encodingChars, true);
                }
            }
        }

        /// <summary>
        /// A missing price writes no separator of its own; like the remaining five, its gap is
        /// marked by the separator of the next present component. An all-null value still gives
        /// one separator.
        /// </summary>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder dataTypeBuilder = new StringBuilder();
            StringBuilder sectionBuilder = new StringBuilder();
            // Taking the separator from isSubcomponent lets the same code write this type both as
            // a field's components and nested inside another component.
            char fieldSeperator = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            //Price
            if (price != null)
            {
                sectionBuilder.Append(price.ToString(encodingChars, true));
                dataTypeBuilder.Append(sectionBuilder);
                sectionBuilder = new StringBuilder();
            }
            else
            {
                // A missing price writes nothing here; the separator after it comes with the next
                // present component, and an all-null value still gives one separator at the end.
            }

            //PriceType
            if (priceType != null)
            {
                // Trace with only price and to value set: the price is written, price type and
                // from value each queue one separator, and to value adds its own. This gives the
                // price, three separators, then the to value; the separators queued for the
                // missing range units and range type are never copied out.
                sectionBuilder.Append(fieldSeperator);
                sectionBuilder.Append(priceType.ToString(encodingChars, true));
                dataTypeBuilder.Append(sectionBuilder);
                sectionBuilder = new StringBuilder();
            }
            else
            {
                sectionBuilder.Append(fieldSeperator);
            }
            //FromValue
            if (fromValue != null)
            {
                sectionBuilder.Append(fieldSeperator);
                sectionBuilder.Append(fromValue.ToString(encodingChars, true));
                dataTypeBuilder.Append(sectionBuilder);
                sectionBuilder = new StringBuilder();
            }
            else
            {
                sectionBuilder.Append(fieldSeperator);
            }
            //ToValue
            if (toValue != null)
            {
                sectionBuilder.Append(fieldSeperator);
                sectionBuilder.Append(toValue.ToString(encodingChars, true));
                dataTypeBuilder.Append(sectionBuilder);
                sectionBuilder = new StringBuilder();
            }
            else
            {
                sectionBuilder.Append(fieldSeperator);
            }
            //RangeUnits
            if (rangeUnits != null)
            {
                sectionBuilder.Append(fieldSeperator);
                sectionBuilder.Append(rangeUnits.ToString(encodingChars, true));
                dataTypeBuilder.Append(sectionBuilder);
                sectionBuilder = new StringBuilder();
            }
            else
            {
                sectionBuilder.Append(fieldSeperator);
            }
            //RangeType
            if (rangeType != null)
            {
                sectionBuilder.Append(fieldSeperator);
                sectionBuilder.Append(rangeType.ToString(encodingChars, true));
                dataTypeBuilder.Append(sectionBuilder);
                sectionBuilder = new StringBuilder();
            }
            else
            {
                sectionBuilder.Append(fieldSeperator);
            }
            // Both tests are needed: a present price that renders as an empty string also leaves
            // the builder empty, but the price check keeps it from getting the separator.
            if (price == null && dataTypeBuilder.Length == 0)
                dataTypeBuilder.Append(fieldSeperator);
            return dataTypeBuilder.ToString();
        }
    }
}
