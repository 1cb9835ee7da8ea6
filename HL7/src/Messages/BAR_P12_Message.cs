/*
 * Reads and writes an HL7 v2 message that holds, in this order, an SFT run, UAC, EVN, PID and PV1
 * segments, a DG1 run, a DRG segment, any number of procedure groups and an OBX segment, each of
 * them optional. The string constructors hand the raw segments to the inherited MessageParser. The
 * Parser override walks them from index 1 and gathers the procedure segments into
 * BAR_P12_PROCEDURE_Structure objects, using that class's Contains and StartOfStructure tests.
 * MessageToString writes the properties back in the order Parser reads them. BuildACK builds an
 * acceptance reply from the text of the stored header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.Structures;

namespace HL7.Messages
{
    #region Class: HL7Message BAR_P12_Message
    /// <summary>
    /// Update Diagnosis/Procedure (Patient Accounting Message Type)
    /// </summary>
    public class BAR_P12_Message : Message
    {
        #region members: HL7Message BAR_P12_Message
        SFT_Segment[] _softwareSegment = null;
        UAC_Segment _userAuthenticationCredential = null;
        EVN_Segment _eventType = null;
        PID_Segment _patientIdentification = null;
        PV1_Segment _patientVisit = null;
        DG1_Segment[] _diagnosis = null;
        DRG_Segment _diagnosisRelatedGroup = null;
        /// <summary>
        /// A single OBX is kept; Parser reads it after the procedure groups even though it is
        /// declared before them.
        /// </summary>
        OBX_Segment _observationResult = null;
        /// <summary>
        /// Each element holds one procedure group of consecutive segments, kept in the order the
        /// groups appeared.
        /// </summary>
        BAR_P12_PROCEDURE_Structure[] _procedure = null;
        #endregion

        #region properties: HL7Message BAR_P12_Message
        public SFT_Segment[] softwareSegment { get { return _softwareSegment; } set { _softwareSegment = value; } }
        public UAC_Segment userAuthenticationCredential { get { return _userAuthenticationCredential; } set { _userAuthenticationCredential = value; } }
        public EVN_Segment eventType { get { return _eventType; } set { _eventType = value; } }
        public PID_Segment patientIdentification { get { return _patientIdentification; } set { _patientIdentification = value; } }
        public PV1_Segment patientVisit { get { return _patientVisit; } set { _patientVisit = value; } }
        public DG1_Segment[] diagnosis { get { return _diagnosis; } set { _diagnosis = value; } }
        public DRG_Segment diagnosisRelatedGroup { get { return _diagnosisRelatedGroup; } set { _diagnosisRelatedGroup = value; } }
        public OBX_Segment observationResult { get { return _observationResult; } set { _observationResult = value; } }
        public BAR_P12_PROCEDURE_Structure[] procedure { get { return _procedure; } set { _procedure = value; } }
        #endregion

        #region constructors: HL7Message BAR_P12_Message
        /// <summary>
        /// Constructs a BAR_P12_Message with no values
        /// </summary>
        public BAR_P12_Message() { }

        /// <summary>
        /// Constructs a BAR_P12_Message using a string and assigns the seperators to their default values
        /// </summary>
        /// <param name="message">string containing the message with Segments terminated with a carriage return</param>
        public BAR_P12_Message(string message)
        {
            // Each '\r' and each '\n' is a break on its own, so "A\r\nB" splits into three
            // entries: "A", "" and "B".
            this.MessageParser(message.Split(new char[2] { '\r', '\n' }));
        }

        /// <summary>
        /// Constructs a BAR_P12_Message using a string array and assigns the seperators to their default values
        /// </summary>
        /// <param name="message">string[] containing all the segments of the message</param>
        public BAR_P12_Message(string[] message)
        {
            this.MessageParser(message);
        }
        #endregion

        #region protected methods: HL7Message BAR_P12_Message
        /// <summary>
        /// Actual parsing of message. Messages determine how segments are parsed
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Index 0, the header, is skipped. With no segment after it, nothing is read.
            int cursor = 1;
            // fourChar holds the first three characters of the segment at the cursor; each check
            // compares it, consumes the segment on a match and reloads it, or sets it to "" past
            // the end.
            string fourChar = cursor < segments.Length ? segments[cursor].Substring(0, 3) : "";

            List<SFT_Segment> SFT_lstSeg = new List<SFT_Segment>();
            List<DG1_Segment> DG1_lstSeg = new List<DG1_Segment>();
            List<BAR_P12_PROCEDURE_Structure> BAR_P12_PROCEDURE_lstStruct = new List<BAR_P12_PROCEDURE_Structure>();

            // Each check runs once in this fixed order and the cursor never moves back, so a
            // segment met after its own check has passed is never read by that check.
            while (fourChar == "SFT") { SFT_lstSeg.Add(new SFT_Segment(segments[cursor++], fieldSeperator, encodingChars)); fourChar = cursor < segments.Length ? segments[cursor].Substring(0, 3) : ""; }
            if (fourChar == "UAC") { userAuthenticationCredential = new UAC_Segment(segments[cursor++], fieldSeperator, encodingChars); fourChar = cursor < segments.Length ? segments[cursor].Substring(0, 3) : ""; }
            if (fourChar == "EVN") { eventType = new EVN_Segment(segments[cursor++], fieldSeperator, encodingChars); fourChar = cursor < segments.Length ? segments[cursor].Substring(0, 3) : ""; }
            if (fourChar == "PID") { patientIdentification = new PID_Segment(segments[cursor++], fieldSeperator, encodingChars); fourChar = cursor < segments.Length ? segments[cursor].Substring(0, 3) : ""; }
            if (fourChar == "PV1") { patientVisit = new PV1_Segment(segments[cursor++], fieldSeperator, encodingChars); fourChar = cursor < segments.Length ? segments[cursor].Substring(0, 3) : ""; }
            // Only consecutive DG1 segments are gathered, so the run stops at the first segment of
            // any other type.
            while (fourChar == "DG1") { DG1_lstSeg.Add(new DG1_Segment(segments[cursor++], fieldSeperator, encodingChars)); fourChar = cursor < segments.Length ? segments[cursor].Substring(0, 3) : ""; }
            if (fourChar == "DRG") { diagnosisRelatedGroup = new DRG_Segment(segments[cursor++], fieldSeperator, encodingChars); fourChar = cursor < segments.Length ? segments[cursor].Substring(0, 3) : ""; }

            // Contains decides which segment types belong to a procedure group; the outer test
            // stops an empty group from being added when no such segment follows.
            if (BAR_P12_PROCEDURE_Structure.Contains(fourChar))
            {
                List<string> segs = new List<string>();

                while (BAR_P12_PROCEDURE_Structure.Contains(fourChar))
                {
                    // A segment that StartOfStructure accepts closes the group gathered so far and
                    // opens a new one; the Count test stops an empty group on the first pass. With
                    // a start type S and a member type M, the run S M M S M yields two groups: S M
                    // M and S M.
                    if (BAR_P12_PROCEDURE_Structure.StartOfStructure(fourChar) && segs.Count > 0)
                    {
                        BAR_P12_PROCEDURE_lstStruct.Add(new BAR_P12_PROCEDURE_Structure(segs.ToArray(), fieldSeperator, encodingChars));
                        segs = new List<string>();
                    }

                    // The first segment of the run opens the first group even if StartOfStructure
                    // rejects it, since nothing is closed while segs is empty.
                    segs.Add(segments[cursor++]);

                    if (cursor < segments.Length)
                        fourChar = segments[cursor].Substring(0, 3);
                    else
                    {
                        // Clearing fourChar at the end of the array makes the OBX check below fail
                        // instead of indexing past the end.
                        fourChar = "";
                        break;
                    }
                }
                // The last group is never closed inside the loop, so it is added here; the loop
                // always adds at least one segment, so this group is never empty.
                BAR_P12_PROCEDURE_lstStruct.Add(new BAR_P12_PROCEDURE_Structure(segs.ToArray(), fieldSeperator, encodingChars));
            }

            // OBX is checked only after the procedure run, so an OBX that Contains accepts is
            // taken into a group instead.
            if (fourChar == "OBX") { observationResult = new OBX_Segment(segments[cursor++], fieldSeperator, encodingChars); fourChar = cursor < segments.Length ? segments[cursor].Substring(0, 3) : ""; }

            this.softwareSegment = SFT_lstSeg.ToArray();
            this.diagnosis = DG1_lstSeg.ToArray();
            // The arrays are assigned even when empty, which is why MessageToString tests Count as
            // well as null.
            this.procedure = BAR_P12_PROCEDURE_lstStruct.ToArray();
        }

        /// <summary>
        /// Generates a message string using the segments contained in the members of the class
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder returnMessage = new StringBuilder();
            StringBuilder tempMessage = new StringBuilder();
            // Each segment is written with the carriage return in front of it, so the result
            // starts with a terminator and ends without one; the header is not written here.
            char segmentSeparator = HL7Constants.SEGMENT_TERMINATOR_CR;

            if (softwareSegment != null && softwareSegment.Count() != 0) { foreach (SFT_Segment obj in softwareSegment) { tempMessage.Append(segmentSeparator); tempMessage.Append(obj.ToString(fieldSeperator, encodingChars)); } returnMessage.Append(tempMessage); tempMessage = new StringBuilder(); }
            if (userAuthenticationCredential != null) { returnMessage.Append(segmentSeparator + userAuthenticationCredential.ToString(fieldSeperator, encodingChars)); }
            if (eventType != null) { returnMessage.Append(segmentSeparator + eventType.ToString(fieldSeperator, encodingChars)); }
            if (patientIdentification != null) { returnMessage.Append(segmentSeparator + patientIdentification.ToString(fieldSeperator, encodingChars)); }
            if (patientVisit != null) { returnMessage.Append(segmentSeparator + patientVisit.ToString(fieldSeperator, encodingChars)); }
            if (diagnosis != null && diagnosis.Count() != 0) { foreach (DG1_Segment obj in diagnosis) { tempMessage.Append(segmentSeparator); tempMessage.Append(obj.ToString(fieldSeperator, encodingChars)); } returnMessage.Append(tempMessage); tempMessage = new StringBuilder(); }
            if (diagnosisRelatedGroup != null) { returnMessage.Append(segmentSeparator + diagnosisRelatedGroup.ToString(fieldSeperator, encodingChars)); }
            // Unlike the segment arrays, nothing is added before each structure here, so any
            // separators between its segments come from the structure's own ToString.
            if (procedure != null && procedure.Count() != 0) { foreach (BAR_P12_PROCEDURE_Structure obj in procedure) { tempMessage.Append(obj.ToString(fieldSeperator, encodingChars)); } returnMessage.Append(tempMessage); tempMessage = new StringBuilder(); }
            // OBX is written last, after the procedure groups, in the same order Parser reads it.
            if (observationResult != null) { returnMessage.Append(segmentSeparator + observationResult.ToString(fieldSeperator, encodingChars)); }

            return returnMessage.ToString();
        }

        /// <summary>
        /// Generate a ACK message based on the current message
        /// </summary>
        /// <returns>Returns a ACK object with default segments filled</returns>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ack = new ACK_Message();
            // A new header is built from the text the stored header was parsed from, and the reply
            // is filled field by field from that new object.
            MSH_Segment tempHeader = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment responseHeader = new MSH_Segment();
            MSA_Segment msaSeg = new MSA_Segment();

            responseHeader.fieldSeparator = tempHeader.fieldSeparator;
            responseHeader.encodingCharacters = tempHeader.encodingCharacters;
            // Sending and receiving application and facility are swapped, so the reply names the
            // original sender as its receiver.
            responseHeader.sendingApplication = tempHeader.receivingApplication;
            responseHeader.receivingApplication = tempHeader.sendingApplication;
            responseHeader.sendingFacility = tempHeader.receivingFacility;
            responseHeader.receivingFacility = tempHeader.sendingFacility;
            // Local time as fourteen digits: year, month, day, hour, minute, second.
            responseHeader.dateTimeOfMessage = new HL7.DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
            // The message type is taken from the rebuilt header; its code and structure are then
            // both set to ACK and its original text is cleared.
            responseHeader.messageType = tempHeader.messageType;
            responseHeader.messageType.messageCode = new HL7.DataTypes.ID_DataType("ACK");
            responseHeader.messageType.messageStructure = new HL7.DataTypes.ID_DataType("ACK");
            responseHeader.messageType.originalDataTypeText = "";
            responseHeader.messageControlId = tempHeader.messageControlId;
            responseHeader.processingId = tempHeader.processingId;
            // The version is always 2.7, whatever version the incoming header named.
            responseHeader.versionId = new HL7.DataTypes.VID_DataType("2.7");

            //Return message is ACK, so inform the receiver of such
            msaSeg.acknowledgmentCode = new HL7.DataTypes.ID_DataType("AA");
            // The MSA carries the sender's own control id, which lets the sender match this
            // acknowledgment to the message it answers.
            msaSeg.messageControlId = tempHeader.messageControlId;

            ack.messageHeader = responseHeader;
            // Only the header and MSA are set; no other segment of this message appears in the
            // reply.
            ack.messageAcknowledgment = msaSeg;

            return ack;
        }
        #endregion
    }
    #endregion
}
