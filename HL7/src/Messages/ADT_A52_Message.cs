/*
 * Holds the segments that follow the MSH header of an ADT^A52 message. It reads them from an array
 * of segment strings in a fixed order and writes them back in that same order. Both text
 * constructors hand an array to MessageParser; the string one first splits on carriage return and
 * line feed. The Parser override walks the array with one cursor, MessageToString rebuilds the
 * body from whichever segments are set, and BuildACK answers with an AA acknowledgment built from
 * the stored header text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.Structures;

namespace HL7.Messages
{	
	///<summary>
	/// Defines the HL7 v2.7 ADT^A52 Message.
	/// </summary>
	public class ADT_A52_Message : Message
	{
		/// <summary>
		/// Parser always replaces this with an array, empty when no SFT is found, but a caller may
		/// still set it to null, which MessageToString treats like an empty array.
		/// </summary>
		private SFT_Segment[] _softwareSegment;
		/// <summary>
		/// Each single-segment field below stays null when Parser does not find its name at the
		/// expected position, and MessageToString then writes nothing for it.
		/// </summary>
		private UAC_Segment _userAuthenticationCredential;
		private EVN_Segment _eventType;
		private PID_Segment _patientIdentification;
		private PD1_Segment _additionalDemographics;
		private PV1_Segment _patientVisit;
		private PV2_Segment _patientVisitAdditionalInfo;
	
		///<summary>
		/// Gets/sets the softwareSegment
		///<para>Software</para>
		///</summary>
		public SFT_Segment[] softwareSegment
		{
			get { return this._softwareSegment; }
			set { this._softwareSegment = value; }
		}
	
	
		///<summary>
		/// Gets/sets the userAuthenticationCredential
		///<para>User Authentication Credential</para>
		///</summary>
		public UAC_Segment userAuthenticationCredential
		{
			get { return this._userAuthenticationCredential; }
			set { this._userAuthenticationCredential = value; }
		}
	
		///<summary>
		/// Gets/sets the eventType
		///<para>Event Type</para>
		///</summary>
		public EVN_Segment eventType
		{
			get { return this._eventType; }
			set { this._eventType = value; }
		}
	
		///<summary>
		/// Gets/sets the patientIdentification
		///<para>Patient Identification</para>
		///</summary>
		public PID_Segment patientIdentification
		{
			get { return this._patientIdentification; }
			set { this._patientIdentification = value; }
		}
	
		///<summary>
		/// Gets/sets the additionalDemographics
		///<para>Additional Demographics</para>
		///</summary>
		public PD1_Segment additionalDemographics
		{
			get { return this._additionalDemographics; }
			set { this._additionalDemographics = value; }
		}
	
		///<summary>
		/// Gets/sets the patientVisit
		///<para>Patient Visit</para>
		///</summary>
		public PV1_Segment patientVisit
		{
			get { return this._patientVisit; }
			set { this._patientVisit = value; }
		}
	
		///<summary>
		/// Gets/sets the patientVisitAdditionalInfo
		///<para>Patient Visit - Additional Info</para>
		///</summary>
		public PV2_Segment patientVisitAdditionalInfo
		{
			get { return this._patientVisitAdditionalInfo; }
			set { this._patientVisitAdditionalInfo = value; }
		}
	
	
		#region "Constructors"
		///<summary>
		/// Initializes a new instance of the ADT_A52 Message class.
		///</summary>
		public ADT_A52_Message()
		{
		}
	
		///<summary>
		/// Initializes a new instance of the ADT_A52 Message class.
		///</summary>
		public ADT_A52_Message(string message)
		{
			// Splitting on either character turns a CRLF pair into an empty entry, so
			// "MSH..\r\nEVN.." yields three entries, not two.
			MessageParser(message.Split('\r','\n'));
		}
	
		///<summary>
		/// Initializes a new instance of the ADT_A52 Message class.
		///</summary>
		public ADT_A52_Message(string[] message)
		{
			// Parser reads each name with Substring(0, 3), so any entry it reaches that is shorter
			// than three characters throws ArgumentOutOfRangeException.
			MessageParser(message);
		}
		#endregion
	
		#region "Protected Methods"
	
		/// <summary>
		/// Index 0 is taken to be the MSH header; a message with only a header reads no further
		/// segment.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// One cursor is shared by every step below; each match consumes exactly one entry, so
			// the checks must stay in this order.
			int segmentCount = 1;
			// Looking ahead at the next name, or "" past the end, lets every later comparison fail
			// harmlessly. For ["MSH..", "EVN..", "PID.."] the name is "EVN", the SFT and UAC
			// checks skip, EVN is consumed and the cursor moves to 2 with name "PID".
			string _segmentName = segmentCount < segments.Length ? segments[segmentCount].Substring(0, 3) : "";
	
			// Create Software Segment collection
			List<SFT_Segment> _softwareSegmentList = new List<SFT_Segment>();
	
	
			// SFT may repeat, so this loop consumes every consecutive SFT entry; the later
			// segments are read at most once each.
			while (_segmentName == "SFT")
			{
				_softwareSegmentList.Add(new SFT_Segment(segments[segmentCount++], fieldSeperator, encodingChars));
				_segmentName = segmentCount < segments.Count() ? segments[segmentCount].Substring(0, 3) : "";
			}
			// Out-of-order input is not rejected but partly ignored. For ["MSH..", "PID..",
			// "EVN.."] the EVN check fails on "PID", PID is read, and the trailing EVN is never
			// read because no later check looks for it. A second UAC is likewise left unread.
			if (_segmentName == "UAC")
			{
				this.userAuthenticationCredential = new UAC_Segment(segments[segmentCount++], fieldSeperator, encodingChars);
				_segmentName = segmentCount < segments.Count() ? segments[segmentCount].Substring(0, 3) : "";
			}
	
			if (_segmentName == "EVN")
			{
				this.eventType = new EVN_Segment(segments[segmentCount++], fieldSeperator, encodingChars);
				_segmentName = segmentCount < segments.Count() ? segments[segmentCount].Substring(0, 3) : "";
			}
	
			if (_segmentName == "PID")
			{
				this.patientIdentification = new PID_Segment(segments[segmentCount++], fieldSeperator, encodingChars);
				_segmentName = segmentCount < segments.Count() ? segments[segmentCount].Substring(0, 3) : "";
			}
	
			if (_segmentName == "PD1")
			{
				this.additionalDemographics = new PD1_Segment(segments[segmentCount++], fieldSeperator, encodingChars);
				_segmentName = segmentCount < segments.Count() ? segments[segmentCount].Substring(0, 3) : "";
			}
	
			if (_segmentName == "PV1")
			{
				this.patientVisit = new PV1_Segment(segments[segmentCount++], fieldSeperator, encodingChars);
				_segmentName = segmentCount < segments.Count() ? segments[segmentCount].Substring(0, 3) : "";
			}
	
			if (_segmentName == "PV2")
			{
				this.patientVisitAdditionalInfo = new PV2_Segment(segments[segmentCount++], fieldSeperator, encodingChars);
				// Anything after PV2, or any unrecognised name, simply stays unread without an
				// error.
				_segmentName = segmentCount < segments.Count() ? segments[segmentCount].Substring(0, 3) : "";
			}
	
	
			// The SFT list is stored only after reading finishes, so the property is an empty
			// array, not null, when the message has no SFT.
			this.softwareSegment = _softwareSegmentList.ToArray();
	
		}
	
		/// <summary>
		/// Every written segment is prefixed by '\r', so the result begins with '\r' whenever any
		/// segment is set and is an empty string when none is. The order matches the order Parser
		/// reads.
		/// </summary>
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder message = new StringBuilder();
			StringBuilder structure = new StringBuilder();
			char sep = '\r';
	
			// A null or empty array writes nothing, so an unset property and one with no SFT
			// entries produce the same output.
			if (this.softwareSegment != null && this.softwareSegment.Count() != 0)
			{
				foreach (SFT_Segment segment in this.softwareSegment)
				{
					structure.Append(sep);
					structure.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				message.Append(structure);
				structure = new StringBuilder();
			}
			if (this.userAuthenticationCredential != null)
			{
				message.Append(sep + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
			}
			if (this.eventType != null)
			{
				message.Append(sep + this.eventType.ToString(fieldSeperator, encodingChars));
			}
			if (this.patientIdentification != null)
			{
				message.Append(sep + this.patientIdentification.ToString(fieldSeperator, encodingChars));
			}
			if (this.additionalDemographics != null)
			{
				message.Append(sep + this.additionalDemographics.ToString(fieldSeperator, encodingChars));
			}
			if (this.patientVisit != null)
			{
				message.Append(sep + this.patientVisit.ToString(fieldSeperator, encodingChars));
			}
			if (this.patientVisitAdditionalInfo != null)
			{
				message.Append(sep + this.patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));
			}
	
			return message.ToString();
		}
	
		/// <summary>
		/// BuildACK re-parses the header from its stored text instead of reusing messageHeader,
		/// then builds a new MSH and MSA from that copy.
		/// </summary>
		protected override ACK_Message BuildACK()
		{
			ACK_Message ackMessage = new ACK_Message();
			// Get a copy of the message header, errors prevent us from using the original!
			MSH_Segment originalHeader = new MSH_Segment(this.messageHeader.originalSegmentText);
			MSH_Segment msh = new MSH_Segment();
			MSA_Segment msa = new MSA_Segment();
	
			msh.fieldSeparator = originalHeader.fieldSeparator;
			msh.encodingCharacters = originalHeader.encodingCharacters;
	
			// The sender and receiver application and facility are swapped so the acknowledgment
			// is addressed back to the sender of this message.
			msh.sendingApplication = originalHeader.receivingApplication;
			msh.receivingApplication = originalHeader.sendingApplication;
			msh.sendingFacility = originalHeader.receivingFacility;
			msh.receivingFacility = originalHeader.sendingFacility;
	
			// Local time is formatted as 14 digits, from year down to second, with no zone offset.
			msh.dateTimeOfMessage = new DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
			// The received type is kept, but both its code and its structure become ACK.
			msh.messageType = originalHeader.messageType;
			msh.messageType.messageCode = new DataTypes.ID_DataType("ACK"); 
			msh.messageType.messageStructure = new DataTypes.ID_DataType("ACK"); 
			// Clear original text since we've pulled it apart
			msh.messageType.originalDataTypeText = "";
			// The same control ID goes into the MSH and the MSA, so the receiver can match this
			// acknowledgment to the message it sent.
			msh.messageControlId = originalHeader.messageControlId;
			msh.processingId = originalHeader.processingId;
			// The version is fixed at 2.7 whatever version the received header carried.
			msh.versionId = new DataTypes.VID_DataType("2.7");
	
			// The code is always AA; this method never builds a rejection or an error
			// acknowledgment.
			msa.acknowledgmentCode = new DataTypes.ID_DataType("AA");
			msa.messageControlId = originalHeader.messageControlId;
	
			ackMessage.messageHeader = msh;
			ackMessage.messageAcknowledgment = msa;
	
			return ackMessage;
		}
		#endregion
	
	}
	//end of class
}
