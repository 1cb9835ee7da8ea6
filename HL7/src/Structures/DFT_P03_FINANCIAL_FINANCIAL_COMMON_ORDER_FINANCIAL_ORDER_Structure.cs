/*
 * Parses and rebuilds an order-detail group: an optional OBR segment followed by any number of NTE
 * segments. Parser walks the segment array with a single index, takes the tags in that fixed order
 * and stops at the first tag that does not fit. StructureToString writes the same order back.
 * Contains accepts every tag the group may hold, but StartOfStructure accepts only OBR, so an
 * enclosing parser can tell where one group ends and the next begins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace HL7.Structures
{
	public class DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_ORDER_Structure : Structure
	{
		private HL7.Segments.OBR_Segment orderDetailSegmentField;
		private HL7.Segments.NTE_Segment[] notesAndCommentsOnOrderDetailField;

		public HL7.Segments.OBR_Segment orderDetailSegment
		{
			get
			{
				return this.orderDetailSegmentField;
			}
			set
			{
				this.orderDetailSegmentField = value;
			}
		}

		public HL7.Segments.NTE_Segment[] notesAndCommentsOnOrderDetail
		{
			get
			{
				return this.notesAndCommentsOnOrderDetailField;
			}
			set
			{
				this.notesAndCommentsOnOrderDetailField = value;
			}
		}

		public DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_ORDER_Structure()
		{
		}

		/// <summary>
		/// Falls back to '|' as field separator and the usual HL7 encoding characters ^ ~ \ &amp;.
		/// </summary>
		public DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_ORDER_Structure(string[] segments): this (segments, '|', new char[] {'^','~','\\','&'})
		{
		}

		public DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_ORDER_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int idx = 0;
			// The array must be non-empty and its first segment at least three characters long,
			// otherwise indexing or Substring throws.
			string str = segments[idx].Substring(0, 3);
			// Notes are gathered in a list and converted once at the end, so after parsing the
			// property is an empty array rather than null when no NTE follows.
			List<HL7.Segments.NTE_Segment> notesAndCommentsOnOrderDetail_F = new List<HL7.Segments.NTE_Segment>();
			if (str == "OBR")
			{
				orderDetailSegment = new HL7.Segments.OBR_Segment(segments[idx++], fieldSeperator, encodingChars);
				str = (idx < segments.Length ? segments[idx].Substring(0, 3) : "");
			}

			// The loop runs whether or not OBR matched, so leading notes are still taken. For tags
			// NTE, NTE, OBX it stores two notes, leaves orderDetailSegment null and leaves OBX
			// unread.
			while (str == "NTE")
			{
				notesAndCommentsOnOrderDetail_F.Add(new HL7.Segments.NTE_Segment(segments[idx++], fieldSeperator, encodingChars));
				str = (idx < segments.Length ? segments[idx].Substring(0, 3) : "");
			}

			notesAndCommentsOnOrderDetail = notesAndCommentsOnOrderDetail_F.ToArray();
		}

		public static bool Contains(string str)
		{
			if (str == "OBR")
			{
				return true;
			}
			else if (str == "NTE")
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public static bool StartOfStructure(string str)
		{
			if (str == "OBR")
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			System.Text.StringBuilder additionalSegmentsStringBuilder = new System.Text.StringBuilder();
			char carrigeReturn = '\r';
			if (orderDetailSegment != null)
			{
				stringBuilder.Append((carrigeReturn + this.orderDetailSegment.ToString(fieldSeperator, encodingChars)));
			}

			// A null array is possible on instances built with the parameterless constructor. Each
			// note gets a carriage return in front, and the batch follows the OBR text.
			if (notesAndCommentsOnOrderDetail != null && notesAndCommentsOnOrderDetail.Count() != 0)
			{
				foreach (var notesAndCommentsOnOrderDetail_I in notesAndCommentsOnOrderDetail)
				{
					additionalSegmentsStringBuilder.Append(carrigeReturn);
					additionalSegmentsStringBuilder.Append(notesAndCommentsOnOrderDetail_I.ToString(fieldSeperator, encodingChars));
				}

				stringBuilder.Append(additionalSegmentsStringBuilder);
				additionalSegmentsStringBuilder = new System.Text.StringBuilder();
			}

			return stringBuilder.ToString();
		}
	}
}
