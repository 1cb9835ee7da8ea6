// This file generated for the HL7 v2.7 API - message EAN_U09 as EQN^U09^EAN_U09

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7;
using HL7.DataTypes;
using HL7.Segments;
using HL7.Structures;

namespace HL7.Messages
{

	/// <summary>
	/// This implements the version 2.7 as it applies to EQN^U09^EAN_U09
	/// <para>The following message types are identical in format to this one:</para>
	/// <para>&#8226; ECR_U09</para>
	/// <para>&#8226; EAR_U09</para>
	/// <para>&#8226; ESR_U09</para>
	/// <para>&#8226; ECN_U09</para>
	/// </summary>
	public class EAN_U09_Message:Message
	{		
		#region fields
		
		SFT_Segment[] _softwareSegment;
		/// <summary>
		/// Only one UAC is allowed here; a second UAC in the input is not consumed and stops
		/// further parsing.
		/// </summary>
		UAC_Segment _userAuthenticationCredential;
		EQU_Segment _equipmentDetail;
		ROL_Segment _roleDetail;
		/// <summary>
		/// Each element is one notification group; a new group starts whenever StartOfStructure
		/// recognises its opening tag.
		/// </summary>
		EAN_U09_NOTIFICATION_Structure[] _notification;
		#endregion
		
		#region properties
		
		public SFT_Segment[] softwareSegment
		{
			get { return this._softwareSegment; }
			set { this._softwareSegment = value; }
		}

		public UAC_Segment userAuthenticationCredential
		{
			get { return this._userAuthenticationCredential; }
			set { this._userAuthenticationCredential = value; }
		}

		public EQU_Segment equipmentDetail
		{
			get { return this._equipmentDetail; }
			set { this._equipmentDetail = value; }
		}

		public ROL_Segment roleDetail
		{
			get { return this._roleDetail; }
			set { this._roleDetail = value; }
		}

		public EAN_U09_NOTIFICATION_Structure[] notification
		{
			get { return this._notification; }
			set { this._notification = value; }
		}
		#endregion
		
		/// <summary>
		/// Default constructor
		/// </summary>
		public EAN_U09_Message()
                    : base()
		{
			
		}
		
		/// <summary>
		/// Overloaded constructor which takes a string
		/// and breaks it into a string array where \r occurs
		/// position zero in the array is used to parse the
		/// remaining parts of the message
		/// </summary>
		/// <param name="message"> string containing message</param>
                public EAN_U09_Message(string message)
                    : base()
		{
			this.MessageParser(message.Split('\r', '\n'));
		}
		
		/// <summary>
		/// Overloaded constructor which takes an array and
		/// parses the data into the member variables
		/// </summary>
		/// <param name="message"> array containing message, index</param>
                public EAN_U09_Message(string[] message)
                    : base()
		{
			this.MessageParser(message);
		}
		
		/// <summary>
		/// Parses the message from an array into a class for this structure
		/// </summary>
		/// <param name="segments">you need to split the string on carriage return
		/// before calling this method</param>
		/// <param name="fieldSeperator">Used to parse segments to fields</param>
		/// <param name="encodingChars">Used to parse fields into components</param>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int x = 1;
			// Segment 0 is MSH; a header-only message gets an empty name here.
			string s = x < segments.Length ? segments[x].Substring(0, 3) : "";
			
			List<SFT_Segment> softwareSegmentList = new List<SFT_Segment>();			
			List<EAN_U09_NOTIFICATION_Structure> notificationList = new List<EAN_U09_NOTIFICATION_Structure>();			
			while (s == "SFT")
			{
				softwareSegmentList.Add(new SFT_Segment(segments[x++], fieldSeperator, encodingChars));
				s = x < segments.Length ? segments[x].Substring(0, 3) : "";
			}
			// The optional single segments must appear in this order: SFT run, UAC, EQU,
			// notifications, ROL. A segment out of order is silently left unparsed.
			if (s == "UAC")
			{
				this.userAuthenticationCredential = new UAC_Segment(segments[x++], fieldSeperator, encodingChars);
				s = x < segments.Length ? segments[x].Substring(0, 3) : "";
			}
			if (s == "EQU")
			{
				this.equipmentDetail = new EQU_Segment(segments[x++], fieldSeperator, encodingChars);
				s = x < segments.Length ? segments[x].Substring(0, 3) : "";
			}
			if (EAN_U09_NOTIFICATION_Structure.Contains(s))
			{
			List<string> notificationSegments = new List<string>();
				while (EAN_U09_NOTIFICATION_Structure.Contains(s))
			{
				    // A start tag closes the group collected so far. For the tag sequence A B A C,
				    // where A starts a group, this gives two structures: A B and A C.
				    if(EAN_U09_NOTIFICATION_Structure.StartOfStructure(s) && notificationSegments.Count > 0)
				    {
				        notificationList.Add(new EAN_U09_NOTIFICATION_Structure(notificationSegments.ToArray(), fieldSeperator, encodingChars));
				        notificationSegments = new List<string>();
                    }
					// The first segment is added unconditionally, so a group can begin with a
					// segment that is not a start tag when it directly follows EQU.
					notificationSegments.Add(segments[x++]);
				    if(x < segments.Length)
				    {
					    s = segments[x].Substring(0, 3);
                    }
                    else
                    {
                        s = "";
                        break;
                    }
                }
				// The last group, which has no following start tag, is flushed here; because this
				// runs only inside the outer if, the list is never given an empty group.
				notificationList.Add(new EAN_U09_NOTIFICATION_Structure(notificationSegments.ToArray(), fieldSeperator, encodingChars));
			}
			// ROL is only reached after the notifications, so a ROL that the notification
			// structure itself claims is taken into the last notification instead.
			if (s == "ROL")
			{
				this.roleDetail = new ROL_Segment(segments[x++], fieldSeperator, encodingChars);
				s = x < segments.Length ? segments[x].Substring(0, 3) : "";
			}

			this.softwareSegment = softwareSegmentList.ToArray();
			this.notification = notificationList.ToArray();
		}

		/// <summary>
		/// Returns a string with all data seperated into the appropriate
		/// segments, fields and components
		/// </summary>
		/// <returns></returns>
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder output = new StringBuilder();
			StringBuilder segmentText = new StringBuilder();
			char segmentSeparator = '\r';
			if(this.softwareSegment != null && this.softwareSegment.Count() != 0)
			{
				foreach(SFT_Segment s in this.softwareSegment)
				{
					segmentText.Append(segmentSeparator);
					segmentText.Append(s.ToString(fieldSeperator, encodingChars));
				}
				output.Append(segmentText);
				segmentText = new StringBuilder();
			}
			if(this.userAuthenticationCredential != null)
			{
				// Single segments get their CR here, while structures below are appended bare and
				// must supply their own CRs.
				output.Append(segmentSeparator + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
			}
			if(this.equipmentDetail != null)
			{
				output.Append(segmentSeparator + this.equipmentDetail.ToString(fieldSeperator, encodingChars));
			}
			if(this.notification != null && this.notification.Count() != 0)
			{
				foreach(EAN_U09_NOTIFICATION_Structure s in this.notification)
				{
					// No separator goes between notifications; each structure's ToString has to
					// begin its segments with CR for the output to stay well-formed.
					segmentText.Append(s.ToString(fieldSeperator, encodingChars));
				}
				output.Append(segmentText);
				segmentText = new StringBuilder();
			}
			if(this.roleDetail != null)
			{
				output.Append(segmentSeparator + this.roleDetail.ToString(fieldSeperator, encodingChars));
			}
			return output.ToString();
		}
		
		/// <summary>
		/// Creates a basic ACK Message
		/// </summary>
		/// <returns></returns>
		protected override ACK_Message BuildACK()
		{
			ACK_Message ack = new ACK_Message();
			MSH_Segment returnSegment =  new MSH_Segment(this.messageHeader.originalSegmentText);
			
			MSH_Segment msh = new MSH_Segment();
			MSA_Segment msa = new MSA_Segment();
						
			msh.fieldSeparator = returnSegment.fieldSeparator;
			msh.encodingCharacters = returnSegment.encodingCharacters;
			msh.sendingApplication = returnSegment.receivingApplication;
			msh.receivingApplication = returnSegment.sendingApplication;
			msh.sendingFacility = returnSegment.receivingFacility;
			msh.receivingFacility = returnSegment.sendingFacility;
			// The timestamp uses local time with no offset, and second precision.
			msh.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
			msh.messageType = returnSegment.messageType;
			msh.messageType.messageCode = new ID_DataType("ACK", false);
			msh.messageType.messageStructure = new ID_DataType("ACK", false);
			msh.messageType.originalDataTypeText = "";
			msh.messageControlId = returnSegment.messageControlId;
			msh.processingId = returnSegment.processingId;
			// The version is hard-coded to 2.7 whatever the incoming message declared.
			msh.versionId = new VID_DataType("2.7", false);
			
			msa.acknowledgmentCode = new ID_DataType("AA", false);
			msa.messageControlId = returnSegment.messageControlId;
			
			ack.messageHeader = msh;
			ack.messageAcknowledgment = msa;
			return ack;
		}
	}
}
