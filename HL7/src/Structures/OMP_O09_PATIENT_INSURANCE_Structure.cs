/*
 * Parses and re-serializes an insurance group of up to three single segments: IN1, then IN2, then
 * IN3, each optional. Parser reads the segment array from index 0 in that order. It takes a
 * segment only when its first three characters name the next expected type, so a repeated or
 * out-of-order segment and everything after it are left unread. StructureToString writes back
 * whichever of the three are set, in the same order. The static Contains and StartOfStructure
 * classify a segment name for this group.
 */
using System.Linq;
using System.Text;

using HL7.Fields;
using HL7.FieldTypes;
using HL7.Segments;

namespace HL7.Structures
{
    public class OMP_O09_PATIENT_INSURANCE_Structure : Structure
    {
        public Segments.IN1_Segment insurance { get; set; }
        public Segments.IN2_Segment insuranceAdditionalInformation { get; set; }
        public Segments.IN3_Segment insuranceAdditionalInformationCertification { get; set; }

        public OMP_O09_PATIENT_INSURANCE_Structure() { }

        public OMP_O09_PATIENT_INSURANCE_Structure(string[] segments)
        {
            // Uses the standard HL7 delimiters when none are given: '|' for fields and ^ ~ \ & for
            // components, repetitions, escapes and subcomponents.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public OMP_O09_PATIENT_INSURANCE_Structure(string[] segments, char fieldSeperator,
            char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator,
            char[] encodingChars)
        {
            int segmentCounter = 0;
            // Substring(0, 3) throws for an empty array or a first segment shorter than three
            // characters.
            string segmentName = segments[segmentCounter].Substring(0, 3);

            // Example: ["IN1|..", "IN2|..", "IN1|.."] fills insurance and
            // insuranceAdditionalInformation and leaves the second IN1 unread, since no step
            // repeats.
            if (segmentName == "IN1")
            {
                insurance = new Segments.IN1_Segment(segments[segmentCounter++], fieldSeperator, encodingChars);
                segmentName = segmentCounter < segments.Length ? segments[segmentCounter].Substring(0, 3) : "";
            }
            // Tested even when IN1 is absent, so a group starting at IN2 or IN3 still parses those
            // segments.
            if (segmentName == "IN2")
            {
                insuranceAdditionalInformation = new Segments.IN2_Segment(segments[segmentCounter++], fieldSeperator, encodingChars);
                segmentName = segmentCounter < segments.Length ? segments[segmentCounter].Substring(0, 3) : "";
            }
            if (segmentName == "IN3")
            {
                insuranceAdditionalInformationCertification = new Segments.IN3_Segment(segments[segmentCounter++], fieldSeperator, encodingChars);
                segmentName = segmentCounter < segments.Length ? segments[segmentCounter].Substring(0, 3) : "";
            }
        }

        /// <summary>
        /// Case-sensitive exact match on the three names; null or other text returns false.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "IN1")
            {
                return true;
            }
            else if (str == "IN2")
            {
                return true;
            }
            else if (str == "IN3")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only IN1 signals the start; IN2 and IN3 are matched by Contains only.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "IN1")
            {
                return true;
            }

            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder retVal = new StringBuilder();
            StringBuilder structureString = new StringBuilder();
            // A carriage return goes before each set segment, so the output begins with CR and
            // ends without one; with all three members null it is empty.
            char segDelimiter = (char)HL7Constants.ASCII_CR;

            if (insurance != null)
            {
                retVal.Append(segDelimiter + insurance.ToString(fieldSeperator, encodingChars));
            }
            if (insuranceAdditionalInformation != null)
            {
                retVal.Append(segDelimiter + insuranceAdditionalInformation.ToString(fieldSeperator, encodingChars));
            }
            if (insuranceAdditionalInformationCertification != null)
            {
                retVal.Append(segDelimiter + insuranceAdditionalInformationCertification.ToString(fieldSeperator, encodingChars));
            }

            return retVal.ToString();
        }
    }
}
