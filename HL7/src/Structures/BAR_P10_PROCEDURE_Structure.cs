using System;
using System.Linq;
using HL7.Segments;

namespace HL7.Structures
{
	/// <summary>
	/// A Structure Class for BAR_P10_PROCEDURE
	/// </summary>
	public class BAR_P10_PROCEDURE_Structure : Structure
	{
		/// <summary>
		/// Gets or sets Procedures
		/// </summary>
		public PR1_Segment procedures { get; set; }
		/// <summary>
		/// Gets or sets Grouping/Reimbursement - Procedure
		/// </summary>
		public GP2_Segment groupingReimbursementProcedure { get; set; }

		/// <summary>
		/// Initializes a new instance of the BAR_P10_PROCEDURE_Structure class
		/// </summary>
		public BAR_P10_PROCEDURE_Structure() : base() { }
		/// <summary>
		/// Initializes a new instance of the BAR_P10_PROCEDURE_Structure class
		/// </summary>
		/// <param name="segments">An array of hl7 segment strings</param>
		public BAR_P10_PROCEDURE_Structure(string[] segments)
		{
			// Uses the default field separator '|' and the encoding characters in the order
			// component, repetition, escape, subcomponent.
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		/// <summary>
		/// Initializes a new instance of the BAR_P10_PROCEDURE_Structure class
		/// </summary>
		/// <param name="segments">An array of hl7 segment strings</param>
		/// <param name="fieldSeperator">The character used to seperate fields in a segment</param>
		/// <param name="encodingChars">An array of characters used to seperate fields, components and subcomponents</param>
		public BAR_P10_PROCEDURE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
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
			// Reads at most one PR1 and then at most one GP2. Anything else ends parsing, and the
			// remaining segments are left unread.
			int currentSegmentIndex = 0;
			// Precondition: segments is non-empty and every entry is at least three characters
			// long. Otherwise the indexing or Substring throws.
			string segmentName = segments[currentSegmentIndex].Substring(0, 3);
			if (segmentName == "PR1")
			{
				procedures = new PR1_Segment(segments[currentSegmentIndex++], fieldSeperator, encodingChars);
				segmentName = currentSegmentIndex < segments.Length ? segments[currentSegmentIndex].Substring(0, 3) : "";
			}
			// A GP2 without a preceding PR1 is still accepted, leaving procedures null.
			if (segmentName == "GP2")
			{
				groupingReimbursementProcedure = new GP2_Segment(segments[currentSegmentIndex++], fieldSeperator, encodingChars);
				segmentName = currentSegmentIndex < segments.Length ? segments[currentSegmentIndex].Substring(0, 3) : "";
			}
		}

		#region Structure Helper Methods
		/// <summary>
		/// Checks if a string is part of the HL7 structure
		/// </summary>
		public static bool Contains(string str)
		{
			if (str == "PR1") { return true; }
			if (str == "GP2") { return true; }
			return false;
		}
		/// <summary>
		/// Checks if a string is the beginning of the hl7 structure
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			// Only PR1 starts the group. An enclosing parser splitting on it turns PR1, GP2, PR1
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
			// Each present segment gets a leading carriage return. Null members are skipped, so an
			// empty group writes "".
			if (procedures != null) { result.Append(segDelim + procedures.ToString(fieldSeperator, encodingChars)); }
			if (groupingReimbursementProcedure != null) { result.Append(segDelim + groupingReimbursementProcedure.ToString(fieldSeperator, encodingChars)); }
			return result.ToString();
		}
		#endregion
	}
}
