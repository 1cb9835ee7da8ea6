/*
 * Parses and rebuilds one goal group of a PGL PC6 message. The group holds an optional GOL
 * segment, any NTE and VAR segments, then five kinds of repeated child groups in fixed order: goal
 * role, pathway, observation, problem and order. Parser reads the flat segment array once, front
 * to back, sharing one index and one current three-letter name across all sections. Each section
 * consumes its own run and passes the next name to the section after it, so the parser never goes
 * back to a section once it is passed. Contains and StartOfStructure report membership and the
 * opening segment, and StructureToString writes the sections back in the same order.
 */
using HL7.Segments;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    public class PGL_PC6_GOAL_Structure : Structure
    {
        /// <summary>
        /// Stays null unless the first segment is GOL.
        /// </summary>
        private GOL_Segment detailGoalField;
        /// <summary>
        /// Exposed through notesCommentsCommentsGoalComments; Parser sets it to an empty array when
        /// no NTE follows.
        /// </summary>
        private NTE_Segment[] notesField;
        private VAR_Segment[] varianceGoalField;
        /// <summary>
        /// Each of these group arrays holds one entry per repetition, cut at the child type's
        /// StartOfStructure; after Parser runs, none of them is null.
        /// </summary>
        private PGL_PC6_GOAL_GOAL_ROLE_Structure[] goalRoleField;        
        private PGL_PC6_GOAL_PATHWAY_Structure[] pathwayField;        
        private PGL_PC6_GOAL_OBSERVATION_Structure[] observationField;        
        private PGL_PC6_GOAL_PROBLEM_Structure[] problemField;        
        private PGL_PC6_GOAL_ORDER_Structure[] orderField;

        public GOL_Segment detailGoal
        {
            get { return  detailGoalField; }
            set { detailGoalField = value; }
        }

        public NTE_Segment[] notesCommentsCommentsGoalComments
        {
            get { return  notesField; }
            set { notesField = value; }
        }

        public VAR_Segment[] varianceGoal
        {
            get { return  varianceGoalField; }
            set { varianceGoalField = value; }
        }

        public PGL_PC6_GOAL_GOAL_ROLE_Structure[] goalRole
        {
            get { return  goalRoleField; }
            set { goalRoleField = value; }
        }

        public PGL_PC6_GOAL_PATHWAY_Structure[] pathway
        {
            get { return  pathwayField; }
            set { pathwayField = value; }
        }

        public PGL_PC6_GOAL_OBSERVATION_Structure[] observation
        {
            get { return  observationField; }
            set { observationField = value; }
        }

        public PGL_PC6_GOAL_PROBLEM_Structure[] problem1
        {
            get { return  problemField; }
            set { problemField = value; }
        }

        public PGL_PC6_GOAL_ORDER_Structure[] order
        {
            get { return  orderField; }
            set { orderField = value; }
        }

        public PGL_PC6_GOAL_Structure() { }

        /// <summary>
        /// Same standard HL7 delimiters as the other structures: fields split by '|', then the
        /// component, repetition, escape and subcomponent characters.
        /// </summary>
        public PGL_PC6_GOAL_Structure(string[] segments) { StructureParser(segments, '|', new char[]{'^', '~', '\\', '&'}); }

        public PGL_PC6_GOAL_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }

        /// <summary>
        /// Requires a non-empty array, and every segment whose name is read must be at least three
        /// characters long. The blocks below fix the order the segments must follow. A segment that
        /// only an earlier section accepts stops parsing, and every segment from there on is
        /// ignored without error.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int index = 0;
            string segmentName = segments[index].Substring(0, 3);

            // The lists become arrays only at the end, so the repeating properties change only if
            // parsing reaches its last lines; detailGoal is set earlier, as soon as GOL is read.
            List<NTE_Segment> noteList = new List<NTE_Segment>();
            List<VAR_Segment> varianceList = new List<VAR_Segment>();
            List<PGL_PC6_GOAL_GOAL_ROLE_Structure> goalRoleList = new List<PGL_PC6_GOAL_GOAL_ROLE_Structure>();
            List<PGL_PC6_GOAL_PATHWAY_Structure> pathwayList = new List<PGL_PC6_GOAL_PATHWAY_Structure>();
            List<PGL_PC6_GOAL_OBSERVATION_Structure> observationList = new List<PGL_PC6_GOAL_OBSERVATION_Structure>();
            List<PGL_PC6_GOAL_PROBLEM_Structure> problemList = new List<PGL_PC6_GOAL_PROBLEM_Structure>();
            List<PGL_PC6_GOAL_ORDER_Structure> orderList = new List<PGL_PC6_GOAL_ORDER_Structure>();

            if (segmentName == "GOL")
            {
                detailGoal = new GOL_Segment(segments[index++], fieldSeperator, encodingChars);

                // Each read of the next name is guarded by the array length, and a blank name
                // marks the end of input.
                segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }
            // NTE segments directly after GOL, or at the start when GOL is absent, become notes;
            // there may be none.
            while (segmentName == "NTE")
            {
                noteList.Add(new NTE_Segment(segments[index++], fieldSeperator, encodingChars));

                segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }
            // VAR segments are taken only after the notes.
            while (segmentName == "VAR")
            {
                varianceList.Add(new VAR_Segment(segments[index++], fieldSeperator, encodingChars));

                segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }
            // Each group block below follows one pattern. It collects names the child type
            // accepts, starts a new child whenever that type's start segment appears after at
            // least one collected segment, and flushes the final child after the loop. With start
            // S and member M, the run S M S yields [S, M] and [S].
            if (PGL_PC6_GOAL_GOAL_ROLE_Structure.Contains(segmentName))
            {
                List<String> groupSegments = new List<String>();
                while (PGL_PC6_GOAL_GOAL_ROLE_Structure.Contains(segmentName))
                {
                    if(PGL_PC6_GOAL_GOAL_ROLE_Structure.StartOfStructure(segmentName) && groupSegments.Count > 0 )
                    {
                        goalRoleList.Add(new PGL_PC6_GOAL_GOAL_ROLE_Structure(groupSegments.ToArray(), fieldSeperator, encodingChars));
                        groupSegments = new List<String>();
                    }
                    groupSegments.Add(segments[index++]);
                    if(index < segments.Length)
                    {
                        segmentName = segments[index].Substring(0, 3);
                    }
                    else
                    {
                        segmentName = "";
                        // The break stops this loop at the end of the array whatever Contains says
                        // about an empty name; the blank name then passes on to the later blocks.
                        break;
                    }
                    
                }
                // The last open group is flushed here because no further start segment will do it.
                goalRoleList.Add(new PGL_PC6_GOAL_GOAL_ROLE_Structure(groupSegments.ToArray(), fieldSeperator, encodingChars));
            }

            // Entered only with the name left over by the goal role block, so pathway segments
            // must follow any goal roles.
            if (PGL_PC6_GOAL_PATHWAY_Structure.Contains(segmentName))
            {
                List<String> groupSegments = new List<String>();
                while (PGL_PC6_GOAL_PATHWAY_Structure.Contains(segmentName))
                {
                    if(PGL_PC6_GOAL_PATHWAY_Structure.StartOfStructure(segmentName) && groupSegments.Count > 0 )
                    {
                        pathwayList.Add(new PGL_PC6_GOAL_PATHWAY_Structure(groupSegments.ToArray(), fieldSeperator, encodingChars));
                        groupSegments = new List<String>();
                    }
                    groupSegments.Add(segments[index++]);
                    if(index < segments.Length)
                    {
                        segmentName = segments[index].Substring(0, 3);
                    }
                    else
                    {
                        segmentName = "";
                        break;
                    }
                    
                }
                pathwayList.Add(new PGL_PC6_GOAL_PATHWAY_Structure(groupSegments.ToArray(), fieldSeperator, encodingChars));
            }

            // Observation groups come after pathways; this block is skipped when the current name
            // is not accepted by that type.
            if (PGL_PC6_GOAL_OBSERVATION_Structure.Contains(segmentName))
            {
                List<String> groupSegments = new List<String>();
                while (PGL_PC6_GOAL_OBSERVATION_Structure.Contains(segmentName))
                {
                    if(PGL_PC6_GOAL_OBSERVATION_Structure.StartOfStructure(segmentName) && groupSegments.Count > 0 )
                    {
                        observationList.Add(new PGL_PC6_GOAL_OBSERVATION_Structure(groupSegments.ToArray(), fieldSeperator, encodingChars));
                        groupSegments = new List<String>();
                    }
                    groupSegments.Add(segments[index++]);
                    if(index < segments.Length)
                    {
                        segmentName = segments[index].Substring(0, 3);
                    }
                    else
                    {
                        segmentName = "";
                        break;
                    }
                    
                }
                observationList.Add(new PGL_PC6_GOAL_OBSERVATION_Structure(groupSegments.ToArray(), fieldSeperator, encodingChars));
            }

            // Problem groups follow observations.
            if (PGL_PC6_GOAL_PROBLEM_Structure.Contains(segmentName))
            {
                List<String> groupSegments = new List<String>();
                while (PGL_PC6_GOAL_PROBLEM_Structure.Contains(segmentName))
                {
                    if(PGL_PC6_GOAL_PROBLEM_Structure.StartOfStructure(segmentName) && groupSegments.Count > 0 )
                    {
                        problemList.Add(new PGL_PC6_GOAL_PROBLEM_Structure(groupSegments.ToArray(), fieldSeperator, encodingChars));
                        groupSegments = new List<String>();
                    }
                    groupSegments.Add(segments[index++]);
                    if(index < segments.Length)
                    {
                        segmentName = segments[index].Substring(0, 3);
                    }
                    else
                    {
                        segmentName = "";
                        break;
                    }
                    
                }
                problemList.Add(new PGL_PC6_GOAL_PROBLEM_Structure(groupSegments.ToArray(), fieldSeperator, encodingChars));
            }

            // Order groups are the last section; whatever name is left after this block is not
            // examined further.
            if (PGL_PC6_GOAL_ORDER_Structure.Contains(segmentName))
            {
                List<String> groupSegments = new List<String>();
                while (PGL_PC6_GOAL_ORDER_Structure.Contains(segmentName))
                {
                    if(PGL_PC6_GOAL_ORDER_Structure.StartOfStructure(segmentName) && groupSegments.Count > 0 )
                    {
                        orderList.Add(new PGL_PC6_GOAL_ORDER_Structure(groupSegments.ToArray(), fieldSeperator, encodingChars));
                        groupSegments = new List<String>();
                    }
                    groupSegments.Add(segments[index++]);
                    if(index < segments.Length)
                    {
                        segmentName = segments[index].Substring(0, 3);
                    }
                    else
                    {
                        segmentName = "";
                        break;
                    }
                    
                }
                orderList.Add(new PGL_PC6_GOAL_ORDER_Structure(groupSegments.ToArray(), fieldSeperator, encodingChars));
            }
            // Assigned even when empty, so every repeating property is a non-null array after a
            // parse.
            notesCommentsCommentsGoalComments = noteList.ToArray();
            varianceGoal = varianceList.ToArray();
            goalRole = goalRoleList.ToArray();
            pathway = pathwayList.ToArray();
            observation = observationList.ToArray();
            problem1 = problemList.ToArray();
            order = orderList.ToArray();
        }

        /// <summary>
        /// Answers whether a three-letter name can occur anywhere inside this goal group. That
        /// covers its own GOL, NTE and VAR, or any name one of the five child groups accepts; the
        /// child types are tested in order, and the first match returns true.
        /// </summary>
        public static bool Contains(string str)
        {
            switch (str)
            {
                case "GOL":
                    return true;
                case "NTE":
                    return true;
                case "VAR":
                    return true;
                default:
                    if(PGL_PC6_GOAL_GOAL_ROLE_Structure.Contains(str))
                    {
                        return true;
                    }
                    else if(PGL_PC6_GOAL_PATHWAY_Structure.Contains(str))
                    {
                        return true;
                    }
                    else if(PGL_PC6_GOAL_OBSERVATION_Structure.Contains(str))
                    {
                        return true;
                    }
                    else if(PGL_PC6_GOAL_PROBLEM_Structure.Contains(str))
                    {
                        return true;
                    }
                    else if(PGL_PC6_GOAL_ORDER_Structure.Contains(str))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
            }
        }

        /// <summary>
        /// Only GOL counts as the opening segment; NTE, VAR and child group names are accepted by
        /// Contains but never start a new goal.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            switch (str)
            {
                case "GOL":
                    return true;
                default:
                    return false;
            }
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder result = new StringBuilder();
            StringBuilder buffer = new StringBuilder();
            // The group's own segments are written as CR followed by the segment text. For a GOL
            // with one NTE and nothing else, the result is CR, the GOL text, CR, the NTE text; a
            // structure with everything null or empty gives an empty string.
            var separator = ((char)HL7Constants.ASCII_CR);

            if (detailGoal != null)
            {
                result.Append(separator + detailGoal.ToString(fieldSeperator, encodingChars));
            }

            // Null and zero-length arrays are both skipped, which covers the parameterless
            // constructor and a parse that found no notes.
            if (notesCommentsCommentsGoalComments != null && notesCommentsCommentsGoalComments.Count() != 0)
            {
                foreach (NTE_Segment note in notesCommentsCommentsGoalComments)
                {
                    buffer.Append(separator);
                    buffer.Append(note.ToString(fieldSeperator, encodingChars));
                }
                result.Append(buffer);
                // Resetting the buffer keeps each section from being appended a second time
                // together with the next one.
                buffer = new StringBuilder();
            }

            if (varianceGoal != null && varianceGoal.Count() != 0)
            {
                foreach (VAR_Segment item in varianceGoal)
                {
                    buffer.Append(separator);
                    buffer.Append(item.ToString(fieldSeperator, encodingChars));
                }
                result.Append(buffer);
                buffer = new StringBuilder();
            }

            // No separator is inserted before a child group's text, unlike the NTE and VAR loops
            // above.
            if (goalRole != null && goalRole.Count() != 0)
            {
                foreach (PGL_PC6_GOAL_GOAL_ROLE_Structure item in goalRole)
                {
                    buffer.Append(item.ToString(fieldSeperator, encodingChars));
                }
                result.Append(buffer);
                buffer = new StringBuilder();
            }

            if (pathway != null && pathway.Count() != 0)
            {
                foreach (PGL_PC6_GOAL_PATHWAY_Structure item in pathway)
                {
                    buffer.Append(item.ToString(fieldSeperator, encodingChars));
                }
                result.Append(buffer);
                buffer = new StringBuilder();
            }

            if (observation != null && observation.Count() != 0)
            {
                foreach (PGL_PC6_GOAL_OBSERVATION_Structure item in observation)
                {
                    buffer.Append(item.ToString(fieldSeperator, encodingChars));
                }
                result.Append(buffer);
                buffer = new StringBuilder();
            }

            if (problem1 != null && problem1.Count() != 0)
            {
                foreach (PGL_PC6_GOAL_PROBLEM_Structure item in problem1)
                {
                    buffer.Append(item.ToString(fieldSeperator, encodingChars));
                }
                result.Append(buffer);
                buffer = new StringBuilder();
            }

            if (order != null && order.Count() != 0)
            {
                foreach (PGL_PC6_GOAL_ORDER_Structure item in order)
                {
                    buffer.Append(item.ToString(fieldSeperator, encodingChars));
                }
                result.Append(buffer);
                buffer = new StringBuilder();
            }
            return result.ToString();
        }
    }
}
