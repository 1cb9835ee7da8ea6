/*
 * Parses and rebuilds an HL7 v2 common-order group in a fixed order: an optional ORC segment,
 * repeated timing-quantity groups, one optional order group, then repeated observation groups.
 * Parser makes one forward pass over the segment strings, taking the first three characters of
 * each as its ID, and hands runs of accepted strings to the nested structure constructors.
 * Repeating groups are cut into separate instances wherever the nested StartOfStructure check
 * fires on a non-empty run. StructureToString emits the parts in parse order, and the static
 * Contains and StartOfStructure checks report which IDs this group can hold or begin with.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using HL7.Segments;

namespace HL7.Structures
{
	/// <summary>
	/// DFT_P11_COMMON_ORDER_Structure
	/// </summary>
	public class DFT_P11_COMMON_ORDER_Structure : Structure
	{        
        	/// <summary>
		///  ORC - 
		///  SegmentID: ORC
		///  ItemNo: 
		///  LongName: 
		///  
		///  Segment Structure:
		///  Constraints:
		/// </summary>
		private global::HL7.Segments.ORC_Segment commonOrderGlobalAcrossAllFt1sField;
		/// <summary>
		/// Null unless the very first segment is ORC. An ORC found anywhere later is not read into
		/// this field.
		/// </summary>
		public global::HL7.Segments.ORC_Segment commonOrderGlobalAcrossAllFt1s { get { return commonOrderGlobalAcrossAllFt1sField; } set {this.commonOrderGlobalAcrossAllFt1sField = value;} }
	
        	/// <summary>
		///  DFT_P11_COMMON_ORDER_TIMING_QUANTITY - 
		///  SegmentID: 
		///  ItemNo: 
		///  LongName: 
		///  
		///  Segment Structure:
		///  Constraints:
		/// </summary>
		private DFT_P11_COMMON_ORDER_TIMING_QUANTITY_Structure[] timingQuantityField;
		/// <summary>
		/// A non-null array after Parser, which is empty when no timing-quantity segments follow
		/// the ORC slot.
		/// </summary>
		public DFT_P11_COMMON_ORDER_TIMING_QUANTITY_Structure[] timingQuantity { get { return timingQuantityField; } set {this.timingQuantityField = value;} }
	
        	/// <summary>
		///  DFT_P11_COMMON_ORDER_ORDER - 
		///  SegmentID: 
		///  ItemNo: 
		///  LongName: 
		///  
		///  Segment Structure:
		///  Constraints:
		/// </summary>
		private DFT_P11_COMMON_ORDER_ORDER_Structure orderField;
		/// <summary>
		/// Holds at most one order group, and is null when none is present.
		/// </summary>
		public DFT_P11_COMMON_ORDER_ORDER_Structure order { get { return orderField; } set {this.orderField = value;} }
	
        	/// <summary>
		///  DFT_P11_COMMON_ORDER_OBSERVATION - 
		///  SegmentID: 
		///  ItemNo: 
		///  LongName: 
		///  
		///  Segment Structure:
		///  Constraints:
		/// </summary>
		private DFT_P11_COMMON_ORDER_OBSERVATION_Structure[] observationField;
		public DFT_P11_COMMON_ORDER_OBSERVATION_Structure[] observation { get { return observationField; } set {this.observationField = value;} }
	
		#region Constructors
		        
		/// <summary> 
		/// DEFAULT CONSTRUCTOR: Required For Serialization
		/// </summary>                        
		public DFT_P11_COMMON_ORDER_Structure()
		{            
        	}
		
		/// <summary> 
		/// POPULATED CONSTRUCTOR: Using an Array of Segment Strings. Uses Default Delimiters.
		/// </summary>
		/// <param name="segments"></param>
		public DFT_P11_COMMON_ORDER_Structure(string[] segments) { 
			this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		
		/// <summary> 
		/// POPULATED CONSTRUCTOR: Using an Array of Segment Strings.
		/// </summary>
		/// <param name="segments"></param>
		public DFT_P11_COMMON_ORDER_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { 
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
			// Index i is shared by every stage below, so each stage starts where the previous one
			// stopped. An empty array, or a first string shorter than three characters, throws
			// here.
			string s = segments[i].Substring(0,3);

			List<DFT_P11_COMMON_ORDER_TIMING_QUANTITY_Structure> timingQuantityList = new List<DFT_P11_COMMON_ORDER_TIMING_QUANTITY_Structure>();
			List<DFT_P11_COMMON_ORDER_OBSERVATION_Structure> observationList = new List<DFT_P11_COMMON_ORDER_OBSERVATION_Structure>();

					
			// ORC is optional. When it is absent, parsing moves straight on to the timing-quantity
			// check using the same first segment.
			if (s == "ORC" ) {
				this.commonOrderGlobalAcrossAllFt1s = new global::HL7.Segments.ORC_Segment(segments[i++], fieldSeperator, encodingChars);
				s = (i<segments.Length)? segments[i].Substring(0,3) : "";
			}


			if (DFT_P11_COMMON_ORDER_TIMING_QUANTITY_Structure.Contains(s) ) {
			List<string> timingQuantityTempList = new List<string>();
			while (DFT_P11_COMMON_ORDER_TIMING_QUANTITY_Structure.Contains(s) )
			{
				// A new group begins when the current ID opens a timing-quantity group and the run
				// collected so far is non-empty. The non-empty test stops the very first segment
				// from closing an empty group. For example, if IDs A, B and C are accepted and A
				// and C each open a group, the run yields two groups: [A, B] and [C].
				if (DFT_P11_COMMON_ORDER_TIMING_QUANTITY_Structure.StartOfStructure(s) && timingQuantityTempList.Count > 0)
				{
					timingQuantityList.Add(new DFT_P11_COMMON_ORDER_TIMING_QUANTITY_Structure(timingQuantityTempList.ToArray(), fieldSeperator, encodingChars));
					timingQuantityTempList = new List<string>();
				}
				timingQuantityTempList.Add(segments[i++]);
				if (i < segments.Length) 
					s = segments[i].Substring(0,3);
				else 
				{
					// An empty ID marks the input as used up. The break leaves the loop before any
					// further indexing.
					s = "";
					break;
				}
			}
			// Flushes the last run. This run always holds at least one segment, because the block
			// is entered only when the first ID was accepted.
			timingQuantityList.Add(new DFT_P11_COMMON_ORDER_TIMING_QUANTITY_Structure(timingQuantityTempList.ToArray(), fieldSeperator, encodingChars));
			}

			if (DFT_P11_COMMON_ORDER_ORDER_Structure.Contains(s))
			{
				List<string> orderTempList = new List<string>();
				// Every consecutive segment that the order group accepts goes into one instance,
				// with no split on StartOfStructure.
				while (DFT_P11_COMMON_ORDER_ORDER_Structure.Contains(s))
				{
					orderTempList.Add(segments[i++]);
					if (i < segments.Length) 
						s = segments[i].Substring(0,3);
					else 
					{
						s = "";
						break;
					}
				}
				if(orderTempList.Count > 0) 
					this.order = new DFT_P11_COMMON_ORDER_ORDER_Structure(orderTempList.ToArray(), fieldSeperator, encodingChars);
			}
			// Uses the same cut-and-flush pattern as the timing-quantity loop, applied to
			// observation groups.
			if (DFT_P11_COMMON_ORDER_OBSERVATION_Structure.Contains(s)) {
			List<string> observationTempList = new List<string>();
			while (DFT_P11_COMMON_ORDER_OBSERVATION_Structure.Contains(s) )
			{
				if (DFT_P11_COMMON_ORDER_OBSERVATION_Structure.StartOfStructure(s) && observationTempList.Count > 0)
				{
					observationList.Add(new DFT_P11_COMMON_ORDER_OBSERVATION_Structure(observationTempList.ToArray(), fieldSeperator, encodingChars));
					observationTempList = new List<string>();
				}
				observationTempList.Add(segments[i++]);
				if (i < segments.Length) 
					s = segments[i].Substring(0,3);
				else 
				{
					s = "";
					break;
				}
			}
			observationList.Add(new DFT_P11_COMMON_ORDER_OBSERVATION_Structure(observationTempList.ToArray(), fieldSeperator, encodingChars));
			}

			// Segments left after the observation stage are not read. The lists become arrays even
			// when empty.
			this.timingQuantity = timingQuantityList.ToArray();
			this.observation = observationList.ToArray();
        }	
		/// <summary>
		/// Parser contains Function
		/// </summary>
		/// <param name="str"></param>
		public static bool Contains(string str)
		{
			// Returns true if any part of the group can hold the ID, so an enclosing run keeps
			// growing while segments match.
			if(str == "ORC") { return true; }
			if(DFT_P11_COMMON_ORDER_TIMING_QUANTITY_Structure.Contains(str)) { return true; }
			if(DFT_P11_COMMON_ORDER_ORDER_Structure.Contains(str)) { return true; }
			if(DFT_P11_COMMON_ORDER_OBSERVATION_Structure.Contains(str)) { return true; }
			return false;
		}	
		/// <summary>
		/// Parser start of structure
		/// </summary>
		/// <param name="str"></param>
		public static bool StartOfStructure(string str)
		{
			// ORC, or the start of any nested group, counts as a start. A caller splitting
			// repeated common-order groups would cut at each of these.
			if(str == "ORC") { return true; }
			if(DFT_P11_COMMON_ORDER_TIMING_QUANTITY_Structure.StartOfStructure(str)) { return true; }
			if(DFT_P11_COMMON_ORDER_ORDER_Structure.StartOfStructure(str)) { return true; }
			if(DFT_P11_COMMON_ORDER_OBSERVATION_Structure.StartOfStructure(str)) { return true; }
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
			
					if ( this.commonOrderGlobalAcrossAllFt1s != null ) {
						// ORC is preceded by a carriage return, the HL7 segment terminator. Nested
						// groups are appended exactly as their own ToString returns them, with no
						// separator added here.
						message.Append(sc + this.commonOrderGlobalAcrossAllFt1s.ToString(fieldSeperator, encodingChars));
					}
					
			if ( timingQuantity!= null && timingQuantity.Count() != 0) {
                foreach(DFT_P11_COMMON_ORDER_TIMING_QUANTITY_Structure item in timingQuantity)
                {
				    allBlankLines.Append(item.ToString(fieldSeperator, encodingChars));
                }
			   	message.Append(allBlankLines);
			    // Resetting the shared builder keeps the timing-quantity text from being appended
			    // a second time along with the observation block.
			    allBlankLines = new StringBuilder();
			}
			
					if ( order != null ) 
						message.Append(this.order.ToString(fieldSeperator, encodingChars));
					
			if ( observation!= null && observation.Count() != 0) {
                foreach(DFT_P11_COMMON_ORDER_OBSERVATION_Structure item in observation)
                {
				    allBlankLines.Append(item.ToString(fieldSeperator, encodingChars));
                }
			   	message.Append(allBlankLines);
			    allBlankLines = new StringBuilder();
			}
			
			// Returns an empty string when every part is null or empty.
			return message.ToString();
		}        
	}
}
