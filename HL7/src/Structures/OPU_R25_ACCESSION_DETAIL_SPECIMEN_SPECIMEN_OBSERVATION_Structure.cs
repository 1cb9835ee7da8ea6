/*
 * Parses and rebuilds the specimen-observation group of an OPU^R25 message: one optional OBX
 * followed by runs of PRT and NTE segments. The constructors hand the raw segment strings and
 * delimiters to the inherited StructureParser. The Parser override reads them in that fixed order
 * with one shared index, and StructureToString writes them back in the same order, each prefixed
 * by a carriage return.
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
	/// <para>Represents HL7 Structure: OPU_R25_ACCESSION_DETAIL_SPECIMEN_SPECIMEN_OBSERVATION</para>
	/// <para>Description: Specimen observation detail</para>
	/// <para>Structures allowed at same level: ACCESSION_DETAIL_SPECIMEN </para>
	/// </summary>
	public class OPU_R25_ACCESSION_DETAIL_SPECIMEN_SPECIMEN_OBSERVATION_Structure: Structure
	{
		OBX_Segment _observationOnSpecimen;
		PRT_Segment[] _participationForObservation;
		NTE_Segment[] _notesAndCommentsForObservationOnSpecimen;

		#region Constructors.

		/// <summary>
		/// Default constructor.
		/// </summary>
		public OPU_R25_ACCESSION_DETAIL_SPECIMEN_SPECIMEN_OBSERVATION_Structure()
		{
		}

		/// <summary>
		/// Constructor with parser.
		/// </summary>
		public OPU_R25_ACCESSION_DETAIL_SPECIMEN_SPECIMEN_OBSERVATION_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[]{'^','~','\\','&'});
		}

		/// <summary>
		/// Constructor with parser.
		/// </summary>
		public OPU_R25_ACCESSION_DETAIL_SPECIMEN_SPECIMEN_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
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
			// long, since names come from Substring(0, 3).
			string segmentName = segments[index].Substring(0, 3);
			List<PRT_Segment> participationForObservationList = new List<PRT_Segment>();
			List<NTE_Segment> notesAndCommentsForObservationOnSpecimenList = new List<NTE_Segment>();

			// Parsing stops at the first name that fits no later step: OBX, NTE, PRT reads the OBX
			// and one NTE, and the trailing PRT is left unread because the PRT loop has already
			// run.
			if(segmentName == "OBX")
			{
				observationOnSpecimen = new OBX_Segment(segments[index++],fieldSeperator, encodingChars);
				segmentName = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}

			// A missing OBX is tolerated, because the loops still start at index zero; an
			// exhausted array sets segmentName to an empty string, which matches neither loop.
			while(segmentName == "PRT")
			{
				participationForObservationList.Add(new PRT_Segment(segments[index++],fieldSeperator, encodingChars));
				segmentName = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}

			while(segmentName == "NTE")
			{
				notesAndCommentsForObservationOnSpecimenList.Add(new NTE_Segment(segments[index++],fieldSeperator, encodingChars));
				segmentName = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}

			// Both arrays are assigned even when empty, unlike after the default constructor,
			// which leaves them null.
			participationForObservation = participationForObservationList.ToArray();
			notesAndCommentsForObservationOnSpecimen = notesAndCommentsForObservationOnSpecimenList.ToArray();
		}

		/// <summary>
		/// Checks if structure contains specific segment.
		/// </summary>
		/// <param name="str">Segment name.</param>
		/// <returns>True if structure contains specific segment.</returns>
		public static new bool Contains(string str)
		{
			// Lists exactly the three names Parser consumes.
			if(str == "OBX") return true;
			if(str == "PRT") return true;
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
			// Only OBX begins a group, so a parent that splits a run into repeated observations
			// starts one at each OBX.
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
			// Null members and empty arrays write nothing, so an empty structure yields an empty
			// string.
			char segmentSeperator = (char)HL7Constants.ASCII_CR;

			if(observationOnSpecimen != null)
			{
				sb.Append(segmentSeperator + observationOnSpecimen.ToString(fieldSeperator, encodingChars));
			}
			// subSb holds one run and is replaced after being appended, which keeps the PRT run
			// out of the NTE output.
			if(participationForObservation != null && participationForObservation.Count() != 0)
			{
				foreach(PRT_Segment segment in participationForObservation)
				{
					subSb.Append(segmentSeperator);
					subSb.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(subSb);
				subSb = new StringBuilder();
			}
			if(notesAndCommentsForObservationOnSpecimen != null && notesAndCommentsForObservationOnSpecimen.Count() != 0)
			{
				foreach(NTE_Segment segment in notesAndCommentsForObservationOnSpecimen)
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

		public OBX_Segment observationOnSpecimen
		{
			get { return _observationOnSpecimen; }
			set { _observationOnSpecimen = value; }
		}

		public PRT_Segment[] participationForObservation
		{
			get { return _participationForObservation; }
			set { _participationForObservation = value; }
		}

		public NTE_Segment[] notesAndCommentsForObservationOnSpecimen
		{
			get { return _notesAndCommentsForObservationOnSpecimen; }
			set { _notesAndCommentsForObservationOnSpecimen = value; }
		}

		#endregion

	}

}
