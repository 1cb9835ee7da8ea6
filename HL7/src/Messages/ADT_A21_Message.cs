/*
 * Reads the segments after the MSH header of an ADT A21 message into typed properties, writes them
 * back as text, and builds the acceptance acknowledgment that answers the message. The string and
 * string-array constructors pass the segments to MessageParser. Parser walks the segment strings
 * once, in a fixed slot order. It fills the single-segment properties and collects SFT, DB1 and
 * OBX runs into arrays. MessageToString writes the same slots back in the same order, and BuildACK
 * reads the stored header text to address the reply.
 */
using HL7.Segments;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
namespace HL7.Messages
{
    public class ADT_A21_Message : Message
    {
        /// <summary>
        /// A repeating group is held as an array and a single segment as a plain reference. A
        /// single-segment field stays null when its segment is absent from the parsed text.
        /// </summary>
        SFT_Segment[] _softwareSegment;
        UAC_Segment _userAuthenticationCredential;
        EVN_Segment _eventType;
        PID_Segment _patientIdentification;
        PD1_Segment _additionalDemographics;
        PV1_Segment _patientVisit;
        PV2_Segment _patientVisitAdditionalInfo;
        /// <summary>
        /// DB1 and OBX may each occur any number of times, including zero. After Parser runs, these
        /// two arrays and the SFT array are empty rather than null when no matching entries were
        /// found.
        /// </summary>
        DB1_Segment[] _disabilityInformation;
        OBX_Segment[] _observationResult;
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
        public PID_Segment patientIdentification
        {
            get { return _patientIdentification; }
            set { _patientIdentification = value; }
        }
        public PD1_Segment additionalDemographics
        {
            get { return _additionalDemographics; }
            set { _additionalDemographics = value; }
        }
        public PV1_Segment patientVisit
        {
            get { return _patientVisit; }
            set { _patientVisit = value; }
        }
        public PV2_Segment patientVisitAdditionalInfo
        {
            get { return _patientVisitAdditionalInfo; }
            set { _patientVisitAdditionalInfo = value; }
        }
        public DB1_Segment[] disabilityInformation
        {
            get { return _disabilityInformation; }
            set { _disabilityInformation = value; }
        }
        public OBX_Segment[] observationResult
        {
            get { return _observationResult; }
            set { _observationResult = value; }
        }
        #endregion
        /// <summary>
        /// Every segment stays null, so MessageToString on such an instance returns an empty string
        /// until properties are set.
        /// </summary>
        public ADT_A21_Message()
        {
        }
        public ADT_A21_Message(string message)
        {
            // A CR LF line ending produces empty entries, which MessageParser drops before
            // Substring(0, 3) is reached.
            MessageParser(message.Split(new char[2] { '\r', '\n' }));
        }
        /// <summary>
        /// The array is used as is, so each entry must already hold exactly one segment.
        /// </summary>
        public ADT_A21_Message(string[] message)
        {
            MessageParser(message);
        }
        /// <summary>
        /// Each step compares the current entry's three-character type with one slot. On a match
        /// the slot takes the entry, segCount advances, and the next type is read. A type that
        /// matches nothing falls through all later checks, and entries left after the last loop are
        /// not read. For example, with MSH, EVN, PV1, PID the PID and PD1 checks see PV1 and skip.
        /// PV1 is then read, and the trailing PID is never stored because its slot has already
        /// passed.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int segCount = 1;
            // Index 0 is taken to be MSH and is not read here. Every entry read must have three or
            // more characters.
            string segType = segCount < segments.Length ? segments[segCount].Substring(0, 3) : "";
            // Repeating segments are gathered in lists and turned into arrays only at the end,
            // because the count is not known until a run of matching types stops.
            List<SFT_Segment> softwareSegmentCol = new List<SFT_Segment>();
            List<DB1_Segment> disabilityInformationCol = new List<DB1_Segment>();
            List<OBX_Segment> observationResultCol = new List<OBX_Segment>();
            // A while loop rather than an if lets consecutive SFT entries all be taken. The run
            // ends at the first different type, or when segCount reaches the array length and
            // segType becomes empty.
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
            if (segType == "PID")
            {
                patientIdentification = new PID_Segment(segments[segCount++], fieldSeperator, encodingChars);
                segType = segCount < segments.Length ? segments[segCount].Substring(0, 3) : "";
            }
            if (segType == "PD1")
            {
                additionalDemographics = new PD1_Segment(segments[segCount++], fieldSeperator, encodingChars);
                segType = segCount < segments.Length ? segments[segCount].Substring(0, 3) : "";
            }
            if (segType == "PV1")
            {
                patientVisit = new PV1_Segment(segments[segCount++], fieldSeperator, encodingChars);
                segType = segCount < segments.Length ? segments[segCount].Substring(0, 3) : "";
            }
            if (segType == "PV2")
            {
                patientVisitAdditionalInfo = new PV2_Segment(segments[segCount++], fieldSeperator, encodingChars);
                segType = segCount < segments.Length ? segments[segCount].Substring(0, 3) : "";
            }
            while (segType == "DB1")
            {
                disabilityInformationCol.Add(new DB1_Segment(segments[segCount++], fieldSeperator, encodingChars));
                segType = segCount < segments.Length ? segments[segCount].Substring(0, 3) : "";
            }
            while (segType == "OBX")
            {
                observationResultCol.Add(new OBX_Segment(segments[segCount++], fieldSeperator, encodingChars));
                segType = segCount < segments.Length ? segments[segCount].Substring(0, 3) : "";
            }
            // The arrays are assigned even when empty. A single-segment property, by contrast, is
            // only assigned when its type was found.
            softwareSegment = softwareSegmentCol.ToArray();
            disabilityInformation = disabilityInformationCol.ToArray();
            observationResult = observationResultCol.ToArray();
        }
        /// <summary>
        /// Each segment is written with a carriage return in front and nothing after the last one,
        /// so a non-empty result starts with CR and holds only the segments after the header. Slots
        /// are written in the order Parser reads them, so segments Parser accepted come back out in
        /// the order they were read.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder message = new StringBuilder();
            StringBuilder tempString = new StringBuilder();
            char segmentDelimiter = HL7Constants.SEGMENT_TERMINATOR_CR;

            // The null check must come first, because Enumerable.Count throws on a null source. An
            // empty array writes nothing.
            if (softwareSegment != null && softwareSegment.Count() != 0)
            { 
            foreach (SFT_Segment seg in softwareSegment)
                                {
                                    tempString.Append(segmentDelimiter);
                                    tempString.Append(seg.ToString(fieldSeperator, encodingChars));
                                }
                                message.Append(tempString);
                                // tempString is reset after each group. Without the reset, the DB1
                                // block would append the SFT text again: two SFT entries and one
                                // DB1 would emit the SFT pair twice.
                                tempString = new StringBuilder();
            }
            // A null single segment adds neither its delimiter nor any text, so an absent segment
            // leaves no blank line.
            if (userAuthenticationCredential != null)
                                message.Append(segmentDelimiter + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            if (eventType != null)
                                message.Append(segmentDelimiter + eventType.ToString(fieldSeperator, encodingChars));
            if (patientIdentification != null)
                                message.Append(segmentDelimiter + patientIdentification.ToString(fieldSeperator, encodingChars));
            if (additionalDemographics != null)
                                message.Append(segmentDelimiter + additionalDemographics.ToString(fieldSeperator, encodingChars));
            if (patientVisit != null)
                                message.Append(segmentDelimiter + patientVisit.ToString(fieldSeperator, encodingChars));
            if (patientVisitAdditionalInfo != null)
                                message.Append(segmentDelimiter + patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));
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
            if (observationResult != null && observationResult.Count() != 0)
            { 
            foreach (OBX_Segment seg in observationResult)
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
        /// Builds an acknowledgment from the header's original text. The application and facility
        /// pairs are swapped, and the incoming control ID is echoed in both MSH and MSA.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ack = new ACK_Message();
            // The header is parsed again from messageHeader.originalSegmentText, so this method
            // relies on that text being present on the received message.
            MSH_Segment msg = new MSH_Segment(messageHeader.originalSegmentText);
            MSH_Segment mshAck = new MSH_Segment();
            MSA_Segment maAck = new MSA_Segment();
            mshAck.fieldSeparator = msg.fieldSeparator;
            mshAck.encodingCharacters = msg.encodingCharacters;
            mshAck.sendingApplication = msg.receivingApplication;
            mshAck.receivingApplication = msg.sendingApplication;
            mshAck.sendingFacility = msg.receivingFacility;
            mshAck.receivingFacility = msg.sendingFacility;
            // The timestamp is the local clock in a 14-digit year-to-second form.
            mshAck.dateTimeOfMessage = new DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            mshAck.messageType = msg.messageType;
            // Only messageCode and messageStructure are replaced with ACK. Other parts of the
            // incoming message type are kept as read.
            mshAck.messageType.messageCode = new DataTypes.ID_DataType("ACK", false);
            mshAck.messageType.messageStructure = new DataTypes.ID_DataType("ACK", false);
            mshAck.messageType.originalDataTypeText = "";
            mshAck.messageControlId = msg.messageControlId;
            mshAck.processingId = msg.processingId;
            // The version is fixed at 2.7, whatever version the incoming header carried.
            mshAck.versionId = new DataTypes.VID_DataType("2.7", false);
            // The code is always AA. No path in this method produces any other acknowledgment
            // code.
            maAck.acknowledgmentCode = new DataTypes.ID_DataType("AA", false);
            maAck.messageControlId = msg.messageControlId;
            ack.messageHeader = mshAck;
            ack.messageAcknowledgment = maAck;
            
            return ack;
        }
    }
}
