using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using HL7.DataTypes;
using HL7.Segments;
using HL7.Structures;

namespace HL7.Messages
{
	/// <summary>
	/// OML_O39_Message: General Laboratory Order Message (OML^O39)
	/// 
	/// Represents an HL7 OML_O39 message structure.
	/// </summary>
	public class OML_O39_Message : Message
	{
		/// <summary>
		/// Software segments
		/// </summary>
		public SFT_Segment[] software { get; set; }

		/// <summary>
		/// User authentication credential segment
		/// </summary>
		public UAC_Segment userAuthenticationCredential { get; set; }

		/// <summary>
		/// Notes and comments for the header
		/// </summary>
		public NTE_Segment[] notesAndCommentsForHeader { get; set; }

		/// <summary>
		/// Patient structure
		/// </summary>
		public OML_O39_PATIENT_Structure patient1 { get; set; }

		/// <summary>
		/// Initializes a new message
		/// </summary>
		public OML_O39_Message()
			: base()
		{
		}

		/// <summary>
		/// The constructor that takes a string that is split by carriage return and line feed.
		/// </summary>
		/// <param name="message">The message string.</param>
		public OML_O39_Message(string message)
			: this(message.Split(new [] {'\r', '\n'}))
		{
		}

		/// <summary>
		/// The constructor that takes a string[].
		/// </summary>
		/// <param name="message">The message string[].</param>
		public OML_O39_Message(string[] message)
		{
			// Parsing is handed to the base class, which is expected to call the Parser override
			// below with the split segments and the separator characters.
			MessageParser(message);
		}

		/// <summary>
		/// Parses the message into key parts.
		/// </summary>
		/// <param name="segments">List of segments in the message (as strings)</param>
		/// <param name="fieldSeperator">Character used to seperate fields</param>
		/// <param name="encodingChars">Encoding characters used</param>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// Index 0 is skipped because it holds the MSH header; each line read must be three or
			// more characters long.
			int count = 1;
			string segName = count < segments.Length ? segments[count].Substring(0, 3) : "";

			List<SFT_Segment> softwareList = new List<SFT_Segment>();
			// Each read of the next name is guarded by count, so a message that ends inside this
			// run leaves segName empty rather than reading past the array.
			while (segName == "SFT")
			{
				softwareList.Add(new SFT_Segment(segments[count++], fieldSeperator, encodingChars));
				segName = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
			}

			// set userAuthenticationCredential
			if (segName == "UAC")
			{
				// Only one UAC is taken here; a second UAC in a row is not matched by any later
				// step and stops the parse.
				userAuthenticationCredential = new UAC_Segment(segments[count++], fieldSeperator, encodingChars);
				segName = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
			}

			List<NTE_Segment> notesAndCommentsForHeaderList = new List<NTE_Segment>();
			while (segName == "NTE")
			{
				notesAndCommentsForHeaderList.Add(new NTE_Segment(segments[count++], fieldSeperator, encodingChars));
				segName = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
			}

			// set patient1
			if (OML_O39_PATIENT_Structure.Contains(segName))
			{
				List<string> list = new List<string>();
				while (OML_O39_PATIENT_Structure.Contains(segName))
				{
					list.Add(segments[count++]);

					if (count < segments.Length)
						segName = segments[count].Substring(0, 3);
					else
					{
						segName = "";
						// Leaving through break sets segName to empty, so nothing after this point
						// can match.
						break;
					}
				}
				patient1 = new OML_O39_PATIENT_Structure(list.ToArray(), fieldSeperator, encodingChars);
			}

			// Empty lists give empty arrays, not null, so writing the message back needs no extra
			// null checks here.
			software = softwareList.ToArray();
			notesAndCommentsForHeader = notesAndCommentsForHeaderList.ToArray();
		}

		/// <summary>
		/// Takes the current class and writes it to an HL7 message.
		/// </summary>
		/// <param name="fieldSeperator">The field seperator to use when writing the HL7 message.</param>
		/// <param name="encodingChars">The encoding characters to use when writing the HL7 message.</param>
		/// <returns>The HL7 message as a string.</returns>
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder str = new StringBuilder();
			StringBuilder newStr = new StringBuilder();

			// Each segment is written with a leading carriage return, so the result starts with a
			// delimiter and carries no trailing one; this fits text appended after the header.
			const char segDelimiter = '\r';
			if (software != null && software.Count() != 0)
			{
				foreach (SFT_Segment segment in software)
				{
					newStr.Append(segDelimiter);
					newStr.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				str.Append(newStr);

				newStr = new StringBuilder();
			}

			if (userAuthenticationCredential != null)
				str.Append(segDelimiter + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));

			if (notesAndCommentsForHeader != null && notesAndCommentsForHeader.Count() != 0)
			{
				foreach (NTE_Segment segment in notesAndCommentsForHeader)
				{
					newStr.Append(segDelimiter);
					newStr.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				str.Append(newStr);

				newStr = new StringBuilder();
			}

			// No delimiter is added before the patient group; its own ToString is expected to put
			// one before each of its segments.
			if (patient1 != null)
				str.Append(patient1.ToString(fieldSeperator, encodingChars));

			return str.ToString();
		}

		/// <summary>
		/// Builds the ACK response for this message.
		/// </summary>
		/// <returns>ACK_Message</returns>
		protected override ACK_Message BuildACK()
		{
			ACK_Message ack = new ACK_Message();

			// The sent header is parsed again from its original text, so the changes below do not
			// touch messageHeader.
			MSH_Segment msh_sent = new MSH_Segment(messageHeader.originalSegmentText);
			MSH_Segment msh_ack = new MSH_Segment();
			MSA_Segment msa = new MSA_Segment();

			msh_ack.fieldSeparator = msh_sent.fieldSeparator;
			msh_ack.encodingCharacters = msh_sent.encodingCharacters;
			msh_ack.sendingApplication = msh_sent.receivingApplication;
			msh_ack.receivingApplication = msh_sent.sendingApplication;
			msh_ack.sendingFacility = msh_sent.receivingFacility;
			msh_ack.receivingFacility = msh_sent.sendingFacility;
			msh_ack.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
			// messageType is shared by reference with msh_sent, which is a private copy, so
			// changing the code and structure to ACK leaves the received header unchanged.
			msh_ack.messageType = msh_sent.messageType;
			msh_ack.messageType.messageCode = new ID_DataType("ACK");
			msh_ack.messageType.messageStructure = new ID_DataType("ACK");
			msh_ack.messageType.originalDataTypeText = "";
			// The reply reuses the incoming control id in both the header and MSA, so the sender
			// can match the acknowledgement to its message.
			msh_ack.messageControlId = msh_sent.messageControlId;
			msh_ack.processingId = msh_sent.processingId;
			// The version is fixed at 2.7 whatever version the incoming message stated.
			msh_ack.versionId = new VID_DataType("2.7");

			// MSA segment
			msa.acknowledgmentCode = new ID_DataType("AA");
			msa.messageControlId = msh_sent.messageControlId;

			ack.messageHeader = msh_ack;
			ack.messageAcknowledgment = msa;

			return ack;
		}
	}
}
