/*
 * Holds the body of an ORN O08 message: an optional MSA, repeating ERR, repeating SFT, an optional
 * UAC and repeating NTE, in that order. The constructors pass the raw lines to the base class's
 * MessageParser. The Parser override walks the lines once from index 1, filling the single
 * segments directly and gathering the repeating ones in lists that become arrays at the end.
 * MessageToString emits the same parts in the same order, and BuildACK replies with an accepting
 * ACK derived from the stored header text rather than from the MSA read here.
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

    public class ORN_O08_Message : Message
    {
        /// <summary>
        /// Left null when no MSA follows the header, whereas Parser sets the three array fields to
        /// empty arrays.
        /// </summary>
        private MSA_Segment _messageAcknowledgment;
        private ERR_Segment[] _error;
        private SFT_Segment[] _software;
        private UAC_Segment _userAuthenticationCredential;
        private NTE_Segment[] _notesAndCommentsForHeader;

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

        public SFT_Segment[] software
        {
            get
            {
                return this._software;
            }

            set
            {
                this._software = value;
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

        public NTE_Segment[] notesAndCommentsForHeader
        {
            get
            {
                return this._notesAndCommentsForHeader;
            }

            set
            {
                this._notesAndCommentsForHeader = value;
            }
        }

        public ORN_O08_Message()
        {
        }

        public ORN_O08_Message(string message)
        {
            this.MessageParser(message.Split(new char[]
			{
				'\r',
				'\n'
			}));
        }

        public ORN_O08_Message(string[] message)
        {
            this.MessageParser(message);
        }

        /// <summary>
        /// Reading starts at index 1, skipping the header. Each entry read must be
        /// at least three characters long for Substring(0, 3). The first segment that
        /// is out of order ends the reading. It and everything after it are ignored without an
        /// error.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // The checks run once in a fixed order, so an ERR that appears after an SFT stops the
            // reading. For MSH, MSA, SFT, ERR, NTE only MSA and SFT are kept, and the ERR and NTE
            // are dropped.
            int num = 1;
            string text = num < segments.Length ? segments[num].Substring(0, 3) : "";
            List<ERR_Segment> list = new List<ERR_Segment>();
            List<SFT_Segment> softwareList = new List<SFT_Segment>();
            List<NTE_Segment> notesAndCommentsForHeaderList = new List<NTE_Segment>();
            if (text == "MSA")
            {
                this.messageAcknowledgment = new MSA_Segment(segments[num++], fieldSeperator, encodingChars);
                text = ((num < segments.Length) ? segments[num].Substring(0, 3) : "");
            }
            // Each loop consumes every consecutive line with the same id, so the next id check
            // sees the first line with a different id.
            while (text == "ERR")
            {
                list.Add(new ERR_Segment(segments[num++], fieldSeperator, encodingChars));
                text = ((num < segments.Length) ? segments[num].Substring(0, 3) : "");
            }
            while (text == "SFT")
            {
                softwareList.Add(new SFT_Segment(segments[num++], fieldSeperator, encodingChars));
                text = ((num < segments.Length) ? segments[num].Substring(0, 3) : "");
            }
            if (text == "UAC")
            {
                this.userAuthenticationCredential = new UAC_Segment(segments[num++], fieldSeperator, encodingChars);
                text = ((num < segments.Length) ? segments[num].Substring(0, 3) : "");
            }
            while (text == "NTE")
            {
                notesAndCommentsForHeaderList.Add(new NTE_Segment(segments[num++], fieldSeperator, encodingChars));
                text = ((num < segments.Length) ? segments[num].Substring(0, 3) : "");
            }
            // The three lists are converted even when empty, so after parsing these properties
            // hold zero-length arrays rather than null.
            this.error = list.ToArray();
            this.software = softwareList.ToArray();
            this.notesAndCommentsForHeader = notesAndCommentsForHeaderList.ToArray();
        }

        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            var sb = new StringBuilder();
            var repSB = new StringBuilder();
            // Each segment gets a CR in front of it and the header is not written. A null or empty
            // array contributes nothing.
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
                // The buffer is replaced after each repeating block; reusing it unchanged would
                // append the ERR lines again when the SFT block is added.
                repSB = new StringBuilder();
            }
            if (this.software != null && Enumerable.Count<SFT_Segment>(this.software) != 0)
            {
                foreach (SFT_Segment item in this.software)
                {
                    repSB.Append(segDelim);
                    repSB.Append(item.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(repSB);
                repSB = new StringBuilder();
            }
            if (this.userAuthenticationCredential != null)
            {
                sb.Append(string.Concat(('\r'), (this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars))));
            }
            // For two NTE lines after a UAC the tail reads CR UAC CR NTE CR NTE, mirroring the
            // order in which Parser reads them.
            if (this.notesAndCommentsForHeader != null && Enumerable.Count<NTE_Segment>(this.notesAndCommentsForHeader) != 0)
            {
                foreach (NTE_Segment item in this.notesAndCommentsForHeader)
                {
                    repSB.Append(segDelim);
                    repSB.Append(item.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(repSB);
                repSB = new StringBuilder();
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds the reply from a new MSH parsed from messageHeader.originalSegmentText, so a
        /// header must have been parsed or set before this is called.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message aCK_Message = new ACK_Message();
            MSH_Segment mSH_Segment = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment ackHeader = new MSH_Segment();
            MSA_Segment mSA_Segment = new MSA_Segment();
            ackHeader.fieldSeparator = mSH_Segment.fieldSeparator;
            ackHeader.encodingCharacters = mSH_Segment.encodingCharacters;
            // Sender and receiver application and facility are crossed over, so the ACK is
            // addressed back to the system that sent this message.
            ackHeader.sendingApplication = mSH_Segment.receivingApplication;
            ackHeader.receivingApplication = mSH_Segment.sendingApplication;
            ackHeader.sendingFacility = mSH_Segment.receivingFacility;
            ackHeader.receivingFacility = mSH_Segment.sendingFacility;
            ackHeader.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            ackHeader.messageType = mSH_Segment.messageType;
            ackHeader.messageType.messageCode = new ID_DataType("ACK", false);
            ackHeader.messageType.messageStructure = new ID_DataType("ACK", false);
            ackHeader.messageType.originalDataTypeText = "";
            // The incoming control id goes into both the ACK's MSH and its MSA, which ties the
            // reply to the message it answers. The code is always AA and the version is fixed at
            // 2.7.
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
