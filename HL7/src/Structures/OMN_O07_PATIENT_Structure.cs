/*
 * Holds the patient group of this order message: patient identification and demographics,
 * participations, notes, a nested patient visit group, repeated insurance groups, a guarantor and
 * allergy entries. Parser reads the lines handed to it in that fixed order. Single segments and
 * runs of one segment ID are parsed directly, while the lines of each nested group are collected
 * and handed to that group's own class, which recognises them through its static Contains and
 * StartOfStructure methods. Those two methods on this class in turn accept every ID of the nested
 * groups, so a parent can keep a whole patient group together. StructureToString writes everything
 * back in parse order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
    /// <summary>
    /// Message Description : 
    /// Message Structure   : OMN_O07_PATIENT
    /// Event               : 
    /// </summary>
    public class OMN_O07_PATIENT_Structure : Structure
    {
        ///<Summary>
        /// Description  : 
        /// Usage        : Required
        /// Cardinality  : [1..1]
        ///</Summary>
        ///<ValueSet>
        /// HL7Table???
        ///</ValueSet>
        private PID_Segment _patientIdentification;

        ///<Summary>
        /// Description  : 
        /// Usage        : Optional
        /// Cardinality  : [0..1]
        ///</Summary>
        ///<ValueSet>
        /// HL7Table???
        ///</ValueSet>
        private PD1_Segment _additionalDemographics;

        ///<Summary>
        /// Description  : 
        /// Usage        : Optional
        /// Cardinality  : [0..*]
        ///</Summary>

        private PRT_Segment[] _participationForPatient;

        ///<Summary>
        /// Description  : 
        /// Usage        : Optional
        /// Cardinality  : [0..*]
        ///</Summary>

        private NTE_Segment[] _notesAndCommentsForPatientId;

        ///<Summary>
        /// Description  : 
        /// Usage        : Optional
        /// Cardinality  : [0..0]
        ///</Summary>
        ///<ValueSet>
        /// HL7Table???
        ///</ValueSet>
        private GT1_Segment _guarantor;

         ///<Summary>
        /// Description  : 
        /// Usage        : Optional
        /// Cardinality  : [0..*]
        ///</Summary>

        private AL1_Segment[] _allergyInformation;


        #region Segment Accessors
        ///<Summary>
        /// Description  : 
        /// Usage        : Required
        /// Cardinality  : [1..1]
        ///</Summary>
        ///<ValueSet>
        /// HL7Table???
        ///</ValueSet>
        public PID_Segment patientIdentification { get { return _patientIdentification; } set { _patientIdentification = value; } }

        ///<Summary>
        /// Description  : 
        /// Usage        : Optional
        /// Cardinality  : [0..1]
        ///</Summary>
        ///<ValueSet>
        /// HL7Table???
        ///</ValueSet>
        public PD1_Segment additionalDemographics { get { return _additionalDemographics; } set { _additionalDemographics = value; } }

        ///<Summary>
        /// Description  : 
        /// Usage        : Optional
        /// Cardinality  : [0..*]
        ///</Summary>
        public PRT_Segment[] participationForPatient { get { return _participationForPatient; } set { _participationForPatient = value; } }

        ///<Summary>
        /// Description  : 
        /// Usage        : Optional
        /// Cardinality  : [0..*]
        ///</Summary>
        public NTE_Segment[] notesAndCommentsForPatientId { get { return _notesAndCommentsForPatientId; } set { _notesAndCommentsForPatientId = value; } }

        ///<Summary>
        /// Description  : 
        /// Usage        : Optional
        /// Cardinality  : [0..0]
        ///</Summary>
        ///<ValueSet>
        /// HL7Table???
        ///</ValueSet>
        public GT1_Segment guarantor { get { return _guarantor; } set { _guarantor = value; } }

        ///<Summary>
        /// Description  : 
        /// Usage        : Optional
        /// Cardinality  : [0..*]
        ///</Summary>
        public AL1_Segment[] allergyInformation { get { return _allergyInformation; } set { _allergyInformation = value; } }
        #endregion



        /// <summary>
        /// Nested visit group, filled only if lines accepted by its Contains check follow the NTE
        /// lines while parsing.
        /// </summary>
        private OMN_O07_PATIENT_PATIENT_VISIT_Structure _patientVisit;
        public OMN_O07_PATIENT_PATIENT_VISIT_Structure patientVisit
        {
            get { return _patientVisit; }
            set { _patientVisit = value; }
        }

	   /// <summary>
	   /// Repeated insurance groups; parsing sets an array here, empty when no insurance lines were
	   /// found.
	   /// </summary>
	   private OMN_O07_PATIENT_INSURANCE_Structure[] _insurance;
        public OMN_O07_PATIENT_INSURANCE_Structure[] insurance
        {
            get { return _insurance; }
            set { _insurance = value; }
        }


        public OMN_O07_PATIENT_Structure()
            : base()
        {
        }

        /// <summary>
        /// Defaults to the standard HL7 delimiters: '|' for fields and '^', '~', '\\', '&amp;' for
        /// components, repetitions, escapes and subcomponents.
        /// </summary>
        public OMN_O07_PATIENT_Structure(string[] segments)
            : this(segments, '|', new char[4] { '^', '~', '\\', '&' })
        {
        }

        public OMN_O07_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base()
        {
            // The lines and delimiters are passed on to the base class's StructureParser.
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        #region Parser
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // Takes the three-letter segment ID of the first line; an empty array or a first line
            // shorter than three characters throws here.
            string p = segments[i].Substring(0, 3);

            // Four lists gather the repeating parts and are turned into arrays only at the end of
            // parsing, after every step has run.
            List<PRT_Segment> PRT_s = new List<PRT_Segment>();
            List<NTE_Segment> NTE_s = new List<NTE_Segment>();
            List<AL1_Segment> AL1_s = new List<AL1_Segment>();
            List<OMN_O07_PATIENT_INSURANCE_Structure> INSURANCE_List = new List<OMN_O07_PATIENT_INSURANCE_Structure>();

            // PID is optional to this loop: if the run starts otherwise, patientIdentification
            // stays null and the same line is tried against the later steps.
            if (p == "PID")
            {
                patientIdentification = new PID_Segment(segments[i++], fieldSeperator, encodingChars);
                // When the lines run out, p becomes the empty string, which no later step and no
                // nested Contains check is expected to match.
                p = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }


            if (p == "PD1")
            {
                additionalDemographics = new PD1_Segment(segments[i++], fieldSeperator, encodingChars);
                p = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }


            // PRT lines are taken here only if they come directly after PID or PD1; PRT lines that
            // belong to the nested groups are read later by those groups.
            while (p == "PRT")
            {
                 PRT_s.Add( new PRT_Segment(segments[i++], fieldSeperator, encodingChars) );
                p = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            // Notes are read only after the PRT lines; an NTE placed before a PRT ends the PRT
            // step and the later PRT is then not taken by this step.
            while (p == "NTE")
            {
                 NTE_s.Add( new NTE_Segment(segments[i++], fieldSeperator, encodingChars) );
                p = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            // Every consecutive line whose ID the visit group accepts is copied into tempList and
            // the whole run is parsed as one visit group.
            if (OMN_O07_PATIENT_PATIENT_VISIT_Structure.Contains(p))
            {
                List<string> tempList = new List<string>();
                while (OMN_O07_PATIENT_PATIENT_VISIT_Structure.Contains(p))
                {
                    tempList.Add(segments[i++]);
                    // At the end of the array the loop breaks with p set to the empty string, so
                    // the group built below holds every remaining accepted line.
                    if (i < segments.Length) p = segments[i].Substring(0, 3); else {p = ""; break;}
                }
                patientVisit = new OMN_O07_PATIENT_PATIENT_VISIT_Structure(tempList.ToArray(), fieldSeperator, encodingChars);
            }

            // Insurance may repeat: lines are buffered until a line that opens a new insurance
            // group arrives while the buffer is not empty, and then the buffer becomes one
            // structure.
            if (OMN_O07_PATIENT_INSURANCE_Structure.Contains(p))
            {
                List<string> tempList = new List<string>();
                while (OMN_O07_PATIENT_INSURANCE_Structure.Contains(p))
                {
                    // For lines A, B, A where only A starts a group, the second A flushes [A, B]
                    // and the closing Add below flushes [A], giving two insurance entries.
                    if(OMN_O07_PATIENT_INSURANCE_Structure.StartOfStructure(p) && tempList.Count > 0)
                    {
                        INSURANCE_List.Add(new OMN_O07_PATIENT_INSURANCE_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
                        tempList = new List<string>();
                    }
                    tempList.Add(segments[i++]);
                    if (i < segments.Length) p = segments[i].Substring(0, 3); else { p = ""; break;}
                }
                // The last buffered group is added after the loop, since the loop only flushes
                // when a new group begins.
                INSURANCE_List.Add(new OMN_O07_PATIENT_INSURANCE_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
            }


            // GT1 is read only after the visit and insurance groups; a GT1 line placed earlier
            // ends the earlier steps and is not read by this one.
            if (p == "GT1")
            {
                guarantor = new GT1_Segment(segments[i++], fieldSeperator, encodingChars);
                p = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            // Collects consecutive AL1 lines; any line after them that fits no step is left
            // unread.
            while (p == "AL1")
            {
                 AL1_s.Add( new AL1_Segment(segments[i++], fieldSeperator, encodingChars) );
                p = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }


            // Each repeating part gets an array even when empty, so these four properties are not
            // null after parsing.
            participationForPatient = PRT_s.ToArray();
            notesAndCommentsForPatientId = NTE_s.ToArray();
            allergyInformation = AL1_s.ToArray();
            insurance = INSURANCE_List.ToArray();

        }
        #endregion


        #region Contains
        /// <summary>
        /// Accepts this group's own IDs and also any ID accepted by the nested visit or insurance
        /// groups, so all their lines stay inside one patient group.
        /// </summary>
        public static bool Contains(string str)
        {
            if ( str == "PID") return true;
            if ( str == "PD1") return true;
            if ( str == "PRT") return true;
            if ( str == "NTE") return true;
            if ( str == "GT1") return true;
            if ( str == "AL1") return true;
            if(OMN_O07_PATIENT_PATIENT_VISIT_Structure.Contains(str)) return true;
            if(OMN_O07_PATIENT_INSURANCE_Structure.Contains(str))  return true;
            return false;
        }
        #endregion

        #region StartOfStructure
        /// <summary>
        /// Only PID begins a patient group, so a second PID within a parent's run starts another
        /// repetition.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if ( str== "PID") return true;
            return false;
        }
        #endregion


        #region StructureToString
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder builder = new StringBuilder();
            StringBuilder tempStr = new StringBuilder();
            // Single segments are written with a leading '\r', so PID and PD1 alone give
            // "\rPID…\rPD1…".
            char SegEnd = '\r';

            if (patientIdentification != null) {builder.Append(SegEnd+patientIdentification.ToString(fieldSeperator, encodingChars));}
if (additionalDemographics != null) {builder.Append(SegEnd+additionalDemographics.ToString(fieldSeperator, encodingChars));}
            if (participationForPatient != null && participationForPatient.Count() > 0)
            {
                foreach(PRT_Segment temp in participationForPatient)
                {
                    tempStr.Append(SegEnd);
                    tempStr.Append(temp.ToString(fieldSeperator,encodingChars));
                }
                builder.Append(tempStr);
                // The shared buffer is cleared after each repeating part so the next part does not
                // write these segments again.
                tempStr = new StringBuilder();
            }

            if (notesAndCommentsForPatientId != null && notesAndCommentsForPatientId.Count() > 0)
            {
                foreach(NTE_Segment temp in notesAndCommentsForPatientId)
                {
                    tempStr.Append(SegEnd);
                    tempStr.Append(temp.ToString(fieldSeperator,encodingChars));
                }
                builder.Append(tempStr);
                tempStr = new StringBuilder();
            }

            // The nested group's text is appended without adding a '\r' here, unlike the single
            // segments written by this method.
            if (patientVisit != null) {builder.Append(patientVisit.ToString(fieldSeperator, encodingChars));}

	        // Each insurance group's text is appended in array order with no separator added here.
	        if (insurance != null && insurance.Count() > 0)
            {
                foreach(OMN_O07_PATIENT_INSURANCE_Structure temp in insurance)
                {
                    tempStr.Append(temp.ToString(fieldSeperator,encodingChars));
                }
                builder.Append(tempStr);
                tempStr = new StringBuilder();
            }
            // Written after the nested groups, following the same order in which Parser reads the
            // lines.
            if (guarantor != null) {builder.Append(SegEnd+guarantor.ToString(fieldSeperator, encodingChars));}
            // Allergy entries come last in the output, each with a leading '\r'; a null or empty
            // array writes nothing.
            if (allergyInformation != null && allergyInformation.Count() > 0)
            {
                foreach(AL1_Segment temp in allergyInformation)
                {
                    tempStr.Append(SegEnd);
                    tempStr.Append(temp.ToString(fieldSeperator,encodingChars));
                }
                builder.Append(tempStr);
                tempStr = new StringBuilder();
            }

            return builder.ToString();
        }
        #endregion
    }}
