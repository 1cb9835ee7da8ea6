/*
 * Reads and writes the body of a CRM_C01 message, made of any number of SFT segments followed by
 * at most one UAC segment, and builds an accept acknowledgment for it. Parsing goes through the
 * base MessageParser, which hands the segment lines to Parser along with the field separator and
 * encoding characters. Parser fills softwareSegment and userAuthenticationCredential.
 * MessageToString writes the same two members back in the same order. BuildACK works from the
 * stored header text rather than from the parsed body.
 */
using HL7.Segments;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;
using HL7.Structures;

namespace HL7.Messages
{
    /// <summary>
    /// A new instance has every member null. After Parser runs, softwareSegment is a non-null array
    /// that may be empty, and userAuthenticationCredential stays null when no UAC line is found.
    /// </summary>
    public class CRM_C01_Message : Message
    {   
                
	/// <summary>
	///SoftwareSegment [ { SFT } ] 
	/// </summary>
        public SFT_Segment[] softwareSegment { get; set; }
                
	/// <summary>
	///UserAuthenticationCredential [ UAC ] 
	/// </summary>
        public UAC_Segment userAuthenticationCredential { get; set; }
        

        /// <summary>
        /// Leaves all members null, so a message can be filled in code and then written with
        /// MessageToString.
        /// </summary>
        public CRM_C01_Message(){}
        public CRM_C01_Message(string message)
        {
            // CRLF input leaves empty entries, which MessageParser drops before Substring(0, 3)
            // is reached.
            this.MessageParser(message.Split(new char[] { '\r', '\n' }));
        }
        /// <summary>
        /// Each element must already be one whole segment line, and the header must come first.
        /// </summary>
        public CRM_C01_Message(string[] message)
        {
            this.MessageParser(message);
        }


        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Index 0 is the header, so the body starts at 1; a message with only a header line
            // gets an empty name, so nothing is read.
            int position = 1;
                        // Only the first three characters are compared, so every line after the
                        // header needs at least three characters or Substring throws
                        // ArgumentOutOfRangeException.
                        string segmentName = position < segments.Length ? segments[position].Substring(0, 3) : "";
            
            List<SFT_Segment> tempSoftwareSegment = new List<SFT_Segment>();

            // Segments are matched in a fixed order, and anything out of order is left unread
            // without error. For example, SFT, SFT, UAC gives two software entries and a
            // credential, while UAC, SFT gives a credential and no software.
            while (segmentName == "SFT")
            {
                tempSoftwareSegment.Add(new SFT_Segment(segments[position++], fieldSeperator, encodingChars));
                segmentName = position < segments.Length ? segments[position].Substring(0, 3) : "";
            }
            if (segmentName == "UAC") {
                this.userAuthenticationCredential = new UAC_Segment(segments[position++], fieldSeperator, encodingChars);
                segmentName = position < segments.Length ? segments[position].Substring(0, 3) : "";
            }
            
            this.softwareSegment = tempSoftwareSegment.ToArray();
        }

        /// <summary>
        /// Each segment written is preceded by '\r', so the result starts with that delimiter
        /// whenever anything is written. It is an empty string when both members are null or empty,
        /// and null and empty arrays are skipped alike.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            
            StringBuilder arraystringBuilder = new StringBuilder();
            char SegmentDelimiter = '\r';
            
            if (this.softwareSegment != null && this.softwareSegment.Count() > 0)
            {
                foreach (SFT_Segment _loop in this.softwareSegment)
                {
                    arraystringBuilder.Append(SegmentDelimiter);
                    arraystringBuilder.Append(_loop.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(arraystringBuilder);
                arraystringBuilder = new StringBuilder();
            }
            if (this.userAuthenticationCredential != null)
            {
                sb.Append(SegmentDelimiter + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));

            }
            return sb.ToString();
        }

        protected override ACK_Message BuildACK()
        {
            ACK_Message returnMessage = new ACK_Message();
            // Reparses the header from its stored text, so the reply is built from a separate
            // MSH_Segment object and not from this.messageHeader.
            MSH_Segment msh = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment mshACK = new MSH_Segment();
            MSA_Segment msa = new MSA_Segment();

            mshACK.fieldSeparator = msh.fieldSeparator;
            mshACK.encodingCharacters = msh.encodingCharacters;

            // Application and facility are swapped between sender and receiver, so the reply is
            // addressed back to the originator.
            mshACK.sendingApplication = msh.receivingApplication;
            mshACK.receivingApplication = msh.sendingApplication;
            mshACK.sendingFacility = msh.receivingFacility;
            mshACK.receivingFacility = msh.sendingFacility;
            // The timestamp is the local clock as fourteen digits, with no time zone offset.
            mshACK.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            mshACK.messageType = msh.messageType;
            // The message type object taken from the reparsed header is edited in place: code and
            // structure become ACK and its original text is cleared, so it is written as ACK
            // rather than as the received type.
            mshACK.messageType.messageCode = new ID_DataType("ACK", false);
            mshACK.messageType.messageStructure = new ID_DataType("ACK", false);
            mshACK.messageType.originalDataTypeText = "";
            mshACK.messageControlId = msh.messageControlId;
            mshACK.processingId = msh.processingId;
            // The version is fixed at 2.7 whatever version the received header carries.
            mshACK.versionId = new VID_DataType("2.7", false);

            // The code is always AA. The MSA echoes the received control id so the sender can pair
            // this reply with its message.
            msa.acknowledgmentCode = new ID_DataType("AA", false);
            msa.messageControlId = msh.messageControlId;
            

            returnMessage.messageHeader = mshACK;
            returnMessage.messageAcknowledgment = msa;
            return returnMessage;
        }
    }
}
