/*
 * Reads and writes an OMD_O03 diet order body: repeating SFT, one optional UAC, repeating header
 * NTE, one OMD_O03_PATIENT_Structure, then a run of lines split into OMD_O03_ORDER_DIET_Structure
 * entries. Parser advances one cursor through the lines from index 1 in that fixed order, and each
 * structure's Contains decides which lines belong to its group. The order-diet run is cut into
 * separate structures at each code the structure's StartOfStructure reports as a start.
 * MessageToString writes everything back in the same order, and BuildACK answers with an accept
 * acknowledgment built from the stored header text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Structures;
using HL7.Segments;
namespace HL7.Messages
{
	public class OMD_O03_Message : Message
    {
        #region Properties
        private SFT_Segment[] _software;
        /// <summary>
        /// Parser sets this to an empty array, not null, when no SFT lines follow the first line.
        /// </summary>
        public SFT_Segment[] software
        {
            get { return _software; }
            set { _software = value; }
        }
        private UAC_Segment _userAuthenticationCredential;
        /// <summary>
        /// Only one UAC line is read; a second consecutive UAC stops parsing of the later groups.
        /// </summary>
        public UAC_Segment userAuthenticationCredential
        {
            get { return _userAuthenticationCredential; }
            set { _userAuthenticationCredential = value; }
        }
        private NTE_Segment[] _notesAndCommentsForHeader;
        /// <summary>
        /// Only NTE lines that come before the patient and order groups land here; NTE lines inside
        /// those groups belong to the structures if their Contains accepts them.
        /// </summary>
        public NTE_Segment[] notesAndCommentsForHeader
        {
            get { return _notesAndCommentsForHeader; }
            set { _notesAndCommentsForHeader = value; }
        }
        private OMD_O03_PATIENT_Structure _patient1;
        /// <summary>
        /// Stays null when the line after the header notes is not accepted by the patient
        /// structure's Contains.
        /// </summary>
        public OMD_O03_PATIENT_Structure patient1
        {
            get { return _patient1; }
            set { _patient1 = value; }
        }
        private OMD_O03_ORDER_DIET_Structure[] _orderDiet1;
        /// <summary>
        /// One entry per repetition of the order-diet group; empty after parsing if the group is
        /// absent.
        /// </summary>
        public OMD_O03_ORDER_DIET_Structure[] orderDiet1
        {
            get { return _orderDiet1; }
            set { _orderDiet1 = value; }
        }
        #endregion
        public OMD_O03_Message() : base() { }
        /// <summary>
        /// Splitting on both '\r' and '\n' accepts either line ending before the lines reach the
        /// base MessageParser.
        /// </summary>
        public OMD_O03_Message(string message) : base() { this.MessageParser(message.Split('\r', '\n')); }
        public OMD_O03_Message(string[] message) : base() { MessageParser(message); }
        #region Methods
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // The first line is skipped. segmentCode holds the first three characters of
            // segments[k], or is empty once k passes the end, which stops every loop.
            int k = 1;
            string segmentCode = k < segments.Length ? segments[k].Substring(0, 3) : "";
            List<SFT_Segment> soft = new List<SFT_Segment>();
            List<NTE_Segment> notesAndComments = new List<NTE_Segment>();
            List<OMD_O03_ORDER_DIET_Structure> orderD = new List<OMD_O03_ORDER_DIET_Structure>();
            while (segmentCode == "SFT")
            {
                soft.Add(new SFT_Segment(segments[k++], fieldSeperator, encodingChars));
                segmentCode = k < segments.Length ? segments[k].Substring(0, 3) : "";
            }
            if (segmentCode == "UAC")
            {
                userAuthenticationCredential = new UAC_Segment(segments[k++], fieldSeperator, encodingChars);
                segmentCode = k < segments.Length ? segments[k].Substring(0, 3) : "";
            }
            // Repeating groups loop while the code matches, so SFT, UAC and NTE must appear in
            // this order to be read.
            while (segmentCode == "NTE")
            {
                notesAndComments.Add(new NTE_Segment(segments[k++], fieldSeperator, encodingChars));
                segmentCode = k < segments.Length ? segments[k].Substring(0, 3) : "";
            }
            // All consecutive accepted lines form a single patient structure. A code accepted by
            // both Contains checks goes to the patient group, because this loop runs first and
            // consumes the line.
            if (OMD_O03_PATIENT_Structure.Contains(segmentCode))
            {
                List<string> structureArgument = new List<string>();
                while (OMD_O03_PATIENT_Structure.Contains(segmentCode))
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
                patient1 = new OMD_O03_PATIENT_Structure(structureArgument.ToArray(), fieldSeperator, encodingChars);
            }

            if (OMD_O03_ORDER_DIET_Structure.Contains(segmentCode))
            {
                List<string> structureArgument = new List<string>();
                while (OMD_O03_ORDER_DIET_Structure.Contains(segmentCode))
                {
                    // A start code closes the order collected so far, but only if it holds lines,
                    // so the first line never produces an empty order. For a start code S and a
                    // member code M, the run S M S S M gives three orders: S M, S and S M.
                    if (OMD_O03_ORDER_DIET_Structure.StartOfStructure(segmentCode) && structureArgument.Count > 0)
                    {
                        orderD.Add(new OMD_O03_ORDER_DIET_Structure(structureArgument.ToArray(), fieldSeperator, encodingChars));
                        structureArgument = new List<string>();
                    }
                    structureArgument.Add(segments[k++]);
                    if (k < segments.Length)
                        segmentCode = segments[k].Substring(0, 3);
                    else
                    {
                        segmentCode = "";
                        break;
                    }
                }
                // The lines still collected when the loop exits become the last order; this runs
                // only when the group had at least one line.
                orderD.Add(new OMD_O03_ORDER_DIET_Structure(structureArgument.ToArray(), fieldSeperator, encodingChars));
            }
            // Only the arrays are assigned here; the UAC and patient fields keep their earlier
            // values when absent.
            software = soft.ToArray();
            notesAndCommentsForHeader = notesAndComments.ToArray();
            orderDiet1 = orderD.ToArray();
        }
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder result = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            char segmentSeperator = HL7Constants.SEGMENT_TERMINATOR_CR;
            // Plain segments are written with a separator in front, so non-empty output starts
            // with one; the header is not written here.
            if (software != null && software.Count() != 0)
            {
                foreach (SFT_Segment SFT in software)
                {
                    temp.Append(segmentSeperator);
                    temp.Append(SFT.ToString(fieldSeperator, encodingChars));
                }
                result.Append(temp);
                // temp is replaced after each group so a later group does not write the segments
                // already copied into result.
                temp = new StringBuilder();
            }
            if (userAuthenticationCredential != null)
            {
                result.Append(segmentSeperator + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }
            if (notesAndCommentsForHeader != null && notesAndCommentsForHeader.Count() != 0)
            {
                foreach (NTE_Segment NTE in notesAndCommentsForHeader)
                {
                    temp.Append(segmentSeperator);
                    temp.Append(NTE.ToString(fieldSeperator, encodingChars));
                }
                result.Append(temp);
                temp = new StringBuilder();
            }
            if (patient1 != null)
            {
                // No separator is added before the patient text or the order texts here, unlike
                // the plain segments.
                result.Append(patient1.ToString(fieldSeperator, encodingChars));
            }
            if (orderDiet1 != null && orderDiet1.Count() != 0)
            {
                // The orders are written one after another in array order.
                foreach (OMD_O03_ORDER_DIET_Structure ODS in orderDiet1)
                {
                    temp.Append(ODS.ToString(fieldSeperator, encodingChars));
                }
                result.Append(temp);
                temp = new StringBuilder();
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
