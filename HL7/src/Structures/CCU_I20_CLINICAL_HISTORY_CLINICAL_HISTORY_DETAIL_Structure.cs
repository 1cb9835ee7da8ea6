/*
 * Parses and rebuilds one HL7 v2 segment group made of an optional nested clinical-history-object
 * group followed by repeated OBX segments. Parser walks the segment strings in a single forward
 * pass and decides each step from the first three characters of the current string.
 * StructureToString writes the parts back in the same order. The static Contains and
 * StartOfStructure checks tell an enclosing parser which segments belong to this group and where a
 * new instance starts.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using HL7.Segments;

namespace HL7.Structures
{
	/// <summary>
	/// CCU_I20_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure
	/// </summary>
	public class CCU_I20_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure : Structure
	{        
        	/// <summary>
		///  OBX - 
		///  SegmentID: OBX
		///  ItemNo: 
		///  LongName: 
		///  
		///  Segment Structure:
		///  Constraints:
		/// </summary>
		private global::HL7.Segments.OBX_Segment[] observationResultField;
		/// <summary>
		/// Not null after Parser runs: it is set to an array, which is empty when no OBX segment
		/// follows the nested group.
		/// </summary>
		public global::HL7.Segments.OBX_Segment[] observationResult { get { return observationResultField; } set {this.observationResultField = value;} }
	
        	/// <summary>
		///  CCU_I20_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT - 
		///  SegmentID: 
		///  ItemNo: 
		///  LongName: 
		///  
		///  Segment Structure:
		///  Constraints:
		/// </summary>
		private CCU_I20_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure clinicalHistoryObjectField;
		/// <summary>
		/// Stays null when the nested group's Contains does not accept the first segment.
		/// </summary>
		public CCU_I20_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure clinicalHistoryObject { get { return clinicalHistoryObjectField; } set {this.clinicalHistoryObjectField = value;} }
	
		#region Constructors
		        
		/// <summary> 
		/// DEFAULT CONSTRUCTOR: Required For Serialization
		/// </summary>                        
		public CCU_I20_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure()
		{            
        	}
		
		/// <summary> 
		/// POPULATED CONSTRUCTOR: Using an Array of Segment Strings. Uses Default Delimiters.
		/// </summary>
		/// <param name="segments"></param>
		public CCU_I20_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure(string[] segments) { 
			// These are the standard HL7 defaults: '|' separates fields, and '^', '~', '\\' and
			// '&' are the component, repetition, escape and subcomponent characters.
			this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		
		/// <summary> 
		/// POPULATED CONSTRUCTOR: Using an Array of Segment Strings.
		/// </summary>
		/// <param name="segments"></param>
		public CCU_I20_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { 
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
			// The first three characters of a string are its segment ID. An empty array, or a
			// first string shorter than three characters, throws here.
			string s = segments[i].Substring(0,3);

			List<global::HL7.Segments.OBX_Segment> observationResultList = new List<global::HL7.Segments.OBX_Segment>();

					
			if (CCU_I20_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure.Contains(s))
			{
				List<string> clinicalHistoryObjectTempList = new List<string>();
				while (CCU_I20_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure.Contains(s))
				{
					// All consecutive segments that the nested group accepts go into a single
					// instance. No StartOfStructure split happens here, so this field holds at
					// most one group.
					clinicalHistoryObjectTempList.Add(segments[i++]);
					if (i < segments.Length) 
						s = segments[i].Substring(0,3);
					else 
					{
						// An empty ID marks the input as used up, so the OBX loop below does not
						// index past the end.
						s = "";
						break;
					}
				}
				if(clinicalHistoryObjectTempList.Count > 0) 
					this.clinicalHistoryObject = new CCU_I20_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure(clinicalHistoryObjectTempList.ToArray(), fieldSeperator, encodingChars);
			}

			// Reading stops at the first segment that is not OBX, and any segments after it are
			// left unparsed. For example, if the nested group does not claim OBX, the input
			// ["OBX|1", "OBX|2", "NTE|1"] gives a two-element array and the NTE is ignored.
			while (s == "OBX" ) {
				observationResultList.Add(new global::HL7.Segments.OBX_Segment(segments[i++], fieldSeperator, encodingChars));                  
				s = (i<segments.Length)? segments[i].Substring(0,3) : "";               
			}


			this.observationResult = observationResultList.ToArray();
        }	
		/// <summary>
		/// Parser contains Function
		/// </summary>
		/// <param name="str"></param>
		public static bool Contains(string str)
		{
			// Returns true for every ID the group can hold, so an enclosing run keeps feeding
			// segments to this group while this check passes.
			if(str == "OBX") { return true; }
			if(CCU_I20_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure.Contains(str)) { return true; }
			return false;
		}	
		/// <summary>
		/// Parser start of structure
		/// </summary>
		/// <param name="str"></param>
		public static bool StartOfStructure(string str)
		{
			// Only the nested group can open this structure. A leading OBX does not count as a
			// start here.
			if(CCU_I20_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure.StartOfStructure(str)) { return true; }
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
			
					if ( this.clinicalHistoryObject != null ) 
						message.Append(this.clinicalHistoryObject.ToString(fieldSeperator, encodingChars));
					
			if ( observationResult!= null && observationResult.Count() != 0) {
                foreach(global::HL7.Segments.OBX_Segment item in observationResult)
                {
                    // Each OBX gets a leading carriage return, the HL7 segment terminator, which
                    // keeps segments separated in the output. The nested group's text is appended
                    // exactly as returned, with no separator added.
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
