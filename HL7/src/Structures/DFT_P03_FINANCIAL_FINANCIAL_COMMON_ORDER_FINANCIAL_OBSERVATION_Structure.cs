/*
 * Parses an observation group: an optional OBX segment followed by any number of NTE segments. It
 * serializes the group back in the same order, with a carriage return before each segment.
 * Contains lists both names and StartOfStructure only OBX. In a grouping loop like the one in
 * CQU_I19_GOAL_Structure.Parser, each OBX therefore begins a new observation, and the NTEs after
 * it stay attached to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
    public class DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_OBSERVATION_Structure : Structure
    {
        private OBX_Segment _observationsResult;
        public OBX_Segment observationsResult { get { return _observationsResult; } set { _observationsResult = value; } }
        private NTE_Segment[] _notesAndCommentsOnResult;
        public NTE_Segment[] notesAndCommentsOnResult { get { return _notesAndCommentsOnResult; } set { _notesAndCommentsOnResult = value; } }
        
        public DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_OBSERVATION_Structure() : base() { }

        public DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_OBSERVATION_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }

        public DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }
        
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // An empty array or a first string under three characters throws here. A first segment
            // other than OBX skips the OBX step and goes straight to the NTE loop.
            string name = segments[i].Substring(0, 3);
            
            List<NTE_Segment> notesAndCommentsOnResultList = new List<NTE_Segment>();
            
            #region OBX
            if (name == "OBX") {
                observationsResult = new OBX_Segment(segments[i++], fieldSeperator, encodingChars);
                name = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            #endregion
            
            #region NTE
            // Consumes every consecutive NTE. For OBX, NTE, NTE, OBX it takes two notes and leaves
            // the second OBX unread, since OBX is checked only once.
            while (name == "NTE") {
                notesAndCommentsOnResultList.Add(new NTE_Segment(segments[i++], fieldSeperator, encodingChars));
                name = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            #endregion
            
            // Assigned even when no NTE was found, so after parsing the array is empty rather than
            // null.
            notesAndCommentsOnResult = notesAndCommentsOnResultList.ToArray();
        }


        public static new bool Contains(string str) {
            if (str == "OBX") return true;
            if (str == "NTE") return true;
            return false;
        }
        
        public static bool StartOfStructure(string str) {
            if (str == "OBX") return true;
            return false;
        }

        /// <summary>
        /// Output order matches parsing order, so a parsed group written back and parsed again
        /// gives the same fields.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder builder = new StringBuilder();
            StringBuilder structureBuilder = new StringBuilder();
            char newLine = '\r';
            
            if (observationsResult != null) builder.Append(newLine + observationsResult.ToString(fieldSeperator, encodingChars));

            // A null array (parameterless constructor) and an empty array both write nothing here.
            if (notesAndCommentsOnResult != null && notesAndCommentsOnResult.Count() != 0) {
                foreach(NTE_Segment seg in notesAndCommentsOnResult) {
                    structureBuilder.Append(newLine);
                    structureBuilder.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(structureBuilder);
                structureBuilder = new StringBuilder();
            }

            return builder.ToString();
        }

    }
}
