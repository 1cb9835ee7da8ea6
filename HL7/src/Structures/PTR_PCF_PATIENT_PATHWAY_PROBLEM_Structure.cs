/*
 * Builds one problem group of a PTR_PCF patient pathway message from a run of raw segment strings,
 * and writes it back out. Parser walks the array once with a single index. It takes an optional
 * PRB, then runs of NTE and VAR segments, then four kinds of nested groups in fixed order: role,
 * observation, goal and order. The static Contains and StartOfStructure let an enclosing parser
 * decide which segments belong here and where a new problem begins. StructureToString emits the
 * members in that same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
	public class PTR_PCF_PATIENT_PATHWAY_PROBLEM_Structure : Structure
    {
        /// <summary>
        /// Null when the first segment is not PRB, or when the instance was made with the
        /// parameterless constructor.
        /// </summary>
        public PRB_Segment detailProblem { get; set; }
        /// <summary>
        /// Parser always replaces these arrays with non-null ones, which are empty when no matching
        /// segment was found; only the parameterless constructor leaves them null.
        /// </summary>
        public NTE_Segment[] notesCommentsProblemComments { get; set; }
        public VAR_Segment[] varianceProblem { get; set; }
        public PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure[] problemRole { get; set; }
        public PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure[] problemObservation { get; set; }
        public PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_Structure[] goal1 { get; set; }
        public PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_Structure[] order { get; set; }
        
        /// <summary>
        /// Leaves every property null; StructureToString skips null members, so an unfilled
        /// instance serializes to an empty string.
        /// </summary>
        public PTR_PCF_PATIENT_PATHWAY_PROBLEM_Structure() : base()
        {
        }
        
        public PTR_PCF_PATIENT_PATHWAY_PROBLEM_Structure(string[] segments) : base()
        {
            // Uses the usual HL7 v2 delimiters: '|' between fields, and '^', '~', '\\' and '&' as
            // the component, repetition, escape and subcomponent characters.
            StructureParser(segments, '|', new char[] {'^' , '~' , '\\' , '&' } );
        }

        public PTR_PCF_PATIENT_PATHWAY_PROBLEM_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base()
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
        
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // i is the one cursor shared by every step below, and each step starts where the
            // previous one stopped; this is what enforces segment order. The type comes from the
            // first three characters, so an empty array throws IndexOutOfRangeException and a
            // segment shorter than three characters makes Substring throw
            // ArgumentOutOfRangeException.
            var i = 0;
            var currStr = segments[i].Substring(0, 3);

            var notesCommentsProblemCommentsTmp = new List<NTE_Segment>();
            var varianceProblemTmp = new List<VAR_Segment>();
            var problemRoleTmp = new List<PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure>();
            var problemObservationTmp = new List<PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure>();
            var goal1Tmp = new List<PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_Structure>();
            var orderTmp = new List<PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_Structure>();

            // PRB is optional and taken at most once; if the first segment is something else,
            // detailProblem stays null and matching goes on with NTE.
            if (currStr == "PRB")
            {
                detailProblem = new PRB_Segment(segments[i++], fieldSeperator, encodingChars );
                // Past the end, currStr becomes an empty string so that later checks fail instead
                // of indexing beyond the array.
                currStr = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            while (currStr == "NTE")
            {
                notesCommentsProblemCommentsTmp.Add(new NTE_Segment(segments[i++], fieldSeperator, encodingChars ));
                currStr = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // The steps never go back, so an NTE that appears after a VAR is not returned to the
            // notes loop.
            while (currStr == "VAR")
            {
                varianceProblemTmp.Add(new VAR_Segment(segments[i++], fieldSeperator, encodingChars ));
                currStr = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // Segments for nested groups are gathered into l until the child's Contains rejects
            // one. When StartOfStructure reports a start and l already holds segments, the
            // buffered lines become one child and a new buffer begins. For example, if s is a
            // start code and t is only contained, s t s t gives two children, [s t] and [s t].
            if (PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure.Contains(currStr))
            {
                var l = new List<string>();
                while (PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure.Contains(currStr))
                {
                    if (PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure.StartOfStructure(currStr) && l.Count > 0)
                    {
                        problemRoleTmp.Add(new PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure(l.ToArray() , fieldSeperator, encodingChars));
                        l = new List<string>();
                    }
                    l.Add(segments[i++]);
                    if ( i < segments.Length ) currStr = segments[i].Substring(0, 3);
                    else
                    {
                        currStr = "";
                        // Leaving here ends the group without testing Contains on the empty code.
                        break;
                    }
                }
                // Flushes the last buffered group. l is never empty here, because the enclosing if
                // guaranteed at least one pass that added a segment. A first segment that is
                // contained but is not a start code still opens the first child.
                problemRoleTmp.Add(new PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure(l.ToArray() , fieldSeperator, encodingChars));
            }
            // The observation, goal and order groups use the same scheme, each starting at
            // whatever segment the previous step left in currStr. A segment that fits no later
            // step ends parsing, and the segments after it are not read.
            if (PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure.Contains(currStr))
            {
                var l = new List<string>();
                while (PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure.Contains(currStr))
                {
                    if (PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure.StartOfStructure(currStr) && l.Count > 0)
                    {
                        problemObservationTmp.Add(new PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure(l.ToArray() , fieldSeperator, encodingChars));
                        l = new List<string>();
                    }
                    l.Add(segments[i++]);
                    if ( i < segments.Length ) currStr = segments[i].Substring(0, 3);
                    else
                    {
                        currStr = "";
                        break;
                    }
                }
                problemObservationTmp.Add(new PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure(l.ToArray() , fieldSeperator, encodingChars));
            }
            if (PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_Structure.Contains(currStr))
            {
                var l = new List<string>();
                while (PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_Structure.Contains(currStr))
                {
                    if (PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_Structure.StartOfStructure(currStr) && l.Count > 0)
                    {
                        goal1Tmp.Add(new PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_Structure(l.ToArray() , fieldSeperator, encodingChars));
                        l = new List<string>();
                    }
                    l.Add(segments[i++]);
                    if ( i < segments.Length ) currStr = segments[i].Substring(0, 3);
                    else
                    {
                        currStr = "";
                        break;
                    }
                }
                goal1Tmp.Add(new PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_Structure(l.ToArray() , fieldSeperator, encodingChars));
            }
            if (PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_Structure.Contains(currStr))
            {
                var l = new List<string>();
                while (PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_Structure.Contains(currStr))
                {
                    if (PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_Structure.StartOfStructure(currStr) && l.Count > 0)
                    {
                        orderTmp.Add(new PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_Structure(l.ToArray() , fieldSeperator, encodingChars));
                        l = new List<string>();
                    }
                    l.Add(segments[i++]);
                    if ( i < segments.Length ) currStr = segments[i].Substring(0, 3);
                    else
                    {
                        currStr = "";
                        break;
                    }
                }
                orderTmp.Add(new PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_Structure(l.ToArray() , fieldSeperator, encodingChars));
            }
            
            // Lists are converted only at the end, so callers get arrays that are empty rather
            // than null when nothing matched.
            notesCommentsProblemComments = notesCommentsProblemCommentsTmp.ToArray();
            varianceProblem = varianceProblemTmp.ToArray();
            problemRole = problemRoleTmp.ToArray();
            problemObservation = problemObservationTmp.ToArray();
            goal1 = goal1Tmp.ToArray();
            order = orderTmp.ToArray();
        }

        /// <summary>
        /// Accepts every code that may occur anywhere in this group, including the codes of the
        /// nested groups. An enclosing parser therefore keeps passing segments here until one falls
        /// outside the whole tree. NTE and VAR are accepted too, so notes that follow a PRB stay
        /// with that problem.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "PRB") return true;
            if (str == "NTE") return true;
            if (str == "VAR") return true;
			if (PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure.Contains(str)) return true;
			if (PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure.Contains(str)) return true;
			if (PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_Structure.Contains(str)) return true;
			if (PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_Structure.Contains(str)) return true;
            return false;
        }

        /// <summary>
        /// Only PRB opens a new problem group; an enclosing parser uses this to cut a run of
        /// segments into separate problems at each PRB.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "PRB") return true;
            return false;
        }

        /// <summary>
        /// Each segment held directly here is written with a leading carriage return, so the output
        /// starts with '\r' rather than ending with one. Nested groups get no separator here;
        /// whatever separates them comes from their own ToString.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            var structureStr = new StringBuilder();
            var sb = new StringBuilder();
            var c = '\r' ; 
            if (detailProblem != null ) structureStr.Append(c + detailProblem.ToString(fieldSeperator, encodingChars)); 
            if (notesCommentsProblemComments != null && notesCommentsProblemComments.Count() > 0) 
            { 
                foreach(var i in notesCommentsProblemComments) 
                { 
                    sb.Append(c); 
                    sb.Append(i.ToString(fieldSeperator, encodingChars)); 
                } 
                structureStr.Append(sb); 
                // sb is replaced after each block; without the reset, the next block would append
                // the earlier block's text a second time.
                sb = new StringBuilder(); 
            } 
            if (varianceProblem != null && varianceProblem.Count() > 0) 
            { 
                foreach(var i in varianceProblem) 
                { 
                    sb.Append(c); 
                    sb.Append(i.ToString(fieldSeperator, encodingChars)); 
                } 
                structureStr.Append(sb); 
                sb = new StringBuilder(); 
            } 
            if (problemRole != null && problemRole.Count() > 0) 
            { 
                foreach(var i in problemRole) 
                { 
                    sb.Append(i.ToString(fieldSeperator,encodingChars)); 
                } 
                structureStr.Append(sb) ; sb = new StringBuilder();
            } 
            if (problemObservation != null && problemObservation.Count() > 0) 
            { 
                foreach(var i in problemObservation) 
                { 
                    sb.Append(i.ToString(fieldSeperator,encodingChars)); 
                } 
                structureStr.Append(sb) ; sb = new StringBuilder();
            } 
            if (goal1 != null && goal1.Count() > 0) 
            { 
                foreach(var i in goal1) 
                { 
                    sb.Append(i.ToString(fieldSeperator,encodingChars)); 
                } 
                structureStr.Append(sb) ; sb = new StringBuilder();
            } 
            if (order != null && order.Count() > 0) 
            { 
                foreach(var i in order) 
                { 
                    sb.Append(i.ToString(fieldSeperator,encodingChars)); 
                } 
                structureStr.Append(sb) ; sb = new StringBuilder();
            } 
            return structureStr.ToString();
        }
	}
}
