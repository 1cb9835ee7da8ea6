/*
 * Reads and writes the body of an RRG_O16 message, meaning the segments after the header, and
 * builds an acknowledgement for it. Parser moves one cursor through the segment array. It takes
 * MSA, then any ERR, then any SFT, then an optional UAC, then any NTE, and stops reading at the
 * first segment that does not fit the next slot in that order. MessageToString writes the same
 * properties back in the same order, with a carriage return before each one. BuildACK reparses the
 * stored header's original text and turns it into an ACK header addressed back to the sender.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.DataTypes;

namespace HL7.Messages
{
    public class RRG_O16_Message : Message
    {
        /// MSA - Segment - 00010 - Required
        public MSA_Segment messageAcknowledgment { get; set; }

        /// ERR - Segment - 00012  - Required
        public ERR_Segment[] error { get; set; }

        /// Software - Segment - Table 0105  - Required
        public SFT_Segment[] software { get; set; }

        /// User Authentication Code - Segment - UAC00019  - Optional
        public UAC_Segment userAuthenticationCredential { get; set; }

        /// NTE - Segment - Optional
        public NTE_Segment[] notesAndCommentsForHeader { get; set; }


        /// <summary>
        /// Construct empty Version HL7 RRG_O16 message
        /// </summary>
        public RRG_O16_Message() : base() { }

        /// <summary>
        /// Construct and parse from a HL7 RRG_O16 message string
        /// </summary>
        public RRG_O16_Message(string message) : base() { this.MessageParser(message.Split(new char[] { '\r', '\n' })); }

        /// <summary>
        /// Construct and parse from a string array containg HL7 RRG_O16 segments
        /// </summary>
        public RRG_O16_Message(string[] message) : base() { this.MessageParser(message); }

        /// <summary>
        /// The segment order is not enforced, and neither are the "Required" markers. A missing MSA
        /// leaves messageAcknowledgment null, and missing repeats give empty arrays. For header,
        /// MSA, SFT, ERR the parse takes MSA and SFT, then stops at ERR, so that ERR is never read.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Index 0 is the header. Each segment read needs three or more characters.
            int i = 1; //1 for skipping the message header segment!!!
            // curSeg holds the three-letter type of segments[i], or "" past the end, so every
            // later test fails and parsing ends quietly.
            string curSeg = i < segments.Length ? segments[i].Substring(0, 3) : "";
            // Repeating segments collect in lists and become arrays only at the end, so after a
            // parse these properties are empty rather than null.
            List<ERR_Segment> error__list = new List<ERR_Segment>();
            List<SFT_Segment> software__list = new List<SFT_Segment>();
            List<NTE_Segment> notesAndComments_list = new List<NTE_Segment>();
        
            // This is an if, not a loop, so a second consecutive MSA matches nothing below and is
            // left unread.
            if (curSeg == "MSA") { //Message Acknowledgment Segment - Required
                // segments[i++] passes the current line to the constructor and advances the cursor
                // before curSeg is refreshed for the next test.
                this.messageAcknowledgment = new MSA_Segment(segments[i++], fieldSeperator, encodingChars);
                curSeg = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            while (curSeg == "ERR") { //Error Segment - Required
                error__list.Add(new ERR_Segment(segments[i++], fieldSeperator, encodingChars));
                curSeg = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            while (curSeg == "SFT") { //Software segment - Table 0105 - Required
                software__list.Add(new SFT_Segment(segments[i++], fieldSeperator, encodingChars));
                curSeg = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            if (curSeg == "UAC") { //User authentication credential segment - Optional
                userAuthenticationCredential = new UAC_Segment(segments[i++], fieldSeperator, encodingChars);
                curSeg = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            while (curSeg == "NTE") { //Optional
                notesAndComments_list.Add(new NTE_Segment(segments[i++], fieldSeperator, encodingChars));
                curSeg = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            // This conversion runs even when a loop matched nothing, which gives zero-length
            // arrays.
            this.error = error__list.ToArray();
            this.software = software__list.ToArray();
            this.notesAndCommentsForHeader = notesAndComments_list.ToArray();

        }

        /// <summary>
        /// Every segment is prefixed by '\r' rather than followed by one, so non-empty output
        /// starts with a carriage return and has no trailing one; with nothing set it returns "".
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder strFt = new StringBuilder();
            char segDelimiter = '\r';

            if (messageAcknowledgment != null) { sb.Append(segDelimiter + messageAcknowledgment.ToString(fieldSeperator, encodingChars)); }
            // Repeating segments are built up in strFt and appended as one block, and a null or
            // empty array writes nothing at all.
            if (error != null && error.Count() != 0) { foreach (ERR_Segment err in error) { strFt.Append(segDelimiter); strFt.Append(err.ToString(fieldSeperator, encodingChars)); } sb.Append(strFt); strFt = new StringBuilder(); }
            if (software != null && software.Count() != 0) { foreach (SFT_Segment sft in software) { strFt.Append(segDelimiter); strFt.Append(sft.ToString(fieldSeperator, encodingChars)); } sb.Append(strFt); strFt = new StringBuilder(); }
            if (userAuthenticationCredential != null){sb.Append(segDelimiter + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));}
            if (notesAndCommentsForHeader != null && notesAndCommentsForHeader.Count() != 0) { foreach (NTE_Segment nte in notesAndCommentsForHeader) { strFt.Append(segDelimiter); strFt.Append(nte.ToString(fieldSeperator, encodingChars)); } sb.Append(strFt); strFt = new StringBuilder(); }
            return sb.ToString();
        }

        #region Acknowledgement
        /// <summary>
        /// The code is always AA (application accept) whatever the body holds, and it echoes the
        /// original control id so the sender can match the reply.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ack = new ACK_Message();
            //Get processing instructions from originating message 
            MSH_Segment messageHeader = new MSH_Segment(this.messageHeader.originalSegmentText);

            // Only the fields assigned below are set on the reply header; all others stay as the
            // empty constructor leaves them.
            MSH_Segment newMessageHeader = new MSH_Segment();
            MSA_Segment ackSegment = new MSA_Segment();

            //Copy info to newly constructed messageheader
            newMessageHeader.fieldSeparator = messageHeader.fieldSeparator;
            newMessageHeader.encodingCharacters = messageHeader.encodingCharacters;
            // Sending and receiving application and facility are swapped so that the ACK goes back
            // to whoever sent the original.
            newMessageHeader.sendingApplication = messageHeader.receivingApplication;
            newMessageHeader.receivingApplication = messageHeader.sendingApplication;
            newMessageHeader.sendingFacility = messageHeader.receivingFacility;
            newMessageHeader.receivingFacility = messageHeader.sendingFacility;
            // This is local time as 14 digits: year (four), then month, day, hour, minute and
            // second (two each).
            newMessageHeader.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
            // messageType is assigned by reference, so the next three lines change the object
            // taken from the reparsed header.
            newMessageHeader.messageType = messageHeader.messageType;
            newMessageHeader.messageType.messageCode = new ID_DataType("ACK");
            newMessageHeader.messageType.messageStructure = new ID_DataType("ACK");
            newMessageHeader.messageType.originalDataTypeText = "";
            newMessageHeader.messageControlId = messageHeader.messageControlId;
            newMessageHeader.processingId = messageHeader.processingId;
            // The version is fixed at 2.7 rather than copied from the incoming header.
            newMessageHeader.versionId = new VID_DataType("2.7");

            //Build an Application Acknowledgement
            ackSegment.acknowledgmentCode = new ID_DataType("AA");
            // The same control id goes into both the MSH and the MSA of the reply.
            ackSegment.messageControlId = messageHeader.messageControlId;

            //Construct the acknowledgement
            ack.messageHeader = newMessageHeader;
            ack.messageAcknowledgment = ackSegment;

            //Return the acknoledgement
            return ack;
        }
        #endregion
    }
}
