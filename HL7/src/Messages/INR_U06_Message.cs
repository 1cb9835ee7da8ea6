/*
 * Reads and writes an INR_U06 message body made only of plain segments: repeating SFT, one
 * optional UAC, one optional EQU, repeating INV and one optional ROL. Parser reads them from the
 * second line in that fixed order with one cursor, so a segment out of order ends parsing and the
 * lines after it are not stored. MessageToString writes the segments back in the same order, each
 * with a carriage-return separator in front. BuildACK builds an accept acknowledgment from the
 * stored header text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Structures;
using HL7.Segments;

namespace HL7.Messages
{
	public class INR_U06_Message : Message
    {
        #region Properties

        private SFT_Segment[] software;
        /// <summary>
        /// Exposes the private field software; Parser sets it to an empty array, not null, when no
        /// SFT lines follow the first line.
        /// </summary>
        public SFT_Segment[] softwareSegment
        {
            get { return software; }
            set { software = value; }
        }
        private UAC_Segment _userAuthenticationCredential;
        /// <summary>
        /// Only one UAC line is read; a second consecutive UAC is not consumed and stops parsing of
        /// the later groups.
        /// </summary>
        public UAC_Segment userAuthenticationCredential
        {
            get { return _userAuthenticationCredential; }
            set { _userAuthenticationCredential = value; }
        }
        private EQU_Segment _equipmentDetail;
        /// <summary>
        /// Stays null unless the line right after the SFT run, or after the UAC, starts with EQU.
        /// </summary>
        public EQU_Segment equipmentDetail
        {
            get { return _equipmentDetail; }
            set { _equipmentDetail = value; }
        }
        private INV_Segment[] _inventoryDetail;
        /// <summary>
        /// Holds every consecutive INV line after the optional EQU; empty after parsing if none.
        /// </summary>
        public INV_Segment[] inventoryDetail
        {
            get { return _inventoryDetail; }
            set { _inventoryDetail = value; }
        }
        private ROL_Segment _roleDetail;
        /// <summary>
        /// Set only when ROL directly follows the INV run or the earlier segments.
        /// </summary>
        public ROL_Segment roleDetail
        {
            get { return _roleDetail; }
            set { _roleDetail = value; }
        }
        #endregion
        public INR_U06_Message() : base() { }
        /// <summary>
        /// Splitting on both '\r' and '\n' accepts either line ending before the lines reach the
        /// base MessageParser.
        /// </summary>
        public INR_U06_Message(string message) : base() { this.MessageParser(message.Split('\r', '\n')); }
        public INR_U06_Message(string[] message) : base() { MessageParser(message); }

        #region Methods

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // The first line is skipped. segmentCode holds the first three characters of
            // segments[k], or is empty once k passes the end, which ends each check below.
            int k = 1;
            string segmentCode = k < segments.Length ? segments[k].Substring(0, 3) : "";
            List<SFT_Segment> soft = new List<SFT_Segment>();
            List<INV_Segment> inventr = new List<INV_Segment>();

            while (segmentCode == "SFT")
            {
                soft.Add(new SFT_Segment(segments[k++], fieldSeperator, encodingChars));
                segmentCode = k < segments.Length ? segments[k].Substring(0, 3) : "";
            }
            // Single segments use if rather than while, so each takes at most one line and leaves
            // the cursor on the next code.
            if (segmentCode == "UAC")
            {
                userAuthenticationCredential = new UAC_Segment(segments[k++], fieldSeperator, encodingChars);
                segmentCode = k < segments.Length ? segments[k].Substring(0, 3) : "";
            }

            if (segmentCode == "EQU")
            {
                equipmentDetail = new EQU_Segment(segments[k++], fieldSeperator, encodingChars);
                segmentCode = k < segments.Length ? segments[k].Substring(0, 3) : "";
            }

            // For the codes SFT, SFT, EQU, INV, INV, ROL, the loops give two software entries, no
            // UAC, an equipment segment, two inventory entries and a role.
            while (segmentCode == "INV")
            {
                inventr.Add(new INV_Segment(segments[k++], fieldSeperator, encodingChars));
                segmentCode = k < segments.Length ? segments[k].Substring(0, 3) : "";
            }

            if (segmentCode == "ROL")
            {
                roleDetail = new ROL_Segment(segments[k++], fieldSeperator, encodingChars);
                // Nothing is read after ROL, so any later lines are left unstored.
                segmentCode = k < segments.Length ? segments[k].Substring(0, 3) : "";
            }

            // Only the two repeating groups are assigned here; the single segments keep their
            // earlier values when absent from the input.
            softwareSegment = soft.ToArray();
            inventoryDetail = inventr.ToArray();
        }

        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder result = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            char segmentSeperator = HL7Constants.SEGMENT_TERMINATOR_CR;
            // Non-empty output starts with a separator because every segment is preceded by one;
            // the header is not written here.
            if (softwareSegment != null && softwareSegment.Count() != 0)
            {
                foreach (SFT_Segment SFT in softwareSegment)
                {
                    temp.Append(segmentSeperator);
                    temp.Append(SFT.ToString(fieldSeperator, encodingChars));
                }
                result.Append(temp);
                // temp is replaced after each repeating group so the INV group does not write the
                // SFT lines again.
                temp = new StringBuilder();
            }
            if (userAuthenticationCredential != null)
            {
                // Single segments are written directly, each with one separator in front, without
                // going through temp.
                result.Append(segmentSeperator + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }
            if (equipmentDetail != null)
            {
                result.Append(segmentSeperator + equipmentDetail.ToString(fieldSeperator, encodingChars));
            }
            if (inventoryDetail != null && inventoryDetail.Count() != 0)
            {
                foreach (INV_Segment INV in inventoryDetail)
                {
                    temp.Append(segmentSeperator);
                    temp.Append(INV.ToString(fieldSeperator, encodingChars));
                }
                result.Append(temp);
                temp = new StringBuilder();
            }
            if (roleDetail != null)
            {
                result.Append(segmentSeperator + roleDetail.ToString(fieldSeperator, encodingChars));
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
            // The timestamp is local time formatted as fourteen digits running from year down to
            // second.
            ackMessageHeader.dateTimeOfMessage = new DataTypes.DTM_DataType(System.DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            ackMessageHeader.messageType = messageHeaderSegment.messageType;
            // messageType is the object from the reparsed header, so these edits fall on that
            // parse, not on this.messageHeader. The old type text is blanked because it no longer
            // matches the ACK code and structure.
            ackMessageHeader.messageType.messageCode = new DataTypes.ID_DataType("ACK", false);
            ackMessageHeader.messageType.messageStructure = new DataTypes.ID_DataType("ACK", false);
            ackMessageHeader.messageType.originalDataTypeText = "";
            ackMessageHeader.messageControlId = messageHeaderSegment.messageControlId;
            ackMessageHeader.processingId = messageHeaderSegment.processingId;
            // The version is fixed at 2.7 whatever version the received message carried.
            ackMessageHeader.versionId = new DataTypes.VID_DataType("2.7", false);
            //Build message response.
            ackMessageResponse.acknowledgmentCode = new DataTypes.ID_DataType("AA", false);
            // The acknowledgment code AA marks acceptance, and the echoed control ID ties the ACK
            // to the message it answers.
            ackMessageResponse.messageControlId = messageHeaderSegment.messageControlId;

            //Build ack message
            ackMessage.messageHeader = ackMessageHeader;
            ackMessage.messageAcknowledgment = ackMessageResponse;
            return ackMessage;
        }
        #endregion
    }
}
