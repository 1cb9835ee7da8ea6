/*
 * Holds one timing group of segments: an optional TQ1 segment followed by any number of TQ2
 * segments. Parser walks the segment strings in order and picks each by its first three
 * characters, and StructureToString writes the held segments back in the same order, each preceded
 * by the ASCII_CR delimiter. The static Contains and StartOfStructure answer which ids belong to
 * this group and which id opens a new instance of it. An enclosing parser, like the one in
 * SIU_S12_RESOURCES_Structure, uses these two tests to cut a segment list into groups.
 */
using System.Linq;

namespace HL7.Structures
{
	#region RDR_RDR_DEFINITION_ORDER_TIMING_Structure
	
	public class RDR_RDR_DEFINITION_ORDER_TIMING_Structure : Structure
	{
		#region Constructors
		public RDR_RDR_DEFINITION_ORDER_TIMING_Structure()
		{
		}
		public RDR_RDR_DEFINITION_ORDER_TIMING_Structure(string[] segments)
		{
			// Uses the standard HL7 delimiters, '|' between fields and '^', '~', '\\', '&' as
			// encoding characters, and hands them to the inherited StructureParser.
			StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
		}
		public RDR_RDR_DEFINITION_ORDER_TIMING_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments,fieldSeperator,encodingChars);
		}
		#endregion
		
		#region Fields
		private Segments.TQ1_Segment _timingQuantity;
		private Segments.TQ2_Segment[] _timingQuantityOrderSequence;
		#endregion
		
		#region Properties
		public Segments.TQ1_Segment timingQuantity
		{
			get{return _timingQuantity;}
			set{_timingQuantity = value;}
		}
		public Segments.TQ2_Segment[] timingQuantityOrderSequence
		{
			get{return _timingQuantityOrderSequence;}
			set{_timingQuantityOrderSequence = value;}
		}
		#endregion
		
		#region Parser
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int iCurrentSegment = 0;
			// Requires at least one segment whose text has three or more characters; an empty
			// array or a shorter first string throws before anything is read.
			string sCurrentSegment =    segments[iCurrentSegment].Substring(0,3);
			#region Initialize Repeating Structures
			System.Collections.Generic.List<HL7.Segments.TQ2_Segment> timingQuantityOrderSequence_List = new System.Collections.Generic.List<Segments.TQ2_Segment>();
			#endregion
			
			if (sCurrentSegment == "TQ1")
			{
				// The post-increment consumes the segment, so the lookahead below reads the next
				// one; past the end the id becomes empty and no later test matches.
				this.timingQuantity = new Segments.TQ1_Segment(segments[iCurrentSegment++],fieldSeperator,encodingChars);
				sCurrentSegment = iCurrentSegment < segments.Length ? segments[iCurrentSegment].Substring(0,3) : "";
			}
			
			// Collects consecutive TQ2s and stops at the first other id, which is left unread
			// along with everything after it.
			while (sCurrentSegment == "TQ2")
			{
				timingQuantityOrderSequence_List.Add(new Segments.TQ2_Segment(segments[iCurrentSegment++],fieldSeperator,encodingChars));
				sCurrentSegment = iCurrentSegment < segments.Length ? segments[iCurrentSegment].Substring(0,3) : "";
			}
			
			// Always assigns an array, empty when no TQ2 was seen, so after parsing this property
			// is not null; only an instance made with the parameterless constructor keeps it null.
			this.timingQuantityOrderSequence = timingQuantityOrderSequence_List.ToArray();
		}
		#endregion
		
		#region Public Methods


		public static bool Contains(string str)
		{
			if (str == "TQ1")
			{
				return true;
			}
			else if (str == "TQ2")
			{
				return true;
			}
			return false;
		}

		public static bool StartOfStructure(string str)
		{
			if (str == "TQ1")
			{
				return true;
			}
			return false;
		}
		
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			System.Text.StringBuilder repeatingString = new System.Text.StringBuilder();
			System.Char segmentDelimiter = (char)HL7Constants.ASCII_CR;
			
			if (timingQuantity != null)
			{
				// Each segment is prefixed, not suffixed, by the delimiter: a TQ1 plus two TQ2s
				// gives CR TQ1 CR TQ2 CR TQ2, so non-empty output starts with the delimiter.
				sb.Append(segmentDelimiter + timingQuantity.ToString(fieldSeperator, encodingChars));
			}
			
			if (timingQuantityOrderSequence != null && timingQuantityOrderSequence.Count() != 0)
			{
				foreach(Segments.TQ2_Segment seg in timingQuantityOrderSequence)
				{
					repeatingString.Append(segmentDelimiter);
					repeatingString.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(repeatingString);
				repeatingString = new System.Text.StringBuilder();
			}
			return sb.ToString();
		}
		#endregion
	}
	
	#endregion
}
