namespace HL7.Messages {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using HL7.Segments;
    using HL7.Structures;
    using HL7.DataTypes;

    /// <summary>
    /// An instance of an HL7 TCU_U10 message..
    /// <para>The test configuration (TCU) message is sent from an instrument to a laboratory information ssytem or the reference lab in order to transfer configuration details of test methods.</para>
    /// </summary>
    public class TCU_U10_Message : Message {
        #region Data Elements
        private SFT_Segment[] m_SoftwareSegment;
        private UAC_Segment m_UserAuthenticationCredential;
        private EQU_Segment m_EquipmentDetail;
        private ROL_Segment m_RoleDetail;
        private TCU_U10_TEST_CONFIGURATION_Structure[] m_TestConfiguration;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the SoftwareSegment data element.
        /// </summary>
        public SFT_Segment[] softwareSegment {
            get { return this.m_SoftwareSegment; }
            set { this.m_SoftwareSegment = value; }
        }

        /// <summary>
        /// Gets or sets the UserAuthenticationCredential data element.
        /// </summary>
        public UAC_Segment userAuthenticationCredential {
            get { return this.m_UserAuthenticationCredential; }
            set { this.m_UserAuthenticationCredential = value; }
        }

        /// <summary>
        /// Gets or sets the EquipmentDetail data element.
        /// </summary>
        public EQU_Segment equipmentDetail {
            get { return this.m_EquipmentDetail; }
            set { this.m_EquipmentDetail = value; }
        }

        /// <summary>
        /// Gets or sets the RoleDetail data element.
        /// </summary>
        public ROL_Segment roleDetail {
            get { return this.m_RoleDetail; }
            set { this.m_RoleDetail = value; }
        }

        /// <summary>
        /// Gets or sets the TestConfiguration data element.
        /// </summary>
        public TCU_U10_TEST_CONFIGURATION_Structure[] testConfiguration {
            get { return this.m_TestConfiguration; }
            set { this.m_TestConfiguration = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="TCU_U10_Message"/> class.
        /// </summary>
        public TCU_U10_Message() {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TCU_U10_Message"/> class.
        /// </summary>
        public TCU_U10_Message(string message) {
            // Splits on both CR and LF, so either line ending gives one array entry per segment.
            this.MessageParser(message.Split(new char[] { '\r', '\n' }));
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TCU_U10_Message"/> class.
        /// </summary>
        public TCU_U10_Message(string[] message) {
            this.MessageParser(message);
        }
        #endregion

        #region Parsers and Encoders
        /// <summary>
        /// Parses the specified segments using the field seperator and the encoding characters to create an HL7 TCU_U10 message.
        /// </summary>
        /// <param name="segments">Array of strings representing the message. Each string should represent a single segment.</param>
        /// <param name="fieldSeperator">The field seperator.</param>
        /// <param name="encodingChars">The encoding chars.</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
            // Starts at 1 because segments[0] is passed over here. Every later read of the segment
            // type takes the first three characters, so each segment read needs at least three
            // characters.
            int segPos = 1;
            //////////////////////
            // Handling Segment #1: [0..*] SFT

            // Initialize the Segment Type string
            string segmentTypeString = segPos < segments.Length ? segments[segPos].Substring(0, 3) : "";

            // Create the new List<SFT_Segment>
            List<SFT_Segment> _softwareSegment = new List<SFT_Segment>();
            // [0..*] loop for SFT Segment
            while (segmentTypeString == "SFT") {
                _softwareSegment.Add(new SFT_Segment(segments[segPos++], fieldSeperator, encodingChars));
                // Past the end of the array the type becomes "", which matches no segment name, so
                // every later optional block is skipped.
                segmentTypeString = segPos < segments.Length ? segments[segPos].Substring(0, 3) : "";
            }
            //////////////////////
            // Handling Segment #2: [0..1] UAC

            // If this optional segment is found, then process it
            if (segmentTypeString == "UAC") {
                userAuthenticationCredential = new UAC_Segment(segments[segPos++], fieldSeperator, encodingChars);
                // Advance to the next segment
                segmentTypeString = segPos < segments.Length ? segments[segPos].Substring(0, 3) : "";
            }
            //////////////////////
            // Handling Segment #3: [0..1] EQU

            // If this optional segment is found, then process it
            if (segmentTypeString == "EQU") {
                equipmentDetail = new EQU_Segment(segments[segPos++], fieldSeperator, encodingChars);
                // Advance to the next segment
                segmentTypeString = segPos < segments.Length ? segments[segPos].Substring(0, 3) : "";
            }
            //////////////////////
            // Handling Structure #1: [0..*] TEST_CONFIGURATION

            List<TCU_U10_TEST_CONFIGURATION_Structure> _testConfiguration = new List<TCU_U10_TEST_CONFIGURATION_Structure>();

            // See if any of the segments in this structure are here
            if (TCU_U10_TEST_CONFIGURATION_Structure.Contains(segmentTypeString)) {
                // Buffers the raw lines of the TEST_CONFIGURATION group now being read, until a
                // new group starts.
                List<String> tmpStrList = new List<string>();
                // Now, loop until we hit a segment that is not in this structure
                while (TCU_U10_TEST_CONFIGURATION_Structure.Contains(segmentTypeString)) {
                    // A segment that can start a group, seen while lines are already buffered,
                    // closes the current group. So each repeat holds one start segment and the
                    // segments after it.
                    if (TCU_U10_TEST_CONFIGURATION_Structure.StartOfStructure(segmentTypeString) && tmpStrList.Count > 0) {
                        _testConfiguration.Add(new TCU_U10_TEST_CONFIGURATION_Structure(tmpStrList.ToArray(), fieldSeperator, encodingChars));
                        tmpStrList = new List<string>();
                    }
                    tmpStrList.Add(segments[segPos++]);
                    // Advance to the next segment
                    if (segPos < segments.Length) {
                        segmentTypeString = segments[segPos].Substring(0, 3);
                    } else {
                        segmentTypeString = "";
                        // Ends the loop at the end of the input so segments[segPos] is never read
                        // out of range.
                        break;
                    }
                }
                // The last buffered group has no following start segment to close it, so it is
                // added here. The enclosing Contains check means at least one line is in the
                // buffer.
                _testConfiguration.Add(new TCU_U10_TEST_CONFIGURATION_Structure(tmpStrList.ToArray(), fieldSeperator, encodingChars));
            }
            //////////////////////
            // Handling Segment #4: [0..1] ROL

            // If this optional segment is found, then process it
            if (segmentTypeString == "ROL") {
                roleDetail = new ROL_Segment(segments[segPos++], fieldSeperator, encodingChars);
                // Advance to the next segment
                segmentTypeString = segPos < segments.Length ? segments[segPos].Substring(0, 3) : "";
            }

            // Both arrays are set even when empty, so after a parse they are never null.
            this.softwareSegment = _softwareSegment.ToArray();
            this.testConfiguration = _testConfiguration.ToArray();
        }
        /// <summary>
        /// Encodes this message using the given field seperator character and encoding characters. Returns a string 
        /// that represents a single HL7 TCU_U10 message. Each segment is seperated by a carriage return character (\r).  
        /// </summary>
        /// <param name="fieldSeperator">The field seperator.</param>
        /// <param name="encodingChars">The encoding chars.</param>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars) {
            StringBuilder completeMessage = new StringBuilder();
            StringBuilder msgSB = new StringBuilder();
            // Each segment written below starts with a carriage return rather than ending with
            // one, so the result has no trailing CR.
            char cr = HL7Constants.SEGMENT_TERMINATOR_CR;

            if (this.softwareSegment != null && this.softwareSegment.Count() != 0) {
                foreach (SFT_Segment softwareSegmentItem in this.softwareSegment) {
                    msgSB.Append(cr);
                    msgSB.Append(softwareSegmentItem.ToString(fieldSeperator, encodingChars));
                }
                completeMessage.Append(msgSB);
                msgSB = new StringBuilder();
            }

            if (this.userAuthenticationCredential != null) {
                completeMessage.Append(cr + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }

            if (this.equipmentDetail != null) {
                completeMessage.Append(cr + this.equipmentDetail.ToString(fieldSeperator, encodingChars));
            }

            if (this.testConfiguration != null && this.testConfiguration.Count() != 0) {

                foreach (TCU_U10_TEST_CONFIGURATION_Structure testConfigurationItem in this.testConfiguration) {
                    // No CR is added here, so each test-configuration structure's own text has to
                    // supply the separator before its segments.
                    msgSB.Append(testConfigurationItem.ToString(fieldSeperator, encodingChars));
                }
                completeMessage.Append(msgSB);
                msgSB = new StringBuilder();
            }

            if (this.roleDetail != null) {
                completeMessage.Append(cr + this.roleDetail.ToString(fieldSeperator, encodingChars));
            }

            return completeMessage.ToString();
        }
        /// <summary>
        /// Builds the ACK.
        /// </summary>
        protected override ACK_Message BuildACK() {
            ACK_Message ackMessage = new ACK_Message();
            // The header is parsed again from its original text, so changing
            // replyHeader.messageType below does not change this message's own header.
            MSH_Segment replyHeader = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment localHeader = new MSH_Segment();
            MSA_Segment msaSegment = new MSA_Segment();

            localHeader.fieldSeparator = replyHeader.fieldSeparator;
            localHeader.encodingCharacters = replyHeader.encodingCharacters;

            // Sender and receiver, for both application and facility, are swapped so the ACK goes
            // back to whoever sent the message.
            localHeader.sendingApplication = replyHeader.receivingApplication;
            localHeader.receivingApplication = replyHeader.sendingApplication;
            localHeader.sendingFacility = replyHeader.receivingFacility;
            localHeader.receivingFacility = replyHeader.sendingFacility;
            // 14 digits, year down to seconds, in local time with no time zone offset.
            localHeader.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);

            // The message type object is reused, and only its code and structure are set to ACK.
            // Clearing the original text means the type is written from these fields.
            localHeader.messageType = replyHeader.messageType;
            localHeader.messageType.messageCode = new ID_DataType("ACK", false);
            localHeader.messageType.messageStructure = new ID_DataType("ACK", false);
            localHeader.messageType.originalDataTypeText = "";

            // MSH and MSA both carry the incoming control id, which lets the sender match this ACK
            // to its message.
            localHeader.messageControlId = replyHeader.messageControlId;
            localHeader.processingId = replyHeader.processingId;
            // The ACK always declares version 2.7, whatever version the incoming message carried.
            localHeader.versionId = new VID_DataType("2.7", false);

            // The code is always "AA". Nothing in the message's content changes the reply.
            msaSegment.acknowledgmentCode = new ID_DataType("AA", false);
            msaSegment.messageControlId = replyHeader.messageControlId;

            ackMessage.messageHeader = localHeader;
            ackMessage.messageAcknowledgment = msaSegment;

            return ackMessage;
        }
        #endregion
    }
}
