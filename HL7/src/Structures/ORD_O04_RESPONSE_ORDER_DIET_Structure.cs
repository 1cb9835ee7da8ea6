/*
 * Parses and re-emits an HL7 order-response group: an optional ORC segment, then nested timing
 * groups, then runs of ODS and NTE segments. Parser advances one shared index through the segment
 * strings, splitting the timing run at each start segment and then collecting consecutive ODS and
 * consecutive NTE segments; the first segment that fits none of these steps ends parsing.
 * StructureToString writes ORC, timing groups, ODS and NTE in that same order. Contains and
 * StartOfStructure expose the accepted IDs and the ORC start segment to an enclosing parser.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
namespace HL7.Structures
{
	public class ORD_O04_RESPONSE_ORDER_DIET_Structure : Structure
	{
		private HL7.Segments.ORC_Segment _commonOrder; public HL7.Segments.ORC_Segment commonOrder {get { return _commonOrder;} set { _commonOrder = value;}}
		private HL7.Segments.ODS_Segment[] _dietaryOrdersSupplementsAndPreferences; public HL7.Segments.ODS_Segment[] dietaryOrdersSupplementsAndPreferences {get { return _dietaryOrdersSupplementsAndPreferences;} set { _dietaryOrdersSupplementsAndPreferences = value;}}
		private HL7.Segments.NTE_Segment[] _notesAndCommentsForOds; public HL7.Segments.NTE_Segment[] notesAndCommentsForOds {get { return _notesAndCommentsForOds;} set { _notesAndCommentsForOds = value;}}
		private ORD_O04_RESPONSE_ORDER_DIET_TIMING_DIET_Structure[] _timingDiet; public ORD_O04_RESPONSE_ORDER_DIET_TIMING_DIET_Structure[] timingDiet {get { return _timingDiet;} set { _timingDiet = value;}}

		public ORD_O04_RESPONSE_ORDER_DIET_Structure() {}
		public ORD_O04_RESPONSE_ORDER_DIET_Structure(string[] segments) {StructureParser(segments, '|', new char[] { '^', '~', '\\', '&', });}
		public ORD_O04_RESPONSE_ORDER_DIET_Structure(string[] segments, char fieldSeperator, char[] encodingChars) {StructureParser(segments, fieldSeperator, encodingChars);}
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int i = 0;
			// The three-character ID; an empty array or a first segment under three characters
			// throws.
			string s = segments[i].Substring(0,3);
			List<HL7.Segments.ODS_Segment> _dietaryOrdersSupplementsAndPreferences_tmp = new List<HL7.Segments.ODS_Segment>();
			List<HL7.Segments.NTE_Segment> _notesAndCommentsForOds_tmp = new List<HL7.Segments.NTE_Segment>();
			List<ORD_O04_RESPONSE_ORDER_DIET_TIMING_DIET_Structure> _timingDiet_tmp = new List<ORD_O04_RESPONSE_ORDER_DIET_TIMING_DIET_Structure>();
			
			if (s == "ORC") 
			{
				commonOrder = new HL7.Segments.ORC_Segment(segments[i++], fieldSeperator, encodingChars);
				// Past the last segment the ID becomes an empty string, so every later step finds
				// nothing to match.
				s = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			// Skipped when the next ID is not one the timing structure accepts; parsing then goes
			// straight to the ODS and NTE runs.
			if (ORD_O04_RESPONSE_ORDER_DIET_TIMING_DIET_Structure.Contains(s)) 
			{
				List<string> tmp = new List<string>();
				while (ORD_O04_RESPONSE_ORDER_DIET_TIMING_DIET_Structure.Contains(s))
				{
					// Closes a group only when a start segment follows collected ones: start
					// segments at positions 1 and 3 give one group for 1-2 and another from 3.
					if (ORD_O04_RESPONSE_ORDER_DIET_TIMING_DIET_Structure.StartOfStructure(s) && tmp.Count > 0)
					{
						_timingDiet_tmp.Add(new ORD_O04_RESPONSE_ORDER_DIET_TIMING_DIET_Structure(tmp.ToArray(), fieldSeperator, encodingChars));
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
				// Adds the last pending timing group, which the loop does not add itself.
				_timingDiet_tmp.Add(new ORD_O04_RESPONSE_ORDER_DIET_TIMING_DIET_Structure(tmp.ToArray(), fieldSeperator, encodingChars));
			}
			// Only contiguous ODS segments are gathered; for ODS, NTE, ODS the first ODS and the
			// NTE are kept and the last ODS is left unparsed.
			while (s == "ODS") 
			{
				_dietaryOrdersSupplementsAndPreferences_tmp.Add(new HL7.Segments.ODS_Segment(segments[i++], fieldSeperator, encodingChars));
				s = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			while (s == "NTE") 
			{
				_notesAndCommentsForOds_tmp.Add(new HL7.Segments.NTE_Segment(segments[i++], fieldSeperator, encodingChars));
				s = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			// All three arrays are assigned even when empty, so none is null after parsing.
			dietaryOrdersSupplementsAndPreferences = _dietaryOrdersSupplementsAndPreferences_tmp.ToArray();
			notesAndCommentsForOds = _notesAndCommentsForOds_tmp.ToArray();
			timingDiet = _timingDiet_tmp.ToArray();
			
		}
		public static bool Contains(string str)
		{
			if (str == "ORC") return true;
			if (str == "ODS") return true;
			if (str == "NTE") return true;
			// Lets an enclosing parser treat IDs accepted by the timing structure as belonging to
			// this group too.
			if (ORD_O04_RESPONSE_ORDER_DIET_TIMING_DIET_Structure.Contains(str)) return true;
			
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
			
			if (commonOrder != null) 
			{
				sb.Append(seg_delim + commonOrder.ToString(fieldSeperator, encodingChars));
			}
			if (timingDiet != null && timingDiet.Count() > 0) 
			{
				foreach(var item in timingDiet) 
				{
					// Nested groups get no delimiter here, so separation depends on their own
					// output.
					sb_tmp.Append(item.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sb_tmp);
				sb_tmp = new StringBuilder();
			}
			if (dietaryOrdersSupplementsAndPreferences != null && dietaryOrdersSupplementsAndPreferences.Count() > 0) 
			{
				foreach(var item in dietaryOrdersSupplementsAndPreferences) 
				{
					// Plain segments each get a leading delimiter.
					sb_tmp.Append(seg_delim);
					sb_tmp.Append(item.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sb_tmp);
				sb_tmp = new StringBuilder();
			}
			if (notesAndCommentsForOds != null && notesAndCommentsForOds.Count() > 0) 
			{
				foreach(var item in notesAndCommentsForOds) 
				{
					sb_tmp.Append(seg_delim);
					sb_tmp.Append(item.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sb_tmp);
				sb_tmp = new StringBuilder();
			}
			
			return sb.ToString();
		}
	}
}
