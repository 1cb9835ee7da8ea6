using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Messages
{
    /**
     *  @brief This message sends acknowledgment of the reception of one or more messages.
     */
    public class ACK_Message : Message
    {
        
        /**
         *  @brief references to multiple 'SFT_Segment[]s'.
         */
        private SFT_Segment[] _softwareSegment;
        
        /**
         *  @brief references to multiple 'UAC_Segment[]s'.
         */
        private UAC_Segment _userAuthenticationCredential;
        
        /**
         *  @brief references to multiple 'MSA_Segment[]s'.
         */
        private MSA_Segment _messageAcknowledgment;
        
        /**
         *  @brief references to multiple 'ERR_Segment[]s'.
         */
        private ERR_Segment[] _errorInformation;
        
        /**
         *  @brief A public reference of the property 'softwareSegment'.
         */
        public SFT_Segment[] softwareSegment {
            // Returns the stored array itself, so changes made through it show up in this message.
            get {
                return this._softwareSegment;
            }
            set {
                this._softwareSegment = value;
            }
        }
        
        /**
         *  @brief A public reference of the property 'userAuthenticationCredential'.
         */
        public UAC_Segment userAuthenticationCredential {
            get {
                return this._userAuthenticationCredential;
            }
            set {
                this._userAuthenticationCredential = value;
            }
        }
        
        /**
         *  @brief A public reference of the property 'messageAcknowledgment'.
         */
        public MSA_Segment messageAcknowledgment {
            get {
                return this._messageAcknowledgment;
            }
            set {
                this._messageAcknowledgment = value;
            }
        }
        
        /**
         *  @brief A public reference of the property 'errorInformation'.
         */
        public ERR_Segment[] errorInformation {
            get {
                return this._errorInformation;
            }
            set {
                this._errorInformation = value;
            }
        }
        
        /**
         *  @brief empty constructor.
         *  @details The reference will be checked to make sure the data is included (unless the construcor is an empty one.)
         */
        public ACK_Message() {
        }
        
        /**
         *  @brief on constructor takes a string as input, splits it into segments and passes it to the message parser.
         *  @details The reference will be checked to make sure the data is included.
         *  @param message String is passed in as input.
         */
        public ACK_Message(string message) {
            // Splits on both carriage return and line feed, so the segment array can hold one
            // entry per line break character.
            this.MessageParser(message.Split(new char[] {
                        '\r',
                        '\n'}));
        }
        
        /**
         *  @brief on constructor takes a string array as input and parse it as passes it to base constructor.
         *  @details The reference will be checked to make sure the data is included.
         *  @param message string array is passed in as input.
         */
        public ACK_Message(string[] message) {
            // The caller's array is parsed as given, with no re-splitting.
            MessageParser(message);
        }
        
        /**
         *  @brief Starts/Controls the parsing of the message structures, other than the message header.
         *  @details All checks to make sure the data is included and the construction of the message is all done here.
         *  @param segments String Array(The split of the message).
         *  @param fieldSeperator Char(Part of the message heading that defines how the fields are separated).
         *  @param encodingChars Is an array of 4 characters a char(Part of the message heading that defines how the data within the fields are sepereated).
         */
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
            // Starts at one because entry zero is the message header, which is handled outside
            // this method, as the method summary states.
            int segmentPointer = 1;
            // Every segment is identified by its first three characters.
            string curSeg = segmentPointer < segments.Length ? segments[segmentPointer].Substring(0, 3) : "";
            List<SFT_Segment> SFTList = new List<SFT_Segment>();
            List<ERR_Segment> ERRList = new List<ERR_Segment>();
            // Segments are consumed strictly in the order SFT, UAC, MSA, ERR. A segment that
            // appears out of that order ends parsing, and it and everything after it are not read.
            while ((curSeg == "SFT")) {
                SFTList.Add(new SFT_Segment(segments[segmentPointer++], fieldSeperator, encodingChars));
                // Once the pointer passes the end, the empty string matches no segment name, so
                // every later test fails and the loop stops.
                curSeg = ((segmentPointer < segments.Length) ? segments[segmentPointer].Substring(0, 3) : "");
            }
            // At most one UAC is taken. A second UAC right after it is not read, because the next
            // test looks for MSA.
            if ((curSeg == "UAC")) {
                this.userAuthenticationCredential = new UAC_Segment(segments[segmentPointer++], fieldSeperator, encodingChars);
                curSeg = ((segmentPointer < segments.Length) ? segments[segmentPointer].Substring(0, 3) : "");
            }
            // At most one MSA is taken. If it is missing, messageAcknowledgment stays null.
            if ((curSeg == "MSA")) {
                this.messageAcknowledgment = new MSA_Segment(segments[segmentPointer++], fieldSeperator, encodingChars);
                curSeg = ((segmentPointer < segments.Length) ? segments[segmentPointer].Substring(0, 3) : "");
            }
            while ((curSeg == "ERR")) {
                ERRList.Add(new ERR_Segment(segments[segmentPointer++], fieldSeperator, encodingChars));
                curSeg = ((segmentPointer < segments.Length) ? segments[segmentPointer].Substring(0, 3) : "");
            }
            // The arrays are always assigned, and are empty rather than null when no SFT or ERR
            // segments were found.
            this.softwareSegment = SFTList.ToArray();
            this.errorInformation = ERRList.ToArray();
        }
        
        /**
         *  @brief Starts/Controls the transformation of the message structures into a string, other than the message header.
         *  @param fieldSeperator Char(Part of the message heading that defines how the fields are separated).
         *  @param encodingChars Is an array of 4 characters a char(Part of the message heading that defines how the data within the fields are sepereated).
         */
        protected override string MessageToString(char fieldSeperator, char[] encodingChars) {
            StringBuilder full = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            // Each segment is written with a leading carriage return rather than a trailing one,
            // so the result starts with a separator that joins it onto the header text.
            char crlf = '\r';
            // A null array and an empty array both write nothing.
            if (((this.softwareSegment != null) 
                        && (this.softwareSegment.Count() != 0))) {
                foreach (SFT_Segment item in softwareSegment) {
                    temp.Append(crlf);
                    temp.Append(item.ToString(fieldSeperator, encodingChars));
                }
                // temp is flushed once per repeating group and then replaced, so the ERR group
                // below starts with an empty builder.
                full.Append(temp);
                temp = new StringBuilder();
            }
            if ((this.userAuthenticationCredential != null)) {
                full.Append((crlf + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars)));
            }
            if ((this.messageAcknowledgment != null)) {
                full.Append((crlf + this.messageAcknowledgment.ToString(fieldSeperator, encodingChars)));
            }
            if (((this.errorInformation != null) 
                        && (this.errorInformation.Count() != 0))) {
                foreach (ERR_Segment item in errorInformation) {
                    temp.Append(crlf);
                    temp.Append(item.ToString(fieldSeperator, encodingChars));
                }
                full.Append(temp);
                temp = new StringBuilder();
            }
            return full.ToString();
        }
        
        /**
         *  @brief Builds the known parts of the Ack Message string.
         */
        protected override ACK_Message BuildACK() {
            ACK_Message outMessage = new ACK_Message();
            // The received header is re-parsed from its original text, so the reply gets its own
            // header objects, separate from this message's header.
            MSH_Segment inSegment = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment sentSegment = new MSH_Segment();
            MSA_Segment ackSegment = new MSA_Segment();
            // The reply keeps the sender's delimiters so that the receiver can parse it the same
            // way.
            sentSegment.fieldSeparator = inSegment.fieldSeparator;
            sentSegment.encodingCharacters = inSegment.encodingCharacters;
            // Sending and receiving application and facility are swapped so the reply is addressed
            // back to where the message came from.
            sentSegment.sendingApplication = inSegment.receivingApplication;
            sentSegment.receivingApplication = inSegment.sendingApplication;
            sentSegment.sendingFacility = inSegment.receivingFacility;
            sentSegment.receivingFacility = inSegment.sendingFacility;
            // Timestamp in local time, 14 digits, for example 20240131235959 for one second before
            // midnight.
            sentSegment.dateTimeOfMessage = new HL7.DataTypes.DTM_DataType(System.DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            // This is a reference to the re-parsed message type object, and the lines below change
            // that object in place.
            sentSegment.messageType = inSegment.messageType;
            sentSegment.messageType.messageCode = new HL7.DataTypes.ID_DataType("ACK", false);
            sentSegment.messageType.messageStructure = new HL7.DataTypes.ID_DataType("ACK", false);
            // The stored original text is cleared, presumably so the type is rebuilt from the ACK
            // codes set above rather than from the received text.
            sentSegment.messageType.originalDataTypeText = "";
            // The control id is echoed in both the header and the MSA, which ties the reply to the
            // received message.
            sentSegment.messageControlId = inSegment.messageControlId;
            sentSegment.processingId = inSegment.processingId;
            // The reply always declares version 2.7, whatever version the received message had.
            sentSegment.versionId = new HL7.DataTypes.VID_DataType("2.7", false);
            // The reply always carries the code AA (application accept). Other outcomes and ERR
            // segments are not built here.
            ackSegment.acknowledgmentCode = new HL7.DataTypes.ID_DataType("AA", false);
            ackSegment.messageControlId = inSegment.messageControlId;
            outMessage.messageHeader = sentSegment;
            outMessage.messageAcknowledgment = ackSegment;
            return outMessage;
        }
    }
}
