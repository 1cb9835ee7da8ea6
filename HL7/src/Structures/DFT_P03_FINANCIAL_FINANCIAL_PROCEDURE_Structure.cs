using System;
using System.Collections.Generic;
using System.Linq;
using HL7.Segments;

namespace HL7.Structures
{
	/// <summary>
	/// A Structure Class for DFT_P03_FINANCIAL_FINANCIAL_PROCEDURE
	/// </summary>
	public class DFT_P03_FINANCIAL_FINANCIAL_PROCEDURE_Structure : Structure
	{
		/// <summary>
		/// Gets or sets Procedure
		/// </summary>
		public PR1_Segment procedure { get; set; }
		/// <summary>
		/// Gets or sets Procedure Role
		/// </summary>
		public ROL_Segment[] role { get; set; }

		/// <summary>
		/// Initializes a new instance of the DFT_P03_FINANCIAL_FINANCIAL_PROCEDURE_Structure class
		/// </summary>
		public DFT_P03_FINANCIAL_FINANCIAL_PROCEDURE_Structure() : base() { }
		/// <summary>
		/// Initializes a new instance of the DFT_P03_FINANCIAL_FINANCIAL_PROCEDURE_Structure class
		/// </summary>
		/// <param name="segments">An array of hl7 segment strings</param>
		public DFT_P03_FINANCIAL_FINANCIAL_PROCEDURE_Structure(string[] segments)
		{
			// Uses the default field separator '|' and the encoding characters in the order
			// component, repetition, escape, subcomponent.
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		/// <summary>
		/// Initializes a new instance of the DFT_P03_FINANCIAL_FINANCIAL_PROCEDURE_Structure class
		/// </summary>
		/// <param name="segments">An array of hl7 segment strings</param>
		/// <param name="fieldSeperator">The character used to seperate fields in a segment</param>
		/// <param name="encodingChars">An array of characters used to seperate fields, components and subcomponents</param>
		public DFT_P03_FINANCIAL_FINANCIAL_PROCEDURE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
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
			// Segments are read strictly in order, each at most once. The first segment whose name
			// matches no expected step ends parsing, and it and every later segment are left
			// unread without error.
			int currentSegmentIndex = 0;
			// Precondition: segments holds at least one entry and every entry is at least three
			// characters long. Otherwise the indexing or Substring throws.
			string segmentName = segments[currentSegmentIndex].Substring(0, 3);
			List<ROL_Segment> rol_list = new List<ROL_Segment>();
			if (segmentName == "PR1")
			{
				procedure = new PR1_Segment(segments[currentSegmentIndex++], fieldSeperator, encodingChars);
				// Past the last segment the name becomes "", which matches no step, so no later
				// step reads beyond the array.
				segmentName = currentSegmentIndex < segments.Length ? segments[currentSegmentIndex].Substring(0, 3) : "";
			}
			// Any number of consecutive ROL segments are taken, including none. For example, PR1,
			// ROL, ROL, NTE yields one procedure and two roles, and NTE is left unread.
			while (segmentName == "ROL")
			{
				rol_list.Add(new ROL_Segment(segments[currentSegmentIndex++], fieldSeperator, encodingChars));
				segmentName = currentSegmentIndex < segments.Length ? segments[currentSegmentIndex].Substring(0, 3) : "";
			}

			// role is always a non-null array after parsing, and it is empty when no ROL segment
			// followed.
			role = rol_list.ToArray();
		}

		#region Structure Helper Methods
		/// <summary>
		/// Checks if a string is part of the HL7 structure
		/// </summary>
		public static bool Contains(string str)
		{
			if (str == "PR1") { return true; }
			if (str == "ROL") { return true; }
			return false;
		}
		/// <summary>
		/// Checks if a string is the beginning of the hl7 structure
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			// Only PR1 starts this group. An enclosing parser can use this to split PR1, ROL, PR1
			// into two groups.
			if (str == "PR1") { return true; }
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
			// Each segment is written with a leading carriage return, so a non-empty result starts
			// with '\r'. A procedure left null is skipped.
			if (procedure != null) { result.Append(segDelim + procedure.ToString(fieldSeperator, encodingChars)); }
			// Roles are written after the procedure, in array order, matching the order Parser
			// reads them.
			if (role != null && role.Count() > 0)
			{
				foreach (ROL_Segment seg in role)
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
