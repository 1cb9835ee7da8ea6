/*
 * Reads and writes an EHC_E20 message body: a run of SFT lines, then a run of UAC lines, then one
 * EHC_E20_AUTHORIZATION_REQUEST_Structure built from the following lines. Parser walks the lines
 * from index 1 in that fixed order with one cursor k and a lookahead code, and turns its lists
 * into arrays at the end. MessageToString writes the same groups back in the same order. BuildACK
 * answers the received message with an accept acknowledgment taken from the stored header text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Structures;
using HL7.Segments;
namespace HL7.Messages
{
	public class EHC_E20_Message : Message
    {
        #region Properties
        private SFT_Segment[] _software;
        /// <summary>
        /// Parser fills this with the SFT lines that directly follow the first line; it holds an
        /// empty array, not null, when there are none.
        /// </summary>
        public SFT_Segment[] software
        {
            get { return _software; }
            set { _software = value; }
        }
        private UAC_Segment[] _userAuthenticationCredential;
        /// <summary>
        /// UAC may repeat in this message, so every consecutive UAC line after the SFT run is kept
        /// here; the array is empty after parsing if there are none.
        /// </summary>
        public UAC_Segment[] userAuthenticationCredential
        {
            get { return _userAuthenticationCredential; }
            set { _userAuthenticationCredential = value; }
        }
        private EHC_E20_AUTHORIZATION_REQUEST_Structure _authorizationRequest;
        /// <summary>
        /// Stays null when the line after the UAC run is not one that the structure's Contains
        /// accepts.
        /// </summary>
        public EHC_E20_AUTHORIZATION_REQUEST_Structure authorizationRequest
        {
            get { return _authorizationRequest; }
            set { _authorizationRequest = value; }
        }
        #endregion
        public EHC_E20_Message() : base() { }
        /// <summary>
        /// Splitting on both '\r' and '\n' accepts either line ending before the lines reach the
        /// base MessageParser.
        /// </summary>
        public EHC_E20_Message(string message) : base() { this.MessageParser(message.Split('\r', '\n')); }
        public EHC_E20_Message(string[] message) : base() { MessageParser(message); }
        #region Methods
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // The first line is skipped. segmentCode holds the first three characters of
            // segments[k], or is empty once k passes the end, which stops every loop below.
            int k = 1;
            string segmentCode = k < segments.Length ? segments[k].Substring(0, 3) : "";
            List<SFT_Segment> soft = new List<SFT_Segment>();
            List<UAC_Segment> cedential = new List<UAC_Segment>();
            // Each loop consumes lines only while the code matches, so the groups must come in
            // this order; an SFT after the UAC run, for example, ends parsing there.
            while (segmentCode == "SFT")
            {
                soft.Add(new SFT_Segment(segments[k++], fieldSeperator, encodingChars));
                segmentCode = k < segments.Length ? segments[k].Substring(0, 3) : "";
            }
            while (segmentCode == "UAC")
            {
                cedential.Add(new UAC_Segment(segments[k++], fieldSeperator, encodingChars));
                segmentCode = k < segments.Length ? segments[k].Substring(0, 3) : "";
            }

            // All consecutive lines the structure accepts go into a single structure; three
            // accepted lines in a row give one structure built from three lines.
            if (EHC_E20_AUTHORIZATION_REQUEST_Structure.Contains(segmentCode))
            {
                List<string> structureArgument = new List<string>();
                while (EHC_E20_AUTHORIZATION_REQUEST_Structure.Contains(segmentCode))
                {
                    structureArgument.Add(segments[k++]);
                    // On the last line the loop breaks with an empty code instead of reading past
                    // the array.
                    if (k < segments.Length)
                        segmentCode = segments[k].Substring(0, 3);
                    else
                    {
                        segmentCode = "";
                        break;
                    }
                }
                authorizationRequest = new EHC_E20_AUTHORIZATION_REQUEST_Structure(structureArgument.ToArray(), fieldSeperator, encodingChars);
            }
            // The arrays are replaced even when empty, while authorizationRequest keeps its
            // earlier value if no structure line was found.
            software = soft.ToArray();
            userAuthenticationCredential = cedential.ToArray();
        }
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder result = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            char segmentSeperator = HL7Constants.SEGMENT_TERMINATOR_CR;
            // Each SFT and UAC line is written with a separator in front, so non-empty output
            // starts with a separator; the message header is not written here.
            if (software != null && software.Count() != 0)
            {
                foreach (SFT_Segment SFT in software)
                {
                    temp.Append(segmentSeperator);
                    temp.Append(SFT.ToString(fieldSeperator, encodingChars));
                }
                result.Append(temp);
                // temp is replaced after each group so the next group does not append segments
                // that were already copied into result.
                temp = new StringBuilder();
            }
            if (userAuthenticationCredential != null && userAuthenticationCredential.Count() != 0)
            {
                foreach (UAC_Segment UAC in userAuthenticationCredential)
                {
                    temp.Append(segmentSeperator);
                    temp.Append(UAC.ToString(fieldSeperator, encodingChars));
                }
                result.Append(temp);
                temp = new StringBuilder();
            }
            if (authorizationRequest != null)
            {
                // No separator is added before the structure's text here.
                result.Append(authorizationRequest.ToString(fieldSeperator, encodingChars));
            }
            return result.ToString();
        }
        /// <summary>
        /// Create a new ACK message from the current message that has just been received.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ackMessage = new ACK_Message();
            // The header is parsed again from its stored text, and that parse supplies every value
            // the ACK copies.
            MSH_Segment messageHeaderSegment = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment ackMessageHeader = new MSH_Segment();
            MSA_Segment ackMessageResponse = new MSA_Segment();

            //Build message header segment.
            ackMessageHeader.fieldSeparator = messageHeaderSegment.fieldSeparator;
            ackMessageHeader.encodingCharacters = messageHeaderSegment.encodingCharacters;
            // Application and facility are swapped so the ACK names the original sender as its
            // receiver.
            ackMessageHeader.sendingApplication = messageHeaderSegment.receivingApplication;
            ackMessageHeader.receivingApplication = messageHeaderSegment.sendingApplication;
            ackMessageHeader.sendingFacility = messageHeaderSegment.receivingFacility;
            ackMessageHeader.receivingFacility = messageHeaderSegment.sendingFacility;
            ackMessageHeader.dateTimeOfMessage = new DataTypes.DTM_DataType(System.DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            ackMessageHeader.messageType = messageHeaderSegment.messageType;
            // messageType is the object from the reparsed header, so these edits fall on that
            // parse, not on this.messageHeader. Code and structure both become ACK, and the stored
            // type text is blanked because it no longer matches them.
            ackMessageHeader.messageType.messageCode = new DataTypes.ID_DataType("ACK", false);
            ackMessageHeader.messageType.messageStructure = new DataTypes.ID_DataType("ACK", false);
            ackMessageHeader.messageType.originalDataTypeText = "";
            ackMessageHeader.messageControlId = messageHeaderSegment.messageControlId;
            ackMessageHeader.processingId = messageHeaderSegment.processingId;
            // The version is fixed at 2.7 whatever version the received message carried.
            ackMessageHeader.versionId = new DataTypes.VID_DataType("2.7", false);
            //Build message response.
            ackMessageResponse.acknowledgmentCode = new DataTypes.ID_DataType("AA", false);
            // The control ID is echoed in MSA so the sender can match this AA acknowledgment to
            // its own message.
            ackMessageResponse.messageControlId = messageHeaderSegment.messageControlId;

            //Build ack message
            ackMessage.messageHeader = ackMessageHeader;
            ackMessage.messageAcknowledgment = ackMessageResponse;
            return ackMessage;
        }
        #endregion
    }
}
