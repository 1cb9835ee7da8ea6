/*
 * Parses and re-serializes a patient-visit group made of an optional PV1 followed by an optional
 * PV2, neither repeating. Parser looks at segments from index 0 by their first three characters
 * and takes at most one of each, in that order; anything after them is not read. StructureToString
 * emits the set segments in the same order, each led by a carriage return. The static Contains and
 * StartOfStructure classify segment names for this group.
 */
using System.Linq;
using System.Text;

using HL7.Fields;
using HL7.FieldTypes;
using HL7.Segments;

namespace HL7.Structures
{
    public class OMS_O05_PATIENT_PATIENT_VISIT_Structure : Structure
    {
        public Segments.PV1_Segment patientVisit { get; set; }
        public Segments.PV2_Segment patientVisitAdditionalInfo { get; set; }

        public OMS_O05_PATIENT_PATIENT_VISIT_Structure() { }

        public OMS_O05_PATIENT_PATIENT_VISIT_Structure(string[] segments)
        {
            // Standard HL7 defaults: '|' between fields and ^ ~ \ & as component, repetition,
            // escape and subcomponent characters.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public OMS_O05_PATIENT_PATIENT_VISIT_Structure(string[] segments, char fieldSeperator,
            char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator,
            char[] encodingChars)
        {
            int segmentCounter = 0;
            // An empty array or a first segment under three characters makes Substring(0, 3) throw
            // here.
            string segmentName = segments[segmentCounter].Substring(0, 3);

            if (segmentName == "PV1")
            {
                patientVisit = new Segments.PV1_Segment(segments[segmentCounter++], fieldSeperator, encodingChars);
                segmentName = segmentCounter < segments.Length ? segments[segmentCounter].Substring(0, 3) : "";
            }
            // Reached whether or not PV1 matched, so a group that starts with PV2 still fills
            // patientVisitAdditionalInfo.
            if (segmentName == "PV2")
            {
                patientVisitAdditionalInfo = new Segments.PV2_Segment(segments[segmentCounter++], fieldSeperator, encodingChars);
                segmentName = segmentCounter < segments.Length ? segments[segmentCounter].Substring(0, 3) : "";
            }
        }

        /// <summary>
        /// Exact, case-sensitive; null returns false.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "PV1")
            {
                return true;
            }
            else if (str == "PV2")
            {
                return true;
            }

            return false;
        }

        public static bool StartOfStructure(string str)
        {
            if (str == "PV1")
            {
                return true;
            }

            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder retVal = new StringBuilder();
            StringBuilder structureString = new StringBuilder();
            // With both members null the result is empty; otherwise it starts with a carriage
            // return, e.g. CR + PV1 text + CR + PV2 text.
            char segDelimiter = (char)HL7Constants.ASCII_CR;

            if (patientVisit != null)
            {
                retVal.Append(segDelimiter + patientVisit.ToString(fieldSeperator, encodingChars));
            }
            if (patientVisitAdditionalInfo != null)
            {
                retVal.Append(segDelimiter + patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));
            }

            return retVal.ToString();
        }
    }
}
