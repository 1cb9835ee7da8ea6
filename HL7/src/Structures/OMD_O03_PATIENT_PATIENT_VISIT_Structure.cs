/*
 * Holds one optional PV1 segment and one optional PV2 segment as a single group. The constructors
 * pass the raw segment strings and delimiters to the inherited StructureParser, and Parser fills
 * the two properties in that fixed order. StructureToString writes the group back out in the same
 * order. The static Contains and StartOfStructure let an enclosing structure pick which segments
 * belong here and where a new group begins.
 */
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    public class OMD_O03_PATIENT_PATIENT_VISIT_Structure : Structure
    {
        public global::HL7.Segments.PV1_Segment patientVisit { get; set; } = null;
        public global::HL7.Segments.PV2_Segment patientVisitAdditionalInfo { get; set; } = null;
        public OMD_O03_PATIENT_PATIENT_VISIT_Structure() { }

        public OMD_O03_PATIENT_PATIENT_VISIT_Structure(string[] segments)
        {
            // Defaults to the standard HL7 delimiters: '|' between fields and '^', '~', '\\', '&'
            // as the encoding characters.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); 
        }

        public OMD_O03_PATIENT_PATIENT_VISIT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars); 
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int loopCount = 0;
            // The segment ID is the first three characters of each string, so an empty array or a
            // first string shorter than three characters makes this throw.
            string seg = segments[loopCount].Substring(0, 3);

            if (seg == "PV1")
            {
                patientVisit = new global::HL7.Segments.PV1_Segment(segments[loopCount++], fieldSeperator, encodingChars);
                seg = loopCount < segments.Length ? segments[loopCount].Substring(0, 3) : "";
            }
            // This is checked even when PV1 was absent, so a group that starts with PV2 still
            // fills patientVisitAdditionalInfo. Any segment after these two, or out of this order,
            // is left unread.
            if (seg == "PV2")
            {
                patientVisitAdditionalInfo = new global::HL7.Segments.PV2_Segment(segments[loopCount++], fieldSeperator, encodingChars);
                seg = loopCount < segments.Length ? segments[loopCount].Substring(0, 3) : "";
            }
        }

        public static bool Contains(string str)
        {
            if (str == "PV1")
                return true;
            else if (str == "PV2")
                return true;
            else 
                return false;
        }

        public static bool StartOfStructure(string str)
        {
            // Only PV1 marks the start of a group, so in the splitting loops that parent
            // structures use, a PV2 stays with the group before it.
            if (str == "PV1") { return true; }
            else { return false; }
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder result = new StringBuilder ();
            StringBuilder tmp = new StringBuilder();
            char crChar = (char)HL7Constants.ASCII_CR;

            // Each present segment is preceded, not followed, by a carriage return, so the text
            // begins with CR; null segments are skipped.
            if (patientVisit != null)
                result.Append(crChar + patientVisit.ToString(fieldSeperator, encodingChars));
            if (patientVisitAdditionalInfo != null)
                result.Append(crChar + patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));
            return result.ToString();
        }
    }
}
