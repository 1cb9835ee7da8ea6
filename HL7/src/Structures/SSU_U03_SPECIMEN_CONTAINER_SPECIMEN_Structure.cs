using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{

    public class SSU_U03_SPECIMEN_CONTAINER_SPECIMEN_Structure : Structure 
	{
		#region " Property Vairables "

		private SPM_Segment _Specimen;
		private OBX_Segment[] _SpecimenRelatedObservation;

		#endregion

		#region " Property Declarations "

		/// <summary>
		/// Gets or sets THe Specimen property.
		/// </summary>
		/// <value>The Specimen property.</value>
		public SPM_Segment specimen{ get { return _Specimen; } set { _Specimen = value;}}
		/// <summary>
		/// Gets or sets THe Specimen Related Observation property.
		/// </summary>
		/// <value>The Specimen Related Observation property.</value>
		public OBX_Segment[] specimenRelatedObservation{ get { return _SpecimenRelatedObservation; } set { _SpecimenRelatedObservation = value; }}

		#endregion

		#region " Constructors "

		/// <summary>
		/// Default Constructor.
		/// </summary>
		public SSU_U03_SPECIMEN_CONTAINER_SPECIMEN_Structure()
		{
		}

		/// <summary>
		/// Constructor From an array of segments.
		/// </summary>
		/// <param name="segments">The segments to parse.</param>
		public SSU_U03_SPECIMEN_CONTAINER_SPECIMEN_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		/// <summary>
		/// Constructor from an array of segments with passed encoding characters
		/// </summary>
		/// <param name="segments">The segments to parse.</param>
		/// <param name="fieldSeperator">The field seperator used between fields.</param>
		/// <param name="encodingChars">The encoding characters to use while parsing.</param>
		public SSU_U03_SPECIMEN_CONTAINER_SPECIMEN_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}


		#endregion

		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int index = 0;
			// Substring(0,3) throws if the array is empty or the first segment is shorter than
			// three characters.
			string segId = segments[index].Substring(0, 3);
			List<OBX_Segment> specimenRelatedObservation = new List<OBX_Segment>();

			// A group without a leading SPM is still accepted; specimen then stays null and any
			// OBX segments are read.
			if (segId == "SPM")
			{
				this.specimen = new SPM_Segment(segments[index++], fieldSeperator, encodingChars);
				segId = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}
			// Every consecutive OBX is taken; the first segment with another id ends the group and
			// is left for the caller.
			while (segId == "OBX")
			{
				specimenRelatedObservation.Add(new OBX_Segment(segments[index++], fieldSeperator, encodingChars));
				segId = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}

			// Always assigned, so the observation array is empty rather than null when no OBX
			// follows.
			this.specimenRelatedObservation = specimenRelatedObservation.ToArray();
		}

		#region " Static Functions "

		/// <summary>
		/// Checks to see if this structure consists of the following segments.
		/// </summary>
		public static bool Contains(string str)
		{
			// Used to decide whether a segment still belongs to this group, while StartOfStructure
			// decides where a new group begins.
			if (str == "SPM")
				return true;
			else if (str == "OBX")
				return true;
			else
				return false;
		}
		/// <summary>
		/// Checks to see if this segment is the start of this structure.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			// Only SPM opens a group, so each SPM begins a new specimen group even when the
			// previous one is incomplete.
			if (str == "SPM")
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

			if (this.specimen != null)
			{
				// Each segment is prefixed with a carriage return, so the result starts with one
				// and can be appended directly after the preceding segment.
				returnString.Append(segTerm + this.specimen.ToString(fieldSeperator, encodingChars));
			}
			// Null and empty arrays are both skipped and produce no output.
			if (this.specimenRelatedObservation != null && this.specimenRelatedObservation.Count() > 0)
			{
				foreach (OBX_Segment seg in this.specimenRelatedObservation)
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
