/*
 * Holds one patient group of an HL7 message: PID, an optional PD1, any PRT segments, any NTE
 * segments, and then a nested patient-visit structure. The Parser override walks the segment
 * strings in that fixed order and builds segment objects directly. It collects the run of visit
 * segments and hands them, with the same delimiters, to the constructor of
 * BTS_O31_PATIENT_PATIENT_VISIT_Structure. StructureToString writes the parts back in the same
 * order. Contains includes the nested structure's Contains, so an enclosing parser keeps visit
 * segments in this group, and StartOfStructure marks PID as the start of the group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
    public class BTS_O31_PATIENT_Structure : Structure
    {
        private PID_Segment _patientIdentification;
        private PD1_Segment _additionalDemographics;
        private PRT_Segment[] _participationForPatient;
        private NTE_Segment[] _notesAndCommentsForPatientId;
        /// <summary>
        /// There is at most one nested visit group; it stays null unless a segment accepted by its
        /// Contains follows the NTE run.
        /// </summary>
        private BTS_O31_PATIENT_PATIENT_VISIT_Structure _patientVisit;

        public PID_Segment patientIdentification
        {
            get { return _patientIdentification; }
            set { _patientIdentification = value; }
        }

        public PD1_Segment additionalDemographics
        {
            get { return _additionalDemographics; }
            set { _additionalDemographics = value; }
        }

        public PRT_Segment[] participationForPatient
        {
            get { return _participationForPatient; }
            set { _participationForPatient = value; }
        }

        public NTE_Segment[] notesAndCommentsForPatientId
        {
            get { return _notesAndCommentsForPatientId; }
            set { _notesAndCommentsForPatientId = value; }
        }

        public BTS_O31_PATIENT_PATIENT_VISIT_Structure patientVisit
        {
            get { return _patientVisit; }
            set { _patientVisit = value; }
        }


        public BTS_O31_PATIENT_Structure() : base() { }

        public BTS_O31_PATIENT_Structure(string[] segments)
            : base()
        {
            // Applies the standard HL7 delimiters: '|' between fields, then the component,
            // repetition, escape and subcomponent characters.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public BTS_O31_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base()
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Each step consumes segments only while the ID at i matches, so a segment out of order
        /// ends parsing and it and all later segments are dropped. For PID, NTE, PRT, the result is
        /// the PID, one note and an empty participation list, because the PRT loop has already been
        /// passed when the PRT arrives. The first segment needs at least three characters or
        /// Substring throws.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            var i = 0;

            string type = segments[i].Substring(0, 3);

            List<PRT_Segment> ParticipationForPatient = new List<PRT_Segment>();
            List<NTE_Segment> NotesAndCommentsForPatientId = new List<NTE_Segment>();

            if (type == "PID")
            {
                patientIdentification = new PID_Segment(segments[i++], fieldSeperator, encodingChars);
                type = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            if (type == "PD1")
            {
                additionalDemographics = new PD1_Segment(segments[i++], fieldSeperator, encodingChars);
                type = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            while (type == "PRT")
            {
                ParticipationForPatient.Add(new PRT_Segment(segments[i++], fieldSeperator, encodingChars));
                type = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            while (type == "NTE")
            {
                NotesAndCommentsForPatientId.Add(new NTE_Segment(segments[i++], fieldSeperator, encodingChars));
                type = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            
            // The visit is built only when at least one segment qualifies, so patientVisit stays
            // null otherwise.
            if (BTS_O31_PATIENT_PATIENT_VISIT_Structure.Contains(type))
            {
                List<String> temp = new List<string>();
                // All qualifying segments in a row go into one list, and the run is never split on
                // StartOfStructure, so each patient group gets at most one visit.
                while (BTS_O31_PATIENT_PATIENT_VISIT_Structure.Contains(type))
                {
                    temp.Add(segments[i++]);

                    if (i < segments.Length)
                        type = segments[i].Substring(0, 3);
                    else
                    {
                        type = "";
                        break;
                    }
                }
                patientVisit = new BTS_O31_PATIENT_PATIENT_VISIT_Structure(temp.ToArray(), fieldSeperator, encodingChars);
            }

            // Both lists become arrays even when empty, so these properties are not null after
            // parsing.
            participationForPatient = ParticipationForPatient.ToArray();
            notesAndCommentsForPatientId = NotesAndCommentsForPatientId.ToArray();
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
            // Because of this delegation, any ID the visit structure accepts also counts as part
            // of this patient group.
            if (BTS_O31_PATIENT_PATIENT_VISIT_Structure.Contains(str))
                return true;
            return false;
        }

        public static bool StartOfStructure(string str)
        {
            if (str == "PID")
                return true;
            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder EncodedMessage = new StringBuilder();
            StringBuilder EncodedText = new StringBuilder();
            // Each directly held segment gets this separator in front, so non-empty output starts
            // with it and has none at the end.
            char Separator = (char)HL7Constants.ASCII_CR;
            if (patientIdentification != null)
            {
                EncodedMessage.Append(Separator + patientIdentification.ToString(fieldSeperator, encodingChars));
            }

            if (additionalDemographics != null)
            {
                EncodedMessage.Append(Separator + additionalDemographics.ToString(fieldSeperator, encodingChars));
            }

            if (participationForPatient != null && participationForPatient.Count() != 0)
            {
                foreach (PRT_Segment seg in participationForPatient)
                {
                    EncodedText.Append(Separator);
                    EncodedText.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                EncodedMessage.Append(EncodedText);
                // EncodedText is reused for the NTE block, so it has to be cleared here or the PRT
                // text would be written twice.
                EncodedText = new StringBuilder();
            }

            if (notesAndCommentsForPatientId != null && notesAndCommentsForPatientId.Count() != 0)
            {
                foreach (NTE_Segment seg in notesAndCommentsForPatientId)
                {
                    EncodedText.Append(Separator);
                    EncodedText.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                EncodedMessage.Append(EncodedText);
                EncodedText = new StringBuilder();
            }

            if (patientVisit != null)
            {
                // No separator is added before the visit text, so any leading separator for its
                // segments has to come from the nested structure's own ToString.
                EncodedMessage.Append(patientVisit.ToString(fieldSeperator, encodingChars));
            }

            return EncodedMessage.ToString();
        }
    } //end class

} //end namespace
