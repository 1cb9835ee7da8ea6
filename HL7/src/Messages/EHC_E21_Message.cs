/*
 * Reads and writes the body of an EHC_E21 message (the segments after MSH) and builds the reply to
 * it. Parser walks the segment array once, from front to back: first a run of SFT segments, then a
 * run of UAC segments, then every following segment that the authorization-request structure
 * accepts. All of those last segments go into one structure. MessageToString writes the parts back
 * in the same order. BuildACK answers from the stored original header text alone and never reads
 * the body.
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

	public class EHC_E21_Message : Message
	{

		#region Segments and Structures
		/// <summary>
		/// Every Parser run sets both arrays, so they are empty rather than null when no such
		/// segment was found.
		/// </summary>
		public HL7.Segments.SFT_Segment[] software { get; set; }
		public HL7.Segments.UAC_Segment[] userAuthenticationCredential { get; set; }
		/// <summary>
		/// Stays null when the first segment after the UAC run is not accepted by the structure's
		/// Contains check.
		/// </summary>
		public HL7.Structures.EHC_E21_AUTHORIZATION_REQUEST_Structure authorizationRequest { get; set; }
		#endregion

		// Constructors
		public EHC_E21_Message() { }
		public EHC_E21_Message(string message)
		{
			// CRLF input gives empty entries, which MessageParser drops before Substring(0, 3).
			MessageParser(message.Split(new char[] { '\r', '\n' }));
		}
		public EHC_E21_Message(string[] message)
		{
			MessageParser(message);
		}

		// Parser
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// Index 0 is MSH; the body starts at 1. A message with only a header reads nothing.
			int i = 1;
			// The name is the first three characters, so each segment must be at least three
			// characters long.
			string segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";

			List<HL7.Segments.SFT_Segment> software_list = new List<HL7.Segments.SFT_Segment>();
			List<HL7.Segments.UAC_Segment> userAuthenticationCredential_list = new List<HL7.Segments.UAC_Segment>();

			// EHC_E21 SFT
			while (segmentName == "SFT")
			{
				software_list.Add(new HL7.Segments.SFT_Segment(segments[i++], fieldSeperator, encodingChars));
				segmentName = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}

			// EHC_E21 UAC
			while (segmentName == "UAC")
			{
				userAuthenticationCredential_list.Add(new HL7.Segments.UAC_Segment(segments[i++], fieldSeperator, encodingChars));
				segmentName = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}

			// EHC_E21 AUTHORIZATION_REQUEST
			if (HL7.Structures.EHC_E21_AUTHORIZATION_REQUEST_Structure.Contains(segmentName))
			{
				List<string> ss = new List<string>();
				// No StartOfStructure check splits this run, so every accepted segment lands in a
				// single structure.
				while (HL7.Structures.EHC_E21_AUTHORIZATION_REQUEST_Structure.Contains(segmentName))
				{
					ss.Add(segments[i++]);
					// At the end of the array the name is cleared and the loop is left, so
					// segments[i] is never read past its last index.
					if (i < segments.Length) segmentName = segments[i].Substring(0, 3);
					else { segmentName = ""; break; } // end of message
				}
				authorizationRequest = new HL7.Structures.EHC_E21_AUTHORIZATION_REQUEST_Structure(ss.ToArray(), fieldSeperator, encodingChars);
			}

			software = software_list.ToArray();
			userAuthenticationCredential = userAuthenticationCredential_list.ToArray();

		}

		// MessageToString
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder message = new StringBuilder();
			StringBuilder sb = new StringBuilder();

			char cr = HL7Constants.SEGMENT_TERMINATOR_CR; // <CR>

			// Each segment is written after a CR, so the body starts with a CR and has none after
			// its last segment. The structure is appended as its own ToString renders it, with no
			// CR added here.
			if (software != null && software.Count() != 0)
			{
				foreach (HL7.Segments.SFT_Segment segment in software) { sb.Append(cr); sb.Append(segment.ToString(fieldSeperator, encodingChars)); }
				message.Append(sb);
				// sb is replaced once its contents are copied, so a later group does not write
				// these segments a second time.
				sb = new StringBuilder();
			}

			if (userAuthenticationCredential != null && userAuthenticationCredential.Count() != 0)
			{
				foreach (HL7.Segments.UAC_Segment segment in userAuthenticationCredential) { sb.Append(cr); sb.Append(segment.ToString(fieldSeperator, encodingChars)); }
				message.Append(sb);
				sb = new StringBuilder();
			}

			if (authorizationRequest != null) { message.Append(authorizationRequest.ToString(fieldSeperator, encodingChars)); }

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
			// Sending and receiving application and facility are swapped, so the reply is
			// addressed back to the sender.
			hmsh.sendingApplication = header.receivingApplication;
			hmsh.receivingApplication = header.sendingApplication;
			hmsh.sendingFacility = header.receivingFacility;
			hmsh.receivingFacility = header.sendingFacility;
			// Local clock time to the second, written as year, month, day, hour, minute and second
			// with no separators.
			hmsh.dateTimeOfMessage = new HL7.DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
			hmsh.messageType = header.messageType;
			hmsh.messageType.messageCode = new HL7.DataTypes.ID_DataType("ACK", false);
			hmsh.messageType.messageStructure = new HL7.DataTypes.ID_DataType("ACK", false);
			hmsh.messageType.originalDataTypeText = "";
			// The same control ID goes into both MSH and MSA, which ties the reply to this
			// message.
			hmsh.messageControlId = header.messageControlId;
			hmsh.processingId = header.processingId;
			// The version is fixed here rather than copied from the received header.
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
