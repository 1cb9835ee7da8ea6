using HL7.DataTypes;
using HL7.Segments;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Text;

namespace HL7.Messages
{
	/// <summary>
	/// RDE - pharmacy/treatment encoded order (Event O11) (Message)
	/// </summary>
	public class RDE_O11_Message : Message
	{
		private SFT_Segment[] _software;
		private UAC_Segment _userAuthenticationCredential;
		private NTE_Segment[] _notesAndCommentsForHeader;
		private Structures.RDE_O11_PATIENT_Structure _patient1;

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
		/// PATIENT (No description in Microsoft library)
		/// </summary>
		public Structures.RDE_O11_PATIENT_Structure patient1
		{
			get
			{
				return this._patient1;
			}
			set
			{
				this._patient1 = value;
			}
		}

		/// <summary>
		/// Creates a new empty RDE_O11_Message
		/// </summary>
		public RDE_O11_Message()
			: base()
		{ }

		/// <summary>
		/// Creates a new RDE_O11_Message with the contents of the string
		/// </summary>
		/// <param name="message">An HL7 RDE_O11_Message</param>
		public RDE_O11_Message(string message)
		{
			this.MessageParser(message.Split(new char[] { '\r', '\n' }));
		}

		/// <summary>
		/// Creates a new RDE_O11_Message with the contents of the string array.  Each element in the string array represents a segment
		/// </summary>
		/// <param name="message">An array of strings where each element is an HL7 segment.</param>
		public RDE_O11_Message(string[] message) { this.MessageParser(message); }

		/// <summary>
		/// Parses the collection of Segment strings fed into Message
		/// </summary>
		/// <param name="segments">Collection of strings containing the HL7 Segments</param>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// Index 0 is taken to be MSH; each segment read needs at least three characters for
			// the ID.
			int count = 1;
			string id = count < segments.Length ? segments[count].Substring(0, 3) : "";

			List<SFT_Segment> softwares = new List<SFT_Segment>();
			List<NTE_Segment> ntes = new List<NTE_Segment>();
			// Order is fixed at SFT, UAC, NTE, then patient; a segment out of that order ends
			// parsing and the rest is ignored.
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
			// Every consecutive segment the patient structure accepts goes into one group; unlike
			// the provider case there is no split, so only one patient is kept.
			if (Structures.RDE_O11_PATIENT_Structure.Contains(id))
			{
				List<string> strSegs = new List<string>();
				while (Structures.RDE_O11_PATIENT_Structure.Contains(id))
				{
					strSegs.Add(segments[count++]);
					if (count < segments.Length)
					{
						id = segments[count].Substring(0, 3);
					}
					else
					{
						// The end of input clears the ID so the loop stops without reading past
						// the array.
						id = "";
						break;
					}
				}
				// patient1 is set only when at least one matching segment was found; otherwise it
				// stays null, unlike the arrays, which are always set.
				this.patient1 = new Structures.RDE_O11_PATIENT_Structure(strSegs.ToArray(), fieldSeperator, encodingChars);
			}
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
			// Each segment gets a leading carriage return, so the text starts with one and has
			// none trailing.
			char eol = '\r';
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
			// The patient text is appended with no separator of its own, so it must begin with its
			// own carriage return.
			if (this.patient1 != null)
			{
				sb.Append(this.patient1.ToString(fieldSeperator, encodingChars));
			}

			return sb.ToString();
		}

		/// <summary>
		/// Attempts to Auto-Generate the Response to the Message
		/// </summary>
		/// <returns></returns>
		protected override ACK_Message BuildACK()
		{
			// Builds a positive AA acknowledgment with sender and receiver swapped and the
			// original control ID echoed.
			ACK_Message ack = new ACK_Message();
			//build response

			MSH_Segment mshOrig = new MSH_Segment(this.messageHeader.originalSegmentText);
			MSH_Segment msh = new MSH_Segment();
			MSA_Segment msa = new MSA_Segment();

			msh.fieldSeparator = mshOrig.fieldSeparator;
			msh.encodingCharacters = mshOrig.encodingCharacters;
			msh.sendingApplication = mshOrig.receivingApplication;
			msh.receivingApplication = mshOrig.sendingApplication;
			msh.sendingFacility = mshOrig.receivingFacility;
			msh.receivingFacility = mshOrig.sendingFacility;
			// Local time formatted as yyyyMMddHHmmss, for example 20240305143007.
			msh.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
			msh.messageType = mshOrig.messageType;
			msh.messageType.messageCode = new ID_DataType("ACK");
			msh.messageType.messageStructure = new ID_DataType("ACK");
			msh.messageType.originalDataTypeText = "";
			msh.messageControlId = mshOrig.messageControlId;
			msh.processingId = mshOrig.processingId;
			// The version is always 2.7, whatever the incoming message declared.
			msh.versionId = new VID_DataType("2.7");

			msa.acknowledgmentCode = new ID_DataType("AA");
			msa.messageControlId = mshOrig.messageControlId;

			ack.messageHeader = msh;
			ack.messageAcknowledgment = msa;

			return ack;
		}
	}
}
