/*
 * Holds the segments that follow the header in one message layout: repeated SFT, then optional
 * UAC, EVN, STF and PRA, then any number of certificate structures. Both parsing constructors pass
 * their lines to the inherited MessageParser. Parser, an override, walks the lines once in that
 * fixed order and fills the fields through the properties. MessageToString writes the same fields
 * back in the same order. BuildACK builds an acceptance acknowledgement from the original text of
 * this message's header. The properties are plain accessors, so a message can also be built by
 * setting them directly.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using HL7.Messages;
using HL7.Segments;

namespace HL7.Messages
{
  public class PMU_B07_Message : Message
	{
	 //Define the members that will hold the segments and structures for the message

        SFT_Segment[] SFTSegment;
        /// <summary>
        /// A single-segment field stays null when its segment is absent from the parsed input or
        /// never set, and MessageToString writes nothing for a null field.
        /// </summary>
        UAC_Segment UACSegment;
        EVN_Segment EVNSegment;
        STF_Segment STFSegment;
        PRA_Segment PRASegment;
        Structures.PMU_B07_CERTIFICATE_Structure[] PMU_B07_CERTIFICATE;

	 //Define the properties to access the segments and structures

        public SFT_Segment[] software
        {
            get { return SFTSegment; }
            set { SFTSegment = value; }
        }
        public UAC_Segment userAuthenticationCredential
        {
            get { return UACSegment; }
            set { UACSegment = value; }
        }
        public EVN_Segment eventType
        {
            get { return EVNSegment; }
            set { EVNSegment = value; }
        }
        public STF_Segment staff
        {
            get { return STFSegment; }
            set { STFSegment = value; }
        }
        public PRA_Segment practitioner
        {
            get { return PRASegment; }
            set { PRASegment = value; }
        }
        public Structures.PMU_B07_CERTIFICATE_Structure[] certificate
        {
            get { return PMU_B07_CERTIFICATE; }
            set { PMU_B07_CERTIFICATE = value; }
        }


        /// <summary>
        /// Base constructor
        /// </summary>
        public PMU_B07_Message()
        {
        }

        /// <summary>
        /// Constructor that takes a string
        /// </summary>
        /// <param name="message"></param>
        public PMU_B07_Message(string message)
        {
            // Splitting on both CR and LF means CRLF line endings give an empty entry between
            // segments. A null string throws here before any parsing.
            MessageParser(message.Split(new char[] { '\r', '\n' }));
        }

        /// <summary>
        /// Constructor that takes a string array
        /// </summary>
        /// <param name="message"></param>
        public PMU_B07_Message(string[] message)
        {
            MessageParser(message);
        }

        /// <summary>
        /// Reads from index 1, index 0 being the header. A segment shorter than three characters
        /// throws. Segments out of the expected order end parsing and are
        /// silently left out.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // count indexes the next unread line. Each branch below reads segments[count],
            // advances count and refreshes currentSegment with the next three-letter code, or with
            // "" once the array is used up. Trace: MSH, SFT, SFT, EVN, PRA gives two software
            // entries and fills eventType and practitioner, while UAC and STF stay null.
            int count = 1;
            string currentSegment = count < segments.Length ? segments[count].Substring(0, 3) : "";

            List<HL7.Segments.SFT_Segment> softwareList = new List<HL7.Segments.SFT_Segment>();
            List<HL7.Structures.PMU_B07_CERTIFICATE_Structure> certificateList = new List<HL7.Structures.PMU_B07_CERTIFICATE_Structure>();

            // SFT may repeat, so it loops. Each single segment below is taken at most once, and a
            // repeat of one falls through to the later checks.
            while (currentSegment == "SFT")
            {
                softwareList.Add(new HL7.Segments.SFT_Segment(segments[count++], fieldSeperator, encodingChars));
                currentSegment = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
            }
            if (currentSegment == "UAC")
            {
                userAuthenticationCredential = new HL7.Segments.UAC_Segment(segments[count++], fieldSeperator, encodingChars);
                currentSegment = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
            }
            if (currentSegment == "EVN")
            {
                eventType = new HL7.Segments.EVN_Segment(segments[count++], fieldSeperator, encodingChars);
                currentSegment = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
            }
            if (currentSegment == "STF")
            {
                staff = new HL7.Segments.STF_Segment(segments[count++], fieldSeperator, encodingChars);
                currentSegment = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
            }
            if (currentSegment == "PRA")
            {
                practitioner = new HL7.Segments.PRA_Segment(segments[count++], fieldSeperator, encodingChars);
                currentSegment = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
            }
            // Certificate lines are cut into groups. A line that StartOfStructure accepts opens a
            // new group, and other lines that Contains accepts join the current group. With S a
            // start code and F a member code, S F F S F yields two structures, [S F F] and [S F].
            if (HL7.Structures.PMU_B07_CERTIFICATE_Structure.Contains(currentSegment))
            {
                List<string> tempSegmentList = new List<string>();
                while (HL7.Structures.PMU_B07_CERTIFICATE_Structure.Contains(currentSegment))
                {
                    // The Count check stops the first start line from emitting an empty structure.
                    if (HL7.Structures.PMU_B07_CERTIFICATE_Structure.StartOfStructure(currentSegment) && tempSegmentList.Count > 0)
                    {
                        certificateList.Add(new HL7.Structures.PMU_B07_CERTIFICATE_Structure(tempSegmentList.ToArray(), fieldSeperator, encodingChars));
                        tempSegmentList = new List<string>();
                    }
                    tempSegmentList.Add(segments[count++]);
                    if (count < segments.Length)
                        currentSegment = segments[count].Substring(0, 3);
                    else
                    {
                        // Setting "" and breaking leaves the loop at the end of input, with no
                        // read past the array.
                        currentSegment = "";
                        break;
                    }
                }

                // The last group is never closed inside the loop, so it is added here. A run that
                // does not begin with a start line still becomes the first structure.
                certificateList.Add(new HL7.Structures.PMU_B07_CERTIFICATE_Structure(tempSegmentList.ToArray(), fieldSeperator, encodingChars));
            }

            // Both arrays are assigned even when empty, so after Parser they are never null,
            // unlike the single-segment fields.
            software = softwareList.ToArray();
            certificate = certificateList.ToArray();
        }

        /// <summary>
        /// Rebuilds the body text in parse order from the current property values. The header is
        /// not written here.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder message = new StringBuilder();
            StringBuilder tempSeg = new StringBuilder();
            char segmentEnd = '\r';
            // An empty array is skipped exactly like null.
            if (software != null && software.Count() != 0)
            {
                foreach (HL7.Segments.SFT_Segment loopSeg in software)
                {
                    // The carriage return goes before each segment, not after it. A non-empty
                    // result therefore starts with '\r' and has none at the end, and with every
                    // field empty the result is "".
                    tempSeg.Append(segmentEnd);
                    tempSeg.Append(loopSeg.ToString(fieldSeperator, encodingChars));
                }
                message.Append(tempSeg);
                tempSeg = new StringBuilder();
            }
            if (userAuthenticationCredential != null)
                message.Append(segmentEnd + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            if (eventType != null)
                message.Append(segmentEnd + eventType.ToString(fieldSeperator, encodingChars));
            if (staff != null)
                message.Append(segmentEnd + staff.ToString(fieldSeperator, encodingChars));
            if (practitioner != null)
                message.Append(segmentEnd + practitioner.ToString(fieldSeperator, encodingChars));
            if (certificate != null && certificate.Count() != 0)
            {
                foreach (HL7.Structures.PMU_B07_CERTIFICATE_Structure loopSeg in certificate)
                {
                    // No '\r' is added in front of a structure, so any separator before its
                    // segments comes from the structure's own ToString.
                    tempSeg.Append(loopSeg.ToString(fieldSeperator, encodingChars));
                }
                message.Append(tempSeg);
                tempSeg = new StringBuilder();
            }
            return message.ToString();
        }

        protected override ACK_Message BuildACK()
        {
            ACK_Message newMsg = new ACK_Message();
            // The header is parsed again from its original text, so the messageType changes below
            // act on this new copy rather than on this message's header.
            Segments.MSH_Segment tempMSHSeg = new HL7.Segments.MSH_Segment(this.messageHeader.originalSegmentText);
            Segments.MSH_Segment messageHeaderSeg = new HL7.Segments.MSH_Segment();
            Segments.MSA_Segment AcknowledgementSeg = new Segments.MSA_Segment();
            messageHeaderSeg.fieldSeparator = tempMSHSeg.fieldSeparator;
            messageHeaderSeg.encodingCharacters = tempMSHSeg.encodingCharacters;
            // Application and facility are swapped so the acknowledgement is addressed back to the
            // sender.
            messageHeaderSeg.sendingApplication = tempMSHSeg.receivingApplication;
            messageHeaderSeg.receivingApplication = tempMSHSeg.sendingApplication;
            messageHeaderSeg.sendingFacility = tempMSHSeg.receivingFacility;
            messageHeaderSeg.receivingFacility = tempMSHSeg.sendingFacility;
            // Uses local time, formatted as fourteen digits from year down to second.
            messageHeaderSeg.dateTimeOfMessage = new DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            messageHeaderSeg.messageType = tempMSHSeg.messageType;
            messageHeaderSeg.messageType.messageCode = new DataTypes.ID_DataType("ACK", false);
            messageHeaderSeg.messageType.messageStructure = new DataTypes.ID_DataType("ACK", false);
            // Clears the text captured from the incoming message type, which no longer matches the
            // ACK codes set above.
            messageHeaderSeg.messageType.originalDataTypeText = "";
            messageHeaderSeg.messageControlId = tempMSHSeg.messageControlId;
            messageHeaderSeg.processingId = tempMSHSeg.processingId;
            // The version is fixed rather than copied from the incoming header. Nothing in the
            // parsed body affects the acknowledgement.
            messageHeaderSeg.versionId = new DataTypes.VID_DataType("2.7", false);
            AcknowledgementSeg.acknowledgmentCode = new DataTypes.ID_DataType("AA", false);
            // The MSA control id repeats the incoming one, tying this acknowledgement to the
            // message it answers.
            AcknowledgementSeg.messageControlId = tempMSHSeg.messageControlId;
            newMsg.messageHeader = messageHeaderSeg;
            newMsg.messageAcknowledgment = AcknowledgementSeg;
            return newMsg;
        }

    }
}
