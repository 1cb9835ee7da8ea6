/*
 * Parses and rebuilds an HL7 v2 specimen-order-result group: at most one OBX segment, then any
 * number of PRT segments, then any number of NTE segments. Parser makes a single forward pass,
 * reading the first three characters of each string as its ID, and stops at the first ID that does
 * not fit the next expected slot. StructureToString writes the segments back in the same order,
 * each preceded by a carriage return. The static Contains and StartOfStructure checks tell an
 * enclosing parser which IDs belong here and that only OBX begins a new instance.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using HL7.Segments;

namespace HL7.Structures
{
	/// <summary>
	/// OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_RESULT_Structure
	/// </summary>
	public class OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_RESULT_Structure : Structure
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
		private global::HL7.Segments.OBX_Segment observationResultField;
		/// <summary>
		/// Null when the first segment is not OBX.
		/// </summary>
		public global::HL7.Segments.OBX_Segment observationResult { get { return observationResultField; } set {this.observationResultField = value;} }
	
        	/// <summary>
		///  PRT - 
		///  SegmentID: PRT
		///  ItemNo: 
		///  LongName: 
		///  
		///  Segment Structure:
		///  Constraints:
		/// </summary>
		private global::HL7.Segments.PRT_Segment[] participationField;
		/// <summary>
		/// Not null after Parser, and empty when no PRT directly follows the OBX slot.
		/// </summary>
		public global::HL7.Segments.PRT_Segment[] participation { get { return participationField; } set {this.participationField = value;} }
	
        	/// <summary>
		///  NTE - 
		///  SegmentID: NTE
		///  ItemNo: 
		///  LongName: 
		///  
		///  Segment Structure:
		///  Constraints:
		/// </summary>
		private global::HL7.Segments.NTE_Segment[] notesAndCommentsField;
		public global::HL7.Segments.NTE_Segment[] notesAndComments { get { return notesAndCommentsField; } set {this.notesAndCommentsField = value;} }
	
		#region Constructors
		        
		/// <summary> 
		/// DEFAULT CONSTRUCTOR: Required For Serialization
		/// </summary>                        
		public OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_RESULT_Structure()
		{            
        	}
		
		/// <summary> 
		/// POPULATED CONSTRUCTOR: Using an Array of Segment Strings. Uses Default Delimiters.
		/// </summary>
		/// <param name="segments"></param>
		public OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_RESULT_Structure(string[] segments) { 
			this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		
		/// <summary> 
		/// POPULATED CONSTRUCTOR: Using an Array of Segment Strings.
		/// </summary>
		/// <param name="segments"></param>
		public OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_RESULT_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { 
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
			// An empty array, or a first string shorter than three characters, throws here.
			string s = segments[i].Substring(0,3);

			List<global::HL7.Segments.PRT_Segment> participationList = new List<global::HL7.Segments.PRT_Segment>();
			List<global::HL7.Segments.NTE_Segment> notesAndCommentsList = new List<global::HL7.Segments.NTE_Segment>();

					
			if (s == "OBX" ) {
				this.observationResult = new global::HL7.Segments.OBX_Segment(segments[i++], fieldSeperator, encodingChars);
				s = (i<segments.Length)? segments[i].Substring(0,3) : "";
			}

			// PRT and NTE must come in that order. With IDs OBX, NTE, PRT, the NTE is read, the
			// PRT is left unparsed and participation stays empty.
			while (s == "PRT" ) {
				participationList.Add(new global::HL7.Segments.PRT_Segment(segments[i++], fieldSeperator, encodingChars));                  
				s = (i<segments.Length)? segments[i].Substring(0,3) : "";               
			}

			// Each loop reads until the ID changes. The ternary gives an empty ID at the end of
			// the array, so no index past it is used.
			while (s == "NTE" ) {
				notesAndCommentsList.Add(new global::HL7.Segments.NTE_Segment(segments[i++], fieldSeperator, encodingChars));                  
				s = (i<segments.Length)? segments[i].Substring(0,3) : "";               
			}


			this.participation = participationList.ToArray();
			this.notesAndComments = notesAndCommentsList.ToArray();
        }	
		/// <summary>
		/// Parser contains Function
		/// </summary>
		/// <param name="str"></param>
		public static bool Contains(string str)
		{
			// Lists the three IDs this group can hold. Any other ID ends the group for an
			// enclosing parser.
			if(str == "OBX") { return true; }
			if(str == "PRT") { return true; }
			if(str == "NTE") { return true; }
			return false;
		}	
		/// <summary>
		/// Parser start of structure
		/// </summary>
		/// <param name="str"></param>
		public static bool StartOfStructure(string str)
		{
			// Only OBX opens a new instance. A caller that cuts at starts would split the run OBX,
			// PRT, OBX, NTE into two groups: [OBX, PRT] and [OBX, NTE].
			if(str == "OBX") { return true; }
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
			
					if ( this.observationResult != null ) {
						// The carriage return is the HL7 segment terminator. Placing it before
						// each segment means non-empty output starts with one and has none at the
						// end.
						message.Append(sc + this.observationResult.ToString(fieldSeperator, encodingChars));
					}
					
			if ( participation!= null && participation.Count() != 0) {
                foreach(global::HL7.Segments.PRT_Segment item in participation)
                {
                    allBlankLines.Append(sc);
				    allBlankLines.Append(item.ToString(fieldSeperator, encodingChars));
                }
			   	message.Append(allBlankLines);
			    allBlankLines = new StringBuilder();
			}
			
			if ( notesAndComments!= null && notesAndComments.Count() != 0) {
                foreach(global::HL7.Segments.NTE_Segment item in notesAndComments)
                {
                    allBlankLines.Append(sc);
				    allBlankLines.Append(item.ToString(fieldSeperator, encodingChars));
                }
			   	message.Append(allBlankLines);
			    // The builder is reset after each repeated block so that the next block does not
			    // re-emit earlier segments.
			    allBlankLines = new StringBuilder();
			}
			
			// Returns an empty string when no segment is present.
			return message.ToString();
		}        
	}
}
