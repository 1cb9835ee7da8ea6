/*
 * Holds one optional OBX observation and its trailing NTE comments, and converts them to and from
 * segment text. Parser reads the array from the start: an OBX first, if present, then every NTE
 * that immediately follows. It halts at the first other ID and ignores the rest. Contains reports
 * OBX and NTE as members, while StartOfStructure recognises only OBX as the opening segment. A
 * caller can use the two to cut one instance per OBX out of a longer list. StructureToString emits
 * the segments in the order they are parsed.
 */
namespace HL7.Structures
{
    using System.Collections.Generic;
    using System.Linq;
    using HL7.Segments;
    public class PGL_PC6_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure : Structure
    {
        private OBX_Segment observationResultField;

        /// <summary>
        /// Null on a new instance; once Parser runs it holds an array, empty if no NTE followed.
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
        public PGL_PC6_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure()
        {
        }

        public PGL_PC6_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure(string[] segments)
        {
            // Uses the standard HL7 delimiters: '|' for fields, and '^', '~', '\\' and '&' for
            // component, repetition, escape and subcomponent.
            this.StructureParser(segments, '|', new char[] {
                        '^',
                        '~',
                        '\\',
                        '&'});
        }

        public PGL_PC6_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // Throws on an empty array or on a first entry shorter than three characters.
            string seg = segments[i].Substring(0, 3);
            List<NTE_Segment> _notesCommentsObservationResultComments_ = new List<NTE_Segment>();
            // Optional. A leading NTE leaves observationResult null, and the NTE loop below still
            // consumes it.
            if ((seg == "OBX"))
            {
                this.observationResult = new OBX_Segment(segments[i++], fieldSeperator, encodingChars);
                // At the end of the array seg becomes "", so the NTE loop cannot match and nothing
                // past the end is read.
                seg = ((i
                            < segments.Length)
                            ? segments[i].Substring(0, 3)
                            : "");
            }
            // For example, OBX, NTE, NTE, NTE gives three comment entries. A following OBX or any
            // other ID stops the loop.
            while ((seg == "NTE"))
            {
                _notesCommentsObservationResultComments_.Add(new NTE_Segment(segments[i++], fieldSeperator, encodingChars));
                seg = ((i
                            < segments.Length)
                            ? segments[i].Substring(0, 3)
                            : "");
            }
            this.notesCommentsObservationResultComments = _notesCommentsObservationResultComments_.ToArray();
        }

        /// <summary>
        /// True for OBX or NTE, wherever they appear in the group.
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
        /// Only OBX starts a new group; NTE is treated as a continuation.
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
        /// A set OBX is written first, then each comment; every segment is preceded by CR, and an
        /// instance with nothing set returns "".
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
