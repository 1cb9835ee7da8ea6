using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using HL7.Segments;

namespace HL7.Structures
{
	/// <summary>
	/// ORD_O04_RESPONSE_ORDER_DIET_TIMING_DIET_Structure
	/// </summary>
	public class ORD_O04_RESPONSE_ORDER_DIET_TIMING_DIET_Structure : Structure
	{        
        	/// <summary>
		///  TQ1 - 
		///  SegmentID: TQ1
		///  ItemNo: 
		///  LongName: 
		///  
		///  Segment Structure:
		///  Constraints:
		/// </summary>
		private global::HL7.Segments.TQ1_Segment timingQuantityField;
		public global::HL7.Segments.TQ1_Segment timingQuantity { get { return timingQuantityField; } set {this.timingQuantityField = value;} }
	
        	/// <summary>
		///  TQ2 - 
		///  SegmentID: TQ2
		///  ItemNo: 
		///  LongName: 
		///  
		///  Segment Structure:
		///  Constraints:
		/// </summary>
		private global::HL7.Segments.TQ2_Segment[] timingQuantityOrderSequenceField;
		public global::HL7.Segments.TQ2_Segment[] timingQuantityOrderSequence { get { return timingQuantityOrderSequenceField; } set {this.timingQuantityOrderSequenceField = value;} }
	
		#region Constructors
		        
		/// <summary> 
		/// DEFAULT CONSTRUCTOR: Required For Serialization
		/// </summary>                        
		public ORD_O04_RESPONSE_ORDER_DIET_TIMING_DIET_Structure()
		{            
        	}
		
		/// <summary> 
		/// POPULATED CONSTRUCTOR: Using an Array of Segment Strings. Uses Default Delimiters.
		/// </summary>
		/// <param name="segments"></param>
		public ORD_O04_RESPONSE_ORDER_DIET_TIMING_DIET_Structure(string[] segments) { 
			this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		
		/// <summary> 
		/// POPULATED CONSTRUCTOR: Using an Array of Segment Strings.
		/// </summary>
		/// <param name="segments"></param>
		public ORD_O04_RESPONSE_ORDER_DIET_TIMING_DIET_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { 
			this.StructureParser(segments, fieldSeperator, encodingChars);
		}
        
		#endregion Constructors
		
		/// <summary>
		/// Parser Function
		/// </summary>
		/// <param name="segments"></param>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) 
		{	
			int i = 0;
			// The first three characters of a segment line are its segment ID; a line shorter than
			// three characters throws here, and an empty array throws on the index.
			string s = segments[i].Substring(0,3);

			List<global::HL7.Segments.TQ2_Segment> timingQuantityOrderSequenceList = new List<global::HL7.Segments.TQ2_Segment>();

					
			// TQ1 is optional and taken at most once; if the group does not open with it, parsing
			// falls straight through to the TQ2 loop.
			if (s == "TQ1" ) {
				this.timingQuantity = new global::HL7.Segments.TQ1_Segment(segments[i++], fieldSeperator, encodingChars);
				// Past the last line the ID becomes an empty string, which matches no segment ID
				// and so ends every loop below.
				s = (i<segments.Length)? segments[i].Substring(0,3) : "";
			}

			// Only TQ2 lines that follow one another are collected; the first line with another ID
			// stops the loop, and that line and all after it are never read here.
			while (s == "TQ2" ) {
				timingQuantityOrderSequenceList.Add(new global::HL7.Segments.TQ2_Segment(segments[i++], fieldSeperator, encodingChars));                  
				s = (i<segments.Length)? segments[i].Substring(0,3) : "";               
			}



			// The array is always set, so after parsing it is empty rather than null when no TQ2
			// line was present.
			this.timingQuantityOrderSequence = timingQuantityOrderSequenceList.ToArray();
        }	
		/// <summary>
		/// Parser contains Function
		/// </summary>
		/// <param name="str"></param>
		public static bool Contains(string str)
		{
			if(str == "TQ1") { return true; }
			if(str == "TQ2") { return true; }
			return false;
		}	
		/// <summary>
		/// Parser start of structure
		/// </summary>
		/// <param name="str"></param>
		public static bool StartOfStructure(string str)
		{
			// Only TQ1 marks a new group, so a parent splitting repeated groups starts a new one
			// at each TQ1 but never at a TQ2.
			if(str == "TQ1") { return true; }
			return false;
		}			
		/// <summary>
		/// ToString Override
		/// </summary>
		/// <returns></returns>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder message = new StringBuilder();
			StringBuilder allBlankLines = new StringBuilder();
			char sc = '\r';
			
					if ( this.timingQuantity != null ) {
						// Each segment is written with a carriage return in front of it, so the
						// output starts with a separator and has none at the end.
						message.Append(sc + this.timingQuantity.ToString(fieldSeperator, encodingChars));
					}
					
			// Segments are written in parse order, TQ1 then TQ2, so text written here parses back
			// into the same fields.
			if ( timingQuantityOrderSequence!= null && timingQuantityOrderSequence.Count() != 0) {
                foreach(global::HL7.Segments.TQ2_Segment item in timingQuantityOrderSequence)
                {
                    allBlankLines.Append(sc);
				    allBlankLines.Append(item.ToString(fieldSeperator, encodingChars));
                }
			   	message.Append(allBlankLines);
			    allBlankLines = new StringBuilder();
			}
			
			return message.ToString();
		}        
	}
}
