/*
 * Models a problem-role group: an optional ROL segment followed by any number of VAR segments.
 * Parser reads them in that order with one index, and StructureToString writes them back the same
 * way, with a carriage return before each segment. Contains lists ROL and VAR, and
 * StartOfStructure marks ROL as the tag that begins a new group.
 */
using HL7;
using HL7.Segments;
using HL7.Fields;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    public class PRR_PC5_PATIENT_PROBLEM_PROBLEM_ROLE_Structure : Structure
    {

        public ROL_Segment roleProblem
        {
            get;

            set;
        }
        /// <summary>
        /// An array after parsing, empty when no VAR follows; it is null only when the object was
        /// built with the parameterless constructor.
        /// </summary>
        public VAR_Segment[] varianceRole
        {
            get;

            set;
        }
        public PRR_PC5_PATIENT_PROBLEM_PROBLEM_ROLE_Structure()
            : base()
        { }
        public PRR_PC5_PATIENT_PROBLEM_PROBLEM_ROLE_Structure(string[] segments)
            : base()
        {
            // Uses the standard HL7 delimiters: '|' for fields, and '^', '~', '\', '&' for the
            // encoding characters.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        public PRR_PC5_PATIENT_PROBLEM_PROBLEM_ROLE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base()
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
        protected override void Parser(String[] segments, char fieldSeperator, char[] encodingChars)
        {
            int index = 0;
            // Needs a non-empty array whose examined entries have at least three characters each.
            // Parsing ends at the first tag other than the expected ROL or VAR, so a ROL after a
            // VAR, or any other segment, is left unread.
            String tmpStr = segments[index].Substring(0, 3);
            List<VAR_Segment> varianceRoleList = new List<VAR_Segment>();

            if (tmpStr == "ROL") /* first child structure - Segment */
            {
                roleProblem = new ROL_Segment(segments[index++], fieldSeperator, encodingChars);
                tmpStr = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
            }
            while (tmpStr == "VAR") /* Multi Children - Segment */
            {
                varianceRoleList.Add(new VAR_Segment(segments[index++], fieldSeperator, encodingChars));
                tmpStr = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
            }
            varianceRole = varianceRoleList.ToArray();
        }
        public static Boolean Contains(String str)
        {
            if (str == "ROL")
                return true;
            else if (str == "VAR")
                return true;
            else return false;
        }
        /// <summary>
        /// Only ROL is a start tag. When split the way the other parsers here split their children,
        /// the tags ROL, VAR, ROL make two groups: [ROL, VAR] and [ROL].
        /// </summary>
        public static Boolean StartOfStructure(String str)
        {
            if (str == "ROL")
                return true;
            else return false;
        }
        protected override String StructureToString(char fieldSeperator, char[] encodingChars)
        {

            StringBuilder res = new StringBuilder();
            StringBuilder repeatField = new StringBuilder();
            // A ROL and two VAR segments give '\rROL…\rVAR…\rVAR…'; a group with neither gives an
            // empty string.
            char lineFeed = '\r';


            /* first child structure - Segment */
            if (roleProblem != null)
            {
                res.Append(lineFeed + roleProblem.ToString(fieldSeperator, encodingChars));
            }


            /* Multi Children - Segment */
            if (varianceRole != null && varianceRole.Count() != 0)
            {
                foreach (VAR_Segment sub in varianceRole)
                {
                    repeatField.Append(lineFeed);
                    repeatField.Append(sub.ToString(fieldSeperator, encodingChars));
                }
                res.Append(repeatField);
                repeatField = new StringBuilder();
            }
            return res.ToString();
        }
    }

}
