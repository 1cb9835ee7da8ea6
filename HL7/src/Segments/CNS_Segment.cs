/*
 * Holds the six fields of a CNS segment as typed values, fills them from segment text and writes
 * them back out. A constructor passes the text and delimiters to SegmentParser, and Parser splits
 * the text on the field separator and maps each non-empty piece, by its position, to one property.
 * Index 0 is the first field after the segment name. SegmentToString works the other way: it
 * writes "CNS", the field separator, then each field in that same order. Absent fields are held as
 * null, and their separators wait in a buffer until a later field is present, so trailing empty
 * fields are not written.
 */
namespace HL7.Segments
{
    using System;
    using System.Linq;
    using System.Text;
    using HL7.DataTypes;
    /// <summary>
    /// Auto Generated Class Of CNS Segment
    /// </summary>
    public class CNS_Segment: Segment
    {
        /// <summary>
        /// Field 0, the first value after the segment name. Null means the piece was empty or never
        /// set, and SegmentToString then writes no value for it.
        /// </summary>
        private NM_DataType startingNotificationReferenceNumberField;
        /// <summary>
        /// Starting Notification Reference Number
        /// </summary>
        public NM_DataType startingNotificationReferenceNumber
        {
            get { return this.startingNotificationReferenceNumberField; }
            set { this.startingNotificationReferenceNumberField = value; }
        }
        
        /// <summary>
        /// Field 1. Its separator is written only if this field or a later one is present.
        /// </summary>
        private NM_DataType endingNotificationReferenceNumberField;
        /// <summary>
        /// Ending Notification Reference Number
        /// </summary>
        public NM_DataType endingNotificationReferenceNumber
        {
            get { return this.endingNotificationReferenceNumberField; }
            set { this.endingNotificationReferenceNumberField = value; }
        }
        
        /// <summary>
        /// Fields 2 and 3 hold the starting and ending date/time, in the same null-means-absent
        /// form as the other fields.
        /// </summary>
        private DTM_DataType startingNotificationDateTimeField;
        /// <summary>
        /// Starting Notification Date/Time
        /// </summary>
        public DTM_DataType startingNotificationDateTime
        {
            get { return this.startingNotificationDateTimeField; }
            set { this.startingNotificationDateTimeField = value; }
        }
        
        private DTM_DataType endingNotificationDateTimeField;
        /// <summary>
        /// Ending Notification Date/Time
        /// </summary>
        public DTM_DataType endingNotificationDateTime
        {
            get { return this.endingNotificationDateTimeField; }
            set { this.endingNotificationDateTimeField = value; }
        }
        
        /// <summary>
        /// Fields 4 and 5, the last two positions. Parser ignores any pieces after index 5.
        /// </summary>
        private CWE_DataType startingNotificationCodeField;
        /// <summary>
        /// Starting Notification Code
        /// </summary>
        public CWE_DataType startingNotificationCode
        {
            get { return this.startingNotificationCodeField; }
            set { this.startingNotificationCodeField = value; }
        }
        
        private CWE_DataType endingNotificationCodeField;
        /// <summary>
        /// Ending Notification Code
        /// </summary>
        public CWE_DataType endingNotificationCode
        {
            get { return this.endingNotificationCodeField; }
            set { this.endingNotificationCodeField = value; }
        }
        
        /// <summary>
        /// Constructor For CNS Segment Class
        /// </summary>
        public CNS_Segment()
        {
        }
        
        /// <summary>
        /// Constructor For CNS Segment Class
        /// </summary>
        /// <param name="str">String For Parser</param>
        public CNS_Segment(string str)
        {
            // Uses '|' as the field separator and the encoding set shown. Text that uses other
            // delimiters must go through the three-argument constructor.
            this.SegmentParser(str, '|', new char[]{'^', '~', '\\', '&'});
        }
        
        /// <summary>
        /// Constructor For CNS Segment Class
        /// </summary>
        /// <param name="str">String For Parser</param>
        /// <param name="fieldSeperator">Field Seperator</param>
        /// <param name="encodingChars">Encoding Chars Array</param>
        public CNS_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            // The caller's separator and encoding characters are passed on as given. Parser uses
            // the same encodingChars to build each typed field.
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }
        
        /// <summary>
        /// CNS Segment Class Parser
        /// </summary>
        /// <param name="str">String For Parser</param>
        /// <param name="fieldSeperator">Field Seperator</param>
        /// <param name="encodingChars">Encoding Chars Array</param>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // The pieces are indexed from the first field after the segment name, which is the
            // same order SegmentToString writes them in.
            string[] tempMessage = this.RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < tempMessage.Length; ++i)
            {
                // An empty piece is skipped, so its property keeps whatever it held before, which
                // is null on a fresh instance. For example, in "CNS||5" only
                // endingNotificationReferenceNumber is set.
                if( tempMessage[i] != "" )
                {
                    if(i == 0)
                    {
                        this.startingNotificationReferenceNumber = new NM_DataType(tempMessage[i], encodingChars, false);
                    }
                    if(i == 1)
                    {
                        this.endingNotificationReferenceNumber = new NM_DataType(tempMessage[i], encodingChars, false);
                    }
                    if(i == 2)
                    {
                        this.startingNotificationDateTime = new DTM_DataType(tempMessage[i], encodingChars, false);
                    }
                    if(i == 3)
                    {
                        this.endingNotificationDateTime = new DTM_DataType(tempMessage[i], encodingChars, false);
                    }
                    if(i == 4)
                    {
                        this.startingNotificationCode = new CWE_DataType(tempMessage[i], encodingChars, false);
                    }
                    if(i == 5)
                    {
                        this.endingNotificationCode = new CWE_DataType(tempMessage[i], encodingChars, false);
                    }
                }
            }
        }
        
        /// <summary>
        /// To String Method For The CNS Segment Class
        /// </summary>
        /// <param name="fieldSeperator">Field Seperator</param>
        /// <param name="encodingChars">Encoding Chars Array</param>
        /// <returns>"CNS" Segment String</returns>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder commonStr = new StringBuilder();
            StringBuilder fieldValueStr = new StringBuilder();
            char c = fieldSeperator; 
            commonStr.Append("CNS" + c);
            // The first field is written with no leading separator, because the separator appended
            // after "CNS" already opens it.
            if( this.startingNotificationReferenceNumber != null )
            {
                fieldValueStr.Append(this.startingNotificationReferenceNumber.ToString(encodingChars, false));
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                // When the first field is absent, nothing is written. The separator after the
                // segment name already stands for it, and a later present field adds its own
                // leading separator, which keeps the later field in its position.
            }
            // From the second field on, a present value commits the buffered separators, its own
            // leading separator and the value, then clears the buffer. Example: with only
            // startingNotificationCode set to X, fields 1 to 3 each leave one separator in the
            // buffer and field 4 adds a fourth. The result is CNS|||||X, which splits back to X at
            // index 4.
            if( this.endingNotificationReferenceNumber != null )
            {
                fieldValueStr.Append(c);
                fieldValueStr.Append(this.endingNotificationReferenceNumber.ToString(encodingChars, false));
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                // An absent field only adds its separator to the buffer. None of this reaches
                // commonStr unless a later field is present.
                fieldValueStr.Append(c);
            }
            if( this.startingNotificationDateTime != null )
            {
                fieldValueStr.Append(c);
                fieldValueStr.Append(this.startingNotificationDateTime.ToString(encodingChars, false));
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                fieldValueStr.Append(c);
            }
            if( this.endingNotificationDateTime != null )
            {
                fieldValueStr.Append(c);
                fieldValueStr.Append(this.endingNotificationDateTime.ToString(encodingChars, false));
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                fieldValueStr.Append(c);
            }
            if( this.startingNotificationCode != null )
            {
                fieldValueStr.Append(c);
                fieldValueStr.Append(this.startingNotificationCode.ToString(encodingChars, false));
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                fieldValueStr.Append(c);
            }
            if( this.endingNotificationCode != null )
            {
                fieldValueStr.Append(c);
                fieldValueStr.Append(this.endingNotificationCode.ToString(encodingChars, false));
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                fieldValueStr.Append(c);
            }
            // Separators still in the buffer are dropped, so trailing absent fields produce
            // nothing. With no fields set, the result is just "CNS" followed by one separator.
            return commonStr.ToString();
        }
    }
}
