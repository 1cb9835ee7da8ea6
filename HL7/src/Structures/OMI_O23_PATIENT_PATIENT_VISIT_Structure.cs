/*
 * Parses a patient visit block into an optional PV1, an optional PV2 and any number of PRT
 * segments, and writes it back in the same order. Contains accepts all three IDs, so a parent can
 * gather the whole block. StartOfStructure accepts only PV1, which marks where a new block begins.
 * Every part here is a plain segment, so StructureToString puts a carriage return before each one.
 */
using System.Linq;

namespace HL7.Structures {

    public class OMI_O23_PATIENT_PATIENT_VISIT_Structure : Structure {
        public global::HL7.Segments.PV1_Segment patientVisit { get; set; }
        public global::HL7.Segments.PV2_Segment patientVisitAdditionalInfo { get; set; }
        public global::HL7.Segments.PRT_Segment[] participationForPatientVisit { get; set; }
    
        public OMI_O23_PATIENT_PATIENT_VISIT_Structure() { }
        public OMI_O23_PATIENT_PATIENT_VISIT_Structure(string[] segments) {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' } );
        }
        public OMI_O23_PATIENT_PATIENT_VISIT_Structure(string[] segments, char fieldSeperator, char[] encodingChars) {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
    
        /// <summary>
        /// Segment IDs come from the first three characters of each string, so the array must not
        /// be empty and each string read must have at least three characters. The order is fixed.
        /// For PV1, PRT, PV2, the PV1 and PRT are read, and PV2 is left unread because its check
        /// has already passed. Given PV2 and PRT without a PV1, patientVisit stays null and both
        /// are still read.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
            int i = 0;
            string current = segments[i].Substring(0,3);
            System.Collections.Generic.List<global::HL7.Segments.PRT_Segment> _participationForPatientVisit = new System.Collections.Generic.List<global::HL7.Segments.PRT_Segment>();

            if (current == "PV1") {
                this.patientVisit = new global::HL7.Segments.PV1_Segment(segments[i++], fieldSeperator, encodingChars);
                current = i < segments.Length? segments[i].Substring(0,3) : "";
            }
            if (current == "PV2") {
                this.patientVisitAdditionalInfo = new global::HL7.Segments.PV2_Segment(segments[i++], fieldSeperator, encodingChars);
                current = i < segments.Length? segments[i].Substring(0,3) : "";
            }
            // Collects every consecutive PRT. The result is an empty array when none follow.
            while (current == "PRT") {
                _participationForPatientVisit.Add(new global::HL7.Segments.PRT_Segment(segments[i++], fieldSeperator, encodingChars));
                current = i < segments.Length? segments[i].Substring(0,3) : "";
            }
            participationForPatientVisit = _participationForPatientVisit.ToArray();
        }
    
        public static bool Contains(string str) {
            if (str == "PV1") {
                return true;
            }
            else if (str == "PV2") {
                return true;
            }
            else if (str == "PRT") {
                return true;
            }
            return false;
        }
        public static bool StartOfStructure(string str) {
            if (str == "PV1") {
                return true;
            }
            return false;
        }
        protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            System.Text.StringBuilder strctBuff = new System.Text.StringBuilder();
            char resultSeperator = '\r';
    
            if(this.patientVisit != null) {
                result.Append(resultSeperator).Append(this.patientVisit.ToString(fieldSeperator, encodingChars));
            }
            if(this.patientVisitAdditionalInfo != null) {
                result.Append(resultSeperator).Append(this.patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));
            }
            // Each PRT gets its own leading carriage return, matching the single segments above.
            if(participationForPatientVisit != null && participationForPatientVisit.Count() > 0) {
                foreach(var strct in participationForPatientVisit) {
                    strctBuff.Append(resultSeperator);
                    strctBuff.Append(strct.ToString(fieldSeperator, encodingChars));
                }
                result.Append(strctBuff);
                strctBuff = new System.Text.StringBuilder();
            }
    
    
    
            return result.ToString();
        }
    
    
    }

}
