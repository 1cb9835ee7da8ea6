/*
 * Parses and re-serializes one clinical-study schedule group of a master file message: an optional
 * MFE, then an optional CM0, then any number of CM2 segments. Parser consumes the segment array
 * from index 0 in that order and recognises each segment by its first three characters. It stops
 * at the first segment that does not fit, and later segments are not read. StructureToString
 * writes the set members back in the same order. The static Contains and StartOfStructure tell a
 * caller whether a segment name belongs to this group or opens it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using HL7.Fields;
using HL7.FieldTypes;
using HL7.Segments;

namespace HL7.Structures
{
    public class MFN_M07_MF_CLIN_STUDY_SCHED_Structure : Structure
    {
        public Segments.MFE_Segment masterFileEntry { get; set; }
        public Segments.CM0_Segment clinicalStudyMaster { get; set; }
        public Segments.CM2_Segment[] clinicalStudySchedule { get; set; }

        public MFN_M07_MF_CLIN_STUDY_SCHED_Structure() { }

        public MFN_M07_MF_CLIN_STUDY_SCHED_Structure(string[] segments)
        {
            // With no delimiters given, the standard HL7 set is used: '|' for fields and ^ ~ \ &
            // for components, repetitions, escapes and subcomponents.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public MFN_M07_MF_CLIN_STUDY_SCHED_Structure(string[] segments, char fieldSeperator,
            char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator,
            char[] encodingChars)
        {
            int segmentCounter = 0;
            // Throws for an empty array or a first segment shorter than three characters, because
            // Substring(0, 3) is taken without a length check.
            string segmentName = segments[segmentCounter].Substring(0, 3);

            var CM2_List = new List<Segments.CM2_Segment>();

            if (segmentName == "MFE")
            {
                masterFileEntry = new Segments.MFE_Segment(segments[segmentCounter++], fieldSeperator, encodingChars);
                segmentName = segmentCounter < segments.Length ? segments[segmentCounter].Substring(0, 3) : "";
            }
            // Checked whether or not MFE was found, so a group that opens with CM0 still fills
            // clinicalStudyMaster and leaves masterFileEntry null.
            if (segmentName == "CM0")
            {
                clinicalStudyMaster = new Segments.CM0_Segment(segments[segmentCounter++], fieldSeperator, encodingChars);
                segmentName = segmentCounter < segments.Length ? segments[segmentCounter].Substring(0, 3) : "";
            }
            // Example: ["MFE|..", "CM2|a", "CM2|b"] skips CM0, takes both CM2 segments and ends
            // when the counter reaches 3 and the name becomes empty.
            while (segmentName == "CM2")
            {
                CM2_List.Add(new Segments.CM2_Segment(segments[segmentCounter++], fieldSeperator, encodingChars));
                segmentName = segmentCounter < segments.Length ? segments[segmentCounter].Substring(0, 3) : "";
            }

            // Set unconditionally, so after parsing this is an empty array, not null, when no CM2
            // followed.
            clinicalStudySchedule = CM2_List.ToArray();
        }

        /// <summary>
        /// Exact, case-sensitive comparison against the three names Parser accepts; null or any
        /// other string gives false.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "MFE")
            {
                return true;
            }
            else if (str == "CM0")
            {
                return true;
            }
            else if (str == "CM2")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only MFE marks the start of a group; CM0 and CM2 are recognised by Contains alone.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "MFE")
            {
                return true;
            }

            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder retVal = new StringBuilder();
            StringBuilder structureString = new StringBuilder();
            // Each segment is prefixed with a carriage return, so the output starts with CR and
            // has no trailing one; an unset group yields an empty string.
            char segDelimiter = (char)HL7Constants.ASCII_CR;

            if (masterFileEntry != null)
            {
                retVal.Append(segDelimiter + masterFileEntry.ToString(fieldSeperator, encodingChars));
            }
            if (clinicalStudyMaster != null)
            {
                retVal.Append(segDelimiter + clinicalStudyMaster.ToString(fieldSeperator, encodingChars));
            }
            if (clinicalStudySchedule != null && clinicalStudySchedule.Count() != 0)
            {
                foreach (var item in clinicalStudySchedule)
                {
                    structureString.Append(segDelimiter);
                    structureString.Append(item.ToString(fieldSeperator, encodingChars));
                }
            }
            retVal.Append(structureString);
            structureString = new StringBuilder();

            return retVal.ToString();
        }
    }
}
