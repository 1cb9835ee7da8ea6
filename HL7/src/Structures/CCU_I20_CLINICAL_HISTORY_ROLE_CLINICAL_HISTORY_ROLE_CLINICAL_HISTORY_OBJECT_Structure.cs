using HL7.DataTypes;
using HL7.Segments;
using System.Linq;

namespace HL7.Structures
{
	/* CLINICAL HISTORY ROLE - CLINICAL HISTORY ROLE - CLINICAL HISTORY OBJECT */
    public class CCU_I20_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure : Structure
	{
		private ROL_Segment rol;
		private PRD_Segment prd;

		/// <summary>
		/// ROL - [1..1] roleClinicalHistory
		/// </summary>
		public ROL_Segment roleClinicalHistory { get { return rol; } set { rol = value; } }
		/// <summary>
		/// PRD - [1..1] providerDataClinicalHistory
		/// </summary>
		public PRD_Segment providerDataClinicalHistory { get { return prd; } set { prd = value; } }
	
		/// <summary>
		/// for new messages
		/// </summary>
        public CCU_I20_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure()
		{
		}

		/// <summary>
		/// for parsing message... with default delimeter set
		/// </summary>
		public CCU_I20_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure(string[] segments)
		{
			this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}

		/// <summary>
		/// for parsing message...
		/// </summary>
        public CCU_I20_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			this.StructureParser(segments, fieldSeperator, encodingChars);
		}
	
		/// <summary>
		/// Called by Structure Constructors to parse a string array into seperate strings 
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int i = 0;
			// ROL must come before PRD. If PRD comes first, ROL is not read afterwards and both
			// stay null, even though each is marked required.
			string SegId = segments[i].Substring(0,3);
		
            if (SegId == "ROL")
			{
				this.roleClinicalHistory = new ROL_Segment(segments[i++], fieldSeperator, encodingChars);
				SegId = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			if (SegId == "PRD")
			{
				this.providerDataClinicalHistory = new PRD_Segment(segments[i++], fieldSeperator, encodingChars);
				SegId = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
		}
	
		/// <summary>
		/// returns true if the segment id belongs to this structure
		/// </summary>
		public static bool Contains(string str)
		{
			if (str == "ROL")
				return true;
			if (str == "PRD")
				return true;
			return false;
		}
	
		/// <summary>
		/// A new object group begins at ROL, so a PRD without a preceding ROL does not start a
		/// group.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if (str == "ROL")
				return true;
			return false;
		}
	
		/// <summary>
		/// returns the structure as a HL7 string, using the supplied delimiters 
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			var sb = new System.Text.StringBuilder();
			var tmp = new System.Text.StringBuilder();
			char cr = (char)HL7Constants.ASCII_CR;
	
			// Either segment may be null when a message is built by hand. A null segment is simply
			// left out, with no placeholder line written.
			if (this.roleClinicalHistory != null)
			{
				sb.Append(cr + this.roleClinicalHistory.ToString(fieldSeperator, encodingChars));
			}
			if (this.providerDataClinicalHistory != null)
			{
				sb.Append(cr + this.providerDataClinicalHistory.ToString(fieldSeperator, encodingChars));
			}
			return sb.ToString();
		}
	};
}
