/*
 * Holds a patient visit group for an HL7 result message: an optional PV1, an optional PV2 and any
 * number of PRT segments. Parser reads them in that order from the segment strings given to the
 * constructors, and StructureToString writes them back in the same order. The static Contains
 * lists the three IDs a caller can treat as members, while StartOfStructure recognises only PV1 as
 * the start of a group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Elements;
using HL7.Segments;

namespace HL7.Structures
{
    public class ORU_R30_VISIT_Structure : Structure
    {
        private PV1_Segment patientVisitField;

        public PV1_Segment patientVisit
        {
            get { return patientVisitField; }
            set { patientVisitField = value; }
        }

        private PV2_Segment patientVisitAdditionalField;

        public PV2_Segment patientVisitAdditional
        {
            get { return patientVisitAdditionalField; }
            set { patientVisitAdditionalField = value; }
        }

        /// <summary>
        /// Null until parsed or assigned; after a successful parse it holds an array, empty when no
        /// PRT followed.
        /// </summary>
        private PRT_Segment[] participationForPatientVisitField;

        public PRT_Segment[] participationForPatientVisit
        {
            get { return participationForPatientVisitField; }
            set { participationForPatientVisitField = value; }
        }

        public ORU_R30_VISIT_Structure()
        {
        }

        public ORU_R30_VISIT_Structure(String[] segments)
        {
            StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
        }

        public ORU_R30_VISIT_Structure(String[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int currentSegment = 0;

            // The first segment's ID starts the walk; an empty array, or a string under three
            // characters, throws.
            string segID = segments[currentSegment].Substring(0, 3);

            List<PRT_Segment> tmpparticipationForPatientVisit = new List<PRT_Segment>();

            if (segID == "PV1")
            {
                this.patientVisit = new PV1_Segment(segments[currentSegment++], 
                    fieldSeperator, encodingChars);
                segID = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";
            }

            // PV2 is read only right after PV1 or as the first segment. If the first segment is a
            // PRT, both visit fields stay null and parsing goes straight to the loop.
            if (segID == "PV2")
            {
                this.patientVisitAdditional = new PV2_Segment(segments[currentSegment++], 
                    fieldSeperator, encodingChars);
                segID = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";
            }

            // After this point, any segment other than PRT ends parsing and is left unread.
            while (segID == "PRT")
            {
                tmpparticipationForPatientVisit.Add(new PRT_Segment(segments[currentSegment++], 
                    fieldSeperator, encodingChars));
                segID = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";
            }

            this.participationForPatientVisit = tmpparticipationForPatientVisit.ToArray();
        }

        public static bool Contains(string str)
        {
            if (str == "PV1")
                return true;

            if (str == "PV2")
                return true;

            if (str == "PRT")
                return true;



            return false;
        }

        public static bool StartOfStructure(string str)
        {
            // PV2 and PRT are members by Contains but never begin a group.
            if (str == "PV1")
                return true;

            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder encodedMessage = new StringBuilder();

            StringBuilder tmpstr = new StringBuilder();

            char namedSeperator = Convert.ToChar(HL7Constants.ASCII_CR);

            if (patientVisit != null)
            {
                encodedMessage.Append(namedSeperator + patientVisit.ToString(fieldSeperator, encodingChars));
            }

            if (patientVisitAdditional != null)
            {
                encodedMessage.Append(namedSeperator + patientVisitAdditional.ToString(fieldSeperator, encodingChars));
            }

            // Each PRT gets the ASCII_CR separator in front, so PV1 and two PRTs give separator,
            // PV1, separator, PRT, separator, PRT.
            if (participationForPatientVisit != null && participationForPatientVisit.Count() != 0)
            {
                foreach (PRT_Segment item in participationForPatientVisit)
                {
                    tmpstr.Append(namedSeperator);
                    tmpstr.Append(item.ToString(fieldSeperator, encodingChars));
                }
                encodedMessage.Append((tmpstr));
                tmpstr = new StringBuilder();
            }

            return encodedMessage.ToString();
        }




    }
}
