/*
 * Parses a run of HL7 segment strings into an optional IN1, an optional IN2 and lists of IN3 and
 * ROL segments, and writes them back out in that order. Parser reads them strictly as IN1, IN2,
 * IN3 run, ROL run, and it stops at the first ID that breaks this order. Contains accepts all four
 * IDs and StartOfStructure accepts only IN1, so an enclosing structure can group and split segment
 * strings before calling these constructors.
 */
using HL7.DataTypes;
using HL7.Segments;
using System.Linq;

namespace HL7.Structures
{
	/* Insurance */
	public class DFT_P03_INSURANCE_Structure : Structure
	{
		private IN1_Segment in1;
		private IN2_Segment in2;
		private IN3_Segment[] in3;
		private ROL_Segment[] rol;

		/// <summary>
		/// IN1 - [0..1] insuranceGlobalAcrossAllFt1s
		/// </summary>
		public IN1_Segment insuranceGlobalAcrossAllFt1s { get { return in1; } set { in1 = value; } }
		/// <summary>
		/// IN2 - [0..1] insuranceAdditionalInfo
		/// </summary>
		public IN2_Segment insuranceAdditionalInfo { get { return in2; } set { in2 = value; } }
		/// <summary>
		/// IN3 - [0..*] insuranceAddLInfoCert
		/// </summary>
		public IN3_Segment[] insuranceAddLInfoCert { get { return in3; } set { in3 = value; } }
		/// <summary>
		/// ROL - [0..*] role
		/// </summary>
		public ROL_Segment[] role { get { return rol; } set { rol = value; } }
	
		/// <summary>
		/// for new messages
		/// </summary>
		public DFT_P03_INSURANCE_Structure()
		{
		}

		/// <summary>
		/// for parsing message... with default delimeter set
		/// </summary>
		public DFT_P03_INSURANCE_Structure(string[] segments)
		{
			// The default delimiter set is '|' for fields and ^, ~, \\, & as encoding characters.
			this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}

		/// <summary>
		/// for parsing message...
		/// </summary>
		public DFT_P03_INSURANCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			this.StructureParser(segments, fieldSeperator, encodingChars);
		}
	
		/// <summary>
		/// Called by Structure Constructors to parse a string array into seperate strings 
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int i = 0;
			// Needs at least one segment, and each segment string must be at least three
			// characters long for the ID to be taken.
			string SegId = segments[i].Substring(0,3);
		
			var tmp_rol = new System.Collections.Generic.List<ROL_Segment>();
			var tmp_in3 = new System.Collections.Generic.List<IN3_Segment>();

            // IN1 and IN2 are each read at most once and only in this position. A second IN1 fails
            // every later check and ends parsing.
            if (SegId == "IN1")
			{
				this.insuranceGlobalAcrossAllFt1s = new IN1_Segment(segments[i++], fieldSeperator, encodingChars);
				SegId = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			if (SegId == "IN2")
			{
				this.insuranceAdditionalInfo = new IN2_Segment(segments[i++], fieldSeperator, encodingChars);
				SegId = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			// Order matters here: with IN1, ROL, IN3 the ROL is read but the IN3 after it is left
			// unread, because the IN3 loop has already passed.
			while (SegId == "IN3")
			{
				tmp_in3.Add(new IN3_Segment(segments[i++], fieldSeperator, encodingChars));
				SegId = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			while (SegId == "ROL")
			{
				tmp_rol.Add(new ROL_Segment(segments[i++], fieldSeperator, encodingChars));
				SegId = i < segments.Length ? segments[i].Substring(0,3) : "";
			}

            // Both arrays end up empty, not null, when none of their segments were found.
            this.insuranceAddLInfoCert = tmp_in3.ToArray();
			this.role = tmp_rol.ToArray();
		}
	
		/// <summary>
		/// returns true if the segment id belongs to this structure
		/// </summary>
		public static bool Contains(string str)
		{
			if (str == "IN1")
				return true;
			if (str == "IN2")
				return true;
			if (str == "IN3")
				return true;
			if (str == "ROL")
				return true;
			return false;
		}
	
		/// <summary>
		/// IN1 is the only ID that marks the start of this structure, even though Parser treats IN1
		/// as optional.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if (str == "IN1")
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
	
			// Each non-null segment is written with a carriage return in front, so IN1, IN2 and
			// two IN3 give CR IN1 CR IN2 CR IN3 CR IN3. Null and empty arrays add nothing.
			if (this.insuranceGlobalAcrossAllFt1s != null)
			{
				sb.Append(cr + this.insuranceGlobalAcrossAllFt1s.ToString(fieldSeperator, encodingChars));
			}
			if (this.insuranceAdditionalInfo != null)
			{
				sb.Append(cr + this.insuranceAdditionalInfo.ToString(fieldSeperator, encodingChars));
			}
			if (this.insuranceAddLInfoCert != null && this.insuranceAddLInfoCert.Count() > 0)
			{
				var dataset = this.insuranceAddLInfoCert;
				foreach (IN3_Segment data in dataset)
				{
					tmp.Append(cr);
					tmp.Append(data.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(tmp);
				tmp = new System.Text.StringBuilder();
			}
			// ROL segments come last, matching the order in which Parser reads them.
			if (this.role != null && this.role.Count() > 0)
			{
				foreach (ROL_Segment data in this.role)
				{
					tmp.Append(cr);
					tmp.Append(data.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(tmp);
				tmp = new System.Text.StringBuilder();
			}
			return sb.ToString();
		}
	};
}
