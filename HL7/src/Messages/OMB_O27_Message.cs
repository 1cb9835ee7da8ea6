/*
 * Reads and writes a blood product order message whose header segment is handled before this code
 * runs. Parser walks the remaining segment strings once, in a fixed order: software segments, an
 * optional authentication segment, header notes, then one patient group. MessageToString writes
 * those parts back in the same order. Both methods override hooks of the Message base class and
 * get the field separator and encoding characters as arguments. BuildACK makes a reply from the
 * received header, with sender and receiver swapped.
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
	/// Message OMB_O27:
	/// Blood product order 
	/// </summary>
	public class OMB_O27_Message : Message
	{
		#region fields
		/// <summary>
		/// Parser replaces this array on every run, with an empty array when no SFT segment follows
		/// the header.
		/// </summary>
		private SFT_Segment[] softwareSegments;
		private UAC_Segment userAuthentication;
		private NTE_Segment[] notesForHeader;
		private OMB_O27_PATIENT_Structure patient;
		#endregion
		#region accessors
		public SFT_Segment[] software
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
		public NTE_Segment[] notesAndCommentsForHeader
		{
			get
			{
				return notesForHeader;
			}
			set
			{
				notesForHeader = value;
			}
		}
		public OMB_O27_PATIENT_Structure patient1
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
		#endregion
		#region constructors
		// Constructors:
		public OMB_O27_Message()
		: base()
		{}
		/// <summary>
		/// Splits on either carriage return or line feed, and each resulting string is handed to
		/// MessageParser as one segment.
		/// </summary>
		public OMB_O27_Message(string message)
		{
			MessageParser(message.Split(new char [] {'\r','\n'}));
			return;
		}
		public OMB_O27_Message(string[] message)
		{
			MessageParser(message);
			return;
		}
		#endregion
		#region methods
		#region parser
		/// <summary>
		/// segType holds the first three characters of the segment at segPos, or an empty string
		/// past the end. Each block consumes the segments that match it and then reads segType
		/// again. The first segment that fits none of the remaining slots stops the pass, and
		/// nothing from there on is read. Absent single parts keep their current value, while both
		/// arrays are replaced.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int segPos = 1;
			string segType = segPos < segments.Length ? segments[segPos].Substring(0,3) : "";
			List<SFT_Segment> software = new List<SFT_Segment>();
			List<NTE_Segment> notesAndCommentsForHeader = new List<NTE_Segment>();
			while (segType == "SFT") {
				software.Add(new SFT_Segment(segments[segPos++], fieldSeperator, encodingChars));
				segType = segPos < segments.Length ? segments[segPos].Substring(0,3) : "";
			}
			if (segType == "UAC") {
				userAuthenticationCredential = new UAC_Segment(segments[segPos++], fieldSeperator, encodingChars);
				segType = segPos < segments.Length ? segments[segPos].Substring(0,3) : "";
			}
			while (segType == "NTE") {
				notesAndCommentsForHeader.Add(new NTE_Segment(segments[segPos++], fieldSeperator, encodingChars));
				segType = segPos < segments.Length ? segments[segPos].Substring(0,3) : "";
			}
			// Every consecutive segment that the patient structure's Contains accepts goes into
			// one chunk, with no split on a start segment, so everything in that run is parsed as
			// a single patient group.
			if (OMB_O27_PATIENT_Structure.Contains(segType)) {
				List<string> chunk = new List<string>();
				while (OMB_O27_PATIENT_Structure.Contains(segType)) {
					chunk.Add(segments[segPos++]);
					// The loop stops once the last segment has been taken, so segments[segPos] is
					// never read past the end.
					if (segPos< segments.Length)
					segType = segments[segPos].Substring(0,3);
					else
					{
						segType = "";
						break;
					}
				}
				patient1 = new OMB_O27_PATIENT_Structure(chunk.ToArray(), fieldSeperator, encodingChars);
			}
			this.software  = software.ToArray();
			this.notesAndCommentsForHeader = notesAndCommentsForHeader.ToArray();
			return;
		}
		#endregion
		/// <summary>
		/// Each single segment and each array element gets a carriage return in front of it, so the
		/// text starts with one and ends without one. The patient structure's text is appended with
		/// no break added here. Null parts and empty arrays are skipped.
		/// </summary>
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder message = new StringBuilder();
			StringBuilder structure = new StringBuilder();
			char lineBreak = '\r';
			if (software != null && software.Count() != 0)
			{
				foreach(SFT_Segment item in software)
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
			if (notesAndCommentsForHeader != null && notesAndCommentsForHeader.Count() != 0)
			{
				foreach(var item in notesAndCommentsForHeader)
				{
					structure.Append(lineBreak);
					structure.Append(item.ToString(fieldSeperator, encodingChars));
				}
				message.Append(structure);
				structure = new StringBuilder();
			}
			if (patient1 != null)
			{
				message.Append(patient1.ToString(fieldSeperator, encodingChars));
			}
			return message.ToString();
		}
		/// <summary>
		/// The reply is built from an MSH re-created from the header's stored original text rather
		/// than from messageHeader itself. Application and facility are swapped so that the reply
		/// addresses the sender. The received control ID goes into both the new MSH and the MSA,
		/// which ties the reply to the request.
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
			// The code AA and, above, version 2.7 are fixed values, set without checking anything
			// that was parsed.
			acknowledgement.acknowledgmentCode = new ID_DataType("AA", false);
			acknowledgement.messageControlId = original.messageControlId;
			ACK.messageHeader = header;
			ACK.messageAcknowledgment = acknowledgement;
			return ACK;
		}
		#endregion
	}
}
