using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.Structures;
using HL7.DataTypes;

namespace HL7.Messages
{
    /// <summary>
    /// HL7 Version 2.7 - Message RRI_I12 - Patient Referral Acknowledgment
    /// <para>This message conveys to the sender of a prior Request for Patient Referal message or Request for Patient Referral(document type) message that it has been received along with a response.</para>
    /// </summary>
    public class RRI_I12_Message : Message
    {
        #region HL7v27/MessageProperties

        private SFT_Segment[] _softwareSegment;
        private UAC_Segment _userAuthenticationCredential;
        private MSA_Segment _messageAcknowledgment;
        private RF1_Segment _referralInformation;
        private RRI_I12_AUTHORIZATION_CONTACT_Structure _authorizationContact;
        private RRI_I12_PROVIDER_CONTACT_Structure[] _providerContact;
        private PID_Segment _patientIdentification;
        private ACC_Segment _accidentInformation;
        private DG1_Segment[] _diagnosis;
        private DRG_Segment[] _diagnosisRelatedGroup;
        private AL1_Segment[] _allergyInformation;
        private RRI_I12_PROCEDURE_Structure[] _procedure1;
        private RRI_I12_OBSERVATION_Structure[] _observation;
        private RRI_I12_PATIENT_VISIT_Structure _patientVisit;
        private NTE_Segment[] _notesAndComments;

        /// <summary>
        /// SFT - Software Segment (Optional)
        /// </summary>
        public SFT_Segment[] softwareSegment
        {
            get { return _softwareSegment; }
            set { _softwareSegment = value; }
        }

        /// <summary>
        /// UAC - User Authentication Credential Segment (Optional)
        /// </summary>
        public UAC_Segment userAuthenticationCredential
        {
            get { return _userAuthenticationCredential; }
            set { _userAuthenticationCredential = value; }
        }

        /// <summary>
        /// MSA - Message Acknowledgment Segment (Required)
        /// </summary>
        public MSA_Segment messageAcknowledgment
        {
            get { return _messageAcknowledgment; }
            set { _messageAcknowledgment = value; }
        }

        /// <summary>
        /// RF1 - Referral Information Segment (Optional)
        /// </summary>
        public RF1_Segment referralInformation
        {
            get { return _referralInformation; }
            set { _referralInformation = value; }
        }

        /// <summary>
        /// AUTHORIZATION_CONTACT (Optional)
        /// </summary>
        public RRI_I12_AUTHORIZATION_CONTACT_Structure authorizationContact
        {
            get { return _authorizationContact; }
            set { _authorizationContact = value; }
        }

        /// <summary>
        /// PROVIDER_CONTACT (Optional Repeating)
        /// </summary>
        public RRI_I12_PROVIDER_CONTACT_Structure[] providerContact
        {
            get { return _providerContact; }
            set { _providerContact = value; }
        }

        /// <summary>
        /// PID - Patient Identification Segment (Required)
        /// </summary>
        public PID_Segment patientIdentification
        {
            get { return _patientIdentification; }
            set { _patientIdentification = value; }
        }

        /// <summary>
        /// ACC - Accidental Information Segment (Optional)
        /// </summary>
        public ACC_Segment accidentInformation
        {
            get { return _accidentInformation; }
            set { _accidentInformation = value; }
        }

        /// <summary>
        /// DG1 - Diagnosis Segment (Optional Repeating)
        /// </summary>
        public DG1_Segment[] diagnosis
        {
            get { return _diagnosis; }
            set { _diagnosis = value; }
        }

        /// <summary>
        /// DRG - Diagnosis Related Group Segment (Optional Repeating)
        /// </summary>
        public DRG_Segment[] diagnosisRelatedGroup
        {
            get { return _diagnosisRelatedGroup; }
            set { _diagnosisRelatedGroup = value; }
        }

        /// <summary>
        /// AL1 - Patient Allergy Information Segment (Optional Repeating)
        /// </summary>
        public AL1_Segment[] allergyInformation
        {
            get { return _allergyInformation; }
            set { _allergyInformation = value; }
        }

        /// <summary>
        /// PROCEDURE1 (Optional Repeating)
        /// </summary>
        public RRI_I12_PROCEDURE_Structure[] procedure1
        {
            get { return _procedure1; }
            set { _procedure1 = value; }
        }

        /// <summary>
        /// OBSERVATION (Optional Repeating)
        /// </summary>
        public RRI_I12_OBSERVATION_Structure[] observation
        {
            get { return _observation; }
            set { _observation = value; }
        }

        /// <summary>
        /// PATIENT_VISIT (Optional)
        /// </summary>
        public RRI_I12_PATIENT_VISIT_Structure patientVisit
        {
            get { return _patientVisit; }
            set { _patientVisit = value; }
        }

        /// <summary>
        /// NTE - Notes and Comments Segment (Optional Repeating)
        /// </summary>
        public NTE_Segment[] notesAndComments
        {
            get { return _notesAndComments; }
            set { _notesAndComments = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs an HL7 version 2.7 RRI_I12 message (Patient Referral Acknowledgment)
        /// <para>This message conveys to the sender of a prior Request for Patient Referal message or Request for Patient Referral(document type) message that it has been received along with a response.</para>
        /// </summary>
        public RRI_I12_Message()
            : base()
        {
        }

        /// <summary>
        /// Constructs an HL7 version 2.7 RRI_I12 message (Patient Referral Acknowledgment).
        /// <br>Parses the raw message that was passed in.</br>
        /// <para>This message conveys to the sender of a prior Request for Patient Referal message or Request for Patient Referral(document type) message that it has been received along with a response.</para>
        /// </summary>
        /// <param name="message">
        /// A string containing the raw message.
        /// </param>
        public RRI_I12_Message(string message)
            : base()
        {
            // Both carriage return and line feed count as separators, so text with either line
            // ending splits into segments.
            MessageParser(message.Split(new char[] { (char)Convert.ToInt32("0D", 16), (char)Convert.ToInt32("0A", 16) }));
        }

        /// <summary>
        /// Constructs an HL7 version 2.7 RRI_I12 message (Patient Referral Acknowledgment).
        /// <br>Parses the raw message that was passed in.</br>
        /// <para>This message conveys to the sender of a prior Request for Patient Referal message or Request for Patient Referral(document type) message that it has been received along with a response.</para>
        /// </summary>
        /// <param name="message">
        /// A string array containing the raw message segments as individual components.
        /// </param>
        public RRI_I12_Message(string[] message)
            : base()
        {
            MessageParser(message);
        }
        #endregion

        #region Parser
        /// <summary>
        /// Parses a segment array into Message Properties
        /// </summary>
        /// <param name="segments">
        /// An array of string representations of HL7 segments.
        /// The first segment in the array must be the segment header.
        /// The rest of the array must consist of the remaining segments in the message.
        /// Each string must be an unparsed string representation of an HL7 segment.
        /// </param>
        /// <param name="fieldSeperator">
        /// The char used to seperate message segments into individual fields
        /// </param>
        /// <param name="encodingChars">
        /// An array of chars defining encoding characters, the HL7 standard recognized seperators are:
        /// comp, repeat, escape, subseperator in that order.
        /// </param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            List<SFT_Segment> softwareSegmentLst = new List<SFT_Segment>();
            List<DG1_Segment> diagnosisLst = new List<DG1_Segment>();
            List<DRG_Segment> diagnosisRelatedGroupLst = new List<DRG_Segment>();
            List<AL1_Segment> allergyInformationLst = new List<AL1_Segment>();
            List<NTE_Segment> notesAndCommentsLst = new List<NTE_Segment>();
            List<RRI_I12_PROVIDER_CONTACT_Structure> providerContactLst = new List<RRI_I12_PROVIDER_CONTACT_Structure>();
            List<RRI_I12_PROCEDURE_Structure> procedure1Lst = new List<RRI_I12_PROCEDURE_Structure>();
            List<RRI_I12_OBSERVATION_Structure> observationLst = new List<RRI_I12_OBSERVATION_Structure>();
            // Index 0 is the MSH header, already parsed by the base class, so reading starts at
            // the second segment.
            int segmentIndex = 1;
            /*header already parsed. */
            string segmentName = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0,3) : "";
            // Segments are read in one fixed order. A segment that turns up later than its place
            // is never matched by the later checks, and reading stops at the first name no step
            // accepts.
            while (segmentName == "SFT")
            {
                softwareSegmentLst.Add(new SFT_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
                // Past the last segment the name becomes an empty string, which matches none of
                // the later checks, so each remaining step is skipped.
                segmentName = (segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "");
            }
            if (segmentName == "UAC")
            {
                userAuthenticationCredential = new UAC_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                segmentName = (segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "");
            }
            if (segmentName == "MSA")
            {
                messageAcknowledgment = new MSA_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                segmentName = (segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "");
            }
            if (segmentName == "RF1")
            {
                referralInformation = new RF1_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                segmentName = (segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "");
            }
            // One scratch list is reused by every group below, and each group starts it fresh
            // before collecting segments.
            List<string> tempSegmentGroup;

            // Contains decides which segment names belong to the group; reading continues while
            // the next name still belongs to it.
            if (RRI_I12_AUTHORIZATION_CONTACT_Structure.Contains(segmentName))
            {
                tempSegmentGroup = new List<string>();

                while (RRI_I12_AUTHORIZATION_CONTACT_Structure.Contains(segmentName))
                {
                    tempSegmentGroup.Add(segments[segmentIndex++]);
                    if (segmentIndex < segments.Length)
                        segmentName = segments[segmentIndex].Substring(0, 3);
                    else
                    {
                        segmentName = "";
                        break;
                    }
                }
                // Only one authorization contact is kept, so every consecutive matching segment
                // goes into that single structure.
                authorizationContact = new RRI_I12_AUTHORIZATION_CONTACT_Structure(tempSegmentGroup.ToArray(), fieldSeperator, encodingChars);
            }

            if (RRI_I12_PROVIDER_CONTACT_Structure.Contains(segmentName))
            {
                tempSegmentGroup = new List<string>();

                while (RRI_I12_PROVIDER_CONTACT_Structure.Contains(segmentName))
                {
                    // A name that starts a structure closes the group collected so far, so
                    // repeated provider contacts become separate entries. For example, a second
                    // starting segment after three members gives two entries.
                    if (RRI_I12_PROVIDER_CONTACT_Structure.StartOfStructure(segmentName))
                        if (tempSegmentGroup.Count > 0)
                        {
                            // The Count check stops the very first starting segment from producing
                            // an empty structure.
                            providerContactLst.Add(new RRI_I12_PROVIDER_CONTACT_Structure(tempSegmentGroup.ToArray(), fieldSeperator, encodingChars));
                            tempSegmentGroup = new List<string>();
                        }
                    tempSegmentGroup.Add(segments[segmentIndex++]);
                    if (segmentIndex < segments.Length)
                        segmentName = segments[segmentIndex].Substring(0, 3);
                    else
                    {
                        segmentName = "";
                        break;
                    }
                }
                // The last group is still open when the loop ends, either on a foreign name or at
                // the end of input, so it is added here.
                providerContactLst.Add(new RRI_I12_PROVIDER_CONTACT_Structure(tempSegmentGroup.ToArray(), fieldSeperator, encodingChars));
            }
            // PID is marked required but is only read when present here; without it the property
            // stays null.
            if (segmentName == "PID")
            {
                patientIdentification = new PID_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                segmentName = (segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "");
            }
            if (segmentName == "ACC")
            {
                accidentInformation = new ACC_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                segmentName = (segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "");
            }
            // Repeating plain segments are gathered in sequence. Zero matches leaves the list
            // empty rather than null.
            while (segmentName == "DG1")
            {
                diagnosisLst.Add(new DG1_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
                segmentName = (segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "");

            }
            while (segmentName == "DRG")
            {
                diagnosisRelatedGroupLst.Add(new DRG_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
                segmentName = (segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "");

            }
            while (segmentName == "AL1")
            {
                allergyInformationLst.Add(new AL1_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
                segmentName = (segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "");

            }

            // Procedure groups follow the same rule as provider contacts: each starting segment
            // begins a new entry.
            if (RRI_I12_PROCEDURE_Structure.Contains(segmentName))
            {
                tempSegmentGroup = new List<string>();

                while (RRI_I12_PROCEDURE_Structure.Contains(segmentName))
                {
                    if (RRI_I12_PROCEDURE_Structure.StartOfStructure(segmentName))
                        if (tempSegmentGroup.Count > 0)
                        {
                            // This closes the previous procedure before the new starting segment
                            // is added.
                            procedure1Lst.Add(new RRI_I12_PROCEDURE_Structure(tempSegmentGroup.ToArray(), fieldSeperator, encodingChars));
                            tempSegmentGroup = new List<string>();
                        }
                    tempSegmentGroup.Add(segments[segmentIndex++]);
                    if (segmentIndex < segments.Length)
                        segmentName = segments[segmentIndex].Substring(0, 3);
                    else
                    {
                        segmentName = "";
                        break;
                    }
                }
                // This adds the final open procedure group.
                procedure1Lst.Add(new RRI_I12_PROCEDURE_Structure(tempSegmentGroup.ToArray(), fieldSeperator, encodingChars));
            }

            // Observation groups split on their starting segment in the same way.
            if (RRI_I12_OBSERVATION_Structure.Contains(segmentName))
            {
                tempSegmentGroup = new List<string>();

                while (RRI_I12_OBSERVATION_Structure.Contains(segmentName))
                {
                    if (RRI_I12_OBSERVATION_Structure.StartOfStructure(segmentName))
                        if (tempSegmentGroup.Count > 0)
                        {
                            observationLst.Add(new RRI_I12_OBSERVATION_Structure(tempSegmentGroup.ToArray(), fieldSeperator, encodingChars));
                            tempSegmentGroup = new List<string>();
                        }
                    tempSegmentGroup.Add(segments[segmentIndex++]);
                    if (segmentIndex < segments.Length)
                        segmentName = segments[segmentIndex].Substring(0, 3);
                    else
                    {
                        segmentName = "";
                        break;
                    }
                }
                // This adds the final open observation group.
                observationLst.Add(new RRI_I12_OBSERVATION_Structure(tempSegmentGroup.ToArray(), fieldSeperator, encodingChars));
            }

            // Only one patient visit is kept, and all consecutive member segments form that one
            // structure.
            if (RRI_I12_PATIENT_VISIT_Structure.Contains(segmentName))
            {
                tempSegmentGroup = new List<string>();

                while (RRI_I12_PATIENT_VISIT_Structure.Contains(segmentName))
                {
                    tempSegmentGroup.Add(segments[segmentIndex++]);
                    if (segmentIndex < segments.Length)
                        segmentName = segments[segmentIndex].Substring(0, 3);
                    else
                    {
                        segmentName = "";
                        break;
                    }
                }
                patientVisit = new RRI_I12_PATIENT_VISIT_Structure(tempSegmentGroup.ToArray(), fieldSeperator, encodingChars);
            }
            while (segmentName == "NTE")
            {
                notesAndCommentsLst.Add(new NTE_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
                segmentName = (segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "");

            }
            // After parsing, the repeating properties are always arrays, empty when nothing
            // matched. Single-valued properties stay null when absent.
            softwareSegment = softwareSegmentLst.ToArray();
            diagnosis = diagnosisLst.ToArray();
            diagnosisRelatedGroup = diagnosisRelatedGroupLst.ToArray();
            allergyInformation = allergyInformationLst.ToArray();
            notesAndComments = notesAndCommentsLst.ToArray();
            providerContact = providerContactLst.ToArray();
            procedure1 = procedure1Lst.ToArray();
            observation = observationLst.ToArray();
        }
        #endregion

        #region Serializer
        /// <summary>
        /// From an existing set of message properties, serialize them into an HL7 standard message, built from a string.
        /// </summary>
        /// <param name="fieldSeperator">
        /// The char used for seperating the fields of a message.
        /// </param>
        /// <param name="encodingChars">
        /// The chars used for encoding in an HL7 message.
        /// </param>
        /// <returns>
        /// A string of the HL7 message (unparsed)
        /// </returns>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder results = new StringBuilder();
            StringBuilder sBuilder = new StringBuilder();
            // Output always uses carriage return alone between segments, even if the input was
            // split on line feeds.
            char segSep = HL7Constants.SEGMENT_TERMINATOR_CR;
            // The plain segments below each get a carriage return placed in front, so the result
            // begins with a separator and is meant to follow the header text.
            if (softwareSegment != null && softwareSegment.Count() != 0)
            {
                foreach (SFT_Segment s in softwareSegment)
                {
                    // The separator goes before the segment, never after it, so nothing trails the
                    // last segment.
                    sBuilder.Append(segSep);
                    sBuilder.Append(s.ToString(fieldSeperator, encodingChars));
                }
                // The builder is reset after each repeating block so its text is not appended
                // twice.
                results.Append(sBuilder);
                sBuilder = new StringBuilder();
            }
            if (userAuthenticationCredential != null)
                results.Append(segSep + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            if (messageAcknowledgment != null)
                results.Append(segSep + messageAcknowledgment.ToString(fieldSeperator, encodingChars));
            if (referralInformation != null)
                results.Append(segSep + referralInformation.ToString(fieldSeperator, encodingChars));
            // No separator is added in front of group text here, so a structure's own text has to
            // begin with one.
            if (authorizationContact != null)
                results.Append(authorizationContact.ToString(fieldSeperator, encodingChars));
            // Provider contacts are written in stored order, matching the order they were parsed.
            if (providerContact != null && providerContact.Count() != 0)
            {
                foreach (RRI_I12_PROVIDER_CONTACT_Structure s in providerContact)
                {
                    sBuilder.Append(s.ToString(fieldSeperator, encodingChars));
                }
                results.Append(sBuilder);
                sBuilder = new StringBuilder();
            }
            // The write order mirrors the parse order, so text produced here can be parsed back
            // into the same properties.
            if (patientIdentification != null)
                results.Append(segSep + patientIdentification.ToString(fieldSeperator, encodingChars));
            if (accidentInformation != null)
                results.Append(segSep + accidentInformation.ToString(fieldSeperator, encodingChars));
            if (diagnosis != null && diagnosis.Count() != 0)
            {
                foreach (DG1_Segment s in diagnosis)
                {
                    sBuilder.Append(segSep);
                    sBuilder.Append(s.ToString(fieldSeperator, encodingChars));
                }
                results.Append(sBuilder);
                sBuilder = new StringBuilder();
            }
            if (diagnosisRelatedGroup != null && diagnosisRelatedGroup.Count() != 0)
            {
                foreach (DRG_Segment s in diagnosisRelatedGroup)
                {
                    sBuilder.Append(segSep);
                    sBuilder.Append(s.ToString(fieldSeperator, encodingChars));
                }
                results.Append(sBuilder);
                sBuilder = new StringBuilder();
            }
            if (allergyInformation != null && allergyInformation.Count() != 0)
            {
                foreach (AL1_Segment s in allergyInformation)
                {
                    sBuilder.Append(segSep);
                    sBuilder.Append(s.ToString(fieldSeperator, encodingChars));
                }
                results.Append(sBuilder);
                sBuilder = new StringBuilder();
            }
            // Procedure text is appended with no separator added here, the same as the other
            // groups.
            if (procedure1 != null && procedure1.Count() != 0)
            {
                foreach (RRI_I12_PROCEDURE_Structure s in procedure1)
                {
                    sBuilder.Append(s.ToString(fieldSeperator, encodingChars));
                }
                results.Append(sBuilder);
                sBuilder = new StringBuilder();
            }
            if (observation != null && observation.Count() != 0)
            {
                foreach (RRI_I12_OBSERVATION_Structure s in observation)
                {
                    sBuilder.Append(s.ToString(fieldSeperator, encodingChars));
                }
                results.Append(sBuilder);
                sBuilder = new StringBuilder();
            }
            if (patientVisit != null)
                results.Append(patientVisit.ToString(fieldSeperator, encodingChars));
            // Notes come last, as in the parser.
            if (notesAndComments != null && notesAndComments.Count() != 0)
            {
                foreach (NTE_Segment s in notesAndComments)
                {
                    sBuilder.Append(segSep);
                    sBuilder.Append(s.ToString(fieldSeperator, encodingChars));
                }
                results.Append(sBuilder);
                sBuilder = new StringBuilder();
            }
            
            return results.ToString();
        }
        #endregion
        #region HL7v27ACK
        /// <summary>
        /// Builds the ACK version of the current message.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ack = new ACK_Message();
            // The header is parsed again from its original text, so changes made to this copy
            // leave the message's own header untouched.
            MSH_Segment inHeaderSeg = new MSH_Segment(messageHeader.originalSegmentText);
            MSH_Segment msh = new MSH_Segment();
            MSA_Segment msa = new MSA_Segment();
            // The reply keeps the sender's separators so it can be read with the same encoding.
            msh.fieldSeparator = inHeaderSeg.fieldSeparator;
            msh.encodingCharacters = inHeaderSeg.encodingCharacters;
            //Swap Sender/Receivers Apps
            msh.sendingApplication = inHeaderSeg.receivingApplication;
            // The receiving side becomes the sender of the reply, so the reply travels back to
            // where the request came from.
            msh.receivingApplication = inHeaderSeg.sendingApplication;
            msh.sendingFacility = inHeaderSeg.receivingFacility;
            msh.receivingFacility = inHeaderSeg.sendingFacility;
            // Local time, formatted as 14 digits: four for the year, then two each for month, day,
            // hour, minute and second.
            msh.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            // This is the same object as the reparsed header's message type, so the edits below
            // change only that local copy.
            msh.messageType = inHeaderSeg.messageType;
            // The code and structure are both set to ACK; any trigger event copied from the
            // incoming type stays as it was.
            msh.messageType.messageCode = new ID_DataType("ACK", false);
            msh.messageType.messageStructure = new ID_DataType("ACK", false);
            // The copied original text would still name the incoming type; clearing it leaves only
            // the ACK codes set above.
            msh.messageType.originalDataTypeText = "";
            // The reply header reuses the incoming control id rather than creating a new one.
            msh.messageControlId = inHeaderSeg.messageControlId;
            msh.processingId = inHeaderSeg.processingId;
            // The version is always 2.7, whatever the incoming header said.
            msh.versionId = new VID_DataType("2.7", false);

            // The acknowledgment is always AA, accept, whatever the message contained.
            msa.acknowledgmentCode = new ID_DataType("AA", false);
            // The incoming control id is echoed so the sender can match this reply to the message
            // it sent.
            msa.messageControlId = inHeaderSeg.messageControlId;

            ack.messageHeader = msh;
            ack.messageAcknowledgment = msa;

            return ack;
        }
        #endregion
    }
}
