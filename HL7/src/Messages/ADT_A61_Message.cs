/*
 * Reads and writes an HL7 v2 message that holds, in this order, an SFT run, UAC, EVN, PID and PD1
 * segments, a ROL run, a PV1 segment, a second ROL run and a PV2 segment, each of them optional.
 * The string constructors hand the raw segments to the inherited MessageParser. The Parser
 * override walks them from index 1 in that fixed order and fills the fields behind the public
 * properties. MessageToString writes those properties back out in the same order. BuildACK builds
 * an acceptance reply from the text of the stored header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.Structures;

namespace HL7.Messages
{
    #region Class: HL7Message ADT_A61_Message
    /// <summary>
    /// Change consulting doctor (ADT Message Type)
    /// </summary>
    public class ADT_A61_Message : Message
    {
        #region members: HL7Message ADT_A61_Message
        /// <summary>
        /// Repeating segments are kept as arrays that are non-null after Parser runs but may be
        /// empty; single-segment fields stay null when their segment is absent.
        /// </summary>
        SFT_Segment[] _softwareSegment = null;
        UAC_Segment _userAuthenticationCredential = null;
        EVN_Segment _eventType = null;
        PID_Segment _patientIdentification = null;
        PD1_Segment _additionalDemographics = null;
        /// <summary>
        /// Holds the ROL segments that come before PV1, while role1 holds those after it; only a
        /// segment's position relative to PV1 decides which array it lands in.
        /// </summary>
        ROL_Segment[] _role = null;
        PV1_Segment _patientVisit = null;
        ROL_Segment[] _role1 = null;
        PV2_Segment _patientVisitAdditionalInfo = null;
        #endregion

        #region properties: HL7Message ADT_A61_Message
        public SFT_Segment[] softwareSegment { get { return _softwareSegment; } set { _softwareSegment = value; } }
        public UAC_Segment userAuthenticationCredential { get { return _userAuthenticationCredential; } set { _userAuthenticationCredential = value; } }
        public EVN_Segment eventType { get { return _eventType; } set { _eventType = value; } }
        public PID_Segment patientIdentification { get { return _patientIdentification; } set { _patientIdentification = value; } }
        public PD1_Segment additionalDemographics { get { return _additionalDemographics; } set { _additionalDemographics = value; } }
        public ROL_Segment[] role { get { return _role; } set { _role = value; } }
        public PV1_Segment patientVisit { get { return _patientVisit; } set { _patientVisit = value; } }
        public ROL_Segment[] role1 { get { return _role1; } set { _role1 = value; } }
        public PV2_Segment patientVisitAdditionalInfo { get { return _patientVisitAdditionalInfo; } set { _patientVisitAdditionalInfo = value; } }
        #endregion

        #region constructors: HL7Message ADT_A61_Message
        /// <summary>
        /// Constructs a ADT_A61_Message with no values
        /// </summary>
        public ADT_A61_Message() { }

        /// <summary>
        /// Constructs a ADT_A61_Message using a string and assigns the seperators to their default values
        /// </summary>
        /// <param name="message">string containing the message with Segments terminated with a carriage return</param>
        public ADT_A61_Message(string message)
        {
            // Each '\r' and each '\n' is a break on its own, so "A\r\nB" splits into three
            // entries: "A", "" and "B".
            this.MessageParser(message.Split(new char[2] { '\r', '\n' }));
        }

        /// <summary>
        /// Constructs a ADT_A61_Message using a string array and assigns the seperators to their default values
        /// </summary>
        /// <param name="message">string[] containing all the segments of the message</param>
        public ADT_A61_Message(string[] message)
        {
            // Parser skips entry 0, so the array must begin with the header segment and list the
            // rest in the order Parser expects.
            this.MessageParser(message);
        }
        #endregion

        #region protected methods: HL7Message ADT_A61_Message
        /// <summary>
        /// Actual parsing of message. Messages determine how segments are parsed
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Parsing starts after the header at index 0; with no further segment the type is
            // empty.
            int cursor = 1;
            // fourChar holds the first three characters of the segment at the cursor; each step
            // below compares it, consumes the segment on a match, then reloads it, or sets it to
            // "" once the cursor passes the end.
            string fourChar = cursor < segments.Length ? segments[cursor].Substring(0, 3) : "";

            List<SFT_Segment> SFT_lstSeg = new List<SFT_Segment>();
            List<ROL_Segment> ROL_lstSeg = new List<ROL_Segment>();
            List<ROL_Segment> ROL_lstSeg2 = new List<ROL_Segment>();

            // Each check runs once in this fixed order and the cursor never moves back; for MSH,
            // EVN, UAC the cursor passes EVN and then finds UAC where PID is expected, so UAC and
            // everything after it is left unread.
            while (fourChar == "SFT") { SFT_lstSeg.Add(new SFT_Segment(segments[cursor++], fieldSeperator, encodingChars)); fourChar = cursor < segments.Length ? segments[cursor].Substring(0, 3) : ""; }
            if (fourChar == "UAC") { userAuthenticationCredential = new UAC_Segment(segments[cursor++], fieldSeperator, encodingChars); fourChar = cursor < segments.Length ? segments[cursor].Substring(0, 3) : ""; }
            if (fourChar == "EVN") { eventType = new EVN_Segment(segments[cursor++], fieldSeperator, encodingChars); fourChar = cursor < segments.Length ? segments[cursor].Substring(0, 3) : ""; }
            if (fourChar == "PID") { patientIdentification = new PID_Segment(segments[cursor++], fieldSeperator, encodingChars); fourChar = cursor < segments.Length ? segments[cursor].Substring(0, 3) : ""; }
            if (fourChar == "PD1") { additionalDemographics = new PD1_Segment(segments[cursor++], fieldSeperator, encodingChars); fourChar = cursor < segments.Length ? segments[cursor].Substring(0, 3) : ""; }
            while (fourChar == "ROL") { ROL_lstSeg.Add(new ROL_Segment(segments[cursor++], fieldSeperator, encodingChars)); fourChar = cursor < segments.Length ? segments[cursor].Substring(0, 3) : ""; }
            if (fourChar == "PV1") { patientVisit = new PV1_Segment(segments[cursor++], fieldSeperator, encodingChars); fourChar = cursor < segments.Length ? segments[cursor].Substring(0, 3) : ""; }
            // This repeats the ROL test, with PV1 between the two loops: for MSH, PID, ROL, PV1,
            // ROL, ROL, this list gets two segments and role gets one. Without a PV1, a single run
            // of ROL segments all goes to the first list.
            while (fourChar == "ROL") { ROL_lstSeg2.Add(new ROL_Segment(segments[cursor++], fieldSeperator, encodingChars)); fourChar = cursor < segments.Length ? segments[cursor].Substring(0, 3) : ""; }
            // PV2 is the last segment checked, so any segments after it are ignored.
            if (fourChar == "PV2") { patientVisitAdditionalInfo = new PV2_Segment(segments[cursor++], fieldSeperator, encodingChars); fourChar = cursor < segments.Length ? segments[cursor].Substring(0, 3) : ""; }

            // The arrays are assigned even when empty, which is why MessageToString tests Count as
            // well as null.
            this.softwareSegment = SFT_lstSeg.ToArray();
            this.role = ROL_lstSeg.ToArray();
            this.role1 = ROL_lstSeg2.ToArray();
        }

        /// <summary>
        /// Generates a message string using the segments contained in the members of the class
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            // tempMessage gathers one repeating group, is appended to returnMessage as a whole,
            // and is then replaced with a fresh builder.
            StringBuilder returnMessage = new StringBuilder();
            StringBuilder tempMessage = new StringBuilder();
            // Each segment is written with the carriage return in front of it, so the result
            // starts with a terminator and ends without one; the header is not written here.
            char segmentSeparator = HL7Constants.SEGMENT_TERMINATOR_CR;

            if (softwareSegment != null && softwareSegment.Count() != 0) { foreach (SFT_Segment obj in softwareSegment) { tempMessage.Append(segmentSeparator); tempMessage.Append(obj.ToString(fieldSeperator, encodingChars)); } returnMessage.Append(tempMessage); tempMessage = new StringBuilder(); }
            if (userAuthenticationCredential != null) { returnMessage.Append(segmentSeparator + userAuthenticationCredential.ToString(fieldSeperator, encodingChars)); }
            if (eventType != null) { returnMessage.Append(segmentSeparator + eventType.ToString(fieldSeperator, encodingChars)); }
            if (patientIdentification != null) { returnMessage.Append(segmentSeparator + patientIdentification.ToString(fieldSeperator, encodingChars)); }
            if (additionalDemographics != null) { returnMessage.Append(segmentSeparator + additionalDemographics.ToString(fieldSeperator, encodingChars)); }
            // The two ROL arrays are written on either side of PV1, just as Parser reads them, so
            // a parsed message keeps its ROL segments on the same side of PV1.
            if (role != null && role.Count() != 0) { foreach (ROL_Segment obj in role) { tempMessage.Append(segmentSeparator); tempMessage.Append(obj.ToString(fieldSeperator, encodingChars)); } returnMessage.Append(tempMessage); tempMessage = new StringBuilder(); }
            if (patientVisit != null) { returnMessage.Append(segmentSeparator + patientVisit.ToString(fieldSeperator, encodingChars)); }
            if (role1 != null && role1.Count() != 0) { foreach (ROL_Segment obj in role1) { tempMessage.Append(segmentSeparator); tempMessage.Append(obj.ToString(fieldSeperator, encodingChars)); } returnMessage.Append(tempMessage); tempMessage = new StringBuilder(); }
            if (patientVisitAdditionalInfo != null) { returnMessage.Append(segmentSeparator + patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars)); }

            return returnMessage.ToString();
        }

        /// <summary>
        /// Generate a ACK message based on the current message
        /// </summary>
        /// <returns>Returns a ACK object with default segments filled</returns>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ack = new ACK_Message();
            // A new header is built from the text the stored header was parsed from, and the reply
            // is filled field by field from that new object.
            MSH_Segment tempHeader = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment responseHeader = new MSH_Segment();
            MSA_Segment msaSeg = new MSA_Segment();

            responseHeader.fieldSeparator = tempHeader.fieldSeparator;
            responseHeader.encodingCharacters = tempHeader.encodingCharacters;
            // Sending and receiving application and facility are swapped, so the reply names the
            // original sender as its receiver.
            responseHeader.sendingApplication = tempHeader.receivingApplication;
            responseHeader.receivingApplication = tempHeader.sendingApplication;
            responseHeader.sendingFacility = tempHeader.receivingFacility;
            responseHeader.receivingFacility = tempHeader.sendingFacility;
            // Local time as fourteen digits: year, month, day, hour, minute, second.
            responseHeader.dateTimeOfMessage = new HL7.DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
            // The message type is taken from the rebuilt header; its code and structure are then
            // both set to ACK and its original text is cleared.
            responseHeader.messageType = tempHeader.messageType;
            responseHeader.messageType.messageCode = new HL7.DataTypes.ID_DataType("ACK");
            responseHeader.messageType.messageStructure = new HL7.DataTypes.ID_DataType("ACK");
            responseHeader.messageType.originalDataTypeText = "";
            responseHeader.messageControlId = tempHeader.messageControlId;
            responseHeader.processingId = tempHeader.processingId;
            // The version is always 2.7, whatever version the incoming header named.
            responseHeader.versionId = new HL7.DataTypes.VID_DataType("2.7");

            //Return message is ACK, so inform the receiver of such
            msaSeg.acknowledgmentCode = new HL7.DataTypes.ID_DataType("AA");
            // The MSA carries the sender's own control id, which lets the sender match this
            // acknowledgment to the message it answers.
            msaSeg.messageControlId = tempHeader.messageControlId;

            ack.messageHeader = responseHeader;
            ack.messageAcknowledgment = msaSeg;

            return ack;
        }
        #endregion
    }
    #endregion
}
