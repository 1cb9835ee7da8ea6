/*
 * Reads and writes an OMN_O07 message body and builds its acknowledgment. After the header, Parser
 * takes SFT lines, at most one UAC and any NTE lines. It then gathers every following line that
 * OMN_O07_PATIENT_Structure.Contains accepts into one patient structure. MessageToString emits the
 * same properties in the same order, and BuildACK turns the stored header text into an accept
 * reply sent back to the sender.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.DataTypes;
using HL7.Groups;
using HL7.Structures;

namespace HL7.Messages
{
    public class OMN_O07_Message : Message
    {
        /// Optional
        public SFT_Segment[] software { get; set; }
        /// Optional
        public UAC_Segment userAuthenticationCredential { get; set; }
        /// Optional
        public NTE_Segment[] notesAndCommentsForHeader { get; set; }
        /// Optional
        public OMN_O07_PATIENT_Structure patient1 { get; set; }
        public OMN_O07_Message()
            : base()
        {
        }

        public OMN_O07_Message(string message)
        {
            MessageParser(message.Split(new char[] { '\r', '\n' }));
        }

        public OMN_O07_Message(string[] message)
        {
            MessageParser(message);
        }

        /// <summary>
        /// Parsing starts at index 1 because index 0 is taken as MSH. A message that has only MSH
        /// reads no further segment.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
			// i marks the next unread line; seg is the tag of segments[i], or empty past the end,
			// and is refreshed after each read.
			int i = 1;
 			// Segments under three characters throw here. Splitting on both CR and LF creates
 			// empty entries for CRLF input, but MessageParser drops them first.
 			string seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
 			List<SFT_Segment> Isoftware = new List<SFT_Segment>();
 			List<NTE_Segment> InotesAndCommentsForHeader = new List<NTE_Segment>();
			while (seg == "SFT")
			{
				Isoftware.Add(new SFT_Segment(segments[i++], fieldSeperator, encodingChars));
				seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			if (seg == "UAC")
			{
				userAuthenticationCredential = new UAC_Segment(segments[i++], fieldSeperator, encodingChars);
				seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			// Header notes are read only at this step, so an SFT or UAC line that shows up after
			// the notes is not matched by the earlier steps, which have already run.
			while (seg == "NTE")
			{
				InotesAndCommentsForHeader.Add(new NTE_Segment(segments[i++], fieldSeperator, encodingChars));
				seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			// There is one patient structure, not a list: every consecutive line accepted by
			// Contains goes into it, with no split at a start tag.
			if (OMN_O07_PATIENT_Structure.Contains(seg))
			{
				List<string> ipatient1 = new List<string>();
				while (OMN_O07_PATIENT_Structure.Contains(seg)) 
				{
					ipatient1.Add(segments[i++]);
					// Reaching the end clears seg and leaves the loop; lines after the first
					// unaccepted one are not read.
					if (i < segments.Length)
						seg = segments[i].Substring(0, 3);
					else
					{
						seg = "";
						break;
					}
				}
			// This is built only when the first line matched, so patient1 stays null when no
			// patient line follows the notes; the list is never empty here.
			patient1 = new OMN_O07_PATIENT_Structure(ipatient1.ToArray(), fieldSeperator, encodingChars);
			}
			// Both arrays are set even when empty, so after a parse they are never null.
			software = Isoftware.ToArray();
			notesAndCommentsForHeader = InotesAndCommentsForHeader.ToArray();
		}
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			System.Text.StringBuilder fs = new System.Text.StringBuilder();
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// Each segment is written after a carriage return; the patient structure is appended
			// with none added here.
			char del = '\r';
			// optional repeating, square
			if (software != null && software.Count() != 0)
			{
				foreach (SFT_Segment s in software)
				{
					sb.Append(del);
					sb.Append(s.ToString(fieldSeperator, encodingChars));
				}
				fs.Append(sb);
				sb = new System.Text.StringBuilder();
			}

			// optional, square
			if (userAuthenticationCredential != null)
			{
				fs.Append(del + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
			}

			// optional repeating, square
			if (notesAndCommentsForHeader != null && notesAndCommentsForHeader.Count() != 0)
			{
				foreach (NTE_Segment s in notesAndCommentsForHeader)
				{
					sb.Append(del);
					sb.Append(s.ToString(fieldSeperator, encodingChars));
				}
				fs.Append(sb);
				sb = new System.Text.StringBuilder();
			}

			// optional, square
			if (patient1 != null)
			{
				fs.Append(patient1.ToString(fieldSeperator, encodingChars));
			}
			return fs.ToString();
		}
        /// <summary>
        /// Answers with acknowledgment code AA regardless of the body, using a fresh parse of the
        /// stored header text. Application and facility trade places, the control id is echoed in
        /// MSH and MSA, and the version is set to 2.7.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ack = new ACK_Message();
            MSH_Segment oldMessage = new MSH_Segment(base.messageHeader.originalSegmentText);
            MSH_Segment ackMSH = new MSH_Segment();
            MSA_Segment ackMSA = new MSA_Segment();
            ackMSH.fieldSeparator = oldMessage.fieldSeparator;
            ackMSH.encodingCharacters = oldMessage.encodingCharacters;
            ackMSH.sendingApplication = oldMessage.receivingApplication;
            ackMSH.receivingApplication = oldMessage.sendingApplication;
            ackMSH.sendingFacility = oldMessage.receivingFacility;
            ackMSH.receivingFacility = oldMessage.sendingFacility;
            // The timestamp is the local time of the call, 14 digits from year to second.
            ackMSH.dateTimeOfMessage = new DTM_DataType(System.DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            ackMSH.messageType = oldMessage.messageType;
            ackMSH.messageType.messageCode = new ID_DataType("ACK", false);
            ackMSH.messageType.messageStructure = new ID_DataType("ACK", false);
            ackMSH.messageType.originalDataTypeText = "";  // remove any event type code
            ackMSH.messageControlId = oldMessage.messageControlId;
            ackMSH.processingId = oldMessage.processingId;
            ackMSH.versionId = new VID_DataType("2.7", false);
            ackMSA.acknowledgmentCode = new ID_DataType("AA", false);
            ackMSA.messageControlId = oldMessage.messageControlId;
            ack.messageHeader = ackMSH;
            ack.messageAcknowledgment = ackMSA;
            return ack;
        }
    }
}
