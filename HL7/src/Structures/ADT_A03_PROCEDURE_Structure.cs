/*
 * Models a procedure group of an ADT A03 message: one optional PR1 followed by any number of ROL
 * segments. Parser consumes matching segments from the front of the array and stops at the first
 * ID that does not fit. StructureToString emits them again in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7;
using HL7.Segments;
namespace HL7.Structures {
    public class ADT_A03_PROCEDURE_Structure : Structure {
        public PR1_Segment procedures{ get; set; }
        public ROL_Segment[] role{ get; set; }
        public ADT_A03_PROCEDURE_Structure () : base () {			
        }
        public ADT_A03_PROCEDURE_Structure (string[] segments) {			
            StructureParser (segments, '|', new char[] {'^', '~', '\\', '&'});
        }
        public ADT_A03_PROCEDURE_Structure (string[] segments, char fieldSeperator, char[] encodingChars) {			
            StructureParser (segments, fieldSeperator, encodingChars);
        }
        protected override void Parser (string[] segments, char fieldSeperator, char[] encodingChars) {
            int index = 0;
            // The first segment must exist and have at least three characters. A group starting
            // with ROL leaves procedures null but still collects the ROL run.
            string segID = segments[index].Substring (0, 3);
            List<ROL_Segment> role = new List<ROL_Segment>();
            /* --- PR1 (procedures) --- */
            
            if (segID == "PR1") {
                procedures = new PR1_Segment (segments[index++], fieldSeperator, encodingChars);
                segID = index < segments.Length ? segments[index].Substring (0, 3) : "";
            }
            /* --- ROL (role) --- */
            
            while (segID == "ROL") {
                // Consecutive ROL segments are gathered. For example, PR1, ROL, ROL, PV1 yields
                // two roles and stops at PV1, leaving it unparsed.
                role.Add (new ROL_Segment (segments[index++], fieldSeperator, encodingChars));
                segID = index < segments.Length ? segments[index].Substring (0, 3) : "";
            }
            this.role = role.ToArray ();
        }
        public static bool Contains (string str) {
            switch (str) {
                case "PR1":
                    return  true;
                case "ROL":
                    return  true;
                default:
                    return  false;
            }
        }

        /// <summary>
        /// Only PR1 marks the start of this group.
        /// </summary>
        public static bool StartOfStructure (string str) {
            switch (str) {
                case "PR1":
                    return  true;
                default:
                    return  false;
            }
        }
        /// <summary>
        /// Each segment gets a leading '\r'. A PR1 with one ROL becomes
        /// "\r&lt;PR1&gt;\r&lt;ROL&gt;", and an empty structure yields "".
        /// </summary>
        protected override string StructureToString (char fieldSeperator, char[] encodingChars) {
            StringBuilder message = new StringBuilder();
            StringBuilder structure = new StringBuilder();
            char SegmentSeperator = '\r';
            if (procedures != null) {
                message.Append (SegmentSeperator + procedures.ToString (fieldSeperator, encodingChars));
            }
            // The null check covers an instance built with the parameterless constructor and never
            // parsed.
            if (role != null && role.Count () != 0) {
                foreach (ROL_Segment oneOffrole in role) {
                    structure.Append (SegmentSeperator);
                    structure.Append (oneOffrole.ToString (fieldSeperator, encodingChars));
                }
                message.Append (structure);
                structure = new StringBuilder();
            }
            return message.ToString ();
        }
    }
}
