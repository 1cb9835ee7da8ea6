/*
 * Holds the IN1, IN2 and IN3 segments of one insurance group and converts between them and an
 * array of raw segment strings. Parser reads each segment at most once, in that fixed order,
 * moving a single cursor forward. StructureToString writes the non-null segments back in the same
 * order, each preceded by a carriage return.
 */
using System;
using System.Text;

namespace HL7.Structures
{
    public class OMD_O03_PATIENT_INSURANCE_Structure : Structure
    {
        private global::HL7.Segments.IN1_Segment insuranceField;
        private global::HL7.Segments.IN2_Segment insuranceAdditionalInformationField;
        private global::HL7.Segments.IN3_Segment insuranceAdditionalInformationCertificationField;

        public global::HL7.Segments.IN1_Segment insurance { get { return this.insuranceField; } set { this.insuranceField = value; } }

        public global::HL7.Segments.IN2_Segment insuranceAdditionalInformation { get { return this.insuranceAdditionalInformationField; } set { this.insuranceAdditionalInformationField = value; } }

        public global::HL7.Segments.IN3_Segment insuranceAdditionalInformationCertification { get { return this.insuranceAdditionalInformationCertificationField; } set { this.insuranceAdditionalInformationCertificationField = value; } }

        public OMD_O03_PATIENT_INSURANCE_Structure() {}

        /// <summary>
        /// Defaults to the standard HL7 field separator '|' and encoding characters '^', '~', '\\',
        /// '&amp;'.
        /// </summary>
        public OMD_O03_PATIENT_INSURANCE_Structure(System.String[] segments) { StructureParser(segments, '|', new System.Char[] { '^', '~', '\\', '&' }); }

        public OMD_O03_PATIENT_INSURANCE_Structure(System.String[] segments, System.Char fieldSeperator, System.Char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int nextIndex = 0;
            // Requires a non-empty array whose first entry has at least three characters, or the
            // index or Substring throws.
            string segmentID = segments[nextIndex].Substring(0, 3);
            // Each segment is optional: a missing one leaves its property null, and the same ID is
            // tried by the next check. Example: [IN2, IN3] sets only the last two properties.
            if (segmentID == "IN1")
            {
                insurance = new HL7.Segments.IN1_Segment(segments[nextIndex++], fieldSeperator, encodingChars);
                segmentID = nextIndex < segments.Length ? segments[nextIndex].Substring(0, 3) : "";
            }
            
            if (segmentID == "IN2")
            {
                insuranceAdditionalInformation = new HL7.Segments.IN2_Segment(segments[nextIndex++], fieldSeperator, encodingChars);
                segmentID = nextIndex < segments.Length ? segments[nextIndex].Substring(0, 3) : "";
            }
            
            if (segmentID == "IN3")
            {
                insuranceAdditionalInformationCertification = new HL7.Segments.IN3_Segment(segments[nextIndex++], fieldSeperator, encodingChars);
                // Nothing reads segmentID after this, so any further entries in the array,
                // including a second IN1, are ignored.
                segmentID = nextIndex < segments.Length ? segments[nextIndex].Substring(0, 3) : "";
            }
        }

        /// <summary>
        /// Lists every ID this group accepts, so a caller can collect a run of them for one
        /// instance.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "IN1") { return true; }
            if (str == "IN2") { return true; }
            if (str == "IN3") { return true; }
            return false;
        }

        public static bool StartOfStructure(string str)
        {
            // Only IN1 starts a new instance. A caller that meets IN1 while segments are already
            // buffered can close the previous group, as the group loops in these parsers do.
            if (str == "IN1") { return true; }
            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder result = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            // '\r' goes before each present segment, so a group with all three properties null
            // yields an empty string.
            char rep = '\r';
            
            if (insurance != null)
            {
                result.Append(rep + insurance.ToString(fieldSeperator, encodingChars));
            }
            
            if (insuranceAdditionalInformation != null)
            {
                result.Append(rep + insuranceAdditionalInformation.ToString(fieldSeperator, encodingChars));
            }
            
            if (insuranceAdditionalInformationCertification != null)
            {
                result.Append(rep + insuranceAdditionalInformationCertification.ToString(fieldSeperator, encodingChars));
            }
            return result.ToString();
        }
    }
}
