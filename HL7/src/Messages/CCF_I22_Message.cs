using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;
using HL7.Segments;

namespace HL7.Messages
{

    /// <summary>
    /// CCF^I22 | 
    /// </summary>		
    public class CCF_I22_Message : Message
    {


        /// <summary>
        /// After parsing this array is never null, only empty, so callers can enumerate it without
        /// a null check.
        /// </summary>
        public SFT_Segment[] softwareSegment { get; set; }
        public UAC_Segment userAuthenticationCredential { get; set; }
        /// <summary>
        /// Stays null unless a PID line follows the SFT and UAC lines.
        /// </summary>
        public PID_Segment patientIdentification { get; set; }

        public CCF_I22_Message()
            : base()
        {
        }

        public CCF_I22_Message(string message)
            : base()
        {
            // Splitting on both CR and LF accepts either line ending. Every non-empty line must hold at
            // least three characters, because the segment name is read with Substring(0, 3).
            MessageParser(message.Split(new char[] { '\x0D', '\x0A'}));
        }

        public CCF_I22_Message(string[] message)
            : base()
        {
            MessageParser(message);
        }

        /// <summary>
        /// Builds the CCF_I22 Message segments from the original string representation.
        /// </summary>
        /// <param name="segments"></param>
        /// <param name="fieldSeperator"></param>
        /// <param name="encodingChars"></param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {


            // Index 0 is skipped, so parsing starts with the second line; with only one line
            // nothing is read.
            int idx = 1;
            string segment = idx < segments.Length ? segments[idx].Substring(0, 3) : "";

            List<SFT_Segment> sftList = new List<SFT_Segment>();

            //0 or more SFT_Segment
            while (segment == "SFT")
            {
                sftList.Add(new SFT_Segment(segments[idx++], fieldSeperator, encodingChars));
                // Past the last line the name becomes empty, which ends every later loop and test.
                segment = (idx < segments.Length) ? segments[idx].Substring(0, 3) : "";
            }//while SFT

            if (segment == "UAC")
            {
                this.userAuthenticationCredential = new UAC_Segment(segments[idx++], fieldSeperator, encodingChars);
                segment = (idx < segments.Length) ? segments[idx].Substring(0, 3) : "";
            }//if UAC

            if (segment == "PID")
            {
                this.patientIdentification = new PID_Segment(segments[idx++], fieldSeperator, encodingChars);
                segment = (idx < segments.Length) ? segments[idx].Substring(0, 3) : "";
            }//if PID

            // The array is empty rather than null when no SFT lines were found.
            this.softwareSegment = sftList.ToArray();

        }//Parser


        /// <summary>
        /// Builds the string representation for the message
        /// </summary>
        /// <param name="fieldSeperator"></param>
        /// <param name="encodingChars"></param>
        /// <returns>The message string representation</returns>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {

            // Each segment is prefixed with CR rather than followed by it. The text therefore
            // starts with a separator and has none at the end, ready to follow a header line.
            char segmentSeperator = Convert.ToChar(0x0D);

            StringBuilder retVal = new StringBuilder();
            StringBuilder segments = new StringBuilder();


            // Output order matches the order Parser reads, so the text parses back into the same
            // fields.
            if (this.softwareSegment != null && this.softwareSegment.Count() > 0)
            {
                //0 or more SFT_Segment
                foreach (SFT_Segment item in this.softwareSegment)
                {
                    segments.Append(segmentSeperator);
                    segments.Append(item.ToString(fieldSeperator, encodingChars));
                }//foreach SFT_Segment

                retVal.Append(segments);
                segments = new StringBuilder();

            }//if SFT



            if (this.userAuthenticationCredential != null)
            {
                //0 or 1 UAC_Segment
                retVal.Append(segmentSeperator + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }//if UAC

            if (this.patientIdentification != null)
            {
                //0 or 1 PID_Segment
                retVal.Append(segmentSeperator + this.patientIdentification.ToString(fieldSeperator, encodingChars));
            }//if PID


            return retVal.ToString();
        }//MessageToString



        /// <summary>
        /// Builds the ACK for this message
        /// </summary>
        /// <returns> the ACK message</returns>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ack = new ACK_Message();
            // The header is re-parsed from its own text, and the fields below come from this copy.
            MSH_Segment msh        = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment headerForAckMessage        = new MSH_Segment();
            MSA_Segment msa        = new MSA_Segment();
            //build MSH for answerMessage
            headerForAckMessage.fieldSeparator = msh.fieldSeparator;
            headerForAckMessage.encodingCharacters = msh.encodingCharacters;
            // Sender and receiver are swapped so the acknowledgment goes back to the original
            // sender.
            headerForAckMessage.sendingApplication = msh.receivingApplication;
            headerForAckMessage.receivingApplication = msh.sendingApplication;
            headerForAckMessage.sendingFacility = msh.receivingFacility;
            headerForAckMessage.receivingFacility = msh.sendingFacility;
            headerForAckMessage.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
            // messageType is the object held by msh; the next lines change that object in place.
            headerForAckMessage.messageType = msh.messageType;
            headerForAckMessage.messageType.messageCode = new ID_DataType("ACK");
            headerForAckMessage.messageType.messageStructure = new ID_DataType("ACK");
            // Clearing the stored original text keeps the changed code and structure from being
            // overwritten on output.
            headerForAckMessage.messageType.originalDataTypeText = "";
            headerForAckMessage.messageControlId = msh.messageControlId;
            headerForAckMessage.processingId = msh.processingId;
            headerForAckMessage.versionId = new VID_DataType("2.7");

            // The code is always AA with version 2.7. The incoming control id is echoed so the
            // sender can match the acknowledgment to its message.
            msa.acknowledgmentCode = new ID_DataType("AA");
            msa.messageControlId = msh.messageControlId;
            ack.messageHeader = headerForAckMessage;
            ack.messageAcknowledgment = msa;

            return ack;
        }      


    }//class CCF_I22_Message
}
