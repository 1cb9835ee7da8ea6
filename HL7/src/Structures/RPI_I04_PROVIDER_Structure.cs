using HL7.Tables;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
	/// <summary>
	/// Object representation for the HL7 structure RPI_I04_PROVIDER with the data type Group with a cardinality of [0..1].
	/// <para>
	/// Refer to HL7 v2.6 Component Table: RPI_I04_PROVIDER documentation for more details.
	/// </para>
	/// </summary>
	public class RPI_I04_PROVIDER_Structure : Structure
	{
		private PRD_Segment _providerData = null;
		private CTD_Segment[] _contactData = null;
	
		/// <summary>
		/// Gets or sets the provider data.
		/// <para>
		/// PRD : Provider Data is a element with cardinality [1..1].
		/// </para>
		/// <para>
		/// Refer to your HL7 v2.6 documentation for PRD for relevant documentation around  its use.
		/// </para>
		/// </summary>
		public PRD_Segment providerData
		{
			get { return _providerData; }
			set { _providerData = value; }
		}

		/// <summary>
		/// Gets or sets the contact data.
		/// <para>
		/// CTD : Contact Data is a element with cardinality [0..*].
		/// </para>
		/// <para>
		/// Refer to your HL7 v2.6 documentation for CTD for relevant documentation around  its use.
		/// </para>
		/// </summary>
		public CTD_Segment[] contactData
		{
			get { return _contactData; }
			set { _contactData = value; }
		}

	  
		/// <summary>
		/// Initializes a new instance of the RPI_I04_PROVIDER_Structure class.
		/// </summary>
		public RPI_I04_PROVIDER_Structure()
			:base()
		{ 
		
		}

		/// <summary>
		/// Initializes a new instance of the RPI_I04_PROVIDER_Structure class.
		/// </summary>
		/// <param name="segments">HL7 Encoded string array.</param>
		public RPI_I04_PROVIDER_Structure(string[] segments)
			: base()
		{ 
			StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
		}

		/// <summary>
		/// Initializes a new instance of the RPI_I04_PROVIDER_Structure class.
		/// </summary>
		/// <param name="segments">HL7 Encoded string array.</param>
		/// <param name="fieldSeperator">Field seperator character.</param>
		/// <param name="encodingChars">Encoding characters to use.</param>
		public RPI_I04_PROVIDER_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
			: base()
		{ 
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		/// <exclude />
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int offset = 0;
			
			// The first line must be at least three characters; the header segment is optional
			// here, and a missing PRD leaves providerData null instead of failing.
			string identifier = segments[offset].Substring(0,3);

			List<CTD_Segment> _temp_contactData = new List<CTD_Segment>();

			if (identifier == "PRD")
			{
				providerData = new PRD_Segment(segments[offset++], fieldSeperator, encodingChars);
				identifier = offset<segments.Length ? segments[offset].Substring(0,3) : "";
			}

			// CTD lines are taken only after the optional PRD; any other identifier ends parsing
			// and the remaining lines are ignored.
			while (identifier == "CTD")
			{
				_temp_contactData.Add(new CTD_Segment(segments[offset++], fieldSeperator, encodingChars));
				identifier = offset<segments.Length ? segments[offset].Substring(0,3) : "";
			}

			// An empty array is stored when no CTD follows, so contactData is never null after
			// parsing.
			this.contactData = _temp_contactData.ToArray();
		}
		
		/// <summary>
		/// Determines whether the specified string is a valid segment for RPI_I04_PROVIDER.
		/// </summary>
		/// <param name="str">String containing HL7 segment type string code e.g. "MSH".</param>
		/// <returns>true if matched; otherwise false.</returns>
		public static bool Contains(string str)
		{
			if (str == "PRD") return true;
			else if (str == "CTD") return true;
            else return false;
		    
		}

		/// <summary>
		/// Determines whether the specified string is the starting segment for RPI_I04_PROVIDER.
		/// </summary>
		/// <param name="str">String containing HL7 segment type string code e.g. "MSH".</param>
		/// <returns>true if matched; otherwise false.</returns>
		public static bool StartOfStructure(string str)
		{
			if (str == "PRD") return true;
			else return false;
		    
		}

		/// <exclude />
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder result = new StringBuilder();
			StringBuilder sb = new StringBuilder();
			char terChar = '\r';
	
			if (providerData != null)
			{
				// The terminator goes before the segment, matching the repeating segments below,
				// so joined groups concatenate without doubled separators.
				result.Append(terChar + providerData.ToString(fieldSeperator, encodingChars));
			}

			if (contactData != null && contactData.Count() != 0)
			{
				foreach( CTD_Segment ctd in contactData)
				{
					sb.Append(terChar);
					sb.Append(ctd.ToString(fieldSeperator, encodingChars));
				}
				result.Append(sb);
				sb = new StringBuilder();
			}

			return result.ToString();
		}
	}
	
}
