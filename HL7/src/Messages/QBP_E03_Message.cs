/*
 * Reads and writes a query message body that follows the header: a run of SFT segments kept as
 * secondaryHeader, a run of UAC segments, then one QBP_E03_QUERY_INFORMATION_Structure built from
 * every following segment that structure accepts. Parser walks forward once, using a single index
 * and a three-character lookahead. MessageToString writes the parts back in that order. BuildACK
 * returns an AA acknowledgment addressed back to the sender. Anything after the last accepted
 * segment is left unread.
 */
using System;
using HL7;
using HL7.DataTypes;
using HL7.Segments;
using HL7.Structures;
using HL7.Messages;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Messages {
    public class QBP_E03_Message : Message {
        private SFT_Segment[] _secondaryHeader;
        public SFT_Segment[] secondaryHeader { get => _secondaryHeader; set => _secondaryHeader = value; }
        /// <summary>
        /// This is an array: Parser collects every consecutive UAC after the SFT run, and leaves it
        /// empty, not null, when there is none.
        /// </summary>
        private UAC_Segment[] _userAuthenticationCredential;
        public UAC_Segment[] userAuthenticationCredential { get => _userAuthenticationCredential; set => _userAuthenticationCredential = value; }
        /// <summary>
        /// Null after a parse when no segment after the UAC run is accepted by the structure.
        /// </summary>
        private QBP_E03_QUERY_INFORMATION_Structure _queryInformation;
        public QBP_E03_QUERY_INFORMATION_Structure queryInformation { get => _queryInformation; set => _queryInformation = value; }
        public QBP_E03_Message() { }
        public QBP_E03_Message(string message) => MessageParser(message.Split(new char[] { '\r', '\n' }));
        public QBP_E03_Message(string[] message) => MessageParser(message);

        /// <summary>
        /// Index 0 is the header and is skipped; a header-only message gets an empty name for index 1.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
            int indx=1;
            string segmentName = indx < segments.Length ? segments[indx].Substring(0, 3) : "";
            // These locals shadow the backing fields and reach the properties only after the whole
            // walk succeeds.
            List<SFT_Segment> _secondaryHeader = new List<SFT_Segment>();
            List<UAC_Segment> _userAuthenticationCredential = new List<UAC_Segment>();
            while (segmentName == "SFT") {
                _secondaryHeader.Add(new SFT_Segment(segments[indx++], fieldSeperator, encodingChars));
                segmentName = indx < segments.Length ? segments[indx].Substring(0, 3) : "";
            }
            // Only UACs directly after the SFT run are read; an SFT that follows a UAC is not read
            // by the SFT loop again.
            while (segmentName == "UAC") {
                _userAuthenticationCredential.Add(new UAC_Segment(segments[indx++], fieldSeperator, encodingChars));
                segmentName = indx < segments.Length ? segments[indx].Substring(0, 3) : "";
            }
            if (QBP_E03_QUERY_INFORMATION_Structure.Contains(segmentName)) {
                List<string> structureSegs = new List<string>();
                // There is no start-name check here: every consecutive accepted segment goes into
                // one buffer, so repeats are never split into several structures.
                while(QBP_E03_QUERY_INFORMATION_Structure.Contains(segmentName)) {
                    structureSegs.Add(segments[indx++]);
                    // Past the end, the name is blanked and the loop exits, so the structure is
                    // still built from what was gathered.
                    if (indx < segments.Length) segmentName = segments[indx].Substring(0, 3);
                    else {
                        segmentName = "";
                        break;
                    }
                }
                // The structure is built only when the outer test passed, so the buffer holds at
                // least one segment.
                queryInformation = new QBP_E03_QUERY_INFORMATION_Structure(structureSegs.ToArray(), fieldSeperator, encodingChars);
            }
            secondaryHeader = _secondaryHeader.ToArray();
            userAuthenticationCredential = _userAuthenticationCredential.ToArray();
        }

        protected override string MessageToString(char fieldSeperator, char[] encodingChars) {
            StringBuilder messageText = new StringBuilder();
            StringBuilder stringBuilder = new StringBuilder();
            char carrigeR = '\r';
            if (secondaryHeader != null && secondaryHeader.Count() != 0) {
                foreach (SFT_Segment SFT in secondaryHeader) {
                    stringBuilder.Append(carrigeR);
                    stringBuilder.Append(SFT.ToString(fieldSeperator, encodingChars));
                }
                messageText.Append(stringBuilder);
                stringBuilder = new StringBuilder();
            }
            // Each UAC gets a leading '\r'. The shared builder is replaced after each run so the
            // next run does not append it again.
            if (userAuthenticationCredential != null && userAuthenticationCredential.Count() != 0) {
                foreach (UAC_Segment UAC in userAuthenticationCredential) {
                    stringBuilder.Append(carrigeR);
                    stringBuilder.Append(UAC.ToString(fieldSeperator, encodingChars));
                }
                messageText.Append(stringBuilder);
                stringBuilder = new StringBuilder();
            }
            // No '\r' is added before the structure here, so any break must come from its own
            // ToString.
            if (queryInformation != null)  messageText.Append(queryInformation.ToString(fieldSeperator, encodingChars));
            return messageText.ToString();
        }

        protected override ACK_Message BuildACK() {
            ACK_Message ackMsg = new ACK_Message();
            // This header is parsed afresh from the stored header text, so changing messageType
            // below leaves messageHeader untouched.
            MSH_Segment originalMSH = new MSH_Segment(messageHeader.originalSegmentText);
            MSH_Segment MSHseg = new MSH_Segment();
            MSA_Segment MSAseg = new MSA_Segment();
            MSHseg.fieldSeparator = originalMSH.fieldSeparator;
            MSHseg.encodingCharacters = originalMSH.encodingCharacters;
            // Sender and receiver are swapped for both application and facility.
            MSHseg.sendingApplication = originalMSH.receivingApplication;
            MSHseg.receivingApplication = originalMSH.sendingApplication;
            MSHseg.sendingFacility = originalMSH.receivingFacility;
            MSHseg.receivingFacility = originalMSH.sendingFacility;
            MSHseg.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
            MSHseg.messageType = originalMSH.messageType;
            MSHseg.messageType.messageCode = new ID_DataType("ACK");
            MSHseg.messageType.messageStructure = new ID_DataType("ACK");
            MSHseg.messageType.originalDataTypeText = "";
            MSHseg.messageControlId = originalMSH.messageControlId;
            MSHseg.processingId = originalMSH.processingId;
            // The version is fixed to 2.7; the MSA carries AA and echoes the incoming control ID.
            MSHseg.versionId = new VID_DataType("2.7");
            MSAseg.acknowledgmentCode = new ID_DataType("AA");
            MSAseg.messageControlId = originalMSH.messageControlId;
            ackMsg.messageHeader=MSHseg;
            ackMsg.messageAcknowledgment=MSAseg;
            return ackMsg;
        }
    }
}
