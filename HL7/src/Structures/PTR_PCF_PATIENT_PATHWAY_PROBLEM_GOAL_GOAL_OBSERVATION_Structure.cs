using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;

namespace HL7.Structures
{
	/// <summary>
	/// This class represent the components PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure
	/// </summary>
	public class PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure : Structure
	{
		#region Instance Variables
		private HL7.Segments.OBX_Segment 	_observationResult;
		private HL7.Segments.NTE_Segment[] 	_notesCommentsObservationResultComments;
		#endregion

		#region Properties
		/// <summary>
		/// Get or Set the PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_STRUCTURE observationResult
		/// </summary>
		public HL7.Segments.OBX_Segment observationResult
		{
			get { return _observationResult; }
			set { _observationResult = value; }
		}

		/// <summary>
		/// Get or Set the PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_STRUCTURE notesCommentsObservationResultComments
		/// </summary>
		public HL7.Segments.NTE_Segment[] notesCommentsObservationResultComments
		{
			get { return _notesCommentsObservationResultComments; }
			set { _notesCommentsObservationResultComments = value; }
		}

		#endregion
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure class
		/// </summary>
		public PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure() : base()
		{}

		/// <summary>
		/// Initialize and parse a new instance of the PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure class.
		/// </summary>
		/// <param name="segments">
		/// Array of string containing a HL7 Structure (segments group)
		/// </param>
		public PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure( String[] segments ) : base()
		{
			char[] encodingChars = {'^', '~', '\\', '&'}; 
			StructureParser( segments, '|',encodingChars );
		}

		/// <summary>
		/// Initialize and parse a new instance of the PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure class.
		/// </summary>
		/// <param name="segments">
		/// Array of string containing a HL7 Structure (segments group)
		/// </param>
		/// <param name="fieldSeperator">Character to use as field Seperator</param>
		/// <param name="encodingChars">Chararacters used as encodingChars{component^subcomponent~repetition\escape&subsubcomponent}</param>
		public PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure( String[] segments, char fieldSeperator, char[] encodingChars   ) : base()
		{
			StructureParser( segments, fieldSeperator,encodingChars );
		}
		#endregion
		#region Abstract Implementation

		/// <summary>
		/// Reads an optional OBX and then every NTE that follows, stopping at the first name that
		/// fits neither. Later segments are ignored, and each segment must be at least three
		/// characters long.
		/// </summary>
		protected override void Parser( String[] segments, char fieldSeperator, char[] encodingChars )
		{
			int i = 0;
			// An empty segments array throws here, because index 0 is read without a length check.
			string strSegmentName = segments[i].Substring( 0, 3 );
			List<HL7.Segments.NTE_Segment> glNotesCommentsObservationResultComments = new List<HL7.Segments.NTE_Segment>();
			if (strSegmentName == "OBX")
			{
				observationResult = new HL7.Segments.OBX_Segment(segments[i++], fieldSeperator, encodingChars  );
				// At the end of the array the name is set to empty, which stops the loop that
				// follows.
				strSegmentName = i < segments.Length ?  segments[ i ].Substring( 0, 3 ) : "";
			}
			while (strSegmentName == "NTE")
			{
				glNotesCommentsObservationResultComments.Add(new HL7.Segments.NTE_Segment(segments[i++], fieldSeperator, encodingChars  ));
				strSegmentName = i < segments.Length ?  segments[ i ].Substring( 0, 3 ) : "";
			}
			// This array is set even when there are no notes, so after parsing it is empty instead
			// of null.
			notesCommentsObservationResultComments = glNotesCommentsObservationResultComments.ToArray();
		}

		/// <summary>
		/// Gives the parent the segment names that belong to this group, and that parent uses them
		/// to find where the group ends.
		/// </summary>
		public static bool Contains( String str )
		{
			if (str == "OBX") return true;
			else if (str == "NTE") return true;
			else return false;
		}
		
		/// <summary>
		/// A new group starts only at OBX. An NTE that comes straight after earlier notes stays in
		/// the current group.
		/// </summary>
		public static bool StartOfStructure( String str )
		{
			if (str == "OBX") return true;
			else return false;
		}
		#endregion
		#region ToString
		protected override String StructureToString( char fieldSeperator, char[] encodingChars )
		{
			StringBuilder ret = new StringBuilder();
			StringBuilder subSeg = new StringBuilder();
			char cr = (char)HL7Constants.ASCII_CR;
			if (observationResult != null)
			{
				// The CR goes before each segment rather than after it, so the text of nested
				// groups can be joined directly.
				ret.Append(cr + this.observationResult.ToString(fieldSeperator, encodingChars  ));
			}
			if (notesCommentsObservationResultComments != null && notesCommentsObservationResultComments.Count() != 0)
			{
				foreach(HL7.Segments.NTE_Segment curSeg in notesCommentsObservationResultComments)
				{
					subSeg.Append(cr);
					subSeg.Append(curSeg.ToString(fieldSeperator,encodingChars));
				}
				ret.Append(subSeg);
				subSeg = new StringBuilder();
			}

			return ret.ToString();
		}
		#endregion
	}
}
