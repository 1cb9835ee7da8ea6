/*
 * Holds the segments after the header in a layout of repeated SFT, then optional UAC and PID, then
 * at most one patient-visit structure and any number of pathway structures. The constructors send
 * the split lines through the inherited MessageParser, and the overridden Parser consumes them in
 * one forward pass in exactly that order. MessageToString emits the current property values back
 * in that order. BuildACK answers with an AA acknowledgement addressed back to the sender named in
 * the original header.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using HL7.Messages;
using HL7.Segments;

namespace HL7.Messages
{
  public class PPG_PCG_Message : Message
	{
	 //Define the members that will hold the segments and structures for the message

        SFT_Segment[] SFTSegment;
        UAC_Segment UACSegment;
        /// <summary>
        /// These fields are null until Parser finds the matching lines or a caller sets them. The
        /// two array fields are the exception, because Parser assigns them even when empty.
        /// </summary>
        PID_Segment PIDSegment;
        Structures.PPG_PCG_PATIENT_VISIT_Structure PPG_PCG_PATIENT_VISIT;
        Structures.PPG_PCG_PATHWAY_Structure[] PPG_PCG_PATHWAY;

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
        public PID_Segment patientIdentification
        {
            get { return PIDSegment; }
            set { PIDSegment = value; }
        }
        public Structures.PPG_PCG_PATIENT_VISIT_Structure patientVisit
        {
            get { return PPG_PCG_PATIENT_VISIT; }
            set { PPG_PCG_PATIENT_VISIT = value; }
        }
        public Structures.PPG_PCG_PATHWAY_Structure[] pathway1
        {
            get { return PPG_PCG_PATHWAY; }
            set { PPG_PCG_PATHWAY = value; }
        }


        /// <summary>
        /// Base constructor
        /// </summary>
        public PPG_PCG_Message()
        {
        }

        /// <summary>
        /// Constructor that takes a string
        /// </summary>
        /// <param name="message"></param>
        public PPG_PCG_Message(string message)
        {
            // CR and LF both split, so CRLF input leaves empty entries, which MessageParser drops
            // before the Substring in Parser.
            MessageParser(message.Split(new char[] { '\r', '\n' }));
        }

        /// <summary>
        /// Constructor that takes a string array
        /// </summary>
        /// <param name="message"></param>
        public PPG_PCG_Message(string[] message)
        {
            MessageParser(message);
        }

        /// <summary>
        /// Index 0 is the header; parsing starts at 1, and each body segment needs three
        /// or more characters. The first segment out of order stops parsing, and the rest are
        /// ignored.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Trace: MSH, SFT, PID, then three lines the visit structure accepts. This gives one
            // software entry, a patientIdentification, one patientVisit built from three lines and
            // an empty pathway1 array.
            int count = 1;
            string currentSegment = count < segments.Length ? segments[count].Substring(0, 3) : "";

            List<HL7.Segments.SFT_Segment> softwareList = new List<HL7.Segments.SFT_Segment>();
            List<HL7.Structures.PPG_PCG_PATHWAY_Structure> pathway1List = new List<HL7.Structures.PPG_PCG_PATHWAY_Structure>();

            // Consecutive SFT lines are all collected. Any other segment ends this loop and moves
            // on to the UAC check.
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
            if (currentSegment == "PID")
            {
                patientIdentification = new HL7.Segments.PID_Segment(segments[count++], fieldSeperator, encodingChars);
                currentSegment = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
            }
            // The visit block has no StartOfStructure split. Every consecutive line the visit
            // structure accepts goes into one structure. Because this loop runs first, a line that
            // both structures accept is taken here.
            if (HL7.Structures.PPG_PCG_PATIENT_VISIT_Structure.Contains(currentSegment))
            {
                List<string> tempSegmentList = new List<string>();
                while (HL7.Structures.PPG_PCG_PATIENT_VISIT_Structure.Contains(currentSegment))
                {
                    tempSegmentList.Add(segments[count++]);
                    if (count < segments.Length)
                        currentSegment = segments[count].Substring(0, 3);
                    else
                    {
                        // At the end of input this exits the loop directly, so no index past the
                        // array is read.
                        currentSegment = "";
                        break;
                    }
                }

                // patientVisit is set only when at least one line matched. Otherwise it stays
                // null.
                patientVisit = new HL7.Structures.PPG_PCG_PATIENT_VISIT_Structure(tempSegmentList.ToArray(), fieldSeperator, encodingChars);
            }
            // Pathway lines repeat as groups. Each line StartOfStructure accepts closes the group
            // gathered so far and opens another. With S a start code and F a member code, S F S S
            // F gives [S F], [S] and [S F].
            if (HL7.Structures.PPG_PCG_PATHWAY_Structure.Contains(currentSegment))
            {
                List<string> tempSegmentList = new List<string>();
                while (HL7.Structures.PPG_PCG_PATHWAY_Structure.Contains(currentSegment))
                {
                    // Without the Count check, the opening start line would produce an empty
                    // pathway structure.
                    if (HL7.Structures.PPG_PCG_PATHWAY_Structure.StartOfStructure(currentSegment) && tempSegmentList.Count > 0)
                    {
                        pathway1List.Add(new HL7.Structures.PPG_PCG_PATHWAY_Structure(tempSegmentList.ToArray(), fieldSeperator, encodingChars));
                        tempSegmentList = new List<string>();
                    }
                    tempSegmentList.Add(segments[count++]);
                    if (count < segments.Length)
                        currentSegment = segments[count].Substring(0, 3);
                    else
                    {
                        currentSegment = "";
                        break;
                    }
                }

                // This adds the group still open when the loop ends, which the loop itself never
                // closes.
                pathway1List.Add(new HL7.Structures.PPG_PCG_PATHWAY_Structure(tempSegmentList.ToArray(), fieldSeperator, encodingChars));
            }

            // Empty lists become empty arrays, so software and pathway1 are never null after
            // parsing.
            software = softwareList.ToArray();
            pathway1 = pathway1List.ToArray();
        }

        /// <summary>
        /// Writes the body only. Each lone segment and each SFT is preceded by '\r', and the
        /// structures add their own text unchanged.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder message = new StringBuilder();
            StringBuilder tempSeg = new StringBuilder();
            char segmentEnd = '\r';
            // A null array and an empty one are both skipped, so neither emits a stray separator.
            if (software != null && software.Count() != 0)
            {
                foreach (HL7.Segments.SFT_Segment loopSeg in software)
                {
                    // Prefixing rather than terminating means the text begins with '\r' whenever
                    // anything is written.
                    tempSeg.Append(segmentEnd);
                    tempSeg.Append(loopSeg.ToString(fieldSeperator, encodingChars));
                }
                message.Append(tempSeg);
                tempSeg = new StringBuilder();
            }
            if (userAuthenticationCredential != null)
                message.Append(segmentEnd + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            if (patientIdentification != null)
                message.Append(segmentEnd + patientIdentification.ToString(fieldSeperator, encodingChars));
            // The visit structure gets no '\r' from this method. The same holds for each pathway
            // below.
            if (patientVisit != null)
                message.Append(patientVisit.ToString(fieldSeperator, encodingChars));
            if (pathway1 != null && pathway1.Count() != 0)
            {
                foreach (HL7.Structures.PPG_PCG_PATHWAY_Structure loopSeg in pathway1)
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
            // A fresh MSH is parsed from the stored header text, so changing its messageType below
            // does not alter this message's own header object.
            Segments.MSH_Segment tempMSHSeg = new HL7.Segments.MSH_Segment(this.messageHeader.originalSegmentText);
            Segments.MSH_Segment messageHeaderSeg = new HL7.Segments.MSH_Segment();
            Segments.MSA_Segment AcknowledgementSeg = new Segments.MSA_Segment();
            messageHeaderSeg.fieldSeparator = tempMSHSeg.fieldSeparator;
            messageHeaderSeg.encodingCharacters = tempMSHSeg.encodingCharacters;
            // Sender and receiver application and facility trade places so the reply goes back to
            // the origin.
            messageHeaderSeg.sendingApplication = tempMSHSeg.receivingApplication;
            messageHeaderSeg.receivingApplication = tempMSHSeg.sendingApplication;
            messageHeaderSeg.sendingFacility = tempMSHSeg.receivingFacility;
            messageHeaderSeg.receivingFacility = tempMSHSeg.sendingFacility;
            // The timestamp is the local clock at the moment the ACK is built, as year, month,
            // day, hour, minute and second.
            messageHeaderSeg.dateTimeOfMessage = new DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            messageHeaderSeg.messageType = tempMSHSeg.messageType;
            // Both message code and structure become ACK on the messageType object taken from the
            // copy.
            messageHeaderSeg.messageType.messageCode = new DataTypes.ID_DataType("ACK", false);
            messageHeaderSeg.messageType.messageStructure = new DataTypes.ID_DataType("ACK", false);
            messageHeaderSeg.messageType.originalDataTypeText = "";
            messageHeaderSeg.messageControlId = tempMSHSeg.messageControlId;
            messageHeaderSeg.processingId = tempMSHSeg.processingId;
            // Version 2.7 and code AA are always written, whatever this message contains. The
            // control id is copied into both MSH and MSA.
            messageHeaderSeg.versionId = new DataTypes.VID_DataType("2.7", false);
            AcknowledgementSeg.acknowledgmentCode = new DataTypes.ID_DataType("AA", false);
            AcknowledgementSeg.messageControlId = tempMSHSeg.messageControlId;
            newMsg.messageHeader = messageHeaderSeg;
            newMsg.messageAcknowledgment = AcknowledgementSeg;
            return newMsg;
        }

    }
}
