/*
 * Parses an insurance group from HL7 segment lines: IN1, then an optional IN2, then an optional
 * IN3, each taken only in that order. Parser advances one index through the array and tests each
 * line's three-character tag against the next expected slot. StructureToString writes the present
 * segments back with '\r' before each one. Contains accepts all three tags, while StartOfStructure
 * accepts only IN1, so a containing parser can tell where one insurance group ends and the next
 * begins.
 */
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
	public class RPI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure : Structure
	{
		private HL7.Segments.IN1_Segment _insurance;
		private HL7.Segments.IN2_Segment _insuranceAdditionalInfo;
		private HL7.Segments.IN3_Segment _insuranceAddLInfoCert;
		
		public HL7.Segments.IN1_Segment insurance { get { return _insurance;} set{ _insurance=value; } }
		public HL7.Segments.IN2_Segment insuranceAdditionalInfo { get { return _insuranceAdditionalInfo;} set{ _insuranceAdditionalInfo=value; } }
		public HL7.Segments.IN3_Segment insuranceAddLInfoCert { get { return _insuranceAddLInfoCert;} set{ _insuranceAddLInfoCert=value; } }
		

		public RPI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure() : base(){}
		
		/// <summary>
		/// Uses the standard HL7 delimiters: '|' for fields and '^', '~', '\\', '&amp;' as encoding
		/// characters.
		/// </summary>
		public RPI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure(string[] segments) : this(segments, '|', new char[]{'^','~','\\','&'}) {}
		public RPI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base() { StructureParser(segments, fieldSeperator, encodingChars); 
		}
		
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) 
		{
			int currentSegment = 0;
			// Throws if the array is empty or the first line has fewer than three characters.
			string nextLine = segments[currentSegment].Substring(0,3);
			// Start at Position 0
			if (nextLine == "IN1") 
			{
				insurance = new HL7.Segments.IN1_Segment(segments[currentSegment++], fieldSeperator, encodingChars);
				// The empty string stands for the end of the array, so no later tag test can
				// match.
				nextLine = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
			// Parse Optional Structures
			if (nextLine == "IN2") 
			{
				insuranceAdditionalInfo = new HL7.Segments.IN2_Segment(segments[currentSegment++], fieldSeperator, encodingChars);
				nextLine = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
			// Parse Optional Structures
			if (nextLine == "IN3") 
			{
				// The order is fixed: for IN1 IN3 IN2, the IN2 test fails, IN3 is taken, and the
				// IN2 line is left unconsumed.
				insuranceAddLInfoCert = new HL7.Segments.IN3_Segment(segments[currentSegment++], fieldSeperator, encodingChars);
				nextLine = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
		}
		
		public static bool Contains(string str)
		{
			if (str == "IN1") 
			{
				return true;
			}
			else if (str == "IN2") 
			{
				return true;
			}
			else if (str == "IN3") 
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Only IN1 opens a group; an IN2 or IN3 can only continue one.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if (str == "IN1") 
			{
				return true;
			}
			return false;
		}
		
		protected override string StructureToString(char fieldSeperator, char[] encodingChars) 
		{
			StringBuilder out1 = new StringBuilder();
			StringBuilder line = new StringBuilder();
			// Each present segment is prefixed with '\r', so the result starts with a terminator
			// and has none at the end. Any unset slot adds nothing.
			char lastTerminater = '\r';
			if (insurance != null) 
			{
				out1.Append(lastTerminater + insurance.ToString(fieldSeperator, encodingChars));
			}
			if (insuranceAdditionalInfo != null) 
			{
				out1.Append(lastTerminater + insuranceAdditionalInfo.ToString(fieldSeperator, encodingChars));
			}
			if (insuranceAddLInfoCert != null) 
			{
				out1.Append(lastTerminater + insuranceAddLInfoCert.ToString(fieldSeperator, encodingChars));
			}
			return out1.ToString();
		}
	}
}
