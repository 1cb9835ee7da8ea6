/*
 * Converts an observation message body between segment strings and typed properties, and builds
 * its acknowledgment. Parser reads, in order, repeating SFT segments, an optional UAC, repeating
 * NTE header notes, and then one PATIENT structure made from every consecutive segment that
 * structure accepts. MessageToString writes the set properties back in that order. BuildACK
 * answers from the stored header. Parsing and serialization share the same order, so a segment in
 * any other position is not read.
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
	/// Observation Message
	///</summary>
	public class OML_O33_Message : Message
	{
		/// <summary>
		/// Null until Parser or a caller sets it; Parser always stores an array, empty if there
		/// were no SFT segments.
		/// </summary>
		private SFT_Segment[] _SFT_segments;
		private UAC_Segment _UAC_segment;
		private NTE_Segment[] _NTE_segments;
		/// <summary>
		/// A single structure, not an array: Parser leaves it null when no segment that PATIENT
		/// accepts follows the notes.
		/// </summary>
		private OML_O33_PATIENT_Structure _OML_O33_PATIENT_structure;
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
		/// Zero or more notes and comments
		///</summary>
		public NTE_Segment[] notesAndCommentsForHeader
		{
			get
			{
				return _NTE_segments;
			}
			set
			{
			_NTE_segments = value;
			}
		}
		/// <summary>
		/// One PATIENT Loop
		///</summary>
		public OML_O33_PATIENT_Structure patient1
		{
			get
			{
				return _OML_O33_PATIENT_structure;
			}
			set
			{
			_OML_O33_PATIENT_structure = value;
			}
		}
		/// <summary>
		/// Initialize a OML_O33_Message object
		///</summary>
		public OML_O33_Message()
		{
		}
		/// <summary>
		/// Initialize a OML_O33_Message object and parse the message
		///</summary>
		public OML_O33_Message(string message)
		{
			// CR and LF both act as segment breaks, so the text is split into one string per
			// segment before MessageParser sees it.
			MessageParser(message.Split('\r', '\n'));
		}
		/// <summary>
		/// Initialize a OML_O33_Message object and parse the message
		///</summary>
		public OML_O33_Message(string[] message)
		{
			MessageParser(message);
		}
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int index = 1;
			// Codes are read with Substring(0, 3) from index 1 on, so each segment there must have
			// at least three characters; an array holding only index 0 yields "".
			string segmentCode = index < segments.Length ? segments[index].Substring(0, 3) : "";
			List<SFT_Segment> SFT_list = new List<SFT_Segment>();
			List<NTE_Segment> NTE_list = new List<NTE_Segment>();
			while (segmentCode == "SFT")
			{
				SFT_list.Add(new SFT_Segment(segments[index++], fieldSeperator, encodingChars));
				segmentCode = (index < segments.Length ? segments[index].Substring(0, 3) : "");
			}
			if (segmentCode == "UAC")
			{
				userAuthenticationCredential = new UAC_Segment(segments[index++], fieldSeperator, encodingChars);
				segmentCode = (index < segments.Length ? segments[index].Substring(0, 3) : "");
			}
			// NTE is checked only after SFT and UAC, so a note placed before them stops parsing,
			// and the later segments stay unread.
			while (segmentCode == "NTE")
			{
				NTE_list.Add(new NTE_Segment(segments[index++], fieldSeperator, encodingChars));
				segmentCode = (index < segments.Length ? segments[index].Substring(0, 3) : "");
			}
			if (OML_O33_PATIENT_Structure.Contains(segmentCode))
			{
				List<string> segmentList = new List<string>();
				while (OML_O33_PATIENT_Structure.Contains(segmentCode))
				{
					// There is no start-of-structure check, so every consecutive accepted segment,
					// even one repeating an earlier code, goes into the same single PATIENT
					// structure.
					segmentList.Add(segments[index++]);
					if (index < segments.Length)
						segmentCode = segments[index].Substring(0, 3);
					else
					{
						segmentCode = "";
						// The empty code already ends the loop; break just avoids reading beyond
						// the last segment.
						break; //There are no more segments to process
					}
				}
				// The outer if ensures at least one segment was collected, so the structure is
				// never built from an empty list.
				patient1 = new OML_O33_PATIENT_Structure(segmentList.ToArray(), fieldSeperator, encodingChars);
			}
			// The arrays are assigned even when empty, while UAC and PATIENT keep earlier values
			// if not found.
			software = SFT_list.ToArray();
			notesAndCommentsForHeader = NTE_list.ToArray();
		}
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder message = new StringBuilder();
			StringBuilder segment = new StringBuilder();
			// The delimiter precedes every segment, so any non-empty body begins with '\r' and
			// ends without one.
			char segmentDelimiter = '\r';
			if(software != null && software.Count() != 0)
			{
				foreach (SFT_Segment SFT in software)
				{
					segment.Append(segmentDelimiter);
					segment.Append(SFT.ToString(fieldSeperator, encodingChars));
				}
				message.Append(segment);
				// A new builder is needed so the NTE block doesn't repeat the SFT text already
				// appended.
				segment = new StringBuilder();
			}
			if(userAuthenticationCredential != null)
			{
				message.Append(segmentDelimiter + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
			}
			if(notesAndCommentsForHeader != null && notesAndCommentsForHeader.Count() != 0)
			{
				foreach (NTE_Segment NTE in notesAndCommentsForHeader)
				{
					segment.Append(segmentDelimiter);
					segment.Append(NTE.ToString(fieldSeperator, encodingChars));
				}
				message.Append(segment);
				segment = new StringBuilder();
			}
			if (patient1 != null)
			{
				// The PATIENT text is added without a leading '\r' from this method, so any
				// delimiters must come from the structure's ToString.
				message.Append(patient1.ToString(fieldSeperator, encodingChars));
			}
			return message.ToString();
		}
		protected override ACK_Message BuildACK()
		{
			ACK_Message ACK = new ACK_Message();
			// The reply is based on a new MSH_Segment parsed from the original header text, not on
			// messageHeader itself.
			MSH_Segment header = new MSH_Segment(messageHeader.originalSegmentText);
			MSH_Segment newHeader = new MSH_Segment();
			MSA_Segment acknowledgment = new MSA_Segment();
			newHeader.fieldSeparator = header.fieldSeparator;
			newHeader.encodingCharacters = header.encodingCharacters;
			// Application and facility pairs are swapped so the acknowledgment is addressed to the
			// sender.
			newHeader.sendingApplication = header.receivingApplication;
			newHeader.receivingApplication = header.sendingApplication;
			newHeader.sendingFacility = header.receivingFacility;
			newHeader.receivingFacility = header.sendingFacility;
			// Local time formatted to 14 digits, year through seconds.
			newHeader.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
			newHeader.messageType = header.messageType;
			// The copied message type is rewritten to ACK for both code and structure, and its
			// original text is cleared.
			newHeader.messageType.messageCode = new ID_DataType("ACK");
			newHeader.messageType.messageStructure = new ID_DataType("ACK");
			newHeader.messageType.originalDataTypeText = "";
			newHeader.messageControlId = header.messageControlId;
			newHeader.processingId = header.processingId;
			// The version and the AA code are fixed regardless of input; the control id is echoed
			// into MSH and MSA.
			newHeader.versionId = new VID_DataType("2.7");
			acknowledgment.acknowledgmentCode = new ID_DataType("AA");
			acknowledgment.messageControlId = header.messageControlId;
			ACK.messageHeader = newHeader;
			ACK.messageAcknowledgment = acknowledgment;
			return ACK;
		}
	}
}
