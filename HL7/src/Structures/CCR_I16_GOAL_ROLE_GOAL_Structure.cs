using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;


namespace HL7.Structures
{
    /// <summary>
    /// Structure Name: CCR_I16_GOAL_ROLE_GOAL
    /// Structure Description: Appointment Request
    /// </summary>
    public class CCR_I16_GOAL_ROLE_GOAL_Structure : Structure
    {
        private Segments.VAR_Segment[] var_varianceGoalRole;
        private CCR_I16_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure var_roleGoalObject;

        /// <summary>
        /// Structure Name: varianceGoalRole
        /// Structure Description: Variance
        /// Structure Usage: R
        /// Structure Cardinality: [0..*]
        /// </summary>
        public Segments.VAR_Segment[] varianceGoalRole { get { return var_varianceGoalRole; } set { var_varianceGoalRole = value; } }
        /// <summary>
        /// Structure Name: roleGoalObject
        /// Structure Description: Role Goal Object
        /// Structure Usage: R
        /// Structure Cardinality: [1..1]
        /// </summary>
        public CCR_I16_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure roleGoalObject { get { return var_roleGoalObject; } set { var_roleGoalObject = value; } }


        /// <summary>
        /// Structure Constructor
        /// </summary>
        public CCR_I16_GOAL_ROLE_GOAL_Structure(){}
        /// <summary>
        /// Structure Constructor
        /// </summary>
        /// <param name="segments"></param>
        public CCR_I16_GOAL_ROLE_GOAL_Structure(string[] segments)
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
        public CCR_I16_GOAL_ROLE_GOAL_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Each child structure and segment is parsed with the separators passed in, so one
            // message keeps one set of delimiters.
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
            // The array must hold at least one entry, and each entry must be at least three
            // characters long. Otherwise the indexing or Substring(0, 3) throws.
            int l = 0;
            string seg = segments[l].Substring(0, 3);
            List<VAR_Segment> varList = new List<VAR_Segment>();

            #region roleGoalObject Sturcture - A Class Object
            // The role goal object is read first, so any VAR segments that come before it are not
            // picked up by the loop below.
            if (CCR_I16_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure.Contains(seg))
            {
                List<string> segList_roleGoalObject = new List<string>();
                // Takes every leading segment that the nested structure claims and hands them over
                // as one block. Reading stops at the first segment it does not recognise.
                while (CCR_I16_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure.Contains(seg))
                {
                    segList_roleGoalObject.Add(segments[l++]);
                    if (l < segments.Length)
                        seg = segments[l].Substring(0, 3);
                    else
                    {
                        // An empty string matches no segment ID, so both this loop and the VAR
                        // loop below end once the input runs out.
                        seg = "";
                        break;
                    }
                }
                // The object is built only when at least one of its segments was found. Otherwise
                // roleGoalObject stays null.
                this.roleGoalObject = new CCR_I16_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure(segList_roleGoalObject.ToArray(), fieldSeperator, encodingChars);
            }
            #endregion
            #region varianceGoalRole Structure - A Segment Object
            // Collects consecutive VAR segments. A VAR segment that comes after some other segment
            // ends the run, and any segments left over are ignored without an error.
            while (seg == "VAR")
            {
                varList.Add(new VAR_Segment(segments[l], fieldSeperator, encodingChars));
                l++;
                seg = l < segments.Length ? segments[l].Substring(0, 3) : "";
            }
            // Always assigned, so the array is empty rather than null when no VAR segments are
            // present.
            this.varianceGoalRole = varList.ToArray();
            #endregion
        }

        /// <summary>
        /// This function checks if the str is a segment or a structure that this structure contains.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool Contains(string str)
        {
            // Reports whether a segment ID belongs anywhere inside this structure, either directly
            // or through the nested role goal object. It is used to decide how far a parent's
            // block reaches.
            if (str == "VAR")
                return true;
            else if (CCR_I16_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure.Contains(str))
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
            // Only the nested object can open this structure, which matches the parse order above.
            // A VAR segment on its own does not start a new group.
            if (CCR_I16_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure.StartOfStructure(str))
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
            // ASCII 13 (carriage return) is the segment separator in the output.
            char delimiter = (char)HL7Constants.ASCII_CR;

            #region roleGoalObject Structure
            // The nested object's text is appended as it is returned, with no separator added
            // here. Every VAR segment below gets its own leading carriage return.
            if (this.roleGoalObject != null)
                str.Append(this.roleGoalObject.ToString(fieldSeperator, encodingChars));
            #endregion

            #region varianceGoalRole Structure
            // A null array and an empty array both produce no output.
            if (this.varianceGoalRole != null && this.varianceGoalRole.Count() != 0)
            {
                foreach (VAR_Segment seg in varianceGoalRole)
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
