/*
 * Reads and writes a bed status update message and builds its acknowledgment. After the header,
 * its body may hold software segments, a user credential, an event segment and a non-patient
 * update. The constructors pass the segment lines to the base class's MessageParser, which calls
 * Parser with the field separator and encoding characters. Parser fills the fields in one fixed
 * order, and MessageToString writes them back in that same order. BuildACK answers the message
 * using the header held by the base class.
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
    /// Bed status update
    /// </summary>
    public class ADT_A20_Message : Message
    {
        #region Private Fields

        /// <summary>
        /// Holds every SFT segment read in a row; after Parser runs it is an array, empty when none
        /// were present, while the other three fields stay null when their segment is absent.
        /// </summary>
        private SFT_Segment[] _softwareSegment;
        private UAC_Segment _userAuthenticationCredential;
        private EVN_Segment _eventType;
        private NPU_Segment _nonPatientUpdate;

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
        /// Getter and setter for nonPatientUpdate
        /// </summary>
        public NPU_Segment nonPatientUpdate { get => _nonPatientUpdate; set => _nonPatientUpdate = value; }

        #endregion

        #region Constructors

        public ADT_A20_Message() : base() { }

        /// <summary>
        /// Splitting on both CR and LF gives an empty string between the segments of a CRLF-ended
        /// message, and a null message throws before any parsing.
        /// </summary>
        public ADT_A20_Message(string message) : base()
        {
            base.MessageParser(message.Split(new[] { '\r', '\n' }));

        }
        public ADT_A20_Message(string[] message) : base()
        {
            base.MessageParser(message);
        }

        #endregion

        #region Parser Override Methods

        /// <summary>
        /// Reads segments only in the order SFT (any number), UAC, EVN, NPU, each optional; the
        /// first tag out of that order ends parsing and the lines after it are ignored. For
        /// example, MSH, EVN, UAC reads EVN, then meets UAC when only NPU is still checked, so UAC
        /// is dropped.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Index 0 is skipped, so the header line there is never read by this method.
            int i = 1;
            // A message with no segment after the header gets an empty tag, so nothing is read.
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
            if (seg == "NPU")
            {
                this.nonPatientUpdate = new NPU_Segment(segments[i++], fieldSeperator, encodingChars);
                seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }


            // Assigned even when the list is empty, so after parsing this is a zero-length array,
            // not null.
            this.softwareSegment = _SFT_Segment_List.ToArray();

        }

        /// <summary>
        /// Writes the body only: each present segment is prefixed by a carriage return, so the
        /// result starts with one, has no trailing one, and absent segments leave no empty line.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder sg = new StringBuilder();
            char datapartitionSeperator = '\r';
            // default(int) is 0, so this asks for at least one element; a null or empty array
            // writes nothing.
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
            if (nonPatientUpdate != null)
            {
                sb.Append(datapartitionSeperator + this.nonPatientUpdate.ToString(fieldSeperator, encodingChars));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Builds an accept reply without inspecting the body: the code is always AA and the
        /// version always 2.7.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ackMessage = new ACK_Message();
            MSH_Segment msg_Header = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment ack_Header = new MSH_Segment();
            MSA_Segment ack_List = new MSA_Segment();
            ack_Header.fieldSeparator = msg_Header.fieldSeparator;
            ack_Header.encodingCharacters = msg_Header.encodingCharacters;
            // Sender and receiver application and facility are swapped so the reply is addressed
            // back to the sender.
            ack_Header.sendingApplication = msg_Header.receivingApplication;
            ack_Header.receivingApplication = msg_Header.sendingApplication;
            ack_Header.sendingFacility = msg_Header.receivingFacility;
            ack_Header.receivingFacility = msg_Header.sendingFacility;
            // Local time as year, month, day, hour, minute and second digits, so a time of
            // 14:05:09 ends the value with 140509.
            ack_Header.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
            ack_Header.messageType = msg_Header.messageType;
            ack_Header.messageType.messageCode = new ID_DataType("ACK");
            ack_Header.messageType.messageStructure = new ID_DataType("ACK");
            ack_Header.messageType.originalDataTypeText = "";
            ack_Header.messageControlId = msg_Header.messageControlId;
            ack_Header.processingId = msg_Header.processingId;
            ack_Header.versionId = new VID_DataType("2.7");
            ack_List.acknowledgmentCode = new ID_DataType("AA");
            ack_List.messageControlId = msg_Header.messageControlId;
            ackMessage.messageHeader = ack_Header;
            ackMessage.messageAcknowledgment = ack_List;
            return ackMessage;
        }

        #endregion
    }
}
