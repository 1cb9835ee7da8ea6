/*
 * Parses one pathway group of a PTR_PCF message from consecutive segment strings and serializes it
 * again. Parser reads an optional PTH, runs of NTE and VAR, then a run of pathway-role groups and
 * a run of problem groups. The problem run is split at each PRB through the problem structure's
 * StartOfStructure. Contains and StartOfStructure give an enclosing parser the same segment set
 * and start code, and StructureToString writes members back in parse order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
	public class PTR_PCF_PATIENT_PATHWAY_Structure : Structure
    {
        /// <summary>
        /// Null when the first segment is not PTH.
        /// </summary>
        public PTH_Segment pathwayDetail { get; set; }
        public NTE_Segment[] notesCommentsPathwayComments { get; set; }
        public VAR_Segment[] variancePathway { get; set; }
        public PTR_PCF_PATIENT_PATHWAY_PATHWAY_ROLE_Structure[] pathwayRole { get; set; }
        /// <summary>
        /// Each entry is one problem group that begins at a PRB, or at the first problem segment if
        /// that segment is not PRB.
        /// </summary>
        public PTR_PCF_PATIENT_PATHWAY_PROBLEM_Structure[] problem111 { get; set; }
        
        public PTR_PCF_PATIENT_PATHWAY_Structure() : base()
        {
        }
        
        public PTR_PCF_PATIENT_PATHWAY_Structure(string[] segments) : base()
        {
            // Same default delimiters as the other structures: '|' for fields and '^', '~', '\\'
            // and '&' for encoding.
            StructureParser(segments, '|', new char[] {'^' , '~' , '\\' , '&' } );
        }

        public PTR_PCF_PATIENT_PATHWAY_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base()
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
        
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            var i = 0;
            // The first three characters give the segment type; an empty array, or a segment
            // shorter than three characters, throws here or at a later Substring call.
            var currStr = segments[i].Substring(0, 3);

            var notesCommentsPathwayCommentsTmp = new List<NTE_Segment>();
            var variancePathwayTmp = new List<VAR_Segment>();
            var pathwayRoleTmp = new List<PTR_PCF_PATIENT_PATHWAY_PATHWAY_ROLE_Structure>();
            var problem111Tmp = new List<PTR_PCF_PATIENT_PATHWAY_PROBLEM_Structure>();

            if (currStr == "PTH")
            {
                pathwayDetail = new PTH_Segment(segments[i++], fieldSeperator, encodingChars );
                currStr = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // NTE segments directly after PTH, before any nested group, belong to the pathway;
            // later NTE segments go to whichever nested group accepts them.
            while (currStr == "NTE")
            {
                notesCommentsPathwayCommentsTmp.Add(new NTE_Segment(segments[i++], fieldSeperator, encodingChars ));
                currStr = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            while (currStr == "VAR")
            {
                variancePathwayTmp.Add(new VAR_Segment(segments[i++], fieldSeperator, encodingChars ));
                currStr = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (PTR_PCF_PATIENT_PATHWAY_PATHWAY_ROLE_Structure.Contains(currStr))
            {
                var l = new List<string>();
                while (PTR_PCF_PATIENT_PATHWAY_PATHWAY_ROLE_Structure.Contains(currStr))
                {
                    if (PTR_PCF_PATIENT_PATHWAY_PATHWAY_ROLE_Structure.StartOfStructure(currStr) && l.Count > 0)
                    {
                        pathwayRoleTmp.Add(new PTR_PCF_PATIENT_PATHWAY_PATHWAY_ROLE_Structure(l.ToArray() , fieldSeperator, encodingChars));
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
                pathwayRoleTmp.Add(new PTR_PCF_PATIENT_PATHWAY_PATHWAY_ROLE_Structure(l.ToArray() , fieldSeperator, encodingChars));
            }
            // If the role group accepts none of these codes, the sequence PTH, NTE, PRB, NTE, PRB
            // gives one pathway note and two problems, [PRB, NTE] and [PRB]. This is because
            // PROBLEM_Structure.Contains accepts NTE and a second PRB starts a new group.
            if (PTR_PCF_PATIENT_PATHWAY_PROBLEM_Structure.Contains(currStr))
            {
                var l = new List<string>();
                while (PTR_PCF_PATIENT_PATHWAY_PROBLEM_Structure.Contains(currStr))
                {
                    if (PTR_PCF_PATIENT_PATHWAY_PROBLEM_Structure.StartOfStructure(currStr) && l.Count > 0)
                    {
                        problem111Tmp.Add(new PTR_PCF_PATIENT_PATHWAY_PROBLEM_Structure(l.ToArray() , fieldSeperator, encodingChars));
                        l = new List<string>();
                    }
                    l.Add(segments[i++]);
                    if ( i < segments.Length ) currStr = segments[i].Substring(0, 3);
                    else
                    {
                        currStr = "";
                        // Reaching the end ends the run; the buffered segments are still flushed
                        // below.
                        break;
                    }
                }
                // Flushes the final problem; the enclosing if ensures l holds at least one
                // segment.
                problem111Tmp.Add(new PTR_PCF_PATIENT_PATHWAY_PROBLEM_Structure(l.ToArray() , fieldSeperator, encodingChars));
            }
            
            // After parsing, these arrays are never null, only possibly empty.
            notesCommentsPathwayComments = notesCommentsPathwayCommentsTmp.ToArray();
            variancePathway = variancePathwayTmp.ToArray();
            pathwayRole = pathwayRoleTmp.ToArray();
            problem111 = problem111Tmp.ToArray();
        }

        /// <summary>
        /// The union of the pathway's own codes and every code its nested role and problem groups
        /// accept, including the codes nested inside each problem.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "PTH") return true;
            if (str == "NTE") return true;
            if (str == "VAR") return true;
			if (PTR_PCF_PATIENT_PATHWAY_PATHWAY_ROLE_Structure.Contains(str)) return true;
			if (PTR_PCF_PATIENT_PATHWAY_PROBLEM_Structure.Contains(str)) return true;
            return false;
        }

        /// <summary>
        /// A new pathway begins only at PTH.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "PTH") return true;
            return false;
        }

        /// <summary>
        /// Each direct segment gets a leading '\r'. Nested groups are appended just as their own
        /// ToString returns them, and members that are null or empty add nothing.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            var structureStr = new StringBuilder();
            var sb = new StringBuilder();
            var c = '\r' ; 
            if (pathwayDetail != null ) structureStr.Append(c + pathwayDetail.ToString(fieldSeperator, encodingChars)); 
            if (notesCommentsPathwayComments != null && notesCommentsPathwayComments.Count() > 0) 
            { 
                foreach(var i in notesCommentsPathwayComments) 
                { 
                    sb.Append(c); 
                    sb.Append(i.ToString(fieldSeperator, encodingChars)); 
                } 
                structureStr.Append(sb); 
                sb = new StringBuilder(); 
            } 
            if (variancePathway != null && variancePathway.Count() > 0) 
            { 
                foreach(var i in variancePathway) 
                { 
                    sb.Append(c); 
                    sb.Append(i.ToString(fieldSeperator, encodingChars)); 
                } 
                structureStr.Append(sb); 
                sb = new StringBuilder(); 
            } 
            if (pathwayRole != null && pathwayRole.Count() > 0) 
            { 
                foreach(var i in pathwayRole) 
                { 
                    sb.Append(i.ToString(fieldSeperator,encodingChars)); 
                } 
                structureStr.Append(sb) ; sb = new StringBuilder();
            } 
            if (problem111 != null && problem111.Count() > 0) 
            { 
                foreach(var i in problem111) 
                { 
                    sb.Append(i.ToString(fieldSeperator,encodingChars)); 
                } 
                structureStr.Append(sb) ; sb = new StringBuilder();
            } 
            return structureStr.ToString();
        }
	}
}
