using System.Linq;
using System.Text;
using HL7.Datatypes;
using HL7.Segments;

namespace HL7.Structures
{
	/// <summary>
	/// <para>Represents HL7 Structure: EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_INSURANCE</para>
	/// <para>Description: Repeating group of Insurance Segments. Insurance Additional Information segment is optional in Encounter/Event Information/Authorization Request Structures.</para>
	/// <para>Structures allowed at same level: AUTHORIZATION_REQUEST_PAT_INFO </para>
	/// </summary>
	public class EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_INSURANCE_Structure: Structure
	{
		IN1_Segment _insurance;
		IN2_Segment _insuranceAdditionalInfo;

		#region Constructors.

		/// <summary>
		/// Default constructor.
		/// </summary>
		public EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_INSURANCE_Structure()
		{
		}

		/// <summary>
		/// Constructor with parser.
		/// </summary>
		public EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_INSURANCE_Structure(string[] segments)
		{
			// Standard delimiters: field '|', then component, repetition, escape and subcomponent
			// characters.
			StructureParser(segments, '|', new char[]{'^','~','\\','&'});
		}

		/// <summary>
		/// Constructor with parser.
		/// </summary>
		public EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_INSURANCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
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
			// Reads one IN1 and then an optional IN2; any other segment ends parsing and the rest
			// is ignored.
			int index = 0;
			// Throws if the array is empty or the first line is under three characters.
			string segmentName = segments[index].Substring(0, 3);

			if(segmentName == "IN1")
			{
				insurance = new IN1_Segment(segments[index++],fieldSeperator, encodingChars);
				segmentName = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}

			if(segmentName == "IN2")
			{
				insuranceAdditionalInfo = new IN2_Segment(segments[index++],fieldSeperator, encodingChars);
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
			if(str == "IN1") return true;
			if(str == "IN2") return true;
			return false;
		}

		/// <summary>
		/// Checks if segment is the head of the structure.
		/// </summary>
		/// <param name="str">Segment name.</param>
		/// <returns>True if segment is the head of the structure.</returns>
		public static new bool StartOfStructure(string str)
		{
			// Each IN1 opens a new insurance group, which is how the parent splits repeated
			// insurance entries.
			switch(str)
			{
				case "IN1":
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
			// Each present segment is written with a leading carriage return (13); with neither
			// set the result is "".
			char segmentSeperator = (char)HL7Constants.ASCII_CR;

			if(insurance != null)
			{
				sb.Append(segmentSeperator + insurance.ToString(fieldSeperator, encodingChars));
			}
			if(insuranceAdditionalInfo != null)
			{
				sb.Append(segmentSeperator + insuranceAdditionalInfo.ToString(fieldSeperator, encodingChars));
			}

			return sb.ToString();
		}

		#endregion

		#region Properties

		public IN1_Segment insurance
		{
			get { return _insurance; }
			set { _insurance = value; }
		}

		public IN2_Segment insuranceAdditionalInfo
		{
			get { return _insuranceAdditionalInfo; }
			set { _insuranceAdditionalInfo = value; }
		}

		#endregion

	}

}
