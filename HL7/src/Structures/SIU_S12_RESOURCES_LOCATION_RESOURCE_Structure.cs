using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{

    public class SIU_S12_RESOURCES_LOCATION_RESOURCE_Structure : Structure 
	{
		#region " Property Vairables "

		private AIL_Segment _AppointmentInformationLocationResource;
		private NTE_Segment[] _NotesAndCommentsForTheAil;

		#endregion

		#region " Property Declarations "

		/// <summary>
		/// Gets or sets THe Appointment Information Location Resource property.
		/// </summary>
		/// <value>The Appointment Information Location Resource property.</value>
		public AIL_Segment appointmentInformationLocationResource{ get { return _AppointmentInformationLocationResource; } set { _AppointmentInformationLocationResource = value;}}
		/// <summary>
		/// Gets or sets THe Notes and Comments for the AIL property.
		/// </summary>
		/// <value>The Notes and Comments for the AIL property.</value>
		public NTE_Segment[] notesAndCommentsForTheAil{ get { return _NotesAndCommentsForTheAil; } set { _NotesAndCommentsForTheAil = value; }}

		#endregion

		#region " Constructors "

		/// <summary>
		/// Default Constructor.
		/// </summary>
		public SIU_S12_RESOURCES_LOCATION_RESOURCE_Structure()
		{
		}

		/// <summary>
		/// Constructor From an array of segments.
		/// </summary>
		/// <param name="segments">The segments to parse.</param>
		public SIU_S12_RESOURCES_LOCATION_RESOURCE_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[]{'^','~','\\','&'});
		}
		/// <summary>
		/// Constructor from an array of segments with passed encoding characters
		/// </summary>
		/// <param name="segments">The segments to parse.</param>
		/// <param name="fieldSeperator">The field seperator used between fields.</param>
		/// <param name="encodingChars">The encoding characters to use while parsing.</param>
		public SIU_S12_RESOURCES_LOCATION_RESOURCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}


		#endregion

		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) 
		{
			int index = 0;
			// Substring(0,3) throws if the array is empty or the first segment is shorter than
			// three characters.
			string segId = segments[index].Substring(0,3);
			List<NTE_Segment> notesAndCommentsForTheAil = new List<NTE_Segment>();
			
			// A group without a leading AIL is still accepted; the location resource then stays
			// null and any NTE notes are read.
			if(segId == "AIL")
			{
				this.appointmentInformationLocationResource = new AIL_Segment(segments[index++],fieldSeperator,encodingChars);
				segId = (index < segments.Length)?segments[index].Substring(0,3):"";
			}
			// Every consecutive NTE is taken as a note for this AIL; the first other id ends the
			// group.
			while(segId == "NTE")
			{
				notesAndCommentsForTheAil.Add(new NTE_Segment(segments[index++],fieldSeperator,encodingChars));
				segId = (index < segments.Length)?segments[index].Substring(0,3):"";
			}

			// Always assigned, so the notes array is empty rather than null when no NTE follows.
			this.notesAndCommentsForTheAil = notesAndCommentsForTheAil.ToArray();
		}

		#region " Static Functions "

		/// <summary>
		/// Checks to see if this structure consists of the following segments.
		/// </summary>
		public static bool Contains(string str) 
		{
			// Tells whether a segment id still belongs to this group, separate from
			// StartOfStructure, which marks where a group opens.
			if (str == "AIL")
				return true;
			else if (str == "NTE")
				return true;
			else
				return false;
		}
		/// <summary>
		/// Checks to see if this segment is the start of this structure.
		/// </summary>
		public static bool StartOfStructure(string str) 
		{
			// Only AIL opens a group, so each AIL starts a new location resource even if notes are
			// still expected.
			if(str == "AIL")
				return true;
			else
				return false;
		}
		#endregion

		#region " Formatter "

		/// <summary>
		/// Formats the object into the string we send over the wire.
		/// </summary>
		/// <param name="fieldSeperator">The field seperator to place between fields</param>
		/// <param name="encodingChars">The encoding characters used to build the string with</param>
		/// <returns>string of the data type in encoded form.</returns>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars) 
		{
			StringBuilder returnString = new StringBuilder();
			StringBuilder returnStringTemp = new StringBuilder();    
			char segTerm = '\r';

			if(this.appointmentInformationLocationResource != null) 
			{
				// Each segment carries a leading carriage return, so the output starts with one
				// and joins directly after the previous segment.
				returnString.Append(segTerm+this.appointmentInformationLocationResource.ToString(fieldSeperator, encodingChars));
			}
			// Null and empty note arrays are both skipped and add nothing.
			if(this.notesAndCommentsForTheAil != null && this.notesAndCommentsForTheAil.Count() > 0) 
			{
				foreach(NTE_Segment seg in this.notesAndCommentsForTheAil) 
				{
					returnStringTemp.Append(segTerm);
					returnStringTemp.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				returnString.Append(returnStringTemp);
				returnStringTemp = new StringBuilder();
			}

			return returnString.ToString();
		}
        #endregion
    }
}
