/*
 * Models one problem group: an optional PRB segment, any number of NTE segments and then VAR
 * segments, then repeating problem-role child structures, then repeating problem-observation child
 * structures. Parser moves a single shared index through the segment strings in that fixed order,
 * taking the first three characters of each as its tag. Each step begins where the previous one
 * stopped. Each kind of child group is gathered as raw strings, split at the child's own start
 * tag, and handed to the child structure's constructor. StructureToString writes the parts in the
 * same order, and the static Contains and StartOfStructure report which tags belong here and that
 * PRB starts a new group.
 */
using HL7;
using HL7.Segments;
using HL7.Fields;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    public class PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_Structure : Structure
    {

        /// <summary>
        /// Null unless the first segment is PRB; the parameterless constructor also leaves it null.
        /// </summary>
        public PRB_Segment detailProblem
        {
            get;

            set;
        }
        /// <summary>
        /// Parser sets this to an array, which is empty when no NTE segment follows the PRB
        /// position.
        /// </summary>
        public NTE_Segment[] notesCommentsProblemComments
        {
            get;

            set;
        }
        public VAR_Segment[] varianceProblem
        {
            get;

            set;
        }
        public PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE_Structure[] problemRole
        {
            get;

            set;
        }
        public PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure[] problemObservation
        {
            get;

            set;
        }
        public PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_Structure()
            : base()
        { }
        public PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_Structure(string[] segments)
            : base()
        {
            // Falls back to the standard HL7 delimiters: '|' for fields, and '^', '~', '\', '&'
            // for component, repetition, escape and subcomponent.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        public PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base()
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
        protected override void Parser(String[] segments, char fieldSeperator, char[] encodingChars)
        {
            // segments must hold at least one entry, and every entry examined must have three or
            // more characters, since each tag is taken with Substring(0, 3).
            int index = 0;
            String tmpStr = segments[index].Substring(0, 3);
            List<NTE_Segment> notesCommentsProblemCommentsList = new List<NTE_Segment>();
            List<VAR_Segment> varianceProblemList = new List<VAR_Segment>();
            List<PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE_Structure> problemRoleList = new List<PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE_Structure>();
            List<PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure> problemObservationList = new List<PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure>();

            if (tmpStr == "PRB") /* first child structure - Segment */
            {
                detailProblem = new PRB_Segment(segments[index++], fieldSeperator, encodingChars);
                tmpStr = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
            }
            // NTE segments are collected only before any VAR segment; an NTE that comes after a
            // VAR is not read into this list.
            while (tmpStr == "NTE") /* Multi Children - Segment */
            {
                notesCommentsProblemCommentsList.Add(new NTE_Segment(segments[index++], fieldSeperator, encodingChars));
                tmpStr = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
            }
            while (tmpStr == "VAR") /* Multi Children - Segment */
            {
                varianceProblemList.Add(new VAR_Segment(segments[index++], fieldSeperator, encodingChars));
                tmpStr = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
            }
            // Consumes every consecutive segment that the role structure claims. A new role
            // instance starts each time the role's start tag appears after at least one collected
            // string. For example, with start tag S and member tag T, the tags S, T, T, S give two
            // roles, built from [S, T, T] and from [S]. A first segment that is not the start tag
            // still opens the first group.
            if (PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE_Structure.Contains(tmpStr))
            {
                List<string> PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE_List = new List<string>();
                while (PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE_Structure.Contains(tmpStr))
                {
                    if (PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE_Structure.StartOfStructure(tmpStr) && PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE_List.Count > 0)
                    {
                        problemRoleList.Add(new PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE_Structure(PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE_List.ToArray(), fieldSeperator, encodingChars));
                        PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE_List = new List<string>();
                    }
                    PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE_List.Add(segments[index++]);
                    /* End Of Array */
                    if (index < segments.Length)
                        tmpStr = segments[index].Substring(0, 3);
                    else
                    {
                        // Reaching the end of the array leaves an empty tag, which fails the
                        // observation check below, so no observation is parsed.
                        tmpStr = "";
                        break;
                    }
                }
                // Builds the last or only role group; it always has at least one string, because
                // the if above required a matching first tag.
                problemRoleList.Add(new PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE_Structure(PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE_List.ToArray(), fieldSeperator, encodingChars));
            }
            // Uses the same grouping as the role step, splitting at the observation structure's
            // start tag; any segments left after this step are not read by this method.
            if (PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure.Contains(tmpStr))
            {
                List<string> PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_List = new List<string>();
                while (PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure.Contains(tmpStr))
                {
                    if (PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure.StartOfStructure(tmpStr) && PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_List.Count > 0)
                    {
                        problemObservationList.Add(new PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure(PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_List.ToArray(), fieldSeperator, encodingChars));
                        PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_List = new List<string>();
                    }
                    PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_List.Add(segments[index++]);
                    /* End Of Array */
                    if (index < segments.Length)
                        tmpStr = segments[index].Substring(0, 3);
                    else
                    {
                        tmpStr = "";
                        break;
                    }
                }
                problemObservationList.Add(new PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure(PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_List.ToArray(), fieldSeperator, encodingChars));
            }
            // Every array property is assigned even when its list is empty, so after parsing these
            // properties hold empty arrays rather than null.
            notesCommentsProblemComments = notesCommentsProblemCommentsList.ToArray();
            varianceProblem = varianceProblemList.ToArray();
            problemRole = problemRoleList.ToArray();
            problemObservation = problemObservationList.ToArray();
        }
        /// <summary>
        /// Also returns true for any tag claimed by either child structure, so a scan that uses
        /// this method keeps role and observation segments inside this group.
        /// </summary>
        public static Boolean Contains(String str)
        {
            if (str == "PRB")
                return true;

            else if (str == "NTE")
                return true;

            else if (str == "VAR")
                return true;

            else if (PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE_Structure.Contains(str))
                return true;

            else if (PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure.Contains(str))
                return true;

            else return false;
        }
        /// <summary>
        /// Only PRB begins a new instance; runs of this group split at each PRB, in the way this
        /// Parser splits its own children at their start tags.
        /// </summary>
        public static Boolean StartOfStructure(String str)
        {
            if (str == "PRB")
                return true;
            else return false;
        }
        protected override String StructureToString(char fieldSeperator, char[] encodingChars)
        {

            StringBuilder res = new StringBuilder();
            StringBuilder repeatField = new StringBuilder();
            // Each segment is preceded by this carriage return, so the output begins with '\r' and
            // has none at the end. For example, a PRB and one NTE give '\rPRB…\rNTE…'.
            char lineFeed = '\r';


            /* first child structure - Segment */
            if (detailProblem != null)
            {
                res.Append(lineFeed + detailProblem.ToString(fieldSeperator, encodingChars));
            }


            /* Multi Children - Segment */
            if (notesCommentsProblemComments != null && notesCommentsProblemComments.Count() != 0)
            {
                foreach (NTE_Segment sub in notesCommentsProblemComments)
                {
                    repeatField.Append(lineFeed);
                    repeatField.Append(sub.ToString(fieldSeperator, encodingChars));
                }
                res.Append(repeatField);
                // Cleared after each block so that later blocks do not repeat its contents.
                repeatField = new StringBuilder();
            }


            /* Multi Children - Segment */
            if (varianceProblem != null && varianceProblem.Count() != 0)
            {
                foreach (VAR_Segment sub in varianceProblem)
                {
                    repeatField.Append(lineFeed);
                    repeatField.Append(sub.ToString(fieldSeperator, encodingChars));
                }
                res.Append(repeatField);
                repeatField = new StringBuilder();
            }

            /* first child structure - Structure */
            if (problemRole != null && problemRole.Count() != 0)
            {
                // No separator is added here; each child's output is appended as it is.
                foreach (PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE_Structure sub in problemRole)
                    repeatField.Append(sub.ToString(fieldSeperator, encodingChars));
                res.Append(repeatField);
                repeatField = new StringBuilder();
            }

            /* first child structure - Structure */
            if (problemObservation != null && problemObservation.Count() != 0)
            {
                foreach (PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure sub in problemObservation)
                    repeatField.Append(sub.ToString(fieldSeperator, encodingChars));
                res.Append(repeatField);
                repeatField = new StringBuilder();
            }

            return res.ToString();
        }
    }

}
