/*
 * Holds the body of an RDR RDR message: an optional MSA, repeating ERR, a single optional SFT, an
 * optional UAC, a run of DEFINITION groups and an optional DSC. Parser reads the lines once from
 * index 1 in that order. The groups are the only part whose extent is decided elsewhere:
 * RDR_RDR_DEFINITION_Structure's Contains and StartOfStructure calls say which ids belong to a
 * group and which start a new one. MessageToString writes the parts back in the same order, and
 * BuildACK answers with an accepting ACK built from the stored header text.
 */
namespace HL7.Messages
{
    using HL7.DataTypes;
    using HL7.Segments;
    using HL7.Structures;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    public class RDR_RDR_Message : Message
    {
        private MSA_Segment _messageAcknowledgment;
        private ERR_Segment[] _error;
        /// <summary>
        /// Holds a single SFT: Parser takes at most one SFT line, unlike its loop for ERR.
        /// </summary>
        private SFT_Segment _softwareSegment;
        private UAC_Segment _userAuthenticationCredential;
        private DSC_Segment _continuationPointer;
        /// <summary>
        /// Each element is one group of raw lines handed to RDR_RDR_DEFINITION_Structure. Parser
        /// sets this to an array, which is empty when no line at the group position is accepted by
        /// Contains.
        /// </summary>
        private RDR_RDR_DEFINITION_Structure[] _definition1;

        public MSA_Segment messageAcknowledgment
        {
            get
            {
                return this._messageAcknowledgment;
            }

            set
            {
                this._messageAcknowledgment = value;
            }
        }

        public ERR_Segment[] error
        {
            get
            {
                return this._error;
            }

            set
            {
                this._error = value;
            }
        }

        public SFT_Segment softwareSegment
        {
            get
            {
                return this._softwareSegment;
            }

            set
            {
                this._softwareSegment = value;
            }
        }

        public UAC_Segment userAuthenticationCredential
        {
            get
            {
                return this._userAuthenticationCredential;
            }

            set
            {
                this._userAuthenticationCredential = value;
            }
        }

        public DSC_Segment continuationPointer
        {
            get
            {
                return this._continuationPointer;
            }

            set
            {
                this._continuationPointer = value;
            }
        }

        public RDR_RDR_DEFINITION_Structure[] definition1
        {
            get
            {
                return this._definition1;
            }

            set
            {
                this._definition1 = value;
            }
        }

        public RDR_RDR_Message()
        {
        }

        public RDR_RDR_Message(string message)
        {
            this.MessageParser(message.Split(new char[]
			{
				'\r',
				'\n'
			}));
        }

        public RDR_RDR_Message(string[] message)
        {
            this.MessageParser(message);
        }

        /// <summary>
        /// Index 0 is taken to be the header, so reading starts at index 1. With only the header,
        /// nothing is read. Each optional segment is read only if the
        /// three-letter id of the current line matches. Anything out of order stops the reading and
        /// is dropped without an error.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int num = 1;
            string text = num < segments.Length ? segments[num].Substring(0, 3) : "";
            List<ERR_Segment> list = new List<ERR_Segment>();
            List<RDR_RDR_DEFINITION_Structure> definitionList = new List<RDR_RDR_DEFINITION_Structure>();
            if (text == "MSA")
            {
                this.messageAcknowledgment = new MSA_Segment(segments[num++], fieldSeperator, encodingChars);
                text = ((num < segments.Length) ? segments[num].Substring(0, 3) : "");
            }
            while (text == "ERR")
            {
                list.Add(new ERR_Segment(segments[num++], fieldSeperator, encodingChars));
                text = ((num < segments.Length) ? segments[num].Substring(0, 3) : "");
            }
            if (text == "SFT")
            {
                this.softwareSegment = new SFT_Segment(segments[num++], fieldSeperator, encodingChars);
                text = ((num < segments.Length) ? segments[num].Substring(0, 3) : "");
            }
            if (text == "UAC")
            {
                this.userAuthenticationCredential = new UAC_Segment(segments[num++], fieldSeperator, encodingChars);
                text = ((num < segments.Length) ? segments[num].Substring(0, 3) : "");
            }
            // Lines are collected into groupSegments while Contains accepts their id. A group is
            // closed when StartOfStructure marks the current id as a new start and lines are
            // already waiting, so the first line always opens the first group even if it is not a
            // start.
            if (RDR_RDR_DEFINITION_Structure.Contains(text))
            {
                List<string> groupSegments = new List<string>();
                while (RDR_RDR_DEFINITION_Structure.Contains(text))
                {
                    // Trace with ids P, Q, P, Q where only P starts a group: P and Q gather, and
                    // the second P closes [P, Q]. The final [P, Q] is added after the loop, giving
                    // two groups.
                    if (RDR_RDR_DEFINITION_Structure.StartOfStructure(text) && groupSegments.Count > 0)
                    {
                        definitionList.Add(new RDR_RDR_DEFINITION_Structure(groupSegments.ToArray(), fieldSeperator, encodingChars));
                        groupSegments = new List<string>();
                    }
                    groupSegments.Add(segments[num++]);
                    if (num < segments.Length)
                    {
                        text = segments[num].Substring(0, 3);
                    }
                    else
                    {
                        text = "";
                        break;
                    }
                }
                // The last open group is added here because the loop only closes a group when a
                // new start appears. The outer if guarantees at least one line was collected.
                definitionList.Add(new RDR_RDR_DEFINITION_Structure(groupSegments.ToArray(), fieldSeperator, encodingChars));
            }
            if (text == "DSC")
            {
                this.continuationPointer = new DSC_Segment(segments[num++], fieldSeperator, encodingChars);
                text = ((num < segments.Length) ? segments[num].Substring(0, 3) : "");
            }
            // ERR and definition lists become arrays even when empty, while the single-segment
            // properties keep their earlier values when their line is absent.
            this.error = list.ToArray();
            this.definition1 = definitionList.ToArray();
        }

        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            var sb = new StringBuilder();
            var repSB = new StringBuilder();
            var segDelim = '\r';
            if (this.messageAcknowledgment != null)
            {
                sb.Append(string.Concat(('\r'), (this.messageAcknowledgment.ToString(fieldSeperator, encodingChars))));
            }
            if (this.error != null && Enumerable.Count<ERR_Segment>(this.error) != 0)
            {
                foreach (ERR_Segment item in this.error)
                {
                    repSB.Append(segDelim);
                    repSB.Append(item.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(repSB);
                repSB = new StringBuilder();
            }
            if (this.softwareSegment != null)
            {
                sb.Append(string.Concat(('\r'), (this.softwareSegment.ToString(fieldSeperator, encodingChars))));
            }
            if (this.userAuthenticationCredential != null)
            {
                sb.Append(string.Concat(('\r'), (this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars))));
            }
            // Unlike every other part, no CR is added before a group here, so any separator in
            // front of a group's lines has to come from RDR_RDR_DEFINITION_Structure's own
            // ToString.
            if (this.definition1 != null && Enumerable.Count<RDR_RDR_DEFINITION_Structure>(this.definition1) != 0)
            {
                foreach (RDR_RDR_DEFINITION_Structure dEF_Struct in this.definition1)
                {
                    repSB.Append(dEF_Struct.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(repSB);
                repSB = new StringBuilder();
            }
            // DSC is written last, matching its place after the groups in Parser.
            if (this.continuationPointer != null)
            {
                sb.Append(string.Concat(('\r'), (this.continuationPointer.ToString(fieldSeperator, encodingChars))));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns an ACK built from a new MSH parsed from the stored original header text, not
        /// from the MSA read into this message. Addresses are swapped, and the control id is copied
        /// into both the header and the MSA.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message aCK_Message = new ACK_Message();
            MSH_Segment mSH_Segment = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment ackHeader = new MSH_Segment();
            MSA_Segment mSA_Segment = new MSA_Segment();
            ackHeader.fieldSeparator = mSH_Segment.fieldSeparator;
            ackHeader.encodingCharacters = mSH_Segment.encodingCharacters;
            ackHeader.sendingApplication = mSH_Segment.receivingApplication;
            ackHeader.receivingApplication = mSH_Segment.sendingApplication;
            ackHeader.sendingFacility = mSH_Segment.receivingFacility;
            ackHeader.receivingFacility = mSH_Segment.sendingFacility;
            // The fields set here do not depend on the incoming message: local time as 14 digits
            // from year to seconds, message code and structure ACK, version 2.7, and
            // acknowledgment code AA.
            ackHeader.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            ackHeader.messageType = mSH_Segment.messageType;
            ackHeader.messageType.messageCode = new ID_DataType("ACK", false);
            ackHeader.messageType.messageStructure = new ID_DataType("ACK", false);
            ackHeader.messageType.originalDataTypeText = "";
            ackHeader.messageControlId = mSH_Segment.messageControlId;
            ackHeader.processingId = mSH_Segment.processingId;
            ackHeader.versionId = new VID_DataType("2.7", false);
            mSA_Segment.acknowledgmentCode = new ID_DataType("AA", false);
            mSA_Segment.messageControlId = mSH_Segment.messageControlId;
            aCK_Message.messageHeader = ackHeader;
            aCK_Message.messageAcknowledgment = mSA_Segment;
            return aCK_Message;
        }
    }

}
