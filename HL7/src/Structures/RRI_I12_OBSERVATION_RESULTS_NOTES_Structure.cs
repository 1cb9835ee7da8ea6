/*
 * Holds one OBX segment followed by any number of NTE segments. Parser reads them from an array of
 * segment strings and StructureToString writes them back as carriage-return-prefixed text. Parser
 * walks the array with a single cursor, fills observationResult first, then collects NTEs until an
 * id matches neither. Contains and StartOfStructure let an enclosing parser decide which segments
 * belong here and where a new instance begins.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using HL7.Attributes;
using HL7.Comparators;
using System.Text;
using HL7.Segments;


namespace HL7.Structures
{
	/// <summary>
	/// <para>
	/// Structure:
	/// <para>OBX</para>
	/// <para>[ {NTE} ]</para>
	/// </para>
	/// <para>Description:</para>
	/// <para></para>
	/// </summary>
	[Serializable()]
	[StructureAttribute(false, false)]
	[SegmentLayout(0,"OBX", LongName="Observation/Result",Description="Observation/Result Segment")]
	[SegmentLayout(1,"NTE", LongName="Notes and Comments",Description="Notes and Comments Segment",Repeating=true,Required=false)]
	public class RRI_I12_OBSERVATION_RESULTS_NOTES_Structure : Structure 
	{
		OBX_Segment _observationResult;
		/// <summary>
		/// Parser sets this to an empty array, not null, when no NTE follows; it stays null only
		/// after the parameterless constructor or a null assignment.
		/// </summary>
		NTE_Segment [] _notesAndComments;
	 
		public OBX_Segment observationResult 
		{
			get { return _observationResult; }
	        set { _observationResult = value; }
		}
		
		public NTE_Segment [] notesAndComments 
		{
			get { return _notesAndComments; }
	        set { _notesAndComments = value; }
		}
		
		
		public RRI_I12_OBSERVATION_RESULTS_NOTES_Structure()
		{
			
		}
		
		public RRI_I12_OBSERVATION_RESULTS_NOTES_Structure(String[] segments)
		{
	        // These are the HL7 default delimiters: '|' separates fields, followed by the
	        // component, repetition, escape and subcomponent characters.
	        StructureParser(segments,'|',new char[] {'^', '~', '\\', '&'});
		}
		
		public RRI_I12_OBSERVATION_RESULTS_NOTES_Structure(String[] segments, char fieldSeperator, char[] encodingChars)
		{		
			StructureParser(segments,fieldSeperator,encodingChars);
		}
		
		
		
		protected override void Parser(String[] segments, char fieldSeperator, char[] encodingChars)
		{
			int _count=0;
			// The id is the first three characters, so the array must be non-empty and each
			// segment at least three characters long; if segment 0 is not OBX, observationResult
			// stays null and the NTE loop tests that same segment.
			string _id = segments[_count].Substring(0,3);
			
			List<NTE_Segment> _notesAndComments = new List<NTE_Segment>();
			
			if( _id == "OBX" )
			{
				observationResult = new OBX_Segment( segments[_count++], fieldSeperator, encodingChars);
				_id = _count < segments.Length ? segments[_count].Substring(0,3) : "";
			}
			
			// The first id that is not NTE ends parsing, and that segment and all later ones are
			// not stored in this instance.
			while(_id == "NTE")
			{
				_notesAndComments.Add(new NTE_Segment( segments[_count++], fieldSeperator, encodingChars));
				_id = _count < segments.Length ? segments[_count].Substring(0,3) : "";
			}
			
			notesAndComments = _notesAndComments.ToArray();
			
		}
		
		
		public static bool Contains(string str)
		{			
			if(str == "OBX")
				return true;
			else if(str == "NTE")
				return true;
			else
				return false;
		}
		
		public static bool StartOfStructure(string str)
		{
			if(str == "OBX")
				return true;
			else
				return false;
		}
		
		protected override String StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder _ret = new StringBuilder();
			StringBuilder _str = new StringBuilder();
			// Every segment gets a leading CR, so OBX plus two NTEs come out as CR OBX CR NTE CR
			// NTE, with no trailing separator.
			char _endSegmentSeperator = (char)HL7Constants.ASCII_CR;
			
			if(observationResult!=null) _ret.Append(_endSegmentSeperator + observationResult.ToString(fieldSeperator, encodingChars));
			
			if(notesAndComments!=null && notesAndComments.Count()!=0)
			{
				foreach (NTE_Segment _structure in notesAndComments)
				{
					_str.Append(_endSegmentSeperator);
					_str.Append( _structure.ToString(fieldSeperator, encodingChars));
				}
				_ret.Append(_str);
				_str = new StringBuilder();
			}

			return _ret.ToString();
		}
			
}

}
