/*
 * Parses and re-serializes a guarantor group: an optional GT1 segment followed by any number of
 * NTE note segments. Parser takes segments from index 0 and recognises each by its first three
 * characters. It stops at the first segment that fits neither step, so later segments are not
 * consumed. StructureToString writes GT1 and then every note, each led by a carriage return. The
 * static Contains and StartOfStructure report whether a segment name belongs to this group or
 * opens it.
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
    public class OPL_O37_GUARANTOR_Structure : Structure
    {
        public Segments.GT1_Segment guarantor { get; set; }
        public Segments.NTE_Segment[] notesAndCommentsForGuarantor { get; set; }

        public OPL_O37_GUARANTOR_Structure() { }

        public OPL_O37_GUARANTOR_Structure(string[] segments)
        {
            // Falls back to the standard HL7 delimiters: '|' for fields and ^ ~ \ & for
            // components, repetitions, escapes and subcomponents.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public OPL_O37_GUARANTOR_Structure(string[] segments, char fieldSeperator,
            char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator,
            char[] encodingChars)
        {
            int segmentCounter = 0;
            // Throws for an empty array or a first segment shorter than three characters, as
            // Substring(0, 3) has no length check.
            string segmentName = segments[segmentCounter].Substring(0, 3);

            var NTE_List = new List<Segments.NTE_Segment>();

            if (segmentName == "GT1")
            {
                guarantor = new Segments.GT1_Segment(segments[segmentCounter++], fieldSeperator, encodingChars);
                segmentName = segmentCounter < segments.Length ? segments[segmentCounter].Substring(0, 3) : "";
            }

            // Example: ["GT1|..", "NTE|a", "NTE|b", "IN1|.."] collects two notes and stops at IN1,
            // leaving it unread.
            while (segmentName == "NTE")
            {
                NTE_List.Add(new Segments.NTE_Segment(segments[segmentCounter++], fieldSeperator, encodingChars));
                segmentName = segmentCounter < segments.Length ? segments[segmentCounter].Substring(0, 3) : "";
            }

            // Always set after parsing, as an empty array when no NTE followed.
            notesAndCommentsForGuarantor = NTE_List.ToArray();
        }

        public static bool Contains(string str)
        {
            if (str == "GT1")
            {
                return true;
            }
            else if (str == "NTE")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only GT1 opens the group; NTE is recognised by Contains alone.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "GT1")
            {
                return true;
            }

            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder retVal = new StringBuilder();
            StringBuilder structureString = new StringBuilder();
            char segDelimiter = (char)HL7Constants.ASCII_CR;

            if (guarantor != null)
            {
                retVal.Append(segDelimiter + guarantor.ToString(fieldSeperator, encodingChars));
            }
            if (notesAndCommentsForGuarantor != null && notesAndCommentsForGuarantor.Count() != 0)
            {
                foreach (var item in notesAndCommentsForGuarantor)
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
