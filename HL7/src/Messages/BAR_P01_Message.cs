/*
 * Reads and writes an add-patient-accounts message and builds its acknowledgment. After the
 * header, the body may hold software segments, a user credential, an event segment, patient
 * identification, extra demographics and role segments, then a run of visit groups. The
 * constructors hand the lines to the base class's MessageParser, which calls Parser. Parser reads
 * single and repeated segments in a fixed order and then cuts the visit run into groups, using
 * BAR_P01_VISIT_Structure.Contains and StartOfStructure to decide where each group ends.
 * MessageToString writes everything back in parse order, and BuildACK answers using the base
 * class's messageHeader.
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
    /// Add patient accounts
    /// </summary>
    public class BAR_P01_Message : Message
    {
        #region Private Fields

        private SFT_Segment[] _softwareSegment;
        private UAC_Segment _userAuthenticationCredential;
        private EVN_Segment _eventType;
        private PID_Segment _patientIdentification;
        private PD1_Segment _additionalDemographics;
        /// <summary>
        /// All ROL segments found in a row after PD1; an empty array after parsing when there are
        /// none.
        /// </summary>
        private ROL_Segment[] _role;
        /// <summary>
        /// One entry per visit group cut from the segments after the ROL run; empty after parsing
        /// when no such segment follows.
        /// </summary>
        private BAR_P01_VISIT_Structure[] _visit1;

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
        /// Getter and setter for role
        /// </summary>
        public ROL_Segment[] role { get => _role; set => _role = value; }

        /// <summary>
        /// Getter and setter for visit
        /// </summary>
        public BAR_P01_VISIT_Structure[] visit1 { get => _visit1; set => _visit1 = value; }

        #endregion

        #region Constructors

        public BAR_P01_Message() : base() { }

        public BAR_P01_Message(string message) : base()
        {
            // Splitting on both CR and LF means a CRLF line ending yields an empty entry between
            // segments, which MessageParser drops before Substring(0, 3) in Parser.
            base.MessageParser(message.Split(new[] { '\r', '\n' }));

        }
        public BAR_P01_Message(string[] message) : base()
        {
            base.MessageParser(message);
        }

        #endregion

        #region Parser Override Methods

        /// <summary>
        /// Tags are read in the order SFT (repeating), UAC, EVN, PID, PD1, ROL (repeating), then
        /// visit groups, each optional. The first tag that fits none of the remaining steps ends
        /// parsing, and every line after it is ignored. Each segment reached must be at least three
        /// characters long, since Substring(0, 3) throws on shorter text.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Index 0 is skipped, leaving the header line to the base class.
            int i = 1;
            // A message holding only the header gets an empty name here, so nothing is read.
            string seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
            List<SFT_Segment> _SFT_Segment_List = new List<SFT_Segment>();
            List<ROL_Segment> _ROL_Segment_List = new List<ROL_Segment>();
            List<BAR_P01_VISIT_Structure> _BAR_P01_VISIT_Structure_List = new List<BAR_P01_VISIT_Structure>();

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
            // Consumes every ROL in a row; a ROL that appears after the visit run has started is
            // not read here.
            while (seg == "ROL")
            {
                _ROL_Segment_List.Add(new ROL_Segment(segments[i++], fieldSeperator, encodingChars));
                seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // Entered only when at least one visit-group segment follows, so the final Add below
            // never receives an empty list.
            if (BAR_P01_VISIT_Structure.Contains(seg))
            {
                List<string> seg_list = new List<string>();
                while (BAR_P01_VISIT_Structure.Contains(seg))
                {
                    // A tag that starts a group closes the group collected so far; the Count check
                    // keeps the very first tag from closing an empty one. With tags A B A B where
                    // both belong to the group but only A starts one, this yields the groups [A,
                    // B] and [A, B].
                    if (BAR_P01_VISIT_Structure.StartOfStructure(seg) && seg_list.Count > 0)
                    {
                        _BAR_P01_VISIT_Structure_List.Add(new BAR_P01_VISIT_Structure(seg_list.ToArray(), fieldSeperator, encodingChars));
                        seg_list = new List<string>();
                    }
                    seg_list.Add(segments[i++]);
                    // At the end of the array seg becomes empty and the loop breaks; otherwise the
                    // next tag decides whether the run continues.
                    if (i < segments.Length) { seg = segments[i].Substring(0, 3); } else { seg = ""; break; };
                }
                // Flushes the last group, which no following start tag has closed.
                _BAR_P01_VISIT_Structure_List.Add(new BAR_P01_VISIT_Structure(seg_list.ToArray(), fieldSeperator, encodingChars));
            }


            this.softwareSegment = _SFT_Segment_List.ToArray();
            this.role = _ROL_Segment_List.ToArray();
            // All three arrays are assigned even when empty, so after parsing none of them is
            // null.
            this.visit1 = _BAR_P01_VISIT_Structure_List.ToArray();

        }

        /// <summary>
        /// Returns the body only, in parse order; each segment written here is prefixed by a
        /// carriage return, and null or empty parts write nothing.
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
                // sg is replaced after its text is copied into sb, so the role and visit loops
                // below start from empty.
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
            if (role != null && role.Count() != default(int))
            {
                foreach (ROL_Segment msgObj in role)
                {
                    sg.Append(datapartitionSeperator);
                    sg.Append(msgObj.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sg);
                sg = new StringBuilder();
            }
            // Unlike the segment loops above, this loop adds no carriage return before a visit
            // group; any separator inside a group's text comes from that group's own ToString.
            if (visit1 != null && visit1.Count() != default(int))
            {
                foreach (BAR_P01_VISIT_Structure msgObj in visit1)
                {
                    sg.Append(msgObj.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sg);
                sg = new StringBuilder();
            }

            return sb.ToString();
        }

        /// <summary>
        /// Replies with acknowledgment code AA and version 2.7 in every case, without looking at
        /// the body.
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
            // Application and facility are swapped so the reply goes back to the sender.
            ack_Header.sendingApplication = msg_Header.receivingApplication;
            ack_Header.receivingApplication = msg_Header.sendingApplication;
            ack_Header.sendingFacility = msg_Header.receivingFacility;
            ack_Header.receivingFacility = msg_Header.sendingFacility;
            ack_Header.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
            ack_Header.messageType = msg_Header.messageType;
            ack_Header.messageType.messageCode = new ID_DataType("ACK");
            ack_Header.messageType.messageStructure = new ID_DataType("ACK");
            // Clears the incoming type's original text once its code and structure have both been
            // set to ACK.
            ack_Header.messageType.originalDataTypeText = "";
            ack_Header.messageControlId = msg_Header.messageControlId;
            ack_Header.processingId = msg_Header.processingId;
            ack_Header.versionId = new VID_DataType("2.7");
            ack_List.acknowledgmentCode = new ID_DataType("AA");
            // Echoes the incoming control ID, the same value put in the reply header, so the reply
            // can be matched to this message.
            ack_List.messageControlId = msg_Header.messageControlId;
            ackMessage.messageHeader = ack_Header;
            ackMessage.messageAcknowledgment = ack_List;
            return ackMessage;
        }

        #endregion

    }
}
