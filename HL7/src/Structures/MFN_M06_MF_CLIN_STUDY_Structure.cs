/*
 * Parses one clinical study master file entry into an MFE segment, a CM0 segment and then
 * repeating phase schedule detail groups, and writes them back in that order. Parent parsers call
 * the static Contains to gather every segment this structure takes. StartOfStructure is true only
 * for MFE and tells a parent where a new entry begins. Parser consumes the run strictly in that
 * order. StructureToString puts a carriage return before each direct segment and appends the
 * nested groups' own text.
 */
using System.Linq;

namespace HL7.Structures {

    public class MFN_M06_MF_CLIN_STUDY_Structure : Structure {
        public global::HL7.Segments.MFE_Segment masterFileEntry { get; set; }
        public global::HL7.Segments.CM0_Segment clinicalStudyMaster { get; set; }
        public MFN_M06_MF_CLIN_STUDY_MF_PHASE_SCHED_DETAIL_Structure[] mfPhaseSchedDetail { get; set; }
    
        public MFN_M06_MF_CLIN_STUDY_Structure() { }
        public MFN_M06_MF_CLIN_STUDY_Structure(string[] segments) {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' } );
        }
        public MFN_M06_MF_CLIN_STUDY_Structure(string[] segments, char fieldSeperator, char[] encodingChars) {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
    
        /// <summary>
        /// The segment ID is the first three characters of each string, so the input must be
        /// non-empty and every string reached must be at least three characters long. Each slot is
        /// checked once, in order. Given MFE, CM0 and then a detail segment, both fields are
        /// filled. If CM0 comes first, masterFileEntry stays null and CM0 is still read. Any
        /// segment after the first one no slot accepts is left unread.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
            int i = 0;
            string current = segments[i].Substring(0,3);
            System.Collections.Generic.List<MFN_M06_MF_CLIN_STUDY_MF_PHASE_SCHED_DETAIL_Structure> _mfPhaseSchedDetail = new System.Collections.Generic.List<MFN_M06_MF_CLIN_STUDY_MF_PHASE_SCHED_DETAIL_Structure>();

            if (current == "MFE") {
                this.masterFileEntry = new global::HL7.Segments.MFE_Segment(segments[i++], fieldSeperator, encodingChars);
                current = i < segments.Length? segments[i].Substring(0,3) : "";
            }
            if (current == "CM0") {
                this.clinicalStudyMaster = new global::HL7.Segments.CM0_Segment(segments[i++], fieldSeperator, encodingChars);
                current = i < segments.Length? segments[i].Substring(0,3) : "";
            }
            // Accepted segments are buffered and cut into one detail structure at each flagged
            // start that comes after the first buffered segment. The last buffer is added after
            // the loop, so a run of detail segments always yields at least one structure.
            if(MFN_M06_MF_CLIN_STUDY_MF_PHASE_SCHED_DETAIL_Structure.Contains(current)) {
                System.Collections.Generic.List<string> strct = new System.Collections.Generic.List<string>();
                while (MFN_M06_MF_CLIN_STUDY_MF_PHASE_SCHED_DETAIL_Structure.Contains(current)) {
                    if(MFN_M06_MF_CLIN_STUDY_MF_PHASE_SCHED_DETAIL_Structure.StartOfStructure(current) && strct.Count > 0) {
                        _mfPhaseSchedDetail.Add(new MFN_M06_MF_CLIN_STUDY_MF_PHASE_SCHED_DETAIL_Structure(strct.ToArray(), fieldSeperator, encodingChars));
                        strct = new System.Collections.Generic.List<string>();
                    }
                    strct.Add(segments[i++]);
                    if (i < segments.Length) {
                        current = segments[i].Substring(0,3);
                    }
                    else {
                        current = "";
                        // Leaving at the end of input still reaches the final Add below.
                        break;
                    }
                }
                _mfPhaseSchedDetail.Add(new MFN_M06_MF_CLIN_STUDY_MF_PHASE_SCHED_DETAIL_Structure(strct.ToArray(), fieldSeperator, encodingChars));
            }
            // Left as an empty array, not null, when no detail segment follows.
            mfPhaseSchedDetail = _mfPhaseSchedDetail.ToArray();
        }
    
        /// <summary>
        /// Also true for anything the detail group accepts, so the parent hands over those segments
        /// along with MFE and CM0.
        /// </summary>
        public static bool Contains(string str) {
            if (str == "MFE") {
                return true;
            }
            else if (str == "CM0") {
                return true;
            }
            else if(MFN_M06_MF_CLIN_STUDY_MF_PHASE_SCHED_DETAIL_Structure.Contains(str)) {
                return true; 
            }
            return false;
        }
        public static bool StartOfStructure(string str) {
            if (str == "MFE") {
                return true;
            }
            return false;
        }
        protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            System.Text.StringBuilder strctBuff = new System.Text.StringBuilder();
            char resultSeperator = '\r';
    
            if(this.masterFileEntry != null) {
                result.Append(resultSeperator).Append(this.masterFileEntry.ToString(fieldSeperator, encodingChars));
            }
            if(this.clinicalStudyMaster != null) {
                result.Append(resultSeperator).Append(this.clinicalStudyMaster.ToString(fieldSeperator, encodingChars));
            }
            // Detail groups are appended as returned by their own ToString, without a separator
            // added here.
            if(mfPhaseSchedDetail != null &&mfPhaseSchedDetail.Count() > 0) {
                foreach(var strct in mfPhaseSchedDetail) {
                    strctBuff.Append(strct.ToString(fieldSeperator, encodingChars));
                }
                result.Append(strctBuff);
                strctBuff = new System.Text.StringBuilder();
            }
    
            return result.ToString();
        }
    
    
    }

}
