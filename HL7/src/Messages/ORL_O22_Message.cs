/*
 * Models an order-response message whose body holds an acknowledgment, errors, software entries, a
 * credential and header notes, and converts between segment text and typed segment objects. The
 * constructors pass the raw segments to the inherited MessageParser, which in turn runs the Parser
 * override here. Parser fills the public properties, and those properties are the state that
 * MessageToString reads to write the segments back in a fixed order. BuildACK works separately,
 * from the stored header text, to build an accept reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.Messages;
using HL7.Structures;

namespace HL7.Messages
{
    /// <summary>
    /// Holds the parsed body segments that follow the header; BuildACK reads the header through
    /// messageHeader, which this class never sets.
    /// </summary>
    public class ORL_O22_Message : Message
    { 

        public MSA_Segment messageAcknowledgment { get; set; }
        /// <summary>
        /// Parser always assigns error, software and notesAndCommentsForHeader, possibly as empty
        /// arrays, while messageAcknowledgment and userAuthenticationCredential stay null when
        /// their segment is missing.
        /// </summary>
        public ERR_Segment [] error { get; set; }
        public SFT_Segment [] software { get; set; }
        public UAC_Segment userAuthenticationCredential { get; set; }
        public NTE_Segment [] notesAndCommentsForHeader { get; set; }

        public ORL_O22_Message()
        {
        }

        public ORL_O22_Message(string message)
        {
            // Both CR and LF count as segment breaks, so segments may be separated by either one
            // or by both.
            this.MessageParser(message.Split(new char[] { '\r', '\n' }));
        }

        public ORL_O22_Message(string[] message)
        {
            // The array is used as given, one segment per entry, with the header expected at index
            // 0 as Parser starts at 1.
            MessageParser(message);
        }

        /// <summary>
        /// Reads forward in the fixed segment order MSA, ERR*, SFT*, UAC, NTE*. A segment out of
        /// that order stops matching, and it and everything after it are ignored. Index 0 is taken
        /// to be the header, so a message with only a header reads nothing.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Each step reads the type at loc and advances loc only when it consumes a segment, so
            // loc always points at the first unread entry. Example: MSH, MSA, ERR, ERR, NTE gives
            // loc 2 after MSA and 4 after both ERRs, passes SFT and UAC unchanged, and ends at 5,
            // leaving two errors, no software and one note.
            int loc = 1;
            // The type is the first three characters, so every segment inspected must be at least
            // three long or Substring throws; past the end the empty string matches no check
            // below.
            string segmentType = loc < segments.Length ? segments[loc].Substring(0, 3) : "";
            //  create arrays that may be filled from multiple (repeatable) blocks.  
            //    these array blocks may not be in order, so we'll need to gather the
            //    segments in the right order as we go
            List<ERR_Segment> errorList = new List<ERR_Segment>();
            // Repeats collect in lists and become arrays only at the end, so the properties are
            // replaced in one step after all segments are read.
            List<SFT_Segment> softwareList = new List<SFT_Segment>();
            List<NTE_Segment> notesAndCommentsForHeaderList = new List<NTE_Segment>();

            if (segmentType == "MSA")
            {
                messageAcknowledgment = new MSA_Segment(segments[loc++], fieldSeperator, encodingChars);
                segmentType = (loc < segments.Length) ? segments[loc].Substring(0, 3) : "";
            }

            {
                // Takes every consecutive ERR; an ERR that reappears after another type has
                // intervened is not read.
                while (segmentType == "ERR")
                {
                    errorList.Add((new ERR_Segment(segments[loc++], fieldSeperator, encodingChars)));
                    segmentType = (loc < segments.Length) ? segments[loc].Substring(0, 3) : "";
                }
            }

            {
                while (segmentType == "SFT")
                {
                    softwareList.Add((new SFT_Segment(segments[loc++], fieldSeperator, encodingChars)));
                    segmentType = (loc < segments.Length) ? segments[loc].Substring(0, 3) : "";
                }
            }

            // At most one UAC is read; a second UAC directly after it fails the NTE check and ends
            // parsing.
            if (segmentType == "UAC")
            {
                userAuthenticationCredential = new UAC_Segment(segments[loc++], fieldSeperator, encodingChars);
                segmentType = (loc < segments.Length) ? segments[loc].Substring(0, 3) : "";
            }

            {
                while (segmentType == "NTE")
                {
                    notesAndCommentsForHeaderList.Add((new NTE_Segment(segments[loc++], fieldSeperator, encodingChars)));
                    segmentType = (loc < segments.Length) ? segments[loc].Substring(0, 3) : "";
                }
            }


            {
                // Empty lists still become arrays, so after a parse a missing repeat group shows
                // as length zero rather than null.
                this.error = errorList.ToArray();
                this.software = softwareList.ToArray();
                this.notesAndCommentsForHeader = notesAndCommentsForHeaderList.ToArray();
            }
        }

        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            // Every segment is written with a leading CR and none after it, so the result starts
            // with CR when any field is set and is empty when none are; the header is not written
            // here.
            StringBuilder message = new StringBuilder();
            StringBuilder cachedMessage = new StringBuilder();
            char lineTerminator = '\r';

            // Fields go out in the same order Parser reads them; null singles and null or empty
            // arrays are skipped.
            if (this.messageAcknowledgment != null)
            {
                message.Append(lineTerminator + this.messageAcknowledgment.ToString(fieldSeperator, encodingChars));
            }

            if (this.error != null && this.error.Count() != 0)
            {
                // A repeat group is gathered in cachedMessage and appended as one block, then
                // cachedMessage is replaced so the next group starts empty.
                foreach (ERR_Segment cur_segment in this.error)
                {
                    cachedMessage.Append(lineTerminator);
                    cachedMessage.Append(cur_segment.ToString(fieldSeperator, encodingChars));
                }
                message.Append(cachedMessage);
                cachedMessage = new StringBuilder();
            }

            if (this.software != null && this.software.Count() != 0)
            {
                foreach (SFT_Segment cur_segment in this.software)
                {
                    cachedMessage.Append(lineTerminator);
                    cachedMessage.Append(cur_segment.ToString(fieldSeperator, encodingChars));
                }
                message.Append(cachedMessage);
                cachedMessage = new StringBuilder();
            }

            if (this.userAuthenticationCredential != null)
            {
                message.Append(lineTerminator + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }

            if (this.notesAndCommentsForHeader != null && this.notesAndCommentsForHeader.Count() != 0)
            {
                foreach (NTE_Segment cur_segment in this.notesAndCommentsForHeader)
                {
                    cachedMessage.Append(lineTerminator);
                    cachedMessage.Append(cur_segment.ToString(fieldSeperator, encodingChars));
                }
                message.Append(cachedMessage);
                cachedMessage = new StringBuilder();
            }

            return message.ToString();
        }

        protected override ACK_Message BuildACK()
        {
            // Builds the reply from a fresh parse of the received header's stored text;
            // messageHeader must be set or this throws.
            ACK_Message message = new ACK_Message();
            MSH_Segment message_MSH = new MSH_Segment(this.messageHeader.originalSegmentText);      // store the original segment so we may decode easier
            MSH_Segment curMsg_MSH = new MSH_Segment();
            MSA_Segment curMsg_MSA = new MSA_Segment();

            curMsg_MSH.fieldSeparator = message_MSH.fieldSeparator;
            curMsg_MSH.encodingCharacters = message_MSH.encodingCharacters;
            // Application and facility are swapped so the reply is addressed back to the sender of
            // the received message.
            curMsg_MSH.sendingApplication = message_MSH.receivingApplication;
            curMsg_MSH.receivingApplication = message_MSH.sendingApplication;
            curMsg_MSH.sendingFacility = message_MSH.receivingFacility;
            curMsg_MSH.receivingFacility = message_MSH.sendingFacility;
            // Local time at the moment of building, written as year through seconds with no
            // separators.
            curMsg_MSH.dateTimeOfMessage = new HL7.DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            curMsg_MSH.messageType = message_MSH.messageType;
            // messageType is the object from the reparsed header, edited in place: code and
            // structure both become ACK and the text it was read from is cleared.
            curMsg_MSH.messageType.messageCode = new HL7.DataTypes.ID_DataType("ACK", false);
            curMsg_MSH.messageType.messageStructure = new HL7.DataTypes.ID_DataType("ACK", false);
            curMsg_MSH.messageType.originalDataTypeText = "";
            // The control id is echoed in both MSH and MSA so the reply can be matched to the
            // message it answers.
            curMsg_MSH.messageControlId = message_MSH.messageControlId;
            curMsg_MSH.processingId = message_MSH.processingId;
            // The version is fixed to 2.7 whatever the received header says.
            curMsg_MSH.versionId = new HL7.DataTypes.VID_DataType("2.7", false);

            // AA is the HL7 application-accept code, so this reply never reports an error or a
            // rejection.
            curMsg_MSA.acknowledgmentCode = new HL7.DataTypes.ID_DataType("AA", false);
            curMsg_MSA.messageControlId = message_MSH.messageControlId;

            message.messageHeader = curMsg_MSH;
            message.messageAcknowledgment = curMsg_MSA;

            return message;
        }
    }
}
