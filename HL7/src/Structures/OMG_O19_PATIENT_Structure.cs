/*
 * Parses and re-serialises a patient group, read in exactly this order: PID, PD1, repeated PRT,
 * NTE and NK1 segments, one nested visit group, repeated nested insurance groups, GT1, and
 * repeated AL1 segments. Parser keeps one index into the raw segment strings and the current
 * three-character name. Each step consumes segments only while the name fits that position, so an
 * out-of-order segment ends parsing and everything after it is left unread. Nested groups receive
 * their own run of raw strings and parse themselves. Contains covers every name this group or its
 * nested groups accept, StartOfStructure marks PID as the opening segment, and StructureToString
 * writes the parts back in parse order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

// Message: OMG_O19, Event:  ,  Structure: OMG_O19_PATIENT
namespace HL7.Structures
{
    public class OMG_O19_PATIENT_Structure : Structure
    {
        #region Private Attributes
        private HL7.Segments.PID_Segment pid;
        private HL7.Segments.PD1_Segment pD1_;
        private HL7.Segments.PRT_Segment[] pRT;
        private HL7.Segments.NTE_Segment[] nTE;
        private HL7.Segments.NK1_Segment[] nK1;
        private HL7.Segments.GT1_Segment gT1;
        private HL7.Segments.AL1_Segment[] al1;
        private OMG_O19_PATIENT_PATIENT_VISIT_Structure patient_Visit;
        /// <summary>
        /// Holds one entry per insurance group found by Parser; each group begins at a segment that
        /// the insurance group's StartOfStructure accepts.
        /// </summary>
        private OMG_O19_PATIENT_INSURANCE_Structure[] insuranceGroups;
        #endregion
        #region Public Attributes
        public HL7.Segments.PID_Segment patientIdentification
        {
            get { return this.pid; }
            set { this.pid = value; }
        }
        public HL7.Segments.PD1_Segment additionalDemographics
        {
            get { return this.pD1_; }
            set { this.pD1_ = value; }
        }
        public HL7.Segments.PRT_Segment[] participationForPatient
        {
            get { return this.pRT; }
            set { this.pRT = value; }
        }
        public HL7.Segments.NTE_Segment[] notesAndCommentsForPatientId
        {
            get { return this.nTE; }
            set { this.nTE = value; }
        }
        public HL7.Segments.NK1_Segment[] nextOfKinAssociatedParties
        {
            get { return this.nK1; }
            set { this.nK1 = value; }
        }
        public HL7.Segments.GT1_Segment guarantor
        {
            get { return this.gT1; }
            set { this.gT1 = value; }
        }
        public HL7.Segments.AL1_Segment[] allergyInformation
        {
            get { return this.al1; }
            set { this.al1 = value; }
        }
        public OMG_O19_PATIENT_PATIENT_VISIT_Structure patientVisit
        {
            get { return this.patient_Visit; }
            set { this.patient_Visit = value; }
        }
        public OMG_O19_PATIENT_INSURANCE_Structure[] insurance
        {
            get { return this.insuranceGroups; }
            set { this.insuranceGroups = value; }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Empty Constructor
        /// </summary>
        public OMG_O19_PATIENT_Structure() :
            base()
        {
        }

        public OMG_O19_PATIENT_Structure(string[] segments) :
            base()
        {
            // Parses with the standard HL7 field separator and encoding characters.
            this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public OMG_O19_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars) :
            base()
        {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        #endregion
        #region Parser
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) 
        {
            int ctr = 0;
            // An empty array, or a first entry shorter than three characters, makes this line
            // throw.
            string curSegmentName = segments[ctr].Substring(0, 3);

            System.Collections.Generic.List<HL7.Segments.PRT_Segment> prt = new System.Collections.Generic.List<HL7.Segments.PRT_Segment>();
            System.Collections.Generic.List<HL7.Segments.NTE_Segment> nte = new System.Collections.Generic.List<HL7.Segments.NTE_Segment>();
            System.Collections.Generic.List<HL7.Segments.NK1_Segment> nk1 = new System.Collections.Generic.List<HL7.Segments.NK1_Segment>();
            System.Collections.Generic.List<HL7.Segments.AL1_Segment> al1 = new System.Collections.Generic.List<HL7.Segments.AL1_Segment>();
            // Inside this method the local list named insurance hides the property of the same
            // name, so the final assignment goes through this.insurance.
            System.Collections.Generic.List<OMG_O19_PATIENT_INSURANCE_Structure> insurance = new System.Collections.Generic.List<OMG_O19_PATIENT_INSURANCE_Structure>();


            if (curSegmentName == "PID")
            {
                this.patientIdentification = new HL7.Segments.PID_Segment(segments[ctr++], fieldSeperator, encodingChars);
                curSegmentName = ctr < segments.Length ? segments[ctr].Substring(0, 3) : "";
            }

            if (curSegmentName == "PD1")
            {
                this.additionalDemographics = new HL7.Segments.PD1_Segment(segments[ctr++], fieldSeperator, encodingChars);
                curSegmentName = ctr < segments.Length ? segments[ctr].Substring(0, 3) : "";
            }

            // PRT, NTE and NK1 are each read as one consecutive run. For {PID, NTE, PRT}, the PRT
            // loop finds NTE and reads nothing, and the NTE loop takes the NTE. The PRT after it
            // is therefore not added to participationForPatient.
            while (curSegmentName == "PRT")
            {
                prt.Add(new HL7.Segments.PRT_Segment(segments[ctr++], fieldSeperator, encodingChars));
                curSegmentName = ctr < segments.Length ? segments[ctr].Substring(0, 3) : "";
            }

            while (curSegmentName == "NTE")
            {
                nte.Add(new HL7.Segments.NTE_Segment(segments[ctr++], fieldSeperator, encodingChars));
                curSegmentName = ctr < segments.Length ? segments[ctr].Substring(0, 3) : "";
            }

            while (curSegmentName == "NK1")
            {
                nk1.Add(new HL7.Segments.NK1_Segment(segments[ctr++], fieldSeperator, encodingChars));
                curSegmentName = ctr < segments.Length ? segments[ctr].Substring(0, 3) : "";
            }

            
            // Every consecutive segment the visit group's Contains accepts goes into a single
            // visit structure. Unlike the insurance step there is no StartOfStructure split, so at
            // most one visit is kept.
            if (OMG_O19_PATIENT_PATIENT_VISIT_Structure.Contains(curSegmentName))
            {
                List<string> temp = new List<string>();

                while (OMG_O19_PATIENT_PATIENT_VISIT_Structure.Contains(curSegmentName))
                {
                    temp.Add(segments[ctr++]);

                    if (ctr < segments.Length) curSegmentName = segments[ctr].Substring(0, 3);
                    else
                    {
                        curSegmentName = "";
                        // Reaching the end sets an empty name, which no later check matches, and
                        // breaks before the index can read past the array.
                        break;
                    }
                }

                // The nested constructor parses the collected strings with the same separators.
                this.patientVisit = new OMG_O19_PATIENT_PATIENT_VISIT_Structure(temp.ToArray(), fieldSeperator, encodingChars);
            }

            
            // Runs only if at least one insurance segment follows, so no empty insurance group is
            // created.
            if (OMG_O19_PATIENT_INSURANCE_Structure.Contains(curSegmentName))
            {
                List<string> temp = new List<string>();
                while (OMG_O19_PATIENT_INSURANCE_Structure.Contains(curSegmentName))
                {
                    // A start segment flushes the current batch if it already holds segments. With
                    // two insurance groups back to back, the second group's opening segment
                    // flushes the first, and the add after the loop stores the second.
                    if (OMG_O19_PATIENT_INSURANCE_Structure.StartOfStructure(curSegmentName) && temp.Count > 0)
                    {
                        insurance.Add(new OMG_O19_PATIENT_INSURANCE_Structure(temp.ToArray(), fieldSeperator, encodingChars));
                        temp = new List<string>();
                    }
                    temp.Add(segments[ctr++]);

                    if (ctr < segments.Length) curSegmentName = segments[ctr].Substring(0, 3);
                    else
                    {
                        curSegmentName = "";
                        break;
                    }
                }
                insurance.Add(new OMG_O19_PATIENT_INSURANCE_Structure(temp.ToArray(), fieldSeperator, encodingChars));
            }

            // GT1 is read only at this position, after any visit and insurance segments, and at
            // most once.
            if (curSegmentName == "GT1")
            {
                this.guarantor = new HL7.Segments.GT1_Segment(segments[ctr++], fieldSeperator, encodingChars);
                curSegmentName = ctr < segments.Length ? segments[ctr].Substring(0, 3) : "";
            }

            while (curSegmentName == "AL1")
            {
                al1.Add(new HL7.Segments.AL1_Segment(segments[ctr++], fieldSeperator, encodingChars));
                curSegmentName = ctr < segments.Length ? segments[ctr].Substring(0, 3) : "";
            }

            // Repeating parts are stored as arrays, empty when none were found. Only instances
            // from the empty constructor, or ones changed by callers, leave them null.
            this.participationForPatient = prt.ToArray();
            this.notesAndCommentsForPatientId = nte.ToArray();
            this.nextOfKinAssociatedParties = nk1.ToArray();
            this.allergyInformation = al1.ToArray();
            this.insurance = insurance.ToArray();
        }
        #endregion
        #region Structure Methods
        /// <summary>
        /// Checks if the structure contains the supplied segment
        /// </summary>
        public new static bool Contains(string str)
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
            
            if (str == "GT1")
                return true;
            
            if (str == "AL1")
                return true;
            
            // Delegating to the nested groups' Contains lets this return true for segments that
            // appear only inside a visit or insurance group.
            if (OMG_O19_PATIENT_PATIENT_VISIT_Structure.Contains(str))
                return true; //Structure (OMG_O19_PATIENT_PATIENT_VISIT)
            if (OMG_O19_PATIENT_INSURANCE_Structure.Contains(str))
                return true; //Structure (OMG_O19_PATIENT_INSURANCE)
            
            return false;
        }

        /// <summary>
        /// Only PID opens a patient group, so a caller splitting a run of patients starts a new
        /// instance at each PID.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "PID")
                return true;
            
            return false;
        }
        #endregion
        #region To String

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder builder = new StringBuilder();
            StringBuilder builder1 = new StringBuilder();
            char separator = '\r';

            if (this.patientIdentification != null)
                builder.Append(separator + this.patientIdentification.ToString(fieldSeperator, encodingChars));
            if (this.additionalDemographics != null)
                builder.Append(separator + this.additionalDemographics.ToString(fieldSeperator, encodingChars));
            if (this.participationForPatient != null && this.participationForPatient.Count() > 0)
            {
                foreach (HL7.Segments.PRT_Segment temp in this.participationForPatient)
                {
                builder1.Append(separator);
                builder1.Append(temp.ToString(fieldSeperator, encodingChars));
                }

                builder.Append(builder1);
                builder1 = new StringBuilder();
            }
            if (this.notesAndCommentsForPatientId != null && this.notesAndCommentsForPatientId.Count() > 0)
            {
                foreach (HL7.Segments.NTE_Segment temp in this.notesAndCommentsForPatientId)
                {
                builder1.Append(separator);
                builder1.Append(temp.ToString(fieldSeperator, encodingChars));
                }

                builder.Append(builder1);
                builder1 = new StringBuilder();
            }
            if (this.nextOfKinAssociatedParties != null && this.nextOfKinAssociatedParties.Count() > 0)
            {
                foreach (HL7.Segments.NK1_Segment temp in this.nextOfKinAssociatedParties)
                {
                builder1.Append(separator);
                builder1.Append(temp.ToString(fieldSeperator, encodingChars));
                }

                builder.Append(builder1);
                builder1 = new StringBuilder();
            }
            // The visit and insurance groups are appended as their ToString returns them, with no
            // '\r' added here as there is for plain segments.
            if (this.patientVisit != null)
                builder.Append(this.patientVisit.ToString(fieldSeperator, encodingChars));
            if (this.insurance != null && this.insurance.Count() > 0)
            {
                foreach (OMG_O19_PATIENT_INSURANCE_Structure temp in this.insurance)
                {
                builder1.Append(temp.ToString(fieldSeperator, encodingChars));
                }

                builder.Append(builder1);
                builder1 = new StringBuilder();
            }
            // Written after insurance and before the allergies, keeping the order in which Parser
            // reads them.
            if (this.guarantor != null)
                builder.Append(separator + this.guarantor.ToString(fieldSeperator, encodingChars));
            if (this.allergyInformation != null && this.allergyInformation.Count() > 0)
            {
                foreach (HL7.Segments.AL1_Segment temp in this.allergyInformation)
                {
                builder1.Append(separator);
                builder1.Append(temp.ToString(fieldSeperator, encodingChars));
                }

                builder.Append(builder1);
                builder1 = new StringBuilder();
            }

            return builder.ToString();
        }

        #endregion
    }
}
