/*
 * Parses and re-emits an HL7 order group: an optional ORC segment, then a run of nested timing
 * groups, then at most one nested diet group. Parser scans the segment strings once with a shared
 * index, splitting the timing run into separate groups wherever the timing structure's
 * StartOfStructure fires, and hands the whole diet run to a single diet structure. Contains and
 * StartOfStructure let an enclosing parser find these groups, with ORC as the only start segment.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
namespace HL7.Structures
{
	public class OMD_O03_ORDER_DIET_Structure : Structure
	{
		private HL7.Segments.ORC_Segment _commonOrderSegment; public HL7.Segments.ORC_Segment commonOrderSegment {get { return _commonOrderSegment;} set { _commonOrderSegment = value;}}
		private OMD_O03_ORDER_DIET_TIMING_DIET_Structure[] _timingDiet; public OMD_O03_ORDER_DIET_TIMING_DIET_Structure[] timingDiet {get { return _timingDiet;} set { _timingDiet = value;}}
		private OMD_O03_ORDER_DIET_DIET_Structure _diet; public OMD_O03_ORDER_DIET_DIET_Structure diet {get { return _diet;} set { _diet = value;}}

		public OMD_O03_ORDER_DIET_Structure() {}
		public OMD_O03_ORDER_DIET_Structure(string[] segments) {StructureParser(segments, '|', new char[] { '^', '~', '\\', '&', });}
		public OMD_O03_ORDER_DIET_Structure(string[] segments, char fieldSeperator, char[] encodingChars) {StructureParser(segments, fieldSeperator, encodingChars);}
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int i = 0;
			// The three-character ID; an empty array or a first segment under three characters
			// throws.
			string s = segments[i].Substring(0,3);
			List<OMD_O03_ORDER_DIET_TIMING_DIET_Structure> _timingDiet_tmp = new List<OMD_O03_ORDER_DIET_TIMING_DIET_Structure>();
			
			if (s == "ORC") 
			{
				commonOrderSegment = new HL7.Segments.ORC_Segment(segments[i++], fieldSeperator, encodingChars);
				s = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			if (OMD_O03_ORDER_DIET_TIMING_DIET_Structure.Contains(s)) 
			{
				List<string> tmp = new List<string>();
				while (OMD_O03_ORDER_DIET_TIMING_DIET_Structure.Contains(s))
				{
					// Splits only after something has been collected: start segments at positions
					// 1 and 3 give one group for 1-2 and another from 3.
					if (OMD_O03_ORDER_DIET_TIMING_DIET_Structure.StartOfStructure(s) && tmp.Count > 0)
					{
						_timingDiet_tmp.Add(new OMD_O03_ORDER_DIET_TIMING_DIET_Structure(tmp.ToArray(), fieldSeperator, encodingChars));
						tmp = new List<string>();
					}
					tmp.Add(segments[i++]);
					if (i < segments.Length) 
						s = segments[i].Substring(0,3);
					else 
					{	
						s = "";
						break;
					}
				}
				// Adds the final group, which the loop leaves pending.
				_timingDiet_tmp.Add(new OMD_O03_ORDER_DIET_TIMING_DIET_Structure(tmp.ToArray(), fieldSeperator, encodingChars));
			}
			if (OMD_O03_ORDER_DIET_DIET_Structure.Contains(s)) 
			{
				List<string> tmp = new List<string>();
				// No splitting happens here: every consecutive segment the diet structure accepts
				// goes into one instance.
				while (OMD_O03_ORDER_DIET_DIET_Structure.Contains(s))
				{
					tmp.Add(segments[i++]);
					if (i < segments.Length) 
						s = segments[i].Substring(0,3);
					else 
					{	
						s = "";
						break;
					}
				}
				diet = new OMD_O03_ORDER_DIET_DIET_Structure(tmp.ToArray(), fieldSeperator, encodingChars);
			}
			// Assigned even when empty; diet instead stays null when no diet segment follows.
			timingDiet = _timingDiet_tmp.ToArray();
			
		}
		public static bool Contains(string str)
		{
			if (str == "ORC") return true;
			if (OMD_O03_ORDER_DIET_TIMING_DIET_Structure.Contains(str)) return true;
			if (OMD_O03_ORDER_DIET_DIET_Structure.Contains(str)) return true;
			
			return false;
		}
		
		public static bool StartOfStructure(string str)
		{
			if (str == "ORC") return true;
			
			return false;
		}
		
		
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder sb_tmp = new StringBuilder();
			var seg_delim = Convert.ToChar(HL7Constants.ASCII_CR);
			
			if (commonOrderSegment != null) 
			{
				sb.Append(seg_delim + commonOrderSegment.ToString(fieldSeperator, encodingChars));
			}
			if (timingDiet != null && timingDiet.Count() > 0) 
			{
				foreach(var item in timingDiet) 
				{
					// Nested groups are appended without a delimiter added here, so separation
					// relies on their own ToString output.
					sb_tmp.Append(item.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sb_tmp);
				sb_tmp = new StringBuilder();
			}
			if (diet != null) 
				sb.Append(diet.ToString(fieldSeperator, encodingChars));
			
			
			return sb.ToString();
		}
	}
}
