/*
 * Holds a timing group made of one optional TQ1 followed by any number of TQ2 segments. Parser
 * takes a leading TQ1 if present, then collects consecutive TQ2 segments into an array, stopping
 * at the first other code and leaving the rest unparsed. StructureToString writes the TQ1 and then
 * each TQ2, each preceded by a carriage return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Fields;
using HL7.Segments;

namespace HL7.Structures
{
	public class OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_TIMING_QTY_Structure : Structure
	{
		private TQ1_Segment _TQ1_segment;
		/// <summary>
		/// Gets or sets the TQ2 children segments
		/// </summary>
		private TQ2_Segment[] _TQ2_segment;
		public TQ1_Segment timingQuantity
		{
			get { return this._TQ1_segment; }
			set { this._TQ1_segment = value;  }
		}
		/// <summary>
		/// Gets or sets the TQ2 children segments
		/// </summary>
		public TQ2_Segment[] timingQuantityOrderSequence
		{
			get { return this._TQ2_segment; }
			set { this._TQ2_segment = value;  }
		}
		public OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_TIMING_QTY_Structure()
		{
		}
		public OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_TIMING_QTY_Structure(string[] segments)
		{
			this.StructureParser(segments, '|', new char[] { '^','~','\\','&' });
		}
		public OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_TIMING_QTY_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			this.StructureParser(segments, fieldSeperator, encodingChars);
		}
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{

			int i = 0;

			// Needs at least one segment, and every segment examined must have three or more
			// characters, or the indexing or Substring throws.
			string actual = segments[i].Substring(0, 3);
			List<TQ2_Segment> vTQ2_segment = new List<TQ2_Segment>();
			if (actual == "TQ1")
			{
				timingQuantity = new TQ1_Segment(segments[i++], fieldSeperator, encodingChars);
				actual = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}

			// For TQ1, TQ2, TQ2 the loop reads indexes 1 and 2 and ends with i = 3 and the code
			// "".
			while (actual == "TQ2")
			{
				vTQ2_segment.Add(new TQ2_Segment(segments[i++], fieldSeperator, encodingChars));
				actual = i < segments.Length ? segments[i].Substring(0, 3) : "";

			}
			// Always assigned, so after parsing the array is empty rather than null when no TQ2
			// was present.
			timingQuantityOrderSequence = vTQ2_segment.ToArray();
		}
		/// <summary>
		/// Check if the segment is part of the structure
		/// </summary>
		/// <param name="str"></param>
		/// <returns>true/false</returns>
		public static bool Contains(string str)
		{
			// Accepts both codes, so a run such as TQ1, TQ2, TQ1 counts as one membership run,
			// which StartOfStructure divides at each TQ1.
			if (str == "TQ1")
			{
				return true;
			}
			if (str == "TQ2")
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Check if the segment is a start segment for the structure
		/// </summary>
		/// <param name="str"></param>
		/// <returns>true/false</returns>
		public static bool StartOfStructure(string str)
		{
			// Only TQ1 opens a group; a TQ2 on its own never does.
			if (str == "TQ1")
			{
				return true;
			}
			return false;
		}


		protected override String StructureToString(char fieldSeperator, char[] encodingChars)
		{
			var builder = new StringBuilder();
			var subStructureBuilder = new StringBuilder();
			char SegmentDelimiter = '\x0D';
			if (timingQuantity != null)
			{
				builder.Append("" + SegmentDelimiter + timingQuantity.ToString(fieldSeperator, encodingChars));
			}

			// A null or empty array writes nothing, so a default-constructed instance serializes
			// to an empty string.
			if (timingQuantityOrderSequence != null && timingQuantityOrderSequence.Count() != 0)
			{
				{ foreach (var item_TQ2_Segment in timingQuantityOrderSequence) 
					{ subStructureBuilder.Append(SegmentDelimiter); subStructureBuilder.Append(item_TQ2_Segment.ToString(fieldSeperator, encodingChars)); }
				}

				builder.Append("" + subStructureBuilder);
				subStructureBuilder = new StringBuilder();
			}

			return builder.ToString();
		}
	}
}
