/*
 * Turns the text of a PMU^B04 message into typed segment objects, writes them back to text, and
 * builds the acknowledgment reply. The string constructor splits the input on '\r' and '\n' and
 * passes the lines to the base class's MessageParser. Parser then walks those lines once, from
 * index 1, in a fixed order: SFT (repeating), UAC, EVN, STF, then PRA and ORG (repeating).
 * Segments that appear once are stored in single fields and repeating ones in arrays.
 * MessageToString writes the segments back in that same order. BuildACK makes an ACK whose header
 * mirrors this message's header.
 */
using HL7.Segments;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Messages
{
    public class PMU_B04_Message : Message
    {
        #region Variables

        /// <summary>
        /// Arrays hold segments that may repeat (SFT, PRA, ORG), and single fields hold segments
        /// read at most once. After construction from text, the three arrays are never null, though
        /// they may be empty, while a single segment that was not found stays null.
        /// </summary>
        private SFT_Segment[] _software;
        private UAC_Segment _userAuthenticationCredential;
        private EVN_Segment _eventType;
        private STF_Segment _staff;
        private PRA_Segment[] _practitioner;
        private ORG_Segment[] _organization;
        #endregion

        #region Properties

        public SFT_Segment[] software
        {
            get { return _software; }
            set { _software = value; }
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

        public STF_Segment staff
        {
            get { return _staff; }
            set { _staff = value; }
        }

        public PRA_Segment[] practitioner
        {
            get { return _practitioner; }
            set { _practitioner = value; }
        }

        public ORG_Segment[] organization
        {
            get { return _organization; }
            set { _organization = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes an empty PMU_B04_Message object.
        /// </summary>
        public PMU_B04_Message() : base() { }

        /// <summary>
        /// Creates a new PMU_B04_Message using a carriage return delimited string.
        /// </summary>
        /// <param name="message">the carriage return delimited message</param>
        public PMU_B04_Message(string message) : this(message.Split(new char[] { '\r', '\n' })) { }

        /// <summary>
        /// Creates a new PMU_B04_Message using an array of strings.
        /// </summary>
        /// <param name="message">the array of strings</param>
        public PMU_B04_Message(string[] message) : base()
        {
            // Parsing runs inside the constructor, so any exception a segment line causes, such as
            // Substring on a line shorter than three characters, comes out of this constructor.
            MessageParser(message);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Parses a string into its constituant fields and components.
        /// </summary>
        /// <param name="segments">the array of strings representing class segments.</param>
        /// <param name="fieldSeperator">the character used to seperate fields in the HL7 message</param>
        /// <param name="encodingChars">the array of characters used to seperate components in the HL7 message</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Starts after the MSH line at index 0. Each line read needs at least three
            // characters.
            int segmentNo = 1;
            // header is the first three characters of the current line, or "" once segmentNo has
            // passed the last line. "" fails every test below, so it ends parsing.
            string header = segmentNo < segments.Length ? segments[segmentNo].Substring(0, 3) : "";


            List<SFT_Segment> tempSoftware = new List<SFT_Segment>();
            List<PRA_Segment> tempPractitioner = new List<PRA_Segment>();
            List<ORG_Segment> tempOrganization = new List<ORG_Segment>();


            // Each group is tried only once, in this order, and parsing never goes back. For
            // example, the lines MSH, EVN, SFT fill eventType and then stop at SFT, because the
            // SFT loop has already run. That line and every later line are left unparsed, and no
            // error is raised.
            while (header == "SFT")
            {
                tempSoftware.Add(new SFT_Segment(segments[segmentNo++], fieldSeperator, encodingChars));
                header = segmentNo < segments.Length ? segments[segmentNo].Substring(0, 3) : "";
            }
            // UAC, EVN and STF are each taken at most once. A second UAC in a row fails every
            // later test, so parsing stops there.
            if (header == "UAC")
            {
                this.userAuthenticationCredential = new UAC_Segment(segments[segmentNo++], fieldSeperator, encodingChars);
                header = segmentNo < segments.Length ? segments[segmentNo].Substring(0, 3) : "";
            }
            if (header == "EVN")
            {
                this.eventType = new EVN_Segment(segments[segmentNo++], fieldSeperator, encodingChars);
                header = segmentNo < segments.Length ? segments[segmentNo].Substring(0, 3) : "";
            }
            if (header == "STF")
            {
                this.staff = new STF_Segment(segments[segmentNo++], fieldSeperator, encodingChars);
                header = segmentNo < segments.Length ? segments[segmentNo].Substring(0, 3) : "";
            }
            // PRA and ORG each take every consecutive line with their header, so PRA lines must
            // all come before the first ORG line.
            while (header == "PRA")
            {
                tempPractitioner.Add(new PRA_Segment(segments[segmentNo++], fieldSeperator, encodingChars));
                header = segmentNo < segments.Length ? segments[segmentNo].Substring(0, 3) : "";
            }
            while (header == "ORG")
            {
                tempOrganization.Add(new ORG_Segment(segments[segmentNo++], fieldSeperator, encodingChars));
                header = segmentNo < segments.Length ? segments[segmentNo].Substring(0, 3) : "";
            }

            // The lists are converted even when empty, so these properties become zero-length
            // arrays rather than null.
            this.software = tempSoftware.ToArray();
            this.practitioner = tempPractitioner.ToArray();
            this.organization = tempOrganization.ToArray();

            return;
        }

        /// <summary>
        /// Reconstructs the string represented by the HL7Object.
        /// </summary>
        /// <returns>the string representing the object</returns>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            string returnString = "";
            StringBuilder sb = new StringBuilder();
            StringBuilder sb1 = new StringBuilder();
            char segDelimiter = '\r';

            // Every segment is written with a leading '\r'. A non-empty result therefore starts
            // with the delimiter and has none at the end, and the MSH line is not written here. A
            // null array and an empty array both write nothing, and the segments come out in the
            // same order Parser reads them.
            if (this.software != null && this.software.Count() != 0)
            {
                foreach (SFT_Segment item in this.software)
                {
                    sb1.Append(segDelimiter);
                    sb1.Append(item.ToString(fieldSeperator, encodingChars));
                }
                // sb1 collects one repeating group, is appended in a single step, and is then
                // replaced so the next group starts empty.
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }

            if (this.userAuthenticationCredential != null)
            {
                sb.Append(segDelimiter + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }

            if (this.eventType != null)
            {
                sb.Append(segDelimiter + this.eventType.ToString(fieldSeperator, encodingChars));
            }

            if (this.staff != null)
            {
                sb.Append(segDelimiter + this.staff.ToString(fieldSeperator, encodingChars));
            }

            if (this.practitioner != null && this.practitioner.Count() != 0)
            {
                foreach (PRA_Segment item in this.practitioner)
                {
                    sb1.Append(segDelimiter);
                    sb1.Append(item.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }

            if (this.organization != null && this.organization.Count() != 0)
            {
                foreach (ORG_Segment item in this.organization)
                {
                    sb1.Append(segDelimiter);
                    sb1.Append(item.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }

            returnString = sb.ToString();
            return returnString;
        }

        /// <summary>
        /// Builds an ACK message response for the message.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ack = new ACK_Message();
            // Parsing the header's original text again gives a separate MSH object. The
            // messageType changes below then act on that object and leave this.messageHeader
            // unchanged.
            MSH_Segment orgMSH = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment responseMSH = new MSH_Segment();
            MSA_Segment msa = new MSA_Segment();

            responseMSH.fieldSeparator = orgMSH.fieldSeparator;
            responseMSH.encodingCharacters = orgMSH.encodingCharacters;
            // The sending and receiving application and facility are swapped, so the reply is
            // addressed back to the sender.
            responseMSH.sendingApplication = orgMSH.receivingApplication;
            responseMSH.receivingApplication = orgMSH.sendingApplication;
            responseMSH.sendingFacility = orgMSH.receivingFacility;
            responseMSH.receivingFacility = orgMSH.sendingFacility;
            // The timestamp is local time as 14 digits, from the year down to the second.
            responseMSH.dateTimeOfMessage = new DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            responseMSH.messageType = orgMSH.messageType;
            // messageType is the object taken from orgMSH. Setting code and structure both to
            // "ACK" edits that object in place.
            responseMSH.messageType.messageCode = new DataTypes.ID_DataType("ACK", false);
            responseMSH.messageType.messageStructure = new DataTypes.ID_DataType("ACK", false);
            responseMSH.messageType.originalDataTypeText = "";
            // The original control ID is echoed both in the reply header and in the MSA segment,
            // so the reply can be matched to this message.
            responseMSH.messageControlId = orgMSH.messageControlId;
            responseMSH.processingId = orgMSH.processingId;
            // The version is always "2.7", whatever version the incoming header carried.
            responseMSH.versionId = new DataTypes.VID_DataType("2.7", false);
            // The code is always "AA". No part of the parsed content is checked before the message
            // is accepted.
            msa.acknowledgmentCode = new DataTypes.ID_DataType("AA", false);
            msa.messageControlId = orgMSH.messageControlId;
            ack.messageHeader = responseMSH;
            ack.messageAcknowledgment = msa;

            return ack;
        }

        #endregion
    }
}
