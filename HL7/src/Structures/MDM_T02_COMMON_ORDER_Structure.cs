/*
 * Parses and serializes an HL7 order group laid out as an ORC segment, zero or more nested timing
 * groups, an OBR segment and a run of NTE segments. The constructors pass the segment strings and
 * delimiters to the inherited StructureParser. The overriding Parser moves one index through the
 * segments in that fixed order. Timing lines are not parsed here: they are cut into sub-arrays
 * with MDM_T02_COMMON_ORDER_TIMING_Structure.Contains and StartOfStructure, and each sub-array
 * builds one nested structure. StructureToString writes the parts back in the same order as
 * parsing.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using HL7.Description.Segments;
using HL7.Segments;

/// <summary>
/// Represents the HL7 message sturcture MDM_T02_COMMON_ORDER. This structure is defined by
/// the following message definitions:
/// MDM_T02
/// MDM_Tyy
/// </summary>
/// <remarks>
/// Generic HL7 Structure, custom classes should be derived from this class
/// </remarks>
namespace HL7.Structures
{
    public class MDM_T02_COMMON_ORDER_Structure : Structure
    {
        private ORC_Segment orc;
        private OBR_Segment obr;
        private NTE_Segment[] nteSegments;
        /// <summary>
        /// Holds one entry per timing group found between ORC and OBR; Parser always assigns it,
        /// possibly as an empty array.
        /// </summary>
        private MDM_T02_COMMON_ORDER_TIMING_Structure[] timing_Structure;

        /// <summary>
        /// Gets or sets the ORC-Common Order Segment
        /// </summary>
        public ORC_Segment commonOrderSegment { get => orc; set => orc = value; }
        /// <summary>
        /// Gets or sets the OBR-Observation Request Segment
        /// </summary>
        public OBR_Segment observationRequestSegment { get => obr; set => obr = value; }
        /// <summary>
        /// Gets or sets the NTE-Notes and Comments Segment
        /// </summary>
        public NTE_Segment[] notesAndCommentsAboutTheObr { get => nteSegments; set => nteSegments = value; }
        /// <summary>
        /// Gets or sets the Timing Structure
        /// </summary>
        public MDM_T02_COMMON_ORDER_TIMING_Structure[] timing { get => timing_Structure; set => timing_Structure = value; }

        public MDM_T02_COMMON_ORDER_Structure()
        {
        }

        public MDM_T02_COMMON_ORDER_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public MDM_T02_COMMON_ORDER_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int segmentIndex = 0;
            // Requires a non-empty array whose first line has at least three characters.
            string segmentId = segments[segmentIndex].Substring(0, 3);

            List<NTE_Segment> segmentListNTE_Segments = new List<NTE_Segment>();
            List<MDM_T02_COMMON_ORDER_TIMING_Structure> segmentList_MDM_T02_COMMON_ORDER_TIMING_Structures = new List<MDM_T02_COMMON_ORDER_TIMING_Structure>();

            if (segmentId == "ORC")
            {
                commonOrderSegment = new ORC_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                segmentId = (segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "");
            }

            // Grouping happens only if the line after ORC is a timing ID, or the first line when
            // ORC is absent. Otherwise no timing structure is built and the timing array ends
            // empty.
            if (MDM_T02_COMMON_ORDER_TIMING_Structure.Contains(segmentId))
            {
                List<string> segTiming = new List<string>();

                while (MDM_T02_COMMON_ORDER_TIMING_Structure.Contains(segmentId))
                {
                    // A start ID closes the group collected so far, but only if that group holds
                    // lines, so the first group opens even when its first line is not a start ID.
                    // With start ID A and member ID B, the sequence A, B, A, OBR yields the groups
                    // [A, B] and [A].
                    if (MDM_T02_COMMON_ORDER_TIMING_Structure.StartOfStructure(segmentId) && segTiming.Count > 0)
                    {
                        segmentList_MDM_T02_COMMON_ORDER_TIMING_Structures.Add(new MDM_T02_COMMON_ORDER_TIMING_Structure(segTiming.ToArray(), fieldSeperator, encodingChars));
                        segTiming = new List<string>();
                    }
                    segTiming.Add(segments[segmentIndex++]);
                    // Reaching the end of the array sets the ID to "" and breaks. The last group
                    // is still flushed below, and the OBR and NTE checks then find nothing.
                    if (segmentIndex < segments.Length) segmentId = segments[segmentIndex].Substring(0, 3);
                    else
                    {
                        segmentId = "";
                        break;
                    }
                }

                // Flushes the final group, which is never empty because the loop body ran at least
                // once.
                segmentList_MDM_T02_COMMON_ORDER_TIMING_Structures.Add(new MDM_T02_COMMON_ORDER_TIMING_Structure(segTiming.ToArray(), fieldSeperator, encodingChars));
            }

            if (segmentId == "OBR")
            {
                observationRequestSegment = new OBR_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                segmentId = (segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "");
            }
            while (segmentId == "NTE")
            {
                {
                    segmentListNTE_Segments.Add(new NTE_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
                    segmentId = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
                }
            }

            // Both arrays are assigned whether or not any lines matched, so after parsing neither
            // is null.
            notesAndCommentsAboutTheObr = segmentListNTE_Segments.ToArray();

            timing = segmentList_MDM_T02_COMMON_ORDER_TIMING_Structures.ToArray();
        }

        public static bool Contains(string str)
        {
            if (str == "ORC")
                return true;
            if (str == "OBR")
                return true;
            if (str == "NTE")
                return true;
            // Also accepts every ID the timing group accepts, so a caller grouping lines for this
            // order keeps the timing lines inside it.
            if (MDM_T02_COMMON_ORDER_TIMING_Structure.Contains(str))
                return true;
            return false;
        }

        public static bool StartOfStructure(string str)
        {
            if (str == "ORC")
                return true;
            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder builder1 = new StringBuilder();
            StringBuilder builder2 = new StringBuilder();
            char separator = '\r';

            if (commonOrderSegment != null) builder1.Append(separator + commonOrderSegment.ToString(fieldSeperator, encodingChars));
            if (timing != null && timing.Count() != 0)
            {
                foreach (MDM_T02_COMMON_ORDER_TIMING_Structure segment in timing)
                {
                    // Unlike the plain segments, no '\r' is prepended here; the nested structure's
                    // ToString output is appended exactly as returned.
                    builder2.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                builder1.Append(builder2);
                builder2 = new StringBuilder();
            }
            if (observationRequestSegment != null) builder1.Append(separator + observationRequestSegment.ToString(fieldSeperator, encodingChars));
            if (notesAndCommentsAboutTheObr != null && notesAndCommentsAboutTheObr.Count() != 0)
            {
                foreach (NTE_Segment segment in notesAndCommentsAboutTheObr)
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
