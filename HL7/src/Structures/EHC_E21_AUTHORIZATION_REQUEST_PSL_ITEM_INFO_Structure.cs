using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using HL7.Segments;

namespace HL7.Structures
{
	/// <summary>
	/// EHC_E21_AUTHORIZATION_REQUEST_PSL_ITEM_INFO_Structure
	/// </summary>
	public class EHC_E21_AUTHORIZATION_REQUEST_PSL_ITEM_INFO_Structure : Structure
	{        
        	/// <summary>
		///  PSL - 
		///  SegmentID: PSL
		///  ItemNo: 
		///  LongName: 
		///  
		///  Segment Structure:
		///  Constraints:
		/// </summary>
		private global::HL7.Segments.PSL_Segment productServiceLineItemField;
		public global::HL7.Segments.PSL_Segment productServiceLineItem { get { return productServiceLineItemField; } set {this.productServiceLineItemField = value;} }
	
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
	
        	/// <summary>
		///  AUT - 
		///  SegmentID: AUT
		///  ItemNo: 
		///  LongName: 
		///  
		///  Segment Structure:
		///  Constraints:
		/// </summary>
		private global::HL7.Segments.AUT_Segment authorizationField;
		public global::HL7.Segments.AUT_Segment authorization { get { return authorizationField; } set {this.authorizationField = value;} }
	
		#region Constructors
		        
		/// <summary> 
		/// DEFAULT CONSTRUCTOR: Required For Serialization
		/// </summary>                        
		public EHC_E21_AUTHORIZATION_REQUEST_PSL_ITEM_INFO_Structure()
		{            
        	}
		
		/// <summary> 
		/// POPULATED CONSTRUCTOR: Using an Array of Segment Strings. Uses Default Delimiters.
		/// </summary>
		/// <param name="segments"></param>
		public EHC_E21_AUTHORIZATION_REQUEST_PSL_ITEM_INFO_Structure(string[] segments) { 
			this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		
		/// <summary> 
		/// POPULATED CONSTRUCTOR: Using an Array of Segment Strings.
		/// </summary>
		/// <param name="segments"></param>
		public EHC_E21_AUTHORIZATION_REQUEST_PSL_ITEM_INFO_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { 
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
			// The order is PSL, then any NTE lines, then one optional AUT, and each step reads
			// only what the step before left.
			string s = segments[i].Substring(0,3);

			List<global::HL7.Segments.NTE_Segment> notesAndCommentsList = new List<global::HL7.Segments.NTE_Segment>();

					
			if (s == "PSL" ) {
				this.productServiceLineItem = new global::HL7.Segments.PSL_Segment(segments[i++], fieldSeperator, encodingChars);
				s = (i<segments.Length)? segments[i].Substring(0,3) : "";
			}

			// NTE lines before the PSL are not reached: when the first line is not PSL, the NTE
			// loop starts from the first line.
			while (s == "NTE" ) {
				notesAndCommentsList.Add(new global::HL7.Segments.NTE_Segment(segments[i++], fieldSeperator, encodingChars));                  
				s = (i<segments.Length)? segments[i].Substring(0,3) : "";               
			}


			// Only one AUT is read; any line after it, even a second AUT, is left unread by this
			// group.
			if (s == "AUT" ) {
				this.authorization = new global::HL7.Segments.AUT_Segment(segments[i++], fieldSeperator, encodingChars);
				s = (i<segments.Length)? segments[i].Substring(0,3) : "";
			}

			// The notes array is always set, even when empty; the single segments stay null when
			// they are absent.
			this.notesAndComments = notesAndCommentsList.ToArray();
        }	
		/// <summary>
		/// Parser contains Function
		/// </summary>
		/// <param name="str"></param>
		public static bool Contains(string str)
		{
			if(str == "PSL") { return true; }
			if(str == "NTE") { return true; }
			if(str == "AUT") { return true; }
			return false;
		}	
		/// <summary>
		/// Parser start of structure
		/// </summary>
		/// <param name="str"></param>
		public static bool StartOfStructure(string str)
		{
			if(str == "PSL") { return true; }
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
			
					if ( this.productServiceLineItem != null ) {
						// Output follows parse order PSL, NTE, AUT, each segment with a carriage
						// return before it, so a write then a read keeps the fields.
						message.Append(sc + this.productServiceLineItem.ToString(fieldSeperator, encodingChars));
					}
					
			if ( notesAndComments!= null && notesAndComments.Count() != 0) {
                foreach(global::HL7.Segments.NTE_Segment item in notesAndComments)
                {
                    allBlankLines.Append(sc);
				    allBlankLines.Append(item.ToString(fieldSeperator, encodingChars));
                }
			   	message.Append(allBlankLines);
			    allBlankLines = new StringBuilder();
			}
			
					if ( this.authorization != null ) {
						message.Append(sc + this.authorization.ToString(fieldSeperator, encodingChars));
					}
					
			return message.ToString();
		}        
	}
}
