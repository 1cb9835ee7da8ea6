/*
 * Holds a BAR P10 message as typed segment fields and converts between that form and segment text.
 * Parser walks the segment array once with a single advancing index. It fills SFT repeats, UAC,
 * EVN, PID, PV1, DG1 repeats, GP1 and then the procedure groups. MessageToString writes the same
 * fields back in that same order, and BuildACK answers with an accept acknowledgment built from
 * the header's original text. The parse order and the write order must stay in step, or a written
 * message will not read back into the same fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;
using HL7.Segments;
using HL7.Structures;

namespace HL7.Messages
{
    /// <summary>
    /// BAR_P10 - Grouped procedures (Event P10)
    /// </summary>
    public class BAR_P10_Message : Message
    {
        /// <summary>
        /// Software (varies). Also known as [SFT]. Cardinality is [0..1*]. IsRequired = false and IsRepeating = true.
        /// </summary>
        private SFT_Segment[] _softwareSegment;
        public SFT_Segment[] softwareSegment { get { return _softwareSegment; } set { _softwareSegment = value; } }
        /// <summary>
        /// User Authentication Credential (varies). Also known as [UAC]. Cardinality is [0..1]. IsRequired = false and IsRepeating = false.
        /// </summary>
        private UAC_Segment _userAuthenticationCredential;
        public UAC_Segment userAuthenticationCredential { get { return _userAuthenticationCredential; } set { _userAuthenticationCredential = value; } }
        /// <summary>
        /// Event Type (EVN). Also known as [EVN]. Cardinality is [1]. IsRequired = true and IsRepeating = false.
        /// </summary>
        private EVN_Segment _eventType;
        public EVN_Segment eventType { get { return _eventType; } set { _eventType = value; } }
        /// <summary>
        /// Patient Identification (PID). Also known as [PID]. Cardinality is [1]. IsRequired = true and IsRepeating = false.
        /// </summary>
        private PID_Segment _patientIdentification;
        public PID_Segment patientIdentification { get { return _patientIdentification; } set { _patientIdentification = value; } }
        /// <summary>
        /// Patient Visit (PV1). Also known as [PV1]. Cardinality is [1]. IsRequired = true and IsRepeating = false.
        /// </summary>
        private PV1_Segment _patientVisit;
        public PV1_Segment patientVisit { get { return _patientVisit; } set { _patientVisit = value; } }
        /// <summary>
        /// Diagnosis (varies). Also known as [DG1]. Cardinality is [0..1*]. IsRequired = false and IsRepeating = true.
        /// </summary>
        private DG1_Segment[] _diagnosis;
        public DG1_Segment[] diagnosis { get { return _diagnosis; } set { _diagnosis = value; } }
        /// <summary>
        /// Grouping/Reimbursement - Visit (varies). Also known as [GP1]. Cardinality is [0..1]. IsRequired = false and IsRepeating = false.
        /// </summary>
        private GP1_Segment _groupingReimbursementVisit;
        public GP1_Segment groupingReimbursementVisit { get { return _groupingReimbursementVisit; } set { _groupingReimbursementVisit = value; } }
        /// <summary>
        /// Procedure. (Procedure Segment With GroupStructure: [GP2],[PR1],[ROL] ). Also known as [GP2]. Cardinality is [0..1*]. IsRequired = false and IsRepeating = true.
        /// </summary>
        private BAR_P10_PROCEDURE_Structure[] _procedure;
        public BAR_P10_PROCEDURE_Structure[] procedure { get { return _procedure; } set { _procedure = value; } }
        public BAR_P10_Message() { }
        /// <summary>
        /// Splitting on both characters accepts CR, LF or CRLF line breaks. With CRLF the resulting
        /// array holds an empty element between the two characters of each pair.
        /// </summary>
        public BAR_P10_Message(string message) { this.MessageParser(message.Split(new char[] { '\r', '\n' })); }
        public BAR_P10_Message(string[] message) { this.MessageParser(message); }
        #region Parser
        /// <summary>
        /// Index 0 is taken as MSH and skipped, and a header-only message reads nothing. The matching
        /// order is fixed: SFT*, UAC, EVN, PID, PV1, DG1*, GP1, then the procedure groups. The
        /// first segment that fits none of these ends the parse, and fields not yet reached stay
        /// null.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Index 0 is skipped as the header. Every segment examined needs at least three
            // characters, because Substring(0, 3) throws ArgumentOutOfRangeException on a shorter
            // string. Past the end of the array the name is set to an empty string instead of
            // reading out of range.
            int currentIndex = 1;
            string currentSegment = currentIndex < segments.Length ? segments[currentIndex].Substring(0, 3) : "";
            // Repeating segments are gathered in lists and turned into arrays only at the end.
            // After a full parse these fields are therefore empty arrays, not null, when no such
            // segment was present.
            List<SFT_Segment> tempSFT_Segment = new List<SFT_Segment>();
            List<DG1_Segment> tempDG1_Segment = new List<DG1_Segment>();
            List<BAR_P10_PROCEDURE_Structure> tempBAR_P10_PROCEDURE_Structure = new List<BAR_P10_PROCEDURE_Structure>();
            #region Loop4.withStart
            // Each loop and if below reads the segment at currentIndex, advances the index and
            // reloads the three-letter name. A branch that does not match leaves the index where
            // it is, so the next check sees the same segment.
            while (currentSegment == "SFT")
            {
                tempSFT_Segment.Add(new SFT_Segment(segments[currentIndex++], fieldSeperator, encodingChars));
                currentSegment = (currentIndex < segments.Length) ? segments[currentIndex].Substring(0, 3) : "";
            }
            #endregion
            #region All Other Non Looping Segments
            // Only one UAC is read; a second UAC right after it is not taken by this branch.
            if (currentSegment == "UAC")
            {
                userAuthenticationCredential = new UAC_Segment(segments[currentIndex++], fieldSeperator, encodingChars);
                currentSegment = (currentIndex < segments.Length) ? segments[currentIndex].Substring(0, 3) : "";
            }
            if (currentSegment == "EVN")
            {
                eventType = new EVN_Segment(segments[currentIndex++], fieldSeperator, encodingChars);
                currentSegment = (currentIndex < segments.Length) ? segments[currentIndex].Substring(0, 3) : "";
            }
            if (currentSegment == "PID")
            {
                patientIdentification = new PID_Segment(segments[currentIndex++], fieldSeperator, encodingChars);
                currentSegment = (currentIndex < segments.Length) ? segments[currentIndex].Substring(0, 3) : "";
            }
            if (currentSegment == "PV1")
            {
                patientVisit = new PV1_Segment(segments[currentIndex++], fieldSeperator, encodingChars);
                currentSegment = (currentIndex < segments.Length) ? segments[currentIndex].Substring(0, 3) : "";
            }
            #endregion
            #region Loop4.withStart
            while (currentSegment == "DG1")
            {
                tempDG1_Segment.Add(new DG1_Segment(segments[currentIndex++], fieldSeperator, encodingChars));
                currentSegment = (currentIndex < segments.Length) ? segments[currentIndex].Substring(0, 3) : "";
            }
            #endregion
            #region All Other Non Looping Segments
            if (currentSegment == "GP1")
            {
                groupingReimbursementVisit = new GP1_Segment(segments[currentIndex++], fieldSeperator, encodingChars);
                currentSegment = (currentIndex < segments.Length) ? segments[currentIndex].Substring(0, 3) : "";
            }
            #endregion
            #region GroupStructure17
            // The group block is entered only when the structure's own Contains accepts the
            // current segment name.
            if (BAR_P10_PROCEDURE_Structure.Contains(currentSegment))
            {
                List<string> segmentList = new List<string>();
                #region LoopStructure.withEndContition
                // A start segment closes the group gathered so far, but only when that group
                // already holds segments, so no empty group is ever built. Example: for start,
                // member, start, member, member, the loop builds one group of two and leaves three
                // segments for the final add after the loop.
                while ((BAR_P10_PROCEDURE_Structure.Contains(currentSegment))) {
                    if ((BAR_P10_PROCEDURE_Structure.StartOfStructure(currentSegment) && (segmentList.Count > 0))) {
                        tempBAR_P10_PROCEDURE_Structure.Add(new BAR_P10_PROCEDURE_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
                        // reset segment group
                        segmentList = new List<string>();
                    }
                    // keep adding segments
                    segmentList.Add(segments[currentIndex++]);
                    // At the end of the array the loop breaks instead of reading past it, and the
                    // group in progress is still added after the loop.
                    if ((currentIndex < segments.Length))
                    {
                        currentSegment = segments[currentIndex].Substring(0, 3);
                    }
                    else
                    {
                        currentSegment = "";
                        break;
                    }
                }
                #endregion
                // add the last one
                tempBAR_P10_PROCEDURE_Structure.Add(new BAR_P10_PROCEDURE_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
            }
            #endregion
            // These assignments run only after every branch has finished. If a segment constructor
            // throws, the repeating fields keep the values they had before the call.
            softwareSegment = tempSFT_Segment.ToArray();
            diagnosis = tempDG1_Segment.ToArray();
            procedure = tempBAR_P10_PROCEDURE_Structure.ToArray();
        }
        #endregion
        #region MessageToString
        /// <summary>
        /// Builds only the body text, in Parser's order, and skips null fields and empty arrays.
        /// Each single or repeated segment gets a leading '\r', so the result starts with '\r' and
        /// has no trailing separator. A message with nothing set gives an empty string.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder message = new StringBuilder();
            StringBuilder segmentBuilder = new StringBuilder();
            char cr = '\r';
            if (softwareSegment != null && softwareSegment.Count() != 0)
            {
                foreach (SFT_Segment segment in softwareSegment)
                {
                    segmentBuilder.Append(cr);
                    segmentBuilder.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                // The repeated block is appended in one piece, and segmentBuilder is then replaced
                // so that the next repeating field starts empty.
                message.Append(segmentBuilder);
                segmentBuilder = new StringBuilder();
            }
            if (userAuthenticationCredential != null)
            {
                message.Append(cr + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }
            if (eventType != null)
            {
                message.Append(cr + eventType.ToString(fieldSeperator, encodingChars));
            }
            if (patientIdentification != null)
            {
                message.Append(cr + patientIdentification.ToString(fieldSeperator, encodingChars));
            }
            if (patientVisit != null)
            {
                message.Append(cr + patientVisit.ToString(fieldSeperator, encodingChars));
            }
            if (diagnosis != null && diagnosis.Count() != 0)
            {
                foreach (DG1_Segment segment in diagnosis)
                {
                    segmentBuilder.Append(cr);
                    segmentBuilder.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                message.Append(segmentBuilder);
                segmentBuilder = new StringBuilder();
            }
            if (groupingReimbursementVisit != null)
            {
                message.Append(cr + groupingReimbursementVisit.ToString(fieldSeperator, encodingChars));
            }
            if (procedure != null && procedure.Count() != 0)
            {
                foreach (BAR_P10_PROCEDURE_Structure segment in procedure)
                {
                    // Procedure groups are appended exactly as their ToString returns them, with
                    // no '\r' added here.
                    segmentBuilder.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                message.Append(segmentBuilder);
                segmentBuilder = new StringBuilder();
            }
            return message.ToString();
        }
        #endregion
        #region BuildACK
        /// <summary>
        /// Builds an accept acknowledgment from the header parsed again from its original text. It
        /// swaps the sending and receiving application and facility, and echoes the control id in
        /// both MSH and MSA.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ack = new ACK_Message();
            MSH_Segment sourceMSH = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment msh = new MSH_Segment();
            MSA_Segment msa = new MSA_Segment();
            msh.fieldSeparator = sourceMSH.fieldSeparator;
            msh.encodingCharacters = sourceMSH.encodingCharacters;
            msh.sendingApplication = sourceMSH.receivingApplication;
            msh.receivingApplication = sourceMSH.sendingApplication;
            msh.sendingFacility = sourceMSH.receivingFacility;
            msh.receivingFacility = sourceMSH.sendingFacility;
            // Local time at which the ACK is built, written as 14 digits from year down to second.
            msh.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            msh.messageType = sourceMSH.messageType;
            // The messageType object taken from the re-parsed header is changed in place. Code and
            // structure both become ACK, and its other components stay as received.
            msh.messageType.messageCode = new ID_DataType("ACK", false);
            msh.messageType.messageStructure = new ID_DataType("ACK", false);
            msh.messageType.originalDataTypeText = "";
            msh.messageControlId = sourceMSH.messageControlId;
            msh.processingId = sourceMSH.processingId;
            // The version is fixed at 2.7 and the acknowledgment code at AA, whatever the incoming
            // message holds.
            msh.versionId = new VID_DataType("2.7", false);
            msa.acknowledgmentCode = new ID_DataType("AA", false);
            msa.messageControlId = sourceMSH.messageControlId;
            ack.messageHeader = msh;
            ack.messageAcknowledgment = msa;
            return ack;
        }
        #endregion
    }
}
