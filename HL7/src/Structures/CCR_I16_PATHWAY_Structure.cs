/*
 * Holds one PATHWAY group: an optional PTH segment, repeated VAR segments, repeated ROLE_PATHWAY
 * nested groups and repeated OBX segments. Parser reads them with one cursor in that order and
 * stops at the first segment that fits none of the remaining steps. StructureToString writes the
 * parts back in the same order. Contains and StartOfStructure tell an enclosing parser which names
 * belong to this group and that a new repeat begins at PTH.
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
	/// <p>Group Name: PATHWAY</p> 	 
	/// <p>Parent Structure: CCR_I16</p> 	
	/// </summary> 	
	public class CCR_I16_PATHWAY_Structure : Structure
	{
		/// <summary>
		/// The arrays keep input order, and Parser sets each one to an array, possibly empty,
		/// rather than null. pathway stays null unless a PTH opens the input.
		/// </summary>
		private PTH_Segment _pathway;
		private VAR_Segment[] _variancePathway;
		private OBX_Segment[] _observationResult;
		private CCR_I16_PATHWAY_ROLE_PATHWAY_Structure[] _rolePathway;

		public PTH_Segment pathway
		{
			get { return _pathway; }
			set { _pathway = value; }
		}

		public VAR_Segment[] variancePathway
		{
			get { return _variancePathway; }
			set { _variancePathway = value; }
		}

		public OBX_Segment[] observationResult
		{
			get { return _observationResult; }
			set { _observationResult = value; }
		}

		public CCR_I16_PATHWAY_ROLE_PATHWAY_Structure[] rolePathway
		{
			get { return _rolePathway; }
			set { _rolePathway = value; }
		}
		
	
		#region Constructors

		public CCR_I16_PATHWAY_Structure()
		{ }
		
		public CCR_I16_PATHWAY_Structure(string[] segments)
		{
			this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		
		public CCR_I16_PATHWAY_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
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
			int segmentPosition = 0;
			// segments must be non-empty, and its first string at least three characters long, or
			// this line throws.
			string segmentName = segments[segmentPosition].Substring(0,3);
			List<VAR_Segment> variancePathway_LIST = new List<VAR_Segment>();
			List<OBX_Segment> observationResult_LIST = new List<OBX_Segment>();
			List<CCR_I16_PATHWAY_ROLE_PATHWAY_Structure> rolePathway_LIST = new List<CCR_I16_PATHWAY_ROLE_PATHWAY_Structure>();
			// A PTH is taken only as the first segment.
			if (segmentName == "PTH")
			{
				this.pathway = new PTH_Segment(segments[segmentPosition++], fieldSeperator, encodingChars);
				segmentName = (segmentPosition < segments.Length) ? segments[segmentPosition].Substring(0,3) : "";
			}
			// Each consecutive VAR becomes one entry; the run ends at the first other name.
			while (segmentName == "VAR")
			{
				variancePathway_LIST.Add(new VAR_Segment(segments[segmentPosition++], fieldSeperator, encodingChars));
				segmentName = (segmentPosition < segments.Length) ? segments[segmentPosition].Substring(0,3) : "";
			}
			// Role groups are cut from the run of names that the role group's Contains accepts. A
			// start name that arrives while segments are already buffered closes the current
			// repeat, and the last buffer is added after the loop. For a role group starting at S
			// and a name U it does not accept, the names S, T, S, U give the repeats [S, T] and
			// [S], and U goes on to the OBX step.
			if (CCR_I16_PATHWAY_ROLE_PATHWAY_Structure.Contains(segmentName))
			{
				List<string> segmentsOfStruct = new List<string> ();
				while (CCR_I16_PATHWAY_ROLE_PATHWAY_Structure.Contains(segmentName))
				{
					if (CCR_I16_PATHWAY_ROLE_PATHWAY_Structure.StartOfStructure(segmentName) && segmentsOfStruct.Count > 0)
					{
						rolePathway_LIST.Add(new CCR_I16_PATHWAY_ROLE_PATHWAY_Structure(segmentsOfStruct.ToArray(), fieldSeperator, encodingChars));
						segmentsOfStruct = new List<string>();
					}
					segmentsOfStruct.Add(segments[segmentPosition++]);
					if (segmentPosition < segments.Length)
					{
						segmentName = segments[segmentPosition].Substring(0,3);
					}
					else
					{
						// Reaching the end of input clears the name and exits the loop, so the OBX
						// loop below does not run.
						segmentName = "";
						break;
					}
				}
				rolePathway_LIST.Add(new CCR_I16_PATHWAY_ROLE_PATHWAY_Structure(segmentsOfStruct.ToArray(), fieldSeperator, encodingChars));
			}
			// OBX segments are read last. The first name that is not OBX ends parsing, and later
			// segments are left unread without an error.
			while (segmentName == "OBX")
			{
				observationResult_LIST.Add(new OBX_Segment(segments[segmentPosition++], fieldSeperator, encodingChars));
				segmentName = (segmentPosition < segments.Length) ? segments[segmentPosition].Substring(0,3) : "";
			}
			// The lists become arrays even when they are empty.
			this.variancePathway = variancePathway_LIST.ToArray();
			this.observationResult = observationResult_LIST.ToArray();
			this.rolePathway = rolePathway_LIST.ToArray();
		}
		
		/// <summary>
		/// Confirms if a segment is contained in this structure.
		/// </summary>
		/// <param name="str">Segment name.</param>
		public static bool Contains(string str)
		{
			// Includes every name the role group accepts, so an enclosing parser keeps a pathway's
			// role segments inside this group.
			if (str == "PTH")
				return true;
			if (str == "VAR")
				return true;
			if (str == "OBX")
				return true;
			if (CCR_I16_PATHWAY_ROLE_PATHWAY_Structure.Contains(str))
				return true;
			return false;
		}

		/// <summary>
		/// Confirms if a segment is the first segment of the current structure.
		/// </summary>
		/// <param name="str">Segment name.</param>
		public static bool StartOfStructure(string str)
		{
			// Only PTH marks the start of a new repeat of this group.
			if (str == "PTH")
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
			// Each segment written here gets a leading '\r', so the text begins with a carriage
			// return and has none at the end.
			char lineEnd = '\r';
			if (this.pathway != null)
			{
				structureFinalString.Append(lineEnd + this.pathway.ToString(fieldSeperator, encodingChars));
			}
			if (this.variancePathway != null && this.variancePathway.Count() > 0)
			{
				foreach (VAR_Segment item in this.variancePathway)
				{
					sbRepeats.Append(lineEnd);
					sbRepeats.Append(item.ToString(fieldSeperator, encodingChars));
				}
				structureFinalString.Append(sbRepeats);
				sbRepeats = new StringBuilder();
			}
			// Role groups are appended without a '\r' added here, unlike the VAR and OBX segments
			// on either side. sbRepeats is reset after each block so its text is written only
			// once.
			if (this.rolePathway != null && this.rolePathway.Count() > 0)
			{
				foreach (CCR_I16_PATHWAY_ROLE_PATHWAY_Structure item in this.rolePathway)
				{
					sbRepeats.Append(item.ToString(fieldSeperator, encodingChars));
				}
				structureFinalString.Append(sbRepeats);
				sbRepeats = new StringBuilder();
			}
			if (this.observationResult != null && this.observationResult.Count() > 0)
			{
				foreach (OBX_Segment item in this.observationResult)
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
