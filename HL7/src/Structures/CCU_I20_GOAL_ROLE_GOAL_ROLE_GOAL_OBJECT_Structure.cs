/*
 * Reads an optional ROL segment and then an optional PRD segment from the start of a segment list
 * into two properties. It writes them back, each after a carriage return. Contains names both
 * segment types, and StartOfStructure names only ROL as the segment that opens an instance of this
 * group.
 */
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
    public class CCU_I20_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure : Structure
    {
        private ROL_Segment _roleGoalRole;
        public ROL_Segment roleGoalRole { get { return _roleGoalRole; } set { _roleGoalRole = value; } }
        private PRD_Segment _providerDataGoalRole;
        public PRD_Segment providerDataGoalRole { get { return _providerDataGoalRole; } set { _providerDataGoalRole = value; } }
        
        public CCU_I20_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure() : base() { }

        public CCU_I20_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }

        public CCU_I20_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }
        
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // An empty array or a first string under three characters throws here.
            string name = segments[i].Substring(0, 3);
            
            
            #region ROL
            if (name == "ROL") {
                roleGoalRole = new ROL_Segment(segments[i++], fieldSeperator, encodingChars);
                name = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            #endregion
            
            #region PRD
            // PRD is looked for only after the ROL step. The sequence PRD, ROL therefore parses
            // the PRD and leaves the ROL unread.
            if (name == "PRD") {
                providerDataGoalRole = new PRD_Segment(segments[i++], fieldSeperator, encodingChars);
                name = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            #endregion
            
        }


        /// <summary>
        /// Used by an enclosing grouping loop to decide how far a run of this group's segments
        /// extends.
        /// </summary>
        public static new bool Contains(string str) {
            if (str == "ROL") return true;
            if (str == "PRD") return true;
            return false;
        }
        
        public static bool StartOfStructure(string str) {
            if (str == "ROL") return true;
            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder builder = new StringBuilder();
            StringBuilder structureBuilder = new StringBuilder();
            char newLine = '\r';
            
            // Null fields are skipped; after the parameterless constructor both are null and the
            // result is the empty string.
            if (roleGoalRole != null) builder.Append(newLine + roleGoalRole.ToString(fieldSeperator, encodingChars));

            if (providerDataGoalRole != null) builder.Append(newLine + providerDataGoalRole.ToString(fieldSeperator, encodingChars));

            return builder.ToString();
        }

    }
}
