/*
 * Turns an ESR_U02 message body into typed segments and back, and builds its acknowledgment. The
 * constructors split raw text on CR and LF, or take ready-made lines, and pass them to the
 * inherited MessageParser. The Parser override walks the lines after the header in the fixed order
 * SFT, UAC, EQU, ROL and fills the public properties. MessageToString writes those same properties
 * in that same order, and BuildACK reads the header text kept in base.messageHeader to address a
 * reply back to the sender.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.DataTypes;
using HL7.Groups;
using HL7.Structures;

namespace HL7.Messages
{
    public class ESR_U02_Message : Message
    {
        /// 1:8 Optional
        public SFT_Segment[] softwareSegment { get; set; }
        /// Optional
        public UAC_Segment userAuthenticationCredential { get; set; }
        /// Required
        public EQU_Segment equipmentDetail { get; set; }
        /// Optional
        public ROL_Segment roleDetail { get; set; }
        public ESR_U02_Message()
            : base()
        {
        }
 
         public ESR_U02_Message(string message)
        {
            MessageParser(message.Split(new char[] { '\r', '\n' }));
        }

        public ESR_U02_Message(string[] message)
        {
            MessageParser(message);
        }
        /// <summary>
        /// Index 0 is assumed to be MSH. A message that has only MSH yields no further segments.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // i always points at the next unread line, and seg holds that line's three-character
            // tag, or an empty string once i passes the end.
            int i = 1;
            // Segments shorter than three characters throw. The CR/LF split yields empty entries
            // for CRLF text, which MessageParser drops.
            string seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
            List<SFT_Segment> isoftwareSegment = new List<SFT_Segment>();
            while (seg == "SFT")
            {
                isoftwareSegment.Add(new SFT_Segment(segments[i++], fieldSeperator, encodingChars));
                seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // UAC, EQU and ROL are each taken at most once and only in this order. An out-of-order
            // tag, or anything after the last match, is left unread without error, so the lines
            // SFT, EQU, UAC read SFT and EQU and drop UAC.
            if (seg == "UAC")
            {
                userAuthenticationCredential = new UAC_Segment(segments[i++], fieldSeperator, encodingChars);
                seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (seg == "EQU")
            {
                equipmentDetail = new EQU_Segment(segments[i++], fieldSeperator, encodingChars);
                seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (seg == "ROL")
            {
                roleDetail = new ROL_Segment(segments[i++], fieldSeperator, encodingChars);
                seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            softwareSegment = isoftwareSegment.ToArray();
        }
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            System.Text.StringBuilder fs = new System.Text.StringBuilder();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Each segment below is preceded by a carriage return, so a non-empty result starts
            // with one and has none at the end; with nothing set, the result is empty.
            char del = '\r';
            // optional repeating, square
            if (softwareSegment != null && softwareSegment.Count() != 0)
            {
                foreach (SFT_Segment s in softwareSegment)
                {
                    sb.Append(del);
                    sb.Append(s.ToString(fieldSeperator, encodingChars));
                }
                // sb only gathers the SFT lines; it is copied into fs and then reset.
                fs.Append(sb);
                sb = new System.Text.StringBuilder();
            }
         
            // optional, square
            if (userAuthenticationCredential != null)
            {
                fs.Append(del + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }

            // required, not square 
            if (equipmentDetail != null)
            {
                // A null equipmentDetail is skipped silently, so the output can lack the segment
                // marked required.
                fs.Append(del + equipmentDetail.ToString(fieldSeperator, encodingChars));
            }

            // optional, square
            if (roleDetail != null)
            {
                fs.Append(del + roleDetail.ToString(fieldSeperator, encodingChars));
            }
            return fs.ToString();
        }

        /// <summary>
        /// Answers with an AA acknowledgment: the header is parsed afresh from its original text,
        /// application and facility are swapped so the reply goes back to the sender, and the
        /// original control id is echoed in both MSH and MSA.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ack = new ACK_Message();
            MSH_Segment oldMessage = new MSH_Segment(base.messageHeader.originalSegmentText);
            MSH_Segment ackMSH = new MSH_Segment();
            MSA_Segment ackMSA = new MSA_Segment();
            ackMSH.fieldSeparator = oldMessage.fieldSeparator;
            ackMSH.encodingCharacters = oldMessage.encodingCharacters;
            ackMSH.sendingApplication = oldMessage.receivingApplication;
            ackMSH.receivingApplication = oldMessage.sendingApplication;
            ackMSH.sendingFacility = oldMessage.receivingFacility;
            ackMSH.receivingFacility = oldMessage.sendingFacility;
            // Local time of the call as 14 digits, from year down to second, with no time zone.
            ackMSH.dateTimeOfMessage = new DTM_DataType(System.DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            ackMSH.messageType = oldMessage.messageType;
            ackMSH.messageType.messageCode = new ID_DataType("ACK", false);
            ackMSH.messageType.messageStructure = new ID_DataType("ACK", false);
            ackMSH.messageType.originalDataTypeText = "";  // remove any event type code
            ackMSH.messageControlId = oldMessage.messageControlId;
            ackMSH.processingId = oldMessage.processingId;
            // The version is fixed at 2.7, whatever the incoming header said.
            ackMSH.versionId = new VID_DataType("2.7", false);
            ackMSA.acknowledgmentCode = new ID_DataType("AA", false);
            ackMSA.messageControlId = oldMessage.messageControlId;
            ack.messageHeader = ackMSH;
            ack.messageAcknowledgment = ackMSA;
            return ack;
        }
    }
}
