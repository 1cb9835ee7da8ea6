/*
 * Holds an MDM T01 document notification as typed segment fields and converts between that form
 * and segment text. Parser reads SFT repeats, UAC, EVN, PID and PV1, then the common order groups,
 * then TXA and CON repeats, advancing one index through the segment array. MessageToString writes
 * the fields back in that same order. BuildACK builds an accept acknowledgment from the stored
 * header's original text. The common order groups come before TXA in both methods, so moving one
 * requires moving the other.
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
    /// MDM_T01 - Original document notification & content (Event T01) - MDM - Original Document Notification and Content
    /// </summary>
    public class MDM_T01_Message : Message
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
        /// Document notification (TXA). Also known as [TXA]. Cardinality is [1]. IsRequired = true and IsRepeating = false.
        /// </summary>
        private TXA_Segment _documentNotification;
        public TXA_Segment documentNotification { get { return _documentNotification; } set { _documentNotification = value; } }
        /// <summary>
        /// Consent.. Also known as [CON]. Cardinality is [0..1*]. IsRequired = false and IsRepeating = true.
        /// </summary>
        private CON_Segment[] _consentSegment;
        /// <summary>
        /// Parser fills this as an array, which is empty when no CON follows TXA.
        /// </summary>
        public CON_Segment[] consentSegment { get { return _consentSegment; } set { _consentSegment = value; } }
        /// <summary>
        /// Common Order.. Cardinality is [0..1*]. IsRequired = false and IsRepeating = true.
        /// </summary>
        private MDM_T01_COMMON_ORDER_Structure[] _commonOrder;
        /// <summary>
        /// Each element holds one run of segments that Parser split off at a start segment of the
        /// group structure.
        /// </summary>
        public MDM_T01_COMMON_ORDER_Structure[] commonOrder { get { return _commonOrder; } set { _commonOrder = value; } }
        public MDM_T01_Message() { }
        /// <summary>
        /// Splitting on both '\r' and '\n' leaves an empty element between the two characters of a
        /// CRLF pair. MessageParser drops that element, so CRLF line breaks are accepted.
        /// </summary>
        public MDM_T01_Message(string message) { this.MessageParser(message.Split(new char[] { '\r', '\n' })); }
        /// <summary>
        /// The array is passed on as given. Element 0 is expected to be the header, since Parser
        /// starts reading at index 1.
        /// </summary>
        public MDM_T01_Message(string[] message) { this.MessageParser(message); }
        #region Parser
        /// <summary>
        /// Walks the array from index 1 in a fixed order: SFT repeats, UAC, EVN, PID, PV1, the
        /// common order groups, TXA, then CON repeats. A segment out of that order fails each later
        /// check and ends the parse, leaving later fields null or empty. Every segment examined
        /// needs at least three characters for Substring(0, 3), or ArgumentOutOfRangeException is
        /// thrown.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int currentIndex = 1;
            string currentSegment = currentIndex < segments.Length ? segments[currentIndex].Substring(0, 3) : "";
            List<SFT_Segment> tempSFT_Segment = new List<SFT_Segment>();
            List<CON_Segment> tempCON_Segment = new List<CON_Segment>();
            // The lists become arrays only at the end, so after a full parse the repeating fields
            // are empty arrays rather than null.
            List<MDM_T01_COMMON_ORDER_Structure> tempMDM_T01_COMMON_ORDER_Structure = new List<MDM_T01_COMMON_ORDER_Structure>();
            #region Loop4.withStart
            while (currentSegment == "SFT")
            {
                tempSFT_Segment.Add(new SFT_Segment(segments[currentIndex++], fieldSeperator, encodingChars));
                currentSegment = (currentIndex < segments.Length) ? segments[currentIndex].Substring(0, 3) : "";
            }
            #endregion
            #region All Other Non Looping Segments
            // Each single segment is taken at most once. When its name does not match, the index
            // stays put and the next check sees the same segment.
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
            #region GroupStructure17
            // The group block sits between PV1 and TXA. Which names belong to it is decided by the
            // structure's Contains, not here.
            if (MDM_T01_COMMON_ORDER_Structure.Contains(currentSegment))
            {
                List<string> segmentList = new List<string>();
                #region LoopStructure.withEndContition
                // A start segment closes the current group only when that group already holds
                // segments. Example: start, member, start gives one closed group of two, and the
                // last start segment alone is added after the loop.
                while ((MDM_T01_COMMON_ORDER_Structure.Contains(currentSegment))) {
                    if ((MDM_T01_COMMON_ORDER_Structure.StartOfStructure(currentSegment) && (segmentList.Count > 0))) {
                        tempMDM_T01_COMMON_ORDER_Structure.Add(new MDM_T01_COMMON_ORDER_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
                        // reset segment group
                        segmentList = new List<string>();
                    }
                    // keep adding segments
                    segmentList.Add(segments[currentIndex++]);
                    // At the end of the array the loop breaks rather than reading past it, and the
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
                tempMDM_T01_COMMON_ORDER_Structure.Add(new MDM_T01_COMMON_ORDER_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
            }
            #endregion
            #region All Other Non Looping Segments
            // TXA is checked only after the group block has stopped. With no group segment
            // present, a TXA directly after PV1 is read here.
            if (currentSegment == "TXA")
            {
                documentNotification = new TXA_Segment(segments[currentIndex++], fieldSeperator, encodingChars);
                currentSegment = (currentIndex < segments.Length) ? segments[currentIndex].Substring(0, 3) : "";
            }
            #endregion
            #region Loop4.withStart
            // CON segments are read only after TXA; a CON ahead of TXA is not taken here.
            while (currentSegment == "CON")
            {
                tempCON_Segment.Add(new CON_Segment(segments[currentIndex++], fieldSeperator, encodingChars));
                currentSegment = (currentIndex < segments.Length) ? segments[currentIndex].Substring(0, 3) : "";
            }
            #endregion
            // These are assigned only once all checks are done, so if a segment constructor
            // throws, these fields keep their earlier values.
            softwareSegment = tempSFT_Segment.ToArray();
            consentSegment = tempCON_Segment.ToArray();
            commonOrder = tempMDM_T01_COMMON_ORDER_Structure.ToArray();
        }
        #endregion
        #region MessageToString
        /// <summary>
        /// Writes the body in Parser's order and skips null fields and empty arrays. Single and
        /// repeated segments each get a leading '\r', so non-empty output starts with '\r' and has
        /// no trailing separator.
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
            if (commonOrder != null && commonOrder.Count() != 0)
            {
                foreach (MDM_T01_COMMON_ORDER_Structure segment in commonOrder)
                {
                    // Groups are appended exactly as their ToString returns them, with no '\r'
                    // added here.
                    segmentBuilder.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                message.Append(segmentBuilder);
                // segmentBuilder is replaced after each block so the CON block below starts empty.
                segmentBuilder = new StringBuilder();
            }
            if (documentNotification != null)
            {
                message.Append(cr + documentNotification.ToString(fieldSeperator, encodingChars));
            }
            if (consentSegment != null && consentSegment.Count() != 0)
            {
                foreach (CON_Segment segment in consentSegment)
                {
                    segmentBuilder.Append(cr);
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
        /// MSH and MSA.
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
            // The re-parsed header's messageType is changed in place. Code and structure become
            // ACK, and its other components stay as received.
            msh.messageType.messageCode = new ID_DataType("ACK", false);
            msh.messageType.messageStructure = new ID_DataType("ACK", false);
            msh.messageType.originalDataTypeText = "";
            msh.messageControlId = sourceMSH.messageControlId;
            msh.processingId = sourceMSH.processingId;
            // The version is fixed at 2.7 and the acknowledgment code at AA, regardless of the
            // incoming message.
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
