/*
 * Reads and writes the body of an SIU_S12 message and builds the reply to it. Parser walks the
 * segments after MSH once, in a fixed order: an optional SCH, then runs of TQ1 and NTE segments,
 * then runs of segments accepted by the PATIENT and RESOURCES structures. Each of those last two
 * runs is cut into one structure per start segment. The four lists are copied into the array
 * properties at the end, so every array is non-null after parsing, while a missing SCH leaves its
 * property null. MessageToString writes the parts back in the same order, and BuildACK answers
 * from the stored header text without reading the body.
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

	public class SIU_S12_Message : Message
	{

		#region Segments and Structures
		/// <summary>
		/// Null when the first segment after MSH is not SCH.
		/// </summary>
		public HL7.Segments.SCH_Segment scheduleActivityInformation { get; set; }
		public HL7.Segments.TQ1_Segment[] timingQuantity { get; set; }
		public HL7.Segments.NTE_Segment[] notesAndCommentsForTheSch { get; set; }
		public HL7.Structures.SIU_S12_PATIENT_Structure[] patient { get; set; }
		/// <summary>
		/// Holds one entry per RESOURCES group, in the order the groups appear.
		/// </summary>
		public HL7.Structures.SIU_S12_RESOURCES_Structure[] resources111 { get; set; }
		#endregion

		// Constructors
		public SIU_S12_Message() { }
		public SIU_S12_Message(string message)
		{
			// Splitting on both CR and LF means a CRLF pair yields an empty entry between
			// segments; an empty entry has no three-character name, so MessageParser drops it
			// before the parser reaches it.
			MessageParser(message.Split(new char[] { '\r', '\n' }));
		}
		public SIU_S12_Message(string[] message)
		{
			MessageParser(message);
		}

		// Parser
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// Parsing starts at index 1 because index 0 is the MSH header. With fewer than two
			// segments, segments[1] is out of range and the name is empty.
			int i = 1;
			// The name is the first three characters, so each segment must be at least three
			// characters long.
			string segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";

			List<HL7.Segments.TQ1_Segment> timingQuantity_list = new List<HL7.Segments.TQ1_Segment>();
			List<HL7.Segments.NTE_Segment> notesAndCommentsForTheSch_list = new List<HL7.Segments.NTE_Segment>();
			List<HL7.Structures.SIU_S12_PATIENT_Structure> patient_list = new List<HL7.Structures.SIU_S12_PATIENT_Structure>();
			List<HL7.Structures.SIU_S12_RESOURCES_Structure> resources111_list = new List<HL7.Structures.SIU_S12_RESOURCES_Structure>();

			// SIU_S12 SCH
			if (segmentName == "SCH")
			{
				scheduleActivityInformation = new HL7.Segments.SCH_Segment(segments[i++], fieldSeperator, encodingChars);
				segmentName = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}

			// SIU_S12 TQ1
			while (segmentName == "TQ1")
			{
				timingQuantity_list.Add(new HL7.Segments.TQ1_Segment(segments[i++], fieldSeperator, encodingChars));
				segmentName = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}

			// SIU_S12 NTE
			while (segmentName == "NTE")
			{
				notesAndCommentsForTheSch_list.Add(new HL7.Segments.NTE_Segment(segments[i++], fieldSeperator, encodingChars));
				segmentName = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}

			// SIU_S12 PATIENT
			if (HL7.Structures.SIU_S12_PATIENT_Structure.Contains(segmentName))
			{
				List<string> ss = new List<string>();
				// Segments collect in ss while Contains accepts the name. When StartOfStructure
				// accepts a name and ss already holds segments, ss is closed as one patient
				// structure and a new one is begun. For example, if StartOfStructure accepts only
				// X, the run X Y X Z gives two structures, [X Y] and [X Z], and a run with a
				// single X gives one.
				while (HL7.Structures.SIU_S12_PATIENT_Structure.Contains(segmentName))
				{
					// The ss.Count check stops the first start segment from closing an empty
					// structure.
					if (HL7.Structures.SIU_S12_PATIENT_Structure.StartOfStructure(segmentName) && ss.Count > 0) { patient_list.Add(new HL7.Structures.SIU_S12_PATIENT_Structure(ss.ToArray(), fieldSeperator, encodingChars)); ss = new List<string>(); }
					ss.Add(segments[i++]);
					// At the end of the array the name is cleared and the loop is left, so the
					// index never passes the last segment.
					if (i < segments.Length) segmentName = segments[i].Substring(0, 3);
					else { segmentName = ""; break; } // end of message
				}
				// The last open group is added after the loop because no start segment follows to
				// close it. The outer if guarantees that ss is not empty here.
				patient_list.Add(new HL7.Structures.SIU_S12_PATIENT_Structure(ss.ToArray(), fieldSeperator, encodingChars));
			}

			// SIU_S12 RESOURCES
			if (HL7.Structures.SIU_S12_RESOURCES_Structure.Contains(segmentName))
			{
				// A new ss is declared here, so no patient segments carry over into the first
				// RESOURCES group.
				List<string> ss = new List<string>();
				while (HL7.Structures.SIU_S12_RESOURCES_Structure.Contains(segmentName))
				{
					if (HL7.Structures.SIU_S12_RESOURCES_Structure.StartOfStructure(segmentName) && ss.Count > 0) { resources111_list.Add(new HL7.Structures.SIU_S12_RESOURCES_Structure(ss.ToArray(), fieldSeperator, encodingChars)); ss = new List<string>(); }
					ss.Add(segments[i++]);
					if (i < segments.Length) segmentName = segments[i].Substring(0, 3);
					else { segmentName = ""; break; } // end of message
				}
				// The final RESOURCES group is added after the loop, as with the patient groups.
				resources111_list.Add(new HL7.Structures.SIU_S12_RESOURCES_Structure(ss.ToArray(), fieldSeperator, encodingChars));
			}

			// The lists become arrays only after all steps finish, so the properties are set even
			// when the walk stopped early.
			timingQuantity = timingQuantity_list.ToArray();
			notesAndCommentsForTheSch = notesAndCommentsForTheSch_list.ToArray();
			patient = patient_list.ToArray();
			resources111 = resources111_list.ToArray();

		}

		// MessageToString
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder message = new StringBuilder();
			StringBuilder sb = new StringBuilder();

			char cr = HL7Constants.SEGMENT_TERMINATOR_CR; // <CR>

			// Each segment is written after a CR, so the body starts with a CR and has none after
			// its last segment.
			if (scheduleActivityInformation != null) { message.Append(cr + scheduleActivityInformation.ToString(fieldSeperator, encodingChars)); }

			if (timingQuantity != null && timingQuantity.Count() != 0)
			{
				foreach (HL7.Segments.TQ1_Segment segment in timingQuantity) { sb.Append(cr); sb.Append(segment.ToString(fieldSeperator, encodingChars)); }
				message.Append(sb);
				// sb is replaced once its contents are copied, so a later group does not write
				// these segments again.
				sb = new StringBuilder();
			}

			if (notesAndCommentsForTheSch != null && notesAndCommentsForTheSch.Count() != 0)
			{
				foreach (HL7.Segments.NTE_Segment segment in notesAndCommentsForTheSch) { sb.Append(cr); sb.Append(segment.ToString(fieldSeperator, encodingChars)); }
				message.Append(sb);
				sb = new StringBuilder();
			}

			if (patient != null && patient.Count() != 0)
			{
				// No CR is added before a structure; each one is appended as its own ToString
				// renders it.
				foreach (HL7.Structures.SIU_S12_PATIENT_Structure structure in patient) { sb.Append(structure.ToString(fieldSeperator, encodingChars)); }
				message.Append(sb);
				sb = new StringBuilder();
			}

			if (resources111 != null && resources111.Count() != 0)
			{
				foreach (HL7.Structures.SIU_S12_RESOURCES_Structure structure in resources111) { sb.Append(structure.ToString(fieldSeperator, encodingChars)); }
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
