/*
 * Holds one insurance group of three segment objects and converts between that group and raw
 * segment strings. The string constructors pass an array, one segment per element, to the
 * inherited StructureParser, using either the standard HL7 delimiters or ones the caller supplies.
 * The overridden Parser then fills the three properties in a fixed IN1, IN2, IN3 order. Contains
 * and StartOfStructure decide from a three-letter segment ID alone whether a segment belongs here
 * and whether it opens a group. StructureToString writes the present segments back in the same
 * order.
 */
namespace HL7.Structures
{
	public class OML_O33_PATIENT_INSURANCE_Structure : Structure
	{
		/// <summary>
		/// id: IN1
		/// name: Insurance
		/// type: Segment
		/// usage: R
		/// cardinality: [1..1]
		/// 
		/// </summary>
		private Segments.IN1_Segment _insurance { get; set; }
		/// <summary>
		/// id: IN2
		/// name: Insurance Additional Information
		/// type: Segment
		/// usage: R
		/// cardinality: [1..1]
		/// 
		/// </summary>
		private Segments.IN2_Segment _insuranceAdditionalInformation { get; set; }
		/// <summary>
		/// id: IN3
		/// name: Insurance Additional Information, Certification
		/// type: Segment
		/// usage: R
		/// cardinality: [1..1]
		/// 
		/// </summary>
		private Segments.IN3_Segment _insuranceAdditionalInformationCertification { get; set; }
		
		/// <summary>
		/// IN1: name: Insurance
		/// </summary>
		public Segments.IN1_Segment insurance
		{
			get
			{
				return _insurance;
			}
			set
			{
				_insurance = value;
			}
		}
		
		/// <summary>
		/// IN2: name: Insurance Additional Information
		/// </summary>
		public Segments.IN2_Segment insuranceAdditionalInformation
		{
			get
			{
				return _insuranceAdditionalInformation;
			}
			set
			{
				_insuranceAdditionalInformation = value;
			}
		}
		
		/// <summary>
		/// IN3: name: Insurance Additional Information, Certification
		/// </summary>
		public Segments.IN3_Segment insuranceAdditionalInformationCertification
		{
			get
			{
				return _insuranceAdditionalInformationCertification;
			}
			set
			{
				_insuranceAdditionalInformationCertification = value;
			}
		}
		
		#region Constructors
		
		public OML_O33_PATIENT_INSURANCE_Structure() {}
		
		/// <summary>
		/// Uses '|' as the field separator and '^', '~', '\' and '&amp;' as the component,
		/// repetition, escape and subcomponent characters, which are the HL7 defaults.
		/// </summary>
		public OML_O33_PATIENT_INSURANCE_Structure(string[] segments)
		{
			this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		
		public OML_O33_PATIENT_INSURANCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			this.StructureParser(segments, fieldSeperator, encodingChars);
		}
		
		#endregion Constructors
		
		#region Methods
		
		/// <summary>
		/// Each expected ID is matched at most once and only in order, so the input must already be
		/// sorted. For ["IN2…", "IN1…"] the IN1 test fails and IN2 is read, but the trailing IN1
		/// stays unread because only IN3 is checked after it. An empty array, or a first string
		/// shorter than three characters, throws before any match.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int i = 0;
			string segment = segments[i].Substring(0, 3);
			if(segment == "IN1")
				{
					insurance = new Segments.IN1_Segment(segments[i++], fieldSeperator, encodingChars);
					// When the array runs out the ID becomes "", so the later checks fail instead
					// of indexing past the end.
					segment = i < segments.Length ? segments[i].Substring(0, 3) : "";
				}
			if(segment == "IN2")
				{
					insuranceAdditionalInformation = new Segments.IN2_Segment(segments[i++], fieldSeperator, encodingChars);
					segment = i < segments.Length ? segments[i].Substring(0, 3) : "";
				}
			if(segment == "IN3")
				{
					insuranceAdditionalInformationCertification = new Segments.IN3_Segment(segments[i++], fieldSeperator, encodingChars);
					segment = i < segments.Length ? segments[i].Substring(0, 3) : "";
				}
		}
		
		public static bool Contains(string str)
		{
			if(str == "IN1")
				{
					return true;
				}
			else if(str == "IN2")
				{
					return true;
				}
			else if(str == "IN3")
				{
					return true;
				}
			else
				{
					return false;
				}
		}
		
		/// <summary>
		/// Only IN1 marks the start of this group; IN2 and IN3 pass Contains but never begin one.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if(str == "IN1")
				{
					return true;
				}
			else
				{
					return false;
				}
		}
		
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			System.Text.StringBuilder returnStr = new System.Text.StringBuilder();
			System.Text.StringBuilder tempStr = new System.Text.StringBuilder();
			// Each present segment is preceded, not followed, by a carriage return. With only IN1
			// and IN3 set the result is "\rIN1…\rIN3…", and an empty structure yields an empty
			// string.
			char segmentEnd = '\r';
			if(insurance != null)
				{
					returnStr.Append(segmentEnd + insurance.ToString(fieldSeperator, encodingChars));
				}
			if(insuranceAdditionalInformation != null)
				{
					returnStr.Append(segmentEnd + insuranceAdditionalInformation.ToString(fieldSeperator, encodingChars));
				}
			if(insuranceAdditionalInformationCertification != null)
				{
					returnStr.Append(segmentEnd + insuranceAdditionalInformationCertification.ToString(fieldSeperator, encodingChars));
				}
			return returnStr.ToString();
		}
		
		#endregion Methods
	}
}
