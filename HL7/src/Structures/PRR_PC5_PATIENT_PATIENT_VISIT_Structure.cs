/*
 * Models a patient-visit group of at most one PV1 segment followed by at most one PV2 segment.
 * Parser checks the first segment for PV1 and the next one for PV2, and each is optional.
 * StructureToString writes whichever of the two are present, in that order, each preceded by a
 * carriage return.
 */
using HL7;
using HL7.Segments;
using HL7.Fields;
using System;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    public class PRR_PC5_PATIENT_PATIENT_VISIT_Structure : Structure
    {

        /// <summary>
        /// Null when no PV1 was parsed; a group that starts with PV2 fills only patientVisit1.
        /// </summary>
        public PV1_Segment patientVisit
        {
            get;

            set;
        }
        public PV2_Segment patientVisit1
        {
            get;

            set;
        }
        public PRR_PC5_PATIENT_PATIENT_VISIT_Structure()
            : base()
        { }
        public PRR_PC5_PATIENT_PATIENT_VISIT_Structure(string[] segments)
            : base()
        {
            // Uses the standard HL7 delimiters: '|' for fields, and '^', '~', '\', '&' for the
            // encoding characters.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        public PRR_PC5_PATIENT_PATIENT_VISIT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base()
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
        protected override void Parser(String[] segments, char fieldSeperator, char[] encodingChars)
        {
            int index = 0;
            // Throws on an empty array or on a first entry shorter than three characters. At most
            // two segments are read; anything after them, or a PV1 that comes after a PV2, is left
            // unread.
            String tmpStr = segments[index].Substring(0, 3);

            if (tmpStr == "PV1") /* first child structure - Segment */
            {
                patientVisit = new PV1_Segment(segments[index++], fieldSeperator, encodingChars);
                tmpStr = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
            }
            if (tmpStr == "PV2") /* first child structure - Segment */
            {
                patientVisit1 = new PV2_Segment(segments[index++], fieldSeperator, encodingChars);
                tmpStr = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
            }
        }
        public static Boolean Contains(String str)
        {
            if (str == "PV1")
                return true;
            else if (str == "PV2")
                return true;
            else return false;
        }
        /// <summary>
        /// Only PV1 counts as a start tag, although Contains also accepts PV2.
        /// </summary>
        public static Boolean StartOfStructure(String str)
        {
            if (str == "PV1")
                return true;
            else return false;
        }
        protected override String StructureToString(char fieldSeperator, char[] encodingChars)
        {

            StringBuilder res = new StringBuilder();
            StringBuilder repeatField = new StringBuilder();
            // When both are present the result is '\rPV1…\rPV2…'; when neither is present it is an
            // empty string.
            char lineFeed = '\r';


            /* first child structure - Segment */
            if (patientVisit != null)
            {
                res.Append(lineFeed + patientVisit.ToString(fieldSeperator, encodingChars));
            }


            /* first child structure - Segment */
            if (patientVisit1 != null)
            {
                res.Append(lineFeed + patientVisit1.ToString(fieldSeperator, encodingChars));
            }

            return res.ToString();
        }
    }

}
