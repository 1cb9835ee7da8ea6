/*
 * Parses one OBX-led group of HL7 v2 segments and renders it back to text. Parser reads an
 * optional OBX, then any NTE segments, then any VAR segments, with no nested structures. Contains
 * lists the three names this group may hold, and StartOfStructure marks OBX as the start of a new
 * group for an enclosing parser. StructureToString writes the OBX, the NTEs and the VARs in that
 * same order, each prefixed with '\r'.
 */
namespace HL7.Structures
{
	using System;
	using System.Linq;
	
	public class PPG_PCG_PATHWAY_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure : Structure
	{
		
		private HL7.Segments.OBX_Segment observationResultField;
		private HL7.Segments.NTE_Segment[] notesCommentsObservationCommentsField;
		private HL7.Segments.VAR_Segment[] varianceObservationResultField;
		
		public HL7.Segments.OBX_Segment observationResult
		{
			get { return this.observationResultField; }
			set { this.observationResultField = value; }
		}

		public HL7.Segments.NTE_Segment[] notesCommentsObservationComments
		{
			get { return this.notesCommentsObservationCommentsField; }
			set { this.notesCommentsObservationCommentsField = value; }
		}

		public HL7.Segments.VAR_Segment[] varianceObservationResult
		{
			get { return this.varianceObservationResultField; }
			set { this.varianceObservationResultField = value; }
		}
		
		public PPG_PCG_PATHWAY_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure()
		{
		}
		
		/// <summary>
		/// Uses the standard HL7 delimiters when none are given.
		/// </summary>
		public PPG_PCG_PATHWAY_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure(string[] segments)
		{
			this.StructureParser(segments, '|', new char[] {
                            '^',
                            '~',
                            '\\',
                            '&'});
		}
		
		public PPG_PCG_PATHWAY_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			this.StructureParser(segments, fieldSeperator, encodingChars);
		}
		
		/// <summary>
		/// Segment names are the first three characters, so an empty array or a shorter segment
		/// throws. Reading stops at the first name out of sequence. For OBX, NTE, NTE, VAR, OBX it
		/// keeps one OBX, two NTEs and one VAR and leaves the second OBX unread. For OBX, VAR, NTE
		/// the trailing NTE is dropped, because NTEs are only read before VARs.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int index = 0;
			string name = segments[index].Substring(0, 3);
			System.Collections.Generic.List<HL7.Segments.NTE_Segment> notesCommentsObservationCommentsList = new System.Collections.Generic.List<HL7.Segments.NTE_Segment>();
			System.Collections.Generic.List<HL7.Segments.VAR_Segment> varianceObservationResultList = new System.Collections.Generic.List<HL7.Segments.VAR_Segment>();
			if ((name == "OBX"))
			{
				this.observationResult = new HL7.Segments.OBX_Segment(segments[index++], fieldSeperator, encodingChars);
				// At the end of input the name becomes empty, which no later loop matches.
				name = ((index < segments.Length) ? segments[index].Substring(0, 3) : "");
			}
			while ((name == "NTE"))
			{
				notesCommentsObservationCommentsList.Add(new HL7.Segments.NTE_Segment(segments[index++], fieldSeperator, encodingChars));
				name = ((index < segments.Length) ? segments[index].Substring(0, 3) : "");
			}
			while ((name == "VAR"))
			{
				varianceObservationResultList.Add(new HL7.Segments.VAR_Segment(segments[index++], fieldSeperator, encodingChars));
				name = ((index < segments.Length) ? segments[index].Substring(0, 3) : "");
			}
			// Both lists are always stored, as empty arrays when absent, while a missing OBX
			// leaves observationResult null.
			this.notesCommentsObservationComments = notesCommentsObservationCommentsList.ToArray();
			this.varianceObservationResult = varianceObservationResultList.ToArray();
		}
		
		public static bool Contains(string str)
		{
			if ((str == "OBX"))
			{
				return true;
			}
			else if ((str == "NTE"))
			{
				return true;
			}
			else if ((str == "VAR"))
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Only OBX starts a new group, although Parser also accepts a group without one.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if ((str == "OBX"))
			{
				return true;
			}
			return false;
		}
		
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			System.Text.StringBuilder lineSb = new System.Text.StringBuilder();
			char rStr = '\r';
			if ((this.observationResult != null))
			{
				sb.Append(string.Concat(rStr, this.observationResult.ToString(fieldSeperator, encodingChars)));
			}
			// Null and empty arrays are both skipped, so an instance built with the empty
			// constructor renders only what has been set.
			if (((this.notesCommentsObservationComments != null) 
						&& (Enumerable.Count<HL7.Segments.NTE_Segment>(this.notesCommentsObservationComments) != 0)))
			{
				HL7.Segments.NTE_Segment[] notesCommentsObservationCommentsKeyList = this.notesCommentsObservationComments;
				int notesCommentsObservationCommentsIndex = 0;
				while ((notesCommentsObservationCommentsIndex < notesCommentsObservationCommentsKeyList.Length))
				{
					HL7.Segments.NTE_Segment segmentItem = notesCommentsObservationCommentsKeyList[notesCommentsObservationCommentsIndex];
					// Every segment gets a leading '\r', so the text begins with a separator and
					// has none at the end.
					lineSb.Append(rStr);
					lineSb.Append(segmentItem.ToString(fieldSeperator, encodingChars));
					notesCommentsObservationCommentsIndex = (notesCommentsObservationCommentsIndex + 1);
				}
				sb.Append(lineSb);
				lineSb = new System.Text.StringBuilder();
			}
			if (((this.varianceObservationResult != null) 
						&& (Enumerable.Count<HL7.Segments.VAR_Segment>(this.varianceObservationResult) != 0)))
			{
				HL7.Segments.VAR_Segment[] varianceObservationResultKeyList = this.varianceObservationResult;
				int varianceObservationResultIndex = 0;
				while ((varianceObservationResultIndex < varianceObservationResultKeyList.Length))
				{
					HL7.Segments.VAR_Segment segmentItem = varianceObservationResultKeyList[varianceObservationResultIndex];
					lineSb.Append(rStr);
					lineSb.Append(segmentItem.ToString(fieldSeperator, encodingChars));
					varianceObservationResultIndex = (varianceObservationResultIndex + 1);
				}
				sb.Append(lineSb);
				lineSb = new System.Text.StringBuilder();
			}
			return sb.ToString();
		}
	}
}
