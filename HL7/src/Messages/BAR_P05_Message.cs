using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using HL7.Segments;
using HL7.DataTypes;
using HL7.Tables;
using HL7.Structures;

namespace HL7.Messages
{
	/// <summary>
	/// This Message is sent from a Patient Accounting system to a billing system to add or change patient account and guarantor information.
	/// </summary>
	public class BAR_P05_Message : Message
	{
		/// <summary>
		/// Software Segment - Sequence 0 - Index 0
		/// </summary>
		/// <remarks>
		/// Repeats 0..Many in message.
		/// </remarks>
		private SFT_Segment[] _softwareSegment;

		/// <summary>
		/// The SoftwareSegment property provides the value of the SFT_Segment instance.
		/// </summary>
		/// <remarks>
		/// Repeats 0..Many in message.
		/// </remarks>
		public SFT_Segment[] softwareSegment
		{	
			get { return _softwareSegment; }
			set { _softwareSegment = value; }
		}

		/// <summary>
		/// User Authentication Credential Segment - Sequence 1 - Index 0
		/// </summary>
		/// <remarks>
		/// Repeats 0..1 in message.
		/// </remarks>
		private UAC_Segment _userAuthenticationCredential;

		/// <summary>
		/// The UserAuthenticationCredential property provides the value of the UAC_Segment instance.
		/// </summary>
		/// <remarks>
		/// Repeats 0..1 in message.
		/// </remarks>
		public UAC_Segment userAuthenticationCredential
		{	
			get { return _userAuthenticationCredential; }
			set { _userAuthenticationCredential = value; }
		}

		/// <summary>
		/// Event Type Segment - Sequence 2 - Index 0
		/// </summary>
		/// <remarks>
		/// Repeats 0..1 in message.
		/// </remarks>
		private EVN_Segment _eventType;

		/// <summary>
		/// The EventType property provides the value of the EVN_Segment instance.
		/// </summary>
		/// <remarks>
		/// Repeats 0..1 in message.
		/// </remarks>
		public EVN_Segment eventType
		{	
			get { return _eventType; }
			set { _eventType = value; }
		}

		/// <summary>
		/// Patient Identification Segment - Sequence 3 - Index 0
		/// </summary>
		/// <remarks>
		/// Repeats 0..1 in message.
		/// </remarks>
		private PID_Segment _patientIdentification;

		/// <summary>
		/// The PatientIdentification property provides the value of the PID_Segment instance.
		/// </summary>
		/// <remarks>
		/// Repeats 0..1 in message.
		/// </remarks>
		public PID_Segment patientIdentification
		{	
			get { return _patientIdentification; }
			set { _patientIdentification = value; }
		}

		/// <summary>
		/// Additional Demographics Segment - Sequence 4 - Index 0
		/// </summary>
		/// <remarks>
		/// Repeats 0..1 in message.
		/// </remarks>
		private PD1_Segment _additionalDemographics;

		/// <summary>
		/// The AdditionalDemographics property provides the value of the PD1_Segment instance.
		/// </summary>
		/// <remarks>
		/// Repeats 0..1 in message.
		/// </remarks>
		public PD1_Segment additionalDemographics
		{	
			get { return _additionalDemographics; }
			set { _additionalDemographics = value; }
		}

		/// <summary>
		/// Role Segment - Sequence 5 - Index 0
		/// </summary>
		/// <remarks>
		/// Repeats 0..Many in message.
		/// </remarks>
		private ROL_Segment[] _role;

		/// <summary>
		/// The Role property provides the value of the ROL_Segment instance.
		/// </summary>
		/// <remarks>
		/// Repeats 0..Many in message.
		/// </remarks>
		public ROL_Segment[] role
		{	
			get { return _role; }
			set { _role = value; }
		}

		/// <summary>
		/// Visit Group Structure - Sequence 6 - Index 0
		/// </summary>
		/// <remarks>
		/// Repeats 0..Many in message.
		/// </remarks>
		private BAR_P05_VISIT_Structure[] _visit1;


		/// <summary>
		/// The Visit1 property provides the value of the VISIT_Structure instance.
		/// </summary>
		/// <remarks>
		/// Repeats 0..Many in message.
		/// </remarks>
		public BAR_P05_VISIT_Structure[] visit1
		{	
			get { return _visit1; }
			set { _visit1 = value; }
		}
		
		/// <summary>
		/// Class Constructor
		/// </summary>
		public BAR_P05_Message() : base()
		{
		}

		/// <summary>
		/// Class Constructor
		/// </summary>
		/// <param name="message">HL7 Encoded String</param>
		public BAR_P05_Message(string message) : base()
		{
			// Splitting on both carriage return and line feed turns a CRLF pair into an empty
			// entry between segments. MessageParser drops such entries before the segment parser
			// calls Substring(0, 3).
			MessageParser(message.Split(new char[] { '\r', '\n' }));
		}

		/// <summary>
		/// Class Constructor
		/// </summary>
		/// <param name="message">Repeating HL7 Encoded Strings</param>
		public BAR_P05_Message(string[] message)
		{
			MessageParser(message);
		}

		/// <summary>
		/// Parses the Message
		/// </summary>
		/// <param name="segments">Array of segment strings</param>
		/// <param name="fieldSeperator">Message specific field seperator</param>
		/// <param name="encodingChars">Message specific encoding chars</param>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// Parsing starts at index 1 because segment 0 is taken to be the message header, which
			// the base class handles. With only the header, the name is empty and nothing is
			// read.
			int index = 1;
			string currSegment = index < segments.Length ? segments[index].Substring(0, 3) : "";

			var softwareSegments = new List<SFT_Segment>();
			var role1 = new List<ROL_Segment>();
			var visit1Structures = new List<BAR_P05_VISIT_Structure>();

			// Segments are matched strictly in the order the message defines. A segment that
			// appears out of order, or one not listed here, ends parsing quietly, and it and
			// everything after it are dropped.
			while (currSegment == "SFT")
			{
				softwareSegments.Add(new SFT_Segment(segments[index++], fieldSeperator, encodingChars));
				// Once the last segment has been read, the current tag becomes the empty string,
				// so no later test matches and the rest of the parse falls through.
				currSegment = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}

			if (currSegment == "UAC")
			{
				userAuthenticationCredential = new UAC_Segment(segments[index++], fieldSeperator, encodingChars);
				currSegment = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}

			if (currSegment == "EVN")
			{
				eventType = new EVN_Segment(segments[index++], fieldSeperator, encodingChars);
				currSegment = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}

			if (currSegment == "PID")
			{
				patientIdentification = new PID_Segment(segments[index++], fieldSeperator, encodingChars);
				currSegment = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}

			if (currSegment == "PD1")
			{
				additionalDemographics = new PD1_Segment(segments[index++], fieldSeperator, encodingChars);
				currSegment = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}

			while (currSegment == "ROL")
			{
				role1.Add(new ROL_Segment(segments[index++], fieldSeperator, encodingChars));
				currSegment = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}

			// The visit group is gathered as raw strings and split into one structure each time a
			// starting segment is seen after content. For example, the tags PV1, PV2, PV1, DG1
			// give two structures: PV1 PV2, then PV1 DG1.
			if (BAR_P05_VISIT_Structure.Contains(currSegment))
			{
				var tempStructSegments = new List<string>();

				while (BAR_P05_VISIT_Structure.Contains(currSegment))
				{
					// A start segment closes the previous group only when that group holds
					// something. The first PV1 therefore begins the first group instead of
					// producing an empty one.
					if (BAR_P05_VISIT_Structure.StartOfStructure(currSegment) && tempStructSegments.Count > 0)
					{
						visit1Structures.Add(new BAR_P05_VISIT_Structure(tempStructSegments.ToArray(), fieldSeperator, encodingChars));
						tempStructSegments = new List<string>();
					}
					tempStructSegments.Add(segments[index++]);
					if (index < segments.Length)
						currSegment = segments[index].Substring(0, 3);
					else
					{
						currSegment = "";
						// Leaving the loop at the end of input still lets the group being built be
						// flushed by the add that follows.
						break;
					}
				}

				// This adds the last group, which no following start segment has closed. The
				// surrounding if guarantees the group holds at least one segment.
				visit1Structures.Add(new BAR_P05_VISIT_Structure(tempStructSegments.ToArray(), fieldSeperator, encodingChars));
			}

			// Every repeating property is set to an array, empty when nothing matched, so after a
			// parse none of them is null.
			softwareSegment = softwareSegments.ToArray();
			role = role1.ToArray();
			visit1 = visit1Structures.ToArray();
		}

		/// <summary>
		/// Builds an HL7 Encoded String from the class properties
		/// </summary>
		/// <param name="fieldSeperator">Message specific field seperator</param>
		/// <param name="encodingChars">Message specific encoding chars</param>
		/// <returns>HL7 Encoded String</returns>
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			var sb = new StringBuilder();
			var tempSB = new StringBuilder();
			char eol = '\r';

			// Each segment is written with a leading carriage return, not a trailing one. The
			// output therefore starts with a separator, on the expectation that the header text
			// comes before it.
			if (softwareSegment != null && softwareSegment.Count() > 0)
			{
				foreach (var segment in softwareSegment)
				{
					tempSB.Append(eol);
					tempSB.Append(segment.ToString(fieldSeperator, encodingChars));
				}

				sb.Append(tempSB);
				tempSB = new StringBuilder();
			}

			if (userAuthenticationCredential != null)
				sb.Append(eol.ToString() + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));

			if (eventType != null)
				sb.Append(eol.ToString() + eventType.ToString(fieldSeperator, encodingChars));

			if (patientIdentification != null)
				sb.Append(eol.ToString() + patientIdentification.ToString(fieldSeperator, encodingChars));

			if (additionalDemographics != null)
				sb.Append(eol.ToString() + additionalDemographics.ToString(fieldSeperator, encodingChars));

			if (role != null && role.Count() > 0)
			{
				foreach (var segment in role)
				{
					tempSB.Append(eol);
					tempSB.Append(segment.ToString(fieldSeperator, encodingChars));
				}

				sb.Append(tempSB);
				tempSB = new StringBuilder();
			}

			if (visit1 != null && visit1.Count() > 0)
			{
				// No separator is added before a visit structure; the structure's own ToString is
				// relied on to begin each segment with one.
				foreach (var structure in visit1)
				{
					tempSB.Append(structure.ToString(fieldSeperator, encodingChars));
				}

				sb.Append(tempSB);
				tempSB = new StringBuilder();
			}

			return sb.ToString();
		}

		/// <summary>
		/// Builds an Acknowledgment Message based on the current message.
		/// </summary>
		/// <returns>ACK_Message object instance</returns>
		protected override ACK_Message BuildACK()
		{
			ACK_Message tempACK = new ACK_Message();
			// The header is re-parsed from its original text, so the reply reflects the message as
			// it was received, not any later edits to messageHeader.
			MSH_Segment tempMSH = new MSH_Segment(messageHeader.originalSegmentText);
			MSH_Segment msh = new MSH_Segment();
			MSA_Segment msa = new MSA_Segment();

			msh.fieldSeparator = tempMSH.fieldSeparator;
			msh.encodingCharacters = tempMSH.encodingCharacters;
			// Sender and receiver, both application and facility, are swapped so the
			// acknowledgement goes back to whoever sent the message.
			msh.sendingApplication = tempMSH.receivingApplication;
			msh.receivingApplication = tempMSH.sendingApplication;
			msh.sendingFacility = tempMSH.receivingFacility;
			msh.receivingFacility = tempMSH.sendingFacility;
			msh.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);

			// messageType is shared with tempMSH and then changed. Both the code and the structure
			// become "ACK", and the original text is cleared so the new values are what gets
			// written out.
			msh.messageType = tempMSH.messageType;
			msh.messageType.messageCode = new ID_DataType("ACK", false);
			msh.messageType.messageStructure = new ID_DataType("ACK", false);
			msh.messageType.originalDataTypeText = "";

			// Both MSH and MSA carry the incoming control id, which lets the sender match this
			// reply to its message.
			msh.messageControlId = tempMSH.messageControlId;
			msh.processingId = tempMSH.processingId;
			msh.versionId = new VID_DataType("2.7", false);

			// The reply is always "AA"; nothing here checks the content, and it is the same for
			// every message.
			msa.acknowledgmentCode = new ID_DataType("AA", false);
			msa.messageControlId = tempMSH.messageControlId;

			tempACK.messageHeader = msh;
			tempACK.messageAcknowledgment = msa;

			return tempACK;
		}
	}
}
