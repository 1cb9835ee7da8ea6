/*
 * Parses a request group: optional CTD, OBR and NTE segments, each taken at most once and in that
 * order, followed by one or more response sub-groups. Contains tells an enclosing parser which
 * identities belong here, including every identity the response sub-group claims. StartOfStructure
 * marks CTD or OBR as the start of a new request. StructureToString writes the single segments
 * back with leading carriage returns and then appends each response.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using System.Text;
using HL7.Segments;

namespace HL7.Structures {
	/// <summary>
	/// EHC_E13_REQUEST Structure
	/// CTD - contact data (Chapter 3) for placer (optional)
	/// OBR - observation request (Chapter 4) (optional)
	/// NTE - notes and comments (required)
	/// EHC_E13_REQUEST_RESPONSE (repeat -> required)
	/// </summary>
	public class  EHC_E13_REQUEST_Structure : Structure {
		public Segments.CTD_Segment contactData { get; set; }
		public Segments.OBR_Segment observationRequest { get; set; }
		public Segments.NTE_Segment notesAndComments { get; set; }
		public EHC_E13_REQUEST_RESPONSE_Structure[] response { get; set; }
	
		public EHC_E13_REQUEST_Structure() : base() { }
		/// <summary>
		/// Use this constructor to parse a string array of segments into their structured
		/// objects.
		/// </summary>
		public EHC_E13_REQUEST_Structure(String[] segments) {
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		/// <summary>
		/// Use this constructor to parse a string array of segments into their structured
		/// objects.
		/// </summary>
		/// <param name="fieldSeperator">The first char after the MSH identifier</param>
		/// <param name="encodingChars">chars after that, normally "^~\\&amp; "</param>
		public EHC_E13_REQUEST_Structure(String[] segments, char fieldSeperator, char[] encodingChars) {
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		protected override void Parser(String[] segments, char fieldSeperator, char[] encodingChars) {
			int i = 0;
			// Needs a non-empty array and segments of at least three characters, since the
			// identity is cut with Substring(0, 3).
			String identity = segments[i].Substring(0, 3);
			var responseSegmentList = new List<EHC_E13_REQUEST_RESPONSE_Structure>();
			if (identity == "CTD") {
				this.contactData = new CTD_Segment(segments[i++], fieldSeperator, encodingChars);
				// Reloads the identity after each read; an empty string at the end of input makes
				// all later checks fail.
				identity = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			if (identity == "OBR") {
				this.observationRequest = new OBR_Segment(segments[i++], fieldSeperator, encodingChars);
				identity = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			// Only one NTE is read; a second consecutive NTE is not taken here and falls through
			// to the response-group check.
			if (identity == "NTE") {
				this.notesAndComments = new NTE_Segment(segments[i++], fieldSeperator, encodingChars);
				identity = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			if(EHC_E13_REQUEST_RESPONSE_Structure.Contains(identity)) {
				var tmpList = new List<string>();
				while(EHC_E13_REQUEST_RESPONSE_Structure.Contains(identity)) {
					// A response identity that starts a structure closes the group being gathered;
					// for identities A B A B with A as the starter, this yields two responses of
					// [A, B].
					if(EHC_E13_REQUEST_RESPONSE_Structure.StartOfStructure(identity) && tmpList.Count > 0) {
						responseSegmentList.Add(new EHC_E13_REQUEST_RESPONSE_Structure(tmpList.ToArray(), fieldSeperator, encodingChars));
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
				// The last response is never flushed inside the loop, so it is added here; it
				// always has at least one segment.
				responseSegmentList.Add(new EHC_E13_REQUEST_RESPONSE_Structure(tmpList.ToArray(), fieldSeperator, encodingChars));				
			}
			// Empty array, not null, when no response segments follow.
			this.response = responseSegmentList.ToArray();
		}
		public static bool Contains(String str) {
			if ( str == "CTD" ) return true;
			if ( str == "OBR" ) return true;
			if ( str == "NTE" ) return true;
			if (EHC_E13_REQUEST_RESPONSE_Structure.Contains(str)) return true;
			return false;
		}	
		public static bool StartOfStructure(String str) {
			// Because both optional leading segments count as a start, an enclosing parser that
			// splits on this method begins a new request at each CTD or OBR it meets.
			if ( str == "CTD" ) return true;
			if ( str == "OBR" ) return true;
			return false;
		}
	
		protected override String StructureToString(char fieldSeperator, char[] encodingChars) {
			var sb = new StringBuilder();
			var groupBuilder = new StringBuilder();
			char cr = (char)HL7Constants.ASCII_CR;
			if ( this.contactData != null ) 
				sb.Append (cr + this.contactData.ToString(fieldSeperator, encodingChars));
			if ( this.observationRequest != null ) 
				sb.Append (cr + this.observationRequest.ToString(fieldSeperator, encodingChars));
			if ( this.notesAndComments != null ) 
				sb.Append (cr + this.notesAndComments.ToString(fieldSeperator, encodingChars));
			// Responses are appended with no carriage return from here, unlike the single segments
			// above.
			if(response != null && response.Count() > 0) {
				foreach(var str in response) {
					groupBuilder.Append(str.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(groupBuilder);
				groupBuilder = new StringBuilder();
			}
			return sb.ToString();
		}
	}   // end EHC_E13_REQUEST_Structure 
}
