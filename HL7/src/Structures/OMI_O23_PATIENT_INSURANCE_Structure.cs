/*
 * Parses a patient insurance group of at most one IN1, one IN2 and one IN3, in that order, and
 * writes it back with each segment prefixed by '\r'. Contains and StartOfStructure let
 * OMI_O23_PATIENT_Structure collect these segments and start a new group at each IN1.
 */
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
    public class OMI_O23_PATIENT_INSURANCE_Structure : Structure
    {
        public IN1_Segment insurance { get; set; }
        public IN2_Segment insuranceAdditionalInformation { get; set; }
        public IN3_Segment insuranceAdditionalInformationCertification { get; set; }

        public OMI_O23_PATIENT_INSURANCE_Structure()
        { }

        public OMI_O23_PATIENT_INSURANCE_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
        }


        public OMI_O23_PATIENT_INSURANCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        } 

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // The first segment must exist and be at least three characters long. Each matched
            // slot advances the cursor, and s becomes "" when the array is exhausted.
            string s = segments[i].Substring(0, 3);
            if (s == "IN1")
            {
                insurance = new IN1_Segment(segments[i++], fieldSeperator, encodingChars);
                s = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            if (s == "IN2")
            {
                insuranceAdditionalInformation = new IN2_Segment(segments[i++], fieldSeperator, encodingChars);
                s = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            // Every slot is single-valued. For IN1, IN3, IN3 the IN2 stays null, the first IN3 is
            // stored and the second is ignored.
            if (s == "IN3")
            {
                insuranceAdditionalInformationCertification = new IN3_Segment(segments[i++], fieldSeperator, encodingChars);
                s = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
        }

        public static bool Contains(string str)
        {
            if (str == "IN1") return true;
            if (str == "IN2") return true;
            if (str == "IN3") return true;
            return false;
        }

        public static bool StartOfStructure(string str)
        {
            // IN1 alone starts a group. A parent flushes its buffer when IN1 appears, so IN2 or
            // IN3 never open a new group on their own.
            if (str == "IN1") return true;
            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder messageString = new StringBuilder();
            StringBuilder structureString = new StringBuilder();
            char segmentSeparator = '\r';

            // Segments come out in IN1, IN2, IN3 order, and missing ones are skipped.
            if (insurance != null) messageString.Append(segmentSeparator + insurance.ToString(fieldSeperator, encodingChars));
            if (insuranceAdditionalInformation != null) messageString.Append(segmentSeparator + insuranceAdditionalInformation.ToString(fieldSeperator, encodingChars));
            if (insuranceAdditionalInformationCertification != null) messageString.Append(segmentSeparator + insuranceAdditionalInformationCertification.ToString(fieldSeperator, encodingChars));
            return messageString.ToString();
        }

    }
}
