/*
 * Converts the body of a staff-practitioner master file notification between an array of segment
 * strings and typed properties, and builds its acknowledgment. Parser reads the segments in a
 * fixed order: repeating SFT, optional UAC, optional MFI, then repeating MF_STAFF groups. It moves
 * one shared index forward and re-reads the three-letter code after each step. MessageToString
 * writes whichever properties are set, in that same order, and BuildACK derives a reply from the
 * stored header. The properties are plain get/set wrappers, so a message can also be filled by
 * hand and then serialized.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using HL7.Segments;
using HL7.Structures;
using HL7.DataTypes;
using HL7.Attributes;

namespace HL7.Messages
{

	/// <summary>
	/// Master File Notification - Staff Practitioner
	///</summary>
	public class MFN_M02_Message : Message
	{
		/// <summary>
		/// Null until Parser runs or a caller assigns it; after Parser it is always an array, which
		/// is empty when no SFT segment was found.
		/// </summary>
		private SFT_Segment[] _SFT_segments;
		private UAC_Segment _UAC_segment;
		private MFI_Segment _MFI_segment;
		private MFN_M02_MF_STAFF_Structure[] _MFN_M02_MF_STAFF_structures;
		/// <summary>
		/// Zero or more software
		///</summary>
		public SFT_Segment[] software
		{
			get
			{
				return _SFT_segments;
			}
			set
			{
			_SFT_segments = value;
			}
		}
		/// <summary>
		/// One user authentication credential
		///</summary>
		public UAC_Segment userAuthenticationCredential
		{
			get
			{
				return _UAC_segment;
			}
			set
			{
			_UAC_segment = value;
			}
		}
		/// <summary>
		/// One master file identification
		///</summary>
		public MFI_Segment masterFileIdentification
		{
			get
			{
				return _MFI_segment;
			}
			set
			{
			_MFI_segment = value;
			}
		}
		/// <summary>
		/// Zero to many MF_STAFF Loop
		///</summary>
		public MFN_M02_MF_STAFF_Structure[] mfStaff
		{
			get
			{
				return _MFN_M02_MF_STAFF_structures;
			}
			set
			{
			_MFN_M02_MF_STAFF_structures = value;
			}
		}
		/// <summary>
		/// Initialize a MFN_M02_Message object
		///</summary>
		public MFN_M02_Message()
		{
		}
		/// <summary>
		/// Initialize a MFN_M02_Message object and parse the message
		///</summary>
		public MFN_M02_Message(string message)
		{
			// Splits on either carriage return or line feed, and MessageParser receives each
			// resulting entry as one segment.
			MessageParser(message.Split('\r', '\n'));
		}
		/// <summary>
		/// Initialize a MFN_M02_Message object and parse the message
		///</summary>
		public MFN_M02_Message(string[] message)
		{
			MessageParser(message);
		}
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int index = 1;
			// The code is the first three characters of a segment, so every segment read from
			// index 1 on needs at least three characters or Substring throws; past the array's end
			// the code becomes "", which matches no branch.
			string segmentCode = index < segments.Length ? segments[index].Substring(0, 3) : "";
			List<SFT_Segment> SFT_list = new List<SFT_Segment>();
			List<MFN_M02_MF_STAFF_Structure> MF_STAFF_list = new List<MFN_M02_MF_STAFF_Structure>();
			while (segmentCode == "SFT")
			{
				SFT_list.Add(new SFT_Segment(segments[index++], fieldSeperator, encodingChars));
				segmentCode = (index < segments.Length ? segments[index].Substring(0, 3) : "");
			}
			// A segment out of the expected order, such as a UAC after MFI, fails every later
			// test, so it and all segments after it are left unread without any error.
			if (segmentCode == "UAC")
			{
				userAuthenticationCredential = new UAC_Segment(segments[index++], fieldSeperator, encodingChars);
				segmentCode = (index < segments.Length ? segments[index].Substring(0, 3) : "");
			}
			if (segmentCode == "MFI")
			{
				masterFileIdentification = new MFI_Segment(segments[index++], fieldSeperator, encodingChars);
				segmentCode = (index < segments.Length ? segments[index].Substring(0, 3) : "");
			}
			if (MFN_M02_MF_STAFF_Structure.Contains(segmentCode))
			{
				List<string> segmentList = new List<string>();
				while (MFN_M02_MF_STAFF_Structure.Contains(segmentCode))
				{
					// A group is closed only when a code opens a structure and the current group
					// already holds segments; for example start, member, start, member yields two
					// structures of two segments each.
					if (MFN_M02_MF_STAFF_Structure.StartOfStructure(segmentCode) && segmentList.Count > 0)
					{
						MF_STAFF_list.Add(new MFN_M02_MF_STAFF_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
						segmentList = new List<string>();
					}
					segmentList.Add(segments[index++]);
					if (index < segments.Length)
						segmentCode = segments[index].Substring(0, 3);
					else
					{
						segmentCode = "";
						break; //There are no more segments to process
					}
				}
				// Flushes the last open group; the enclosing if guarantees one segment was added,
				// so this never builds a structure from an empty list.
				MF_STAFF_list.Add(new MFN_M02_MF_STAFF_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
			}
			// Both arrays are always replaced here, even when empty, while UAC and MFI keep their
			// previous values when absent.
			software = SFT_list.ToArray();
			mfStaff = MF_STAFF_list.ToArray();
		}
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder message = new StringBuilder();
			StringBuilder segment = new StringBuilder();
			// Each segment below is prefixed with this delimiter rather than followed by it, so
			// non-empty output starts with '\r' and has no trailing one.
			char segmentDelimiter = '\r';
			if(software != null && software.Count() != 0)
			{
				foreach (SFT_Segment SFT in software)
				{
					segment.Append(segmentDelimiter);
					segment.Append(SFT.ToString(fieldSeperator, encodingChars));
				}
				message.Append(segment);
				// The builder is reset here; otherwise the SFT text would be appended a second
				// time along with the MF_STAFF text.
				segment = new StringBuilder();
			}
			if(userAuthenticationCredential != null)
			{
				message.Append(segmentDelimiter + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
			}
			if (masterFileIdentification != null)
			{
				message.Append(segmentDelimiter + masterFileIdentification.ToString(fieldSeperator, encodingChars));
			}
			if (mfStaff != null && mfStaff.Count() != 0)
			{
				foreach (MFN_M02_MF_STAFF_Structure MF_STAFF in mfStaff)
				{
					// No delimiter is added before a structure here, so any separators must come
					// from the structure's own ToString.
					segment.Append(MF_STAFF.ToString(fieldSeperator, encodingChars));
				}
				message.Append(segment);
				segment = new StringBuilder();
			}
			return message.ToString();
		}
		protected override ACK_Message BuildACK()
		{
			ACK_Message ACK = new ACK_Message();
			// Works on a new MSH_Segment parsed from the stored header's original text rather than
			// on messageHeader directly.
			MSH_Segment header = new MSH_Segment(messageHeader.originalSegmentText);
			MSH_Segment newHeader = new MSH_Segment();
			MSA_Segment acknowledgment = new MSA_Segment();
			newHeader.fieldSeparator = header.fieldSeparator;
			newHeader.encodingCharacters = header.encodingCharacters;
			// Sending and receiving application and facility are swapped, so the reply is
			// addressed back to the original sender.
			newHeader.sendingApplication = header.receivingApplication;
			newHeader.receivingApplication = header.sendingApplication;
			newHeader.sendingFacility = header.receivingFacility;
			newHeader.receivingFacility = header.sendingFacility;
			newHeader.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
			newHeader.messageType = header.messageType;
			// Both code and structure become ACK, and the type's stored original text is cleared.
			newHeader.messageType.messageCode = new ID_DataType("ACK");
			newHeader.messageType.messageStructure = new ID_DataType("ACK");
			newHeader.messageType.originalDataTypeText = "";
			newHeader.messageControlId = header.messageControlId;
			newHeader.processingId = header.processingId;
			// The version is fixed at 2.7 and the code at AA whatever the incoming message held;
			// the incoming control id is echoed in both MSH and MSA.
			newHeader.versionId = new VID_DataType("2.7");
			acknowledgment.acknowledgmentCode = new ID_DataType("AA");
			acknowledgment.messageControlId = header.messageControlId;
			ACK.messageHeader = newHeader;
			ACK.messageAcknowledgment = acknowledgment;
			return ACK;
		}
	}
}
