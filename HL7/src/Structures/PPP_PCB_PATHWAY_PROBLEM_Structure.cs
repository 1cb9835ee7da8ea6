/*
 * Models a problem group of a PPP_PCB pathway. It holds an optional PRB segment, then runs of NTE
 * and VAR segments, then four kinds of nested structure, in this order: problem roles, problem
 * observations, goals and orders. The Parser override moves one cursor through the segment array.
 * It fills the single and repeating segment slots directly and uses each nested type's Contains
 * and StartOfStructure to cut runs of segments into nested instances, each built through that
 * type's own constructor. StructureToString writes everything back in the same order. Contains
 * exposes this group's full set of names to an enclosing parser, including the names of every
 * nested type.
 */
using HL7.Fields;
using HL7.Segments;
using HL7.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{

    /// <summary>
    /// PPP_PCB_PATHWAY_PROBLEM Structure sequentially lists all required (R) and optional (*) components. 
    /// In addition, those conditional (C) on the value of another element are similarly listed. 
    /// 
    /// Structures - PGL_PC6 All Segments - PPP_PCB
    /// </summary>
    public class PPP_PCB_PATHWAY_PROBLEM_Structure : Structure
    {



        #region Constructors

        public PPP_PCB_PATHWAY_PROBLEM_Structure()
        {
        }

        /// <summary>
        /// Uses the default separators: '|' for fields and '^', '~', '\\', '&amp;' as the encoding
        /// characters, in that order. The same values are passed down to every nested structure
        /// that Parser builds.
        /// </summary>
        public PPP_PCB_PATHWAY_PROBLEM_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public PPP_PCB_PATHWAY_PROBLEM_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }


        #endregion


        #region Properties

        private PRB_Segment _detailProblem;
        private NTE_Segment[] _notesCommentsProblemComments;
        private VAR_Segment[] _varianceProblem;
        /// <summary>
        /// Each of these four arrays holds nested structures rather than segments. Every element is
        /// built from a contiguous run of segment strings that Parser cuts out of the input.
        /// </summary>
        private PPP_PCB_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure[] _problemRole;
        private PPP_PCB_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure[] _problemObservation;
        private PPP_PCB_PATHWAY_PROBLEM_GOAL_Structure[] _goal1;
        private PPP_PCB_PATHWAY_PROBLEM_ORDER_Structure[] _order;


        /// <returns>This field maps to the first occurance of PRB segment</returns>
        public PRB_Segment detailProblem
        {
            get { return _detailProblem; }
            set { _detailProblem = value; }
        }

        /// <returns>This field maps to the 0 or more occruances of NTE segment</returns>
        public NTE_Segment[] notesCommentsProblemComments
        {
            get { return _notesCommentsProblemComments; }
            set { _notesCommentsProblemComments = value; }
        }

        /// <returns>This field maps to the 0 or more occruances of VAR segment</returns>
        public VAR_Segment[] varianceProblem
        {
            get { return _varianceProblem; }
            set { _varianceProblem = value; }
        }

        /// <returns>This field maps to the 0 or more occruances of structure PPP_PCB_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure</returns>
        public PPP_PCB_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure[] problemRole
        {
            get { return _problemRole; }
            set { _problemRole = value; }
        }

        /// <returns>This field maps to the 0 or more occruances of structure PPP_PCB_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure</returns>
        public PPP_PCB_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure[] problemObservation
        {
            get { return _problemObservation; }
            set { _problemObservation = value; }
        }

        /// <returns>This field maps to the 0 or more occruances of structure PPP_PCB_PATHWAY_PROBLEM_GOAL_Structure</returns>
        public PPP_PCB_PATHWAY_PROBLEM_GOAL_Structure[] goal1
        {
            get { return _goal1; }
            set { _goal1 = value; }
        }

        /// <returns>This field maps to the 0 or more occruances of structure PPP_PCB_PATHWAY_PROBLEM_ORDER_Structure</returns>
        public PPP_PCB_PATHWAY_PROBLEM_ORDER_Structure[] order
        {
            get { return _order; }
            set { _order = value; }
        }

        #endregion


        /// <summary>
        /// Requires a non-empty array whose first entry has at least three characters, or the
        /// indexing or Substring call throws. The slots are tried strictly in declaration order,
        /// and each is visited once. Once the cursor moves past a slot, later segments of that kind
        /// are not matched again. Parsing stops at the first name that no remaining slot accepts,
        /// and the rest of the array is ignored. If a name is accepted by more than one nested
        /// type, the earlier group claims it.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int count = 0;
            string segmentName = segments[count].Substring(0, 3);
            List<NTE_Segment> notesCommentsProblemCommentsTemp = new List<NTE_Segment>();
            List<VAR_Segment> varianceProblemTemp = new List<VAR_Segment>();
            List<PPP_PCB_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure> problemRoleTemp = new List<PPP_PCB_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure>();
            List<PPP_PCB_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure> problemObservationTemp = new List<PPP_PCB_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure>();
            List<PPP_PCB_PATHWAY_PROBLEM_GOAL_Structure> goal1Temp = new List<PPP_PCB_PATHWAY_PROBLEM_GOAL_Structure>();
            List<PPP_PCB_PATHWAY_PROBLEM_ORDER_Structure> orderTemp = new List<PPP_PCB_PATHWAY_PROBLEM_ORDER_Structure>();


            if (segmentName == "PRB")
            {
                detailProblem = new PRB_Segment(segments[count++], fieldSeperator, encodingChars);
                // Advances the lookahead name. It becomes an empty string at the end of the array
                // so the following loops stop without reading past the end.
                segmentName = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
            }

            while (segmentName == "NTE")
            {
                notesCommentsProblemCommentsTemp.Add(new NTE_Segment(segments[count++], fieldSeperator, encodingChars));
                segmentName = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
            }

            while (segmentName == "VAR")
            {
                varianceProblemTemp.Add(new VAR_Segment(segments[count++], fieldSeperator, encodingChars));
                segmentName = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
            }

            // Reused as the buffer for each nested group in turn. It is recreated before each
            // group and after each flush, so no segment is handed to two instances.
            List<string> tempSegments;

            // Enters only when the current name belongs to the nested type. The loop therefore
            // adds at least one segment, and the final flush below never builds an instance from
            // an empty array.
            if (PPP_PCB_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure.Contains(segmentName))
            {
                tempSegments = new List<string>();
                while (PPP_PCB_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure.Contains(segmentName))
                {
                    //if we find a 'start' segment we should build up the last component
                    if (PPP_PCB_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure.StartOfStructure(segmentName) && tempSegments.Count > 0)
                    {
                        problemRoleTemp.Add(new PPP_PCB_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars));
                        tempSegments = new List<string>();
                    }

                    // Whatever the first name of a run is, it is collected. A run that does not
                    // begin with a start segment still becomes an instance. As a worked case, take
                    // S as a start name and X as a contained name, and input S, X, S. The first S
                    // is added with no flush, then X is added. The second S flushes [S, X] as one
                    // instance and starts a new buffer, and the end of the run flushes [S]. That
                    // gives two instances.
                    tempSegments.Add(segments[count++]);
                    if (count < segments.Length)
                        segmentName = segments[count].Substring(0, 3);
                    else
                    {
                        segmentName = "";
                        // At the end of the array the loop exits at once. The buffered segments
                        // are still turned into an instance by the flush that follows the loop.
                        break;
                    }
                }


                //ending structure build up
                problemRoleTemp.Add(new PPP_PCB_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars));
            }

            // Same grouping as the role block, but for problem observations. It starts from
            // wherever the role run left the cursor.
            if (PPP_PCB_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure.Contains(segmentName))
            {
                tempSegments = new List<string>();
                while (PPP_PCB_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure.Contains(segmentName))
                {
                    //if we find a 'start' segment we should build up the last component
                    if (PPP_PCB_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure.StartOfStructure(segmentName) && tempSegments.Count > 0)
                    {
                        problemObservationTemp.Add(new PPP_PCB_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars));
                        tempSegments = new List<string>();
                    }

                    tempSegments.Add(segments[count++]);
                    if (count < segments.Length)
                        segmentName = segments[count].Substring(0, 3);
                    else
                    {
                        segmentName = "";
                        break;
                    }
                }


                //ending structure build up
                problemObservationTemp.Add(new PPP_PCB_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars));
            }

            // Same grouping again, for goals. Only names that the earlier groups did not consume
            // can reach here.
            if (PPP_PCB_PATHWAY_PROBLEM_GOAL_Structure.Contains(segmentName))
            {
                tempSegments = new List<string>();
                while (PPP_PCB_PATHWAY_PROBLEM_GOAL_Structure.Contains(segmentName))
                {
                    //if we find a 'start' segment we should build up the last component
                    if (PPP_PCB_PATHWAY_PROBLEM_GOAL_Structure.StartOfStructure(segmentName) && tempSegments.Count > 0)
                    {
                        goal1Temp.Add(new PPP_PCB_PATHWAY_PROBLEM_GOAL_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars));
                        tempSegments = new List<string>();
                    }

                    tempSegments.Add(segments[count++]);
                    if (count < segments.Length)
                        segmentName = segments[count].Substring(0, 3);
                    else
                    {
                        segmentName = "";
                        break;
                    }
                }


                //ending structure build up
                goal1Temp.Add(new PPP_PCB_PATHWAY_PROBLEM_GOAL_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars));
            }

            // Last grouping step, for orders. A name that does not belong to the order type ends
            // the parse.
            if (PPP_PCB_PATHWAY_PROBLEM_ORDER_Structure.Contains(segmentName))
            {
                tempSegments = new List<string>();
                while (PPP_PCB_PATHWAY_PROBLEM_ORDER_Structure.Contains(segmentName))
                {
                    //if we find a 'start' segment we should build up the last component
                    if (PPP_PCB_PATHWAY_PROBLEM_ORDER_Structure.StartOfStructure(segmentName) && tempSegments.Count > 0)
                    {
                        orderTemp.Add(new PPP_PCB_PATHWAY_PROBLEM_ORDER_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars));
                        tempSegments = new List<string>();
                    }

                    tempSegments.Add(segments[count++]);
                    if (count < segments.Length)
                        segmentName = segments[count].Substring(0, 3);
                    else
                    {
                        segmentName = "";
                        break;
                    }
                }


                //ending structure build up
                orderTemp.Add(new PPP_PCB_PATHWAY_PROBLEM_ORDER_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars));
            }

            // Every list is turned into an array, even when empty. After a successful parse none
            // of these six properties is null, while detailProblem stays null if the first segment
            // was not PRB.
            notesCommentsProblemComments = notesCommentsProblemCommentsTemp.ToArray();
            varianceProblem = varianceProblemTemp.ToArray();
            problemRole = problemRoleTemp.ToArray();
            problemObservation = problemObservationTemp.ToArray();
            goal1 = goal1Temp.ToArray();
            order = orderTemp.ToArray();
        }

        /// <summary>
        /// True for PRB, NTE, VAR, or any name one of the four nested types accepts. An enclosing
        /// parser can therefore keep feeding segments to this group through all of its nested
        /// content.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "PRB") return true;
            else
                if (str == "NTE") return true;
                else
                    if (str == "VAR") return true;
                    else
                        if (PPP_PCB_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure.Contains(str)) return true;
                        else
                            if (PPP_PCB_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure.Contains(str)) return true;
                            else
                                if (PPP_PCB_PATHWAY_PROBLEM_GOAL_Structure.Contains(str)) return true;
                                else
                                    if (PPP_PCB_PATHWAY_PROBLEM_ORDER_Structure.Contains(str)) return true;
                                    else
                                        return false;
        }

        /// <summary>
        /// Only PRB opens a new instance. Names that merely belong to nested groups continue the
        /// current problem rather than starting another.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "PRB") return true;
            else
                return false;
        }

        /// <summary>
        /// Emits PRB, NTEs, VARs, then the nested roles, observations, goals and orders. Null or
        /// empty slots are skipped. The temp builder is replaced after each run so no run is
        /// repeated.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder retValue = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            const char Cr = '\r';


            if (detailProblem != null)
            {
                retValue.Append(Cr + detailProblem.ToString(fieldSeperator, encodingChars));
            }

            // Own segments get a '\r' prefix here, so a problem with a PRB and one NTE begins
            // "\rPRB...\rNTE...".
            if (notesCommentsProblemComments != null && notesCommentsProblemComments.Count() != 0)
            {
                foreach (NTE_Segment segment in notesCommentsProblemComments)
                {
                    temp.Append(Cr);
                    temp.Append(segment.ToString(fieldSeperator, encodingChars));
                }

                retValue.Append(temp);
                temp = new StringBuilder();
            }

            if (varianceProblem != null && varianceProblem.Count() != 0)
            {
                foreach (VAR_Segment segment in varianceProblem)
                {
                    temp.Append(Cr);
                    temp.Append(segment.ToString(fieldSeperator, encodingChars));
                }

                retValue.Append(temp);
                temp = new StringBuilder();
            }

            // No carriage return is added before nested structures. Any separator between them and
            // the preceding segments has to come from the text their own ToString returns.
            if (problemRole != null && problemRole.Count() != 0)
            {
                foreach (PPP_PCB_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure component in problemRole)
                {
                    temp.Append(component.ToString(fieldSeperator, encodingChars));
                }

                retValue.Append(temp);
                temp = new StringBuilder();
            }

            if (problemObservation != null && problemObservation.Count() != 0)
            {
                foreach (PPP_PCB_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure component in problemObservation)
                {
                    temp.Append(component.ToString(fieldSeperator, encodingChars));
                }

                retValue.Append(temp);
                temp = new StringBuilder();
            }

            if (goal1 != null && goal1.Count() != 0)
            {
                foreach (PPP_PCB_PATHWAY_PROBLEM_GOAL_Structure component in goal1)
                {
                    temp.Append(component.ToString(fieldSeperator, encodingChars));
                }

                retValue.Append(temp);
                temp = new StringBuilder();
            }

            if (order != null && order.Count() != 0)
            {
                foreach (PPP_PCB_PATHWAY_PROBLEM_ORDER_Structure component in order)
                {
                    temp.Append(component.ToString(fieldSeperator, encodingChars));
                }

                retValue.Append(temp);
                temp = new StringBuilder();
            }


            return retValue.ToString();
        }
    }
}
