/*
 * Converts an RSP_E22 response between its text form and typed segment objects. Parser reads the
 * segments after the header in the order SFT, UAC, MSA, ERR and then the query-ack structure, and
 * fills the properties. MessageToString writes them back in that same order. BuildACK turns the
 * stored header into an accept acknowledgment addressed back to the sender.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;

using HL7.Constants;
using HL7.Segments;
using HL7.Structures;
using HL7.DataTypes;

namespace HL7.Messages
{
    /// <summary>
    /// Represents and HL7 RSP_E22 Message
    /// </summary>
    public class RSP_E22_Message : Message
    {
        private SFT_Segment[] _software;
        /// <summary>
        /// UAC is an array here, so Parser collects every consecutive UAC segment instead of only
        /// one.
        /// </summary>
        private UAC_Segment[] _userAuthenticationCredential;
        private MSA_Segment _messageAcknowledgement;
        private ERR_Segment[] _error;
        /// <summary>
        /// This is a single object. Parser puts every consecutive segment that the structure
        /// accepts into it, without splitting them into groups.
        /// </summary>
        private RSP_E22_QUERY_ACK_Structure _queryAck;
        /// <summary>
        /// Gets or sets the Software Segment ( SFT ) ( Optional 0..* repetitions )
        /// </summary>
        public SFT_Segment[] software { get { return _software; } set { _software = value; } }
        /// <summary>
        /// Gets or sets the User Authentication Credential Segment ( UAC ) ( Optional 0..* repetitions )
        /// </summary>
        public UAC_Segment[] userAuthenticationCredential { get { return _userAuthenticationCredential; } set { _userAuthenticationCredential = value; } }
        /// <summary>
        /// Gets or sets the Message Acknowledgement Segment ( MSA ) ( Required 1..* repetitions )
        /// </summary>
        public MSA_Segment messageAcknowledgement { get { return _messageAcknowledgement; } set { _messageAcknowledgement = value; } }
        /// <summary>
        /// Gets or sets the Error Segment ( ERR ) ( Optional 0..* repetitions )
        /// </summary>
        public ERR_Segment[] error { get { return _error; } set { _error = value; } }
        /// <summary>
        /// Gets or sets the QUERY_ACK Structure ( E22 ) ( Optional 0..1 repetitions )
        /// </summary>
        public RSP_E22_QUERY_ACK_Structure queryAck { get { return _queryAck; } set { _queryAck = value; } }


        #region Private Functions
        /// <summary>
        /// Initialize new Message
        /// </summary>
        public RSP_E22_Message() : base() 
        {
        }
/// <summary>
        /// Initialize new Message
        /// </summary>
        public RSP_E22_Message(string message)
        {
            // Lines are split at either a carriage return or a line feed and passed to the base
            // class with the header at index 0.
            this.MessageParser(message.Split(new char[2] { '\r', '\n' }));
        }
        /// <summary>
        /// Initialize new Message
        /// </summary>
        public RSP_E22_Message(string[] message)
        {
            // The array must already hold one segment per entry with the header first, because
            // Parser starts at index 1.
            this.MessageParser(message);
        }
       /// <summary>
        /// Main Parser
        /// </summary>
        /// <param name="segments">Array of Segments</param>
        /// <param name="fieldSeperator">Custom Field Seperator Character</param>
        /// <param name="encodingChars">Custom Encoding Character Array</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Parsing starts after the header at index 0. If there is no segment at index 1, the
            // first name is empty.
            int index = 1;
            // Only the first three characters, the segment name, are compared. An empty string
            // marks the end of input and matches nothing, so every later check is skipped.
            string itemTest = index < segments.Length ? segments[index].Substring(0, 3) : "";
            List<SFT_Segment> tmpsoftware = new List<SFT_Segment>();
            List<UAC_Segment> tmpuserAuthenticationCredential = new List<UAC_Segment>();
            List<ERR_Segment> tmperror = new List<ERR_Segment>();
            // Each check runs once, in this order. Parsing stops at the first name that no
            // remaining check accepts, and any later segments are left unread.
            while (itemTest == "SFT")
            {
                tmpsoftware.Add(new SFT_Segment(segments[index++], fieldSeperator, encodingChars));
                itemTest = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
            }
            // This uses while, not if, so a run of UAC segments of any length is accepted.
            while (itemTest == "UAC")
            {
                tmpuserAuthenticationCredential.Add(new UAC_Segment(segments[index++], fieldSeperator, encodingChars));
                itemTest = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
            }
            // MSA is read once. A second MSA directly after it is not consumed, and it ends
            // parsing unless a later check accepts its name.
            if (itemTest == "MSA")
            {
                this.messageAcknowledgement = new MSA_Segment(segments[index++], fieldSeperator, encodingChars);
                itemTest = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
            }
            while (itemTest == "ERR")
            {
                tmperror.Add(new ERR_Segment(segments[index++], fieldSeperator, encodingChars));
                itemTest = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
            }
            // All consecutive accepted segments go into one list and then into one object. For
            // example, if the structure accepts names A and B, then A B A gives a single structure
            // holding all three segments.
            if (RSP_E22_QUERY_ACK_Structure.Contains(itemTest))
            {
                List<string> tmpqueryAck = new List<string>();
                while (RSP_E22_QUERY_ACK_Structure.Contains(itemTest))
                {
                    tmpqueryAck.Add(segments[index++]);
                    // At the end of input the loop breaks, and the collected segments are still
                    // built into queryAck below.
                    if (index < segments.Length)
                    {
                        itemTest = segments[index].Substring(0, 3);
                    }
                    else
                    {
                        itemTest = "";
                        break;
                    }
                }
                this.queryAck = new RSP_E22_QUERY_ACK_Structure(tmpqueryAck.ToArray(), fieldSeperator, encodingChars);
            }
            // The arrays are always assigned, and they may be empty. messageAcknowledgement and
            // queryAck stay unassigned when their segments are absent.
            this.software = tmpsoftware.ToArray();
            this.userAuthenticationCredential = tmpuserAuthenticationCredential.ToArray();
            this.error = tmperror.ToArray();
        }
        /// <summary>
        /// Main ToString
        /// </summary>
        /// <param name="fieldSeperator">Custom Field Seperator Character</param>
        /// <param name="encodingChars">Custom Encoding Character Array</param>
        /// <returns>String object of the Message</returns>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder returnMessage = new StringBuilder();
            StringBuilder sb = new StringBuilder();
            // Each segment is written with a leading carriage return, so the body starts with one
            // and has none at the end. The header is not written here.
            char newSeg = HL7Constants.SEGMENT_TERMINATOR_CR;
            if (this.software != null && this.software.Count() != 0)
            {
                foreach (SFT_Segment segment in this.software)
                {
                    sb.Append(newSeg);
                    sb.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                returnMessage.Append(sb);
                sb = new StringBuilder();
            }
            if (this.userAuthenticationCredential != null && this.userAuthenticationCredential.Count() != 0)
            {
                foreach (UAC_Segment segment in this.userAuthenticationCredential)
                {
                    sb.Append(newSeg);
                    sb.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                returnMessage.Append(sb);
                sb = new StringBuilder();
            }
            if (this.messageAcknowledgement != null)
            {
                returnMessage.Append(newSeg + this.messageAcknowledgement.ToString(fieldSeperator, encodingChars));
            }
            if (this.error != null && this.error.Count() != 0)
            {
                foreach (ERR_Segment segment in this.error)
                {
                    sb.Append(newSeg);
                    sb.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                returnMessage.Append(sb);
                sb = new StringBuilder();
            }
            if (this.queryAck != null)
            {
                // No carriage return is prepended here, so separation from the previous segment
                // depends on the structure's own ToString output.
                returnMessage.Append(this.queryAck.ToString(fieldSeperator, encodingChars));
            }
            return returnMessage.ToString();
        }
        /// <summary>
        /// Building inbound ACK Message to Message
        /// </summary>
        /// <returns>Representation of ACK Message</returns>
        protected override ACK_Message BuildACK()
        {
            ACK_Message tmpErrorMessage = new ACK_Message();
            // The header is built afresh from its stored original text and then used as the source
            // for the new header.
            MSH_Segment msh = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment mshNew = new MSH_Segment();
            MSA_Segment msaNew = new MSA_Segment();

            //  MSH Defaults
            mshNew.fieldSeparator = msh.fieldSeparator;
            mshNew.encodingCharacters = msh.encodingCharacters;
            // Sending and receiving application and facility are swapped, which addresses the
            // reply back to the original sender.
            mshNew.sendingApplication = msh.receivingApplication;
            mshNew.receivingApplication = msh.sendingApplication;
            mshNew.sendingFacility = msh.receivingFacility;
            mshNew.receivingFacility = msh.sendingFacility;
            // The timestamp is local time as 14 digits: year, month, day, 24-hour hour, minute and
            // second.
            mshNew.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
            mshNew.messageType = msh.messageType;
            // The message code and the structure both become ACK, and the original type text is
            // cleared because it no longer matches these values.
            mshNew.messageType.messageCode = new ID_DataType("ACK");
            mshNew.messageType.messageStructure = new ID_DataType("ACK");
            mshNew.messageType.originalDataTypeText = "";
            // The control ID is echoed in MSH and MSA, so the reply can be matched to the message
            // it answers.
            mshNew.messageControlId = msh.messageControlId;
            mshNew.processingId = msh.processingId;
            // The version is fixed at 2.7, regardless of the version in the incoming header.
            mshNew.versionId = new VID_DataType("2.7");

            //  MSA Defaults
            msaNew.acknowledgmentCode = new ID_DataType("AA");
            msaNew.messageControlId = msh.messageControlId;

            tmpErrorMessage.messageHeader = mshNew;
            tmpErrorMessage.messageAcknowledgment = msaNew;

            return tmpErrorMessage;
        }
        #endregion
    }
}
