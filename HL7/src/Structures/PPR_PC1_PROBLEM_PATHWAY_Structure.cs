/*
 * Parses and re-emits a pathway group: an optional PTH segment followed by any number of VAR
 * segments. Parser reads PTH only if it is first, then collects VARs until some other key or the
 * end of the array. StructureToString writes them back in that order, with a carriage return
 * before each segment. Contains accepts PTH and VAR, while StartOfStructure accepts only PTH, so
 * an enclosing grouping loop begins a new pathway at each PTH.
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
	public class PPR_PC1_PROBLEM_PATHWAY_Structure : Structure
	{
		private PTH_Segment _detailPathway;
		private VAR_Segment[] _variancePathway;

	#region Segments in PPR_PC1_PROBLEM_PATHWAY Structure definition

		public PTH_Segment detailPathway
		{
			get { return _detailPathway; }
			set { _detailPathway = value; }
		}

		public VAR_Segment[] variancePathway
		{
			get { return _variancePathway; }
			set { _variancePathway = value; }
		}

	#endregion Segments in PPR_PC1_PROBLEM_PATHWAY Structure definition

	#region Structure Definition

		public PPR_PC1_PROBLEM_PATHWAY_Structure()
		{ }

		public PPR_PC1_PROBLEM_PATHWAY_Structure(string[] segments)
		{
			StructureParser(segments,Convert.ToChar("|"),new char[]{Convert.ToChar("^"),Convert.ToChar("~"),Convert.ToChar("\\"),Convert.ToChar("&")});
		}

		public PPR_PC1_PROBLEM_PATHWAY_Structure(string[] segments,char fieldSeperator,char[] encodingChars)
		{
			StructureParser(segments,fieldSeperator,encodingChars);
		}
		
		/// <summary>
		/// The first string must be at least three characters long, since its key is taken with
		/// Substring(0,3). If it is not PTH, detailPathway stays null and only VARs are read.
		/// </summary>
		protected override void Parser(string[] segments,char fieldSeperator,char[] encodingChars)
		{
			int i=0;
			string segmentKey = segments[i].Substring(0,3);
			List<VAR_Segment> varList = new List<VAR_Segment>();

			// Level 1
			if (segmentKey == "PTH")
			{
			detailPathway = new PTH_Segment(segments[i++],fieldSeperator,encodingChars);
			segmentKey = (i<segments.Length) ? segments[i].Substring(0,3) : "";
			}
			
			// GroupElement:			VAR
			// GroupEnd:			VAR
			while (segmentKey == "VAR")
			{
				varList.Add(new VAR_Segment(segments[i++],fieldSeperator,encodingChars));
				segmentKey = (i<segments.Length) ? segments[i].Substring(0,3) : "";
			}
			// After a parse this array is empty rather than null when no VAR followed.
			variancePathway = varList.ToArray();
		}
		
		public static bool Contains(string str)
		{
			if(str == "PTH") return true;	//PTH
			if(str == "VAR") return true;	//VAR
				return false;
		}
		
		public static bool StartOfStructure(string str)
		{
			if(str == "PTH") return true;	//PTH
				return false;
		}

		protected override string StructureToString(char fieldSeperator,char[] encodingChars)
		{
			StringBuilder sb1 = new StringBuilder();
			StringBuilder sb2 = new StringBuilder();

			char cr = Convert.ToChar(HL7Constants.ASCII_CR);

			if (detailPathway != null)
			{
				sb1.Append(cr + detailPathway.ToString(fieldSeperator,encodingChars));
			}
			if (variancePathway != null && variancePathway.Count() != 0)
			{
				foreach( VAR_Segment seg in variancePathway)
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
