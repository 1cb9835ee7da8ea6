using System;
using System.Collections.Generic;
using System.Linq;
using HL7.Segments;

namespace HL7.Structures
{
	/// <summary>
	/// A Structure Class for CCR_I16_CLINICAL_HISTORY
	/// </summary>
	public class CCR_I16_CLINICAL_HISTORY_Structure : Structure
	{
		/// <summary>
		/// Gets or sets Common Order
		/// </summary>
		public ORC_Segment commonOrder { get; set; }
		/// <summary>
		/// Gets or sets Clinical Trial Identification
		/// </summary>
		public CTI_Segment[] clinicalTrialIdentification { get; set; }
		/// <summary>
		/// Gets or sets Clinical History Detail
		/// </summary>
		public CCR_I16_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure[] clinicalHistoryDetail { get; set; }
		/// <summary>
		/// Gets or sets Clinical History Role
		/// </summary>
		public CCR_I16_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure[] roleClinicalHistory { get; set; }

		/// <summary>
		/// Initializes a new instance of the CCR_I16_CLINICAL_HISTORY_Structure class
		/// </summary>
		public CCR_I16_CLINICAL_HISTORY_Structure() : base() { }
		/// <summary>
		/// Initializes a new instance of the CCR_I16_CLINICAL_HISTORY_Structure class
		/// </summary>
		/// <param name="segments">An array of hl7 segment strings</param>
		public CCR_I16_CLINICAL_HISTORY_Structure(string[] segments)
		{
			// Uses the default field separator '|' and the encoding characters in the order
			// component, repetition, escape, subcomponent.
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		/// <summary>
		/// Initializes a new instance of the CCR_I16_CLINICAL_HISTORY_Structure class
		/// </summary>
		/// <param name="segments">An array of hl7 segment strings</param>
		/// <param name="fieldSeperator">The character used to seperate fields in a segment</param>
		/// <param name="encodingChars">An array of characters used to seperate fields, components and subcomponents</param>
		public CCR_I16_CLINICAL_HISTORY_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// The caller supplies the separators, so segments that use non-default delimiters can
			// be parsed and written back with the same characters.
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		/// <summary>
		/// Instantiates the Structure
		/// </summary>
		/// <param name="segments">An array of hl7 segment strings</param>
		/// <param name="fieldSeperator">The character used to seperate fields in a segment</param>
		/// <param name="encodingChars">An array of characters used to seperate fields, components and subcomponents</param>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// Steps run in a fixed order: ORC, then the detail groups, then the role groups, then
			// CTI. A segment that fits only an earlier step ends parsing and is left unread.
			int currentSegmentIndex = 0;
			// Precondition: segments is non-empty and every entry is at least three characters
			// long. Otherwise the indexing or Substring throws.
			string segmentName = segments[currentSegmentIndex].Substring(0, 3);
			List<CTI_Segment> cti_list = new List<CTI_Segment>();
			List<CCR_I16_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure> clinicalHistoryDetail_list = new List<CCR_I16_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure>();
			List<CCR_I16_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure> roleClinicalHistory_list = new List<CCR_I16_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure>();
			if (segmentName == "ORC")
			{
				commonOrder = new ORC_Segment(segments[currentSegmentIndex++], fieldSeperator, encodingChars);
				segmentName = currentSegmentIndex < segments.Length ? segments[currentSegmentIndex].Substring(0, 3) : "";
			}
			// Consecutive segments accepted by the detail group are cut into groups. A new group
			// begins whenever a start segment appears after at least one collected segment.
			if (CCR_I16_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure.Contains(segmentName))
			{
				List<string> structsegs = new List<string>();
				while (CCR_I16_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure.Contains(segmentName))
				{
					// The Count check keeps the first start segment from flushing an empty group.
					if (CCR_I16_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure.StartOfStructure(segmentName) && structsegs.Count > 0)
					{
						clinicalHistoryDetail_list.Add(new CCR_I16_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure(structsegs.ToArray(), fieldSeperator, encodingChars));
						structsegs = new List<string>();
					}
					structsegs.Add(segments[currentSegmentIndex++]);
					// At the end of the input the loop breaks, and the segments still collected
					// are flushed as the final group below.
					if (currentSegmentIndex < segments.Length) { segmentName = segments[currentSegmentIndex].Substring(0, 3); }
					else { segmentName = ""; break; }
				}
				// This flush always runs once the block is entered, so the last group is never
				// dropped.
				clinicalHistoryDetail_list.Add(new CCR_I16_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure(structsegs.ToArray(), fieldSeperator, encodingChars));
			}
			// Role groups are cut in the same way as detail groups. They are only reached after
			// all detail segments have been consumed.
			if (CCR_I16_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure.Contains(segmentName))
			{
				List<string> structsegs = new List<string>();
				while (CCR_I16_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure.Contains(segmentName))
				{
					if (CCR_I16_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure.StartOfStructure(segmentName) && structsegs.Count > 0)
					{
						roleClinicalHistory_list.Add(new CCR_I16_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure(structsegs.ToArray(), fieldSeperator, encodingChars));
						structsegs = new List<string>();
					}
					structsegs.Add(segments[currentSegmentIndex++]);
					if (currentSegmentIndex < segments.Length) { segmentName = segments[currentSegmentIndex].Substring(0, 3); }
					else { segmentName = ""; break; }
				}
				roleClinicalHistory_list.Add(new CCR_I16_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure(structsegs.ToArray(), fieldSeperator, encodingChars));
			}
			// CTI is read last. A CTI that comes before the detail or role segments stops parsing
			// there.
			while (segmentName == "CTI")
			{
				cti_list.Add(new CTI_Segment(segments[currentSegmentIndex++], fieldSeperator, encodingChars));
				segmentName = currentSegmentIndex < segments.Length ? segments[currentSegmentIndex].Substring(0, 3) : "";
			}

			// All three arrays are non-null after parsing and are empty when the matching segments
			// were absent.
			clinicalTrialIdentification = cti_list.ToArray();
			clinicalHistoryDetail = clinicalHistoryDetail_list.ToArray();
			roleClinicalHistory = roleClinicalHistory_list.ToArray();
		}

		#region Structure Helper Methods
		/// <summary>
		/// Checks if a string is part of the HL7 structure
		/// </summary>
		public static bool Contains(string str)
		{
			if (str == "ORC") { return true; }
			if (str == "CTI") { return true; }
			// Includes every name the nested groups accept, so an enclosing parser keeps their
			// segments inside this group.
			if (CCR_I16_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure.Contains(str)) { return true; }
			if (CCR_I16_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure.Contains(str)) { return true; }
			return false;
		}
		/// <summary>
		/// Checks if a string is the beginning of the hl7 structure
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			// Only ORC starts the group. A group that begins with detail or role segments is still
			// parsed, but a splitting parent never starts a new group on them.
			if (str == "ORC") { return true; }
			return false;
		}
		#endregion

		#region Structure Object => String
		/// <summary>
		/// Turns the structure into an HL7 string
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			System.Text.StringBuilder result = new System.Text.StringBuilder();
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			char segDelim = '\r';
			// Segments get a leading carriage return. Nested groups are appended as their ToString
			// returns them, with no separator added here.
			if (commonOrder != null) { result.Append(segDelim + commonOrder.ToString(fieldSeperator, encodingChars)); }
			if (clinicalHistoryDetail != null && clinicalHistoryDetail.Count() > 0)
			{
				foreach (CCR_I16_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure grp in clinicalHistoryDetail)
				{
					sb.Append(grp.ToString(fieldSeperator, encodingChars));
				}
				result.Append(sb);
				sb = new System.Text.StringBuilder();
			}
			if (roleClinicalHistory != null && roleClinicalHistory.Count() > 0)
			{
				foreach (CCR_I16_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure grp in roleClinicalHistory)
				{
					sb.Append(grp.ToString(fieldSeperator, encodingChars));
				}
				result.Append(sb);
				sb = new System.Text.StringBuilder();
			}
			// Trial identifiers are written last, matching the order Parser reads them, so the
			// output order matches the input order.
			if (clinicalTrialIdentification != null && clinicalTrialIdentification.Count() > 0)
			{
				foreach (CTI_Segment seg in clinicalTrialIdentification)
				{
					sb.Append(segDelim);
					sb.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				result.Append(sb);
				sb = new System.Text.StringBuilder();
			}
			return result.ToString();
		}
		#endregion
	}
}
