using System;
using System.Text;
using HL7.DataTypes;
using System.Linq;

namespace HL7.Segments
{
    /// <summary>
    /// NCK - Segment
    /// Chapter:       2.15.9.5
    /// </summary>
    public class NCK_Segment:Segment
    {
        private DTM_DataType _systemDateTime;

        /// <summary>
        /// System Date/Time (DTM - 24 max) R
        /// </summary>
        public DTM_DataType systemDateTime
        {
            get { return this._systemDateTime; }
            set { this._systemDateTime = value; }
        }
        
        /// <summary>
        /// Default Constructor
        /// </summary>
        public NCK_Segment(){}

        /// <summary>
        /// String Constructor
        /// </summary>
        /// <param name="str">String to parse for instantiation</param>
        public NCK_Segment(string str)
        {
            // These are the default delimiters used when the caller supplies none. The encoding
            // characters are, in order, component, repeat, escape and subcomponent.
            char fieldSeperator = '|';
            char[] encodingChars = { '^', '~', '\\', '&' };
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// String and Char Array Constructor
        /// </summary>
        /// <param name="str">String to parse for instantiation</param>
        /// <param name="fieldSeperator">Character to use as field seperator</param>
        /// <param name="encodingChars">Array of characters to use as encoding chars, in the order: componentSeperator, repeatSeperator, escapeChar, subComponentSeperator</param>
        public NCK_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Parser
        /// </summary>
        /// <param name="str">Segment string to be parsed</param>
        /// <param name="fieldSeperator">Character to use as field seperator</param>
        /// <param name="encodingChars">Array of characters to use as encoding chars, in the order: componentSeperator, repeatSeperator, escapeChar, subComponentSeperator</param>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // The segment name is removed before splitting, so index 0 is System Date/Time, the
            // only field this segment reads.
            string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);
            // Any fields after the first are ignored, since no case handles them.
            for(int i = 0; i< fields.Length; i++)
            {
            switch(i)
            {
     
                    // An empty field leaves systemDateTime null rather than parsing an empty date.
                    case 0 : if(fields[i] != "")
                             { this.systemDateTime = new DTM_DataType(fields[i], encodingChars, false); }
                        break;
     
            }
            }
        }

        /// <summary>
        /// Converts the Segment to it's HL7 encoded string representation
        /// </summary>
        /// <param name="fieldSeperator">Character to use as field seperator</param>
        /// <param name="encodingChars">Array of characters to use as encoding chars, in the order: componentSeperator, repeatSeperator, escapeChar, subComponentSeperator</param>
        /// <returns>The Segment encoded as an HL7 string</returns>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder fieldValue = new StringBuilder();
            char f = fieldSeperator;
     
            // The single field follows directly after this separator, so a populated segment is
            // written as "NCK|" followed by the date.
            sb.Append("NCK" + f);
            if(this.systemDateTime != null)
            {
                    // No trailing separator is added after the value because this is the last and
                    // only field.
                    fieldValue.Append(this.systemDateTime.ToString(encodingChars, false));
                    sb.Append(fieldValue);
                    fieldValue = new StringBuilder();
            }
            else
            { fieldValue.Append(f); sb.Append(fieldValue); fieldValue = new StringBuilder();}
            return sb.ToString();
        }
    }
}
