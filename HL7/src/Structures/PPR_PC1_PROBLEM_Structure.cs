/*
 * Parses and rebuilds a PPR_PC1 problem block: an optional PRB segment, runs of NTE and VAR
 * segments, then five repeating child groups in a fixed order (problem role, pathway, problem
 * observation, goal, order). Parser walks the segment array once with a single index, takes each
 * part only when the next segment name matches it, and hands each group's collected segments to
 * that group's constructor. Contains and StartOfStructure let an enclosing parser decide which
 * segments belong to a problem block and where a new one begins. StructureToString writes the
 * parts back in the same order they are parsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.Fields;

namespace HL7.Structures
{
    ///<summary>
    /// Segment Structure for PPR_PC1_PROBLEM v2.9.1
    ///</summary>
    public class PPR_PC1_PROBLEM_Structure : Structure
    {
        /// <summary>
        /// Stays null when the block has no leading PRB segment.
        /// </summary>
        PRB_Segment _detailProblem;
        /// <summary>
        /// After Parser runs, this field and the other array fields hold empty arrays rather than
        /// null when nothing matched. They are still null if never parsed, or if set to null.
        /// </summary>
        NTE_Segment[] _notesCommentsProblemComments;
        VAR_Segment[] _varianceProblem;
        PPR_PC1_PROBLEM_PROBLEM_ROLE_Structure[] _problemRole;
        PPR_PC1_PROBLEM_PATHWAY_Structure[] _pathway;
        PPR_PC1_PROBLEM_PROBLEM_OBSERVATION_Structure[] _problemObservation;
        PPR_PC1_PROBLEM_GOAL_Structure[] _goal1;
        PPR_PC1_PROBLEM_ORDER_Structure[] _order;

        public PRB_Segment detailProblem { get { return this._detailProblem; } set { this._detailProblem = value; } }
        public NTE_Segment[] notesCommentsProblemComments { get { return this._notesCommentsProblemComments; } set { this._notesCommentsProblemComments = value; } }
        public VAR_Segment[] varianceProblem { get { return this._varianceProblem; } set { this._varianceProblem = value; } }
        public PPR_PC1_PROBLEM_PROBLEM_ROLE_Structure[] problemRole { get { return this._problemRole; } set { this._problemRole = value; } }
        public PPR_PC1_PROBLEM_PATHWAY_Structure[] pathway { get { return this._pathway; } set { this._pathway = value; } }
        public PPR_PC1_PROBLEM_PROBLEM_OBSERVATION_Structure[] problemObservation { get { return this._problemObservation; } set { this._problemObservation = value; } }
        public PPR_PC1_PROBLEM_GOAL_Structure[] goal1 { get { return this._goal1; } set { this._goal1 = value; } }
        public PPR_PC1_PROBLEM_ORDER_Structure[] order { get { return this._order; } set { this._order = value; } }

        public PPR_PC1_PROBLEM_Structure()
        {
        }
        public PPR_PC1_PROBLEM_Structure(string[] segments)
        {
            // Assume default delimiters.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public PPR_PC1_PROBLEM_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // index is the position of the next unread segment, and segmentName is that segment's
            // three-letter name, or an empty string once every segment is consumed. Every step
            // below reads from and advances this shared position.
            int index = 0;
            // Throws if segments is empty or if its first string is shorter than three characters.
            string segmentName = segments[index].Substring(0, 3);
            // These lists collect the repeating parts during the walk and are turned into arrays
            // at the end.
            List<NTE_Segment> notesCommentsProblemComments_tmp = new List<NTE_Segment>();
            List<VAR_Segment> varianceProblem_tmp = new List<VAR_Segment>();
            List<PPR_PC1_PROBLEM_PROBLEM_ROLE_Structure> problemRole_tmp = new List<PPR_PC1_PROBLEM_PROBLEM_ROLE_Structure>();
            List<PPR_PC1_PROBLEM_PATHWAY_Structure> pathway_tmp = new List<PPR_PC1_PROBLEM_PATHWAY_Structure>();
            List<PPR_PC1_PROBLEM_PROBLEM_OBSERVATION_Structure> problemObservation_tmp = new List<PPR_PC1_PROBLEM_PROBLEM_OBSERVATION_Structure>();
            List<PPR_PC1_PROBLEM_GOAL_Structure> goal1_tmp = new List<PPR_PC1_PROBLEM_GOAL_Structure>();
            List<PPR_PC1_PROBLEM_ORDER_Structure> order_tmp = new List<PPR_PC1_PROBLEM_ORDER_Structure>();

            if (segmentName == "PRB") // Segment or Group starts here.
            {
                detailProblem = new PRB_Segment(segments[index++], fieldSeperator, encodingChars);
                segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }

            // Consumes every consecutive NTE; the loop ends at the first other name or at the end
            // of the array.
            while (segmentName == "NTE")
            {
                notesCommentsProblemComments_tmp.Add(new NTE_Segment(segments[index++], fieldSeperator, encodingChars));
                segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }

            while (segmentName == "VAR")
            {
                varianceProblem_tmp.Add(new VAR_Segment(segments[index++], fieldSeperator, encodingChars));
                segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }

            // A group is entered only if the current segment belongs to it. Otherwise the group is
            // skipped and the next group is tried with the same segment.
            if (PPR_PC1_PROBLEM_PROBLEM_ROLE_Structure.Contains(segmentName))
            {
                List<string> structureSegments = new List<string>();
                while (PPR_PC1_PROBLEM_PROBLEM_ROLE_Structure.Contains(segmentName))
                {
                    // A start segment arriving with segments already buffered closes the previous
                    // child: with start name X, a run X,Y,X produces two children, [X,Y] and [X].
                    // The first child takes whatever belonging segments come first, even if none
                    // of them is a start segment.
                    if (PPR_PC1_PROBLEM_PROBLEM_ROLE_Structure.StartOfStructure(segmentName) && structureSegments.Count > 0)
                    {
                        problemRole_tmp.Add(new PPR_PC1_PROBLEM_PROBLEM_ROLE_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
                        structureSegments = new List<string>();
                    }

                    // The segment is buffered before the next name is read, so the buffer is never
                    // empty when the loop exits.
                    structureSegments.Add(segments[index++]);

                    if (index < segments.Length)
                    {
                        segmentName = segments[index].Substring(0, 3);
                    }
                    else
                    {
                        // At the end of the array the name is cleared and the loop is left, so no
                        // later step indexes past the last segment.
                        segmentName = "";
                        break;
                    }
                }
                // Adds the last buffered child, which has no following start segment to close it.
                problemRole_tmp.Add(new PPR_PC1_PROBLEM_PROBLEM_ROLE_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
            }

            // Pathway groups follow the same collect-and-split pattern as problem roles, starting
            // from the segment where the role groups stopped.
            if (PPR_PC1_PROBLEM_PATHWAY_Structure.Contains(segmentName))
            {
                List<string> structureSegments = new List<string>();
                while (PPR_PC1_PROBLEM_PATHWAY_Structure.Contains(segmentName))
                {
                    if (PPR_PC1_PROBLEM_PATHWAY_Structure.StartOfStructure(segmentName) && structureSegments.Count > 0)
                    {
                        pathway_tmp.Add(new PPR_PC1_PROBLEM_PATHWAY_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
                        structureSegments = new List<string>();
                    }

                    structureSegments.Add(segments[index++]);

                    if (index < segments.Length)
                    {
                        segmentName = segments[index].Substring(0, 3);
                    }
                    else
                    {
                        segmentName = "";
                        break;
                    }
                }
                pathway_tmp.Add(new PPR_PC1_PROBLEM_PATHWAY_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
            }

            // Observation groups are read the same way. Because the groups are checked in a fixed
            // order, segments of an earlier group kind that appear after a later group are not
            // read.
            if (PPR_PC1_PROBLEM_PROBLEM_OBSERVATION_Structure.Contains(segmentName))
            {
                List<string> structureSegments = new List<string>();
                while (PPR_PC1_PROBLEM_PROBLEM_OBSERVATION_Structure.Contains(segmentName))
                {
                    if (PPR_PC1_PROBLEM_PROBLEM_OBSERVATION_Structure.StartOfStructure(segmentName) && structureSegments.Count > 0)
                    {
                        problemObservation_tmp.Add(new PPR_PC1_PROBLEM_PROBLEM_OBSERVATION_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
                        structureSegments = new List<string>();
                    }

                    structureSegments.Add(segments[index++]);

                    if (index < segments.Length)
                    {
                        segmentName = segments[index].Substring(0, 3);
                    }
                    else
                    {
                        segmentName = "";
                        break;
                    }
                }
                problemObservation_tmp.Add(new PPR_PC1_PROBLEM_PROBLEM_OBSERVATION_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
            }

            // Goal groups are read with the same pattern.
            if (PPR_PC1_PROBLEM_GOAL_Structure.Contains(segmentName))
            {
                List<string> structureSegments = new List<string>();
                while (PPR_PC1_PROBLEM_GOAL_Structure.Contains(segmentName))
                {
                    if (PPR_PC1_PROBLEM_GOAL_Structure.StartOfStructure(segmentName) && structureSegments.Count > 0)
                    {
                        goal1_tmp.Add(new PPR_PC1_PROBLEM_GOAL_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
                        structureSegments = new List<string>();
                    }

                    structureSegments.Add(segments[index++]);

                    if (index < segments.Length)
                    {
                        segmentName = segments[index].Substring(0, 3);
                    }
                    else
                    {
                        segmentName = "";
                        break;
                    }
                }
                goal1_tmp.Add(new PPR_PC1_PROBLEM_GOAL_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
            }

            // Order groups are the last part read; any segments remaining after them are left
            // unread by this structure.
            if (PPR_PC1_PROBLEM_ORDER_Structure.Contains(segmentName))
            {
                List<string> structureSegments = new List<string>();
                while (PPR_PC1_PROBLEM_ORDER_Structure.Contains(segmentName))
                {
                    if (PPR_PC1_PROBLEM_ORDER_Structure.StartOfStructure(segmentName) && structureSegments.Count > 0)
                    {
                        order_tmp.Add(new PPR_PC1_PROBLEM_ORDER_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
                        structureSegments = new List<string>();
                    }

                    structureSegments.Add(segments[index++]);

                    if (index < segments.Length)
                    {
                        segmentName = segments[index].Substring(0, 3);
                    }
                    else
                    {
                        segmentName = "";
                        break;
                    }
                }
                order_tmp.Add(new PPR_PC1_PROBLEM_ORDER_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
            }


            // Assigning through the properties replaces any arrays held before this parse.
            this.notesCommentsProblemComments = notesCommentsProblemComments_tmp.ToArray();
            this.varianceProblem = varianceProblem_tmp.ToArray();
            this.problemRole = problemRole_tmp.ToArray();
            this.pathway = pathway_tmp.ToArray();
            this.problemObservation = problemObservation_tmp.ToArray();
            this.goal1 = goal1_tmp.ToArray();
            this.order = order_tmp.ToArray();

            return;
        }

        /// <summary>
        /// True for this block's own segment names and for any name one of its five child groups
        /// accepts. This lets an enclosing parser gather the whole block, children included, before
        /// handing it here.
        /// </summary>
        new public static bool Contains(string str)
        {
            switch (str)
            {
                case "PRB": return true;
                case "NTE": return true;
                case "VAR": return true;
                default:
                    return PPR_PC1_PROBLEM_PROBLEM_ROLE_Structure.Contains(str)
                        || PPR_PC1_PROBLEM_PATHWAY_Structure.Contains(str)
                        || PPR_PC1_PROBLEM_PROBLEM_OBSERVATION_Structure.Contains(str)
                        || PPR_PC1_PROBLEM_GOAL_Structure.Contains(str)
                        || PPR_PC1_PROBLEM_ORDER_Structure.Contains(str);
            }
        }
        /// <summary>
        /// Only PRB opens a new problem block. An enclosing parser can split repeated blocks at
        /// each PRB, in the same way the group loops in Parser split their children.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            switch (str)
            {
                case "PRB": return true;
                default: return false;
            }
        }


        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder sb_child = new StringBuilder();
            // Each directly held segment is preceded by a carriage return. Child group text is
            // appended exactly as its own ToString returns it, with no separator added here.
            char segDelin = '\r';

            if (detailProblem != null)
                sb.Append(segDelin + detailProblem.ToString(fieldSeperator, encodingChars));

            // Null and empty arrays are both skipped, so a block parsed with no notes adds
            // nothing.
            if (notesCommentsProblemComments != null && notesCommentsProblemComments.Count() > 0)
            {
                foreach (NTE_Segment seg in notesCommentsProblemComments)
                {
                    sb_child.Append(segDelin);
                    sb_child.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb_child);
                sb_child = new StringBuilder();
            }

            if (varianceProblem != null && varianceProblem.Count() > 0)
            {
                foreach (VAR_Segment seg in varianceProblem)
                {
                    sb_child.Append(segDelin);
                    sb_child.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb_child);
                sb_child = new StringBuilder();
            }

            // Children are written in array order, so a parsed block is rebuilt in the order its
            // segments arrived within each group.
            if (problemRole != null && problemRole.Count() > 0)
            {
                foreach (PPR_PC1_PROBLEM_PROBLEM_ROLE_Structure str in problemRole)
                {
                    sb_child.Append(str.ToString(fieldSeperator, encodingChars));
                    sb.Append(sb_child);
                    sb_child = new StringBuilder();
                }
                sb.Append(sb_child);
                sb_child = new StringBuilder();
            }

            if (pathway != null && pathway.Count() > 0)
            {
                foreach (PPR_PC1_PROBLEM_PATHWAY_Structure str in pathway)
                {
                    sb_child.Append(str.ToString(fieldSeperator, encodingChars));
                    sb.Append(sb_child);
                    sb_child = new StringBuilder();
                }
                sb.Append(sb_child);
                sb_child = new StringBuilder();
            }

            if (problemObservation != null && problemObservation.Count() > 0)
            {
                foreach (PPR_PC1_PROBLEM_PROBLEM_OBSERVATION_Structure str in problemObservation)
                {
                    sb_child.Append(str.ToString(fieldSeperator, encodingChars));
                    sb.Append(sb_child);
                    sb_child = new StringBuilder();
                }
                sb.Append(sb_child);
                sb_child = new StringBuilder();
            }

            if (goal1 != null && goal1.Count() > 0)
            {
                foreach (PPR_PC1_PROBLEM_GOAL_Structure str in goal1)
                {
                    sb_child.Append(str.ToString(fieldSeperator, encodingChars));
                    sb.Append(sb_child);
                    sb_child = new StringBuilder();
                }
                sb.Append(sb_child);
                sb_child = new StringBuilder();
            }

            if (order != null && order.Count() > 0)
            {
                foreach (PPR_PC1_PROBLEM_ORDER_Structure str in order)
                {
                    sb_child.Append(str.ToString(fieldSeperator, encodingChars));
                    sb.Append(sb_child);
                    sb_child = new StringBuilder();
                }
                sb.Append(sb_child);
                sb_child = new StringBuilder();
            }

            // Example: a PRB, two NTEs and no groups give "\rPRB...\rNTE...\rNTE..."; a block with
            // nothing set gives an empty string.
            return sb.ToString();
        }
    }
}
