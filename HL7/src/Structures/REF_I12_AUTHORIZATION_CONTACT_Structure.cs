using HL7.Tables;
using System;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
	/// <summary>
	/// Object representation for the HL7 structure REF_I12_AUTHORIZATION_CONTACT with the data type Group with a cardinality of [0..1].
	/// <para>
	/// Refer to HL7 v2.6 Component Table: REF_I12_AUTHORIZATION_CONTACT documentation for more details.
	/// </para>
	/// </summary>
	public class REF_I12_AUTHORIZATION_CONTACT_Structure : Structure
	{
		private AUT_Segment _authorizationInformation = null;
		private CTD_Segment _contactData = null;
	
		/// <summary>
		/// Gets or sets the authorization information.
		/// <para>
		/// AUT : Authorization Information is a element with cardinality [1..1].
		/// </para>
		/// <para>
		/// Refer to your HL7 v2.6 documentation for AUT for relevant documentation around  its use.
		/// </para>
		/// </summary>
		public AUT_Segment authorizationInformation
		{
			get { return _authorizationInformation; }
			set { _authorizationInformation = value; }
		}

		/// <summary>
		/// Gets or sets the contact data.
		/// <para>
		/// CTD : Contact Data is a element with cardinality [0..1].
		/// </para>
		/// <para>
		/// Refer to your HL7 v2.6 documentation for CTD for relevant documentation around  its use.
		/// </para>
		/// </summary>
		public CTD_Segment contactData
		{
			get { return _contactData; }
			set { _contactData = value; }
		}

	  
		/// <summary>
		/// Initializes a new instance of the REF_I12_AUTHORIZATION_CONTACT_Structure class.
		/// </summary>
		public REF_I12_AUTHORIZATION_CONTACT_Structure()
			:base()
		{ 
		
		}

		/// <summary>
		/// Initializes a new instance of the REF_I12_AUTHORIZATION_CONTACT_Structure class.
		/// </summary>
		/// <param name="segments">HL7 Encoded string array.</param>
		public REF_I12_AUTHORIZATION_CONTACT_Structure(string[] segments)
			: base()
		{ 
			StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
		}

		/// <summary>
		/// Initializes a new instance of the REF_I12_AUTHORIZATION_CONTACT_Structure class.
		/// </summary>
		/// <param name="segments">HL7 Encoded string array.</param>
		/// <param name="fieldSeperator">Field seperator character.</param>
		/// <param name="encodingChars">Encoding characters to use.</param>
		public REF_I12_AUTHORIZATION_CONTACT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
			: base()
		{ 
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		/// <exclude />
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int offset = 0;
			
			// Requires a non-empty array whose first line has at least three characters. Both
			// segments are optional when read, and anything after the single CTD is ignored.
			string identifier = segments[offset].Substring(0,3);

			if (identifier == "AUT")
			{
				authorizationInformation = new AUT_Segment(segments[offset++], fieldSeperator, encodingChars);
				identifier = offset<segments.Length ? segments[offset].Substring(0,3) : "";
			}

			// Only one CTD is read; a second CTD line is left unconsumed and not reported.
			if (identifier == "CTD")
			{
				contactData = new CTD_Segment(segments[offset++], fieldSeperator, encodingChars);
				identifier = offset<segments.Length ? segments[offset].Substring(0,3) : "";
			}

		}
		
		/// <summary>
		/// Determines whether the specified string is a valid segment for REF_I12_AUTHORIZATION_CONTACT.
		/// </summary>
		/// <param name="str">String containing HL7 segment type string code e.g. "MSH".</param>
		/// <returns>true if matched; otherwise false.</returns>
		public static bool Contains(string str)
		{
			if (str == "AUT") return true;
			else if (str == "CTD") return true;
            else return false;
		    
		}

		/// <summary>
		/// Determines whether the specified string is the starting segment for REF_I12_AUTHORIZATION_CONTACT.
		/// </summary>
		/// <param name="str">String containing HL7 segment type string code e.g. "MSH".</param>
		/// <returns>true if matched; otherwise false.</returns>
		public static bool StartOfStructure(string str)
		{
			if (str == "AUT") return true;
			else return false;
		    
		}

		/// <exclude />
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder result = new StringBuilder();
			StringBuilder sb = new StringBuilder();
			char terChar = '\r';
	
			if (authorizationInformation != null)
			{
				// Segments are written in AUT then CTD order with a leading carriage return each;
				// a null member is skipped.
				result.Append(terChar + authorizationInformation.ToString(fieldSeperator, encodingChars));
			}

			if (contactData != null)
			{
				result.Append(terChar + contactData.ToString(fieldSeperator, encodingChars));
			}

			return result.ToString();
		}
	}
	
}
