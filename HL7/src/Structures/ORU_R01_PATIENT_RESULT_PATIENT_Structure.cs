/*
 * Represents the patient part of an HL7 observation result: PID, PD1, repeating PRT, NTE and NK1
 * segments, then nested patient-observation groups and at most one nested visit group. Parser
 * consumes the segment strings in that fixed order, keeping a single index that each step
 * advances, and hands runs of segments to the nested structures' constructors. The nested classes'
 * static Contains and StartOfStructure decide which segments a run includes and where one
 * observation group ends. StructureToString emits everything in parse order, and this class's own
 * Contains and StartOfStructure let an enclosing structure group segments the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Elements;
using HL7.Segments;

namespace HL7.Structures
{
    public class ORU_R01_PATIENT_RESULT_PATIENT_Structure : Structure
    {
        private PID_Segment patientIdentificationField;

        public PID_Segment patientIdentification
        {
            get { return patientIdentificationField; }
            set { patientIdentificationField = value; }
        }

        private PD1_Segment additionalDemographicsField;

        public PD1_Segment additionalDemographics
        {
            get { return additionalDemographicsField; }
            set { additionalDemographicsField = value; }
        }

        private PRT_Segment[] participationForPatientField;

        public PRT_Segment[] participationForPatient
        {
            get { return participationForPatientField; }
            set { participationForPatientField = value; }
        }

        private NTE_Segment[] notesAndCommentsField;

        public NTE_Segment[] notesAndComments
        {
            get { return notesAndCommentsField; }
            set { notesAndCommentsField = value; }
        }

        private NK1_Segment[] nextOfKinAssociatedPartiesField;

        public NK1_Segment[] nextOfKinAssociatedParties
        {
            get { return nextOfKinAssociatedPartiesField; }
            set { nextOfKinAssociatedPartiesField = value; }
        }

        /// <summary>
        /// One entry per observation group split off during parsing; null until parsed or assigned.
        /// </summary>
        private ORU_R01_PATIENT_RESULT_PATIENT_PATIENT_OBSERVATION_Structure[] patientObservationField;

        public ORU_R01_PATIENT_RESULT_PATIENT_PATIENT_OBSERVATION_Structure[] patientObservation
        {
            get { return patientObservationField; }
            set { patientObservationField = value; } 
        }

        /// <summary>
        /// At most one visit: every contiguous segment the visit structure accepts goes into a
        /// single instance.
        /// </summary>
        private ORU_R01_PATIENT_RESULT_PATIENT_VISIT_Structure visitField;

        public ORU_R01_PATIENT_RESULT_PATIENT_VISIT_Structure visit
        {
            get { return visitField; }
            set { visitField = value; } 
        }

        public ORU_R01_PATIENT_RESULT_PATIENT_Structure()
        {
        }

        public ORU_R01_PATIENT_RESULT_PATIENT_Structure(String[] segments)
        {
            // Uses '|' for fields and '^', '~', '\\', '&' as the encoding characters when none are
            // given.
            StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
        }

        public ORU_R01_PATIENT_RESULT_PATIENT_Structure(String[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // currentSegment is shared by every step below, so each step starts where the previous
            // one stopped. A segment that fits neither the current step nor any later one ends
            // parsing; it and all later strings are left unread.
            int currentSegment = 0;

            // An empty array throws here, and any string shorter than three characters makes
            // Substring throw.
            string segID = segments[currentSegment].Substring(0, 3);

            List<PRT_Segment> tmpparticipationForPatient = new List<PRT_Segment>();

            List<NTE_Segment> tmpnotesAndComments = new List<NTE_Segment>();

            List<NK1_Segment> tmpnextOfKinAssociatedParties = new List<NK1_Segment>();

            List<ORU_R01_PATIENT_RESULT_PATIENT_PATIENT_OBSERVATION_Structure> tmppatientObservation = new List<ORU_R01_PATIENT_RESULT_PATIENT_PATIENT_OBSERVATION_Structure>();

            // PID and PD1 are each optional and read at most once, each only in its own position.
            if (segID == "PID")
            {
                this.patientIdentification = new PID_Segment(segments[currentSegment++], 
                    fieldSeperator, encodingChars);
                segID = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";
            }

            if (segID == "PD1")
            {
                this.additionalDemographics = new PD1_Segment(segments[currentSegment++], 
                    fieldSeperator, encodingChars);
                segID = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";
            }

            // Each repeating segment type is read as one contiguous run, so a PRT that comes after
            // an NTE is not added to participationForPatient.
            while (segID == "PRT")
            {
                tmpparticipationForPatient.Add(new PRT_Segment(segments[currentSegment++], 
                    fieldSeperator, encodingChars));
                segID = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";
            }

            while (segID == "NTE")
            {
                tmpnotesAndComments.Add(new NTE_Segment(segments[currentSegment++], 
                    fieldSeperator, encodingChars));
                segID = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";
            }

            while (segID == "NK1")
            {
                tmpnextOfKinAssociatedParties.Add(new NK1_Segment(segments[currentSegment++], 
                    fieldSeperator, encodingChars));
                segID = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";
            }

            // Collects segments into tmp and closes a group whenever a start segment arrives while
            // tmp is non-empty. With S as the start ID and X as another accepted ID, the run S X S
            // X gives two groups, [S, X] and [S, X]. A run that begins with X still goes into the
            // first group.
            if (ORU_R01_PATIENT_RESULT_PATIENT_PATIENT_OBSERVATION_Structure.Contains(segID))
            {
                List<string> tmp = new List<string>();
                while (ORU_R01_PATIENT_RESULT_PATIENT_PATIENT_OBSERVATION_Structure.Contains(segID))
                {
                    // The tmp.Count test keeps the first start segment from closing an empty
                    // group.
                    if (ORU_R01_PATIENT_RESULT_PATIENT_PATIENT_OBSERVATION_Structure.StartOfStructure(segID) && tmp.Count > 0)
                    {
                        tmppatientObservation.Add(new ORU_R01_PATIENT_RESULT_PATIENT_PATIENT_OBSERVATION_Structure(tmp.ToArray(),
                            fieldSeperator, encodingChars));
                        tmp = new List<string>();
                    }
                    tmp.Add(segments[currentSegment++]);
                    if (currentSegment < segments.Length)
                        segID = segments[currentSegment].Substring(0, 3);
                    else
                    {
                        // At the end of the array, segID is cleared and the loop exits, so the
                        // group still in tmp is added just below.
                        segID = "";
                        break;
                    }

                }

                // Adds the last open group. It is never empty, because the enclosing test
                // guaranteed at least one segment was taken.
                tmppatientObservation.Add(new ORU_R01_PATIENT_RESULT_PATIENT_PATIENT_OBSERVATION_Structure(tmp.ToArray(),
                    fieldSeperator, encodingChars));
            }

            // Unlike observations, the visit run is not split: all its segments go to one
            // structure, and nothing is read after this run.
            if (ORU_R01_PATIENT_RESULT_PATIENT_VISIT_Structure.Contains(segID))
            {
                List<string> tmp = new List<string>();
                while (ORU_R01_PATIENT_RESULT_PATIENT_VISIT_Structure.Contains(segID))
                {
                    tmp.Add(segments[currentSegment++]);
                    if (currentSegment < segments.Length)
                        segID = segments[currentSegment].Substring(0, 3);
                    else
                    {
                        segID = "";
                        break;
                    }

                }

                this.visit = new ORU_R01_PATIENT_RESULT_PATIENT_VISIT_Structure(tmp.ToArray(),
                    fieldSeperator, encodingChars);
            }

            // The lists become arrays even when empty, so after a successful parse these
            // properties are not null.
            this.participationForPatient = tmpparticipationForPatient.ToArray();
            
            this.notesAndComments = tmpnotesAndComments.ToArray();
            
            this.nextOfKinAssociatedParties = tmpnextOfKinAssociatedParties.ToArray();
            
            this.patientObservation = tmppatientObservation.ToArray();
        }

        public static bool Contains(string str)
        {
            if (str == "PID")
                return true;
            if (str == "PD1")
                return true;
            if (str == "PRT")
                return true;
            if (str == "NTE")
                return true;
            if (str == "NK1")
                return true;
            // Also accepts any ID the nested structures accept, so a caller testing membership
            // counts observation and visit segments as part of this patient group.
            if (ORU_R01_PATIENT_RESULT_PATIENT_PATIENT_OBSERVATION_Structure.Contains(str))
                return true;
            if (ORU_R01_PATIENT_RESULT_PATIENT_VISIT_Structure.Contains(str))
                return true;


            return false;
        }

        public static bool StartOfStructure(string str)
        {
            // Only PID opens a new patient group.
            if (str == "PID")
                return true;

            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder encodedMessage = new StringBuilder();

            StringBuilder tmpstr = new StringBuilder();

            // The ASCII_CR separator is written before each segment, so the output starts with it.
            char namedSeperator = Convert.ToChar(HL7Constants.ASCII_CR);

            if (patientIdentification != null)
            {
                encodedMessage.Append(namedSeperator + patientIdentification.ToString(fieldSeperator, encodingChars));
            }

            if (additionalDemographics != null)
            {
                encodedMessage.Append(namedSeperator + additionalDemographics.ToString(fieldSeperator, encodingChars));
            }

            if (participationForPatient != null && participationForPatient.Count() != 0)
            {
                foreach (PRT_Segment item in participationForPatient)
                {
                    tmpstr.Append(namedSeperator);
                    tmpstr.Append(item.ToString(fieldSeperator, encodingChars));
                }
                encodedMessage.Append((tmpstr));
                // tmpstr is reset after each repeating group so the next group does not repeat
                // this group's text.
                tmpstr = new StringBuilder();
            }

            if (notesAndComments != null && notesAndComments.Count() != 0)
            {
                foreach (NTE_Segment item in notesAndComments)
                {
                    tmpstr.Append(namedSeperator);
                    tmpstr.Append(item.ToString(fieldSeperator, encodingChars));
                }
                encodedMessage.Append((tmpstr));
                tmpstr = new StringBuilder();
            }

            if (nextOfKinAssociatedParties != null && nextOfKinAssociatedParties.Count() != 0)
            {
                foreach (NK1_Segment item in nextOfKinAssociatedParties)
                {
                    tmpstr.Append(namedSeperator);
                    tmpstr.Append(item.ToString(fieldSeperator, encodingChars));
                }
                encodedMessage.Append((tmpstr));
                tmpstr = new StringBuilder();
            }

            // Nested structures are appended as their ToString returns them, with no separator
            // added here, unlike the segments above.
            if (patientObservation != null && patientObservation.Count() != 0)
            {
                foreach (ORU_R01_PATIENT_RESULT_PATIENT_PATIENT_OBSERVATION_Structure item in patientObservation)
                {
                    tmpstr.Append(item.ToString(fieldSeperator, encodingChars));
                }
                encodedMessage.Append((tmpstr));
                tmpstr = new StringBuilder();
            }

            if (visit != null)
            {
                encodedMessage.Append(visit.ToString(fieldSeperator, encodingChars));
            }

            return encodedMessage.ToString();
        }




    }
}
