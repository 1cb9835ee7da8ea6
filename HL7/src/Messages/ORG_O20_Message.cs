/*
 * Converts a lab-generated order body between segment strings and typed properties, and builds an
 * acknowledgment for it. Parser accepts, in order, an optional MSA, repeating ERR, repeating SFT,
 * an optional UAC and repeating NTE segments, each as a single segment with no grouped structures.
 * MessageToString writes them back in the same order. BuildACK replies from the stored header.
 * Segments after the NTE run, or any segment out of this order, end parsing, and nothing reads or
 * writes them.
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
	/// Lab-Generated Order
	///</summary>
	public class ORG_O20_Message : Message
	{
		/// <summary>
		/// Holds the MSA segment carried in this message's body, separate from the new MSA_Segment
		/// that BuildACK creates for the reply.
		/// </summary>
		private MSA_Segment _MSA_segment;
		/// <summary>
		/// Null until parsed or assigned; Parser always stores an array, empty when the message has
		/// no ERR segment.
		/// </summary>
		private ERR_Segment[] _ERR_segments;
		private SFT_Segment[] _SFT_segments;
		private UAC_Segment _UAC_segment;
		private NTE_Segment[] _NTE_segments;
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
		/// Zero or one message acknowledgment
		///</summary>
		public MSA_Segment messageAcknowledgment
		{
			get
			{
				return _MSA_segment;
			}
			set
			{
			_MSA_segment = value;
			}
		}
		/// <summary>
		/// Zero or more error
		///</summary>
		public ERR_Segment[] error
		{
			get
			{
				return _ERR_segments;
			}
			set
			{
			_ERR_segments = value;
			}
		}
		/// <summary>
		/// Initialize a ORG_O20_Message object
		///</summary>
		public ORG_O20_Message()
		{
		}
		/// <summary>
		/// Initialize a ORG_O20_Message object and parse the message
		///</summary>
		public ORG_O20_Message(string message)
		{
			// Both carriage return and line feed split the text, and MessageParser receives each
			// piece as one segment.
			MessageParser(message.Split('\r', '\n'));
		}
		/// <summary>
		/// Initialize a ORG_O20_Message object and parse the message
		///</summary>
		public ORG_O20_Message(string[] message)
		{
			MessageParser(message);
		}
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// Index 0 is skipped because it holds the header segment; a header-only array gets an
			// empty code here.
			int index = 1;
			// Each segment from here on must have at least three characters, because Substring(0,
			// 3) throws on anything shorter.
			string segmentCode = index < segments.Length ? segments[index].Substring(0, 3) : "";
			List<ERR_Segment> ERR_list = new List<ERR_Segment>();
			List<SFT_Segment> SFT_list = new List<SFT_Segment>();
			List<NTE_Segment> NTE_list = new List<NTE_Segment>();
			// MSA is recognised only as the first body segment; an MSA anywhere else fails every
			// test and stops parsing.
			if (segmentCode == "MSA")
			{
				messageAcknowledgment = new MSA_Segment(segments[index++], fieldSeperator, encodingChars);
				segmentCode = (index < segments.Length ? segments[index].Substring(0, 3) : "");
			}
			// Each repeating run consumes segments while the code matches, then leaves segmentCode
			// on the first non-matching segment for the next test.
			while (segmentCode == "ERR")
			{
				ERR_list.Add(new ERR_Segment(segments[index++], fieldSeperator, encodingChars));
				segmentCode = (index < segments.Length ? segments[index].Substring(0, 3) : "");
			}
			while (segmentCode == "SFT")
			{
				SFT_list.Add(new SFT_Segment(segments[index++], fieldSeperator, encodingChars));
				segmentCode = (index < segments.Length ? segments[index].Substring(0, 3) : "");
			}
			// Only one UAC is read; a second consecutive UAC is not an NTE either, so parsing ends
			// at it.
			if (segmentCode == "UAC")
			{
				userAuthenticationCredential = new UAC_Segment(segments[index++], fieldSeperator, encodingChars);
				segmentCode = (index < segments.Length ? segments[index].Substring(0, 3) : "");
			}
			while (segmentCode == "NTE")
			{
				NTE_list.Add(new NTE_Segment(segments[index++], fieldSeperator, encodingChars));
				segmentCode = (index < segments.Length ? segments[index].Substring(0, 3) : "");
			}
			// The three arrays are always replaced, empty when nothing matched, while MSA and UAC
			// keep any earlier value if absent.
			error = ERR_list.ToArray();
			software = SFT_list.ToArray();
			notesAndCommentsForHeader = NTE_list.ToArray();
		}
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder message = new StringBuilder();
			StringBuilder segment = new StringBuilder();
			// Every segment gets this delimiter in front, so non-empty output starts with '\r' and
			// has no trailing delimiter.
			char segmentDelimiter = '\r';
			if(messageAcknowledgment != null)
			{
				// MSA is written first to mirror the order Parser expects, so parsing this output
				// reads the segments back in the same places.
				message.Append(segmentDelimiter + messageAcknowledgment.ToString(fieldSeperator, encodingChars));
			}
			if(error != null && error.Count() != 0)
			{
				foreach (ERR_Segment ERR in error)
				{
					segment.Append(segmentDelimiter);
					segment.Append(ERR.ToString(fieldSeperator, encodingChars));
				}
				message.Append(segment);
				// Resetting the builder after each repeating group stops earlier groups from being
				// appended again with later ones.
				segment = new StringBuilder();
			}
			if(software != null && software.Count() != 0)
			{
				foreach (SFT_Segment SFT in software)
				{
					segment.Append(segmentDelimiter);
					segment.Append(SFT.ToString(fieldSeperator, encodingChars));
				}
				message.Append(segment);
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
			return message.ToString();
		}
		protected override ACK_Message BuildACK()
		{
			ACK_Message ACK = new ACK_Message();
			// A new MSH_Segment parsed from the stored header's original text is used, not
			// messageHeader itself.
			MSH_Segment header = new MSH_Segment(messageHeader.originalSegmentText);
			MSH_Segment newHeader = new MSH_Segment();
			MSA_Segment acknowledgment = new MSA_Segment();
			newHeader.fieldSeparator = header.fieldSeparator;
			newHeader.encodingCharacters = header.encodingCharacters;
			// The application and facility fields are swapped so the reply goes back to the
			// sender.
			newHeader.sendingApplication = header.receivingApplication;
			newHeader.receivingApplication = header.sendingApplication;
			newHeader.sendingFacility = header.receivingFacility;
			newHeader.receivingFacility = header.sendingFacility;
			// Local time as a 14-digit year-to-second stamp.
			newHeader.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
			newHeader.messageType = header.messageType;
			// The message type taken from the header is changed to ACK for both code and
			// structure, and its original text is cleared.
			newHeader.messageType.messageCode = new ID_DataType("ACK");
			newHeader.messageType.messageStructure = new ID_DataType("ACK");
			newHeader.messageType.originalDataTypeText = "";
			newHeader.messageControlId = header.messageControlId;
			newHeader.processingId = header.processingId;
			// The version is always 2.7 and the acknowledgment code always AA, whatever the
			// incoming message's own MSA or ERR segments hold.
			newHeader.versionId = new VID_DataType("2.7");
			acknowledgment.acknowledgmentCode = new ID_DataType("AA");
			// The incoming control id is echoed in the reply's MSA and header.
			acknowledgment.messageControlId = header.messageControlId;
			ACK.messageHeader = newHeader;
			ACK.messageAcknowledgment = acknowledgment;
			return ACK;
		}
	}
}
