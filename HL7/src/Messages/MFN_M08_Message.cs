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
	/// MFN_M08_Message: Master Files Notification Test/Observation (Numeric) (MFN^M08)
	/// 
	/// Represents an HL7 MFN_M08 message structure.
	/// </summary>
	public class MFN_M08_Message : Message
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
		/// Master file identification segment
		/// </summary>
		public MFI_Segment masterFileIdentification { get; set; }

		/// <summary>
		/// Numeric test structures
		/// </summary>
		public MFN_M08_MF_TEST_NUMERIC_Structure[] mfTestNumeric { get; set; }

		/// <summary>
		/// Initializes a new message
		/// </summary>
		public MFN_M08_Message()
			: base()
		{
		}

		/// <summary>
		/// The constructor that takes a string that is split by carriage return and line feed.
		/// </summary>
		/// <param name="message">The message string.</param>
		public MFN_M08_Message(string message)
			: this(message.Split(new [] {'\r', '\n'}))
		{
		}

		/// <summary>
		/// The constructor that takes a string[].
		/// </summary>
		/// <param name="message">The message string[].</param>
		public MFN_M08_Message(string[] message)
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
			// Line 0 is the MSH header; a message with only a header gets an empty name here.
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

			// set masterFileIdentification
			if (segName == "MFI")
			{
				// MFI and UAC are each matched once, in order; a segment outside that order ends
				// the parse early.
				masterFileIdentification = new MFI_Segment(segments[count++], fieldSeperator, encodingChars);
				segName = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
			}

			List<MFN_M08_MF_TEST_NUMERIC_Structure> mfTestNumericList = new List<MFN_M08_MF_TEST_NUMERIC_Structure>();
			// One loop splits the run into several test groups; the list only holds the segments
			// of the group being built.
			if (MFN_M08_MF_TEST_NUMERIC_Structure.Contains(segName))
			{
				List<string> list = new List<string>();
				while (MFN_M08_MF_TEST_NUMERIC_Structure.Contains(segName))
				{
					// A start segment closes the group built so far; the Count check stops an
					// empty group being made from the very first segment.
					if (MFN_M08_MF_TEST_NUMERIC_Structure.StartOfStructure(segName) && list.Count > 0)
					{
						mfTestNumericList.Add(new MFN_M08_MF_TEST_NUMERIC_Structure(list.ToArray(), fieldSeperator,
						                                                           encodingChars));
						list = new List<string>();
					}

					// The current segment goes into the list only after any flush, so a start
					// segment always opens the new group.
					list.Add(segments[count++]);

					if (count < segments.Length)
						segName = segments[count].Substring(0, 3);
					else
					{
						segName = "";
						break;
					}
				}
				// The last group is added after the loop, both when a foreign segment ends it and
				// when the array runs out through break.
				mfTestNumericList.Add(new MFN_M08_MF_TEST_NUMERIC_Structure(list.ToArray(), fieldSeperator, encodingChars));
			}

			software = softwareList.ToArray();
			mfTestNumeric = mfTestNumericList.ToArray();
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

			if (masterFileIdentification != null)
				str.Append(segDelimiter + masterFileIdentification.ToString(fieldSeperator, encodingChars));

			// No delimiter goes before each structure; the structure is expected to write its own,
			// as the single segments here do.
			if (mfTestNumeric != null && mfTestNumeric.Count() != 0)
			{
				foreach (MFN_M08_MF_TEST_NUMERIC_Structure structure in mfTestNumeric)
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

			// The header is rebuilt from its text so that later changes to messageType affect only
			// this copy.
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
			// Because this is shared by reference with the copy, changing code and structure to
			// ACK leaves the received message unchanged.
			msh_ack.messageType = msh_sent.messageType;
			msh_ack.messageType.messageCode = new ID_DataType("ACK");
			msh_ack.messageType.messageStructure = new ID_DataType("ACK");
			msh_ack.messageType.originalDataTypeText = "";
			// The control id from the request is copied into both MSH and MSA, so the
			// acknowledgement can be linked back.
			msh_ack.messageControlId = msh_sent.messageControlId;
			msh_ack.processingId = msh_sent.processingId;
			// The version is fixed at 2.7 no matter which version came in.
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
