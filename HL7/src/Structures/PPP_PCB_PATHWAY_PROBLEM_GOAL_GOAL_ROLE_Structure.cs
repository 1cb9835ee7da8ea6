/*
 * Parses and re-emits a role group made of one optional ROL segment followed by any number of VAR
 * segments. Parser reads the ROL if it comes first, then collects VARs until another key appears.
 * StructureToString writes them back in that order, each preceded by a carriage return. Contains
 * and StartOfStructure tell an enclosing parser, such as the goal structure, that ROL and VAR
 * belong here and that each ROL opens a new role group.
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
	public class PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_ROLE_Structure : Structure
	{
		private ROL_Segment _roleGoal;
		private VAR_Segment[] _varianceRole;

	#region Segments in PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_ROLE Structure definition

		public ROL_Segment roleGoal
		{
			get { return _roleGoal; }
			set { _roleGoal = value; }
		}

		public VAR_Segment[] varianceRole
		{
			get { return _varianceRole; }
			set { _varianceRole = value; }
		}

	#endregion Segments in PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_ROLE Structure definition

	#region Structure Definition

		public PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_ROLE_Structure()
		{ }

		public PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_ROLE_Structure(string[] segments)
		{
			StructureParser(segments,Convert.ToChar("|"),new char[]{Convert.ToChar("^"),Convert.ToChar("~"),Convert.ToChar("\\"),Convert.ToChar("&")});
		}

		public PPP_PCB_PATHWAY_PROBLEM_GOAL_GOAL_ROLE_Structure(string[] segments,char fieldSeperator,char[] encodingChars)
		{
			StructureParser(segments,fieldSeperator,encodingChars);
		}
		
		/// <summary>
		/// Reading stops at the first key that is neither a leading ROL nor a VAR, and the first
		/// string must be at least three characters long. A group made only of VARs leaves roleGoal
		/// null.
		/// </summary>
		protected override void Parser(string[] segments,char fieldSeperator,char[] encodingChars)
		{
			int i=0;
			string segmentKey = segments[i].Substring(0,3);
			List<VAR_Segment> varList = new List<VAR_Segment>();

			// Level 1
			if (segmentKey == "ROL")
			{
			roleGoal = new ROL_Segment(segments[i++],fieldSeperator,encodingChars);
			segmentKey = (i<segments.Length) ? segments[i].Substring(0,3) : "";
			}
			
			// GroupElement:			VAR
			// GroupEnd:			VAR
			while (segmentKey == "VAR")
			{
				varList.Add(new VAR_Segment(segments[i++],fieldSeperator,encodingChars));
				segmentKey = (i<segments.Length) ? segments[i].Substring(0,3) : "";
			}
			// After a parse this is an empty array, not null, when no VAR followed.
			varianceRole = varList.ToArray();
		}
		
		public static bool Contains(string str)
		{
			if(str == "ROL") return true;	//ROL
			if(str == "VAR") return true;	//VAR
				return false;
		}
		
		/// <summary>
		/// Because only ROL starts a group, VARs after a ROL stay with that ROL: keys ROL, VAR, ROL
		/// split into [ROL, VAR] and [ROL].
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if(str == "ROL") return true;	//ROL
				return false;
		}

		protected override string StructureToString(char fieldSeperator,char[] encodingChars)
		{
			StringBuilder sb1 = new StringBuilder();
			StringBuilder sb2 = new StringBuilder();

			char cr = Convert.ToChar(HL7Constants.ASCII_CR);

			if (roleGoal != null)
			{
				sb1.Append(cr + roleGoal.ToString(fieldSeperator,encodingChars));
			}
			if (varianceRole != null && varianceRole.Count() != 0)
			{
				foreach( VAR_Segment seg in varianceRole)
				{
                    sb2.Append(cr);
					sb2.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				sb1.Append(sb2);
				sb2 = new StringBuilder();
			}
			return sb1.ToString();
		}
		#endregion

	}}
