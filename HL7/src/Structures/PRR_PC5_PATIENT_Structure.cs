using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
	
	#region PRR_PC5_PATIENT_Structure

	/// <summary>
	/// Strutcute contains: PID, PATIENT_VISIT, PROBLEM 
	/// </summary>
	public class PRR_PC5_PATIENT_Structure : Structure
	{
		#region Structure Definition

		private PID_Segment _patientIdentification;
		private PRR_PC5_PATIENT_PATIENT_VISIT_Structure _patientVisit;
		private PRR_PC5_PATIENT_PROBLEM_Structure[] _problem;


		/// <summary>
		/// PID - (required)
		/// </summary>
		public PID_Segment patientIdentification
		{
		    get { return _patientIdentification; }
		    set { _patientIdentification = value;}
		}
		/// <summary>
		/// Gets or sets a value for PATIENT_VISIT - (required)
		/// </summary>
		public PRR_PC5_PATIENT_PATIENT_VISIT_Structure patientVisit
		{
		    get { return _patientVisit; }
		    set { _patientVisit = value;}
		}
		/// <summary>
		/// Gets or sets a value for PROBLEM - (repeating - (required))
		/// </summary>
		public PRR_PC5_PATIENT_PROBLEM_Structure[] problem1111
		{
		    get { return _problem; }
		    set { _problem = value;}
		}

		#endregion

        public PRR_PC5_PATIENT_Structure() { }
        
        public PRR_PC5_PATIENT_Structure(String[] segments) { this.StructureParser(segments, DEFAULT_FIELD_SEPERATOR, DEFAULT_ENCODING_CHARS); }

        public PRR_PC5_PATIENT_Structure(String[] segments, Char fieldSeperator, Char[] encodingChars) { this.StructureParser(segments, fieldSeperator, encodingChars); }

		#region Structure Parsing

		/// <summary>
		/// Parsing method for strutcutre:
		/// PRR_PC5_PATIENT_Structure
		/// </summary>
		/// <param name="segments">A array of all the segments for this structure</param>
		/// <param name="fieldSeperator">The field seperator for this message</param>
		/// <param name="encodingChars">The encoding chars for this message (that defines, repeating, component, seconday comp, escape chars)</param>		
		protected override void Parser(String[] segments, Char fieldSeperator, Char[] encodingChars)
		{
			int index = 0;
			// Assumes at least one segment and that each is at least three characters long; an
			// empty array or a short segment throws here.
			string currentSegment = segments[index].Substring(0, 3);

			var problemList = new List<PRR_PC5_PATIENT_PROBLEM_Structure>();			
			
			//PID is required
			if(currentSegment == "PID")  {
				// If the first segment is not PID, patientIdentification stays unset and parsing
				// goes on at the same index instead of failing.
				patientIdentification = new PID_Segment(segments[index++], fieldSeperator, encodingChars);
				// An empty string marks the end of input, so no later Contains check can match and
				// every following block is skipped.
				currentSegment = index < segments.Length ? segments[index].Substring(0, 3) : "";
			}

			if(PRR_PC5_PATIENT_PATIENT_VISIT_Structure.Contains(currentSegment)) {
				var currentSegments = new List<string>();

				// Every segment the visit group accepts is taken here, so a type both groups
				// accept would never reach the problem group.
				while(PRR_PC5_PATIENT_PATIENT_VISIT_Structure.Contains(currentSegment)) {
					currentSegments.Add(segments[index++]);
					if (index < segments.Length) {
						currentSegment = segments[index].Substring(0, 3);
					}
					else { 
						currentSegment = "";
						break; 
					}
				}

				patientVisit = new PRR_PC5_PATIENT_PATIENT_VISIT_Structure(currentSegments.ToArray(), fieldSeperator, encodingChars);
			}

			// The problem list starts empty and is always assigned, so problem1111 is an empty
			// array, not null, when no problem segments follow.
			if(PRR_PC5_PATIENT_PROBLEM_Structure.Contains(currentSegment)) {
				var currentSegments = new List<string>();

				while(PRR_PC5_PATIENT_PROBLEM_Structure.Contains(currentSegment)) {
					// A new problem group starts each time a start segment is seen after at least
					// one segment has been collected. For example, starts at indexes 3 and 6 give
					// groups 3..5 and 6 onward.
					if(PRR_PC5_PATIENT_PROBLEM_Structure.StartOfStructure(currentSegment) && currentSegments.Count > 0)  {
						problemList.Add(new PRR_PC5_PATIENT_PROBLEM_Structure(currentSegments.ToArray(), fieldSeperator, encodingChars));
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
				
				// The last group is added after the loop, since no later start segment closes it.
				problemList.Add(new PRR_PC5_PATIENT_PROBLEM_Structure(currentSegments.ToArray(), fieldSeperator, encodingChars));
			}
			
			problem1111 = problemList.ToArray();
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
			// Reports whether a segment type can appear anywhere in this structure, including its
			// nested groups, so a caller can decide where this structure ends.
			if (str ==  "PID") return true;
			if(PRR_PC5_PATIENT_PATIENT_VISIT_Structure.Contains(str)) return true;
			if(PRR_PC5_PATIENT_PROBLEM_Structure.Contains(str)) return true;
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
			if (str ==  "PID") return true;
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

			// Only the lone segment gets a leading carriage return here; nested structures are
			// appended as-is, so each is expected to supply its own separators.
			if(this.patientIdentification != null) { sb.Append(delimiter + this.patientIdentification.ToString(fieldSeperator, encodingChars)); }
			if(this.patientVisit != null) { sb.Append(this.patientVisit.ToString(fieldSeperator, encodingChars)); }
			if(this.problem1111 != null && this.problem1111.Count() != 0) {
				// Problem groups are written in array order, the order they were parsed in.
				foreach(var problem1111 in this.problem1111) { 
					buildString.Append(problem1111.ToString(fieldSeperator, encodingChars));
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
