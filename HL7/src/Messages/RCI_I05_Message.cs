/*
 * Reads and writes a long fixed layout that follows the header: an SFT run; an optional UAC, MSA,
 * QRD and QRF; a run of provider groups; an optional PID; runs of DG1, DRG and AL1; one
 * observation structure; then a run of NTE. Parser consumes these only in that order, using a
 * single index and a three-character lookahead and never going back. A segment that arrives after
 * its step has passed is therefore not read by that step. MessageToString writes the same
 * properties back in the same order, and BuildACK replies with an AA acknowledgment addressed back
 * to the sender.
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
    public class RCI_I05_Message : Message {
        private SFT_Segment[] _softwareSegment;
        public SFT_Segment[] softwareSegment { get => _softwareSegment; set => _softwareSegment = value; }
        private UAC_Segment _userAuthenticationCredential;
        public UAC_Segment userAuthenticationCredential { get => _userAuthenticationCredential; set => _userAuthenticationCredential = value; }
        /// <summary>
        /// This is an MSA inside this message body, separate from the one BuildACK creates for the
        /// reply.
        /// </summary>
        private MSA_Segment _messageAcknowledgment;
        public MSA_Segment messageAcknowledgment { get => _messageAcknowledgment; set => _messageAcknowledgment = value; }
        private QRD_Segment _queryDefinition;
        public QRD_Segment queryDefinition { get => _queryDefinition; set => _queryDefinition = value; }
        private QRF_Segment _queryFilter;
        public QRF_Segment queryFilter { get => _queryFilter; set => _queryFilter = value; }
        private PID_Segment _patientIdentification;
        public PID_Segment patientIdentification { get => _patientIdentification; set => _patientIdentification = value; }
        private DG1_Segment[] _diagnosis;
        public DG1_Segment[] diagnosis { get => _diagnosis; set => _diagnosis = value; }
        private DRG_Segment[] _diagnosisRelatedGroup;
        public DRG_Segment[] diagnosisRelatedGroup { get => _diagnosisRelatedGroup; set => _diagnosisRelatedGroup = value; }
        private AL1_Segment[] _allergyInformation;
        public AL1_Segment[] allergyInformation { get => _allergyInformation; set => _allergyInformation = value; }
        private NTE_Segment[] _notesAndComments;
        public NTE_Segment[] notesAndComments { get => _notesAndComments; set => _notesAndComments = value; }
        /// <summary>
        /// Holds one entry per provider group, split on start names; it is empty, not null, after a
        /// parse with none.
        /// </summary>
        private RCI_I05_PROVIDER_Structure[] _provider;
        public RCI_I05_PROVIDER_Structure[] provider { get => _provider; set => _provider = value; }
        /// <summary>
        /// A single structure holding every consecutive segment the observation type accepts, or
        /// null when the walk never reaches one.
        /// </summary>
        private RCI_I05_OBSERVATION_Structure _observation;
        public RCI_I05_OBSERVATION_Structure observation { get => _observation; set => _observation = value; }
        public RCI_I05_Message() { }
        /// <summary>
        /// Splitting on both '\r' and '\n' turns each "\r\n" into an empty entry between segments,
        /// which MessageParser drops before the three-character lookahead.
        /// </summary>
        public RCI_I05_Message(string message) => MessageParser(message.Split(new char[] { '\r', '\n' }));
        /// <summary>
        /// Takes the same path as the string form, with the caller supplying one segment per entry.
        /// </summary>
        public RCI_I05_Message(string[] message) => MessageParser(message);

        /// <summary>
        /// Starts at index 1 because index 0 is the header segment, handled before this override is
        /// called; a message with only a header gets an empty name because index 1 does not exist.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
            int indx=1;
            // Every segment is identified by its first three characters, so a line shorter than
            // three characters throws here or in any later lookahead.
            string segmentName = indx < segments.Length ? segments[indx].Substring(0, 3) : "";
            // Repeating parts gather in locals that shadow the backing fields and reach the
            // properties only after the walk ends, while single segments are assigned as they are
            // read.
            List<SFT_Segment> _softwareSegment = new List<SFT_Segment>();
            List<DG1_Segment> _diagnosis = new List<DG1_Segment>();
            List<DRG_Segment> _diagnosisRelatedGroup = new List<DRG_Segment>();
            List<AL1_Segment> _allergyInformation = new List<AL1_Segment>();
            List<NTE_Segment> _notesAndComments = new List<NTE_Segment>();
            List<RCI_I05_PROVIDER_Structure> _provider = new List<RCI_I05_PROVIDER_Structure>();
            while (segmentName == "SFT") {
                _softwareSegment.Add(new SFT_Segment(segments[indx++], fieldSeperator, encodingChars));
                segmentName = indx < segments.Length ? segments[indx].Substring(0, 3) : "";
            }
            // Each single-segment step takes at most one match and then moves the lookahead on; a
            // missing one is skipped and its property is left as it was.
            if (segmentName == "UAC") {
                userAuthenticationCredential = new UAC_Segment(segments[indx++], fieldSeperator, encodingChars);
                segmentName = indx < segments.Length ? segments[indx].Substring(0, 3) : "";
            }
            if (segmentName == "MSA") {
                messageAcknowledgment = new MSA_Segment(segments[indx++], fieldSeperator, encodingChars);
                segmentName = indx < segments.Length ? segments[indx].Substring(0, 3) : "";
            }
            if (segmentName == "QRD") {
                queryDefinition = new QRD_Segment(segments[indx++], fieldSeperator, encodingChars);
                segmentName = indx < segments.Length ? segments[indx].Substring(0, 3) : "";
            }
            if (segmentName == "QRF") {
                queryFilter = new QRF_Segment(segments[indx++], fieldSeperator, encodingChars);
                segmentName = indx < segments.Length ? segments[indx].Substring(0, 3) : "";
            }
            // A provider buffer is flushed whenever a start name arrives and the buffer is
            // non-empty. With P a start name and X another accepted name, the names P, X, X, P
            // give two structures: P+X+X and P.
            if (RCI_I05_PROVIDER_Structure.Contains(segmentName)) {
                List<string> structureSegs = new List<string>();
                while(RCI_I05_PROVIDER_Structure.Contains(segmentName)) {
                    if(RCI_I05_PROVIDER_Structure.StartOfStructure(segmentName) && structureSegs.Count > 0) {
                        _provider.Add(new RCI_I05_PROVIDER_Structure(structureSegs.ToArray(), fieldSeperator, encodingChars));
                        structureSegs = new List<string>();
                    }
                    structureSegs.Add(segments[indx++]);
                    // Past the end, the name is blanked and the loop exits; the flush below then
                    // emits the last buffer, which is never empty because the outer test passed.
                    if (indx < segments.Length) segmentName = segments[indx].Substring(0, 3);
                    else {
                        segmentName = "";
                        break;
                    }
                }
                _provider.Add(new RCI_I05_PROVIDER_Structure(structureSegs.ToArray(), fieldSeperator, encodingChars));
            }
            // PID is looked for only after the provider groups, so a PID that the provider
            // structure accepts would be taken into a group instead.
            if (segmentName == "PID") {
                patientIdentification = new PID_Segment(segments[indx++], fieldSeperator, encodingChars);
                segmentName = indx < segments.Length ? segments[indx].Substring(0, 3) : "";
            }
            // DG1, DRG and AL1 each repeat and are read only in this order; a DG1 that comes after
            // a DRG is not read by the DG1 loop.
            while (segmentName == "DG1") {
                _diagnosis.Add(new DG1_Segment(segments[indx++], fieldSeperator, encodingChars));
                segmentName = indx < segments.Length ? segments[indx].Substring(0, 3) : "";
            }
            while (segmentName == "DRG") {
                _diagnosisRelatedGroup.Add(new DRG_Segment(segments[indx++], fieldSeperator, encodingChars));
                segmentName = indx < segments.Length ? segments[indx].Substring(0, 3) : "";
            }
            while (segmentName == "AL1") {
                _allergyInformation.Add(new AL1_Segment(segments[indx++], fieldSeperator, encodingChars));
                segmentName = indx < segments.Length ? segments[indx].Substring(0, 3) : "";
            }
            // There is no start-name split here: all consecutive accepted segments form one
            // observation structure.
            if (RCI_I05_OBSERVATION_Structure.Contains(segmentName)) {
                List<string> structureSegs = new List<string>();
                while(RCI_I05_OBSERVATION_Structure.Contains(segmentName)) {
                    structureSegs.Add(segments[indx++]);
                    if (indx < segments.Length) segmentName = segments[indx].Substring(0, 3);
                    else {
                        segmentName = "";
                        break;
                    }
                }
                observation = new RCI_I05_OBSERVATION_Structure(structureSegs.ToArray(), fieldSeperator, encodingChars);
            }
            // NTE segments land here only if the observation walk stopped on them or never began.
            // This is the last step, so any later segments stay unread.
            while (segmentName == "NTE") {
                _notesAndComments.Add(new NTE_Segment(segments[indx++], fieldSeperator, encodingChars));
                segmentName = indx < segments.Length ? segments[indx].Substring(0, 3) : "";
            }
            // Each run becomes an array, so these properties are empty rather than null after any
            // completed parse.
            softwareSegment = _softwareSegment.ToArray();
            diagnosis = _diagnosis.ToArray();
            diagnosisRelatedGroup = _diagnosisRelatedGroup.ToArray();
            allergyInformation = _allergyInformation.ToArray();
            notesAndComments = _notesAndComments.ToArray();
            provider = _provider.ToArray();
        }

        /// <summary>
        /// Writes the properties in the same order Parser fills them, so a parsed message comes
        /// back in that order; segments Parser left unread are not reproduced.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars) {
            StringBuilder messageText = new StringBuilder();
            StringBuilder stringBuilder = new StringBuilder();
            char carrigeR = '\r';
            // Each SFT gets a leading '\r', so this text joins onto whatever precedes it without a
            // trailing break.
            if (softwareSegment != null && softwareSegment.Count() != 0) {
                foreach (SFT_Segment SFT in softwareSegment) {
                    stringBuilder.Append(carrigeR);
                    stringBuilder.Append(SFT.ToString(fieldSeperator, encodingChars));
                }
                // Appending the builder copies its contents; it is replaced so the next run starts
                // empty instead of repeating this one.
                messageText.Append(stringBuilder);
                stringBuilder = new StringBuilder();
            }
            if (userAuthenticationCredential != null)  messageText.Append(carrigeR + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            if (messageAcknowledgment != null)  messageText.Append(carrigeR + messageAcknowledgment.ToString(fieldSeperator, encodingChars));
            if (queryDefinition != null)  messageText.Append(carrigeR + queryDefinition.ToString(fieldSeperator, encodingChars));
            if (queryFilter != null)  messageText.Append(carrigeR + queryFilter.ToString(fieldSeperator, encodingChars));
            // Structures get no '\r' here, so any break before them must come from their own
            // ToString.
            if (provider != null && provider.Count() != 0) {
                foreach (RCI_I05_PROVIDER_Structure structure in provider) {
                    stringBuilder.Append(structure.ToString(fieldSeperator, encodingChars));
                }
                messageText.Append(stringBuilder);
                stringBuilder = new StringBuilder();
            }
            // A null single segment is skipped, so it leaves no empty line.
            if (patientIdentification != null) messageText.Append(carrigeR + patientIdentification.ToString(fieldSeperator, encodingChars));
            if (diagnosis != null && diagnosis.Count() != 0) {
                foreach (DG1_Segment DG1 in diagnosis) {
                    stringBuilder.Append(carrigeR);
                    stringBuilder.Append(DG1.ToString(fieldSeperator, encodingChars));
                }
                messageText.Append(stringBuilder);
                stringBuilder = new StringBuilder();
            }
            if (diagnosisRelatedGroup != null && diagnosisRelatedGroup.Count() != 0) {
                foreach (DRG_Segment DRG in diagnosisRelatedGroup) {
                    stringBuilder.Append(carrigeR);
                    stringBuilder.Append(DRG.ToString(fieldSeperator, encodingChars));
                }
                messageText.Append(stringBuilder);
                stringBuilder = new StringBuilder();
            }
            if (allergyInformation != null && allergyInformation.Count() != 0) {
                foreach (AL1_Segment AL1 in allergyInformation) {
                    stringBuilder.Append(carrigeR);
                    stringBuilder.Append(AL1.ToString(fieldSeperator, encodingChars));
                }
                messageText.Append(stringBuilder);
                stringBuilder = new StringBuilder();
            }
            // As with provider, the observation text is appended with no separator added here.
            if (observation != null)  messageText.Append(observation.ToString(fieldSeperator, encodingChars));
            // NTE is written last, matching its place in Parser.
            if (notesAndComments != null && notesAndComments.Count() != 0) {
                foreach (NTE_Segment NTE in notesAndComments) {
                    stringBuilder.Append(carrigeR);
                    stringBuilder.Append(NTE.ToString(fieldSeperator, encodingChars));
                }
                messageText.Append(stringBuilder);
                stringBuilder = new StringBuilder();
            }
            return messageText.ToString();
        }

        protected override ACK_Message BuildACK() {
            ACK_Message ackMsg = new ACK_Message();
            // This header is built from a fresh parse of the stored header text, so editing
            // messageType below touches this copy and not messageHeader.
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
            // The type code and structure become ACK while the other parts of the copied type
            // stay; its original text is then cleared.
            MSHseg.messageType.messageCode = new ID_DataType("ACK");
            MSHseg.messageType.messageStructure = new ID_DataType("ACK");
            MSHseg.messageType.originalDataTypeText = "";
            MSHseg.messageControlId = originalMSH.messageControlId;
            MSHseg.processingId = originalMSH.processingId;
            // The version is fixed at 2.7 whatever the incoming header carried.
            MSHseg.versionId = new VID_DataType("2.7");
            // The code is always AA; the MSA control ID echoes the incoming one, as the MSH
            // control ID does.
            MSAseg.acknowledgmentCode = new ID_DataType("AA");
            MSAseg.messageControlId = originalMSH.messageControlId;
            ackMsg.messageHeader=MSHseg;
            ackMsg.messageAcknowledgment=MSAseg;
            return ackMsg;
        }
    }
}
