/*
 * Models an order-detail group in a fixed order: an optional OBR segment, then NTE comments, then
 * VAR segments, then repeated nested order-observation structures. Parser reads the segment array
 * once with a shared cursor, and the first three characters of each segment decide which member it
 * fills. Repeated members collect in lists that become arrays at the end. StructureToString writes
 * them back in the same order. Contains and StartOfStructure let an enclosing parser route
 * segments here and split groups at each OBR.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;
using HL7.Tables;

namespace HL7.Structures
{
	public class PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_Structure : Structure { 
		private global::HL7.Segments.OBR_Segment orderDetailSegmentValue;
		private global::HL7.Segments.NTE_Segment[] notesCommentsOrderDetailCommentsValue;
		private global::HL7.Segments.VAR_Segment[] varianceOrderValue;
		private PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure[] orderObservationValue;

		public global::HL7.Segments.OBR_Segment orderDetailSegment {
			get { return this.orderDetailSegmentValue; }
			set { this.orderDetailSegmentValue = value; } 
		}

		public global::HL7.Segments.NTE_Segment[] notesCommentsOrderDetailComments {
			get { return this.notesCommentsOrderDetailCommentsValue; }
			set { this.notesCommentsOrderDetailCommentsValue = value; } 
		}

		public global::HL7.Segments.VAR_Segment[] varianceOrder {
			get { return this.varianceOrderValue; }
			set { this.varianceOrderValue = value; } 
		}

		public PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure[] orderObservation {
			get { return this.orderObservationValue; }
			set { this.orderObservationValue = value; } 
		}

		public PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_Structure() { }
		public PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }
		public PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }

		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int i = 0; 
			// At least one segment of at least three characters is required, or the indexing and
			// Substring throw.
			string structureName = segments[i].Substring(0, 3);

			List<global::HL7.Segments.NTE_Segment> notesCommentsOrderDetailCommentsTmp = new List<global::HL7.Segments.NTE_Segment>();
			List<global::HL7.Segments.VAR_Segment> varianceOrderTmp = new List<global::HL7.Segments.VAR_Segment>();
			List<PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure> orderObservationTmp = new List<PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure>(); 

			// If the first segment is not OBR, orderDetailSegment stays null and the same segment
			// is tested by the next steps. At the end of the array, structureName becomes empty,
			// which ends every later check.
			if (structureName == "OBR") { orderDetailSegment = new global::HL7.Segments.OBR_Segment(segments[i++], fieldSeperator, encodingChars); structureName = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
			while (structureName == "NTE") { notesCommentsOrderDetailCommentsTmp.Add(new global::HL7.Segments.NTE_Segment(segments[i++], fieldSeperator, encodingChars)); structureName = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
			// VAR is read only after any NTE comments, so an NTE that follows a VAR is never added
			// to notesCommentsOrderDetailComments.
			while (structureName == "VAR") { varianceOrderTmp.Add(new global::HL7.Segments.VAR_Segment(segments[i++], fieldSeperator, encodingChars)); structureName = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
			// Buffers each segment the nested observation type claims. When that type reports a
			// group start and the buffer is non-empty, the buffer becomes one observation and a
			// new buffer begins. For example, five claimed segments where the first and fourth are
			// starts yield two observations of three and two segments. The last buffer is always
			// flushed, so at least one observation is built once this branch runs.
			if (PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure.Contains(structureName)) {  List<string> segmentsTmp = new List<string>();  while (PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure.Contains(structureName)) { if (PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure.StartOfStructure(structureName) && segmentsTmp.Count > 0) { orderObservationTmp.Add(new PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure(segmentsTmp.ToArray(), fieldSeperator, encodingChars)); segmentsTmp = new List<string>(); }    segmentsTmp.Add(segments[i++]); if(i < segments.Length) { structureName = segments[i].Substring(0, 3); } else { structureName = ""; break; }    } orderObservationTmp.Add(new PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure(segmentsTmp.ToArray(), fieldSeperator, encodingChars)); } 

			// Empty lists still become empty arrays, so these members are not null after parsing.
			// The null checks in StructureToString cover values assigned through the setters.
			notesCommentsOrderDetailComments = notesCommentsOrderDetailCommentsTmp.ToArray();
			varianceOrder = varianceOrderTmp.ToArray();
			orderObservation = orderObservationTmp.ToArray();
		}

		/// <summary>
		/// Delegates to the nested observation type, so any code it claims also counts as part of
		/// this group.
		/// </summary>
		public static new bool Contains(string str) { if (str == "OBR") { return true; } else if (str == "NTE") { return true; } else if (str == "VAR") { return true; } else if (PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure.Contains(str)) { return true; } else { return false; } }
		public static new bool StartOfStructure(string str) { if (str == "OBR") { return true; } else { return false; } }

		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder builder = new StringBuilder(); 
			StringBuilder segmentsBuilder = new StringBuilder();
			char segDelimiter = '\r';

			// Every segment gets a leading carriage return, so the output starts with one and has
			// none at the end. Null or empty members write nothing.
			if (orderDetailSegment != null) { builder.Append(string.Concat(segDelimiter, orderDetailSegment.ToString(fieldSeperator, encodingChars))); }
			if (notesCommentsOrderDetailComments != null && notesCommentsOrderDetailComments.Count() > 0) { foreach (global::HL7.Segments.NTE_Segment seg in notesCommentsOrderDetailComments) { segmentsBuilder.Append(segDelimiter); segmentsBuilder.Append(seg.ToString(fieldSeperator, encodingChars)); } builder.Append(segmentsBuilder); segmentsBuilder = new StringBuilder(); }
			if (varianceOrder != null && varianceOrder.Count() > 0) { foreach (global::HL7.Segments.VAR_Segment seg in varianceOrder) { segmentsBuilder.Append(segDelimiter); segmentsBuilder.Append(seg.ToString(fieldSeperator, encodingChars)); } builder.Append(segmentsBuilder); segmentsBuilder = new StringBuilder(); }
			// Nested observations are appended as returned; any separator comes from their own
			// output.
			if (orderObservation != null && orderObservation.Count() > 0) { foreach (PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure str in orderObservation) { segmentsBuilder.Append(str.ToString(fieldSeperator, encodingChars)); } builder.Append(segmentsBuilder); segmentsBuilder = new StringBuilder(); }

			return builder.ToString();
		}
	}
}
