/*
 * Holds a procedure group: an optional PR1 segment followed by one nested authorization structure
 * built from the segments after it. Parser reads the PR1. It then hands every following segment
 * that RPA_I08_PROCEDURE_AUTHORIZATION_Structure.Contains accepts to that structure's constructor
 * as a single array. StructureToString writes the PR1 and then the nested structure's text.
 */
namespace HL7.Structures {
    
    
    public class RPA_I08_PROCEDURE_Structure : HL7.Structures.Structure {

        private HL7.Segments.PR1_Segment procedureField;

        /// <summary>
        /// Built from one run of segments. That run is never split into several authorizations
        /// here.
        /// </summary>
        private RPA_I08_PROCEDURE_AUTHORIZATION_Structure authorizationField;

        public HL7.Segments.PR1_Segment procedure {
            get {
                return this.procedureField;
            }
            set {
                this.procedureField = value;
            }
        }

        public RPA_I08_PROCEDURE_AUTHORIZATION_Structure authorization {
            get {
                return this.authorizationField;
            }
            set {
                this.authorizationField = value;
            }
        }

        public RPA_I08_PROCEDURE_Structure() {
        }

        public RPA_I08_PROCEDURE_Structure(string[] segments) {
            // Defaults to '|' for fields, and to '^', '~', '\\' and '&' as the encoding
            // characters.
            this.StructureParser(segments, '|', new char[] {
                        '^',
                        '~',
                        '\\',
                        '&'});
        }

        public RPA_I08_PROCEDURE_Structure(string[] segments, char fieldSeperator, params char[] encodingChars) {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Ids come from the first three characters of each segment, so the array must be non-empty
        /// and every examined entry must have at least three characters.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, params char[] encodingChars) {
            int index = 0;
            string str = segments[index].Substring(0, 3);
            if ((str == "PR1")) {
                this.procedure = new HL7.Segments.PR1_Segment(segments[index++], fieldSeperator, encodingChars);
                str = ((segments.Length > index) ? segments[index].Substring(0, 3) : "");
            }
            // The run ends at the first segment the nested Contains rejects, which stays unread,
            // or at the end of the array. If no segment is accepted, authorization stays null.
            if (RPA_I08_PROCEDURE_AUTHORIZATION_Structure.Contains(str)) {
                global::System.Collections.Generic.List<string> structStrings = new global::System.Collections.Generic.List<string>();
                while (RPA_I08_PROCEDURE_AUTHORIZATION_Structure.Contains(str)) {
                    structStrings.Add(segments[index++]);
                    if ((segments.Length > index)) {
                        str = segments[index].Substring(0, 3);
                    }
                    else {
                        str = "";
                        // Breaking here keeps the loop condition from testing a stale id and the
                        // body from reading segments[index] past the end.
                        break;
                    }
                }
                this.authorization = new RPA_I08_PROCEDURE_AUTHORIZATION_Structure(structStrings.ToArray(), fieldSeperator, encodingChars);
            }
        }

        /// <summary>
        /// Also returns true for the nested group's ids, so a parent collecting this group takes
        /// the authorization segments along with it.
        /// </summary>
        public static bool Contains(string str) {
            if ((str == "PR1")) {
                return true;
            }
            if (RPA_I08_PROCEDURE_AUTHORIZATION_Structure.Contains(str)) {
                return true;
            }
            return false;
        }

        public static bool StartOfStructure(string str) {
            if ((str == "PR1")) {
                return true;
            }
            return false;
        }

        protected override string StructureToString(char fieldSeperator, params char[] encodingChars) {
            global::System.Text.StringBuilder RPA_I08_PROCEDURE_StructureString = new global::System.Text.StringBuilder();
            global::System.Text.StringBuilder StructureString = new global::System.Text.StringBuilder();
            char SEGMENT_BAR = ((char)(HL7Constants.ASCII_CR));
            if ((this.procedure != null)) {
                RPA_I08_PROCEDURE_StructureString.Append((SEGMENT_BAR + this.procedure.ToString(fieldSeperator, encodingChars)));
            }
            if ((this.authorization != null)) {
                // No separator is added before the nested text, unlike the PR1 line. The text is
                // appended exactly as the nested ToString returns it.
                RPA_I08_PROCEDURE_StructureString.Append(this.authorization.ToString(fieldSeperator, encodingChars));
            }
            return RPA_I08_PROCEDURE_StructureString.ToString();
        }
    }
}
