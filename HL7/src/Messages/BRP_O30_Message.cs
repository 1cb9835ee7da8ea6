using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Messages
{
    #region Class: HL7Message BRP_O30_Message
    /// <summary>
    /// Blood Product Dispense Status Acknowledgment (Blood Bank Message Type)
    /// </summary>
    public class BRP_O30_Message : Message
    {
        #region members: HL7Message BRP_O30_Message
        MSA_Segment _messageAcknowledgment = null;
        ERR_Segment[] _error = null;
        SFT_Segment[] _software = null;
        UAC_Segment _userAuthenticationCredential = null;
        NTE_Segment[] _notesAndCommentsForResponseHeader = null;
        #endregion

        #region properties: HL7Message BRP_O30_Message
        public MSA_Segment messageAcknowledgment { get { return _messageAcknowledgment; } set { _messageAcknowledgment = value; } }
        public ERR_Segment[] error { get { return _error; } set { _error = value; } }
        public SFT_Segment[] software { get { return _software; } set { _software = value; } }
        public UAC_Segment userAuthenticationCredential { get { return _userAuthenticationCredential; } set { _userAuthenticationCredential = value; } }
        public NTE_Segment[] notesAndCommentsForResponseHeader { get { return _notesAndCommentsForResponseHeader; } set { _notesAndCommentsForResponseHeader = value; } }
        #endregion

        #region constructors: HL7Message BRP_O30_Message
        /// <summary>
        /// Constructs a BRP_O30_Message with no values
        /// </summary>
        public BRP_O30_Message() { }

        /// <summary>
        /// Constructs a BRP_O30_Message using a string and assigns the seperators to their default values
        /// </summary>
        /// <param name="message">string containing the message with Segments terminated with a carriage return</param>
        public BRP_O30_Message(string message)
        {
            // Splitting on both CR and LF accepts either line ending. The parser reads only the
            // segments it recognises, in a fixed order.
            this.MessageParser(message.Split(new char[2] { '\r', '\n' }));
        }

        /// <summary>
        /// Constructs a BRP_O30_Message using a string array and assigns the seperators to their default values
        /// </summary>
        /// <param name="message">string[] containing all the segments of the message</param>
        public BRP_O30_Message(string[] message)
        {
            this.MessageParser(message);
        }
        #endregion

        #region protected methods: HL7Message BRP_O30_Message
        /// <summary>
        /// Actual parsing of message. Messages determine how segments are parsed
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Index 0 is skipped because it holds the message header. Segment matching starts at
            // the second entry; without one the type is empty.
            int cursor = 1;
            // Only the first three characters are compared, so every entry from here on must be at
            // least three characters long.
            string fourChar = cursor < segments.Length ? segments[cursor].Substring(0, 3) : "";

            List<ERR_Segment> ERR_lstSeg = new List<ERR_Segment>();
            List<SFT_Segment> SFT_lstSeg = new List<SFT_Segment>();
            List<NTE_Segment> NTE_lstSeg = new List<NTE_Segment>();

            // Segments are read in one fixed order. An out-of-order segment ends the parse, and it
            // and everything after it are ignored. After the last entry the code is set to an
            // empty string so that no later check matches.
            if (fourChar == "MSA") { messageAcknowledgment = new MSA_Segment(segments[cursor++], fieldSeperator, encodingChars); fourChar = cursor < segments.Length ? segments[cursor].Substring(0, 3) : ""; }
            // Repeating segments are gathered in a loop. Single segments use an if, so a second
            // consecutive copy of a single segment stops the parse.
            while (fourChar == "ERR") { ERR_lstSeg.Add(new ERR_Segment(segments[cursor++], fieldSeperator, encodingChars)); fourChar = cursor < segments.Length ? segments[cursor].Substring(0, 3) : ""; }
            while (fourChar == "SFT") { SFT_lstSeg.Add(new SFT_Segment(segments[cursor++], fieldSeperator, encodingChars)); fourChar = cursor < segments.Length ? segments[cursor].Substring(0, 3) : ""; }
            if (fourChar == "UAC") { userAuthenticationCredential = new UAC_Segment(segments[cursor++], fieldSeperator, encodingChars); fourChar = cursor < segments.Length ? segments[cursor].Substring(0, 3) : ""; }
            while (fourChar == "NTE") { NTE_lstSeg.Add(new NTE_Segment(segments[cursor++], fieldSeperator, encodingChars)); fourChar = cursor < segments.Length ? segments[cursor].Substring(0, 3) : ""; }

            // These arrays are assigned even when empty, so after parsing they are never null.
            this.error = ERR_lstSeg.ToArray();
            this.software = SFT_lstSeg.ToArray();
            this.notesAndCommentsForResponseHeader = NTE_lstSeg.ToArray();
        }

        /// <summary>
        /// Generates a message string using the segments contained in the members of the class
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder returnMessage = new StringBuilder();
            StringBuilder tempMessage = new StringBuilder();
            // Each segment is written with a leading carriage return. The result therefore starts
            // with one separator and has no trailing one, so it can follow a header line directly.
            char segmentSeparator = HL7Constants.SEGMENT_TERMINATOR_CR;

            if (messageAcknowledgment != null) { returnMessage.Append(segmentSeparator + messageAcknowledgment.ToString(fieldSeperator, encodingChars)); }
            // The write order matches the parse order, so a parsed message writes back in the same
            // sequence. Null and empty arrays are both skipped.
            if (error != null && error.Count() != 0) { foreach (ERR_Segment obj in error) { tempMessage.Append(segmentSeparator); tempMessage.Append(obj.ToString(fieldSeperator, encodingChars)); } returnMessage.Append(tempMessage); tempMessage = new StringBuilder(); }
            if (software != null && software.Count() != 0) { foreach (SFT_Segment obj in software) { tempMessage.Append(segmentSeparator); tempMessage.Append(obj.ToString(fieldSeperator, encodingChars)); } returnMessage.Append(tempMessage); tempMessage = new StringBuilder(); }
            if (userAuthenticationCredential != null) { returnMessage.Append(segmentSeparator + userAuthenticationCredential.ToString(fieldSeperator, encodingChars)); }
            if (notesAndCommentsForResponseHeader != null && notesAndCommentsForResponseHeader.Count() != 0) { foreach (NTE_Segment obj in notesAndCommentsForResponseHeader) { tempMessage.Append(segmentSeparator); tempMessage.Append(obj.ToString(fieldSeperator, encodingChars)); } returnMessage.Append(tempMessage); tempMessage = new StringBuilder(); }

            return returnMessage.ToString();
        }

        /// <summary>
        /// Generate a ACK message based on the current message
        /// </summary>
        /// <returns>Returns a ACK object with default segments filled</returns>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ack = new ACK_Message();
            // The header is re-parsed from its original text, so changes made to the response
            // fields cannot reach this message's own header object.
            MSH_Segment tempHeader = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment responseHeader = new MSH_Segment();
            MSA_Segment msaSeg = new MSA_Segment();

            responseHeader.fieldSeparator = tempHeader.fieldSeparator;
            responseHeader.encodingCharacters = tempHeader.encodingCharacters;
            // Sender and receiver are swapped so the acknowledgment goes back to the originator.
            responseHeader.sendingApplication = tempHeader.receivingApplication;
            responseHeader.receivingApplication = tempHeader.sendingApplication;
            responseHeader.sendingFacility = tempHeader.receivingFacility;
            responseHeader.receivingFacility = tempHeader.sendingFacility;
            // The timestamp is local time formatted to the second, for example 20240131154502.
            responseHeader.dateTimeOfMessage = new HL7.DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
            // This shares the message type object of the re-parsed copy. Overwriting its codes
            // changes only that copy.
            responseHeader.messageType = tempHeader.messageType;
            responseHeader.messageType.messageCode = new HL7.DataTypes.ID_DataType("ACK");
            responseHeader.messageType.messageStructure = new HL7.DataTypes.ID_DataType("ACK");
            responseHeader.messageType.originalDataTypeText = "";
            // The original control ID is echoed in both the header and the acknowledgment segment,
            // so the sender can match the reply to its request.
            responseHeader.messageControlId = tempHeader.messageControlId;
            responseHeader.processingId = tempHeader.processingId;
            // The version is fixed and not copied from the incoming message.
            responseHeader.versionId = new HL7.DataTypes.VID_DataType("2.7");

            //Return message is ACK, so inform the receiver of such
            msaSeg.acknowledgmentCode = new HL7.DataTypes.ID_DataType("AA");
            // The acknowledgment refers to the message it answers through this control ID.
            msaSeg.messageControlId = tempHeader.messageControlId;

            ack.messageHeader = responseHeader;
            ack.messageAcknowledgment = msaSeg;

            return ack;
        }
        #endregion
    }
    #endregion
}
