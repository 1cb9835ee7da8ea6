using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.Structures;

namespace HL7.Messages
{	
	///<summary>
	/// Defines the HL7 v2.7 EHC^E02 Message.
	/// </summary>
	public class EHC_E02_Message : Message
	{
		/// <summary>
		/// Segments are held in the order Parser reads them and MessageToString writes them: SFT,
		/// UAC, then the invoice structure.
		/// </summary>
		private SFT_Segment[] _secondaryHeader;
		private UAC_Segment[] _userAuthenticationCredential;
		private EHC_E02_INVOICE_INFORMATION_Structure _invoiceInformation;
	
		///<summary>
		/// Gets/sets the secondaryHeader
		///<para>Software</para>
		///</summary>
		public SFT_Segment[] secondaryHeader
		{
			get { return this._secondaryHeader; }
			set { this._secondaryHeader = value; }
		}
	
	
		///<summary>
		/// Gets/sets the userAuthenticationCredential
		///<para>User Authentication Credential</para>
		///</summary>
		public UAC_Segment[] userAuthenticationCredential
		{
			get { return this._userAuthenticationCredential; }
			set { this._userAuthenticationCredential = value; }
		}
	
		///<summary>
		/// Gets/sets the invoiceInformation
		///<para>Invoice Information</para>
		///</summary>
		public EHC_E02_INVOICE_INFORMATION_Structure invoiceInformation
		{
			get { return this._invoiceInformation; }
			set { this._invoiceInformation = value; }
		}
	
	
		#region "Constructors"
		///<summary>
		/// Initializes a new instance of the EHC_E02 Message class.
		///</summary>
		public EHC_E02_Message()
		{
		}
	
		///<summary>
		/// Initializes a new instance of the EHC_E02 Message class.
		///</summary>
		public EHC_E02_Message(string message)
		{
			// A CRLF line ending yields an empty entry between segments, which MessageParser drops
			// before Parser's Substring(0, 3).
			MessageParser(message.Split('\r','\n'));
		}
	
		///<summary>
		/// Initializes a new instance of the EHC_E02 Message class.
		///</summary>
		public EHC_E02_Message(string[] message)
		{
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
			int segmentCount = 1;
			string _segmentName = segmentCount < segments.Length ? segments[segmentCount].Substring(0, 3) : "";
	
			// Create Software Segment collection
			List<SFT_Segment> _secondaryHeaderList = new List<SFT_Segment>();
	
			// Create User Authentication Credential collection
			List<UAC_Segment> _userAuthenticationCredentialList = new List<UAC_Segment>();
	
	
			while (_segmentName == "SFT")
			{
				_secondaryHeaderList.Add(new SFT_Segment(segments[segmentCount++], fieldSeperator, encodingChars));
				_segmentName = segmentCount < segments.Count() ? segments[segmentCount].Substring(0, 3) : "";
			}
	
			// Unlike the other messages here, UAC repeats, so every consecutive UAC is collected.
			while (_segmentName == "UAC")
			{
				_userAuthenticationCredentialList.Add(new UAC_Segment(segments[segmentCount++], fieldSeperator, encodingChars));
				_segmentName = segmentCount < segments.Count() ? segments[segmentCount].Substring(0, 3) : "";
			}
	
			// The structure decides which segment names belong to it; every consecutive matching
			// segment goes into one invoice structure.
			if (EHC_E02_INVOICE_INFORMATION_Structure.Contains(_segmentName))
			{
				List<string> invoiceInformationData = new List<string>();
				while (EHC_E02_INVOICE_INFORMATION_Structure.Contains(_segmentName))
				{
					invoiceInformationData.Add(segments[segmentCount++]);
					// The bounds check stops the loop at the end of the array instead of indexing
					// past it.
					if (segmentCount < segments.Count())
						_segmentName = segments[segmentCount].Substring(0, 3);
					else
					{
						_segmentName = "";
						break;
					}
				}         
				// Only one invoice structure is built per message; segments that follow it and are
				// not part of it are ignored.
				this.invoiceInformation = new EHC_E02_INVOICE_INFORMATION_Structure(invoiceInformationData.ToArray(), fieldSeperator, encodingChars);
			}
	
			// Arrays are always assigned, even when empty, so after parsing these properties are
			// never null.
			this.secondaryHeader = _secondaryHeaderList.ToArray();
			this.userAuthenticationCredential = _userAuthenticationCredentialList.ToArray();
	
		}
	
		/// <summary>
		/// Each segment is written with a leading '\r', so the output is meant to follow the header
		/// text.
		/// </summary>
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder message = new StringBuilder();
			StringBuilder structure = new StringBuilder();
			char sep = '\r';
	
			if (this.secondaryHeader != null && this.secondaryHeader.Count() != 0)
			{
				foreach (SFT_Segment segment in this.secondaryHeader)
				{
					structure.Append(sep);
					structure.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				message.Append(structure);
				structure = new StringBuilder();
			}
			if (this.userAuthenticationCredential != null && this.userAuthenticationCredential.Count() != 0)
			{
				foreach (UAC_Segment segment in this.userAuthenticationCredential)
				{
					structure.Append(sep);
					structure.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				message.Append(structure);
				structure = new StringBuilder();
			}
			if (this.invoiceInformation != null)
			{
				// No separator is added here, so the structure's own ToString is relied on to
				// supply the leading separators.
				message.Append(this.invoiceInformation.ToString(fieldSeperator, encodingChars));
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
	
			msh.dateTimeOfMessage = new DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
			// This is the re-parsed header's object, so setting ACK below does not touch this
			// message's header.
			msh.messageType = originalHeader.messageType;
			msh.messageType.messageCode = new DataTypes.ID_DataType("ACK"); 
			msh.messageType.messageStructure = new DataTypes.ID_DataType("ACK"); 
			// Clear original text since we've pulled it apart
			msh.messageType.originalDataTypeText = "";
			msh.messageControlId = originalHeader.messageControlId;
			msh.processingId = originalHeader.processingId;
			// The version is always 2.7, whatever the incoming message declared.
			msh.versionId = new DataTypes.VID_DataType("2.7");
	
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
