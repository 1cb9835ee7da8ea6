/*
 * Models an HL7 group made of an optional PTH segment followed by any number of VAR segments. The
 * constructors give the lines and delimiters to the inherited StructureParser. The overriding
 * Parser reads PTH from the head of the array, then collects the consecutive VAR lines into the
 * variancePathway array. StructureToString writes them back in the same order with each line
 * prefixed by '\r'. The static Contains and StartOfStructure answer, from a segment ID, whether it
 * belongs here and whether it begins a group.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using HL7.Description.Segments;
using HL7.Segments;

/// <summary>
/// Represents the HL7 message sturcture CQU_I19_PATHWAY. This structure is defined by
/// the following message definitions:
/// CQU_I19
/// UNKNOWN
/// </summary>
/// <remarks>
/// Generic HL7 Structure, custom classes should be derived from this class
/// </remarks>
namespace HL7.Structures
{
    public class CQU_I19_PATHWAY_Structure : Structure
    {
        private PTH_Segment pth;
        private VAR_Segment[] varSegments;

        /// <summary>
        /// Gets or sets the PTH-Pathway Segment
        /// </summary>
        public PTH_Segment pathway { get => pth; set => pth = value; }
        /// <summary>
        /// Gets or sets the VAR-Variance Pathway Segment
        /// </summary>
        public VAR_Segment[] variancePathway { get => varSegments; set => varSegments = value; }

        public CQU_I19_PATHWAY_Structure()
        {
        }

        public CQU_I19_PATHWAY_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public CQU_I19_PATHWAY_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int segmentIndex = 0;
            // Only the first three characters are compared, so the first element must exist and be
            // at least that long.
            string segmentId = segments[segmentIndex].Substring(0, 3);

            List<VAR_Segment> segmentListVAR_Segments = new List<VAR_Segment>();

            if (segmentId == "PTH")
            {
                pathway = new PTH_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                segmentId = (segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "");
            }
            // VAR lines are gathered only while they follow one another directly. For PTH, VAR,
            // VAR, PTH the loop takes two and stops at the second PTH, which this Parser leaves
            // unread.
            while (segmentId == "VAR")
            {
                {
                    segmentListVAR_Segments.Add(new VAR_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
                    // Once the index passes the end, the ID becomes "" and ends the loop.
                    segmentId = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
                }
            }

            // This is assigned even when the list is empty, giving a zero-length array rather than
            // null.
            variancePathway = segmentListVAR_Segments.ToArray();
        }

        public static bool Contains(string str)
        {
            if (str == "PTH")
                return true;
            if (str == "VAR")
                return true;
            return false;
        }

        public static bool StartOfStructure(string str)
        {
            if (str == "PTH")
                return true;
            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder builder1 = new StringBuilder();
            StringBuilder builder2 = new StringBuilder();
            char separator = '\r';

            if (pathway != null) builder1.Append(separator + pathway.ToString(fieldSeperator, encodingChars));
            // The null guard covers instances made by the parameterless constructor, where the
            // array was never assigned. A zero-length array from Parser adds nothing.
            if (variancePathway != null && variancePathway.Count() != 0)
            {
                foreach (VAR_Segment segment in variancePathway)
                {
                    builder2.Append(separator);
                    builder2.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                builder1.Append(builder2);
                builder2 = new StringBuilder();
            }

            return builder1.ToString();
        }
    }
}
