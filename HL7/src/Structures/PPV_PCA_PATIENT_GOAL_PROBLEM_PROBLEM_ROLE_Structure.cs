/*
 * Models a role group: an optional ROL segment followed by any number of VAR segments, parsed from
 * an array of raw segments and written back as text. Parser advances one cursor through the array
 * and stops at the first segment that fits neither member. StructureToString writes ROL and then
 * each VAR, each after a carriage return. StartOfStructure marks ROL as the start of a new group
 * for enclosing parsers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;
using HL7.Tables;

namespace HL7.Structures
{
	public class PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_ROLE_Structure : Structure { 
		private global::HL7.Segments.ROL_Segment roleProblemValue;
		private global::HL7.Segments.VAR_Segment[] varianceRoleValue;

		public global::HL7.Segments.ROL_Segment roleProblem {
			get { return this.roleProblemValue; }
			set { this.roleProblemValue = value; } 
		}

		public global::HL7.Segments.VAR_Segment[] varianceRole {
			get { return this.varianceRoleValue; }
			set { this.varianceRoleValue = value; } 
		}

		public PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_ROLE_Structure() { }
		public PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_ROLE_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }
		public PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_ROLE_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }

		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int i = 0; 
			// Requires a non-empty array whose first segment has at least three characters.
			string structureName = segments[i].Substring(0, 3);

			List<global::HL7.Segments.VAR_Segment> varianceRoleTmp = new List<global::HL7.Segments.VAR_Segment>(); 

			// With segments ROL, VAR, VAR, the cursor ends at 3, structureName becomes empty, and
			// varianceRole gets two entries. With VAR first, roleProblem stays null and both VARs
			// are still collected.
			if (structureName == "ROL") { roleProblem = new global::HL7.Segments.ROL_Segment(segments[i++], fieldSeperator, encodingChars); structureName = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
			while (structureName == "VAR") { varianceRoleTmp.Add(new global::HL7.Segments.VAR_Segment(segments[i++], fieldSeperator, encodingChars)); structureName = i < segments.Length ? segments[i].Substring(0, 3) : ""; }

			varianceRole = varianceRoleTmp.ToArray();
		}

		public static new bool Contains(string str) { if (str == "ROL") { return true; } else if (str == "VAR") { return true; } else { return false; } }
		public static new bool StartOfStructure(string str) { if (str == "ROL") { return true; } else { return false; } }

		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder builder = new StringBuilder(); 
			StringBuilder segmentsBuilder = new StringBuilder();
			char segDelimiter = '\r';

			if (roleProblem != null) { builder.Append(string.Concat(segDelimiter, roleProblem.ToString(fieldSeperator, encodingChars))); }
			// Skipped when the array is null or empty, so a parsed group without VAR adds nothing
			// after the ROL text.
			if (varianceRole != null && varianceRole.Count() > 0) { foreach (global::HL7.Segments.VAR_Segment seg in varianceRole) { segmentsBuilder.Append(segDelimiter); segmentsBuilder.Append(seg.ToString(fieldSeperator, encodingChars)); } builder.Append(segmentsBuilder); segmentsBuilder = new StringBuilder(); }

			return builder.ToString();
		}
	}
}
