using System;
using System.Collections.Generic;
using System.Linq;
using HL7.Segments;

namespace HL7.Structures
{
	/// <summary>
	/// A Structure Class for CCR_I16_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL
	/// </summary>
	public class CCR_I16_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure : Structure
	{
		/// <summary>
		/// Gets or sets Observation Result
		/// </summary>
		public OBX_Segment[] observationResult { get; set; }
		/// <summary>
		/// Gets or sets Clinical History Object
		/// </summary>
		public CCR_I16_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure clinicalHistoryObject { get; set; }

		/// <summary>
		/// Initializes a new instance of the CCR_I16_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure class
		/// </summary>
		public CCR_I16_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure() : base() { }
		/// <summary>
		/// Initializes a new instance of the CCR_I16_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure class
		/// </summary>
		/// <param name="segments">An array of hl7 segment strings</param>
		public CCR_I16_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure(string[] segments)
		{
			// Uses the default field separator '|' and the encoding characters in the order
			// component, repetition, escape, subcomponent.
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		/// <summary>
		/// Initializes a new instance of the CCR_I16_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure class
		/// </summary>
		/// <param name="segments">An array of hl7 segment strings</param>
		/// <param name="fieldSeperator">The character used to seperate fields in a segment</param>
		/// <param name="encodingChars">An array of characters used to seperate fields, components and subcomponents</param>
		public CCR_I16_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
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
			// The object group is read first and the OBX segments after it. An OBX that comes
			// first skips the object step, leaving clinicalHistoryObject null.
			int currentSegmentIndex = 0;
			// Precondition: segments is non-empty and every entry is at least three characters
			// long. Otherwise the indexing or Substring throws.
			string segmentName = segments[currentSegmentIndex].Substring(0, 3);
			List<OBX_Segment> obx_list = new List<OBX_Segment>();
			if (CCR_I16_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure.Contains(segmentName))
			{
				List<string> structsegs = new List<string>();
				// Unlike the parent, this loop never splits on a start segment, so every
				// consecutive accepted segment goes into a single object.
				while (CCR_I16_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure.Contains(segmentName))
				{
					structsegs.Add(segments[currentSegmentIndex++]);
					if (currentSegmentIndex < segments.Length) { segmentName = segments[currentSegmentIndex].Substring(0, 3); }
					else { segmentName = ""; break; }
				}
				// Built only when at least one object segment was collected.
				clinicalHistoryObject = new CCR_I16_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure(structsegs.ToArray(), fieldSeperator, encodingChars);
			}
			// Any number of trailing OBX segments are taken. The first non-OBX segment ends
			// parsing.
			while (segmentName == "OBX")
			{
				obx_list.Add(new OBX_Segment(segments[currentSegmentIndex++], fieldSeperator, encodingChars));
				segmentName = currentSegmentIndex < segments.Length ? segments[currentSegmentIndex].Substring(0, 3) : "";
			}

			// observationResult is always non-null after parsing and is empty when no OBX
			// followed.
			observationResult = obx_list.ToArray();
		}

		#region Structure Helper Methods
		/// <summary>
		/// Checks if a string is part of the HL7 structure
		/// </summary>
		public static bool Contains(string str)
		{
			if (str == "OBX") { return true; }
			// Delegating keeps this group's membership in step with the object group's accepted
			// names.
			if (CCR_I16_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure.Contains(str)) { return true; }
			return false;
		}
		/// <summary>
		/// Checks if a string is the beginning of the hl7 structure
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			// A detail group starts exactly where its object group starts, so an OBX never begins
			// a new detail group in the parent.
			if (CCR_I16_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure.StartOfStructure(str)) { return true; }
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
			// The object's text is appended as returned, with no delimiter added here. Only the
			// OBX segments get a carriage return below.
			if (clinicalHistoryObject != null) { result.Append(clinicalHistoryObject.ToString(fieldSeperator, encodingChars)); }
			// OBX segments are written after the object, matching the parse order.
			if (observationResult != null && observationResult.Count() > 0)
			{
				foreach (OBX_Segment seg in observationResult)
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
