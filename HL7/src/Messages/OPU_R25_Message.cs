/*
 * Reads and writes an unsolicited visit-oriented lab result message whose header segment is
 * handled before this code runs. Parser walks the remaining segment strings once, in a fixed
 * order. It fills single slots for authentication, note, visit and visit details, lists for
 * software and participation segments, and two repeating groups: visit observations, then
 * accession details. MessageToString writes the parts back in the same order, and BuildACK makes a
 * reply from the received header with sender and receiver swapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.DataTypes;
using HL7.Structures;



namespace HL7.Messages
{
	/// <summary>
	/// Message OPU_R25:
	/// Unsolicited patient visit-oriented lab results by UPID and/or PVID and/or OID 
	/// </summary>
	public class OPU_R25_Message : Message
	{
		#region fields
		private SFT_Segment[] softwareSegments;
		private UAC_Segment userAuthentication;
		/// <summary>
		/// A single segment, not an array, so Parser takes at most one NTE at this point.
		/// </summary>
		private NTE_Segment notes;
		private PV1_Segment visit;
		private PV2_Segment visitAdditionalInformation;
		private PRT_Segment[] participations;
		/// <summary>
		/// Each element is one observation group, split from a run of segments wherever the
		/// structure reports a start segment.
		/// </summary>
		private OPU_R25_PATIENT_VISIT_OBSERVATION_Structure[] visitObservations;
		private OPU_R25_ACCESSION_DETAIL_Structure[] accessionDetails;
		#endregion
		#region accessors
		public SFT_Segment[] softwareSegment
		{
			get
			{
				return softwareSegments;
			}
			set
			{
				softwareSegments = value;
			}
		}
		public UAC_Segment userAuthenticationCredential
		{
			get
			{
				return userAuthentication;
			}
			set
			{
				userAuthentication = value;
			}
		}
		public NTE_Segment notesAndComments
		{
			get
			{
				return notes;
			}
			set
			{
				notes = value;
			}
		}
		public PV1_Segment patientVisit
		{
			get
			{
				return visit;
			}
			set
			{
				visit = value;
			}
		}
		public PV2_Segment patientVisitAdditionalInformation
		{
			get
			{
				return visitAdditionalInformation;
			}
			set
			{
				visitAdditionalInformation = value;
			}
		}
		public PRT_Segment[] participationForPatientVisit
		{
			get
			{
				return participations;
			}
			set
			{
				participations = value;
			}
		}
		public OPU_R25_PATIENT_VISIT_OBSERVATION_Structure[] patientVisitObservation
		{
			get
			{
				return visitObservations;
			}
			set
			{
				visitObservations = value;
			}
		}
		public OPU_R25_ACCESSION_DETAIL_Structure[] accessionDetail1
		{
			get
			{
				return accessionDetails;
			}
			set
			{
				accessionDetails = value;
			}
		}
		#endregion
		#region constructors
		// Constructors:
		public OPU_R25_Message()
		: base()
		{}
		/// <summary>
		/// Splits on either carriage return or line feed, and each resulting string is handed to
		/// MessageParser as one segment.
		/// </summary>
		public OPU_R25_Message(string message)
		{
			MessageParser(message.Split(new char [] {'\r','\n'}));
			return;
		}
		public OPU_R25_Message(string[] message)
		{
			MessageParser(message);
			return;
		}
		#endregion
		#region methods
		#region parser
		/// <summary>
		/// segType holds the first three characters of the segment at segPos, or an empty string
		/// past the end. After each block consumes its segments, segType is read again. The first
		/// segment that fits no remaining slot ends the pass, and nothing after it is read. Single
		/// slots that are absent keep their current value. The four arrays are always replaced,
		/// empty when nothing matched.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int segPos = 1;
			string segType = segPos < segments.Length ? segments[segPos].Substring(0,3) : "";
			List<SFT_Segment> software = new List<SFT_Segment>();
			List<PRT_Segment> participationForPatientVisit = new List<PRT_Segment>();
			List<OPU_R25_PATIENT_VISIT_OBSERVATION_Structure> patientVisitObservation = new List<OPU_R25_PATIENT_VISIT_OBSERVATION_Structure>();
			List<OPU_R25_ACCESSION_DETAIL_Structure> accessionDetail = new List<OPU_R25_ACCESSION_DETAIL_Structure>();
			while (segType == "SFT") {
				software.Add(new SFT_Segment(segments[segPos++], fieldSeperator, encodingChars));
				segType = segPos < segments.Length ? segments[segPos].Substring(0,3) : "";
			}
			if (segType == "UAC") {
				userAuthenticationCredential = new UAC_Segment(segments[segPos++], fieldSeperator, encodingChars);
				segType = segPos < segments.Length ? segments[segPos].Substring(0,3) : "";
			}
			// Only one NTE is taken here. A second NTE right after it is read only if a later
			// group's Contains accepts it; otherwise parsing stops there.
			if (segType == "NTE") {
				notesAndComments = new NTE_Segment(segments[segPos++], fieldSeperator, encodingChars);
				segType = segPos < segments.Length ? segments[segPos].Substring(0,3) : "";
			}
			if (segType == "PV1") {
				patientVisit = new PV1_Segment(segments[segPos++], fieldSeperator, encodingChars);
				segType = segPos < segments.Length ? segments[segPos].Substring(0,3) : "";
			}
			if (segType == "PV2") {
				patientVisitAdditionalInformation = new PV2_Segment(segments[segPos++], fieldSeperator, encodingChars);
				segType = segPos < segments.Length ? segments[segPos].Substring(0,3) : "";
			}
			while (segType == "PRT") {
				participationForPatientVisit.Add(new PRT_Segment(segments[segPos++], fieldSeperator, encodingChars));
				segType = segPos < segments.Length ? segments[segPos].Substring(0,3) : "";
			}
			// Consecutive segments that Contains accepts are split into groups. For example, if
			// StartOfStructure is true for X but not for Y, the run X Y Y X Y gives two groups, X
			// Y Y and X Y. A run that begins with Y still forms a group, because the first chunk
			// is opened without any start check.
			if (OPU_R25_PATIENT_VISIT_OBSERVATION_Structure.Contains(segType)) {
				List<string> chunk = new List<string>();
				while (OPU_R25_PATIENT_VISIT_OBSERVATION_Structure.Contains(segType)) {
					// The chunk.Count check stops the first start segment from closing an empty
					// chunk as a group.
					if(OPU_R25_PATIENT_VISIT_OBSERVATION_Structure.StartOfStructure(segType) && chunk.Count > 0){
						patientVisitObservation.Add(new OPU_R25_PATIENT_VISIT_OBSERVATION_Structure(chunk.ToArray(), fieldSeperator, encodingChars));;
						chunk = new List<string>();
					}
					chunk.Add(segments[segPos++]);
					// The loop stops once the last segment has been taken, so segments[segPos] is
					// never read past the end.
					if (segPos<segments.Length)
					segType = segments[segPos].Substring(0,3);
					else
					{
						segType = "";
						break;
					}
				}
			// The chunk still open when the loop ends is added here, whether input ran out or a
			// segment was not accepted. The enclosing if ensures the chunk holds at least one
			// segment.
			patientVisitObservation.Add(new OPU_R25_PATIENT_VISIT_OBSERVATION_Structure(chunk.ToArray(), fieldSeperator, encodingChars));;
			}
			// Starts at the segment that stopped the observation loop and splits groups the same
			// way. Segments accepted by both structures are all taken by the observation groups
			// first.
			if (OPU_R25_ACCESSION_DETAIL_Structure.Contains(segType)) {
				List<string> chunk = new List<string>();
				while (OPU_R25_ACCESSION_DETAIL_Structure.Contains(segType)) {
					if(OPU_R25_ACCESSION_DETAIL_Structure.StartOfStructure(segType) && chunk.Count > 0){
						accessionDetail.Add(new OPU_R25_ACCESSION_DETAIL_Structure(chunk.ToArray(), fieldSeperator, encodingChars));;
						chunk = new List<string>();
					}
					chunk.Add(segments[segPos++]);
					if (segPos<segments.Length)
					segType = segments[segPos].Substring(0,3);
					else
					{
						segType = "";
						break;
					}
				}
			accessionDetail.Add(new OPU_R25_ACCESSION_DETAIL_Structure(chunk.ToArray(), fieldSeperator, encodingChars));;
			}
			// The lists become arrays only after every block has run, so the properties are
			// replaced once, at the end.
			softwareSegment  = software.ToArray();
			this.participationForPatientVisit = participationForPatientVisit.ToArray();
			this.patientVisitObservation = patientVisitObservation.ToArray();
			accessionDetail1 = accessionDetail.ToArray();
			return;
		}
		#endregion
		/// <summary>
		/// Each single segment and each SFT or PRT element gets a carriage return in front of it,
		/// so the text starts with one and ends without one. Observation and accession structures
		/// are appended with no break added here. Null parts and empty arrays are skipped, and the
		/// output order matches the order Parser reads in.
		/// </summary>
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder message = new StringBuilder();
			StringBuilder structure = new StringBuilder();
			char lineBreak = '\r';
			if (softwareSegment != null && softwareSegment.Count() != 0)
			{
				foreach(SFT_Segment item in softwareSegment)
				{
					structure.Append(lineBreak);
					structure.Append(item.ToString(fieldSeperator, encodingChars));
				}
				message.Append(structure);
				structure = new StringBuilder();
			}
			if (userAuthenticationCredential != null)
			{
				message.Append(lineBreak + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
			}
			if (notesAndComments != null)
			{
				message.Append(lineBreak + notesAndComments.ToString(fieldSeperator, encodingChars));
			}
			if (patientVisit != null)
			{
				message.Append(lineBreak + patientVisit.ToString(fieldSeperator, encodingChars));
			}
			if (patientVisitAdditionalInformation != null)
			{
				message.Append(lineBreak + patientVisitAdditionalInformation.ToString(fieldSeperator, encodingChars));
			}
			if (participationForPatientVisit != null && participationForPatientVisit.Count() != 0)
			{
				foreach(var item in participationForPatientVisit)
				{
					structure.Append(lineBreak);
					structure.Append(item.ToString(fieldSeperator, encodingChars));
				}
				message.Append(structure);
				structure = new StringBuilder();
			}
			if (patientVisitObservation != null && patientVisitObservation.Count() != 0)
			{
				// Unlike the segment arrays above, no line break is inserted before each
				// structure's text.
				foreach(OPU_R25_PATIENT_VISIT_OBSERVATION_Structure item in patientVisitObservation)
				{
					structure.Append(item.ToString(fieldSeperator, encodingChars));
				}
				message.Append(structure);
				structure = new StringBuilder();
			}
			if (accessionDetail1 != null && accessionDetail1.Count() != 0)
			{
				foreach(OPU_R25_ACCESSION_DETAIL_Structure item in accessionDetail1)
				{
					structure.Append(item.ToString(fieldSeperator, encodingChars));
				}
				message.Append(structure);
				structure = new StringBuilder();
			}
			return message.ToString();
		}
		/// <summary>
		/// The reply is built from an MSH re-created from the stored original header text.
		/// Application and facility are swapped so the reply goes back to the sender. The received
		/// control ID is copied into both the new MSH and the MSA, and the code AA and version 2.7
		/// are fixed.
		/// </summary>
		protected override ACK_Message BuildACK()
		{
			ACK_Message ACK = new ACK_Message();
			MSH_Segment original = new MSH_Segment(this.messageHeader.originalSegmentText);
			MSH_Segment header = new MSH_Segment();
			MSA_Segment acknowledgement = new MSA_Segment();
			header.fieldSeparator = original.fieldSeparator;
			header.encodingCharacters = original.encodingCharacters;
			header.sendingApplication = original.receivingApplication;
			header.receivingApplication = original.sendingApplication;
			header.sendingFacility = original.receivingFacility;
			header.receivingFacility = original.sendingFacility;
			// Local time as 14 digits, from the year down to the seconds.
			header.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
			header.messageType = original.messageType;
			header.messageType.messageCode = new ID_DataType("ACK", false);
			header.messageType.messageStructure = new ID_DataType("ACK", false);
			header.messageType.originalDataTypeText = "";
			header.messageControlId = original.messageControlId;
			header.processingId = original.processingId;
			header.versionId = new VID_DataType("2.7", false);
			acknowledgement.acknowledgmentCode = new ID_DataType("AA", false);
			acknowledgement.messageControlId = original.messageControlId;
			ACK.messageHeader = header;
			ACK.messageAcknowledgment = acknowledgement;
			return ACK;
		}
		#endregion
	}
}
