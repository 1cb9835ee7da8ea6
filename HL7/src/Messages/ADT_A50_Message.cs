/*
 * Reads and writes a change-visit-number message and builds its acknowledgment. Its body, after
 * the header, may hold software segments, a user credential, an event segment, patient
 * identification, extra demographics, merge information and a patient visit. The constructors hand
 * the lines to the base class's MessageParser, which calls Parser to fill the fields in one fixed
 * order. MessageToString emits the filled fields in that same order, and BuildACK answers using
 * the header the base class keeps as messageHeader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using HL7.Segments;
using HL7.DataTypes;
using HL7.Structures;
using HL7;

namespace HL7.Messages
{
    /// <summary>
    /// Change visit number
    /// </summary>
    public class ADT_A50_Message : Message
    {
        #region Private Fields

        /// <summary>
        /// Set by Parser to an array of all leading SFT segments, empty when there are none; each
        /// single-segment field below stays null unless its segment appears in the expected
        /// position.
        /// </summary>
        private SFT_Segment[] _softwareSegment;
        private UAC_Segment _userAuthenticationCredential;
        private EVN_Segment _eventType;
        private PID_Segment _patientIdentification;
        private PD1_Segment _additionalDemographics;
        private MRG_Segment _mergeInformation;
        private PV1_Segment _patientVisit;

        #endregion

        #region Public Fields

        /// <summary>
        /// Getter and setter for software
        /// </summary>
        public SFT_Segment[] softwareSegment { get => _softwareSegment; set => _softwareSegment = value; }

        /// <summary>
        /// Getter and setter for userAuthenticationCredential
        /// </summary>
        public UAC_Segment userAuthenticationCredential { get => _userAuthenticationCredential; set => _userAuthenticationCredential = value; }

        /// <summary>
        /// Getter and setter for eventType
        /// </summary>
        public EVN_Segment eventType { get => _eventType; set => _eventType = value; }

        /// <summary>
        /// Getter and setter for patientIdentification
        /// </summary>
        public PID_Segment patientIdentification { get => _patientIdentification; set => _patientIdentification = value; }

        /// <summary>
        /// Getter and setter for additionalDemographics
        /// </summary>
        public PD1_Segment additionalDemographics { get => _additionalDemographics; set => _additionalDemographics = value; }

        /// <summary>
        /// Getter and setter for mergeInformation
        /// </summary>
        public MRG_Segment mergeInformation { get => _mergeInformation; set => _mergeInformation = value; }

        /// <summary>
        /// Getter and setter for patientVisit
        /// </summary>
        public PV1_Segment patientVisit { get => _patientVisit; set => _patientVisit = value; }

        #endregion

        #region Constructors

        public ADT_A50_Message() : base() { }

        /// <summary>
        /// Because both CR and LF split the text, CRLF line endings leave an empty string between
        /// segments; a null message throws on Split.
        /// </summary>
        public ADT_A50_Message(string message) : base()
        {
            base.MessageParser(message.Split(new[] { '\r', '\n' }));

        }
        public ADT_A50_Message(string[] message) : base()
        {
            base.MessageParser(message);
        }

        #endregion

        #region Parser Override Methods

        /// <summary>
        /// Each tag is tested once, in the order SFT, UAC, EVN, PID, PD1, MRG, PV1, and parsing
        /// stops at the first tag that does not fit. So MSH, PID, EVN reads PID and then stops,
        /// because EVN is no longer checked. Each segment reached must be at least three characters
        /// long, since Substring(0, 3) throws on shorter text.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Starting at 1 skips the header at index 0, which this method never parses.
            int i = 1;
            // A header-only message gets an empty tag here, since index 1 does not exist.
            string seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
            List<SFT_Segment> _SFT_Segment_List = new List<SFT_Segment>();

            while (seg == "SFT")
            {
                _SFT_Segment_List.Add(new SFT_Segment(segments[i++], fieldSeperator, encodingChars));
                seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (seg == "UAC")
            {
                this.userAuthenticationCredential = new UAC_Segment(segments[i++], fieldSeperator, encodingChars);
                seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (seg == "EVN")
            {
                this.eventType = new EVN_Segment(segments[i++], fieldSeperator, encodingChars);
                seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (seg == "PID")
            {
                this.patientIdentification = new PID_Segment(segments[i++], fieldSeperator, encodingChars);
                seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (seg == "PD1")
            {
                this.additionalDemographics = new PD1_Segment(segments[i++], fieldSeperator, encodingChars);
                seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // MRG is tested only after PID and PD1, so an MRG placed before PID ends parsing at
            // that point.
            if (seg == "MRG")
            {
                this.mergeInformation = new MRG_Segment(segments[i++], fieldSeperator, encodingChars);
                seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (seg == "PV1")
            {
                this.patientVisit = new PV1_Segment(segments[i++], fieldSeperator, encodingChars);
                seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }


            // Assigned even when the list is empty, so callers see an empty array rather than
            // null.
            this.softwareSegment = _SFT_Segment_List.ToArray();

        }

        /// <summary>
        /// Returns only the body, each present segment prefixed by a carriage return; the output
        /// thus begins with a carriage return and never ends with one.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder sg = new StringBuilder();
            char datapartitionSeperator = '\r';
            if (softwareSegment != null && softwareSegment.Count() != default(int))
            {
                foreach (SFT_Segment msgObj in softwareSegment)
                {
                    sg.Append(datapartitionSeperator);
                    sg.Append(msgObj.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sg);
                sg = new StringBuilder();
            }
            //non-required segment
            if (userAuthenticationCredential != null)
            {
                sb.Append(datapartitionSeperator + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }
            //non-required segment
            if (eventType != null)
            {
                sb.Append(datapartitionSeperator + this.eventType.ToString(fieldSeperator, encodingChars));
            }
            //non-required segment
            if (patientIdentification != null)
            {
                sb.Append(datapartitionSeperator + this.patientIdentification.ToString(fieldSeperator, encodingChars));
            }
            //non-required segment
            if (additionalDemographics != null)
            {
                sb.Append(datapartitionSeperator + this.additionalDemographics.ToString(fieldSeperator, encodingChars));
            }
            // Written between the demographics and the visit segment, the same position Parser
            // looks for it in.
            if (mergeInformation != null)
            {
                sb.Append(datapartitionSeperator + this.mergeInformation.ToString(fieldSeperator, encodingChars));
            }
            //non-required segment
            if (patientVisit != null)
            {
                sb.Append(datapartitionSeperator + this.patientVisit.ToString(fieldSeperator, encodingChars));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Always replies with acknowledgment code AA and version 2.7, whatever this message
        /// contains.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ackMessage = new ACK_Message();
            // The header is rebuilt from its original text, and the edits to messageType below
            // change the object taken from this rebuilt copy.
            MSH_Segment msg_Header = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment ack_Header = new MSH_Segment();
            MSA_Segment ack_List = new MSA_Segment();
            ack_Header.fieldSeparator = msg_Header.fieldSeparator;
            ack_Header.encodingCharacters = msg_Header.encodingCharacters;
            ack_Header.sendingApplication = msg_Header.receivingApplication;
            ack_Header.receivingApplication = msg_Header.sendingApplication;
            ack_Header.sendingFacility = msg_Header.receivingFacility;
            ack_Header.receivingFacility = msg_Header.sendingFacility;
            // DateTime.Now is local time; the format packs it into fourteen digits, year first and
            // seconds last.
            ack_Header.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
            ack_Header.messageType = msg_Header.messageType;
            ack_Header.messageType.messageCode = new ID_DataType("ACK");
            ack_Header.messageType.messageStructure = new ID_DataType("ACK");
            // The original text of the incoming type is cleared once both its code and structure
            // are set to ACK.
            ack_Header.messageType.originalDataTypeText = "";
            ack_Header.messageControlId = msg_Header.messageControlId;
            ack_Header.processingId = msg_Header.processingId;
            ack_Header.versionId = new VID_DataType("2.7");
            ack_List.acknowledgmentCode = new ID_DataType("AA");
            // The incoming control ID is echoed here and in the reply header, so the reply can be
            // matched to this message.
            ack_List.messageControlId = msg_Header.messageControlId;
            ackMessage.messageHeader = ack_Header;
            ackMessage.messageAcknowledgment = ack_List;
            return ackMessage;
        }

        #endregion
    }
}
