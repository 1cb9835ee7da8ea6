/*
 * Parses an observation group made of one optional OBX segment followed by any number of NTE
 * comment segments, and renders it back to text. Parser reads the segments front to back with one
 * index and stops at the first segment that is neither kind, leaving the rest unread. Contains and
 * StartOfStructure tell code holding a longer list which ids belong here and that an OBX opens a
 * new group. StructureToString writes the OBX and then each NTE in order.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using HL7.Datatypes;
using HL7.Segments;
using HL7.Fields;

namespace HL7.Structures
{
	// <summary>
	// PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION - Structure
	// <para>Chapter: PCR - Patient Care</para>
	// <para>Structure: PPT^PCL</para>
	// </summary>
	public class PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure : Structure
	{
		private OBX_Segment _observationResult;
		private NTE_Segment[] _notesCommentsObservationResultComments;

		public OBX_Segment observationResult { get { return this._observationResult; } set { this._observationResult = value; } }
		public NTE_Segment[] notesCommentsObservationResultComments { get { return this._notesCommentsObservationResultComments; } set { this._notesCommentsObservationResultComments = value; } }

		public PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure()
		{
		}

		public PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure(string[] segments)
		{
			// Defaults to the standard HL7 delimiters: '|' between fields and ^ ~ \ & for
			// components, repetitions, escapes and subcomponents.
			this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}

		public PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			this.StructureParser(segments, fieldSeperator, encodingChars);
		}

		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int index = 0;
			// The id is the first three characters; an empty array or a segment shorter than three
			// characters throws.
			string segmentId = segments[index].Substring(0,3);
			var notesCommentsObservationResultCommentsList = new List<NTE_Segment>();

			// If the first segment is not OBX, observationResult stays null and parsing goes
			// straight to the NTE run.
			if(segmentId == "OBX")
			{
				this.observationResult = new OBX_Segment(segments[index++], fieldSeperator, encodingChars);
				// Past the end the id becomes "", which ends the NTE loop.
				segmentId = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}
			while(segmentId == "NTE")
			{
				notesCommentsObservationResultCommentsList.Add(new NTE_Segment(segments[index++], fieldSeperator, encodingChars));
				segmentId = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}
			// Converted even when no NTE was read, so the array is never null after parsing.
			this.notesCommentsObservationResultComments = notesCommentsObservationResultCommentsList.ToArray();
		}

		public static bool Contains(string str)
		{
			if(str == "OBX")
			{
				return true;
			}
			if(str == "NTE")
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// For ids OBX NTE OBX NTE NTE, splitting at each start id gives two groups, with one and
		/// two comments.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if(str == "OBX")
			{
				return true;
			}
			return false;
		}

		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			var sb = new StringBuilder();
			var innerSb = new StringBuilder();
			char segTerm = '\r';
			if(this.observationResult != null)
			{
				// Every segment written is prefixed with '\r', so the text begins with a
				// terminator rather than ending with one.
				sb.Append(segTerm + this.observationResult.ToString(fieldSeperator, encodingChars));
			}
			if(this.notesCommentsObservationResultComments != null && this.notesCommentsObservationResultComments.Count() > 0)
			{
				foreach(var item in this.notesCommentsObservationResultComments)
				{
					innerSb.Append(segTerm);
					innerSb.Append(item.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(innerSb);
				innerSb = new StringBuilder();
			}
			return sb.ToString();
		}
	}
}
