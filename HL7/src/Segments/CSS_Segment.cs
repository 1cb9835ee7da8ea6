namespace HL7.Segments {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using HL7.DataTypes;

    /// <summary>
    ///An instance of an HL7 CSS segment. 
    /// <para>The CSS segment is used to communicate information about one or more Study or Group. </para></summary>
    public class CSS_Segment : Segment {
        #region Data Elements
        private CWE_DataType m_studyScheduledTimePoint;
        private DTM_DataType m_studyScheduledPatientTimePoint;
        private CWE_DataType[] m_studyQualityControlCodes;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the StudyScheduledTimePoint data element.
        /// </summary>
        public CWE_DataType studyScheduledTimePoint {
            get { return this.m_studyScheduledTimePoint; }
            set { this.m_studyScheduledTimePoint = value; }
        }

        /// <summary>
        /// Gets or sets the StudyScheduledPatientTimePoint data element.
        /// </summary>
        public DTM_DataType studyScheduledPatientTimePoint {
            get { return this.m_studyScheduledPatientTimePoint; }
            set { this.m_studyScheduledPatientTimePoint = value; }
        }

        /// <summary>
        /// Gets or sets the StudyQualityControlCodes data element.
        /// </summary>
        public CWE_DataType[] studyQualityControlCodes {
            get { return this.m_studyQualityControlCodes; }
            set { this.m_studyQualityControlCodes = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="CSS_Segment"/> class.
        /// </summary>
        public CSS_Segment() {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="CSS_Segment"/> class.
        /// </summary>
        public CSS_Segment(string str)
        {
            // With no separators given, the parse uses '|' for fields and '^', '~', '\\', '&' as
            // the encoding characters, in that order.
            this.SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="CSS_Segment"/> class.
        /// </summary>/// <param name="str">The string.</param>
        /// <param name="fieldSeperator">The field seperator.</param>
        /// <param name="encodingChars">The encoding chars.</param>
        public CSS_Segment(string str, char fieldSeperator, char[] encodingChars) {
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }
        #endregion

        #region Parsers and Encoders
        /// <summary>
        /// Parses the specified string using the field seperator and the encoding characters to create an HL7 CSS segment.
        /// </summary>
        /// <param name="str">String representing the segment.</param>
        /// <param name="fieldSeperator">The field seperator.</param>
        /// <param name="encodingChars">The encoding chars.</param>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars) {
            // Collects the repeats of field 2. The property is set even when nothing is found, so
            // after a parse it holds an empty array rather than null.
            List<CWE_DataType> _studyQualityControlCodes = new List<CWE_DataType>();
            // strFields[0] is the first field after the "CSS" segment name, so the switch cases
            // count from the first data field.
            String[] strFields = RemoveSegHeadAndSplit(str, fieldSeperator);
            // Loop over the fields in the segment
            for (int i = 0; i < strFields.Length; i++) {
                // Empty fields are skipped, which leaves the matching property null (or adds no
                // item to the list), not an empty data type.
                if (strFields[i] != "") {
                    // Look at the current field and handle it based on its position
                    switch (i) {
                        // Study Scheduled Time Point
                        case 0: studyScheduledTimePoint = new CWE_DataType(strFields[i], encodingChars, false); break;
                        // Study Scheduled Patient Time Point
                        case 1: studyScheduledPatientTimePoint = new DTM_DataType(strFields[i], encodingChars, false); break;
                        // Study Quality Control Codes
                        case 2: foreach (string rep in strFields[i].Split(encodingChars[REPETITION_SEPERATOR])) _studyQualityControlCodes.Add(new CWE_DataType(rep, encodingChars, false)); break;
                    }
                }

            }
            // Assigned after the loop so the array holds every repeat seen in this parse.
            this.studyQualityControlCodes = _studyQualityControlCodes.ToArray();
        }

        /// <summary>
        /// Encodes this segment using the given field seperator character and encoding characters. Returns a string 
        /// that is the text representation of this HL7 CSS segment.  
        /// </summary>
        /// <param name="fieldSeperator">The field seperator.</param>
        /// <param name="encodingChars">The encoding chars.</param>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars) {
            // completeSeg holds the finished text. segStrSB buffers one field's text, which is
            // added to completeSeg only where a field is present.
            StringBuilder completeSeg = new StringBuilder();
            StringBuilder segStrSB = new StringBuilder();
            char fs = fieldSeperator;
            // The segment name and the first separator are always written, so an empty segment
            // still starts with "CSS" and the separator.
            completeSeg.Append("CSS" + fs);
            // Study Scheduled Time Point
            if (this.studyScheduledTimePoint != null) {
                // The first field follows the separator written with the segment name, so no
                // separator is added before it.
                segStrSB.Append(this.studyScheduledTimePoint.ToString(encodingChars, false));
                completeSeg.Append(segStrSB);
                segStrSB = new StringBuilder();
            } else {
                segStrSB = new StringBuilder();
            }
            // Study Scheduled Patient Time Point
            if (this.studyScheduledPatientTimePoint != null) {
                // The separator is added before the value, so the field keeps its position after
                // field 1.
                segStrSB.Append(fs);
                segStrSB.Append(this.studyScheduledPatientTimePoint.ToString(encodingChars, false));
                completeSeg.Append(segStrSB);
                segStrSB = new StringBuilder();
            } else {
                segStrSB.Append(fs);
            }
            // Study Quality Control Codes
            if (this.studyQualityControlCodes != null && this.studyQualityControlCodes.Count() != 0) {
                segStrSB.Append(fs);
                completeSeg.Append(segStrSB);
                segStrSB = new StringBuilder();
                // Repeats are joined with encodingChars[REPETITION_SEPERATOR], the repetition character ('~' with the
                // default set). For example, codes A and B give "A~B".
                foreach (CWE_DataType studyQualityControlCodesItem in this.studyQualityControlCodes) {
                    // The length check keeps the repetition character out of the spot before the
                    // first item.
                    if (segStrSB.Length != 0)
                        segStrSB.Append(encodingChars[REPETITION_SEPERATOR]);
                    segStrSB.Append(studyQualityControlCodesItem.ToString(encodingChars, false));
                }
                completeSeg.Append(segStrSB);
                segStrSB = new StringBuilder();
            } else {
                segStrSB.Append(fs);
            }
            return completeSeg.ToString();
        }
        #endregion
    }
}
