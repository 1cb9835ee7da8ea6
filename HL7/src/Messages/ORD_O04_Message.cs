using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.Structures;

namespace HL7.Messages
{
	/// <summary>
	/// Parses and writes an order response: header segments followed by at most one response group.
	/// </summary>
	public class ORD_O04_Message : Message
	{
		private MSA_Segment _messageAcknowledgment;

		private ERR_Segment[] _error;

		private SFT_Segment[] _software;

		private UAC_Segment _userAuthenticationCredential;

		private NTE_Segment[] _notesAndCommentsForMsa;

		private ORD_O04_RESPONSE_Structure _response11;

		public MSA_Segment messageAcknowledgment
		{
			get { return _messageAcknowledgment; }
			set { _messageAcknowledgment = value; }
		}

		public ERR_Segment[] error
		{
			get { return _error; }
			set { _error = value; }
		}

		public SFT_Segment[] software
		{
			get { return _software; }
			set { _software = value; }
		}

		public UAC_Segment userAuthenticationCredential
		{
			get { return _userAuthenticationCredential; }
			set { _userAuthenticationCredential = value; }
		}

		public NTE_Segment[] notesAndCommentsForMsa
		{
			get { return _notesAndCommentsForMsa; }
			set { _notesAndCommentsForMsa = value; }
		}

		public ORD_O04_RESPONSE_Structure response11
		{
			get { return _response11; }
			set { _response11 = value; }
		}

		/// <summary>
		/// Default Constructor
		/// </summary>
		public ORD_O04_Message()
		{
		} // end constructor

		/// <summary>
		/// Constructed from System.String
		/// </summary>
		/// <param name="message">System.String message to parse</param>
		public ORD_O04_Message(string message)
		{
			// Splitting on both CR and LF gives an empty entry for each CRLF, which MessageParser
			// drops before Substring(0, 3).
			this.MessageParser(message.Split('\r', '\n'));
		} // end constructor
		
		/// <summary>
		/// Constructed from System.String Array
		/// </summary>
		/// <param name="message">System.String[] message to parse</param>
		public ORD_O04_Message(string[] message)
		{
			this.MessageParser(message);
		} // end constructor

		#region virtual methods inherited from Message Class
		/// <summary>
		/// Dynamic Parser
		/// </summary>
		/// <param name="segments">Array of messages segments split by CarrageReturn, '\r'</param>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// Start reading at segment index 1 because zero is segment "MSH"
			int i = 1;
			// get message structure segment name
			string seg = i < segments.Length ? segments[i].Substring(0, 3) : ""; 

			// The repeating segments are gathered in lists and then stored as arrays, so absent
			// ones become empty arrays.
			var error = new List<ERR_Segment>();
			var software = new List<SFT_Segment>();
			var notesAndCommentsForMsa = new List<NTE_Segment>();
			// use the "if" statement instead of the "while" statement
			// since these segments are not specified to repeat
			if (seg == "MSA")
			{
				// Each read advances i; past the end of the array, seg is set to empty so no
				// further branch matches.
				this.messageAcknowledgment = new MSA_Segment(segments[i++], fieldSeperator, encodingChars);
				seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}

			// ERR is accepted only directly after MSA; segments out of this order are not read.
			while (seg == "ERR")
			{
				error.Add(new ERR_Segment(segments[i++], fieldSeperator, encodingChars));
				seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}

			while (seg == "SFT")
			{
				software.Add(new SFT_Segment(segments[i++], fieldSeperator, encodingChars));
				seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}

			if (seg == "UAC")
			{
				this.userAuthenticationCredential = new UAC_Segment(segments[i++], fieldSeperator, encodingChars);
				seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}

			while (seg == "NTE")
			{
				notesAndCommentsForMsa.Add(new NTE_Segment(segments[i++], fieldSeperator, encodingChars));
				seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}

			// Every consecutive segment the response group recognises goes into a single group; a
			// repeated group is merged rather than split.
			if (ORD_O04_RESPONSE_Structure.Contains(seg))
			{
				var structure = new List<string>();
				while (ORD_O04_RESPONSE_Structure.Contains(seg))
				{
					structure.Add(segments[i++]);
					if (i < segments.Length)
					{
						seg = segments[i].Substring(0, 3);
					} // end if
					else
					{
						seg = "";
						// Breaking at the last segment keeps Substring from reading past the end
						// of the array.
						break;
					} // end else
				} // end while

				// response11 stays null when no response segments follow the header segments.
				this.response11 = new ORD_O04_RESPONSE_Structure(structure.ToArray(), fieldSeperator, encodingChars);
			} // end if

			this.error = error.ToArray();
			this.software = software.ToArray();
			this.notesAndCommentsForMsa = notesAndCommentsForMsa.ToArray();

		} // end Parser

		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder mString = new StringBuilder();
			StringBuilder segString = new StringBuilder();
			const char cr = '\r';

			if (this.messageAcknowledgment != null)
			{
				// Segments get a leading CR so they attach to the header text, and the output has
				// no trailing CR.
				mString.Append(cr + this.messageAcknowledgment.ToString(fieldSeperator, encodingChars));
			} // end if

			if (this.error != null && this.error.Count() > 0)
			{
				foreach (ERR_Segment segType in this.error)
				{
					segString.Append(cr);
					segString.Append(segType.ToString(fieldSeperator, encodingChars));
				} // end foreach
				mString.Append(segString);
				segString = new StringBuilder();
			} // end if

			if (this.software != null && this.software.Count() > 0)
			{
				foreach (SFT_Segment segType in this.software)
				{
					segString.Append(cr);
					segString.Append(segType.ToString(fieldSeperator, encodingChars));
				} // end foreach
				mString.Append(segString);
				segString = new StringBuilder();
			} // end if

			if (this.userAuthenticationCredential != null)
			{
				mString.Append(cr + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
			} // end if

			if (this.notesAndCommentsForMsa != null && this.notesAndCommentsForMsa.Count() > 0)
			{
				foreach (NTE_Segment segType in this.notesAndCommentsForMsa)
				{
					segString.Append(cr);
					segString.Append(segType.ToString(fieldSeperator, encodingChars));
				} // end foreach
				mString.Append(segString);
				segString = new StringBuilder();
			} // end if

			if (this.response11 != null)
			{
				// The response group writes its own separators, so no CR is added in front of it.
				mString.Append(this.response11.ToString(fieldSeperator, encodingChars));
			} // end if

			return mString.ToString();
		} // end MessageToString

		/// <summary>
		/// Build the acknowledgement message
		/// </summary>
		protected override ACK_Message BuildACK()
		{
			ACK_Message message = new ACK_Message();
			// The stored header text is parsed again, so changes to the reply header do not touch
			// this message's own header object.
			MSH_Segment oldHeader = new MSH_Segment(this.messageHeader.originalSegmentText);

			MSH_Segment header = new MSH_Segment();
			MSA_Segment ack = new MSA_Segment();

			header.fieldSeparator = oldHeader.fieldSeparator;
			header.encodingCharacters = oldHeader.encodingCharacters;
			// Applications and facilities are swapped so the acknowledgement goes back to the
			// original sender.
			header.sendingApplication = oldHeader.receivingApplication;
			header.receivingApplication = oldHeader.sendingApplication;
			header.sendingFacility = oldHeader.receivingFacility;
			header.receivingFacility = oldHeader.sendingFacility;
			// The timestamp is local time to the second; for example 5 March 2024 at 14:07:09
			// gives 20240305140709.
			header.dateTimeOfMessage = new HL7.DataTypes.DTM_DataType(System.DateTime.Now.ToString("yyyyMMddHHmmss"), false);
			header.messageType = oldHeader.messageType;
			header.messageType.messageCode = new DataTypes.ID_DataType("ACK", false);
			header.messageType.messageStructure = new DataTypes.ID_DataType("ACK", false);
			header.messageType.originalDataTypeText = "";
			// The control id is copied into both the header and MSA so the sender can match the
			// reply.
			header.messageControlId = oldHeader.messageControlId;
			header.processingId = oldHeader.processingId;
			header.versionId = new DataTypes.VID_DataType("2.7", false);
			// AA is sent no matter what was parsed.
			ack.acknowledgmentCode = new DataTypes.ID_DataType("AA", false);
			ack.messageControlId = oldHeader.messageControlId;

			message.messageHeader = header;
			message.messageAcknowledgment = ack;

			return message;
		} // end BuildACK
		#endregion

	} //end type ORD_O04_Message
} // end namespace
