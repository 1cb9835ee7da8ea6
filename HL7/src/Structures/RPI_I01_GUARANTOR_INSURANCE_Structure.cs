/*
 * Turns an ordered array of HL7 segment strings into guarantor GT1 segments plus nested insurance
 * groups, and writes them back as carriage-return-led text. Parser walks the array once, keeping
 * an index and the current three-letter tag: it consumes GT1 lines first, then hands each run of
 * insurance lines to the nested group's constructor, cutting a new run wherever that group's
 * StartOfStructure matches. A parent uses Contains and StartOfStructure to decide which segments
 * belong here and where one occurrence ends. StructureToString writes guarantors before insurance
 * groups.
 */
using System.Linq;

namespace HL7.Structures {
    
    
    /// <summary>
    /// Groups repeating GT1 segments followed by repeating insurance groups.
    /// </summary>
    public class RPI_I01_GUARANTOR_INSURANCE_Structure : HL7.Structures.Structure {

        /// <summary>
        /// Null on a default-constructed instance; after parsing, an empty array when no GT1 led
        /// the input.
        /// </summary>
        private HL7.Segments.GT1_Segment[] guarantorField;

        /// <summary>
        /// Each entry is built from one contiguous run of insurance segments that begins at a start
        /// tag, or at whatever insurance tag first follows the guarantors.
        /// </summary>
        private RPI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure[] insuranceField;

        public HL7.Segments.GT1_Segment[] guarantor {
            get {
                return this.guarantorField;
            }
            set {
                this.guarantorField = value;
            }
        }

        public RPI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure[] insurance {
            get {
                return this.insuranceField;
            }
            set {
                this.insuranceField = value;
            }
        }

        /// <summary>
        /// Leaves both arrays null, so StructureToString returns an empty string until they are
        /// set.
        /// </summary>
        public RPI_I01_GUARANTOR_INSURANCE_Structure() {
        }

        public RPI_I01_GUARANTOR_INSURANCE_Structure(string[] segments) {
            // These defaults are the standard HL7 field separator followed by the component,
            // repetition, escape and subcomponent characters.
            this.StructureParser(segments, '|', new char[] {
                        '^',
                        '~',
                        '\\',
                        '&'});
        }

        public RPI_I01_GUARANTOR_INSURANCE_Structure(string[] segments, char fieldSeperator, params char[] encodingChars) {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// All GT1 segments must come before the insurance groups. A GT1 after them ends parsing
        /// and is dropped.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, params char[] encodingChars) {
            int index = 0;
            // An empty segments array throws here on index zero, before any tag test.
            string str = segments[index].Substring(0, 3);
            global::System.Collections.Generic.List<HL7.Segments.GT1_Segment> GT1_SegmentList = new global::System.Collections.Generic.List<HL7.Segments.GT1_Segment>();
            global::System.Collections.Generic.List<RPI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure> RPI_I01_GUARANTOR_INSURANCE_INSURANCE_StructureList = new global::System.Collections.Generic.List<RPI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure>();
            // Every leading GT1 is taken; the first other tag, or the empty string at the end of
            // the array, stops the loop.
            while ((str == "GT1")) {
                GT1_SegmentList.Add(new HL7.Segments.GT1_Segment(segments[index++], fieldSeperator, encodingChars));
                str = ((segments.Length > index) ? segments[index].Substring(0, 3) : "");
            }
            // When the tag after the guarantors is not an insurance tag, this block is skipped,
            // the list stays empty and the remaining segments are never read.
            if (RPI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure.Contains(str)) {
                global::System.Collections.Generic.List<string> structStrings = new global::System.Collections.Generic.List<string>();
                while (RPI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure.Contains(str)) {
                    // An insurance start tag closes the current insurance group, splitting repeats
                    // into separate entries.
                    if (((RPI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure.StartOfStructure(str) && (structStrings.Count > 0)) 
                                && (RPI_I01_GUARANTOR_INSURANCE_INSURANCE_StructureList != null))) {
                        // Example: with start tag S and member x, the tags S x S x give no flush
                        // at the first S because nothing is gathered yet, a flush of [S, x] at the
                        // second S, and the final flush below stores the second [S, x].
                        RPI_I01_GUARANTOR_INSURANCE_INSURANCE_StructureList.Add(new RPI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure(structStrings.ToArray(), fieldSeperator, encodingChars));
                        structStrings = new global::System.Collections.Generic.List<string>();
                    }
                    // The segment that caused a flush becomes the first line of the new group.
                    structStrings.Add(segments[index++]);
                    if ((segments.Length > index)) {
                        // The next tag is read only while another segment exists, so the index
                        // never passes the array's end.
                        str = segments[index].Substring(0, 3);
                    }
                    else {
                        str = "";
                        // Breaks at the end of the array so the final flush below still stores the
                        // last group.
                        break;
                    }
                }
                // Adds the last insurance group, which no following start tag closed.
                RPI_I01_GUARANTOR_INSURANCE_INSURANCE_StructureList.Add(new RPI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure(structStrings.ToArray(), fieldSeperator, encodingChars));
            }
            // Both arrays are set even when empty, so callers get empty arrays, not null.
            this.guarantor = GT1_SegmentList.ToArray();
            this.insurance = RPI_I01_GUARANTOR_INSURANCE_INSURANCE_StructureList.ToArray();
        }

        /// <summary>
        /// A parent uses this to keep gathering segments for this group: GT1 or any tag the nested
        /// insurance group accepts.
        /// </summary>
        public static bool Contains(string str) {
            if ((str == "GT1")) {
                return true;
            }
            if (RPI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure.Contains(str)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike the other groups, this one also starts on an insurance start tag, so a parent may
        /// open it with no GT1 at all.
        /// </summary>
        public static bool StartOfStructure(string str) {
            if ((str == "GT1")) {
                return true;
            }
            if (RPI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure.StartOfStructure(str)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// GT1 segments each get a leading carriage return. Insurance groups supply their own.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, params char[] encodingChars) {
            global::System.Text.StringBuilder RPI_I01_GUARANTOR_INSURANCE_StructureString = new global::System.Text.StringBuilder();
            global::System.Text.StringBuilder StructureString = new global::System.Text.StringBuilder();
            char SEGMENT_BAR = ((char)(HL7Constants.ASCII_CR));
            // Count() here is the Linq extension and equals the array length, so a null or empty
            // array adds nothing.
            if (((this.guarantor != null) 
                        && (this.guarantor.Count() > 0))) {
                HL7.Segments.GT1_Segment TempStruct;
                foreach (HL7.Segments.GT1_Segment TempStruct_loopVar in this.guarantor) {
                    TempStruct = TempStruct_loopVar;
                    StructureString.Append(SEGMENT_BAR);
                    StructureString.Append(TempStruct.ToString(fieldSeperator, encodingChars));
                }
                RPI_I01_GUARANTOR_INSURANCE_StructureString.Append(StructureString);
                StructureString = new global::System.Text.StringBuilder();
            }
            if (((this.insurance != null) 
                        && (this.insurance.Count() > 0))) {
                RPI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure TempStruct;
                foreach (RPI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure TempStruct_loopVar in this.insurance) {
                    TempStruct = TempStruct_loopVar;
                    StructureString.Append(TempStruct.ToString(fieldSeperator, encodingChars));
                }
                RPI_I01_GUARANTOR_INSURANCE_StructureString.Append(StructureString);
                StructureString = new global::System.Text.StringBuilder();
            }
            // A non-empty result starts with a carriage return and has none at the end.
            return RPI_I01_GUARANTOR_INSURANCE_StructureString.ToString();
        }
    }
}
