/*
 * Maps a pathway goal block of HL7 segment strings to a typed structure and serialises it back.
 * Parser advances one shared cursor through a fixed order: an optional GOL, runs of NTE and VAR,
 * and then four kinds of nested group: role, observation, problem and order. For each group type
 * it relies on that type's static Contains to stay inside the group and on StartOfStructure to
 * split repeated groups. StructureToString writes the members back in that same order, adding '\r'
 * before its own segments and appending child output unchanged. Contains here covers every tag
 * this block or any nested group accepts, while StartOfStructure recognises only GOL.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
    public class PPG_PCG_PATHWAY_GOAL_Structure : Structure
    {
        /// <summary>
        /// Null when the first segment is not GOL, or when the parameterless constructor was used.
        /// </summary>
        private GOL_Segment _detailGoal;
        /// <summary>
        /// This and the five arrays after it are set by Parser to non-null arrays, possibly empty.
        /// The parameterless constructor leaves them null, and StructureToString checks for that
        /// before each loop.
        /// </summary>
        private NTE_Segment[] _notesCommentsGoalComments;
        private VAR_Segment[] _varianceGoal;
        private PPG_PCG_PATHWAY_GOAL_GOAL_ROLE_Structure[] _goalRole;
        private PPG_PCG_PATHWAY_GOAL_GOAL_OBSERVATION_Structure[] _goalObservation;
        private PPG_PCG_PATHWAY_GOAL_PROBLEM_Structure[] _problem1;
        private PPG_PCG_PATHWAY_GOAL_ORDER_Structure[] _order;
        public GOL_Segment detailGoal
        {
            get
            {
                return _detailGoal;
            }
            set
            {
                _detailGoal = value;
            }
        }
        public NTE_Segment[] notesCommentsGoalComments
        {
            get
            {
                return _notesCommentsGoalComments;
            }
            set
            {
                _notesCommentsGoalComments = value;
            }
        }
        public VAR_Segment[] varianceGoal
        {
            get
            {
                return _varianceGoal;
            }
            set
            {
                _varianceGoal = value;
            }
        }
        public PPG_PCG_PATHWAY_GOAL_GOAL_ROLE_Structure[] goalRole
        {
            get
            {
                return _goalRole;
            }
            set
            {
                _goalRole = value;
            }
        }
        public PPG_PCG_PATHWAY_GOAL_GOAL_OBSERVATION_Structure[] goalObservation
        {
            get
            {
                return _goalObservation;
            }
            set
            {
                _goalObservation = value;
            }
        }
        public PPG_PCG_PATHWAY_GOAL_PROBLEM_Structure[] problem1
        {
            get
            {
                return _problem1;
            }
            set
            {
                _problem1 = value;
            }
        }
        public PPG_PCG_PATHWAY_GOAL_ORDER_Structure[] order
        {
            get
            {
                return _order;
            }
            set
            {
                _order = value;
            }
        }
        /// <summary>
        /// Creates an instance with every member null, meant to be populated through the setters.
        /// </summary>
        public PPG_PCG_PATHWAY_GOAL_Structure()
        {
            return;
        }
        public PPG_PCG_PATHWAY_GOAL_Structure(string[] segments): base() {
            // Uses the HL7 defaults: '|' as the field separator and '^', '~', '\\', '&' as the
            // component, repetition, escape and subcomponent characters.
            StructureParser(segments, '|', new char[] {
                '^',
                '~',
                '\\',
                '&'});
            return;
        }
        public PPG_PCG_PATHWAY_GOAL_Structure(string[] segments, System.Char fieldSeperator, System.Char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
            return;
        }
        protected override void Parser(string[] segments, System.Char fieldSeperator, System.Char[] encodingChars)
        {
            // n indexes the next unread segment, and str is its three-character tag, or "" once n
            // reaches segments.Length. An empty segments array, or any inspected segment under
            // three characters, makes indexing or Substring throw.
            var n = 0;
            var str = segments[n].Substring(0, 3);
            var list = new List<NTE_Segment>();
            var list2 = new List<VAR_Segment>();
            var list3 = new List<PPG_PCG_PATHWAY_GOAL_GOAL_ROLE_Structure>();
            var list4 = new List<PPG_PCG_PATHWAY_GOAL_GOAL_OBSERVATION_Structure>();
            var list5 = new List<PPG_PCG_PATHWAY_GOAL_PROBLEM_Structure>();
            var list6 = new List<PPG_PCG_PATHWAY_GOAL_ORDER_Structure>();
            // GOL is read only from the first position. If another tag comes first, nothing is
            // consumed and the checks below start from segment 0.
            if (str == "GOL")
            {
                var detailGoal = new GOL_Segment(segments[n++], fieldSeperator, encodingChars);
                str = n < segments.Length ? segments[n].Substring(0, 3) : "";
                this.detailGoal = detailGoal;
            }
            // NTE lines are taken only while consecutive and only before any VAR. An NTE after the
            // VAR run is tried against the nested groups instead.
            while (str == "NTE")
            {
                list.Add(new NTE_Segment(segments[n++], fieldSeperator, encodingChars));
                str = n < segments.Length ? segments[n].Substring(0, 3) : "";
            }
            // Once a tag other than VAR appears, the parser never returns to NTE or VAR, because
            // every step below only moves forward.
            while (str == "VAR")
            {
                list2.Add(new VAR_Segment(segments[n++], fieldSeperator, encodingChars));
                str = n < segments.Length ? segments[n].Substring(0, 3) : "";
            }
            // The group is entered only if the current tag belongs to the role group; otherwise it
            // is skipped and list3 stays empty.
            if (PPG_PCG_PATHWAY_GOAL_GOAL_ROLE_Structure.Contains(str))
            {
                var empty = new List<string>();
                while (PPG_PCG_PATHWAY_GOAL_GOAL_ROLE_Structure.Contains(str))
                {
                    // A start tag closes the buffered role group before a new one begins. With P
                    // as the start tag and Q a member, P Q Q P gives [P,Q,Q] and [P]. The Count
                    // test stops the first P from emitting an empty group.
                    if (PPG_PCG_PATHWAY_GOAL_GOAL_ROLE_Structure.StartOfStructure(str) && empty.Count > 0)
                    {
                        list3.Add(new PPG_PCG_PATHWAY_GOAL_GOAL_ROLE_Structure(empty.ToArray(), fieldSeperator, encodingChars));
                        empty = new List<string>();
                    }
                    empty.Add(segments[n++]);
                    if (n < segments.Length)
                    {
                        str = segments[n].Substring(0, 3);
                    }
                    else
                    {
                        str = "";
                        // Exits without reading past the end; the code after the loop still emits
                        // what was buffered.
                        break;
                    }
                }
                // Emits the last role group, which no later start tag would have flushed.
                list3.Add(new PPG_PCG_PATHWAY_GOAL_GOAL_ROLE_Structure(empty.ToArray(), fieldSeperator, encodingChars));
            }
            // The observation groups are tried only after the role groups. Lines that fit both are
            // claimed by the role loop while it is still running, because that loop tests only its
            // own Contains.
            if (PPG_PCG_PATHWAY_GOAL_GOAL_OBSERVATION_Structure.Contains(str))
            {
                var empty = new List<string>();
                while (PPG_PCG_PATHWAY_GOAL_GOAL_OBSERVATION_Structure.Contains(str))
                {
                    if (PPG_PCG_PATHWAY_GOAL_GOAL_OBSERVATION_Structure.StartOfStructure(str) && empty.Count > 0)
                    {
                        list4.Add(new PPG_PCG_PATHWAY_GOAL_GOAL_OBSERVATION_Structure(empty.ToArray(), fieldSeperator, encodingChars));
                        empty = new List<string>();
                    }
                    // The line is buffered whether or not it is a start tag, so a group whose
                    // first tag is not a start tag still becomes a child.
                    empty.Add(segments[n++]);
                    if (n < segments.Length)
                    {
                        str = segments[n].Substring(0, 3);
                    }
                    else
                    {
                        str = "";
                        break;
                    }
                }
                list4.Add(new PPG_PCG_PATHWAY_GOAL_GOAL_OBSERVATION_Structure(empty.ToArray(), fieldSeperator, encodingChars));
            }
            // Problem groups follow the same buffer-and-flush pattern: lines collect until a new
            // start tag or a tag outside the group, and the remainder is flushed after the loop.
            if (PPG_PCG_PATHWAY_GOAL_PROBLEM_Structure.Contains(str))
            {
                var empty = new List<string>();
                while (PPG_PCG_PATHWAY_GOAL_PROBLEM_Structure.Contains(str))
                {
                    if (PPG_PCG_PATHWAY_GOAL_PROBLEM_Structure.StartOfStructure(str) && empty.Count > 0)
                    {
                        list5.Add(new PPG_PCG_PATHWAY_GOAL_PROBLEM_Structure(empty.ToArray(), fieldSeperator, encodingChars));
                        empty = new List<string>();
                    }
                    empty.Add(segments[n++]);
                    if (n < segments.Length)
                    {
                        str = segments[n].Substring(0, 3);
                    }
                    else
                    {
                        str = "";
                        break;
                    }
                }
                list5.Add(new PPG_PCG_PATHWAY_GOAL_PROBLEM_Structure(empty.ToArray(), fieldSeperator, encodingChars));
            }
            // The order groups are the last step. Any tag that fails here ends parsing, and the
            // remaining segments are not read by this method.
            if (PPG_PCG_PATHWAY_GOAL_ORDER_Structure.Contains(str))
            {
                var empty = new List<string>();
                while (PPG_PCG_PATHWAY_GOAL_ORDER_Structure.Contains(str))
                {
                    if (PPG_PCG_PATHWAY_GOAL_ORDER_Structure.StartOfStructure(str) && empty.Count > 0)
                    {
                        list6.Add(new PPG_PCG_PATHWAY_GOAL_ORDER_Structure(empty.ToArray(), fieldSeperator, encodingChars));
                        empty = new List<string>();
                    }
                    empty.Add(segments[n++]);
                    if (n < segments.Length)
                    {
                        str = segments[n].Substring(0, 3);
                    }
                    else
                    {
                        str = "";
                        break;
                    }
                }
                // Flushes the final order group, just as the three loops above flush their last
                // buffer.
                list6.Add(new PPG_PCG_PATHWAY_GOAL_ORDER_Structure(empty.ToArray(), fieldSeperator, encodingChars));
            }
            // All six arrays are assigned even when their lists are empty, so a parsed instance
            // never has null arrays.
            this.notesCommentsGoalComments = list.ToArray();
            this.varianceGoal = list2.ToArray();
            this.goalRole = list3.ToArray();
            this.goalObservation = list4.ToArray();
            this.problem1 = list5.ToArray();
            this.order = list6.ToArray();
            return;
        }
        /// <summary>
        /// True for GOL, NTE, VAR or any tag accepted by one of the four nested group types. This
        /// lets a caller keep feeding lines into this block while any of its parts can use them.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "GOL")
            {
                return true;
            }
            if (str == "NTE")
            {
                return true;
            }
            if (str == "VAR")
            {
                return true;
            }
            if (PPG_PCG_PATHWAY_GOAL_GOAL_ROLE_Structure.Contains(str))
            {
                return true;
            }
            if (PPG_PCG_PATHWAY_GOAL_GOAL_OBSERVATION_Structure.Contains(str))
            {
                return true;
            }
            if (PPG_PCG_PATHWAY_GOAL_PROBLEM_Structure.Contains(str))
            {
                return true;
            }
            if (PPG_PCG_PATHWAY_GOAL_ORDER_Structure.Contains(str))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Only GOL opens a new pathway goal, so NTE, VAR or nested-group tags following one extend
        /// it instead of starting another.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "GOL")
            {
                return true;
            }
            return false;
        }
        protected override string StructureToString(char fieldSeperator, System.Char[] encodingChars)
        {
            var sb = new StringBuilder();
            var sb2 = new StringBuilder();
            // Own segments (GOL, NTE, VAR) each get a leading '\r'; nested groups are appended
            // unchanged below.
            char c = '\r';
            if (detailGoal != null)
            {
                sb.Append(c + detailGoal.ToString(fieldSeperator, encodingChars));
            }
            if (notesCommentsGoalComments != null && notesCommentsGoalComments.Count() > 0)
            {
                var array = notesCommentsGoalComments;
                for (var i = 0; i < array.Length; i++)
                {
                    var nTE_Segment = array[i];
                    sb2.Append(c);
                    // The separator is added per item, so each NTE line in the output is kept
                    // apart from its neighbours.
                    sb2.Append(nTE_Segment.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb2);
                sb2 = new StringBuilder();
            }
            if (varianceGoal != null && varianceGoal.Count() > 0)
            {
                var array2 = varianceGoal;
                for (var i = 0; i < array2.Length; i++)
                {
                    var vAR_Segment = array2[i];
                    sb2.Append(c);
                    sb2.Append(vAR_Segment.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb2);
                sb2 = new StringBuilder();
            }
            if (goalRole != null && goalRole.Count() > 0)
            {
                var array3 = goalRole;
                for (var i = 0; i < array3.Length; i++)
                {
                    var pPG_PCG_PATHWAY_GOAL_GOAL_ROLE_Structure = array3[i];
                    // No '\r' is added for nested groups; their separators can come only from
                    // their own StructureToString output.
                    sb2.Append(pPG_PCG_PATHWAY_GOAL_GOAL_ROLE_Structure.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb2);
                sb2 = new StringBuilder();
            }
            if (goalObservation != null && goalObservation.Count() > 0)
            {
                var array4 = goalObservation;
                for (var j = 0; j < array4.Length; j++)
                {
                    var pPG_PCG_PATHWAY_GOAL_GOAL_OBSERVATION_Structure = array4[j];
                    sb2.Append(pPG_PCG_PATHWAY_GOAL_GOAL_OBSERVATION_Structure.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb2);
                sb2 = new StringBuilder();
            }
            if (problem1 != null && problem1.Count() > 0)
            {
                var array5 = problem1;
                for (var j = 0; j < array5.Length; j++)
                {
                    var pPG_PCG_PATHWAY_GOAL_PROBLEM_Structure = array5[j];
                    sb2.Append(pPG_PCG_PATHWAY_GOAL_PROBLEM_Structure.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb2);
                sb2 = new StringBuilder();
            }
            // Null or empty member arrays are skipped, so an instance built with the parameterless
            // constructor serialises only the members that were assigned.
            if (order != null && order.Count() > 0)
            {
                var array6 = order;
                for (var j = 0; j < array6.Length; j++)
                {
                    var pPG_PCG_PATHWAY_GOAL_ORDER_Structure = array6[j];
                    sb2.Append(pPG_PCG_PATHWAY_GOAL_ORDER_Structure.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb2);
                sb2 = new StringBuilder();
            }
            // Returns "" when every member is null or empty.
            return sb.ToString();
        }
    }
}
