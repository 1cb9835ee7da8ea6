using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
    /// <summary>
    /// Represents the HL7 REF_I12_PATIENT_VISIT Structure. A structure containing the patient visit for a REF_I12_REFERRAL_INFORMATION group. See chapter(s): 15.4.2
    /// </summary>
    public class REF_I12_PATIENT_VISIT_Structure : Structure{
    
        private PV1_Segment patientVisitField;
        private PV2_Segment patientVisitAdditionalInfoField;
        
        /// <summary>
        /// Represents the HL7 PV1 Segment.
        /// </summary>
        public PV1_Segment patientVisit {
            get {
                return this.patientVisitField;
            }
            set {
                this.patientVisitField = value;
            }
        }
        
        /// <summary>
        /// Represents the HL7 PV2 Segment.
        /// </summary>
        public PV2_Segment patientVisitAdditionalInfo {
            get {
                return this.patientVisitAdditionalInfoField;
            }
            set {
                this.patientVisitAdditionalInfoField = value;
            }
        }
        
        /// <summary>
        /// Empty constructor
        /// </summary>
        public REF_I12_PATIENT_VISIT_Structure() : 
                base() {
        }
        
        /// <summary>
        /// Constructor that initializes the structure by raw HL7 segments
        /// </summary>
        /// <param name="segments">Raw HL7 segments</param>
        public REF_I12_PATIENT_VISIT_Structure(string[] segments) {
            // Uses '|' and the '^', '~', '\\', '&' encoding chars as defaults.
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
        public REF_I12_PATIENT_VISIT_Structure(string[] segments, char fieldSeperator, char[] encodingChars) {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }
        
        /// <summary>
        /// PV1 and PV2 are each read at most once, PV1 first; a second PV1 or anything after PV2 is
        /// left unread.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
            int index = 0; // Current segment index in the segments list
            // Throws on an empty array or a first segment shorter than three characters.
            string segment = segments[index].Substring(0, 3);
            
            // Parse the PV1 segment
            if ((segment == "PV1")) {
                this.patientVisit = new PV1_Segment(segments[index++], fieldSeperator, encodingChars);
                segment = ((index < segments.Length) ? segments[index].Substring(0, 3) : "");
            }
            
            // Parse the PV2 segment
            if ((segment == "PV2")) {
                // PV2 is accepted even when PV1 was absent, since its check only looks at the
                // current segment.
                this.patientVisitAdditionalInfo = new PV2_Segment(segments[index++], fieldSeperator, encodingChars);
                // The updated segment is not used again here; the step keeps the pattern of the
                // other parsers.
                segment = ((index < segments.Length) ? segments[index].Substring(0, 3) : "");
            }
        }
        
        /// <summary>
        /// Checks if a given string is part of the Structure
        /// </summary>
        /// <param name="str">string to check</param>
        /// <returns>If the string is part of the Structure</returns>
        public static bool Contains(string str) {
            if ((str == "PV1")) {
                return true;
            }
            if ((str == "PV2")) {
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
            // Only PV1 starts the group; a leading PV2 still belongs to it through Contains but
            // does not begin a new one.
            if ((str == "PV1")) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Both segments are optional and are written PV1 then PV2, each after a carriage return.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
            StringBuilder builder = new StringBuilder();
            StringBuilder tmpBuilder = new StringBuilder(); // Temorary string builder
            char sep = ((char)(HL7Constants.ASCII_CR));
            
            if ((this.patientVisit != null)) {
                builder.Append(sep + this.patientVisit.ToString(fieldSeperator, encodingChars));
            }
            
            if ((this.patientVisitAdditionalInfo != null)) {
                builder.Append(sep + this.patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));
            }
            
            return builder.ToString();
        }
    }
}
