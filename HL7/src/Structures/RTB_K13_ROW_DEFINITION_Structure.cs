using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{

    public class RTB_K13_ROW_DEFINITION_Structure : Structure 
	{
		#region " Property Vairables "

		private RDF_Segment _TableRowDefinitionSegment;
		private RDT_Segment[] _TableRowDataSegment;

		#endregion

		#region " Property Declarations "

		/// <summary>
		/// Gets or sets THe Table Row Definition Segment property.
		/// </summary>
		/// <value>The Table Row Definition Segment property.</value>
		public RDF_Segment tableRowDefinitionSegment{ get { return _TableRowDefinitionSegment; } set { _TableRowDefinitionSegment = value;}}
		/// <summary>
		/// Gets or sets THe Table Row Data segment property.
		/// </summary>
		/// <value>The Table Row Data segment property.</value>
		public RDT_Segment[] tableRowDataSegment{ get { return _TableRowDataSegment; } set { _TableRowDataSegment = value; }}

		#endregion

		#region " Constructors "

		/// <summary>
		/// Default Constructor.
		/// </summary>
		public RTB_K13_ROW_DEFINITION_Structure()
		{
		}

		/// <summary>
		/// Constructor From an array of segments.
		/// </summary>
		/// <param name="segments">The segments to parse.</param>
		public RTB_K13_ROW_DEFINITION_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[]{'^','~','\\','&'});
		}
		/// <summary>
		/// Constructor from an array of segments with passed encoding characters
		/// </summary>
		/// <param name="segments">The segments to parse.</param>
		/// <param name="fieldSeperator">The field seperator used between fields.</param>
		/// <param name="encodingChars">The encoding characters to use while parsing.</param>
		public RTB_K13_ROW_DEFINITION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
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
			List<RDT_Segment> tableRowDataSegment = new List<RDT_Segment>();
			
			// A group without a leading RDF is still accepted; the definition then stays null and
			// any RDT rows are read.
			if(segId == "RDF")
			{
				this.tableRowDefinitionSegment = new RDF_Segment(segments[index++],fieldSeperator,encodingChars);
				segId = (index < segments.Length)?segments[index].Substring(0,3):"";
			}
			// Every consecutive RDT is taken as a data row; the first other id ends the group and
			// is left for the caller.
			while(segId == "RDT")
			{
				tableRowDataSegment.Add(new RDT_Segment(segments[index++],fieldSeperator,encodingChars));
				segId = (index < segments.Length)?segments[index].Substring(0,3):"";
			}

			// Always assigned, so the row array is empty rather than null when no RDT follows.
			this.tableRowDataSegment = tableRowDataSegment.ToArray();
		}

		#region " Static Functions "

		/// <summary>
		/// Checks to see if this structure consists of the following segments.
		/// </summary>
		public static bool Contains(string str) 
		{
			// Tells whether a segment id still belongs to this group, while StartOfStructure marks
			// the only id that opens one.
			if (str == "RDF")
				return true;
			else if (str == "RDT")
				return true;
			else
				return false;
		}
		/// <summary>
		/// Checks to see if this segment is the start of this structure.
		/// </summary>
		public static bool StartOfStructure(string str) 
		{
			// Only RDF opens a group, so each RDF starts a new row definition with its own rows.
			if(str == "RDF")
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

			if(this.tableRowDefinitionSegment != null) 
			{
				// Each segment carries a leading carriage return, so the output starts with one
				// and joins directly after the previous segment.
				returnString.Append(segTerm+this.tableRowDefinitionSegment.ToString(fieldSeperator, encodingChars));
			}
			// Null and empty row arrays are both skipped and add nothing.
			if(this.tableRowDataSegment != null && this.tableRowDataSegment.Count() > 0) 
			{
				foreach(RDT_Segment seg in this.tableRowDataSegment) 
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
