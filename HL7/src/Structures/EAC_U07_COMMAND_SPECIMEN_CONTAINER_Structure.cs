using System.Linq;
using System.Collections.Generic;
using System;
using System.Text;
using HL7.Segments;

namespace HL7.Structures {
	/// <summary>
	/// EAC_U07_COMMAND_SPECIMEN_CONTAINER Structure
	/// SAC - specimen container detail (Chapter 13)
	/// SPM - specimen (Chapter 7) (repeat -> required)
	/// </summary>
	public class  EAC_U07_COMMAND_SPECIMEN_CONTAINER_Structure : Structure {
		public Segments.SAC_Segment specimenContainerDetail { get; set; }
		public Segments.SPM_Segment[] specimen { get; set; }
	
		public EAC_U07_COMMAND_SPECIMEN_CONTAINER_Structure() : base() { }
		/// <summary>
		/// Use this constructor to parse a string array of segments into their structured
		/// objects.
		/// </summary>
		public EAC_U07_COMMAND_SPECIMEN_CONTAINER_Structure(String[] segments) {
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		/// <summary>
		/// Use this constructor to parse a string array of segments into their structured
		/// objects.
		/// </summary>
		/// <param name="fieldSeperator">The first char after the MSH identifier</param>
		/// <param name="encodingChars">chars after that, normally "^~\\&amp; "</param>
		public EAC_U07_COMMAND_SPECIMEN_CONTAINER_Structure(String[] segments, char fieldSeperator, char[] encodingChars) {
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		/// <summary>
		/// Reads an optional SAC followed by consecutive SPM lines. The array must be non-empty,
		/// and lines must be at least three characters long.
		/// </summary>
		protected override void Parser(String[] segments, char fieldSeperator, char[] encodingChars) {
			int i = 0;
			String identity = segments[i].Substring(0, 3);
			var specimenList = new List<SPM_Segment>();
			if (identity == "SAC") {
				this.specimenContainerDetail = new SAC_Segment(segments[i++], fieldSeperator, encodingChars);
				// The identity becomes empty at the end of input, so the SPM loop then does not
				// run.
				identity = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			// Every consecutive SPM is collected. Anything else stops the loop, and the remaining
			// lines are left unread.
			while(identity == "SPM") {
				specimenList.Add(new SPM_Segment(segments[i++], fieldSeperator, encodingChars));
				identity = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			// Always set to an array, empty when no SPM followed.
			this.specimen = specimenList.ToArray();
		}
		public static bool Contains(String str) {
			if ( str == "SAC" ) return true;
			if ( str == "SPM" ) return true;
			return false;
		}	
		public static bool StartOfStructure(String str) {
			// SAC alone begins a new container, so a parent splitting repeated containers cuts at
			// each SAC.
			if ( str == "SAC" ) return true;
			return false;
		}
	
		protected override String StructureToString(char fieldSeperator, char[] encodingChars) {
			var sb = new StringBuilder();
			var groupBuilder = new StringBuilder();
			char cr = (char)HL7Constants.ASCII_CR;
			if ( this.specimenContainerDetail != null ) 
				sb.Append (cr + this.specimenContainerDetail.ToString(fieldSeperator, encodingChars));
			// Each specimen is written with a leading carriage return, the same as the SAC line.
			if(specimen != null && specimen.Count() > 0) {
				foreach(var str in specimen) {
					groupBuilder.Append(cr);
					groupBuilder.Append(str.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(groupBuilder);
				groupBuilder = new StringBuilder();
			}
			return sb.ToString();
		}
	}   // end EAC_U07_COMMAND_SPECIMEN_CONTAINER_Structure 
}
