using System;
using System.Collections.Generic;
using System.Text;
using HL7.Segments;
using HL7.Structures;
using HL7.DataTypes;
using System.Linq;

// Auto-generated HL7 Message Class
namespace HL7.Messages
{
    /// <summary>
    /// Encapsulates a QRY_PC4 message
    /// </summary>
    public class QRY_PC4_Message : Message
    {
        private SFT_Segment[] _software;
        private UAC_Segment _userAuthenticationCredential;
        private QRD_Segment _queryDefinition;
        private QRF_Segment _queryFilter;

        /// <summary>
        /// Software Segment
        /// </summary>
        public SFT_Segment[] software { get => _software; set => _software = value; }
        /// <summary>
        /// User Authentication Credential Segment
        /// </summary>
        public UAC_Segment userAuthenticationCredential { get => _userAuthenticationCredential; set => _userAuthenticationCredential = value; }
        /// <summary>
        /// Original-Style Query Definition Segment
        /// </summary>
        public QRD_Segment queryDefinition { get => _queryDefinition; set => _queryDefinition = value; }
        /// <summary>
        /// Original-Style Query Filter Segment
        /// </summary>
        public QRF_Segment queryFilter { get => _queryFilter; set => _queryFilter = value; }

        /// <summary>
        /// Initializes a new QRY_PC4_Message class.
        /// </summary>
        public QRY_PC4_Message() { }

        /// <summary>
        /// Initialize a new QRY_PC4_Message class with a message string
        /// </summary>
        /// <param name="message">Message string to parse</param>
        public QRY_PC4_Message(string message)
        {
            MessageParser(message.Split('\r','\n'));
        }

        /// <summary>
        /// Initialize a new QRY_PC4_Message class with a message string that have been previously split by line
        /// </summary>
        /// <param name="message">Message string that have been split by line</param>
        public QRY_PC4_Message(string[] message)
        {
            MessageParser(message);
        }

        /// <summary>
        /// Parse a message string
        /// </summary>
        /// <param name="segments">Message segments as string data</param>
        /// <param name="fieldSeperator">Field Seperator character used to parse the message</param>
        /// <param name="encodingChars">Encoding Characters used to parse the message</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Parsing starts at index 1, so segments[0] is taken to be the header segment and is
            // never read here. A message with only one line gets an empty type here, and any
            // line shorter than three characters throws on Substring.
            int segCnt = 1;
            string segType = segCnt < segments.Length ? segments[segCnt].Substring(0, 3) : "";
            List<SFT_Segment> sFTSegmentTmp = new List<SFT_Segment>();
            // Zero or more SFT segments may lead the message; a segment found out of this order is
            // not picked up by any later step and is silently ignored.
            while (segType == "SFT")
            {
                sFTSegmentTmp.Add(new SFT_Segment(segments[segCnt++], fieldSeperator, encodingChars));
                // An empty string marks the end of input, so none of the later segment-type tests
                // can match past the last line.
                segType = segCnt < segments.Length ? segments[segCnt].Substring(0, 3) : "";
            }
                
            if (segType == "UAC")
            {
                // UAC, QRD and QRF are each optional and taken at most once, in this fixed order;
                // a repeated segment of the same type is left unparsed.
                userAuthenticationCredential = new UAC_Segment(segments[segCnt++], fieldSeperator, encodingChars);
                segType = segCnt < segments.Length ? segments[segCnt].Substring(0, 3) : "";
            }
                
            if (segType == "QRD")
            {
                queryDefinition = new QRD_Segment(segments[segCnt++], fieldSeperator, encodingChars);
                segType = segCnt < segments.Length ? segments[segCnt].Substring(0, 3) : "";
            }
                
            if (segType == "QRF")
            {
                queryFilter = new QRF_Segment(segments[segCnt++], fieldSeperator, encodingChars);
                segType = segCnt < segments.Length ? segments[segCnt].Substring(0, 3) : "";
            }
                
            // software is always assigned, so after parsing it is an empty array rather than null
            // when no SFT segment was present.
            software = sFTSegmentTmp.ToArray();
        }

        /// <summary>
        /// Encode Message
        /// </summary>
        /// <param name="fieldSeperator">Field Seperator</param>
        /// <param name="encodingChars">Encoding Characters</param>
        /// <returns>Encoded HL7 Message</returns>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder messageText = new StringBuilder();
            StringBuilder segmentText = new StringBuilder();

            // Every segment is written with the delimiter in front of it, so the returned text
            // starts with '\r' and is meant to follow the header text directly.
            char segmentDelimiter = '\r'; 

            // Segments are emitted in the same order the parser expects them, so encoding and then
            // reparsing gives back the same fields.
            if(software != null && software.Count() > 0)
            {
                foreach (var element in software)
                {
                    segmentText.Append(segmentDelimiter);
                    segmentText.Append(element.ToString(fieldSeperator, encodingChars));
                }
                messageText.Append(segmentText);
                segmentText = new StringBuilder();
            }
            if (userAuthenticationCredential != null)
                messageText.Append(segmentDelimiter + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            if (queryDefinition != null)
                messageText.Append(segmentDelimiter + queryDefinition.ToString(fieldSeperator, encodingChars));
            if (queryFilter != null)
                messageText.Append(segmentDelimiter + queryFilter.ToString(fieldSeperator, encodingChars));

            return messageText.ToString();
        }

        /// <summary>
        /// Builds an ACK Message returning a ACK_Message class

        /// </summary>
        /// <returns>ACK_Message object</returns>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ackMessage = new ACK_Message();
            
            // The header is reparsed from its original text so that the changes to messageType
            // below act on a separate object and not on this message's own header.
            MSH_Segment origMSH = new MSH_Segment(messageHeader.originalSegmentText);

            MSH_Segment newMSH = new MSH_Segment();
            MSA_Segment newMSA = new MSA_Segment();

            newMSH.fieldSeparator = origMSH.fieldSeparator;
            newMSH.encodingCharacters = origMSH.encodingCharacters;
            // Sending and receiving application and facility are swapped so that the
            // acknowledgment goes back to the party that sent the message.
            newMSH.sendingApplication = origMSH.receivingApplication;
            newMSH.receivingApplication = origMSH.sendingApplication;
            newMSH.sendingFacility = origMSH.receivingFacility;
            newMSH.receivingFacility = origMSH.sendingFacility;
            // Local time with second precision, for example 20240101093005.
            newMSH.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            newMSH.messageType = origMSH.messageType;

            // Both the message code and the structure become ACK; the original raw text of the
            // type is cleared so it is not written out in place of the new values.
            newMSH.messageType.messageCode = new ID_DataType("ACK", false);
            newMSH.messageType.messageStructure = new ID_DataType("ACK", false);
            newMSH.messageType.originalDataTypeText = "";

            // The MSA control id echoes the original one, which is how the sender matches this
            // acknowledgment to its message.
            newMSH.messageControlId = origMSH.messageControlId;
            newMSH.processingId = origMSH.processingId;
            newMSH.versionId = new VID_DataType("2.7", false);

            // The code is always AA, accepted; this method never builds a reject or error
            // acknowledgment.
            newMSA.acknowledgmentCode = new ID_DataType("AA", false);
            newMSA.messageControlId = origMSH.messageControlId;

            ackMessage.messageHeader = newMSH;
            ackMessage.messageAcknowledgment = newMSA;

            return ackMessage;
        }

    }

}
