/*
 * Holds one ADT A16 message as typed segment fields and converts between that model and delimited
 * text. The string constructors pass the segment lines to MessageParser, and the Parser override
 * walks them once with a single cursor, filling fields in a fixed order. MessageToString writes
 * the same fields back in that same order, each segment led by a carriage return. BuildACK builds
 * an accept acknowledgement whose header mirrors this message's header, with sender and receiver
 * swapped.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;
using HL7.Segments;
using HL7.Structures;

namespace HL7.Messages
{
	/// <summary>
	/// Single segments are null when absent, and repeating ones are arrays. With the parameterless
	/// constructor, every field stays null until it is assigned.
	/// </summary>
	public class ADT_A16_Message : Message
	{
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

		/// <summary>
		/// ARV and ROL each have two fields, split by position. accessRestrictions and role take
		/// the run found before NK1, while accessRestrictions1 and role1 take the run found after
		/// PV1 and PV2.
		/// </summary>
		public ARV_Segment[] accessRestrictions1 { get; set; }

		public ROL_Segment[] role1 { get; set; }

		public DB1_Segment[] disabilityInformation { get; set; }

		public OBX_Segment[] observationResult { get; set; }

		public AL1_Segment[] allergyInformation { get; set; }

		public DG1_Segment[] diagnosisInformation { get; set; }

		public DRG_Segment diagnosisRelatedGroup { get; set; }

		public GT1_Segment[] guarantor { get; set; }

		/// <summary>
		/// Each element wraps one group of consecutive segment lines. Parser splits the groups
		/// using the structure's own StartOfStructure test.
		/// </summary>
		public ADT_A16_PROCEDURE_Structure[] procedure { get; set; }

		public ADT_A16_INSURANCE_Structure[] insurance { get; set; }

		public ACC_Segment accidentInformation { get; set; }

		public ADT_A16_Message()
		{
		}

		public ADT_A16_Message(string message)
		{
			// Splitting on both CR and LF turns a CRLF separator into an empty entry between
			// segments, which MessageParser drops before their first three characters are taken.
			MessageParser(message.Split(new[] {'\r', '\n'}));
		}

		public ADT_A16_Message(string[] message)
		{
			MessageParser(message);
		}

		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// Parsing starts at index 1, so entry 0 is never read here.
			var index = 1;

			// Assumes each segment is at least three characters long; a shorter line
			// throws here or wherever the next code is read.
			var segmentCode = index < segments.Length ? segments[index].Substring(0, 3) : "";

			// Repeating segments are gathered in local lists and copied to the properties only
			// after every step has run.
			var _softwareSegment = new List<SFT_Segment>();
			while (segmentCode == "SFT")
			{
				_softwareSegment.Add(new SFT_Segment(segments[index++], fieldSeperator, encodingChars));
				segmentCode = index < segments.Length ? segments[index].Substring(0, 3) : "";
			}

			// An optional single segment is taken only when the current code matches. Otherwise
			// the cursor stays put and the next step tests the same code. A segment that fits no
			// later step ends parsing silently, leaving it and everything after it unread.
			if (segmentCode == "UAC")
			{
				userAuthenticationCredential = new UAC_Segment(segments[index++], fieldSeperator, encodingChars);
				segmentCode = index < segments.Length ? segments[index].Substring(0, 3) : "";
			}

			if (segmentCode == "EVN")
			{
				eventType = new EVN_Segment(segments[index++], fieldSeperator, encodingChars);
				segmentCode = index < segments.Length ? segments[index].Substring(0, 3) : "";
			}

			if (segmentCode == "PID")
			{
				patientIdentification = new PID_Segment(segments[index++], fieldSeperator, encodingChars);
				segmentCode = index < segments.Length ? segments[index].Substring(0, 3) : "";
			}

			if (segmentCode == "PD1")
			{
				additionalDemographics = new PD1_Segment(segments[index++], fieldSeperator, encodingChars);
				segmentCode = index < segments.Length ? segments[index].Substring(0, 3) : "";
			}

			// Each loop is greedy and takes every consecutive line with its code. For example,
			// ARV, ARV, NK1, PV1, ARV puts two entries in accessRestrictions and one in
			// accessRestrictions1.
			var _accessRestrictions = new List<ARV_Segment>();
			while (segmentCode == "ARV")
			{
				_accessRestrictions.Add(new ARV_Segment(segments[index++], fieldSeperator, encodingChars));
				segmentCode = index < segments.Length ? segments[index].Substring(0, 3) : "";
			}

			var _role = new List<ROL_Segment>();
			while (segmentCode == "ROL")
			{
				_role.Add(new ROL_Segment(segments[index++], fieldSeperator, encodingChars));
				segmentCode = index < segments.Length ? segments[index].Substring(0, 3) : "";
			}

			var _nextOfKinAssociatedParties = new List<NK1_Segment>();
			while (segmentCode == "NK1")
			{
				_nextOfKinAssociatedParties.Add(new NK1_Segment(segments[index++], fieldSeperator, encodingChars));
				segmentCode = index < segments.Length ? segments[index].Substring(0, 3) : "";
			}

			if (segmentCode == "PV1")
			{
				patientVisit = new PV1_Segment(segments[index++], fieldSeperator, encodingChars);
				segmentCode = index < segments.Length ? segments[index].Substring(0, 3) : "";
			}

			if (segmentCode == "PV2")
			{
				patientVisitAdditionalInfo = new PV2_Segment(segments[index++], fieldSeperator, encodingChars);
				segmentCode = index < segments.Length ? segments[index].Substring(0, 3) : "";
			}

			// A ROL line that follows NK1 lands in role1 even when no PV1 or PV2 is present. The
			// first ROL loop has already run by the time NK1 is read.
			var _accessRestrictions1 = new List<ARV_Segment>();
			while (segmentCode == "ARV")
			{
				_accessRestrictions1.Add(new ARV_Segment(segments[index++], fieldSeperator, encodingChars));
				segmentCode = index < segments.Length ? segments[index].Substring(0, 3) : "";
			}

			var _role1 = new List<ROL_Segment>();
			while (segmentCode == "ROL")
			{
				_role1.Add(new ROL_Segment(segments[index++], fieldSeperator, encodingChars));
				segmentCode = index < segments.Length ? segments[index].Substring(0, 3) : "";
			}

			var _disabilityInformation = new List<DB1_Segment>();
			while (segmentCode == "DB1")
			{
				_disabilityInformation.Add(new DB1_Segment(segments[index++], fieldSeperator, encodingChars));
				segmentCode = index < segments.Length ? segments[index].Substring(0, 3) : "";
			}

			var _observationResult = new List<OBX_Segment>();
			while (segmentCode == "OBX")
			{
				_observationResult.Add(new OBX_Segment(segments[index++], fieldSeperator, encodingChars));
				segmentCode = index < segments.Length ? segments[index].Substring(0, 3) : "";
			}

			var _allergyInformation = new List<AL1_Segment>();
			while (segmentCode == "AL1")
			{
				_allergyInformation.Add(new AL1_Segment(segments[index++], fieldSeperator, encodingChars));
				segmentCode = index < segments.Length ? segments[index].Substring(0, 3) : "";
			}

			var _diagnosisInformation = new List<DG1_Segment>();
			while (segmentCode == "DG1")
			{
				_diagnosisInformation.Add(new DG1_Segment(segments[index++], fieldSeperator, encodingChars));
				segmentCode = index < segments.Length ? segments[index].Substring(0, 3) : "";
			}

			if (segmentCode == "DRG")
			{
				diagnosisRelatedGroup = new DRG_Segment(segments[index++], fieldSeperator, encodingChars);
				segmentCode = index < segments.Length ? segments[index].Substring(0, 3) : "";
			}

			// The guard means a structure is built only when at least one member code is present.
			// If none is present, procedure ends up as an empty array.
			var _procedure = new List<ADT_A16_PROCEDURE_Structure>();
			if (ADT_A16_PROCEDURE_Structure.Contains(segmentCode))
			{
				var structureData = new List<string>();
				while (ADT_A16_PROCEDURE_Structure.Contains(segmentCode))
				{
					// Lines collect into structureData while their codes belong to the group. A
					// start code with lines already collected closes the current group. For
					// example, start, member, member, start, member yields two structures of three
					// and two lines.
					if (ADT_A16_PROCEDURE_Structure.StartOfStructure(segmentCode) && structureData.Count > 0)
					{
						_procedure.Add(new ADT_A16_PROCEDURE_Structure(structureData.ToArray(), fieldSeperator, encodingChars));
						structureData = new List<string>();
					}

					structureData.Add(segments[index++]);

					// At the end of the input, the code is cleared and the loop exits, so the
					// final flush below still runs and no later step matches.
					if (index < segments.Length)
						segmentCode = segments[index].Substring(0, 3);
					else
					{
						segmentCode = "";
						break;
					}
				}

				// This flushes the last open group, which the loop itself never closes.
				_procedure.Add(new ADT_A16_PROCEDURE_Structure(structureData.ToArray(), fieldSeperator, encodingChars));
			}

			var _guarantor = new List<GT1_Segment>();
			while (segmentCode == "GT1")
			{
				_guarantor.Add(new GT1_Segment(segments[index++], fieldSeperator, encodingChars));
				segmentCode = index < segments.Length ? segments[index].Substring(0, 3) : "";
			}

			var _insurance = new List<ADT_A16_INSURANCE_Structure>();
			// Insurance groups are split the same way as the procedure groups, using the insurance
			// structure's own Contains and StartOfStructure.
			if (ADT_A16_INSURANCE_Structure.Contains(segmentCode))
			{
				var structureData = new List<string>();
				while (ADT_A16_INSURANCE_Structure.Contains(segmentCode))
				{
					if (ADT_A16_INSURANCE_Structure.StartOfStructure(segmentCode) && structureData.Count > 0)
					{
						_insurance.Add(new ADT_A16_INSURANCE_Structure(structureData.ToArray(), fieldSeperator, encodingChars));
						structureData = new List<string>();
					}

					structureData.Add(segments[index++]);

					if (index < segments.Length)
						segmentCode = segments[index].Substring(0, 3);
					else
					{
						segmentCode = "";
						break;
					}
				}

				_insurance.Add(new ADT_A16_INSURANCE_Structure(structureData.ToArray(), fieldSeperator, encodingChars));
			}

			// ACC is the last step. Any lines left after it are not read.
			if (segmentCode == "ACC")
			{
				accidentInformation = new ACC_Segment(segments[index++], fieldSeperator, encodingChars);
				segmentCode = index < segments.Length ? segments[index].Substring(0, 3) : "";
			}

			// After a successful parse, every repeating field is a non-null array, empty when
			// nothing matched. If a segment constructor throws first, none of these assignments
			// happen.
			softwareSegment = _softwareSegment.ToArray();
			accessRestrictions = _accessRestrictions.ToArray();
			role = _role.ToArray();
			nextOfKinAssociatedParties = _nextOfKinAssociatedParties.ToArray();
			accessRestrictions1 = _accessRestrictions1.ToArray();
			role1 = _role1.ToArray();
			disabilityInformation = _disabilityInformation.ToArray();
			observationResult = _observationResult.ToArray();
			allergyInformation = _allergyInformation.ToArray();
			diagnosisInformation = _diagnosisInformation.ToArray();
			guarantor = _guarantor.ToArray();
			procedure = _procedure.ToArray();
			insurance = _insurance.ToArray();
		}

		/// <summary>
		/// Fields are written in the same order Parser reads them. The returned text starts with a
		/// carriage return and contains no header line, because messageHeader is not written here.
		/// </summary>
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			var messageText = new StringBuilder();
			var segmentText = new StringBuilder();
			// Each segment is preceded by this CR, so segments end up separated with no CR after
			// the last one.
			var segSeparator = '\r';

			// The null checks matter because the properties are publicly settable and the
			// parameterless constructor leaves them null. Empty arrays add nothing to the output.
			if (softwareSegment != null && softwareSegment.Count() != 0)
			{
				foreach (var e in softwareSegment)
				{
					segmentText.Append(segSeparator);
					segmentText.Append(e.ToString(fieldSeperator, encodingChars));
				}

				// segmentText is replaced after each list, so no list's text is appended twice.
				messageText.Append(segmentText);
				segmentText = new StringBuilder();
			}

			if (userAuthenticationCredential != null)
				messageText.Append(segSeparator + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));

			if (eventType != null)
				messageText.Append(segSeparator + eventType.ToString(fieldSeperator, encodingChars));

			if (patientIdentification != null)
				messageText.Append(segSeparator + patientIdentification.ToString(fieldSeperator, encodingChars));

			if (additionalDemographics != null)
				messageText.Append(segSeparator + additionalDemographics.ToString(fieldSeperator, encodingChars));

			if (accessRestrictions != null && accessRestrictions.Count() != 0)
			{
				foreach (var e in accessRestrictions)
				{
					segmentText.Append(segSeparator);
					segmentText.Append(e.ToString(fieldSeperator, encodingChars));
				}

				messageText.Append(segmentText);
				segmentText = new StringBuilder();
			}

			if (role != null && role.Count() != 0)
			{
				foreach (var e in role)
				{
					segmentText.Append(segSeparator);
					segmentText.Append(e.ToString(fieldSeperator, encodingChars));
				}

				messageText.Append(segmentText);
				segmentText = new StringBuilder();
			}

			if (nextOfKinAssociatedParties != null && nextOfKinAssociatedParties.Count() != 0)
			{
				foreach (var e in nextOfKinAssociatedParties)
				{
					segmentText.Append(segSeparator);
					segmentText.Append(e.ToString(fieldSeperator, encodingChars));
				}

				messageText.Append(segmentText);
				segmentText = new StringBuilder();
			}

			if (patientVisit != null)
				messageText.Append(segSeparator + patientVisit.ToString(fieldSeperator, encodingChars));

			if (patientVisitAdditionalInfo != null)
				messageText.Append(segSeparator + patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));

			if (accessRestrictions1 != null && accessRestrictions1.Count() != 0)
			{
				foreach (var e in accessRestrictions1)
				{
					segmentText.Append(segSeparator);
					segmentText.Append(e.ToString(fieldSeperator, encodingChars));
				}

				messageText.Append(segmentText);
				segmentText = new StringBuilder();
			}

			if (role1 != null && role1.Count() != 0)
			{
				foreach (var e in role1)
				{
					segmentText.Append(segSeparator);
					segmentText.Append(e.ToString(fieldSeperator, encodingChars));
				}

				messageText.Append(segmentText);
				segmentText = new StringBuilder();
			}

			if (disabilityInformation != null && disabilityInformation.Count() != 0)
			{
				foreach (var e in disabilityInformation)
				{
					segmentText.Append(segSeparator);
					segmentText.Append(e.ToString(fieldSeperator, encodingChars));
				}

				messageText.Append(segmentText);
				segmentText = new StringBuilder();
			}

			if (observationResult != null && observationResult.Count() != 0)
			{
				foreach (var e in observationResult)
				{
					segmentText.Append(segSeparator);
					segmentText.Append(e.ToString(fieldSeperator, encodingChars));
				}

				messageText.Append(segmentText);
				segmentText = new StringBuilder();
			}

			if (allergyInformation != null && allergyInformation.Count() != 0)
			{
				foreach (var e in allergyInformation)
				{
					segmentText.Append(segSeparator);
					segmentText.Append(e.ToString(fieldSeperator, encodingChars));
				}

				messageText.Append(segmentText);
				segmentText = new StringBuilder();
			}

			if (diagnosisInformation != null && diagnosisInformation.Count() != 0)
			{
				foreach (var e in diagnosisInformation)
				{
					segmentText.Append(segSeparator);
					segmentText.Append(e.ToString(fieldSeperator, encodingChars));
				}

				messageText.Append(segmentText);
				segmentText = new StringBuilder();
			}

			if (diagnosisRelatedGroup != null)
				messageText.Append(segSeparator + diagnosisRelatedGroup.ToString(fieldSeperator, encodingChars));

			// Unlike the segment lists, no CR is added before each structure. The structure's text
			// is appended exactly as its ToString returns it.
			if (procedure != null && procedure.Count() != 0)
			{
				foreach (var e in procedure)
				{
					segmentText.Append(e.ToString(fieldSeperator, encodingChars));
				}

				messageText.Append(segmentText);
				segmentText = new StringBuilder();
			}

			if (guarantor != null && guarantor.Count() != 0)
			{
				foreach (var e in guarantor)
				{
					segmentText.Append(segSeparator);
					segmentText.Append(e.ToString(fieldSeperator, encodingChars));
				}

				messageText.Append(segmentText);
				segmentText = new StringBuilder();
			}

			if (insurance != null && insurance.Count() != 0)
			{
				foreach (var e in insurance)
				{
					segmentText.Append(e.ToString(fieldSeperator, encodingChars));
				}

				messageText.Append(segmentText);
				segmentText = new StringBuilder();
			}

			if (accidentInformation != null)
				messageText.Append(segSeparator + accidentInformation.ToString(fieldSeperator, encodingChars));

			// Lines that Parser left unread are not part of the model, so they do not appear here.
			return messageText.ToString();
		}

		/// <summary>
		/// Always acknowledges with AA, since this method has no rejection path. It reads
		/// messageHeader.originalSegmentText, so messageHeader must be set before BuildACK runs.
		/// </summary>
		protected override ACK_Message BuildACK()
		{
			var response = new ACK_Message();

			// The acknowledgement copies its fields from a header parsed fresh from the stored
			// text rather than from messageHeader itself.
			var requestMsh = new MSH_Segment(messageHeader.originalSegmentText);
			var ackMsh = new MSH_Segment();
			var msa = new MSA_Segment();

			ackMsh.fieldSeparator = requestMsh.fieldSeparator;
			ackMsh.encodingCharacters = requestMsh.encodingCharacters;
			// Application and facility are swapped so that the acknowledgement goes back to
			// whoever sent the request.
			ackMsh.sendingApplication = requestMsh.receivingApplication;
			ackMsh.receivingApplication = requestMsh.sendingApplication;
			ackMsh.sendingFacility = requestMsh.receivingFacility;
			ackMsh.receivingFacility = requestMsh.sendingFacility;
			// The timestamp uses local time as fourteen digits, from year down to second.
			ackMsh.dateTimeOfMessage = new DTM_DataType(System.DateTime.Now.ToString("yyyyMMddHHmmss"), false);
			ackMsh.messageType = requestMsh.messageType;
			// Both the message code and the structure are set to ACK. The stored original text of
			// the type is cleared along with them.
			ackMsh.messageType.messageCode = new ID_DataType("ACK", false);
			ackMsh.messageType.messageStructure = new ID_DataType("ACK", false);
			ackMsh.messageType.originalDataTypeText = "";
			ackMsh.messageControlId = requestMsh.messageControlId;
			ackMsh.processingId = requestMsh.processingId;
			// The version is fixed at 2.7 whatever the request declared.
			ackMsh.versionId = new VID_DataType("2.7", false);

			// The MSA control id repeats the request's id, which is also reused as the
			// acknowledgement header's own control id above.
			msa.acknowledgmentCode = new ID_DataType("AA", false);
			msa.messageControlId = requestMsh.messageControlId;

			response.messageHeader = ackMsh;
			response.messageAcknowledgment = msa;

			return response;
		}
	}
}
