using System.Linq;
using System.Text;
using HL7.Datatypes;
using HL7.Segments;

namespace HL7.Structures
{
	/// <summary>
	/// <para>Represents HL7 Structure: OPU_R25_ACCESSION_DETAIL_SPECIMEN_CONTAINER</para>
	/// <para>Description: Container status</para>
	/// <para>Structures allowed at same level: SPECIMEN_OBSERVATION, ACCESSION_DETAIL_SPECIMEN </para>
	/// </summary>
	public class OPU_R25_ACCESSION_DETAIL_SPECIMEN_CONTAINER_Structure: Structure
	{
		SAC_Segment _containerInformation;
		INV_Segment _detailedSubstanceInformationEGIdLotManufacturerOfQcSpecimen;

		#region Constructors.

		/// <summary>
		/// Default constructor.
		/// </summary>
		public OPU_R25_ACCESSION_DETAIL_SPECIMEN_CONTAINER_Structure()
		{
		}

		/// <summary>
		/// Constructor with parser.
		/// </summary>
		public OPU_R25_ACCESSION_DETAIL_SPECIMEN_CONTAINER_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[]{'^','~','\\','&'});
		}

		/// <summary>
		/// Constructor with parser.
		/// </summary>
		public OPU_R25_ACCESSION_DETAIL_SPECIMEN_CONTAINER_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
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
			// Reads at most one SAC then at most one INV; a second SAC or any other segment ends
			// parsing and the rest is ignored.
			int index = 0;
			// Throws if the array is empty or the first line is shorter than three characters.
			string segmentName = segments[index].Substring(0, 3);

			if(segmentName == "SAC")
			{
				containerInformation = new SAC_Segment(segments[index++],fieldSeperator, encodingChars);
				segmentName = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}

			if(segmentName == "INV")
			{
				detailedSubstanceInformationEGIdLotManufacturerOfQcSpecimen = new INV_Segment(segments[index++],fieldSeperator, encodingChars);
				segmentName = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}

		}

		/// <summary>
		/// Checks if structure contains specific segment.
		/// </summary>
		/// <param name="str">Segment name.</param>
		/// <returns>True if structure contains specific segment.</returns>
		public static new bool Contains(string str)
		{
			// Kept in step with the parser so the enclosing parser hands over exactly the SAC and
			// INV lines.
			if(str == "SAC") return true;
			if(str == "INV") return true;
			return false;
		}

		/// <summary>
		/// Checks if segment is the head of the structure.
		/// </summary>
		/// <param name="str">Segment name.</param>
		/// <returns>True if segment is the head of the structure.</returns>
		public static new bool StartOfStructure(string str)
		{
			// Each SAC starts a new container group, so repeated SAC lines become separate groups.
			switch(str)
			{
				case "SAC":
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
			// Segments are written with a leading carriage return (13); absent segments are left
			// out, so an empty group yields "".
			char segmentSeperator = (char)HL7Constants.ASCII_CR;

			if(containerInformation != null)
			{
				sb.Append(segmentSeperator + containerInformation.ToString(fieldSeperator, encodingChars));
			}
			if(detailedSubstanceInformationEGIdLotManufacturerOfQcSpecimen != null)
			{
				sb.Append(segmentSeperator + detailedSubstanceInformationEGIdLotManufacturerOfQcSpecimen.ToString(fieldSeperator, encodingChars));
			}

			return sb.ToString();
		}

		#endregion

		#region Properties

		public SAC_Segment containerInformation
		{
			get { return _containerInformation; }
			set { _containerInformation = value; }
		}

		public INV_Segment detailedSubstanceInformationEGIdLotManufacturerOfQcSpecimen
		{
			get { return _detailedSubstanceInformationEGIdLotManufacturerOfQcSpecimen; }
			set { _detailedSubstanceInformationEGIdLotManufacturerOfQcSpecimen = value; }
		}

		#endregion

	}

}
