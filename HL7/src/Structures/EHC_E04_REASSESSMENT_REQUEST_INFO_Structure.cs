/*
 * Parses a reassessment-request group: an optional IVC, any number of consecutive NTE segments,
 * then one or more product/service sub-groups, read in that fixed order. Contains tells an
 * enclosing parser which identities belong here, including the sub-group's, and StartOfStructure
 * marks IVC as the start of a new instance. StructureToString writes the invoice, the notes and
 * then each sub-group back out in the same order.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using System.Text;
using HL7.Segments;

namespace HL7.Structures {
	/// <summary>
	/// EHC_E04_REASSESSMENT_REQUEST_INFO Structure
	/// IVC - invoice
	/// NTE - notes and comments
	/// EHC_E04_PRODUCT_SERVICE_SECTION1 (repeat -> required)
	/// </summary>
	public class  EHC_E04_REASSESSMENT_REQUEST_INFO_Structure : Structure {
		public Segments.IVC_Segment invoice { get; set; }
		public Segments.NTE_Segment[] notesAndComments { get; set; }
		public EHC_E04_REASSESSMENT_REQUEST_INFO_PRODUCT_SERVICE_SECTION_Structure[] productServiceSection1 { get; set; }
	
		public EHC_E04_REASSESSMENT_REQUEST_INFO_Structure() : base() { }
		/// <summary>
		/// Use this constructor to parse a string array of segments into their structured
		/// objects.
		/// </summary>
		public EHC_E04_REASSESSMENT_REQUEST_INFO_Structure(String[] segments) {
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		/// <summary>
		/// Use this constructor to parse a string array of segments into their structured
		/// objects.
		/// </summary>
		/// <param name="fieldSeperator">The first char after the MSH identifier</param>
		/// <param name="encodingChars">chars after that, normally "^~\\&amp; "</param>
		public EHC_E04_REASSESSMENT_REQUEST_INFO_Structure(String[] segments, char fieldSeperator, char[] encodingChars) {
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		protected override void Parser(String[] segments, char fieldSeperator, char[] encodingChars) {
			int i = 0;
			// The segments array must be non-empty and each segment at least three characters
			// long, since the identity is cut with Substring(0, 3).
			String identity = segments[i].Substring(0, 3);
			var notesAndCommentsList = new List<NTE_Segment>();
			var productServiceSection1List = new List<EHC_E04_REASSESSMENT_REQUEST_INFO_PRODUCT_SERVICE_SECTION_Structure>();
			if (identity == "IVC") {
				this.invoice = new IVC_Segment(segments[i++], fieldSeperator, encodingChars);
				// An empty identity at the end of the input makes the later checks fail instead of
				// indexing past the array.
				identity = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			// Every consecutive NTE is gathered before the sub-group check; a segment that is
			// neither NTE nor claimed by the sub-group ends parsing.
			while(identity == "NTE") {
				notesAndCommentsList.Add(new NTE_Segment(segments[i++], fieldSeperator, encodingChars));
				identity = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			if(EHC_E04_REASSESSMENT_REQUEST_INFO_PRODUCT_SERVICE_SECTION_Structure.Contains(identity)) {
				var tmpList = new List<string>();
				while(EHC_E04_REASSESSMENT_REQUEST_INFO_PRODUCT_SERVICE_SECTION_Structure.Contains(identity)) {
					// A new sub-group begins whenever StartOfStructure is true and segments are
					// already gathered; the count check keeps the first segment from producing an
					// empty group.
					if(EHC_E04_REASSESSMENT_REQUEST_INFO_PRODUCT_SERVICE_SECTION_Structure.StartOfStructure(identity) && tmpList.Count > 0) {
						productServiceSection1List.Add(new EHC_E04_REASSESSMENT_REQUEST_INFO_PRODUCT_SERVICE_SECTION_Structure(tmpList.ToArray(), fieldSeperator, encodingChars));
						tmpList = new List<string>();
					}
					tmpList.Add(segments[i++]);
					if(i < segments.Length) {
						identity = segments[i].Substring(0,3);
					} else {
						identity = String.Empty;
						break;
					}
				}
				// Adds the final sub-group, which the loop never flushes; it holds at least one
				// segment because the loop ran at least once.
				productServiceSection1List.Add(new EHC_E04_REASSESSMENT_REQUEST_INFO_PRODUCT_SERVICE_SECTION_Structure(tmpList.ToArray(), fieldSeperator, encodingChars));				
			}
			// Empty arrays, not null, when no notes or sub-groups were present.
			this.notesAndComments = notesAndCommentsList.ToArray();
			this.productServiceSection1 = productServiceSection1List.ToArray();
		}
		public static bool Contains(String str) {
			if ( str == "IVC" ) return true;
			if ( str == "NTE" ) return true;
			if (EHC_E04_REASSESSMENT_REQUEST_INFO_PRODUCT_SERVICE_SECTION_Structure.Contains(str)) return true;
			return false;
		}	
		public static bool StartOfStructure(String str) {
			// Only IVC opens a new instance, so an enclosing parser will not start a new group at
			// a leading NTE.
			if ( str == "IVC" ) return true;
			return false;
		}
	
		protected override String StructureToString(char fieldSeperator, char[] encodingChars) {
			var sb = new StringBuilder();
			var groupBuilder = new StringBuilder();
			char cr = (char)HL7Constants.ASCII_CR;
			if ( this.invoice != null ) 
				sb.Append (cr + this.invoice.ToString(fieldSeperator, encodingChars));
			// Each note gets its own leading carriage return, which keeps one segment per line in
			// the output.
			if (notesAndComments != null && notesAndComments.Count() > 0) {
				foreach(var str in notesAndComments) {
					groupBuilder.Append(cr);
					groupBuilder.Append(str.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(groupBuilder);
				groupBuilder = new StringBuilder();
			}
			if(productServiceSection1 != null && productServiceSection1.Count() > 0) {
				foreach(var str in productServiceSection1) {
					// Sub-groups are appended with no carriage return from here, so their
					// separators depend on each sub-group's own output.
					groupBuilder.Append(str.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(groupBuilder);
				groupBuilder = new StringBuilder();
			}
			return sb.ToString();
		}
	}   // end EHC_E04_REASSESSMENT_REQUEST_INFO_Structure 
}
