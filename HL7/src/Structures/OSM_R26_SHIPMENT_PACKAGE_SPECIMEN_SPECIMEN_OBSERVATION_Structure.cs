using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace HL7.Structures
{

    /// <summary>
    /// Holds one OBX segment followed by any number of PRT segments, read and written in that
    /// order.
    /// </summary>
    public class OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SPECIMEN_OBSERVATION_Structure : Structure
    {
        /// <summary>
        /// OBX - represents an OBX structure (a Group of segments in v2.8) | An HL7 segment object that constitutes your OBX message segment group. The OBX segment is defined in Chapter 7 of the HL7 specification.135
        /// </summary>
        public Segments.OBX_Segment observationResultSegmentForSpecimen
        {
            get; set;
        }

        /// <summary>
        /// PRT - represents an PRT structure (a Group of segments in v2.8) | An HL7 segment object that constitutes your PRT message segment group. The PRT segment is defined in Chapter 7 of the HL7 specification.466
        /// </summary>
        public Segments.PRT_Segment[] participationForSpecimenObservation
        {
            get; set;
        }

        public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SPECIMEN_OBSERVATION_Structure()
        {
        }

        /// <summary>
        /// Initalize and Parse the object using HL7 Encoding Characters
        /// </summary>
        /// <param name="segments">HL7 Message String[] Segments</param>
        public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SPECIMEN_OBSERVATION_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Initialize and Parse the object using custom Encoding Characters
        /// </summary>
        /// <param name="segments">HL7 Message String[] Segments</param>
        /// <param name="fieldSeperator">Enconding Character for Fields</param>
        /// <param name="encodingChars">Encoding Character for Field COmponents and SubComponents</param>
        public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SPECIMEN_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // Segment names are taken from the first three characters, so any first line shorter
            // than that throws.
            var currentSegment = segments[i].Substring(0, 3);

            List<Segments.PRT_Segment> participationForSpecimenObservationList = new List<Segments.PRT_Segment>();

            // If the first line is not OBX the property stays null and parsing goes on to PRT from
            // the same position.
            if (currentSegment == "OBX")
            {
                observationResultSegmentForSpecimen = new Segments.OBX_Segment(segments[i++], fieldSeperator, encodingChars);
                // An empty string past the last line matches nothing, so the loop below cannot
                // index out of range.
                currentSegment = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }


            // Reads PRT lines until another segment appears; the rest is left for the caller.
            while (currentSegment == "PRT")
            {
                participationForSpecimenObservationList.Add(new Segments.PRT_Segment(segments[i++], fieldSeperator, encodingChars));
                currentSegment = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            // Always given an array, empty when no PRT was found, so callers do not get null after
            // parsing.
            participationForSpecimenObservation = participationForSpecimenObservationList.ToArray();

        }

        /// <summary>
        ///  Returns True if string is contained in Structure
        /// </summary>
        public static bool Contains(string str)
        {
            // OBX and PRT both count as members, but only OBX is accepted as the start of the
            // group.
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
            // Carriage return written in front of every segment, giving one at the start and none
            // at the end.
            char segTerm = (char)HL7Constants.ASCII_CR;

            if (observationResultSegmentForSpecimen != null)
                HL7Message.Append(segTerm + observationResultSegmentForSpecimen.ToString(fieldSeperator, encodingChars));

            // Writes nothing when the array is null or empty.
            if (participationForSpecimenObservation != null && participationForSpecimenObservation.Count() != 0)
            {
                foreach (var seg in participationForSpecimenObservation)
                {
                    HL7Additions.Append(segTerm);
                    HL7Additions.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                HL7Message.Append(HL7Additions);
                // The buffer is cleared after use so that any further section does not repeat
                // these PRT lines.
                HL7Additions = new StringBuilder();
            }

            return HL7Message.ToString();
        }
    }
}
