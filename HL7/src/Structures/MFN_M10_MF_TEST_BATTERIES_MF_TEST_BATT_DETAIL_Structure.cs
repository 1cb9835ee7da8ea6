/*
 * Holds an HL7 group with an optional OM5 segment and any number of following OM4 segments. The
 * constructors forward segment strings and delimiters to the inherited StructureParser. The
 * overriding Parser walks an index that reads OM5 once, then reads each consecutive OM4 into a
 * list stored as an array. StructureToString rebuilds the text in the same order, with each
 * segment preceded by '\r'. The static Contains and StartOfStructure report whether an ID belongs
 * to the group and whether it begins one.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using HL7.Description.Segments;
using HL7.Segments;

/// <summary>
/// Represents the HL7 message sturcture MFN_M10_MF_TEST_BATTERIES_MF_TEST_BATT_DETAIL. This structure is defined by
/// the following message definitions:
/// MFN_Mxx
/// UNKNOWN
/// </summary>
/// <remarks>
/// Generic HL7 Structure, custom classes should be derived from this class
/// </remarks>
namespace HL7.Structures
{
    public class MFN_M10_MF_TEST_BATTERIES_MF_TEST_BATT_DETAIL_Structure : Structure
    {
        private OM5_Segment om5;
        /// <summary>
        /// Parser always assigns this, as an empty array when no OM4 follows; only an instance from
        /// the parameterless constructor leaves it null.
        /// </summary>
        private OM4_Segment[] om4Segments;

        /// <summary>
        /// Gets or sets the OM5-Observation Batteries Segment
        /// </summary>
        public OM5_Segment observationBatteries { get => om5; set => om5 = value; }
        /// <summary>
        /// Gets or sets the OM4-Observations That Require Specimens Segment
        /// </summary>
        public OM4_Segment[] observationsThatRequireSpecimens { get => om4Segments; set => om4Segments = value; }

        public MFN_M10_MF_TEST_BATTERIES_MF_TEST_BATT_DETAIL_Structure()
        {
        }

        public MFN_M10_MF_TEST_BATTERIES_MF_TEST_BATT_DETAIL_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        
        
        public MFN_M10_MF_TEST_BATTERIES_MF_TEST_BATT_DETAIL_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int segmentIndex = 0;
            // The first string must exist and have at least three characters for the ID to be cut.
            string segmentId = segments[segmentIndex].Substring(0, 3);

            List<OM4_Segment> segmentListOM4Segments = new List<OM4_Segment>();

            if (segmentId == "OM5")
            {
                observationBatteries = new OM5_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                segmentId = (segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "");
            }
            // Collection stops at the first line whose ID is not OM4. For OM5, OM4, OM4, OM5, two
            // OM4 segments are taken and the final OM5 stays unread by this Parser.
            while (segmentId == "OM4")
            {
                {
                    segmentListOM4Segments.Add(new OM4_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
                    segmentId = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
                }
            }

            // Assigned unconditionally, so a group with no OM4 lines ends with a zero-length
            // array.
            observationsThatRequireSpecimens = segmentListOM4Segments.ToArray();
        }

        public static bool Contains(string str)
        {
            if (str == "OM5")
                return true;
            if (str == "OM4")
                return true;
            return false;
        }

        /// <summary>
        /// Only OM5 opens a group, so a longer list of these groups splits at each OM5 while OM4
        /// lines stay with the group before them.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "OM5")
                return true;
            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder builder1 = new StringBuilder();
            StringBuilder builder2 = new StringBuilder();
            char separator = '\r';

            if (observationBatteries != null) builder1.Append(separator + observationBatteries.ToString(fieldSeperator, encodingChars));
            // Skipping null or empty arrays means no stray separator is written. For OM5 plus one
            // OM4 the result is "\rOM5...\rOM4...".
            if (observationsThatRequireSpecimens != null && observationsThatRequireSpecimens.Count() != 0)
            {
                foreach (OM4_Segment segment in observationsThatRequireSpecimens)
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
