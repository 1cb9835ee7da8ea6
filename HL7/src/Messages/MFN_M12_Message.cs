/*
 * Reads and writes the body of an MFN_M12 message and builds the reply to it. Parser walks the
 * segments after MSH once, in a fixed order: a run of SFT segments, at most one UAC, at most one
 * MFI, and then a run of segments that the MF_OBS_ATTRIBUTES structure accepts. That last run is
 * cut into one structure each time a start segment appears. MessageToString writes the parts back
 * in the same order. BuildACK builds the reply from the stored original header text without
 * reading the body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using HL7.DataTypes;
using HL7.Segments;
using HL7.Structures;

namespace HL7.Messages
{

	public class MFN_M12_Message : Message
	{

		#region Segments and Structures
		/// <summary>
		/// Every Parser run sets the array properties, so they are empty when nothing matched. The
		/// single-segment properties stay null when that segment is absent.
		/// </summary>
		public HL7.Segments.SFT_Segment[] software { get; set; }
		/// <summary>
		/// Only one UAC is read. A second UAC in a row is not taken here and goes on to the MFI
		/// check.
		/// </summary>
		public HL7.Segments.UAC_Segment userAuthenticationCredential { get; set; }
		public HL7.Segments.MFI_Segment masterFileIdentification { get; set; }
		public HL7.Structures.MFN_M12_MF_OBS_ATTRIBUTES_Structure[] mfObsAttributes { get; set; }
		#endregion

		// Constructors
		public MFN_M12_Message() { }
		public MFN_M12_Message(string message)
		{
			// Splitting on both CR and LF leaves an empty entry between CRLF pairs, which
			// MessageParser drops before Substring(0, 3) is reached.
			MessageParser(message.Split(new char[] { '\r', '\n' }));
		}
		public MFN_M12_Message(string[] message)
		{
			MessageParser(message);
		}

		// Parser
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// Index 0 holds MSH, so parsing starts at 1. A message made only of a header reads
			// nothing.
			int i = 1;
			// The name is the first three characters, so each segment must be at least three
			// characters long.
			string segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";

			List<HL7.Segments.SFT_Segment> software_list = new List<HL7.Segments.SFT_Segment>();
			List<HL7.Structures.MFN_M12_MF_OBS_ATTRIBUTES_Structure> mfObsAttributes_list = new List<HL7.Structures.MFN_M12_MF_OBS_ATTRIBUTES_Structure>();

			// MFN_M12 SFT
			while (segmentName == "SFT")
			{
				software_list.Add(new HL7.Segments.SFT_Segment(segments[i++], fieldSeperator, encodingChars));
				segmentName = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}

			// MFN_M12 UAC
			if (segmentName == "UAC")
			{
				userAuthenticationCredential = new HL7.Segments.UAC_Segment(segments[i++], fieldSeperator, encodingChars);
				segmentName = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}

			// MFN_M12 MFI
			if (segmentName == "MFI")
			{
				masterFileIdentification = new HL7.Segments.MFI_Segment(segments[i++], fieldSeperator, encodingChars);
				segmentName = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}

			// MFN_M12 MF_OBS_ATTRIBUTES
			if (HL7.Structures.MFN_M12_MF_OBS_ATTRIBUTES_Structure.Contains(segmentName))
			{
				List<string> ss = new List<string>();
				// Segments collect in ss while Contains accepts the name. When StartOfStructure
				// accepts a name and ss already holds segments, ss is closed as one structure and
				// a new one is begun. For example, if StartOfStructure accepts only X, the run X Y
				// X Z gives two structures, [X Y] and [X Z].
				while (HL7.Structures.MFN_M12_MF_OBS_ATTRIBUTES_Structure.Contains(segmentName))
				{
					// The ss.Count check stops the first start segment from closing an empty
					// structure.
					if (HL7.Structures.MFN_M12_MF_OBS_ATTRIBUTES_Structure.StartOfStructure(segmentName) && ss.Count > 0) { mfObsAttributes_list.Add(new HL7.Structures.MFN_M12_MF_OBS_ATTRIBUTES_Structure(ss.ToArray(), fieldSeperator, encodingChars)); ss = new List<string>(); }
					ss.Add(segments[i++]);
					// At the end of the array the name is cleared and the loop is left, so the
					// index never passes the last segment.
					if (i < segments.Length) segmentName = segments[i].Substring(0, 3);
					else { segmentName = ""; break; } // end of message
				}
				// The last open group is added after the loop because no further start segment
				// closes it. The outer if guarantees that ss holds at least one segment here.
				mfObsAttributes_list.Add(new HL7.Structures.MFN_M12_MF_OBS_ATTRIBUTES_Structure(ss.ToArray(), fieldSeperator, encodingChars));
			}

			software = software_list.ToArray();
			mfObsAttributes = mfObsAttributes_list.ToArray();

		}

		// MessageToString
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder message = new StringBuilder();
			StringBuilder sb = new StringBuilder();

			char cr = HL7Constants.SEGMENT_TERMINATOR_CR; // <CR>

			if (software != null && software.Count() != 0)
			{
				// Each segment is written after a CR, so the body starts with a CR and ends
				// without one.
				foreach (HL7.Segments.SFT_Segment segment in software) { sb.Append(cr); sb.Append(segment.ToString(fieldSeperator, encodingChars)); }
				message.Append(sb);
				// sb is replaced once it is copied, so the structure group below does not repeat
				// these segments.
				sb = new StringBuilder();
			}

			if (userAuthenticationCredential != null) { message.Append(cr + userAuthenticationCredential.ToString(fieldSeperator, encodingChars)); }

			if (masterFileIdentification != null) { message.Append(cr + masterFileIdentification.ToString(fieldSeperator, encodingChars)); }

			if (mfObsAttributes != null && mfObsAttributes.Count() != 0)
			{
				// No CR is added before a structure; each one is appended as its own ToString
				// renders it.
				foreach (HL7.Structures.MFN_M12_MF_OBS_ATTRIBUTES_Structure structure in mfObsAttributes) { sb.Append(structure.ToString(fieldSeperator, encodingChars)); }
				message.Append(sb);
				sb = new StringBuilder();
			}

			return message.ToString();
		}

		// BuildACK
		protected override HL7.Messages.ACK_Message BuildACK()
		{
			ACK_Message message = new ACK_Message();
			// Reparsing the stored header text gives a separate MSH object to read from. The reply
			// reuses its message type and overwrites the code and structure with ACK.
			HL7.Segments.MSH_Segment header = new MSH_Segment(this.messageHeader.originalSegmentText);
			HL7.Segments.MSH_Segment hmsh = new MSH_Segment();
			HL7.Segments.MSA_Segment msa = new MSA_Segment();

			hmsh.fieldSeparator = header.fieldSeparator;
			hmsh.encodingCharacters = header.encodingCharacters;
			// Application and facility are swapped, sending for receiving, so the reply is
			// addressed back to the sender.
			hmsh.sendingApplication = header.receivingApplication;
			hmsh.receivingApplication = header.sendingApplication;
			hmsh.sendingFacility = header.receivingFacility;
			hmsh.receivingFacility = header.sendingFacility;
			// Local clock time to the second, with no separators.
			hmsh.dateTimeOfMessage = new HL7.DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
			hmsh.messageType = header.messageType;
			hmsh.messageType.messageCode = new HL7.DataTypes.ID_DataType("ACK", false);
			hmsh.messageType.messageStructure = new HL7.DataTypes.ID_DataType("ACK", false);
			hmsh.messageType.originalDataTypeText = "";
			// The same control ID goes into both MSH and MSA, which ties the reply to this
			// message.
			hmsh.messageControlId = header.messageControlId;
			hmsh.processingId = header.processingId;
			// The version is fixed rather than copied from the received header.
			hmsh.versionId = new HL7.DataTypes.VID_DataType("2.7", false);

			// The code is set with no check of the body's content.
			msa.acknowledgmentCode = new HL7.DataTypes.ID_DataType("AA", false);
			msa.messageControlId = header.messageControlId;

			message.messageHeader = hmsh;
			message.messageAcknowledgment = msa;

			return message;

		}

	}

}
