/*
 * Parses and rebuilds a PPT_PCL pathway role group made of an optional ROL segment followed by any
 * number of VAR segments. Parser reads them in that order from the segment array, and
 * StructureToString writes them back the same way, with a carriage return before each segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.Fields;

namespace HL7.Structures
{
    ///<summary>
    /// Segment Structure for PPT_PCL_PATIENT_PATHWAY_PATHWAY_ROLE v2.9.1
    ///</summary>
    public class PPT_PCL_PATIENT_PATHWAY_PATHWAY_ROLE_Structure : Structure
    {
        /// <summary>
        /// Null when the group has no leading ROL segment.
        /// </summary>
        ROL_Segment _rolePathway;
        VAR_Segment[] _varianceRole;

        public ROL_Segment rolePathway { get { return this._rolePathway; } set { this._rolePathway = value; } }
        public VAR_Segment[] varianceRole { get { return this._varianceRole; } set { this._varianceRole = value; } }

        public PPT_PCL_PATIENT_PATHWAY_PATHWAY_ROLE_Structure()
        {
        }
        public PPT_PCL_PATIENT_PATHWAY_PATHWAY_ROLE_Structure(string[] segments)
        {
            // Assume default delimiters.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public PPT_PCL_PATIENT_PATHWAY_PATHWAY_ROLE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int index = 0;
            // Needs a non-empty array whose first string has at least three characters.
            string segmentName = segments[index].Substring(0, 3);
            List<VAR_Segment> varianceRole_tmp = new List<VAR_Segment>();

            if (segmentName == "ROL") // Segment or Group starts here.
            {
                rolePathway = new ROL_Segment(segments[index++], fieldSeperator, encodingChars);
                segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }

            // Collects consecutive VAR segments. Reading stops at the first other name, so a
            // second ROL in the same array is not read here.
            while (segmentName == "VAR")
            {
                varianceRole_tmp.Add(new VAR_Segment(segments[index++], fieldSeperator, encodingChars));
                segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }


            // Empty rather than null when no VAR follows.
            this.varianceRole = varianceRole_tmp.ToArray();

            return;
        }

        new public static bool Contains(string str)
        {
            switch (str)
            {
                case "ROL": return true;
                case "VAR": return true;
                default: return false;
            }
        }
        /// <summary>
        /// Only ROL starts a group, so a parent splitting on it turns ROL,VAR,VAR,ROL into two
        /// groups: [ROL,VAR,VAR] and [ROL]. A VAR on its own still counts as part of a group
        /// through Contains.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            switch (str)
            {
                case "ROL": return true;
                default: return false;
            }
        }


        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder sb_child = new StringBuilder();
            char segDelin = '\r';

            if (rolePathway != null)
                sb.Append(segDelin + rolePathway.ToString(fieldSeperator, encodingChars));

            if (varianceRole != null && varianceRole.Count() > 0)
            {
                foreach (VAR_Segment seg in varianceRole)
                {
                    sb_child.Append(segDelin);
                    sb_child.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb_child);
                sb_child = new StringBuilder();
            }

            return sb.ToString();
        }
    }
}
