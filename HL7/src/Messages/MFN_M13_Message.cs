/*
 * Parses and rebuilds a flexible master file notification whose segments after the header run in
 * the fixed order SFT, UAC, MFI, then repeating MFE. The constructors pass the split lines to the
 * base MessageParser, and Parser reads them with one forward cursor starting after the header
 * line. MessageToString emits the same parts in the same order, each led by a carriage return, and
 * BuildACK produces an accept acknowledgement addressed back to the sender.
 */
namespace HL7.Messages {
	using System;

	using HL7;
	using HL7.DataTypes;
	using HL7.Segments;
	using HL7.Structures;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;

	/// <summary>
	/// Flexible master file notification message
	/// </summary>
	public class MFN_M13_Message : Message {
		SFT_Segment[] _software;
		UAC_Segment _userAuthenticationCredential;
		MFI_Segment _masterFileIdentification;
		MFE_Segment[] _masterFileEntry;
		public SFT_Segment[] software {
			get {return this._software;}
			set {this._software = value;}
		}
		public UAC_Segment userAuthenticationCredential {
			get {return this._userAuthenticationCredential;}
			set {this._userAuthenticationCredential = value;}
		}
		public MFI_Segment masterFileIdentification {
			get {return this._masterFileIdentification;}
			set {this._masterFileIdentification = value;}
		}
		public MFE_Segment[] masterFileEntry {
			get {return this._masterFileEntry;}
			set {this._masterFileEntry = value;}
		}
		
		public MFN_M13_Message() {
		}
		
		public MFN_M13_Message(string message)  {
			// Both carriage return and line feed split lines, so each piece is handled as one
			// segment.
			this.MessageParser(message.Split('\r', '\n'));
		}
		
		public MFN_M13_Message(string[] message)  {
			this.MessageParser(message);
		}
		
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
			int currentSegment = 1; // 0 based index, already processed header.
			
			// An empty SegmentID marks the end of input and fails every check, so no block reads
			// past the last line.
			string SegmentID = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";

			List<SFT_Segment> SFT_Collection = new List<SFT_Segment>();
			List<MFE_Segment> MFE_Collection = new List<MFE_Segment>();

			// software SFT   optional repeating 
			while (SegmentID == "SFT") {
				SFT_Collection.Add(new SFT_Segment(segments[currentSegment++], fieldSeperator, encodingChars));
				SegmentID = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";
			}
			// userAuthenticationCredential UAC   optional
			if (SegmentID == "UAC") {
				this.userAuthenticationCredential = new UAC_Segment(segments[currentSegment++] , fieldSeperator, encodingChars);
				SegmentID = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";
			}
			// masterFileIdentification MFI   optional
			if (SegmentID == "MFI") {
				this.masterFileIdentification = new MFI_Segment(segments[currentSegment++] , fieldSeperator, encodingChars);
				SegmentID = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";
			}
			// masterFileEntry MFE   optional repeating 
			while (SegmentID == "MFE") {
				MFE_Collection.Add(new MFE_Segment(segments[currentSegment++], fieldSeperator, encodingChars));
				SegmentID = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";
			}
			
			// Assigned even when empty, so software and masterFileEntry are non-null after
			// parsing, while the single-segment properties remain null if their segment was
			// missing.
			this.software = SFT_Collection.ToArray();
			this.masterFileEntry = MFE_Collection.ToArray();
		}
		
		protected override string MessageToString(char fieldSeperator, char[] encodingChars) {
			StringBuilder message = new StringBuilder();
			StringBuilder msg2 = new StringBuilder();
			char hl7EndingChar = '\r';
			// Null or empty arrays are skipped; every emitted segment is prefixed by the carriage
			// return, so the string starts with one and ends without one.
			if (this.software != null && this.software.Count() > 0){
				foreach (SFT_Segment segment in this.software){
					msg2.Append(hl7EndingChar);
					msg2.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				message.Append (msg2);
				// Clearing msg2 keeps the SFT text from being appended a second time with the MFE
				// block.
				msg2 = new StringBuilder();}
			if (this.userAuthenticationCredential != null){
				message.Append(hl7EndingChar + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));}
			if (this.masterFileIdentification != null){
				message.Append(hl7EndingChar + this.masterFileIdentification.ToString(fieldSeperator, encodingChars));}
			if (this.masterFileEntry != null && this.masterFileEntry.Count() > 0){
				foreach (MFE_Segment segment in this.masterFileEntry){
					msg2.Append(hl7EndingChar);
					msg2.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				message.Append (msg2);
				msg2 = new StringBuilder();}
			return message.ToString();
		}
		
		protected override ACK_Message BuildACK() {
			ACK_Message reply = new ACK_Message();
			// Rebuilt from the original header text; the reply's messageType is taken from this
			// copy, so the edits that set it to ACK below land on it rather than going through
			// this.messageHeader.
			MSH_Segment msgHeader = new MSH_Segment(this.messageHeader.originalSegmentText);
			MSH_Segment header = new MSH_Segment();
			MSA_Segment acknowledgement = new MSA_Segment();
			
			header.fieldSeparator = msgHeader.fieldSeparator;
			header.encodingCharacters = msgHeader.encodingCharacters;
			// Application and facility are exchanged so the acknowledgement goes back to the
			// originator.
			header.sendingApplication = msgHeader.receivingApplication;
			header.receivingApplication = msgHeader.sendingApplication;
			header.sendingFacility = msgHeader.receivingFacility;
			header.receivingFacility = msgHeader.sendingFacility;
			header.dateTimeOfMessage = new DTM_DataType(System.DateTime.Now.ToString("yyyyMMddHHmmss"));
			header.messageType = msgHeader.messageType;
			header.messageType.messageCode = new ID_DataType("ACK");
			header.messageType.messageStructure = new ID_DataType("ACK");
			header.messageType.originalDataTypeText = "";
			// Echoing the control ID in MSH and MSA lets the sender pair this reply with its
			// message.
			header.messageControlId = msgHeader.messageControlId;
			header.processingId = msgHeader.processingId;
			// Version is always 2.7 and the code always AA, regardless of the incoming header.
			header.versionId = new VID_DataType("2.7");
			acknowledgement.acknowledgmentCode = new ID_DataType("AA");
			acknowledgement.messageControlId = msgHeader.messageControlId;
			
			reply.messageHeader = header;
			reply.messageAcknowledgment = acknowledgement;
			return reply;
		}
	}
}
