/*
 * Holds a timing group made of an optional TQ1 segment followed by any number of TQ2 segments, and
 * converts it between segment strings and text. Parser reads the single TQ1 first and then gathers
 * each consecutive TQ2 into timingQuantityOrderSequence. StructureToString writes them back in
 * that order, each led by the separator character from HL7Constants.ASCII_CR.
 */
using System.Linq;

namespace HL7.Structures {
    
    
    public class RDR_RDR_DEFINITION_ORDER_ENCODING_TIMING_ENCODED_Structure : HL7.Structures.Structure {

        private HL7.Segments.TQ1_Segment timingQuantityField;

        private HL7.Segments.TQ2_Segment[] timingQuantityOrderSequenceField;

        public HL7.Segments.TQ1_Segment timingQuantity {
            get {
                return this.timingQuantityField;
            }
            set {
                this.timingQuantityField = value;
            }
        }

        public HL7.Segments.TQ2_Segment[] timingQuantityOrderSequence {
            get {
                return this.timingQuantityOrderSequenceField;
            }
            set {
                this.timingQuantityOrderSequenceField = value;
            }
        }

        public RDR_RDR_DEFINITION_ORDER_ENCODING_TIMING_ENCODED_Structure() {
        }

        /// <summary>
        /// Defaults to '|' for fields, and to '^', '~', '\\' and '&amp;' as the component,
        /// repetition, escape and subcomponent characters.
        /// </summary>
        public RDR_RDR_DEFINITION_ORDER_ENCODING_TIMING_ENCODED_Structure(string[] segments) {
            this.StructureParser(segments, '|', new char[] {
                        '^',
                        '~',
                        '\\',
                        '&'});
        }

        public RDR_RDR_DEFINITION_ORDER_ENCODING_TIMING_ENCODED_Structure(string[] segments, char fieldSeperator, params char[] encodingChars) {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Ids come from the first three characters of each segment, so the array must be non-empty
        /// and each examined entry must have at least three characters. For the ids TQ1, TQ2, TQ2,
        /// NTE, the TQ1 and both TQ2 entries are read and the NTE is left unread.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, params char[] encodingChars) {
            int index = 0;
            string str = segments[index].Substring(0, 3);
            global::System.Collections.Generic.List<HL7.Segments.TQ2_Segment> TQ2_SegmentList = new global::System.Collections.Generic.List<HL7.Segments.TQ2_Segment>();
            if ((str == "TQ1")) {
                this.timingQuantity = new HL7.Segments.TQ1_Segment(segments[index++], fieldSeperator, encodingChars);
                str = ((segments.Length > index) ? segments[index].Substring(0, 3) : "");
            }
            // The loop stops at the first segment that is not TQ2, or when the array ends and str
            // turns empty.
            while ((str == "TQ2")) {
                TQ2_SegmentList.Add(new HL7.Segments.TQ2_Segment(segments[index++], fieldSeperator, encodingChars));
                str = ((segments.Length > index) ? segments[index].Substring(0, 3) : "");
            }
            // This runs even when no TQ2 was found, so after parsing the property holds an empty
            // array rather than null.
            this.timingQuantityOrderSequence = TQ2_SegmentList.ToArray();
        }

        public static bool Contains(string str) {
            if ((str == "TQ1")) {
                return true;
            }
            if ((str == "TQ2")) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only TQ1 starts a group, so a parent that splits repeats on this test keeps each TQ2
        /// with the TQ1 before it.
        /// </summary>
        public static bool StartOfStructure(string str) {
            if ((str == "TQ1")) {
                return true;
            }
            return false;
        }

        protected override string StructureToString(char fieldSeperator, params char[] encodingChars) {
            global::System.Text.StringBuilder RDR_RDR_DEFINITION_ORDER_ENCODING_TIMING_ENCODED_StructureString = new global::System.Text.StringBuilder();
            global::System.Text.StringBuilder StructureString = new global::System.Text.StringBuilder();
            char SEGMENT_BAR = ((char)(HL7Constants.ASCII_CR));
            if ((this.timingQuantity != null)) {
                RDR_RDR_DEFINITION_ORDER_ENCODING_TIMING_ENCODED_StructureString.Append((SEGMENT_BAR + this.timingQuantity.ToString(fieldSeperator, encodingChars)));
            }
            // A null or empty array writes nothing. Otherwise the TQ2 texts are joined in array
            // order, each led by the separator.
            if (((this.timingQuantityOrderSequence != null) 
                        && (this.timingQuantityOrderSequence.Count() > 0))) {
                HL7.Segments.TQ2_Segment TempStruct;
                foreach (HL7.Segments.TQ2_Segment TempStruct_loopVar in this.timingQuantityOrderSequence) {
                    TempStruct = TempStruct_loopVar;
                    StructureString.Append(SEGMENT_BAR);
                    StructureString.Append(TempStruct.ToString(fieldSeperator, encodingChars));
                }
                RDR_RDR_DEFINITION_ORDER_ENCODING_TIMING_ENCODED_StructureString.Append(StructureString);
                StructureString = new global::System.Text.StringBuilder();
            }
            return RDR_RDR_DEFINITION_ORDER_ENCODING_TIMING_ENCODED_StructureString.ToString();
        }
    }
}
