/*
 * Reads the segments after the MSH header of an ADT A37 message into typed properties, writes them
 * back, and builds its acceptance acknowledgment. The body holds optional SFT, UAC and EVN
 * segments followed by two patient groups, each made of PID, PD1, PV1 and any number of DB1. Both
 * groups use the same segment types, so Parser assigns each segment to a group only by where its
 * single forward pass stands when it meets that segment. MessageToString writes the slots back in
 * the same order, and BuildACK answers from the stored header text.
 */
using HL7.Segments;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
namespace HL7.Messages
{
    public class ADT_A37_Message : Message
    {
        /// <summary>
        /// Single segments are plain references that stay null when absent. Repeating segments are
        /// arrays, which Parser leaves empty rather than null.
        /// </summary>
        SFT_Segment[] _softwareSegment;
        UAC_Segment _userAuthenticationCredential;
        EVN_Segment _eventType;
        PID_Segment _patient1Identification;
        /// <summary>
        /// additionalDemographics and disabilityInformation carry no suffix, yet Parser fills them
        /// as part of the first patient's group, together with patient1Identification and
        /// patient1Visit.
        /// </summary>
        PD1_Segment _additionalDemographics;
        PV1_Segment _patient1Visit;
        DB1_Segment[] _disabilityInformation;
        PID_Segment _patient2Identification;
        /// <summary>
        /// The suffix 1 here marks the second patient's group: Parser fills additionalDemographics1
        /// and disabilityInformation1 alongside patient2Identification and patient2Visit.
        /// </summary>
        PD1_Segment _additionalDemographics1;
        PV1_Segment _patient2Visit;
        DB1_Segment[] _disabilityInformation1;
        #region Properties...

        public SFT_Segment[] softwareSegment
        {
            get { return  _softwareSegment; }
            set { _softwareSegment = value; }
        }
        public UAC_Segment userAuthenticationCredential
        {
            get { return _userAuthenticationCredential; }
            set { _userAuthenticationCredential = value; }
        }
        public EVN_Segment eventType
        {
            get { return _eventType; }
            set { _eventType = value; }
        }
        public PID_Segment patient1Identification
        {
            get { return _patient1Identification; }
            set { _patient1Identification = value; }
        }
        public PD1_Segment additionalDemographics
        {
            get { return _additionalDemographics; }
            set { _additionalDemographics = value; }
        }
        public PV1_Segment patient1Visit
        {
            get { return _patient1Visit; }
            set { _patient1Visit = value; }
        }
        public DB1_Segment[] disabilityInformation
        {
            get { return _disabilityInformation; }
            set { _disabilityInformation = value; }
        }
        public PID_Segment patient2Identification
        {
            get { return _patient2Identification; }
            set { _patient2Identification = value; }
        }
        public PD1_Segment additionalDemographics1
        {
            get { return _additionalDemographics1; }
            set { _additionalDemographics1 = value; }
        }
        public PV1_Segment patient2Visit
        {
            get { return _patient2Visit; }
            set { _patient2Visit = value; }
        }
        public DB1_Segment[] disabilityInformation1
        {
            get { return _disabilityInformation1; }
            set { _disabilityInformation1 = value; }
        }
        #endregion
        /// <summary>
        /// Every segment is left null, so MessageToString returns an empty string until properties
        /// are assigned.
        /// </summary>
        public ADT_A37_Message()
        {
        }
        public ADT_A37_Message(string message)
        {
            // Splitting on both CR and LF turns a CR LF pair into an empty entry between them, which
            // MessageParser drops, so either line ending parses.
            MessageParser(message.Split(new char[2] { '\r', '\n' }));
        }
        /// <summary>
        /// The array is handed to MessageParser unchanged, so each entry must already be exactly
        /// one segment.
        /// </summary>
        public ADT_A37_Message(string[] message)
        {
            MessageParser(message);
        }
        /// <summary>
        /// Each slot takes the current entry only when its three-character type matches, then the
        /// cursor moves on. A non-matching type skips the slot and is offered to the next one. For
        /// example, with MSH, PID, PV1, PD1 the first group's PD1 check sees PV1 and skips, and PV1
        /// goes to patient1Visit. No DB1 or second PID follows, so the trailing PD1 is stored in
        /// additionalDemographics1, the second group's slot.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Parsing starts at index 1 because index 0 is taken to be the MSH header, which this
            // method never reads. With fewer than two entries, the type on the next line is empty
            // and nothing is read.
            int segCount = 1;
            // Every entry must be at least three characters long, or Substring throws. A blank
            // entry from splitting a CR LF pair (see the string constructor) is dropped by
            // MessageParser first.
            string segType = segCount < segments.Length ? segments[segCount].Substring(0, 3) : "";
            // Each group gets its own DB1 list, so the two DB1 runs stay apart even though their
            // segment type is the same.
            List<SFT_Segment> softwareSegmentCol = new List<SFT_Segment>();
            List<DB1_Segment> disabilityInformationCol = new List<DB1_Segment>();
            List<DB1_Segment> disabilityInformation1Col = new List<DB1_Segment>();
            // Consecutive SFT entries are all taken. The loop stops at the first other type, or
            // when the cursor reaches the end, where segType becomes empty.
            while (segType == "SFT")
            {
                softwareSegmentCol.Add(new SFT_Segment(segments[segCount++], fieldSeperator, encodingChars));
                segType = segCount < segments.Length ? segments[segCount].Substring(0, 3) : "";
            }
            if (segType == "UAC")
            {
                userAuthenticationCredential = new UAC_Segment(segments[segCount++], fieldSeperator, encodingChars);
                segType = segCount < segments.Length ? segments[segCount].Substring(0, 3) : "";
            }
            if (segType == "EVN")
            {
                eventType = new EVN_Segment(segments[segCount++], fieldSeperator, encodingChars);
                segType = segCount < segments.Length ? segments[segCount].Substring(0, 3) : "";
            }
            // The first PID met goes to the first patient. Any later PID can only reach the second
            // group's check.
            if (segType == "PID")
            {
                patient1Identification = new PID_Segment(segments[segCount++], fieldSeperator, encodingChars);
                segType = segCount < segments.Length ? segments[segCount].Substring(0, 3) : "";
            }
            if (segType == "PD1")
            {
                additionalDemographics = new PD1_Segment(segments[segCount++], fieldSeperator, encodingChars);
                segType = segCount < segments.Length ? segments[segCount].Substring(0, 3) : "";
            }
            if (segType == "PV1")
            {
                patient1Visit = new PV1_Segment(segments[segCount++], fieldSeperator, encodingChars);
                segType = segCount < segments.Length ? segments[segCount].Substring(0, 3) : "";
            }
            // This run ends at the first entry that is not DB1, and the second group's PID check
            // then looks at that entry.
            while (segType == "DB1")
            {
                disabilityInformationCol.Add(new DB1_Segment(segments[segCount++], fieldSeperator, encodingChars));
                segType = segCount < segments.Length ? segments[segCount].Substring(0, 3) : "";
            }
            // This second PID check is what splits the groups. With MSH, PID, PID the PD1, PV1 and
            // DB1 checks between them all see PID and skip, so the first PID is stored in
            // patient1Identification and the second here.
            if (segType == "PID")
            {
                patient2Identification = new PID_Segment(segments[segCount++], fieldSeperator, encodingChars);
                segType = segCount < segments.Length ? segments[segCount].Substring(0, 3) : "";
            }
            if (segType == "PD1")
            {
                additionalDemographics1 = new PD1_Segment(segments[segCount++], fieldSeperator, encodingChars);
                segType = segCount < segments.Length ? segments[segCount].Substring(0, 3) : "";
            }
            if (segType == "PV1")
            {
                patient2Visit = new PV1_Segment(segments[segCount++], fieldSeperator, encodingChars);
                segType = segCount < segments.Length ? segments[segCount].Substring(0, 3) : "";
            }
            // This is the last step: entries after the second DB1 run, such as a third PID, are
            // not read.
            while (segType == "DB1")
            {
                disabilityInformation1Col.Add(new DB1_Segment(segments[segCount++], fieldSeperator, encodingChars));
                segType = segCount < segments.Length ? segments[segCount].Substring(0, 3) : "";
            }
            // The arrays are assigned even when empty. A single-segment property is only assigned
            // when its type was matched.
            softwareSegment = softwareSegmentCol.ToArray();
            disabilityInformation = disabilityInformationCol.ToArray();
            disabilityInformation1 = disabilityInformation1Col.ToArray();
        }
        /// <summary>
        /// Each segment is preceded by a carriage return, so a non-empty result starts with CR and
        /// contains no header. The write order follows Parser's read order; a second-group segment
        /// written before the first group would be taken into the first group's slots when the text
        /// is parsed again.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder message = new StringBuilder();
            StringBuilder tempString = new StringBuilder();
            char segmentDelimiter = HL7Constants.SEGMENT_TERMINATOR_CR;

            // The null test must come first, because Enumerable.Count throws on null. An empty
            // array writes nothing.
            if (softwareSegment != null && softwareSegment.Count() != 0)
            { 
            foreach (SFT_Segment seg in softwareSegment)
                                {
                                    tempString.Append(segmentDelimiter);
                                    tempString.Append(seg.ToString(fieldSeperator, encodingChars));
                                }
                                message.Append(tempString);
                                // The reset keeps later groups from re-appending this text.
                                // Without it, the second DB1 block would repeat the first group's
                                // DB1 lines in front of its own.
                                tempString = new StringBuilder();
            }
            if (userAuthenticationCredential != null)
                                message.Append(segmentDelimiter + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            if (eventType != null)
                                message.Append(segmentDelimiter + eventType.ToString(fieldSeperator, encodingChars));
            if (patient1Identification != null)
                                message.Append(segmentDelimiter + patient1Identification.ToString(fieldSeperator, encodingChars));
            if (additionalDemographics != null)
                                message.Append(segmentDelimiter + additionalDemographics.ToString(fieldSeperator, encodingChars));
            if (patient1Visit != null)
                                message.Append(segmentDelimiter + patient1Visit.ToString(fieldSeperator, encodingChars));
            if (disabilityInformation != null && disabilityInformation.Count() != 0)
            { 
            foreach (DB1_Segment seg in disabilityInformation)
                                {
                                    tempString.Append(segmentDelimiter);
                                    tempString.Append(seg.ToString(fieldSeperator, encodingChars));
                                }
                                message.Append(tempString);
                                tempString = new StringBuilder();
            }
            // The second group starts only after the first group's DB1 block, which matches where
            // Parser looks for the second PID.
            if (patient2Identification != null)
                                message.Append(segmentDelimiter + patient2Identification.ToString(fieldSeperator, encodingChars));
            if (additionalDemographics1 != null)
                                message.Append(segmentDelimiter + additionalDemographics1.ToString(fieldSeperator, encodingChars));
            if (patient2Visit != null)
                                message.Append(segmentDelimiter + patient2Visit.ToString(fieldSeperator, encodingChars));
            if (disabilityInformation1 != null && disabilityInformation1.Count() != 0)
            { 
            foreach (DB1_Segment seg in disabilityInformation1)
                                {
                                    tempString.Append(segmentDelimiter);
                                    tempString.Append(seg.ToString(fieldSeperator, encodingChars));
                                }
                                message.Append(tempString);
                                tempString = new StringBuilder();
            }

            return message.ToString();
        }
        /// <summary>
        /// Builds an acknowledgment from the stored header text. Application and facility are
        /// swapped between sender and receiver, and the incoming control ID is repeated in both MSH
        /// and MSA.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ack = new ACK_Message();
            // The header is parsed again from originalSegmentText rather than read from
            // messageHeader's fields, so that text must be set on the received message.
            MSH_Segment msg = new MSH_Segment(messageHeader.originalSegmentText);
            MSH_Segment mshAck = new MSH_Segment();
            MSA_Segment maAck = new MSA_Segment();
            mshAck.fieldSeparator = msg.fieldSeparator;
            mshAck.encodingCharacters = msg.encodingCharacters;
            mshAck.sendingApplication = msg.receivingApplication;
            mshAck.receivingApplication = msg.sendingApplication;
            mshAck.sendingFacility = msg.receivingFacility;
            mshAck.receivingFacility = msg.sendingFacility;
            // The local clock is written as fourteen digits, from year down to second.
            mshAck.dateTimeOfMessage = new DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            mshAck.messageType = msg.messageType;
            // Only the code and structure components become ACK. The rest of the incoming message
            // type is carried over as read.
            mshAck.messageType.messageCode = new DataTypes.ID_DataType("ACK", false);
            mshAck.messageType.messageStructure = new DataTypes.ID_DataType("ACK", false);
            mshAck.messageType.originalDataTypeText = "";
            mshAck.messageControlId = msg.messageControlId;
            mshAck.processingId = msg.processingId;
            // The version is fixed at 2.7, regardless of the incoming header's version.
            mshAck.versionId = new DataTypes.VID_DataType("2.7", false);
            // AA is the only acknowledgment code this method ever sets.
            maAck.acknowledgmentCode = new DataTypes.ID_DataType("AA", false);
            maAck.messageControlId = msg.messageControlId;
            ack.messageHeader = mshAck;
            ack.messageAcknowledgment = maAck;
            
            return ack;
        }
    }
}
