using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace HL7.Structures
{

    /// <summary>
    /// Holds one TQ1 segment followed by any number of TQ2 segments, in that order.
    /// </summary>
    public class ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_TIMING_QTY_Structure : Structure
    {
        /// <summary>
        /// TQ1 - represents an TQ1 structure (a Group of segments in v2.8) | An HL7 segment object that constitutes your TQ1 message segment group. The TQ1 segment is defined in Chapter 4 of the HL7 specification.123
        /// </summary>
        public Segments.TQ1_Segment timingQuantity
        {
            get; set;
        }

        /// <summary>
        /// TQ2 - represents an TQ2 structure (a Group of segments in v2.8) | An HL7 segment object that constitutes your TQ2 message segment group. The TQ2 segment is defined in Chapter 4 of the HL7 specification.126
        /// </summary>
        public Segments.TQ2_Segment[] timingQuantityOrderSequence
        {
            get; set;
        }

        public ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_TIMING_QTY_Structure()
        {
        }

        /// <summary>
        /// Initalize and Parse the object using HL7 Encoding Characters
        /// </summary>
        /// <param name="segments">HL7 Message String[] Segments</param>
        public ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_TIMING_QTY_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Initialize and Parse the object using custom Encoding Characters
        /// </summary>
        /// <param name="segments">HL7 Message String[] Segments</param>
        /// <param name="fieldSeperator">Enconding Character for Fields</param>
        /// <param name="encodingChars">Encoding Character for Field COmponents and SubComponents</param>
        public ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_TIMING_QTY_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // The first line must have at least three characters; otherwise Substring throws
            // before anything is read.
            var currentSegment = segments[i].Substring(0, 3);

            List<Segments.TQ2_Segment> timingQuantityOrderSequenceList = new List<Segments.TQ2_Segment>();

            // TQ1 is optional; without it the TQ2 loop starts at the first line.
            if (currentSegment == "TQ1")
            {
                timingQuantity = new Segments.TQ1_Segment(segments[i++], fieldSeperator, encodingChars);
                // Past the end this becomes an empty string, which matches no name and ends the
                // loop below.
                currentSegment = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }


            // Collects consecutive TQ2 lines and stops at the first other segment.
            while (currentSegment == "TQ2")
            {
                timingQuantityOrderSequenceList.Add(new Segments.TQ2_Segment(segments[i++], fieldSeperator, encodingChars));
                currentSegment = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            // Set even with no TQ2 lines, giving an empty array after parsing rather than null.
            timingQuantityOrderSequence = timingQuantityOrderSequenceList.ToArray();

        }

        /// <summary>
        ///  Returns True if string is contained in Structure
        /// </summary>
        public static bool Contains(string str)
        {
            // Both TQ1 and TQ2 belong here, but only TQ1 begins the group.
            if (str == "TQ1" || str == "TQ2")
                return true; //Is in the structure
            else
                return false; //Not in the structure
        }

        /// <summary>
        ///  Returns True if segment is the start of a structure
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "TQ1")
                return true; //Is in the structure
            else
                return false; //Not in the structure
        }

        /// <summary>
        /// Returns an HL7 encoded string of your Structure Object
        /// </summary>
        /// <param name="fieldSeperator">Enconding Character for Fields</param>
        /// <param name="encodingChars">Encoding Character for Field COmponents and SubComponents</param>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder HL7Message = new StringBuilder();
            StringBuilder HL7Additions = new StringBuilder(); //Used to add Structures that will be added after other segments are added
            // Carriage return placed before each segment, so the text starts with one and has no
            // trailing one.
            char segTerm = (char)HL7Constants.ASCII_CR;

            if (timingQuantity != null)
                HL7Message.Append(segTerm + timingQuantity.ToString(fieldSeperator, encodingChars));

            // A null array, as the parameterless constructor leaves it, writes the same as an
            // empty one: nothing.
            if (timingQuantityOrderSequence != null && timingQuantityOrderSequence.Count() != 0)
            {
                foreach (var seg in timingQuantityOrderSequence)
                {
                    HL7Additions.Append(segTerm);
                    HL7Additions.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                HL7Message.Append(HL7Additions);
                // Cleared after use so that later repeating sections do not repeat these segments.
                HL7Additions = new StringBuilder();
            }

            return HL7Message.ToString();
        }
    }
}
