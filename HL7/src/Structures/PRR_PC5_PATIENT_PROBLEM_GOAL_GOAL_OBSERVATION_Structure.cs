using HL7.Tables;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
	/// <summary>
	/// Object representation for the HL7 structure PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_OBSERVATION with the data type Group with a cardinality of [0..1].
	/// <para>
	/// Refer to HL7 v2.6 Component Table: PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_OBSERVATION documentation for more details.
	/// </para>
	/// </summary>
	public class PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_OBSERVATION_Structure : Structure
	{
		private OBX_Segment _observationResult = null;
		private NTE_Segment[] _notesCommentsObservationResultComments = null;
	
		/// <summary>
		/// Gets or sets the observation/result.
		/// <para>
		/// OBX : Observation/Result is a element with cardinality [1..1].
		/// </para>
		/// <para>
		/// Refer to your HL7 v2.6 documentation for OBX for relevant documentation around  its use.
		/// </para>
		/// </summary>
		public OBX_Segment observationResult
		{
			get { return _observationResult; }
			set { _observationResult = value; }
		}

		/// <summary>
		/// Gets or sets the notes/comments(for OBSERVATION_RESULT/Comments).
		/// <para>
		/// NTE : Notes/Comments(for OBSERVATION_RESULT/Comments) is a element with cardinality [0..*].
		/// </para>
		/// <para>
		/// Refer to your HL7 v2.6 documentation for NTE for relevant documentation around  its use.
		/// </para>
		/// </summary>
		public NTE_Segment[] notesCommentsObservationResultComments
		{
			get { return _notesCommentsObservationResultComments; }
			set { _notesCommentsObservationResultComments = value; }
		}

	  
		/// <summary>
		/// Initializes a new instance of the PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_OBSERVATION_Structure class.
		/// </summary>
		public PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_OBSERVATION_Structure()
			:base()
		{ 
		
		}

		/// <summary>
		/// Initializes a new instance of the PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_OBSERVATION_Structure class.
		/// </summary>
		/// <param name="segments">HL7 Encoded string array.</param>
		public PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_OBSERVATION_Structure(string[] segments)
			: base()
		{ 
			StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
		}

		/// <summary>
		/// Initializes a new instance of the PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_OBSERVATION_Structure class.
		/// </summary>
		/// <param name="segments">HL7 Encoded string array.</param>
		/// <param name="fieldSeperator">Field seperator character.</param>
		/// <param name="encodingChars">Encoding characters to use.</param>
		public PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
			: base()
		{ 
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		/// <exclude />
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int offset = 0;
			
			// Needs a first line of at least three characters. OBX is optional, and its absence
			// leaves observationResult null.
			string identifier = segments[offset].Substring(0,3);

			List<NTE_Segment> _temp_notesCommentsObservationResultComments = new List<NTE_Segment>();

			if (identifier == "OBX")
			{
				observationResult = new OBX_Segment(segments[offset++], fieldSeperator, encodingChars);
				identifier = offset<segments.Length ? segments[offset].Substring(0,3) : "";
			}

			// Only NTE lines immediately following are taken as comments; the first other
			// identifier ends the group.
			while (identifier == "NTE")
			{
				_temp_notesCommentsObservationResultComments.Add(new NTE_Segment(segments[offset++], fieldSeperator, encodingChars));
				identifier = offset<segments.Length ? segments[offset].Substring(0,3) : "";
			}

			// Stored as an empty array when there are no NTE lines, so later reads need not check
			// for null after parsing.
			this.notesCommentsObservationResultComments = _temp_notesCommentsObservationResultComments.ToArray();
		}
		
		/// <summary>
		/// Determines whether the specified string is a valid segment for PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_OBSERVATION.
		/// </summary>
		/// <param name="str">String containing HL7 segment type string code e.g. "MSH".</param>
		/// <returns>true if matched; otherwise false.</returns>
		public static bool Contains(string str)
		{
			if (str == "OBX") return true;
			else if (str == "NTE") return true;
            else return false;
		    
		}

		/// <summary>
		/// Determines whether the specified string is the starting segment for PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_OBSERVATION.
		/// </summary>
		/// <param name="str">String containing HL7 segment type string code e.g. "MSH".</param>
		/// <returns>true if matched; otherwise false.</returns>
		public static bool StartOfStructure(string str)
		{
			if (str == "OBX") return true;
			else return false;
		    
		}

		/// <exclude />
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder result = new StringBuilder();
			StringBuilder sb = new StringBuilder();
			char terChar = '\r';
	
			if (observationResult != null)
			{
				// Output order is OBX then its notes, each segment preceded by a carriage return,
				// so the result starts with the terminator.
				result.Append(terChar + observationResult.ToString(fieldSeperator, encodingChars));
			}

			if (notesCommentsObservationResultComments != null && notesCommentsObservationResultComments.Count() != 0)
			{
				foreach( NTE_Segment nte in notesCommentsObservationResultComments)
				{
					sb.Append(terChar);
					sb.Append(nte.ToString(fieldSeperator, encodingChars));
				}
				result.Append(sb);
				sb = new StringBuilder();
			}

			return result.ToString();
		}
	}
	
}
