/*
 * Holds an LSU U12 message as SFT segments, an optional UAC, an EQU, repeating EQP segments and an
 * optional ROL, and converts between that model and segment text. Parser advances one cursor from
 * index 1 through these five slots in fixed order, matching each entry by its first three
 * characters. An entry that fits none of the remaining slots ends the reading. MessageToString
 * writes the same slots back in the same order, each segment preceded by cr. BuildACK answers with
 * an accept acknowledgment built from the inherited messageHeader.
 */
namespace HL7.Messages
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    
    using HL7.Extensions;
    using HL7.Segments;

    using DT = HL7.DataTypes;
    using SEG = HL7.Segments;
    using TAB = HL7.Tables;
    using STRU = HL7.Structures;

    // <summary> Represents a LSU_U12 Message object model. </summary> 
    // <doc:summary status="Version 2.7, messagestructure LSU_U12, eventCode U12"> Various systems, including 
    // instruments, documents, and application media, can require maintenance when parameters and conditions within 
    // the equipment change. This message communicates equipment status changes. </doc:summary> 
    public class LSU_U12_Message : Message
    {
        #region Segment Groups

        // <doc:segment name="SFT" usage="O" min="0" max="*" description="Software Segment"> </doc:segment> 
        #pragma warning disable 1591
        private global::HL7.Segments.SFT_Segment[] _softwareSegment;
        #pragma warning restore 1591        // <doc:segment name="SFT" usage="O" min="0" max="*" description="Software Segment"> </doc:segment> 
        /// <summary>
        /// Parser always replaces this with an array, empty when no SFT line follows MSH.
        /// </summary>
        public global::HL7.Segments.SFT_Segment[] softwareSegment
        {
            get { return _softwareSegment ; }
            set
            {
                // Setting null or an empty array makes MessageToString skip the SFT block.
                _softwareSegment = value;
            }
        }
        // <doc:segment name="UAC" usage="O" min="0" max="1" description="User Authentication Credential Segment"> 
        // </doc:segment> 
        #pragma warning disable 1591
        private global::HL7.Segments.UAC_Segment _userAuthenticationCredential;
        #pragma warning restore 1591        // <doc:segment name="UAC" usage="O" min="0" max="1" description="User Authentication Credential Segment"> 
        // </doc:segment> 
        public global::HL7.Segments.UAC_Segment userAuthenticationCredential
        {
            // Null when no UAC follows the SFT run; MessageToString writes it only when set.
            get { return _userAuthenticationCredential ; }
            set
            {
                _userAuthenticationCredential = value;
            }
        }
        // <doc:segment name="EQU" usage="R" min="1" max="1" description="Equipment Detail Segment"> </doc:segment> 
        #pragma warning disable 1591
        private global::HL7.Segments.EQU_Segment _equipmentDetail;
        #pragma warning restore 1591        // <doc:segment name="EQU" usage="R" min="1" max="1" description="Equipment Detail Segment"> </doc:segment> 
        public global::HL7.Segments.EQU_Segment equipmentDetail
        {
            // Assigned only when EQU sits directly after SFT and UAC; otherwise it keeps its
            // current value, null on a new instance.
            get { return _equipmentDetail ; }
            set
            {
                // No check is made, and a null value removes the EQU line from MessageToString
                // output.
                _equipmentDetail = value;
            }
        }
        // <doc:segment name="EQP" usage="O" min="0" max="*" description="Equipment Log/Service Segment"> 
        // </doc:segment> 
        #pragma warning disable 1591
        private global::HL7.Segments.EQP_Segment[] _equipmentLogService;
        #pragma warning restore 1591        // <doc:segment name="EQP" usage="O" min="0" max="*" description="Equipment Log/Service Segment"> 
        // </doc:segment> 
        public global::HL7.Segments.EQP_Segment[] equipmentLogService
        {
            // Parser fills this with every consecutive EQP after EQU, as an empty array when there
            // are none.
            get { return _equipmentLogService ; }
            set
            {
                // Replacing the array changes how many EQP lines MessageToString writes; an empty
                // or null array writes none.
                _equipmentLogService = value;
            }
        }
        // <doc:segment name="ROL" usage="O" min="0" max="1" description="Role Segment"> </doc:segment> 
        #pragma warning disable 1591
        private global::HL7.Segments.ROL_Segment _roleDetail;
        #pragma warning restore 1591        // <doc:segment name="ROL" usage="O" min="0" max="1" description="Role Segment"> </doc:segment> 
        public global::HL7.Segments.ROL_Segment roleDetail
        {
            // Single ROL read after the EQP run; null when the next entry is anything else.
            get { return _roleDetail ; }
            set
            {
                // Null is accepted and drops the ROL line from the output.
                _roleDetail = value;
            }
        }
        #endregion
        #region Constructors
        /// <summary> Constructor. </summary> 
        public LSU_U12_Message()
        {
        }
        /// <summary> Constructor. </summary> 
        /// <param name="message"> Valid HL7 v2.7 pipe-delimited message string. </param> 
        public LSU_U12_Message( string message ) 
            { MessageParser(message.Split(new Char[]{(Char)0x0d, (Char)0x0a})); }
        /// <summary> Constructor. </summary> 
        /// <param name="message"> Message as an array of strings; each array entry represents a single message 
        /// segment. </param> 
        public LSU_U12_Message( string[] message )
            { MessageParser(message) ; }
        #endregion

        /// <summary>
        /// Reads SFT repeats, UAC, EQU, EQP repeats and ROL, in that order. Trace for MSH, SFT,
        /// EQU, EQP, EQP, ROL: the SFT is read at i=1, EQU at 2, the two EQP at 3 and 4, and ROL at
        /// 5. At i=6 the type becomes "", giving one software segment and two log entries.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // i is the single cursor that every step below advances.
            int i = 1; // Skip the first one (MSH_Segment).
            // This throws when the second entry is under three characters.
            string segmentType = i < segments.Length ? segments[i].Substring(0,3) : "";
            // Collects SFT segments; it is copied into softwareSegment at the end.
            List<SFT_Segment> login_Item = new List<SFT_Segment>();
            // Collects EQP segments; it is copied into equipmentLogService at the end.
            List<EQP_Segment> equipmentLogService_Item3 = new List<EQP_Segment>();
            // Each pass reads one SFT and refreshes segmentType, setting "" past the last entry so
            // this loop and all later checks fail.
            while (segmentType == "SFT")
            {
                login_Item.Add(new SFT_Segment(segments[i], fieldSeperator, encodingChars));
                i++;
                segmentType = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // At most one UAC is taken, and only directly after the SFT run.
            if (segmentType == "UAC")
            {
                userAuthenticationCredential = new UAC_Segment(segments[i], fieldSeperator, encodingChars);
                i++;
                segmentType = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // <doc:segment name="EQU" usage="R" min="1" max="1" description="Equipment Detail Segment"> 
            // </doc:segment> 
            if (segmentType == "EQU")
            {
                // An EQU anywhere but at this position is not read, and equipmentDetail then stays
                // unassigned.
                equipmentDetail = new EQU_Segment(segments[i], fieldSeperator, encodingChars);
                i++;
                segmentType = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // Reads EQP entries until a different type or the end of the array appears.
            while (segmentType == "EQP")
            {
                // Each EQP is parsed with the same separators taken from MSH as the other
                // segments.
                equipmentLogService_Item3.Add(new EQP_Segment(segments[i], fieldSeperator, encodingChars));
                i++;
                segmentType = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // ROL is the last slot, so anything after it, or any unmatched type earlier, remains
            // unread.
            if (segmentType == "ROL")
            {
                roleDetail = new ROL_Segment(segments[i], fieldSeperator, encodingChars);
                // segmentType is refreshed here like after every step, though no further check
                // follows.
                i++;
                segmentType = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // The arrays are assigned only after all steps, so both reflect this parse alone.
            this.softwareSegment = login_Item.ToArray();
            this.equipmentLogService = equipmentLogService_Item3.ToArray();
        }

        /// <summary>
        /// Writes SFT, UAC, EQU, EQP and ROL in Parser's order.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            var sb = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            var cr = HL7Constants.SEGMENT_TERMINATOR_CR;
            // temp holds one repeated block and is reset after copying, so the SFT text is not
            // written again with the EQP block that reuses it.
            if (softwareSegment != null && softwareSegment.Count() > 0)
            { foreach(var s in softwareSegment) { temp.Append(cr); temp.Append(s.ToString(fieldSeperator, encodingChars)); } sb.Append(temp); temp = new StringBuilder(); }
            // Each single segment gets cr in front, so the output starts with cr whenever any
            // segment is present.
            if (userAuthenticationCredential != null)
                sb.Append(cr + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            if (equipmentDetail != null)
                sb.Append(cr + equipmentDetail.ToString(fieldSeperator, encodingChars));
            // EQP lines are each prefixed by cr in the same way as SFT lines.
            if (equipmentLogService != null && equipmentLogService.Count() > 0)
            { foreach(var s in equipmentLogService) { temp.Append(cr); temp.Append(s.ToString(fieldSeperator, encodingChars)); } sb.Append(temp); temp = new StringBuilder(); }
            if (roleDetail != null)
                sb.Append(cr + roleDetail.ToString(fieldSeperator, encodingChars));
            // Empty string when every field is null or empty.
            return sb.ToString();
        }

        /// <summary>
        /// Builds an acknowledgment that always carries AA for the stored header.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            var ack = new ACK_Message();
            // The header values copied below come from a new MSH parsed from the original header
            // text, not from messageHeader's fields.
            var oldHeader = new MSH_Segment(messageHeader.originalSegmentText);
            var ackHeader = new MSH_Segment();
            var messageAck = new MSA_Segment();
            ackHeader.fieldSeparator = oldHeader.fieldSeparator;
            ackHeader.encodingCharacters = oldHeader.encodingCharacters;
            // Sender and receiver application and facility are swapped so the ACK goes back to
            // where the message came from.
            ackHeader.sendingApplication = oldHeader.receivingApplication;
            ackHeader.receivingApplication = oldHeader.sendingApplication;
            ackHeader.sendingFacility = oldHeader.receivingFacility;
            ackHeader.receivingFacility = oldHeader.sendingFacility;
            // Local-time stamp from DateTime.Now, formatted as 14 digits from year to second.
            ackHeader.dateTimeOfMessage = new DT.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            // The message type from the new parse is reused, and its code and structure are then
            // set to ACK.
            ackHeader.messageType = oldHeader.messageType;
            ackHeader.messageType.messageCode = new DT.ID_DataType("ACK", false);
            ackHeader.messageType.messageStructure = new DT.ID_DataType("ACK", false);
            ackHeader.messageType.originalDataTypeText = "";
            // The incoming control id is echoed in the header and in MSA so the reply can be
            // matched to its message.
            ackHeader.messageControlId = oldHeader.messageControlId;
            ackHeader.processingId = oldHeader.processingId;
            // Version is fixed at 2.7 whatever version came in.
            ackHeader.versionId = new DT.VID_DataType("2.7", false);
            // Acceptance code is set without any check of the parsed body.
            messageAck.acknowledgmentCode = new DT.ID_DataType("AA", false);
            messageAck.messageControlId = oldHeader.messageControlId;
            ack.messageHeader = ackHeader;
            ack.messageAcknowledgment = messageAck;
            return ack;
        }
    }
}
