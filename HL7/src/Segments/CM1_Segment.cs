namespace HL7.Segments
{
    using System;
    using System.Linq;
    using System.Text;
    using HL7.DataTypes;
    /// <summary>
    /// Auto Generated Class Of CM1 Segment
    /// </summary>
    public class CM1_Segment: Segment
    {
        private SI_DataType setIdCm1Field;
        /// <summary>
        /// Set ID - CM1
        /// </summary>
        public SI_DataType setIdCm1
        {
            get { return this.setIdCm1Field; }
            set { this.setIdCm1Field = value; }
        }
        
        private CWE_DataType studyPhaseIdentifierField;
        /// <summary>
        /// Study Phase Identifier
        /// </summary>
        public CWE_DataType studyPhaseIdentifier
        {
            get { return this.studyPhaseIdentifierField; }
            set { this.studyPhaseIdentifierField = value; }
        }
        
        private ST_DataType descriptionOfStudyPhaseField;
        /// <summary>
        /// Description of Study Phase
        /// </summary>
        public ST_DataType descriptionOfStudyPhase
        {
            get { return this.descriptionOfStudyPhaseField; }
            set { this.descriptionOfStudyPhaseField = value; }
        }
        
        /// <summary>
        /// Constructor For CM1 Segment Class
        /// </summary>
        public CM1_Segment()
        {
        }
        
        /// <summary>
        /// Constructor For CM1 Segment Class
        /// </summary>
        /// <param name="str">String For Parser</param>
        public CM1_Segment(string str)
        {
            // The default delimiters are '|' for fields and '^', '~', '\\' and '&' as encoding
            // characters.
            this.SegmentParser(str, '|', new char[]{'^', '~', '\\', '&'});
        }
        
        /// <summary>
        /// Constructor For CM1 Segment Class
        /// </summary>
        /// <param name="str">String For Parser</param>
        /// <param name="fieldSeperator">Field Seperator</param>
        /// <param name="encodingChars">Encoding Chars Array</param>
        public CM1_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }
        
        /// <summary>
        /// CM1 Segment Class Parser
        /// </summary>
        /// <param name="str">String For Parser</param>
        /// <param name="fieldSeperator">Field Seperator</param>
        /// <param name="encodingChars">Encoding Chars Array</param>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Element 0 is the first field after the segment name. For example, "CM1|1|P1" sets
            // setIdCm1 and studyPhaseIdentifier and leaves the description null.
            string[] tempMessage = this.RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < tempMessage.Length; ++i)
            {
                // An empty field is skipped, so the property keeps its earlier value, which is
                // null on a fresh instance.
                if( tempMessage[i] != "" )
                {
                    if(i == 0)
                    {
                        this.setIdCm1 = new SI_DataType(tempMessage[i], encodingChars, false);
                    }
                    if(i == 1)
                    {
                        this.studyPhaseIdentifier = new CWE_DataType(tempMessage[i], encodingChars, false);
                    }
                    if(i == 2)
                    {
                        this.descriptionOfStudyPhase = new ST_DataType(tempMessage[i], encodingChars, false);
                    }
                }
            }
        }
        
        /// <summary>
        /// To String Method For The CM1 Segment Class
        /// </summary>
        /// <param name="fieldSeperator">Field Seperator</param>
        /// <param name="encodingChars">Encoding Chars Array</param>
        /// <returns>"CM1" Segment String</returns>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // In this segment every absent field after the first writes its separator immediately rather than
            // deferring it. The output therefore always contains a separator position for each of
            // the three fields, trailing ones included.
            StringBuilder commonStr = new StringBuilder();
            StringBuilder fieldValueStr = new StringBuilder();
            char c = fieldSeperator; 
            commonStr.Append("CM1" + c);
            if( this.setIdCm1 != null )
            {
                fieldValueStr.Append(this.setIdCm1.ToString(encodingChars, false));
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                // When Set ID is absent, nothing is written. The separator after the segment name
                // already stands for the empty first field, and the next field then adds its own leading separator.
                fieldValueStr.Append(string.Empty);
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            if( this.studyPhaseIdentifier != null )
            {
                fieldValueStr.Append(c);
                fieldValueStr.Append(this.studyPhaseIdentifier.ToString(encodingChars, false));
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                fieldValueStr.Append(c);
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            if( this.descriptionOfStudyPhase != null )
            {
                fieldValueStr.Append(c);
                fieldValueStr.Append(this.descriptionOfStudyPhase.ToString(encodingChars, false));
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                fieldValueStr.Append(c);
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            // Since nothing is held back in fieldValueStr, the returned text already contains
            // every separator appended above.
            return commonStr.ToString();
        }
    }
}
