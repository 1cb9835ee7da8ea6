/*
 * Holds an MFN M16 master file notification as typed fields: SFT repeats, UAC, the MFI segment and
 * repeating material item groups. Parser fills them from the segment array with one advancing
 * index, and MessageToString writes them back in the same order, so the two must change together.
 * BuildACK answers with an accept acknowledgment built from the header's original text.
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
    /// MFN_M16 - Master file notification (Event M16)
    /// </summary>
    public class MFN_M16_Message : Message
    {
        /// <summary>
        /// Software (varies). Also known as [SFT]. Cardinality is [0..1*]. IsRequired = false and IsRepeating = true.
        /// </summary>
        private SFT_Segment[] _software;
        public SFT_Segment[] software { get { return _software; } set { _software = value; } }
        /// <summary>
        /// User Authentication Credential (varies). Also known as [UAC]. Cardinality is [0..1]. IsRequired = false and IsRepeating = false.
        /// </summary>
        private UAC_Segment _userAuthenticationCredential;
        public UAC_Segment userAuthenticationCredential { get { return _userAuthenticationCredential; } set { _userAuthenticationCredential = value; } }
        /// <summary>
        /// Master File Identification (MFI). Also known as [MFI]. Cardinality is [1]. IsRequired = true and IsRepeating = false.
        /// </summary>
        private MFI_Segment _masterFileIdentification;
        public MFI_Segment masterFileIdentification { get { return _masterFileIdentification; } set { _masterFileIdentification = value; } }
        /// <summary>
        /// Parser fills this with one element per run of segments split off at a start segment of
        /// the group structure. It is an empty array when no such segment follows MFI.
        /// </summary>
        private MFN_M16_MATERIAL_ITEM_RECORD_Structure[] _materialItemRecord11;
        public MFN_M16_MATERIAL_ITEM_RECORD_Structure[] materialItemRecord11 { get { return _materialItemRecord11; } set { _materialItemRecord11 = value; } }
        public MFN_M16_Message() { }
        /// <summary>
        /// Splitting on both characters accepts CR, LF or CRLF breaks. A CRLF pair leaves an empty
        /// element between its two characters.
        /// </summary>
        public MFN_M16_Message(string message) { this.MessageParser(message.Split(new char[] { '\r', '\n' })); }
        public MFN_M16_Message(string[] message) { this.MessageParser(message); }
        #region Parser
        /// <summary>
        /// Index 0 is taken to be the MSH header and is skipped, so a header-only message reads
        /// nothing. Segments are matched in a fixed order: SFT repeats, then optional UAC and MFI,
        /// then the item groups. A segment that arrives out of that order is not matched and stops
        /// the parse, leaving later fields null.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Starts past the header at index 0. Each segment examined needs at least three
            // characters for Substring(0, 3), and past the end of the array the name is set to an
            // empty string rather than read out of range.
            int currentIndex = 1;
            string currentSegment = currentIndex < segments.Length ? segments[currentIndex].Substring(0, 3) : "";
            // The lists become arrays only at the end, so after a full parse the repeating fields
            // are empty arrays rather than null.
            List<SFT_Segment> tempSFT_Segment = new List<SFT_Segment>();
            List<MFN_M16_MATERIAL_ITEM_RECORD_Structure> tempMFN_M16_MATERIAL_ITEM_RECORD_Structure = new List<MFN_M16_MATERIAL_ITEM_RECORD_Structure>();
            #region Loop4.withStart
            while (currentSegment == "SFT")
            {
                tempSFT_Segment.Add(new SFT_Segment(segments[currentIndex++], fieldSeperator, encodingChars));
                currentSegment = (currentIndex < segments.Length) ? segments[currentIndex].Substring(0, 3) : "";
            }
            #endregion
            #region All Other Non Looping Segments
            if (currentSegment == "UAC")
            {
                userAuthenticationCredential = new UAC_Segment(segments[currentIndex++], fieldSeperator, encodingChars);
                currentSegment = (currentIndex < segments.Length) ? segments[currentIndex].Substring(0, 3) : "";
            }
            // MFI is read only when it is the current segment at this point. Otherwise the index
            // stays and the group check sees the same segment.
            if (currentSegment == "MFI")
            {
                masterFileIdentification = new MFI_Segment(segments[currentIndex++], fieldSeperator, encodingChars);
                currentSegment = (currentIndex < segments.Length) ? segments[currentIndex].Substring(0, 3) : "";
            }
            #endregion
            #region GroupStructure17
            if (MFN_M16_MATERIAL_ITEM_RECORD_Structure.Contains(currentSegment))
            {
                List<string> segmentList = new List<string>();
                #region LoopStructure.withEndContition
                // A start segment closes the current group only when the group already holds
                // segments. Example: start, member, member, start, member yields groups of three
                // and two, the second added after the loop.
                while ((MFN_M16_MATERIAL_ITEM_RECORD_Structure.Contains(currentSegment))) {
                    if ((MFN_M16_MATERIAL_ITEM_RECORD_Structure.StartOfStructure(currentSegment) && (segmentList.Count > 0))) {
                        tempMFN_M16_MATERIAL_ITEM_RECORD_Structure.Add(new MFN_M16_MATERIAL_ITEM_RECORD_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
                        // reset segment group
                        segmentList = new List<string>();
                    }
                    // keep adding segments
                    segmentList.Add(segments[currentIndex++]);
                    // At the end of the array the loop breaks instead of reading past it, and the
                    // last group is still added after the loop.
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
                tempMFN_M16_MATERIAL_ITEM_RECORD_Structure.Add(new MFN_M16_MATERIAL_ITEM_RECORD_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
            }
            #endregion
            // These are set only after every check has run, so an exception thrown while reading a
            // segment leaves them unchanged.
            software = tempSFT_Segment.ToArray();
            materialItemRecord11 = tempMFN_M16_MATERIAL_ITEM_RECORD_Structure.ToArray();
        }
        #endregion
        #region MessageToString
        /// <summary>
        /// Writes the body in Parser's order and skips null fields and empty arrays. Single and
        /// repeated segments get a leading '\r', so non-empty output starts with '\r'.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder message = new StringBuilder();
            StringBuilder segmentBuilder = new StringBuilder();
            char cr = '\r';
            if (software != null && software.Count() != 0)
            {
                foreach (SFT_Segment segment in software)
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
            if (masterFileIdentification != null)
            {
                message.Append(cr + masterFileIdentification.ToString(fieldSeperator, encodingChars));
            }
            if (materialItemRecord11 != null && materialItemRecord11.Count() != 0)
            {
                foreach (MFN_M16_MATERIAL_ITEM_RECORD_Structure segment in materialItemRecord11)
                {
                    // Groups are appended exactly as their ToString returns them, with no '\r'
                    // added here.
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
