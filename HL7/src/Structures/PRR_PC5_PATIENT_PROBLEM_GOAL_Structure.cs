/*
 * Reads a patient problem goal group out of an array of raw segment strings and turns it back into
 * text. Parser keeps one index into the array and consumes, in this order, an optional GOL
 * segment, consecutive NTE segments, consecutive VAR segments, the nested goal-role groups and
 * then the nested goal-observation groups, each step stopping at the first id it does not accept.
 * Contains answers whether an id belongs anywhere in this group, and StartOfStructure says only
 * GOL begins one, so a caller can cut a long segment list into goals. StructureToString emits the
 * parts in the parsing order.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using HL7.Datatypes;
using HL7.Segments;
using HL7.Fields;

namespace HL7.Structures
{
	// <summary>
	// PRR_PC5_PATIENT_PROBLEM_GOAL - Structure
	// <para>Chapter: PCR - Patient Care</para>
	// <para>Structure: PRR^PC5</para>
	// </summary>
	public class PRR_PC5_PATIENT_PROBLEM_GOAL_Structure : Structure
	{
		/// <summary>
		/// Remains null when the first segment is not GOL.
		/// </summary>
		private GOL_Segment _detailGoal;
		/// <summary>
		/// Parser always replaces this and the other arrays with non-null, possibly empty arrays;
		/// setters may still store null.
		/// </summary>
		private NTE_Segment[] _notesCommentsGoalComments;
		private VAR_Segment[] _varianceGoal;
		private PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_ROLE_Structure[] _goalRole;
		private PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_OBSERVATION_Structure[] _goalObservation;

		public GOL_Segment detailGoal { get { return this._detailGoal; } set { this._detailGoal = value; } }
		public NTE_Segment[] notesCommentsGoalComments { get { return this._notesCommentsGoalComments; } set { this._notesCommentsGoalComments = value; } }
		public VAR_Segment[] varianceGoal { get { return this._varianceGoal; } set { this._varianceGoal = value; } }
		public PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_ROLE_Structure[] goalRole { get { return this._goalRole; } set { this._goalRole = value; } }
		public PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_OBSERVATION_Structure[] goalObservation { get { return this._goalObservation; } set { this._goalObservation = value; } }

		public PRR_PC5_PATIENT_PROBLEM_GOAL_Structure()
		{
		}

		public PRR_PC5_PATIENT_PROBLEM_GOAL_Structure(string[] segments)
		{
			// Falls back to the standard HL7 delimiters: '|' for fields and ^ ~ \ & for
			// components, repetitions, escapes and subcomponents.
			this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}

		public PRR_PC5_PATIENT_PROBLEM_GOAL_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			this.StructureParser(segments, fieldSeperator, encodingChars);
		}

		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int index = 0;
			// Ids come from the first three characters; an empty array or a segment under three
			// characters long throws at a Substring call.
			string segmentId = segments[index].Substring(0,3);
			var notesCommentsGoalCommentsList = new List<NTE_Segment>();
			var varianceGoalList = new List<VAR_Segment>();
			var goalRoleList = new List<PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_ROLE_Structure>();
			var goalObservationList = new List<PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_OBSERVATION_Structure>();

			if(segmentId == "GOL")
			{
				this.detailGoal = new GOL_Segment(segments[index++], fieldSeperator, encodingChars);
				// At the end of the array the id is set to "", which no literal check below
				// matches.
				segmentId = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}
			while(segmentId == "NTE")
			{
				notesCommentsGoalCommentsList.Add(new NTE_Segment(segments[index++], fieldSeperator, encodingChars));
				segmentId = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}
			// Runs only after the NTE loop, so NTE segments placed after a VAR are not collected
			// as goal comments.
			while(segmentId == "VAR")
			{
				varianceGoalList.Add(new VAR_Segment(segments[index++], fieldSeperator, encodingChars));
				segmentId = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}

			// Role-group segments accumulate in ssList and are cut into a new role structure each
			// time a role start id shows up with segments already buffered. With accepted ids A B
			// B A where A starts a group, the result is one role structure of three segments and
			// one of one.
			if(PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_ROLE_Structure.Contains(segmentId))
			{
				var ssList = new List<string>();
				while(PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_ROLE_Structure.Contains(segmentId))
				{
					if(PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_ROLE_Structure.StartOfStructure(segmentId) && ssList.Count > 0)
					{
						goalRoleList.Add(new PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_ROLE_Structure(ssList.ToArray(), fieldSeperator, encodingChars));
						ssList = new List<string>();
					}
					ssList.Add(segments[index++]);
					if(index < segments.Length)
					{
						segmentId = segments[index].Substring(0, 3);
					}
					else
					{
						segmentId = "";
						// Exits at the end of the array so the final buffer is still turned into a
						// structure below.
						break;
					}
				}
				// The final buffer is never empty here, since the surrounding if guaranteed at
				// least one segment was added.
				goalRoleList.Add(new PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_ROLE_Structure(ssList.ToArray(), fieldSeperator, encodingChars));
			}
			// Observation groups are cut the same way from where the role groups ended; any
			// segment neither group accepts stops parsing and is ignored.
			if(PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_OBSERVATION_Structure.Contains(segmentId))
			{
				var ssList = new List<string>();
				while(PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_OBSERVATION_Structure.Contains(segmentId))
				{
					if(PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_OBSERVATION_Structure.StartOfStructure(segmentId) && ssList.Count > 0)
					{
						goalObservationList.Add(new PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_OBSERVATION_Structure(ssList.ToArray(), fieldSeperator, encodingChars));
						ssList = new List<string>();
					}
					ssList.Add(segments[index++]);
					if(index < segments.Length)
					{
						segmentId = segments[index].Substring(0, 3);
					}
					else
					{
						segmentId = "";
						break;
					}
				}
				goalObservationList.Add(new PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_OBSERVATION_Structure(ssList.ToArray(), fieldSeperator, encodingChars));
			}
			// Empty lists still produce empty arrays, never null.
			this.notesCommentsGoalComments = notesCommentsGoalCommentsList.ToArray();
			this.varianceGoal = varianceGoalList.ToArray();
			this.goalRole = goalRoleList.ToArray();
			this.goalObservation = goalObservationList.ToArray();
		}

		/// <summary>
		/// Also true for ids that only a nested role or observation group accepts.
		/// </summary>
		public static bool Contains(string str)
		{
			if(str == "GOL")
			{
				return true;
			}
			if(str == "NTE")
			{
				return true;
			}
			if(str == "VAR")
			{
				return true;
			}
			if(PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_ROLE_Structure.Contains(str))
			{
				return true;
			}
			if(PRR_PC5_PATIENT_PROBLEM_GOAL_GOAL_OBSERVATION_Structure.Contains(str))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// GOL is the only id that opens a new goal, the same rule this Parser applies to its own
		/// nested groups.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if(str == "GOL")
			{
				return true;
			}
			return false;
		}

		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			var sb = new StringBuilder();
			var innerSb = new StringBuilder();
			char segTerm = '\r';
			if(this.detailGoal != null)
			{
				// Own segments get a leading '\r', so the text starts with a terminator and has
				// none at the end.
				sb.Append(segTerm + this.detailGoal.ToString(fieldSeperator, encodingChars));
			}
			if(this.notesCommentsGoalComments != null && this.notesCommentsGoalComments.Count() > 0)
			{
				foreach(var item in this.notesCommentsGoalComments)
				{
					innerSb.Append(segTerm);
					innerSb.Append(item.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(innerSb);
				innerSb = new StringBuilder();
			}
			if(this.varianceGoal != null && this.varianceGoal.Count() > 0)
			{
				foreach(var item in this.varianceGoal)
				{
					innerSb.Append(segTerm);
					innerSb.Append(item.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(innerSb);
				innerSb = new StringBuilder();
			}
			if(this.goalRole != null && this.goalRole.Count() > 0)
			{
				foreach(var item in this.goalRole)
				{
					// Nested groups are added exactly as their own ToString renders them, with no
					// terminator inserted here.
					innerSb.Append(item.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(innerSb);
				innerSb = new StringBuilder();
			}
			if(this.goalObservation != null && this.goalObservation.Count() > 0)
			{
				foreach(var item in this.goalObservation)
				{
					innerSb.Append(item.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(innerSb);
				innerSb = new StringBuilder();
			}
			return sb.ToString();
		}
	}
}
