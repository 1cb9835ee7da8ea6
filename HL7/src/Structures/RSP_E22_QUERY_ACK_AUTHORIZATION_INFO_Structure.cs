/*
 * Holds an authorization info group: an optional IVC segment, an optional PSG segment, and a list
 * of repeated RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_PSL_ITEM_INFO_Structure item groups. Parser
 * reads IVC and PSG in that order, then slices the following segments into item groups. It uses
 * the nested class's Contains to find the run and its StartOfStructure to find where each repeat
 * begins. StructureToString writes IVC and PSG, each led by the HL7Constants.ASCII_CR separator,
 * and then appends each item group's text.
 */
using System.Linq;

namespace HL7.Structures {
    
    
    public class RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_Structure : HL7.Structures.Structure {

        private HL7.Segments.IVC_Segment invoiceField;

        private HL7.Segments.PSG_Segment productServiceGroupField;

        /// <summary>
        /// After parsing, this is an array that is empty when no item segment follows. Each entry
        /// is built from its own slice of segments.
        /// </summary>
        private RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_PSL_ITEM_INFO_Structure[] pslItemInfoField;

        public HL7.Segments.IVC_Segment invoice {
            get {
                return this.invoiceField;
            }
            set {
                this.invoiceField = value;
            }
        }

        public HL7.Segments.PSG_Segment productServiceGroup {
            get {
                return this.productServiceGroupField;
            }
            set {
                this.productServiceGroupField = value;
            }
        }

        public RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_PSL_ITEM_INFO_Structure[] pslItemInfo {
            get {
                return this.pslItemInfoField;
            }
            set {
                this.pslItemInfoField = value;
            }
        }

        public RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_Structure() {
        }

        public RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_Structure(string[] segments) {
            // Defaults to '|' for fields, and to '^', '~', '\\' and '&' as the component,
            // repetition, escape and subcomponent characters.
            this.StructureParser(segments, '|', new char[] {
                        '^',
                        '~',
                        '\\',
                        '&'});
        }

        public RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_Structure(string[] segments, char fieldSeperator, params char[] encodingChars) {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Ids come from the first three characters of each segment, so the array must be non-empty
        /// and every examined entry must have at least three characters.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, params char[] encodingChars) {
            int index = 0;
            string str = segments[index].Substring(0, 3);
            global::System.Collections.Generic.List<RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_PSL_ITEM_INFO_Structure> RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_PSL_ITEM_INFO_StructureList = new global::System.Collections.Generic.List<RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_PSL_ITEM_INFO_Structure>();
            if ((str == "IVC")) {
                this.invoice = new HL7.Segments.IVC_Segment(segments[index++], fieldSeperator, encodingChars);
                str = ((segments.Length > index) ? segments[index].Substring(0, 3) : "");
            }
            if ((str == "PSG")) {
                this.productServiceGroup = new HL7.Segments.PSG_Segment(segments[index++], fieldSeperator, encodingChars);
                str = ((segments.Length > index) ? segments[index].Substring(0, 3) : "");
            }
            // A segment the nested Contains rejects ends the run and stays unread.
            if (RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_PSL_ITEM_INFO_Structure.Contains(str)) {
                global::System.Collections.Generic.List<string> structStrings = new global::System.Collections.Generic.List<string>();
                while (RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_PSL_ITEM_INFO_Structure.Contains(str)) {
                    // A segment that starts a new item closes the group gathered so far. The count
                    // check keeps the first start from closing an empty group. If the nested class
                    // starts on id A and also contains B, the ids A, B, A give the groups [A, B]
                    // and [A].
                    if (((RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_PSL_ITEM_INFO_Structure.StartOfStructure(str) && (structStrings.Count > 0)) 
                                && (RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_PSL_ITEM_INFO_StructureList != null))) {
                        RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_PSL_ITEM_INFO_StructureList.Add(new RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_PSL_ITEM_INFO_Structure(structStrings.ToArray(), fieldSeperator, encodingChars));
                        structStrings = new global::System.Collections.Generic.List<string>();
                    }
                    structStrings.Add(segments[index++]);
                    if ((segments.Length > index)) {
                        str = segments[index].Substring(0, 3);
                    }
                    else {
                        // At the end of the array the loop breaks, so the last group is closed
                        // below instead of the loop reading past the array.
                        str = "";
                        break;
                    }
                }
                // Closes the final group of the run. This group is never empty, because the loop
                // adds at least one segment before it can exit.
                RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_PSL_ITEM_INFO_StructureList.Add(new RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_PSL_ITEM_INFO_Structure(structStrings.ToArray(), fieldSeperator, encodingChars));
            }
            this.pslItemInfo = RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_PSL_ITEM_INFO_StructureList.ToArray();
        }

        public static bool Contains(string str) {
            if ((str == "IVC")) {
                return true;
            }
            if ((str == "PSG")) {
                return true;
            }
            // Also returns true for item group ids, so a parent collecting this group gathers its
            // items too.
            if (RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_PSL_ITEM_INFO_Structure.Contains(str)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only IVC marks a new group. A PSG or item segment on its own can belong to a group but
        /// never starts one in a parent that splits on this test.
        /// </summary>
        public static bool StartOfStructure(string str) {
            if ((str == "IVC")) {
                return true;
            }
            return false;
        }

        protected override string StructureToString(char fieldSeperator, params char[] encodingChars) {
            global::System.Text.StringBuilder RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_StructureString = new global::System.Text.StringBuilder();
            global::System.Text.StringBuilder StructureString = new global::System.Text.StringBuilder();
            char SEGMENT_BAR = ((char)(HL7Constants.ASCII_CR));
            if ((this.invoice != null)) {
                RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_StructureString.Append((SEGMENT_BAR + this.invoice.ToString(fieldSeperator, encodingChars)));
            }
            if ((this.productServiceGroup != null)) {
                RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_StructureString.Append((SEGMENT_BAR + this.productServiceGroup.ToString(fieldSeperator, encodingChars)));
            }
            if (((this.pslItemInfo != null) 
                        && (this.pslItemInfo.Count() > 0))) {
                RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_PSL_ITEM_INFO_Structure TempStruct;
                foreach (RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_PSL_ITEM_INFO_Structure TempStruct_loopVar in this.pslItemInfo) {
                    TempStruct = TempStruct_loopVar;
                    // Item texts are appended in array order with no separator added here, each
                    // exactly as its ToString returns it.
                    StructureString.Append(TempStruct.ToString(fieldSeperator, encodingChars));
                }
                RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_StructureString.Append(StructureString);
                StructureString = new global::System.Text.StringBuilder();
            }
            return RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_StructureString.ToString();
        }
    }
}
