/*
 * Turns HL7 message text for the CQU_I19 type into typed segments and repeating groups, writes
 * them back out as text, and builds a positive acknowledgment. The string constructor splits the
 * text into entries and passes them to MessageParser. Parser then walks those entries once, from
 * front to back, with one cursor. It fills single segments directly and collects repeated segments
 * and groups into lists, which become the array properties at the end. MessageToString emits the
 * same members in the same order, so parsed text written out again keeps its sequence. BuildACK
 * reads the stored header text and builds an ACK that echoes its control id.
 */
using HL7.Segments;
using HL7.DataTypes;
using HL7.Structures;
using System;
using System.Collections.Generic;
using System.Linq;

using System.Text;

namespace HL7.Messages
{
    /// <summary>
    /// Message body for CQU_I19. Members are plain property-backed fields, so callers may also fill
    /// them by hand before serializing instead of parsing.
    /// </summary>
    public class CQU_I19_Message : Message
    {
        /// <summary>
        /// Repeating members such as this one hold an empty array, not null, after Parser runs,
        /// even when the text had none of them.
        /// </summary>
        private SFT_Segment[] _softwareSegment;
        /// <summary>
        /// Single-segment members such as this one are only assigned when their segment is found.
        /// On a new instance they otherwise stay null.
        /// </summary>
        private UAC_Segment _userAuthenticationCredential;
        private MSA_Segment _messageAcknowledgment;
        private ERR_Segment[] _error;
        private RF1_Segment _referralInformation;
        private NK1_Segment[] _nextOfKinAssociatedParties;
        private REL_Segment[] _relationship;
        private CQU_I19_PROVIDER_CONTACT_Structure[] _providerContact;
        private CQU_I19_PATIENT_Structure[] _patient;
        private CQU_I19_INSURANCE_Structure[] _insurance;
        private CQU_I19_APPOINTMENT_HISTORY_Structure[] _appointmentHistory;
        private CQU_I19_CLINICAL_HISTORY_Structure[] _clinicalHistory1;
        private CQU_I19_PATIENT_VISITS_Structure[] _patientVisits;
        private CQU_I19_MEDICATION_HISTORY_Structure[] _medicationHistory11;
        private CQU_I19_PROBLEM_Structure[] _problem1;
        private CQU_I19_GOAL_Structure[] _goal1;
        private CQU_I19_PATHWAY_Structure[] _pathway;

        /// <summary>
        /// Plain accessor with no copying or checks. The caller's array is stored as given and
        /// later read by MessageToString.
        /// </summary>
        public SFT_Segment[] softwareSegment
        {
            get { return this._softwareSegment; }
            set { this._softwareSegment = value; }
        }

        public UAC_Segment userAuthenticationCredential
        {
            get { return this._userAuthenticationCredential; }
            set { this._userAuthenticationCredential = value; }
        }

        public MSA_Segment messageAcknowledgment
        {
            get { return this._messageAcknowledgment; }
            set { this._messageAcknowledgment = value; }
        }

        /// <summary>
        /// May be set to null or to an empty array. MessageToString skips both cases the same way.
        /// </summary>
        public ERR_Segment[] error
        {
            get { return this._error; }
            set { this._error = value; }
        }

        public RF1_Segment referralInformation
        {
            get { return this._referralInformation; }
            set { this._referralInformation = value; }
        }

        public NK1_Segment[] nextOfKinAssociatedParties
        {
            get { return this._nextOfKinAssociatedParties; }
            set { this._nextOfKinAssociatedParties = value; }
        }

        public REL_Segment[] relationship
        {
            get { return this._relationship; }
            set { this._relationship = value; }
        }

        /// <summary>
        /// Each element is one complete group instance built from a run of entries. Its own type
        /// decides which segment names belong to it.
        /// </summary>
        public CQU_I19_PROVIDER_CONTACT_Structure[] providerContact
        {
            get { return this._providerContact; }
            set { this._providerContact = value; }
        }

        public CQU_I19_PATIENT_Structure[] patient
        {
            get { return this._patient; }
            set { this._patient = value; }
        }

        public CQU_I19_INSURANCE_Structure[] insurance
        {
            get { return this._insurance; }
            set { this._insurance = value; }
        }

        public CQU_I19_APPOINTMENT_HISTORY_Structure[] appointmentHistory
        {
            get { return this._appointmentHistory; }
            set { this._appointmentHistory = value; }
        }

        public CQU_I19_CLINICAL_HISTORY_Structure[] clinicalHistory1
        {
            get { return this._clinicalHistory1; }
            set { this._clinicalHistory1 = value; }
        }

        public CQU_I19_PATIENT_VISITS_Structure[] patientVisits
        {
            get { return this._patientVisits; }
            set { this._patientVisits = value; }
        }

        public CQU_I19_MEDICATION_HISTORY_Structure[] medicationHistory11
        {
            get { return this._medicationHistory11; }
            set { this._medicationHistory11 = value; }
        }

        public CQU_I19_PROBLEM_Structure[] problem1
        {
            get { return this._problem1; }
            set { this._problem1 = value; }
        }

        public CQU_I19_GOAL_Structure[] goal1
        {
            get { return this._goal1; }
            set { this._goal1 = value; }
        }

        public CQU_I19_PATHWAY_Structure[] pathway
        {
            get { return this._pathway; }
            set { this._pathway = value; }
        }

        /// <summary>
        /// Create a new instance of the CQU_I19 Message
        /// </summary>
        public CQU_I19_Message() : base() { }

        /// <summary>
        /// Create a new instance of the CQU_I19 Message with given text
        /// </summary>
        /// <param name="message">HL7 message as a string</param>
        public CQU_I19_Message(String message) : base()
        {
            // Splitting on either CR or LF treats each one as a separator. A CR LF pair therefore
            // leaves an empty entry between the two characters, so the text must separate segments
            // with a single character.
            this.MessageParser(message.Split(new char[2] { '\r', '\n' }));
        }

        /// <summary>
        /// Create a new instance of the CQU_I19 Message with given text
        /// </summary>
        /// <param name="message">HL7 message as a string array</param>
        public CQU_I19_Message(String[] message) : base()
        {
            // The caller's array is handed over unchanged, so each entry must already be exactly
            // one segment line.
            MessageParser(message);
        }

        /// <summary>
        /// Reads the body in a fixed order: SFT, UAC, MSA, ERR, RF1, then the provider-contact and
        /// patient groups, NK1, then the insurance to pathway groups, and last REL. Each step is
        /// tried once, and the cursor only moves forward. A segment that appears after its step has
        /// been passed is not matched by any later step. Entries left after the REL step are not
        /// read.
        /// </summary>
        protected override void Parser(String[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Parsing starts at the second entry, and the entry at index 0 is not read here. Every
            // entry this method reaches must be at least three characters long, or Substring
            // throws.
            int currentSegment = 1;
            string segmentName = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";

            // Repeating items gather in lists while the cursor advances. The lists are converted
            // to arrays only once every step has run.
            List<SFT_Segment> mySoftwareSegment = new List<SFT_Segment>();
            List<ERR_Segment> myError = new List<ERR_Segment>();
            List<NK1_Segment> myNextOfKinAssociatedParties = new List<NK1_Segment>();
            List<REL_Segment> myRelationship = new List<REL_Segment>();
            List<CQU_I19_PROVIDER_CONTACT_Structure> myProviderContact = new List<CQU_I19_PROVIDER_CONTACT_Structure>();
            List<CQU_I19_PATIENT_Structure> myPatient = new List<CQU_I19_PATIENT_Structure>();
            List<CQU_I19_INSURANCE_Structure> myInsurance = new List<CQU_I19_INSURANCE_Structure>();
            List<CQU_I19_APPOINTMENT_HISTORY_Structure> myAppointmentHistory = new List<CQU_I19_APPOINTMENT_HISTORY_Structure>();
            List<CQU_I19_CLINICAL_HISTORY_Structure> myClinicalHistory1 = new List<CQU_I19_CLINICAL_HISTORY_Structure>();
            List<CQU_I19_PATIENT_VISITS_Structure> myPatientVisits = new List<CQU_I19_PATIENT_VISITS_Structure>();
            List<CQU_I19_MEDICATION_HISTORY_Structure> myMedicationHistory11 = new List<CQU_I19_MEDICATION_HISTORY_Structure>();
            List<CQU_I19_PROBLEM_Structure> myProblem1 = new List<CQU_I19_PROBLEM_Structure>();
            List<CQU_I19_GOAL_Structure> myGoal1 = new List<CQU_I19_GOAL_Structure>();
            List<CQU_I19_PATHWAY_Structure> myPathway = new List<CQU_I19_PATHWAY_Structure>();
            

            // Takes every consecutive SFT entry. After each one the next three-letter name is
            // read, or an empty name is used when the entries run out, which ends every later
            // step.
            while (segmentName == "SFT")
            {
                mySoftwareSegment.Add(new SFT_Segment(segments[currentSegment++], fieldSeperator, encodingChars));
                segmentName = (currentSegment < segments.Length) ? segments[currentSegment].Substring(0, 3) : "";
            }
            // Takes at most one UAC. If a second UAC follows, its name stays current, and no later
            // step in this method matches it.
            if (segmentName == "UAC")
            {
            this.userAuthenticationCredential = new UAC_Segment(segments[currentSegment++], fieldSeperator, encodingChars);
            segmentName = (currentSegment < segments.Length) ? segments[currentSegment].Substring(0, 3) : "";
            }
            // Optional single MSA, stored directly on the property rather than in a list.
            if (segmentName == "MSA")
            {
            this.messageAcknowledgment = new MSA_Segment(segments[currentSegment++], fieldSeperator, encodingChars);
            segmentName = (currentSegment < segments.Length) ? segments[currentSegment].Substring(0, 3) : "";
            }
            // Consecutive ERR entries, in the same read-then-peek pattern as the SFT loop.
            while (segmentName == "ERR")
            {
                myError.Add(new ERR_Segment(segments[currentSegment++], fieldSeperator, encodingChars));
                segmentName = (currentSegment < segments.Length) ? segments[currentSegment].Substring(0, 3) : "";
            }
            // At most one RF1, read just before the first group so that the group checks see the
            // following entry.
            if (segmentName == "RF1")
            {
            this.referralInformation = new RF1_Segment(segments[currentSegment++], fieldSeperator, encodingChars);
            segmentName = (currentSegment < segments.Length) ? segments[currentSegment].Substring(0, 3) : "";
            }

            // Holds the raw lines of the group instance now being built. Each group block below
            // replaces it with a fresh list.
            List<String> tempSegs;

            // The group's own Contains decides membership, and StartOfStructure decides where a
            // new instance begins. For example, if A starts the group and B belongs to it, the
            // names A B A give two instances, [A B] and [A]. The first one is flushed when the
            // second A is seen.
            if (CQU_I19_PROVIDER_CONTACT_Structure.Contains(segmentName))
            {
                tempSegs = new List<string>();
                while (CQU_I19_PROVIDER_CONTACT_Structure.Contains(segmentName))
                {
                    // The Count check stops an empty instance from being flushed when the very
                    // first entry is a start segment.
                    if (CQU_I19_PROVIDER_CONTACT_Structure.StartOfStructure(segmentName) && tempSegs.Count > 0)
                    {
                        myProviderContact.Add(new CQU_I19_PROVIDER_CONTACT_Structure(tempSegs.ToArray(), fieldSeperator, encodingChars));
                        tempSegs = new List<string>();
                    }
                    // The entry is added as raw text, and the cursor moves past it before the next
                    // name is read.
                    tempSegs.Add(segments[currentSegment++]);
                    if (currentSegment < segments.Length)
                        segmentName = segments[currentSegment].Substring(0, 3);
                    else
                    {
                        // At the end of the entries the name becomes empty and the loop is left at
                        // once. The loop condition is not asked about the empty name.
                        segmentName = "";
                        break;
                    }
                }
                // The last buffered instance still has to be built. It always has at least one
                // line, because the block is only entered when the current name belongs to the
                // group.
                myProviderContact.Add(new CQU_I19_PROVIDER_CONTACT_Structure(tempSegs.ToArray(), fieldSeperator, encodingChars));
            }
            // Same flush-on-start pattern as the provider-contact block, for the patient group.
            if (CQU_I19_PATIENT_Structure.Contains(segmentName))
            {
                tempSegs = new List<string>();
                while (CQU_I19_PATIENT_Structure.Contains(segmentName))
                {
                    if (CQU_I19_PATIENT_Structure.StartOfStructure(segmentName) && tempSegs.Count > 0)
                    {
                        myPatient.Add(new CQU_I19_PATIENT_Structure(tempSegs.ToArray(), fieldSeperator, encodingChars));
                        tempSegs = new List<string>();
                    }
                    tempSegs.Add(segments[currentSegment++]);
                    if (currentSegment < segments.Length)
                        segmentName = segments[currentSegment].Substring(0, 3);
                    else
                    {
                        segmentName = "";
                        break;
                    }
                }
                myPatient.Add(new CQU_I19_PATIENT_Structure(tempSegs.ToArray(), fieldSeperator, encodingChars));
            }
            // NK1 entries sit between the patient and insurance groups. An NK1 that comes after
            // insurance data is not collected here.
            while (segmentName == "NK1")
            {
                myNextOfKinAssociatedParties.Add(new NK1_Segment(segments[currentSegment++], fieldSeperator, encodingChars));
                segmentName = (currentSegment < segments.Length) ? segments[currentSegment].Substring(0, 3) : "";
            }
            // Insurance group, built from consecutive member entries with the same start-and-flush
            // rule.
            if (CQU_I19_INSURANCE_Structure.Contains(segmentName))
            {
                tempSegs = new List<string>();
                while (CQU_I19_INSURANCE_Structure.Contains(segmentName))
                {
                    if (CQU_I19_INSURANCE_Structure.StartOfStructure(segmentName) && tempSegs.Count > 0)
                    {
                        myInsurance.Add(new CQU_I19_INSURANCE_Structure(tempSegs.ToArray(), fieldSeperator, encodingChars));
                        tempSegs = new List<string>();
                    }
                    tempSegs.Add(segments[currentSegment++]);
                    if (currentSegment < segments.Length)
                        segmentName = segments[currentSegment].Substring(0, 3);
                    else
                    {
                        segmentName = "";
                        break;
                    }
                }
                myInsurance.Add(new CQU_I19_INSURANCE_Structure(tempSegs.ToArray(), fieldSeperator, encodingChars));
            }
            // Appointment-history group. It is tried only once the insurance step has passed.
            if (CQU_I19_APPOINTMENT_HISTORY_Structure.Contains(segmentName))
            {
                tempSegs = new List<string>();
                while (CQU_I19_APPOINTMENT_HISTORY_Structure.Contains(segmentName))
                {
                    if (CQU_I19_APPOINTMENT_HISTORY_Structure.StartOfStructure(segmentName) && tempSegs.Count > 0)
                    {
                        myAppointmentHistory.Add(new CQU_I19_APPOINTMENT_HISTORY_Structure(tempSegs.ToArray(), fieldSeperator, encodingChars));
                        tempSegs = new List<string>();
                    }
                    tempSegs.Add(segments[currentSegment++]);
                    if (currentSegment < segments.Length)
                        segmentName = segments[currentSegment].Substring(0, 3);
                    else
                    {
                        segmentName = "";
                        break;
                    }
                }
                myAppointmentHistory.Add(new CQU_I19_APPOINTMENT_HISTORY_Structure(tempSegs.ToArray(), fieldSeperator, encodingChars));
            }
            // Clinical-history group, stored in clinicalHistory1.
            if (CQU_I19_CLINICAL_HISTORY_Structure.Contains(segmentName))
            {
                tempSegs = new List<string>();
                while (CQU_I19_CLINICAL_HISTORY_Structure.Contains(segmentName))
                {
                    if (CQU_I19_CLINICAL_HISTORY_Structure.StartOfStructure(segmentName) && tempSegs.Count > 0)
                    {
                        myClinicalHistory1.Add(new CQU_I19_CLINICAL_HISTORY_Structure(tempSegs.ToArray(), fieldSeperator, encodingChars));
                        tempSegs = new List<string>();
                    }
                    tempSegs.Add(segments[currentSegment++]);
                    if (currentSegment < segments.Length)
                        segmentName = segments[currentSegment].Substring(0, 3);
                    else
                    {
                        segmentName = "";
                        break;
                    }
                }
                myClinicalHistory1.Add(new CQU_I19_CLINICAL_HISTORY_Structure(tempSegs.ToArray(), fieldSeperator, encodingChars));
            }
            // Patient-visits group, same pattern.
            if (CQU_I19_PATIENT_VISITS_Structure.Contains(segmentName))
            {
                tempSegs = new List<string>();
                while (CQU_I19_PATIENT_VISITS_Structure.Contains(segmentName))
                {
                    if (CQU_I19_PATIENT_VISITS_Structure.StartOfStructure(segmentName) && tempSegs.Count > 0)
                    {
                        myPatientVisits.Add(new CQU_I19_PATIENT_VISITS_Structure(tempSegs.ToArray(), fieldSeperator, encodingChars));
                        tempSegs = new List<string>();
                    }
                    tempSegs.Add(segments[currentSegment++]);
                    if (currentSegment < segments.Length)
                        segmentName = segments[currentSegment].Substring(0, 3);
                    else
                    {
                        segmentName = "";
                        break;
                    }
                }
                myPatientVisits.Add(new CQU_I19_PATIENT_VISITS_Structure(tempSegs.ToArray(), fieldSeperator, encodingChars));
            }
            // Medication-history group, stored in medicationHistory11.
            if (CQU_I19_MEDICATION_HISTORY_Structure.Contains(segmentName))
            {
                tempSegs = new List<string>();
                while (CQU_I19_MEDICATION_HISTORY_Structure.Contains(segmentName))
                {
                    if (CQU_I19_MEDICATION_HISTORY_Structure.StartOfStructure(segmentName) && tempSegs.Count > 0)
                    {
                        myMedicationHistory11.Add(new CQU_I19_MEDICATION_HISTORY_Structure(tempSegs.ToArray(), fieldSeperator, encodingChars));
                        tempSegs = new List<string>();
                    }
                    tempSegs.Add(segments[currentSegment++]);
                    if (currentSegment < segments.Length)
                        segmentName = segments[currentSegment].Substring(0, 3);
                    else
                    {
                        segmentName = "";
                        break;
                    }
                }
                myMedicationHistory11.Add(new CQU_I19_MEDICATION_HISTORY_Structure(tempSegs.ToArray(), fieldSeperator, encodingChars));
            }
            // Problem group, stored in problem1.
            if (CQU_I19_PROBLEM_Structure.Contains(segmentName))
            {
                tempSegs = new List<string>();
                while (CQU_I19_PROBLEM_Structure.Contains(segmentName))
                {
                    if (CQU_I19_PROBLEM_Structure.StartOfStructure(segmentName) && tempSegs.Count > 0)
                    {
                        myProblem1.Add(new CQU_I19_PROBLEM_Structure(tempSegs.ToArray(), fieldSeperator, encodingChars));
                        tempSegs = new List<string>();
                    }
                    tempSegs.Add(segments[currentSegment++]);
                    if (currentSegment < segments.Length)
                        segmentName = segments[currentSegment].Substring(0, 3);
                    else
                    {
                        segmentName = "";
                        break;
                    }
                }
                myProblem1.Add(new CQU_I19_PROBLEM_Structure(tempSegs.ToArray(), fieldSeperator, encodingChars));
            }
            // Goal group, stored in goal1.
            if (CQU_I19_GOAL_Structure.Contains(segmentName))
            {
                tempSegs = new List<string>();
                while (CQU_I19_GOAL_Structure.Contains(segmentName))
                {
                    if (CQU_I19_GOAL_Structure.StartOfStructure(segmentName) && tempSegs.Count > 0)
                    {
                        myGoal1.Add(new CQU_I19_GOAL_Structure(tempSegs.ToArray(), fieldSeperator, encodingChars));
                        tempSegs = new List<string>();
                    }
                    tempSegs.Add(segments[currentSegment++]);
                    if (currentSegment < segments.Length)
                        segmentName = segments[currentSegment].Substring(0, 3);
                    else
                    {
                        segmentName = "";
                        break;
                    }
                }
                myGoal1.Add(new CQU_I19_GOAL_Structure(tempSegs.ToArray(), fieldSeperator, encodingChars));
            }
            // Pathway group, the last group step before the trailing REL segments.
            if (CQU_I19_PATHWAY_Structure.Contains(segmentName))
            {
                tempSegs = new List<string>();
                while (CQU_I19_PATHWAY_Structure.Contains(segmentName))
                {
                    if (CQU_I19_PATHWAY_Structure.StartOfStructure(segmentName) && tempSegs.Count > 0)
                    {
                        myPathway.Add(new CQU_I19_PATHWAY_Structure(tempSegs.ToArray(), fieldSeperator, encodingChars));
                        tempSegs = new List<string>();
                    }
                    tempSegs.Add(segments[currentSegment++]);
                    if (currentSegment < segments.Length)
                        segmentName = segments[currentSegment].Substring(0, 3);
                    else
                    {
                        segmentName = "";
                        break;
                    }
                }
                myPathway.Add(new CQU_I19_PATHWAY_Structure(tempSegs.ToArray(), fieldSeperator, encodingChars));
            }
            // REL entries are read last. After this loop, any remaining entries are left unread.
            while (segmentName == "REL")
            {
                myRelationship.Add(new REL_Segment(segments[currentSegment++], fieldSeperator, encodingChars));
                segmentName = (currentSegment < segments.Length) ? segments[currentSegment].Substring(0, 3) : "";
            }

            // Each list is copied out even when it is empty. This is what gives the repeating
            // members their non-null empty arrays after a parse.
            this.softwareSegment = mySoftwareSegment.ToArray();
            this.error = myError.ToArray();
            this.nextOfKinAssociatedParties = myNextOfKinAssociatedParties.ToArray();
            this.relationship = myRelationship.ToArray();
            this.providerContact = myProviderContact.ToArray();
            this.patient = myPatient.ToArray();
            this.insurance = myInsurance.ToArray();
            this.appointmentHistory = myAppointmentHistory.ToArray();
            this.clinicalHistory1 = myClinicalHistory1.ToArray();
            this.patientVisits = myPatientVisits.ToArray();
            this.medicationHistory11 = myMedicationHistory11.ToArray();
            this.problem1 = myProblem1.ToArray();
            this.goal1 = myGoal1.ToArray();
            this.pathway = myPathway.ToArray();
            
        }

        /// <summary>
        /// Builds the body text in the same order Parser reads it. Each plain segment is prefixed
        /// with a carriage return, so a non-empty result starts with that character. The result is
        /// empty only when every member is null or empty.
        /// </summary>
        protected override String MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder segments = new StringBuilder();
            // A scratch buffer reused by every repeating member. It must be renewed after each
            // use, or earlier segments would be appended again with the next member.
            StringBuilder potentialSegments = new StringBuilder();
            // Segments are joined with CR only, and no LF is written. The string constructor also
            // splits on CR.
            const char segmentDelim = '\r';
            
            // A null array and an empty array both produce no output for this member.
            if (this.softwareSegment != null)
            {
                if (this.softwareSegment.Count() != 0)
                {
                    foreach (SFT_Segment segment in this.softwareSegment)
                    {
                        potentialSegments.Append(segmentDelim);
                        potentialSegments.Append(segment.ToString(fieldSeperator, encodingChars));
                    }
                    segments.Append(potentialSegments);
                    potentialSegments = new StringBuilder();
                }
            }
            // Single segments are written only when set, each as a delimiter followed by its own
            // text.
            if (this.userAuthenticationCredential != null)
            {
            segments.Append(segmentDelim + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }
            if (this.messageAcknowledgment != null)
            {
            segments.Append(segmentDelim + this.messageAcknowledgment.ToString(fieldSeperator, encodingChars));
            }
            if (this.error != null)
            {
                if (this.error.Count() != 0)
                {
                    foreach (ERR_Segment segment in this.error)
                    {
                        potentialSegments.Append(segmentDelim);
                        potentialSegments.Append(segment.ToString(fieldSeperator, encodingChars));
                    }
                    segments.Append(potentialSegments);
                    potentialSegments = new StringBuilder();
                }
            }
            if (this.referralInformation != null)
            {
            segments.Append(segmentDelim + this.referralInformation.ToString(fieldSeperator, encodingChars));
            }
            // No delimiter is added in front of a group here. Any separation between segments
            // comes from the text that the group's own ToString returns.
            if (this.providerContact != null)
            {
                if (this.providerContact.Count() != 0)
                {
                    foreach (CQU_I19_PROVIDER_CONTACT_Structure structure in this.providerContact)
                    {
                        potentialSegments.Append(structure.ToString(fieldSeperator, encodingChars));
                    }
                    segments.Append(potentialSegments);
                    potentialSegments = new StringBuilder();
                }
            }
            // Patient groups are written before NK1 segments, matching the order Parser expects.
            if (this.patient != null)
            {
                if (this.patient.Count() != 0)
                {
                    foreach (CQU_I19_PATIENT_Structure structure in this.patient)
                    {
                        potentialSegments.Append(structure.ToString(fieldSeperator, encodingChars));
                    }
                    segments.Append(potentialSegments);
                    potentialSegments = new StringBuilder();
                }
            }
            // NK1 segments, each with its own leading carriage return.
            if (this.nextOfKinAssociatedParties != null)
            {
                if (this.nextOfKinAssociatedParties.Count() != 0)
                {
                    foreach (NK1_Segment segment in this.nextOfKinAssociatedParties)
                    {
                        potentialSegments.Append(segmentDelim);
                        potentialSegments.Append(segment.ToString(fieldSeperator, encodingChars));
                    }
                    segments.Append(potentialSegments);
                    potentialSegments = new StringBuilder();
                }
            }
            // The groups from insurance through pathway follow, in the order Parser reads them.
            if (this.insurance != null)
            {
                if (this.insurance.Count() != 0)
                {
                    foreach (CQU_I19_INSURANCE_Structure structure in this.insurance)
                    {
                        potentialSegments.Append(structure.ToString(fieldSeperator, encodingChars));
                    }
                    segments.Append(potentialSegments);
                    potentialSegments = new StringBuilder();
                }
            }
            if (this.appointmentHistory != null)
            {
                if (this.appointmentHistory.Count() != 0)
                {
                    foreach (CQU_I19_APPOINTMENT_HISTORY_Structure structure in this.appointmentHistory)
                    {
                        potentialSegments.Append(structure.ToString(fieldSeperator, encodingChars));
                    }
                    segments.Append(potentialSegments);
                    potentialSegments = new StringBuilder();
                }
            }
            if (this.clinicalHistory1 != null)
            {
                if (this.clinicalHistory1.Count() != 0)
                {
                    foreach (CQU_I19_CLINICAL_HISTORY_Structure structure in this.clinicalHistory1)
                    {
                        potentialSegments.Append(structure.ToString(fieldSeperator, encodingChars));
                    }
                    segments.Append(potentialSegments);
                    potentialSegments = new StringBuilder();
                }
            }
            if (this.patientVisits != null)
            {
                if (this.patientVisits.Count() != 0)
                {
                    foreach (CQU_I19_PATIENT_VISITS_Structure structure in this.patientVisits)
                    {
                        potentialSegments.Append(structure.ToString(fieldSeperator, encodingChars));
                    }
                    segments.Append(potentialSegments);
                    potentialSegments = new StringBuilder();
                }
            }
            if (this.medicationHistory11 != null)
            {
                if (this.medicationHistory11.Count() != 0)
                {
                    foreach (CQU_I19_MEDICATION_HISTORY_Structure structure in this.medicationHistory11)
                    {
                        potentialSegments.Append(structure.ToString(fieldSeperator, encodingChars));
                    }
                    segments.Append(potentialSegments);
                    potentialSegments = new StringBuilder();
                }
            }
            if (this.problem1 != null)
            {
                if (this.problem1.Count() != 0)
                {
                    foreach (CQU_I19_PROBLEM_Structure structure in this.problem1)
                    {
                        potentialSegments.Append(structure.ToString(fieldSeperator, encodingChars));
                    }
                    segments.Append(potentialSegments);
                    potentialSegments = new StringBuilder();
                }
            }
            if (this.goal1 != null)
            {
                if (this.goal1.Count() != 0)
                {
                    foreach (CQU_I19_GOAL_Structure structure in this.goal1)
                    {
                        potentialSegments.Append(structure.ToString(fieldSeperator, encodingChars));
                    }
                    segments.Append(potentialSegments);
                    potentialSegments = new StringBuilder();
                }
            }
            if (this.pathway != null)
            {
                if (this.pathway.Count() != 0)
                {
                    foreach (CQU_I19_PATHWAY_Structure structure in this.pathway)
                    {
                        potentialSegments.Append(structure.ToString(fieldSeperator, encodingChars));
                    }
                    segments.Append(potentialSegments);
                    potentialSegments = new StringBuilder();
                }
            }
            // REL segments close the body, as in Parser.
            if (this.relationship != null)
            {
                if (this.relationship.Count() != 0)
                {
                    foreach (REL_Segment segment in this.relationship)
                    {
                        potentialSegments.Append(segmentDelim);
                        potentialSegments.Append(segment.ToString(fieldSeperator, encodingChars));
                    }
                    segments.Append(potentialSegments);
                    potentialSegments = new StringBuilder();
                }
            }
            // The header segment is not written here, so this text holds the body only.
            return segments.ToString();
        }

        /// <summary>
        /// Builds an ACK from the stored header text. Application and facility are swapped between
        /// sender and receiver. The request's control id is echoed in both the new header and the
        /// MSA, and the acknowledgment code is always AA.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ack = new ACK_Message();
            // The header is parsed again from its stored text into a separate object. The edits
            // made below go to that new segment's members rather than to this.messageHeader
            // itself.
            MSH_Segment segMSH = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment ackMSH = new MSH_Segment();
            MSA_Segment ackMSA = new MSA_Segment();

            ackMSH.fieldSeparator = segMSH.fieldSeparator;
            ackMSH.encodingCharacters = segMSH.encodingCharacters;
            // The ACK goes back to the sender, so the sending and receiving pairs are crossed over
            // for both application and facility.
            ackMSH.sendingApplication = segMSH.receivingApplication;
            ackMSH.receivingApplication = segMSH.sendingApplication;
            ackMSH.sendingFacility = segMSH.receivingFacility;
            ackMSH.receivingFacility = segMSH.sendingFacility;
            // Local time as 14 digits. For example, 2:05:09 pm on the 3rd of March gives
            // yyyy0303140509.
            ackMSH.dateTimeOfMessage = new DTM_DataType((DateTime.Now.ToString("yyyyMMddHHmmss")), false);
            // The message type object is taken from the re-parsed header and then changed in
            // place. Its code and structure become ACK, and its stored raw text is cleared.
            ackMSH.messageType = segMSH.messageType;
            ackMSH.messageType.messageCode = new ID_DataType("ACK", false);
            ackMSH.messageType.messageStructure = new ID_DataType("ACK", false);
            ackMSH.messageType.originalDataTypeText = "";
            // Reusing the request's control id lets the receiver pair this ACK with its message.
            ackMSH.messageControlId = segMSH.messageControlId;
            ackMSH.processingId = segMSH.processingId;
            // The version is fixed at 2.7, whatever version the request carried.
            ackMSH.versionId = new VID_DataType("2.7", false);

            // Only the AA code is produced here. No error or reject code is ever set by this
            // method.
            ackMSA.acknowledgmentCode = new ID_DataType("AA", false);
            // The MSA carries the same control id as the request header, as the acknowledgment
            // reference.
            ackMSA.messageControlId = segMSH.messageControlId;
            ack.messageHeader = ackMSH;
            ack.messageAcknowledgment = ackMSA;
            return ack;
        }
    }
}
