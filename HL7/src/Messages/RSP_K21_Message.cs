/*
 * Converts an RSP_K21 query response between its text form and typed segment objects. Parser reads
 * the segments after the header in the order SFT, UAC, MSA, ERR, QAK, QPD, the query-response
 * structure and then DSC, and stores each in a property. MessageToString emits the same order back
 * as text, and each present segment gets a leading carriage return. BuildACK builds an accept
 * acknowledgment from the stored header, swapping sender and receiver. Parser writes the
 * properties, and the other two methods read them.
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
    /// Represents and HL7 RSP_K21 Message
    /// </summary>
    public class RSP_K21_Message : Message
    {
        private SFT_Segment[] _softwareSegment;
        /// <summary>
        /// UAC and ERR are single segments here, so Parser reads at most one of each.
        /// </summary>
        private UAC_Segment _userAuthenticationCredential;
        private MSA_Segment _messageAcknowledgement;
        private ERR_Segment _error;
        private QAK_Segment _queryAcknowledgement;
        private QPD_Segment _queryParameterDefinitionSegment;
        private DSC_Segment _continuationPointer;
        /// <summary>
        /// A single object holds all the consecutive segments that the structure accepts, and it
        /// stays null when none appear.
        /// </summary>
        private RSP_K21_QUERY_RESPONSE_Structure _queryResponse;

        /// <summary>
        /// Gets or sets the Software Segment ( SFT ) ( Optional 0..* repetitions )
        /// </summary>
        public SFT_Segment[] softwareSegment { get { return _softwareSegment; } set { _softwareSegment = value; } }
        /// <summary>
        /// Gets or sets the User Authentication Credential Segment ( UAC ) ( Optional 0..1 repetitions )
        /// </summary>
        public UAC_Segment userAuthenticationCredential { get { return _userAuthenticationCredential; } set { _userAuthenticationCredential = value; } }
        /// <summary>
        /// Gets or sets the Message Acknowledgement Segment ( MSA ) ( Required 1..* repetitions )
        /// </summary>
        public MSA_Segment messageAcknowledgement { get { return _messageAcknowledgement; } set { _messageAcknowledgement = value; } }
        /// <summary>
        /// Gets or sets the Error Segment ( ERR ) ( Optional 0..1 repetitions )
        /// </summary>
        public ERR_Segment error { get { return _error; } set { _error = value; } }
        /// <summary>
        /// Gets or sets the Query Acknowledgement Segment ( QAK ) ( Required 1..1 repetitions )
        /// </summary>
        public QAK_Segment queryAcknowledgement { get { return _queryAcknowledgement; } set { _queryAcknowledgement = value; } }
        /// <summary>
        /// Gets or sets the Query Parameter Definition Segment ( QPD ) ( Required 1..1 repetitions )
        /// </summary>
        public QPD_Segment queryParameterDefinitionSegment { get { return _queryParameterDefinitionSegment; } set { _queryParameterDefinitionSegment = value; } }
        /// <summary>
        /// Gets or sets the Continuation Pointer Segment ( DSC ) ( Optional 0..1 repetitions )
        /// </summary>
        public DSC_Segment continuationPointer { get { return _continuationPointer; } set { _continuationPointer = value; } }
        /// <summary>
        /// Gets or sets the QUERY_RESPONSE Structure ( K21 ) ( Optional 0..* repetitions )
        /// </summary>
        public RSP_K21_QUERY_RESPONSE_Structure queryResponse { get { return _queryResponse; } set { _queryResponse = value; } }


        #region Private Functions
        /// <summary>
        /// Initialize new Message
        /// </summary>
        public RSP_K21_Message() : base() 
        {
        }
        /// <summary>
        /// Initialize new Message
        /// </summary>
        public RSP_K21_Message(string message)
        {
            // Lines are split at either a carriage return or a line feed and passed to the base
            // class with the header at index 0.
            this.MessageParser(message.Split(new char[2] { '\r', '\n' }));
        }
        /// <summary>
        /// Initialize new Message
        /// </summary>
        public RSP_K21_Message(string[] message)
        {
            // The array is used as given. It needs one segment per entry with the header first,
            // because Parser starts at index 1.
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
            // Index 0 holds the header, so reading starts at 1. When there is no segment at index
            // 1, the first name tested is empty.
            int index = 1;
            // Only the three-character segment name is compared. The empty string stands for the
            // end of input and equals no name, so each later check is skipped.
            string itemTest = index < segments.Length ? segments[index].Substring(0, 3) : "";
            List<SFT_Segment> tmpsoftwareSegment = new List<SFT_Segment>();
            // Only SFT repeats at the top level in this message, so its list is the only one
            // converted to an array at the end.
            while (itemTest == "SFT")
            {
                tmpsoftwareSegment.Add(new SFT_Segment(segments[index++], fieldSeperator, encodingChars));
                itemTest = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
            }
            // Each single segment is taken with if, so a second copy in a row is not consumed
            // here. Parsing ends at the first name that no remaining check accepts.
            if (itemTest == "UAC")
            {
                this.userAuthenticationCredential = new UAC_Segment(segments[index++], fieldSeperator, encodingChars);
                itemTest = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
            }
            if (itemTest == "MSA")
            {
                this.messageAcknowledgement = new MSA_Segment(segments[index++], fieldSeperator, encodingChars);
                itemTest = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
            }
            // ERR is read at most once, between MSA and QAK. An ERR that appears anywhere else is
            // left unread.
            if (itemTest == "ERR")
            {
                this.error = new ERR_Segment(segments[index++], fieldSeperator, encodingChars);
                itemTest = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
            }
            if (itemTest == "QAK")
            {
                this.queryAcknowledgement = new QAK_Segment(segments[index++], fieldSeperator, encodingChars);
                itemTest = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
            }
            if (itemTest == "QPD")
            {
                this.queryParameterDefinitionSegment = new QPD_Segment(segments[index++], fieldSeperator, encodingChars);
                itemTest = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
            }
            // Consecutive segments are gathered while the structure accepts their names, and all
            // of them become one queryResponse object. For example, if the structure accepts names
            // A and B, then A B A gives one object with three segments.
            if (RSP_K21_QUERY_RESPONSE_Structure.Contains(itemTest))
            {
                List<string> tmpqueryResponse = new List<string>();
                while (RSP_K21_QUERY_RESPONSE_Structure.Contains(itemTest))
                {
                    tmpqueryResponse.Add(segments[index++]);
                    // At the end of input the loop breaks, and the collected segments are still
                    // built into queryResponse below.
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
                this.queryResponse = new RSP_K21_QUERY_RESPONSE_Structure(tmpqueryResponse.ToArray(), fieldSeperator, encodingChars);
            }
            // DSC is checked only after the response segments. If the structure accepted the DSC
            // name, that segment would already have been taken into queryResponse.
            if (itemTest == "DSC")
            {
                this.continuationPointer = new DSC_Segment(segments[index++], fieldSeperator, encodingChars);
                itemTest = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
            }
            // The other fields are left unassigned when their segments are absent, so they stay
            // null on a fresh instance.
            this.softwareSegment = tmpsoftwareSegment.ToArray();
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
            // Each segment is written with a leading carriage return, so the text starts with one
            // and ends without one. The header is not written here.
            char newSeg = HL7Constants.SEGMENT_TERMINATOR_CR;
            if (this.softwareSegment != null && this.softwareSegment.Count() != 0)
            {
                foreach (SFT_Segment segment in this.softwareSegment)
                {
                    sb.Append(newSeg);
                    sb.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                returnMessage.Append(sb);
                sb = new StringBuilder();
            }
            if (this.userAuthenticationCredential != null)
            {
                returnMessage.Append(newSeg + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }
            if (this.messageAcknowledgement != null)
            {
                returnMessage.Append(newSeg + this.messageAcknowledgement.ToString(fieldSeperator, encodingChars));
            }
            if (this.error != null)
            {
                returnMessage.Append(newSeg + this.error.ToString(fieldSeperator, encodingChars));
            }
            if (this.queryAcknowledgement != null)
            {
                returnMessage.Append(newSeg + this.queryAcknowledgement.ToString(fieldSeperator, encodingChars));
            }
            if (this.queryParameterDefinitionSegment != null)
            {
                returnMessage.Append(newSeg + this.queryParameterDefinitionSegment.ToString(fieldSeperator, encodingChars));
            }
            if (this.queryResponse != null)
            {
                // No carriage return is prepended, so the break before the response text has to
                // come from the structure's own ToString.
                returnMessage.Append(this.queryResponse.ToString(fieldSeperator, encodingChars));
            }
            if (this.continuationPointer != null)
            {
                returnMessage.Append(newSeg + this.continuationPointer.ToString(fieldSeperator, encodingChars));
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
            // The stored original header text is parsed into a new header object, which supplies
            // the values copied below.
            MSH_Segment msh = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment mshNew = new MSH_Segment();
            MSA_Segment msaNew = new MSA_Segment();

            //  MSH Defaults
            mshNew.fieldSeparator = msh.fieldSeparator;
            mshNew.encodingCharacters = msh.encodingCharacters;
            // Application and facility are swapped between sender and receiver, addressing the
            // acknowledgment back to the sender.
            mshNew.sendingApplication = msh.receivingApplication;
            mshNew.receivingApplication = msh.sendingApplication;
            mshNew.sendingFacility = msh.receivingFacility;
            mshNew.receivingFacility = msh.sendingFacility;
            // The timestamp is local time as 14 digits: four-digit year, month, day, 24-hour hour,
            // minute and second.
            mshNew.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
            mshNew.messageType = msh.messageType;
            // The code and the structure of the message type both become ACK. The original type
            // text is cleared because it no longer matches.
            mshNew.messageType.messageCode = new ID_DataType("ACK");
            mshNew.messageType.messageStructure = new ID_DataType("ACK");
            mshNew.messageType.originalDataTypeText = "";
            // The control ID is reused in MSH and MSA so the acknowledgment can be paired with
            // this message.
            mshNew.messageControlId = msh.messageControlId;
            mshNew.processingId = msh.processingId;
            // The version is always 2.7, independent of the incoming header.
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
