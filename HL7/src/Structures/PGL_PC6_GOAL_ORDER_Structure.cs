using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    /// <summary>
    /// Holds one goal order: an ORC segment followed by at most one order detail subgroup.
    /// </summary>
    public class PGL_PC6_GOAL_ORDER_Structure : Structure
    {
        
        /// <summary>
        /// Accessor for commonOrder:ORC_Segment, required
        /// </summary>
        public global::HL7.Segments.ORC_Segment commonOrder { get; set; }

        /// <summary>
        /// Accessor for orderDetail:PGL_PC6_GOAL_ORDER_ORDER_DETAIL_Structure, optional
        /// </summary>
        public PGL_PC6_GOAL_ORDER_ORDER_DETAIL_Structure orderDetail { get; set; }
        

        /// <summary>
        /// Default constructor
        /// </summary>
        public PGL_PC6_GOAL_ORDER_Structure() {}

        /// <summary>
        /// Takes the segments in a message and parses them into this structure
        /// Default field seperator '|' and encoding characters '^~\&'
        /// </summary>
        /// <param name="segments"></param>
        public PGL_PC6_GOAL_ORDER_Structure(string[] segments)
        {
            this.StructureParser(segments, '|', new char[4] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Takes the segments in a message and parses them into this structure
        /// </summary>
        /// <param name="segments"></param>
        /// <param name="fieldSeperator"></param>
        public PGL_PC6_GOAL_ORDER_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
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
            // an empty array, throws.
            string str = segments[i].Substring(0, 3);

            // If the first segment is not ORC, commonOrder stays null and detail parsing starts at
            // the first segment.
            if (str == "ORC") { commonOrder = new global::HL7.Segments.ORC_Segment(segments[i++], fieldSeperator, encodingChars); str = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            
            // All following segments accepted by the detail subgroup go into a single instance.
            // There is no start-id split here, because the detail is not repeating.
            if (PGL_PC6_GOAL_ORDER_ORDER_DETAIL_Structure.Contains(str))
            {
                List<string> tmp = new List<string>();
                while (PGL_PC6_GOAL_ORDER_ORDER_DETAIL_Structure.Contains(str))
                {
                    tmp.Add(segments[i++]);
                    // Collection stops at the first id the detail subgroup does not accept, or at
                    // the end of the array.
                    if (i < segments.Length) { str = segments[i].Substring(0, 3); } else { str = ""; break; }
                }
                orderDetail = new PGL_PC6_GOAL_ORDER_ORDER_DETAIL_Structure(tmp.ToArray(), fieldSeperator, encodingChars);
            }
        }

        /// <summary>
        /// Method for testing whether the message contains this structure
        /// Generated from parameter: commonOrder:ORC_Segment
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool Contains(string str)
        {
            if (str == "ORC") return true;
            if (PGL_PC6_GOAL_ORDER_ORDER_DETAIL_Structure.Contains(str)) return true;
            return false;
        }

        /// <summary>
        /// Method for testing whether this is the START of the message
        /// Generated from parameter: commonOrder:ORC_Segment
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool StartOfStructure(string str)
        {
            if (str == "ORC") return true;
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
            
            if (commonOrder != null) {  sb.Append(segdelimitor + commonOrder.ToString(fieldSeperator, encodingChars)); }

            // The detail string already carries its own leading '\r', so none is added here.
            if (orderDetail != null) { sb.Append(orderDetail.ToString(fieldSeperator, encodingChars)); }

            return sb.ToString();
        }
    }
}
