/*
 * Parses an invoice-information group: optional IVC and PYE, repeating CTD, optional AUT,
 * repeating LOC and ROL, then product/service sub-groups, read strictly in that order. A segment
 * that does not fit the next expected slot ends parsing, and anything after it is left unread.
 * Contains lists every identity that may appear here, including the sub-group's, and
 * StartOfStructure marks IVC as the opener an enclosing parser uses to split repeats.
 * StructureToString writes the parts back in the same order.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using System.Text;
using HL7.Segments;

namespace HL7.Structures {
	/// <summary>
	/// EHC_E01_INVOICE_INFORMATION Structure
	/// IVC - invoice
	/// PYE - payee information (optional)
	/// CTD - contact data (optional repeat)
	/// AUT - authorization information (optional)
	/// LOC - location identification (optional repeat)
	/// ROL - role (optional repeat)
	/// EHC_E01_PRODUCT_SERVICE_SECTION1 (repeat -> required)
	/// </summary>
	public class  EHC_E01_INVOICE_INFORMATION_Structure : Structure {
		public Segments.IVC_Segment invoice { get; set; }
		public Segments.PYE_Segment payeeInformation { get; set; }
		public Segments.CTD_Segment[] contactData { get; set; }
		public Segments.AUT_Segment authorizationInformation { get; set; }
		public Segments.LOC_Segment[] locationIdentification { get; set; }
		public Segments.ROL_Segment[] role { get; set; }
		public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_Structure[] productServiceSection1 { get; set; }
	
		public EHC_E01_INVOICE_INFORMATION_Structure() : base() { }
		/// <summary>
		/// Use this constructor to parse a string array of segments into their structured
		/// objects.
		/// </summary>
		public EHC_E01_INVOICE_INFORMATION_Structure(String[] segments) {
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		/// <summary>
		/// Use this constructor to parse a string array of segments into their structured
		/// objects.
		/// </summary>
		/// <param name="fieldSeperator">The first char after the MSH identifier</param>
		/// <param name="encodingChars">chars after that, normally "^~\\&amp; "</param>
		public EHC_E01_INVOICE_INFORMATION_Structure(String[] segments, char fieldSeperator, char[] encodingChars) {
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		/// <summary>
		/// Worked case: for IVC, CTD, CTD, LOC followed by sub-group segments, invoice is set,
		/// payeeInformation and authorizationInformation stay null, contactData holds two entries,
		/// locationIdentification holds one, and role is empty.
		/// </summary>
		protected override void Parser(String[] segments, char fieldSeperator, char[] encodingChars) {
			int i = 0;
			// Requires a non-empty array whose segments are each at least three characters long,
			// since the identity is cut with Substring(0, 3).
			String identity = segments[i].Substring(0, 3);
			var contactDataList = new List<CTD_Segment>();
			var locationIdentificationList = new List<LOC_Segment>();
			var roleList = new List<ROL_Segment>();
			var productServiceSection1List = new List<EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_Structure>();
			if (identity == "IVC") {
				this.invoice = new IVC_Segment(segments[i++], fieldSeperator, encodingChars);
				// Each read advances the index and reloads the identity; an empty string at the
				// end stops every later comparison.
				identity = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			if (identity == "PYE") {
				this.payeeInformation = new PYE_Segment(segments[i++], fieldSeperator, encodingChars);
				identity = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			// Takes only consecutive CTD segments; a CTD appearing after AUT, LOC or ROL is never
			// reached by this loop.
			while(identity == "CTD") {
				contactDataList.Add(new CTD_Segment(segments[i++], fieldSeperator, encodingChars));
				identity = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			if (identity == "AUT") {
				this.authorizationInformation = new AUT_Segment(segments[i++], fieldSeperator, encodingChars);
				identity = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			while(identity == "LOC") {
				locationIdentificationList.Add(new LOC_Segment(segments[i++], fieldSeperator, encodingChars));
				identity = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			while(identity == "ROL") {
				roleList.Add(new ROL_Segment(segments[i++], fieldSeperator, encodingChars));
				identity = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			// Splitting works like this: with sub-group identities A B A B, where StartOfStructure
			// is true only for A, the second A flushes [A, B] and the final add emits the second
			// [A, B], giving two sub-groups.
			if(EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_Structure.Contains(identity)) {
				var tmpList = new List<string>();
				while(EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_Structure.Contains(identity)) {
					if(EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_Structure.StartOfStructure(identity) && tmpList.Count > 0) {
						productServiceSection1List.Add(new EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_Structure(tmpList.ToArray(), fieldSeperator, encodingChars));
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
				// Adds the last sub-group, which the loop leaves unflushed when it stops at end of
				// input or at a segment the sub-group does not claim.
				productServiceSection1List.Add(new EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_Structure(tmpList.ToArray(), fieldSeperator, encodingChars));				
			}
			// The repeating parts become empty arrays rather than null when none were read.
			this.contactData = contactDataList.ToArray();
			this.locationIdentification = locationIdentificationList.ToArray();
			this.role = roleList.ToArray();
			this.productServiceSection1 = productServiceSection1List.ToArray();
		}
		public static bool Contains(String str) {
			if ( str == "IVC" ) return true;
			if ( str == "PYE" ) return true;
			if ( str == "CTD" ) return true;
			if ( str == "AUT" ) return true;
			if ( str == "LOC" ) return true;
			if ( str == "ROL" ) return true;
			if (EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_Structure.Contains(str)) return true;
			return false;
		}	
		/// <summary>
		/// Only IVC opens a new invoice group, so a run that starts with PYE or CTD is not treated
		/// as the start of a new instance.
		/// </summary>
		public static bool StartOfStructure(String str) {
			if ( str == "IVC" ) return true;
			return false;
		}
	
		protected override String StructureToString(char fieldSeperator, char[] encodingChars) {
			var sb = new StringBuilder();
			var groupBuilder = new StringBuilder();
			char cr = (char)HL7Constants.ASCII_CR;
			// Each single segment is written with a leading carriage return, and null parts are
			// skipped, so an unset optional segment leaves no blank line.
			if ( this.invoice != null ) 
				sb.Append (cr + this.invoice.ToString(fieldSeperator, encodingChars));
			if ( this.payeeInformation != null ) 
				sb.Append (cr + this.payeeInformation.ToString(fieldSeperator, encodingChars));
			if(contactData != null && contactData.Count() > 0) {
				foreach(var str in contactData) {
					groupBuilder.Append(cr);
					groupBuilder.Append(str.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(groupBuilder);
				groupBuilder = new StringBuilder();
			}
			if ( this.authorizationInformation != null ) 
				sb.Append (cr + this.authorizationInformation.ToString(fieldSeperator, encodingChars));
			if(locationIdentification != null && locationIdentification.Count() > 0) {
				foreach(var str in locationIdentification) {
					groupBuilder.Append(cr);
					groupBuilder.Append(str.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(groupBuilder);
				groupBuilder = new StringBuilder();
			}
			if(role != null && role.Count() > 0) {
				foreach(var str in role) {
					groupBuilder.Append(cr);
					groupBuilder.Append(str.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(groupBuilder);
				groupBuilder = new StringBuilder();
			}
			// No carriage return is added here before a sub-group's text, so any separator has to
			// come from the sub-group's own output.
			if(productServiceSection1 != null && productServiceSection1.Count() > 0) {
				foreach(var str in productServiceSection1) {
					groupBuilder.Append(str.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(groupBuilder);
				groupBuilder = new StringBuilder();
			}
			return sb.ToString();
		}
	}   // end EHC_E01_INVOICE_INFORMATION_Structure 
}
