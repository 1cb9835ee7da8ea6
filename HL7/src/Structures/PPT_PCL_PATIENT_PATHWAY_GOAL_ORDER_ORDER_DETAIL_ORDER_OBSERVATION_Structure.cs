using HL7.Tables;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
	/// <summary>
	/// Object representation for the HL7 structure PPT_PCL_PATIENT_PATHWAY_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION with the data type Group with a cardinality of [0..1].
	/// <para>
	/// Refer to HL7 v2.6 Component Table: PPT_PCL_PATIENT_PATHWAY_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION documentation for more details.
	/// </para>
	/// </summary>
	public class PPT_PCL_PATIENT_PATHWAY_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure : Structure
	{
		private OBX_Segment _observationResult = null;
		private NTE_Segment[] _notesCommentsObservationComments = null;
		private VAR_Segment[] _varianceObservationResult = null;
	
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
		/// Gets or sets the notes/comments (for Observation Comments)
		/// <para>
		/// NTE : Notes/Comments (for Observation Comments) is a element with cardinality [0..*].
		/// </para>
		/// <para>
		/// Refer to your HL7 v2.6 documentation for NTE for relevant documentation around  its use.
		/// </para>
		/// </summary>
		public NTE_Segment[] notesCommentsObservationComments
		{
			get { return _notesCommentsObservationComments; }
			set { _notesCommentsObservationComments = value; }
		}

		/// <summary>
		/// Gets or sets the variance/observation result.
		/// <para>
		/// VAR : Variance/Observation Result is a element with cardinality [0..*].
		/// </para>
		/// <para>
		/// Refer to your HL7 v2.6 documentation for VAR for relevant documentation around  its use.
		/// </para>
		/// </summary>
		public VAR_Segment[] varianceObservationResult
		{
			get { return _varianceObservationResult; }
			set { _varianceObservationResult = value; }
		}

	  
		/// <summary>
		/// Initializes a new instance of the PPT_PCL_PATIENT_PATHWAY_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure class.
		/// </summary>
		public PPT_PCL_PATIENT_PATHWAY_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure()
			:base()
		{ 
		
		}

		/// <summary>
		/// Initializes a new instance of the PPT_PCL_PATIENT_PATHWAY_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure class.
		/// </summary>
		/// <param name="segments">HL7 Encoded string array.</param>
		public PPT_PCL_PATIENT_PATHWAY_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure(string[] segments)
			: base()
		{ 
			StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
		}

		/// <summary>
		/// Initializes a new instance of the PPT_PCL_PATIENT_PATHWAY_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure class.
		/// </summary>
		/// <param name="segments">HL7 Encoded string array.</param>
		/// <param name="fieldSeperator">Field seperator character.</param>
		/// <param name="encodingChars">Encoding characters to use.</param>
		public PPT_PCL_PATIENT_PATHWAY_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
			: base()
		{ 
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		/// <exclude />
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int offset = 0;
			
			// Needs a first line of at least three characters. Parsing order is optional OBX, then
			// NTE lines, then VAR lines.
			string identifier = segments[offset].Substring(0,3);

			List<NTE_Segment> _temp_notesCommentsObservationComments = new List<NTE_Segment>();
			List<VAR_Segment> _temp_varianceObservationResult = new List<VAR_Segment>();

			if (identifier == "OBX")
			{
				observationResult = new OBX_Segment(segments[offset++], fieldSeperator, encodingChars);
				identifier = offset<segments.Length ? segments[offset].Substring(0,3) : "";
			}

			while (identifier == "NTE")
			{
				_temp_notesCommentsObservationComments.Add(new NTE_Segment(segments[offset++], fieldSeperator, encodingChars));
				identifier = offset<segments.Length ? segments[offset].Substring(0,3) : "";
			}

			// VAR is read only after the NTE run; an NTE following a VAR ends parsing and is not
			// kept.
			while (identifier == "VAR")
			{
				_temp_varianceObservationResult.Add(new VAR_Segment(segments[offset++], fieldSeperator, encodingChars));
				identifier = offset<segments.Length ? segments[offset].Substring(0,3) : "";
			}

			// Both lists are stored as arrays even when empty, so these members are non-null after
			// parsing.
			this.notesCommentsObservationComments = _temp_notesCommentsObservationComments.ToArray();
			this.varianceObservationResult = _temp_varianceObservationResult.ToArray();
		}
		
		/// <summary>
		/// Determines whether the specified string is a valid segment for PPT_PCL_PATIENT_PATHWAY_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION.
		/// </summary>
		/// <param name="str">String containing HL7 segment type string code e.g. "MSH".</param>
		/// <returns>true if matched; otherwise false.</returns>
		public static bool Contains(string str)
		{
			if (str == "OBX") return true;
			else if (str == "NTE") return true;
			else if (str == "VAR") return true;
            else return false;
		    
		}

		/// <summary>
		/// Determines whether the specified string is the starting segment for PPT_PCL_PATIENT_PATHWAY_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION.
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
				// Writes OBX, notes, then variances, the same order the parser expects, each with
				// a leading carriage return.
				result.Append(terChar + observationResult.ToString(fieldSeperator, encodingChars));
			}

			if (notesCommentsObservationComments != null && notesCommentsObservationComments.Count() != 0)
			{
				foreach( NTE_Segment nte in notesCommentsObservationComments)
				{
					sb.Append(terChar);
					sb.Append(nte.ToString(fieldSeperator, encodingChars));
				}
				result.Append(sb);
				sb = new StringBuilder();
			}

			// The shared builder was reset after the notes block, so variance text is not appended
			// twice.
			if (varianceObservationResult != null && varianceObservationResult.Count() != 0)
			{
				foreach( VAR_Segment var in varianceObservationResult)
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
