/*
 * Holds one encoded timing group: an optional TQ1 segment followed by a run of TQ2 segments,
 * shaped like RDR_RDR_DEFINITION_ORDER_TIMING_Structure. Parser consumes segments from index zero,
 * moving on only while the next three-letter id is the one expected at that point.
 * StructureToString emits the TQ1 and then every TQ2, each behind the ASCII_CR delimiter. Contains
 * and StartOfStructure let a parent parser tell which ids stay in this group and that TQ1 begins a
 * fresh one.
 */
using System.Linq;

namespace HL7.Structures
{
	#region RSP_K31_RESPONSE_ORDER_ENCODING_TIMING_ENCODED_Structure
	
	public class RSP_K31_RESPONSE_ORDER_ENCODING_TIMING_ENCODED_Structure : Structure
	{
		#region Constructors
		public RSP_K31_RESPONSE_ORDER_ENCODING_TIMING_ENCODED_Structure()
		{
		}
		public RSP_K31_RESPONSE_ORDER_ENCODING_TIMING_ENCODED_Structure(string[] segments)
		{
			// Parses with the default HL7 separators: '|' for fields and '^', '~', '\\', '&' as
			// encoding characters.
			StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
		}
		public RSP_K31_RESPONSE_ORDER_ENCODING_TIMING_ENCODED_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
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
			// Needs a first segment of at least three characters; otherwise Substring or the index
			// throws.
			string sCurrentSegment =    segments[iCurrentSegment].Substring(0,3);
			#region Initialize Repeating Structures
			System.Collections.Generic.List<HL7.Segments.TQ2_Segment> timingQuantityOrderSequence_List = new System.Collections.Generic.List<Segments.TQ2_Segment>();
			#endregion
			
			// A missing TQ1 is allowed: the TQ2 loop below still runs on the first segment.
			if (sCurrentSegment == "TQ1")
			{
				this.timingQuantity = new Segments.TQ1_Segment(segments[iCurrentSegment++],fieldSeperator,encodingChars);
				sCurrentSegment = iCurrentSegment < segments.Length ? segments[iCurrentSegment].Substring(0,3) : "";
			}
			
			while (sCurrentSegment == "TQ2")
			{
				timingQuantityOrderSequence_List.Add(new Segments.TQ2_Segment(segments[iCurrentSegment++],fieldSeperator,encodingChars));
				// Once the index reaches segments.Length the id becomes empty, which ends the loop
				// without reading past the array.
				sCurrentSegment = iCurrentSegment < segments.Length ? segments[iCurrentSegment].Substring(0,3) : "";
			}
			
			// For TQ1, TQ2, TQ2, the list holds two TQ2s and the array has length 2; with no TQ2
			// it is an empty array rather than null.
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

		/// <summary>
		/// TQ2 belongs to the group but does not start one, so a splitter keeps a run of TQ2s with
		/// the TQ1 before it.
		/// </summary>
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
				sb.Append(segmentDelimiter + timingQuantity.ToString(fieldSeperator, encodingChars));
			}
			
			// The null test covers an instance never parsed; an empty array would add nothing
			// anyway.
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
