/*
 * Parses and re-emits an HL7 timing group: an optional TQ1 segment followed by any number of
 * consecutive TQ2 segments. Parser walks the segment strings with one index and stops at the first
 * ID that is neither. Contains accepts both IDs while StartOfStructure accepts only TQ1, so an
 * enclosing parser begins a new group at each TQ1. StructureToString writes TQ1 and then each TQ2,
 * every one preceded by the segment delimiter.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
namespace HL7.Structures
{
	public class OUL_R23_SPECIMEN_CONTAINER_ORDER_TIMING_QTY_Structure : Structure
	{
		private HL7.Segments.TQ1_Segment _timingQuantity; public HL7.Segments.TQ1_Segment timingQuantity {get { return _timingQuantity;} set { _timingQuantity = value;}}
		private HL7.Segments.TQ2_Segment[] _timingQuantityOrderSequence; public HL7.Segments.TQ2_Segment[] timingQuantityOrderSequence {get { return _timingQuantityOrderSequence;} set { _timingQuantityOrderSequence = value;}}

		public OUL_R23_SPECIMEN_CONTAINER_ORDER_TIMING_QTY_Structure() {}
		public OUL_R23_SPECIMEN_CONTAINER_ORDER_TIMING_QTY_Structure(string[] segments) {StructureParser(segments, '|', new char[] { '^', '~', '\\', '&', });}
		public OUL_R23_SPECIMEN_CONTAINER_ORDER_TIMING_QTY_Structure(string[] segments, char fieldSeperator, char[] encodingChars) {StructureParser(segments, fieldSeperator, encodingChars);}
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int i = 0;
			// An empty array or a first segment shorter than three characters throws here.
			string s = segments[i].Substring(0,3);
			List<HL7.Segments.TQ2_Segment> _timingQuantityOrderSequence_tmp = new List<HL7.Segments.TQ2_Segment>();
			
			if (s == "TQ1") 
			{
				timingQuantity = new HL7.Segments.TQ1_Segment(segments[i++], fieldSeperator, encodingChars);
				s = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			// A TQ2 with no TQ1 before it is still collected and timingQuantity stays null; for
			// TQ2, TQ2 this gives two sequence entries.
			while (s == "TQ2") 
			{
				_timingQuantityOrderSequence_tmp.Add(new HL7.Segments.TQ2_Segment(segments[i++], fieldSeperator, encodingChars));
				s = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			// Assigned even when empty, so it is never null after parsing.
			timingQuantityOrderSequence = _timingQuantityOrderSequence_tmp.ToArray();
			
		}
		public static bool Contains(string str)
		{
			if (str == "TQ1") return true;
			if (str == "TQ2") return true;
			
			return false;
		}
		
		public static bool StartOfStructure(string str)
		{
			if (str == "TQ1") return true;
			
			return false;
		}
		
		
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder sb_tmp = new StringBuilder();
			var seg_delim = Convert.ToChar(HL7Constants.ASCII_CR);
			
			if (timingQuantity != null) 
			{
				sb.Append(seg_delim + timingQuantity.ToString(fieldSeperator, encodingChars));
			}
			// A null or empty array adds nothing, so an instance with neither segment renders as
			// an empty string.
			if (timingQuantityOrderSequence != null && timingQuantityOrderSequence.Count() > 0) 
			{
				foreach(var item in timingQuantityOrderSequence) 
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
