/*
 * Groups a patient visit segment with its optional additional-info segment. It parses at most one
 * PV1 followed by at most one PV2 and writes them back in that order.
 */
using HL7.Segments;
using System.Linq;

namespace HL7.Structures {
    public class CCR_I16_PATIENT_VISITS_Structure : Structure {

        // fields
        private PV1_Segment patientVisitField;
        private PV2_Segment patientVisitAdditionalInfoField;

        // properties
        public PV1_Segment patientVisit {
            get { return patientVisitField; }
            set { patientVisitField = value; }
        }
        public PV2_Segment patientVisitAdditionalInfo {
            get { return patientVisitAdditionalInfoField; }
            set { patientVisitAdditionalInfoField = value; }
        }

        // constructors
        public CCR_I16_PATIENT_VISITS_Structure () { }
        public CCR_I16_PATIENT_VISITS_Structure (string[] segments) {
            StructureParser (segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        public CCR_I16_PATIENT_VISITS_Structure (string[] segments, char fieldSeperator, char[] encodingChars) {
            StructureParser (segments, fieldSeperator, encodingChars);
        }

        // methods
        protected override void Parser (string[] segments, char fieldSeperator, char[] encodingChars) {
            // The first segment string must exist and have at least three characters or Substring
            // throws. ID always holds the three-letter type of the segment at index.
            int index = 0;
            string ID = segments[0].Substring (0, 3);
            if (ID == "PV1") {
                patientVisit = new PV1_Segment (segments[index++], fieldSeperator, encodingChars);

                ID = index < segments.Length ? segments[index].Substring (0, 3) : "";
            }
            // PV2 is checked only after the PV1 slot, so ['PV2','PV1'] fills only
            // patientVisitAdditionalInfo and leaves the PV1 unread. Any segment after the first
            // PV2 is ignored.
            if (ID == "PV2") {
                patientVisitAdditionalInfo = new PV2_Segment (segments[index++], fieldSeperator, encodingChars);

                ID = index < segments.Length ? segments[index].Substring (0, 3) : "";
            }
        }

        public static bool Contains (string str) {
            switch (str) {
                case "PV1":
                    return true;
                case "PV2":
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Only PV1 opens the group, so a PV2 with no PV1 before it is a member under Contains but
        /// can never start a group.
        /// </summary>
        public static bool StartOfStructure (string str) {
            switch (str) {
                case "PV1":
                    return true;
                default:
                    return false;
            }
        }

        protected override string StructureToString (char fieldSeperator, char[] encodingChars) {
            System.Text.StringBuilder output = new System.Text.StringBuilder ();
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder ();
            char cr = (char) HL7Constants.ASCII_CR;
            // Each set segment is prefixed with a carriage return. With both properties null the
            // result is an empty string.
            if (patientVisit != null) {
                output.Append (cr + patientVisit.ToString (fieldSeperator, encodingChars));
            }
            if (patientVisitAdditionalInfo != null) {
                output.Append (cr + patientVisitAdditionalInfo.ToString (fieldSeperator, encodingChars));
            }
            return output.ToString ();
        }

    }
}
