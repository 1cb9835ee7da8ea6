using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace HL7.Structures
{

    /// <summary>
    /// Holds one OBX segment, then any number of PRT segments, then any number of NTE segments, in
    /// that order.
    /// </summary>
    public class OPU_R25_ACCESSION_DETAIL_PATIENT_PATIENT_OBSERVATION_Structure : Structure
    {
        /// <summary>
        /// OBX - represents an OBX structure (a Group of segments in v2.8) | An HL7 segment object that constitutes your OBX message segment group. The OBX segment is defined in Chapter 7 of the HL7 specification.135
        /// </summary>
        public Segments.OBX_Segment observationsOnPatient
        {
            get; set;
        }

        /// <summary>
        /// PRT - represents an PRT structure (a Group of segments in v2.8) | An HL7 segment object that constitutes your PRT message segment group. The PRT segment is defined in Chapter 7 of the HL7 specification.466
        /// </summary>
        public Segments.PRT_Segment[] participationForObservationOnPatient
        {
            get; set;
        }

        /// <summary>
        /// NTE - represents an NTE structure (a Group of segments in v2.8) | An HL7 segment object that constitutes your NTE message segment group. The NTE segment is defined in Chapter 2 of the HL7 specification.76
        /// </summary>
        public Segments.NTE_Segment[] notesAndCommentsForObservationOnPatient
        {
            get; set;
        }

        public OPU_R25_ACCESSION_DETAIL_PATIENT_PATIENT_OBSERVATION_Structure()
        {
        }

        /// <summary>
        /// Initalize and Parse the object using HL7 Encoding Characters
        /// </summary>
        /// <param name="segments">HL7 Message String[] Segments</param>
        public OPU_R25_ACCESSION_DETAIL_PATIENT_PATIENT_OBSERVATION_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Initialize and Parse the object using custom Encoding Characters
        /// </summary>
        /// <param name="segments">HL7 Message String[] Segments</param>
        /// <param name="fieldSeperator">Enconding Character for Fields</param>
        /// <param name="encodingChars">Encoding Character for Field COmponents and SubComponents</param>
        public OPU_R25_ACCESSION_DETAIL_PATIENT_PATIENT_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // The first line must be at least three characters long, or Substring throws.
            var currentSegment = segments[i].Substring(0, 3);

            List<Segments.PRT_Segment> participationForObservationOnPatientList = new List<Segments.PRT_Segment>();
            List<Segments.NTE_Segment> notesAndCommentsForObservationOnPatientList = new List<Segments.NTE_Segment>();

            // If the first line is not OBX, the property stays null and the loops below start at
            // the first line.
            if (currentSegment == "OBX")
            {
                observationsOnPatient = new Segments.OBX_Segment(segments[i++], fieldSeperator, encodingChars);
                // An empty string past the last line matches no name, so neither loop below reads
                // beyond the array.
                currentSegment = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }


            // PRT lines must come before NTE lines; a PRT that follows an NTE ends parsing of this
            // group.
            while (currentSegment == "PRT")
            {
                participationForObservationOnPatientList.Add(new Segments.PRT_Segment(segments[i++], fieldSeperator, encodingChars));
                currentSegment = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            // Reads NTE lines only after the PRT run, stopping at the first line with another
            // segment name.
            while (currentSegment == "NTE")
            {
                notesAndCommentsForObservationOnPatientList.Add(new Segments.NTE_Segment(segments[i++], fieldSeperator, encodingChars));
                currentSegment = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            // Both arrays are set even when empty, so after parsing neither is null.
            participationForObservationOnPatient = participationForObservationOnPatientList.ToArray();
            notesAndCommentsForObservationOnPatient = notesAndCommentsForObservationOnPatientList.ToArray();

        }

        /// <summary>
        ///  Returns True if string is contained in Structure
        /// </summary>
        public static bool Contains(string str)
        {
            // Any of the three names counts as a member, while only OBX starts the group.
            if (str == "OBX" || str == "PRT" || str == "NTE")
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
            // Carriage return written before each segment, so the result starts with one and has
            // none at the end.
            char segTerm = (char)HL7Constants.ASCII_CR;

            if (observationsOnPatient != null)
                HL7Message.Append(segTerm + observationsOnPatient.ToString(fieldSeperator, encodingChars));

            if (participationForObservationOnPatient != null && participationForObservationOnPatient.Count() != 0)
            {
                foreach (var seg in participationForObservationOnPatient)
                {
                    HL7Additions.Append(segTerm);
                    HL7Additions.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                HL7Message.Append(HL7Additions);
                // Clearing here is needed because the same buffer is reused for the NTE lines;
                // without it the PRT lines would be written again.
                HL7Additions = new StringBuilder();
            }

            // Null or empty writes nothing, so PRT output is followed directly by whatever comes
            // next.
            if (notesAndCommentsForObservationOnPatient != null && notesAndCommentsForObservationOnPatient.Count() != 0)
            {
                foreach (var seg in notesAndCommentsForObservationOnPatient)
                {
                    HL7Additions.Append(segTerm);
                    HL7Additions.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                HL7Message.Append(HL7Additions);
                HL7Additions = new StringBuilder();
            }

            return HL7Message.ToString();
        }
    }
}
