/*
 * Holds one CCR_I16 message as arrays of segments and segment groups, reads them from raw segment
 * text, writes them back out, and builds a matching acknowledgment. The constructors hand the
 * segment lines to MessageParser. Parser, this type's override, walks them once in a fixed order:
 * SFT, UAC, RF1, the provider contact, clinical order and patient groups, NK1, the insurance,
 * appointment history, clinical history, patient visits, medication history, problem, goal and
 * pathway groups, then REL. MessageToString writes the stored parts in that same order, so a
 * parsed message comes back out in the sequence it was read. BuildACK uses only the stored header
 * text, not the body arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Structures;
using HL7.Segments;
using HL7.DataTypes;

namespace HL7.Messages
{
    /// <summary>
    /// CCR_I16
    /// </summary>
    public class CCR_I16_Message : Message
    {
        /// <summary>
        /// Repeating parts are kept as arrays. After Parser runs, each array is a new one, and it
        /// is empty rather than null when no matching lines were read. A caller may still assign
        /// null through the setter.
        /// </summary>
        SFT_Segment[] _softwareSegment;
        /// <summary>
        /// segment SFT
        /// </summary>
        public SFT_Segment[] softwareSegment { get { return _softwareSegment; } set { _softwareSegment = value; } }
        /// <summary>
        /// This is the one single, non-array part. Parser sets it only when it meets a UAC tag.
        /// Otherwise it keeps its earlier value, which is null for a new instance.
        /// </summary>
        UAC_Segment _userAuthenticationCredential;
        /// <summary>
        /// segment UAC
        /// </summary>
        public UAC_Segment userAuthenticationCredential { get { return _userAuthenticationCredential; } set { _userAuthenticationCredential = value; } }
        /// <summary>
        /// Filled from the RF1 run that Parser reads right after the optional UAC.
        /// </summary>
        RF1_Segment[] _referralInformation;
        /// <summary>
        /// segment RF1
        /// </summary>
        public RF1_Segment[] referralInformation { get { return _referralInformation; } set { _referralInformation = value; } }
        /// <summary>
        /// Parser fills this only at its NK1 step, which comes after the patient group step and
        /// before the insurance group step.
        /// </summary>
        NK1_Segment[] _nextOfKinAssociatedParties;
        /// <summary>
        /// segment NK1
        /// </summary>
        public NK1_Segment[] nextOfKinAssociatedParties { get { return _nextOfKinAssociatedParties; } set { _nextOfKinAssociatedParties = value; } }
        /// <summary>
        /// Parser fills this at its final step, so REL lines are stored only when they come after
        /// every other part that was read.
        /// </summary>
        REL_Segment[] _relationship;
        /// <summary>
        /// segment REL
        /// </summary>
        public REL_Segment[] relationship { get { return _relationship; } set { _relationship = value; } }
        /// <summary>
        /// Each element is one group instance, built from a run of lines that is split wherever the
        /// structure's start tag appears.
        /// </summary>
        CCR_I16_PROVIDER_CONTACT_Structure[] _providerContact;
        /// <summary>
        /// structure PROVIDER_CONTACT
        /// </summary>
        public CCR_I16_PROVIDER_CONTACT_Structure[] providerContact { get { return _providerContact; } set { _providerContact = value; } }
        /// <summary>
        /// The property name is kept as given. Parser fills it at the clinical order group step,
        /// which comes right after provider contact.
        /// </summary>
        CCR_I16_CLINICAL_ORDER_Structure[] _clinicalOrder1;
        /// <summary>
        /// structure CLINICAL_ORDER
        /// </summary>
        public CCR_I16_CLINICAL_ORDER_Structure[] clinicalOrder1 { get { return _clinicalOrder1; } set { _clinicalOrder1 = value; } }
        /// <summary>
        /// Filled at the patient group step. NK1 lines following this group are read separately
        /// into nextOfKinAssociatedParties.
        /// </summary>
        CCR_I16_PATIENT_Structure[] _patient;
        /// <summary>
        /// structure PATIENT
        /// </summary>
        public CCR_I16_PATIENT_Structure[] patient { get { return _patient; } set { _patient = value; } }
        CCR_I16_INSURANCE_Structure[] _insurance;
        /// <summary>
        /// structure INSURANCE
        /// </summary>
        public CCR_I16_INSURANCE_Structure[] insurance { get { return _insurance; } set { _insurance = value; } }
        CCR_I16_APPOINTMENT_HISTORY_Structure[] _appointmentHistory;
        /// <summary>
        /// structure APPOINTMENT_HISTORY
        /// </summary>
        public CCR_I16_APPOINTMENT_HISTORY_Structure[] appointmentHistory { get { return _appointmentHistory; } set { _appointmentHistory = value; } }
        CCR_I16_CLINICAL_HISTORY_Structure[] _clinicalHistory1;
        /// <summary>
        /// structure CLINICAL_HISTORY
        /// </summary>
        public CCR_I16_CLINICAL_HISTORY_Structure[] clinicalHistory1 { get { return _clinicalHistory1; } set { _clinicalHistory1 = value; } }
        CCR_I16_PATIENT_VISITS_Structure[] _patientVisits;
        /// <summary>
        /// structure PATIENT_VISITS
        /// </summary>
        public CCR_I16_PATIENT_VISITS_Structure[] patientVisits { get { return _patientVisits; } set { _patientVisits = value; } }
        /// <summary>
        /// The property name is kept as given. Parser fills it at the medication history group
        /// step, between patient visits and problem.
        /// </summary>
        CCR_I16_MEDICATION_HISTORY_Structure[] _medicationHistory11;
        /// <summary>
        /// structure MEDICATION_HISTORY
        /// </summary>
        public CCR_I16_MEDICATION_HISTORY_Structure[] medicationHistory11 { get { return _medicationHistory11; } set { _medicationHistory11 = value; } }
        CCR_I16_PROBLEM_Structure[] _problem1;
        /// <summary>
        /// structure PROBLEM
        /// </summary>
        public CCR_I16_PROBLEM_Structure[] problem1 { get { return _problem1; } set { _problem1 = value; } }
        CCR_I16_GOAL_Structure[] _goal1;
        /// <summary>
        /// structure GOAL
        /// </summary>
        public CCR_I16_GOAL_Structure[] goal1 { get { return _goal1; } set { _goal1 = value; } }
        /// <summary>
        /// The pathway group is the last group read and written, just before the REL run.
        /// </summary>
        CCR_I16_PATHWAY_Structure[] _pathway1;
        /// <summary>
        /// structure PATHWAY
        /// </summary>
        public CCR_I16_PATHWAY_Structure[] pathway1 { get { return _pathway1; } set { _pathway1 = value; } }

        /// <summary>
        /// Constructor
        /// </summary>
        public CCR_I16_Message() : base() { }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Full message</param>
        public CCR_I16_Message(string message)
            : base()
        {
            // Splits on both carriage return and line feed without removing empty entries. A null
            // message throws NullReferenceException here, before any parsing.
            MessageParser(message.Split(new char[] { '\r', '\n' }));
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Message split into segments</param>
        public CCR_I16_Message(string[] message)
            : base()
        {
            // Uses the array as already split, one segment per entry. No splitting or trimming is
            // done here.
            MessageParser(message);
        }
        /// <summary>
        /// Used when parsing messages to get correct format for each message type
        /// </summary>
        /// <param name="segments">Segments in the message to be parsed</param>
        /// <param name="fieldSeperator">Field seperators for the message to be parsed</param>
        /// <param name="encodingChars">Encoding characters for the message to be parsed</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Parsing starts at index 1, so the first segment is skipped here; with only one entry
            // nothing is read. Every segment read below must be at least three
            // characters long, because its tag is taken with Substring(0, 3). A blank entry, such
            // as one left between '\r' and '\n' by the string constructor's split, is dropped by
            // MessageParser first.
            int pos = 1;
            // stag holds the three-character tag of the next unread line, or an empty string once
            // pos passes the end. Each step below tests stag and advances pos only on a match, so
            // the walk never moves backwards.
            string stag = pos < segments.Length ? segments[pos].Substring(0, 3) : "";
            // One list per repeating part collects results, and all lists become arrays only at
            // the end. If a segment constructor throws partway through, none of the array
            // properties are replaced.
            var retsegso = new List<SFT_Segment>();
            var retsegru = new List<RF1_Segment>();
            var retsegna = new List<NK1_Segment>();
            var retsegre = new List<REL_Segment>();
            var retgrouprco = new List<CCR_I16_PROVIDER_CONTACT_Structure>();
            var retgroupclo1 = new List<CCR_I16_CLINICAL_ORDER_Structure>();
            var retgrouppat = new List<CCR_I16_PATIENT_Structure>();
            var retgroupinso = new List<CCR_I16_INSURANCE_Structure>();
            var retgroupaph = new List<CCR_I16_APPOINTMENT_HISTORY_Structure>();
            var retgroupclh1 = new List<CCR_I16_CLINICAL_HISTORY_Structure>();
            var retgrouppatv = new List<CCR_I16_PATIENT_VISITS_Structure>();
            var retgroupmedh1 = new List<CCR_I16_MEDICATION_HISTORY_Structure>();
            var retgroupprob1 = new List<CCR_I16_PROBLEM_Structure>();
            var retgroupgoa1 = new List<CCR_I16_GOAL_Structure>();
            var retgrouppath1 = new List<CCR_I16_PATHWAY_Structure>();
            // SFT run: zero or more consecutive SFT lines, each parsed as its own segment.
            while (stag == "SFT")
            {
                retsegso.Add(new SFT_Segment(segments[pos++], fieldSeperator, encodingChars));
                stag = (pos < segments.Length) ? segments[pos].Substring(0, 3) : "";
            }
            // The step uses if rather than while, so at most one UAC is read. A second UAC
            // directly after it is not taken as a UAC.
            if (stag == "UAC")
            {
                this.userAuthenticationCredential = new UAC_Segment(segments[pos++], fieldSeperator, encodingChars);
                stag = (pos < segments.Length) ? segments[pos].Substring(0, 3) : "";
            }
            // RF1 run: consecutive RF1 lines after the UAC step. An RF1 line that appears later,
            // after a group, is not matched here again.
            while (stag == "RF1")
            {
                retsegru.Add(new RF1_Segment(segments[pos++], fieldSeperator, encodingChars));
                stag = (pos < segments.Length) ? segments[pos].Substring(0, 3) : "";
            }
            // Group step. The outer if runs only when the current tag belongs to the group, so
            // temp always holds at least one line when the last structure is built after the loop.
            // Inside, a start tag closes the lines collected so far into one structure and begins
            // a new one. For example, with start tag S and member tag M, the tags S M M S M give
            // two structures, [S M M] and [S M].
            if (CCR_I16_PROVIDER_CONTACT_Structure.Contains(stag))
            {
                List<string> temp = new List<string>();
                while (CCR_I16_PROVIDER_CONTACT_Structure.Contains(stag))
                {
                    // The temp.Count > 0 check stops the first line from flushing an empty
                    // structure. It also means a run that begins with a member tag instead of a
                    // start tag still forms the first structure.
                    if (CCR_I16_PROVIDER_CONTACT_Structure.StartOfStructure(stag) && temp.Count > 0)
                    {
                        retgrouprco.Add(new CCR_I16_PROVIDER_CONTACT_Structure(temp.ToArray(), fieldSeperator, encodingChars));
                        temp = new List<string>();
                    }
                    temp.Add(segments[pos++]);
                    // At the end of input stag becomes empty and the loop exits at once, so no
                    // index past the array is read.
                    if (pos < segments.Length)
                        stag = segments[pos].Substring(0, 3);
                    else
                    {
                        stag = "";
                        break;
                    }
                }
                // Builds the last, or only, structure from the lines still in temp.
                retgrouprco.Add(new CCR_I16_PROVIDER_CONTACT_Structure(temp.ToArray(), fieldSeperator, encodingChars));
            }
            // Same pattern as the provider contact step. Provider contact lines that appear after
            // clinical order lines are not picked up again, because the walk has already passed
            // that step.
            if (CCR_I16_CLINICAL_ORDER_Structure.Contains(stag))
            {
                List<string> temp = new List<string>();
                while (CCR_I16_CLINICAL_ORDER_Structure.Contains(stag))
                {
                    if (CCR_I16_CLINICAL_ORDER_Structure.StartOfStructure(stag) && temp.Count > 0)
                    {
                        retgroupclo1.Add(new CCR_I16_CLINICAL_ORDER_Structure(temp.ToArray(), fieldSeperator, encodingChars));
                        temp = new List<string>();
                    }
                    temp.Add(segments[pos++]);
                    if (pos < segments.Length)
                        stag = segments[pos].Substring(0, 3);
                    else
                    {
                        stag = "";
                        break;
                    }
                }
                retgroupclo1.Add(new CCR_I16_CLINICAL_ORDER_Structure(temp.ToArray(), fieldSeperator, encodingChars));
            }
            // Patient group step, same pattern. It runs on whatever tag the clinical order step
            // stopped at.
            if (CCR_I16_PATIENT_Structure.Contains(stag))
            {
                List<string> temp = new List<string>();
                while (CCR_I16_PATIENT_Structure.Contains(stag))
                {
                    if (CCR_I16_PATIENT_Structure.StartOfStructure(stag) && temp.Count > 0)
                    {
                        retgrouppat.Add(new CCR_I16_PATIENT_Structure(temp.ToArray(), fieldSeperator, encodingChars));
                        temp = new List<string>();
                    }
                    temp.Add(segments[pos++]);
                    if (pos < segments.Length)
                        stag = segments[pos].Substring(0, 3);
                    else
                    {
                        stag = "";
                        break;
                    }
                }
                retgrouppat.Add(new CCR_I16_PATIENT_Structure(temp.ToArray(), fieldSeperator, encodingChars));
            }
            // NK1 run, read between the patient group and the insurance group.
            while (stag == "NK1")
            {
                retsegna.Add(new NK1_Segment(segments[pos++], fieldSeperator, encodingChars));
                stag = (pos < segments.Length) ? segments[pos].Substring(0, 3) : "";
            }
            // Insurance group step. It starts from the tag left by the NK1 run, or by the patient
            // step when no NK1 followed.
            if (CCR_I16_INSURANCE_Structure.Contains(stag))
            {
                List<string> temp = new List<string>();
                while (CCR_I16_INSURANCE_Structure.Contains(stag))
                {
                    if (CCR_I16_INSURANCE_Structure.StartOfStructure(stag) && temp.Count > 0)
                    {
                        retgroupinso.Add(new CCR_I16_INSURANCE_Structure(temp.ToArray(), fieldSeperator, encodingChars));
                        temp = new List<string>();
                    }
                    temp.Add(segments[pos++]);
                    if (pos < segments.Length)
                        stag = segments[pos].Substring(0, 3);
                    else
                    {
                        stag = "";
                        break;
                    }
                }
                retgroupinso.Add(new CCR_I16_INSURANCE_Structure(temp.ToArray(), fieldSeperator, encodingChars));
            }
            // Appointment history group step, same collect-and-split pattern as the steps above.
            if (CCR_I16_APPOINTMENT_HISTORY_Structure.Contains(stag))
            {
                List<string> temp = new List<string>();
                while (CCR_I16_APPOINTMENT_HISTORY_Structure.Contains(stag))
                {
                    if (CCR_I16_APPOINTMENT_HISTORY_Structure.StartOfStructure(stag) && temp.Count > 0)
                    {
                        retgroupaph.Add(new CCR_I16_APPOINTMENT_HISTORY_Structure(temp.ToArray(), fieldSeperator, encodingChars));
                        temp = new List<string>();
                    }
                    temp.Add(segments[pos++]);
                    if (pos < segments.Length)
                        stag = segments[pos].Substring(0, 3);
                    else
                    {
                        stag = "";
                        break;
                    }
                }
                retgroupaph.Add(new CCR_I16_APPOINTMENT_HISTORY_Structure(temp.ToArray(), fieldSeperator, encodingChars));
            }
            // Clinical history group step. Its results go to clinicalHistory1.
            if (CCR_I16_CLINICAL_HISTORY_Structure.Contains(stag))
            {
                List<string> temp = new List<string>();
                while (CCR_I16_CLINICAL_HISTORY_Structure.Contains(stag))
                {
                    if (CCR_I16_CLINICAL_HISTORY_Structure.StartOfStructure(stag) && temp.Count > 0)
                    {
                        retgroupclh1.Add(new CCR_I16_CLINICAL_HISTORY_Structure(temp.ToArray(), fieldSeperator, encodingChars));
                        temp = new List<string>();
                    }
                    temp.Add(segments[pos++]);
                    if (pos < segments.Length)
                        stag = segments[pos].Substring(0, 3);
                    else
                    {
                        stag = "";
                        break;
                    }
                }
                retgroupclh1.Add(new CCR_I16_CLINICAL_HISTORY_Structure(temp.ToArray(), fieldSeperator, encodingChars));
            }
            // Patient visits group step, same pattern.
            if (CCR_I16_PATIENT_VISITS_Structure.Contains(stag))
            {
                List<string> temp = new List<string>();
                while (CCR_I16_PATIENT_VISITS_Structure.Contains(stag))
                {
                    if (CCR_I16_PATIENT_VISITS_Structure.StartOfStructure(stag) && temp.Count > 0)
                    {
                        retgrouppatv.Add(new CCR_I16_PATIENT_VISITS_Structure(temp.ToArray(), fieldSeperator, encodingChars));
                        temp = new List<string>();
                    }
                    temp.Add(segments[pos++]);
                    if (pos < segments.Length)
                        stag = segments[pos].Substring(0, 3);
                    else
                    {
                        stag = "";
                        break;
                    }
                }
                retgrouppatv.Add(new CCR_I16_PATIENT_VISITS_Structure(temp.ToArray(), fieldSeperator, encodingChars));
            }
            // Medication history group step. Its results go to medicationHistory11.
            if (CCR_I16_MEDICATION_HISTORY_Structure.Contains(stag))
            {
                List<string> temp = new List<string>();
                while (CCR_I16_MEDICATION_HISTORY_Structure.Contains(stag))
                {
                    if (CCR_I16_MEDICATION_HISTORY_Structure.StartOfStructure(stag) && temp.Count > 0)
                    {
                        retgroupmedh1.Add(new CCR_I16_MEDICATION_HISTORY_Structure(temp.ToArray(), fieldSeperator, encodingChars));
                        temp = new List<string>();
                    }
                    temp.Add(segments[pos++]);
                    if (pos < segments.Length)
                        stag = segments[pos].Substring(0, 3);
                    else
                    {
                        stag = "";
                        break;
                    }
                }
                retgroupmedh1.Add(new CCR_I16_MEDICATION_HISTORY_Structure(temp.ToArray(), fieldSeperator, encodingChars));
            }
            // Problem group step. Its results go to problem1.
            if (CCR_I16_PROBLEM_Structure.Contains(stag))
            {
                List<string> temp = new List<string>();
                while (CCR_I16_PROBLEM_Structure.Contains(stag))
                {
                    if (CCR_I16_PROBLEM_Structure.StartOfStructure(stag) && temp.Count > 0)
                    {
                        retgroupprob1.Add(new CCR_I16_PROBLEM_Structure(temp.ToArray(), fieldSeperator, encodingChars));
                        temp = new List<string>();
                    }
                    temp.Add(segments[pos++]);
                    if (pos < segments.Length)
                        stag = segments[pos].Substring(0, 3);
                    else
                    {
                        stag = "";
                        break;
                    }
                }
                retgroupprob1.Add(new CCR_I16_PROBLEM_Structure(temp.ToArray(), fieldSeperator, encodingChars));
            }
            // Goal group step. Its results go to goal1.
            if (CCR_I16_GOAL_Structure.Contains(stag))
            {
                List<string> temp = new List<string>();
                while (CCR_I16_GOAL_Structure.Contains(stag))
                {
                    if (CCR_I16_GOAL_Structure.StartOfStructure(stag) && temp.Count > 0)
                    {
                        retgroupgoa1.Add(new CCR_I16_GOAL_Structure(temp.ToArray(), fieldSeperator, encodingChars));
                        temp = new List<string>();
                    }
                    temp.Add(segments[pos++]);
                    if (pos < segments.Length)
                        stag = segments[pos].Substring(0, 3);
                    else
                    {
                        stag = "";
                        break;
                    }
                }
                retgroupgoa1.Add(new CCR_I16_GOAL_Structure(temp.ToArray(), fieldSeperator, encodingChars));
            }
            // Pathway group step, the last group read. Its results go to pathway1.
            if (CCR_I16_PATHWAY_Structure.Contains(stag))
            {
                List<string> temp = new List<string>();
                while (CCR_I16_PATHWAY_Structure.Contains(stag))
                {
                    if (CCR_I16_PATHWAY_Structure.StartOfStructure(stag) && temp.Count > 0)
                    {
                        retgrouppath1.Add(new CCR_I16_PATHWAY_Structure(temp.ToArray(), fieldSeperator, encodingChars));
                        temp = new List<string>();
                    }
                    temp.Add(segments[pos++]);
                    if (pos < segments.Length)
                        stag = segments[pos].Substring(0, 3);
                    else
                    {
                        stag = "";
                        break;
                    }
                }
                retgrouppath1.Add(new CCR_I16_PATHWAY_Structure(temp.ToArray(), fieldSeperator, encodingChars));
            }
            // The REL run ends the walk. A line whose tag fits no step at the point the walk has
            // reached ends parsing there. That line and every line after it are not stored by this
            // method.
            while (stag == "REL")
            {
                retsegre.Add(new REL_Segment(segments[pos++], fieldSeperator, encodingChars));
                stag = (pos < segments.Length) ? segments[pos].Substring(0, 3) : "";
            }
            // All arrays are assigned together here, replacing any earlier values. UAC is not set
            // here because it was assigned when it was read.
            this.softwareSegment = retsegso.ToArray();
            this.referralInformation = retsegru.ToArray();
            this.nextOfKinAssociatedParties = retsegna.ToArray();
            this.relationship = retsegre.ToArray();
            this.providerContact = retgrouprco.ToArray();
            this.clinicalOrder1 = retgroupclo1.ToArray();
            this.patient = retgrouppat.ToArray();
            this.insurance = retgroupinso.ToArray();
            this.appointmentHistory = retgroupaph.ToArray();
            this.clinicalHistory1 = retgroupclh1.ToArray();
            this.patientVisits = retgrouppatv.ToArray();
            this.medicationHistory11 = retgroupmedh1.ToArray();
            this.problem1 = retgroupprob1.ToArray();
            this.goal1 = retgroupgoa1.ToArray();
            this.pathway1 = retgrouppath1.ToArray();
        }

        /// <summary>
        /// Converts a message to string format
        /// </summary>
        /// <param name="fieldSeperator">Field seperators for the message to be parsed</param>
        /// <param name="encodingChars">Encoding characters for the message to be parsed</param>
        /// <returns>Message in string format</returns>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            // sb gathers the whole body, and sbLoop collects one repeating part at a time. sbLoop
            // is replaced with a new builder after each append. Without that, the next part would
            // append the earlier part's text a second time.
            StringBuilder sb = new StringBuilder();
            StringBuilder sbLoop = new StringBuilder();
            // Each plain segment is prefixed, not followed, by '\r'. The text therefore starts
            // with a terminator and ends with the last segment's text, and the header is not
            // written here. If every part is null or empty, the result is an empty string.
            char segTerminator = '\r';
            // Null and empty arrays are both skipped, so a property set to null is written the
            // same way as one with no elements.
            if (this.softwareSegment != null && (this.softwareSegment.Count() != 0))
            {
                foreach (SFT_Segment seg in this.softwareSegment)
                {
                    sbLoop.Append(segTerminator);
                    sbLoop.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sbLoop);
                sbLoop = new StringBuilder();
            }
            if (this.userAuthenticationCredential != null)
                sb.Append(segTerminator + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            if (this.referralInformation != null && (this.referralInformation.Count() != 0))
            {
                foreach (RF1_Segment seg in this.referralInformation)
                {
                    sbLoop.Append(segTerminator);
                    sbLoop.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sbLoop);
                sbLoop = new StringBuilder();
            }
            // Groups are appended exactly as their own ToString returns them. No terminator is
            // added here before or between them, unlike the plain segments.
            if (this.providerContact != null && (this.providerContact.Count() != 0))
            {
                foreach (CCR_I16_PROVIDER_CONTACT_Structure seg in this.providerContact)
                {
                    sbLoop.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sbLoop);
                sbLoop = new StringBuilder();
            }
            if (this.clinicalOrder1 != null && (this.clinicalOrder1.Count() != 0))
            {
                foreach (CCR_I16_CLINICAL_ORDER_Structure seg in this.clinicalOrder1)
                {
                    sbLoop.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sbLoop);
                sbLoop = new StringBuilder();
            }
            if (this.patient != null && (this.patient.Count() != 0))
            {
                foreach (CCR_I16_PATIENT_Structure seg in this.patient)
                {
                    sbLoop.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sbLoop);
                sbLoop = new StringBuilder();
            }
            // NK1 is written after the patient groups and before insurance, the same place Parser
            // reads it from.
            if (this.nextOfKinAssociatedParties != null && (this.nextOfKinAssociatedParties.Count() != 0))
            {
                foreach (NK1_Segment seg in this.nextOfKinAssociatedParties)
                {
                    sbLoop.Append(segTerminator);
                    sbLoop.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sbLoop);
                sbLoop = new StringBuilder();
            }
            if (this.insurance != null && (this.insurance.Count() != 0))
            {
                foreach (CCR_I16_INSURANCE_Structure seg in this.insurance)
                {
                    sbLoop.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sbLoop);
                sbLoop = new StringBuilder();
            }
            if (this.appointmentHistory != null && (this.appointmentHistory.Count() != 0))
            {
                foreach (CCR_I16_APPOINTMENT_HISTORY_Structure seg in this.appointmentHistory)
                {
                    sbLoop.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sbLoop);
                sbLoop = new StringBuilder();
            }
            if (this.clinicalHistory1 != null && (this.clinicalHistory1.Count() != 0))
            {
                foreach (CCR_I16_CLINICAL_HISTORY_Structure seg in this.clinicalHistory1)
                {
                    sbLoop.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sbLoop);
                sbLoop = new StringBuilder();
            }
            if (this.patientVisits != null && (this.patientVisits.Count() != 0))
            {
                foreach (CCR_I16_PATIENT_VISITS_Structure seg in this.patientVisits)
                {
                    sbLoop.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sbLoop);
                sbLoop = new StringBuilder();
            }
            if (this.medicationHistory11 != null && (this.medicationHistory11.Count() != 0))
            {
                foreach (CCR_I16_MEDICATION_HISTORY_Structure seg in this.medicationHistory11)
                {
                    sbLoop.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sbLoop);
                sbLoop = new StringBuilder();
            }
            if (this.problem1 != null && (this.problem1.Count() != 0))
            {
                foreach (CCR_I16_PROBLEM_Structure seg in this.problem1)
                {
                    sbLoop.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sbLoop);
                sbLoop = new StringBuilder();
            }
            if (this.goal1 != null && (this.goal1.Count() != 0))
            {
                foreach (CCR_I16_GOAL_Structure seg in this.goal1)
                {
                    sbLoop.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sbLoop);
                sbLoop = new StringBuilder();
            }
            if (this.pathway1 != null && (this.pathway1.Count() != 0))
            {
                foreach (CCR_I16_PATHWAY_Structure seg in this.pathway1)
                {
                    sbLoop.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sbLoop);
                sbLoop = new StringBuilder();
            }
            // REL is written last, just as it is read last, so the order of parts matches the
            // parse order.
            if (this.relationship != null && (this.relationship.Count() != 0))
            {
                foreach (REL_Segment seg in this.relationship)
                {
                    sbLoop.Append(segTerminator);
                    sbLoop.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sbLoop);
                sbLoop = new StringBuilder();
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds an ACK message out of the message
        /// </summary>
        /// <returns>ACK Message based on original message</returns>
        protected override ACK_Message BuildACK()
        {
            // The acknowledgment is built from the stored header text only. That text is parsed
            // again into a new MSH_Segment so each incoming value can be read field by field.
            ACK_Message ack = new ACK_Message();
            var seg = new MSH_Segment(messageHeader.originalSegmentText);
            MSH_Segment msh = new MSH_Segment();
            MSA_Segment msa = new MSA_Segment();
            // The separator and encoding characters are carried over, so the reply uses the same
            // delimiters as the incoming message.
            msh.fieldSeparator = seg.fieldSeparator;
            msh.encodingCharacters = seg.encodingCharacters;
            // Sending and receiving application and facility are swapped, so the reply is
            // addressed back to the sender.
            msh.sendingApplication = seg.receivingApplication;
            msh.receivingApplication = seg.sendingApplication;
            msh.sendingFacility = seg.receivingFacility;
            msh.receivingFacility = seg.sendingFacility;
            // The timestamp is the local clock, formatted as 14 digits from year down to seconds
            // (yyyyMMddHHmmss).
            msh.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"),false);
            // The incoming message type is reused. Its code and structure are then set to ACK, and
            // its original text is set to empty.
            msh.messageType = seg.messageType;
            msh.messageType.messageCode = new ID_DataType("ACK",false);
            msh.messageType.messageStructure = new ID_DataType("ACK",false);
            msh.messageType.originalDataTypeText = "";
            // The incoming control ID is echoed in both MSH and MSA. In HL7, the MSA control ID is
            // how the sender matches an acknowledgment to the message it sent.
            msh.messageControlId = seg.messageControlId;
            msh.processingId = seg.processingId;
            // The version is set to 2.7, whatever version the incoming header carries.
            msh.versionId = new VID_DataType("2.7",false);
            // The code is always AA, application accept. This method has no path that builds a
            // reject or error acknowledgment.
            msa.acknowledgmentCode = new ID_DataType("AA",false);
            msa.messageControlId = seg.messageControlId;
            ack.messageHeader = msh;
            ack.messageAcknowledgment = msa;
            return ack;
        }
    }
}
