/*
 * Reads and writes one fixed segment layout that follows the header: a run of SFT segments, an
 * optional UAC, an optional MFI, then a run of grouped segments, each group handed to
 * MFN_M07_MF_CLIN_STUDY_SCHED_Structure. Parser walks the segment array once, using a single index
 * and a three-character lookahead, and fills the properties as it goes. MessageToString writes the
 * properties back in the same order. BuildACK replies with an AA acknowledgment built from the
 * header's original text. Parser never goes back, so a segment that arrives after its step has
 * passed is left unread.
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
    public class MFN_M07_Message : Message {
        /// <summary>
        /// After a parse this is an empty array, not null, when no SFT leads the body.
        /// </summary>
        private SFT_Segment[] _software;
        public SFT_Segment[] software { get => _software; set => _software = value; }
        /// <summary>
        /// Parser reads at most one UAC, directly after the SFT run, and leaves this null
        /// otherwise.
        /// </summary>
        private UAC_Segment _userAuthenticationCredential;
        public UAC_Segment userAuthenticationCredential { get => _userAuthenticationCredential; set => _userAuthenticationCredential = value; }
        private MFI_Segment _masterFileIdentification;
        public MFI_Segment masterFileIdentification { get => _masterFileIdentification; set => _masterFileIdentification = value; }
        private MFN_M07_MF_CLIN_STUDY_SCHED_Structure[] _mfClinStudySched;
        public MFN_M07_MF_CLIN_STUDY_SCHED_Structure[] mfClinStudySched { get => _mfClinStudySched; set => _mfClinStudySched = value; }
        public MFN_M07_Message() { }
        public MFN_M07_Message(string message) => MessageParser(message.Split(new char[] { '\r', '\n' }));
        public MFN_M07_Message(string[] message) => MessageParser(message);

        /// <summary>
        /// Index 0 is the header; parsing begins with the segment that follows it, if there is
        /// one.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
            int indx=1;
            string segmentName = indx < segments.Length ? segments[indx].Substring(0, 3) : "";
            // These locals shadow the backing fields and reach the properties only at the end, so
            // a parse that throws midway leaves software and mfClinStudySched as they were.
            List<SFT_Segment> _software = new List<SFT_Segment>();
            List<MFN_M07_MF_CLIN_STUDY_SCHED_Structure> _mfClinStudySched = new List<MFN_M07_MF_CLIN_STUDY_SCHED_Structure>();
            // After each indx++ the name is refreshed; past the end it becomes "", so every later
            // test fails without indexing out of range.
            while (segmentName == "SFT") {
                _software.Add(new SFT_Segment(segments[indx++], fieldSeperator, encodingChars));
                segmentName = indx < segments.Length ? segments[indx].Substring(0, 3) : "";
            }
            if (segmentName == "UAC") {
                userAuthenticationCredential = new UAC_Segment(segments[indx++], fieldSeperator, encodingChars);
                segmentName = indx < segments.Length ? segments[indx].Substring(0, 3) : "";
            }
            if (segmentName == "MFI") {
                masterFileIdentification = new MFI_Segment(segments[indx++], fieldSeperator, encodingChars);
                segmentName = indx < segments.Length ? segments[indx].Substring(0, 3) : "";
            }
            // The buffer is flushed as one structure whenever a start name arrives and the buffer
            // is non-empty. With S a start name and X another accepted name, the names S, X, S, X
            // give two structures: S+X and S+X.
            if (MFN_M07_MF_CLIN_STUDY_SCHED_Structure.Contains(segmentName)) {
                List<string> structureSegs = new List<string>();
                while(MFN_M07_MF_CLIN_STUDY_SCHED_Structure.Contains(segmentName)) {
                    if(MFN_M07_MF_CLIN_STUDY_SCHED_Structure.StartOfStructure(segmentName) && structureSegs.Count > 0) {
                        _mfClinStudySched.Add(new MFN_M07_MF_CLIN_STUDY_SCHED_Structure(structureSegs.ToArray(), fieldSeperator, encodingChars));
                        structureSegs = new List<string>();
                    }
                    structureSegs.Add(segments[indx++]);
                    // At the end of the array the name is blanked and the loop exits, so the flush
                    // below still emits the last group.
                    if (indx < segments.Length) segmentName = segments[indx].Substring(0, 3);
                    else {
                        segmentName = "";
                        break;
                    }
                }
                _mfClinStudySched.Add(new MFN_M07_MF_CLIN_STUDY_SCHED_Structure(structureSegs.ToArray(), fieldSeperator, encodingChars));
            }
            software = _software.ToArray();
            mfClinStudySched = _mfClinStudySched.ToArray();
        }

        protected override string MessageToString(char fieldSeperator, char[] encodingChars) {
            StringBuilder messageText = new StringBuilder();
            StringBuilder stringBuilder = new StringBuilder();
            char carrigeR = '\r';
            // Each SFT gets a leading '\r'. The builder is replaced after use because appending it
            // again would repeat this run.
            if (software != null && software.Count() != 0) {
                foreach (SFT_Segment SFT in software) {
                    stringBuilder.Append(carrigeR);
                    stringBuilder.Append(SFT.ToString(fieldSeperator, encodingChars));
                }
                messageText.Append(stringBuilder);
                stringBuilder = new StringBuilder();
            }
            if (userAuthenticationCredential != null)  messageText.Append(carrigeR + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            if (masterFileIdentification != null)  messageText.Append(carrigeR + masterFileIdentification.ToString(fieldSeperator, encodingChars));
            // No separator is added before the structures here, so any break must come from their
            // own ToString.
            if (mfClinStudySched != null && mfClinStudySched.Count() != 0) {
                foreach (MFN_M07_MF_CLIN_STUDY_SCHED_Structure structure in mfClinStudySched) {
                    stringBuilder.Append(structure.ToString(fieldSeperator, encodingChars));
                }
                messageText.Append(stringBuilder);
                stringBuilder = new StringBuilder();
            }
            return messageText.ToString();
        }

        protected override ACK_Message BuildACK() {
            ACK_Message ackMsg = new ACK_Message();
            // This header is parsed afresh from the stored header text, so the messageType edits
            // below change this local copy and not messageHeader.
            MSH_Segment originalMSH = new MSH_Segment(messageHeader.originalSegmentText);
            MSH_Segment MSHseg = new MSH_Segment();
            MSA_Segment MSAseg = new MSA_Segment();
            MSHseg.fieldSeparator = originalMSH.fieldSeparator;
            MSHseg.encodingCharacters = originalMSH.encodingCharacters;
            // Application and facility are swapped so the reply is addressed back to the sender.
            MSHseg.sendingApplication = originalMSH.receivingApplication;
            MSHseg.receivingApplication = originalMSH.sendingApplication;
            MSHseg.sendingFacility = originalMSH.receivingFacility;
            MSHseg.receivingFacility = originalMSH.sendingFacility;
            // Uses the local clock, as 14 digits from year to second, with no zone offset.
            MSHseg.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
            MSHseg.messageType = originalMSH.messageType;
            MSHseg.messageType.messageCode = new ID_DataType("ACK");
            MSHseg.messageType.messageStructure = new ID_DataType("ACK");
            MSHseg.messageType.originalDataTypeText = "";
            MSHseg.messageControlId = originalMSH.messageControlId;
            MSHseg.processingId = originalMSH.processingId;
            // The version is fixed to 2.7 whatever the incoming header carried; the MSA then
            // carries AA and echoes the incoming control ID, as the MSH does.
            MSHseg.versionId = new VID_DataType("2.7");
            MSAseg.acknowledgmentCode = new ID_DataType("AA");
            MSAseg.messageControlId = originalMSH.messageControlId;
            ackMsg.messageHeader=MSHseg;
            ackMsg.messageAcknowledgment=MSAseg;
            return ackMsg;
        }
    }
}
