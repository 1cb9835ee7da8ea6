/*
 * Turns an array of raw segment strings into one insurance group and writes it back out. The
 * constructors pass the segments and delimiters to StructureParser, and the Parser override reads
 * them front to back in a fixed order: IN1, then IN2, then a run of IN3s, then a run of ROLs. The
 * static Contains and StartOfStructure report which segment codes this group takes and which one
 * opens a new group. StructureToString writes the segments back in the same order.
 */
using System.Collections.Generic;
using HL7.Segments;
using System.Linq;

namespace HL7.Structures {

    /// <summary>
    /// One IN1, an optional IN2, any number of IN3s, then any number of ROLs.
    /// </summary>
    public class ADT_A16_INSURANCE_Structure : Structure {

        // fields
        private IN1_Segment insuranceField;
        /// <summary>
        /// Stays null unless the segment right after IN1, or the first segment, is IN2.
        /// </summary>
        private IN2_Segment insuranceAdditionalInfoField;
        /// <summary>
        /// The default constructor leaves both arrays null, and StructureToString treats null the
        /// same as empty.
        /// </summary>
        private IN3_Segment[] insuranceAdditionalInfoCertField;
        private ROL_Segment[] roleField;

        // properties
        public IN1_Segment insurance {
            get { return insuranceField; }
            set { insuranceField = value; }
        }
        public IN2_Segment insuranceAdditionalInfo {
            get { return insuranceAdditionalInfoField; }
            set { insuranceAdditionalInfoField = value; }
        }
        public IN3_Segment[] insuranceAdditionalInfoCert {
            get { return insuranceAdditionalInfoCertField; }
            set { insuranceAdditionalInfoCertField = value; }
        }
        public ROL_Segment[] role {
            get { return roleField; }
            set { roleField = value; }
        }

        // constructors
        public ADT_A16_INSURANCE_Structure () { }
        /// <summary>
        /// Uses '|' as the field separator and the encoding characters in the order ^ ~ \ &amp;,
        /// for callers that don't supply their own.
        /// </summary>
        public ADT_A16_INSURANCE_Structure (string[] segments) {
            StructureParser (segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        public ADT_A16_INSURANCE_Structure (string[] segments, char fieldSeperator, char[] encodingChars) {
            StructureParser (segments, fieldSeperator, encodingChars);
        }

        // methods
        protected override void Parser (string[] segments, char fieldSeperator, char[] encodingChars) {
            // index points at the next unread segment, and ID always holds the first three
            // characters of segments[index], or "" once past the end.
            int index = 0;
            // Needs at least one segment at least three characters long, or indexing or Substring
            // throws before any check runs.
            string ID = segments[0].Substring (0, 3);
            List<IN3_Segment> insuranceAdditionalInfoCertList = new List<IN3_Segment> ();
            List<ROL_Segment> roleList = new List<ROL_Segment> ();
            // IN1 is not required. For example, ["IN2…", "ROL…"] leaves insurance null, sets
            // insuranceAdditionalInfo and yields one role.
            if (ID == "IN1") {
                insurance = new IN1_Segment (segments[index++], fieldSeperator, encodingChars);

                // Setting ID to "" at the end of input makes every later comparison fail, so no
                // step reads past the array.
                ID = index < segments.Length ? segments[index].Substring (0, 3) : "";
            }
            if (ID == "IN2") {
                insuranceAdditionalInfo = new IN2_Segment (segments[index++], fieldSeperator, encodingChars);

                ID = index < segments.Length ? segments[index].Substring (0, 3) : "";
            }
            // Unlike the single IN3 in CCU_I20_INSURANCE_Structure, repeated IN3s are all
            // collected here.
            while (ID == "IN3") {
                insuranceAdditionalInfoCertList.Add (new IN3_Segment (segments[index++], fieldSeperator, encodingChars));

                ID = index < segments.Length ? segments[index].Substring (0, 3) : "";
            }
            // A ROL placed before the IN3s is not reached, because the IN3 loop exits first and
            // nothing loops back.
            while (ID == "ROL") {
                // Parsing stops at the first code that doesn't match the current step, and nothing
                // after it is read. For example, ["IN1…", "IN2…", "PID…"] keeps IN1 and IN2 and
                // silently skips PID.
                roleList.Add (new ROL_Segment (segments[index++], fieldSeperator, encodingChars));

                ID = index < segments.Length ? segments[index].Substring (0, 3) : "";
            }
            // Both arrays are always assigned, and are empty when none were found.
            insuranceAdditionalInfoCert = insuranceAdditionalInfoCertList.ToArray ();
            role = roleList.ToArray ();
        }

        /// <summary>
        /// Codes this group accepts when an enclosing parser splits a message.
        /// </summary>
        public static bool Contains (string str) {
            // Matching is exact and case-sensitive on the three-letter code, so "in1" is rejected.
            switch (str) {
                case "IN1":
                    return true;
                case "IN2":
                    return true;
                case "IN3":
                    return true;
                case "ROL":
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// A new group begins only at IN1.
        /// </summary>
        public static bool StartOfStructure (string str) {
            // IN2, IN3 and ROL only continue the current group, so each IN1 marks a group
            // boundary.
            switch (str) {
                case "IN1":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Output follows parse order, with a CR before every segment, so parsing the result again
        /// rebuilds the same grouping.
        /// </summary>
        protected override string StructureToString (char fieldSeperator, char[] encodingChars) {
            System.Text.StringBuilder output = new System.Text.StringBuilder ();
            // Collects one repeating list at a time and is replaced after each append, so a list's
            // segments are never written twice.
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder ();
            char cr = (char) HL7Constants.ASCII_CR;
            if (insurance != null) {
                output.Append (cr + insurance.ToString (fieldSeperator, encodingChars));
            }
            if (insuranceAdditionalInfo != null) {
                output.Append (cr + insuranceAdditionalInfo.ToString (fieldSeperator, encodingChars));
            }
            // Count() comes from LINQ over the array. An empty array skips the loop the same way
            // null does.
            if (insuranceAdditionalInfoCert != null && insuranceAdditionalInfoCert.Count () > 0) {
                foreach (IN3_Segment segment in insuranceAdditionalInfoCert) {
                    strBuilder.Append (cr);
                    strBuilder.Append (segment.ToString (fieldSeperator, encodingChars));
                }
                output.Append (strBuilder);
                strBuilder = new System.Text.StringBuilder ();
            }
            if (role != null && role.Count () > 0) {
                foreach (ROL_Segment segment in role) {
                    strBuilder.Append (cr);
                    strBuilder.Append (segment.ToString (fieldSeperator, encodingChars));
                }
                output.Append (strBuilder);
                strBuilder = new System.Text.StringBuilder ();
            }
            // Returns "" when every field is null or empty.
            return output.ToString ();
        }

    }
}
