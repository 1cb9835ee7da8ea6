/*
 * Turns an ordered run of HL7 segment strings into one problem group and writes it back out in the
 * same order. The group is an optional PRB segment, then repeated NTE and VAR segments, then five
 * kinds of nested groups: role, pathway, observation, goal and order. Parser overrides the base
 * class hook: it walks the strings once with a single index and fills the fields, or leaves them
 * as empty arrays. The static Contains and StartOfStructure let an enclosing parser decide which
 * segment names belong here and where a new repeat begins. Parser makes the same calls on the
 * nested group types to split its own input.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;

namespace HL7.Structures
{
	/// <summary>
	/// This class represent the components PRR_PC5_PATIENT_PROBLEM_Structure
	/// </summary>
	public class PRR_PC5_PATIENT_PROBLEM_Structure : Structure
	{
		#region Instance Variables
		/// <summary>
		/// Holds the single PRB segment; it stays null when the first string does not start with
		/// PRB.
		/// </summary>
		private HL7.Segments.PRB_Segment 	_detailProblem;
		/// <summary>
		/// After Parser runs, this and every array field below is set to an array, empty if nothing
		/// matched. The setters accept null, and StructureToString skips null arrays.
		/// </summary>
		private HL7.Segments.NTE_Segment[] 	_notesCommentsProblemComments;
		private HL7.Segments.VAR_Segment[] 	_varianceProblem;
		private HL7.Structures.PRR_PC5_PATIENT_PROBLEM_PROBLEM_ROLE_Structure[] 	_problemRole;
		private HL7.Structures.PRR_PC5_PATIENT_PROBLEM_PROBLEM_PATHWAY_Structure[] 	_problemPathway;
		private HL7.Structures.PRR_PC5_PATIENT_PROBLEM_PROBLEM_OBSERVATION_Structure[] 	_problemObservation;
		private HL7.Structures.PRR_PC5_PATIENT_PROBLEM_GOAL_Structure[] 	_goal1;
		private HL7.Structures.PRR_PC5_PATIENT_PROBLEM_ORDER_Structure[] 	_order;
		#endregion

		#region Properties
		/// <summary>
		/// Get or Set the PRR_PC5_PATIENT_PROBLEM_STRUCTURE detailProblem
		/// </summary>
		public HL7.Segments.PRB_Segment detailProblem
		{
			get { return _detailProblem; }
			set { _detailProblem = value; }
		}

		/// <summary>
		/// Get or Set the PRR_PC5_PATIENT_PROBLEM_STRUCTURE notesCommentsProblemComments
		/// </summary>
		public HL7.Segments.NTE_Segment[] notesCommentsProblemComments
		{
			get { return _notesCommentsProblemComments; }
			set { _notesCommentsProblemComments = value; }
		}

		/// <summary>
		/// Get or Set the PRR_PC5_PATIENT_PROBLEM_STRUCTURE varianceProblem
		/// </summary>
		public HL7.Segments.VAR_Segment[] varianceProblem
		{
			get { return _varianceProblem; }
			set { _varianceProblem = value; }
		}

		/// <summary>
		/// Get or Set the PRR_PC5_PATIENT_PROBLEM_STRUCTURE problemRole
		/// </summary>
		public HL7.Structures.PRR_PC5_PATIENT_PROBLEM_PROBLEM_ROLE_Structure[] problemRole
		{
			get { return _problemRole; }
			set { _problemRole = value; }
		}

		/// <summary>
		/// Get or Set the PRR_PC5_PATIENT_PROBLEM_STRUCTURE problemPathway
		/// </summary>
		public HL7.Structures.PRR_PC5_PATIENT_PROBLEM_PROBLEM_PATHWAY_Structure[] problemPathway
		{
			get { return _problemPathway; }
			set { _problemPathway = value; }
		}

		/// <summary>
		/// Get or Set the PRR_PC5_PATIENT_PROBLEM_STRUCTURE problemObservation
		/// </summary>
		public HL7.Structures.PRR_PC5_PATIENT_PROBLEM_PROBLEM_OBSERVATION_Structure[] problemObservation
		{
			get { return _problemObservation; }
			set { _problemObservation = value; }
		}

		/// <summary>
		/// Get or Set the PRR_PC5_PATIENT_PROBLEM_STRUCTURE goal1
		/// </summary>
		public HL7.Structures.PRR_PC5_PATIENT_PROBLEM_GOAL_Structure[] goal1
		{
			get { return _goal1; }
			set { _goal1 = value; }
		}

		/// <summary>
		/// Get or Set the PRR_PC5_PATIENT_PROBLEM_STRUCTURE order
		/// </summary>
		public HL7.Structures.PRR_PC5_PATIENT_PROBLEM_ORDER_Structure[] order
		{
			get { return _order; }
			set { _order = value; }
		}

		#endregion
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the PRR_PC5_PATIENT_PROBLEM_Structure class
		/// </summary>
		public PRR_PC5_PATIENT_PROBLEM_Structure() : base()
		{}

		/// <summary>
		/// Initialize and parse a new instance of the PRR_PC5_PATIENT_PROBLEM_Structure class.
		/// </summary>
		/// <param name="segments">
		/// Array of string containing a HL7 Structure (segments group)
		/// </param>
		public PRR_PC5_PATIENT_PROBLEM_Structure( String[] segments ) : base()
		{
			// These are the default HL7 delimiters, used when the caller gives none: a pipe
			// between fields and four encoding characters.
			char[] encodingChars = {'^', '~', '\\', '&'}; 
			StructureParser( segments, '|',encodingChars );
		}

		/// <summary>
		/// Initialize and parse a new instance of the PRR_PC5_PATIENT_PROBLEM_Structure class.
		/// </summary>
		/// <param name="segments">
		/// Array of string containing a HL7 Structure (segments group)
		/// </param>
		/// <param name="fieldSeperator">Character to use as field Seperator</param>
		/// <param name="encodingChars">Chararacters used as encodingChars{component^subcomponent~repetition\escape&subsubcomponent}</param>
		public PRR_PC5_PATIENT_PROBLEM_Structure( String[] segments, char fieldSeperator, char[] encodingChars   ) : base()
		{
			StructureParser( segments, fieldSeperator,encodingChars );
		}
		#endregion
		#region Abstract Implementation

		/// <summary>
		/// Reads only the first three characters of each string as its segment name, so every
		/// string must have at least three characters or Substring throws. Sections are matched in
		/// a fixed order and the index only moves forward. Once a segment fits none of the
		/// remaining sections, it and everything after it is left unparsed.
		/// </summary>
		protected override void Parser( String[] segments, char fieldSeperator, char[] encodingChars )
		{
			int i = 0;
			// An empty segments array throws here, because index 0 is read before any length
			// check.
			string strSegmentName = segments[i].Substring( 0, 3 );
			List<HL7.Segments.NTE_Segment> glNotesCommentsProblemComments = new List<HL7.Segments.NTE_Segment>();
			List<HL7.Segments.VAR_Segment> glVarianceProblem = new List<HL7.Segments.VAR_Segment>();
			List<HL7.Structures.PRR_PC5_PATIENT_PROBLEM_PROBLEM_ROLE_Structure> glProblemRole = new List<HL7.Structures.PRR_PC5_PATIENT_PROBLEM_PROBLEM_ROLE_Structure>();
			List<HL7.Structures.PRR_PC5_PATIENT_PROBLEM_PROBLEM_PATHWAY_Structure> glProblemPathway = new List<HL7.Structures.PRR_PC5_PATIENT_PROBLEM_PROBLEM_PATHWAY_Structure>();
			List<HL7.Structures.PRR_PC5_PATIENT_PROBLEM_PROBLEM_OBSERVATION_Structure> glProblemObservation = new List<HL7.Structures.PRR_PC5_PATIENT_PROBLEM_PROBLEM_OBSERVATION_Structure>();
			List<HL7.Structures.PRR_PC5_PATIENT_PROBLEM_GOAL_Structure> glGoal1 = new List<HL7.Structures.PRR_PC5_PATIENT_PROBLEM_GOAL_Structure>();
			List<HL7.Structures.PRR_PC5_PATIENT_PROBLEM_ORDER_Structure> glOrder = new List<HL7.Structures.PRR_PC5_PATIENT_PROBLEM_ORDER_Structure>();
			// PRB is optional; without it, parsing goes straight on to the NTE check with i still
			// 0.
			if (strSegmentName == "PRB")
			{
				detailProblem = new HL7.Segments.PRB_Segment(segments[i++], fieldSeperator, encodingChars  );
				// An empty name marks the end of input, so no later check reads past the array.
				strSegmentName = i < segments.Length ?  segments[ i ].Substring( 0, 3 ) : "";
			}
			// Consumes consecutive NTE strings; an NTE that comes after VAR is not collected here.
			while (strSegmentName == "NTE")
			{
				glNotesCommentsProblemComments.Add(new HL7.Segments.NTE_Segment(segments[i++], fieldSeperator, encodingChars  ));
				strSegmentName = i < segments.Length ?  segments[ i ].Substring( 0, 3 ) : "";
			}
			while (strSegmentName == "VAR")
			{
				glVarianceProblem.Add(new HL7.Segments.VAR_Segment(segments[i++], fieldSeperator, encodingChars  ));
				strSegmentName = i < segments.Length ?  segments[ i ].Substring( 0, 3 ) : "";
			}
			// Nested groups are built by buffering raw strings in strTemp and flushing them into
			// one structure each time a segment that starts the group arrives while the buffer is
			// non-empty. Example with start name A and member B, input A B A B: A is buffered, B
			// is buffered, the second A flushes [A,B] as group one, and the last B ends the input.
			// The flush after the loop then builds [A,B] as group two. A first segment that is a
			// member but not a start still opens the first group.
			if (PRR_PC5_PATIENT_PROBLEM_PROBLEM_ROLE_Structure.Contains(strSegmentName))
			{
				List<string> strTemp = new List<string>();
				while (PRR_PC5_PATIENT_PROBLEM_PROBLEM_ROLE_Structure.Contains(strSegmentName))
				{
					if( PRR_PC5_PATIENT_PROBLEM_PROBLEM_ROLE_Structure.StartOfStructure(strSegmentName) && strTemp.Count > 0)
					{
						// Add all of the segments
						glProblemRole.Add(new HL7.Structures.PRR_PC5_PATIENT_PROBLEM_PROBLEM_ROLE_Structure(strTemp.ToArray(), fieldSeperator, encodingChars  ));
						strTemp = new List<string>();
					}
					// The string is added to the buffer before the next name is read, so a start
					// segment always opens the new group and never ends the old one.
					strTemp.Add(segments[i++]);
					if (i < segments.Length) {
						strSegmentName = segments[i].Substring(0, 3);
					}
					else
					{
						strSegmentName = "";
						// Breaking with an empty name ensures no later section's check matches,
						// while the flush below still builds the last buffered group.
						break;
					}
				}
				// The buffer is non-empty here because the if above guarantees at least one pass
				// through the loop, so each entry into this block yields one or more groups.
				glProblemRole.Add(new HL7.Structures.PRR_PC5_PATIENT_PROBLEM_PROBLEM_ROLE_Structure(strTemp.ToArray(), fieldSeperator, encodingChars  ));
			}
			if (PRR_PC5_PATIENT_PROBLEM_PROBLEM_PATHWAY_Structure.Contains(strSegmentName))
			{
				List<string> strTemp = new List<string>();
				while (PRR_PC5_PATIENT_PROBLEM_PROBLEM_PATHWAY_Structure.Contains(strSegmentName))
				{
					if( PRR_PC5_PATIENT_PROBLEM_PROBLEM_PATHWAY_Structure.StartOfStructure(strSegmentName) && strTemp.Count > 0)
					{
						// Add all of the segments
						glProblemPathway.Add(new HL7.Structures.PRR_PC5_PATIENT_PROBLEM_PROBLEM_PATHWAY_Structure(strTemp.ToArray(), fieldSeperator, encodingChars  ));
						strTemp = new List<string>();
					}
					strTemp.Add(segments[i++]);
					if (i < segments.Length) {
						strSegmentName = segments[i].Substring(0, 3);
					}
					else
					{
						strSegmentName = "";
						break;
					}
				}
				// This is the same buffering and flush scheme as for roles, applied to pathway
				// groups.
				glProblemPathway.Add(new HL7.Structures.PRR_PC5_PATIENT_PROBLEM_PROBLEM_PATHWAY_Structure(strTemp.ToArray(), fieldSeperator, encodingChars  ));
			}
			if (PRR_PC5_PATIENT_PROBLEM_PROBLEM_OBSERVATION_Structure.Contains(strSegmentName))
			{
				List<string> strTemp = new List<string>();
				while (PRR_PC5_PATIENT_PROBLEM_PROBLEM_OBSERVATION_Structure.Contains(strSegmentName))
				{
					if( PRR_PC5_PATIENT_PROBLEM_PROBLEM_OBSERVATION_Structure.StartOfStructure(strSegmentName) && strTemp.Count > 0)
					{
						// Add all of the segments
						glProblemObservation.Add(new HL7.Structures.PRR_PC5_PATIENT_PROBLEM_PROBLEM_OBSERVATION_Structure(strTemp.ToArray(), fieldSeperator, encodingChars  ));
						strTemp = new List<string>();
					}
					strTemp.Add(segments[i++]);
					if (i < segments.Length) {
						strSegmentName = segments[i].Substring(0, 3);
					}
					else
					{
						strSegmentName = "";
						break;
					}
				}
				// This is the same buffering and flush scheme, applied to observation groups.
				glProblemObservation.Add(new HL7.Structures.PRR_PC5_PATIENT_PROBLEM_PROBLEM_OBSERVATION_Structure(strTemp.ToArray(), fieldSeperator, encodingChars  ));
			}
			if (PRR_PC5_PATIENT_PROBLEM_GOAL_Structure.Contains(strSegmentName))
			{
				List<string> strTemp = new List<string>();
				while (PRR_PC5_PATIENT_PROBLEM_GOAL_Structure.Contains(strSegmentName))
				{
					if( PRR_PC5_PATIENT_PROBLEM_GOAL_Structure.StartOfStructure(strSegmentName) && strTemp.Count > 0)
					{
						// Add all of the segments
						glGoal1.Add(new HL7.Structures.PRR_PC5_PATIENT_PROBLEM_GOAL_Structure(strTemp.ToArray(), fieldSeperator, encodingChars  ));
						strTemp = new List<string>();
					}
					strTemp.Add(segments[i++]);
					if (i < segments.Length) {
						strSegmentName = segments[i].Substring(0, 3);
					}
					else
					{
						strSegmentName = "";
						break;
					}
				}
				// This is the same buffering and flush scheme, applied to goal groups.
				glGoal1.Add(new HL7.Structures.PRR_PC5_PATIENT_PROBLEM_GOAL_Structure(strTemp.ToArray(), fieldSeperator, encodingChars  ));
			}
			if (PRR_PC5_PATIENT_PROBLEM_ORDER_Structure.Contains(strSegmentName))
			{
				List<string> strTemp = new List<string>();
				while (PRR_PC5_PATIENT_PROBLEM_ORDER_Structure.Contains(strSegmentName))
				{
					if( PRR_PC5_PATIENT_PROBLEM_ORDER_Structure.StartOfStructure(strSegmentName) && strTemp.Count > 0)
					{
						// Add all of the segments
						glOrder.Add(new HL7.Structures.PRR_PC5_PATIENT_PROBLEM_ORDER_Structure(strTemp.ToArray(), fieldSeperator, encodingChars  ));
						strTemp = new List<string>();
					}
					strTemp.Add(segments[i++]);
					if (i < segments.Length) {
						strSegmentName = segments[i].Substring(0, 3);
					}
					else
					{
						strSegmentName = "";
						break;
					}
				}
				// This is the same buffering and flush scheme, applied to order groups.
				glOrder.Add(new HL7.Structures.PRR_PC5_PATIENT_PROBLEM_ORDER_Structure(strTemp.ToArray(), fieldSeperator, encodingChars  ));
			}
			// The lists are converted even when empty, so callers get zero-length arrays rather
			// than null after a parse.
			notesCommentsProblemComments = glNotesCommentsProblemComments.ToArray();
			varianceProblem = glVarianceProblem.ToArray();
			problemRole = glProblemRole.ToArray();
			problemPathway = glProblemPathway.ToArray();
			problemObservation = glProblemObservation.ToArray();
			goal1 = glGoal1.ToArray();
			order = glOrder.ToArray();
		}

		/// <summary>
		/// Returns true for any segment name that may occur anywhere inside this group, including
		/// names the nested group types accept. An enclosing parser can then keep feeding strings
		/// here until a foreign name appears.
		/// </summary>
		public static bool Contains( String str )
		{
			if (str == "PRB") return true;
			else if (str == "NTE") return true;
			else if (str == "VAR") return true;
			else if(PRR_PC5_PATIENT_PROBLEM_PROBLEM_ROLE_Structure.Contains(str)) return true;
			else if(PRR_PC5_PATIENT_PROBLEM_PROBLEM_PATHWAY_Structure.Contains(str)) return true;
			else if(PRR_PC5_PATIENT_PROBLEM_PROBLEM_OBSERVATION_Structure.Contains(str)) return true;
			else if(PRR_PC5_PATIENT_PROBLEM_GOAL_Structure.Contains(str)) return true;
			else if(PRR_PC5_PATIENT_PROBLEM_ORDER_Structure.Contains(str)) return true;
			else return false;
		}
		
		/// <summary>
		/// Only PRB opens a new repeat. An enclosing parser therefore splits a run of problems at
		/// each PRB, and a group without a PRB can only be the first of such a run.
		/// </summary>
		public static bool StartOfStructure( String str )
		{
			if (str == "PRB") return true;
			else return false;
		}
		#endregion
		#region ToString
		/// <summary>
		/// Rebuilds the text in the same section order Parser reads it. Each plain segment is
		/// prefixed with a carriage return, so the output begins with one and has none at the end.
		/// Nested structures are appended as their own ToString returns them, with nothing added
		/// here. Null or empty sections add nothing, so an empty instance yields an empty string.
		/// </summary>
		protected override String StructureToString( char fieldSeperator, char[] encodingChars )
		{
			StringBuilder ret = new StringBuilder();
			StringBuilder subSeg = new StringBuilder();
			// The carriage return is the segment separator placed between segments.
			char cr = (char)HL7Constants.ASCII_CR;
			if (detailProblem != null)
			{
				// Adding the char to the string gives string concatenation, not numeric addition.
				ret.Append(cr + this.detailProblem.ToString(fieldSeperator, encodingChars  ));
			}
			// Count() is the LINQ extension on the array; together with the null check it skips a
			// section that has nothing to write.
			if (notesCommentsProblemComments != null && notesCommentsProblemComments.Count() != 0)
			{
				foreach(HL7.Segments.NTE_Segment curSeg in notesCommentsProblemComments)
				{
					subSeg.Append(cr);
					subSeg.Append(curSeg.ToString(fieldSeperator,encodingChars));
				}
				ret.Append(subSeg);
				// The buffer is reset after each section; without the reset, the next section
				// would append this section's text to the result a second time.
				subSeg = new StringBuilder();
			}
			if (varianceProblem != null && varianceProblem.Count() != 0)
			{
				foreach(HL7.Segments.VAR_Segment curSeg in varianceProblem)
				{
					subSeg.Append(cr);
					subSeg.Append(curSeg.ToString(fieldSeperator,encodingChars));
				}
				ret.Append(subSeg);
				subSeg = new StringBuilder();
			}
			// For nested groups no carriage return is inserted before each structure, unlike for
			// the plain segments above.
			if (problemRole != null && problemRole.Count() != 0)
			{
				foreach(HL7.Structures.PRR_PC5_PATIENT_PROBLEM_PROBLEM_ROLE_Structure curStruc in problemRole)
				{
					subSeg.Append(curStruc.ToString(fieldSeperator,encodingChars));
				}
				ret.Append(subSeg);
				subSeg = new StringBuilder();
			}
			if (problemPathway != null && problemPathway.Count() != 0)
			{
				foreach(HL7.Structures.PRR_PC5_PATIENT_PROBLEM_PROBLEM_PATHWAY_Structure curStruc in problemPathway)
				{
					subSeg.Append(curStruc.ToString(fieldSeperator,encodingChars));
				}
				ret.Append(subSeg);
				subSeg = new StringBuilder();
			}
			if (problemObservation != null && problemObservation.Count() != 0)
			{
				foreach(HL7.Structures.PRR_PC5_PATIENT_PROBLEM_PROBLEM_OBSERVATION_Structure curStruc in problemObservation)
				{
					subSeg.Append(curStruc.ToString(fieldSeperator,encodingChars));
				}
				ret.Append(subSeg);
				subSeg = new StringBuilder();
			}
			if (goal1 != null && goal1.Count() != 0)
			{
				foreach(HL7.Structures.PRR_PC5_PATIENT_PROBLEM_GOAL_Structure curStruc in goal1)
				{
					subSeg.Append(curStruc.ToString(fieldSeperator,encodingChars));
				}
				ret.Append(subSeg);
				subSeg = new StringBuilder();
			}
			if (order != null && order.Count() != 0)
			{
				foreach(HL7.Structures.PRR_PC5_PATIENT_PROBLEM_ORDER_Structure curStruc in order)
				{
					subSeg.Append(curStruc.ToString(fieldSeperator,encodingChars));
				}
				ret.Append(subSeg);
				subSeg = new StringBuilder();
			}

			// The result is the concatenation of all non-empty sections in fixed order: PRB, NTE,
			// VAR, role, pathway, observation, goal, order.
			return ret.ToString();
		}
		#endregion
	}
}
