/*
 * Models an observation group: one optional OBX result segment followed by any number of NTE
 * comment segments. Parser reads them in that order from the segment array. StructureToString
 * writes them back in the same order, each preceded by a carriage return. Contains and
 * StartOfStructure report that OBX and NTE belong here and that OBX opens a new group, so an
 * enclosing parser can cut repeated groups at each OBX.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;
using HL7.Tables;

namespace HL7.Structures
{
	public class PPV_PCA_PATIENT_GOAL_GOAL_OBSERVATION_Structure : Structure { 
		private global::HL7.Segments.OBX_Segment observationResultValue;
		private global::HL7.Segments.NTE_Segment[] notesCommentsObservationResultCommentsValue;

		public global::HL7.Segments.OBX_Segment observationResult {
			get { return this.observationResultValue; }
			set { this.observationResultValue = value; } 
		}

		public global::HL7.Segments.NTE_Segment[] notesCommentsObservationResultComments {
			get { return this.notesCommentsObservationResultCommentsValue; }
			set { this.notesCommentsObservationResultCommentsValue = value; } 
		}

		public PPV_PCA_PATIENT_GOAL_GOAL_OBSERVATION_Structure() { }
		public PPV_PCA_PATIENT_GOAL_GOAL_OBSERVATION_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }
		public PPV_PCA_PATIENT_GOAL_GOAL_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }

		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int i = 0; 
			// The array must hold at least one segment of at least three characters, or this
			// indexing and Substring throw.
			string structureName = segments[i].Substring(0, 3);

			List<global::HL7.Segments.NTE_Segment> notesCommentsObservationResultCommentsTmp = new List<global::HL7.Segments.NTE_Segment>(); 

			// If the first segment is not OBX, observationResult stays null and NTE reading starts
			// from that same segment. Segments after the last NTE are not read.
			if (structureName == "OBX") { observationResult = new global::HL7.Segments.OBX_Segment(segments[i++], fieldSeperator, encodingChars); structureName = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
			while (structureName == "NTE") { notesCommentsObservationResultCommentsTmp.Add(new global::HL7.Segments.NTE_Segment(segments[i++], fieldSeperator, encodingChars)); structureName = i < segments.Length ? segments[i].Substring(0, 3) : ""; }

			// Set to an empty array when no NTE follows, so it is not null after parsing.
			notesCommentsObservationResultComments = notesCommentsObservationResultCommentsTmp.ToArray();
		}

		public static new bool Contains(string str) { if (str == "OBX") { return true; } else if (str == "NTE") { return true; } else { return false; } }
		public static new bool StartOfStructure(string str) { if (str == "OBX") { return true; } else { return false; } }

		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder builder = new StringBuilder(); 
			StringBuilder segmentsBuilder = new StringBuilder();
			char segDelimiter = '\r';

			if (observationResult != null) { builder.Append(string.Concat(segDelimiter, observationResult.ToString(fieldSeperator, encodingChars))); }
			// Skipped when the array is null or empty, so an OBX with no comments produces only
			// its own carriage-return-prefixed text.
			if (notesCommentsObservationResultComments != null && notesCommentsObservationResultComments.Count() > 0) { foreach (global::HL7.Segments.NTE_Segment seg in notesCommentsObservationResultComments) { segmentsBuilder.Append(segDelimiter); segmentsBuilder.Append(seg.ToString(fieldSeperator, encodingChars)); } builder.Append(segmentsBuilder); segmentsBuilder = new StringBuilder(); }

			return builder.ToString();
		}
	}
}
