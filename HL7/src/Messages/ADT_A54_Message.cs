using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using HL7.Segments;
using HL7.DataTypes;
using HL7.Tables;

namespace HL7.Messages
{
	/// <summary>
	/// This Message is sent from a Patient Accounting system to an ADT system to communicate changes to outpatient information. This is a trigger event message, NOT an unsolicited update event message
	/// </summary>
	public class ADT_A54_Message : Message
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
		/// Patient Visit Segment - Sequence 6 - Index 0
		/// </summary>
		/// <remarks>
		/// Repeats 0..1 in message.
		/// </remarks>
		private PV1_Segment _patientVisit;

		/// <summary>
		/// The PatientVisit property provides the value of the PV1_Segment instance.
		/// </summary>
		/// <remarks>
		/// Repeats 0..1 in message.
		/// </remarks>
		public PV1_Segment patientVisit
		{	
			get { return _patientVisit; }
			set { _patientVisit = value; }
		}

		/// <summary>
		/// Patient Visit Additional Information Segment - Sequence 7 - Index 0
		/// </summary>
		/// <remarks>
		/// Repeats 0..1 in message.
		/// </remarks>
		private PV2_Segment _patientVisitAdditionalInfo;

		/// <summary>
		/// The PatientVisitAdditionalInfo property provides the value of the PV2_Segment instance.
		/// </summary>
		/// <remarks>
		/// Repeats 0..1 in message.
		/// </remarks>
		public PV2_Segment patientVisitAdditionalInfo
		{	
			get { return _patientVisitAdditionalInfo; }
			set { _patientVisitAdditionalInfo = value; }
		}

		/// <summary>
		/// Role Segment - Sequence 9 - Index 0
		/// </summary>
		/// <remarks>
		/// Repeats 0..Many in message.
		/// </remarks>
		private ROL_Segment[] _role1;


		/// <summary>
		/// The Role1 property provides the value of the ROL_Segment instance.
		/// </summary>
		/// <remarks>
		/// Repeats 0..Many in message.
		/// </remarks>
		public ROL_Segment[] role1
		{	
			get { return _role1; }
			set { _role1 = value; }
		}
		
		/// <summary>
		/// Class Constructor
		/// </summary>
		public ADT_A54_Message() : base()
		{
		}

		/// <summary>
		/// Class Constructor
		/// </summary>
		/// <param name="message">HL7 Encoded String</param>
		public ADT_A54_Message(string message) : base()
		{
			// The split on carriage return and line feed matches the BAR_P05 parser, and a CRLF
			// pair again leaves an empty entry between segments.
			MessageParser(message.Split(new char[] { '\r', '\n' }));
		}

		/// <summary>
		/// Class Constructor
		/// </summary>
		/// <param name="message">Repeating HL7 Encoded Strings</param>
		public ADT_A54_Message(string[] message)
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
			// Segment 0 is treated as the header and skipped. With fewer than two entries this
			// line gives an empty name.
			int index = 1;
			string currSegment = index < segments.Length ? segments[index].Substring(0, 3) : "";

			var softwareSegments = new List<SFT_Segment>();
			var roleSegments = new List<ROL_Segment>();
			var role1Segments = new List<ROL_Segment>();

			// Segments are read in a fixed order. Anything unexpected stops the parse, and the
			// rest of the message is ignored without any error.
			while (currSegment == "SFT")
			{
				softwareSegments.Add(new SFT_Segment(segments[index++], fieldSeperator, encodingChars));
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

			// These ROL segments follow PD1 and go to role. Any that come after PV1 or PV2 go to
			// role1, so which list a ROL lands in depends on where it sits.
			while (currSegment == "ROL")
			{
				roleSegments.Add(new ROL_Segment(segments[index++], fieldSeperator, encodingChars));
				currSegment = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}

			// PV1 and PV2 are each optional and appear at most once; a second PV1 ends the parse.
			if (currSegment == "PV1")
			{
				patientVisit = new PV1_Segment(segments[index++], fieldSeperator, encodingChars);
				currSegment = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}

			if (currSegment == "PV2")
			{
				patientVisitAdditionalInfo = new PV2_Segment(segments[index++], fieldSeperator, encodingChars);
				currSegment = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}

			// When both PV1 and PV2 are missing, this loop reads no ROL segments, because the
			// earlier loop has already taken every consecutive ROL. role1 therefore stays empty.
			while (currSegment == "ROL")
			{
				role1Segments.Add(new ROL_Segment(segments[index++], fieldSeperator, encodingChars));
				currSegment = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}

			// The repeating properties always come out as arrays, possibly empty, and never as
			// null.
			softwareSegment = softwareSegments.ToArray();
			role = roleSegments.ToArray();
			role1 = role1Segments.ToArray();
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

			// Each segment is written with a leading carriage return, so the text produced is
			// meant to follow the header directly.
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

			// ROL segments are written out in two separate blocks, role before the visit segments
			// and role1 after them. Keeping that order lets the parser return each segment to the
			// same list it came from.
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

			if (patientVisit != null)
				sb.Append(eol.ToString() + patientVisit.ToString(fieldSeperator, encodingChars));

			if (patientVisitAdditionalInfo != null)
				sb.Append(eol.ToString() + patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));

			if (role1 != null && role1.Count() > 0)
			{
				foreach (var segment in role1)
				{
					tempSB.Append(eol);
					tempSB.Append(segment.ToString(fieldSeperator, encodingChars));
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
			// The header is rebuilt from its received text, so any changes made to messageHeader
			// after parsing have no effect on the reply.
			MSH_Segment tempMSH = new MSH_Segment(messageHeader.originalSegmentText);
			MSH_Segment msh = new MSH_Segment();
			MSA_Segment msa = new MSA_Segment();

			msh.fieldSeparator = tempMSH.fieldSeparator;
			msh.encodingCharacters = tempMSH.encodingCharacters;
			// Application and facility values are swapped so the reply is addressed back to the
			// original sender.
			msh.sendingApplication = tempMSH.receivingApplication;
			msh.receivingApplication = tempMSH.sendingApplication;
			msh.sendingFacility = tempMSH.receivingFacility;
			msh.receivingFacility = tempMSH.sendingFacility;
			msh.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);

			// The message type object is reused from the parsed header and changed in place to
			// ACK/ACK. Its original text is cleared so the new values are written out.
			msh.messageType = tempMSH.messageType;
			msh.messageType.messageCode = new ID_DataType("ACK", false);
			msh.messageType.messageStructure = new ID_DataType("ACK", false);
			msh.messageType.originalDataTypeText = "";

			// The incoming control id is echoed in both MSH and MSA so the sender can match the
			// reply to its message.
			msh.messageControlId = tempMSH.messageControlId;
			msh.processingId = tempMSH.processingId;
			// The version is always written as "2.7", whatever version the incoming message
			// carried.
			msh.versionId = new VID_DataType("2.7", false);

			// The acknowledgement code is always "AA" and does not depend on how the message was
			// parsed.
			msa.acknowledgmentCode = new ID_DataType("AA", false);
			msa.messageControlId = tempMSH.messageControlId;

			tempACK.messageHeader = msh;
			tempACK.messageAcknowledgment = msa;

			return tempACK;
		}
	}
}
