using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.DataTypes;

  
namespace HL7.Segments
{
    /// <summary>
    /// HL7 2.7: Batch Trailer (BTS) Segment 
    /// </summary>
    public class BTS_Segment : Segment
    {

        /// <summary>
        /// BTS-3 is repeating and is held as an array. The other two fields are single values.
        /// </summary>
        private ST_DataType batchMessageCountField;
        private ST_DataType batchCommentField;
        private NM_DataType[] batchTotalsField;



        public ST_DataType batchMessageCount
        {
            get { return this.batchMessageCountField; }
            set { this.batchMessageCountField = value; }
        }

        public ST_DataType batchComment
        {
            get { return this.batchCommentField; }
            set { this.batchCommentField = value; } 
        }

        public NM_DataType[] batchTotals
        {
            get { return this.batchTotalsField; }
            set { this.batchTotalsField = value; } 
        }




        /// <summary>
        /// Initializes a new instance of BTS_Segment.
        /// </summary>
        public BTS_Segment() { }

        /// <summary>
        /// Initializes a new instance of BTS_Segment using the request string.
        /// FieldSeperator = '|'
        /// EncodingChar = '^~\&'
        /// </summary>
        /// <param name="str">The BTS string which is to be set.</param>
        public BTS_Segment(string str)
        {
            // The default separators are '|' and '^~\&'. The repeats in BTS-3 are joined with '~'.
            base.SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Initializes a new instance of BTS_Segment using the request string.
        /// </summary>
        /// <param name="fieldSeperator">Field seperator can not be '\0'.</param>
        /// <param name="encodingChars">Encoding chars can not be null.</param>
        public BTS_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            base.SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Position 0 is BTS-1. Empty positions leave their properties null, and positions past 2
        /// are ignored.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // BTS-3 is split again on the repetition character, so this list can hold several totals.
            List<NM_DataType> temp = new List<NM_DataType>();
            string[] tempStr = base.RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < tempStr.Length; i++)
            {
                if (tempStr[i] != "")
                {
                    if (i == 0)
                        this.batchMessageCount = new ST_DataType(tempStr[i], encodingChars, false);
                    else if (i == 1)
                        this.batchComment = new ST_DataType(tempStr[i], encodingChars, false);
                    else if (i == 2)
                        foreach (string rep in tempStr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            temp.Add(new NM_DataType(rep, encodingChars, false));
                }
            }
            // BTS-3 is always assigned, so it is an empty array rather than null after parsing.
            this.batchTotals = temp.ToArray();
        }

        /// <summary>
        /// Separators for empty fields wait in tempStr and are written only when a later field has
        /// a value. For example, count "5" with no comment and totals [1, 2] gives "BTS|5||1~2",
        /// while count "5" alone gives "BTS|5".
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder str = new StringBuilder();
            StringBuilder tempStr = new StringBuilder();
            char fs = fieldSeperator;

            // The separator after "BTS" is written here, so BTS-1 is appended directly after it.
            str.Append("BTS" + fs);

            //1. Batch Message Count R B N 4 
            if (this.batchMessageCount != null)
            {
                tempStr.Append(this.batchMessageCount.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                // BTS-1's separator was already written after "BTS".
            }
            //2. Batch Comment O B/Y ST 80
            if (this.batchComment != null)
            {
                tempStr.Append(fs);
                tempStr.Append(this.batchComment.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                tempStr.Append(fs);
            }
            //3. Batch Totals O B/Y 16 
            if (this.batchTotals != null && batchTotals.Count() != 0)
            {
                // This flushes the pending separators plus BTS-3's own separator before the totals
                // are written.
                tempStr.Append(fs);
                str.Append(tempStr);
                tempStr = new StringBuilder();
                foreach (NM_DataType bat in this.batchTotals)
                {
                    // The first total has no leading '~', because tempStr was reset just before
                    // the loop.
                    if (tempStr.Length != 0)
                        tempStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tempStr.Append(bat.ToString(encodingChars, false));
                }
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                tempStr.Append(fs);
            }
            // Pending separators left after the last field are dropped.
            return str.ToString();
        }



    }

}
