using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.Structures;

namespace HL7.Messages
{
	/// <summary>
	/// Parses and writes an order response made only of header-level segments; there is no
	/// repeating body group.
	/// </summary>
	public class ORP_O10_Message : Message
	{
		private MSA_Segment _messageAcknowledgment;

		private ERR_Segment[] _error;

		private SFT_Segment[] _software;

		private UAC_Segment _userAuthenticationCredential;

		private NTE_Segment[] _notesAndCommentsForResponseHeader;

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

		public NTE_Segment[] notesAndCommentsForResponseHeader
		{
			get { return _notesAndCommentsForResponseHeader; }
			set { _notesAndCommentsForResponseHeader = value; }
		}

		/// <summary>
		/// Default Constructor
		/// </summary>
		public ORP_O10_Message()
		{
		} // end constructor

		/// <summary>
		/// Constructed from System.String
		/// </summary>
		/// <param name="message">System.String message to parse</param>
		public ORP_O10_Message(string message)
		{
			// Splitting on both CR and LF leaves an empty entry for each CRLF, which MessageParser
			// drops; Substring(0, 3) throws on any other line shorter than three characters.
			this.MessageParser(message.Split('\r', '\n'));
		} // end constructor
		
		/// <summary>
		/// Constructed from System.String Array
		/// </summary>
		/// <param name="message">System.String[] message to parse</param>
		public ORP_O10_Message(string[] message)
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

			// Lists become arrays at the end of parsing, so missing repeating segments come out as
			// empty arrays, not null.
			var error = new List<ERR_Segment>();
			var software = new List<SFT_Segment>();
			var notesAndCommentsForResponseHeader = new List<NTE_Segment>();
			// use the "if" statement instead of the "while" statement
			// since these segments are not specified to repeat
			if (seg == "MSA")
			{
				// Each branch moves i forward and reads the next name only while i is in range;
				// past the end, seg becomes empty and no later branch matches.
				this.messageAcknowledgment = new MSA_Segment(segments[i++], fieldSeperator, encodingChars);
				seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}

			// Error segments are read only right after MSA; an ERR that appears later in the text
			// is not collected.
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

			// Once the NTE run ends, parsing stops, and any segments after it are ignored.
			while (seg == "NTE")
			{
				notesAndCommentsForResponseHeader.Add(new NTE_Segment(segments[i++], fieldSeperator, encodingChars));
				seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}

			this.error = error.ToArray();
			this.software = software.ToArray();
			this.notesAndCommentsForResponseHeader = notesAndCommentsForResponseHeader.ToArray();

		} // end Parser

		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder mString = new StringBuilder();
			StringBuilder segString = new StringBuilder();
			const char cr = '\r';

			if (this.messageAcknowledgment != null)
			{
				// Each segment is written with a leading CR, so the body joins onto the header
				// text and has no trailing CR.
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

			if (this.notesAndCommentsForResponseHeader != null && this.notesAndCommentsForResponseHeader.Count() > 0)
			{
				foreach (NTE_Segment segType in this.notesAndCommentsForResponseHeader)
				{
					segString.Append(cr);
					segString.Append(segType.ToString(fieldSeperator, encodingChars));
				} // end foreach
				mString.Append(segString);
				segString = new StringBuilder();
			} // end if

			return mString.ToString();
		} // end MessageToString

		/// <summary>
		/// Build the acknowledgement message
		/// </summary>
		protected override ACK_Message BuildACK()
		{
			ACK_Message message = new ACK_Message();
			// The header is parsed again from its stored text so the acknowledgement builds on its
			// own copy of the received values.
			MSH_Segment oldHeader = new MSH_Segment(this.messageHeader.originalSegmentText);

			MSH_Segment header = new MSH_Segment();
			MSA_Segment ack = new MSA_Segment();

			header.fieldSeparator = oldHeader.fieldSeparator;
			header.encodingCharacters = oldHeader.encodingCharacters;
			// Sender and receiver applications and facilities are swapped so the reply is
			// addressed back to the sender.
			header.sendingApplication = oldHeader.receivingApplication;
			header.receivingApplication = oldHeader.sendingApplication;
			header.sendingFacility = oldHeader.receivingFacility;
			header.receivingFacility = oldHeader.sendingFacility;
			// The local time is formatted to seconds; for example 5 March 2024 at 14:07:09 becomes
			// 20240305140709.
			header.dateTimeOfMessage = new HL7.DataTypes.DTM_DataType(System.DateTime.Now.ToString("yyyyMMddHHmmss"), false);
			header.messageType = oldHeader.messageType;
			header.messageType.messageCode = new DataTypes.ID_DataType("ACK", false);
			header.messageType.messageStructure = new DataTypes.ID_DataType("ACK", false);
			header.messageType.originalDataTypeText = "";
			// The original control id appears in both MSH and MSA so the sender can pair the reply
			// with its message.
			header.messageControlId = oldHeader.messageControlId;
			header.processingId = oldHeader.processingId;
			header.versionId = new DataTypes.VID_DataType("2.7", false);
			// AA is set without any check of the parsed content.
			ack.acknowledgmentCode = new DataTypes.ID_DataType("AA", false);
			ack.messageControlId = oldHeader.messageControlId;

			message.messageHeader = header;
			message.messageAcknowledgment = ack;

			return message;
		} // end BuildACK
		#endregion

	} //end type ORP_O10_Message
} // end namespace
