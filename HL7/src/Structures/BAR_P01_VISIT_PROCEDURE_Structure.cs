/*
 * Parses a procedure group: one optional PR1 segment followed by any number of ROL segments. It
 * serializes the group back in that order. Parser fills procedures and the role array from the
 * front of the segment list, and StructureToString joins them with carriage returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
    public class BAR_P01_VISIT_PROCEDURE_Structure : Structure
    {
        private PR1_Segment _procedures;
        public PR1_Segment procedures { get { return _procedures; } set { _procedures = value; } }
        private ROL_Segment[] _role;
        public ROL_Segment[] role { get { return _role; } set { _role = value; } }
        
        public BAR_P01_VISIT_PROCEDURE_Structure() : base() { }

        public BAR_P01_VISIT_PROCEDURE_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }

        public BAR_P01_VISIT_PROCEDURE_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }
        
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // An empty array or a first string under three characters throws here.
            string name = segments[i].Substring(0, 3);
            
            List<ROL_Segment> roleList = new List<ROL_Segment>();
            
            #region PR1
            if (name == "PR1") {
                procedures = new PR1_Segment(segments[i++], fieldSeperator, encodingChars);
                name = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            #endregion
            
            #region ROL
            // Unlike the single PR1 check, this loop consumes every consecutive ROL. A run like
            // PR1, ROL, ROL, NTE yields two roles and leaves NTE unread.
            while (name == "ROL") {
                roleList.Add(new ROL_Segment(segments[i++], fieldSeperator, encodingChars));
                name = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            #endregion
            
            // role is assigned even when the loop ran zero times, so after parsing it is an empty
            // array rather than null.
            role = roleList.ToArray();
        }


        public static new bool Contains(string str) {
            if (str == "PR1") return true;
            if (str == "ROL") return true;
            return false;
        }
        
        public static bool StartOfStructure(string str) {
            // In a grouping loop like the one in CQU_I19_GOAL_Structure.Parser, a leading ROL with
            // no PR1 still lands in the first group, but only a PR1 can start a later one.
            if (str == "PR1") return true;
            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder builder = new StringBuilder();
            StringBuilder structureBuilder = new StringBuilder();
            char newLine = '\r';
            
            if (procedures != null) builder.Append(newLine + procedures.ToString(fieldSeperator, encodingChars));

            // The null test covers the parameterless constructor, where role is never assigned.
            // Each ROL gets its own leading carriage return.
            if (role != null && role.Count() != 0) {
                foreach(ROL_Segment seg in role) {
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
