/*
 * Represents one person or animal subject of a shipped specimen: an optional PID, repeating PRT
 * segments, nested patient-observation groups, then repeating NK1 segments. Parser advances one
 * shared index through the segment strings, reading the parts in that order. It hands each run of
 * observation segments to the nested structure's constructor, splitting the run where that
 * structure's StartOfStructure reports a new group. StructureToString writes the parts in Parser's
 * order rather than the order the properties are declared, so NK1 output follows the observations.
 * The static Contains and StartOfStructure let an enclosing structure find this group's segments
 * and its PID start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Elements;
using HL7.Segments;

namespace HL7.Structures
{
    public class OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_PERSONANIMAL_IDENTIFICATION_Structure : Structure
    {
        private PID_Segment patientIdentificationForPersonAnimalField;

        public PID_Segment patientIdentificationForPersonAnimal
        {
            get { return patientIdentificationForPersonAnimalField; }
            set { patientIdentificationForPersonAnimalField = value; }
        }

        private PRT_Segment[] participationForPatientField;

        public PRT_Segment[] participationForPatient
        {
            get { return participationForPatientField; }
            set { participationForPatientField = value; }
        }

        /// <summary>
        /// Filled from the NK1 segments read after the observation step.
        /// </summary>
        private NK1_Segment[] nextOfKinAssociatedPartiesForPersonAnimalField;

        public NK1_Segment[] nextOfKinAssociatedPartiesForPersonAnimal
        {
            get { return nextOfKinAssociatedPartiesForPersonAnimalField; }
            set { nextOfKinAssociatedPartiesForPersonAnimalField = value; }
        }

        private OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_PERSONANIMAL_IDENTIFICATION_PATIENT_OBSERVATION_Structure[] patientObservationField;

        public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_PERSONANIMAL_IDENTIFICATION_PATIENT_OBSERVATION_Structure[] patientObservation
        {
            get { return patientObservationField; }
            set { patientObservationField = value; } 
        }

        public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_PERSONANIMAL_IDENTIFICATION_Structure()
        {
        }

        public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_PERSONANIMAL_IDENTIFICATION_Structure(String[] segments)
        {
            StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
        }

        public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_PERSONANIMAL_IDENTIFICATION_Structure(String[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Every step below shares currentSegment. Once a segment fits none of the remaining
            // steps, parsing stops and the rest of the array is left unread.
            int currentSegment = 0;

            // An empty array, or a first string shorter than three characters, throws here.
            string segID = segments[currentSegment].Substring(0, 3);

            List<PRT_Segment> tmpparticipationForPatient = new List<PRT_Segment>();

            List<NK1_Segment> tmpnextOfKinAssociatedPartiesForPersonAnimal = new List<NK1_Segment>();

            List<OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_PERSONANIMAL_IDENTIFICATION_PATIENT_OBSERVATION_Structure> tmppatientObservation = new List<OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_PERSONANIMAL_IDENTIFICATION_PATIENT_OBSERVATION_Structure>();

            // PID is optional; without it, the walk moves straight on with the first string.
            if (segID == "PID")
            {
                this.patientIdentificationForPersonAnimal = new PID_Segment(segments[currentSegment++], 
                    fieldSeperator, encodingChars);
                segID = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";
            }

            while (segID == "PRT")
            {
                tmpparticipationForPatient.Add(new PRT_Segment(segments[currentSegment++], 
                    fieldSeperator, encodingChars));
                segID = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";
            }

            // Each start segment after the first closes the group gathered so far. With S as a
            // start ID and X as another accepted ID, S X X S gives two groups, [S, X, X] and [S].
            if (OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_PERSONANIMAL_IDENTIFICATION_PATIENT_OBSERVATION_Structure.Contains(segID))
            {
                List<string> tmp = new List<string>();
                while (OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_PERSONANIMAL_IDENTIFICATION_PATIENT_OBSERVATION_Structure.Contains(segID))
                {
                    // The tmp.Count check keeps the first start segment from creating an empty
                    // group.
                    if (OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_PERSONANIMAL_IDENTIFICATION_PATIENT_OBSERVATION_Structure.StartOfStructure(segID) && tmp.Count > 0)
                    {
                        tmppatientObservation.Add(new OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_PERSONANIMAL_IDENTIFICATION_PATIENT_OBSERVATION_Structure(tmp.ToArray(),
                            fieldSeperator, encodingChars));
                        tmp = new List<string>();
                    }
                    tmp.Add(segments[currentSegment++]);
                    if (currentSegment < segments.Length)
                        segID = segments[currentSegment].Substring(0, 3);
                    else
                    {
                        // At the end of the array the walk stops, and the group still in tmp is
                        // added below.
                        segID = "";
                        break;
                    }

                }

                tmppatientObservation.Add(new OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_PERSONANIMAL_IDENTIFICATION_PATIENT_OBSERVATION_Structure(tmp.ToArray(),
                    fieldSeperator, encodingChars));
            }

            // NK1 segments are read only at this point, after the observation step, and nothing is
            // read after this run.
            while (segID == "NK1")
            {
                tmpnextOfKinAssociatedPartiesForPersonAnimal.Add(new NK1_Segment(segments[currentSegment++], 
                    fieldSeperator, encodingChars));
                segID = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";
            }

            // Converting the lists means a parsed instance holds empty arrays, not null, for
            // repeats that were absent.
            this.participationForPatient = tmpparticipationForPatient.ToArray();
            
            this.nextOfKinAssociatedPartiesForPersonAnimal = tmpnextOfKinAssociatedPartiesForPersonAnimal.ToArray();
            
            this.patientObservation = tmppatientObservation.ToArray();
        }

        public static bool Contains(string str)
        {
            if (str == "PID")
                return true;
            if (str == "PRT")
                return true;
            if (str == "NK1")
                return true;
            // Including the nested structure's IDs lets a caller testing membership count
            // observation segments as part of this subject group.
            if (OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_PERSONANIMAL_IDENTIFICATION_PATIENT_OBSERVATION_Structure.Contains(str))
                return true;


            return false;
        }

        public static bool StartOfStructure(string str)
        {
            // Only PID starts a new subject group.
            if (str == "PID")
                return true;

            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder encodedMessage = new StringBuilder();

            StringBuilder tmpstr = new StringBuilder();

            // The ASCII_CR separator goes before each segment written directly here, so the output
            // begins with it.
            char namedSeperator = Convert.ToChar(HL7Constants.ASCII_CR);

            if (patientIdentificationForPersonAnimal != null)
            {
                encodedMessage.Append(namedSeperator + patientIdentificationForPersonAnimal.ToString(fieldSeperator, encodingChars));
            }

            if (participationForPatient != null && participationForPatient.Count() != 0)
            {
                foreach (PRT_Segment item in participationForPatient)
                {
                    tmpstr.Append(namedSeperator);
                    tmpstr.Append(item.ToString(fieldSeperator, encodingChars));
                }
                encodedMessage.Append((tmpstr));
                tmpstr = new StringBuilder();
            }

            // Written before NK1 to match parse order. Nested structures are appended as returned,
            // with no separator added here.
            if (patientObservation != null && patientObservation.Count() != 0)
            {
                foreach (OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_PERSONANIMAL_IDENTIFICATION_PATIENT_OBSERVATION_Structure item in patientObservation)
                {
                    tmpstr.Append(item.ToString(fieldSeperator, encodingChars));
                }
                encodedMessage.Append((tmpstr));
                tmpstr = new StringBuilder();
            }

            if (nextOfKinAssociatedPartiesForPersonAnimal != null && nextOfKinAssociatedPartiesForPersonAnimal.Count() != 0)
            {
                foreach (NK1_Segment item in nextOfKinAssociatedPartiesForPersonAnimal)
                {
                    tmpstr.Append(namedSeperator);
                    tmpstr.Append(item.ToString(fieldSeperator, encodingChars));
                }
                encodedMessage.Append((tmpstr));
                // Reset after each repeating group so later groups do not repeat earlier text.
                tmpstr = new StringBuilder();
            }

            return encodedMessage.ToString();
        }




    }
}
