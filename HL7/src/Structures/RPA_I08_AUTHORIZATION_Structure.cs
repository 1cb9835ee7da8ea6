/*
 * Holds an authorization group made of an optional AUT segment followed by an optional CTD
 * segment, and converts it between segment strings and text. Parser reads the two from the front
 * of the array in that order. StructureToString writes the ones that are set in the same order,
 * each led by the separator character from HL7Constants.ASCII_CR.
 */
namespace HL7.Structures {
    
    
    public class RPA_I08_AUTHORIZATION_Structure : HL7.Structures.Structure {

        private HL7.Segments.AUT_Segment authorizationInformationField;

        private HL7.Segments.CTD_Segment contactDataField;

        public HL7.Segments.AUT_Segment authorizationInformation {
            get {
                return this.authorizationInformationField;
            }
            set {
                this.authorizationInformationField = value;
            }
        }

        public HL7.Segments.CTD_Segment contactData {
            get {
                return this.contactDataField;
            }
            set {
                this.contactDataField = value;
            }
        }

        public RPA_I08_AUTHORIZATION_Structure() {
        }

        public RPA_I08_AUTHORIZATION_Structure(string[] segments) {
            // Defaults to '|' for fields, and to '^', '~', '\\' and '&' as the component,
            // repetition, escape and subcomponent characters.
            this.StructureParser(segments, '|', new char[] {
                        '^',
                        '~',
                        '\\',
                        '&'});
        }

        public RPA_I08_AUTHORIZATION_Structure(string[] segments, char fieldSeperator, params char[] encodingChars) {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Segment ids are the first three characters of each entry, so the array must be non-empty
        /// and every examined entry must have at least three characters. Each check runs once and
        /// in a fixed order, so a CTD that comes before an AUT ends parsing after the CTD and
        /// leaves the later AUT unread.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, params char[] encodingChars) {
            int index = 0;
            string str = segments[index].Substring(0, 3);
            if ((str == "AUT")) {
                this.authorizationInformation = new HL7.Segments.AUT_Segment(segments[index++], fieldSeperator, encodingChars);
                str = ((segments.Length > index) ? segments[index].Substring(0, 3) : "");
            }
            if ((str == "CTD")) {
                this.contactData = new HL7.Segments.CTD_Segment(segments[index++], fieldSeperator, encodingChars);
                str = ((segments.Length > index) ? segments[index].Substring(0, 3) : "");
            }
        }

        public static bool Contains(string str) {
            if ((str == "AUT")) {
                return true;
            }
            if ((str == "CTD")) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only AUT opens a group, so a lone CTD can belong to a group but never starts one in a
        /// parent that splits on this test.
        /// </summary>
        public static bool StartOfStructure(string str) {
            if ((str == "AUT")) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Null segments are skipped, so a group with only contactData becomes one separator
        /// followed by the CTD text.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, params char[] encodingChars) {
            global::System.Text.StringBuilder RPA_I08_AUTHORIZATION_StructureString = new global::System.Text.StringBuilder();
            global::System.Text.StringBuilder StructureString = new global::System.Text.StringBuilder();
            char SEGMENT_BAR = ((char)(HL7Constants.ASCII_CR));
            if ((this.authorizationInformation != null)) {
                RPA_I08_AUTHORIZATION_StructureString.Append((SEGMENT_BAR + this.authorizationInformation.ToString(fieldSeperator, encodingChars)));
            }
            if ((this.contactData != null)) {
                RPA_I08_AUTHORIZATION_StructureString.Append((SEGMENT_BAR + this.contactData.ToString(fieldSeperator, encodingChars)));
            }
            return RPA_I08_AUTHORIZATION_StructureString.ToString();
        }
    }
}
