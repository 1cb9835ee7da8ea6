using System;
using System.Linq;
using System.Text;
using HL7.DataTypes;
using HL7.Fields;

namespace HL7.Segments
{
    /// <summary>
    /// Represents an RDT segment.
    /// </summary>
    public class RDT_Segment : Segment
    {
        /// <summary>
        /// Gets the value of the column.
        /// </summary>
        private string _columnValue;

        /// <summary>
        /// Column value carried by the RDT segment.
        /// </summary>
        public string columnValue
        {
            get { return this._columnValue; }
            set { this._columnValue = value; }
        }


        /// <summary>
        /// Create a new and empty RDT_Segment
        /// </summary>
        public RDT_Segment()
            : base()
        {
        }

        /// <summary>
        /// Create a new RDT_Segment from a source HL7 encoded string
        /// </summary>
        /// <param name="str">Source HL7 encoded message string</param> 
        public RDT_Segment(string str) 
            : base() 
        {
            // Uses the standard HL7 delimiters. RDT parsing only uses the field separator, so the
            // encoding characters matter only to the base parser.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary> 
        /// Create a new RDT_Segment from a source HL7 encoded string
        /// </summary> 
        /// <param name="str">Source hl7-encoded message string</param> 
        /// <param name="fieldSeperator">Field seperator used to encode </param> 
        /// <param name="encodingChars">Array of encoding characters </param>
        public RDT_Segment(string str, char fieldSeperator, char[] encodingChars) 
            : base()
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }


        /// <summary>
        /// as for all XXX_Segment classes, this is a row from the segment translated from HL7 notation indexed from 0.
        /// in this case _str_ is a RDT through SegmentParser
        /// </summary>
        /// <param name="str">defined here as source HL7-encoded string </param>
        /// <param name="fieldSeperator">defined here as source Character used to delimit fields</param>
        /// <param name="encodingChars">defined here as source Characters used to encode delimiters</param>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            
            // Index 0 is the first field after the segment name. Only that field is read, and any
            // further fields are dropped.
            string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);

            for (int iField = 0; iField < fields.Length; iField++) // iField as in indexing field.
            {

                // An empty first field leaves columnValue null, so "RDT|" and "RDT" both parse to
                // null.
                if (fields[iField] != "")
                {

                    // The raw field text is stored as is, with no component splitting or escape
                    // decoding. Any encoding characters inside it are kept verbatim.
                    if (iField == 0) { columnValue = fields[iField]; }
            
                }
            }
        }

        /// <summary>
        /// as for all XXX_Segment classes, assembles the sub-divisions of the segment back into the original row segment of the segment.
        /// See abstract base class reference: System.Text (StringBuilder)
        /// </summary>
        /// <param name="fieldSeperator">Character used to delimit fields</param> 
        /// <param name="encodingChars">Characters used to encode delimiters</param> 
        /// <returns>HL7-encoded string</returns> 
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {

            StringBuilder SegString = new StringBuilder();
            StringBuilder StringFieldtemp = new StringBuilder();

            char f = fieldSeperator;
            //enconding chars not used in RDT

            SegString.Append("RDT" + f);

            //columnValue	1	0	ST
            if (columnValue != null)
            {
                // The value is written back unchanged and unescaped. A value that contains the
                // field separator therefore splits into extra fields when the result is parsed
                // again.
                StringFieldtemp.Append(columnValue);
                SegString.Append(StringFieldtemp);
                StringFieldtemp = new StringBuilder();
            }
            else
            {
                // A null value emits an extra separator, giving "RDT||". Parsing that gives an
                // empty first field, so the value comes back as null.
                StringFieldtemp.Append(f);
                SegString.Append(StringFieldtemp);
                StringFieldtemp = new StringBuilder();
            }
            return SegString.ToString();
        }

    }
}
