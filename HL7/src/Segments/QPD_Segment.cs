using HL7.DataTypes;
using System.Text;

using System.Linq;


namespace HL7.Segments
{
    /// <summary>
    /// The QPD Segment defines the data values that specific to initiation of a query... 
    /// </summary>
    public class QPD_Segment : Segment
    {
        public const string TypeCode = "QPD";
        private CWE_DataType _messageQueryName;
        private ST_DataType _queryTag;
        private string _userParametersInSuccessiveFields;

        /// <summary>
        /// Message query name
        /// </summary>
        public CWE_DataType messageQueryName
        {
            get { return _messageQueryName; }
            set { _messageQueryName =value; }
        }

        /// <summary>
        /// Query tag
        /// </summary>
        public ST_DataType queryTag
        {
            get { return _queryTag; }
            set { _queryTag = value; }
        }

        /// <summary>
        /// User parameters in successive fields
        /// </summary>
        public string userParametersInSuccessiveFields
        {
            get { return _userParametersInSuccessiveFields; }
            set { _userParametersInSuccessiveFields = value; }
        }

        public QPD_Segment()
        {

        }

        public QPD_Segment(string str)
        {
            // Uses the default delimiters: '|' between fields, and '^', '~', '\', '&' as the
            // encoding characters in that order.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Entry point for parsing the QPD Segment
        /// </summary>
        /// <param name="str"></param>
        /// <param name="fieldSeperator"></param>
        /// <param name="encodingChars"></param>
        public QPD_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }


        /// <summary>
        /// fields[0] is taken as the first value after the segment name, so index 0 maps to QPD-1.
        /// Empty fields are skipped and leave the property null. Index 2 and every later index
        /// are kept together, joined by the field separator, as the user parameters.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars) 
        {
            
            string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < fields.Length; i++)
            {
                if (fields[i] != "")
                {
                    if (i == 0) messageQueryName = new CWE_DataType(fields[i], encodingChars);
                    else if (i == 1) queryTag = new ST_DataType(fields[i], encodingChars);
                    else if (i >= 2)
                    {
                        userParametersInSuccessiveFields = string.Join(fieldSeperator.ToString(), fields, 2, fields.Length - 2);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// A null field's separator stays in sb and is written only together with the next non-null
        /// field. Trailing null fields are therefore dropped. For example, a query tag with no
        /// parameters gives "QPD|name|tag".
        /// </summary>
        protected override string SegmentToString(char fieldSeperator,  char[] encodingChars) 
        {
            StringBuilder ret = new StringBuilder();
            StringBuilder sb = new StringBuilder();
            char c = fieldSeperator;
            ret.Append("QPD" + c);

            if (messageQueryName != null)
            {
                sb.Append(messageQueryName.ToString(encodingChars));
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // An absent messageQueryName adds nothing, since the header already holds its
                // separator.
                ret.Append(sb);
                sb = new StringBuilder();
            }

            if (queryTag != null)
            {
                sb.Append(c);
                sb.Append(queryTag.ToString(encodingChars));
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // This separator is not appended to ret here. It is carried in sb to the next
                // field that has a value.
                sb.Append(c);
            }

            if (userParametersInSuccessiveFields != null)
            {
                sb.Append(c);
                sb.Append(userParametersInSuccessiveFields);
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
            }

            return ret.ToString();
        }
    }
}
