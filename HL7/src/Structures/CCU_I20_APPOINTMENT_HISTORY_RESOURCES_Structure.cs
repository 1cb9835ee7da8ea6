/*
 * Holds a resources group of a CCU I20 appointment history. The group consists of at most one RGS
 * segment. Parser stores the RGS when it is the first segment and ignores everything else.
 * StructureToString emits it with a leading '\r', or returns "" when it is absent.
 */
using System.Linq;
using System.Text;
using HL7;
using HL7.Segments;
namespace HL7.Structures {
    public class CCU_I20_APPOINTMENT_HISTORY_RESOURCES_Structure : Structure {
        public RGS_Segment resourceGroupSegment{ get; set; }
        public CCU_I20_APPOINTMENT_HISTORY_RESOURCES_Structure () : base () {			
        }
        public CCU_I20_APPOINTMENT_HISTORY_RESOURCES_Structure (string[] segments) {			
            // Without explicit delimiters, '|' separates fields and '^', '~', '\' and '&' are the
            // encoding characters.
            StructureParser (segments, '|', new char[] {'^', '~', '\\', '&'});
        }
        public CCU_I20_APPOINTMENT_HISTORY_RESOURCES_Structure (string[] segments, char fieldSeperator, char[] encodingChars) {			
            StructureParser (segments, fieldSeperator, encodingChars);
        }
        protected override void Parser (string[] segments, char fieldSeperator, char[] encodingChars) {
            int index = 0;
            // segments must contain at least one entry with three or more characters, or indexing
            // or Substring throws.
            string segID = segments[index].Substring (0, 3);
            /* --- RGS (resourceGroupSegment) --- */
            
            if (segID == "RGS") {
                resourceGroupSegment = new RGS_Segment (segments[index++], fieldSeperator, encodingChars);
                segID = index < segments.Length ? segments[index].Substring (0, 3) : "";
            }
        }
        public static bool Contains (string str) {
            switch (str) {
                case "RGS":
                    return  true;
                default:
                    return  false;
            }
        }

        /// <summary>
        /// Contains and StartOfStructure accept the same single ID, because RGS is both the whole
        /// group and its start.
        /// </summary>
        public static bool StartOfStructure (string str) {
            switch (str) {
                case "RGS":
                    return  true;
                default:
                    return  false;
            }
        }
        protected override string StructureToString (char fieldSeperator, char[] encodingChars) {
            StringBuilder message = new StringBuilder();
            StringBuilder structure = new StringBuilder();
            char SegmentSeperator = '\r';
            if (resourceGroupSegment != null) {
                message.Append (SegmentSeperator + resourceGroupSegment.ToString (fieldSeperator, encodingChars));
            }
            return message.ToString ();
        }
    }
}
