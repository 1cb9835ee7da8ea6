/*
 * Parses and rebuilds a blood product dispense status message whose segments after the header run
 * in the fixed order SFT, UAC, NTE, then the patient group. The constructors hand the split lines
 * to the base MessageParser, and Parser then walks them with one cursor from the line after the
 * header. MessageToString writes the same parts back in that order, each segment led by a carriage
 * return. BuildACK answers with an accept acknowledgement built from the original header text.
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
	/// Blood product dispense status chan message
	/// </summary>
	public class BPS_O29_Message : Message {
		SFT_Segment[] _software;
		UAC_Segment _userAuthenticationCredential;
		NTE_Segment[] _notesAndCommentsForHeader;
		BPS_O29_PATIENT_Structure _patient;
		public SFT_Segment[] software {
			get {return this._software;}
			set {this._software = value;}
		}
		public UAC_Segment userAuthenticationCredential {
			get {return this._userAuthenticationCredential;}
			set {this._userAuthenticationCredential = value;}
		}
		public NTE_Segment[] notesAndCommentsForHeader {
			get {return this._notesAndCommentsForHeader;}
			set {this._notesAndCommentsForHeader = value;}
		}
		public BPS_O29_PATIENT_Structure patient {
			get {return this._patient;}
			set {this._patient = value;}
		}
		
		public BPS_O29_Message() {
		}
		
		public BPS_O29_Message(string message)  {
			// Splits on both carriage return and line feed, and each resulting piece is treated as
			// one segment line.
			this.MessageParser(message.Split('\r', '\n'));
		}
		
		public BPS_O29_Message(string[] message)  {
			this.MessageParser(message);
		}
		
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
			int currentSegment = 1; // 0 based index, already processed header.
			
			// SegmentID holds the three-character code at currentSegment, or an empty string once
			// the cursor passes the last line; the empty string matches no check below, so every
			// loop ends there.
			string SegmentID = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";

			List<SFT_Segment> SFT_Collection = new List<SFT_Segment>();
			List<NTE_Segment> NTE_Collection = new List<NTE_Segment>();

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
			// notesAndCommentsForHeader NTE   optional repeating 
			while (SegmentID == "NTE") {
				NTE_Collection.Add(new NTE_Segment(segments[currentSegment++], fieldSeperator, encodingChars));
				SegmentID = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";
			}
			// Parse BPS_O29_PATIENT group
			if (BPS_O29_PATIENT_Structure.Contains(SegmentID)) {
				List<string> group = new List<string>();
				while (BPS_O29_PATIENT_Structure.Contains(SegmentID)) {
					group.Add(segments[currentSegment++]);
					// The break stops the loop from indexing past the last line when the group
					// runs to the end of the message.
					if (currentSegment < segments.Length) {
						SegmentID = segments[currentSegment].Substring(0, 3);
					} else {
						SegmentID = "";
						break;
					}
				}
				this.patient = new BPS_O29_PATIENT_Structure(group.ToArray(), fieldSeperator, encodingChars);
			}
			
			// Arrays are assigned even when empty, so after parsing these two are non-null, while
			// userAuthenticationCredential and patient stay null when absent.
			this.software = SFT_Collection.ToArray();
			this.notesAndCommentsForHeader = NTE_Collection.ToArray();
		}
		
		protected override string MessageToString(char fieldSeperator, char[] encodingChars) {
			StringBuilder message = new StringBuilder();
			StringBuilder msg2 = new StringBuilder();
			char hl7EndingChar = '\r';
			// Null or empty arrays write nothing; each written segment is preceded by the carriage
			// return, so the output has a leading separator and no trailing one.
			if (this.software != null && this.software.Count() > 0){
				foreach (SFT_Segment segment in this.software){
					msg2.Append(hl7EndingChar);
					msg2.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				message.Append (msg2);
				// msg2 is reset after each repeating block so its segments are not appended again
				// by the next block.
				msg2 = new StringBuilder();}
			if (this.userAuthenticationCredential != null){
				message.Append(hl7EndingChar + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));}
			if (this.notesAndCommentsForHeader != null && this.notesAndCommentsForHeader.Count() > 0){
				foreach (NTE_Segment segment in this.notesAndCommentsForHeader){
					msg2.Append(hl7EndingChar);
					msg2.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				message.Append (msg2);
				msg2 = new StringBuilder();}
			if (this.patient != null) {
				message.Append(this.patient.ToString(fieldSeperator, encodingChars));}
			return message.ToString();
		}
		
		protected override ACK_Message BuildACK() {
			ACK_Message reply = new ACK_Message();
			// The header is rebuilt from its original text, and the reply's messageType below is
			// this rebuilt object's, so switching its code and structure to ACK does not go
			// through this.messageHeader.
			MSH_Segment msgHeader = new MSH_Segment(this.messageHeader.originalSegmentText);
			MSH_Segment header = new MSH_Segment();
			MSA_Segment acknowledgement = new MSA_Segment();
			
			header.fieldSeparator = msgHeader.fieldSeparator;
			header.encodingCharacters = msgHeader.encodingCharacters;
			// Application and facility are swapped so the reply is addressed back to the sender.
			header.sendingApplication = msgHeader.receivingApplication;
			header.receivingApplication = msgHeader.sendingApplication;
			header.sendingFacility = msgHeader.receivingFacility;
			header.receivingFacility = msgHeader.sendingFacility;
			// Local time to the second, fourteen digits in yyyyMMddHHmmss form.
			header.dateTimeOfMessage = new DTM_DataType(System.DateTime.Now.ToString("yyyyMMddHHmmss"));
			header.messageType = msgHeader.messageType;
			header.messageType.messageCode = new ID_DataType("ACK");
			header.messageType.messageStructure = new ID_DataType("ACK");
			header.messageType.originalDataTypeText = "";
			// The incoming control ID goes into both MSH and MSA so the sender can match this
			// reply to its message.
			header.messageControlId = msgHeader.messageControlId;
			header.processingId = msgHeader.processingId;
			// Version is fixed at 2.7 whatever the incoming header carries, and the code is always
			// AA, so this method accepts every message.
			header.versionId = new VID_DataType("2.7");
			acknowledgement.acknowledgmentCode = new ID_DataType("AA");
			acknowledgement.messageControlId = msgHeader.messageControlId;
			
			reply.messageHeader = header;
			reply.messageAcknowledgment = acknowledgement;
			return reply;
		}
	}
}
