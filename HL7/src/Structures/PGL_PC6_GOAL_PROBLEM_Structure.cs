/*
 * Parses an array of HL7 segment strings into one problem entry of a PGL_PC6 goal message, and
 * writes it back out. Parser moves a single index forward through the array. It takes an optional
 * PRB segment, then runs of NTE and VAR segments, then groups handed to the nested role and
 * observation structures. Segments that arrive out of that order are left unread unless a later
 * step accepts them. The static Contains and StartOfStructure tests let an enclosing structure
 * pick the segments for this entry and see where one problem ends and the next begins.
 * StructureToString emits the members in the same order as Parser reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    public class PGL_PC6_GOAL_PROBLEM_Structure : Structure
    {
        
        /// <summary>
        /// Accessor for detailProblem:PRB_Segment, required
        /// </summary>
        public global::HL7.Segments.PRB_Segment detailProblem { get; set; }

        /// <summary>
        /// Accessor for notesCommentsProblemComments:NTE_Segment, optional, repeating
        /// </summary>
        public global::HL7.Segments.NTE_Segment[] notesCommentsProblemComments { get; set; }

        /// <summary>
        /// Accessor for varianceProblem:VAR_Segment, optional, repeating
        /// </summary>
        public global::HL7.Segments.VAR_Segment[] varianceProblem { get; set; }

        /// <summary>
        /// Accessor for problemRole:PGL_PC6_GOAL_PROBLEM_PROBLEM_ROLE_Structure, optional, repeating
        /// </summary>
        public PGL_PC6_GOAL_PROBLEM_PROBLEM_ROLE_Structure[] problemRole { get; set; }

        /// <summary>
        /// Accessor for problemObservation:PGL_PC6_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure, optional, repeating
        /// </summary>
        public PGL_PC6_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure[] problemObservation { get; set; }
        

        /// <summary>
        /// Default constructor
        /// </summary>
        public PGL_PC6_GOAL_PROBLEM_Structure() {}

        /// <summary>
        /// Takes the segments in a message and parses them into this structure
        /// Default field seperator '|' and encoding characters '^~\&'
        /// </summary>
        /// <param name="segments"></param>
        public PGL_PC6_GOAL_PROBLEM_Structure(string[] segments)
        {
            // The four default encoding characters are passed in component, repetition, escape,
            // subcomponent order.
            this.StructureParser(segments, '|', new char[4] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Takes the segments in a message and parses them into this structure
        /// </summary>
        /// <param name="segments"></param>
        /// <param name="fieldSeperator"></param>
        public PGL_PC6_GOAL_PROBLEM_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Takes the segments in a message and parses them into this structure
        /// </summary>
        /// <param name="segments"></param>
        /// <param name="fieldSeperator"></param>
        /// <returns></returns>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // The index i is shared by every step below, so each step resumes where the previous
            // one stopped.
            int i = 0;
            // The segments array must hold at least one segment, and each segment read must be at
            // least three characters long, or Substring or the index throws.
            string str = segments[i].Substring(0, 3);

            // Repeating members are collected in lists here and copied to arrays at the end of the
            // method.
            List<global::HL7.Segments.NTE_Segment> lstnotesCommentsProblemComments = new List<global::HL7.Segments.NTE_Segment>();
            List<global::HL7.Segments.VAR_Segment> lstvarianceProblem = new List<global::HL7.Segments.VAR_Segment>();
            List<PGL_PC6_GOAL_PROBLEM_PROBLEM_ROLE_Structure> lstproblemRole= new List<PGL_PC6_GOAL_PROBLEM_PROBLEM_ROLE_Structure>();
            List<PGL_PC6_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure> lstproblemObservation = new List<PGL_PC6_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure>();

            // If the first segment is not PRB, detailProblem stays null and parsing continues with
            // the NTE step. Each step sets str to an empty string once the array is used up, which
            // stops every later test.
            if (str == "PRB") { detailProblem = new global::HL7.Segments.PRB_Segment(segments[i++], fieldSeperator, encodingChars); str = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            
            while (str == "NTE") { lstnotesCommentsProblemComments.Add(new global::HL7.Segments.NTE_Segment(segments[i++], fieldSeperator, encodingChars)); str = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            
            while (str == "VAR") { lstvarianceProblem.Add(new global::HL7.Segments.VAR_Segment(segments[i++], fieldSeperator, encodingChars)); str = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            
            // The nested structure's Contains decides which segments belong to role groups,
            // including tags that only appear inside a group.
            if (PGL_PC6_GOAL_PROBLEM_PROBLEM_ROLE_Structure.Contains(str))
            {
                List<string> tmp = new List<string>();
                while (PGL_PC6_GOAL_PROBLEM_PROBLEM_ROLE_Structure.Contains(str))
                {
                    // A segment that starts a group closes the group collected so far; the
                    // tmp.Count check keeps the very first start segment from producing an empty
                    // group. Example: if tags A B A arrive and A starts a group, the result is the
                    // groups [A, B] and [A].
                    if (PGL_PC6_GOAL_PROBLEM_PROBLEM_ROLE_Structure.StartOfStructure(str) && tmp.Count > 0)
                    {
                        lstproblemRole.Add(new PGL_PC6_GOAL_PROBLEM_PROBLEM_ROLE_Structure(tmp.ToArray(), fieldSeperator, encodingChars));
                        tmp = new List<string>();
                    }

                    tmp.Add(segments[i++]);
                    // At the end of the array the loop breaks with str empty, so the observation
                    // step below is skipped.
                    if (i < segments.Length) { str = segments[i].Substring(0, 3); } else { str = ""; break; }
                }
                // The last open group is only flushed here, after the loop; removing this line
                // would drop it.
                lstproblemRole.Add(new PGL_PC6_GOAL_PROBLEM_PROBLEM_ROLE_Structure(tmp.ToArray(), fieldSeperator, encodingChars));
            }
            
            // Uses the same split-on-start pattern as the role groups, applied to whatever
            // segments remain after them.
            if (PGL_PC6_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure.Contains(str))
            {
                List<string> tmp = new List<string>();
                while (PGL_PC6_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure.Contains(str))
                {
                    if (PGL_PC6_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure.StartOfStructure(str) && tmp.Count > 0)
                    {
                        lstproblemObservation.Add(new PGL_PC6_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure(tmp.ToArray(), fieldSeperator, encodingChars));
                        tmp = new List<string>();
                    }

                    tmp.Add(segments[i++]);
                    if (i < segments.Length) { str = segments[i].Substring(0, 3); } else { str = ""; break; }
                }
                lstproblemObservation.Add(new PGL_PC6_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure(tmp.ToArray(), fieldSeperator, encodingChars));
            }
            
            // After Parser runs, all four arrays are non-null, and they are empty when no matching
            // segment was found.
            notesCommentsProblemComments = lstnotesCommentsProblemComments.ToArray();
            varianceProblem = lstvarianceProblem.ToArray();
            problemRole = lstproblemRole.ToArray();
            problemObservation = lstproblemObservation.ToArray();
        }

        /// <summary>
        /// Method for testing whether the message contains this structure
        /// Generated from parameter: detailProblem:PRB_Segment
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool Contains(string str)
        {
            // True for any tag this structure or its nested groups can consume, so a parent can
            // keep feeding segments here while this returns true.
            if (str == "PRB") return true;
            if (str == "NTE") return true;
            if (str == "VAR") return true;
            if (PGL_PC6_GOAL_PROBLEM_PROBLEM_ROLE_Structure.Contains(str)) return true;
            if (PGL_PC6_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure.Contains(str)) return true;
            return false;
        }

        /// <summary>
        /// Method for testing whether this is the START of the message
        /// Generated from parameter: detailProblem:PRB_Segment
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool StartOfStructure(string str)
        {
            // Only PRB opens a new problem, so a parent splitting a run of problems starts a new
            // one at each PRB.
            if (str == "PRB") return true;
            return false;
        }

        /// <summary>
        /// Converts the structure back into an HL7 string
        /// </summary>
        /// <param name="fieldSeperator"></param>
        /// <param name="encodingChars"></param>
        /// <returns></returns>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder sbgroups = new StringBuilder();
            // Every segment written here is prefixed with a carriage return, so the output starts
            // with one and has no trailing delimiter.
            char segdelimitor = '\r';
            
            if (detailProblem != null) {  sb.Append(segdelimitor + detailProblem.ToString(fieldSeperator, encodingChars)); }

            // The null checks cover instances built with the default constructor, where the arrays
            // were never assigned.
            if (notesCommentsProblemComments != null && notesCommentsProblemComments.Count() != 0)
            {
                foreach (var seg in notesCommentsProblemComments)
                {
                    sbgroups.Append(segdelimitor);
                    sbgroups.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sbgroups);
                // The builder is replaced after each block so that the next block does not append
                // earlier text a second time.
                sbgroups = new StringBuilder();
            }

            if (varianceProblem != null && varianceProblem.Count() != 0)
            {
                foreach (var seg in varianceProblem)
                {
                    sbgroups.Append(segdelimitor);
                    sbgroups.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sbgroups);
                sbgroups = new StringBuilder();
            }

            // No delimiter is added before a nested group's text, so any separator comes from that
            // group's own string.
            if (problemRole != null && problemRole.Count() != 0)
            {
                foreach (var g in problemRole)
                {
                    sbgroups.Append(g.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sbgroups);
                sbgroups = new StringBuilder();
            }

            if (problemObservation != null && problemObservation.Count() != 0)
            {
                foreach (var g in problemObservation)
                {
                    sbgroups.Append(g.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sbgroups);
                sbgroups = new StringBuilder();
            }

            // An instance with no members set returns an empty string.
            return sb.ToString();
        }
    }
}
