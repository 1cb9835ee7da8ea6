using System;
using System.Text;
using System.Linq;
using HL7.DataTypes;

namespace HL7.Segments
{
    /// <summary>
    /// Reads and writes the FTS segment, which has two fields: the batch count and the trailer
    /// comment.
    /// </summary>
    public class FTS_Segment : Segment
    {
        private NM_DataType FTS_1;
        private ST_DataType FTS_2;

        /// <summary>
        /// 1 Batch trailer occurrences Number of occurrences of the batch header/batch trailer pair in this file. 
        /// </summary>
        public NM_DataType fileBatchCount
        {
            get { return FTS_1; }
            set { FTS_1 = value; }
        }

        /// <summary>
        /// 2 - File trailer comment
        /// </summary>
        public ST_DataType fileTrailerComment
        {
            get { return FTS_2; }
            set { FTS_2 = value; }
        }

        /// <summary>
        /// Initializes a new instance of <see cref="FTS_Segment"/>
        /// </summary>
        public FTS_Segment()
            : base()
        { }

        /// <summary>
        /// Initializes a new instance of <see cref="FTS_Segment"/> and parses
        /// the provided HL7 string using the default encoding characters.
        /// </summary>
        /// <remarks>
        /// For more information about the structure of a segment, please refer to HL7 documentation: "?".
        /// </remarks>
        /// <param name="str">HL7 FTS segment string to parse</param>
        /// <exception cref="NullReferenceException">Missing mandatory parameter: str</exception>
        /// <exception cref="ArgumentException">Message structural error: Incorrect segment header</exception>
        public FTS_Segment(string str)
        {
            // Default separators "|" and "^~\&", in the order component, repeat, escape,
            // subcomponent.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Initializes a new instance of <see cref="FTS_Segment"/> and parses
        /// the provided HL7 string using the given encoding characters.
        /// </summary>
        /// <remarks>
        /// For more information about the structure of a segment, please refer to HL7 documentation: "?".
        /// </remarks>
        /// <param name="str">HL7 FTS segment string to parse</param>
        /// <param name="fieldSeperator">Char used as a field seperator</param>
        /// <param name="encodingChars">Chars[] of length 4 used as encoding chars, containing (in sequence): 
        /// 1) component seperator char, (normally "^")
        /// 2) repeat field seperator char, (normally "~")
        /// 3) escape char, (normally "\")
        /// 4) subcomponent seperator char (normally "&")</param>
        /// <exception cref="NullReferenceException">Missing mandatory parameter: str</exception>
        /// <exception cref="ArgumentException">Message structural error: Incorrect segment header</exception>
        /// <exception cref="IndexOutOfRangeException">Encoding characters error: encodingChars parameter must contain 4 chars</exception>
        public FTS_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars); ;
        }

        /// <summary>
        /// Parses the specified HL7 string using the given encoding chars into the current <see cref="FTS_Segment"/> instance.
        /// </summary>
        /// <param name="str">HL7 FTS segment string to parse</param>
        /// <param name="fieldSeperator">Char used as a field seperator</param>
        /// <param name="encodingChars">Chars[] of length 4 used as encoding chars, containing (in sequence): 
        /// 1) component seperator char, (normally "^")
        /// 2) repeat field seperator char, (normally "~")
        /// 3) escape char, (normally "\")
        /// 4) subcomponent seperator char (normally "&")</param>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Index 0 maps to field 1 and index 1 to field 2. Fields after the second are ignored.
            string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < fields.Length; i++)
            {
                //Make sure the the field is not empty
                if (fields[i] != "")
                {
                    if (i == 0)
                    {
                        fileBatchCount = new NM_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 1)
                    {
                        fileTrailerComment = new ST_DataType(fields[i], encodingChars, false);
                    }
                }
            }
        }

        /// <summary>
        /// Converts the current <see cref="FTS_Segment"/> instance into an HL7 string using the provided encoding characters.
        /// </summary>
        /// <param name="fieldSeperator">Char used as a field seperator</param>
        /// <param name="encodingChars">Chars[] of length 4 used as encoding chars, containing (in sequence): 
        /// 1) component seperator char, (normally "^")
        /// 2) repeat field seperator char, (normally "~")
        /// 3) escape char, (normally "\")
        /// 4) subcomponent seperator char (normally "&")</param>
        /// <returns>HL7 string representation of the <see cref="FTS_Segment"/> instance.</returns>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // sbAux buffers separators for missing fields. They are emitted only if a later field
            // has a value.
            StringBuilder MessageString = new StringBuilder();
            StringBuilder sbAux = new StringBuilder();

            char fs = fieldSeperator; //Just for readabilities

            //Start of with segment header
            MessageString.Append("FTS" + fs);
            //Index 1
            if (fileBatchCount != null)
            {
                sbAux.Append(FTS_1.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                // Nothing is owed; the separator after "FTS" already marks this field. If the
                // comment is also missing, the output is just "FTS|". If the comment is present,
                // the output becomes "FTS||comment".
            }

            //Index 2
            if (fileTrailerComment != null)
            {
                sbAux.Append(fs);
                sbAux.Append(FTS_2.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                // Trailing empty field: this separator never reaches the output.
                sbAux.Append(fs);
            }

            // Whatever is still in sbAux is discarded, so trailing empty fields are not written.
            return MessageString.ToString();
        }
    }
}
