using System;
using System.Linq;
using HL7.Segments;

namespace HL7.Structures
{
	/// <summary>
	/// A Structure Class for CQU_I19_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT
	/// </summary>
	public class CQU_I19_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure : Structure
	{
		/// <summary>
		/// Gets or sets Goal Role
		/// </summary>
		public ROL_Segment roleGoalRole { get; set; }
		/// <summary>
		/// Gets or sets Provider Detail Role
		/// </summary>
		public PRD_Segment providerDataGoalRole { get; set; }

		/// <summary>
		/// Initializes a new instance of the CQU_I19_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure class
		/// </summary>
		public CQU_I19_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure() : base() { }
		/// <summary>
		/// Initializes a new instance of the CQU_I19_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure class
		/// </summary>
		/// <param name="segments">An array of hl7 segment strings</param>
		public CQU_I19_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure(string[] segments)
		{
			// Uses the default field separator '|' and the encoding characters in the order
			// component, repetition, escape, subcomponent.
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		/// <summary>
		/// Initializes a new instance of the CQU_I19_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure class
		/// </summary>
		/// <param name="segments">An array of hl7 segment strings</param>
		/// <param name="fieldSeperator">The character used to seperate fields in a segment</param>
		/// <param name="encodingChars">An array of characters used to seperate fields, components and subcomponents</param>
		public CQU_I19_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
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
			// Reads at most one ROL and then at most one PRD, in that order. A second ROL or an
			// unmatched name stops parsing, and the remaining segments are left unread.
			int currentSegmentIndex = 0;
			// Precondition: segments is non-empty and every entry is at least three characters
			// long. Otherwise the indexing or Substring throws.
			string segmentName = segments[currentSegmentIndex].Substring(0, 3);
			if (segmentName == "ROL")
			{
				roleGoalRole = new ROL_Segment(segments[currentSegmentIndex++], fieldSeperator, encodingChars);
				segmentName = currentSegmentIndex < segments.Length ? segments[currentSegmentIndex].Substring(0, 3) : "";
			}
			// A PRD that comes before any ROL is still taken, leaving roleGoalRole null.
			if (segmentName == "PRD")
			{
				providerDataGoalRole = new PRD_Segment(segments[currentSegmentIndex++], fieldSeperator, encodingChars);
				segmentName = currentSegmentIndex < segments.Length ? segments[currentSegmentIndex].Substring(0, 3) : "";
			}
		}

		#region Structure Helper Methods
		/// <summary>
		/// Checks if a string is part of the HL7 structure
		/// </summary>
		public static bool Contains(string str)
		{
			if (str == "ROL") { return true; }
			if (str == "PRD") { return true; }
			return false;
		}
		/// <summary>
		/// Checks if a string is the beginning of the hl7 structure
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			// Only ROL starts the group. An enclosing parser that splits on it turns ROL, PRD, ROL
			// into two groups.
			if (str == "ROL") { return true; }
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
			// Each present segment gets a leading carriage return. Null members are skipped, so a
			// group with neither segment writes "".
			if (roleGoalRole != null) { result.Append(segDelim + roleGoalRole.ToString(fieldSeperator, encodingChars)); }
			if (providerDataGoalRole != null) { result.Append(segDelim + providerDataGoalRole.ToString(fieldSeperator, encodingChars)); }
			return result.ToString();
		}
		#endregion
	}
}
