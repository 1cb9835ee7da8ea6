/*
 * Holds the five fields of a PSS segment as typed HL7 values. It fills them from a delimited
 * segment string and writes them back out in the same field order. The string constructors hand
 * the text and delimiters to the base class's SegmentParser, and Parser maps each split field onto
 * one property by its position. SegmentToString rebuilds the text from the properties. It puts a
 * field separator before every field after the first, whether or not that field is set, so the
 * output always carries all five field positions.
 */
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    public class PSS_Segment : Segment
    {
        // Component Block
        private EI_DataType _providerProductServiceSectionNumber;
        private EI_DataType _payerProductServiceSectionNumber;
        private SI_DataType _productServiceSectionSequenceNumber;
        private CP_DataType _billedAmount;
        private ST_DataType _sectionDescriptionOrHeading;

        // Component Accessors
        public EI_DataType providerProductServiceSectionNumber { get { return _providerProductServiceSectionNumber; } set { _providerProductServiceSectionNumber = value; } }
        public EI_DataType payerProductServiceSectionNumber { get { return _payerProductServiceSectionNumber; } set { _payerProductServiceSectionNumber = value; } }
        public SI_DataType productServiceSectionSequenceNumber { get { return _productServiceSectionSequenceNumber; } set { _productServiceSectionSequenceNumber = value; } }
        public CP_DataType billedAmount { get { return _billedAmount; } set { _billedAmount = value; } }
        public ST_DataType sectionDescriptionOrHeading { get { return _sectionDescriptionOrHeading; } set { _sectionDescriptionOrHeading = value; } }

        /// <summary>
        /// Leaves every field null; SegmentToString then writes each one as an empty field, giving
        /// the segment name followed by five field separators, PSS|||||.
        /// </summary>
        public PSS_Segment() { }

        public PSS_Segment(string str)
        {
            // Default delimiters used when the caller supplies none: the pipe between fields and
            // these four encoding characters in this order.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        public PSS_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Parses out an HL7 string into the component properties belonging to this class.
        /// </summary>
        /// <param name="str">HL7 segment string</param>
        /// <param name="fieldSeperator">character used to seperate fields</param>
        /// <param name="encodingChars">4 characters non-alphanumeric characters used to seperate various fields</param>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Each index is matched to the property that SegmentToString writes at the same
            // position. Any index above 4 falls through every branch and is dropped.
            string[] components = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < components.Length; i++)
            {
                // Empty fields are skipped, so the matching property keeps whatever value it
                // already had, which is null on a new instance.
                if (components[i] != "")
                {
                    if (i == 0) { providerProductServiceSectionNumber = new EI_DataType(components[i], encodingChars); } //Single Value
                    else if (i == 1) { payerProductServiceSectionNumber = new EI_DataType(components[i], encodingChars); } //Single Value
                    else if (i == 2) { productServiceSectionSequenceNumber = new SI_DataType(components[i], encodingChars); } //Single Value
                    else if (i == 3) { billedAmount = new CP_DataType(components[i], encodingChars); } //Single Value
                    else if (i == 4) { sectionDescriptionOrHeading = new ST_DataType(components[i], encodingChars); } //Single Value
                }
            }
        }

        /// <summary>
        /// Gets the HL7 string representation of this object
        /// </summary>
        /// <param name="fieldSeperator">character used to seperate fields</param>
        /// <param name="encodingChars">4 characters non-alphanumeric characters used to seperate various fields</param>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder tempsb = new StringBuilder();
            char fs = fieldSeperator;

            sb.Append("PSS" + fs);

            // The first field needs no leading separator because the header appended above already
            // ends with one.
            if (this.providerProductServiceSectionNumber != null) { tempsb.Append(this.providerProductServiceSectionNumber.ToString(encodingChars)); sb.Append(tempsb); tempsb = new StringBuilder(); }
            else { sb.Append(tempsb); tempsb = new StringBuilder(); }
            // When this field is absent, its separator stays in tempsb instead of being flushed.
            // The next field's branch appends to the same buffer and writes both, so the output is
            // the same as writing it here. For example, with only billedAmount set to X, the
            // result is PSS||||X|.
            if (this.payerProductServiceSectionNumber != null) { tempsb.Append(fs); tempsb.Append(this.payerProductServiceSectionNumber.ToString(encodingChars)); sb.Append(tempsb); tempsb = new StringBuilder(); }
            else { tempsb.Append(fs); }
            // From here on, both branches flush the buffer at once, so trailing empty fields still
            // appear as separators at the end of the output.
            if (this.productServiceSectionSequenceNumber != null) { tempsb.Append(fs); tempsb.Append(this.productServiceSectionSequenceNumber.ToString(encodingChars)); sb.Append(tempsb); tempsb = new StringBuilder(); }
            else { tempsb.Append(fs); sb.Append(tempsb); tempsb = new StringBuilder(); }
            if (this.billedAmount != null) { tempsb.Append(fs); tempsb.Append(this.billedAmount.ToString(encodingChars)); sb.Append(tempsb); tempsb = new StringBuilder(); }
            else { tempsb.Append(fs); sb.Append(tempsb); tempsb = new StringBuilder(); }
            if (this.sectionDescriptionOrHeading != null) { tempsb.Append(fs); tempsb.Append(this.sectionDescriptionOrHeading.ToString(encodingChars)); sb.Append(tempsb); tempsb = new StringBuilder(); }
            else { tempsb.Append(fs); sb.Append(tempsb); tempsb = new StringBuilder(); }

            return sb.ToString();
        }
    }
}
