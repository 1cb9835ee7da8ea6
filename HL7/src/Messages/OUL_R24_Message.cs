/*
 * Reads and writes an unsolicited specimen-oriented lab result message whose header segment is
 * handled before this code runs. Parser walks the remaining segment strings once, in a fixed
 * order: software, authentication, a note, one patient group, next-of-kin segments, repeating
 * order groups, and a closing continuation segment. MessageToString emits the parts in that same
 * order. BuildACK makes a reply from the received header with sender and receiver swapped.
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
	/// Message OUL_R24:
	/// Unsolicited specimen oriented lab results including ORC's and observation order specific panels 
	/// </summary>
	public class OUL_R24_Message : Message
	{
		#region fields
		private SFT_Segment[] softwareSegments;
		private UAC_Segment userAuthentication;
		/// <summary>
		/// A single segment, so Parser takes at most one NTE before the patient group.
		/// </summary>
		private NTE_Segment notes;
		private NK1_Segment[] nextOfKinSegments;
		/// <summary>
		/// Read after the order groups, so it is set only when DSC is the first segment past them.
		/// </summary>
		private DSC_Segment continuation;
		private OUL_R24_PATIENT_Structure patient;
		private OUL_R24_ORDER_Structure[] orders;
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
		public NK1_Segment[] nextOfKin
		{
			get
			{
				return nextOfKinSegments;
			}
			set
			{
				nextOfKinSegments = value;
			}
		}
		public DSC_Segment continuationPointer
		{
			get
			{
				return continuation;
			}
			set
			{
				continuation = value;
			}
		}
		public OUL_R24_PATIENT_Structure patient1
		{
			get
			{
				return patient;
			}
			set
			{
				patient = value;
			}
		}
		public OUL_R24_ORDER_Structure[] order11
		{
			get
			{
				return orders;
			}
			set
			{
				orders = value;
			}
		}
		#endregion
		#region constructors
		// Constructors:
		public OUL_R24_Message()
		: base()
		{}
		/// <summary>
		/// Splits on either carriage return or line feed, and each resulting string is handed to
		/// MessageParser as one segment.
		/// </summary>
		public OUL_R24_Message(string message)
		{
			MessageParser(message.Split(new char [] {'\r','\n'}));
			return;
		}
		public OUL_R24_Message(string[] message)
		{
			MessageParser(message);
			return;
		}
		#endregion
		#region methods
		#region parser
		/// <summary>
		/// Each block consumes the segments that match it and then reads segType again, which is
		/// empty once the input is used up. The first segment that fits no remaining slot ends the
		/// pass, and anything after it is not read. Single slots that are absent keep their current
		/// value, while the three arrays are always replaced.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int segPos = 1;
			// Index 0 is taken as the MSH header, so parsing starts at the second segment; a
			// message of only a header reads nothing.
			string segType = segPos < segments.Length ? segments[segPos].Substring(0,3) : "";
			List<SFT_Segment> software = new List<SFT_Segment>();
			List<NK1_Segment> nextOfKin = new List<NK1_Segment>();
			List<OUL_R24_ORDER_Structure> order = new List<OUL_R24_ORDER_Structure>();
			while (segType == "SFT") {
				software.Add(new SFT_Segment(segments[segPos++], fieldSeperator, encodingChars));
				segType = segPos < segments.Length ? segments[segPos].Substring(0,3) : "";
			}
			if (segType == "UAC") {
				userAuthenticationCredential = new UAC_Segment(segments[segPos++], fieldSeperator, encodingChars);
				segType = segPos < segments.Length ? segments[segPos].Substring(0,3) : "";
			}
			if (segType == "NTE") {
				notesAndComments = new NTE_Segment(segments[segPos++], fieldSeperator, encodingChars);
				segType = segPos < segments.Length ? segments[segPos].Substring(0,3) : "";
			}
			// All consecutive segments that the patient structure accepts form one chunk, with no
			// split on a start segment, and are parsed as a single patient group.
			if (OUL_R24_PATIENT_Structure.Contains(segType)) {
				List<string> chunk = new List<string>();
				while (OUL_R24_PATIENT_Structure.Contains(segType)) {
					chunk.Add(segments[segPos++]);
					if (segPos< segments.Length)
					segType = segments[segPos].Substring(0,3);
					else
					{
						segType = "";
						break;
					}
				}
				patient1 = new OUL_R24_PATIENT_Structure(chunk.ToArray(), fieldSeperator, encodingChars);
			}
			// NK1 is checked only after the patient loop has stopped, so any NK1 that the patient
			// structure's Contains accepts ends up in that group instead of here.
			while (segType == "NK1") {
				nextOfKin.Add(new NK1_Segment(segments[segPos++], fieldSeperator, encodingChars));
				segType = segPos < segments.Length ? segments[segPos].Substring(0,3) : "";
			}
			// Consecutive accepted segments are split into orders wherever StartOfStructure is
			// true and the chunk is non-empty. For example, with X as a start segment and Y not,
			// the run X Y X Y Y gives orders X Y and X Y Y. The chunk left open at the end of the
			// loop is added after it.
			if (OUL_R24_ORDER_Structure.Contains(segType)) {
				List<string> chunk = new List<string>();
				while (OUL_R24_ORDER_Structure.Contains(segType)) {
					if(OUL_R24_ORDER_Structure.StartOfStructure(segType) && chunk.Count > 0){
						order.Add(new OUL_R24_ORDER_Structure(chunk.ToArray(), fieldSeperator, encodingChars));;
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
			order.Add(new OUL_R24_ORDER_Structure(chunk.ToArray(), fieldSeperator, encodingChars));;
			}
			if (segType == "DSC") {
				continuationPointer = new DSC_Segment(segments[segPos++], fieldSeperator, encodingChars);
				segType = segPos < segments.Length ? segments[segPos].Substring(0,3) : "";
			}
			softwareSegment  = software.ToArray();
			this.nextOfKin = nextOfKin.ToArray();
			order11 = order.ToArray();
			return;
		}
		#endregion
		/// <summary>
		/// Each single segment and each SFT or NK1 element gets a carriage return in front of it,
		/// while patient and order structures are appended with no break added here. Null parts and
		/// empty arrays are skipped. DSC comes last, matching where Parser reads it.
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
			if (patient1 != null)
			{
				message.Append(patient1.ToString(fieldSeperator, encodingChars));
			}
			if (nextOfKin != null && nextOfKin.Count() != 0)
			{
				foreach(var item in nextOfKin)
				{
					structure.Append(lineBreak);
					structure.Append(item.ToString(fieldSeperator, encodingChars));
				}
				message.Append(structure);
				structure = new StringBuilder();
			}
			if (order11 != null && order11.Count() != 0)
			{
				foreach(OUL_R24_ORDER_Structure item in order11)
				{
					structure.Append(item.ToString(fieldSeperator, encodingChars));
				}
				message.Append(structure);
				structure = new StringBuilder();
			}
			if (continuationPointer != null)
			{
				message.Append(lineBreak + continuationPointer.ToString(fieldSeperator, encodingChars));
			}
			return message.ToString();
		}
		/// <summary>
		/// The reply is built from an MSH re-created from the stored original header text.
		/// Application and facility are swapped so the reply goes back to the sender. The received
		/// control ID goes into both the new MSH and the MSA, and the code AA and version 2.7 are
		/// fixed regardless of what was parsed.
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
