using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;
using HL7.Segments;

namespace HL7.Messages
{

    /// <summary>
    /// ORL^O40 | Laboratory acknowledgment
    /// </summary>		
    public class ORL_O40_Message : Message
    {



        /// <summary>
        /// Filled by Parser only when the second line starts with MSA; otherwise it stays null and
        /// MessageToString leaves it out.
        /// </summary>
        public MSA_Segment messageAcknowledgment { get; set; }
        /// <summary>
        /// After parsing these arrays are never null, only empty, so callers can enumerate them
        /// without a null check.
        /// </summary>
        public ERR_Segment[] error { get; set; }
        public SFT_Segment[] software { get; set; }
        public UAC_Segment userAuthenticationCredential { get; set; }
        public NTE_Segment[] notesAndCommentsForHeader { get; set; }

        public ORL_O40_Message()
            : base()
        {
        }

        public ORL_O40_Message(string message)
            : base()
        {
            // Splitting on both CR and LF accepts either line ending. Every non-empty line must hold at
            // least three characters, because the segment name is read with Substring(0, 3).
            MessageParser(message.Split(new char[] { '\x0D', '\x0A'}));
        }

        public ORL_O40_Message(string[] message)
            : base()
        {
            MessageParser(message);
        }

        /// <summary>
        /// Builds the ORL_O40 Message segments from the original string representation.
        /// </summary>
        /// <param name="segments"></param>
        /// <param name="fieldSeperator"></param>
        /// <param name="encodingChars"></param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {


            // Index 0 is skipped, so parsing starts with the second line. Any text, including a
            // header, must sit in the first line.
            int idx = 1;
            // With only one line, this index is out of range and the name is empty.
            string segment = idx < segments.Length ? segments[idx].Substring(0, 3) : "";

            List<ERR_Segment> errList = new List<ERR_Segment>();
            List<SFT_Segment> sftList = new List<SFT_Segment>();
            List<NTE_Segment> nteList = new List<NTE_Segment>();

            // Segments are consumed in a fixed order: MSA, ERR, SFT, UAC, NTE. A line out of that
            // order ends parsing, and it and every later line are ignored without error.
            if (segment == "MSA")
            {
                this.messageAcknowledgment = new MSA_Segment(segments[idx++], fieldSeperator, encodingChars);
                // Past the last line the name becomes empty, which ends every later loop and test.
                segment = (idx < segments.Length) ? segments[idx].Substring(0, 3) : "";
            }//MSA


            //0 or more ERR_Segment
            while (segment == "ERR")
            {
                errList.Add(new ERR_Segment(segments[idx++], fieldSeperator, encodingChars));
                segment = (idx < segments.Length) ? segments[idx].Substring(0, 3) : "";
            }//while ERR



            //0 or more SFT_Segment
            while (segment == "SFT")
            {
                sftList.Add(new SFT_Segment(segments[idx++], fieldSeperator, encodingChars));
                segment = (idx < segments.Length) ? segments[idx].Substring(0, 3) : "";
            }//while SFT

            if (segment == "UAC")
            {
                this.userAuthenticationCredential = new UAC_Segment(segments[idx++], fieldSeperator, encodingChars);
                segment = (idx < segments.Length) ? segments[idx].Substring(0, 3) : "";
            }//UAC


            //0 or more NTE_Segment
            while (segment == "NTE")
            {
                nteList.Add(new NTE_Segment(segments[idx++], fieldSeperator, encodingChars));
                segment = (idx < segments.Length) ? segments[idx].Substring(0, 3) : "";
            }//while NTE

            // Lists become arrays even when empty, so a message with no ERR, SFT or NTE lines
            // gives zero-length arrays.
            this.error = errList.ToArray();
            this.software = sftList.ToArray();
            this.notesAndCommentsForHeader = nteList.ToArray();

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


            if (this.messageAcknowledgment != null)
            {
                //MSA_Segment is required
                retVal.Append(segmentSeperator + this.messageAcknowledgment.ToString(fieldSeperator, encodingChars));
            }//if MSA


            // Output order matches the order Parser reads, so the text parses back into the same
            // fields.
            if (this.error != null && this.error.Count() > 0)
            {
                //0 or more ERR_Segment
                foreach (ERR_Segment item in this.error)
                {
                    segments.Append(segmentSeperator);
                    segments.Append(item.ToString(fieldSeperator, encodingChars));
                }//foreach ERR_Segment
                retVal.Append(segments);
                segments = new StringBuilder();

            }//if ERR


            if (this.software != null && this.software.Count() > 0)
            {
                //0 or more SFT_Segment
                foreach (SFT_Segment item in this.software)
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


            if (this.notesAndCommentsForHeader != null && this.notesAndCommentsForHeader.Count() > 0)
            {
                //0 or more NTE_Segment
                foreach (NTE_Segment item in this.notesAndCommentsForHeader)
                {
                    segments.Append(segmentSeperator);
                    segments.Append(item.ToString(fieldSeperator, encodingChars));
                }//foreach NTE_Segment
                retVal.Append(segments);
                segments = new StringBuilder();

            }//if NTE


            return retVal.ToString();
        }//MessageToString



        /// <summary>
        /// Builds the ACK for this message
        /// </summary>
        /// <returns> the ACK message</returns>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ack = new ACK_Message();
            // The header is re-parsed from its own text. The fields set below are then taken from
            // this fresh copy.
            MSH_Segment msh        = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment headerForAckMessage        = new MSH_Segment();
            MSA_Segment msa        = new MSA_Segment();
            //build MSH for answerMessage
            headerForAckMessage.fieldSeparator = msh.fieldSeparator;
            headerForAckMessage.encodingCharacters = msh.encodingCharacters;
            // Sender and receiver, application and facility, are swapped so the acknowledgment
            // goes back to the original sender.
            headerForAckMessage.sendingApplication = msh.receivingApplication;
            headerForAckMessage.receivingApplication = msh.sendingApplication;
            headerForAckMessage.sendingFacility = msh.receivingFacility;
            headerForAckMessage.receivingFacility = msh.sendingFacility;
            // Local time as fourteen digits; at 14:05:09 the text ends in "140509".
            headerForAckMessage.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
            // messageType is the object held by msh, so the code and structure set next change
            // that object in place.
            headerForAckMessage.messageType = msh.messageType;
            headerForAckMessage.messageType.messageCode = new ID_DataType("ACK");
            headerForAckMessage.messageType.messageStructure = new ID_DataType("ACK");
            // Clearing the stored original text keeps the changed code and structure from being
            // overwritten on output.
            headerForAckMessage.messageType.originalDataTypeText = "";
            headerForAckMessage.messageControlId = msh.messageControlId;
            headerForAckMessage.processingId = msh.processingId;
            // The version is always 2.7, whatever the incoming header says.
            headerForAckMessage.versionId = new VID_DataType("2.7");

            // The acknowledgment is always AA (accept); nothing in the parsed content can change
            // it.
            msa.acknowledgmentCode = new ID_DataType("AA");
            // Echoing the incoming control id lets the sender match this acknowledgment to its
            // message.
            msa.messageControlId = msh.messageControlId;
            ack.messageHeader = headerForAckMessage;
            ack.messageAcknowledgment = msa;

            return ack;
        }      


    }//class ORL_O40_Message
}
