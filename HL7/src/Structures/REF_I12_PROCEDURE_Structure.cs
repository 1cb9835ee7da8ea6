/*
 * Wraps a single optional PR1 procedure segment. It parses the segment from the front of a segment
 * array and writes it back as text led by the separator character from HL7Constants.ASCII_CR.
 */
namespace HL7.Structures {
    
    
    public class REF_I12_PROCEDURE_Structure : HL7.Structures.Structure {

        private HL7.Segments.PR1_Segment procedureField;

        public HL7.Segments.PR1_Segment procedure {
            get {
                return this.procedureField;
            }
            set {
                this.procedureField = value;
            }
        }

        public REF_I12_PROCEDURE_Structure() {
        }

        /// <summary>
        /// Supplies the standard HL7 delimiters: '|' for fields, and '^', '~', '\\' and '&amp;' for
        /// components, repetition, escape and subcomponents.
        /// </summary>
        public REF_I12_PROCEDURE_Structure(string[] segments) {
            this.StructureParser(segments, '|', new char[] {
                        '^',
                        '~',
                        '\\',
                        '&'});
        }

        public REF_I12_PROCEDURE_Structure(string[] segments, char fieldSeperator, params char[] encodingChars) {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Only a first segment whose first three characters are PR1 is read. Any other first
        /// segment leaves procedure null and every segment unread. An empty array, or a first entry
        /// shorter than three characters, makes the index or Substring call throw.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, params char[] encodingChars) {
            int index = 0;
            string str = segments[index].Substring(0, 3);
            if ((str == "PR1")) {
                this.procedure = new HL7.Segments.PR1_Segment(segments[index++], fieldSeperator, encodingChars);
                str = ((segments.Length > index) ? segments[index].Substring(0, 3) : "");
            }
        }

        public static bool Contains(string str) {
            if ((str == "PR1")) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// PR1 is both the only member and the only opening id, so each PR1 begins its own group in
        /// a parent that splits on this test.
        /// </summary>
        public static bool StartOfStructure(string str) {
            if ((str == "PR1")) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns an empty string when procedure is null.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, params char[] encodingChars) {
            global::System.Text.StringBuilder REF_I12_PROCEDURE_StructureString = new global::System.Text.StringBuilder();
            global::System.Text.StringBuilder StructureString = new global::System.Text.StringBuilder();
            char SEGMENT_BAR = ((char)(HL7Constants.ASCII_CR));
            if ((this.procedure != null)) {
                REF_I12_PROCEDURE_StructureString.Append((SEGMENT_BAR + this.procedure.ToString(fieldSeperator, encodingChars)));
            }
            return REF_I12_PROCEDURE_StructureString.ToString();
        }
    }
}
