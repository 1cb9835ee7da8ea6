/*
 * Holds the segments after the MSH header of a CCQ^I19 message: optional SFT, UAC and RF1
 * segments, then repeating provider/contact groups, then REL segments. Parser reads them in that
 * order with one shared cursor. Each group is collected as a run of raw segment strings and handed
 * to CCQ_I19_PROVIDER_CONTACT_Structure, which decides, through Contains and StartOfStructure,
 * which names belong to a group and where a new group starts. MessageToString writes the parts
 * back in the same order, and BuildACK answers with an AA acknowledgment built from the stored
 * header text.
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
	/// Defines the HL7 v2.7 CCQ^I19 Message.
	/// </summary>
	public class CCQ_I19_Message : Message
	{
		private SFT_Segment[] _softwareSegment;
		private UAC_Segment _userAuthenticationCredential;
		private RF1_Segment _referralInformation;
		private REL_Segment[] _relationship;
		/// <summary>
		/// Parser fills this and the two other array fields with arrays, empty when nothing
		/// matched. A caller may set null, which MessageToString skips.
		/// </summary>
		private CCQ_I19_PROVIDER_CONTACT_Structure[] _providerContact;
	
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
		/// Gets/sets the referralInformation
		///<para>Referral Information</para>
		///</summary>
		public RF1_Segment referralInformation
		{
			get { return this._referralInformation; }
			set { this._referralInformation = value; }
		}
	
		///<summary>
		/// Gets/sets the relationship
		///<para>Relationship</para>
		///</summary>
		public REL_Segment[] relationship
		{
			get { return this._relationship; }
			set { this._relationship = value; }
		}
	
		///<summary>
		/// Gets/sets the providerContact
		///<para>Provider/Contact</para>
		///</summary>
		public CCQ_I19_PROVIDER_CONTACT_Structure[] providerContact
		{
			get { return this._providerContact; }
			set { this._providerContact = value; }
		}
	
	
		#region "Constructors"
		///<summary>
		/// Initializes a new instance of the CCQ_I19 Message class.
		///</summary>
		public CCQ_I19_Message()
		{
		}
	
		///<summary>
		/// Initializes a new instance of the CCQ_I19 Message class.
		///</summary>
		public CCQ_I19_Message(string message)
		{
			// A CRLF line ending yields an empty entry between segments, which MessageParser drops
			// before Parser's Substring(0, 3).
			MessageParser(message.Split('\r','\n'));
		}
	
		///<summary>
		/// Initializes a new instance of the CCQ_I19 Message class.
		///</summary>
		public CCQ_I19_Message(string[] message)
		{
			// Parser reads each name with Substring(0, 3), so every entry it reaches needs at
			// least three characters.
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
			// "" stands for past the end, so no name check below can match once the input runs
			// out.
			string _segmentName = segmentCount < segments.Length ? segments[segmentCount].Substring(0, 3) : "";
	
			// Create Software Segment collection
			List<SFT_Segment> _softwareSegmentList = new List<SFT_Segment>();
	
			// Create Relationship collection
			List<REL_Segment> _relationshipList = new List<REL_Segment>();
	
			// Create Provider/Contact collection
			List<CCQ_I19_PROVIDER_CONTACT_Structure> _providerContactList = new List<CCQ_I19_PROVIDER_CONTACT_Structure>();
	
	
			// Consecutive SFT entries are all consumed here. UAC and RF1 below are single and are
			// read at most once each.
			while (_segmentName == "SFT")
			{
				_softwareSegmentList.Add(new SFT_Segment(segments[segmentCount++], fieldSeperator, encodingChars));
				_segmentName = segmentCount < segments.Count() ? segments[segmentCount].Substring(0, 3) : "";
			}
			if (_segmentName == "UAC")
			{
				this.userAuthenticationCredential = new UAC_Segment(segments[segmentCount++], fieldSeperator, encodingChars);
				_segmentName = segmentCount < segments.Count() ? segments[segmentCount].Substring(0, 3) : "";
			}
	
			if (_segmentName == "RF1")
			{
				this.referralInformation = new RF1_Segment(segments[segmentCount++], fieldSeperator, encodingChars);
				_segmentName = segmentCount < segments.Count() ? segments[segmentCount].Substring(0, 3) : "";
			}
	
			// Take names A, B, A, REL, where Contains is true for A and B and StartOfStructure
			// only for A. The first A does not flush because the buffer is empty, and B is
			// appended. The second A flushes [A, B] as one group, REL ends the loop, and [A]
			// becomes the second group.
			if (CCQ_I19_PROVIDER_CONTACT_Structure.Contains(_segmentName))
			{
				List<string> providerContactData = new List<string>();
				while (CCQ_I19_PROVIDER_CONTACT_Structure.Contains(_segmentName))
				{
					// The Count > 0 test keeps the first start segment from flushing an empty
					// group.
					if (CCQ_I19_PROVIDER_CONTACT_Structure.StartOfStructure(_segmentName) && providerContactData.Count > 0)
					{
						_providerContactList.Add(new CCQ_I19_PROVIDER_CONTACT_Structure(providerContactData.ToArray(), fieldSeperator, encodingChars));
						providerContactData = new List<string>();
					}
					providerContactData.Add(segments[segmentCount++]);
					if (segmentCount < segments.Count())
						_segmentName = segments[segmentCount].Substring(0, 3);
					else
					{
						// Setting the name to "" before breaking makes the REL loop below skip
						// cleanly at the end of the input.
						_segmentName = "";
						break;
					}
				}         
				// This flushes the last group. The buffer always holds at least one entry here,
				// because the outer check matched before the loop ran.
				_providerContactList.Add(new CCQ_I19_PROVIDER_CONTACT_Structure(providerContactData.ToArray(), fieldSeperator, encodingChars));
			}
			// REL is read only after the groups; any other name stops reading, and the remaining
			// entries stay unread without an error.
			while (_segmentName == "REL")
			{
				_relationshipList.Add(new REL_Segment(segments[segmentCount++], fieldSeperator, encodingChars));
				_segmentName = segmentCount < segments.Count() ? segments[segmentCount].Substring(0, 3) : "";
			}
	
	
			this.softwareSegment = _softwareSegmentList.ToArray();
			this.relationship = _relationshipList.ToArray();
			// The lists become arrays only after all reading, so all three properties are non-null
			// afterwards.
			this.providerContact = _providerContactList.ToArray();
	
		}
	
		/// <summary>
		/// The written order is the order Parser reads. Each plain segment gets a leading '\r', so
		/// non-empty output starts with '\r'.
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
				structure = new StringBuilder();
			}
			if (this.userAuthenticationCredential != null)
			{
				message.Append(sep + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
			}
			if (this.referralInformation != null)
			{
				message.Append(sep + this.referralInformation.ToString(fieldSeperator, encodingChars));
			}
			// No '\r' is added here, unlike for the segments, so any separator before or between
			// groups has to come from each structure's own ToString output.
			if (this.providerContact != null && this.providerContact.Count() != 0)
			{
				foreach (CCQ_I19_PROVIDER_CONTACT_Structure structureItem in this.providerContact)
				{
					structure.Append(structureItem.ToString(fieldSeperator, encodingChars));
				}
				message.Append(structure);
				// The shared buffer must be reset here, or the REL block below would append the
				// group text to the message a second time.
				structure = new StringBuilder();
			}
			if (this.relationship != null && this.relationship.Count() != 0)
			{
				foreach (REL_Segment segment in this.relationship)
				{
					structure.Append(sep);
					structure.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				message.Append(structure);
				structure = new StringBuilder();
			}
	
			return message.ToString();
		}
	
		/// <summary>
		/// BuildACK works from a fresh parse of the stored header text, not from messageHeader
		/// itself.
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
	
			// The application and facility are swapped so the reply is addressed back to the
			// sender.
			msh.sendingApplication = originalHeader.receivingApplication;
			msh.receivingApplication = originalHeader.sendingApplication;
			msh.sendingFacility = originalHeader.receivingFacility;
			msh.receivingFacility = originalHeader.sendingFacility;
	
			// The timestamp is local time, written as 14 digits from year to second.
			msh.dateTimeOfMessage = new DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
			msh.messageType = originalHeader.messageType;
			// Only the code and the structure of the copied message type are replaced, both with
			// ACK; its other parts are kept.
			msh.messageType.messageCode = new DataTypes.ID_DataType("ACK"); 
			msh.messageType.messageStructure = new DataTypes.ID_DataType("ACK"); 
			// Clear original text since we've pulled it apart
			msh.messageType.originalDataTypeText = "";
			// The control ID is copied into both the MSH and the MSA so the sender can pair this
			// reply with its message.
			msh.messageControlId = originalHeader.messageControlId;
			msh.processingId = originalHeader.processingId;
			msh.versionId = new DataTypes.VID_DataType("2.7");
	
			// The code is always AA here, whatever the parsed content was.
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
