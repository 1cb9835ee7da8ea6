/*
 * Models a pathway-role group of a PPP_PCB message: an optional ROL segment followed by any number
 * of VAR segments. The constructors hand the raw segment strings to the inherited StructureParser.
 * The Parser override consumes them in that order, and StructureToString writes them back the same
 * way, with a carriage return before each segment. Contains and StartOfStructure tell a grouping
 * parser that ROL and VAR belong here and that ROL opens a new instance.
 */
using HL7.Fields;
using HL7.Segments;
using HL7.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{

    /// <summary>
    /// PPP_PCB_PATHWAY_PATHWAY_ROLE Structure sequentially lists all required (R) and optional (*) components. 
    /// In addition, those conditional (C) on the value of another element are similarly listed. 
    /// 
    /// Structures - PGL_PC6 All Segments - PPP_PCB
    /// </summary>
    public class PPP_PCB_PATHWAY_PATHWAY_ROLE_Structure : Structure
    {



        #region Constructors

        public PPP_PCB_PATHWAY_PATHWAY_ROLE_Structure()
        {
        }

        /// <summary>
        /// Uses the default separators: '|' for fields and '^', '~', '\\', '&amp;' as the encoding
        /// characters, in that order.
        /// </summary>
        public PPP_PCB_PATHWAY_PATHWAY_ROLE_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public PPP_PCB_PATHWAY_PATHWAY_ROLE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }


        #endregion


        #region Properties

        private ROL_Segment _rolePathway;
        private VAR_Segment[] _varianceRole;


        /// <returns>This field maps to the first occurance of ROL segment</returns>
        public ROL_Segment rolePathway
        {
            get { return _rolePathway; }
            set { _rolePathway = value; }
        }

        /// <returns>This field maps to the 0 or more occruances of VAR segment</returns>
        public VAR_Segment[] varianceRole
        {
            get { return _varianceRole; }
            set { _varianceRole = value; }
        }

        #endregion

        /// <summary>
        /// The first entry must exist and be at least three characters long, or the indexing or
        /// Substring call throws. A missing ROL leaves rolePathway null, but VARs are still
        /// collected. For example, [VAR, VAR] yields a null role and two variances. Parsing stops
        /// at the first name that is neither ROL in first position nor VAR, and the rest of the
        /// array is ignored.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int count = 0;
            string segmentName = segments[count].Substring(0, 3);
            List<VAR_Segment> varianceRoleTemp = new List<VAR_Segment>();


            if (segmentName == "ROL")
            {
                rolePathway = new ROL_Segment(segments[count++], fieldSeperator, encodingChars);
                // Reads the next name, or an empty string once the array is exhausted, so the VAR
                // loop ends cleanly.
                segmentName = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
            }

            while (segmentName == "VAR")
            {
                varianceRoleTemp.Add(new VAR_Segment(segments[count++], fieldSeperator, encodingChars));
                segmentName = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
            }
            // The array is assigned even when empty, so varianceRole is non-null after parsing.
            varianceRole = varianceRoleTemp.ToArray();
        }

        public static bool Contains(string str)
        {
            if (str == "ROL") return true;
            else
                if (str == "VAR") return true;
                else
                    return false;
        }

        /// <summary>
        /// Only ROL starts a new instance, so a run like ROL, VAR, ROL splits into two groups when
        /// a grouping parser uses this check.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "ROL") return true;
            else
                return false;
        }

        /// <summary>
        /// Writes the ROL, if set, then each VAR, each prefixed with '\r'. A structure with no
        /// segments yields an empty string.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder retValue = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            const char Cr = '\r';


            if (rolePathway != null)
            {
                retValue.Append(Cr + rolePathway.ToString(fieldSeperator, encodingChars));
            }

            if (varianceRole != null && varianceRole.Count() != 0)
            {
                foreach (VAR_Segment segment in varianceRole)
                {
                    temp.Append(Cr);
                    temp.Append(segment.ToString(fieldSeperator, encodingChars));
                }

                retValue.Append(temp);
                temp = new StringBuilder();
            }


            return retValue.ToString();
        }
    }
}
