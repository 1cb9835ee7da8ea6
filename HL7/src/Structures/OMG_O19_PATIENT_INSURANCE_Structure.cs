/*
 * Holds an insurance group of up to one IN1, one IN2 and one IN3 segment. The constructors hand
 * the segment strings and delimiters to the inherited StructureParser, and Parser reads the
 * segments strictly in the order IN1, IN2, IN3. StructureToString writes back whichever of the
 * three are set, in that same order. The static Contains tells a parent structure which segment
 * IDs belong to this group, and StartOfStructure tells it that only IN1 opens a new repetition.
 */
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    public class OMG_O19_PATIENT_INSURANCE_Structure : Structure
    {
        public global::HL7.Segments.IN1_Segment insurance { get; set; } = null;
        public global::HL7.Segments.IN2_Segment insuranceAdditionalInformation { get; set; } = null;
        public global::HL7.Segments.IN3_Segment insuranceAdditionalInformationCertification { get; set; } = null;
        public OMG_O19_PATIENT_INSURANCE_Structure() { }

        public OMG_O19_PATIENT_INSURANCE_Structure(string[] segments)
        {
            // With no delimiters given, '|' separates fields and '^', '~', '\\', '&' serve as the
            // encoding characters.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); 
        }

        public OMG_O19_PATIENT_INSURANCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars); 
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int loopCount = 0;
            // Substring(0, 3) throws if the array is empty or its first string has fewer than
            // three characters.
            string seg = segments[loopCount].Substring(0, 3);

            if (seg == "IN1")
            {
                insurance = new global::HL7.Segments.IN1_Segment(segments[loopCount++], fieldSeperator, encodingChars);
                seg = loopCount < segments.Length ? segments[loopCount].Substring(0, 3) : "";
            }
            // Each test runs whether or not the earlier segment was found, so IN2 without IN1 is
            // still stored.
            if (seg == "IN2")
            {
                insuranceAdditionalInformation = new global::HL7.Segments.IN2_Segment(segments[loopCount++], fieldSeperator, encodingChars);
                seg = loopCount < segments.Length ? segments[loopCount].Substring(0, 3) : "";
            }
            // Only one of each segment is kept. A second IN3, or an IN2 that follows IN3, fails
            // every test and is left unparsed.
            if (seg == "IN3")
            {
                insuranceAdditionalInformationCertification = new global::HL7.Segments.IN3_Segment(segments[loopCount++], fieldSeperator, encodingChars);
                seg = loopCount < segments.Length ? segments[loopCount].Substring(0, 3) : "";
            }
        }

        /// <summary>
        /// Accepts all three segment IDs so that a parent keeps IN2 and IN3 inside the current
        /// insurance group instead of ending it.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "IN1")
                return true;
            else if (str == "IN2")
                return true;
            else if (str == "IN3")
                return true;
            else 
                return false;
        }

        public static bool StartOfStructure(string str)
        {
            // A parent starts a new insurance group at each IN1. For example, IN1 IN2 IN1 IN3
            // becomes the groups [IN1, IN2] and [IN1, IN3].
            if (str == "IN1") { return true; }
            else { return false; }
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder result = new StringBuilder ();
            StringBuilder tmp = new StringBuilder();
            char crChar = (char)HL7Constants.ASCII_CR;

            // Every segment that is set is written with a leading carriage return and none after
            // it; null ones produce no output.
            if (insurance != null)
                result.Append(crChar + insurance.ToString(fieldSeperator, encodingChars));
            if (insuranceAdditionalInformation != null)
                result.Append(crChar + insuranceAdditionalInformation.ToString(fieldSeperator, encodingChars));
            if (insuranceAdditionalInformationCertification != null)
                result.Append(crChar + insuranceAdditionalInformationCertification.ToString(fieldSeperator, encodingChars));
            return result.ToString();
        }
    }
}
