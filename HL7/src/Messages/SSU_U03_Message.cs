/*
 * Parses the segments that follow the message header into software, credential, equipment,
 * specimen-container and role parts. It writes them back in that same order and builds an
 * acknowledgement reply. Parser walks the segment array once with a single cursor, so each part is
 * recognized only in its fixed position after the parts before it. MessageToString puts a carriage
 * return before each stand-alone segment. BuildACK derives the reply header from the stored text
 * of the original header.
 */
using HL7.DataTypes;
using HL7.Segments;
using HL7.Structures;
using HL7.Tables;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Messages
{
	public class SSU_U03_Message : Message
	{
		#region Properties
		public SFT_Segment[] softwareSegment { get; set; }
		public UAC_Segment userAuthenticationCredential { get; set; }
		public EQU_Segment equipmentDetail { get; set; }
		public ROL_Segment roleDetail { get; set; }
		public SSU_U03_SPECIMEN_CONTAINER_Structure[] specimenContainer { get; set; }
		#endregion Properties

		#region Constructors
		public SSU_U03_Message() : base()
		{ }
		public SSU_U03_Message(String message)
		{
			// The text is split on either '\r' or '\n', so lines ended by either character are
			// separated.
			MessageParser(message.Split(new Char[] { '\r', '\n' }));
		}
		public SSU_U03_Message(String[] message)
		{
			MessageParser(message);
		}
		#endregion Constructors

		#region Methods
		/// <summary>
		/// Index 0 holds the header segment, which is handled elsewhere, so reading starts at 1.
		/// </summary>
		protected override void Parser(String[] segments, Char fieldSeperator, Char[] encodingChars)
		{
			// idx is the only cursor. segname always holds the first three characters of
			// segments[idx], or "" once idx is past the end, so the checks below never match
			// beyond the input.
			Int32 idx = 1;
			String segname = idx < segments.Length ? segments[idx].Substring(0, 3) : "";
			List<SFT_Segment> softwareSegmentList = new List<SFT_Segment>();
			List<SSU_U03_SPECIMEN_CONTAINER_Structure> specimenContainerList = new List<SSU_U03_SPECIMEN_CONTAINER_Structure>();
			// Any number of SFT segments in a row is taken, including none.
			while (segname == "SFT")
			{
				softwareSegmentList.Add(new SFT_Segment(segments[idx++], fieldSeperator, encodingChars));
				segname = (idx < segments.Length ? segments[idx].Substring(0, 3) : "");
			}
			// UAC and EQU are each taken at most once. When the name does not match, idx stays
			// where it is and the next check sees the same segment.
			if (segname == "UAC")
			{
				userAuthenticationCredential = new UAC_Segment(segments[idx++], fieldSeperator, encodingChars);
				segname = (idx < segments.Length ? segments[idx].Substring(0, 3) : "");
			}
			if (segname == "EQU")
			{
				equipmentDetail = new EQU_Segment(segments[idx++], fieldSeperator, encodingChars);
				segname = (idx < segments.Length ? segments[idx].Substring(0, 3) : "");
			}
			// Consecutive segments that belong to the container structure are collected into
			// groups, and a segment that starts the structure closes the group collected so far.
			// Example: names A, B, A, where A starts the structure and B belongs to it, give two
			// groups, [A, B] and [A].
			if (SSU_U03_SPECIMEN_CONTAINER_Structure.Contains(segname))
			{
				List<String> specimenContainerSegList = new List<String>();
				while (SSU_U03_SPECIMEN_CONTAINER_Structure.Contains(segname))
				{
					// The Count > 0 test keeps the first start segment from closing a group that
					// is still empty.
					if (SSU_U03_SPECIMEN_CONTAINER_Structure.StartOfStructure(segname) && specimenContainerSegList.Count > 0)
					{
						specimenContainerList.Add(new SSU_U03_SPECIMEN_CONTAINER_Structure(specimenContainerSegList.ToArray(), fieldSeperator, encodingChars));
						specimenContainerSegList = new List<String>();
					}
					specimenContainerSegList.Add(segments[idx++]);
					// At the end of input, segname becomes "" and the loop exits, and the group in
					// progress is still added below.
					if (idx < segments.Length) segname = segments[idx].Substring(0, 3);
					else
					{
						segname = "";
						break;
					}
				}
				// Inside the loop a group is added only when a new start segment arrives, so the
				// last group is added here.
				specimenContainerList.Add(new SSU_U03_SPECIMEN_CONTAINER_Structure(specimenContainerSegList.ToArray(), fieldSeperator, encodingChars));
			}
			// ROL is read only after the container groups. Segments left after this point are not
			// read.
			if (segname == "ROL")
			{
				roleDetail = new ROL_Segment(segments[idx++], fieldSeperator, encodingChars);
				segname = (idx < segments.Length ? segments[idx].Substring(0, 3) : "");
			}
			// Both arrays are always assigned, empty when nothing matched. UAC, EQU and ROL keep
			// their previous value when their segment is absent.
			this.softwareSegment = softwareSegmentList.ToArray();
			this.specimenContainer = specimenContainerList.ToArray();
		}
		protected override String MessageToString(Char fieldSeperator, Char[] encodingChars)
		{
			StringBuilder completeMessage = new StringBuilder();
			StringBuilder bldStr = new StringBuilder();
			// Each stand-alone segment gets '\r' in front of it. This method does not write the
			// header.
			Char CurrentSegmentFormat = '\r';
			if (softwareSegment != null)
			{
				if (softwareSegment.Count() > 0)
				{
					foreach (SFT_Segment softwareSegmentItem in softwareSegment)
					{
						bldStr.Append(CurrentSegmentFormat);
						bldStr.Append(softwareSegmentItem.ToString(fieldSeperator, encodingChars));
					}
					completeMessage.Append(bldStr);
					bldStr = new StringBuilder();
				}
			}
			if (userAuthenticationCredential != null)
			{
				completeMessage.Append(CurrentSegmentFormat + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
			}
			if (equipmentDetail != null)
			{
				completeMessage.Append(CurrentSegmentFormat + equipmentDetail.ToString(fieldSeperator, encodingChars));
			}
			if (specimenContainer != null)
			{
				if (specimenContainer.Count() > 0)
				{
					foreach (SSU_U03_SPECIMEN_CONTAINER_Structure specimenContainerItem in specimenContainer)
					{
						// Container items are appended as their ToString returns them, with no
						// '\r' added here.
						bldStr.Append(specimenContainerItem.ToString(fieldSeperator, encodingChars));
					}
					completeMessage.Append(bldStr);
					bldStr = new StringBuilder();
				}
			}
			if (roleDetail != null)
			{
				completeMessage.Append(CurrentSegmentFormat + roleDetail.ToString(fieldSeperator, encodingChars));
			}
			return completeMessage.ToString();
		}
		protected override ACK_Message BuildACK()
		{
			ACK_Message ackMessage = new ACK_Message();
			// A fresh header is parsed from the stored original text, and the reply copies or
			// swaps its fields.
			MSH_Segment sourceMSH = new MSH_Segment(messageHeader.originalSegmentText);
			MSH_Segment responseMSH = new MSH_Segment();
			MSA_Segment responseMSA = new MSA_Segment();
			responseMSH.fieldSeparator = sourceMSH.fieldSeparator;
			responseMSH.encodingCharacters = sourceMSH.encodingCharacters;
			// Application and facility are swapped between sender and receiver, so the reply is
			// addressed back to the source.
			responseMSH.sendingApplication = sourceMSH.receivingApplication;
			responseMSH.receivingApplication = sourceMSH.sendingApplication;
			responseMSH.sendingFacility = sourceMSH.receivingFacility;
			responseMSH.receivingFacility = sourceMSH.sendingFacility;
			// The reply timestamp is local time at second precision, formatted as yyyyMMddHHmmss.
			responseMSH.dateTimeOfMessage = new DTM_DataType(System.DateTime.Now.ToString("yyyyMMddHHmmss"));
			responseMSH.messageType = sourceMSH.messageType;
			// The type is taken from the source, then its code and structure are both set to ACK
			// and its original text is emptied.
			responseMSH.messageType.messageCode = new ID_DataType("ACK");
			responseMSH.messageType.messageStructure = new ID_DataType("ACK");
			responseMSH.messageType.originalDataTypeText = "";
			// The source control id is reused in both the reply header and the MSA, so the
			// acknowledgement can be matched to the message.
			responseMSH.messageControlId = sourceMSH.messageControlId;
			responseMSH.processingId = sourceMSH.processingId;
			// The version is fixed at "2.7" and the code is always "AA", whatever the message
			// contained.
			responseMSH.versionId = new VID_DataType("2.7");
			responseMSA.acknowledgmentCode = new ID_DataType("AA");
			responseMSA.messageControlId = sourceMSH.messageControlId;
			ackMessage.messageHeader = responseMSH;
			ackMessage.messageAcknowledgment = responseMSA;
			return ackMessage;
		}
		#endregion Methods
	}
}
