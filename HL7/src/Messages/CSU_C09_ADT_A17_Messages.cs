/*
 * Models two HL7 message structures as ordered runs of optional and repeating segments; each
 * structure can parse itself from text, write itself back and produce an acknowledgment. A
 * constructor breaks the text into segment lines and hands them to the inherited MessageParser.
 * Parser, the override that fills the segments, walks the lines with one cursor, matches each
 * expected three-letter header in a fixed order, and stops consuming at the first header that does
 * not fit. MessageToString writes the members back in that same order, and BuildACK derives a
 * reply header from the stored text of the message header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;
using HL7.Segments;

namespace HL7.Messages
{
	public class CSU_C09_Message : Message
	{
		#region Fields
		/// <summary>
		/// Holds the SFT segments in arrival order; after parsing, it is an empty array rather than
		/// null when none were present.
		/// </summary>
		private SFT_Segment[] _softwareSegment;
		private UAC_Segment _userAuthenticationCredential;
		#endregion
		#region Properties
		public SFT_Segment[] softwareSegment
		{
			get { return _softwareSegment; }
			set {_softwareSegment = value;}
		}

		public UAC_Segment userAuthenticationCredential
		{
			get { return _userAuthenticationCredential; }
			set {_userAuthenticationCredential = value;}
		}

		#endregion

		#region Constructors

		public CSU_C09_Message() 
		:base()
		{
		}
		public CSU_C09_Message(string message)
		 : base()
		{
			// Splits on both carriage return and line feed, so a "\r\n" pair leaves an empty entry
			// between its segments, and Parser reads three characters from each entry it reaches.
			string[] messageSegments = message.Split('\r', '\n');
			MessageParser(messageSegments);
		}
		public CSU_C09_Message(string[] message)
		: base()
		{
			MessageParser(message);
		}
		#endregion
		#region Methods
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// The cursor starts at the second entry, so this method never reads segments[0]; every
			// match below advances the cursor by one.
			int iSeg = 1;
			// Substring(0, 3) needs each examined segment to be at least three characters long. A
			// short entry throws here or in the loop below.
			string currentSegHeader = iSeg < segments.Length ? segments[iSeg].Substring(0, 3) : "";

			List<SFT_Segment> softwareSegment = new List<SFT_Segment>();

			// Gathers any run of SFT lines; the loop ends at the first other header, or when the
			// cursor passes the last entry and the header becomes the empty string.
			while (currentSegHeader == "SFT")
			{
				softwareSegment.Add(new SFT_Segment(segments[iSeg++], fieldSeperator, encodingChars));
				currentSegHeader = (iSeg < segments.Length) ? segments[iSeg].Substring(0, 3) : "";
			}
			// UAC is taken at most once and only right after the SFT lines; any header after that
			// point is left unread, so extra segments are ignored rather than rejected.
			if (currentSegHeader == "UAC")
			{
				userAuthenticationCredential = new UAC_Segment(segments[iSeg++], fieldSeperator, encodingChars);
				currentSegHeader = (iSeg < segments.Length) ? segments[iSeg].Substring(0, 3) : "";
			}
			// The local list shares the property's name, so the this qualifier is needed to assign
			// the property; the array is set even when it is empty.
			this.softwareSegment = softwareSegment.ToArray();
		}
		/// <summary>
		/// Each segment is written with a leading '\r' and none after it, so the result starts with
		/// '\r' when any segment exists and is empty otherwise; the message header is not written
		/// here.
		/// </summary>
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder sbTemp = new StringBuilder();
			char segmentEnd = '\r';

			// SFT
			if (softwareSegment != null && softwareSegment.Count() != 0)
			{
				// Reached only for a non-empty array; a null or empty array writes nothing.
				foreach (SFT_Segment tempSegment in softwareSegment)
				{
					sbTemp.Append(segmentEnd);
					sbTemp.Append(tempSegment.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sbTemp);
				sbTemp = new StringBuilder();
			}
			// UAC
			if (userAuthenticationCredential != null)
			{
				sb.Append(segmentEnd + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
			}
			return sb.ToString();

		}
		/// <summary>
		/// Builds an accept reply. The header is re-read from the stored text of this message's
		/// header, and the application and facility pairs are swapped so the reply is addressed
		/// back to the sender. The control ID is echoed in both the reply header and the
		/// acknowledgment segment.
		/// </summary>
		protected override ACK_Message BuildACK()
		{
			ACK_Message ackMsg = new ACK_Message();
			MSH_Segment originalMshSegment = new MSH_Segment(this.messageHeader.originalSegmentText);
			MSH_Segment mshSegment = new MSH_Segment();
			MSA_Segment msaSegment = new MSA_Segment();

			mshSegment.fieldSeparator = originalMshSegment.fieldSeparator;
			mshSegment.encodingCharacters = originalMshSegment.encodingCharacters;
			mshSegment.sendingApplication = originalMshSegment.receivingApplication;
			mshSegment.receivingApplication = originalMshSegment.sendingApplication;
			mshSegment.sendingFacility = originalMshSegment.receivingFacility;
			mshSegment.receivingFacility = originalMshSegment.sendingFacility;
			// Stamped with the local clock as 14 digits with no time-zone offset; at 3:05:09 PM
			// the value ends in "150509".
			mshSegment.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
			// The message-type object read from the original header is kept, and then its code and
			// structure are both overwritten with "ACK".
			mshSegment.messageType = originalMshSegment.messageType;
			mshSegment.messageType.messageCode = new ID_DataType("ACK", false);
			mshSegment.messageType.messageStructure = new ID_DataType("ACK", false);
			mshSegment.messageType.originalDataTypeText = "";
			mshSegment.messageControlId = originalMshSegment.messageControlId;
			mshSegment.processingId = originalMshSegment.processingId;
			// The version is fixed, whatever the incoming message declared.
			mshSegment.versionId = new VID_DataType("2.7", false);

			// The code is always "AA"; no path here builds any other code.
			msaSegment.acknowledgmentCode = new ID_DataType("AA", false);
			msaSegment.messageControlId = originalMshSegment.messageControlId;


			ackMsg.messageHeader = mshSegment;
			ackMsg.messageAcknowledgment = msaSegment;
			return ackMsg;
		}
		#endregion
	}

	public class ADT_A17_Message : Message
	{
		#region Fields
		private SFT_Segment[] _softwareSegment;
		private UAC_Segment _userAuthenticationCredential;
		private EVN_Segment _eventType;
		private PID_Segment _patient1Identification;
		private PD1_Segment _additionalDemographics;
		private PV1_Segment _patient1Visit;
		private PV2_Segment _patient1VisitAdditionalInfo;
		private DB1_Segment[] _disabilityInformation;
		private OBX_Segment[] _observationResult1;
		/// <summary>
		/// This member and the ones after it form a second group that mirrors the first; in this
		/// group, the PD1 and DB1 members carry a trailing 1 in their names.
		/// </summary>
		private PID_Segment _patient2Identification;
		private PD1_Segment _additionalDemographics1;
		private PV1_Segment _patient2Visit;
		private PV2_Segment _patient2VisitAdditionalInfo;
		private DB1_Segment[] _disabilityInformation1;
		private OBX_Segment[] _observationResult2;
		#endregion
		#region Properties
		public SFT_Segment[] softwareSegment
		{
			get { return _softwareSegment; }
			set {_softwareSegment = value;}
		}

		public UAC_Segment userAuthenticationCredential
		{
			get { return _userAuthenticationCredential; }
			set {_userAuthenticationCredential = value;}
		}

		public EVN_Segment eventType
		{
			get { return _eventType; }
			set {_eventType = value;}
		}

		public PID_Segment patient1Identification
		{
			get { return _patient1Identification; }
			set {_patient1Identification = value;}
		}

		public PD1_Segment additionalDemographics
		{
			get { return _additionalDemographics; }
			set {_additionalDemographics = value;}
		}

		public PV1_Segment patient1Visit
		{
			get { return _patient1Visit; }
			set {_patient1Visit = value;}
		}

		public PV2_Segment patient1VisitAdditionalInfo
		{
			get { return _patient1VisitAdditionalInfo; }
			set {_patient1VisitAdditionalInfo = value;}
		}

		public DB1_Segment[] disabilityInformation
		{
			get { return _disabilityInformation; }
			set {_disabilityInformation = value;}
		}

		public OBX_Segment[] observationResult1
		{
			get { return _observationResult1; }
			set {_observationResult1 = value;}
		}

		public PID_Segment patient2Identification
		{
			get { return _patient2Identification; }
			set {_patient2Identification = value;}
		}

		public PD1_Segment additionalDemographics1
		{
			get { return _additionalDemographics1; }
			set {_additionalDemographics1 = value;}
		}

		public PV1_Segment patient2Visit
		{
			get { return _patient2Visit; }
			set {_patient2Visit = value;}
		}

		public PV2_Segment patient2VisitAdditionalInfo
		{
			get { return _patient2VisitAdditionalInfo; }
			set {_patient2VisitAdditionalInfo = value;}
		}

		public DB1_Segment[] disabilityInformation1
		{
			get { return _disabilityInformation1; }
			set {_disabilityInformation1 = value;}
		}

		public OBX_Segment[] observationResult2
		{
			get { return _observationResult2; }
			set {_observationResult2 = value;}
		}

		#endregion

		#region Constructors

		public ADT_A17_Message() 
		:base()
		{
		}
		public ADT_A17_Message(string message)
		 : base()
		{
			string[] messageSegments = message.Split('\r', '\n');
			MessageParser(messageSegments);
		}
		public ADT_A17_Message(string[] message)
		: base()
		{
			MessageParser(message);
		}
		#endregion
		#region Methods
		/// <summary>
		/// The header checks run once, in a fixed order, and never go back, so a segment's position
		/// decides its member. For PID, PV1, PID, PV1, the first pair fills patient1Identification
		/// and patient1Visit, and the second pair fills patient2Identification and patient2Visit.
		/// For PV1 followed by PID, the PID is read as the second patient because the first group's
		/// PID check has already passed.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int iSeg = 1;
			string currentSegHeader = iSeg < segments.Length ? segments[iSeg].Substring(0, 3) : "";

			List<SFT_Segment> softwareSegment = new List<SFT_Segment>();
			List<DB1_Segment> disabilityInformation = new List<DB1_Segment>();
			List<OBX_Segment> observationResult1 = new List<OBX_Segment>();
			List<DB1_Segment> disabilityInformation1 = new List<DB1_Segment>();
			List<OBX_Segment> observationResult2 = new List<OBX_Segment>();

			while (currentSegHeader == "SFT")
			{
				softwareSegment.Add(new SFT_Segment(segments[iSeg++], fieldSeperator, encodingChars));
				currentSegHeader = (iSeg < segments.Length) ? segments[iSeg].Substring(0, 3) : "";
			}
			if (currentSegHeader == "UAC")
			{
				userAuthenticationCredential = new UAC_Segment(segments[iSeg++], fieldSeperator, encodingChars);
				currentSegHeader = (iSeg < segments.Length) ? segments[iSeg].Substring(0, 3) : "";
			}
			if (currentSegHeader == "EVN")
			{
				eventType = new EVN_Segment(segments[iSeg++], fieldSeperator, encodingChars);
				currentSegHeader = (iSeg < segments.Length) ? segments[iSeg].Substring(0, 3) : "";
			}
			if (currentSegHeader == "PID")
			{
				patient1Identification = new PID_Segment(segments[iSeg++], fieldSeperator, encodingChars);
				currentSegHeader = (iSeg < segments.Length) ? segments[iSeg].Substring(0, 3) : "";
			}
			// Single segments use an if and repeating ones a while loop, so after two consecutive
			// PD1 lines the second is read as additionalDemographics1 in the second group.
			if (currentSegHeader == "PD1")
			{
				additionalDemographics = new PD1_Segment(segments[iSeg++], fieldSeperator, encodingChars);
				currentSegHeader = (iSeg < segments.Length) ? segments[iSeg].Substring(0, 3) : "";
			}
			if (currentSegHeader == "PV1")
			{
				patient1Visit = new PV1_Segment(segments[iSeg++], fieldSeperator, encodingChars);
				currentSegHeader = (iSeg < segments.Length) ? segments[iSeg].Substring(0, 3) : "";
			}
			if (currentSegHeader == "PV2")
			{
				patient1VisitAdditionalInfo = new PV2_Segment(segments[iSeg++], fieldSeperator, encodingChars);
				currentSegHeader = (iSeg < segments.Length) ? segments[iSeg].Substring(0, 3) : "";
			}
			while (currentSegHeader == "DB1")
			{
				disabilityInformation.Add(new DB1_Segment(segments[iSeg++], fieldSeperator, encodingChars));
				currentSegHeader = (iSeg < segments.Length) ? segments[iSeg].Substring(0, 3) : "";
			}
			while (currentSegHeader == "OBX")
			{
				observationResult1.Add(new OBX_Segment(segments[iSeg++], fieldSeperator, encodingChars));
				currentSegHeader = (iSeg < segments.Length) ? segments[iSeg].Substring(0, 3) : "";
			}
			// Matching this PID only after the first group's OBX run is what separates the two
			// patients. A header other than those listed ends parsing, and any lines after it are
			// ignored.
			if (currentSegHeader == "PID")
			{
				patient2Identification = new PID_Segment(segments[iSeg++], fieldSeperator, encodingChars);
				currentSegHeader = (iSeg < segments.Length) ? segments[iSeg].Substring(0, 3) : "";
			}
			if (currentSegHeader == "PD1")
			{
				additionalDemographics1 = new PD1_Segment(segments[iSeg++], fieldSeperator, encodingChars);
				currentSegHeader = (iSeg < segments.Length) ? segments[iSeg].Substring(0, 3) : "";
			}
			if (currentSegHeader == "PV1")
			{
				patient2Visit = new PV1_Segment(segments[iSeg++], fieldSeperator, encodingChars);
				currentSegHeader = (iSeg < segments.Length) ? segments[iSeg].Substring(0, 3) : "";
			}
			if (currentSegHeader == "PV2")
			{
				patient2VisitAdditionalInfo = new PV2_Segment(segments[iSeg++], fieldSeperator, encodingChars);
				currentSegHeader = (iSeg < segments.Length) ? segments[iSeg].Substring(0, 3) : "";
			}
			while (currentSegHeader == "DB1")
			{
				disabilityInformation1.Add(new DB1_Segment(segments[iSeg++], fieldSeperator, encodingChars));
				currentSegHeader = (iSeg < segments.Length) ? segments[iSeg].Substring(0, 3) : "";
			}
			while (currentSegHeader == "OBX")
			{
				observationResult2.Add(new OBX_Segment(segments[iSeg++], fieldSeperator, encodingChars));
				currentSegHeader = (iSeg < segments.Length) ? segments[iSeg].Substring(0, 3) : "";
			}
			// These assignments need the this qualifier because the locals share the property
			// names; every array is set, so none of them is null after parsing.
			this.softwareSegment = softwareSegment.ToArray();
			this.disabilityInformation = disabilityInformation.ToArray();
			this.observationResult1 = observationResult1.ToArray();
			this.disabilityInformation1 = disabilityInformation1.ToArray();
			this.observationResult2 = observationResult2.ToArray();
		}
		/// <summary>
		/// Writes the members in the same order Parser reads them, each with a leading '\r'. A
		/// second-group segment written without its first-group counterpart reads back as the first
		/// group: with only patient2Identification set, the written PID line parses again into
		/// patient1Identification.
		/// </summary>
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder sbTemp = new StringBuilder();
			char segmentEnd = '\r';

			// SFT
			if (softwareSegment != null && softwareSegment.Count() != 0)
			{
				foreach (SFT_Segment tempSegment in softwareSegment)
				{
					sbTemp.Append(segmentEnd);
					sbTemp.Append(tempSegment.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sbTemp);
				sbTemp = new StringBuilder();
			}
			// UAC
			if (userAuthenticationCredential != null)
			{
				sb.Append(segmentEnd + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
			}
			// EVN
			if (eventType != null)
			{
				sb.Append(segmentEnd + eventType.ToString(fieldSeperator, encodingChars));
			}
			// PID
			if (patient1Identification != null)
			{
				sb.Append(segmentEnd + patient1Identification.ToString(fieldSeperator, encodingChars));
			}
			// PD1
			if (additionalDemographics != null)
			{
				sb.Append(segmentEnd + additionalDemographics.ToString(fieldSeperator, encodingChars));
			}
			// PV1
			if (patient1Visit != null)
			{
				sb.Append(segmentEnd + patient1Visit.ToString(fieldSeperator, encodingChars));
			}
			// PV2
			if (patient1VisitAdditionalInfo != null)
			{
				sb.Append(segmentEnd + patient1VisitAdditionalInfo.ToString(fieldSeperator, encodingChars));
			}
			// DB1
			if (disabilityInformation != null && disabilityInformation.Count() != 0)
			{
				// Repeated segments are collected in sbTemp and appended as one block; null and
				// empty arrays write nothing.
				foreach (DB1_Segment tempSegment in disabilityInformation)
				{
					sbTemp.Append(segmentEnd);
					sbTemp.Append(tempSegment.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sbTemp);
				sbTemp = new StringBuilder();
			}
			// OBX
			if (observationResult1 != null && observationResult1.Count() != 0)
			{
				foreach (OBX_Segment tempSegment in observationResult1)
				{
					sbTemp.Append(segmentEnd);
					sbTemp.Append(tempSegment.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sbTemp);
				sbTemp = new StringBuilder();
			}
			// PID
			if (patient2Identification != null)
			{
				sb.Append(segmentEnd + patient2Identification.ToString(fieldSeperator, encodingChars));
			}
			// PD1
			if (additionalDemographics1 != null)
			{
				sb.Append(segmentEnd + additionalDemographics1.ToString(fieldSeperator, encodingChars));
			}
			// PV1
			if (patient2Visit != null)
			{
				sb.Append(segmentEnd + patient2Visit.ToString(fieldSeperator, encodingChars));
			}
			// PV2
			if (patient2VisitAdditionalInfo != null)
			{
				sb.Append(segmentEnd + patient2VisitAdditionalInfo.ToString(fieldSeperator, encodingChars));
			}
			// DB1
			if (disabilityInformation1 != null && disabilityInformation1.Count() != 0)
			{
				foreach (DB1_Segment tempSegment in disabilityInformation1)
				{
					sbTemp.Append(segmentEnd);
					sbTemp.Append(tempSegment.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sbTemp);
				sbTemp = new StringBuilder();
			}
			// OBX
			if (observationResult2 != null && observationResult2.Count() != 0)
			{
				foreach (OBX_Segment tempSegment in observationResult2)
				{
					sbTemp.Append(segmentEnd);
					sbTemp.Append(tempSegment.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sbTemp);
				sbTemp = new StringBuilder();
			}
			return sb.ToString();

		}
		/// <summary>
		/// Builds the same accept reply as the other message type: the header is re-read from
		/// stored text, sender and receiver are swapped, the control ID is echoed, the version is
		/// fixed and the code is always "AA"; none of this message's own segments affect the reply.
		/// </summary>
		protected override ACK_Message BuildACK()
		{
			ACK_Message ackMsg = new ACK_Message();
			MSH_Segment originalMshSegment = new MSH_Segment(this.messageHeader.originalSegmentText);
			MSH_Segment mshSegment = new MSH_Segment();
			MSA_Segment msaSegment = new MSA_Segment();

			mshSegment.fieldSeparator = originalMshSegment.fieldSeparator;
			mshSegment.encodingCharacters = originalMshSegment.encodingCharacters;
			mshSegment.sendingApplication = originalMshSegment.receivingApplication;
			mshSegment.receivingApplication = originalMshSegment.sendingApplication;
			mshSegment.sendingFacility = originalMshSegment.receivingFacility;
			mshSegment.receivingFacility = originalMshSegment.sendingFacility;
			// Uses local time to the second, so two replies built within the same second carry the
			// same stamp.
			mshSegment.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
			mshSegment.messageType = originalMshSegment.messageType;
			mshSegment.messageType.messageCode = new ID_DataType("ACK", false);
			mshSegment.messageType.messageStructure = new ID_DataType("ACK", false);
			mshSegment.messageType.originalDataTypeText = "";
			mshSegment.messageControlId = originalMshSegment.messageControlId;
			mshSegment.processingId = originalMshSegment.processingId;
			mshSegment.versionId = new VID_DataType("2.7", false);

			msaSegment.acknowledgmentCode = new ID_DataType("AA", false);
			msaSegment.messageControlId = originalMshSegment.messageControlId;


			ackMsg.messageHeader = mshSegment;
			ackMsg.messageAcknowledgment = msaSegment;
			return ackMsg;
		}
		#endregion
	}
}
