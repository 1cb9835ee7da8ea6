using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;

namespace HL7.Structures
{
	/// <summary>
	/// This class represent the components RCI_I05_OBSERVATION_RESULTS_Structure
	/// </summary>
	public class RCI_I05_OBSERVATION_RESULTS_Structure : Structure
	{
		#region Instance Variables
		private HL7.Segments.OBX_Segment 	_observationResult;
		private HL7.Segments.NTE_Segment[] 	_notesAndComments;
		#endregion

		#region Properties
		/// <summary>
		/// Get or Set the RCI_I05_OBSERVATION_RESULTS_STRUCTURE observationResult
		/// </summary>
		public HL7.Segments.OBX_Segment observationResult
		{
			get { return _observationResult; }
			set { _observationResult = value; }
		}

		/// <summary>
		/// Get or Set the RCI_I05_OBSERVATION_RESULTS_STRUCTURE notesAndComments
		/// </summary>
		public HL7.Segments.NTE_Segment[] notesAndComments
		{
			get { return _notesAndComments; }
			set { _notesAndComments = value; }
		}

		#endregion
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the RCI_I05_OBSERVATION_RESULTS_Structure class
		/// </summary>
		public RCI_I05_OBSERVATION_RESULTS_Structure() : base()
		{}

		/// <summary>
		/// Initialize and parse a new instance of the RCI_I05_OBSERVATION_RESULTS_Structure class.
		/// </summary>
		/// <param name="segments">
		/// Array of string containing a HL7 Structure (segments group)
		/// </param>
		public RCI_I05_OBSERVATION_RESULTS_Structure( String[] segments ) : base()
		{
			char[] encodingChars = {'^', '~', '\\', '&'}; 
			StructureParser( segments, '|',encodingChars );
		}

		/// <summary>
		/// Initialize and parse a new instance of the RCI_I05_OBSERVATION_RESULTS_Structure class.
		/// </summary>
		/// <param name="segments">
		/// Array of string containing a HL7 Structure (segments group)
		/// </param>
		/// <param name="fieldSeperator">Character to use as field Seperator</param>
		/// <param name="encodingChars">Chararacters used as encodingChars{component^subcomponent~repetition\escape&subsubcomponent}</param>
		public RCI_I05_OBSERVATION_RESULTS_Structure( String[] segments, char fieldSeperator, char[] encodingChars   ) : base()
		{
			StructureParser( segments, fieldSeperator,encodingChars );
		}
		#endregion
		#region Abstract Implementation

		/// <summary>
		/// Segments must arrive in group order, an optional OBX first and then any NTE run; reading
		/// stops at the first name that fits neither, and later segments are left unread. Every
		/// segment must be at least three characters long, or Substring throws.
		/// </summary>
		protected override void Parser( String[] segments, char fieldSeperator, char[] encodingChars )
		{
			int i = 0;
			// An empty array throws here, because index 0 is read before any length check.
			string strSegmentName = segments[i].Substring( 0, 3 );
			List<HL7.Segments.NTE_Segment> glNotesAndComments = new List<HL7.Segments.NTE_Segment>();
			if (strSegmentName == "OBX")
			{
				observationResult = new HL7.Segments.OBX_Segment(segments[i++], fieldSeperator, encodingChars  );
				// Past the last segment the name becomes empty, which ends the NTE loop without
				// reading beyond the array.
				strSegmentName = i < segments.Length ?  segments[ i ].Substring( 0, 3 ) : "";
			}
			while (strSegmentName == "NTE")
			{
				glNotesAndComments.Add(new HL7.Segments.NTE_Segment(segments[i++], fieldSeperator, encodingChars  ));
				strSegmentName = i < segments.Length ?  segments[ i ].Substring( 0, 3 ) : "";
			}
			// The notes array is always set, even when no NTE segment is present, so after parsing
			// it is empty rather than null.
			notesAndComments = glNotesAndComments.ToArray();
		}

		/// <summary>
		/// Lists every segment name that may appear in this group, so the parent knows how far the
		/// group runs.
		/// </summary>
		public static bool Contains( String str )
		{
			if (str == "OBX") return true;
			else if (str == "NTE") return true;
			else return false;
		}
		
		/// <summary>
		/// Only OBX begins a new group, so a parent cuts a run like OBX, NTE, OBX into two groups.
		/// </summary>
		public static bool StartOfStructure( String str )
		{
			if (str == "OBX") return true;
			else return false;
		}
		#endregion
		#region ToString
		protected override String StructureToString( char fieldSeperator, char[] encodingChars )
		{
			StringBuilder ret = new StringBuilder();
			StringBuilder subSeg = new StringBuilder();
			char cr = (char)HL7Constants.ASCII_CR;
			if (observationResult != null)
			{
				// Each segment is written with a carriage return in front of it, so the result
				// starts with CR and no segment ends with one.
				ret.Append(cr + this.observationResult.ToString(fieldSeperator, encodingChars  ));
			}
			if (notesAndComments != null && notesAndComments.Count() != 0)
			{
				foreach(HL7.Segments.NTE_Segment curSeg in notesAndComments)
				{
					subSeg.Append(cr);
					subSeg.Append(curSeg.ToString(fieldSeperator,encodingChars));
				}
				ret.Append(subSeg);
				subSeg = new StringBuilder();
			}

			return ret.ToString();
		}
		#endregion
	}
}
