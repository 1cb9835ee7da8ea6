using HL7.DataTypes;
using HL7.Segments;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Text;

namespace HL7.Messages
{
	/// <summary>
	/// RRD - response to dispense message (Event O14) (Message)
	/// </summary>
	public class RRD_O14_Message : Message
	{
		private MSA_Segment _messageAcknowledgment;
		private ERR_Segment[] _error;
		private SFT_Segment[] _software;
		private UAC_Segment _userAuthenticationCredential;
		private NTE_Segment[] _notesAndCommentsForHeader;

		/// <summary>
		/// MSA (MessageAcknowledgment) Segment
		/// </summary>
		public MSA_Segment messageAcknowledgment
		{
			get
			{
				return this._messageAcknowledgment;
			}
			set
			{
				this._messageAcknowledgment = value;
			}
		}

		/// <summary>
		/// ERR (Error) Segment
		/// </summary>
		public ERR_Segment[] error
		{
			get
			{
				return this._error;
			}
			set
			{
				this._error = value;
			}
		}

		/// <summary>
		/// SFT (Software) Segment
		/// </summary>
		public SFT_Segment[] software
		{
			get
			{
				return this._software;
			}
			set
			{
				this._software = value;
			}
		}

		/// <summary>
		/// UAC (UserAuthenticationCredential) Segment
		/// </summary>
		public UAC_Segment userAuthenticationCredential
		{
			get
			{
				return this._userAuthenticationCredential;
			}
			set
			{
				this._userAuthenticationCredential = value;
			}
		}

		/// <summary>
		/// NTE (NotesAndCommentsForHeader) Segment
		/// </summary>
		public NTE_Segment[] notesAndCommentsForHeader
		{
			get
			{
				return this._notesAndCommentsForHeader;
			}
			set
			{
				this._notesAndCommentsForHeader = value;
			}
		}

		/// <summary>
		/// Creates a new empty RRD_O14_Message
		/// </summary>
		public RRD_O14_Message()
			: base()
		{ }

		/// <summary>
		/// Creates a new RRD_O14_Message with the contents of the string
		/// </summary>
		/// <param name="message">An HL7 RRD_O14_Message</param>
		public RRD_O14_Message(string message)
		{
			this.MessageParser(message.Split(new char[] { '\r', '\n' }));
		}

		/// <summary>
		/// Creates a new RRD_O14_Message with the contents of the string array.  Each element in the string array represents a segment
		/// </summary>
		/// <param name="message">An array of strings where each element is an HL7 segment.</param>
		public RRD_O14_Message(string[] message) { this.MessageParser(message); }

		/// <summary>
		/// Parses the collection of Segment strings fed into Message
		/// </summary>
		/// <param name="segments">Collection of strings containing the HL7 Segments</param>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// Index 0 is taken to be the MSH header, so parsing starts at the second segment, if
			// there is one.
			int count = 1;
			// The segment ID is the first three characters, so a segment shorter than three
			// characters throws here.
			string id = count < segments.Length ? segments[count].Substring(0, 3) : "";

			List<ERR_Segment> errors = new List<ERR_Segment>();
			List<SFT_Segment> softwares = new List<SFT_Segment>();
			List<NTE_Segment> ntes = new List<NTE_Segment>();
			// Segments are consumed strictly in this order; a segment that arrives out of order
			// stops the walk, and it and everything after it are left unparsed.
			if (id == "MSA")
			{
				this.messageAcknowledgment = new MSA_Segment(segments[count++], fieldSeperator, encodingChars);
				// Reaching the end of the array yields an empty ID, which matches no later check
				// and ends the walk without an index error.
				id = count < segments.Length ? segments[count].Substring(0, 3) : "";
			}
			// Repeating segments are gathered in a loop; single segments are read at most once.
			while (id == "ERR")
			{
				errors.Add(new ERR_Segment(segments[count++], fieldSeperator, encodingChars));
				id = count < segments.Length ? segments[count].Substring(0, 3) : "";
			}
			while (id == "SFT")
			{
				softwares.Add(new SFT_Segment(segments[count++], fieldSeperator, encodingChars));
				id = count < segments.Length ? segments[count].Substring(0, 3) : "";
			}
			if (id == "UAC")
			{
				this.userAuthenticationCredential = new UAC_Segment(segments[count++], fieldSeperator, encodingChars);
				id = count < segments.Length ? segments[count].Substring(0, 3) : "";
			}
			while (id == "NTE")
			{
				ntes.Add(new NTE_Segment(segments[count++], fieldSeperator, encodingChars));
				id = count < segments.Length ? segments[count].Substring(0, 3) : "";
			}
			// Lists are always converted to arrays, so after a parse these properties are empty
			// rather than null when the segment is absent.
			this.error = errors.ToArray();
			this.software = softwares.ToArray();
			this.notesAndCommentsForHeader = ntes.ToArray();
		}

		/// <summary>
		/// Returns a string containing the Message Text
		/// </summary>
		/// <returns>Message Text</returns>
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder seg = new StringBuilder();
			// Every segment is written with a leading carriage return, so the result starts with
			// one and has none trailing, ready to follow the header.
			char eol = '\r';
			if (this.messageAcknowledgment != null)
			{
				sb.Append(eol + this.messageAcknowledgment.ToString(fieldSeperator, encodingChars));
			}
			// Null or empty arrays write nothing, so an unparsed message and a parsed one without
			// these segments print alike.
			if (this.error != null && error.Count() != 0)
			{
				foreach (ERR_Segment err in this.error)
				{
					seg.Append(eol);
					seg.Append(err.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(seg);
				seg = new StringBuilder();
			}

			if (this.software != null && software.Count() != 0)
			{
				foreach (SFT_Segment sft in this.software)
				{
					seg.Append(eol);
					seg.Append(sft.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(seg);
				seg = new StringBuilder();
			}

			if (this.userAuthenticationCredential != null)
			{
				sb.Append(eol + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
			}

			if (this.notesAndCommentsForHeader != null && notesAndCommentsForHeader.Count() != 0)
			{
				foreach (NTE_Segment nte in this.notesAndCommentsForHeader)
				{
					seg.Append(eol);
					seg.Append(nte.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(seg);
				seg = new StringBuilder();
			}

			return sb.ToString();
		}

		/// <summary>
		/// Attempts to Auto-Generate the Response to the Message
		/// </summary>
		/// <returns></returns>
		protected override ACK_Message BuildACK()
		{
			// The acknowledgment is always positive (AA) and does not depend on the parsed
			// content.
			ACK_Message ack = new ACK_Message();
			//build response

			MSH_Segment mshOrig = new MSH_Segment(this.messageHeader.originalSegmentText);
			MSH_Segment msh = new MSH_Segment();
			MSA_Segment msa = new MSA_Segment();

			msh.fieldSeparator = mshOrig.fieldSeparator;
			msh.encodingCharacters = mshOrig.encodingCharacters;
			// Sender and receiver are swapped at both application and facility level so the reply
			// goes back to the origin.
			msh.sendingApplication = mshOrig.receivingApplication;
			msh.receivingApplication = mshOrig.sendingApplication;
			msh.sendingFacility = mshOrig.receivingFacility;
			msh.receivingFacility = mshOrig.sendingFacility;
			// Timestamp uses local time formatted as yyyyMMddHHmmss, for example 20240305143007.
			msh.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
			msh.messageType = mshOrig.messageType;
			msh.messageType.messageCode = new ID_DataType("ACK");
			msh.messageType.messageStructure = new ID_DataType("ACK");
			msh.messageType.originalDataTypeText = "";
			// The original control ID is reused in both the header and the MSA so the sender can
			// match the reply to its message.
			msh.messageControlId = mshOrig.messageControlId;
			msh.processingId = mshOrig.processingId;
			// The version is fixed at 2.7 whatever version the incoming message declared.
			msh.versionId = new VID_DataType("2.7");

			msa.acknowledgmentCode = new ID_DataType("AA");
			msa.messageControlId = mshOrig.messageControlId;

			ack.messageHeader = msh;
			ack.messageAcknowledgment = msa;

			return ack;
		}
	}
}
