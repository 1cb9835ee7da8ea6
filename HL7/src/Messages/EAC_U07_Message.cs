/*
 * Reads and writes an HL7 EAC^U07 message body: optional software segments, an optional user
 * credential, equipment detail, a run of command groups and an optional role segment, held as
 * public properties. Parser walks the lines after the header in that fixed order, reading each
 * part only when the next three-letter segment name matches. MessageToString writes the same parts
 * back in the same order. BuildACK builds a version 2.7 accept acknowledgment from the stored
 * header text.
 */
using HL7.Segments;
using HL7.DataTypes;
using System.Collections.Generic;
using HL7.Structures;
using System;
using System.Linq;
using System.Text;

namespace HL7.Messages
{
	public class EAC_U07_Message : Message
	{
		/// <summary>
		/// Parsing leaves this and command as empty arrays rather than null, but a message built
		/// with the empty constructor keeps them null.
		/// </summary>
		public SFT_Segment[] softwareSegment { get; set; }
		public UAC_Segment userAuthenticationCredential { get; set; }
		public EQU_Segment equipmentDetail { get; set; }
		public ROL_Segment roleDetail { get; set; }
		public EAC_U07_COMMAND_Structure[] command { get; set; }


		public EAC_U07_Message()
		{

		}

		public EAC_U07_Message(string message)
		{
			// Splitting on both CR and LF turns a CRLF pair into an empty line between segments,
			// which MessageParser drops; Substring(0, 3) throws on any other line shorter than
			// three characters.
			this.MessageParser(message.Split(new char[] { '\r', '\n' }));
		}

		public EAC_U07_Message(string[] message)
		{
			this.MessageParser(message);
		}

		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// Index 0 is skipped because the first line holds the header, which the base parser
			// handles; a message with no line after the header gets an empty name here.
			int segment = 1;
			// segmentHead always holds the name of the line at index segment, or an empty string
			// once the lines run out, so every check below reads only segmentHead.
			string segmentHead = segment < segments.Length ? segments[segment].Substring(0, 3) : "";
			List<SFT_Segment> SoftwareSegment = new List<SFT_Segment>();
			List<EAC_U07_COMMAND_Structure> commands = new List<EAC_U07_COMMAND_Structure>();
			while (segmentHead == "SFT")
			{
				SoftwareSegment.Add(new SFT_Segment(segments[segment++], fieldSeperator, encodingChars));
				segmentHead = (segment < segments.Length) ? segments[segment].Substring(0, 3) : "";
			}

			// Parts are matched strictly in order, so a UAC or EQU line placed after the commands
			// is not read into these properties.
			if (segmentHead == "UAC")
			{
				this.userAuthenticationCredential = new UAC_Segment(segments[segment++], fieldSeperator, encodingChars);
				segmentHead = (segment < segments.Length) ? segments[segment].Substring(0, 3) : "";
			}
			if (segmentHead == "EQU")
			{
				this.equipmentDetail = new EQU_Segment(segments[segment++], fieldSeperator, encodingChars);
				segmentHead = (segment < segments.Length) ? segments[segment].Substring(0, 3) : "";
			}
			// Contains decides which segment names belong to a command group, and StartOfStructure
			// decides which of them open a new group.
			if (EAC_U07_COMMAND_Structure.Contains(segmentHead))
			{
				List<string> command = new List<string>();
				while (EAC_U07_COMMAND_Structure.Contains(segmentHead))
				{
					// A name that opens a group closes the group gathered so far. For example, if
					// A opens a group and B does not, the lines A, B, A become two groups, [A, B]
					// and [A].
					if (EAC_U07_COMMAND_Structure.StartOfStructure(segmentHead) && command.Count > 0)
					{
						commands.Add(new EAC_U07_COMMAND_Structure(command.ToArray(), fieldSeperator, encodingChars));
						command = new List<string>();
					}
					command.Add(segments[segment++]);
					if (segment < segments.Length)
					{
						segmentHead = segments[segment].Substring(0, 3);
					}
					else
					{
						segmentHead = "";
						break;
					}
				}
				// The last group is added here, both when a non-command name ends the loop and
				// when the lines run out.
				commands.Add(new EAC_U07_COMMAND_Structure(command.ToArray(), fieldSeperator, encodingChars));
			}

			// Only one ROL line is read, and any lines after it are left unparsed here.
			if (segmentHead  == "ROL")
			{
				this.roleDetail = new ROL_Segment(segments[segment++], fieldSeperator, encodingChars);
				segmentHead = (segment < segments.Length) ? segments[segment].Substring(0, 3) : "";
			}

			this.softwareSegment = SoftwareSegment.ToArray();
			this.command = commands.ToArray();
		}

		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder message = new StringBuilder();
			StringBuilder line = new StringBuilder();
			// Each segment string is written with the carriage return before it, not after it, so
			// the body starts with a terminator.
			char seperator = HL7Constants.SEGMENT_TERMINATOR_CR;

			if (this.softwareSegment != null && this.softwareSegment.Count() > 0)
			{
				foreach (SFT_Segment segment in this.softwareSegment)
				{
					line.Append(seperator);
					line.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				message.Append(line);
				line = new StringBuilder();
			}
			if (this.userAuthenticationCredential != null)
			{
				message.Append(seperator + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
				
			}
			if (this.equipmentDetail != null)
			{
				message.Append(seperator + this.equipmentDetail.ToString(fieldSeperator, encodingChars));
				
			}
			if (this.command != null && this.command.Count() > 0)
			{
				foreach (EAC_U07_COMMAND_Structure segment in this.command)
				{
					// Command structures are appended exactly as their own ToString returns them,
					// with no terminator added at this point.
					line.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				message.Append(line);
				line = new StringBuilder();
			}
			if (this.roleDetail != null)
			{
				message.Append(seperator + this.roleDetail.ToString(fieldSeperator, encodingChars));
				
			}

			return message.ToString();
		}

		protected override ACK_Message BuildACK()
		{
			ACK_Message acceptMessage = new ACK_Message();

			// The reply header is built from a header parsed again from the stored original text,
			// with the sending and receiving application and facility swapped.
			MSH_Segment originalHeader = new MSH_Segment(this.messageHeader.originalSegmentText);

			MSH_Segment messageHeader = new MSH_Segment();
			MSA_Segment messageAcknowledgment = new MSA_Segment();

			messageHeader.fieldSeparator = originalHeader.fieldSeparator;
			messageHeader.encodingCharacters = originalHeader.encodingCharacters;
			messageHeader.sendingApplication = originalHeader.receivingApplication;
			messageHeader.receivingApplication = originalHeader.sendingApplication;
			messageHeader.sendingFacility = originalHeader.receivingFacility;
			messageHeader.receivingFacility = originalHeader.sendingFacility;
			// The format gives 14 digits to the second, in local time, with no time zone offset.
			messageHeader.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
			// The message type object is taken from the reparsed header, and its code and
			// structure are then overwritten with ACK.
			messageHeader.messageType = originalHeader.messageType;
			messageHeader.messageType.messageCode = new ID_DataType("ACK", false);
			messageHeader.messageType.messageStructure = new ID_DataType("ACK", false);
			messageHeader.messageType.originalDataTypeText = "";
			messageHeader.messageControlId = originalHeader.messageControlId;
			messageHeader.processingId = originalHeader.processingId;
			messageHeader.versionId = new VID_DataType("2.7", false);
			// AA is set on every reply. The original control id is echoed in both the header and
			// the MSA segment, so the sender can match the reply to its message.
			messageAcknowledgment.acknowledgmentCode = new ID_DataType("AA", false);
			messageAcknowledgment.messageControlId = originalHeader.messageControlId;

			acceptMessage.messageHeader = messageHeader;
			acceptMessage.messageAcknowledgment = messageAcknowledgment;
			return acceptMessage;

		}

	}
}
