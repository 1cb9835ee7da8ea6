/*
 * Holds a timing/quantity group for a specimen order: one TQ1 segment and any number of TQ2
 * segments after it. Parser fills these in that order from segment strings. Contains and
 * StartOfStructure classify three-letter IDs. StructureToString writes the segments back in the
 * same order.
 */
namespace HL7.Structures
{
	public class OUL_R22_SPECIMEN_ORDER_TIMING_QTY_Structure : Structure
	{
		/// <summary>
		/// id: TQ1
		/// name: Timing Quantity
		/// type: Segment
		/// usage: R
		/// cardinality: [1..1]
		/// 
		/// </summary>
		private Segments.TQ1_Segment _timingQuantity { get; set; }
		/// <summary>
		/// id: TQ2
		/// name: Timing/Quantity Order Sequence
		/// type: Segment
		/// usage: O
		/// cardinality: [0..n]
		/// 
		/// </summary>
		private Segments.TQ2_Segment[] _timingQuantityOrderSequence { get; set; }
		
		/// <summary>
		/// TQ1: name: Timing Quantity
		/// </summary>
		public Segments.TQ1_Segment timingQuantity
		{
			get
			{
				return _timingQuantity;
			}
			set
			{
				_timingQuantity = value;
			}
		}
		
		/// <summary>
		/// TQ2: name: Timing/Quantity Order Sequence
		/// </summary>
		public Segments.TQ2_Segment[] timingQuantityOrderSequence
		{
			get
			{
				return _timingQuantityOrderSequence;
			}
			set
			{
				_timingQuantityOrderSequence = value;
			}
		}
		
		#region Constructors
		
		public OUL_R22_SPECIMEN_ORDER_TIMING_QTY_Structure() {}
		
		public OUL_R22_SPECIMEN_ORDER_TIMING_QTY_Structure(string[] segments)
		{
			this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		
		public OUL_R22_SPECIMEN_ORDER_TIMING_QTY_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			this.StructureParser(segments, fieldSeperator, encodingChars);
		}
		
		#endregion Constructors
		
		#region Methods
		
		/// <summary>
		/// Reads at most one TQ1 and then every consecutive TQ2; anything after the first other ID
		/// is ignored. For ["TQ1…", "TQ2…", "TQ2…", "NTE…"] it sets timingQuantity and a
		/// two-element sequence and leaves the NTE unread. It throws on an empty array or a first
		/// string shorter than three characters.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int i = 0;
			string segment = segments[i].Substring(0, 3);
			System.Collections.Generic.List<Segments.TQ2_Segment> segmentListTQ2 = new System.Collections.Generic.List<Segments.TQ2_Segment>();
			if(segment == "TQ1")
				{
					timingQuantity = new Segments.TQ1_Segment(segments[i++], fieldSeperator, encodingChars);
					segment = i < segments.Length ? segments[i].Substring(0, 3) : "";
				}
			while(segment == "TQ2")
				{
					segmentListTQ2.Add(new Segments.TQ2_Segment(segments[i++], fieldSeperator, encodingChars));
					// Becomes "" at the end of the array so the loop stops without reading past
					// it.
					segment = i < segments.Length ? segments[i].Substring(0, 3) : "";
				}
			// Assigned even when empty, so the sequence is not null after a parse.
			timingQuantityOrderSequence = segmentListTQ2.ToArray();
		}
		
		public static bool Contains(string str)
		{
			if(str == "TQ1")
				{
					return true;
				}
			else if(str == "TQ2")
				{
					return true;
				}
			else
				{
					return false;
				}
		}
		
		/// <summary>
		/// TQ1 alone starts a group; a TQ2 is only ever a member.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if(str == "TQ1")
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
			System.Text.StringBuilder returnStr = new System.Text.StringBuilder();
			System.Text.StringBuilder tempStr = new System.Text.StringBuilder();
			// A carriage return goes before each segment, giving "\rTQ1…\rTQ2…" with no trailing
			// terminator. A missing TQ1 or an empty sequence is simply left out.
			char segmentEnd = '\r';
			if(timingQuantity != null)
				{
					returnStr.Append(segmentEnd + timingQuantity.ToString(fieldSeperator, encodingChars));
				}
			if(timingQuantityOrderSequence != null)
				{
					if(System.Linq.Enumerable.Count(timingQuantityOrderSequence) != 0)
						{
							foreach(var item in timingQuantityOrderSequence)
								{
									tempStr.Append(segmentEnd);
									tempStr.Append(item.ToString(fieldSeperator, encodingChars));
								}
							returnStr.Append(tempStr);
							tempStr = new System.Text.StringBuilder();
						}
				}
			return returnStr.ToString();
		}
		
		#endregion Methods
	}
}
