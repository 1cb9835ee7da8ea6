using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    /// <summary>
    /// Holds one goal observation group: an OBX followed by any number of NTE comment segments.
    /// </summary>
    public class PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure : Structure
    {
        
        /// <summary>
        /// Accessor for observationResult:OBX_Segment, required
        /// </summary>
        public global::HL7.Segments.OBX_Segment observationResult { get; set; }

        /// <summary>
        /// Accessor for notesCommentsObservationResultComments:NTE_Segment, optional, repeating
        /// </summary>
        public global::HL7.Segments.NTE_Segment[] notesCommentsObservationResultComments { get; set; }
        

        /// <summary>
        /// Default constructor
        /// </summary>
        public PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure() {}

        /// <summary>
        /// Takes the segments in a message and parses them into this structure
        /// Default field seperator '|' and encoding characters '^~\&'
        /// </summary>
        /// <param name="segments"></param>
        public PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure(string[] segments)
        {
            this.StructureParser(segments, '|', new char[4] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Takes the segments in a message and parses them into this structure
        /// </summary>
        /// <param name="segments"></param>
        /// <param name="fieldSeperator"></param>
        public PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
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
            int i = 0;
            // The first three characters are taken as the segment id. This throws for a segment
            // shorter than three characters or for an empty array.
            string str = segments[i].Substring(0, 3);

            List<global::HL7.Segments.NTE_Segment> lstnotesCommentsObservationResultComments = new List<global::HL7.Segments.NTE_Segment>();

            // When the first segment is not OBX, observationResult is left null and parsing goes
            // straight to the NTE loop.
            if (str == "OBX") { observationResult = new global::HL7.Segments.OBX_Segment(segments[i++], fieldSeperator, encodingChars); str = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            
            // Only NTE segments directly after the OBX are collected. Reading stops at the first
            // other id.
            while (str == "NTE") { lstnotesCommentsObservationResultComments.Add(new global::HL7.Segments.NTE_Segment(segments[i++], fieldSeperator, encodingChars)); str = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            
            // This is always a non-null array, empty when there are no comments.
            notesCommentsObservationResultComments = lstnotesCommentsObservationResultComments.ToArray();
        }

        /// <summary>
        /// Method for testing whether the message contains this structure
        /// Generated from parameter: observationResult:OBX_Segment
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool Contains(string str)
        {
            if (str == "OBX") return true;
            if (str == "NTE") return true;
            return false;
        }

        /// <summary>
        /// Method for testing whether this is the START of the message
        /// Generated from parameter: observationResult:OBX_Segment
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool StartOfStructure(string str)
        {
            if (str == "OBX") return true;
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
            char segdelimitor = '\r';
            
            if (observationResult != null) {  sb.Append(segdelimitor + observationResult.ToString(fieldSeperator, encodingChars)); }

            if (notesCommentsObservationResultComments != null && notesCommentsObservationResultComments.Count() != 0)
            {
                foreach (var seg in notesCommentsObservationResultComments)
                {
                    sbgroups.Append(segdelimitor);
                    sbgroups.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sbgroups);
                sbgroups = new StringBuilder();
            }

            return sb.ToString();
        }
    }
}
