/*
 * Parses and re-emits an HL7 insurance group of up to three single segments, IN1, IN2 and IN3,
 * each optional but recognised only in that order. Parser tests each ID once against the next
 * segment, so a repeated or out-of-order segment ends parsing and the rest is left unread.
 * Contains names all three IDs and StartOfStructure only IN1, letting an enclosing parser spot
 * where a repeated group begins.
 */
using System;
using System.Text;
using System.Linq;
namespace HL7.Structures
{
	public class OMS_O05_PATIENT_INSURANCE_Structure : Structure
	{
		private HL7.Segments.IN1_Segment _insurance; public HL7.Segments.IN1_Segment insurance {get { return _insurance;} set { _insurance = value;}}
		private HL7.Segments.IN2_Segment _insuranceAdditionalInformation; public HL7.Segments.IN2_Segment insuranceAdditionalInformation {get { return _insuranceAdditionalInformation;} set { _insuranceAdditionalInformation = value;}}
		private HL7.Segments.IN3_Segment _insuranceAdditionalInformationCertification; public HL7.Segments.IN3_Segment insuranceAdditionalInformationCertification {get { return _insuranceAdditionalInformationCertification;} set { _insuranceAdditionalInformationCertification = value;}}

		public OMS_O05_PATIENT_INSURANCE_Structure() {}
		/// <summary>
		/// Applies the usual HL7 default separator '|' and encoding characters '^', '~', '\\',
		/// '&amp;'.
		/// </summary>
		public OMS_O05_PATIENT_INSURANCE_Structure(string[] segments) {StructureParser(segments, '|', new char[] { '^', '~', '\\', '&', });}
		public OMS_O05_PATIENT_INSURANCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars) {StructureParser(segments, fieldSeperator, encodingChars);}
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int i = 0;
			// An empty array or a first segment shorter than three characters throws here.
			string s = segments[i].Substring(0,3);
			
			if (s == "IN1") 
			{
				insurance = new HL7.Segments.IN1_Segment(segments[i++], fieldSeperator, encodingChars);
				// An empty ID past the last segment makes the later checks fail rather than read
				// beyond the array.
				s = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			// For IN1 followed by IN3 this check fails, IN3 is still taken, and
			// insuranceAdditionalInformation stays null.
			if (s == "IN2") 
			{
				insuranceAdditionalInformation = new HL7.Segments.IN2_Segment(segments[i++], fieldSeperator, encodingChars);
				s = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			if (s == "IN3") 
			{
				insuranceAdditionalInformationCertification = new HL7.Segments.IN3_Segment(segments[i++], fieldSeperator, encodingChars);
				s = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			
		}
		public static bool Contains(string str)
		{
			if (str == "IN1") return true;
			if (str == "IN2") return true;
			if (str == "IN3") return true;
			
			return false;
		}
		
		public static bool StartOfStructure(string str)
		{
			if (str == "IN1") return true;
			
			return false;
		}
		
		
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder sb_tmp = new StringBuilder();
			var seg_delim = Convert.ToChar(HL7Constants.ASCII_CR);
			
			// Each present segment is written with a leading delimiter; absent ones are skipped
			// with nothing written in their place.
			if (insurance != null) 
			{
				sb.Append(seg_delim + insurance.ToString(fieldSeperator, encodingChars));
			}
			if (insuranceAdditionalInformation != null) 
			{
				sb.Append(seg_delim + insuranceAdditionalInformation.ToString(fieldSeperator, encodingChars));
			}
			if (insuranceAdditionalInformationCertification != null) 
			{
				sb.Append(seg_delim + insuranceAdditionalInformationCertification.ToString(fieldSeperator, encodingChars));
			}
			
			return sb.ToString();
		}
	}
}
