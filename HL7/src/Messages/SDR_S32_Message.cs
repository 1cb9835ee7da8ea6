/*
 * Reads and writes an SDR^S32 message made of optional SFT segments, an optional UAC segment and
 * one antimicrobial device cycle data group. The constructors split the text into lines and hand
 * them to the base MessageParser. Parser reads forward from index 1: it takes the SFT lines, then
 * at most one UAC line, then every following line the group type accepts. It passes all of those
 * lines to one group object, which does the parsing inside the group. MessageToString writes the
 * parts back in the same order. BuildACK builds an accepting ACK from the original header.
 */
using HL7.Segments;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Messages
{
    public class SDR_S32_Message : Message
    {
        #region Variables

        /// <summary>
        /// Unlike the SRM_S01 message, the cycle data is held as one group object rather than an
        /// array. Every consecutive line the group accepts goes into that single instance.
        /// </summary>
        private SFT_Segment[] _software;
        private UAC_Segment _userAuthenticationCredentialSegment;
        private Structures.SDR_S32_ANTIMICROBIAL_DEVICE_CYCLE_DATA_Structure _antiMicrobialDeviceCycleData;
        #endregion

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

        public Structures.SDR_S32_ANTIMICROBIAL_DEVICE_CYCLE_DATA_Structure antiMicrobialDeviceCycleData
        {
            get { return _antiMicrobialDeviceCycleData; }
            set { _antiMicrobialDeviceCycleData = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes an empty SDR_S32_Message object.
        /// </summary>
        public SDR_S32_Message() : base() { }

        /// <summary>
        /// Creates a new SDR_S32_Message using a carriage return delimited string.
        /// </summary>
        /// <param name="message">the carriage return delimited message</param>
        public SDR_S32_Message(string message) : this(message.Split(new char[] { '\r', '\n' })) { }

        /// <summary>
        /// Creates a new SDR_S32_Message using an array of strings.
        /// </summary>
        /// <param name="message">the array of strings</param>
        public SDR_S32_Message(string[] message) : base()
        {
            // Any exception thrown while parsing a line, such as from Substring on a line under
            // three characters, comes out of this constructor.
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
            // Index 0 is the MSH header, so parsing starts at 1. Each line read needs three or
            // more characters.
            int segmentNo = 1;
            // header holds the current line's three-character code, or "" past the end. "" matches
            // nothing, so it ends every loop and test below.
            string header = segmentNo < segments.Length ? segments[segmentNo].Substring(0, 3) : "";


            List<SFT_Segment> tempSoftware = new List<SFT_Segment>();


            while (header == "SFT")
            {
                tempSoftware.Add(new SFT_Segment(segments[segmentNo++], fieldSeperator, encodingChars));
                header = segmentNo < segments.Length ? segments[segmentNo].Substring(0, 3) : "";
            }
            // UAC is read at most once, and only directly after the SFT lines. A UAC line found
            // elsewhere stops parsing at that point.
            if (header == "UAC")
            {
                this.userAuthenticationCredentialSegment = new UAC_Segment(segments[segmentNo++], fieldSeperator, encodingChars);
                header = segmentNo < segments.Length ? segments[segmentNo].Substring(0, 3) : "";
            }

            // The static Contains test on the group type decides which headers belong to the
            // group. All consecutive matching lines are collected raw and parsed together in a
            // single constructor call.
            if (Structures.SDR_S32_ANTIMICROBIAL_DEVICE_CYCLE_DATA_Structure.Contains(header))
            {
                List<string> tempStringArray = new List<string>();
                while (Structures.SDR_S32_ANTIMICROBIAL_DEVICE_CYCLE_DATA_Structure.Contains(header))
                {
                    tempStringArray.Add(segments[segmentNo++]);
                    // When the last line has been consumed, header is set to "" and the loop
                    // exits. This keeps the next access from reading past the end of segments.
                    if (segmentNo < segments.Length)
                    {
                        header = segments[segmentNo].Substring(0, 3);
                    }
                    else
                    {
                        header = "";
                        break;
                    }
                }
                // Built only when at least one matching line was seen. Otherwise
                // antiMicrobialDeviceCycleData stays null and MessageToString skips it.
                this.antiMicrobialDeviceCycleData = new Structures.SDR_S32_ANTIMICROBIAL_DEVICE_CYCLE_DATA_Structure(tempStringArray.ToArray(), fieldSeperator, encodingChars);
            }

            // software becomes an empty array, not null, when no SFT lines were present. Lines
            // after the group are never read.
            this.software = tempSoftware.ToArray();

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

            // Each SFT and UAC segment is written with a leading '\r'. An empty or null software
            // array writes nothing.
            if (this.software != null && this.software.Count() != 0)
            {
                foreach (SFT_Segment item in this.software)
                {
                    sb1.Append(segDelimiter);
                    sb1.Append(item.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }

            if (this.userAuthenticationCredentialSegment != null)
            {
                sb.Append(segDelimiter + this.userAuthenticationCredentialSegment.ToString(fieldSeperator, encodingChars));
            }

            // No delimiter is added here, unlike the single segments above. The group's own
            // ToString output is appended exactly as it is returned.
            if (this.antiMicrobialDeviceCycleData != null)
            {
                sb.Append(this.antiMicrobialDeviceCycleData.ToString(fieldSeperator, encodingChars));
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
            // The original header text is parsed again into a separate object, so changing its
            // messageType below does not touch this.messageHeader.
            MSH_Segment orgMSH = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment responseMSH = new MSH_Segment();
            MSA_Segment msa = new MSA_Segment();

            responseMSH.fieldSeparator = orgMSH.fieldSeparator;
            responseMSH.encodingCharacters = orgMSH.encodingCharacters;
            // Sender and receiver application and facility are swapped so that the reply goes back
            // to the sender.
            responseMSH.sendingApplication = orgMSH.receivingApplication;
            responseMSH.receivingApplication = orgMSH.sendingApplication;
            responseMSH.sendingFacility = orgMSH.receivingFacility;
            responseMSH.receivingFacility = orgMSH.sendingFacility;
            responseMSH.dateTimeOfMessage = new DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            // The copied messageType has its code and structure replaced with "ACK". Its stored
            // original text is blanked, since it no longer matches those components.
            responseMSH.messageType = orgMSH.messageType;
            responseMSH.messageType.messageCode = new DataTypes.ID_DataType("ACK", false);
            responseMSH.messageType.messageStructure = new DataTypes.ID_DataType("ACK", false);
            responseMSH.messageType.originalDataTypeText = "";
            // The original control ID appears in both the reply header and the MSA segment. The
            // version is fixed at "2.7", and the timestamp is local time to the second.
            responseMSH.messageControlId = orgMSH.messageControlId;
            responseMSH.processingId = orgMSH.processingId;
            responseMSH.versionId = new DataTypes.VID_DataType("2.7", false);
            // The code is always "AA". The reply reports acceptance without looking at the parsed
            // content.
            msa.acknowledgmentCode = new DataTypes.ID_DataType("AA", false);
            msa.messageControlId = orgMSH.messageControlId;
            ack.messageHeader = responseMSH;
            ack.messageAcknowledgment = msa;

            return ack;
        }

        #endregion
    }
}
