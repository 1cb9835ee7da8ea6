/*
 * Reads the lines after a message header into an optional MSA segment, runs of ERR and SFT
 * segments, an optional UAC segment and a run of NTE segments. It writes them back as CR-separated
 * text and builds an acknowledgment reply. Parser and MessageToString share the five properties
 * and use the same fixed order, so a parsed message is written back in the order it was accepted.
 * The MSA property here holds the incoming acknowledgment; BuildACK does not use it and makes its
 * own.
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
	public class ORL_O34_Message : Message
	{
		#region Properties
		/// <summary>
		/// Null when the line after the header is not MSA; only that one position is checked.
		/// </summary>
		public MSA_Segment messageAcknowledgment { get; set; }
		public ERR_Segment[] error { get; set; }
		public SFT_Segment[] software { get; set; }
		public UAC_Segment userAuthenticationCredential { get; set; }
		public NTE_Segment[] notesAndCommentsForHeader { get; set; }
		#endregion

		#region Constructors
		public ORL_O34_Message() { }
        public ORL_O34_Message(string message)
            : this(message.Split(new char[] { '\x0D', '\x0A' })) { }
		public ORL_O34_Message(string[] message)
		{
			this.MessageParser(message);
		}
		#endregion
	
		/// <summary>
		/// Converts a string array representation into the expected message structure
		/// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int messageCursor = 1; //Cursor to track what segment we're looking at
			// Index 0 is assumed to be MSH. Substring(0,3) throws if the next line is shorter
			// than three characters.
			string currentSegment = messageCursor < segments.Length ? segments[messageCursor].Substring(0,3) : "";

            List<ERR_Segment> error = new List<ERR_Segment>();
            List<SFT_Segment> software = new List<SFT_Segment>();
            List<NTE_Segment> notesAndCommentsForHeader = new List<NTE_Segment>();
			
			// Each name is checked at one point in a single forward pass. For MSH, MSA, ERR, ERR,
			// NTE the result is one MSA, two ERR, no SFT, no UAC and one NTE. An MSA placed after
			// an ERR would stop parsing at that line.
			if (currentSegment == "MSA")
			{
				messageAcknowledgment = new MSA_Segment(segments[messageCursor++], fieldSeperator, encodingChars);
				currentSegment = messageCursor < segments.Length ? segments[messageCursor].Substring(0, 3) : "";
			}
			while (currentSegment == "ERR") 
			{
				 error.Add(new ERR_Segment(segments[messageCursor++], fieldSeperator, encodingChars));
				 currentSegment = messageCursor < segments.Length ? segments[messageCursor].Substring(0, 3) : "";
			}
			while (currentSegment == "SFT") 
			{
				 software.Add(new SFT_Segment(segments[messageCursor++], fieldSeperator, encodingChars));
				 currentSegment = messageCursor < segments.Length ? segments[messageCursor].Substring(0, 3) : "";
			}
			if (currentSegment == "UAC")
			{
				userAuthenticationCredential = new UAC_Segment(segments[messageCursor++], fieldSeperator, encodingChars);
				currentSegment = messageCursor < segments.Length ? segments[messageCursor].Substring(0,3) : "";
			}
			while (currentSegment == "NTE") 
			{
				 notesAndCommentsForHeader.Add(new NTE_Segment(segments[messageCursor++], fieldSeperator, encodingChars));
				 currentSegment = messageCursor < segments.Length ? segments[messageCursor].Substring(0, 3) : "";
			}

            // The repeating properties are set to arrays even when empty, so after a parse only
            // the single-segment properties can be null.
            this.error = error.ToArray();
            this.software = software.ToArray();
            this.notesAndCommentsForHeader = notesAndCommentsForHeader.ToArray();
		}

		#region convert message to string
		protected override string MessageToString(char fieldSeperator, char[] encodingChars) 
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder groups = new StringBuilder();
			char cr = '\r';
			if (messageAcknowledgment != null) 
				sb.Append(cr + messageAcknowledgment.ToString(fieldSeperator, encodingChars));
			// groups collects one repeating block, is appended whole, then replaced so the next
			// block starts empty.
			if (error != null && error.Count() != 0)
			{
                foreach (ERR_Segment segment in error)
				{
					groups.Append(cr).Append(segment.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(groups);
				groups = new StringBuilder();
			}
			if (software != null && software.Count() != 0)
			{
                foreach (SFT_Segment segment in software)
				{
					groups.Append(cr).Append(segment.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(groups);
				groups = new StringBuilder();
			}
			// Single segments are added with a leading CR like the repeated ones, keeping one CR
			// between all segments.
			if (userAuthenticationCredential != null) 
				sb.Append(cr + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
			if (notesAndCommentsForHeader != null && notesAndCommentsForHeader.Count() != 0)
			{
                foreach (NTE_Segment segment in notesAndCommentsForHeader)
				{
					groups.Append(cr).Append(segment.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(groups);
				groups = new StringBuilder();
			}
			return sb.ToString();
		}
		#endregion

		#region Segment Methods
		#endregion
	
		#region Group Methods
		#endregion

		#region Abstract methods
		/// <summary>
		/// Create a new ACK_Message with the required data populated
		/// </summary>
		protected override ACK_Message BuildACK()
		{
			ACK_Message ack = new ACK_Message();
			//Dissect the original msh and compose a new message for the ack
			MSH_Segment originalMSH = new MSH_Segment(this.messageHeader.originalSegmentText);
			MSH_Segment ackMSH = new MSH_Segment();
			MSA_Segment ackMSA = new MSA_Segment();
			ackMSH.fieldSeparator = originalMSH.fieldSeparator;
			ackMSH.encodingCharacters = originalMSH.encodingCharacters;
			ackMSH.sendingApplication = originalMSH.receivingApplication;
			ackMSH.receivingApplication = originalMSH.sendingApplication;
			ackMSH.sendingFacility = originalMSH.receivingFacility;
			ackMSH.receivingFacility = originalMSH.sendingFacility;
			// Local time as 14 digits: year, month, day, 24-hour hour, minute, second.
			ackMSH.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
			// Same object as originalMSH.messageType, so the next three lines edit it in place to
			// name an ACK.
			ackMSH.messageType = originalMSH.messageType;
			ackMSH.messageType.messageCode = new ID_DataType("ACK", false);
			ackMSH.messageType.messageStructure = new ID_DataType("ACK", false);
			ackMSH.messageType.originalDataTypeText = "";
			ackMSH.messageControlId = originalMSH.messageControlId;
			ackMSH.processingId = originalMSH.processingId;
			// The version is this fixed literal rather than the request's, and the code is always
			// AA, so this reply never reports an error.
			ackMSH.versionId = new VID_DataType("2.7", false);
			ackMSA.acknowledgmentCode = new ID_DataType("AA", false);
			ackMSA.messageControlId = originalMSH.messageControlId;

			ack.messageHeader = ackMSH;
			ack.messageAcknowledgment = ackMSA;
			return ack;
		}
		#endregion
	}
}
