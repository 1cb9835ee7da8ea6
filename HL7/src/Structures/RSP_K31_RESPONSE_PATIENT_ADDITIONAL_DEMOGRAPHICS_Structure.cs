using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{

    public class RSP_K31_RESPONSE_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure : Structure 
	{
		#region " Property Vairables "

		private PD1_Segment _AdditionalDemographics;
		private PRT_Segment[] _ParticipationForAdditionalDemographics;

		#endregion

		#region " Property Declarations "

		/// <summary>
		/// Gets or sets THe Additional Demographics property.
		/// </summary>
		/// <value>The Additional Demographics property.</value>
		public PD1_Segment additionalDemographics{ get { return _AdditionalDemographics; } set { _AdditionalDemographics = value;}}
		/// <summary>
		/// Gets or sets THe Participation For Additional Demographics property.
		/// </summary>
		/// <value>The Participation For Additional Demographics property.</value>
		public PRT_Segment[] participationForAdditionalDemographics{ get { return _ParticipationForAdditionalDemographics; } set { _ParticipationForAdditionalDemographics = value; }}

		#endregion

		#region " Constructors "

		/// <summary>
		/// Default Constructor.
		/// </summary>
		public RSP_K31_RESPONSE_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure()
		{
		}

		/// <summary>
		/// Constructor From an array of segments.
		/// </summary>
		/// <param name="segments">The segments to parse.</param>
		public RSP_K31_RESPONSE_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[]{'^','~','\\','&'});
		}
		/// <summary>
		/// Constructor from an array of segments with passed encoding characters
		/// </summary>
		/// <param name="segments">The segments to parse.</param>
		/// <param name="fieldSeperator">The field seperator used between fields.</param>
		/// <param name="encodingChars">The encoding characters to use while parsing.</param>
		public RSP_K31_RESPONSE_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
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
			List<PRT_Segment> participationForAdditionalDemographics = new List<PRT_Segment>();
			
			// A group without a leading PD1 is still accepted; additionalDemographics then stays
			// null and any PRT segments are read.
			if(segId == "PD1")
			{
				this.additionalDemographics = new PD1_Segment(segments[index++],fieldSeperator,encodingChars);
				segId = (index < segments.Length)?segments[index].Substring(0,3):"";
			}
			// Every consecutive PRT is taken as a participation for these demographics; the first
			// other id ends the group.
			while(segId == "PRT")
			{
				participationForAdditionalDemographics.Add(new PRT_Segment(segments[index++],fieldSeperator,encodingChars));
				segId = (index < segments.Length)?segments[index].Substring(0,3):"";
			}

			// Always assigned, so the participation array is empty rather than null when no PRT
			// follows.
			this.participationForAdditionalDemographics = participationForAdditionalDemographics.ToArray();
		}

		#region " Static Functions "

		/// <summary>
		/// Checks to see if this structure consists of the following segments.
		/// </summary>
		public static bool Contains(string str) 
		{
			// Tells whether a segment id still belongs to this group, separate from
			// StartOfStructure, which marks where a group opens.
			if (str == "PD1")
				return true;
			else if (str == "PRT")
				return true;
			else
				return false;
		}
		/// <summary>
		/// Checks to see if this segment is the start of this structure.
		/// </summary>
		public static bool StartOfStructure(string str) 
		{
			// Only PD1 opens a group, so a repeated PD1 starts a new group instead of replacing
			// the current one.
			if(str == "PD1")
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

			if(this.additionalDemographics != null) 
			{
				// Each segment carries a leading carriage return, so the output starts with one
				// and joins directly after the previous segment.
				returnString.Append(segTerm+this.additionalDemographics.ToString(fieldSeperator, encodingChars));
			}
			// Null and empty participation arrays are both skipped and add nothing.
			if(this.participationForAdditionalDemographics != null && this.participationForAdditionalDemographics.Count() > 0) 
			{
				foreach(PRT_Segment seg in this.participationForAdditionalDemographics) 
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
