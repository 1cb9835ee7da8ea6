/*
 * Turns PEX_P07 message text into typed segment and group objects, turns them back into
 * carriage-return-delimited text, and builds an acceptance acknowledgment for it. The constructors
 * pass segment lines to MessageParser, which in turn reaches the overridden Parser. Parser walks
 * the lines once, in a fixed segment order, and fills the properties. MessageToString emits the
 * properties in that same order. BuildACK reads only the stored header text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.Structures;

namespace HL7.Messages
{
	/// <summary>
	/// Properties are plain get/set pairs with no validation, so callers may replace any part after
	/// parsing and MessageToString will emit whatever is present.
	/// </summary>
	public class PEX_P07_Message : Message
	{
		/// <summary>
		/// After Parser runs this is an empty array, never null, when no SFT lines match; it stays
		/// null after the default constructor until assigned.
		/// </summary>
		private SFT_Segment[] _softwareSegment;

		private UAC_Segment _userAuthenticationCredential;

		private EVN_Segment _eventType;

		private PID_Segment _patientIdentification;

		private PD1_Segment _additionalDemographics;

		private PRT_Segment[] _participationForPatient;

		private NTE_Segment[] _notesAndComments;

		private PEX_P07_VISIT_Structure _visit;

		/// <summary>
		/// Holds one entry per experience group that Parser recognised. Repeated groups are split
		/// where PEX_P07_EXPERIENCE_Structure.StartOfStructure reports a new group.
		/// </summary>
		private PEX_P07_EXPERIENCE_Structure[] _experience;

		public SFT_Segment[] softwareSegment
		{
			get { return _softwareSegment; }
			set { _softwareSegment = value; }
		}

		public UAC_Segment userAuthenticationCredential
		{
			get { return _userAuthenticationCredential; }
			set { _userAuthenticationCredential = value; }
		}

		public EVN_Segment eventType
		{
			get { return _eventType; }
			set { _eventType = value; }
		}

		public PID_Segment patientIdentification
		{
			get { return _patientIdentification; }
			set { _patientIdentification = value; }
		}

		public PD1_Segment additionalDemographics
		{
			get { return _additionalDemographics; }
			set { _additionalDemographics = value; }
		}

		public PRT_Segment[] participationForPatient
		{
			get { return _participationForPatient; }
			set { _participationForPatient = value; }
		}

		public NTE_Segment[] notesAndComments
		{
			get { return _notesAndComments; }
			set { _notesAndComments = value; }
		}

		public PEX_P07_VISIT_Structure visit
		{
			get { return _visit; }
			set { _visit = value; }
		}

		public PEX_P07_EXPERIENCE_Structure[] experience
		{
			get { return _experience; }
			set { _experience = value; }
		}

		/// <summary>
		/// Default Constructor
		/// </summary>
		public PEX_P07_Message()
		{
		} // end constructor

		/// <summary>
		/// Constructed from System.String
		/// </summary>
		/// <param name="message">System.String message to parse</param>
		public PEX_P07_Message(string message)
		{
			// Splitting on both '\r' and '\n' turns each CRLF ending into an extra empty entry
			// between segment lines.
			this.MessageParser(message.Split('\r', '\n'));
		} // end constructor
		
		/// <summary>
		/// Constructed from System.String Array
		/// </summary>
		/// <param name="message">System.String[] message to parse</param>
		public PEX_P07_Message(string[] message)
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

			// The repeating segments are collected in lists and converted to arrays only at the
			// end of Parser, so the properties are replaced in one step.
			var softwareSegment = new List<SFT_Segment>();
			var participationForPatient = new List<PRT_Segment>();
			var notesAndComments = new List<NTE_Segment>();
			var experiences = new List<PEX_P07_EXPERIENCE_Structure>();
			// use the "if" statement instead of the "while" statement
			// since these segments are not specified to repeat
			while (seg == "SFT")
			{
				softwareSegment.Add(new SFT_Segment(segments[i++], fieldSeperator, encodingChars));
				seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}

			if (seg == "UAC")
			{
				this.userAuthenticationCredential = new UAC_Segment(segments[i++], fieldSeperator, encodingChars);
				seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}

			if (seg == "EVN")
			{
				this.eventType = new EVN_Segment(segments[i++], fieldSeperator, encodingChars);
				seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}

			if (seg == "PID")
			{
				this.patientIdentification = new PID_Segment(segments[i++], fieldSeperator, encodingChars);
				seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}

			if (seg == "PD1")
			{
				this.additionalDemographics = new PD1_Segment(segments[i++], fieldSeperator, encodingChars);
				seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}

			
			// Each step only advances while the next segment name matches its expected slot. A
			// segment that is out of order ends matching for every earlier slot, and any remaining
			// step that does not match is skipped.
			while (seg == "PRT")
			{
				participationForPatient.Add(new PRT_Segment(segments[i++], fieldSeperator, encodingChars));
				seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}

			while (seg == "NTE")
			{
				notesAndComments.Add(new NTE_Segment(segments[i++], fieldSeperator, encodingChars));
				seg = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}

			// Lines are gathered for as long as the visit structure claims their names, then
			// handed to PEX_P07_VISIT_Structure as one array to parse.
			if (PEX_P07_VISIT_Structure.Contains(seg))
			{
				var structure = new List<string>();
				while (PEX_P07_VISIT_Structure.Contains(seg))
				{
					structure.Add(segments[i++]);
					// Reaching the end of the input sets seg to empty and leaves the loop, so the
					// structure is still built from the lines already collected.
					if (i < segments.Length)
					{
						seg = segments[i].Substring(0, 3);
					} // end if
					else
					{
						seg = "";
						break;
					} // end else
				} // end while

				this.visit = new PEX_P07_VISIT_Structure(structure.ToArray(), fieldSeperator, encodingChars);
			} // end if

			if (PEX_P07_EXPERIENCE_Structure.Contains(seg))
			{
				var structure = new List<string>();
				while (PEX_P07_EXPERIENCE_Structure.Contains(seg))
				{
					if (PEX_P07_EXPERIENCE_Structure.StartOfStructure(seg) && structure.Count > 0)
					{
						experiences.Add(new PEX_P07_EXPERIENCE_Structure(structure.ToArray(), fieldSeperator, encodingChars));
						structure = new List<string>();
					} // end if

					structure.Add(segments[i++]);
					if (i < segments.Length)
					{
						seg = segments[i].Substring(0, 3);
					} // end if
					else
					{
						seg = "";
						break;
					} // end else
				} // end while

				// Flushes the last open group, which the loop never adds itself; at least one line
				// is always present here because the outer if matched.
				experiences.Add(new PEX_P07_EXPERIENCE_Structure(structure.ToArray(), fieldSeperator, encodingChars));
			} // end if

			// Any lines left after the experience groups are not read by this method.
			this.softwareSegment = softwareSegment.ToArray();
			this.participationForPatient = participationForPatient.ToArray();
			this.notesAndComments = notesAndComments.ToArray();
			this.experience = experiences.ToArray();

		} // end Parser

		/// <summary>
		/// Every single segment and every repeated segment is prefixed with '\r', so a non-empty
		/// result begins with '\r'. This presumably lets it follow the MSH text directly.
		/// </summary>
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder mString = new StringBuilder();
			StringBuilder segString = new StringBuilder();
			const char cr = '\r';

			// segString gathers one repeating group and is then replaced with a fresh builder, so
			// the next group does not re-append earlier text.
			if (this.softwareSegment != null && this.softwareSegment.Count() > 0)
			{
				foreach (SFT_Segment segType in this.softwareSegment)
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

			if (this.eventType != null)
			{
				mString.Append(cr + this.eventType.ToString(fieldSeperator, encodingChars));
			} // end if

			if (this.patientIdentification != null)
			{
				mString.Append(cr + this.patientIdentification.ToString(fieldSeperator, encodingChars));
			} // end if

			if (this.additionalDemographics != null)
			{
				mString.Append(cr + this.additionalDemographics.ToString(fieldSeperator, encodingChars));
			} // end if

			if (this.participationForPatient != null && this.participationForPatient.Count() > 0)
			{
				foreach (PRT_Segment segType in this.participationForPatient)
				{
					segString.Append(cr);
					segString.Append(segType.ToString(fieldSeperator, encodingChars));
				} // end foreach
				mString.Append(segString);
				segString = new StringBuilder();
			} // end if

			if (this.notesAndComments != null && this.notesAndComments.Count() > 0)
			{
				foreach (NTE_Segment segType in this.notesAndComments)
				{
					segString.Append(cr);
					segString.Append(segType.ToString(fieldSeperator, encodingChars));
				} // end foreach
				mString.Append(segString);
				segString = new StringBuilder();
			} // end if

			// Structures are appended with no '\r' added here; their own ToString output supplies
			// whatever separators they carry.
			if (this.visit != null)
			{
				mString.Append(this.visit.ToString(fieldSeperator, encodingChars));
			} // end if

			if (this.experience != null && this.experience.Count() > 0)
			{
				foreach (var structType in this.experience)
				{
					segString.Append(structType.ToString(fieldSeperator, encodingChars));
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
			// Parsing a fresh MSH from the stored text gives a separate header object, so the
			// messageType changes below are made on that copy and not on this.messageHeader.
			MSH_Segment oldHeader = new MSH_Segment(this.messageHeader.originalSegmentText);

			MSH_Segment header = new MSH_Segment();
			MSA_Segment ack = new MSA_Segment();

			header.fieldSeparator = oldHeader.fieldSeparator;
			header.encodingCharacters = oldHeader.encodingCharacters;
			// Sender and receiver application and facility are swapped so the acknowledgment is
			// addressed back to the originator.
			header.sendingApplication = oldHeader.receivingApplication;
			header.receivingApplication = oldHeader.sendingApplication;
			header.sendingFacility = oldHeader.receivingFacility;
			header.receivingFacility = oldHeader.sendingFacility;
			// The timestamp is local time in 14 digits, e.g. 2:05:09 pm on 3 March of year 2024
			// gives 20240303140509.
			header.dateTimeOfMessage = new HL7.DataTypes.DTM_DataType(System.DateTime.Now.ToString("yyyyMMddHHmmss"), false);
			header.messageType = oldHeader.messageType;
			header.messageType.messageCode = new DataTypes.ID_DataType("ACK", false);
			header.messageType.messageStructure = new DataTypes.ID_DataType("ACK", false);
			header.messageType.originalDataTypeText = "";
			// The original control id is reused in both the header and MSA, which lets the sender
			// match this acknowledgment to its message.
			header.messageControlId = oldHeader.messageControlId;
			header.processingId = oldHeader.processingId;
			header.versionId = new DataTypes.VID_DataType("2.7", false);
			// "AA" is the HL7 application-accept code. It is set unconditionally, whatever the
			// parsed content was.
			ack.acknowledgmentCode = new DataTypes.ID_DataType("AA", false);
			ack.messageControlId = oldHeader.messageControlId;

			message.messageHeader = header;
			message.messageAcknowledgment = ack;

			return message;
		} // end BuildACK
		#endregion

	} //end type PEX_P07_Message
} // end namespace
