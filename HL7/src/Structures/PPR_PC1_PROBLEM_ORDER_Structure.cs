/*
 * Holds one order group: an optional common order (ORC) segment followed by one nested
 * order-detail structure. Parser builds it from an array of raw segment strings, and
 * StructureToString writes it back as text. Parser moves a single cursor through the array and
 * uses the first three characters of the current segment to choose which member it fills.
 * StructureToString writes the members back in the same order. The static Contains and
 * StartOfStructure let an enclosing parser decide which segment codes belong to this group and
 * that ORC begins a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;
using HL7.Tables;

namespace HL7.Structures
{
	public class PPR_PC1_PROBLEM_ORDER_Structure : Structure { 
		private global::HL7.Segments.ORC_Segment commonOrderValue;
		private PPR_PC1_PROBLEM_ORDER_ORDER_DETAIL_Structure orderDetailValue;

		public global::HL7.Segments.ORC_Segment commonOrder {
			get { return this.commonOrderValue; }
			set { this.commonOrderValue = value; } 
		}

		public PPR_PC1_PROBLEM_ORDER_ORDER_DETAIL_Structure orderDetail {
			get { return this.orderDetailValue; }
			set { this.orderDetailValue = value; } 
		}

		public PPR_PC1_PROBLEM_ORDER_Structure() { }
		/// <summary>
		/// Defaults to '|' as the field separator and '^', '~', '\\', '&amp;' as the encoding
		/// characters.
		/// </summary>
		public PPR_PC1_PROBLEM_ORDER_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }
		public PPR_PC1_PROBLEM_ORDER_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }

		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int i = 0; 
			string structureName = segments[i].Substring(0, 3);

			if (structureName == "ORC") { commonOrder = new global::HL7.Segments.ORC_Segment(segments[i++], fieldSeperator, encodingChars); structureName = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
			// All consecutive segments that the detail type claims go into one buffer. The buffer
			// is never split on a group start, so at most one orderDetail is built. The loop
			// breaks when the array runs out, and structureName becomes empty.
			if (PPR_PC1_PROBLEM_ORDER_ORDER_DETAIL_Structure.Contains(structureName)) {  List<string> segmentsTmp = new List<string>();  while (PPR_PC1_PROBLEM_ORDER_ORDER_DETAIL_Structure.Contains(structureName)) {   segmentsTmp.Add(segments[i++]); if(i < segments.Length) { structureName = segments[i].Substring(0, 3); } else { structureName = ""; break; }    } orderDetail = new PPR_PC1_PROBLEM_ORDER_ORDER_DETAIL_Structure(segmentsTmp.ToArray(), fieldSeperator, encodingChars); } 
		}

		public static new bool Contains(string str) { if (str == "ORC") { return true; } else if (PPR_PC1_PROBLEM_ORDER_ORDER_DETAIL_Structure.Contains(str)) { return true; } else { return false; } }
		public static new bool StartOfStructure(string str) { if (str == "ORC") { return true; } else { return false; } }

		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder builder = new StringBuilder(); 
			StringBuilder segmentsBuilder = new StringBuilder();
			char segDelimiter = '\r';

			if (commonOrder != null) { builder.Append(string.Concat(segDelimiter, commonOrder.ToString(fieldSeperator, encodingChars))); }
			if (orderDetail != null) { builder.Append(orderDetail.ToString(fieldSeperator, encodingChars)); }

			return builder.ToString();
		}
	}
}
