using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace HL7.Structures
{

    /// <summary>
    /// Holds an optional PV1, an optional PV2, then any number of PRT segments, in that order.
    /// </summary>
    public class OUL_R22_PATIENT_VISIT_Structure : Structure
    {
        /// <summary>
        /// PV1 - represents an PV1 structure (a Group of segments in v2.8) | An HL7 segment object that constitutes your PV1 message segment group. The PV1 segment is defined in Chapter 3 of the HL7 specification.93
        /// </summary>
        public Segments.PV1_Segment patientVisit
        {
            get; set;
        }

        /// <summary>
        /// PV2 - represents an PV2 structure (a Group of segments in v2.8) | An HL7 segment object that constitutes your PV2 message segment group. The PV2 segment is defined in Chapter 3 of the HL7 specification.96
        /// </summary>
        public Segments.PV2_Segment patientVisitAdditionalInformation
        {
            get; set;
        }

        /// <summary>
        /// PRT - represents an PRT structure (a Group of segments in v2.8) | An HL7 segment object that constitutes your PRT message segment group. The PRT segment is defined in Chapter 7 of the HL7 specification.466
        /// </summary>
        public Segments.PRT_Segment[] participationForPatientVisit
        {
            get; set;
        }

        public OUL_R22_PATIENT_VISIT_Structure()
        {
        }

        /// <summary>
        /// Initalize and Parse the object using HL7 Encoding Characters
        /// </summary>
        /// <param name="segments">HL7 Message String[] Segments</param>
        public OUL_R22_PATIENT_VISIT_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Initialize and Parse the object using custom Encoding Characters
        /// </summary>
        /// <param name="segments">HL7 Message String[] Segments</param>
        /// <param name="fieldSeperator">Enconding Character for Fields</param>
        /// <param name="encodingChars">Encoding Character for Field COmponents and SubComponents</param>
        public OUL_R22_PATIENT_VISIT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // Needs at least one line with a three-character segment name or more; a shorter first
            // line makes Substring throw.
            var currentSegment = segments[i].Substring(0, 3);

            List<Segments.PRT_Segment> participationForPatientVisitList = new List<Segments.PRT_Segment>();

            // Each optional segment is matched only at the current position, so a PV2 that comes
            // before PV1 is taken as PV2 and PV1 is then never read.
            if (currentSegment == "PV1")
            {
                patientVisit = new Segments.PV1_Segment(segments[i++], fieldSeperator, encodingChars);
                // An empty string past the end matches no segment name, which ends the checks that
                // follow.
                currentSegment = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            if (currentSegment == "PV2")
            {
                patientVisitAdditionalInformation = new Segments.PV2_Segment(segments[i++], fieldSeperator, encodingChars);
                currentSegment = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }


            // Consumes a run of PRT lines and stops at the first other segment, leaving it unread.
            while (currentSegment == "PRT")
            {
                participationForPatientVisitList.Add(new Segments.PRT_Segment(segments[i++], fieldSeperator, encodingChars));
                currentSegment = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            // Set even when no PRT lines were read, giving an empty array rather than null after
            // parsing.
            participationForPatientVisit = participationForPatientVisitList.ToArray();

        }

        /// <summary>
        ///  Returns True if string is contained in Structure
        /// </summary>
        public static bool Contains(string str)
        {
            // Lists every segment name this group can hold, while only PV1 marks its start.
            if (str == "PV1" || str == "PV2" || str == "PRT")
                return true; //Is in the structure
            else
                return false; //Not in the structure
        }

        /// <summary>
        ///  Returns True if segment is the start of a structure
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "PV1")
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
            // Carriage return goes before each segment, so the output starts with one and does not
            // end with one.
            char segTerm = (char)HL7Constants.ASCII_CR;

            if (patientVisit != null)
                HL7Message.Append(segTerm + patientVisit.ToString(fieldSeperator, encodingChars));

            if (patientVisitAdditionalInformation != null)
                HL7Message.Append(segTerm + patientVisitAdditionalInformation.ToString(fieldSeperator, encodingChars));

            // A null array, as left by the parameterless constructor, writes nothing, the same as
            // an empty one.
            if (participationForPatientVisit != null && participationForPatientVisit.Count() != 0)
            {
                foreach (var seg in participationForPatientVisit)
                {
                    HL7Additions.Append(segTerm);
                    HL7Additions.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                HL7Message.Append(HL7Additions);
                // Cleared so that the next repeating section starts with an empty buffer rather
                // than repeating these lines.
                HL7Additions = new StringBuilder();
            }

            return HL7Message.ToString();
        }
    }
}
