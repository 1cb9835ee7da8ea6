/*
 * Reads and writes an MFN_M04 message body and builds its acknowledgment. After the header line,
 * Parser takes SFT lines, then at most one UAC and one MFI. It then cuts the following run of
 * lines into MF_CDM structures, using the structure's own Contains and StartOfStructure tests to
 * decide which lines belong and where each repetition begins. MessageToString writes the
 * properties back in that order, and BuildACK turns the kept header text into a reply addressed to
 * the sender.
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
    public class MFN_M04_Message : Message
    {
        /// Optional
        public SFT_Segment[] software { get; set; }
        /// Optional
        public UAC_Segment userAuthenticationCredential { get; set; }
        /// Required
        public MFI_Segment masterFileIdentification { get; set; }
        /// 1:* Required
        public MFN_M04_MF_CDM_Structure[] mfCdm { get; set; }
        public MFN_M04_Message()
            : base()
        {
        }

        public MFN_M04_Message(string message)
        {
            MessageParser(message.Split(new char[] { '\r', '\n' }));
        }

        public MFN_M04_Message(string[] message)
        {
            MessageParser(message);
        }

        /// <summary>
        /// Index 0 is assumed to be MSH. A message that has only MSH reads no further segment.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
			// i is the next unread line; every branch reads segments[i], advances i and reloads
			// seg, which is empty once the lines run out.
			int i = 1;
 			// Any segment shorter than three characters throws.
 			string seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
 			List<SFT_Segment> Isoftware = new List<SFT_Segment>();
 			List<MFN_M04_MF_CDM_Structure> ImfCdm = new List<MFN_M04_MF_CDM_Structure>();
			while (seg == "SFT")
			{
				Isoftware.Add(new SFT_Segment(segments[i++], fieldSeperator, encodingChars));
				seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			// UAC and MFI are taken at most once and in this order; a tag out of place ends the
			// parse, and the rest is left unread.
			if (seg == "UAC")
			{
				userAuthenticationCredential = new UAC_Segment(segments[i++], fieldSeperator, encodingChars);
				seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			if (seg == "MFI")
			{
				masterFileIdentification = new MFI_Segment(segments[i++], fieldSeperator, encodingChars);
				seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			// When the first line after MFI is not accepted by Contains, no group is read and
			// mfCdm ends up as an empty array.
			if (MFN_M04_MF_CDM_Structure.Contains(seg))
			{
				List<string> imfCdm = new List<string>();
				while (MFN_M04_MF_CDM_Structure.Contains(seg)) 
				{
					// A start tag closes the buffered lines into one structure, but only when the
					// buffer holds something, so the very first start tag opens a group instead of
					// emitting an empty one. With start tag S and member M, the lines S M M S M
					// give two structures, of three and two lines.
					if (MFN_M04_MF_CDM_Structure.StartOfStructure(seg) && imfCdm.Count > 0) {
						ImfCdm.Add(new MFN_M04_MF_CDM_Structure(imfCdm.ToArray(), fieldSeperator, encodingChars));
						imfCdm = new List<string>();
					}
					imfCdm.Add(segments[i++]);
					// At the end of input, seg is cleared and the loop is left, so the final add
					// below still runs.
					if (i < segments.Length)
						seg = segments[i].Substring(0, 3);
					else
					{
						seg = "";
						break;
					}
				}
				// The buffer is never empty here, since the loop body ran at least once.
				ImfCdm.Add(new MFN_M04_MF_CDM_Structure(imfCdm.ToArray(), fieldSeperator, encodingChars));
			}
			software = Isoftware.ToArray();
			mfCdm = ImfCdm.ToArray();
		}
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			System.Text.StringBuilder fs = new System.Text.StringBuilder();
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// Segments each get a leading carriage return; the MF_CDM structures below are
			// appended with none added here.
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

			// required, not square 
			if (masterFileIdentification != null)
			{
				fs.Append(del + masterFileIdentification.ToString(fieldSeperator, encodingChars));
			}
			
			// required repeating, not square
			if (mfCdm != null && mfCdm.Count() != 0)
			{
				// Each structure's text is appended exactly as its own ToString returns it.
				foreach (MFN_M04_MF_CDM_Structure s in mfCdm)
				{
					sb.Append(s.ToString(fieldSeperator, encodingChars));
				}
				fs.Append(sb);
				sb = new System.Text.StringBuilder();
			}
			return fs.ToString();
		}
        /// <summary>
        /// Builds an AA acknowledgment from a fresh parse of the header's original text. Sending
        /// and receiving application and facility are swapped, and the control id is echoed in both
        /// MSH and MSA; nothing from the body affects it.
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
            // Version 2.7 is written regardless of the version the incoming header carried.
            ackMSH.versionId = new VID_DataType("2.7", false);
            ackMSA.acknowledgmentCode = new ID_DataType("AA", false);
            ackMSA.messageControlId = oldMessage.messageControlId;
            ack.messageHeader = ackMSH;
            ack.messageAcknowledgment = ackMSA;
            return ack;
        }
    }
}
