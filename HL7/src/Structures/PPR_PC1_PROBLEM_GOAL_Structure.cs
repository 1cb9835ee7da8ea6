/*
 * Parses a goal group of patient-care segments from an array of raw segment strings and renders it
 * back to text. Parser walks the array once with a single shared index, reading in fixed order an
 * optional GOL segment, a run of NTE segments, a run of VAR segments, then nested goal-role groups
 * and finally nested goal-observation groups. Each step reads only segments whose id it accepts
 * and leaves the index at the first one it does not. Contains and StartOfStructure tell code
 * holding a longer list which ids belong here and where a new goal begins. StructureToString
 * writes the parts back in the same order.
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
	// PPR_PC1_PROBLEM_GOAL - Structure
	// <para>Chapter: PCR - Patient Care</para>
	// <para>Structure: PPR^PC1</para>
	// </summary>
	public class PPR_PC1_PROBLEM_GOAL_Structure : Structure
	{
		/// <summary>
		/// Set only when the first segment is GOL; otherwise it stays null after parsing.
		/// </summary>
		private GOL_Segment _detailGoal;
		/// <summary>
		/// After Parser runs, this and the other three arrays are non-null, though possibly empty;
		/// a setter can still assign null, which StructureToString checks for.
		/// </summary>
		private NTE_Segment[] _notesCommentsGoalComments;
		private VAR_Segment[] _varianceGoal;
		private PPR_PC1_PROBLEM_GOAL_GOAL_ROLE_Structure[] _goalRole;
		private PPR_PC1_PROBLEM_GOAL_GOAL_OBSERVATION_Structure[] _goalObservation;

		public GOL_Segment detailGoal { get { return this._detailGoal; } set { this._detailGoal = value; } }
		public NTE_Segment[] notesCommentsGoalComments { get { return this._notesCommentsGoalComments; } set { this._notesCommentsGoalComments = value; } }
		public VAR_Segment[] varianceGoal { get { return this._varianceGoal; } set { this._varianceGoal = value; } }
		public PPR_PC1_PROBLEM_GOAL_GOAL_ROLE_Structure[] goalRole { get { return this._goalRole; } set { this._goalRole = value; } }
		public PPR_PC1_PROBLEM_GOAL_GOAL_OBSERVATION_Structure[] goalObservation { get { return this._goalObservation; } set { this._goalObservation = value; } }

		public PPR_PC1_PROBLEM_GOAL_Structure()
		{
		}

		public PPR_PC1_PROBLEM_GOAL_Structure(string[] segments)
		{
			// Defaults to the standard HL7 delimiters: '|' between fields and ^ ~ \ & as
			// component, repetition, escape and subcomponent characters.
			this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}

		public PPR_PC1_PROBLEM_GOAL_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			this.StructureParser(segments, fieldSeperator, encodingChars);
		}

		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int index = 0;
			// A segment id is the first three characters of each string; an empty array or a
			// segment shorter than three characters throws here or at a later Substring call.
			string segmentId = segments[index].Substring(0,3);
			var notesCommentsGoalCommentsList = new List<NTE_Segment>();
			var varianceGoalList = new List<VAR_Segment>();
			var goalRoleList = new List<PPR_PC1_PROBLEM_GOAL_GOAL_ROLE_Structure>();
			var goalObservationList = new List<PPR_PC1_PROBLEM_GOAL_GOAL_OBSERVATION_Structure>();

			if(segmentId == "GOL")
			{
				this.detailGoal = new GOL_Segment(segments[index++], fieldSeperator, encodingChars);
				// Past the last segment the id becomes "", which matches none of the literal
				// checks below and ends those loops.
				segmentId = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}
			// The order is fixed: an NTE that comes after a VAR is not read by this loop, because
			// control never returns here.
			while(segmentId == "NTE")
			{
				notesCommentsGoalCommentsList.Add(new NTE_Segment(segments[index++], fieldSeperator, encodingChars));
				segmentId = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}
			while(segmentId == "VAR")
			{
				varianceGoalList.Add(new VAR_Segment(segments[index++], fieldSeperator, encodingChars));
				segmentId = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}

			// Segments for the role groups are buffered in ssList; whenever a segment that starts
			// a role group arrives while the buffer is non-empty, the buffer becomes one role
			// structure and a new buffer begins. For ids A B A B, all accepted by the role group
			// with A as its start, two role structures of two segments each result.
			if(PPR_PC1_PROBLEM_GOAL_GOAL_ROLE_Structure.Contains(segmentId))
			{
				var ssList = new List<string>();
				while(PPR_PC1_PROBLEM_GOAL_GOAL_ROLE_Structure.Contains(segmentId))
				{
					if(PPR_PC1_PROBLEM_GOAL_GOAL_ROLE_Structure.StartOfStructure(segmentId) && ssList.Count > 0)
					{
						goalRoleList.Add(new PPR_PC1_PROBLEM_GOAL_GOAL_ROLE_Structure(ssList.ToArray(), fieldSeperator, encodingChars));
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
						// Leaves the loop at the end of the array so the buffered segments still
						// reach the flush below.
						break;
					}
				}
				// Flushes the last buffer, which holds at least one segment because the enclosing
				// if already matched.
				goalRoleList.Add(new PPR_PC1_PROBLEM_GOAL_GOAL_ROLE_Structure(ssList.ToArray(), fieldSeperator, encodingChars));
			}
			// Observation groups are split the same way, starting wherever the role groups
			// stopped; a segment accepted by neither is left unread and Parser returns.
			if(PPR_PC1_PROBLEM_GOAL_GOAL_OBSERVATION_Structure.Contains(segmentId))
			{
				var ssList = new List<string>();
				while(PPR_PC1_PROBLEM_GOAL_GOAL_OBSERVATION_Structure.Contains(segmentId))
				{
					if(PPR_PC1_PROBLEM_GOAL_GOAL_OBSERVATION_Structure.StartOfStructure(segmentId) && ssList.Count > 0)
					{
						goalObservationList.Add(new PPR_PC1_PROBLEM_GOAL_GOAL_OBSERVATION_Structure(ssList.ToArray(), fieldSeperator, encodingChars));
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
				goalObservationList.Add(new PPR_PC1_PROBLEM_GOAL_GOAL_OBSERVATION_Structure(ssList.ToArray(), fieldSeperator, encodingChars));
			}
			// Lists are converted even when empty, so every array property ends non-null.
			this.notesCommentsGoalComments = notesCommentsGoalCommentsList.ToArray();
			this.varianceGoal = varianceGoalList.ToArray();
			this.goalRole = goalRoleList.ToArray();
			this.goalObservation = goalObservationList.ToArray();
		}

		/// <summary>
		/// True for any id that may appear in this group, including ids only the nested role or
		/// observation groups accept.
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
			if(PPR_PC1_PROBLEM_GOAL_GOAL_ROLE_Structure.Contains(str))
			{
				return true;
			}
			if(PPR_PC1_PROBLEM_GOAL_GOAL_OBSERVATION_Structure.Contains(str))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only GOL opens a new goal, matching the way this Parser splits its own nested groups at
		/// their start ids.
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
				// Each own segment is prefixed with '\r', so the output begins with a terminator
				// instead of ending with one.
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
					// Nested groups are appended exactly as their own ToString returns them; no
					// terminator is added here.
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
