/*
 * Models three HL7 message types as subclasses of Message that turn raw segment strings into typed
 * segment objects and back into text. In each class, Parser walks the segment array once, starting
 * at index 1, and expects segments in a fixed order. It gathers repeating segments into lists and
 * groups runs of related segments into structure objects, then stores both as arrays at the end.
 * MessageToString writes the parsed parts back in the same order. BuildACK answers any instance
 * with an accept acknowledgment built from a fresh parse of its header text. The three classes
 * share no state and differ only in which segments and groups they expect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.Structures;

namespace HL7.Messages
{
    /// <summary>
    /// SSR_U04
    /// </summary>
    public class SSR_U04_Message : Message
    {
        /// <summary>
        /// Parsed parts of an SSR_U04 message, in the order Parser reads and MessageToString writes
        /// them. With the parameterless constructor every field stays null. After Parser runs, the
        /// two array fields are non-null, though possibly empty, while each single-segment field
        /// stays null when its segment was absent.
        /// </summary>
        private SFT_Segment[] _softwareSegment;
        private UAC_Segment _userAuthenticationCredential;
        private EQU_Segment _equipmentDetail;
        private ROL_Segment _roleDetail;
        /// <summary>
        /// Each element wraps one run of raw segments that
        /// SSR_U04_SPECIMEN_CONTAINER_Structure.Contains accepts, split wherever StartOfStructure
        /// reports the start of a new structure.
        /// </summary>
        private SSR_U04_SPECIMEN_CONTAINER_Structure[] _specimenContainer;

        #region Properties
        public SFT_Segment[] softwareSegment
        {
            get { return _softwareSegment; }
            set { _softwareSegment = value; }
        }
        public UAC_Segment userAuthenticationCredential
        {
            get { return _userAuthenticationCredential; }
            set { _userAuthenticationCredential = value; }
        }
        public EQU_Segment equipmentDetail
        {
            get { return _equipmentDetail; }
            set { _equipmentDetail = value; }
        }
        public ROL_Segment roleDetail
        {
            get { return _roleDetail; }
            set { _roleDetail = value; }
        }
        public SSR_U04_SPECIMEN_CONTAINER_Structure[] specimenContainer
        {
            get { return _specimenContainer; }
            set { _specimenContainer = value; }
        }

        #endregion Properties

        #region Constructors
        /// <summary>
        /// Leaves every part null; MessageToString skips null parts, so an instance made this way
        /// yields empty text.
        /// </summary>
        public SSR_U04_Message()
            : base()
        {
        }

        /// <summary>
        /// Splits on carriage return and line feed alike, so either character ends a segment, then
        /// passes the pieces to the base MessageParser.
        /// </summary>
        public SSR_U04_Message(string message)
        {
            this.MessageParser(message.Split(new char[] {'\r','\n' }));
        }

        /// <summary>
        /// Takes segments that are already split; each entry must hold one whole segment string.
        /// </summary>
        public SSR_U04_Message(string[] message)
        {
            this.MessageParser(message);
        }

        #endregion Constructors

        #region Overrides
        /// <summary>
        /// Parses segment strings into objects
        /// </summary>
        /// <param name="segments">Segments of message</param>
        /// <param name="fieldSeperator">Field seperator char for message</param>
        /// <param name="encodingChars">4 encoding chars for message</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Index 0 is never read here, so parsing begins with the second segment. Every segment
            // the walk reaches must be at least three characters long, because its first three
            // characters are taken as the segment ID and Substring throws on shorter text.
            int i = 1;
            string currentSegment = i < segments.Length ? segments[i].Substring(0,3) : "";
            List<SFT_Segment> softwareSegmentList = new List<SFT_Segment>();
            List<SSR_U04_SPECIMEN_CONTAINER_Structure> specimenContainerList = new List<SSR_U04_SPECIMEN_CONTAINER_Structure>();

            // Segments are accepted only in this order: repeated SFT, an optional UAC, an optional
            // EQU, the specimen-container group, then an optional ROL. Each step advances i and
            // reloads currentSegment, which becomes an empty ID once the array is used up. A
            // segment that arrives out of order ends the matching, and it and all later segments
            // stay unparsed without any error being raised.
            while (currentSegment == "SFT")
            {
                softwareSegmentList.Add(new SFT_Segment(segments[i++], fieldSeperator, encodingChars));
                currentSegment = (i >= segments.Length ? "" : segments[i].Substring(0, 3));
            }
            // At most one UAC is read. Its value overwrites whatever the property held before.
            if (currentSegment == "UAC")
            {
                this.userAuthenticationCredential = new UAC_Segment(segments[i++], fieldSeperator, encodingChars);
                currentSegment = (i >= segments.Length ? "" : segments[i].Substring(0, 3));
            }
            if (currentSegment == "EQU")
            {
                this.equipmentDetail = new EQU_Segment(segments[i++], fieldSeperator, encodingChars);
                currentSegment = (i >= segments.Length ? "" : segments[i].Substring(0, 3));
            }

            // The outer check guarantees that at least one segment goes into structSegments, so
            // the flush after the loop never builds an empty structure.
            if (SSR_U04_SPECIMEN_CONTAINER_Structure.Contains(currentSegment))
            {
                List<string> structSegments = new List<string>();
                while (SSR_U04_SPECIMEN_CONTAINER_Structure.Contains(currentSegment))
                {
                    // A segment that starts a new structure closes the one being collected, but
                    // only if something has been collected. Example: for IDs A, B, A, B, where A
                    // starts a structure, the first A is added without a flush. When the second A
                    // arrives the list holds A, B, which becomes the first structure. The final
                    // flush builds the second structure from A, B.
                    if (SSR_U04_SPECIMEN_CONTAINER_Structure.StartOfStructure(currentSegment) && structSegments.Count > 0)
                    {
                        specimenContainerList.Add(new SSR_U04_SPECIMEN_CONTAINER_Structure(structSegments.ToArray(), fieldSeperator, encodingChars));
                        structSegments = new List<string>();
                    }

                    structSegments.Add(segments[i++]);
                    // At the end of the array the loop exits through break with an empty ID,
                    // without asking Contains about it, so the ROL check below cannot match.
                    if (i < segments.Length)
                        currentSegment = segments[i].Substring(0, 3);
                    else
                    {
                        currentSegment = "";
                        break;
                    }
                }
                // Flushes the last collected run, which the in-loop flush never handles because
                // that flush fires only when a following start segment arrives.
                specimenContainerList.Add(new SSR_U04_SPECIMEN_CONTAINER_Structure(structSegments.ToArray(), fieldSeperator, encodingChars));
            }
            if (currentSegment == "ROL")
            {
                this.roleDetail = new ROL_Segment(segments[i++], fieldSeperator, encodingChars);
                currentSegment = (i >= segments.Length ? "" : segments[i].Substring(0, 3));
            }

            // Arrays are assigned only after the walk, so they replace any earlier values even
            // when the lists are empty.
            this.softwareSegment = softwareSegmentList.ToArray();
            this.specimenContainer = specimenContainerList.ToArray();
        }

        /// <summary>
        /// Returns a string representation of this message
        /// </summary>
        /// <param name="fieldSeperator">Message field seperator char</param>
        /// <param name="encodingChars">Message encoding chars</param>
        /// <returns>String representation of the message</returns>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            // Every segment is written with a leading carriage return and nothing after it, so the
            // text starts with a delimiter and ends without one. The message header is not written
            // here. structValueText gathers a repeating block before it is copied in, and is
            // replaced afterwards so the next block starts empty.
            StringBuilder messageStringBuilder = new StringBuilder();
            StringBuilder structValueText = new StringBuilder();
            char segmentDelim = HL7Constants.SEGMENT_TERMINATOR_CR;

            // Count() is the LINQ extension and equals Length for an array; a null or empty array
            // writes nothing.
            if (this.softwareSegment != null && this.softwareSegment.Count() != 0)
            {
                foreach (var segment in this.softwareSegment)
                {
                    structValueText.Append(segmentDelim);
                    structValueText.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                messageStringBuilder.Append(structValueText);
                structValueText = new StringBuilder();
            }

            // Single segments follow the same order as Parser, each written only when set.
            if (this.userAuthenticationCredential != null)
                messageStringBuilder.Append(segmentDelim + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            if (this.equipmentDetail != null)
                messageStringBuilder.Append(segmentDelim + this.equipmentDetail.ToString(fieldSeperator, encodingChars));

            // No delimiter is added before each structure here, so any separation between them
            // comes from the structure's own ToString.
            if (this.specimenContainer != null && this.specimenContainer.Count() != 0)
            {
                foreach (var segment in this.specimenContainer)
                {
                    structValueText.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                messageStringBuilder.Append(structValueText);
                structValueText = new StringBuilder();
            }

            // ROL is written last, matching its place as the final check in Parser.
            if (this.roleDetail != null)
                messageStringBuilder.Append(segmentDelim + this.roleDetail.ToString(fieldSeperator, encodingChars));

            return messageStringBuilder.ToString();
        }

        /// <summary>
        /// Builds an ACK message for this message
        /// </summary>
        /// <returns>ACK message</returns>
        protected override ACK_Message BuildACK()
        {
            // The incoming header is parsed again from its original text, so the edits below,
            // including those made through messageType, act on a new object rather than on this
            // message's header.
            ACK_Message retVal = new ACK_Message();
            MSH_Segment incommingMsh = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment messageHeader = new MSH_Segment();
            MSA_Segment messageAcknowledgment = new MSA_Segment();

            // Separators and encoding characters are copied so the reply uses the same delimiters.
            // Application and facility are swapped, sending for receiving, so the reply is
            // addressed back to the sender.
            messageHeader.fieldSeparator = incommingMsh.fieldSeparator;
            messageHeader.encodingCharacters = incommingMsh.encodingCharacters;
            messageHeader.sendingApplication = incommingMsh.receivingApplication;
            messageHeader.receivingApplication = incommingMsh.sendingApplication;
            messageHeader.sendingFacility = incommingMsh.receivingFacility;
            messageHeader.receivingFacility = incommingMsh.sendingFacility;
            // The timestamp comes from the local clock as fourteen digits, from the four-digit
            // year down to seconds, with no time zone offset.
            messageHeader.dateTimeOfMessage = new HL7.DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
            // The incoming message type object is reused. Both its code and structure are set to
            // ACK, and its original text is emptied.
            messageHeader.messageType = incommingMsh.messageType;
            messageHeader.messageType.messageCode = new HL7.DataTypes.ID_DataType("ACK");
            messageHeader.messageType.messageStructure = new HL7.DataTypes.ID_DataType("ACK");
            messageHeader.messageType.originalDataTypeText = "";
            // The same control ID goes into the header and into MSA, so the receiver can pair this
            // reply with the message it answers.
            messageHeader.messageControlId = incommingMsh.messageControlId;
            messageHeader.processingId = incommingMsh.processingId;
            // The version is fixed at 2.7 whatever the incoming header says. The acknowledgment
            // code is always AA, and no path here produces a reject or error code.
            messageHeader.versionId = new HL7.DataTypes.VID_DataType("2.7");
            messageAcknowledgment.acknowledgmentCode = new HL7.DataTypes.ID_DataType("AA");
            messageAcknowledgment.messageControlId = incommingMsh.messageControlId;

            retVal.messageHeader = messageHeader;
            retVal.messageAcknowledgment = messageAcknowledgment;

            return retVal;
        }
        #endregion Overrides
    }

    /// <summary>
    /// SLR_S28
    /// </summary>
    public class SLR_S28_Message : Message
    {
        /// <summary>
        /// Parts of an SLR_S28 message. The null rules match SSR_U04: the arrays are non-null after
        /// Parser runs, and the UAC field stays null when that segment is absent.
        /// </summary>
        private SFT_Segment[] _software;
        private UAC_Segment _userAuthenticationCredentialSegment;
        private SLT_Segment[] _sterilizationLot;

        #region Properties
        public SFT_Segment[] software
        {
            get { return _software; }
            set { _software = value; }
        }
        public UAC_Segment userAuthenticationCredentialSegment
        {
            get { return _userAuthenticationCredentialSegment; }
            set { _userAuthenticationCredentialSegment = value; }
        }
        public SLT_Segment[] sterilizationLot
        {
            get { return _sterilizationLot; }
            set { _sterilizationLot = value; }
        }

        #endregion Properties

        #region Constructors
        public SLR_S28_Message()
            : base()
        {
        }

        /// <summary>
        /// Splits on carriage return and line feed alike before calling the base MessageParser.
        /// </summary>
        public SLR_S28_Message(string message)
        {
            this.MessageParser(message.Split(new char[] {'\r','\n' }));
        }

        /// <summary>
        /// Takes segments that are already split, one whole segment string per entry.
        /// </summary>
        public SLR_S28_Message(string[] message)
        {
            this.MessageParser(message);
        }

        #endregion Constructors

        #region Overrides
        /// <summary>
        /// Parses segment strings into objects
        /// </summary>
        /// <param name="segments">Segments of message</param>
        /// <param name="fieldSeperator">Field seperator char for message</param>
        /// <param name="encodingChars">4 encoding chars for message</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Uses the same walk as SSR_U04 but without a group: repeated SFT, an optional UAC,
            // then repeated SLT. Example: for MSH, SLT, UAC, the SFT loop and the UAC check find
            // SLT, the SLT loop takes it and stops at UAC, and the trailing UAC is left unread.
            int i = 1;
            string currentSegment = i < segments.Length ? segments[i].Substring(0,3) : "";
            List<SFT_Segment> softwareList = new List<SFT_Segment>();
            List<SLT_Segment> sterilizationLotList = new List<SLT_Segment>();

            while (currentSegment == "SFT")
            {
                softwareList.Add(new SFT_Segment(segments[i++], fieldSeperator, encodingChars));
                currentSegment = (i >= segments.Length ? "" : segments[i].Substring(0, 3));
            }
            if (currentSegment == "UAC")
            {
                this.userAuthenticationCredentialSegment = new UAC_Segment(segments[i++], fieldSeperator, encodingChars);
                currentSegment = (i >= segments.Length ? "" : segments[i].Substring(0, 3));
            }

            // The SLT loop is the last step, so any segment after the final SLT is ignored.
            while (currentSegment == "SLT")
            {
                sterilizationLotList.Add(new SLT_Segment(segments[i++], fieldSeperator, encodingChars));
                currentSegment = (i >= segments.Length ? "" : segments[i].Substring(0, 3));
            }

            // Both arrays are set even when empty, so later code sees zero-length arrays rather
            // than null.
            this.software = softwareList.ToArray();
            this.sterilizationLot = sterilizationLotList.ToArray();
        }

        /// <summary>
        /// Returns a string representation of this message
        /// </summary>
        /// <param name="fieldSeperator">Message field seperator char</param>
        /// <param name="encodingChars">Message encoding chars</param>
        /// <returns>String representation of the message</returns>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            // Both blocks here are lists of plain segments rather than structures, so each entry
            // gets its own leading carriage return.
            StringBuilder messageStringBuilder = new StringBuilder();
            StringBuilder structValueText = new StringBuilder();
            char segmentDelim = HL7Constants.SEGMENT_TERMINATOR_CR;

            if (this.software != null && this.software.Count() != 0)
            {
                foreach (var segment in this.software)
                {
                    structValueText.Append(segmentDelim);
                    structValueText.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                messageStringBuilder.Append(structValueText);
                structValueText = new StringBuilder();
            }

            if (this.userAuthenticationCredentialSegment != null)
                messageStringBuilder.Append(segmentDelim + this.userAuthenticationCredentialSegment.ToString(fieldSeperator, encodingChars));

            // SLT comes last in the output, just as in Parser.
            if (this.sterilizationLot != null && this.sterilizationLot.Count() != 0)
            {
                foreach (var segment in this.sterilizationLot)
                {
                    structValueText.Append(segmentDelim);
                    structValueText.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                messageStringBuilder.Append(structValueText);
                structValueText = new StringBuilder();
            }

            return messageStringBuilder.ToString();
        }

        /// <summary>
        /// Builds an ACK message for this message
        /// </summary>
        /// <returns>ACK message</returns>
        protected override ACK_Message BuildACK()
        {
            // Builds the same acknowledgment as SSR_U04: swapped endpoints, the echoed control ID,
            // version fixed at 2.7 and code AA.
            ACK_Message retVal = new ACK_Message();
            // Parses the header text again so that the messageType edits below do not reach this
            // message's header.
            MSH_Segment incommingMsh = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment messageHeader = new MSH_Segment();
            MSA_Segment messageAcknowledgment = new MSA_Segment();

            messageHeader.fieldSeparator = incommingMsh.fieldSeparator;
            messageHeader.encodingCharacters = incommingMsh.encodingCharacters;
            messageHeader.sendingApplication = incommingMsh.receivingApplication;
            messageHeader.receivingApplication = incommingMsh.sendingApplication;
            messageHeader.sendingFacility = incommingMsh.receivingFacility;
            messageHeader.receivingFacility = incommingMsh.sendingFacility;
            // Uses the local clock, formatted year through seconds as fourteen digits.
            messageHeader.dateTimeOfMessage = new HL7.DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
            messageHeader.messageType = incommingMsh.messageType;
            messageHeader.messageType.messageCode = new HL7.DataTypes.ID_DataType("ACK");
            messageHeader.messageType.messageStructure = new HL7.DataTypes.ID_DataType("ACK");
            messageHeader.messageType.originalDataTypeText = "";
            messageHeader.messageControlId = incommingMsh.messageControlId;
            messageHeader.processingId = incommingMsh.processingId;
            // The version and the AA code do not depend on the incoming message.
            messageHeader.versionId = new HL7.DataTypes.VID_DataType("2.7");
            messageAcknowledgment.acknowledgmentCode = new HL7.DataTypes.ID_DataType("AA");
            messageAcknowledgment.messageControlId = incommingMsh.messageControlId;

            retVal.messageHeader = messageHeader;
            retVal.messageAcknowledgment = messageAcknowledgment;

            return retVal;
        }
        #endregion Overrides
    }

    /// <summary>
    /// RSP_K22
    /// </summary>
    public class RSP_K22_Message : Message
    {
        /// <summary>
        /// Parts of an RSP_K22 message. Both arrays are non-null after Parser runs, and each
        /// single-segment field stays null when its segment is absent.
        /// </summary>
        private SFT_Segment[] _softwareSegment;
        private UAC_Segment _userAuthenticationCredential;
        private MSA_Segment _messageAcknowledgement;
        private ERR_Segment _error;
        private QAK_Segment _queryAcknowledgement;
        private QPD_Segment _queryParameterDefinitionSegment;
        private DSC_Segment _continuationPointer;
        /// <summary>
        /// Each element wraps one run of segments accepted by
        /// RSP_K22_QUERY_RESPONSE_Structure.Contains, split where StartOfStructure marks a new one.
        /// </summary>
        private RSP_K22_QUERY_RESPONSE_Structure[] _queryResponse;

        #region Properties
        public SFT_Segment[] softwareSegment
        {
            get { return _softwareSegment; }
            set { _softwareSegment = value; }
        }
        public UAC_Segment userAuthenticationCredential
        {
            get { return _userAuthenticationCredential; }
            set { _userAuthenticationCredential = value; }
        }
        public MSA_Segment messageAcknowledgement
        {
            get { return _messageAcknowledgement; }
            set { _messageAcknowledgement = value; }
        }
        public ERR_Segment error
        {
            get { return _error; }
            set { _error = value; }
        }
        public QAK_Segment queryAcknowledgement
        {
            get { return _queryAcknowledgement; }
            set { _queryAcknowledgement = value; }
        }
        public QPD_Segment queryParameterDefinitionSegment
        {
            get { return _queryParameterDefinitionSegment; }
            set { _queryParameterDefinitionSegment = value; }
        }
        public DSC_Segment continuationPointer
        {
            get { return _continuationPointer; }
            set { _continuationPointer = value; }
        }
        public RSP_K22_QUERY_RESPONSE_Structure[] queryResponse
        {
            get { return _queryResponse; }
            set { _queryResponse = value; }
        }

        #endregion Properties

        #region Constructors
        public RSP_K22_Message()
            : base()
        {
        }

        /// <summary>
        /// Splits on carriage return and line feed alike before calling the base MessageParser.
        /// </summary>
        public RSP_K22_Message(string message)
        {
            this.MessageParser(message.Split(new char[] {'\r','\n' }));
        }

        /// <summary>
        /// Takes segments that are already split, one whole segment string per entry.
        /// </summary>
        public RSP_K22_Message(string[] message)
        {
            this.MessageParser(message);
        }

        #endregion Constructors

        #region Overrides
        /// <summary>
        /// Parses segment strings into objects
        /// </summary>
        /// <param name="segments">Segments of message</param>
        /// <param name="fieldSeperator">Field seperator char for message</param>
        /// <param name="encodingChars">4 encoding chars for message</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // The order is: repeated SFT; optional UAC, MSA, ERR, QAK and QPD, each read at most
            // once; the query-response group; and DSC last. As in the other classes, every segment
            // reached must be at least three characters long, and a segment out of this order ends
            // the walk without an error.
            int i = 1;
            string currentSegment = i < segments.Length ? segments[i].Substring(0,3) : "";
            List<SFT_Segment> softwareSegmentList = new List<SFT_Segment>();
            List<RSP_K22_QUERY_RESPONSE_Structure> queryResponseList = new List<RSP_K22_QUERY_RESPONSE_Structure>();

            while (currentSegment == "SFT")
            {
                softwareSegmentList.Add(new SFT_Segment(segments[i++], fieldSeperator, encodingChars));
                currentSegment = (i >= segments.Length ? "" : segments[i].Substring(0, 3));
            }
            if (currentSegment == "UAC")
            {
                this.userAuthenticationCredential = new UAC_Segment(segments[i++], fieldSeperator, encodingChars);
                currentSegment = (i >= segments.Length ? "" : segments[i].Substring(0, 3));
            }
            // This MSA is part of the parsed response body and is separate from the MSA_Segment
            // that BuildACK creates.
            if (currentSegment == "MSA")
            {
                this.messageAcknowledgement = new MSA_Segment(segments[i++], fieldSeperator, encodingChars);
                currentSegment = (i >= segments.Length ? "" : segments[i].Substring(0, 3));
            }
            if (currentSegment == "ERR")
            {
                this.error = new ERR_Segment(segments[i++], fieldSeperator, encodingChars);
                currentSegment = (i >= segments.Length ? "" : segments[i].Substring(0, 3));
            }
            if (currentSegment == "QAK")
            {
                this.queryAcknowledgement = new QAK_Segment(segments[i++], fieldSeperator, encodingChars);
                currentSegment = (i >= segments.Length ? "" : segments[i].Substring(0, 3));
            }
            if (currentSegment == "QPD")
            {
                this.queryParameterDefinitionSegment = new QPD_Segment(segments[i++], fieldSeperator, encodingChars);
                currentSegment = (i >= segments.Length ? "" : segments[i].Substring(0, 3));
            }

            // The outer check makes sure the group holds at least one segment before the final
            // flush.
            if (RSP_K22_QUERY_RESPONSE_Structure.Contains(currentSegment))
            {
                List<string> structSegments = new List<string>();
                while (RSP_K22_QUERY_RESPONSE_Structure.Contains(currentSegment))
                {
                    // Uses the same split as the specimen-container group: a start segment closes
                    // the current run only if that run is non-empty.
                    if (RSP_K22_QUERY_RESPONSE_Structure.StartOfStructure(currentSegment) && structSegments.Count > 0)
                    {
                        queryResponseList.Add(new RSP_K22_QUERY_RESPONSE_Structure(structSegments.ToArray(), fieldSeperator, encodingChars));
                        structSegments = new List<string>();
                    }

                    structSegments.Add(segments[i++]);
                    // When the array runs out, the ID is set empty and the loop is left, so the
                    // DSC check below cannot match.
                    if (i < segments.Length)
                        currentSegment = segments[i].Substring(0, 3);
                    else
                    {
                        currentSegment = "";
                        break;
                    }
                }
                // Flushes the last run, which the in-loop flush never emits.
                queryResponseList.Add(new RSP_K22_QUERY_RESPONSE_Structure(structSegments.ToArray(), fieldSeperator, encodingChars));
            }
            // DSC is read only when it follows every part above, and anything after it is ignored.
            if (currentSegment == "DSC")
            {
                this.continuationPointer = new DSC_Segment(segments[i++], fieldSeperator, encodingChars);
                currentSegment = (i >= segments.Length ? "" : segments[i].Substring(0, 3));
            }

            // Both arrays are assigned even when empty, replacing any earlier values.
            this.softwareSegment = softwareSegmentList.ToArray();
            this.queryResponse = queryResponseList.ToArray();
        }

        /// <summary>
        /// Returns a string representation of this message
        /// </summary>
        /// <param name="fieldSeperator">Message field seperator char</param>
        /// <param name="encodingChars">Message encoding chars</param>
        /// <returns>String representation of the message</returns>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            // Writes the parts in Parser's order. Each plain segment gets a leading carriage
            // return, the header is not written, and structValueText is replaced after each block
            // so the next block starts empty.
            StringBuilder messageStringBuilder = new StringBuilder();
            StringBuilder structValueText = new StringBuilder();
            char segmentDelim = HL7Constants.SEGMENT_TERMINATOR_CR;

            if (this.softwareSegment != null && this.softwareSegment.Count() != 0)
            {
                foreach (var segment in this.softwareSegment)
                {
                    structValueText.Append(segmentDelim);
                    structValueText.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                messageStringBuilder.Append(structValueText);
                structValueText = new StringBuilder();
            }

            if (this.userAuthenticationCredential != null)
                messageStringBuilder.Append(segmentDelim + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            // MSA, ERR, QAK and QPD are each written only when set, in the same order Parser reads
            // them.
            if (this.messageAcknowledgement != null)
                messageStringBuilder.Append(segmentDelim + this.messageAcknowledgement.ToString(fieldSeperator, encodingChars));
            if (this.error != null)
                messageStringBuilder.Append(segmentDelim + this.error.ToString(fieldSeperator, encodingChars));
            if (this.queryAcknowledgement != null)
                messageStringBuilder.Append(segmentDelim + this.queryAcknowledgement.ToString(fieldSeperator, encodingChars));
            if (this.queryParameterDefinitionSegment != null)
                messageStringBuilder.Append(segmentDelim + this.queryParameterDefinitionSegment.ToString(fieldSeperator, encodingChars));

            // No delimiter is added before each query-response structure here; any separation
            // comes from that structure's own ToString.
            if (this.queryResponse != null && this.queryResponse.Count() != 0)
            {
                foreach (var segment in this.queryResponse)
                {
                    structValueText.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                messageStringBuilder.Append(structValueText);
                structValueText = new StringBuilder();
            }

            // The continuation pointer is written last, matching its place in Parser.
            if (this.continuationPointer != null)
                messageStringBuilder.Append(segmentDelim + this.continuationPointer.ToString(fieldSeperator, encodingChars));

            return messageStringBuilder.ToString();
        }

        /// <summary>
        /// Builds an ACK message for this message
        /// </summary>
        /// <returns>ACK message</returns>
        protected override ACK_Message BuildACK()
        {
            // Builds the same accept acknowledgment as the other two classes, independent of the
            // parsed MSA, ERR or QAK content.
            ACK_Message retVal = new ACK_Message();
            // Parses the header text again so the messageType edits below leave this message's
            // header untouched.
            MSH_Segment incommingMsh = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment messageHeader = new MSH_Segment();
            MSA_Segment messageAcknowledgment = new MSA_Segment();

            // Swaps application and facility so the reply goes back to the sender, and copies the
            // delimiters so it parses the same way.
            messageHeader.fieldSeparator = incommingMsh.fieldSeparator;
            messageHeader.encodingCharacters = incommingMsh.encodingCharacters;
            messageHeader.sendingApplication = incommingMsh.receivingApplication;
            messageHeader.receivingApplication = incommingMsh.sendingApplication;
            messageHeader.sendingFacility = incommingMsh.receivingFacility;
            messageHeader.receivingFacility = incommingMsh.sendingFacility;
            // Uses the local clock as fourteen digits, from year through seconds.
            messageHeader.dateTimeOfMessage = new HL7.DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
            messageHeader.messageType = incommingMsh.messageType;
            messageHeader.messageType.messageCode = new HL7.DataTypes.ID_DataType("ACK");
            messageHeader.messageType.messageStructure = new HL7.DataTypes.ID_DataType("ACK");
            messageHeader.messageType.originalDataTypeText = "";
            messageHeader.messageControlId = incommingMsh.messageControlId;
            messageHeader.processingId = incommingMsh.processingId;
            // The version is fixed at 2.7 and the code is always AA, and the control ID is echoed
            // in both the header and MSA.
            messageHeader.versionId = new HL7.DataTypes.VID_DataType("2.7");
            messageAcknowledgment.acknowledgmentCode = new HL7.DataTypes.ID_DataType("AA");
            messageAcknowledgment.messageControlId = incommingMsh.messageControlId;

            retVal.messageHeader = messageHeader;
            retVal.messageAcknowledgment = messageAcknowledgment;

            return retVal;
        }
        #endregion Overrides
    }
}
