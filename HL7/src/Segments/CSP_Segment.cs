using System;
using System.Linq;
using System.Text;
using HL7.DataTypes;
// ReSharper disable All

namespace HL7.Segments
{
    /// <summary>
    /// Clinical Study Phase
    /// </summary>
    public class CSP_Segment : Segment
    {
        #region Properties

        /// <summary>
         /// Sequence ID: 1
         /// CSP-1:Study Phase Identifier (CWE) 
         ///  必須:Required,
        /// </summary>
        public CWE_DataType studyPhaseIdentifier { get; set; }

         /// <summary>
         /// Sequence ID: 2
         /// CSP-2:Date/Time Study Phase Began (DTM) 
         ///  必須:Required,
        /// </summary>
        public DTM_DataType dateTimeStudyPhaseBegan { get; set; }

         /// <summary>
         /// Sequence ID: 3
         /// CSP-3:Date/Time Study Phase Ended (DTM) 
         ///  必須:Optional,
        /// </summary>
        public DTM_DataType dateTimeStudyPhaseEnded { get; set; }

         /// <summary>
         /// Sequence ID: 4
         /// CSP-4:Study Phase Evaluability (CWE) 
         ///  必須:Optional,
        /// </summary>
        public CWE_DataType studyPhaseEvaluability { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new instance (uninitialized) of CSP_Segment
        /// </summary>
        public CSP_Segment() : base() { }

        /// <summary>
        /// Creates a new instance of CSP_Segment from string
        /// </summary>
        public CSP_Segment(string str) : base() { SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' }); }

        /// <summary>
        /// Creates a new instance of CSP_Segment from string using explicit delimiters
        /// </summary>
        public CSP_Segment(string str, char fieldSeperator, char[] encodingChars) :base() 
                                 { SegmentParser(str, fieldSeperator, encodingChars); }

        #endregion

        #region Overrides
        /// <summary>
        /// Parses a string to set values of properities of CSP_Segment
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // After the segment name is removed, index 0 is CSP-1. The index for field n is
            // therefore n-1.
            string[] strArr = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < strArr.Length; i++)
            {
                // Empty fields are skipped and their properties keep their previous value. Text
                // past CSP-4 is ignored.
                if (strArr[i] != "")
                {
                    switch (i)
                    {
                        // Each field text is passed to the data type with the encoding characters,
                        // and the data type splits its components itself.
                        case 0: studyPhaseIdentifier = new CWE_DataType(strArr[i],encodingChars); break;
                        case 1: dateTimeStudyPhaseBegan = new DTM_DataType(strArr[i],encodingChars); break;
                        case 2: dateTimeStudyPhaseEnded = new DTM_DataType(strArr[i],encodingChars); break;
                        case 3: studyPhaseEvaluability = new CWE_DataType(strArr[i],encodingChars); break;
                    }
                }
            }
        }

        /// <summary>
        /// Convert value of CSP_Segment to string using explicit delimiters
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // strRtn is the output. strBld holds separators for absent fields until the next
            // present field flushes them together with its own separator.
            StringBuilder strRtn = new StringBuilder();
            StringBuilder strBld = new StringBuilder();
            char delims = fieldSeperator;
            // The name is written together with the first separator, so CSP-1 is appended with no
            // leading separator.
            strRtn.Append("CSP" + delims);
            if(studyPhaseIdentifier != null)
            {
                strBld.Append(studyPhaseIdentifier.ToString(encodingChars));
                strRtn.Append(strBld);                strBld = new StringBuilder();
            }
            else
            {
                // An absent first field adds nothing, since the header already holds its separator.
                strRtn.Append(strBld); strBld = new StringBuilder();
            }

            if (dateTimeStudyPhaseBegan != null)
            {
                strBld.Append(delims);
                strBld.Append(dateTimeStudyPhaseBegan.ToString(encodingChars));
                strRtn.Append(strBld);                strBld = new StringBuilder();
            }
            else
            {
                // An absent CSP-2 is flushed at once, so its separator always appears in the
                // output.
                strBld.Append(delims);
                strRtn.Append(strBld); strBld = new StringBuilder();
            }

            if (dateTimeStudyPhaseEnded != null)
            {
                strBld.Append(delims);
                strBld.Append(dateTimeStudyPhaseEnded.ToString(encodingChars));
                strRtn.Append(strBld);                strBld = new StringBuilder();
            }
            else
            {
                // This separator is held back. With CSP-4 present it is emitted before it;
                // otherwise it is dropped, so an absent trailing field adds no separator.
                strBld.Append(delims);
            }

            if (studyPhaseEvaluability != null)
            {
                strBld.Append(delims);
                strBld.Append(studyPhaseEvaluability.ToString(encodingChars));
                strRtn.Append(strBld);                strBld = new StringBuilder();
            }
            else
            {
                strBld.Append(delims);
            }

		    // Any separators still waiting in strBld are not included.
		    return strRtn.ToString();
        }
        #endregion
    }
}
