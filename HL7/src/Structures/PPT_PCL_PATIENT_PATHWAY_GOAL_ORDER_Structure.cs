/*
 * Parses one ORC-led group of HL7 v2 segments and renders it back to text. Parser reads an
 * optional ORC and then hands every following segment that the nested detail structure claims to a
 * single detail instance. StructureToString writes the ORC, prefixed with '\r', followed by the
 * detail's own text.
 */
namespace HL7.Structures
{
	using System;
	
	public class PPT_PCL_PATIENT_PATHWAY_GOAL_ORDER_Structure : Structure
	{
		
		private HL7.Segments.ORC_Segment commonOrderField;
		private PPT_PCL_PATIENT_PATHWAY_GOAL_ORDER_ORDER_DETAIL_Structure orderDetailField;
		
		public HL7.Segments.ORC_Segment commonOrder
		{
			get { return this.commonOrderField; }
			set { this.commonOrderField = value; }
		}

		public PPT_PCL_PATIENT_PATHWAY_GOAL_ORDER_ORDER_DETAIL_Structure orderDetail
		{
			get { return this.orderDetailField; }
			set { this.orderDetailField = value; }
		}
		
		public PPT_PCL_PATIENT_PATHWAY_GOAL_ORDER_Structure()
		{
		}
		
		public PPT_PCL_PATIENT_PATHWAY_GOAL_ORDER_Structure(string[] segments)
		{
			this.StructureParser(segments, '|', new char[] {
                            '^',
                            '~',
                            '\\',
                            '&'});
		}
		
		public PPT_PCL_PATIENT_PATHWAY_GOAL_ORDER_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			this.StructureParser(segments, fieldSeperator, encodingChars);
		}
		
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int index = 0;
			// An empty array or a segment shorter than three characters throws here.
			string name = segments[index].Substring(0, 3);
			if ((name == "ORC"))
			{
				this.commonOrder = new HL7.Segments.ORC_Segment(segments[index++], fieldSeperator, encodingChars);
				name = ((index < segments.Length) ? segments[index].Substring(0, 3) : "");
			}
			// Unlike repeating groups, the detail segments are not split on a start segment. Every
			// consecutive matching segment goes into one detail, and orderDetail stays null if
			// none match. Parsing stops at the first unmatched name.
			if (PPT_PCL_PATIENT_PATHWAY_GOAL_ORDER_ORDER_DETAIL_Structure.Contains(name))
			{
				System.Collections.Generic.List<string> structureSegments = new System.Collections.Generic.List<string>();
				while (PPT_PCL_PATIENT_PATHWAY_GOAL_ORDER_ORDER_DETAIL_Structure.Contains(name))
				{
					structureSegments.Add(segments[index++]);
					if ((index < segments.Length))
					{
						name = segments[index].Substring(0, 3);
						continue;
					}
					name = "";
					break;
				}
				this.orderDetail = new PPT_PCL_PATIENT_PATHWAY_GOAL_ORDER_ORDER_DETAIL_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars);
			}
		}
		
		/// <summary>
		/// True for ORC and for any name the nested detail holds, so a parent can route all of
		/// those segments here.
		/// </summary>
		public static bool Contains(string str)
		{
			if ((str == "ORC"))
			{
				return true;
			}
			if (PPT_PCL_PATIENT_PATHWAY_GOAL_ORDER_ORDER_DETAIL_Structure.Contains(str))
			{
				return true;
			}
			return false;
		}
		
		public static bool StartOfStructure(string str)
		{
			// Only ORC opens a new group, though Parser accepts a group whose ORC is missing.
			if ((str == "ORC"))
			{
				return true;
			}
			return false;
		}
		
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			System.Text.StringBuilder lineSb = new System.Text.StringBuilder();
			char rStr = '\r';
			if ((this.commonOrder != null))
			{
				sb.Append(string.Concat(rStr, this.commonOrder.ToString(fieldSeperator, encodingChars)));
			}
			if ((this.orderDetail != null))
			{
				// No '\r' is added before the detail's text, unlike before the ORC.
				sb.Append(this.orderDetail.ToString(fieldSeperator, encodingChars));
			}
			return sb.ToString();
		}
	}
}
