/*
 * Holds one OBX segment and the PRT segments after it, parsed from segment strings and written
 * back as text. Constructors that take strings pass them, with delimiters, to the base class's
 * StructureParser. Parser fills the two properties in segment order, and StructureToString writes
 * them back in that same order. The static Contains and StartOfStructure let an enclosing
 * structure tell from a segment ID alone which segments belong to this group and where a new
 * instance begins.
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
    /// Structures - PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_OBSERVATION
    /// </summary>
    public class PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_OBSERVATION_Structure : Structure
    {
        #region VariableDeclarations
        
        private OBX_Segment _observationResultSegment;
        /// <summary>
        /// Parser sets this to an array, which is empty when no PRT follows; it is null only before
        /// parsing or if null is assigned.
        /// </summary>
        private PRT_Segment[] _participationForObservationResult;
        
        #endregion
        #region PropertyDefinitions

        /// <summary>
        /// Access to the OBX Segment
        /// </summary>
        public OBX_Segment observationResultSegment {
            get { return this._observationResultSegment; } 
            set { this._observationResultSegment = value; }
        }
        /// <summary>
        /// Access to the PRT Segment
        /// </summary>
        public PRT_Segment[] participationForObservationResult {
            get { return this._participationForObservationResult; } 
            set { this._participationForObservationResult = value; }
        }
        #endregion
        #region Constructors
        public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_OBSERVATION_Structure() 
        {

        }
        public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_OBSERVATION_Structure(string[] segments)
        {
            // Uses the standard HL7 v2 delimiters: '|' between fields, and '^', '~', '\\', '&' as
            // the component, repetition, escape and subcomponent characters.
            this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }
        #endregion	
        #region Methods
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
            int i = 0;
            // The ID is the first three characters; an empty array, or a first string shorter than
            // three characters, throws here.
            string currentID = segments[i].Substring(0, 3);
            List<PRT_Segment> participationList = new List<PRT_Segment>();

            if (currentID == "OBX") {
           
                observationResultSegment = new OBX_Segment(segments[i++], fieldSeperator, encodingChars);
                // Past the last string the ID becomes empty, which ends the loop below without
                // indexing beyond the array.
                currentID = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            // Stops at the first ID other than PRT, and that string and any after it are left
            // unread, with no error. Example: OBX, PRT, PRT, NTE yields one OBX and two PRT.
            while (currentID == "PRT") {
           
                participationList.Add(new PRT_Segment(segments[i++], fieldSeperator, encodingChars));
                currentID = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            participationForObservationResult = participationList.ToArray();
        }
        /// <summary>
        /// Checks if the Structure Contains the given SegmentID
        /// </summary>
        /// <param name="str">The Segment as String</param>
        /// <returns>Found or not</returns>
        public static bool Contains(string str) {
            if (str == "OBX") {
                return true;
            } else if (str == "PRT") {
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
            // Each segment is preceded by a carriage return, so the text starts with '\r' and has
            // none at the end: OBX plus two PRT gives \rOBX…\rPRT…\rPRT….
            char sBR = '\r';
            if (this.observationResultSegment != null) {
                result.Append(sBR + this.observationResultSegment.ToString(fieldSeperator, encodingChars));
            }
            if (this.participationForObservationResult != null && this.participationForObservationResult.Count() != 0) {
                foreach (PRT_Segment segment in this.participationForObservationResult) {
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
