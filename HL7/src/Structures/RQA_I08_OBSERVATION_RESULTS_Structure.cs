/*
 * Holds an observation group: an optional OBX segment followed by any number of NTE segments,
 * converted between segment strings and text. Parser reads the single OBX and then gathers each
 * consecutive NTE into notesAndComments. StructureToString writes them back in the same order,
 * each led by the separator character from HL7Constants.ASCII_CR.
 */
using System.Linq;

namespace HL7.Structures {
    
    
    public class RQA_I08_OBSERVATION_RESULTS_Structure : HL7.Structures.Structure {

        private HL7.Segments.OBX_Segment observationResultField;

        private HL7.Segments.NTE_Segment[] notesAndCommentsField;

        public HL7.Segments.OBX_Segment observationResult {
            get {
                return this.observationResultField;
            }
            set {
                this.observationResultField = value;
            }
        }

        public HL7.Segments.NTE_Segment[] notesAndComments {
            get {
                return this.notesAndCommentsField;
            }
            set {
                this.notesAndCommentsField = value;
            }
        }

        public RQA_I08_OBSERVATION_RESULTS_Structure() {
        }

        public RQA_I08_OBSERVATION_RESULTS_Structure(string[] segments) {
            // Defaults to '|' for fields, and to '^', '~', '\\' and '&' as the component,
            // repetition, escape and subcomponent characters.
            this.StructureParser(segments, '|', new char[] {
                        '^',
                        '~',
                        '\\',
                        '&'});
        }

        public RQA_I08_OBSERVATION_RESULTS_Structure(string[] segments, char fieldSeperator, params char[] encodingChars) {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Ids are the first three characters of each segment, so the array must be non-empty and
        /// every examined entry must have at least three characters. For the ids NTE, NTE with no
        /// OBX, observationResult stays null and both notes are still read.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, params char[] encodingChars) {
            int index = 0;
            string str = segments[index].Substring(0, 3);
            global::System.Collections.Generic.List<HL7.Segments.NTE_Segment> NTE_SegmentList = new global::System.Collections.Generic.List<HL7.Segments.NTE_Segment>();
            if ((str == "OBX")) {
                this.observationResult = new HL7.Segments.OBX_Segment(segments[index++], fieldSeperator, encodingChars);
                str = ((segments.Length > index) ? segments[index].Substring(0, 3) : "");
            }
            // Stops at the first segment that is not NTE, which stays unread, or at the end of the
            // array, where str becomes empty.
            while ((str == "NTE")) {
                NTE_SegmentList.Add(new HL7.Segments.NTE_Segment(segments[index++], fieldSeperator, encodingChars));
                str = ((segments.Length > index) ? segments[index].Substring(0, 3) : "");
            }
            // Assigned even when there are no notes, so parsing leaves an empty array rather than
            // null.
            this.notesAndComments = NTE_SegmentList.ToArray();
        }

        public static bool Contains(string str) {
            if ((str == "OBX")) {
                return true;
            }
            if ((str == "NTE")) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only OBX starts a group, so a parent that splits on this test keeps each NTE with the
        /// OBX before it.
        /// </summary>
        public static bool StartOfStructure(string str) {
            if ((str == "OBX")) {
                return true;
            }
            return false;
        }

        protected override string StructureToString(char fieldSeperator, params char[] encodingChars) {
            global::System.Text.StringBuilder RQA_I08_OBSERVATION_RESULTS_StructureString = new global::System.Text.StringBuilder();
            global::System.Text.StringBuilder StructureString = new global::System.Text.StringBuilder();
            char SEGMENT_BAR = ((char)(HL7Constants.ASCII_CR));
            if ((this.observationResult != null)) {
                RQA_I08_OBSERVATION_RESULTS_StructureString.Append((SEGMENT_BAR + this.observationResult.ToString(fieldSeperator, encodingChars)));
            }
            // Null and empty arrays both write nothing. With one OBX and two notes, the result is
            // separator, OBX, separator, NTE, separator, NTE.
            if (((this.notesAndComments != null) 
                        && (this.notesAndComments.Count() > 0))) {
                HL7.Segments.NTE_Segment TempStruct;
                foreach (HL7.Segments.NTE_Segment TempStruct_loopVar in this.notesAndComments) {
                    TempStruct = TempStruct_loopVar;
                    StructureString.Append(SEGMENT_BAR);
                    StructureString.Append(TempStruct.ToString(fieldSeperator, encodingChars));
                }
                RQA_I08_OBSERVATION_RESULTS_StructureString.Append(StructureString);
                StructureString = new global::System.Text.StringBuilder();
            }
            return RQA_I08_OBSERVATION_RESULTS_StructureString.ToString();
        }
    }
}
