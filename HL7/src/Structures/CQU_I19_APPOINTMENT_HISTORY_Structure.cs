/*
 * Turns an ordered run of HL7 segment strings into one appointment-history group and writes it
 * back out as text. Parser reads an optional leading SCH segment, then gathers every following
 * segment that the nested resources group claims, and cuts them into one nested structure per
 * repeat. Contains and StartOfStructure let an enclosing parser decide which segments belong to
 * this group and where a new instance begins. StructureToString rebuilds the text in the same
 * order.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using System.Text;
using HL7.Segments;

namespace HL7.Structures {
	/// <summary>
	/// CQU_I19_APPOINTMENT_HISTORY Structure
	/// SCH - schedule activity information (Chapter 10)
	/// CQU_I19_APPOINTMENT_PROVIDERS_RESOURCES (repeat -> required)
	/// </summary>
	public class  CQU_I19_APPOINTMENT_HISTORY_Structure : Structure {
		public Segments.SCH_Segment scheduleActivityInformation { get; set; }
		/// <summary>
		/// Parser sets this to an empty array, not null, when no resource segments follow.
		/// </summary>
		public CQU_I19_APPOINTMENT_HISTORY_RESOURCES_Structure[] resources { get; set; }
	
		public CQU_I19_APPOINTMENT_HISTORY_Structure() : base() { }
		/// <summary>
		/// Use this constructor to parse a string array of segments into their structured
		/// objects.
		/// </summary>
		public CQU_I19_APPOINTMENT_HISTORY_Structure(String[] segments) {
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		/// <summary>
		/// Use this constructor to parse a string array of segments into their structured
		/// objects.
		/// </summary>
		/// <param name="fieldSeperator">The first char after the MSH identifier</param>
		/// <param name="encodingChars">chars after that, normally "^~\\&amp; "</param>
		public CQU_I19_APPOINTMENT_HISTORY_Structure(String[] segments, char fieldSeperator, char[] encodingChars) {
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		protected override void Parser(String[] segments, char fieldSeperator, char[] encodingChars) {
			int i = 0;
			// The identity is the first three characters, so the array must be non-empty and each
			// segment at least three characters long, or the index or Substring throws.
			String identity = segments[i].Substring(0, 3);
			var resourcesList = new List<CQU_I19_APPOINTMENT_HISTORY_RESOURCES_Structure>();
			if (identity == "SCH") {
				this.scheduleActivityInformation = new SCH_Segment(segments[i++], fieldSeperator, encodingChars);
				// An empty identity marks the end of the input, so the checks that follow fall
				// through without reading past the array.
				identity = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			if(CQU_I19_APPOINTMENT_HISTORY_RESOURCES_Structure.Contains(identity)) {
				var tmpList = new List<string>();
				while(CQU_I19_APPOINTMENT_HISTORY_RESOURCES_Structure.Contains(identity)) {
					// A segment that opens a new resources repeat closes the one being gathered;
					// the count check stops an empty group being built for the very first segment.
					if(CQU_I19_APPOINTMENT_HISTORY_RESOURCES_Structure.StartOfStructure(identity) && tmpList.Count > 0) {
						resourcesList.Add(new CQU_I19_APPOINTMENT_HISTORY_RESOURCES_Structure(tmpList.ToArray(), fieldSeperator, encodingChars));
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
				// The loop never flushes the last repeat, so it is added here; it always holds at
				// least one segment because the loop body ran at least once.
				resourcesList.Add(new CQU_I19_APPOINTMENT_HISTORY_RESOURCES_Structure(tmpList.ToArray(), fieldSeperator, encodingChars));				
			}
			this.resources = resourcesList.ToArray();
		}
		public static bool Contains(String str) {
			if ( str == "SCH" ) return true;
			if (CQU_I19_APPOINTMENT_HISTORY_RESOURCES_Structure.Contains(str)) return true;
			return false;
		}	
		public static bool StartOfStructure(String str) {
			if ( str == "SCH" ) return true;
			return false;
		}
	
		protected override String StructureToString(char fieldSeperator, char[] encodingChars) {
			var sb = new StringBuilder();
			var groupBuilder = new StringBuilder();
			char cr = (char)HL7Constants.ASCII_CR;
			if ( this.scheduleActivityInformation != null ) 
				sb.Append (cr + this.scheduleActivityInformation.ToString(fieldSeperator, encodingChars));
			if(resources != null && resources.Count() > 0) {
				foreach(var str in resources) {
					groupBuilder.Append(str.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(groupBuilder);
				groupBuilder = new StringBuilder();
			}
			return sb.ToString();
		}
	}   // end CQU_I19_APPOINTMENT_HISTORY_Structure 
}
