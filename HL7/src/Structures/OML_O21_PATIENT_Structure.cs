/*
 * Parses the patient part of an order message and serialises it back in the same order. The parts
 * are PID, PD1, repeating PRT, NTE and NK1 segments, a patient visit structure, repeating
 * insurance structures, then GT1 and repeating AL1. Parser walks the segment strings once and
 * fills each slot only when the next segment's ID fits it. It hands nested runs to the visit and
 * insurance structures' own constructors. The static Contains lets a parent gather every segment
 * this structure or its nested ones accept. StartOfStructure, true only for PID, marks where a new
 * patient begins.
 */
using System.Linq;

namespace HL7.Structures {

    public class OML_O21_PATIENT_Structure : Structure {
        public global::HL7.Segments.PID_Segment patientIdentification { get; set; }
        public global::HL7.Segments.PD1_Segment additionalDemographics { get; set; }
        public global::HL7.Segments.PRT_Segment[] participationForPatient { get; set; }
        public global::HL7.Segments.NTE_Segment[] notesAndCommentsForPatientId { get; set; }
        public global::HL7.Segments.NK1_Segment[] nextOfKinAssociatedParties { get; set; }
        public global::HL7.Segments.GT1_Segment guarantor { get; set; }
        public global::HL7.Segments.AL1_Segment[] allergyInformation { get; set; }
        public OML_O21_PATIENT_PATIENT_VISIT_Structure patientVisit { get; set; }
        public OML_O21_PATIENT_INSURANCE_Structure[] insurance { get; set; }
    
        public OML_O21_PATIENT_Structure() { }
        public OML_O21_PATIENT_Structure(string[] segments) {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' } );
        }
        public OML_O21_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars) {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
    
        /// <summary>
        /// IDs are the first three characters of each string, so segments must be non-empty and
        /// each string reached must be at least three characters long. Each slot is tried once, in
        /// the order below, so a segment that arrives after its slot has passed is tried only
        /// against the later checks. Once no check matches, the rest of the array is left unread
        /// here.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
            int i = 0;
            string current = segments[i].Substring(0,3);
            // Repeating parts gather into lists and become arrays at the end, so each is an empty
            // array rather than null when absent.
            System.Collections.Generic.List<global::HL7.Segments.PRT_Segment> _participationForPatient = new System.Collections.Generic.List<global::HL7.Segments.PRT_Segment>();
            System.Collections.Generic.List<global::HL7.Segments.NTE_Segment> _notesAndCommentsForPatientId = new System.Collections.Generic.List<global::HL7.Segments.NTE_Segment>();
            System.Collections.Generic.List<global::HL7.Segments.NK1_Segment> _nextOfKinAssociatedParties = new System.Collections.Generic.List<global::HL7.Segments.NK1_Segment>();
            System.Collections.Generic.List<global::HL7.Segments.AL1_Segment> _allergyInformation = new System.Collections.Generic.List<global::HL7.Segments.AL1_Segment>();
            System.Collections.Generic.List<OML_O21_PATIENT_INSURANCE_Structure> _insurance = new System.Collections.Generic.List<OML_O21_PATIENT_INSURANCE_Structure>();

            if (current == "PID") {
                this.patientIdentification = new global::HL7.Segments.PID_Segment(segments[i++], fieldSeperator, encodingChars);
                current = i < segments.Length? segments[i].Substring(0,3) : "";
            }
            if (current == "PD1") {
                this.additionalDemographics = new global::HL7.Segments.PD1_Segment(segments[i++], fieldSeperator, encodingChars);
                current = i < segments.Length? segments[i].Substring(0,3) : "";
            }
            while (current == "PRT") {
                _participationForPatient.Add(new global::HL7.Segments.PRT_Segment(segments[i++], fieldSeperator, encodingChars));
                current = i < segments.Length? segments[i].Substring(0,3) : "";
            }
            while (current == "NTE") {
                _notesAndCommentsForPatientId.Add(new global::HL7.Segments.NTE_Segment(segments[i++], fieldSeperator, encodingChars));
                current = i < segments.Length? segments[i].Substring(0,3) : "";
            }
            while (current == "NK1") {
                _nextOfKinAssociatedParties.Add(new global::HL7.Segments.NK1_Segment(segments[i++], fieldSeperator, encodingChars));
                current = i < segments.Length? segments[i].Substring(0,3) : "";
            }
            // Unlike the insurance loop, there is no StartOfStructure split here. Every
            // consecutive segment the visit structure accepts goes into a single patientVisit.
            if(OML_O21_PATIENT_PATIENT_VISIT_Structure.Contains(current)) {
                System.Collections.Generic.List<string> strct = new System.Collections.Generic.List<string>();
                while (OML_O21_PATIENT_PATIENT_VISIT_Structure.Contains(current)) {
                    strct.Add(segments[i++]);
                    if (i < segments.Length) {
                        current = segments[i].Substring(0,3);
                    }
                    else {
                        current = "";
                        // Breaking at the end of input still lets the visit be built from what was
                        // buffered.
                        break;
                    }
                }
                this.patientVisit = new OML_O21_PATIENT_PATIENT_VISIT_Structure(strct.ToArray(), fieldSeperator, encodingChars);
            }
            // Insurance runs are cut at each flagged start that comes after the first buffered
            // segment. The last buffer is added after the loop, so a run always yields at least
            // one insurance structure. For example, six accepted segments with starts flagged at
            // the first and fourth give two structures of three.
            if(OML_O21_PATIENT_INSURANCE_Structure.Contains(current)) {
                System.Collections.Generic.List<string> strct = new System.Collections.Generic.List<string>();
                while (OML_O21_PATIENT_INSURANCE_Structure.Contains(current)) {
                    if(OML_O21_PATIENT_INSURANCE_Structure.StartOfStructure(current) && strct.Count > 0) {
                        _insurance.Add(new OML_O21_PATIENT_INSURANCE_Structure(strct.ToArray(), fieldSeperator, encodingChars));
                        strct = new System.Collections.Generic.List<string>();
                    }
                    strct.Add(segments[i++]);
                    if (i < segments.Length) {
                        current = segments[i].Substring(0,3);
                    }
                    else {
                        current = "";
                        break;
                    }
                }
                _insurance.Add(new OML_O21_PATIENT_INSURANCE_Structure(strct.ToArray(), fieldSeperator, encodingChars));
            }
            // GT1 is checked once, after the insurance runs. Segments after it are tried only
            // against AL1.
            if (current == "GT1") {
                this.guarantor = new global::HL7.Segments.GT1_Segment(segments[i++], fieldSeperator, encodingChars);
                current = i < segments.Length? segments[i].Substring(0,3) : "";
            }
            // AL1 is the last slot, so the first segment after the allergy run ends what this
            // parser reads.
            while (current == "AL1") {
                _allergyInformation.Add(new global::HL7.Segments.AL1_Segment(segments[i++], fieldSeperator, encodingChars));
                current = i < segments.Length? segments[i].Substring(0,3) : "";
            }
            participationForPatient = _participationForPatient.ToArray();
            notesAndCommentsForPatientId = _notesAndCommentsForPatientId.ToArray();
            nextOfKinAssociatedParties = _nextOfKinAssociatedParties.ToArray();
            allergyInformation = _allergyInformation.ToArray();
            insurance = _insurance.ToArray();
        }
    
        /// <summary>
        /// Accepts the structure's own segment IDs plus anything the nested visit or insurance
        /// structures accept, so a parent keeps routing the whole patient block here.
        /// </summary>
        public static bool Contains(string str) {
            if (str == "PID") {
                return true;
            }
            else if (str == "PD1") {
                return true;
            }
            else if (str == "PRT") {
                return true;
            }
            else if (str == "NTE") {
                return true;
            }
            else if (str == "NK1") {
                return true;
            }
            else if (str == "GT1") {
                return true;
            }
            else if (str == "AL1") {
                return true;
            }
            else if(OML_O21_PATIENT_PATIENT_VISIT_Structure.Contains(str)) {
                return true; 
            }
            else if(OML_O21_PATIENT_INSURANCE_Structure.Contains(str)) {
                return true; 
            }
            return false;
        }
        /// <summary>
        /// Only PID starts a new patient, so a parent splitting repeated patients cuts the run at
        /// each PID.
        /// </summary>
        public static bool StartOfStructure(string str) {
            if (str == "PID") {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Writes the parts in the same order Parser fills them. Direct segments get a leading
        /// carriage return. Nested visit and insurance text is appended as their own ToString
        /// returns it. The null checks cover instances made with the parameterless constructor,
        /// where no arrays are set.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            System.Text.StringBuilder strctBuff = new System.Text.StringBuilder();
            char resultSeperator = '\r';
    
            if(this.patientIdentification != null) {
                result.Append(resultSeperator).Append(this.patientIdentification.ToString(fieldSeperator, encodingChars));
            }
            if(this.additionalDemographics != null) {
                result.Append(resultSeperator).Append(this.additionalDemographics.ToString(fieldSeperator, encodingChars));
            }
            if(participationForPatient != null && participationForPatient.Count() > 0) {
                foreach(var strct in participationForPatient) {
                    strctBuff.Append(resultSeperator);
                    strctBuff.Append(strct.ToString(fieldSeperator, encodingChars));
                }
                result.Append(strctBuff);
                // The buffer is reset after each list, so the next list starts empty instead of
                // repeating earlier text.
                strctBuff = new System.Text.StringBuilder();
            }
    
            if(notesAndCommentsForPatientId != null && notesAndCommentsForPatientId.Count() > 0) {
                foreach(var strct in notesAndCommentsForPatientId) {
                    strctBuff.Append(resultSeperator);
                    strctBuff.Append(strct.ToString(fieldSeperator, encodingChars));
                }
                result.Append(strctBuff);
                strctBuff = new System.Text.StringBuilder();
            }
    
            if(nextOfKinAssociatedParties != null && nextOfKinAssociatedParties.Count() > 0) {
                foreach(var strct in nextOfKinAssociatedParties) {
                    strctBuff.Append(resultSeperator);
                    strctBuff.Append(strct.ToString(fieldSeperator, encodingChars));
                }
                result.Append(strctBuff);
                strctBuff = new System.Text.StringBuilder();
            }
    
            // No carriage return is added before the visit structure here; its text is appended as
            // its own ToString returns it.
            if(this.patientVisit != null) {
                result.Append(this.patientVisit.ToString(fieldSeperator, encodingChars));
            }
            if(insurance != null &&insurance.Count() > 0) {
                foreach(var strct in insurance) {
                    strctBuff.Append(strct.ToString(fieldSeperator, encodingChars));
                }
                result.Append(strctBuff);
                strctBuff = new System.Text.StringBuilder();
            }
    
            if(this.guarantor != null) {
                result.Append(resultSeperator).Append(this.guarantor.ToString(fieldSeperator, encodingChars));
            }
            if(allergyInformation != null && allergyInformation.Count() > 0) {
                foreach(var strct in allergyInformation) {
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
