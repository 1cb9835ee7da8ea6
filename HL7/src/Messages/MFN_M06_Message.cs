/*
 * Reads and writes an MFN_M06 message body: repeating SFT, one optional UAC, one optional MFI,
 * then a run of lines split into MFN_M06_MF_CLIN_STUDY_Structure entries. Parser advances one
 * cursor through the lines from index 1 in that fixed order. It cuts the final run into separate
 * structures wherever the structure's StartOfStructure reports a new start. MessageToString writes
 * the segments and structures back in the same order, and BuildACK answers with an accept
 * acknowledgment built from the stored header text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Structures;
using HL7.Segments;
namespace HL7.Messages
{
	public class MFN_M06_Message : Message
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
        private MFI_Segment _masterFileIdentification;
        /// <summary>
        /// Stays null unless MFI directly follows the SFT run or the UAC.
        /// </summary>
        public MFI_Segment masterFileIdentification
        {
            get { return _masterFileIdentification; }
            set { _masterFileIdentification = value; }
        }
        private MFN_M06_MF_CLIN_STUDY_Structure[] _mfClinStudy;
        /// <summary>
        /// One entry per repetition of the clinical study group; empty after parsing if the group
        /// is absent.
        /// </summary>
        public MFN_M06_MF_CLIN_STUDY_Structure[] mfClinStudy
        {
            get { return _mfClinStudy; }
            set { _mfClinStudy = value; }
        }
        #endregion
        public MFN_M06_Message() : base() { }
        /// <summary>
        /// Splitting on both '\r' and '\n' accepts either line ending before the lines reach the
        /// base MessageParser.
        /// </summary>
        public MFN_M06_Message(string message) : base() { this.MessageParser(message.Split('\r', '\n')); }
        public MFN_M06_Message(string[] message) : base() { MessageParser(message); }
        #region Methods
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // The first line is skipped. segmentCode holds the first three characters of
            // segments[k], or is empty once k passes the end, which stops each loop.
            int k = 1;
            string segmentCode = k < segments.Length ? segments[k].Substring(0, 3) : "";
            List<SFT_Segment> soft = new List<SFT_Segment>();
            List<MFN_M06_MF_CLIN_STUDY_Structure> mf_Clin_Study1 = new List<MFN_M06_MF_CLIN_STUDY_Structure>();
            while (segmentCode == "SFT")
            {
                soft.Add(new SFT_Segment(segments[k++], fieldSeperator, encodingChars));
                segmentCode = k < segments.Length ? segments[k].Substring(0, 3) : "";
            }
            // Single segments use if rather than while, so each takes at most one line.
            if (segmentCode == "UAC")
            {
                userAuthenticationCredential = new UAC_Segment(segments[k++], fieldSeperator, encodingChars);
                segmentCode = k < segments.Length ? segments[k].Substring(0, 3) : "";
            }
            if (segmentCode == "MFI")
            {
                masterFileIdentification = new MFI_Segment(segments[k++], fieldSeperator, encodingChars);
                segmentCode = k < segments.Length ? segments[k].Substring(0, 3) : "";
            }
            // Lines stay in the group while Contains accepts their code, and the first rejected
            // code ends both the group and the parsing.
            if (MFN_M06_MF_CLIN_STUDY_Structure.Contains(segmentCode))
            {
                List<string> structureArgument = new List<string>();
                while (MFN_M06_MF_CLIN_STUDY_Structure.Contains(segmentCode))
                {
                    // A start code closes the structure collected so far, but only if it holds
                    // lines, so the first line never produces an empty structure. For a start code
                    // S and a member code M, the run S M M S M gives two structures: S M M and S
                    // M.
                    if (MFN_M06_MF_CLIN_STUDY_Structure.StartOfStructure(segmentCode) && structureArgument.Count > 0)
                    {
                        mf_Clin_Study1.Add(new MFN_M06_MF_CLIN_STUDY_Structure(structureArgument.ToArray(), fieldSeperator, encodingChars));
                        structureArgument = new List<string>();
                    }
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
                // The loop exits without flushing the lines still collected, so the last structure
                // is added here; this runs only when the group had at least one line.
                mf_Clin_Study1.Add(new MFN_M06_MF_CLIN_STUDY_Structure(structureArgument.ToArray(), fieldSeperator, encodingChars));
            }
            // Only the arrays are assigned here; the UAC and MFI fields keep their earlier values
            // when absent.
            software = soft.ToArray();
            mfClinStudy = mf_Clin_Study1.ToArray();
        }
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder result = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            char segmentSeperator = HL7Constants.SEGMENT_TERMINATOR_CR;
            // Segments are written with a separator in front, so non-empty output starts with one;
            // the header is not written here.
            if (software != null && software.Count() != 0)
            {
                foreach (SFT_Segment SFT in software)
                {
                    temp.Append(segmentSeperator);
                    temp.Append(SFT.ToString(fieldSeperator, encodingChars));
                }
                result.Append(temp);
                // temp is replaced after the SFT group so the structure loop below starts from an
                // empty builder.
                temp = new StringBuilder();
            }
            if (userAuthenticationCredential != null)
            {
                result.Append(segmentSeperator + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }
            if (masterFileIdentification != null)
            {
                result.Append(segmentSeperator + masterFileIdentification.ToString(fieldSeperator, encodingChars));
            }
            if (mfClinStudy != null && mfClinStudy.Count() != 0)
            {
                // No separator is added before each structure's text here, unlike the plain
                // segments above.
                foreach (MFN_M06_MF_CLIN_STUDY_Structure MFN in mfClinStudy)
                {
                    temp.Append(MFN.ToString(fieldSeperator, encodingChars));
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
