/*
 * Parses and rebuilds one HL7 message whose body, after the header, is an optional MSA, any number
 * of ERR segments and a run of segments grouped into a schedule structure. Parser fills the
 * properties in that order with one forward-moving cursor, and MessageToString writes them back in
 * the same order. BuildACK builds an acknowledgement from the stored header's original text.
 */
namespace HL7.Messages
{
	using System;
	using System.Linq;
	using System.Collections.Generic;
	
	public class SRR_S01_Message : Message
	{
		private Segments.MSA_Segment _messageAcknowledgment;
		
		/// <summary>
		/// Non-null after Parser runs, and empty when no ERR segment was found at its place in the
		/// order.
		/// </summary>
		private Segments.ERR_Segment[] _errorInformation;
		
		private Structures.SRR_S01_SCHEDULE_Structure _schedule;
		
		public Segments.MSA_Segment messageAcknowledgment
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
		
		public Segments.ERR_Segment[] errorInformation
		{
			get
			{
				return this._errorInformation;
			}
			set
			{
				this._errorInformation = value;
			}
		}
		
		public Structures.SRR_S01_SCHEDULE_Structure schedule
		{
			get
			{
				return this._schedule;
			}
			set
			{
				this._schedule = value;
			}
		}
		
		public SRR_S01_Message()
		{
		}
		
		public SRR_S01_Message(string message)
		{
			this.MessageParser(message.Split(new char[] {
                                '\r',
                                '\n'}));
		}
		
		public SRR_S01_Message(string[] message)
		{
			this.MessageParser(message);
		}
		
		/// <summary>
		/// An entry is taken only by the check for its type at or after the cursor's place; nothing
		/// is read after the schedule group, so later entries stay unread. Example: for MSH, MSA,
		/// ERR, ERR the MSA check takes entry 1 and the ERR loop puts entries 2 and 3 into
		/// errorInformation.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// Starts at 1 because segments[0] is treated as the header and is not parsed here. An
			// entry shorter than 3 characters throws.
			int item = 1;
			string segmentType = item < segments.Length ? segments[item].Substring(0, 3) : "";
			List<Segments.ERR_Segment> tempErrorInformation = new List<Segments.ERR_Segment>();
			if((segmentType == "MSA"))
			{
				this.messageAcknowledgment = new Segments.MSA_Segment(segments[item++], fieldSeperator, encodingChars);
				segmentType = ((item < segments.Length) ? segments[item].Substring(0, 3) : "");
			}
			while((segmentType == "ERR"))
			{
				tempErrorInformation.Add(new Segments.ERR_Segment(segments[item++], fieldSeperator, encodingChars));
				segmentType = ((item < segments.Length) ? segments[item].Substring(0, 3) : "");
			}
			// Matching lines are collected unparsed and handed with the separators to the
			// structure's constructor.
			if(Structures.SRR_S01_SCHEDULE_Structure.Contains(segmentType))
			{
				List<string> schedule = new List<string>();
				while(Structures.SRR_S01_SCHEDULE_Structure.Contains(segmentType))
				{
					schedule.Add(segments[item++]);
					if((item < segments.Length))
					{
						segmentType = segments[item].Substring(0, 3);
					}
					else
					{
						segmentType = "";
						break;
					}
				}
				this.schedule = new Structures.SRR_S01_SCHEDULE_Structure(schedule.ToArray(), fieldSeperator, encodingChars);
			}
			this.errorInformation = tempErrorInformation.ToArray();
		}
		
		/// <summary>
		/// Writes only the parts that are set, with '\r' before each single segment; the schedule
		/// group gets no '\r' here, so any separator before it has to come from its own ToString.
		/// </summary>
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			System.Text.StringBuilder hl7String = new System.Text.StringBuilder();
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			char endOfLine = '\r';
			if((this.messageAcknowledgment != null))
			{
				hl7String.Append(endOfLine + this.messageAcknowledgment.ToString(fieldSeperator, encodingChars));
			}
			// An empty array writes nothing; each ERR line gets its own leading '\r'.
			if(((this.errorInformation != null) 
						&& (this.errorInformation.Count() != 0)))
			{
				foreach(Segments.ERR_Segment err_Segment in this.errorInformation)
				{
					sb.Append(endOfLine);
					sb.Append(err_Segment.ToString(fieldSeperator, encodingChars));
				}
				hl7String.Append(sb);
				sb = new System.Text.StringBuilder();
			}
			if((this.schedule != null))
			{
				hl7String.Append(this.schedule.ToString(fieldSeperator, encodingChars));
			}
			return hl7String.ToString();
		}
		
		/// <summary>
		/// Builds a fixed AA reply from a fresh parse of the stored header. It swaps sending and
		/// receiving application and facility, stamps the current local time, sets code and
		/// structure to ACK with version 2.7, and repeats the control ID in the MSA.
		/// </summary>
		protected override ACK_Message BuildACK()
		{
			ACK_Message ack = new ACK_Message();
			Segments.MSH_Segment msh = new Segments.MSH_Segment(this.messageHeader.originalSegmentText);
			Segments.MSH_Segment acknowledgementMSH = new Segments.MSH_Segment();
			Segments.MSA_Segment msa = new Segments.MSA_Segment();
			acknowledgementMSH.fieldSeparator = msh.fieldSeparator;
			acknowledgementMSH.encodingCharacters = msh.encodingCharacters;
			acknowledgementMSH.sendingApplication = msh.receivingApplication;
			acknowledgementMSH.receivingApplication = msh.sendingApplication;
			acknowledgementMSH.sendingFacility = msh.receivingFacility;
			acknowledgementMSH.receivingFacility = msh.sendingFacility;
			acknowledgementMSH.dateTimeOfMessage = new DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
			// This messageType comes from the fresh parse, so the edits below do not reach
			// this.messageHeader.
			acknowledgementMSH.messageType = msh.messageType;
			acknowledgementMSH.messageType.messageCode = new DataTypes.ID_DataType("ACK");
			acknowledgementMSH.messageType.messageStructure = new DataTypes.ID_DataType("ACK");
			acknowledgementMSH.messageType.originalDataTypeText = "";
			acknowledgementMSH.messageControlId = msh.messageControlId;
			acknowledgementMSH.processingId = msh.processingId;
			acknowledgementMSH.versionId = new DataTypes.VID_DataType("2.7");
			msa.acknowledgmentCode = new DataTypes.ID_DataType("AA");
			msa.messageControlId = msh.messageControlId;
			ack.messageHeader = acknowledgementMSH;
			ack.messageAcknowledgment = msa;
			return ack;
		}
	}
}
