/*
 * Holds the optional PV1 and PV2 segments of a PPR_PC1 patient visit group, reading them from raw
 * segment strings and writing them back out. The constructors pass the segment list and delimiters
 * to the base StructureParser. The Parser override assigns the two properties in order, and
 * StructureToString rebuilds the text from whichever of them are set.
 */
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.Fields;

namespace HL7.Structures
{
    ///<summary>
    /// Segment Structure for PPR_PC1_PATIENT_VISIT v2.9.1
    ///</summary>
    public class PPR_PC1_PATIENT_VISIT_Structure : Structure
    {
        /// <summary>
        /// Null until a PV1 segment is parsed or assigned; StructureToString skips it while it is
        /// null.
        /// </summary>
        PV1_Segment _patientVisit;
        PV2_Segment _patientVisit1;

        public PV1_Segment patientVisit { get { return this._patientVisit; } set { this._patientVisit = value; } }
        public PV2_Segment patientVisit1 { get { return this._patientVisit1; } set { this._patientVisit1 = value; } }

        public PPR_PC1_PATIENT_VISIT_Structure()
        {
        }
        public PPR_PC1_PATIENT_VISIT_Structure(string[] segments)
        {
            // Assume default delimiters.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public PPR_PC1_PATIENT_VISIT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int index = 0;
            // The first three characters of a segment are its name. The array therefore needs at
            // least one element and that string at least three characters, or the index or
            // Substring throws.
            string segmentName = segments[index].Substring(0, 3);

            if (segmentName == "PV1") // Segment or Group starts here.
            {
                patientVisit = new PV1_Segment(segments[index++], fieldSeperator, encodingChars);
                segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }

            // PV2 is only looked for after PV1, so a PV2 on its own still parses, but a PV1 placed
            // after a PV2 is not read. Nothing past the second segment is read.
            if (segmentName == "PV2") // Segment or Group starts here.
            {
                patientVisit1 = new PV2_Segment(segments[index++], fieldSeperator, encodingChars);
                segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }


            return;
        }

        new public static bool Contains(string str)
        {
            switch (str)
            {
                case "PV1": return true;
                case "PV2": return true;
                default: return false;
            }
        }
        public static bool StartOfStructure(string str)
        {
            switch (str)
            {
                case "PV1": return true;
                default: return false;
            }
        }


        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder sb_child = new StringBuilder();
            // Each segment is preceded by a carriage return, so a visit with both segments yields
            // "\rPV1...\rPV2..." and one with neither yields an empty string.
            char segDelin = '\r';

            if (patientVisit != null)
                sb.Append(segDelin + patientVisit.ToString(fieldSeperator, encodingChars));

            if (patientVisit1 != null)
                sb.Append(segDelin + patientVisit1.ToString(fieldSeperator, encodingChars));

            return sb.ToString();
        }
    }
}
