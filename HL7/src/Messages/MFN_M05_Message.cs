/*
 * Holds an MFN M05 message as SFT segments, an optional UAC, an MFI and a list of location groups,
 * and converts between that model and segment text. Parser moves one cursor from index 1 through
 * these slots in fixed order, matching entries by their first three characters. It splits the
 * trailing run of group lines wherever the location structure reports a start segment.
 * MessageToString writes the slots back in the same order. BuildACK returns an accept
 * acknowledgment built from the inherited messageHeader.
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

    // <summary> Represents a MFN_M05 Message object model. </summary> 
    // <doc:summary status="Version 2.7, messagestructure MFN_M05, eventCode M05"> Usage: The message is used to 
    // send master file information by work unit. </doc:summary> 
    public class MFN_M05_Message : Message
    {
        #region Segment Groups

        // <doc:segment name="SFT" usage="O" min="0" max="*" description="Software Segment"> </doc:segment> 
        #pragma warning disable 1591
        private global::HL7.Segments.SFT_Segment[] _software;
        #pragma warning restore 1591        // <doc:segment name="SFT" usage="O" min="0" max="*" description="Software Segment"> </doc:segment> 
        /// <summary>
        /// Parser always assigns an array here, empty when no SFT follows MSH.
        /// </summary>
        public global::HL7.Segments.SFT_Segment[] software
        {
            get { return _software ; }
            set
            {
                // Null or empty is accepted, and MessageToString then writes no SFT line.
                _software = value;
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
            // Null unless a UAC sits directly after the SFT run.
            get { return _userAuthenticationCredential ; }
            set
            {
                _userAuthenticationCredential = value;
            }
        }
        // <doc:segment name="MFI" usage="R" min="1" max="1" description="Master file Identification Segment"> 
        // </doc:segment> 
        #pragma warning disable 1591
        private global::HL7.Segments.MFI_Segment _masterFileIdentification;
        #pragma warning restore 1591        // <doc:segment name="MFI" usage="R" min="1" max="1" description="Master file Identification Segment"> 
        // </doc:segment> 
        public global::HL7.Segments.MFI_Segment masterFileIdentification
        {
            // Set only when MFI comes directly after SFT and UAC; otherwise it keeps its current
            // value, null on a new instance.
            get { return _masterFileIdentification ; }
            set
            {
                // No check is made, and a null value leaves MFI out of MessageToString output.
                _masterFileIdentification = value;
            }
        }
        // <doc:structure usage="RE" min="0" max="*" description="MFN_M05_MF_LOCATION"> </doc:structure> 
        #pragma warning disable 1591
        private global::HL7.Structures.MFN_M05_MF_LOCATION_Structure[] _mfLocation;
        #pragma warning restore 1591        // <doc:structure usage="RE" min="0" max="*" description="MFN_M05_MF_LOCATION"> </doc:structure> 
        /// <summary>
        /// One element per location group that Parser split off; empty when no group line follows
        /// MFI.
        /// </summary>
        public global::HL7.Structures.MFN_M05_MF_LOCATION_Structure[] mfLocation
        {
            get { return _mfLocation ; }
            set
            {
                // The count is not checked, so an empty array is accepted and writes nothing for
                // this part.
                _mfLocation = value;
            }
        }
        #endregion
        #region Constructors
        /// <summary> Constructor. </summary> 
        public MFN_M05_Message()
        {
        }
        /// <summary> Constructor. </summary> 
        /// <param name="message"> Valid HL7 v2.7 pipe-delimited message string. </param> 
        public MFN_M05_Message( string message ) 
            { MessageParser(message.Split(new Char[]{(Char)0x0d, (Char)0x0a})); }
        /// <summary> Constructor. </summary> 
        /// <param name="message"> Message as an array of strings; each array entry represents a single message 
        /// segment. </param> 
        public MFN_M05_Message( string[] message )
            { MessageParser(message) ; }
        #endregion

        /// <summary>
        /// Each step checks the type at the cursor and advances only on a match. The first entry
        /// that fits no remaining slot ends reading, and everything from it onward is ignored.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // i is the cursor shared by all steps, so each step resumes where the previous one
            // stopped.
            int i = 1; // Skip the first one (MSH_Segment).
            // This throws when the entry after MSH is under three characters long.
            string segmentType = i < segments.Length ? segments[i].Substring(0,3) : "";
            // Collects SFT segments; it is copied into software when parsing ends.
            List<SFT_Segment> login_Item = new List<SFT_Segment>();
            List<STRU.MFN_M05_MF_LOCATION_Structure> mfLocation_Group = new List<STRU.MFN_M05_MF_LOCATION_Structure>();
            // Each pass reads one SFT and refreshes segmentType, which becomes "" past the end so
            // this loop and later checks fail.
            while (segmentType == "SFT")
            {
                login_Item.Add(new SFT_Segment(segments[i], fieldSeperator, encodingChars));
                i++;
                segmentType = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // At most one UAC is read here.
            if (segmentType == "UAC")
            {
                userAuthenticationCredential = new UAC_Segment(segments[i], fieldSeperator, encodingChars);
                i++;
                segmentType = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // <doc:segment name="MFI" usage="R" min="1" max="1" description="Master file Identification Segment"> 
            // </doc:segment> 
            if (segmentType == "MFI")
            {
                // masterFileIdentification is assigned only at this point in the order.
                masterFileIdentification = new MFI_Segment(segments[i], fieldSeperator, encodingChars);
                i++;
                segmentType = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // Which segment types belong to a location group is decided by the structure's
            // Contains.
            if (STRU.MFN_M05_MF_LOCATION_Structure.Contains(segmentType))
            {
                // Buffers the lines of the location group being built.
                List<String> iEnumerator = new List<string>();
                while (STRU.MFN_M05_MF_LOCATION_Structure.Contains(segmentType))
                {
                    // A start segment flushes the buffer only when it holds lines, so the first
                    // line always begins the first group. Trace for the group lines A B A B, with
                    // A as the start type: A and B are buffered, the second A flushes [A, B], and
                    // the remaining [A, B] is flushed after the loop, giving two groups.
                    if (STRU.MFN_M05_MF_LOCATION_Structure.StartOfStructure(segmentType) && iEnumerator.Count > 0)
                    { mfLocation_Group.Add(new STRU.MFN_M05_MF_LOCATION_Structure(iEnumerator.ToArray(), fieldSeperator, encodingChars)); iEnumerator = new List<string>(); }
                    // Stores the current line and advances i in one step.
                    iEnumerator.Add(segments[i++]);
                    // At the end of the array the loop exits through break, since no type is left
                    // to test.
                    if (i < segments.Length)
                        segmentType = segments[i].Substring(0, 3);
                    else
                    {
                        segmentType = "";
                        break;
                    }
                }
                // Flushes the final group; the buffer always holds at least one line here because
                // the loop adds one before it can exit.
                mfLocation_Group.Add(new STRU.MFN_M05_MF_LOCATION_Structure(iEnumerator.ToArray(), fieldSeperator, encodingChars));
            }
            // Arrays are set after all steps, so software and mfLocation hold this parse only.
            this.software = login_Item.ToArray();
            this.mfLocation = mfLocation_Group.ToArray();
        }

        /// <summary>
        /// Writes the slots in the same order Parser reads them.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            var sb = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            var cr = HL7Constants.SEGMENT_TERMINATOR_CR;
            // temp holds one repeated block and is reset after copying, so the SFT text is not
            // appended again with the location block.
            if (software != null && software.Count() > 0)
            { foreach(var s in software) { temp.Append(cr); temp.Append(s.ToString(fieldSeperator, encodingChars)); } sb.Append(temp); temp = new StringBuilder(); }
            // Single segments get cr in front, so the result begins with cr when any segment is
            // present.
            if (userAuthenticationCredential != null)
                sb.Append(cr + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            if (masterFileIdentification != null)
                sb.Append(cr + masterFileIdentification.ToString(fieldSeperator, encodingChars));
            // No cr is inserted before a location group, so any breaks in that part come only from
            // each structure's ToString.
            if (mfLocation != null && mfLocation.Count() > 0)
            { foreach(var s in mfLocation) { temp.Append(s.ToString(fieldSeperator, encodingChars)); } sb.Append(temp); temp = new StringBuilder(); }
            // Empty string when no field has content.
            return sb.ToString();
        }

        /// <summary>
        /// Every call produces an AA acknowledgment regardless of the parsed body.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            var ack = new ACK_Message();
            // The fields copied below are read from a new MSH parsed from the original header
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
            // Local time from DateTime.Now as a 14-digit year-to-second value.
            ackHeader.dateTimeOfMessage = new DT.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            // The message type from the new parse is reused, and its code and structure are then
            // replaced with ACK.
            ackHeader.messageType = oldHeader.messageType;
            ackHeader.messageType.messageCode = new DT.ID_DataType("ACK", false);
            ackHeader.messageType.messageStructure = new DT.ID_DataType("ACK", false);
            ackHeader.messageType.originalDataTypeText = "";
            // The same control id goes into the header and MSA so the receiver can pair the ACK
            // with its message.
            ackHeader.messageControlId = oldHeader.messageControlId;
            ackHeader.processingId = oldHeader.processingId;
            // Version is fixed at 2.7 regardless of the incoming one.
            ackHeader.versionId = new DT.VID_DataType("2.7", false);
            // AA is set with no path to any other acknowledgment code.
            messageAck.acknowledgmentCode = new DT.ID_DataType("AA", false);
            messageAck.messageControlId = oldHeader.messageControlId;
            ack.messageHeader = ackHeader;
            ack.messageAcknowledgment = messageAck;
            return ack;
        }
    }
}
