using HL7.DataTypes;
using HL7.Segments;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Text;

namespace HL7.Messages
{
	/// <summary>
	/// RPR - pharmacy/treatment encoded order (Event I03) (Message)
	/// </summary>
	public class RPR_I03_Message : Message
	{
		private SFT_Segment[] _softwareSegment;
		private UAC_Segment _userAuthenticationCredential;
		private MSA_Segment _messageAcknowledgment;
		private PID_Segment[] _patientIdentification;
		private NTE_Segment[] _notesAndComments;
		private Structures.RPR_I03_PROVIDER_Structure[] _provider;

		/// <summary>
		/// SFT (Software) Segment
		/// </summary>
		public SFT_Segment[] softwareSegment
		{
			get
			{
				return this._softwareSegment;
			}
			set
			{
				this._softwareSegment = value;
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
		/// PID (PatientIdentification) Segment
		/// </summary>
		public PID_Segment[] patientIdentification
		{
			get
			{
				return this._patientIdentification;
			}
			set
			{
				this._patientIdentification = value;
			}
		}

		/// <summary>
		/// NTE (NotesAndComments) Segment
		/// </summary>
		public NTE_Segment[] notesAndComments
		{
			get
			{
				return this._notesAndComments;
			}
			set
			{
				this._notesAndComments = value;
			}
		}

		/// <summary>
		/// PROVIDER (No description in Microsoft library)
		/// </summary>
		public Structures.RPR_I03_PROVIDER_Structure[] provider
		{
			get
			{
				return this._provider;
			}
			set
			{
				this._provider = value;
			}
		}

		/// <summary>
		/// Creates a new empty RPR_I03_Message
		/// </summary>
		public RPR_I03_Message()
			: base()
		{ }

		/// <summary>
		/// Creates a new RPR_I03_Message with the contents of the string
		/// </summary>
		/// <param name="message">An HL7 RPR_I03_Message</param>
		public RPR_I03_Message(string message)
		{
			this.MessageParser(message.Split(new char[] { '\r', '\n' }));
		}

		/// <summary>
		/// Creates a new RPR_I03_Message with the contents of the string array.  Each element in the string array represents a segment
		/// </summary>
		/// <param name="message">An array of strings where each element is an HL7 segment.</param>
		public RPR_I03_Message(string[] message) { this.MessageParser(message); }

		/// <summary>
		/// Parses the collection of Segment strings fed into Message
		/// </summary>
		/// <param name="segments">Collection of strings containing the HL7 Segments</param>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// Index 0 is taken to be the MSH header; a segment under three characters makes this
			// throw.
			int count = 1;
			string id = count < segments.Length ? segments[count].Substring(0, 3) : "";

			List<SFT_Segment> softwares = new List<SFT_Segment>();
			List<PID_Segment> patientIdentifications = new List<PID_Segment>();
			List<NTE_Segment> ntes = new List<NTE_Segment>();
			List<Structures.RPR_I03_PROVIDER_Structure> providers = new List<Structures.RPR_I03_PROVIDER_Structure>(); 
			// Segments must come in this order; anything out of place ends parsing and is dropped
			// along with what follows.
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
			if (id == "MSA")
			{
				this.messageAcknowledgment = new MSA_Segment(segments[count++], fieldSeperator, encodingChars);
				id = count < segments.Length ? segments[count].Substring(0, 3) : "";
			}
			// Provider groups come before PID and NTE here, so PID or NTE segments the group
			// accepts are taken into a provider group.
			if (Structures.RPR_I03_PROVIDER_Structure.Contains(id))
			{
				List<string> strSegs = new List<string>();
				while (Structures.RPR_I03_PROVIDER_Structure.Contains(id))
				{
					// A segment that opens a group closes the one being collected, so provider,
					// provider, detail gives two groups: one with a single segment and one with
					// two.
					if (Structures.RPR_I03_PROVIDER_Structure.StartOfStructure(id) && strSegs.Count > 0)
					{
						providers.Add(new Structures.RPR_I03_PROVIDER_Structure(strSegs.ToArray(), fieldSeperator, encodingChars));
						strSegs = new List<string>();
					}
					// Consecutive segments belonging to the group are collected as raw text and
					// parsed together by the structure.
					strSegs.Add(segments[count++]);
					if (count < segments.Length)
					{
						id = segments[count].Substring(0, 3);
					}
					else
					{
						// At the end of input the ID is cleared so none of the following checks
						// match.
						id = "";
						break;
					}
				}
				// The group still being collected is always added after the loop; the outer check
				// guarantees it holds at least one segment.
				providers.Add(new Structures.RPR_I03_PROVIDER_Structure(strSegs.ToArray(), fieldSeperator, encodingChars));
			}
			while (id == "PID")
			{
				patientIdentifications.Add(new PID_Segment(segments[count++], fieldSeperator, encodingChars));
				id = count < segments.Length ? segments[count].Substring(0, 3) : "";
			}
			while (id == "NTE")
			{
				ntes.Add(new NTE_Segment(segments[count++], fieldSeperator, encodingChars));
				id = count < segments.Length ? segments[count].Substring(0, 3) : "";
			}
			// Arrays are always assigned, so absent segments show up as empty arrays, not null.
			this.softwareSegment = softwares.ToArray();
			this.patientIdentification = patientIdentifications.ToArray();
			this.notesAndComments = ntes.ToArray();
			this.provider = providers.ToArray();
		}

		/// <summary>
		/// Returns a string containing the Message Text
		/// </summary>
		/// <returns>Message Text</returns>
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder seg = new StringBuilder();
			// Segments are joined with a leading carriage return, so the output begins with one
			// and carries none at the end.
			char eol = '\r';
			if (this.softwareSegment != null && softwareSegment.Count() != 0)
			{
				foreach (SFT_Segment sft in this.softwareSegment)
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

			if (this.messageAcknowledgment != null)
			{
				sb.Append(eol + this.messageAcknowledgment.ToString(fieldSeperator, encodingChars));
			}
			// No separator is added before provider groups, so each group's text must supply its
			// own leading carriage returns or it runs into the previous segment.
			if (this.provider != null && provider.Count() != 0)
			{
				foreach (Structures.RPR_I03_PROVIDER_Structure pr in this.provider)
				{
					seg.Append(pr.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(seg);
				seg = new StringBuilder();
			}
			if (this.patientIdentification != null && patientIdentification.Count() != 0)
			{
				foreach (PID_Segment pid in this.patientIdentification)
				{
					seg.Append(eol);
					seg.Append(pid.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(seg);
				seg = new StringBuilder();
			}

			if (this.notesAndComments != null && notesAndComments.Count() != 0)
			{
				foreach (NTE_Segment nte in this.notesAndComments)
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
			// Always answers AA, with sender and receiver swapped and the original control ID
			// echoed in both MSH and MSA.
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
			// Local time in yyyyMMddHHmmss, for example 20240305143007.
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
