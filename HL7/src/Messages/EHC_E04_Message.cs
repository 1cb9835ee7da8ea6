// This file generated for the HL7 v2.7 API - message EHC_E04 as HSC^E04^EHC_E04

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
	/// This implements the version 2.7 as it applies to HSC^E04^EHC_E04
	/// <para>The following message types are identical in format to this one:</para>
	/// <para>&#8226; EHC_E02</para>
	/// <para>&#8226; EHC_E07</para>
	/// <para>&#8226; EHC_E08</para>
	/// <para>&#8226; EHC_E10</para>
	/// <para>&#8226; EHC_E13</para>
	/// <para>&#8226; EHC_E15</para>
	/// <para>&#8226; EHC_E20</para>
	/// <para>&#8226; EHC_E21</para>
	/// <para>&#8226; EHC_E22</para>
	/// <para>&#8226; EHC_E24</para>
	/// </summary>
	public class EHC_E04_Message:Message
	{		
		#region fields
		
		/// <summary>
		/// Holds every SFT segment in arrival order; after parsing this is always set, empty when
		/// none were found.
		/// </summary>
		SFT_Segment[] _software;
		/// <summary>
		/// Unlike EAN_U09, this message allows repeated UAC segments, so it is an array rather than
		/// a single segment.
		/// </summary>
		UAC_Segment[] _userAuthenticationCredential;
		/// <summary>
		/// Left null when no segment belonging to the structure follows the SFT and UAC runs.
		/// </summary>
		EHC_E04_REASSESSMENT_REQUEST_INFO_Structure _reassessmentRequestInfo;
		#endregion
		
		#region properties
		
		public SFT_Segment[] software
		{
			get { return this._software; }
			set { this._software = value; }
		}

		public UAC_Segment[] userAuthenticationCredential
		{
			get { return this._userAuthenticationCredential; }
			set { this._userAuthenticationCredential = value; }
		}

		public EHC_E04_REASSESSMENT_REQUEST_INFO_Structure reassessmentRequestInfo
		{
			get { return this._reassessmentRequestInfo; }
			set { this._reassessmentRequestInfo = value; }
		}
		#endregion
		
		/// <summary>
		/// Default constructor
		/// </summary>
		public EHC_E04_Message()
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
                public EHC_E04_Message(string message)
                    : base()
		{
			// Splitting on both CR and LF turns a CRLF pair into an empty entry; MessageParser
			// drops such entries before Substring(0, 3) in the parser is reached.
			this.MessageParser(message.Split('\r', '\n'));
		}
		
		/// <summary>
		/// Overloaded constructor which takes an array and
		/// parses the data into the member variables
		/// </summary>
		/// <param name="message"> array containing message, index</param>
                public EHC_E04_Message(string[] message)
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
			// Index 0 is the MSH header, which the base parser handles, so body parsing starts at
			// 1; a message with only a header reads no further segment.
			int x = 1;
			string s = x < segments.Length ? segments[x].Substring(0, 3) : "";
			
			List<SFT_Segment> softwareList = new List<SFT_Segment>();			
			List<UAC_Segment> userAuthenticationCredentialList = new List<UAC_Segment>();			
			while (s == "SFT")
			{
				// The post-increment consumes the segment; the next three-letter tag is read only
				// while entries remain, and "" ends every loop below.
				softwareList.Add(new SFT_Segment(segments[x++], fieldSeperator, encodingChars));
				s = x < segments.Length ? segments[x].Substring(0, 3) : "";
			}
			// Order matters: SFT must come before UAC, and a UAC appearing before an SFT ends the
			// SFT run, leaving later SFTs unparsed.
			while (s == "UAC")
			{
				userAuthenticationCredentialList.Add(new UAC_Segment(segments[x++], fieldSeperator, encodingChars));
				s = x < segments.Length ? segments[x].Substring(0, 3) : "";
			}
			if (EHC_E04_REASSESSMENT_REQUEST_INFO_Structure.Contains(s))
			{
			List<string> reassessmentRequestInfoSegments = new List<string>();
				// All consecutive segments the structure claims go into one group, so only a
				// single reassessment block is built.
				while (EHC_E04_REASSESSMENT_REQUEST_INFO_Structure.Contains(s))
			{
					reassessmentRequestInfoSegments.Add(segments[x++]);
				    if(x < segments.Length)
				    {
					    s = segments[x].Substring(0, 3);
                    }
                    else
                    {
                        s = "";
                        // The break is needed because s is reset to "", and re-testing Contains
                        // with an empty tag is avoided.
                        break;
                    }
                }
				this.reassessmentRequestInfo = new EHC_E04_REASSESSMENT_REQUEST_INFO_Structure(reassessmentRequestInfoSegments.ToArray(), fieldSeperator, encodingChars);
			}

			// Assigned after parsing so the arrays are never null once Parser has run, even with
			// zero segments.
			this.software = softwareList.ToArray();
			this.userAuthenticationCredential = userAuthenticationCredentialList.ToArray();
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
			// Each group is written as a leading CR plus segment text, so the output starts with a
			// CR and can be appended directly after the MSH text.
			if(this.software != null && this.software.Count() != 0)
			{
				foreach(SFT_Segment s in this.software)
				{
					segmentText.Append(segmentSeparator);
					segmentText.Append(s.ToString(fieldSeperator, encodingChars));
				}
				output.Append(segmentText);
				segmentText = new StringBuilder();
			}
			if(this.userAuthenticationCredential != null && this.userAuthenticationCredential.Count() != 0)
			{
				foreach(UAC_Segment s in this.userAuthenticationCredential)
				{
					segmentText.Append(segmentSeparator);
					segmentText.Append(s.ToString(fieldSeperator, encodingChars));
				}
				output.Append(segmentText);
				segmentText = new StringBuilder();
			}
			if(this.reassessmentRequestInfo != null)
			{
				// The structure's ToString is appended with no separator added here, so it must
				// supply its own leading CR for each segment.
				output.Append(this.reassessmentRequestInfo.ToString(fieldSeperator, encodingChars));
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
			// The header is re-parsed from its original text so the reply reads the values as
			// received rather than any later edits to messageHeader.
			MSH_Segment returnSegment =  new MSH_Segment(this.messageHeader.originalSegmentText);
			
			MSH_Segment msh = new MSH_Segment();
			MSA_Segment msa = new MSA_Segment();
						
			msh.fieldSeparator = returnSegment.fieldSeparator;
			msh.encodingCharacters = returnSegment.encodingCharacters;
			// Sending and receiving application and facility are swapped so the reply goes back to
			// the original sender.
			msh.sendingApplication = returnSegment.receivingApplication;
			msh.receivingApplication = returnSegment.sendingApplication;
			msh.sendingFacility = returnSegment.receivingFacility;
			msh.receivingFacility = returnSegment.sendingFacility;
			msh.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
			msh.messageType = returnSegment.messageType;
			// messageType is taken from the parsed copy and then overwritten, so both code and
			// structure become ACK while the event part is kept.
			msh.messageType.messageCode = new ID_DataType("ACK", false);
			msh.messageType.messageStructure = new ID_DataType("ACK", false);
			msh.messageType.originalDataTypeText = "";
			// The same control ID goes in MSH and MSA so the sender can match this acknowledgement
			// to its message.
			msh.messageControlId = returnSegment.messageControlId;
			msh.processingId = returnSegment.processingId;
			msh.versionId = new VID_DataType("2.7", false);
			
			// AA is always sent; this basic reply never reports an error or rejection.
			msa.acknowledgmentCode = new ID_DataType("AA", false);
			msa.messageControlId = returnSegment.messageControlId;
			
			ack.messageHeader = msh;
			ack.messageAcknowledgment = msa;
			return ack;
		}
	}
}
