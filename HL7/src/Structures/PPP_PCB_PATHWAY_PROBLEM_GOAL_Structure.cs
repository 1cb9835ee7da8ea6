/*
 * Parses and re-emits a goal group: an optional GOL segment, NTE and VAR repeats, then repeated
 * role child groups and repeated observation child groups. The Parser override consumes the
 * segment strings strictly in that order. It splits each child run into separate instances at the
 * keys the child's StartOfStructure marks. StructureToString writes the parts back in the same
 * order. Contains also accepts every key its child groups accept, while StartOfStructure marks
 * only GOL, so an enclosing grouping loop keeps a goal's roles and observations with it.
 */
using HL7.Base;
using HL7.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace  HL7.Structures
{
	public class PPP_PCB_PATHWAY_PROBLEM_GOAL_Structure : Structure
	{
		/// <summary>
		/// Null when the group did not begin with GOL; serialization then starts with the first
		/// note or variance.
		/// </summary>
		private GOL_Segment _detailGoal;
		private NTE_Segment[] _notesCommentsGoalComments;
		private VAR_Segment[] _varianceGoal;
		private PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_ROLE_Structure[] _goalRole;
		private PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure[] _goalObservation;

	#region Segments in PPP_PCB_PATHWAY_PROBLEM_GOAL Structure definition

		public GOL_Segment detailGoal
		{
			get { return _detailGoal; }
			set { _detailGoal = value; }
		}

		public NTE_Segment[] notesCommentsGoalComments
		{
			get { return _notesCommentsGoalComments; }
			set { _notesCommentsGoalComments = value; }
		}

		public VAR_Segment[] varianceGoal
		{
			get { return _varianceGoal; }
			set { _varianceGoal = value; }
		}

		public PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_ROLE_Structure[] goalRole
		{
			get { return _goalRole; }
			set { _goalRole = value; }
		}

		public PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure[] goalObservation
		{
			get { return _goalObservation; }
			set { _goalObservation = value; }
		}

	#endregion Segments in PPP_PCB_PATHWAY_PROBLEM_GOAL Structure definition

	#region Structure Definition

		/// <summary>
		/// Leaves all fields null, which StructureToString tolerates by skipping each null part.
		/// </summary>
		public PPP_PCB_PATHWAY_PROBLEM_GOAL_Structure()
		{ }

		public PPP_PCB_PATHWAY_PROBLEM_GOAL_Structure(string[] segments)
		{
			StructureParser(segments,Convert.ToChar("|"),new char[]{Convert.ToChar("^"),Convert.ToChar("~"),Convert.ToChar("\\"),Convert.ToChar("&")});
		}

		public PPP_PCB_PATHWAY_PROBLEM_GOAL_Structure(string[] segments,char fieldSeperator,char[] encodingChars)
		{
			StructureParser(segments,fieldSeperator,encodingChars);
		}
		
		/// <summary>
		/// Keys come from the first three characters of each string, so the array must be non-empty
		/// and each string read must be at least three characters long. Order is strict: a key that
		/// fits none of the remaining slots ends parsing, and everything after it is left unread.
		/// </summary>
		protected override void Parser(string[] segments,char fieldSeperator,char[] encodingChars)
		{
			int i=0;
			string segmentKey = segments[i].Substring(0,3);
			List<NTE_Segment> nteList = new List<NTE_Segment>();
			List<VAR_Segment> varList = new List<VAR_Segment>();
			List<PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_ROLE_Structure> goalRoleSegList = new List<PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_ROLE_Structure>();
			List<PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure> goalObservationSegList = new List<PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure>();

			// Level 1
			if (segmentKey == "GOL")
			{
			detailGoal = new GOL_Segment(segments[i++],fieldSeperator,encodingChars);
			segmentKey = (i<segments.Length) ? segments[i].Substring(0,3) : "";
			}
			
			// GroupElement:			NTE
			// GroupEnd:			NTE
			while (segmentKey == "NTE")
			{
				nteList.Add(new NTE_Segment(segments[i++],fieldSeperator,encodingChars));
				segmentKey = (i<segments.Length) ? segments[i].Substring(0,3) : "";
			}
			
			// GroupElement:			VAR
			// GroupEnd:			VAR
			while (segmentKey == "VAR")
			{
				// Only VARs before the first ROL land here; a VAR following a ROL is taken by the
				// role group, whose Contains accepts VAR.
				varList.Add(new VAR_Segment(segments[i++],fieldSeperator,encodingChars));
				segmentKey = (i<segments.Length) ? segments[i].Substring(0,3) : "";
			}
			
			// GroupElement:			PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_ROLE_Structure
			if( PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_ROLE_Structure.Contains(segmentKey) )
			{
				// Example: keys ROL, VAR, ROL, VAR, ROL give three role instances, [ROL, VAR],
				// [ROL, VAR] and [ROL], because each ROL after the first flushes the buffer before
				// it is added.
				List<string> segs = new List<string>();
				while( PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_ROLE_Structure.Contains(segmentKey) )
				{
					if( PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_ROLE_Structure.StartOfStructure(segmentKey) && segs.Count > 0 )
					{
						goalRoleSegList.Add(new PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_ROLE_Structure(segs.ToArray(),fieldSeperator,encodingChars));
						segs = new List<string>();
					}
					segs.Add(segments[i++]);
					if (i<segments.Length)
						segmentKey = segments[i].Substring(0,3);
					else
					{
						// Clearing the key ends this loop at the end of the array, and the checks
						// that follow see an empty key.
						segmentKey = "";
						break;
					}
				}
				// Flushes the final buffer, which holds at least one string since the enclosing if
				// accepted the first key.
				goalRoleSegList.Add(new PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_ROLE_Structure(segs.ToArray(),fieldSeperator,encodingChars));
			}
			
			// GroupElement:			PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure
			if( PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure.Contains(segmentKey) )
			{
				// Uses the same splitting scheme for observation groups, driven by that child's
				// own Contains and StartOfStructure.
				List<string> segs = new List<string>();
				while( PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure.Contains(segmentKey) )
				{
					if( PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure.StartOfStructure(segmentKey) && segs.Count > 0 )
					{
						goalObservationSegList.Add(new PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure(segs.ToArray(),fieldSeperator,encodingChars));
						segs = new List<string>();
					}
					segs.Add(segments[i++]);
					if (i<segments.Length)
						segmentKey = segments[i].Substring(0,3);
					else
					{
						segmentKey = "";
						break;
					}
				}
				goalObservationSegList.Add(new PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure(segs.ToArray(),fieldSeperator,encodingChars));
			}
			// Converting here gives a parsed instance empty, not null, arrays even when a part was
			// absent.
			notesCommentsGoalComments = nteList.ToArray();
			varianceGoal = varList.ToArray();
			goalRole = goalRoleSegList.ToArray();
			goalObservation = goalObservationSegList.ToArray();
		}
		
		/// <summary>
		/// Widening to child keys lets an outer loop treat ROL and VAR, and any observation key, as
		/// part of this goal.
		/// </summary>
		public static bool Contains(string str)
		{
			if(str == "GOL") return true;	//GOL
			if(str == "NTE") return true;	//NTE
			if(str == "VAR") return true;	//VAR
			if(PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_ROLE_Structure.Contains(str)) return true;	//PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_ROLE
			if(PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure.Contains(str)) return true;	//PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION
				return false;
		}
		
		public static bool StartOfStructure(string str)
		{
			if(str == "GOL") return true;	//GOL
				return false;
		}

		protected override string StructureToString(char fieldSeperator,char[] encodingChars)
		{
			StringBuilder sb1 = new StringBuilder();
			StringBuilder sb2 = new StringBuilder();

			char cr = Convert.ToChar(HL7Constants.ASCII_CR);

			if (detailGoal != null)
			{
				// Each segment is preceded by a carriage return, so the output begins with CR
				// rather than ending with one.
				sb1.Append(cr + detailGoal.ToString(fieldSeperator,encodingChars));
			}
			if (notesCommentsGoalComments != null && notesCommentsGoalComments.Count() != 0)
			{
				foreach( NTE_Segment seg in notesCommentsGoalComments)
				{
                    sb2.Append(cr);
					sb2.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				sb1.Append(sb2);
				sb2 = new StringBuilder();
			}
			if (varianceGoal != null && varianceGoal.Count() != 0)
			{
				foreach( VAR_Segment seg in varianceGoal)
				{
                    sb2.Append(cr);
					sb2.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				sb1.Append(sb2);
				sb2 = new StringBuilder();
			}
			if (goalRole != null && goalRole.Count() != 0)
			{
				foreach (PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_ROLE_Structure h1 in goalRole)
				{
					// No carriage return is added here before a child group's text.
					sb2.Append(h1.ToString(fieldSeperator, encodingChars));
				}
				sb1.Append(sb2);
				sb2 = new StringBuilder();
			}
			if (goalObservation != null && goalObservation.Count() != 0)
			{
				foreach (PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure h1 in goalObservation)
				{
					sb2.Append(h1.ToString(fieldSeperator, encodingChars));
				}
				sb1.Append(sb2);
				sb2 = new StringBuilder();
			}
			return sb1.ToString();
		}
		#endregion

	}}
