/*
 * Couples one optional OBX observation with the NTE comments that directly follow it, and converts
 * them to and from segment text. Parser takes a leading OBX, then a run of NTE, and stops at the
 * first other ID, leaving the remaining entries unread. Contains treats OBX and NTE as members.
 * StartOfStructure treats only OBX as a group's first segment, and the enclosing problem structure
 * in this document uses that to cut one instance per OBX. StructureToString writes the segments
 * back in parse order, each preceded by CR.
 */
namespace HL7.Structures
{
    using System.Collections.Generic;
    using System.Linq;
    using HL7.Segments;
    public class PPG_PCG_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure : Structure
    {
        private OBX_Segment observationResultField;

        /// <summary>
        /// Null on a new instance; Parser always leaves an array here, possibly empty.
        /// </summary>
        private NTE_Segment[] notesCommentsObservationResultCommentsField;

        public OBX_Segment observationResult
        {
            get
            {
                return this.observationResultField;
            }
            set
            {
                this.observationResultField = value;
            }
        }

        public NTE_Segment[] notesCommentsObservationResultComments
        {
            get
            {
                return this.notesCommentsObservationResultCommentsField;
            }
            set
            {
                this.notesCommentsObservationResultCommentsField = value;
            }
        }
        public PPG_PCG_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure()
        {
        }

        public PPG_PCG_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure(string[] segments)
        {
            // Standard HL7 default delimiters: '|' between fields, and '^', '~', '\\' and '&' for
            // component, repetition, escape and subcomponent.
            this.StructureParser(segments, '|', new char[] {
                        '^',
                        '~',
                        '\\',
                        '&'});
        }

        public PPG_PCG_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // Throws when the array is empty or its first entry has fewer than three characters.
            string seg = segments[i].Substring(0, 3);
            List<NTE_Segment> _notesCommentsObservationResultComments_ = new List<NTE_Segment>();
            // A group handed over starting with NTE leaves observationResult null, while the NTE
            // entries are still kept.
            if ((seg == "OBX"))
            {
                this.observationResult = new OBX_Segment(segments[i++], fieldSeperator, encodingChars);
                seg = ((i
                            < segments.Length)
                            ? segments[i].Substring(0, 3)
                            : "");
            }
            // Consumes consecutive NTE only. For example, OBX, NTE, VAR yields one comment and
            // stops at VAR.
            while ((seg == "NTE"))
            {
                _notesCommentsObservationResultComments_.Add(new NTE_Segment(segments[i++], fieldSeperator, encodingChars));
                seg = ((i
                            < segments.Length)
                            ? segments[i].Substring(0, 3)
                            : "");
            }
            // Always assigned, so callers can iterate the comments without a null check after
            // parsing.
            this.notesCommentsObservationResultComments = _notesCommentsObservationResultComments_.ToArray();
        }

        /// <summary>
        /// True for OBX or NTE; the enclosing problem structure uses this to decide which entries
        /// belong to an observation group.
        /// </summary>
        public static bool Contains(string str)
        {
            if ((str == "OBX"))
            {
                return true;
            }
            else
                if ((str == "NTE"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Only OBX opens a group. Each further OBX seen by the enclosing parser closes the current
        /// group and starts a new one.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if ((str == "OBX"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Emits the OBX, if set, then each comment, each preceded by CR; null or empty parts add
        /// nothing.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.Text.StringBuilder _segment_sb = new System.Text.StringBuilder();
            char cr = ((char)(HL7Constants.ASCII_CR));
            if ((this.observationResult != null))
            {
                sb.Append(cr + this.observationResult.ToString(fieldSeperator, encodingChars));
            }
            if (((this.notesCommentsObservationResultComments != null)
                        && (this.notesCommentsObservationResultComments.Count() != 0)))
            {
                foreach (NTE_Segment seg in this.notesCommentsObservationResultComments)
                {
                    _segment_sb.Append(cr);
                    _segment_sb.Append(seg.ToString(fieldSeperator, encodingChars));

                }
                sb.Append(_segment_sb);
                _segment_sb = new System.Text.StringBuilder();
            }
            return sb.ToString();
        }
    }
}
