/*
 * Parses and re-emits a problem-role group made of an optional leading ROL segment and the VAR
 * segments after it. Parser takes the ROL only at position zero, then gathers VARs until a
 * different key or the end of the strings. StructureToString writes the ROL and then each VAR,
 * every one preceded by a carriage return. Contains and StartOfStructure tell an enclosing
 * grouping loop that both keys belong here and that each ROL begins a new instance.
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
	public class PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE_Structure : Structure
	{
		private ROL_Segment _roleProblem;
		private VAR_Segment[] _varianceRole;

	#region Segments in PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE Structure definition

		public ROL_Segment roleProblem
		{
			get { return _roleProblem; }
			set { _roleProblem = value; }
		}

		public VAR_Segment[] varianceRole
		{
			get { return _varianceRole; }
			set { _varianceRole = value; }
		}

	#endregion Segments in PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE Structure definition

	#region Structure Definition

		/// <summary>
		/// Fields stay null; serializing such an instance yields an empty string because both null
		/// checks fail.
		/// </summary>
		public PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE_Structure()
		{ }

		public PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE_Structure(string[] segments)
		{
			StructureParser(segments,Convert.ToChar("|"),new char[]{Convert.ToChar("^"),Convert.ToChar("~"),Convert.ToChar("\\"),Convert.ToChar("&")});
		}

		public PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_ROLE_Structure(string[] segments,char fieldSeperator,char[] encodingChars)
		{
			StructureParser(segments,fieldSeperator,encodingChars);
		}
		
		/// <summary>
		/// Any key other than a leading ROL or a VAR ends reading, and later strings are not
		/// examined. Each string read must be at least three characters long.
		/// </summary>
		protected override void Parser(string[] segments,char fieldSeperator,char[] encodingChars)
		{
			int i=0;
			string segmentKey = segments[i].Substring(0,3);
			List<VAR_Segment> varList = new List<VAR_Segment>();

			// Level 1
			if (segmentKey == "ROL")
			{
			roleProblem = new ROL_Segment(segments[i++],fieldSeperator,encodingChars);
			segmentKey = (i<segments.Length) ? segments[i].Substring(0,3) : "";
			}
			
			// GroupElement:			VAR
			// GroupEnd:			VAR
			while (segmentKey == "VAR")
			{
				varList.Add(new VAR_Segment(segments[i++],fieldSeperator,encodingChars));
				segmentKey = (i<segments.Length) ? segments[i].Substring(0,3) : "";
			}
			varianceRole = varList.ToArray();
		}
		
		public static bool Contains(string str)
		{
			if(str == "ROL") return true;	//ROL
			if(str == "VAR") return true;	//VAR
				return false;
		}
		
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

			if (roleProblem != null)
			{
				sb1.Append(cr + roleProblem.ToString(fieldSeperator,encodingChars));
			}
			// An empty array adds nothing here, so a lone ROL serializes to a single CR-prefixed
			// line.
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
