/*
 * Holds one OBX segment and the NTE segments after it, parsed from segment strings and turned back
 * into text. Parser walks the strings from the first, taking an optional OBX and then every NTE
 * that follows, and stores the NTEs as an array. StructureToString writes the same fields back out
 * in that order. Contains accepts OBX and NTE but StartOfStructure accepts only OBX, which lets an
 * enclosing parser begin a new instance at each OBX within a run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7;
using HL7.Interface;
using HL7.Datatypes;

namespace HL7.Structures
{
    /// <summary>
    /// Structures - PPP_PCB_PATHWAY_PROBLEM_PROBLEM_OBSERVATION
    /// </summary>
    public class PPP_PCB_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure : Structure
    {
        #region VariableDeclarations
        
        private OBX_Segment _observationResult;
        /// <summary>
        /// This is an empty array after parsing when no NTE follows; it is null only before Parser
        /// has run or if set to null.
        /// </summary>
        private NTE_Segment[] _notesCommentsObservationResultComments;
        
        #endregion
        #region PropertyDefinitions

        /// <summary>
        /// Access to the OBX Segment
        /// </summary>
        public OBX_Segment observationResult {
            get { return this._observationResult; } 
            set { this._observationResult = value; }
        }
        /// <summary>
        /// Access to the NTE Segment
        /// </summary>
        public NTE_Segment[] notesCommentsObservationResultComments {
            get { return this._notesCommentsObservationResultComments; } 
            set { this._notesCommentsObservationResultComments = value; }
        }
        #endregion
        #region Constructors
        public PPP_PCB_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure() 
        {

        }
        public PPP_PCB_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure(string[] segments)
        {
            // Uses HL7's default delimiters: '|' for fields and '^', '~', '\\', '&' for the
            // encoding characters.
            this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        public PPP_PCB_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }
        #endregion	
        #region Methods
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
            int i = 0;
            // Reading the ID throws if the array is empty or the first string has fewer than three
            // characters.
            string currentID = segments[i].Substring(0, 3);
            List<NTE_Segment> noteList = new List<NTE_Segment>();

            if (currentID == "OBX") {
           
                observationResult = new OBX_Segment(segments[i++], fieldSeperator, encodingChars);
                // An empty ID past the last string keeps the NTE loop from reading beyond the
                // array.
                currentID = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            // Each NTE is parsed with the same delimiters, and the loop ends at the first other
            // ID. Example: OBX, NTE, NTE, OBX stores one OBX and two NTEs and leaves the second
            // OBX unread.
            while (currentID == "NTE") {
           
                noteList.Add(new NTE_Segment(segments[i++], fieldSeperator, encodingChars));
                currentID = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            notesCommentsObservationResultComments = noteList.ToArray();
        }
        /// <summary>
        /// Checks if the Structure Contains the given SegmentID
        /// </summary>
        /// <param name="str">The Segment as String</param>
        /// <returns>Found or not</returns>
        public static bool Contains(string str) {
            if (str == "OBX") {
                return true;
            } else if (str == "NTE") {
                return true;
            } else {
                return false;
            }
        }
        /// <summary>
        /// Tells if the Segment is the beginning of the Structure
        /// </summary>
        /// <param name="str">The Segment as String</param>
        /// <returns>Start or not</returns>
        public static bool StartOfStructure(string str) {
            if (str == "OBX") {
                return true;
            } else {
                return false;
            }
        }
        protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
            StringBuilder result = new StringBuilder();
            StringBuilder part = new StringBuilder();
            // A '\r' goes before each segment rather than after, so OBX with one NTE gives
            // \rOBX…\rNTE… with no trailing break.
            char sBR = '\r';
            if (this.observationResult != null) {
                result.Append(sBR + this.observationResult.ToString(fieldSeperator, encodingChars));
            }
            if (this.notesCommentsObservationResultComments != null && this.notesCommentsObservationResultComments.Count() != 0) {
                foreach (NTE_Segment segment in this.notesCommentsObservationResultComments) {
                    part.Append(sBR);
                    part.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                result.Append(part);
                part = new StringBuilder();
            }
            return result.ToString();
        }
        #endregion
    }
}
