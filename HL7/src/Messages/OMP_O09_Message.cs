/*
 * Reads and writes an OMP_O09 message body and builds its acknowledgment. The constructors hand
 * lines to the inherited MessageParser. The Parser override then reads, after the header, SFT
 * lines, one optional UAC, any NTE lines, and a single run of lines accepted by
 * OMP_O09_PATIENT_Structure.Contains, which becomes patient11. MessageToString writes the
 * properties in that order, and BuildACK uses the header text kept in base.messageHeader to
 * address an accept reply to the sender.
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
    public class OMP_O09_Message : Message
    {
        /// Optional
        public SFT_Segment[] software { get; set; }
        /// Optional
        public UAC_Segment userAuthenticationCredential { get; set; }
        /// Optional
        public NTE_Segment[] notesAndCommentsForHeader { get; set; }
        /// Optional
        public OMP_O09_PATIENT_Structure patient11 { get; set; }
        public OMP_O09_Message()
            : base()
        {
        }

        public OMP_O09_Message(string message)
        {
            MessageParser(message.Split(new char[] { '\r', '\n' }));
        }

        public OMP_O09_Message(string[] message)
        {
            MessageParser(message);
        }

        /// <summary>
        /// Index 0 is taken to be the MSH segment, so reading starts at 1. A message with only a
        /// header line reads no further segment.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
			// i is the index of the next line to read and only moves forward, one step per segment
			// taken.
			int i = 1;
 			// Substring(0, 3) throws on any segment shorter than three characters. Splitting on
 			// both CR and LF leaves an empty string between each CRLF pair, which MessageParser
 			// drops first.
 			string seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
 			List<SFT_Segment> Isoftware = new List<SFT_Segment>();
 			List<NTE_Segment> InotesAndCommentsForHeader = new List<NTE_Segment>();
			while (seg == "SFT")
			{
				Isoftware.Add(new SFT_Segment(segments[i++], fieldSeperator, encodingChars));
				seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			// UAC is taken at most once, and only straight after any SFT lines.
			if (seg == "UAC")
			{
				userAuthenticationCredential = new UAC_Segment(segments[i++], fieldSeperator, encodingChars);
				seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			// NTE lines are collected only at this point, between UAC and the patient lines.
			while (seg == "NTE")
			{
				InotesAndCommentsForHeader.Add(new NTE_Segment(segments[i++], fieldSeperator, encodingChars));
				seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			// If the next tag is not accepted, patient11 stays null and the remaining lines are
			// left unread.
			if (OMP_O09_PATIENT_Structure.Contains(seg))
			{
				List<string> ipatient11 = new List<string>();
				// All consecutive accepted lines go into one structure, and no start tag splits
				// them, so with accepted tags A and B the lines A B A B form a single patient11.
				while (OMP_O09_PATIENT_Structure.Contains(seg)) 
				{
					ipatient11.Add(segments[i++]);
					// When input runs out, seg is emptied and the loop exits, so the structure is
					// still built below.
					if (i < segments.Length)
						seg = segments[i].Substring(0, 3);
					else
					{
						seg = "";
						break;
					}
				}
			patient11 = new OMP_O09_PATIENT_Structure(ipatient11.ToArray(), fieldSeperator, encodingChars);
			}
			// These arrays are assigned last and are empty rather than null when nothing matched.
			software = Isoftware.ToArray();
			notesAndCommentsForHeader = InotesAndCommentsForHeader.ToArray();
		}
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			System.Text.StringBuilder fs = new System.Text.StringBuilder();
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// Segments each get a leading carriage return; the patient structure's text is
			// appended as returned, with none added.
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
			if (patient11 != null)
			{
				fs.Append(patient11.ToString(fieldSeperator, encodingChars));
			}
			return fs.ToString();
		}
        /// <summary>
        /// Builds an AA acknowledgment from a fresh parse of the header's original text. Sending
        /// and receiving application and facility are swapped, the processing id is kept, and the
        /// control id is echoed in MSH and MSA.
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
            ackMSH.dateTimeOfMessage = new DTM_DataType(System.DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            ackMSH.messageType = oldMessage.messageType;
            ackMSH.messageType.messageCode = new ID_DataType("ACK", false);
            ackMSH.messageType.messageStructure = new ID_DataType("ACK", false);
            ackMSH.messageType.originalDataTypeText = "";  // remove any event type code
            ackMSH.messageControlId = oldMessage.messageControlId;
            ackMSH.processingId = oldMessage.processingId;
            // The reply always claims version 2.7, whatever the incoming MSH said.
            ackMSH.versionId = new VID_DataType("2.7", false);
            ackMSA.acknowledgmentCode = new ID_DataType("AA", false);
            ackMSA.messageControlId = oldMessage.messageControlId;
            ack.messageHeader = ackMSH;
            ack.messageAcknowledgment = ackMSA;
            return ack;
        }
    }
}
