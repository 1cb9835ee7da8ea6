using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
    /// <summary>
    /// Represents the HL7 RDE_O11_PATIENT Structure. A structure containing information for an RDE_O11_PHARMACY_ENCODED_ORDER group that includes patient insurance information. See chapter(s): 4.7.2
    /// </summary>
    public class RDE_O11_PATIENT_Structure : Structure{
    
        private PID_Segment patientIdentificationField;
        private PD1_Segment additionalDemographicsField;
        private PRT_Segment[] participationForPatientField;
        private NTE_Segment[] notesAndCommentsForPatientIdField;
        private GT1_Segment guarantorField;
        private AL1_Segment[] allergyInformationField;
        private RDE_O11_PATIENT_PATIENT_VISIT_Structure patientVisitField;
        private RDE_O11_PATIENT_INSURANCE_Structure[] insuranceField;
        
        /// <summary>
        /// Represents the HL7 PID Segment.
        /// </summary>
        public PID_Segment patientIdentification {
            get {
                return this.patientIdentificationField;
            }
            set {
                this.patientIdentificationField = value;
            }
        }
        
        /// <summary>
        /// Represents the HL7 PD1 Segment.
        /// </summary>
        public PD1_Segment additionalDemographics {
            get {
                return this.additionalDemographicsField;
            }
            set {
                this.additionalDemographicsField = value;
            }
        }
        
        /// <summary>
        /// Represents the HL7 PRT Segment.
        /// </summary>
        public PRT_Segment[] participationForPatient {
            get {
                return this.participationForPatientField;
            }
            set {
                this.participationForPatientField = value;
            }
        }
        
        /// <summary>
        /// Represents the HL7 NTE Segment.
        /// </summary>
        public NTE_Segment[] notesAndCommentsForPatientId {
            get {
                return this.notesAndCommentsForPatientIdField;
            }
            set {
                this.notesAndCommentsForPatientIdField = value;
            }
        }
        
        /// <summary>
        /// Represents the HL7 GT1 Segment.
        /// </summary>
        public GT1_Segment guarantor {
            get {
                return this.guarantorField;
            }
            set {
                this.guarantorField = value;
            }
        }
        
        /// <summary>
        /// Represents the HL7 AL1 Segment.
        /// </summary>
        public AL1_Segment[] allergyInformation {
            get {
                return this.allergyInformationField;
            }
            set {
                this.allergyInformationField = value;
            }
        }
        
        /// <summary>
        /// Represents the structure RDE_O11_PATIENT_VISIT. A structure containing the patient visit information for the activity triggering the event. See chapter(s): 3.3.2
        /// </summary>
        public RDE_O11_PATIENT_PATIENT_VISIT_Structure patientVisit {
            get {
                return this.patientVisitField;
            }
            set {
                this.patientVisitField = value;
            }
        }
        
        /// <summary>
        /// Represents the structure RDE_O11_PATIENT_INSURANCE. A structure containing patient information for an RDE_O11_PHARMACY_ENCODED_ORDER group that includes patient insurance information. See chapter(s): 4.7.2
        /// </summary>
        public RDE_O11_PATIENT_INSURANCE_Structure[] insurance {
            get {
                return this.insuranceField;
            }
            set {
                this.insuranceField = value;
            }
        }
        
        /// <summary>
        /// Empty constructor
        /// </summary>
        public RDE_O11_PATIENT_Structure() : 
                base() {
        }
        
        /// <summary>
        /// Constructor that initializes the structure by raw HL7 segments
        /// </summary>
        /// <param name="segments">Raw HL7 segments</param>
        public RDE_O11_PATIENT_Structure(string[] segments) {
            // Uses '|' as field separator and '^', '~', '\\', '&' as encoding chars.
            this.StructureParser(segments, '|', new char[] {
                        '^', 
                        '~', 
                        '\\', 
                        '&'});
        }
        
        /// <summary>
        /// An optimized constructor that initializes the structure by raw HL7 segments, accepts the field seperator and encoding chars as serparameter
        /// </summary>
        /// <param name="segments">Raw HL7 segments</param>
        /// <param name="fieldSeperator">Field seperator in the source HL7 Message</param>
        /// <param name="encodingChars">Encoding Chars for the ComposMembers</param>
        public RDE_O11_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars) {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }
        
        /// <summary>
        /// Parse order is PID, PD1, PRT, NTE, visit group, insurance groups, GT1, AL1, and it
        /// differs from the order used by StructureToString; a segment out of place ends parsing,
        /// and it and the rest are dropped silently.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
            int index = 0; // Current segment index in the segments list
            // The array must be non-empty and every segment read must be at least three characters
            // long.
            string segment = segments[index].Substring(0, 3);
            
            // Define the necessary list variables
            List<PRT_Segment> participationForPatient = new List<PRT_Segment>();
            List<NTE_Segment> notesAndCommentsForPatientId = new List<NTE_Segment>();
            List<AL1_Segment> allergyInformation = new List<AL1_Segment>();
            List<RDE_O11_PATIENT_INSURANCE_Structure> insurance = new List<RDE_O11_PATIENT_INSURANCE_Structure>();
            
            // Parse the PID segment
            if ((segment == "PID")) {
                // PID is optional; without it patientIdentification stays null and the remaining
                // steps still run.
                this.patientIdentification = new PID_Segment(segments[index++], fieldSeperator, encodingChars);
                segment = ((index < segments.Length) ? segments[index].Substring(0, 3) : "");
            }
            
            // Parse the PD1 segment
            if ((segment == "PD1")) {
                this.additionalDemographics = new PD1_Segment(segments[index++], fieldSeperator, encodingChars);
                segment = ((index < segments.Length) ? segments[index].Substring(0, 3) : "");
            }
            
            // Parse PRT segments
            while ((segment == "PRT")) {
                participationForPatient.Add(new PRT_Segment(segments[index++], fieldSeperator, encodingChars));
                segment = ((index < segments.Length) ? segments[index].Substring(0, 3) : "");
            }
            
            // Parse NTE segments
            while ((segment == "NTE")) {
                notesAndCommentsForPatientId.Add(new NTE_Segment(segments[index++], fieldSeperator, encodingChars));
                segment = ((index < segments.Length) ? segments[index].Substring(0, 3) : "");
            }
            
            // Parse Structures
            if (RDE_O11_PATIENT_PATIENT_VISIT_Structure.Contains(segment)) {
                // The visit group is taken once: every following segment accepted by its Contains
                // goes into one run, with no split on a start segment.
                List<string> tempSegments = new List<string>();
                while (RDE_O11_PATIENT_PATIENT_VISIT_Structure.Contains(segment)) {
                    // Because of this greedy run, a type that the visit group also accepts would
                    // be taken into the visit instead of the later groups or segments.
                    tempSegments.Add(segments[index++]);
                    if ((index < segments.Length)) {
                        segment = segments[index].Substring(0, 3);
                    }
                    else {
                        segment = "";
                        break;
                    }
                }
                // Only one visit is kept; the nested structure parses the whole run, so a second
                // visit group cannot occur here.
                this.patientVisit = new RDE_O11_PATIENT_PATIENT_VISIT_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars);
            }
            
            // Parse Structures
            if (RDE_O11_PATIENT_INSURANCE_Structure.Contains(segment)) {
                List<string> tempSegments = new List<string>();
                while (RDE_O11_PATIENT_INSURANCE_Structure.Contains(segment)) {
                    // A new insurance entry begins at each start segment after the first, for
                    // example two insurance starts followed by one other line yield entries of one
                    // and two segments.
                    if (RDE_O11_PATIENT_INSURANCE_Structure.StartOfStructure(segment) && (tempSegments.Count > 0)) {
                        insurance.Add(new RDE_O11_PATIENT_INSURANCE_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars));
                        tempSegments = new List<string>();
                    }
                    tempSegments.Add(segments[index++]);
                    if ((index < segments.Length)) {
                        segment = segments[index].Substring(0, 3);
                    }
                    else {
                        segment = "";
                        break;
                    }
                }
                // The final run is added after the loop, so entering this branch always yields at
                // least one insurance entry.
                insurance.Add(new RDE_O11_PATIENT_INSURANCE_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars));
            }
            
            // Parse the GT1 segment
            if ((segment == "GT1")) {
                // GT1 is only checked after the insurance groups; if it came earlier it would end
                // parsing there.
                this.guarantor = new GT1_Segment(segments[index++], fieldSeperator, encodingChars);
                segment = ((index < segments.Length) ? segments[index].Substring(0, 3) : "");
            }
            
            // Parse AL1 segments
            while ((segment == "AL1")) {
                allergyInformation.Add(new AL1_Segment(segments[index++], fieldSeperator, encodingChars));
                segment = ((index < segments.Length) ? segments[index].Substring(0, 3) : "");
            }
            
            // Put values in there arrays
            this.participationForPatient = participationForPatient.ToArray();
            this.notesAndCommentsForPatientId = notesAndCommentsForPatientId.ToArray();
            this.allergyInformation = allergyInformation.ToArray();
            this.insurance = insurance.ToArray();
        }
        
        /// <summary>
        /// Checks if a given string is part of the Structure
        /// </summary>
        /// <param name="str">string to check</param>
        /// <returns>If the string is part of the Structure</returns>
        public static bool Contains(string str) {
            // Must cover every segment the visit and insurance groups accept, so a parent keeps
            // those lines inside this patient group.
            if ((str == "PID")) {
                return true;
            }
            if ((str == "PD1")) {
                return true;
            }
            if ((str == "PRT")) {
                return true;
            }
            if ((str == "NTE")) {
                return true;
            }
            if ((str == "GT1")) {
                return true;
            }
            if ((str == "AL1")) {
                return true;
            }
            if (RDE_O11_PATIENT_PATIENT_VISIT_Structure.Contains(str)) {
                return true;
            }
            if (RDE_O11_PATIENT_INSURANCE_Structure.Contains(str)) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Check if the given string is segment x of the Structure
        /// </summary>
        /// <param name="str">string to check</param>
        /// <returns>If the string is segment x of the Structure</returns>
        public static bool StartOfStructure(string str) {
            // Each PID starts a new patient in a parent that splits on this.
            if ((str == "PID")) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Writes GT1 and AL1 after the visit and insurance parts, which is the same order Parser
        /// reads them in.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
            StringBuilder builder = new StringBuilder();
            StringBuilder tmpBuilder = new StringBuilder(); // Temorary string builder
            char sep = ((char)(HL7Constants.ASCII_CR));
            
            if ((this.patientIdentification != null)) {
                builder.Append(sep + this.patientIdentification.ToString(fieldSeperator, encodingChars));
            }
            
            if ((this.additionalDemographics != null)) {
                builder.Append(sep + this.additionalDemographics.ToString(fieldSeperator, encodingChars));
            }
            
            if ((this.participationForPatient != null)
                        && (this.participationForPatient.Count() > 0)) {
                foreach (PRT_Segment item in this.participationForPatient) {
                    tmpBuilder.Append(sep);
                    tmpBuilder.Append(item.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            
            if ((this.notesAndCommentsForPatientId != null)
                        && (this.notesAndCommentsForPatientId.Count() > 0)) {
                foreach (NTE_Segment item in this.notesAndCommentsForPatientId) {
                    tmpBuilder.Append(sep);
                    tmpBuilder.Append(item.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            
            if ((this.patientVisit != null)) {
                // No separator is added for the visit and insurance groups because nested
                // structures start each segment with their own carriage return.
                builder.Append(this.patientVisit.ToString(fieldSeperator, encodingChars));
            }
            
            if ((this.insurance != null)
                        && (this.insurance.Count() > 0)) {
                foreach (RDE_O11_PATIENT_INSURANCE_Structure item in this.insurance) {
                    tmpBuilder.Append(item.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            
            if ((this.guarantor != null)) {
                builder.Append(sep + this.guarantor.ToString(fieldSeperator, encodingChars));
            }
            
            if ((this.allergyInformation != null)
                        && (this.allergyInformation.Count() > 0)) {
                foreach (AL1_Segment item in this.allergyInformation) {
                    tmpBuilder.Append(sep);
                    tmpBuilder.Append(item.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            
            return builder.ToString();
        }
    }
}
