/*
 * Reads the lines after a message header into a run of SFT segments followed by optional UAC, EVN
 * and STF segments, writes them back as CR-separated text in that order, and builds an
 * acknowledgment reply. Parser fills the four properties in one forward pass. MessageToString
 * reads the same properties and skips any that are null or empty. BuildACK works only from
 * messageHeader.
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
	public class PMU_B03_Message : Message
	{
		#region Properties
		/// <summary>
		/// An empty array, not null, after a parse that finds no SFT lines right after the header.
		/// </summary>
		public SFT_Segment[] software { get; set; }
		public UAC_Segment userAuthenticationCredential { get; set; }
		public EVN_Segment eventType { get; set; }
		public STF_Segment staff { get; set; }
		#endregion

		#region Constructors
        public PMU_B03_Message() { }
        public PMU_B03_Message(string message)
            : this(message.Split(new char[] { '\x0D', '\x0A' })) { }
		public PMU_B03_Message(string[] message)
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
			// Index 0 is assumed to be MSH. A message with only a header line gets an empty name
			// here.
			string currentSegment = messageCursor < segments.Length ? segments[messageCursor].Substring(0,3) : "";

            List<SFT_Segment> software = new List<SFT_Segment>();
			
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
			// Each single segment is accepted only in its slot. For MSH, EVN, UAC the EVN is
			// parsed, but UAC was tested earlier, so the UAC line is left unparsed. A second EVN
			// line is likewise not read.
			if (currentSegment == "EVN")
			{
				eventType = new EVN_Segment(segments[messageCursor++], fieldSeperator, encodingChars);
				currentSegment = messageCursor < segments.Length ? segments[messageCursor].Substring(0,3) : "";
			}
			// Lines after STF, and any name not matched at its slot, are not read by this method
			// and raise no error here.
			if (currentSegment == "STF")
			{
				staff = new STF_Segment(segments[messageCursor++], fieldSeperator, encodingChars);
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
			// Each segment is written with a leading CR, so the text begins with CR and ends
			// without one.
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
			if (eventType != null) 
				sb.Append(cr + eventType.ToString(fieldSeperator, encodingChars));
			if (staff != null) 
				sb.Append(cr + staff.ToString(fieldSeperator, encodingChars));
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
			// Same object as originalMSH.messageType, so the three assignments after it rename
			// that object to ACK.
			ackMSH.messageType = originalMSH.messageType;
			ackMSH.messageType.messageCode = new ID_DataType("ACK", false);
			ackMSH.messageType.messageStructure = new ID_DataType("ACK", false);
			ackMSH.messageType.originalDataTypeText = "";
			ackMSH.messageControlId = originalMSH.messageControlId;
			ackMSH.processingId = originalMSH.processingId;
			ackMSH.versionId = new VID_DataType("2.7", false);
			// Always AA, with the request's control id also placed in MSH, so the reply accepts
			// the request and can be matched to it.
			ackMSA.acknowledgmentCode = new ID_DataType("AA", false);
			ackMSA.messageControlId = originalMSH.messageControlId;

			ack.messageHeader = ackMSH;
			ack.messageAcknowledgment = ackMSA;
			return ack;
		}
		#endregion
	}
}
