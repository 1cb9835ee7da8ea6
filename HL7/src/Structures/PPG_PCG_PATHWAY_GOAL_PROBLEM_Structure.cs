/*
 * Parses and rebuilds a problem group. The group is an optional PRB, then runs of NTE and VAR,
 * then nested problem-role groups and problem-observation groups. Parser consumes the array
 * strictly in that order and stops at the first entry that fits no remaining slot. The two nested
 * runs are split into separate instances using each nested class's Contains and StartOfStructure.
 * Those segments are then handed to the nested constructors. This class's own Contains includes
 * the nested IDs, while StartOfStructure accepts only PRB. StructureToString writes the parts back
 * in parse order.
 */
namespace HL7.Structures
{
    using System.Collections.Generic;
    using System.Linq;
    using HL7.Segments;
    public class PPG_PCG_PATHWAY_GOAL_PROBLEM_Structure : Structure
    {
        private PRB_Segment detailProblemField;

        private NTE_Segment[] notesCommentsProblemCommentsField;

        private VAR_Segment[] varianceProblemField;

        /// <summary>
        /// One entry per role group found, in input order; empty, not null, after parsing.
        /// </summary>
        private PPG_PCG_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE_Structure[] problemRoleField;

        /// <summary>
        /// One entry per observation group. For example, OBX, NTE, OBX gives two entries.
        /// </summary>
        private PPG_PCG_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure[] problemObservationField;

        public PRB_Segment detailProblem
        {
            get
            {
                return this.detailProblemField;
            }
            set
            {
                this.detailProblemField = value;
            }
        }

        public NTE_Segment[] notesCommentsProblemComments
        {
            get
            {
                return this.notesCommentsProblemCommentsField;
            }
            set
            {
                this.notesCommentsProblemCommentsField = value;
            }
        }

        public VAR_Segment[] varianceProblem
        {
            get
            {
                return this.varianceProblemField;
            }
            set
            {
                this.varianceProblemField = value;
            }
        }

        public PPG_PCG_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE_Structure[] problemRole
        {
            get
            {
                return this.problemRoleField;
            }
            set
            {
                this.problemRoleField = value;
            }
        }

        public PPG_PCG_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure[] problemObservation
        {
            get
            {
                return this.problemObservationField;
            }
            set
            {
                this.problemObservationField = value;
            }
        }
        public PPG_PCG_PATHWAY_GOAL_PROBLEM_Structure()
        {
        }

        public PPG_PCG_PATHWAY_GOAL_PROBLEM_Structure(string[] segments)
        {
            // Applies the HL7 default delimiters: '|' for fields, and '^', '~', '\\' and '&' for
            // component, repetition, escape and subcomponent.
            this.StructureParser(segments, '|', new char[] {
                        '^',
                        '~',
                        '\\',
                        '&'});
        }

        public PPG_PCG_PATHWAY_GOAL_PROBLEM_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // Requires a non-empty array whose first entry has at least three characters;
            // otherwise indexing or Substring throws.
            string seg = segments[i].Substring(0, 3);
            List<NTE_Segment> _notesCommentsProblemComments_ = new List<NTE_Segment>();
            List<VAR_Segment> _varianceProblem_ = new List<VAR_Segment>();
            List<PPG_PCG_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE_Structure> _problemRole_ = new List<PPG_PCG_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE_Structure>();
            List<PPG_PCG_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure> _problemObservation_ = new List<PPG_PCG_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure>();
            // If the first entry is not PRB, detailProblem stays null and parsing continues at the
            // same entry.
            if ((seg == "PRB"))
            {
                this.detailProblem = new PRB_Segment(segments[i++], fieldSeperator, encodingChars);
                seg = ((i
                            < segments.Length)
                            ? segments[i].Substring(0, 3)
                            : "");
            }
            // NTE entries are taken only here, before any VAR. An NTE that comes after the VAR run
            // is not read here.
            while ((seg == "NTE"))
            {
                _notesCommentsProblemComments_.Add(new NTE_Segment(segments[i++], fieldSeperator, encodingChars));
                seg = ((i
                            < segments.Length)
                            ? segments[i].Substring(0, 3)
                            : "");
            }
            while ((seg == "VAR"))
            {
                _varianceProblem_.Add(new VAR_Segment(segments[i++], fieldSeperator, encodingChars));
                seg = ((i
                            < segments.Length)
                            ? segments[i].Substring(0, 3)
                            : "");
            }
            // The run is entered only if the current ID belongs to a role group; otherwise this
            // block adds nothing.
            if ((PPG_PCG_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE_Structure.Contains(seg) == true))
            {
                // Buffers the raw entries of the role group being built until its end is known.
                var perStructure = new List<string>();
                while ((PPG_PCG_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE_Structure.Contains(seg) == true))
                {
                    // A start ID closes the buffered group, but only when the buffer is non-empty.
                    // That way the first start segment does not emit an empty group.
                    if (((PPG_PCG_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE_Structure.StartOfStructure(seg) == true)
                                && (0
                                    < perStructure.Count)))
                    {
                        _problemRole_.Add(new PPG_PCG_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE_Structure(perStructure.ToArray(), fieldSeperator, encodingChars));
                        perStructure = new List<string>();
                    }
                    // The current entry always joins the buffer, after any flush, so a start
                    // segment opens the new group.
                    perStructure.Add(segments[i++]);
                    if ((i
                                < segments.Length))
                    {
                        seg = segments[i].Substring(0, 3);
                    }
                    else
                    {
                        // Setting seg to "" at the end of input makes the observation check below
                        // fail without indexing past the array.
                        seg = "";
                        break;
                    }
                }
                // Emits the last buffered group, which no following start segment closed.
                _problemRole_.Add(new PPG_PCG_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE_Structure(perStructure.ToArray(), fieldSeperator, encodingChars));
            }
            // Observation groups are read only after the role run ends. An OBX or NTE that arrives
            // first would be taken by this block.
            if ((PPG_PCG_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure.Contains(seg) == true))
            {
                var perStructure = new List<string>();
                while ((PPG_PCG_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure.Contains(seg) == true))
                {
                    // Worked example: OBX, NTE, OBX, OBX, NTE, then end of input. The second OBX
                    // flushes [OBX, NTE] and the third flushes [OBX]. The loop then ends, and the
                    // line after it adds [OBX, NTE], giving three observation groups.
                    if (((PPG_PCG_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure.StartOfStructure(seg) == true)
                                && (0
                                    < perStructure.Count)))
                    {
                        _problemObservation_.Add(new PPG_PCG_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure(perStructure.ToArray(), fieldSeperator, encodingChars));
                        perStructure = new List<string>();
                    }
                    // If an NTE reaches this loop before any OBX, it still starts the buffer. The
                    // resulting observation has a null observationResult and that NTE among its
                    // comments.
                    perStructure.Add(segments[i++]);
                    if ((i
                                < segments.Length))
                    {
                        seg = segments[i].Substring(0, 3);
                    }
                    else
                    {
                        seg = "";
                        break;
                    }
                }
                // Adds the final group; the loop only ever adds a group when another start segment
                // arrives.
                _problemObservation_.Add(new PPG_PCG_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure(perStructure.ToArray(), fieldSeperator, encodingChars));
            }
            // All four arrays are assigned even when empty, so none is null after parsing.
            this.notesCommentsProblemComments = _notesCommentsProblemComments_.ToArray();
            this.varianceProblem = _varianceProblem_.ToArray();
            this.problemRole = _problemRole_.ToArray();
            this.problemObservation = _problemObservation_.ToArray();
        }

        /// <summary>
        /// True for PRB, NTE, VAR, or any ID accepted by either nested group's Contains. This lets
        /// an outer splitter keep nested segments inside this group.
        /// </summary>
        public static bool Contains(string str)
        {
            if ((str == "PRB"))
            {
                return true;
            }
            else
                if ((str == "NTE"))
            {
                return true;
            }
            else
                if ((str == "VAR"))
            {
                return true;
            }
            else
                if ((PPG_PCG_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE_Structure.Contains(str) == true))
            {
                return true;
            }
            else
                if ((PPG_PCG_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure.Contains(str) == true))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Only PRB starts a problem group; the other member IDs continue the current one.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if ((str == "PRB"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Single segments and segment arrays are each written with CR in front. Null or empty
        /// parts are skipped, so an unparsed instance yields "".
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.Text.StringBuilder _segment_sb = new System.Text.StringBuilder();
            char cr = ((char)(HL7Constants.ASCII_CR));
            if ((this.detailProblem != null))
            {
                sb.Append(cr + this.detailProblem.ToString(fieldSeperator, encodingChars));
            }
            if (((this.notesCommentsProblemComments != null)
                        && (this.notesCommentsProblemComments.Count() != 0)))
            {
                foreach (NTE_Segment seg in this.notesCommentsProblemComments)
                {
                    _segment_sb.Append(cr);
                    _segment_sb.Append(seg.ToString(fieldSeperator, encodingChars));

                }
                sb.Append(_segment_sb);
                _segment_sb = new System.Text.StringBuilder();
            }
            if (((this.varianceProblem != null)
                        && (this.varianceProblem.Count() != 0)))
            {
                foreach (VAR_Segment seg in this.varianceProblem)
                {
                    _segment_sb.Append(cr);
                    _segment_sb.Append(seg.ToString(fieldSeperator, encodingChars));

                }
                sb.Append(_segment_sb);
                _segment_sb = new System.Text.StringBuilder();
            }
            if (((this.problemRole != null)
                        && (this.problemRole.Count() != 0)))
            {
                // No CR is added before nested groups here; any separator comes from the nested
                // group's own text.
                foreach (PPG_PCG_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE_Structure item in this.problemRole)
                {
                    _segment_sb.Append(item.ToString(fieldSeperator, encodingChars));

                }
                sb.Append(_segment_sb);
                _segment_sb = new System.Text.StringBuilder();
            }
            if (((this.problemObservation != null)
                        && (this.problemObservation.Count() != 0)))
            {
                foreach (PPG_PCG_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure item in this.problemObservation)
                {
                    _segment_sb.Append(item.ToString(fieldSeperator, encodingChars));

                }
                sb.Append(_segment_sb);
                // Clearing the shared buffer after each block keeps earlier lines from being
                // appended twice.
                _segment_sb = new System.Text.StringBuilder();
            }
            return sb.ToString();
        }
    }
}
