using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
	
	#region PPP_PCB_PATHWAY_Structure

	/// <summary>
	/// Strutcute contains: PTH, NTE, VAR, PATHWAY_ROLE, PROBLEM 
	/// </summary>
	public class PPP_PCB_PATHWAY_Structure : Structure
	{
		#region Structure Definition

		private PTH_Segment _pathwayDetail;
		private NTE_Segment[] _notesCommentsPathwayComments;
		private VAR_Segment[] _variancePathway;
		private PPP_PCB_PATHWAY_PATHWAY_ROLE_Structure[] _pathwayRole;
		private PPP_PCB_PATHWAY_PROBLEM_Structure[] _problem;


		/// <summary>
		/// PTH - (required)
		/// </summary>
		public PTH_Segment pathwayDetail
		{
		    get { return _pathwayDetail; }
		    set { _pathwayDetail = value;}
		}
		/// <summary>
		/// Gets or sets a value for NTE - (repeating - (optional))
		/// </summary>
		public NTE_Segment[] notesCommentsPathwayComments
		{
		    get { return _notesCommentsPathwayComments; }
		    set { _notesCommentsPathwayComments = value;}
		}
		/// <summary>
		/// Gets or sets a value for VAR - (repeating - (optional))
		/// </summary>
		public VAR_Segment[] variancePathway
		{
		    get { return _variancePathway; }
		    set { _variancePathway = value;}
		}
		/// <summary>
		/// Gets or sets a value for PATHWAY_ROLE - (optional)
		/// </summary>
		public PPP_PCB_PATHWAY_PATHWAY_ROLE_Structure[] pathwayRole
		{
		    get { return _pathwayRole; }
		    set { _pathwayRole = value;}
		}
		/// <summary>
		/// Gets or sets a value for PROBLEM - (optional)
		/// </summary>
		public PPP_PCB_PATHWAY_PROBLEM_Structure[] problem111
		{
		    get { return _problem; }
		    set { _problem = value;}
		}

		#endregion

        public PPP_PCB_PATHWAY_Structure() { }
        
        public PPP_PCB_PATHWAY_Structure(String[] segments) { this.StructureParser(segments, DEFAULT_FIELD_SEPERATOR, DEFAULT_ENCODING_CHARS); }

        public PPP_PCB_PATHWAY_Structure(String[] segments, Char fieldSeperator, Char[] encodingChars) { this.StructureParser(segments, fieldSeperator, encodingChars); }

		#region Structure Parsing

		/// <summary>
		/// Parsing method for strutcutre:
		/// PPP_PCB_PATHWAY_Structure
		/// </summary>
		/// <param name="segments">A array of all the segments for this structure</param>
		/// <param name="fieldSeperator">The field seperator for this message</param>
		/// <param name="encodingChars">The encoding chars for this message (that defines, repeating, component, seconday comp, escape chars)</param>		
		protected override void Parser(String[] segments, Char fieldSeperator, Char[] encodingChars)
		{
			int index = 0;
			// Assumes at least one segment, each at least three characters long.
			string currentSegment = segments[index].Substring(0, 3);

			var notesCommentsPathwayCommentsList = new List<NTE_Segment>();
			var variancePathwayList = new List<VAR_Segment>();
			var pathwayRoleList = new List<PPP_PCB_PATHWAY_PATHWAY_ROLE_Structure>();
			var problem111List = new List<PPP_PCB_PATHWAY_PROBLEM_Structure>();			
			
			//PTH is required
			if(currentSegment == "PTH")  {
				// If the first segment is not PTH, pathwayDetail stays unset and the NTE and VAR
				// loops still run from the first segment.
				pathwayDetail = new PTH_Segment(segments[index++], fieldSeperator, encodingChars);
				currentSegment = index < segments.Length ? segments[index].Substring(0, 3) : "";
			}

			while(currentSegment== "NTE") {
				notesCommentsPathwayCommentsList.Add(new NTE_Segment(segments[index++], fieldSeperator, encodingChars));
				currentSegment = index < segments.Length ? segments[index].Substring(0, 3) : "";
			}

			while(currentSegment== "VAR") {
				variancePathwayList.Add(new VAR_Segment(segments[index++], fieldSeperator, encodingChars));
				currentSegment = index < segments.Length ? segments[index].Substring(0, 3) : "";
			}

			// The role groups are read before the problem groups, so any segment type both groups
			// accept always goes to the roles.
			if(PPP_PCB_PATHWAY_PATHWAY_ROLE_Structure.Contains(currentSegment)) {
				var currentSegments = new List<string>();

				while(PPP_PCB_PATHWAY_PATHWAY_ROLE_Structure.Contains(currentSegment)) {
					// A new role group starts at each start segment once the current one has
					// content; the last group is added after the loop.
					if(PPP_PCB_PATHWAY_PATHWAY_ROLE_Structure.StartOfStructure(currentSegment) && currentSegments.Count > 0)  {
						pathwayRoleList.Add(new PPP_PCB_PATHWAY_PATHWAY_ROLE_Structure(currentSegments.ToArray(), fieldSeperator, encodingChars));
						currentSegments = new List<string>();
					}
					
					currentSegments.Add(segments[index++]);
					if (index < segments.Length) {
						currentSegment = segments[index].Substring(0, 3);
					}
					else { 
						currentSegment = "";
						break; 
					}
				}
				
				pathwayRoleList.Add(new PPP_PCB_PATHWAY_PATHWAY_ROLE_Structure(currentSegments.ToArray(), fieldSeperator, encodingChars));
			}

			// Reached only with the segment that ended the role block, so problems are read only
			// after every role.
			if(PPP_PCB_PATHWAY_PROBLEM_Structure.Contains(currentSegment)) {
				var currentSegments = new List<string>();

				while(PPP_PCB_PATHWAY_PROBLEM_Structure.Contains(currentSegment)) {
					// Splits problems on their start segment in the same way; the final group is
					// added after the loop.
					if(PPP_PCB_PATHWAY_PROBLEM_Structure.StartOfStructure(currentSegment) && currentSegments.Count > 0)  {
						problem111List.Add(new PPP_PCB_PATHWAY_PROBLEM_Structure(currentSegments.ToArray(), fieldSeperator, encodingChars));
						currentSegments = new List<string>();
					}
					
					currentSegments.Add(segments[index++]);
					if (index < segments.Length) {
						currentSegment = segments[index].Substring(0, 3);
					}
					else { 
						currentSegment = "";
						break; 
					}
				}
				
				problem111List.Add(new PPP_PCB_PATHWAY_PROBLEM_Structure(currentSegments.ToArray(), fieldSeperator, encodingChars));
			}
			
			// Every list is assigned even when empty, so these properties are empty arrays, not
			// null, after parsing.
			notesCommentsPathwayComments = notesCommentsPathwayCommentsList.ToArray();
			variancePathway = variancePathwayList.ToArray();
			pathwayRole = pathwayRoleList.ToArray();
			problem111 = problem111List.ToArray();
		}

		/// <summary>
		/// Find if the structure contains a specific segment type
		/// </summary>
		/// <param name="str">The segment Type</param>
		/// <returns>
		///   <c>true</c> if [the structure contains the segment]; otherwise, <c>false</c>.
		/// </returns>
		public static bool Contains(string str) 
		{
			// Covers the nested role and problem groups as well, so a parent sees every segment
			// type this pathway can hold.
			if (str ==  "PTH") return true;
			if (str ==  "NTE") return true;
			if (str ==  "VAR") return true;
			if(PPP_PCB_PATHWAY_PATHWAY_ROLE_Structure.Contains(str)) return true;
			if(PPP_PCB_PATHWAY_PROBLEM_Structure.Contains(str)) return true;
			return false;
		}

		/// <summary>
		/// Files the given segment is the start of the the structure
		/// </summary>
		/// <param name="str">The segment Type</param>
		/// <returns>
		///   <c>true</c> if [str is start of] [the structure]; otherwise, <c>false</c>.
		/// </returns>
		public static bool StartOfStructure(string str) 
		{
			if (str ==  "PTH") return true;
			return false;
		}
		
		/// <summary>
		/// This method will take all of the structures properties an generate a HL7 (version 2.5) encoded string.
		/// </summary>
		/// <param name="fieldSeperator">The field seperator for this message</param>
		/// <param name="encodingChars">The encoding chars for this message (that defines, repeating, component, seconday comp, escape chars)</param>		
		/// <returns>
		/// A encoded HL7 (version 2.5) string
		/// </returns>
		protected override string StructureToString(Char fieldSeperator, Char[] encodingChars)
		{
			StringBuilder sb, buildString;
			sb = new StringBuilder();
			buildString = new StringBuilder();
			char delimiter = '\r';

			// Only the lone segments here get a carriage return prefix; the nested role and
			// problem structures are appended as-is.
			if(this.pathwayDetail != null) { sb.Append(delimiter + this.pathwayDetail.ToString(fieldSeperator, encodingChars)); }
			if(this.notesCommentsPathwayComments != null && this.notesCommentsPathwayComments.Count() != 0) {
				foreach(var notesCommentsPathwayComments in this.notesCommentsPathwayComments) { 
					buildString.Append(delimiter);
					buildString.Append(notesCommentsPathwayComments.ToString(fieldSeperator, encodingChars));
				}
				
				sb.Append(buildString);
				buildString = new StringBuilder();				
			}
			if(this.variancePathway != null && this.variancePathway.Count() != 0) {
				foreach(var variancePathway in this.variancePathway) { 
					buildString.Append(delimiter);
					buildString.Append(variancePathway.ToString(fieldSeperator, encodingChars));
				}
				
				sb.Append(buildString);
				buildString = new StringBuilder();				
			}
			// Roles are written before problems, matching the order the parser expects to read
			// them back.
			if(this.pathwayRole != null && this.pathwayRole.Count() != 0) {
				foreach(var pathwayRole in this.pathwayRole) { 
					buildString.Append(pathwayRole.ToString(fieldSeperator, encodingChars));
				}
				
				sb.Append(buildString);
				buildString = new StringBuilder();				
			}
			if(this.problem111 != null && this.problem111.Count() != 0) {
				foreach(var problem111 in this.problem111) { 
					buildString.Append(problem111.ToString(fieldSeperator, encodingChars));
				}
				
				sb.Append(buildString);
				buildString = new StringBuilder();				
			}

			return sb.ToString();		
		}

		#endregion

	}
	#endregion



}
