/*
 * Parses and rebuilds one specimen-order result group of an OUL^R22 message: an OBX, repeated PRT,
 * an optional TCD, repeated SID and repeated NTE, in that order. The constructors pass the segment
 * strings and delimiters to the inherited StructureParser. The Parser override consumes them with
 * a single index, and StructureToString emits them in the same order with a carriage return before
 * each. The static Contains and StartOfStructure give a parent the member names and the head name
 * OBX for splitting repeated groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Datatypes;
using HL7.Segments;

namespace HL7.Structures
{
	/// <summary>
	/// <para>Represents HL7 Structure: OUL_R22_SPECIMEN_ORDER_RESULT</para>
	/// <para>Description: Specimen Order Details</para>
	/// <para>Structures allowed at same level: SPECIMEN_CONTAINER, ACCESSION_DETAIL_SPECIMEN, SPECIMEN_OBSERVATION </para>
	/// </summary>
	public class OUL_R22_SPECIMEN_ORDER_RESULT_Structure: Structure
	{
		OBX_Segment _observationResult;
		PRT_Segment[] _participationForObservationResult;
		TCD_Segment _testCodeDetail;
		SID_Segment[] _substanceIdentifierEGReagentsUsedForTesting;
		NTE_Segment[] _notesAndComments;

		#region Constructors.

		/// <summary>
		/// Default constructor.
		/// </summary>
		public OUL_R22_SPECIMEN_ORDER_RESULT_Structure()
		{
		}

		/// <summary>
		/// Constructor with parser.
		/// </summary>
		public OUL_R22_SPECIMEN_ORDER_RESULT_Structure(string[] segments)
		{
			// Falls back to the HL7 default delimiters: | between fields and ^ ~ \ & as the
			// encoding characters.
			StructureParser(segments, '|', new char[]{'^','~','\\','&'});
		}

		/// <summary>
		/// Constructor with parser.
		/// </summary>
		public OUL_R22_SPECIMEN_ORDER_RESULT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		#endregion

		#region Public Methods.

		/// <summary>
		/// Structure Parser.
		/// </summary>
		protected override void Parser(string[] segments,char  fieldSeperator, char[] encodingChars)
		{
			int index = 0;
			// The array must be non-empty and each inspected string at least three characters
			// long, since the name is read with Substring(0, 3).
			string segmentName = segments[index].Substring(0, 3);
			List<PRT_Segment> participationForObservationResultList = new List<PRT_Segment>();
			List<SID_Segment> substanceIdentifierEGReagentsUsedForTestingList = new List<SID_Segment>();
			List<NTE_Segment> notesAndCommentsList = new List<NTE_Segment>();

			// Each step advances only when the current name matches, so a name out of place ends
			// the walk: OBX, SID, TCD reads OBX and one SID and leaves TCD unread, because the TCD
			// check has already passed.
			if(segmentName == "OBX")
			{
				observationResult = new OBX_Segment(segments[index++],fieldSeperator, encodingChars);
				segmentName = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}

			while(segmentName == "PRT")
			{
				participationForObservationResultList.Add(new PRT_Segment(segments[index++],fieldSeperator, encodingChars));
				segmentName = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}

			// TCD is read at most once, and a second TCD straight after it fails the SID and NTE
			// checks and is left unread.
			if(segmentName == "TCD")
			{
				testCodeDetail = new TCD_Segment(segments[index++],fieldSeperator, encodingChars);
				segmentName = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}

			while(segmentName == "SID")
			{
				substanceIdentifierEGReagentsUsedForTestingList.Add(new SID_Segment(segments[index++],fieldSeperator, encodingChars));
				segmentName = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}

			while(segmentName == "NTE")
			{
				notesAndCommentsList.Add(new NTE_Segment(segments[index++],fieldSeperator, encodingChars));
				segmentName = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}

			// The arrays are always assigned here, empty when nothing matched, so after parsing
			// they are never null.
			participationForObservationResult = participationForObservationResultList.ToArray();
			substanceIdentifierEGReagentsUsedForTesting = substanceIdentifierEGReagentsUsedForTestingList.ToArray();
			notesAndComments = notesAndCommentsList.ToArray();
		}

		/// <summary>
		/// Checks if structure contains specific segment.
		/// </summary>
		/// <param name="str">Segment name.</param>
		/// <returns>True if structure contains specific segment.</returns>
		public static new bool Contains(string str)
		{
			// Lists exactly the five names Parser can consume, in no particular order.
			if(str == "OBX") return true;
			if(str == "PRT") return true;
			if(str == "TCD") return true;
			if(str == "SID") return true;
			if(str == "NTE") return true;
			return false;
		}

		/// <summary>
		/// Checks if segment is the head of the structure.
		/// </summary>
		/// <param name="str">Segment name.</param>
		/// <returns>True if segment is the head of the structure.</returns>
		public static new bool StartOfStructure(string str)
		{
			// Only OBX starts a new result group; PRT, TCD, SID and NTE continue the current one.
			switch(str)
			{
				case "OBX":
				{
					return true;
				}
			}
			return false;
		}
	
		/// <summary>
		/// Converts structure to string.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder subSb = new StringBuilder();
			// Each segment gets a leading carriage return, so output begins with a separator and
			// has none at the end.
			char segmentSeperator = (char)HL7Constants.ASCII_CR;

			if(observationResult != null)
			{
				sb.Append(segmentSeperator + observationResult.ToString(fieldSeperator, encodingChars));
			}
			if(participationForObservationResult != null && participationForObservationResult.Count() != 0)
			{
				foreach(PRT_Segment segment in participationForObservationResult)
				{
					subSb.Append(segmentSeperator);
					subSb.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(subSb);
				subSb = new StringBuilder();
			}
			// Single members join the separator to the segment text directly, while repeats go
			// through subSb, which is reset after each run so that no run is repeated.
			if(testCodeDetail != null)
			{
				sb.Append(segmentSeperator + testCodeDetail.ToString(fieldSeperator, encodingChars));
			}
			if(substanceIdentifierEGReagentsUsedForTesting != null && substanceIdentifierEGReagentsUsedForTesting.Count() != 0)
			{
				foreach(SID_Segment segment in substanceIdentifierEGReagentsUsedForTesting)
				{
					subSb.Append(segmentSeperator);
					subSb.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(subSb);
				subSb = new StringBuilder();
			}
			if(notesAndComments != null && notesAndComments.Count() != 0)
			{
				foreach(NTE_Segment segment in notesAndComments)
				{
					subSb.Append(segmentSeperator);
					subSb.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(subSb);
				subSb = new StringBuilder();
			}

			return sb.ToString();
		}

		#endregion

		#region Properties

		/// <summary>
		/// These are plain wrappers over the fields; setting a member to null, or an array to
		/// empty, omits it when the structure is written.
		/// </summary>
		public OBX_Segment observationResult
		{
			get { return _observationResult; }
			set { _observationResult = value; }
		}

		public PRT_Segment[] participationForObservationResult
		{
			get { return _participationForObservationResult; }
			set { _participationForObservationResult = value; }
		}

		public TCD_Segment testCodeDetail
		{
			get { return _testCodeDetail; }
			set { _testCodeDetail = value; }
		}

		public SID_Segment[] substanceIdentifierEGReagentsUsedForTesting
		{
			get { return _substanceIdentifierEGReagentsUsedForTesting; }
			set { _substanceIdentifierEGReagentsUsedForTesting = value; }
		}

		public NTE_Segment[] notesAndComments
		{
			get { return _notesAndComments; }
			set { _notesAndComments = value; }
		}

		#endregion

	}

}
