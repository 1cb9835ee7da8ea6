/*
 * Reads an EHC^E24 authorization response into typed segments, writes it back as text, and builds
 * an acceptance acknowledgment for it. The constructors hand the lines to the inherited
 * MessageParser, and the overridden Parser fills the five properties in one fixed segment order.
 * MessageToString writes those properties back in the same order, each segment led by a carriage
 * return, and it never writes MSH. BuildACK works only from the stored header's original text and
 * ignores the parsed body.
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

    /// <summary>
    /// Message order here is repeated SFT, repeated UAC, MSA, repeated ERR, then one authorization
    /// response group. Note that SFT and UAC come before MSA, unlike in the other messages.
    /// </summary>
    public class EHC_E24_Message : Message
    {
        /// <summary>
        /// The backing fields stay null until Parser runs or a caller sets them. After Parser, the
        /// three arrays are always non-null but may be empty.
        /// </summary>
        private SFT_Segment[] _software;
        private UAC_Segment[] _userAuthenticationCredential;
        private MSA_Segment _messageAcknowledgement;
        private ERR_Segment[] _error;
        private EHC_E24_AUTHORIZATION_RESPONSE_INFO_Structure _authorizationResponseInfo;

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

        public UAC_Segment[] userAuthenticationCredential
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

        public MSA_Segment messageAcknowledgement
        {
            get
            {
                return this._messageAcknowledgement;
            }

            set
            {
                this._messageAcknowledgement = value;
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

        public EHC_E24_AUTHORIZATION_RESPONSE_INFO_Structure authorizationResponseInfo
        {
            get
            {
                return this._authorizationResponseInfo;
            }

            set
            {
                this._authorizationResponseInfo = value;
            }
        }

        /// <summary>
        /// Leaves every part null. MessageToString skips null parts, so an unfilled instance
        /// serializes to an empty string.
        /// </summary>
        public EHC_E24_Message()
        {
        }

        public EHC_E24_Message(string message)
        {
            // Text that ends lines with CRLF yields an empty entry between the two characters,
            // because Split keeps empty entries here.
            this.MessageParser(message.Split(new char[]
			{
				'\r',
				'\n'
			}));
        }

        public EHC_E24_Message(string[] message)
        {
            this.MessageParser(message);
        }

        /// <summary>
        /// Reading starts after the header at index 1. Short lines make Substring throw.
        /// The first segment found out of order ends parsing, and the rest is dropped without an
        /// error.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // num is the one cursor shared by every stage. text holds the first three characters
            // of segments[num], or "" past the end, which matches no segment name and so ends
            // every loop.
            int num = 1;
            string text = num < segments.Length ? segments[num].Substring(0, 3) : "";
            List<SFT_Segment> list = new List<SFT_Segment>();
            List<UAC_Segment> userAuthenticationCredentialList = new List<UAC_Segment>();
            List<ERR_Segment> errorList = new List<ERR_Segment>();
            // For the lines MSH, SFT, SFT, MSA, this loop adds two SFT segments and stops with num
            // at 3 on MSA.
            while (text == "SFT")
            {
                list.Add(new SFT_Segment(segments[num++], fieldSeperator, encodingChars));
                text = ((num < segments.Length) ? segments[num].Substring(0, 3) : "");
            }
            while (text == "UAC")
            {
                userAuthenticationCredentialList.Add(new UAC_Segment(segments[num++], fieldSeperator, encodingChars));
                text = ((num < segments.Length) ? segments[num].Substring(0, 3) : "");
            }
            // Only one MSA is read. A second MSA fails every later check, so it and everything
            // after it are dropped.
            if (text == "MSA")
            {
                this.messageAcknowledgement = new MSA_Segment(segments[num++], fieldSeperator, encodingChars);
                text = ((num < segments.Length) ? segments[num].Substring(0, 3) : "");
            }
            while (text == "ERR")
            {
                errorList.Add(new ERR_Segment(segments[num++], fieldSeperator, encodingChars));
                text = ((num < segments.Length) ? segments[num].Substring(0, 3) : "");
            }
            // The group is not repeated. Every following segment that Contains accepts goes into
            // the single group, with no split on group starts.
            if (EHC_E24_AUTHORIZATION_RESPONSE_INFO_Structure.Contains(text))
            {
                List<string> groupSegments = new List<string>();
                while (EHC_E24_AUTHORIZATION_RESPONSE_INFO_Structure.Contains(text))
                {
                    // The cursor moves past each collected line before the next name is read, so
                    // the loop ends at the first name that Contains rejects.
                    groupSegments.Add(segments[num++]);
                    if (num < segments.Length)
                    {
                        text = segments[num].Substring(0, 3);
                    }
                    else
                    {
                        text = "";
                        // The group is still built after the loop, even when the input ends in the
                        // middle of it.
                        break;
                    }
                }
                this.authorizationResponseInfo = new EHC_E24_AUTHORIZATION_RESPONSE_INFO_Structure(groupSegments.ToArray(), fieldSeperator, encodingChars);
            }
            // The arrays are always assigned, even empty ones. authorizationResponseInfo stays
            // null when no group segment was found.
            this.software = list.ToArray();
            // Unlike authorizationResponseInfo, these arrays are set even when nothing matched, so
            // a reparse replaces any arrays assigned earlier.
            this.userAuthenticationCredential = userAuthenticationCredentialList.ToArray();
            this.error = errorList.ToArray();
        }

        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            var sb = new StringBuilder();
            var repSB = new StringBuilder();
            var segDelim = '\r';
            // A null array and an empty array both write nothing, so SFT, UAC and ERR never appear
            // as blank segments.
            if (this.software != null && Enumerable.Count<SFT_Segment>(this.software) != 0)
            {
                foreach (SFT_Segment sFT_Segment in this.software)
                {
                    // Each segment gets a leading CR, so the output starts with CR and has no
                    // trailing one.
                    repSB.Append(segDelim);
                    repSB.Append(sFT_Segment.ToString(fieldSeperator, encodingChars));
                }
                // repSB is replaced after each block so the next repeating block does not copy the
                // segments already appended.
                sb.Append(repSB);
                repSB = new StringBuilder();
            }
            if (this.userAuthenticationCredential != null && Enumerable.Count<UAC_Segment>(this.userAuthenticationCredential) != 0)
            {
                foreach (UAC_Segment item in this.userAuthenticationCredential)
                {
                    repSB.Append(segDelim);
                    repSB.Append(item.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(repSB);
                repSB = new StringBuilder();
            }
            if (this.messageAcknowledgement != null)
            {
                // This uses a literal CR, the same character as segDelim, so MSA keeps the same
                // leading-delimiter layout.
                sb.Append(string.Concat(('\r'), (this.messageAcknowledgement.ToString(fieldSeperator, encodingChars))));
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
            if (this.authorizationResponseInfo != null)
            {
                // No '\r' is added, so the group's ToString must begin each of its segments with
                // the delimiter.
                sb.Append(this.authorizationResponseInfo.ToString(fieldSeperator, encodingChars));
            }
            // The result starts with the first present part, which is SFT when any exist, and not
            // with MSH.
            return sb.ToString();
        }

        /// <summary>
        /// Positive acknowledgment built from a reparsed copy of the header. Sender and receiver
        /// are swapped, the control id is echoed in MSH and MSA, and the type is set to ACK.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message aCK_Message = new ACK_Message();
            // A new header is parsed from the stored original text, so the ACK fields come from
            // the header as received.
            MSH_Segment mSH_Segment = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment ackHeader = new MSH_Segment();
            MSA_Segment mSA_Segment = new MSA_Segment();
            ackHeader.fieldSeparator = mSH_Segment.fieldSeparator;
            ackHeader.encodingCharacters = mSH_Segment.encodingCharacters;
            // Applications and facilities are swapped so that the ACK goes back to the original
            // sender.
            ackHeader.sendingApplication = mSH_Segment.receivingApplication;
            ackHeader.receivingApplication = mSH_Segment.sendingApplication;
            ackHeader.sendingFacility = mSH_Segment.receivingFacility;
            ackHeader.receivingFacility = mSH_Segment.sendingFacility;
            // The timestamp is local time as 14 digits from year to second, with no time zone.
            ackHeader.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            // This is the same object as the reparsed header's message type, so the three
            // assignments below change that object in place.
            ackHeader.messageType = mSH_Segment.messageType;
            ackHeader.messageType.messageCode = new ID_DataType("ACK", false);
            ackHeader.messageType.messageStructure = new ID_DataType("ACK", false);
            ackHeader.messageType.originalDataTypeText = "";
            // The same control id object is used in MSH and in MSA.
            ackHeader.messageControlId = mSH_Segment.messageControlId;
            ackHeader.processingId = mSH_Segment.processingId;
            // The version is always 2.7, whatever the incoming header says.
            ackHeader.versionId = new VID_DataType("2.7", false);
            // The code is always AA. MSA and ERR content in this message has no effect on the ACK.
            mSA_Segment.acknowledgmentCode = new ID_DataType("AA", false);
            // Echoing the original control id lets the receiver of the ACK match it to the message
            // it answers.
            mSA_Segment.messageControlId = mSH_Segment.messageControlId;
            aCK_Message.messageHeader = ackHeader;
            aCK_Message.messageAcknowledgment = mSA_Segment;
            return aCK_Message;
        }
    }

}
