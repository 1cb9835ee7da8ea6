/*
 * Groups insurance segments: at most one each of IN1, IN2 and IN3, read and written in that fixed
 * order. Parser checks each type once against the current segment's three-letter ID and advances a
 * shared index past every match. Contains and StartOfStructure report membership and the group's
 * opening ID.
 */
using HL7.Segments;
using System.Linq;

namespace HL7.Structures {
    public class CCU_I20_INSURANCE_Structure : Structure {

        // fields
        private IN1_Segment insuranceField;
        private IN2_Segment insuranceAdditionalInfoField;
        private IN3_Segment insuranceAdditionalInfoCertField;

        // properties
        public IN1_Segment insurance {
            get { return insuranceField; }
            set { insuranceField = value; }
        }
        public IN2_Segment insuranceAdditionalInfo {
            get { return insuranceAdditionalInfoField; }
            set { insuranceAdditionalInfoField = value; }
        }
        public IN3_Segment insuranceAdditionalInfoCert {
            get { return insuranceAdditionalInfoCertField; }
            set { insuranceAdditionalInfoCertField = value; }
        }

        // constructors
        public CCU_I20_INSURANCE_Structure () { }
        /// <summary>
        /// Defaults to '|' as the field separator and '^', '~', '\\', '&amp;' as the encoding
        /// characters.
        /// </summary>
        public CCU_I20_INSURANCE_Structure (string[] segments) {
            StructureParser (segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        public CCU_I20_INSURANCE_Structure (string[] segments, char fieldSeperator, char[] encodingChars) {
            StructureParser (segments, fieldSeperator, encodingChars);
        }

        // methods
        protected override void Parser (string[] segments, char fieldSeperator, char[] encodingChars) {
            // The first string must exist and have at least three characters. Past the last
            // segment, ID becomes empty, which matches no check.
            int index = 0;
            string ID = segments[0].Substring (0, 3);
            if (ID == "IN1") {
                insurance = new IN1_Segment (segments[index++], fieldSeperator, encodingChars);

                ID = index < segments.Length ? segments[index].Substring (0, 3) : "";
            }
            // Each check runs once, so out-of-order input such as ['IN2','IN1'] sets only
            // insuranceAdditionalInfo and leaves the IN1 unread. A second IN1 is not consumed
            // either.
            if (ID == "IN2") {
                insuranceAdditionalInfo = new IN2_Segment (segments[index++], fieldSeperator, encodingChars);

                ID = index < segments.Length ? segments[index].Substring (0, 3) : "";
            }
            if (ID == "IN3") {
                insuranceAdditionalInfoCert = new IN3_Segment (segments[index++], fieldSeperator, encodingChars);

                ID = index < segments.Length ? segments[index].Substring (0, 3) : "";
            }
        }

        public static bool Contains (string str) {
            switch (str) {
                case "IN1":
                    return true;
                case "IN2":
                    return true;
                case "IN3":
                    return true;
                default:
                    return false;
            }
        }
        public static bool StartOfStructure (string str) {
            switch (str) {
                // Only IN1 starts a group, while IN2 and IN3 belong to it through Contains.
                case "IN1":
                    return true;
                default:
                    return false;
            }
        }

        protected override string StructureToString (char fieldSeperator, char[] encodingChars) {
            System.Text.StringBuilder output = new System.Text.StringBuilder ();
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder ();
            char cr = (char) HL7Constants.ASCII_CR;
            // Each present segment is written after a carriage return, so output begins with CR.
            // Unset segments leave no placeholder.
            if (insurance != null) {
                output.Append (cr + insurance.ToString (fieldSeperator, encodingChars));
            }
            if (insuranceAdditionalInfo != null) {
                output.Append (cr + insuranceAdditionalInfo.ToString (fieldSeperator, encodingChars));
            }
            if (insuranceAdditionalInfoCert != null) {
                output.Append (cr + insuranceAdditionalInfoCert.ToString (fieldSeperator, encodingChars));
            }
            return output.ToString ();
        }

    }
}
