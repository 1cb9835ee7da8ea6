/*
 * Holds the segments after the header in a layout of repeated SFT, then optional UAC and MSA,
 * repeated ERR, optional QAK and QRD, and finally any number of patient structures. Input lines go
 * through the inherited MessageParser to the overridden Parser. Parser fills the properties in one
 * forward pass with no backtracking, and MessageToString writes them back out in that sequence.
 * BuildACK is separate from the MSA this message may itself carry: it makes a new AA
 * acknowledgement from a copy of the original header.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using HL7.Messages;
using HL7.Segments;

namespace HL7.Messages
{
  public class PTR_PCF_Message : Message
	{
	 //Define the members that will hold the segments and structures for the message

        SFT_Segment[] SFTSegment;
        UAC_Segment UACSegment;
        /// <summary>
        /// messageAcknowledgment holds an MSA read from the input, not one made by BuildACK. It is
        /// null when no MSA sits in its slot.
        /// </summary>
        MSA_Segment MSASegment;
        ERR_Segment[] ERRSegment;
        QAK_Segment QAKSegment;
        QRD_Segment QRDSegment;
        Structures.PTR_PCF_PATIENT_Structure[] PTR_PCF_PATIENT;
        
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
        public MSA_Segment messageAcknowledgment
        {
            get { return MSASegment; }
            set { MSASegment = value; }
        }
        public ERR_Segment[] error
        {
            get { return ERRSegment; }
            set { ERRSegment = value; }
        }
        public QAK_Segment queryAcknowledgement
        {
            get { return QAKSegment; }
            set { QAKSegment = value; }
        }
        public QRD_Segment queryDefinition
        {
            get { return QRDSegment; }
            set { QRDSegment = value; }
        }
        public Structures.PTR_PCF_PATIENT_Structure[] patient1
        {
            get { return PTR_PCF_PATIENT; }
            set { PTR_PCF_PATIENT = value; }
        }


        /// <summary>
        /// Base constructor
        /// </summary>
        public PTR_PCF_Message()
        {
        }

        /// <summary>
        /// Constructor that takes a string
        /// </summary>
        /// <param name="message"></param>
        public PTR_PCF_Message(string message)
        {
            // Splitting on both CR and LF means a CRLF line ending yields an empty entry between
            // segments, which MessageParser drops before the Substring(0, 3) in Parser.
            MessageParser(message.Split(new char[] { '\r', '\n' }));
        }

        /// <summary>
        /// Constructor that takes a string array
        /// </summary>
        /// <param name="message"></param>
        public PTR_PCF_Message(string[] message)
        {
            MessageParser(message);
        }

        /// <summary>
        /// Each check compares only the current code, so segments must arrive in the order tested
        /// here. If QAK comes before MSA, messageAcknowledgment stays null. MSA is not looked for
        /// again, so the MSA line and all after it go unread unless the patient structure accepts
        /// them.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Starts at index 1 because index 0 is taken as the header. A message with only a
            // header reads nothing; any segment shorter than three characters throws in
            // Substring.
            int count = 1;
            // Trace: MSH, MSA, ERR, ERR, QAK gives one acknowledgment, two error entries and a
            // query acknowledgement. software and patient1 come out as empty arrays.
            string currentSegment = count < segments.Length ? segments[count].Substring(0, 3) : "";

            List<HL7.Segments.SFT_Segment> softwareList = new List<HL7.Segments.SFT_Segment>();
            List<HL7.Segments.ERR_Segment> errorList = new List<HL7.Segments.ERR_Segment>();
            List<HL7.Structures.PTR_PCF_PATIENT_Structure> patient1List = new List<HL7.Structures.PTR_PCF_PATIENT_Structure>();

            // SFT is read as a run. Each pass adds one segment and advances count by one.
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
            if (currentSegment == "MSA")
            {
                messageAcknowledgment = new HL7.Segments.MSA_Segment(segments[count++], fieldSeperator, encodingChars);
                currentSegment = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
            }
            // ERR repeats like SFT. Every consecutive ERR line is kept in order, and the first
            // non-ERR code passes on to the QAK check.
            while (currentSegment == "ERR")
            {
                errorList.Add(new HL7.Segments.ERR_Segment(segments[count++], fieldSeperator, encodingChars));
                currentSegment = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
            }
            if (currentSegment == "QAK")
            {
                queryAcknowledgement = new HL7.Segments.QAK_Segment(segments[count++], fieldSeperator, encodingChars);
                currentSegment = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
            }
            if (currentSegment == "QRD")
            {
                queryDefinition = new HL7.Segments.QRD_Segment(segments[count++], fieldSeperator, encodingChars);
                currentSegment = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
            }
            // Patient lines form repeating groups. A line that StartOfStructure accepts begins a
            // new patient, and any line Contains accepts is added to the current one. With S a
            // start code and F a member code, S F F S gives [S F F] and [S].
            if (HL7.Structures.PTR_PCF_PATIENT_Structure.Contains(currentSegment))
            {
                List<string> tempSegmentList = new List<string>();
                while (HL7.Structures.PTR_PCF_PATIENT_Structure.Contains(currentSegment))
                {
                    // The Count guard means the very first start line opens a group instead of
                    // closing an empty one.
                    if (HL7.Structures.PTR_PCF_PATIENT_Structure.StartOfStructure(currentSegment) && tempSegmentList.Count > 0)
                    {
                        patient1List.Add(new HL7.Structures.PTR_PCF_PATIENT_Structure(tempSegmentList.ToArray(), fieldSeperator, encodingChars));
                        tempSegmentList = new List<string>();
                    }
                    tempSegmentList.Add(segments[count++]);
                    if (count < segments.Length)
                        currentSegment = segments[count].Substring(0, 3);
                    else
                    {
                        // An empty currentSegment and the break end the walk cleanly when the
                        // final line belongs to a patient group.
                        currentSegment = "";
                        break;
                    }
                }

                // The group still being gathered when the loop stops is added here. A group with
                // no leading start line still counts as one patient.
                patient1List.Add(new HL7.Structures.PTR_PCF_PATIENT_Structure(tempSegmentList.ToArray(), fieldSeperator, encodingChars));
            }

            // All three arrays are set, possibly empty, so after Parser these properties are never
            // null.
            software = softwareList.ToArray();
            error = errorList.ToArray();
            patient1 = patient1List.ToArray();
        }

        /// <summary>
        /// Emits fields in the order Parser reads them. Lone segments and each SFT or ERR are
        /// preceded by '\r', and the patient structures are appended with no separator added here.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder message = new StringBuilder();
            StringBuilder tempSeg = new StringBuilder();
            char segmentEnd = '\r';
            if (software != null && software.Count() != 0)
            {
                foreach (HL7.Segments.SFT_Segment loopSeg in software)
                {
                    tempSeg.Append(segmentEnd);
                    tempSeg.Append(loopSeg.ToString(fieldSeperator, encodingChars));
                }
                message.Append(tempSeg);
                tempSeg = new StringBuilder();
            }
            if (userAuthenticationCredential != null)
                message.Append(segmentEnd + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            if (messageAcknowledgment != null)
                message.Append(segmentEnd + messageAcknowledgment.ToString(fieldSeperator, encodingChars));
            // ERR segments are written like SFT: each gets its own leading '\r', and an empty or
            // null array writes nothing.
            if (error != null && error.Count() != 0)
            {
                foreach (HL7.Segments.ERR_Segment loopSeg in error)
                {
                    tempSeg.Append(segmentEnd);
                    tempSeg.Append(loopSeg.ToString(fieldSeperator, encodingChars));
                }
                message.Append(tempSeg);
                tempSeg = new StringBuilder();
            }
            if (queryAcknowledgement != null)
                message.Append(segmentEnd + queryAcknowledgement.ToString(fieldSeperator, encodingChars));
            if (queryDefinition != null)
                message.Append(segmentEnd + queryDefinition.ToString(fieldSeperator, encodingChars));
            // tempSeg was reset after the SFT and ERR blocks, so only patient text is gathered
            // here.
            if (patient1 != null && patient1.Count() != 0)
            {
                foreach (HL7.Structures.PTR_PCF_PATIENT_Structure loopSeg in patient1)
                {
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
            // Reparsing originalSegmentText gives a separate MSH whose messageType can be
            // rewritten without touching this.messageHeader.
            Segments.MSH_Segment tempMSHSeg = new HL7.Segments.MSH_Segment(this.messageHeader.originalSegmentText);
            Segments.MSH_Segment messageHeaderSeg = new HL7.Segments.MSH_Segment();
            Segments.MSA_Segment AcknowledgementSeg = new Segments.MSA_Segment();
            messageHeaderSeg.fieldSeparator = tempMSHSeg.fieldSeparator;
            messageHeaderSeg.encodingCharacters = tempMSHSeg.encodingCharacters;
            // The reply's sending side is the original receiving side, and the reverse, for both
            // application and facility.
            messageHeaderSeg.sendingApplication = tempMSHSeg.receivingApplication;
            messageHeaderSeg.receivingApplication = tempMSHSeg.sendingApplication;
            messageHeaderSeg.sendingFacility = tempMSHSeg.receivingFacility;
            messageHeaderSeg.receivingFacility = tempMSHSeg.sendingFacility;
            // The message time is taken from DateTime.Now, not from the incoming header.
            messageHeaderSeg.dateTimeOfMessage = new DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            messageHeaderSeg.messageType = tempMSHSeg.messageType;
            messageHeaderSeg.messageType.messageCode = new DataTypes.ID_DataType("ACK", false);
            messageHeaderSeg.messageType.messageStructure = new DataTypes.ID_DataType("ACK", false);
            messageHeaderSeg.messageType.originalDataTypeText = "";
            // messageControlId and processingId are carried over unchanged, so the reply keeps the
            // original processing mode and can be matched by id.
            messageHeaderSeg.messageControlId = tempMSHSeg.messageControlId;
            messageHeaderSeg.processingId = tempMSHSeg.processingId;
            messageHeaderSeg.versionId = new DataTypes.VID_DataType("2.7", false);
            // The acknowledgment code is always AA. Nothing in this method checks the parsed body,
            // including any ERR segments it holds.
            AcknowledgementSeg.acknowledgmentCode = new DataTypes.ID_DataType("AA", false);
            AcknowledgementSeg.messageControlId = tempMSHSeg.messageControlId;
            newMsg.messageHeader = messageHeaderSeg;
            newMsg.messageAcknowledgment = AcknowledgementSeg;
            return newMsg;
        }

    }
}
