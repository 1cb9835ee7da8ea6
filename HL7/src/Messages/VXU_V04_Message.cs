/*
 * Parses a pipe-delimited message whose segments follow a fixed order, holds each part in a
 * property, writes it back as text and builds an acknowledgement for it. The constructors pass the
 * segment lines to the inherited MessageParser, which keeps them, parses the first one as the MSH
 * header and then calls the Parser override below with the separators read from that header.
 * Parser and MessageToString walk the same order: SFT, UAC, PID, PD1, NK1, the patient group, GT1,
 * then the insurance groups. BuildACK works only from the stored header text, so it needs a parsed
 * message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;
using HL7.Segments;
using HL7.Structures;

namespace HL7.Messages
{
    /// <summary>
    /// VXU - unsolicited vaccination record
    /// </summary>
    public class VXU_V04_Message : Message
    {
        /// <summary>
        /// Software Segment - optional, can repeat
        /// </summary>
        public SFT_Segment[] software { get; set; }

        /// <summary>
        /// User Authentication Credential - optional
        /// </summary>
        public UAC_Segment userAuthenticationCredential { get; set; }

        /// <summary>
        /// Patient Identification Segment - optional
        /// </summary>
        public PID_Segment patientIdentificationSegment { get; set; }

        /// <summary>
        /// Patient Additional Demographic - optional
        /// </summary>
        public PD1_Segment additionalDemographics { get; set; }

        /// <summary>
        /// Next of Kin / Associated Parties - optional, can repeat
        /// </summary>
        public NK1_Segment[] nextOfKinAssociatedParties { get; set; }

        /// <summary>
        /// Patient Record - optional
        /// </summary>
        public VXU_V04_PATIENT_Structure patient { get; set; }

        /// <summary>
        /// Guarantor & Insurance Record - optional, can repeat
        /// </summary>
        public GT1_Segment[] guarantor { get; set; }

        /// <summary>
        /// Insurance - optional, can repeat
        /// </summary>
        public VXU_V04_INSURANCE_Structure[] insurance { get; set; }

        /// <summary>
        /// Leaves every property null so a message can be filled in by hand before calling
        /// ToString.
        /// </summary>
        public VXU_V04_Message() : base()
        {
        }

        public VXU_V04_Message(string message) : base()
        {
            // Splitting on both CR and LF turns a CRLF pair into an empty entry between two
            // segments; MessageParser removes such entries before index 0 is taken as the header.
            this.MessageParser(message.Split(new char[] { '\r', '\n' }));
        }

        public VXU_V04_Message(string[] message)
            : base()
        {
            // The array must already hold one segment per entry with the MSH header first, since
            // MessageParser parses entry 0 as the header.
            this.MessageParser(message);
        }

        #region Parser

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Index 0 is the MSH header, already parsed by MessageParser, so the walk starts at 1;
            // segmentName stays "" when nothing follows the header.
            int cnt = 1;
            // Every segment string must have at least three characters, or Substring throws; an
            // empty string from splitting is dropped by MessageParser first.
            string segmentName = cnt < segments.Length ? segments[cnt].Substring(0, 3) : "";

            // Repeating parts are gathered in lists and copied to the array properties only at the
            // end of Parser.
            List<SFT_Segment> software = new List<SFT_Segment>();
            List<NK1_Segment> nextOfKinAssociatedParties = new List<NK1_Segment>();
            List<GT1_Segment> guarantor = new List<GT1_Segment>();
            List<VXU_V04_INSURANCE_Structure> insurance = new List<VXU_V04_INSURANCE_Structure>();

            // Each block consumes segments only while the current name matches its expected
            // position, so a segment out of this order ends all later matching and the remaining
            // lines are not read.
            while (segmentName == "SFT")
            {
                software.Add(new SFT_Segment(segments[cnt++], fieldSeperator, encodingChars));
                segmentName = cnt < segments.Length ? segments[cnt].Substring(0, 3) : "";
            }

            // Optional single segments take at most one line; a second UAC in a row would not
            // match any later block.
            if (segmentName == "UAC")
            {
                this.userAuthenticationCredential = new UAC_Segment(segments[cnt++], fieldSeperator, encodingChars);
                segmentName = cnt < segments.Length ? segments[cnt].Substring(0, 3) : "";
            }

            if (segmentName == "PID")
            {
                this.patientIdentificationSegment = new PID_Segment(segments[cnt++], fieldSeperator, encodingChars);
                segmentName = cnt < segments.Length ? segments[cnt].Substring(0, 3) : "";
            }

            if (segmentName == "PD1")
            {
                this.additionalDemographics = new PD1_Segment(segments[cnt++], fieldSeperator, encodingChars);
                segmentName = cnt < segments.Length ? segments[cnt].Substring(0, 3) : "";
            }

            while (segmentName == "NK1")
            {
                nextOfKinAssociatedParties.Add(new NK1_Segment(segments[cnt++], fieldSeperator, encodingChars));
                segmentName = cnt < segments.Length ? segments[cnt].Substring(0, 3) : "";
            }

            // Consecutive lines whose names VXU_V04_PATIENT_Structure.Contains accepts are
            // gathered into one patient structure.
            if (VXU_V04_PATIENT_Structure.Contains(segmentName))
            {
                var patientStr = new List<string>();
                while (VXU_V04_PATIENT_Structure.Contains(segmentName))
                {
                    patientStr.Add(segments[cnt++]);
                    if (cnt < segments.Length)
                        segmentName = segments[cnt].Substring(0, 3);
                    else
                    {
                        segmentName = "";
                        // Setting "" before leaving makes every later name check fail once the
                        // segments run out.
                        break;
                    }
                }
                // Built only when at least one matching line was found, otherwise patient stays
                // null.
                this.patient = new VXU_V04_PATIENT_Structure(patientStr.ToArray(), fieldSeperator, encodingChars);
            }

            while (segmentName == "GT1")
            {
                guarantor.Add(new GT1_Segment(segments[cnt++], fieldSeperator, encodingChars));
                segmentName = cnt < segments.Length ? segments[cnt].Substring(0, 3) : "";
            }

            // Insurance lines may form several structures, so the block below splits them into
            // groups.
            if (VXU_V04_INSURANCE_Structure.Contains(segmentName))
            {
                var insuranceStr = new List<string>();
                while (VXU_V04_INSURANCE_Structure.Contains(segmentName))
                {
                    // When StartOfStructure reports a group start and lines are already buffered,
                    // the buffered group is closed first; with names A, B, A and a start reported
                    // only for A, this yields two structures, [A, B] and [A].
                    if (VXU_V04_INSURANCE_Structure.StartOfStructure(segmentName))
                        if (insuranceStr.Count > 0)
                        {
                            insurance.Add(new VXU_V04_INSURANCE_Structure(insuranceStr.ToArray(), fieldSeperator, encodingChars));
                            insuranceStr = new List<string>();
                        }
                    insuranceStr.Add(segments[cnt++]);
                    if (cnt < segments.Length)
                        segmentName = segments[cnt].Substring(0, 3);
                    else
                    {
                        segmentName = "";
                        break;
                    }
                }
                // The last open group is closed here, so a run of insurance lines always gives at
                // least one structure.
                insurance.Add(new VXU_V04_INSURANCE_Structure(insuranceStr.ToArray(), fieldSeperator, encodingChars));
            }

            // These arrays are always set, to empty arrays when a segment type is absent, so a
            // parsed message never leaves them null.
            this.software = software.ToArray();
            this.nextOfKinAssociatedParties = nextOfKinAssociatedParties.ToArray();
            this.guarantor = guarantor.ToArray();
            this.insurance = insurance.ToArray();
        }

        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {

            // Builds the text after the header; the base ToString prepends the MSH output, and
            // each segment written here starts with a CR, so the result begins with a CR and has
            // none at the end.
            StringBuilder vxuMessage = new StringBuilder();
            StringBuilder field = new StringBuilder();
            char segmentBreak = '\r';

            // Null and empty arrays are both skipped, which covers hand-built messages as well as
            // parsed ones.
            if (this.software != null && this.software.Count() != 0)
            {
                foreach (SFT_Segment seg in this.software)
                {
                    field.Append(segmentBreak);
                    field.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                // The gathered SFT text is added in one step and the buffer replaced so the NK1
                // loop starts empty.
                vxuMessage.Append(field);
                field = new StringBuilder();
            }
          if (this.userAuthenticationCredential != null)
          {
            // Single segments are written in the same order Parser reads them, so parsing this
            // output again gives the same assignment.
            vxuMessage.Append(segmentBreak + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
          }
          if (this.patientIdentificationSegment != null)
          {
            vxuMessage.Append(segmentBreak + patientIdentificationSegment.ToString(fieldSeperator, encodingChars));
          }

          if (this.additionalDemographics != null)
          {
            vxuMessage.Append(segmentBreak + additionalDemographics.ToString(fieldSeperator, encodingChars));
          }

          if (this.nextOfKinAssociatedParties != null && this.nextOfKinAssociatedParties.Count() != 0)
            {
                foreach (NK1_Segment seg in this.nextOfKinAssociatedParties)
                {
                    field.Append(segmentBreak);
                    field.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                vxuMessage.Append(field);
                field = new StringBuilder();
            }
            // No CR is added before the patient structure here, so its own ToString output decides
            // the segment breaks.
            if (patient != null)
                vxuMessage.Append(this.patient.ToString(fieldSeperator, encodingChars));

            if (this.guarantor != null && this.guarantor.Count() != 0)
            {
                foreach (GT1_Segment seg in this.guarantor)
                {
                    field.Append(segmentBreak);
                    field.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                vxuMessage.Append(field);
                field = new StringBuilder();
            }
            if (this.insurance != null && this.insurance.Count() != 0)
            {
                foreach (VXU_V04_INSURANCE_Structure ins in this.insurance)
                {
                    // Insurance structures are appended back to back with no CR added between
                    // them.
                    field.Append(ins.ToString(fieldSeperator, encodingChars));
                }
                vxuMessage.Append(field);
                field = new StringBuilder();
            }
            // Returns "" when every part is null or empty, leaving the header alone.
            return vxuMessage.ToString();
        }


        #endregion Parser

        protected override ACK_Message BuildACK()
        {
            var msgACK = new ACK_Message();

            // Parsing the stored header text again gives a separate header object, so the
            // messageType changes below are made on that copy and not on this.messageHeader.
            var receivedMsgHeader = new MSH_Segment(this.messageHeader.originalSegmentText);

            MSH_Segment ackHeader = new MSH_Segment();
            ackHeader.fieldSeparator = receivedMsgHeader.fieldSeparator;
            ackHeader.encodingCharacters = receivedMsgHeader.encodingCharacters;
            // Sender and receiver, application and facility, are swapped so the acknowledgement
            // goes back to the sender.
            ackHeader.sendingApplication = receivedMsgHeader.receivingApplication;
            ackHeader.receivingApplication = receivedMsgHeader.sendingApplication;
            ackHeader.sendingFacility = receivedMsgHeader.receivingFacility;
            ackHeader.receivingFacility = receivedMsgHeader.sendingFacility;
            // The time stamp is the current local time in 14 digits, year through second.
            ackHeader.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            ackHeader.messageType = receivedMsgHeader.messageType;
            // The received message type object is reused with its code and structure set to ACK;
            // clearing originalDataTypeText drops the text it was parsed from.
            ackHeader.messageType.messageCode = new ID_DataType("ACK", false);
            ackHeader.messageType.messageStructure = new ID_DataType("ACK", false);
            ackHeader.messageType.originalDataTypeText = "";
            // The same control id goes into the header and the MSA segment, which ties the
            // acknowledgement to the received message.
            ackHeader.messageControlId = receivedMsgHeader.messageControlId;
            ackHeader.processingId = receivedMsgHeader.processingId;
            ackHeader.versionId = new VID_DataType("2.7", false);

            MSA_Segment ackSegment = new MSA_Segment();
            // The acknowledgement code is the fixed value AA, whatever the message contents.
            ackSegment.acknowledgmentCode = new ID_DataType("AA", false);
            ackSegment.messageControlId = receivedMsgHeader.messageControlId;

            // Only the header and MSA are set on the returned ACK_Message.
            msgACK.messageHeader = ackHeader;
            msgACK.messageAcknowledgment = ackSegment;

            return msgACK;
        }
    }
}
