/*
 * Holds the segments of an ADT A44 message that follow the header: any number of SFT segments,
 * then an optional UAC, then an optional EVN. The text constructors hand the split lines to the
 * base class's MessageParser. The Parser override reads the body into the three properties in that
 * fixed order, and MessageToString writes them back out in the same order. BuildACK answers the
 * message with an accepting ACK built from the stored header text.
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

    public class ADT_A44_Message : Message
    {
        /// <summary>
        /// Parser always replaces this with an array, which is empty when no SFT line follows the
        /// header. The UAC and EVN fields are instead left untouched when their segment is absent.
        /// </summary>
        private SFT_Segment[] _softwareSegment;
        private UAC_Segment _userAuthenticationCredential;
        private EVN_Segment _eventType;

        public SFT_Segment[] softwareSegment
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

        public EVN_Segment eventType
        {
            get
            {
                return this._eventType;
            }

            set
            {
                this._eventType = value;
            }
        }

        public ADT_A44_Message()
        {
        }

        /// <summary>
        /// Splitting on either CR or LF means a CR LF pair leaves an empty string between its two
        /// halves in the resulting array.
        /// </summary>
        public ADT_A44_Message(string message)
        {
            this.MessageParser(message.Split(new char[]
			{
				'\r',
				'\n'
			}));
        }

        public ADT_A44_Message(string[] message)
        {
            this.MessageParser(message);
        }

        /// <summary>
        /// The header at index 0 is skipped. Each entry read must be at least three characters
        /// long. Any segment out of this order ends parsing and is ignored.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // num is the index of the line being looked at and text is its three-letter id. Both
            // advance together after every segment taken, and text becomes empty once num passes
            // the end, so no later check can match.
            int num = 1;
            string text = num < segments.Length ? segments[num].Substring(0, 3) : "";
            List<SFT_Segment> list = new List<SFT_Segment>();
            // Trace for lines MSH, SFT, SFT, EVN: two SFT segments are collected and num ends at
            // 3. The UAC check then fails, EVN is read, and num reaches 4, leaving text empty.
            while (text == "SFT")
            {
                list.Add(new SFT_Segment(segments[num++], fieldSeperator, encodingChars));
                text = ((num < segments.Length) ? segments[num].Substring(0, 3) : "");
            }
            if (text == "UAC")
            {
                this.userAuthenticationCredential = new UAC_Segment(segments[num++], fieldSeperator, encodingChars);
                text = ((num < segments.Length) ? segments[num].Substring(0, 3) : "");
            }
            if (text == "EVN")
            {
                this.eventType = new EVN_Segment(segments[num++], fieldSeperator, encodingChars);
                text = ((num < segments.Length) ? segments[num].Substring(0, 3) : "");
            }
            // Assigned only after all lines are read, so a segment constructor that throws leaves
            // the previous array in place.
            this.softwareSegment = list.ToArray();
        }

        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            var sb = new StringBuilder();
            var repSB = new StringBuilder();
            var segDelim = '\r';
            // Every segment is written with a leading CR, so the result begins with a separator
            // and ends without one. For two SFT lines and an EVN it reads CR SFT CR SFT CR EVN,
            // with no header, because this method never writes one.
            if (this.softwareSegment != null && Enumerable.Count<SFT_Segment>(this.softwareSegment) != 0)
            {
                foreach (SFT_Segment sFT_Segment in this.softwareSegment)
                {
                    repSB.Append(segDelim);
                    repSB.Append(sFT_Segment.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(repSB);
                repSB = new StringBuilder();
            }
            if (this.userAuthenticationCredential != null)
            {
                sb.Append(string.Concat(('\r'), (this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars))));
            }
            if (this.eventType != null)
            {
                sb.Append(string.Concat(('\r'), (this.eventType.ToString(fieldSeperator, encodingChars))));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Makes an acceptance reply from a fresh MSH parsed from the stored original header text.
        /// The sender and receiver application and facility are swapped, the control id and
        /// processing id are copied, and the type is rewritten to ACK.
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
            // The timestamp is the local clock formatted as 14 digits, year through seconds. The
            // version is fixed at 2.7 whatever the incoming header says.
            ackHeader.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            ackHeader.messageType = mSH_Segment.messageType;
            ackHeader.messageType.messageCode = new ID_DataType("ACK", false);
            ackHeader.messageType.messageStructure = new ID_DataType("ACK", false);
            ackHeader.messageType.originalDataTypeText = "";
            ackHeader.messageControlId = mSH_Segment.messageControlId;
            ackHeader.processingId = mSH_Segment.processingId;
            ackHeader.versionId = new VID_DataType("2.7", false);
            // The code is always AA, the HL7 application-accept code, regardless of what the body
            // held.
            mSA_Segment.acknowledgmentCode = new ID_DataType("AA", false);
            mSA_Segment.messageControlId = mSH_Segment.messageControlId;
            aCK_Message.messageHeader = ackHeader;
            aCK_Message.messageAcknowledgment = mSA_Segment;
            return aCK_Message;
        }
    }

}
