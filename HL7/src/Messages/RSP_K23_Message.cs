namespace HL7.Messages {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using HL7.Segments;
    using HL7.Structures;
    using HL7.DataTypes;

    /// <summary>
    /// An instance of an HL7 RSP_K23 message..
    /// <para>The Request for Original Order Response (RSP) message is sent as a response to a request for original order query issued by an LIS to an instrument. </para>
    /// </summary>
    public class RSP_K23_Message : Message {
        #region Data Elements
        private SFT_Segment[] m_SoftwareSegment;
        private UAC_Segment m_UserAuthenticationCredential;
        private MSA_Segment m_MessageAcknowledgement;
        private ERR_Segment m_Error;
        private QAK_Segment m_QueryAcknowledgement;
        private QPD_Segment m_QueryParameterDefinitionSegment;
        private DSC_Segment m_ContinuationPointer;
        private RSP_K23_QUERY_RESPONSE_Structure m_QueryResponse;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the SoftwareSegment data element.
        /// </summary>
        public SFT_Segment[] softwareSegment {
            get { return this.m_SoftwareSegment; }
            set { this.m_SoftwareSegment = value; }
        }

        /// <summary>
        /// Gets or sets the UserAuthenticationCredential data element.
        /// </summary>
        public UAC_Segment userAuthenticationCredential {
            get { return this.m_UserAuthenticationCredential; }
            set { this.m_UserAuthenticationCredential = value; }
        }

        /// <summary>
        /// Gets or sets the MessageAcknowledgement data element.
        /// </summary>
        public MSA_Segment messageAcknowledgement {
            get { return this.m_MessageAcknowledgement; }
            set { this.m_MessageAcknowledgement = value; }
        }

        /// <summary>
        /// Gets or sets the Error data element.
        /// </summary>
        public ERR_Segment error {
            get { return this.m_Error; }
            set { this.m_Error = value; }
        }

        /// <summary>
        /// Gets or sets the QueryAcknowledgement data element.
        /// </summary>
        public QAK_Segment queryAcknowledgement {
            get { return this.m_QueryAcknowledgement; }
            set { this.m_QueryAcknowledgement = value; }
        }

        /// <summary>
        /// Gets or sets the QueryParameterDefinitionSegment data element.
        /// </summary>
        public QPD_Segment queryParameterDefinitionSegment {
            get { return this.m_QueryParameterDefinitionSegment; }
            set { this.m_QueryParameterDefinitionSegment = value; }
        }

        /// <summary>
        /// Gets or sets the ContinuationPointer data element.
        /// </summary>
        public DSC_Segment continuationPointer {
            get { return this.m_ContinuationPointer; }
            set { this.m_ContinuationPointer = value; }
        }

        /// <summary>
        /// Gets or sets the QueryResponse data element.
        /// </summary>
        public RSP_K23_QUERY_RESPONSE_Structure queryResponse {
            get { return this.m_QueryResponse; }
            set { this.m_QueryResponse = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="RSP_K23_Message"/> class.
        /// </summary>
        public RSP_K23_Message() {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="RSP_K23_Message"/> class.
        /// </summary>
        public RSP_K23_Message(string message) {
            // Splits on both CR and LF, so either line ending gives one array entry per segment.
            this.MessageParser(message.Split(new char[] { '\r', '\n' }));
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="RSP_K23_Message"/> class.
        /// </summary>
        public RSP_K23_Message(string[] message) {
            this.MessageParser(message);
        }
        #endregion

        #region Parsers and Encoders
        /// <summary>
        /// Parses the specified segments using the field seperator and the encoding characters to create an HL7 RSP_K23 message.
        /// </summary>
        /// <param name="segments">Array of strings representing the message. Each string should represent a single segment.</param>
        /// <param name="fieldSeperator">The field seperator.</param>
        /// <param name="encodingChars">The encoding chars.</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
            // Starts at 1 because segments[0] is passed over here. Every later read of the segment
            // type takes the first three characters, so each segment read needs at least three
            // characters.
            int segPos = 1;
            //////////////////////
            // Handling Segment #1: [0..*] SFT

            // Initialize the Segment Type string
            string segmentTypeString = segPos < segments.Length ? segments[segPos].Substring(0, 3) : "";

            // Create the new List<SFT_Segment>
            List<SFT_Segment> _softwareSegment = new List<SFT_Segment>();
            // [0..*] loop for SFT Segment
            while (segmentTypeString == "SFT") {
                _softwareSegment.Add(new SFT_Segment(segments[segPos++], fieldSeperator, encodingChars));
                // Past the end of the array the type becomes "", which matches no segment name, so
                // every later check fails.
                segmentTypeString = segPos < segments.Length ? segments[segPos].Substring(0, 3) : "";
            }
            //////////////////////
            // Handling Segment #2: [0..1] UAC

            // If this optional segment is found, then process it
            if (segmentTypeString == "UAC") {
                userAuthenticationCredential = new UAC_Segment(segments[segPos++], fieldSeperator, encodingChars);
                // Advance to the next segment
                segmentTypeString = segPos < segments.Length ? segments[segPos].Substring(0, 3) : "";
            }
            //////////////////////
            // Handling Segment #3: [1..1] MSA

            // If this segment is found, then process it
            if (segmentTypeString == "MSA") {
                messageAcknowledgement = new MSA_Segment(segments[segPos++], fieldSeperator, encodingChars);
                // Advance to the next segment
                segmentTypeString = segPos < segments.Length ? segments[segPos].Substring(0, 3) : "";
            }
            //////////////////////
            // Handling Segment #4: [0..1] ERR

            // If this optional segment is found, then process it
            if (segmentTypeString == "ERR") {
                error = new ERR_Segment(segments[segPos++], fieldSeperator, encodingChars);
                // Advance to the next segment
                segmentTypeString = segPos < segments.Length ? segments[segPos].Substring(0, 3) : "";
            }
            //////////////////////
            // Handling Segment #5: [1..1] QAK

            // If this segment is found, then process it
            if (segmentTypeString == "QAK") {
                queryAcknowledgement = new QAK_Segment(segments[segPos++], fieldSeperator, encodingChars);
                // Advance to the next segment
                segmentTypeString = segPos < segments.Length ? segments[segPos].Substring(0, 3) : "";
            }
            //////////////////////
            // Handling Segment #6: [1..1] QPD

            // If this segment is found, then process it
            if (segmentTypeString == "QPD") {
                queryParameterDefinitionSegment = new QPD_Segment(segments[segPos++], fieldSeperator, encodingChars);
                // Advance to the next segment
                segmentTypeString = segPos < segments.Length ? segments[segPos].Substring(0, 3) : "";
            }
            //////////////////////
            // Handling Structure #1: [0..1] QUERY_RESPONSE

            // See if any of the segments in this structure are here
            if (RSP_K23_QUERY_RESPONSE_Structure.Contains(segmentTypeString)) {
                // QUERY_RESPONSE occurs at most once, so every matching line goes into a single
                // structure. There is no start-of-group split here.
                List<String> tmpStrList = new List<string>();
                // Now, loop until we hit a segment that is not in this structure
                while (RSP_K23_QUERY_RESPONSE_Structure.Contains(segmentTypeString)) {
                    tmpStrList.Add(segments[segPos++]);
                    // Advance to the next segment
                    if (segPos < segments.Length) {
                        segmentTypeString = segments[segPos].Substring(0, 3);
                    } else {
                        segmentTypeString = "";
                        // Ends the loop at the end of the input so segments[segPos] is never read
                        // out of range.
                        break;
                    }
                }
                // The enclosing Contains check means at least one line is passed to the structure.
                queryResponse = new RSP_K23_QUERY_RESPONSE_Structure(tmpStrList.ToArray(), fieldSeperator, encodingChars);
            }
            //////////////////////
            // Handling Segment #7: [0..1] DSC

            // If this optional segment is found, then process it
            if (segmentTypeString == "DSC") {
                continuationPointer = new DSC_Segment(segments[segPos++], fieldSeperator, encodingChars);
                // Advance to the next segment
                segmentTypeString = segPos < segments.Length ? segments[segPos].Substring(0, 3) : "";
            }

            // Set even when empty, so after a parse softwareSegment is never null.
            this.softwareSegment = _softwareSegment.ToArray();
        }
        /// <summary>
        /// Encodes this message using the given field seperator character and encoding characters. Returns a string 
        /// that represents a single HL7 RSP_K23 message. Each segment is seperated by a carriage return character (\r).  
        /// </summary>
        /// <param name="fieldSeperator">The field seperator.</param>
        /// <param name="encodingChars">The encoding chars.</param>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars) {
            StringBuilder completeMessage = new StringBuilder();
            StringBuilder msgSB = new StringBuilder();
            // Each segment written below starts with a carriage return, so the result has no
            // trailing CR.
            char cr = HL7Constants.SEGMENT_TERMINATOR_CR;

            if (this.softwareSegment != null && this.softwareSegment.Count() != 0) {
                foreach (SFT_Segment softwareSegmentItem in this.softwareSegment) {
                    msgSB.Append(cr);
                    msgSB.Append(softwareSegmentItem.ToString(fieldSeperator, encodingChars));
                }
                completeMessage.Append(msgSB);
                msgSB = new StringBuilder();
            }

            if (this.userAuthenticationCredential != null) {
                completeMessage.Append(cr + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }

            // Segments are written in the same order the parser reads them, so the encoded text
            // can be parsed back in that order.
            if (this.messageAcknowledgement != null) {
                completeMessage.Append(cr + this.messageAcknowledgement.ToString(fieldSeperator, encodingChars));
            }

            if (this.error != null) {
                completeMessage.Append(cr + this.error.ToString(fieldSeperator, encodingChars));
            }

            if (this.queryAcknowledgement != null) {
                completeMessage.Append(cr + this.queryAcknowledgement.ToString(fieldSeperator, encodingChars));
            }

            if (this.queryParameterDefinitionSegment != null) {
                completeMessage.Append(cr + this.queryParameterDefinitionSegment.ToString(fieldSeperator, encodingChars));
            }

            // No CR is added here, so the structure's own text has to supply the separator before
            // its segments.
            if (this.queryResponse != null)
                completeMessage.Append(this.queryResponse.ToString(fieldSeperator, encodingChars));

            if (this.continuationPointer != null) {
                completeMessage.Append(cr + this.continuationPointer.ToString(fieldSeperator, encodingChars));
            }

            return completeMessage.ToString();
        }
        /// <summary>
        /// Builds the ACK.
        /// </summary>
        protected override ACK_Message BuildACK() {
            ACK_Message ackMessage = new ACK_Message();
            // The header is parsed again from its original text, so changing
            // replyHeader.messageType below does not change this message's own header.
            MSH_Segment replyHeader = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment localHeader = new MSH_Segment();
            MSA_Segment msaSegment = new MSA_Segment();

            localHeader.fieldSeparator = replyHeader.fieldSeparator;
            localHeader.encodingCharacters = replyHeader.encodingCharacters;

            // Sender and receiver, for both application and facility, are swapped so the ACK goes
            // back to whoever sent the message.
            localHeader.sendingApplication = replyHeader.receivingApplication;
            localHeader.receivingApplication = replyHeader.sendingApplication;
            localHeader.sendingFacility = replyHeader.receivingFacility;
            localHeader.receivingFacility = replyHeader.sendingFacility;
            // 14 digits, year down to seconds, in local time with no time zone offset.
            localHeader.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);

            // The message type object is reused, and only its code and structure are set to ACK.
            // Clearing the original text means the type is written from these fields.
            localHeader.messageType = replyHeader.messageType;
            localHeader.messageType.messageCode = new ID_DataType("ACK", false);
            localHeader.messageType.messageStructure = new ID_DataType("ACK", false);
            localHeader.messageType.originalDataTypeText = "";

            // MSH and MSA both carry the incoming control id, which lets the sender match this ACK
            // to its message.
            localHeader.messageControlId = replyHeader.messageControlId;
            localHeader.processingId = replyHeader.processingId;
            // The ACK always declares version 2.7, whatever version the incoming message carried.
            localHeader.versionId = new VID_DataType("2.7", false);

            // The code is always "AA". Nothing in the response's content, including any ERR
            // segment, changes the reply.
            msaSegment.acknowledgmentCode = new ID_DataType("AA", false);
            msaSegment.messageControlId = replyHeader.messageControlId;

            ackMessage.messageHeader = localHeader;
            ackMessage.messageAcknowledgment = msaSegment;

            return ackMessage;
        }
        #endregion
    }
}
