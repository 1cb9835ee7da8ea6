/*
 * Models a message of admission-style segments as typed segment properties and converts between
 * them and segment text. The constructors split raw text into segment lines and pass them to the
 * base class's MessageParser. The Parser override walks the lines after the header in one fixed
 * order, taking each optional or repeating segment type only where its three-letter code appears
 * next. MessageToString writes the same segments back in that order, and BuildACK derives an
 * acceptance acknowledgment from the stored header text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;
using HL7.Segments;


namespace HL7.Messages
{
    public class ADT_A12_Message : Message
    {
        /// <summary>
        /// Repeating segments (software, disability, observation) are arrays; the others are single
        /// segments, null when absent. After Parser runs, the arrays are set even when empty, never
        /// left null.
        /// </summary>
        private SFT_Segment[] _SoftwareSegment;

        public SFT_Segment[] softwareSegment { get { return _SoftwareSegment; } set { _SoftwareSegment = value; } }
        private UAC_Segment _UserAuthenticationCredential;

        public UAC_Segment userAuthenticationCredential { get { return _UserAuthenticationCredential; } set { _UserAuthenticationCredential = value; } }
        private EVN_Segment _EventType;

        public EVN_Segment eventType { get { return _EventType; } set { _EventType = value; } }
        private PID_Segment _PatientIdentification;

        public PID_Segment patientIdentification { get { return _PatientIdentification; } set { _PatientIdentification = value; } }
        private PD1_Segment _AdditionalDemographics;

        public PD1_Segment additionalDemographics { get { return _AdditionalDemographics; } set { _AdditionalDemographics = value; } }
        private PV1_Segment _PatientVisit;

        public PV1_Segment patientVisit { get { return _PatientVisit; } set { _PatientVisit = value; } }
        private PV2_Segment _PatientVisitAdditionalInfo;

        public PV2_Segment patientVisitAdditionalInfo { get { return _PatientVisitAdditionalInfo; } set { _PatientVisitAdditionalInfo = value; } }
        private DB1_Segment[] _DisabilityInformation;

        public DB1_Segment[] disabilityInformation { get { return _DisabilityInformation; } set { _DisabilityInformation = value; } }
        private OBX_Segment[] _ObservationResult;

        public OBX_Segment[] observationResult { get { return _ObservationResult; } set { _ObservationResult = value; } }


        public ADT_A12_Message() { }

        /// <summary>
        /// Splits on both CR and LF, so CRLF input yields empty entries between segments, which
        /// MessageParser drops before Substring(0, 3) is reached.
        /// </summary>
        public ADT_A12_Message(String message)
        {
            this.MessageParser(message.Split(new char[] { '\r', '\n' }));
        }

        public ADT_A12_Message(String[] message)
        {
            this.MessageParser(message);
        }

        protected override void Parser(String[] segments, char fieldSeperator, char[] encodingChars)
        {

            // Starts at 1 because entry 0 is the header segment, handled by the base class. A
            // message with only a header gets an empty code here, so nothing is read.
            int segmentIndex = 1;
            // The three-letter code of the next line decides each step; past the end of the array
            // the code becomes an empty string, which matches no branch, so no index beyond the
            // array is read.
            string segmentCode = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            //SFT
            List<SFT_Segment> softwareList = new List<SFT_Segment>();
            // Each repeating group loops while the same code continues; every read advances
            // segmentIndex and recomputes the code, so the next check always sees the line after
            // the last one consumed.
            while (segmentCode == "SFT")
            {
                softwareList.Add(new SFT_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
                segmentCode = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }
            //UAC
            if (segmentCode == "UAC")
            {
                // Codes are checked in a fixed order and never revisited: if a PID line comes
                // before an EVN line, the EVN check fails, PID is read, and the later EVN line,
                // along with every line after it, is left unparsed without error.
                this.userAuthenticationCredential = new UAC_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                segmentCode = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }
            //EVN
            if (segmentCode == "EVN")
            {
                this.eventType = new EVN_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                segmentCode = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }
            //PID
            if (segmentCode == "PID")
            {
                this.patientIdentification = new PID_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                segmentCode = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }
            //PD1
            if (segmentCode == "PD1")
            {
                this.additionalDemographics = new PD1_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                segmentCode = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }
            if (segmentCode == "PV1")
            {
                this.patientVisit = new PV1_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                segmentCode = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }
            if (segmentCode == "PV2")
            {
                this.patientVisitAdditionalInfo = new PV2_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                segmentCode = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }
            //DB1
            List<DB1_Segment> disabilitylist = new List<DB1_Segment>();
            while (segmentCode == "DB1")
            {
                disabilitylist.Add(new DB1_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
                segmentCode = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }
            //OBX
            List<OBX_Segment> observationlist = new List<OBX_Segment>();
            while (segmentCode == "OBX")
            {
                observationlist.Add(new OBX_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
                segmentCode = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }

            // Lists are turned into arrays only here, after the walk, so a message without such
            // segments gets empty arrays, which MessageToString skips through its Count check.
            this.softwareSegment = softwareList.ToArray();
            this.disabilityInformation = disabilitylist.ToArray();
            this.observationResult = observationlist.ToArray();
        }


        /// <summary>
        /// Every segment is written with a leading segment terminator rather than a trailing one,
        /// so the returned text begins with the terminator and includes no header line; segments
        /// appear in the same order Parser reads them.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder messageBuilder = new StringBuilder();
            StringBuilder sectionBuilder = new StringBuilder();
            char lineEnding = HL7Constants.SEGMENT_TERMINATOR_CR;
            //SFT
            if (softwareSegment != null && softwareSegment.Count() != 0)
            {
                foreach (var segment in softwareSegment)
                {
                    sectionBuilder.Append(lineEnding);
                    sectionBuilder.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                // sectionBuilder gathers one repeating group and is replaced after being copied,
                // so each group starts from an empty buffer; without the reset a later group would
                // repeat the text of an earlier one.
                messageBuilder.Append(sectionBuilder);
                sectionBuilder = new StringBuilder();
            }
            //UAC
            if (userAuthenticationCredential != null)
            {
                // Adding the terminator char to the segment string produces a string, the
                // terminator followed by the segment.
                messageBuilder.Append(lineEnding + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }
            //EVN
            if (eventType != null)
            {
                messageBuilder.Append(lineEnding + eventType.ToString(fieldSeperator, encodingChars));
            }
            //PID
            if (patientIdentification != null)
            {
                messageBuilder.Append(lineEnding + patientIdentification.ToString(fieldSeperator, encodingChars));
            }
            //PD1
            if (additionalDemographics != null)
            {
                messageBuilder.Append(lineEnding + additionalDemographics.ToString(fieldSeperator, encodingChars));
            }
            if (patientVisit != null)
            {
                messageBuilder.Append(lineEnding + patientVisit.ToString(fieldSeperator, encodingChars));
            }
            if (patientVisitAdditionalInfo != null)
            {
                messageBuilder.Append(lineEnding + patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));
            }
            //DB1
            if (disabilityInformation != null && disabilityInformation.Count() != 0)
            {
                foreach (var segment in disabilityInformation)
                {
                    sectionBuilder.Append(lineEnding);
                    sectionBuilder.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                messageBuilder.Append(sectionBuilder);
                sectionBuilder = new StringBuilder();
            }
            //OBX
            if (observationResult != null && observationResult.Count() != 0)
            {
                foreach (var segment in observationResult)
                {
                    sectionBuilder.Append(lineEnding);
                    sectionBuilder.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                messageBuilder.Append(sectionBuilder);
                sectionBuilder = new StringBuilder();
            }
            return messageBuilder.ToString();
        }


        protected override ACK_Message BuildACK()
        {
            ACK_Message ack = new ACK_Message();

            // Fields are taken from a header parsed anew from the stored original text rather than
            // from messageHeader, so the message type changed below belongs to that new parse.
            MSH_Segment tempMsh = new MSH_Segment(this.messageHeader.originalSegmentText);

            MSH_Segment mshSegment = new MSH_Segment();
            MSA_Segment msaSegment = new MSA_Segment();


            mshSegment.fieldSeparator = tempMsh.fieldSeparator;
            mshSegment.encodingCharacters = tempMsh.encodingCharacters;
            // Sending and receiving application and facility are swapped, which addresses the
            // acknowledgment back to the sender.
            mshSegment.sendingApplication = tempMsh.receivingApplication;
            mshSegment.receivingApplication = tempMsh.sendingApplication;
            mshSegment.sendingFacility = tempMsh.receivingFacility;
            mshSegment.receivingFacility = tempMsh.sendingFacility;
            // The timestamp is local time from DateTime.Now in the 14-digit yyyyMMddHHmmss form,
            // to the second, with no zone offset.
            mshSegment.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            mshSegment.messageType = tempMsh.messageType;
            // The received message type object is reused with its code and structure both set to
            // ACK, and its original text is emptied as well.
            mshSegment.messageType.messageCode = new ID_DataType("ACK", false);
            mshSegment.messageType.messageStructure = new ID_DataType("ACK", false);
            mshSegment.messageType.originalDataTypeText = "";
            // The header reuses the received control ID and the MSA below echoes it too, so the
            // acknowledgment carries the same ID in both places.
            mshSegment.messageControlId = tempMsh.messageControlId;
            mshSegment.processingId = tempMsh.processingId;
            // The version is fixed at 2.7 whatever version the received header carried.
            mshSegment.versionId = new VID_DataType("2.7", false);

            // AA is the HL7 application-accept code; this method never produces a reject or error
            // acknowledgment.
            msaSegment.acknowledgmentCode = new ID_DataType("AA", false);
            msaSegment.messageControlId = tempMsh.messageControlId;

            ack.messageHeader = mshSegment;
            ack.messageAcknowledgment = msaSegment;

            return ack;
        }
    }
}
