using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
	
	#region PPR_PC1_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure

	/// <summary>
	/// Strutcute contains: OBX, NTE, VAR 
	/// </summary>
	public class PPR_PC1_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure : Structure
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

        public PPR_PC1_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure() { }
        
        public PPR_PC1_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure(String[] segments) { this.StructureParser(segments, DEFAULT_FIELD_SEPERATOR, DEFAULT_ENCODING_CHARS); }

        public PPR_PC1_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure(String[] segments, Char fieldSeperator, Char[] encodingChars) { this.StructureParser(segments, fieldSeperator, encodingChars); }

		#region Structure Parsing

		/// <summary>
		/// Parsing method for strutcutre:
		/// PPR_PC1_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure
		/// </summary>
		/// <param name="segments">A array of all the segments for this structure</param>
		/// <param name="fieldSeperator">The field seperator for this message</param>
		/// <param name="encodingChars">The encoding chars for this message (that defines, repeating, component, seconday comp, escape chars)</param>		
		protected override void Parser(String[] segments, Char fieldSeperator, Char[] encodingChars)
		{
			int index = 0;
			// Assumes at least one segment, each at least three characters long.
			string currentSegment = segments[index].Substring(0, 3);

			var notesCommentsObservationCommentsList = new List<NTE_Segment>();
			var varianceObservationResultList = new List<VAR_Segment>();
			
			//OBX is required
			if(currentSegment == "OBX")  {
				observationResult = new OBX_Segment(segments[index++], fieldSeperator, encodingChars);
				currentSegment = index < segments.Length ? segments[index].Substring(0, 3) : "";
			}

			// The order is fixed as NTE then VAR; a later NTE stops parsing and the rest is
			// ignored.
			while(currentSegment== "NTE") {
				notesCommentsObservationCommentsList.Add(new NTE_Segment(segments[index++], fieldSeperator, encodingChars));
				currentSegment = index < segments.Length ? segments[index].Substring(0, 3) : "";
			}

			while(currentSegment== "VAR") {
				varianceObservationResultList.Add(new VAR_Segment(segments[index++], fieldSeperator, encodingChars));
				currentSegment = index < segments.Length ? segments[index].Substring(0, 3) : "";
			}
			
			// Both arrays are always assigned, empty when nothing matched.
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
			// Only OBX opens a new observation group, so a parent starts a new instance at each
			// OBX.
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

			// Each segment is prefixed with a carriage return; output order is OBX, NTE, VAR.
			if(this.observationResult != null) { sb.Append(delimiter + this.observationResult.ToString(fieldSeperator, encodingChars)); }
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



}
