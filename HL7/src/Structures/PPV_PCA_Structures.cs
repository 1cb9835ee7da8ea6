using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
	
	#region PPV_PCA_PATIENT_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure

	/// <summary>
	/// Strutcute contains: OBX, NTE, VAR 
	/// </summary>
	public class PPV_PCA_PATIENT_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure : Structure
	{
		#region Structure Definition

		private OBX_Segment _observationResult;
		private NTE_Segment[] _notesCommentsObservationComments;
		private VAR_Segment[] _varianceObservationResult;


		/// <summary>
		/// Gets or sets a value for observationResult - (required)
		/// </summary>
		public OBX_Segment observationResult
		{
		    get { return _observationResult; }
		    set { _observationResult = value;}
		}
		/// <summary>
		/// Gets or sets a value for notesCommentsObservationComments - (repeating - (optional))
		/// </summary>
		public NTE_Segment[] notesCommentsObservationComments
		{
		    get { return _notesCommentsObservationComments; }
		    set { _notesCommentsObservationComments = value;}
		}
		/// <summary>
		/// Gets or sets a value for varianceObservationResult - (repeating - (optional))
		/// </summary>
		public VAR_Segment[] varianceObservationResult
		{
		    get { return _varianceObservationResult; }
		    set { _varianceObservationResult = value;}
		}

		#endregion

        public PPV_PCA_PATIENT_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure() { }
        
        public PPV_PCA_PATIENT_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure(String[] segments) { this.StructureParser(segments, DEFAULT_FIELD_SEPERATOR, DEFAULT_ENCODING_CHARS); }

        public PPV_PCA_PATIENT_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure(String[] segments, Char fieldSeperator, Char[] encodingChars) { this.StructureParser(segments, fieldSeperator, encodingChars); }

		#region Structure Parsing

		/// <summary>
		/// Parsing method for strutcutre:
		/// PPV_PCA_PATIENT_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure
		/// </summary>
		/// <param name="segments">A array of all the segments for this structure</param>
		/// <param name="fieldSeperator">The field seperator for this message</param>
		/// <param name="encodingChars">The encoding chars for this message (that defines, repeating, component, seconday comp, escape chars)</param>		
		protected override void Parser(String[] segments, Char fieldSeperator, Char[] encodingChars)
		{
			int index = 0;
			// Assumes at least one segment, each at least three characters long; otherwise this
			// throws.
			string currentSegment = segments[index].Substring(0, 3);

			var notesCommentsObservationCommentsList = new List<NTE_Segment>();
			var varianceObservationResultList = new List<VAR_Segment>();
			
			//OBX is required
			if(currentSegment == "OBX")  {
				observationResult = new OBX_Segment(segments[index++], fieldSeperator, encodingChars);
				currentSegment = index < segments.Length ? segments[index].Substring(0, 3) : "";
			}

			// NTE segments are only collected before any VAR; an NTE after a VAR ends parsing and
			// any later segments are left unread.
			while(currentSegment== "NTE") {
				notesCommentsObservationCommentsList.Add(new NTE_Segment(segments[index++], fieldSeperator, encodingChars));
				currentSegment = index < segments.Length ? segments[index].Substring(0, 3) : "";
			}

			while(currentSegment== "VAR") {
				varianceObservationResultList.Add(new VAR_Segment(segments[index++], fieldSeperator, encodingChars));
				currentSegment = index < segments.Length ? segments[index].Substring(0, 3) : "";
			}
			
			// Both lists are always assigned, so an absent repeat gives an empty array rather than
			// null.
			notesCommentsObservationComments = notesCommentsObservationCommentsList.ToArray();
			varianceObservationResult = varianceObservationResultList.ToArray();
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
			if (str ==  "OBX") return true;
			if (str ==  "NTE") return true;
			if (str ==  "VAR") return true;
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
			// Only OBX opens a new observation group, so a parent splitting a run of these
			// segments starts a new instance at each OBX.
			if (str ==  "OBX") return true;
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

			// Each segment is written with a leading carriage return, so the result starts with
			// one and segments come out in OBX, NTE, VAR order whatever order they were set in.
			if(this.observationResult != null) { sb.Append(delimiter + this.observationResult.ToString(fieldSeperator, encodingChars)); }
			// Null and empty arrays both write nothing.
			if(this.notesCommentsObservationComments != null && this.notesCommentsObservationComments.Count() != 0) {
				foreach(var notesCommentsObservationComments in this.notesCommentsObservationComments) { 
					buildString.Append(delimiter);
					buildString.Append(notesCommentsObservationComments.ToString(fieldSeperator, encodingChars));
				}
				
				sb.Append(buildString);
				buildString = new StringBuilder();				
			}
			if(this.varianceObservationResult != null && this.varianceObservationResult.Count() != 0) {
				foreach(var varianceObservationResult in this.varianceObservationResult) { 
					buildString.Append(delimiter);
					buildString.Append(varianceObservationResult.ToString(fieldSeperator, encodingChars));
				}
				
				sb.Append(buildString);
				buildString = new StringBuilder();				
			}

			return sb.ToString();		
		}

		#endregion

	}
	#endregion
	
	#region PPV_PCA_PATIENT_GOAL_GOAL_PATHWAY_Structure

	/// <summary>
	/// Strutcute contains: PTH, VAR 
	/// </summary>
	public class PPV_PCA_PATIENT_GOAL_GOAL_PATHWAY_Structure : Structure
	{
		#region Structure Definition

		private PTH_Segment _detailPathway;
		private VAR_Segment[] _variancePathway;


		/// <summary>
		/// Gets or sets a value for detailPathway - (optional)
		/// </summary>
		public PTH_Segment detailPathway
		{
		    get { return _detailPathway; }
		    set { _detailPathway = value;}
		}
		/// <summary>
		/// Gets or sets a value for variancePathway - (repeating - (optional))
		/// </summary>
		public VAR_Segment[] variancePathway
		{
		    get { return _variancePathway; }
		    set { _variancePathway = value;}
		}

		#endregion

        public PPV_PCA_PATIENT_GOAL_GOAL_PATHWAY_Structure() { }
        
        public PPV_PCA_PATIENT_GOAL_GOAL_PATHWAY_Structure(String[] segments) { this.StructureParser(segments, DEFAULT_FIELD_SEPERATOR, DEFAULT_ENCODING_CHARS); }

        public PPV_PCA_PATIENT_GOAL_GOAL_PATHWAY_Structure(String[] segments, Char fieldSeperator, Char[] encodingChars) { this.StructureParser(segments, fieldSeperator, encodingChars); }

		#region Structure Parsing

		/// <summary>
		/// Parsing method for strutcutre:
		/// PPV_PCA_PATIENT_GOAL_GOAL_PATHWAY_Structure
		/// </summary>
		/// <param name="segments">A array of all the segments for this structure</param>
		/// <param name="fieldSeperator">The field seperator for this message</param>
		/// <param name="encodingChars">The encoding chars for this message (that defines, repeating, component, seconday comp, escape chars)</param>		
		protected override void Parser(String[] segments, Char fieldSeperator, Char[] encodingChars)
		{
			int index = 0;
			// Assumes at least one segment, each at least three characters long.
			string currentSegment = segments[index].Substring(0, 3);

			var variancePathwayList = new List<VAR_Segment>();
			
			//PTH is optional
			if(currentSegment == "PTH")  {
				detailPathway = new PTH_Segment(segments[index++], fieldSeperator, encodingChars);
				currentSegment = index < segments.Length ? segments[index].Substring(0, 3) : "";
			}

			// Stops at the first non-VAR segment; anything after it is not read by this structure.
			while(currentSegment== "VAR") {
				variancePathwayList.Add(new VAR_Segment(segments[index++], fieldSeperator, encodingChars));
				currentSegment = index < segments.Length ? segments[index].Substring(0, 3) : "";
			}
			
			// Always assigned, so variancePathway is an empty array rather than null when no VAR
			// follows.
			variancePathway = variancePathwayList.ToArray();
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
			if (str ==  "PTH") return true;
			if (str ==  "VAR") return true;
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
			// Only PTH starts a new pathway group; a group of only VAR segments therefore never
			// splits from the one before it when a parent uses this check.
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

			// Every segment gets a leading carriage return, so output begins with one and PTH
			// always comes before the VAR segments.
			if(this.detailPathway != null) { sb.Append(delimiter + this.detailPathway.ToString(fieldSeperator, encodingChars)); }
			if(this.variancePathway != null && this.variancePathway.Count() != 0) {
				foreach(var variancePathway in this.variancePathway) { 
					buildString.Append(delimiter);
					buildString.Append(variancePathway.ToString(fieldSeperator, encodingChars));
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
