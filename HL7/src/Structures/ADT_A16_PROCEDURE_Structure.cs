using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;


namespace HL7.Structures
{
    /// <summary>
    /// Structure Name: ADT_A16_PROCEDURE
    /// Structure Description: PROCEDURE
    /// </summary>
    public class ADT_A16_PROCEDURE_Structure : Structure
    {
        private Segments.PR1_Segment var_procedures;
        private Segments.ROL_Segment[] var_role;

        /// <summary>
        /// Structure Name: procedures
        /// Structure Description: Procedures
        /// Structure Usage: R
        /// Structure Cardinality: [1..1]
        /// </summary>
        public Segments.PR1_Segment procedures { get { return var_procedures; } set { var_procedures = value; } }
        /// <summary>
        /// Structure Name: role
        /// Structure Description: Role
        /// Structure Usage: R
        /// Structure Cardinality: [0..*]
        /// </summary>
        public Segments.ROL_Segment[] role { get { return var_role; } set { var_role = value; } }


        /// <summary>
        /// Structure Constructor
        /// </summary>
        public ADT_A16_PROCEDURE_Structure(){}
        /// <summary>
        /// Structure Constructor
        /// </summary>
        /// <param name="segments"></param>
        public ADT_A16_PROCEDURE_Structure(string[] segments)
        {
            // Uses the default separators: '|' between fields, then '^', '~', '\' and '&' as the
            // encoding characters.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        /// <summary>
        /// Structure Constructor
        /// </summary>
        /// <param name="segments"></param>
        /// <param name="fieldSeperator"></param>
        /// <param name="encodingChars"></param>
        public ADT_A16_PROCEDURE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Structure parser
        /// </summary>
        /// <param name="segments"></param>
        /// <param name="fieldSeperator"></param>
        /// <param name="encodingChars"></param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // The array must be non-empty, and each entry that is read must be at least three
            // characters long.
            int l = 0;
            string seg = segments[l].Substring(0, 3);
            List<ROL_Segment> rolList = new List<ROL_Segment>();

            #region procedures Structure - A Segment Object
            // PR1 is optional here. Without it, procedures stays null and parsing goes straight to
            // ROL.
            if (seg == "PR1")
            {
                this.procedures = new PR1_Segment(segments[l], fieldSeperator, encodingChars);
                l++;
                seg = l < segments.Length ? segments[l].Substring(0, 3) : "";
            }
            #endregion
            #region role Structure - A Segment Object
            // Collects consecutive ROL segments and stops at the first other ID, or at the end of
            // the input.
            while (seg == "ROL")
            {
                rolList.Add(new ROL_Segment(segments[l], fieldSeperator, encodingChars));
                l++;
                seg = l < segments.Length ? segments[l].Substring(0, 3) : "";
            }
            // Always assigned, so role is an empty array rather than null when no ROL segments
            // follow.
            this.role = rolList.ToArray();
            #endregion
        }

        /// <summary>
        /// This function checks if the str is a segment or a structure that this structure contains.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool Contains(string str)
        {
            // PR1 and ROL are the only IDs this structure accepts. A parent uses this to decide
            // where the block ends.
            if (str == "PR1")
                return true;
            if (str == "ROL")
                return true;
            else
                return false;
        }

        /// <summary>
        /// This function checks if the str is the start of the structure.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool StartOfStructure(string str)
        {
            // Only PR1 opens a new procedure group. A ROL segment continues the current group.
            if (str == "PR1")
                return true;

            else
                return false;
        }
        /// <summary>
        /// Structure To String Function
        /// </summary>
        /// <param name="fieldSeperator"></param>
        /// <param name="encodingChars"></param>
        /// <returns></returns>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder str = new StringBuilder();
            StringBuilder tempStr = new StringBuilder();
            // ASCII 13 (carriage return) is written before each segment, so the output begins with
            // a carriage return.
            char delimiter = (char)HL7Constants.ASCII_CR;

            #region procedures Structure
            if (this.procedures != null)
                str.Append(delimiter + this.procedures.ToString(fieldSeperator, encodingChars));
            #endregion

            #region role Structure
            // A null role array and an empty one both produce no output.
            if (this.role != null && this.role.Count() != 0)
            {
                foreach (ROL_Segment seg in role)
                {
                    tempStr.Append(delimiter);
                    tempStr.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            #endregion

            return str.ToString();
        }
    }
}
