/*
 * Parses and rebuilds one HL7 message whose body, after the header, is read in a fixed order: any
 * number of SFT segments, then optional UAC, MSA, ERR, QAK and QPD segments, then a run of
 * segments grouped into a row-definition structure, then an optional DSC. Parser fills the
 * properties from the split lines, and MessageToString writes the set properties back in the same
 * order. BuildACK answers with a header and MSA built from the stored header's original text. The
 * text constructors pass the split lines to MessageParser from the base class.
 */
namespace HL7.Messages
{
	using System;
	using System.Linq;
	using System.Collections.Generic;
	
	public class RTB_K13_Message : Message
	{
		/// <summary>
		/// Keeps every SFT segment in input order; after Parser runs it is a non-null array, empty
		/// when no SFT segment was found.
		/// </summary>
		private Segments.SFT_Segment[] _softwareSegment;
		
		private Segments.UAC_Segment _userAuthenticationCredential;
		
		private Segments.MSA_Segment _messageAcknowledgement;
		
		private Segments.ERR_Segment _error;
		
		private Segments.QAK_Segment _queryAcknowledgement;
		
		private Segments.QPD_Segment _queryDefinitionSegment;
		
		private Segments.DSC_Segment _continuationPointer;
		
		/// <summary>
		/// One structure object covers the whole run of row-definition segments, built from their
		/// raw lines.
		/// </summary>
		private Structures.RTB_K13_ROW_DEFINITION_Structure _rowDefinition;
		
		public Segments.SFT_Segment[] softwareSegment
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
		
		public Segments.UAC_Segment userAuthenticationCredential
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
		
		public Segments.MSA_Segment messageAcknowledgement
		{
			get
			{
				return this._messageAcknowledgement;
			}
			set
			{
				this._messageAcknowledgement = value;
			}
		}
		
		public Segments.ERR_Segment error
		{
			get
			{
				return this._error;
			}
			set
			{
				this._error = value;
			}
		}
		
		public Segments.QAK_Segment queryAcknowledgement
		{
			get
			{
				return this._queryAcknowledgement;
			}
			set
			{
				this._queryAcknowledgement = value;
			}
		}
		
		public Segments.QPD_Segment queryDefinitionSegment
		{
			get
			{
				return this._queryDefinitionSegment;
			}
			set
			{
				this._queryDefinitionSegment = value;
			}
		}
		
		public Segments.DSC_Segment continuationPointer
		{
			get
			{
				return this._continuationPointer;
			}
			set
			{
				this._continuationPointer = value;
			}
		}
		
		public Structures.RTB_K13_ROW_DEFINITION_Structure rowDefinition
		{
			get
			{
				return this._rowDefinition;
			}
			set
			{
				this._rowDefinition = value;
			}
		}
		
		public RTB_K13_Message()
		{
		}
		
		/// <summary>
		/// Splits on either '\r' or '\n', so a "\r\n" line ending leaves an empty entry between the
		/// two characters.
		/// </summary>
		public RTB_K13_Message(string message)
		{
			this.MessageParser(message.Split(new char[] {
                                '\r',
                                '\n'}));
		}
		
		public RTB_K13_Message(string[] message)
		{
			this.MessageParser(message);
		}
		
		/// <summary>
		/// A single cursor, item, only moves forward, so an entry is taken only by the check for
		/// its type at or after the cursor's place in this order; nothing is read after the DSC
		/// check. Example: for MSH, SFT, SFT, MSA the SFT loop takes entries 1 and 2, and the MSA
		/// check then takes entry 3.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// segments[0] is treated as the header and skipped. Each entry reached needs at least
			// 3 characters or Substring throws.
			int item = 1;
			string segmentType = item < segments.Length ? segments[item].Substring(0, 3) : "";
			List<Segments.SFT_Segment> tempSoftwareSegment = new List<Segments.SFT_Segment>();
			// Runs zero or more times; each pass advances item and re-reads the type, which
			// becomes "" at the end of the array so the equality checks that follow do not match.
			while((segmentType == "SFT"))
			{
				tempSoftwareSegment.Add(new Segments.SFT_Segment(segments[item++], fieldSeperator, encodingChars));
				segmentType = ((item < segments.Length) ? segments[item].Substring(0, 3) : "");
			}
			if((segmentType == "UAC"))
			{
				this.userAuthenticationCredential = new Segments.UAC_Segment(segments[item++], fieldSeperator, encodingChars);
				segmentType = ((item < segments.Length) ? segments[item].Substring(0, 3) : "");
			}
			if((segmentType == "MSA"))
			{
				this.messageAcknowledgement = new Segments.MSA_Segment(segments[item++], fieldSeperator, encodingChars);
				segmentType = ((item < segments.Length) ? segments[item].Substring(0, 3) : "");
			}
			if((segmentType == "ERR"))
			{
				this.error = new Segments.ERR_Segment(segments[item++], fieldSeperator, encodingChars);
				segmentType = ((item < segments.Length) ? segments[item].Substring(0, 3) : "");
			}
			if((segmentType == "QAK"))
			{
				this.queryAcknowledgement = new Segments.QAK_Segment(segments[item++], fieldSeperator, encodingChars);
				segmentType = ((item < segments.Length) ? segments[item].Substring(0, 3) : "");
			}
			if((segmentType == "QPD"))
			{
				this.queryDefinitionSegment = new Segments.QPD_Segment(segments[item++], fieldSeperator, encodingChars);
				segmentType = ((item < segments.Length) ? segments[item].Substring(0, 3) : "");
			}
			// Entered only when the structure's Contains accepts the current type; matching lines
			// are collected unparsed and handed with the separators to the structure's
			// constructor.
			if(Structures.RTB_K13_ROW_DEFINITION_Structure.Contains(segmentType))
			{
				List<string> rowDefinition = new List<string>();
				while(Structures.RTB_K13_ROW_DEFINITION_Structure.Contains(segmentType))
				{
					rowDefinition.Add(segments[item++]);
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
				this.rowDefinition = new Structures.RTB_K13_ROW_DEFINITION_Structure(rowDefinition.ToArray(), fieldSeperator, encodingChars);
			}
			// DSC is the last check, so any entries after it stay unread.
			if((segmentType == "DSC"))
			{
				this.continuationPointer = new Segments.DSC_Segment(segments[item++], fieldSeperator, encodingChars);
				segmentType = ((item < segments.Length) ? segments[item].Substring(0, 3) : "");
			}
			this.softwareSegment = tempSoftwareSegment.ToArray();
		}
		
		/// <summary>
		/// Writes only the parts that are set, in Parser's order, with '\r' before each single
		/// segment, so the result starts with '\r' and has none at the end. Example: with only MSA
		/// and QAK set it is '\r', the MSA text, '\r', the QAK text.
		/// </summary>
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			System.Text.StringBuilder hl7String = new System.Text.StringBuilder();
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			char endOfLine = '\r';
			// An empty array writes nothing, the same as null.
			if(((this.softwareSegment != null) 
						&& (this.softwareSegment.Count() != 0)))
			{
				foreach(Segments.SFT_Segment sft_Segment in this.softwareSegment)
				{
					sb.Append(endOfLine);
					sb.Append(sft_Segment.ToString(fieldSeperator, encodingChars));
				}
				hl7String.Append(sb);
				sb = new System.Text.StringBuilder();
			}
			if((this.userAuthenticationCredential != null))
			{
				hl7String.Append(endOfLine + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
			}
			if((this.messageAcknowledgement != null))
			{
				hl7String.Append(endOfLine + this.messageAcknowledgement.ToString(fieldSeperator, encodingChars));
			}
			if((this.error != null))
			{
				hl7String.Append(endOfLine + this.error.ToString(fieldSeperator, encodingChars));
			}
			if((this.queryAcknowledgement != null))
			{
				hl7String.Append(endOfLine + this.queryAcknowledgement.ToString(fieldSeperator, encodingChars));
			}
			if((this.queryDefinitionSegment != null))
			{
				hl7String.Append(endOfLine + this.queryDefinitionSegment.ToString(fieldSeperator, encodingChars));
			}
			// Unlike the single segments, the group gets no '\r' here; any separator before its
			// first segment has to come from its own ToString.
			if((this.rowDefinition != null))
			{
				hl7String.Append(this.rowDefinition.ToString(fieldSeperator, encodingChars));
			}
			if((this.continuationPointer != null))
			{
				hl7String.Append(endOfLine + this.continuationPointer.ToString(fieldSeperator, encodingChars));
			}
			return hl7String.ToString();
		}
		
		/// <summary>
		/// Builds a fixed AA reply whatever Parser found. The reply header swaps sending and
		/// receiving application and facility and stamps the current local time as yyyyMMddHHmmss.
		/// It keeps the separators and the control and processing IDs, and sets code and structure
		/// to ACK with version 2.7.
		/// </summary>
		protected override ACK_Message BuildACK()
		{
			ACK_Message ack = new ACK_Message();
			// Parsing a fresh MSH from the original text gives a separate object, so the
			// messageType edits below act on that copy's value rather than on this.messageHeader.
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
			acknowledgementMSH.messageType = msh.messageType;
			acknowledgementMSH.messageType.messageCode = new DataTypes.ID_DataType("ACK");
			acknowledgementMSH.messageType.messageStructure = new DataTypes.ID_DataType("ACK");
			// Cleared so the reused type keeps no text from the incoming message.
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
