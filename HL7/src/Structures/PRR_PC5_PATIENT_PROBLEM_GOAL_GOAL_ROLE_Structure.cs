using HL7.Tables;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
	/// <summary>
	/// Object representation for the HL7 structure PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_ROLE with the data type Group with a cardinality of [0..1].
	/// <para>
	/// Refer to HL7 v2.6 Component Table: PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_ROLE documentation for more details.
	/// </para>
	/// </summary>
	public class PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_ROLE_Structure : Structure
	{
		private ROL_Segment _roleGoal = null;
		private VAR_Segment[] _varianceRole = null;
	
		/// <summary>
		/// Gets or sets the role/goal.
		/// <para>
		/// ROL : Role/Goal is a element with cardinality [1..1].
		/// </para>
		/// <para>
		/// Refer to your HL7 v2.6 documentation for ROL for relevant documentation around  its use.
		/// </para>
		/// </summary>
		public ROL_Segment roleGoal
		{
			get { return _roleGoal; }
			set { _roleGoal = value; }
		}

		/// <summary>
		/// Gets or sets the variance/role.
		/// <para>
		/// VAR : Variance/Role is a element with cardinality [0..*].
		/// </para>
		/// <para>
		/// Refer to your HL7 v2.6 documentation for VAR for relevant documentation around  its use.
		/// </para>
		/// </summary>
		public VAR_Segment[] varianceRole
		{
			get { return _varianceRole; }
			set { _varianceRole = value; }
		}

	  
		/// <summary>
		/// Initializes a new instance of the PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_ROLE_Structure class.
		/// </summary>
		public PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_ROLE_Structure()
			:base()
		{ 
		
		}

		/// <summary>
		/// Initializes a new instance of the PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_ROLE_Structure class.
		/// </summary>
		/// <param name="segments">HL7 Encoded string array.</param>
		public PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_ROLE_Structure(string[] segments)
			: base()
		{ 
			StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
		}

		/// <summary>
		/// Initializes a new instance of the PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_ROLE_Structure class.
		/// </summary>
		/// <param name="segments">HL7 Encoded string array.</param>
		/// <param name="fieldSeperator">Field seperator character.</param>
		/// <param name="encodingChars">Encoding characters to use.</param>
		public PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_ROLE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
			: base()
		{ 
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		/// <exclude />
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int offset = 0;
			
			// Precondition: at least one line of three or more characters. ROL is optional, and a
			// missing ROL leaves roleGoal null.
			string identifier = segments[offset].Substring(0,3);

			List<VAR_Segment> _temp_varianceRole = new List<VAR_Segment>();

			if (identifier == "ROL")
			{
				roleGoal = new ROL_Segment(segments[offset++], fieldSeperator, encodingChars);
				identifier = offset<segments.Length ? segments[offset].Substring(0,3) : "";
			}

			// VAR lines are consumed only directly after the ROL position; any other identifier
			// stops parsing silently.
			while (identifier == "VAR")
			{
				_temp_varianceRole.Add(new VAR_Segment(segments[offset++], fieldSeperator, encodingChars));
				identifier = offset<segments.Length ? segments[offset].Substring(0,3) : "";
			}

			// Always assigned, so varianceRole is an empty array rather than null when no VAR
			// lines are present.
			this.varianceRole = _temp_varianceRole.ToArray();
		}
		
		/// <summary>
		/// Determines whether the specified string is a valid segment for PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_ROLE.
		/// </summary>
		/// <param name="str">String containing HL7 segment type string code e.g. "MSH".</param>
		/// <returns>true if matched; otherwise false.</returns>
		public static bool Contains(string str)
		{
			if (str == "ROL") return true;
			else if (str == "VAR") return true;
            else return false;
		    
		}

		/// <summary>
		/// Determines whether the specified string is the starting segment for PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_ROLE.
		/// </summary>
		/// <param name="str">String containing HL7 segment type string code e.g. "MSH".</param>
		/// <returns>true if matched; otherwise false.</returns>
		public static bool StartOfStructure(string str)
		{
			if (str == "ROL") return true;
			else return false;
		    
		}

		/// <exclude />
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder result = new StringBuilder();
			StringBuilder sb = new StringBuilder();
			char terChar = '\r';
	
			if (roleGoal != null)
			{
				// A leading carriage return per segment; an empty string results when both members
				// are null or empty.
				result.Append(terChar + roleGoal.ToString(fieldSeperator, encodingChars));
			}

			if (varianceRole != null && varianceRole.Count() != 0)
			{
				foreach( VAR_Segment var in varianceRole)
				{
					sb.Append(terChar);
					sb.Append(var.ToString(fieldSeperator, encodingChars));
				}
				result.Append(sb);
				sb = new StringBuilder();
			}

			return result.ToString();
		}
	}
	
}
