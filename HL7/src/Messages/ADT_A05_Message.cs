using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.DataTypes;
using HL7.Structures;

namespace HL7.Messages
{
	// MSH - M - Message Header
	// SFT - O - Software
	// UAC - O - User Authentication Credential
	// EVN - M - Event Type
	// PID - M - Patient Identification
	// PD1 - O - Additional Demographics
	// ARV - O - Access Restrictions
	// ROL - O - Role
	// NK1 - O - Next of Kin/Associated Parties
	// PV1 - M - Patient Visit
	// PV2 - O - Patient Visit - Additional Info
	// ARV - O - Access Restrictions
	// ROL - O - Role
	// DB1 - O - Disability Information
	// OBX - O - Observation/Result
	// AL1 - O - Allergy Information
	// DG1 - O - Diagnosis Information
	// DRG - O - Diagnosis Related Group
	// ADT_A05_PROCEDURE - O
	//     PRC  - O - Procedures
	//     [ ROL ]  - O - Role
	// GT1 - O - Guarantor
	// ADT_A05_INSURANCE - O
	//     IN1  - O - Insurance
	//     [ IN2 ]  - O - Insurance Additional Information
	//     [ { IN3 } ]  - O - Insurance Additional Information – Certification
	//     [ ROL ]  - O - Role
	// ACC - O - Accident Information
	// UB1 - O - Universal Bill Information 
	// UB2 - O - Universal Bill 92 Information
	public class ADT_A05_Message : Message
	{
		// These are the fields of the HL7 ADT_A05 Message
		public SFT_Segment[] softwareSegment { get; set; }
		public UAC_Segment userAuthenticationCredential { get; set; }
		public EVN_Segment eventType { get; set; }
		public PID_Segment patientIdentification { get; set; }
		public PD1_Segment additionalDemographics { get; set; }
		public ARV_Segment[] accessRestrictions { get; set; }
		public ROL_Segment[] role { get; set; }
		public NK1_Segment[] nextOfKinAssociatedParties { get; set; }
		public PV1_Segment patientVisit { get; set; }
		public PV2_Segment patientVisitAdditionalInfo { get; set; }
		public ARV_Segment[] accessRestrictions1 { get; set; }
		public ROL_Segment[] role1 { get; set; }
		public DB1_Segment[] disabilityInformation { get; set; }
		public OBX_Segment[] observationResult { get; set; }
		public AL1_Segment[] allergyInformation { get; set; }
		public DG1_Segment[] diagnosisInformation { get; set; }
		public DRG_Segment diagnosisRelatedGroup { get; set; }
		public ADT_A05_PROCEDURE_Structure[] procedure { get; set; }
		public GT1_Segment[] guarantor { get; set; }
		public ADT_A05_INSURANCE_Structure[] insurance { get; set; }
		public ACC_Segment accidentInformation { get; set; }
		public UB1_Segment universalBillInformation { get; set; }
		public UB2_Segment universalBill92Information { get; set; }

		// constructors
		public ADT_A05_Message() { }
		public ADT_A05_Message(string message)
		{
			// Splitting on both characters turns a "\r\n" pair into an empty entry between the two
			// lines.
			MessageParser(message.Split('\r', '\n'));
		}
		public ADT_A05_Message(string[] message)
		{
			MessageParser(message);
		}

		// Called from the base class can not access Parser directly.
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// Index 0 is never read here, so the parse starts at the second line, the one after
			// the message header.
			int currentSegment = 1;
			// The first three characters of each line name its segment, and every branch below
			// tests only that name.
			string nextSegment = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";
			// create the temporary arrays
			var softwareSegment = new List<SFT_Segment>();
			var accessRestrictions = new List<ARV_Segment>();
			var role = new List<ROL_Segment>();
			var nextOfKinAssociatedParties = new List<NK1_Segment>();
			var accessRestrictions1 = new List<ARV_Segment>();
			var role1 = new List<ROL_Segment>();
			var disabilityInformation = new List<DB1_Segment>();
			var observationResult = new List<OBX_Segment>();
			var allergyInformation = new List<AL1_Segment>();
			var diagnosisInformation = new List<DG1_Segment>();
			var guarantor = new List<GT1_Segment>();
			var procedure = new List<ADT_A05_PROCEDURE_Structure>();
			var insurance = new List<ADT_A05_INSURANCE_Structure>();

			// SFT - O - Software
			while (nextSegment == "SFT")
			{
				softwareSegment.Add(new SFT_Segment(segments[currentSegment++], fieldSeperator, encodingChars));
				// When the input runs out, the name becomes empty, so no later test matches and
				// the remaining branches are skipped.
				nextSegment = (currentSegment < segments.Length) ? segments[currentSegment].Substring(0, 3) : "";
			}

			// UAC - O - User Authentication Credential
			if (nextSegment == "UAC")
			{
				userAuthenticationCredential = new UAC_Segment(segments[currentSegment++], fieldSeperator, encodingChars);
				nextSegment = (currentSegment < segments.Length) ? segments[currentSegment].Substring(0, 3) : "";
			}

			// EVN - M - Event Type
			if (nextSegment == "EVN")
			{
				eventType = new EVN_Segment(segments[currentSegment++], fieldSeperator, encodingChars);
				nextSegment = (currentSegment < segments.Length) ? segments[currentSegment].Substring(0, 3) : "";
			}

			// PID - M - Patient Identification
			if (nextSegment == "PID")
			{
				patientIdentification = new PID_Segment(segments[currentSegment++], fieldSeperator, encodingChars);
				nextSegment = (currentSegment < segments.Length) ? segments[currentSegment].Substring(0, 3) : "";
			}

			// PD1 - O - Additional Demographics
			if (nextSegment == "PD1")
			{
				additionalDemographics = new PD1_Segment(segments[currentSegment++], fieldSeperator, encodingChars);
				nextSegment = (currentSegment < segments.Length) ? segments[currentSegment].Substring(0, 3) : "";
			}

			// ARV - O - Access Restrictions
			while (nextSegment == "ARV")
			{
				accessRestrictions.Add(new ARV_Segment(segments[currentSegment++], fieldSeperator, encodingChars));
				nextSegment = (currentSegment < segments.Length) ? segments[currentSegment].Substring(0, 3) : "";
			}

			// ROL - O - Role
			while (nextSegment == "ROL")
			{
				role.Add(new ROL_Segment(segments[currentSegment++], fieldSeperator, encodingChars));
				nextSegment = (currentSegment < segments.Length) ? segments[currentSegment].Substring(0, 3) : "";
			}

			// NK1 - O - Next of Kin/Associated Parties
			while (nextSegment == "NK1")
			{
				nextOfKinAssociatedParties.Add(new NK1_Segment(segments[currentSegment++], fieldSeperator, encodingChars));
				nextSegment = (currentSegment < segments.Length) ? segments[currentSegment].Substring(0, 3) : "";
			}

			// PV1 - M - Patient Visit
			if (nextSegment == "PV1")
			{
				patientVisit = new PV1_Segment(segments[currentSegment++], fieldSeperator, encodingChars);
				nextSegment = (currentSegment < segments.Length) ? segments[currentSegment].Substring(0, 3) : "";
			}

			// PV2 - O - Patient Visit - Additional Info
			if (nextSegment == "PV2")
			{
				patientVisitAdditionalInfo = new PV2_Segment(segments[currentSegment++], fieldSeperator, encodingChars);
				nextSegment = (currentSegment < segments.Length) ? segments[currentSegment].Substring(0, 3) : "";
			}

			// ARV - O - Access Restrictions
			while (nextSegment == "ARV")
			{
				accessRestrictions1.Add(new ARV_Segment(segments[currentSegment++], fieldSeperator, encodingChars));
				nextSegment = (currentSegment < segments.Length) ? segments[currentSegment].Substring(0, 3) : "";
			}

			// ROL - O - Role
			while (nextSegment == "ROL")
			{
				role1.Add(new ROL_Segment(segments[currentSegment++], fieldSeperator, encodingChars));
				nextSegment = (currentSegment < segments.Length) ? segments[currentSegment].Substring(0, 3) : "";
			}

			// DB1 - O - Disability Information
			while (nextSegment == "DB1")
			{
				disabilityInformation.Add(new DB1_Segment(segments[currentSegment++], fieldSeperator, encodingChars));
				nextSegment = (currentSegment < segments.Length) ? segments[currentSegment].Substring(0, 3) : "";
			}

			// OBX - O - Observation/Result
			while (nextSegment == "OBX")
			{
				observationResult.Add(new OBX_Segment(segments[currentSegment++], fieldSeperator, encodingChars));
				nextSegment = (currentSegment < segments.Length) ? segments[currentSegment].Substring(0, 3) : "";
			}

			// AL1 - O - Allergy Information
			while (nextSegment == "AL1")
			{
				allergyInformation.Add(new AL1_Segment(segments[currentSegment++], fieldSeperator, encodingChars));
				nextSegment = (currentSegment < segments.Length) ? segments[currentSegment].Substring(0, 3) : "";
			}

			// DG1 - O - Diagnosis Information
			while (nextSegment == "DG1")
			{
				diagnosisInformation.Add(new DG1_Segment(segments[currentSegment++], fieldSeperator, encodingChars));
				nextSegment = (currentSegment < segments.Length) ? segments[currentSegment].Substring(0, 3) : "";
			}

			// DRG - O - Diagnosis Related Group
			if (nextSegment == "DRG")
			{
				diagnosisRelatedGroup = new DRG_Segment(segments[currentSegment++], fieldSeperator, encodingChars);
				nextSegment = (currentSegment < segments.Length) ? segments[currentSegment].Substring(0, 3) : "";
			}

			// ADT_A05_PROCEDURE - O - MULTIPLE Structure
			// PRC  - O - Procedures
			// [ ROL ]  - O - Role
			// NOTE: All types of segments in this structure are optional
			// therefore this Structure is considered it's own segment
			// and needs to be detected and created as if it was the only
			// optional segment.
			if (ADT_A05_PROCEDURE_Structure.Contains(nextSegment))
			{
				var segment = new List<string>();
				while (ADT_A05_PROCEDURE_Structure.Contains(nextSegment))
				{
					// A start segment closes the group collected so far. The Count check stops an
					// empty group being made for the very first start segment.
					if (ADT_A05_PROCEDURE_Structure.StartOfStructure(nextSegment) && segment.Count > 0)
					{
						procedure.Add(new ADT_A05_PROCEDURE_Structure(segment.ToArray(), fieldSeperator, encodingChars));
						segment = new List<string>();
					}
					// A group may begin with a segment other than its start segment, because every
					// member is optional. Such lines become part of the first group.
					segment.Add(segments[currentSegment++]);
					// If we reached the end of the segment lison get out of the loop
					if (currentSegment < segments.Length)
					{
						nextSegment = segments[currentSegment].Substring(0, 3);
					}
					else
					{
						nextSegment = "";
						// Leaving here skips the Contains test. The partly built group is still
						// added just below.
						break;
					}
				}
				// This adds the last open group, which no later start segment closed.
				procedure.Add(new ADT_A05_PROCEDURE_Structure(segment.ToArray(), fieldSeperator, encodingChars));
			}

			// GT1 - O - Guarantor
			while (nextSegment == "GT1")
			{
				guarantor.Add(new GT1_Segment(segments[currentSegment++], fieldSeperator, encodingChars));
				nextSegment = (currentSegment < segments.Length) ? segments[currentSegment].Substring(0, 3) : "";
			}

			// ADT_A05_INSURANCE - O - MULTIPLE Structure
			// IN1  - O - Insurance
			// [ IN2 ]  - O - Insurance Additional Information
			// [ { IN3 } ]  - O - Insurance Additional Information – Certification
			// [ ROL ]  - O - Role
			// NOTE: Only IN1 is required so this structure is also considered it's own segment
			// and needs to be detected and created as if it was the only optional segment.
			if (ADT_A05_INSURANCE_Structure.Contains(nextSegment))
			{
				var segment = new List<string>();
				while (ADT_A05_INSURANCE_Structure.Contains(nextSegment))
				{
					if (ADT_A05_INSURANCE_Structure.StartOfStructure(nextSegment) && segment.Count > 0)
					{
						insurance.Add(new ADT_A05_INSURANCE_Structure(segment.ToArray(), fieldSeperator, encodingChars));
						segment = new List<string>();
					}
					segment.Add(segments[currentSegment++]);
					// If we reached the end of the segment lison get out of the loop
					if (currentSegment < segments.Length)
					{
						nextSegment = segments[currentSegment].Substring(0, 3);
					}
					else
					{
						nextSegment = "";
						break;
					}
				}
				// This adds the last open insurance group.
				insurance.Add(new ADT_A05_INSURANCE_Structure(segment.ToArray(), fieldSeperator, encodingChars));
			}

			// ACC - O - Accident Information
			if (nextSegment == "ACC")
			{
				accidentInformation = new ACC_Segment(segments[currentSegment++], fieldSeperator, encodingChars);
				nextSegment = (currentSegment < segments.Length) ? segments[currentSegment].Substring(0, 3) : "";
			}

			// UB1 - O - Universal Bill Information 
			if (nextSegment == "UB1")
			{
				universalBillInformation = new UB1_Segment(segments[currentSegment++], fieldSeperator, encodingChars);
				nextSegment = (currentSegment < segments.Length) ? segments[currentSegment].Substring(0, 3) : "";
			}

			// UB2 - O - Universal Bill 92 Information
			if (nextSegment == "UB2")
			{
				universalBill92Information = new UB2_Segment(segments[currentSegment++], fieldSeperator, encodingChars);
				nextSegment = (currentSegment < segments.Length) ? segments[currentSegment].Substring(0, 3) : "";
			}

			// Populate the final structure from the temporary arrays
			this.softwareSegment = softwareSegment.ToArray();
			this.accessRestrictions = accessRestrictions.ToArray();
			this.role = role.ToArray();
			this.nextOfKinAssociatedParties = nextOfKinAssociatedParties.ToArray();
			this.accessRestrictions1 = accessRestrictions1.ToArray();
			this.role1 = role1.ToArray();
			this.disabilityInformation = disabilityInformation.ToArray();
			this.observationResult = observationResult.ToArray();
			this.allergyInformation = allergyInformation.ToArray();
			this.diagnosisInformation = diagnosisInformation.ToArray();
			this.guarantor = guarantor.ToArray();
			this.procedure = procedure.ToArray();
			this.insurance = insurance.ToArray();
		}

		// Called from the base class can not access MessageToString directly.
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			var stringBuilder = new StringBuilder();
			var tempStringBuilder = new StringBuilder();
			// Each segment is written with the terminator before it rather than after it. The
			// result therefore starts with '\r' and has no trailing terminator, which suits text
			// appended after the header line.
			char segmentTerminator = '\r';

			// SFT  - O - Software
			if (softwareSegment != null && softwareSegment.Count() != 0)
			{
				foreach (var segment in softwareSegment)
				{
					tempStringBuilder.Append(segmentTerminator);
					tempStringBuilder.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				// This copies the lines buffered in tempStringBuilder. The builder is then
				// replaced so that the next block starts from an empty buffer.
				stringBuilder.Append(tempStringBuilder);
				tempStringBuilder = new StringBuilder();
			}

			// UAC - O - User Authentication Credential
			if (userAuthenticationCredential != null)
			{
				stringBuilder.Append(segmentTerminator + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
			}

			// EVN  - M - Event Type
			if (eventType != null)
			{
				stringBuilder.Append(segmentTerminator + eventType.ToString(fieldSeperator, encodingChars));
			}

			// PID  - M - Patient Identification
			if (patientIdentification != null)
			{
				stringBuilder.Append(segmentTerminator + patientIdentification.ToString(fieldSeperator, encodingChars));
			}

			// PD1 - O - Additional Demographics
			if (additionalDemographics != null)
			{
				stringBuilder.Append(segmentTerminator + additionalDemographics.ToString(fieldSeperator, encodingChars));
			}

			// ARV - O - Access Restrictions
			if (accessRestrictions != null && accessRestrictions.Count() != 0)
			{
				foreach (var segment in accessRestrictions)
				{
					tempStringBuilder.Append(segmentTerminator);
					tempStringBuilder.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				stringBuilder.Append(tempStringBuilder);
				tempStringBuilder = new StringBuilder();
			}

			// ROL - O - Role
			if (role != null && role.Count() != 0)
			{
				foreach (var segment in role)
				{
					tempStringBuilder.Append(segmentTerminator);
					tempStringBuilder.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				stringBuilder.Append(tempStringBuilder);
				tempStringBuilder = new StringBuilder();
			}

			// NK1  - O - Next of Kin/Associated Parties
			if (nextOfKinAssociatedParties != null && nextOfKinAssociatedParties.Count() != 0)
			{
				foreach (var segment in nextOfKinAssociatedParties)
				{
					tempStringBuilder.Append(segmentTerminator);
					tempStringBuilder.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				stringBuilder.Append(tempStringBuilder);
				tempStringBuilder = new StringBuilder();
			}

			// PV1  - M - Patient Visit
			if (patientVisit != null)
			{
				stringBuilder.Append(segmentTerminator + patientVisit.ToString(fieldSeperator, encodingChars));
			}

			// PV2  - O - Patient Visit - Additional Info
			if (patientVisitAdditionalInfo != null)
			{
				stringBuilder.Append(segmentTerminator + patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));
			}

			// ARV - O - Access Restrictions
			if (accessRestrictions1 != null && accessRestrictions1.Count() != 0)
			{
				foreach (var segment in accessRestrictions1)
				{
					tempStringBuilder.Append(segmentTerminator);
					tempStringBuilder.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				stringBuilder.Append(tempStringBuilder);
				tempStringBuilder = new StringBuilder();
			}

			// ROL - O - Role
			if (role1 != null && role1.Count() != 0)
			{
				foreach (var segment in role1)
				{
					tempStringBuilder.Append(segmentTerminator);
					tempStringBuilder.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				stringBuilder.Append(tempStringBuilder);
				tempStringBuilder = new StringBuilder();
			}

			// DB1  - O - Disability Information
			if (disabilityInformation != null && disabilityInformation.Count() != 0)
			{
				foreach (var segment in disabilityInformation)
				{
					tempStringBuilder.Append(segmentTerminator);
					tempStringBuilder.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				stringBuilder.Append(tempStringBuilder);
				tempStringBuilder = new StringBuilder();
			}

			// OBX  - O - Observation/Result
			if (observationResult != null && observationResult.Count() != 0)
			{
				foreach (var segment in observationResult)
				{
					tempStringBuilder.Append(segmentTerminator);
					tempStringBuilder.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				stringBuilder.Append(tempStringBuilder);
				tempStringBuilder = new StringBuilder();
			}

			// AL1  - O - Allergy Information
			if (allergyInformation != null && allergyInformation.Count() != 0)
			{
				foreach (var segment in allergyInformation)
				{
					tempStringBuilder.Append(segmentTerminator);
					tempStringBuilder.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				stringBuilder.Append(tempStringBuilder);
				tempStringBuilder = new StringBuilder();
			}

			// DG1  - O - Diagnosis Information
			if (diagnosisInformation != null && diagnosisInformation.Count() != 0)
			{
				foreach (var segment in diagnosisInformation)
				{
					tempStringBuilder.Append(segmentTerminator);
					tempStringBuilder.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				stringBuilder.Append(tempStringBuilder);
				tempStringBuilder = new StringBuilder();
			}

			// DRG  - O - Diagnosis Related Group
			if (diagnosisRelatedGroup != null)
			{
				stringBuilder.Append(segmentTerminator + diagnosisRelatedGroup.ToString(fieldSeperator, encodingChars));
			}

			// ADT_A05_PROCEDURE - O - MULTIPLE Structure
			// PRC - O - Procedures
			// [ ROL ]  - O - Role
			// NOTE: All types of segments in this structure are optional
			// therefore this Structure is considered it's own segment
			// and needs to be detected and created as if it was the only
			// optional segment.
			if (procedure != null && procedure.Count() != 0)
			{
				foreach (var segment in procedure)
				{
					tempStringBuilder.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				stringBuilder.Append(tempStringBuilder);
				tempStringBuilder = new StringBuilder();
			}

			// GT1 - O - Guarantor
			if (guarantor != null && guarantor.Count() != 0)
			{
				foreach (var segment in guarantor)
				{
					tempStringBuilder.Append(segmentTerminator);
					tempStringBuilder.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				stringBuilder.Append(tempStringBuilder);
				tempStringBuilder = new StringBuilder();
			}

			// ADT_A05_INSURANCE - O - MULTIPLE Structure
			// IN1  - O - Insurance
			// [ IN2 ]  - O - Insurance Additional Information
			// [ { IN3 } ]  - O - Insurance Additional Information – Certification
			// [ ROL ]  - O - Role
			// NOTE: Only IN1 is required so this structure is also considered it's own segment
			// and needs to be detected and created as if it was the only optional segment.
			if (insurance != null && insurance.Count() != 0)
			{
				foreach (var segment in insurance)
				{
					tempStringBuilder.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				stringBuilder.Append(tempStringBuilder);
				tempStringBuilder = new StringBuilder();
			}

			// ACC  - O - Accident Information
			if (accidentInformation != null)
			{
				stringBuilder.Append(segmentTerminator + accidentInformation.ToString(fieldSeperator, encodingChars));
			}

			// UB1  - O - Universal Bill Information
			if (universalBillInformation != null)
			{
				stringBuilder.Append(segmentTerminator + universalBillInformation.ToString(fieldSeperator, encodingChars));
			}

			// UB2  - O - Universal Bill 92 Information
			if (universalBill92Information != null)
			{
				stringBuilder.Append(segmentTerminator + universalBill92Information.ToString(fieldSeperator, encodingChars));
			}

			return stringBuilder.ToString();
		}

		protected override ACK_Message BuildACK()
		{
			var ackMessage = new ACK_Message();
			// The header is parsed again from its original text. The messageType object is then
			// changed below on this fresh copy, so this message's own messageHeader keeps its
			// original message type.
			var messageHeaderTemp = new MSH_Segment(messageHeader.originalSegmentText);

			// setup the new message header
			var mshSegment = new MSH_Segment();
			mshSegment.fieldSeparator = messageHeaderTemp.fieldSeparator;
			mshSegment.encodingCharacters = messageHeaderTemp.encodingCharacters;
			// Sending and receiving application and facility are swapped, so the reply goes back
			// to where the message came from.
			mshSegment.sendingApplication = messageHeaderTemp.receivingApplication;
			mshSegment.receivingApplication = messageHeaderTemp.sendingApplication;
			mshSegment.sendingFacility = messageHeaderTemp.receivingFacility;
			mshSegment.receivingFacility = messageHeaderTemp.sendingFacility;
			// This is the local clock in the 14-digit yyyyMMddHHmmss layout, for example four
			// digits of year followed by two each for month, day, hour, minute and second.
			mshSegment.dateTimeOfMessage = new DTM_DataType(System.DateTime.Now.ToString("yyyyMMddHHmmss"), false);
			mshSegment.messageType = messageHeaderTemp.messageType;
			// The code and the structure are both set to ACK. The original trigger event component
			// is left as it was parsed.
			mshSegment.messageType.messageCode = new ID_DataType("ACK", false);
			mshSegment.messageType.messageStructure = new ID_DataType("ACK", false);
			// Clearing the stored original text keeps the old message type text from being written
			// in place of the changed components.
			mshSegment.messageType.originalDataTypeText = "";
			// The control id is copied from the incoming message rather than newly made. The
			// sender can match the reply to its message only through the MSA copy below.
			mshSegment.messageControlId = messageHeaderTemp.messageControlId;
			mshSegment.processingId = messageHeaderTemp.processingId;
			// The reply always declares version 2.7, whatever version the incoming message
			// declared.
			mshSegment.versionId = new VID_DataType("2.7", false);

			// setup the new acknowledgment segment
			var msaSegment = new MSA_Segment();
			// AA is always sent, so this reply never reports an error or a rejection.
			msaSegment.acknowledgmentCode = new ID_DataType("AA", false);
			// This echoes the incoming control id, which is what ties the acknowledgment to the
			// message it answers.
			msaSegment.messageControlId = messageHeaderTemp.messageControlId;

			ackMessage.messageHeader = mshSegment;
			ackMessage.messageAcknowledgment = msaSegment;

			return ackMessage;
		}
	}
}
