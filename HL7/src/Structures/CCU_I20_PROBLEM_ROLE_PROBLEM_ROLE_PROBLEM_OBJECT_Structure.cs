/*
 * Holds one optional ROL segment and one optional PRD segment of an HL7 group, read from an array
 * of segment strings and written back as text separated by carriage returns. The constructors that
 * take segments pass them, with the delimiters, to the inherited StructureParser. Parser, which
 * overrides the base hook, reads ROL and then PRD from the front of the array, in that order.
 * Contains and StartOfStructure let a caller decide from a three-letter segment ID whether a line
 * belongs to this group and whether it opens a new one.
 */
using System.Linq;
using System.Text;
using HL7.Description.Segments;
using HL7.Segments;

/// <summary>
/// Represents the HL7 message sturcture CCU_I20_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT. This structure is defined by
/// the following message definitions:
/// CCU_I20
/// UNKNOWN
/// </summary>
/// <remarks>
/// Generic HL7 Structure, custom classes should be derived from this class
/// </remarks>
namespace HL7.Structures
{
    public class CCU_I20_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure : Structure
    {
        private ROL_Segment rol;
        private PRD_Segment prd;

        /// <summary>
        /// Gets or sets the ROL-Role Segment
        /// </summary>
        public ROL_Segment roleProblemRole { get => rol; set => rol = value; }
        /// <summary>
        /// Gets or sets the PRD-Provider Data Segment
        /// </summary>
        public PRD_Segment providerDataProblemRole { get => prd; set => prd = value; }

        public CCU_I20_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure()
        {
        }

        public CCU_I20_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure(string[] segments)
        {
            // The defaults are the standard HL7 delimiters: '|' between fields, and '^', '~', '\\'
            // and '&' for component, repetition, escape and subcomponent.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public CCU_I20_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int segmentIndex = 0;
            // The array must hold at least one string of three or more characters, since the ID is
            // its first three characters; "ROL|1" gives "ROL".
            string segmentId = segments[segmentIndex].Substring(0, 3);

            if (segmentId == "ROL")
            {
                roleProblemRole = new ROL_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                segmentId = (segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "");
            }
            // This check runs even when no ROL was found, so a group that starts with PRD still
            // fills PRD, but a ROL placed after PRD is never read.
            if (segmentId == "PRD")
            {
                providerDataProblemRole = new PRD_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                segmentId = (segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "");
            }
        }

        public static bool Contains(string str)
        {
            if (str == "ROL")
                return true;
            if (str == "PRD")
                return true;
            return false;
        }

        public static bool StartOfStructure(string str)
        {
            if (str == "ROL")
                return true;
            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder builder1 = new StringBuilder();
            StringBuilder builder2 = new StringBuilder();
            char separator = '\r';

            // Each present segment gets a leading '\r', so the text starts with a separator and
            // ends without one: "\rROL...\rPRD..." when both are set, and empty when both are
            // null.
            if (roleProblemRole != null) builder1.Append(separator + roleProblemRole.ToString(fieldSeperator, encodingChars));
            if (providerDataProblemRole != null) builder1.Append(separator + providerDataProblemRole.ToString(fieldSeperator, encodingChars));

            return builder1.ToString();
        }
    }
}
