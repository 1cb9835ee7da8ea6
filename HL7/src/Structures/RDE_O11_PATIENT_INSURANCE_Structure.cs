/*
 * Holds one insurance group of up to three segments, IN1, IN2 and IN3, and converts it between
 * split segment strings and text. The constructors pass the segment strings and delimiters to the
 * inherited StructureParser. Parser walks the array from the front and takes each id at most once,
 * in that fixed order, leaving segments that do not match unread. StructureToString writes back
 * whichever segments are set, in the same order, each led by the separator character from
 * HL7Constants.ASCII_CR.
 */
namespace HL7.Structures {
    
    
    public class RDE_O11_PATIENT_INSURANCE_Structure : HL7.Structures.Structure {

        private HL7.Segments.IN1_Segment insuranceField;

        private HL7.Segments.IN2_Segment insuranceAdditionalInformationField;

        private HL7.Segments.IN3_Segment insuranceAdditionalInformationCertificationField;

        public HL7.Segments.IN1_Segment insurance {
            get {
                return this.insuranceField;
            }
            set {
                this.insuranceField = value;
            }
        }

        public HL7.Segments.IN2_Segment insuranceAdditionalInformation {
            get {
                return this.insuranceAdditionalInformationField;
            }
            set {
                this.insuranceAdditionalInformationField = value;
            }
        }

        public HL7.Segments.IN3_Segment insuranceAdditionalInformationCertification {
            get {
                return this.insuranceAdditionalInformationCertificationField;
            }
            set {
                this.insuranceAdditionalInformationCertificationField = value;
            }
        }

        public RDE_O11_PATIENT_INSURANCE_Structure() {
        }

        /// <summary>
        /// Supplies the standard HL7 delimiters: '|' between fields, and '^', '~', '\\' and '&amp;'
        /// as the component, repetition, escape and subcomponent characters.
        /// </summary>
        public RDE_O11_PATIENT_INSURANCE_Structure(string[] segments) {
            this.StructureParser(segments, '|', new char[] {
                        '^',
                        '~',
                        '\\',
                        '&'});
        }

        public RDE_O11_PATIENT_INSURANCE_Structure(string[] segments, char fieldSeperator, params char[] encodingChars) {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// The first three characters of each segment are its id, so the array must be non-empty
        /// and every examined entry must have at least three characters, or the index or Substring
        /// call throws. Index moves forward only on a match. For ids IN1, IN3 the IN2 step is
        /// skipped and both segments are set. For IN2, IN1 parsing stops after IN2 and the IN1
        /// stays unread.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, params char[] encodingChars) {
            int index = 0;
            string str = segments[index].Substring(0, 3);
            if ((str == "IN1")) {
                this.insurance = new HL7.Segments.IN1_Segment(segments[index++], fieldSeperator, encodingChars);
                // Once the array is used up, str becomes empty, so the later id checks fail
                // instead of indexing past the end.
                str = ((segments.Length > index) ? segments[index].Substring(0, 3) : "");
            }
            if ((str == "IN2")) {
                this.insuranceAdditionalInformation = new HL7.Segments.IN2_Segment(segments[index++], fieldSeperator, encodingChars);
                str = ((segments.Length > index) ? segments[index].Substring(0, 3) : "");
            }
            if ((str == "IN3")) {
                this.insuranceAdditionalInformationCertification = new HL7.Segments.IN3_Segment(segments[index++], fieldSeperator, encodingChars);
                str = ((segments.Length > index) ? segments[index].Substring(0, 3) : "");
            }
        }

        /// <summary>
        /// Parent structures can use this test to decide whether a segment id belongs to this
        /// group. Matching is exact and case-sensitive.
        /// </summary>
        public static bool Contains(string str) {
            if ((str == "IN1")) {
                return true;
            }
            if ((str == "IN2")) {
                return true;
            }
            if ((str == "IN3")) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only IN1 opens a new group, so a parent that splits repeats on this test keeps IN2 and
        /// IN3 with the group before them.
        /// </summary>
        public static bool StartOfStructure(string str) {
            if ((str == "IN1")) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Absent segments are skipped rather than written as empty lines. With insurance and
        /// insuranceAdditionalInformationCertification set, the result is separator, IN1 text,
        /// separator, IN3 text, so it starts with a separator and has none at the end.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, params char[] encodingChars) {
            global::System.Text.StringBuilder RDE_O11_PATIENT_INSURANCE_StructureString = new global::System.Text.StringBuilder();
            global::System.Text.StringBuilder StructureString = new global::System.Text.StringBuilder();
            char SEGMENT_BAR = ((char)(HL7Constants.ASCII_CR));
            if ((this.insurance != null)) {
                RDE_O11_PATIENT_INSURANCE_StructureString.Append((SEGMENT_BAR + this.insurance.ToString(fieldSeperator, encodingChars)));
            }
            if ((this.insuranceAdditionalInformation != null)) {
                RDE_O11_PATIENT_INSURANCE_StructureString.Append((SEGMENT_BAR + this.insuranceAdditionalInformation.ToString(fieldSeperator, encodingChars)));
            }
            if ((this.insuranceAdditionalInformationCertification != null)) {
                RDE_O11_PATIENT_INSURANCE_StructureString.Append((SEGMENT_BAR + this.insuranceAdditionalInformationCertification.ToString(fieldSeperator, encodingChars)));
            }
            return RDE_O11_PATIENT_INSURANCE_StructureString.ToString();
        }
    }
}
