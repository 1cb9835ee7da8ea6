using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace HL7.Structures
{

    /// <summary>
    /// Holds one OBX segment followed by any number of PRT segments, read and written in that fixed
    /// order.
    /// </summary>
    public class PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_OBSERVATION_Structure : Structure
    {
        /// <summary>
        /// OBX - represents an OBX structure (a Group of segments in v2.8) | An HL7 segment object that constitutes your OBX message segment group. The OBX segment is defined in Chapter 7 of the HL7 specification.135
        /// </summary>
        public Segments.OBX_Segment observationResultsSegment
        {
            get; set;
        }

        /// <summary>
        /// PRT - represents an PRT structure (a Group of segments in v2.8) | An HL7 segment object that constitutes your PRT message segment group. The PRT segment is defined in Chapter 7 of the HL7 specification.466
        /// </summary>
        public Segments.PRT_Segment[] participationForObservationResult
        {
            get; set;
        }

        public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_OBSERVATION_Structure()
        {
        }

        /// <summary>
        /// Initalize and Parse the object using HL7 Encoding Characters
        /// </summary>
        /// <param name="segments">HL7 Message String[] Segments</param>
        public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_OBSERVATION_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Initialize and Parse the object using custom Encoding Characters
        /// </summary>
        /// <param name="segments">HL7 Message String[] Segments</param>
        /// <param name="fieldSeperator">Enconding Character for Fields</param>
        /// <param name="encodingChars">Encoding Character for Field COmponents and SubComponents</param>
        public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // Assumes the first line is at least three characters long; a shorter or empty first
            // line makes Substring throw, and an empty array fails on the index.
            var currentSegment = segments[i].Substring(0, 3);

            List<Segments.PRT_Segment> participationForObservationResultList = new List<Segments.PRT_Segment>();

            // The OBX is optional here; if the first line is something else, the parser goes
            // straight to the PRT loop with the index still at zero.
            if (currentSegment == "OBX")
            {
                observationResultsSegment = new Segments.OBX_Segment(segments[i++], fieldSeperator, encodingChars);
                // Past the last line the code becomes an empty string, which matches no segment
                // name and so ends every loop below without reading out of range.
                currentSegment = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }


            // Stops at the first line that is not PRT, so later lines are left for whatever parses
            // after this group.
            while (currentSegment == "PRT")
            {
                participationForObservationResultList.Add(new Segments.PRT_Segment(segments[i++], fieldSeperator, encodingChars));
                currentSegment = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            // Always set, even when no PRT lines were read, so after parsing this property is an
            // empty array rather than null.
            participationForObservationResult = participationForObservationResultList.ToArray();

        }

        /// <summary>
        ///  Returns True if string is contained in Structure
        /// </summary>
        public static bool Contains(string str)
        {
            // Used to decide whether a line may belong to this group; PRT alone can match here
            // even though only OBX starts the group.
            if (str == "OBX" || str == "PRT")
                return true; //Is in the structure
            else
                return false; //Not in the structure
        }

        /// <summary>
        ///  Returns True if segment is the start of a structure
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "OBX")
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
            // Carriage return, written before each segment rather than after, so the result starts
            // with a separator and has none at the end.
            char segTerm = (char)HL7Constants.ASCII_CR;

            if (observationResultsSegment != null)
                HL7Message.Append(segTerm + observationResultsSegment.ToString(fieldSeperator, encodingChars));

            // Skips both a null array, as left by the parameterless constructor, and an empty one.
            if (participationForObservationResult != null && participationForObservationResult.Count() != 0)
            {
                foreach (var seg in participationForObservationResult)
                {
                    HL7Additions.Append(segTerm);
                    HL7Additions.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                HL7Message.Append(HL7Additions);
                // The buffer is reset so that any later repeating group would not append these PRT
                // lines a second time.
                HL7Additions = new StringBuilder();
            }

            return HL7Message.ToString();
        }
    }
}
