/*
 * Parses and re-serializes one order-timing group: a single optional TQ1 segment followed by any
 * number of TQ2 segments. The constructors pass the raw segment strings and delimiters to the base
 * StructureParser. Parser walks the array from index 0, matching each segment by its first three
 * characters in that fixed order, and stops at the first name that fits neither step.
 * StructureToString writes the set members back in the same order, and the static Contains and
 * StartOfStructure test a segment name against this group.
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
    public class MDM_T01_COMMON_ORDER_TIMING_Structure : Structure
    {
        public Segments.TQ1_Segment timingQuantity { get; set; }
        public Segments.TQ2_Segment[] timingQuantityOrderSequence { get; set; }

        public MDM_T01_COMMON_ORDER_TIMING_Structure() { }

        public MDM_T01_COMMON_ORDER_TIMING_Structure(string[] segments)
        {
            // Uses the standard HL7 delimiters: '|' between fields, and ^ ~ \ & as the component,
            // repetition, escape and subcomponent characters.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public MDM_T01_COMMON_ORDER_TIMING_Structure(string[] segments, char fieldSeperator,
            char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator,
            char[] encodingChars)
        {
            int segmentCounter = 0;
            // Substring(0, 3) is taken without a length check, so an empty array or a first
            // segment shorter than three characters throws here.
            string segmentName = segments[segmentCounter].Substring(0, 3);

            var TQ2_List = new List<Segments.TQ2_Segment>();

            if (segmentName == "TQ1")
            {
                timingQuantity = new Segments.TQ1_Segment(segments[segmentCounter++], fieldSeperator, encodingChars);
                // Once the array is used up the name becomes empty, which ends the TQ2 loop
                // instead of indexing past the last segment.
                segmentName = segmentCounter < segments.Length ? segments[segmentCounter].Substring(0, 3) : "";
            }
            // Example: for ["TQ1|x", "TQ2|a", "TQ2|b", "NTE|n"] this loop takes indices 1 and 2
            // and stops at NTE, which stays unread.
            while (segmentName == "TQ2")
            {
                TQ2_List.Add(new Segments.TQ2_Segment(segments[segmentCounter++], fieldSeperator, encodingChars));
                segmentName = segmentCounter < segments.Length ? segments[segmentCounter].Substring(0, 3) : "";
            }

            // Assigned even when no TQ2 was found, so a parsed group holds an empty array rather
            // than null.
            timingQuantityOrderSequence = TQ2_List.ToArray();
        }

        /// <summary>
        /// Exact, case-sensitive match on the two names Parser accepts; null or any other string
        /// falls through to false.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "TQ1")
            {
                return true;
            }
            else if (str == "TQ2")
            {
                return true;
            }

            return false;
        }

        public static bool StartOfStructure(string str)
        {
            if (str == "TQ1")
            {
                return true;
            }

            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder retVal = new StringBuilder();
            StringBuilder structureString = new StringBuilder();
            // Every segment is preceded by a carriage return, so a non-empty result starts with CR
            // and has none at the end; with nothing set the result is an empty string.
            char segDelimiter = (char)HL7Constants.ASCII_CR;

            if (timingQuantity != null)
            {
                retVal.Append(segDelimiter + timingQuantity.ToString(fieldSeperator, encodingChars));
            }
            if (timingQuantityOrderSequence != null && timingQuantityOrderSequence.Count() != 0)
            {
                foreach (var item in timingQuantityOrderSequence)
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
