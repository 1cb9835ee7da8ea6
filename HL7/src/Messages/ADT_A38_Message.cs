/*
 * Models one HL7 ADT A38 message as typed segment objects, converting between pipe-delimited text
 * and those objects. The constructors hand the segment lines to the inherited MessageParser, and
 * Parser then walks the lines in a fixed order, filling single-segment fields and collecting
 * repeating segments into arrays. MessageToString writes the same segments back in that same
 * order, each one preceded by a carriage return. BuildACK creates an accept acknowledgement by
 * reading the stored header text of this message and swapping its sender and receiver.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using HL7.DataTypes;
using HL7.Segments;

namespace HL7.Messages
{
    /// <summary>
    /// Holds the segments that follow the header. Single segments are null when absent, while the
    /// repeating SFT, DB1, OBX and DG1 groups are arrays.
    /// </summary>
    public class ADT_A38_Message : Message
    {
        /// <summary>
        /// The four array fields are null until Parser runs or a caller sets them. After a parse
        /// they are always non-null, and an array is empty when that segment type was not found.
        /// </summary>
        private SFT_Segment[] _softwareSegment;
        private UAC_Segment _userAuthenticationCredential;
        private EVN_Segment _eventType;
        private PID_Segment _patientIdentification;
        private PD1_Segment _additionalDemographics;
        private PV1_Segment _patientVisit;
        private PV2_Segment _patientVisitAdditionalInfo;
        private DB1_Segment[] _disabilityInformation;
        private OBX_Segment[] _observationResult;
        private DG1_Segment[] _diagnosisInformation;
        private DRG_Segment _diagnosisRelatedGroup;

        /// <summary>
        /// Each property reads and writes its field directly, with no copying or validation, so a
        /// caller can replace any segment or array after parsing.
        /// </summary>
        public SFT_Segment[] softwareSegment
        {
            get { return this._softwareSegment; }
            set { this._softwareSegment = value; }
        }

        public UAC_Segment userAuthenticationCredential
        {
            get { return this._userAuthenticationCredential; }
            set { this._userAuthenticationCredential = value; }
        }

        public EVN_Segment eventType
        {
            get { return this._eventType; }
            set { this._eventType = value; }
        }

        public PID_Segment patientIdentification
        {
            get { return this._patientIdentification; }
            set { this._patientIdentification = value; }
        }

        public PD1_Segment additionalDemographics
        {
            get { return this._additionalDemographics; }
            set { this._additionalDemographics = value; }
        }

        public PV1_Segment patientVisit
        {
            get { return this._patientVisit; }
            set { this._patientVisit = value; }
        }

        public PV2_Segment patientVisitAdditionalInfo
        {
            get { return this._patientVisitAdditionalInfo; }
            set { this._patientVisitAdditionalInfo = value; }
        }

        public DB1_Segment[] disabilityInformation
        {
            get { return this._disabilityInformation; }
            set { this._disabilityInformation = value; }
        }

        public OBX_Segment[] observationResult
        {
            get { return this._observationResult; }
            set { this._observationResult = value; }
        }

        public DG1_Segment[] diagnosisInformation
        {
            get { return this._diagnosisInformation; }
            set { this._diagnosisInformation = value; }
        }

        public DRG_Segment diagnosisRelatedGroup
        {
            get { return this._diagnosisRelatedGroup; }
            set { this._diagnosisRelatedGroup = value; }
        }

        public ADT_A38_Message() : base()
        {
            return;
        }

        /// <summary>
        /// Splits on carriage return and on line feed, so lines ended by either character become
        /// separate entries in the array passed on.
        /// </summary>
        public ADT_A38_Message(string message) : this()
        {
            this.MessageParser(message.Split(new[] { '\r', '\n' }));
            return;
        }

        /// <summary>
        /// Takes lines that are already split, one segment per array entry, so no splitting is done
        /// here.
        /// </summary>
        public ADT_A38_Message(string[] message) : this()
        {
            this.MessageParser(message);
        }

        /// <summary>
        /// Reads segments in one fixed order: SFT*, UAC, EVN, PID, PD1, PV1, PV2, DB1*, OBX*, DG1*,
        /// DRG, where * marks a group that may repeat. Each step only looks at the current line, so
        /// a segment that appears out of this order stops the matching. That line and every line
        /// after it are left unread, and no error is raised.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Starts at index 1, so the first entry is never examined here. Each entry that is
            // reached must be at least three characters long, because its first three characters
            // are taken as the segment name before any comparison.
            int iPos = 1;
            // When the index passes the end of the array, the name becomes an empty string. No
            // branch matches an empty name, so every later step is skipped.
            string sSegment = iPos < segments.Length ? (segments[iPos]).Substring(0, 3) : "";

            List<SFT_Segment> oSFT = new List<SFT_Segment>();
            List<DB1_Segment> oDB1 = new List<DB1_Segment>();
            List<OBX_Segment> oOBX = new List<OBX_Segment>();
            List<DG1_Segment> oDG1 = new List<DG1_Segment>();

            // Consumes consecutive SFT lines. For example, with lines MSH, SFT, SFT, EVN the loop
            // runs twice, leaving iPos at 3 with the name set to EVN.
            while (sSegment == "SFT")
            {
                oSFT.Add(new SFT_Segment(segments[iPos++], fieldSeperator, encodingChars));
                sSegment = iPos < segments.Length ? (segments[iPos]).Substring(0, 3) : "";
            }

            // An optional segment takes at most one line. A second UAC directly after the first
            // would not match the EVN check that follows, so parsing would stop there.
            if (sSegment == "UAC")
            {
                this.userAuthenticationCredential = new UAC_Segment(segments[iPos++], fieldSeperator, encodingChars);
                sSegment = iPos < segments.Length ? (segments[iPos]).Substring(0, 3) : "";
            }

            if (sSegment == "EVN")
            {
                this.eventType = new EVN_Segment(segments[iPos++], fieldSeperator, encodingChars);
                sSegment = iPos < segments.Length ? (segments[iPos]).Substring(0, 3) : "";
            }

            if (sSegment == "PID")
            {
                this.patientIdentification = new PID_Segment(segments[iPos++], fieldSeperator, encodingChars);
                sSegment = iPos < segments.Length ? (segments[iPos]).Substring(0, 3) : "";
            }

            if (sSegment == "PD1")
            {
                this.additionalDemographics = new PD1_Segment(segments[iPos++], fieldSeperator, encodingChars);
                sSegment = iPos < segments.Length ? (segments[iPos]).Substring(0, 3) : "";
            }

            if (sSegment == "PV1")
            {
                this.patientVisit = new PV1_Segment(segments[iPos++], fieldSeperator, encodingChars);
                sSegment = iPos < segments.Length ? (segments[iPos]).Substring(0, 3) : "";
            }

            if (sSegment == "PV2")
            {
                this.patientVisitAdditionalInfo = new PV2_Segment(segments[iPos++], fieldSeperator, encodingChars);
                sSegment = iPos < segments.Length ? (segments[iPos]).Substring(0, 3) : "";
            }

            // DB1, OBX and DG1 are three separate runs, so one group must end before the next
            // begins. An OBX followed by another DB1 leaves that DB1 and the lines after it
            // unparsed.
            while (sSegment == "DB1")
            {
                oDB1.Add(new DB1_Segment(segments[iPos++], fieldSeperator, encodingChars));
                sSegment = iPos < segments.Length ? (segments[iPos]).Substring(0, 3) : "";
            }

            while (sSegment == "OBX")
            {
                oOBX.Add(new OBX_Segment(segments[iPos++], fieldSeperator, encodingChars));
                sSegment = iPos < segments.Length ? (segments[iPos]).Substring(0, 3) : "";
            }

            while (sSegment == "DG1")
            {
                oDG1.Add(new DG1_Segment(segments[iPos++], fieldSeperator, encodingChars));
                sSegment = iPos < segments.Length ? (segments[iPos]).Substring(0, 3) : "";
            }

            if (sSegment == "DRG")
            {
                this.diagnosisRelatedGroup = new DRG_Segment(segments[iPos++], fieldSeperator, encodingChars);
                sSegment = iPos < segments.Length ? (segments[iPos]).Substring(0, 3) : "";
            }

            // The arrays are stored only after all matching ends. A segment constructor that
            // throws partway through therefore leaves these four fields as they were before the
            // call.
            this.softwareSegment = oSFT.ToArray();
            this.disabilityInformation = oDB1.ToArray();
            this.observationResult = oOBX.ToArray();
            this.diagnosisInformation = oDG1.ToArray();
        }

        /// <summary>
        /// Produces only the segments after the header. Each segment is written as a carriage
        /// return followed by its text, so any non-empty result begins with that delimiter. For
        /// example, EVN and PID alone give CR EVN-text CR PID-text.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder ret = new StringBuilder();
            StringBuilder segmentText = new StringBuilder();
            char segmentDelimiter = HL7Constants.SEGMENT_TERMINATOR_CR;

            #region SFT - Software Segment
            // A null array and an empty array both write nothing. Count() here is the LINQ
            // extension applied to the array.
            if (this.softwareSegment != null && this.softwareSegment.Count() != 0)
            {
                foreach (SFT_Segment sft in this.softwareSegment)
                {
                    segmentText.Append(segmentDelimiter);
                    segmentText.Append(sft.ToString(fieldSeperator, encodingChars));
                }
                // The group is built in segmentText and copied into ret, then segmentText is
                // replaced with a new builder. Without that reset, the text of this group would be
                // appended a second time along with the next group.
                ret.Append(segmentText);
                segmentText = new StringBuilder();
            }
            #endregion

            #region UAC - User Authentication Credential Segment
            if (this.userAuthenticationCredential != null)
            {
                ret.Append(segmentDelimiter + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }
            #endregion

            #region EVN - Event Type Segment
            if (this.eventType != null)
            {
                ret.Append(segmentDelimiter + eventType.ToString(fieldSeperator, encodingChars));
            }
            #endregion

            #region PID - Patient Identification Segment
            if (this.patientIdentification != null)
            {
                ret.Append(segmentDelimiter + patientIdentification.ToString(fieldSeperator, encodingChars));
            }
            #endregion

            #region PD1 - Additional Demographics Segment
            if (this.additionalDemographics != null)
            {
                ret.Append(segmentDelimiter + additionalDemographics.ToString(fieldSeperator, encodingChars));
            }
            #endregion

            #region PV1 - Patient Visit Segment
            if (this.patientVisit != null)
            {
                ret.Append(segmentDelimiter + patientVisit.ToString(fieldSeperator, encodingChars));
            }
            #endregion

            #region PV2 - Patient Visit - Additional Information Segment
            if (this.patientVisitAdditionalInfo != null)
            {
                ret.Append(segmentDelimiter + patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));
            }
            #endregion

            #region DB1 - Disability Information Segments
            // Repeating groups are written in the same order Parser reads them, so parsing the
            // output again in Parser gives back the same grouping.
            if (this.disabilityInformation != null && this.disabilityInformation.Count() != 0)
            {
                foreach (DB1_Segment db1 in this.disabilityInformation)
                {
                    segmentText.Append(segmentDelimiter);
                    segmentText.Append(db1.ToString(fieldSeperator, encodingChars));
                }
                ret.Append(segmentText);
                segmentText = new StringBuilder();
            }
            #endregion

            #region OBX - Observation Result Segments
            if (this.observationResult != null && this.observationResult.Count() != 0)
            {
                foreach (OBX_Segment obx in this.observationResult)
                {
                    segmentText.Append(segmentDelimiter);
                    segmentText.Append(obx.ToString(fieldSeperator, encodingChars));
                }
                ret.Append(segmentText);
                segmentText = new StringBuilder();
            }
            #endregion

            #region DG1 - Diagnosis Information Segments
            if (this.diagnosisInformation != null && this.diagnosisInformation.Count() != 0)
            {
                foreach (DG1_Segment dg1 in this.diagnosisInformation)
                {
                    segmentText.Append(segmentDelimiter);
                    segmentText.Append(dg1.ToString(fieldSeperator, encodingChars));
                }
                ret.Append(segmentText);
                segmentText = new StringBuilder();
            }
            #endregion

            #region DRG - Diagnosis Related Group Segment
            if (this.diagnosisRelatedGroup != null)
            {
                ret.Append(segmentDelimiter + diagnosisRelatedGroup.ToString(fieldSeperator, encodingChars));
            }
            #endregion

            return ret.ToString();
        }

        /// <summary>
        /// Builds a new header by parsing messageHeader.originalSegmentText, so it needs this
        /// message to have been parsed from text or given that stored header. The inbound values
        /// are only read. Changes made to the message type happen on the freshly parsed copy, not
        /// on this.messageHeader.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ret = new ACK_Message();
            MSH_Segment inbound = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment msh1_MessageHeader = new MSH_Segment();
            MSA_Segment msa1_MessageAcknowledgment = new MSA_Segment();

            msh1_MessageHeader.fieldSeparator = inbound.fieldSeparator;
            msh1_MessageHeader.encodingCharacters = inbound.encodingCharacters;
            // Sending and receiving application and facility are swapped, so the acknowledgement
            // is addressed back to the sender of the inbound message.
            msh1_MessageHeader.sendingApplication = inbound.receivingApplication;
            msh1_MessageHeader.receivingApplication = inbound.sendingApplication;
            msh1_MessageHeader.sendingFacility = inbound.receivingFacility;
            msh1_MessageHeader.receivingFacility = inbound.sendingFacility;
            // Uses the local clock formatted as 14 digits: four-digit year, then month, day,
            // 24-hour hour, minute and second, each two digits.
            msh1_MessageHeader.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            // The inbound message type object is reused, and its code and structure are then both
            // overwritten with ACK.
            msh1_MessageHeader.messageType = inbound.messageType;
            msh1_MessageHeader.messageType.messageCode = new ID_DataType("ACK", false);
            msh1_MessageHeader.messageType.messageStructure = new ID_DataType("ACK", false);
            msh1_MessageHeader.messageType.originalDataTypeText = "";
            msh1_MessageHeader.messageControlId = inbound.messageControlId;
            msh1_MessageHeader.processingId = inbound.processingId;
            // The version is always 2.7, whatever version the inbound header carried.
            msh1_MessageHeader.versionId = new VID_DataType("2.7", false);

            // The acknowledgement code is always AA, and no content of this message is checked
            // before it is set.
            msa1_MessageAcknowledgment.acknowledgmentCode = new ID_DataType("AA", false);
            // Echoes the inbound control id so the original sender can match this acknowledgement
            // to its message. The same id is also placed in the new header above.
            msa1_MessageAcknowledgment.messageControlId = inbound.messageControlId;

            ret.messageHeader = msh1_MessageHeader;
            ret.messageAcknowledgment = msa1_MessageAcknowledgment;

            return ret;
        }
    }
}
