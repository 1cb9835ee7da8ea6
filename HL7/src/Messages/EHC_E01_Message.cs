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
	/// EHC_E01_Message: Dispatch/Deliver an Invoice (EHC^E01)
	/// 
	/// Represents an HL7 EHC_E01 message structure.
	/// </summary>
	public class EHC_E01_Message : Message
	{
		/// <summary>
		/// Software segments
		/// </summary>
		public SFT_Segment[] software { get; set; }

		/// <summary>
		/// User authentication credential segments
		/// </summary>
		public UAC_Segment[] userAuthenticationCredential { get; set; }

		/// <summary>
		/// Invoice information structure
		/// </summary>
		public EHC_E01_INVOICE_INFORMATION_Structure invoiceInformation { get; set; }

		/// <summary>
		/// Initializes a new message
		/// </summary>
		public EHC_E01_Message()
			: base()
		{
		}

		/// <summary>
		/// The constructor that takes a string that is split by carriage return and line feed.
		/// </summary>
		/// <param name="message">The message string.</param>
		public EHC_E01_Message(string message)
			: this(message.Split(new [] {'\r', '\n'}))
		{
		}

		/// <summary>
		/// The constructor that takes a string[].
		/// </summary>
		/// <param name="message">The message string[].</param>
		public EHC_E01_Message(string[] message)
		{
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
			// Starts after the MSH header at index 0; with only one line the name is empty.
			int count = 1;
			string segName = count < segments.Length ? segments[count].Substring(0, 3) : "";

			List<SFT_Segment> softwareList = new List<SFT_Segment>();
			while (segName == "SFT")
			{
				softwareList.Add(new SFT_Segment(segments[count++], fieldSeperator, encodingChars));
				segName = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
			}

			// Unlike the other messages, this one accepts any number of UAC segments in a row and
			// keeps them all.
			List<UAC_Segment> userAuthenticationCredentialList = new List<UAC_Segment>();
			while (segName == "UAC")
			{
				userAuthenticationCredentialList.Add(new UAC_Segment(segments[count++], fieldSeperator, encodingChars));
				segName = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
			}

			// set invoiceInformation
			if (EHC_E01_INVOICE_INFORMATION_Structure.Contains(segName))
			{
				List<string> list = new List<string>();
				while (EHC_E01_INVOICE_INFORMATION_Structure.Contains(segName))
				{
					list.Add(segments[count++]);

					if (count < segments.Length)
						segName = segments[count].Substring(0, 3);
					else
					{
						segName = "";
						// Running out of lines ends the loop with segName empty, so the structure
						// still gets all it has collected.
						break;
					}
				}
				invoiceInformation = new EHC_E01_INVOICE_INFORMATION_Structure(list.ToArray(), fieldSeperator, encodingChars);
			}

			// Both arrays are set even when empty, so callers get empty arrays rather than null.
			software = softwareList.ToArray();
			userAuthenticationCredential = userAuthenticationCredentialList.ToArray();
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

			// A carriage return is written before each segment, never after, giving output that
			// follows the header text.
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

			// Each UAC is written in its own line, in the order it was parsed.
			if (userAuthenticationCredential != null && userAuthenticationCredential.Count() != 0)
			{
				foreach (UAC_Segment segment in userAuthenticationCredential)
				{
					newStr.Append(segDelimiter);
					newStr.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				str.Append(newStr);

				newStr = new StringBuilder();
			}

			// The invoice structure adds its own delimiters; none is added here.
			if (invoiceInformation != null)
				str.Append(invoiceInformation.ToString(fieldSeperator, encodingChars));

			return str.ToString();
		}

		/// <summary>
		/// Builds the ACK response for this message.
		/// </summary>
		/// <returns>ACK_Message</returns>
		protected override ACK_Message BuildACK()
		{
			ACK_Message ack = new ACK_Message();

			// The sent header is parsed again from text, so changing messageType below leaves
			// messageHeader as it was.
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
			msh_ack.messageType = msh_sent.messageType;
			msh_ack.messageType.messageCode = new ID_DataType("ACK");
			msh_ack.messageType.messageStructure = new ID_DataType("ACK");
			msh_ack.messageType.originalDataTypeText = "";
			// Both MSH and MSA take the incoming control id so the sender can pair the reply with
			// its message.
			msh_ack.messageControlId = msh_sent.messageControlId;
			msh_ack.processingId = msh_sent.processingId;
			// The version is always 2.7 here.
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
