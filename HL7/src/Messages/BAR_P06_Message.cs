/*
 * Holds a BAR P06 message as a run of SFT segments, an optional UAC, an EVN and a list of patient
 * groups, and converts between that model and segment text. Parser moves one shared cursor through
 * the segment array from index 1 in that fixed order. It reads the first three characters of each
 * entry to decide which field it fills, and it stops filling once an entry fits none of the slots
 * still ahead. MessageToString writes the fields back in the same order. BuildACK answers with an
 * accept acknowledgment built from messageHeader, which is inherited from Message.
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

    // <summary> Represents a BAR_P06 Message object model. </summary> 
    // <doc:summary> A second method of transmission is Transaction (TRX) Control. In this instance, the Add POC 
    // Visit message is isolated and sent in its own transaction. The message is processed by the receiving 
    // application as a distinct transaction. </doc:summary> 
    public class BAR_P06_Message : Message
    {
        #region Segment Groups

        // <doc:segment name="SFT" usage="O" min="0" max="*" description="Software Segment"> </doc:segment> 
        #pragma warning disable 1591
        private global::HL7.Segments.SFT_Segment[] _softwareSegment;
        #pragma warning restore 1591        // <doc:segment name="SFT" usage="O" min="0" max="*" description="Software Segment"> </doc:segment> 
        /// <summary>
        /// Repeating SFT segments. Parser always assigns an array here, empty when no SFT follows
        /// MSH, so after parsing this is non-null unless a caller sets it to null.
        /// </summary>
        public global::HL7.Segments.SFT_Segment[] softwareSegment
        {
            get { return _softwareSegment ; }
            set
            {
                // No check is made, so null or an empty array is accepted, and MessageToString
                // then writes no SFT line.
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
            // Stays null when no UAC comes straight after the SFT run; MessageToString checks for
            // null before writing it.
            get { return _userAuthenticationCredential ; }
            set
            {
                _userAuthenticationCredential = value;
            }
        }
        // <doc:segment name="EVN" usage="R" min="1" max="1" description="Event Type"> </doc:segment> 
        #pragma warning disable 1591
        private global::HL7.Segments.EVN_Segment _eventType;
        #pragma warning restore 1591        // <doc:segment name="EVN" usage="R" min="1" max="1" description="Event Type"> </doc:segment> 
        public global::HL7.Segments.EVN_Segment eventType
        {
            // Filled only when EVN sits directly after SFT and UAC; a message without it still
            // parses and leaves this unset.
            get { return _eventType ; }
            set
            {
                _eventType = value;
            }
        }
        // <doc:structure usage="R" min="1" max="*" description="BAR_P06_PATIENT"> </doc:structure> 
        #pragma warning disable 1591
        private global::HL7.Structures.BAR_P06_PATIENT_Structure[] _patient;
        #pragma warning restore 1591        // <doc:structure usage="R" min="1" max="*" description="BAR_P06_PATIENT"> </doc:structure> 
        /// <summary>
        /// One element per patient group that Parser split off; each element is built from the run
        /// of lines gathered for that group.
        /// </summary>
        public global::HL7.Structures.BAR_P06_PATIENT_Structure[] patient
        {
            get { return _patient ; }
            set
            {
                // The count is not checked here, so an empty array is accepted and writes no
                // patient lines.
                _patient = value;
            }
        }
        #endregion
        #region Constructors
        /// <summary> Constructor. </summary> 
        public BAR_P06_Message()
        {
        }
        /// <summary> Constructor. </summary> 
        /// <param name="message"> Valid HL7 v2.7 pipe-delimited message string. </param> 
        public BAR_P06_Message( string message ) 
            { MessageParser(message.Split(new Char[]{(Char)0x0d, (Char)0x0a})); }
        /// <summary> Constructor. </summary> 
        /// <param name="message"> Message as an array of strings; each array entry represents a single message 
        /// segment. </param> 
        public BAR_P06_Message( string[] message )
            { MessageParser(message) ; }
        #endregion

        /// <summary>
        /// Each step tests the type at the cursor and advances only on a match. A segment that fits
        /// none of the remaining slots therefore leaves it and every later entry unread.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // i is the one cursor shared by every step below, so each step starts where the
            // previous one stopped.
            int i = 1; // Skip the first one (MSH_Segment).
            // This throws when the entry after MSH is under three characters long.
            string segmentType = i < segments.Length ? segments[i].Substring(0,3) : "";
            // Collects SFT segments; it is copied into softwareSegment only after all steps
            // finish.
            List<SFT_Segment> login_Item = new List<SFT_Segment>();
            List<STRU.BAR_P06_PATIENT_Structure> patient_Group = new List<STRU.BAR_P06_PATIENT_Structure>();
            // Each pass reads one SFT and refreshes segmentType, which becomes "" past the last
            // entry so that this loop and every later check fail.
            while (segmentType == "SFT")
            {
                login_Item.Add(new SFT_Segment(segments[i], fieldSeperator, encodingChars));
                i++;
                segmentType = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // At most one UAC is read at this point.
            if (segmentType == "UAC")
            {
                userAuthenticationCredential = new UAC_Segment(segments[i], fieldSeperator, encodingChars);
                i++;
                segmentType = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // <doc:segment name="EVN" usage="R" min="1" max="1" description="Event Type"> </doc:segment> 
            if (segmentType == "EVN")
            {
                // eventType is only assigned here, so on a fresh instance it stays null when EVN
                // is out of place or absent.
                eventType = new EVN_Segment(segments[i], fieldSeperator, encodingChars);
                i++;
                segmentType = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // Group membership is decided by the structure's Contains, so the segment types a
            // patient group may hold are defined in that type.
            if (STRU.BAR_P06_PATIENT_Structure.Contains(segmentType))
            {
                // Buffers the lines of the group currently being built.
                List<String> iEnumerator = new List<string>();
                while (STRU.BAR_P06_PATIENT_Structure.Contains(segmentType))
                {
                    // A start segment closes the previous group only when lines are buffered, so
                    // the first line always opens the first group. Trace with A as a start type
                    // and B a member of the sequence A B A: A is buffered, then B, the second A
                    // flushes [A, B], and that A is flushed after the loop, giving two groups.
                    if (STRU.BAR_P06_PATIENT_Structure.StartOfStructure(segmentType) && iEnumerator.Count > 0)
                    { patient_Group.Add(new STRU.BAR_P06_PATIENT_Structure(iEnumerator.ToArray(), fieldSeperator, encodingChars)); iEnumerator = new List<string>(); }
                    // Stores the current line and moves i on in one step.
                    iEnumerator.Add(segments[i++]);
                    // At the end of the array there is no next type to test, so the loop leaves
                    // through break.
                    if (i < segments.Length)
                        segmentType = segments[i].Substring(0, 3);
                    else
                    {
                        segmentType = "";
                        break;
                    }
                }
                // Flushes the last group; the buffer is never empty here because the loop adds a
                // line before it can exit.
                patient_Group.Add(new STRU.BAR_P06_PATIENT_Structure(iEnumerator.ToArray(), fieldSeperator, encodingChars));
            }
            // Both arrays are replaced after all steps, so they reflect only this parse.
            this.softwareSegment = login_Item.ToArray();
            this.patient = patient_Group.ToArray();
        }

        /// <summary>
        /// Writes the fields in the order Parser reads them, so the text can be read back the same
        /// way.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            var sb = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            var cr = HL7Constants.SEGMENT_TERMINATOR_CR;
            // temp holds one repeated block and is reset after it is copied; without the reset the
            // SFT text would be appended again with the patient block.
            if (softwareSegment != null && softwareSegment.Count() > 0)
            { foreach(var s in softwareSegment) { temp.Append(cr); temp.Append(s.ToString(fieldSeperator, encodingChars)); } sb.Append(temp); temp = new StringBuilder(); }
            // Each single segment gets cr in front, so the result starts with cr whenever any
            // segment is present.
            if (userAuthenticationCredential != null)
                sb.Append(cr + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            if (eventType != null)
                sb.Append(cr + eventType.ToString(fieldSeperator, encodingChars));
            // No cr is added before a patient group here, so any line breaks in that part come
            // only from each structure's ToString.
            if (patient != null && patient.Count() > 0)
            { foreach(var s in patient) { temp.Append(s.ToString(fieldSeperator, encodingChars)); } sb.Append(temp); temp = new StringBuilder(); }
            // Returns an empty string when every field is null or empty.
            return sb.ToString();
        }

        /// <summary>
        /// Every call yields an AA acknowledgment, whatever the parsed body holds.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            var ack = new ACK_Message();
            // The values copied below are read from a new MSH parsed from the header's original
            // text, not from messageHeader's own fields.
            var oldHeader = new MSH_Segment(messageHeader.originalSegmentText);
            var ackHeader = new MSH_Segment();
            var messageAck = new MSA_Segment();
            ackHeader.fieldSeparator = oldHeader.fieldSeparator;
            ackHeader.encodingCharacters = oldHeader.encodingCharacters;
            // Application and facility are swapped so the ACK is addressed back to the sender.
            ackHeader.sendingApplication = oldHeader.receivingApplication;
            ackHeader.receivingApplication = oldHeader.sendingApplication;
            ackHeader.sendingFacility = oldHeader.receivingFacility;
            ackHeader.receivingFacility = oldHeader.sendingFacility;
            // Local time from DateTime.Now in year-to-second form, 14 digits.
            ackHeader.dateTimeOfMessage = new DT.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            ackHeader.messageType = oldHeader.messageType;
            // Code and structure of the message type taken from the new parse are both overwritten
            // with ACK.
            ackHeader.messageType.messageCode = new DT.ID_DataType("ACK", false);
            ackHeader.messageType.messageStructure = new DT.ID_DataType("ACK", false);
            ackHeader.messageType.originalDataTypeText = "";
            // The control id goes into both the ACK header and MSA so that the receiver can match
            // the ACK to its message.
            ackHeader.messageControlId = oldHeader.messageControlId;
            ackHeader.processingId = oldHeader.processingId;
            // The version is set to 2.7 whatever version arrived.
            ackHeader.versionId = new DT.VID_DataType("2.7", false);
            // AA is written unconditionally; no path here produces an error or reject code.
            messageAck.acknowledgmentCode = new DT.ID_DataType("AA", false);
            messageAck.messageControlId = oldHeader.messageControlId;
            ack.messageHeader = ackHeader;
            ack.messageAcknowledgment = messageAck;
            return ack;
        }
    }
}
