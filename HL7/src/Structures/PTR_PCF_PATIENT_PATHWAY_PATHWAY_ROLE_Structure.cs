using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    /// <summary>
    /// Holds one pathway role group: a ROL segment followed by any number of VAR segments.
    /// </summary>
    public class PTR_PCF_PATIENT_PATHWAY_PATHWAY_ROLE_Structure : Structure
    {
        
        /// <summary>
        /// Accessor for rolePathway:ROL_Segment, required
        /// </summary>
        public global::HL7.Segments.ROL_Segment rolePathway { get; set; }

        /// <summary>
        /// Accessor for varianceRole:VAR_Segment, optional, repeating
        /// </summary>
        public global::HL7.Segments.VAR_Segment[] varianceRole { get; set; }
        

        /// <summary>
        /// Default constructor
        /// </summary>
        public PTR_PCF_PATIENT_PATHWAY_PATHWAY_ROLE_Structure() {}

        /// <summary>
        /// Takes the segments in a message and parses them into this structure
        /// Default field seperator '|' and encoding characters '^~\&'
        /// </summary>
        /// <param name="segments"></param>
        public PTR_PCF_PATIENT_PATHWAY_PATHWAY_ROLE_Structure(string[] segments)
        {
            this.StructureParser(segments, '|', new char[4] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Takes the segments in a message and parses them into this structure
        /// </summary>
        /// <param name="segments"></param>
        /// <param name="fieldSeperator"></param>
        public PTR_PCF_PATIENT_PATHWAY_PATHWAY_ROLE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Takes the segments in a message and parses them into this structure
        /// </summary>
        /// <param name="segments"></param>
        /// <param name="fieldSeperator"></param>
        /// <returns></returns>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // The id is the first three characters, so a segment shorter than three characters, or
            // an empty array, throws here.
            string str = segments[i].Substring(0, 3);

            List<global::HL7.Segments.VAR_Segment> lstvarianceRole = new List<global::HL7.Segments.VAR_Segment>();

            // If the first segment is not ROL, rolePathway stays null and VAR segments are still
            // read from the start.
            if (str == "ROL") { rolePathway = new global::HL7.Segments.ROL_Segment(segments[i++], fieldSeperator, encodingChars); str = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            
            // Reading stops at the first segment that is not VAR. Any remaining segments in the
            // array are ignored.
            while (str == "VAR") { lstvarianceRole.Add(new global::HL7.Segments.VAR_Segment(segments[i++], fieldSeperator, encodingChars)); str = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            
            varianceRole = lstvarianceRole.ToArray();
        }

        /// <summary>
        /// Method for testing whether the message contains this structure
        /// Generated from parameter: rolePathway:ROL_Segment
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool Contains(string str)
        {
            if (str == "ROL") return true;
            if (str == "VAR") return true;
            return false;
        }

        /// <summary>
        /// Method for testing whether this is the START of the message
        /// Generated from parameter: rolePathway:ROL_Segment
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool StartOfStructure(string str)
        {
            if (str == "ROL") return true;
            return false;
        }

        /// <summary>
        /// Converts the structure back into an HL7 string
        /// </summary>
        /// <param name="fieldSeperator"></param>
        /// <param name="encodingChars"></param>
        /// <returns></returns>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder sbgroups = new StringBuilder();
            char segdelimitor = '\r';
            
            if (rolePathway != null) {  sb.Append(segdelimitor + rolePathway.ToString(fieldSeperator, encodingChars)); }

            if (varianceRole != null && varianceRole.Count() != 0)
            {
                foreach (var seg in varianceRole)
                {
                    sbgroups.Append(segdelimitor);
                    sbgroups.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sbgroups);
                sbgroups = new StringBuilder();
            }

            return sb.ToString();
        }
    }
}
