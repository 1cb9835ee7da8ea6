using System;
using System.Linq;
using HL7.Segments;

namespace HL7.Structures
{
	/// <summary>
	/// A Structure Class for CCR_I16_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT
	/// </summary>
	public class CCR_I16_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure : Structure
	{
		/// <summary>
		/// Gets or sets Clinical History Role
		/// </summary>
		public ROL_Segment roleClinicalHistory { get; set; }
		/// <summary>
		/// Gets or sets Provider Detail Clinical History
		/// </summary>
		public PRD_Segment providerDataClinicalHistory { get; set; }

		/// <summary>
		/// Initializes a new instance of the CCR_I16_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure class
		/// </summary>
		public CCR_I16_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure() : base() { }
		/// <summary>
		/// Initializes a new instance of the CCR_I16_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure class
		/// </summary>
		/// <param name="segments">An array of hl7 segment strings</param>
		public CCR_I16_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure(string[] segments)
		{
			// Uses the default field separator '|' and the encoding characters in the order
			// component, repetition, escape, subcomponent.
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		/// <summary>
		/// Initializes a new instance of the CCR_I16_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure class
		/// </summary>
		/// <param name="segments">An array of hl7 segment strings</param>
		/// <param name="fieldSeperator">The character used to seperate fields in a segment</param>
		/// <param name="encodingChars">An array of characters used to seperate fields, components and subcomponents</param>
		public CCR_I16_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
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
			// Reads at most one ROL and then at most one PRD. Any other segment, or a repeated ROL
			// or PRD, ends parsing, and the remaining segments are left unread.
			int currentSegmentIndex = 0;
			// Precondition: segments is non-empty and every entry is at least three characters
			// long. Otherwise the indexing or Substring throws.
			string segmentName = segments[currentSegmentIndex].Substring(0, 3);
			if (segmentName == "ROL")
			{
				roleClinicalHistory = new ROL_Segment(segments[currentSegmentIndex++], fieldSeperator, encodingChars);
				segmentName = currentSegmentIndex < segments.Length ? segments[currentSegmentIndex].Substring(0, 3) : "";
			}
			// A PRD is accepted even when no ROL came first. In that case roleClinicalHistory
			// stays null.
			if (segmentName == "PRD")
			{
				providerDataClinicalHistory = new PRD_Segment(segments[currentSegmentIndex++], fieldSeperator, encodingChars);
				segmentName = currentSegmentIndex < segments.Length ? segments[currentSegmentIndex].Substring(0, 3) : "";
			}
		}

		#region Structure Helper Methods
		/// <summary>
		/// Checks if a string is part of the HL7 structure
		/// </summary>
		public static bool Contains(string str)
		{
			// ROL and PRD both count as members, so an enclosing parser passes either of them to
			// this group.
			if (str == "ROL") { return true; }
			if (str == "PRD") { return true; }
			return false;
		}
		/// <summary>
		/// Checks if a string is the beginning of the hl7 structure
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			// Only ROL starts the group. An enclosing parser splitting on it turns ROL, PRD, ROL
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
			// Present segments are written in the order ROL then PRD, each with a leading carriage
			// return. Null members write nothing.
			if (roleClinicalHistory != null) { result.Append(segDelim + roleClinicalHistory.ToString(fieldSeperator, encodingChars)); }
			if (providerDataClinicalHistory != null) { result.Append(segDelim + providerDataClinicalHistory.ToString(fieldSeperator, encodingChars)); }
			return result.ToString();
		}
		#endregion
	}
}
