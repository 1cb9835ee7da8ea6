/*
 * Models one pathway group: an optional PTH segment followed by any number of VAR segments. Parser
 * reads them in that order with one index, and StructureToString writes them back the same way,
 * with a carriage return before each segment. Contains names the two tags of the group, and
 * StartOfStructure marks PTH as the tag that begins a new group.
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
    public class PGL_PC6_GOAL_PATHWAY_Structure : Structure
    {

        /// <summary>
        /// Stays null when the first segment is not PTH; the VAR segments are then still read from
        /// the start of the array.
        /// </summary>
        public PTH_Segment detailPathway
        {
            get;

            set;
        }
        public VAR_Segment[] variancePathway
        {
            get;

            set;
        }
        public PGL_PC6_GOAL_PATHWAY_Structure()
            : base()
        { }
        public PGL_PC6_GOAL_PATHWAY_Structure(string[] segments)
            : base()
        {
            // Uses the standard HL7 delimiters: '|' for fields, and '^', '~', '\', '&' for
            // component, repetition, escape and subcomponent.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        public PGL_PC6_GOAL_PATHWAY_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base()
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
        protected override void Parser(String[] segments, char fieldSeperator, char[] encodingChars)
        {
            int index = 0;
            // Throws if segments is empty or if its first entry is shorter than three characters.
            // Parsing stops at the first tag that is neither the expected PTH nor VAR, and later
            // segments are not read, so a PTH that comes after a VAR is ignored.
            String tmpStr = segments[index].Substring(0, 3);
            List<VAR_Segment> variancePathwayList = new List<VAR_Segment>();

            if (tmpStr == "PTH") /* first child structure - Segment */
            {
                detailPathway = new PTH_Segment(segments[index++], fieldSeperator, encodingChars);
                tmpStr = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
            }
            while (tmpStr == "VAR") /* Multi Children - Segment */
            {
                variancePathwayList.Add(new VAR_Segment(segments[index++], fieldSeperator, encodingChars));
                tmpStr = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
            }
            // Always an array after parsing, possibly empty; only the parameterless constructor
            // leaves it null.
            variancePathway = variancePathwayList.ToArray();
        }
        public static Boolean Contains(String str)
        {
            if (str == "PTH")
                return true;
            else if (str == "VAR")
                return true;
            else return false;
        }
        public static Boolean StartOfStructure(String str)
        {
            if (str == "PTH")
                return true;
            else return false;
        }
        protected override String StructureToString(char fieldSeperator, char[] encodingChars)
        {

            StringBuilder res = new StringBuilder();
            StringBuilder repeatField = new StringBuilder();
            // For a PTH and one VAR the result is '\rPTH…\rVAR…', which starts with the carriage
            // return and has none at the end.
            char lineFeed = '\r';


            /* first child structure - Segment */
            if (detailPathway != null)
            {
                res.Append(lineFeed + detailPathway.ToString(fieldSeperator, encodingChars));
            }


            /* Multi Children - Segment */
            if (variancePathway != null && variancePathway.Count() != 0)
            {
                foreach (VAR_Segment sub in variancePathway)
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
