/*
 * Reads and writes one CLINICAL_HISTORY group of a CCI_I22 message: an optional ORC segment,
 * repeated CTI segments and two arrays of nested groups. Parser walks the segment strings with a
 * single cursor. It takes an ORC first, then a run of CLINICAL_HISTORY_DETAIL groups, then a run
 * of ROLE_CLINICAL_HISTORY groups, then CTI segments, and it stops at the first name that fits
 * none of these steps. Contains and StartOfStructure let code that splits a longer segment list
 * tell which names belong here and where a new repeat begins. StructureToString writes the parts
 * back in the order Parser reads them.
 */
namespace HL7.Structures
{
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using System.Text;
	using System.Linq;
	using System.Text.RegularExpressions;
	using HL7;
	using HL7.DataTypes;
	using HL7.Segments;

	#endregion

	/// <summary>
	/// <p>Group Name: CLINICAL_HISTORY</p> 	 
	/// <p>Parent Structure: CCI_I22</p> 	
	/// </summary> 	
	public class CCI_I22_CLINICAL_HISTORY_Structure : Structure
	{
		/// <summary>
		/// Only the ORC is single. The arrays keep their entries in input order, and Parser sets
		/// each of them to an array, possibly empty, rather than null.
		/// </summary>
		private ORC_Segment _commonOrder;
		private CTI_Segment[] _clinicalTrialIdentification;
		private CCI_I22_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure[] _clinicalHistoryDetail;
		private CCI_I22_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure[] _roleClinicalHistory;

		public ORC_Segment commonOrder
		{
			get { return _commonOrder; }
			set { _commonOrder = value; }
		}

		public CTI_Segment[] clinicalTrialIdentification
		{
			get { return _clinicalTrialIdentification; }
			set { _clinicalTrialIdentification = value; }
		}

		public CCI_I22_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure[] clinicalHistoryDetail
		{
			get { return _clinicalHistoryDetail; }
			set { _clinicalHistoryDetail = value; }
		}

		public CCI_I22_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure[] roleClinicalHistory
		{
			get { return _roleClinicalHistory; }
			set { _roleClinicalHistory = value; }
		}
		
	
		#region Constructors

		public CCI_I22_CLINICAL_HISTORY_Structure()
		{ }
		
		public CCI_I22_CLINICAL_HISTORY_Structure(string[] segments)
		{
			this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		
		public CCI_I22_CLINICAL_HISTORY_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			this.StructureParser(segments, fieldSeperator, encodingChars);
		}
		#endregion
		
		/// <summary>
		/// Read a string to populate the class object structure.
		/// </summary>
		/// <param name="segments">String of the segments for parsing.</param>
		/// <param name="fieldSeperator">Field seperator.</param>
		/// <param name="encodingChars">Encoding chars array.</param>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// segmentPosition is the cursor shared by every step below. segmentName holds the
			// first three characters of the segment at the cursor, or an empty string once the
			// input is used up. Reading segments[0] requires a non-empty array whose first string
			// has at least three characters; otherwise the indexing or Substring throws.
			int segmentPosition = 0;
			string segmentName = segments[segmentPosition].Substring(0,3);
			List<CTI_Segment> clinicalTrialIdentification_LIST = new List<CTI_Segment>();
			List<CCI_I22_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure> clinicalHistoryDetail_LIST = new List<CCI_I22_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure>();
			List<CCI_I22_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure> roleClinicalHistory_LIST = new List<CCI_I22_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure>();
			// An ORC is taken only when it is the very first segment; otherwise commonOrder stays
			// null.
			if (segmentName == "ORC")
			{
				this.commonOrder = new ORC_Segment(segments[segmentPosition++], fieldSeperator, encodingChars);
				segmentName = (segmentPosition < segments.Length) ? segments[segmentPosition].Substring(0,3) : "";
			}
			// Consecutive segments that the detail group accepts are cut into repeats. When a
			// segment that starts that group appears and the buffer already holds segments, the
			// buffer becomes one repeat. For a group that starts at S and also holds T, the names
			// S, T, S followed by end of input give two repeats, [S, T] and [S].
			if (CCI_I22_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure.Contains(segmentName))
			{
				List<string> segmentsOfStruct = new List<string> ();
				while (CCI_I22_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure.Contains(segmentName))
				{
					if (CCI_I22_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure.StartOfStructure(segmentName) && segmentsOfStruct.Count > 0)
					{
						clinicalHistoryDetail_LIST.Add(new CCI_I22_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure(segmentsOfStruct.ToArray(), fieldSeperator, encodingChars));
						segmentsOfStruct = new List<string>();
					}
					// The cursor moves past each collected segment. At the end of input the name
					// is cleared and the loop exits, so later steps never index past the array.
					segmentsOfStruct.Add(segments[segmentPosition++]);
					if (segmentPosition < segments.Length)
					{
						segmentName = segments[segmentPosition].Substring(0,3);
					}
					else
					{
						segmentName = "";
						break;
					}
				}
				// The last buffer has no following start segment to close it, so it is added here.
				// The enclosing if guarantees it holds at least one segment.
				clinicalHistoryDetail_LIST.Add(new CCI_I22_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure(segmentsOfStruct.ToArray(), fieldSeperator, encodingChars));
			}
			// This run begins wherever the detail run stopped. It applies the same buffering rule,
			// using the role group's own Contains and StartOfStructure.
			if (CCI_I22_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure.Contains(segmentName))
			{
				List<string> segmentsOfStruct = new List<string> ();
				while (CCI_I22_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure.Contains(segmentName))
				{
					if (CCI_I22_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure.StartOfStructure(segmentName) && segmentsOfStruct.Count > 0)
					{
						roleClinicalHistory_LIST.Add(new CCI_I22_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure(segmentsOfStruct.ToArray(), fieldSeperator, encodingChars));
						segmentsOfStruct = new List<string>();
					}
					segmentsOfStruct.Add(segments[segmentPosition++]);
					if (segmentPosition < segments.Length)
					{
						segmentName = segments[segmentPosition].Substring(0,3);
					}
					else
					{
						segmentName = "";
						break;
					}
				}
				roleClinicalHistory_LIST.Add(new CCI_I22_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure(segmentsOfStruct.ToArray(), fieldSeperator, encodingChars));
			}
			// CTI segments are read last, one array entry each. The first name that is not CTI
			// ends parsing, and any remaining segments are left unread without an error.
			while (segmentName == "CTI")
			{
				clinicalTrialIdentification_LIST.Add(new CTI_Segment(segments[segmentPosition++], fieldSeperator, encodingChars));
				segmentName = (segmentPosition < segments.Length) ? segments[segmentPosition].Substring(0,3) : "";
			}
			// The lists become arrays even when they are empty.
			this.clinicalTrialIdentification = clinicalTrialIdentification_LIST.ToArray();
			this.clinicalHistoryDetail = clinicalHistoryDetail_LIST.ToArray();
			this.roleClinicalHistory = roleClinicalHistory_LIST.ToArray();
		}
		
		/// <summary>
		/// Confirms if a segment is contained in this structure.
		/// </summary>
		/// <param name="str">Segment name.</param>
		public static bool Contains(string str)
		{
			// Accepts this group's own names, plus every name either nested group accepts. This
			// lets an enclosing parser keep collecting segments for this group.
			if (str == "ORC")
				return true;
			if (str == "CTI")
				return true;
			if (CCI_I22_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure.Contains(str))
				return true;
			if (CCI_I22_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure.Contains(str))
				return true;
			return false;
		}

		/// <summary>
		/// Confirms if a segment is the first segment of the current structure.
		/// </summary>
		/// <param name="str">Segment name.</param>
		public static bool StartOfStructure(string str)
		{
			// Only ORC opens a new repeat, so two CLINICAL_HISTORY groups in a row are told apart
			// only where the second begins with ORC.
			if (str == "ORC")
				return true;
			return false;
		}
		
		/// <summary>
		/// Converts the structure to string.
		/// </summary>
		/// <param name="fieldSeperator">FiledSeperator.</param>
		/// <param name="encodingChars">Encoding chars.</param>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder structureFinalString = new StringBuilder();
			StringBuilder sbRepeats = new StringBuilder();
			// Each segment this method writes gets a leading '\r', so the text starts with a
			// carriage return and does not end with one.
			char lineEnd = '\r';
			if (this.commonOrder != null)
			{
				structureFinalString.Append(lineEnd + this.commonOrder.ToString(fieldSeperator, encodingChars));
			}
			// Null or empty arrays write nothing. sbRepeats is reset after each block so that one
			// block's text is not appended again with the next.
			if (this.clinicalHistoryDetail != null && this.clinicalHistoryDetail.Count() > 0)
			{
				// Nested groups are appended without a '\r' added here, unlike the ORC and CTI
				// segments written around them.
				foreach (CCI_I22_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure item in this.clinicalHistoryDetail)
				{
					sbRepeats.Append(item.ToString(fieldSeperator, encodingChars));
				}
				structureFinalString.Append(sbRepeats);
				sbRepeats = new StringBuilder();
			}
			if (this.roleClinicalHistory != null && this.roleClinicalHistory.Count() > 0)
			{
				foreach (CCI_I22_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure item in this.roleClinicalHistory)
				{
					sbRepeats.Append(item.ToString(fieldSeperator, encodingChars));
				}
				structureFinalString.Append(sbRepeats);
				sbRepeats = new StringBuilder();
			}
			if (this.clinicalTrialIdentification != null && this.clinicalTrialIdentification.Count() > 0)
			{
				foreach (CTI_Segment item in this.clinicalTrialIdentification)
				{
					sbRepeats.Append(lineEnd);
					sbRepeats.Append(item.ToString(fieldSeperator, encodingChars));
				}
				structureFinalString.Append(sbRepeats);
				sbRepeats = new StringBuilder();
			}
			return structureFinalString.ToString();
		}
	}
}
