/*
 * Converts one PKG segment between its delimited text form and seven typed fields. Parser splits
 * the text after the segment name and builds a data type object for each non-empty field according
 * to its position. SegmentToString walks the same seven fields in the same order and writes them
 * back with the given separators. Both methods rely on that shared field order, so a field moved
 * in one must be moved in the other. The constructors that take text parse it at once, using '|'
 * and the encoding set {'^','~','\\','&'} when no delimiters are passed.
 */
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    /// <summary>
    /// This is a stub class that represents the HL7 message PKG type segment
    ///</summary>
    public class PKG_Segment : Segment
    {

        #region Fields
        /// <summary>
        /// Backing store for the seven fields, in wire order. A null field was empty or missing in
        /// the parsed text, and it is written out as an empty position.
        /// </summary>
        private SI_DataType _setIdPkg;
        private CWE_DataType _packagingUnits;
        private CNE_DataType _defaultOrderUnitOfMeasureIndicator;
        private NM_DataType _packageQuantity;
        private CP_DataType _price;
        private CP_DataType _futureItemPrice;
        private DTM_DataType _futureItemPriceEffectiveDate;
        #endregion

        #region Properties
        public  SI_DataType  setIdPkg
        {
            get{ return _setIdPkg; }
            set{ _setIdPkg = value;}
        }
	
        public  CWE_DataType  packagingUnits
        {
            get{ return _packagingUnits; }
            set{ _packagingUnits = value;}
        }
	
        public  CNE_DataType  defaultOrderUnitOfMeasureIndicator
        {
            get{ return _defaultOrderUnitOfMeasureIndicator; }
            set{ _defaultOrderUnitOfMeasureIndicator = value;}
        }
	
        public  NM_DataType  packageQuantity
        {
            get{ return _packageQuantity; }
            set{ _packageQuantity = value;}
        }
	
        public  CP_DataType  price
        {
            get{ return _price; }
            set{ _price = value;}
        }
	
        public  CP_DataType  futureItemPrice
        {
            get{ return _futureItemPrice; }
            set{ _futureItemPrice = value;}
        }
	
        public  DTM_DataType  futureItemPriceEffectiveDate
        {
            get{ return _futureItemPriceEffectiveDate; }
            set{ _futureItemPriceEffectiveDate = value;}
        }
	
        #endregion

        /// <summary>
        /// Initialize an instance of PKG class 
        /// with its default values.
        ///</summary>
        public PKG_Segment()
        {

        }
		

        /// <summary>
        /// Initialize an instance of PKG class using
        /// supplied string, field seperator, and encoding characters.
        ///</summary>
        /// <param name="str">The string that represents the PKG.</param>
        /// <param name="fieldSeperator">The field seperator.</param>
        /// <param name="encodingChars">The encoding chars.</param>
	    public PKG_Segment(string str)
        {
            // Text without explicit delimiters is read with the default field separator and
            // encoding characters given here.
            SegmentParser(str, '|',new char[]{'^','~','\\','&'});
        }
        public PKG_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }


        /// <summary>
        /// Parse the given string into its inner 
        /// details using field and encoding characters.
        /// </summary>
        /// <param name="str">The string that represents the PKG</param>
        /// <param name="fieldSeperator">Field seperator - default is '|'</param>
        /// <param name="encodingChars">Encoding chars - default is{'^', '~', '\\', '&'}</param>
        protected override void  Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // The mapping below treats index 0 as setIdPkg, the first field after the header. For
            // example, fields {"1","","N","10"} set setIdPkg from "1", leave packagingUnits unset,
            // build the indicator from "N" and build the quantity from "10".
            string[] fields = this.RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < fields.Length; i++)
            {
                // Empty fields are skipped, so the matching property keeps its current value,
                // which is null on a freshly built segment. Indexes above 6 are ignored.
                if (fields[i] != "")
                {
                    if (i == 0)
                        setIdPkg = new SI_DataType(fields[i], encodingChars, false);
                    else if (i == 1)
                        packagingUnits = new CWE_DataType(fields[i], encodingChars, false);
                    else if (i == 2)
                        defaultOrderUnitOfMeasureIndicator = new CNE_DataType(fields[i], encodingChars, false);
                    else if (i == 3)
                        packageQuantity = new NM_DataType(fields[i], encodingChars, false);
                    else if (i == 4)
                        price = new CP_DataType(fields[i], encodingChars, false);
                    else if (i == 5)
                        futureItemPrice = new CP_DataType(fields[i], encodingChars, false);
                    else if (i == 6)
                        futureItemPriceEffectiveDate = new DTM_DataType(fields[i], encodingChars, false);

                }
            }
            return;
        }



        /// <summary>
        /// Represent this instance as a string. 
        /// This method is an important part as it controls the output against the input.
        /// i.e. The output against the input format !
        /// </summary>
        /// <returns>A string that represents PKG.</returns>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder str = new StringBuilder();
            // Holds output that is not yet written. A null field only adds its separator here, and
            // the buffer is written to str when a later field has a value. This keeps interior
            // empty fields in their positions while trailing empty fields leave no separators.
            StringBuilder fieldWithSecondsComponent = new StringBuilder();
            char seperatorChar = fieldSeperator;
            str.Append("PKG" + seperatorChar);

            // The first field needs no leading separator because the header already ends with one.
            // Its null branch appends an empty buffer, which writes nothing.
            if (setIdPkg != null)
            {
                fieldWithSecondsComponent.Append(setIdPkg.ToString(encodingChars, false));
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
            }
            else
            {
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
            }

            // Worked example: setIdPkg "1", packagingUnits and the indicator null, packageQuantity
            // "5", the rest null. Output becomes "PKG|1", the two null fields leave "||" pending,
            // the quantity flushes "|||5", and the three trailing nulls stay in the buffer, giving
            // "PKG|1|||5".
            if (packagingUnits != null)
            {
                fieldWithSecondsComponent.Append(seperatorChar);
                fieldWithSecondsComponent.Append(packagingUnits.ToString(encodingChars, false));
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
            }
            else
            {
                // Only buffered, not written: it reaches str only if some later field is set.
                fieldWithSecondsComponent.Append(seperatorChar);
            }

            if (defaultOrderUnitOfMeasureIndicator != null)
            {
                fieldWithSecondsComponent.Append(seperatorChar);
                fieldWithSecondsComponent.Append(defaultOrderUnitOfMeasureIndicator.ToString(encodingChars, false));
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
            }
            else
            {
                fieldWithSecondsComponent.Append(seperatorChar);
            }

            if (packageQuantity != null)
            {
                fieldWithSecondsComponent.Append(seperatorChar);
                fieldWithSecondsComponent.Append(packageQuantity.ToString(encodingChars, false));
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
            }
            else
            {
                fieldWithSecondsComponent.Append(seperatorChar);
            }

            if (price != null)
            {
                fieldWithSecondsComponent.Append(seperatorChar);
                fieldWithSecondsComponent.Append(price.ToString(encodingChars, false));
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
            }
            else
            {
                fieldWithSecondsComponent.Append(seperatorChar);
            }

            if (futureItemPrice != null)
            {
                fieldWithSecondsComponent.Append(seperatorChar);
                fieldWithSecondsComponent.Append(futureItemPrice.ToString(encodingChars, false));
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
            }
            else
            {
                fieldWithSecondsComponent.Append(seperatorChar);
            }

            if (futureItemPriceEffectiveDate != null)
            {
                // A set value flushes every pending separator ahead of its own, so a gap of empty
                // fields before it is kept at full width.
                fieldWithSecondsComponent.Append(seperatorChar);
                fieldWithSecondsComponent.Append(futureItemPriceEffectiveDate.ToString(encodingChars, false));
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
            }
            else
            {
                fieldWithSecondsComponent.Append(seperatorChar);
            }

            // Separators still in the buffer are not written, which trims trailing empty fields
            // from the result.
            return str.ToString();
        }
    }
}
