using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.Structures;

namespace HL7.Messages
{	
	///<summary>
	/// Defines the HL7 v2.7 ESU_U01 Message.
	/// </summary>
	public class ESU_U01_Message : Message
	{
		/// <summary>
		/// Segments are held in the order Parser reads them and MessageToString writes them: SFT,
		/// UAC, EQU, ISD, ROL.
		/// </summary>
		private SFT_Segment[] _softwareSegment;
		private UAC_Segment _userAuthenticationCredential;
		private EQU_Segment _equipmentDetail;
		private ISD_Segment[] _interactionStatusDetail;
		private ROL_Segment _roleDetail;
	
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
		/// Gets/sets the equipmentDetail
		///<para>Equipment Detail</para>
		///</summary>
		public EQU_Segment equipmentDetail
		{
			get { return this._equipmentDetail; }
			set { this._equipmentDetail = value; }
		}
	
		///<summary>
		/// Gets/sets the interactionStatusDetail
		///<para>Interaction Status Detail</para>
		///</summary>
		public ISD_Segment[] interactionStatusDetail
		{
			get { return this._interactionStatusDetail; }
			set { this._interactionStatusDetail = value; }
		}
	
		///<summary>
		/// Gets/sets the roleDetail
		///<para>Role Detail</para>
		///</summary>
		public ROL_Segment roleDetail
		{
			get { return this._roleDetail; }
			set { this._roleDetail = value; }
		}
	
	
		#region "Constructors"
		///<summary>
		/// Initializes a new instance of the ESU_U01 Message class.
		///</summary>
		public ESU_U01_Message()
		{
		}
	
		///<summary>
		/// Initializes a new instance of the ESU_U01 Message class.
		///</summary>
		public ESU_U01_Message(string message)
		{
			// Splitting on both '\r' and '\n' turns a CRLF pair into an empty entry between
			// segments, which MessageParser drops; Parser's Substring(0, 3) throws on any other
			// entry shorter than three characters.
			MessageParser(message.Split('\r','\n'));
		}
	
		///<summary>
		/// Initializes a new instance of the ESU_U01 Message class.
		///</summary>
		public ESU_U01_Message(string[] message)
		{
			MessageParser(message);
		}
		#endregion
	
		#region "Protected Methods"
	
		/// <summary>
		/// Index 0 is taken to be the MSH header, so reading starts at index 1; a message with only
		/// a header reads nothing.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int segmentCount = 1;
			string _segmentName = segmentCount < segments.Length ? segments[segmentCount].Substring(0, 3) : "";
	
			// Create Software Segment collection
			List<SFT_Segment> _softwareSegmentList = new List<SFT_Segment>();
	
			// Create Interaction Status Detail collection
			List<ISD_Segment> _interactionStatusDetailList = new List<ISD_Segment>();
	
	
			// Each check only looks at the current segment name, so a segment out of the expected
			// order stops parsing and it and everything after it are silently dropped.
			while (_segmentName == "SFT")
			{
				_softwareSegmentList.Add(new SFT_Segment(segments[segmentCount++], fieldSeperator, encodingChars));
				// Past the last segment the name becomes empty, which matches no later check and
				// ends parsing.
				_segmentName = segmentCount < segments.Count() ? segments[segmentCount].Substring(0, 3) : "";
			}
			// Only one UAC is taken; a second UAC stops the read because EQU is expected next.
			if (_segmentName == "UAC")
			{
				this.userAuthenticationCredential = new UAC_Segment(segments[segmentCount++], fieldSeperator, encodingChars);
				_segmentName = segmentCount < segments.Count() ? segments[segmentCount].Substring(0, 3) : "";
			}
	
			if (_segmentName == "EQU")
			{
				this.equipmentDetail = new EQU_Segment(segments[segmentCount++], fieldSeperator, encodingChars);
				_segmentName = segmentCount < segments.Count() ? segments[segmentCount].Substring(0, 3) : "";
			}
	
			while (_segmentName == "ISD")
			{
				_interactionStatusDetailList.Add(new ISD_Segment(segments[segmentCount++], fieldSeperator, encodingChars));
				_segmentName = segmentCount < segments.Count() ? segments[segmentCount].Substring(0, 3) : "";
			}
			if (_segmentName == "ROL")
			{
				this.roleDetail = new ROL_Segment(segments[segmentCount++], fieldSeperator, encodingChars);
				_segmentName = segmentCount < segments.Count() ? segments[segmentCount].Substring(0, 3) : "";
			}
	
	
			// Arrays are always assigned, even when empty, so after parsing these properties are
			// never null.
			this.softwareSegment = _softwareSegmentList.ToArray();
			this.interactionStatusDetail = _interactionStatusDetailList.ToArray();
	
		}
	
		/// <summary>
		/// Each segment is written with a leading '\r', so the result starts with a separator and
		/// is meant to follow the header text; the output order matches Parser's order.
		/// </summary>
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder message = new StringBuilder();
			StringBuilder structure = new StringBuilder();
			char sep = '\r';
	
			if (this.softwareSegment != null && this.softwareSegment.Count() != 0)
			{
				foreach (SFT_Segment segment in this.softwareSegment)
				{
					structure.Append(sep);
					structure.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				message.Append(structure);
				// The builder is reset so the ISD block below does not repeat the SFT text.
				structure = new StringBuilder();
			}
			if (this.userAuthenticationCredential != null)
			{
				message.Append(sep + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
			}
			if (this.equipmentDetail != null)
			{
				message.Append(sep + this.equipmentDetail.ToString(fieldSeperator, encodingChars));
			}
			if (this.interactionStatusDetail != null && this.interactionStatusDetail.Count() != 0)
			{
				foreach (ISD_Segment segment in this.interactionStatusDetail)
				{
					structure.Append(sep);
					structure.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				message.Append(structure);
				structure = new StringBuilder();
			}
			if (this.roleDetail != null)
			{
				message.Append(sep + this.roleDetail.ToString(fieldSeperator, encodingChars));
			}
	
			return message.ToString();
		}
	
		/// <summary>
		/// Builds a positive acknowledgement (AA) that returns the control id and swaps sender and
		/// receiver.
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
	
			msh.sendingApplication = originalHeader.receivingApplication;
			msh.receivingApplication = originalHeader.sendingApplication;
			msh.sendingFacility = originalHeader.receivingFacility;
			msh.receivingFacility = originalHeader.sendingFacility;
	
			// Uses local time in yyyyMMddHHmmss, for example 20240131154502 for 15:45:02.
			msh.dateTimeOfMessage = new DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
			// messageType is the re-parsed header's object, so the changes below alter that copy
			// and not this message's own header.
			msh.messageType = originalHeader.messageType;
			msh.messageType.messageCode = new DataTypes.ID_DataType("ACK"); 
			msh.messageType.messageStructure = new DataTypes.ID_DataType("ACK"); 
			// Clear original text since we've pulled it apart
			msh.messageType.originalDataTypeText = "";
			msh.messageControlId = originalHeader.messageControlId;
			msh.processingId = originalHeader.processingId;
			// The version is always 2.7, whatever version the incoming message declared.
			msh.versionId = new DataTypes.VID_DataType("2.7");
	
			msa.acknowledgmentCode = new DataTypes.ID_DataType("AA");
			// The MSA control id echoes the incoming one so the sender can match the
			// acknowledgement to its message.
			msa.messageControlId = originalHeader.messageControlId;
	
			ackMessage.messageHeader = msh;
			ackMessage.messageAcknowledgment = msa;
	
			return ackMessage;
		}
		#endregion
	
	}
	//end of class
}
