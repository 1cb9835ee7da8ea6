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
	/// BAR_P02_Message: Purge Patient Accounts (BAR^P02)
	/// 
	/// Represents an HL7 BAR_P02 message structure.
	/// </summary>
	public class BAR_P02_Message : Message
	{
		/// <summary>
		/// Software segments
		/// </summary>
		public SFT_Segment[] softwareSegment { get; set; }

		/// <summary>
		/// User authentication credential segment
		/// </summary>
		public UAC_Segment userAuthenticationCredential { get; set; }

		/// <summary>
		/// Event type segment
		/// </summary>
		public EVN_Segment eventType { get; set; }

		/// <summary>
		/// Patient structures
		/// </summary>
		public BAR_P02_PATIENT_Structure[] patient { get; set; }

		/// <summary>
		/// Initializes a new message
		/// </summary>
		public BAR_P02_Message()
			: base()
		{
		}

		/// <summary>
		/// The constructor that takes a string that is split by carriage return and line feed.
		/// </summary>
		/// <param name="message">The message string.</param>
		public BAR_P02_Message(string message)
			: this(message.Split(new [] {'\r', '\n'}))
		{
		}

		/// <summary>
		/// The constructor that takes a string[].
		/// </summary>
		/// <param name="message">The message string[].</param>
		public BAR_P02_Message(string[] message)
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
			// Index 0 holds MSH; each later line must have three or more characters to avoid an
			// exception.
			int count = 1;
			string segName = count < segments.Length ? segments[count].Substring(0, 3) : "";

			List<SFT_Segment> softwareList = new List<SFT_Segment>();
			while (segName == "SFT")
			{
				softwareList.Add(new SFT_Segment(segments[count++], fieldSeperator, encodingChars));
				segName = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
			}

			// set userAuthenticationCredential
			if (segName == "UAC")
			{
				userAuthenticationCredential = new UAC_Segment(segments[count++], fieldSeperator, encodingChars);
				segName = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
			}

			// set eventType
			if (segName == "EVN")
			{
				// EVN is read only after any SFT and UAC lines; if it comes first, those later
				// segments are not matched.
				eventType = new EVN_Segment(segments[count++], fieldSeperator, encodingChars);
				segName = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
			}

			List<BAR_P02_PATIENT_Structure> patientList = new List<BAR_P02_PATIENT_Structure>();
			// Repeated patients are split on each start segment, so one message can carry several
			// patient groups.
			if (BAR_P02_PATIENT_Structure.Contains(segName))
			{
				List<string> list = new List<string>();
				while (BAR_P02_PATIENT_Structure.Contains(segName))
				{
					// A start segment closes the group before it; the Count check keeps the first
					// segment from making an empty group.
					if (BAR_P02_PATIENT_Structure.StartOfStructure(segName) && list.Count > 0)
					{
						patientList.Add(new BAR_P02_PATIENT_Structure(list.ToArray(), fieldSeperator, encodingChars));
						list = new List<string>();
					}

					list.Add(segments[count++]);

					if (count < segments.Length)
						segName = segments[count].Substring(0, 3);
					else
					{
						segName = "";
						break;
					}
				}
				// The last group is added after the loop, whether it ends on a foreign segment or
				// at the end of the array.
				patientList.Add(new BAR_P02_PATIENT_Structure(list.ToArray(), fieldSeperator, encodingChars));
			}

			// The software array is named softwareSegment in this class, unlike software in the
			// others.
			softwareSegment = softwareList.ToArray();
			patient = patientList.ToArray();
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

			const char segDelimiter = '\r';
			if (softwareSegment != null && softwareSegment.Count() != 0)
			{
				foreach (SFT_Segment segment in softwareSegment)
				{
					newStr.Append(segDelimiter);
					newStr.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				str.Append(newStr);

				newStr = new StringBuilder();
			}

			if (userAuthenticationCredential != null)
				str.Append(segDelimiter + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));

			if (eventType != null)
				str.Append(segDelimiter + eventType.ToString(fieldSeperator, encodingChars));

			// Patient structures are joined with no separator here, since each writes its own
			// segment delimiters.
			if (patient != null && patient.Count() != 0)
			{
				foreach (BAR_P02_PATIENT_Structure structure in patient)
				{
					newStr.Append(structure.ToString(fieldSeperator, encodingChars));
				}
				str.Append(newStr);

				newStr = new StringBuilder();
			}

			return str.ToString();
		}

		/// <summary>
		/// Builds the ACK response for this message.
		/// </summary>
		/// <returns>ACK_Message</returns>
		protected override ACK_Message BuildACK()
		{
			ACK_Message ack = new ACK_Message();

			// A fresh parse of the original header text keeps the edits below away from the
			// received message.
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
			// This messageType belongs to the copy, so setting it to ACK does not change the
			// incoming header.
			msh_ack.messageType = msh_sent.messageType;
			msh_ack.messageType.messageCode = new ID_DataType("ACK");
			msh_ack.messageType.messageStructure = new ID_DataType("ACK");
			msh_ack.messageType.originalDataTypeText = "";
			// The reply echoes the incoming control id in both MSH and MSA for matching.
			msh_ack.messageControlId = msh_sent.messageControlId;
			msh_ack.processingId = msh_sent.processingId;
			// The version is fixed at 2.7.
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
