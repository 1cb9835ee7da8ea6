#pragma warning disable 1591
namespace HL7.Structures
{
	using System;
	using System.Linq;
	using HL7.Segments;

	/// <summary>
	/// Represents the RRI_I12_OBSERVATION_Structure structure.
	/// </summary>
	public class RRI_I12_OBSERVATION_Structure : Structure
	{
		/// <summary>
		/// Gets/Sets the ObservationRequest structure.
		/// </summary>
		private OBR_Segment _ObservationRequest;
		
		/// <summary>
		/// Gets/Sets the NotesAndComments structure.
		/// </summary>
		private NTE_Segment[] _NotesAndComments;
		
		/// <summary>
		/// Gets/Sets the ResultsNotes structure.
		/// </summary>
		private RRI_I12_OBSERVATION_RESULTS_NOTES_Structure[] _ResultsNotes;
		
		/// <summary>
		/// Gets/Sets the ObservationRequest Structure.
		/// </summary>
		public OBR_Segment observationRequest
		{
			get { return _ObservationRequest; }
			set { _ObservationRequest = value;}
		}
		
		/// <summary>
		/// Gets/Sets the NotesAndComments Structure.
		/// </summary>
		public NTE_Segment[] notesAndComments
		{
			get { return _NotesAndComments; }
			set { _NotesAndComments = value;}
		}
		
		/// <summary>
		/// Gets/Sets the ResultsNotes Structure.
		/// </summary>
		public RRI_I12_OBSERVATION_RESULTS_NOTES_Structure[] resultsNotes
		{
			get { return _ResultsNotes; }
			set { _ResultsNotes = value;}
		}
		
		/// <summary>
		/// Initializes a new instance of the RRI_I12_OBSERVATION_Structure class.
		/// </summary>
		public RRI_I12_OBSERVATION_Structure() : base() {}
		
		/// <summary>
		/// Initializes a new instance of the RRI_I12_OBSERVATION_Structure class.
		/// </summary>
		/// <param name="segments">The array of all the report segments and their data.</param>
		public RRI_I12_OBSERVATION_Structure(string[] segments) : base()
		{
			StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
		}
		
		/// <summary>
		/// Same as the single-argument constructor, but uses the message's own separator and
		/// encoding characters.
		/// </summary>
		public RRI_I12_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base()
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}
		
		/// <summary>
		/// Parses the structure.
		/// </summary>
		/// <param name="segments">The array of all the report segments and their data.</param>
		/// <param name="fieldSeperator">The field seperator for the report.</param>
		/// <param name="encodingChars">The array of encoding characters for the report.</param>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// Segments are read in order: an optional OBR, any NTEs, then nested results-notes
			// groups. The first segment needs at least three characters.
			int i = 0;
			string segmentName = segments[i].Substring(0,3);
			var nTE = new System.Collections.Generic.List<NTE_Segment>();
			var resultsNotes = new System.Collections.Generic.List<RRI_I12_OBSERVATION_RESULTS_NOTES_Structure>();
			
			// OBR is optional. Without it, observationRequest stays null and parsing moves on to
			// NTE.
			if (segmentName == "OBR")
			{
				observationRequest = new OBR_Segment(segments[i++], fieldSeperator, encodingChars);
				segmentName = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			
			// Only NTEs that come right after OBR belong to this group. Notes that come after the
			// first results-notes segment go to that nested group instead.
			while (segmentName == "NTE")
			{
				nTE.Add(new NTE_Segment(segments[i++], fieldSeperator, encodingChars));
				segmentName = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			
			// The inner loop splits the rest of the segments into nested groups. A new group is
			// cut each time a start segment of the nested group shows up while lines are already
			// buffered.
			if (RRI_I12_OBSERVATION_RESULTS_NOTES_Structure.Contains(segmentName))
			{
				System.Collections.Generic.List<string> tempResultsNotes = new System.Collections.Generic.List<string>();
				while (RRI_I12_OBSERVATION_RESULTS_NOTES_Structure.Contains(segmentName))
				{
					// The Count check keeps the very first start segment from closing an empty
					// buffer.
					if (RRI_I12_OBSERVATION_RESULTS_NOTES_Structure.StartOfStructure(segmentName) && tempResultsNotes.Count > 0)
					{
						resultsNotes.Add(new RRI_I12_OBSERVATION_RESULTS_NOTES_Structure(tempResultsNotes.ToArray(), fieldSeperator, encodingChars));
						tempResultsNotes = new System.Collections.Generic.List<string>();
					}
					
					tempResultsNotes.Add(segments[i++]);
					// At the end of the array the loop breaks with "" instead of reading past the
					// last index.
					if (i < segments.Length) segmentName = segments[i].Substring(0,3);
					else
					{
						segmentName = "";
						break;
					}
				}
				// The last buffered group is always added here. It is never empty, because this
				// block only runs when at least one segment matched.
				resultsNotes.Add(new RRI_I12_OBSERVATION_RESULTS_NOTES_Structure(tempResultsNotes.ToArray(), fieldSeperator, encodingChars));
			}
			// Both arrays are always set after parsing, and are empty rather than null when
			// nothing matched.
			notesAndComments = nTE.ToArray();
			// "this." is needed because the local list named resultsNotes hides the property.
			this.resultsNotes = resultsNotes.ToArray();
		}
		
		/// <summary>
		/// Returns whether the structure contains a specific segment.
		/// </summary>
		/// <param name="str">The segment to check for in the structure.</param>
		/// <returns>A bool value indicating whether the structure contains the segment.</returns>
		public static bool Contains(string str)
		{
			// Segments of the nested group count as members too, so an outer parser passes them
			// all to this group.
			if (str == "OBR") return true;
			else if (str == "NTE") return true;
			else if (RRI_I12_OBSERVATION_RESULTS_NOTES_Structure.Contains(str)) return true;
			else return false;
		}
		
		/// <summary>
		/// Returns whether the group has started.
		/// </summary>
		/// <param name="str">The current segment being checked against in the message.</param>
		/// <returns>A bool value indicating whether it's the start segment for the group.</returns>
		public static bool StartOfStructure(string str)
		{
			if (str == "OBR") return true;
			else return false;
		}
		
		/// <summary>
		/// Turns the structure into a string.
		/// </summary>
		/// <param name="fieldSeperator">The characters used to seperate the segment fields.</param>
		/// <param name="encodingChars">The array of encoding characters for the report.</param>
		/// <returns>A string of all the field and component data in the structure.</returns>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			var results = new System.Text.StringBuilder();
			var collections = new System.Text.StringBuilder();
			char cr = (char)HL7Constants.ASCII_CR;
			
			if (observationRequest != null) results.Append(cr + observationRequest.ToString(fieldSeperator, encodingChars));
			if (notesAndComments != null && notesAndComments.Count() != 0)
			{
				foreach (NTE_Segment item in notesAndComments)
				{
					collections.Append(cr);
					collections.Append(item.ToString(fieldSeperator, encodingChars));
				}
				results.Append(collections);
				collections = new System.Text.StringBuilder();
			}
			if (resultsNotes != null && resultsNotes.Count() != 0)
			{
				foreach (RRI_I12_OBSERVATION_RESULTS_NOTES_Structure item in resultsNotes)
				{
					// There is no CR here, because each nested group writes its own leading CR
					// before each of its segments.
					collections.Append(item.ToString(fieldSeperator, encodingChars));
				}
				results.Append(collections);
				collections = new System.Text.StringBuilder();
			}
			return results.ToString();
		}
	}
}
