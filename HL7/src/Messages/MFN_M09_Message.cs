/*
 * Converts the body of a categorical test/observation master file notification between an array of
 * segment strings and typed properties, and builds its acknowledgment. Parser takes, in order, any
 * run of SFT segments, an optional UAC and an optional MFI, then splits the following segments
 * into MF_TEST_CATEGORICAL groups. MessageToString emits the set properties in the same sequence.
 * BuildACK makes a reply by swapping addressing fields of the stored header. A message can be
 * parsed from text or raw segment strings, or built empty and filled through the get/set
 * properties.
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
	/// Master File Notification - Test/Observation (Categorical)
	///</summary>
	public class MFN_M09_Message : Message
	{
		/// <summary>
		/// Stays null after the parameterless constructor; Parser always assigns an array, possibly
		/// of length zero.
		/// </summary>
		private SFT_Segment[] _SFT_segments;
		private UAC_Segment _UAC_segment;
		private MFI_Segment _MFI_segment;
		/// <summary>
		/// Holds one entry per group found; Parser assigns an empty array when no group code
		/// follows MFI.
		/// </summary>
		private MFN_M09_MF_TEST_CATEGORICAL_Structure[] _MFN_M09_MF_TEST_CATEGORICAL_structures;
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
		/// Zero to many MF_TEST_CATEGORICAL Loop
		///</summary>
		public MFN_M09_MF_TEST_CATEGORICAL_Structure[] mfTestCategorical
		{
			get
			{
				return _MFN_M09_MF_TEST_CATEGORICAL_structures;
			}
			set
			{
			_MFN_M09_MF_TEST_CATEGORICAL_structures = value;
			}
		}
		/// <summary>
		/// Initialize a MFN_M09_Message object
		///</summary>
		public MFN_M09_Message()
		{
		}
		/// <summary>
		/// Initialize a MFN_M09_Message object and parse the message
		///</summary>
		public MFN_M09_Message(string message)
		{
			// Either line-break character ends a segment, so text using CR, LF or both is cut into
			// segment strings before parsing.
			MessageParser(message.Split('\r', '\n'));
		}
		/// <summary>
		/// Initialize a MFN_M09_Message object and parse the message
		///</summary>
		public MFN_M09_Message(string[] message)
		{
			MessageParser(message);
		}
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int index = 1;
			// Index 0 is never read here; each later segment must be at least three characters
			// long, since Substring(0, 3) throws on shorter text, and running out of segments
			// gives "".
			string segmentCode = index < segments.Length ? segments[index].Substring(0, 3) : "";
			List<SFT_Segment> SFT_list = new List<SFT_Segment>();
			List<MFN_M09_MF_TEST_CATEGORICAL_Structure> MF_TEST_CATEGORICAL_list = new List<MFN_M09_MF_TEST_CATEGORICAL_Structure>();
			while (segmentCode == "SFT")
			{
				SFT_list.Add(new SFT_Segment(segments[index++], fieldSeperator, encodingChars));
				segmentCode = (index < segments.Length ? segments[index].Substring(0, 3) : "");
			}
			// UAC and MFI are each taken at most once; if a second one follows, it fails every
			// remaining test, and parsing ends there.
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
			if (MFN_M09_MF_TEST_CATEGORICAL_Structure.Contains(segmentCode))
			{
				List<string> segmentList = new List<string>();
				while (MFN_M09_MF_TEST_CATEGORICAL_Structure.Contains(segmentCode))
				{
					// Flushing only when the list is non-empty means the first start code begins
					// the first group instead of emitting an empty structure; member codes that
					// come before any start code join the first group.
					if (MFN_M09_MF_TEST_CATEGORICAL_Structure.StartOfStructure(segmentCode) && segmentList.Count > 0)
					{
						MF_TEST_CATEGORICAL_list.Add(new MFN_M09_MF_TEST_CATEGORICAL_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
						segmentList = new List<string>();
					}
					segmentList.Add(segments[index++]);
					if (index < segments.Length)
						segmentCode = segments[index].Substring(0, 3);
					else
					{
						segmentCode = "";
						// Setting segmentCode to "" already makes the loop condition false; the
						// break just skips the pointless lookup past the end.
						break; //There are no more segments to process
					}
				}
				// Without this call the final group, which no later start code closes, would be
				// lost.
				MF_TEST_CATEGORICAL_list.Add(new MFN_M09_MF_TEST_CATEGORICAL_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
			}
			// Only these two collections are assigned unconditionally; the single-segment
			// properties are left untouched when their segment is missing.
			software = SFT_list.ToArray();
			mfTestCategorical = MF_TEST_CATEGORICAL_list.ToArray();
		}
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder message = new StringBuilder();
			StringBuilder segment = new StringBuilder();
			// Every segment gets the delimiter in front, so a body with any content starts with
			// '\r' and has no trailing one.
			char segmentDelimiter = '\r';
			if(software != null && software.Count() != 0)
			{
				foreach (SFT_Segment SFT in software)
				{
					segment.Append(segmentDelimiter);
					segment.Append(SFT.ToString(fieldSeperator, encodingChars));
				}
				message.Append(segment);
				// Starting a fresh builder stops the SFT text from being appended again together
				// with the group text.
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
			if (mfTestCategorical != null && mfTestCategorical.Count() != 0)
			{
				foreach (MFN_M09_MF_TEST_CATEGORICAL_Structure MF_TEST_CATEGORICAL in mfTestCategorical)
				{
					// Group text is appended as returned, with no '\r' added here, so the
					// structure's ToString must supply any separators.
					segment.Append(MF_TEST_CATEGORICAL.ToString(fieldSeperator, encodingChars));
				}
				message.Append(segment);
				segment = new StringBuilder();
			}
			return message.ToString();
		}
		protected override ACK_Message BuildACK()
		{
			ACK_Message ACK = new ACK_Message();
			// Parsed afresh from messageHeader.originalSegmentText, so the reply is built from a
			// separate MSH_Segment rather than messageHeader itself.
			MSH_Segment header = new MSH_Segment(messageHeader.originalSegmentText);
			MSH_Segment newHeader = new MSH_Segment();
			MSA_Segment acknowledgment = new MSA_Segment();
			newHeader.fieldSeparator = header.fieldSeparator;
			newHeader.encodingCharacters = header.encodingCharacters;
			// Sender and receiver fields trade places so the acknowledgment goes back to where the
			// message came from.
			newHeader.sendingApplication = header.receivingApplication;
			newHeader.receivingApplication = header.sendingApplication;
			newHeader.sendingFacility = header.receivingFacility;
			newHeader.receivingFacility = header.sendingFacility;
			// Local clock time as a 14-digit year-to-second stamp.
			newHeader.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
			newHeader.messageType = header.messageType;
			newHeader.messageType.messageCode = new ID_DataType("ACK");
			newHeader.messageType.messageStructure = new ID_DataType("ACK");
			newHeader.messageType.originalDataTypeText = "";
			// The incoming control id is copied into both the new header and the MSA, and the
			// acknowledgment code is always AA with version 2.7.
			newHeader.messageControlId = header.messageControlId;
			newHeader.processingId = header.processingId;
			newHeader.versionId = new VID_DataType("2.7");
			acknowledgment.acknowledgmentCode = new ID_DataType("AA");
			acknowledgment.messageControlId = header.messageControlId;
			ACK.messageHeader = newHeader;
			ACK.messageAcknowledgment = acknowledgment;
			return ACK;
		}
	}
}
