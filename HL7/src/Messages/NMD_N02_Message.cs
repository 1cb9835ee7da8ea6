/*
 * Reads the lines after a message header into a run of SFT segments and an optional UAC segment,
 * turns those segments back into CR-separated text, and builds an acknowledgment reply from the
 * stored header. Parser walks the lines once with a cursor, in the same order that MessageToString
 * later writes them. Both methods go through the software and userAuthenticationCredential
 * properties. BuildACK reads messageHeader.originalSegmentText, so the header must be set before
 * it is called.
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
	public class NMD_N02_Message : Message
	{
		#region Properties
		/// <summary>
		/// After a parse this holds every SFT line found directly after the header, and is an empty
		/// array rather than null when there are none.
		/// </summary>
		public SFT_Segment[] software { get; set; }
		public UAC_Segment userAuthenticationCredential { get; set; }
		#endregion

		#region Constructors
        public NMD_N02_Message() { }
        /// <summary>
        /// Splitting on CR and LF separately leaves an empty element between the two lines of each
        /// CR LF pair.
        /// </summary>
        public NMD_N02_Message(string message)
            : this(message.Split(new char[] { '\x0D', '\x0A' })) { }
		public NMD_N02_Message(string[] message)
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
			// Index 0 is assumed to be MSH. A following line shorter than three characters
			// throws here.
			string currentSegment = messageCursor < segments.Length ? segments[messageCursor].Substring(0,3) : "";

            List<SFT_Segment> software = new List<SFT_Segment>();
			
			while (currentSegment == "SFT") 
			{
				 software.Add(new SFT_Segment(segments[messageCursor++], fieldSeperator, encodingChars));
				 currentSegment = messageCursor < segments.Length ? segments[messageCursor].Substring(0, 3) : "";
			}
			// UAC is tested once, only after the SFT run ends; with the lines MSH, UAC, SFT the
			// SFT line is never tested, so software stays empty and that line is not parsed here.
			if (currentSegment == "UAC")
			{
				userAuthenticationCredential = new UAC_Segment(segments[messageCursor++], fieldSeperator, encodingChars);
				currentSegment = messageCursor < segments.Length ? segments[messageCursor].Substring(0,3) : "";
			}

            this.software = software.ToArray();
		}

		#region convert message to string
		protected override string MessageToString(char fieldSeperator, char[] encodingChars) 
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder groups = new StringBuilder();
			char cr = '\r';
			// Every segment gets a leading CR, so the text starts with CR and has none at the end;
			// null or empty parts add nothing.
			if (software != null && software.Count() != 0)
			{
                foreach (SFT_Segment segment in software)
				{
					groups.Append(cr).Append(segment.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(groups);
				groups = new StringBuilder();
			}
			if (userAuthenticationCredential != null) 
				sb.Append(cr + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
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
			// Application and facility are swapped so the reply addresses the original sender.
			ackMSH.sendingApplication = originalMSH.receivingApplication;
			ackMSH.receivingApplication = originalMSH.sendingApplication;
			ackMSH.sendingFacility = originalMSH.receivingFacility;
			ackMSH.receivingFacility = originalMSH.sendingFacility;
			// Local time as 14 digits: year, month, day, 24-hour hour, minute, second.
			ackMSH.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
			// This is the same object as originalMSH.messageType, so the next three lines change
			// that object in place.
			ackMSH.messageType = originalMSH.messageType;
			ackMSH.messageType.messageCode = new ID_DataType("ACK", false);
			ackMSH.messageType.messageStructure = new ID_DataType("ACK", false);
			ackMSH.messageType.originalDataTypeText = "";
			ackMSH.messageControlId = originalMSH.messageControlId;
			ackMSH.processingId = originalMSH.processingId;
			ackMSH.versionId = new VID_DataType("2.7", false);
			// The code is always AA and the control id is the request's, so the reply accepts the
			// request and can be matched to it.
			ackMSA.acknowledgmentCode = new ID_DataType("AA", false);
			ackMSA.messageControlId = originalMSH.messageControlId;

			ack.messageHeader = ackMSH;
			ack.messageAcknowledgment = ackMSA;
			return ack;
		}
		#endregion
	}
}
