/*
 * Reads a visit group of at most one PV1 segment followed by at most one PV2 segment from an array
 * of raw segment strings, and writes the present ones back out. Parser checks the segment types in
 * that fixed order and moves on when a type does not fit. The static Contains and StartOfStructure
 * let an enclosing parser decide which segments to hand over and where a new visit group begins.
 */
using System.Linq;
using System.Text;
using HL7.DataTypes;
using HL7.Segments;

namespace HL7.Structures
{
    public class RPA_I08_VISIT_Structure : Structure
    {
        #region Private Members

        private global::HL7.Segments.PV1_Segment _patientVisit;
        private global::HL7.Segments.PV2_Segment _patientVisitAdditionalInfo;

        #endregion

        #region Public Members

        public global::HL7.Segments.PV1_Segment patientVisit { get { return _patientVisit; } set { _patientVisit = value; } }

        public global::HL7.Segments.PV2_Segment patientVisitAdditionalInfo { get { return _patientVisitAdditionalInfo; } set { _patientVisitAdditionalInfo = value; } }

        #endregion

        public RPA_I08_VISIT_Structure()
        {
        }

        public RPA_I08_VISIT_Structure(string[] segments)
        {
            // Defaults are '|' between fields and '^', '~', '\\', '&' as encoding characters.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public RPA_I08_VISIT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // Expects at least one segment of three or more characters, and the type is its first
            // three characters. Because the checks run in order, a lone PV2 is still read, but a
            // PV1 that follows a PV2 is not; segments after those read are ignored.
            string structure = segments[i].Substring(0, 3);

            if (structure == "PV1")
            {
                patientVisit = new global::HL7.Segments.PV1_Segment(segments[i++], fieldSeperator, encodingChars);
                // An empty type after the last segment stops the next check from indexing past the
                // array.
                structure = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (structure == "PV2")
            {
                patientVisitAdditionalInfo = new global::HL7.Segments.PV2_Segment(segments[i++], fieldSeperator, encodingChars);
                structure = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
        }

        public static bool Contains(string str)
        {
            // Lists every segment type this group can hold, so an enclosing parser keeps handing
            // segments over while this returns true.
            if (str == "PV1")
            {
                return true;
            }
            else if (str == "PV2")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool StartOfStructure(string str)
        {
            // Only PV1 opens a group, so an enclosing parser starts a new visit at each PV1 while
            // a PV2 stays with the current one.
            if (str == "PV1")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb1 = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();
            char nl = '\r';
            if (patientVisit != null)
            {
                // Each segment is prefixed with a carriage return, so the output starts with one;
                // a group with no segments gives an empty string.
                sb1.Append(nl + patientVisit.ToString(fieldSeperator, encodingChars));
            }
            if (patientVisitAdditionalInfo != null)
            {
                sb1.Append(nl + patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));
            }
            return sb1.ToString();
        }
    }
}
