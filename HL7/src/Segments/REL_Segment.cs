using System;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
	/// <summary>
	//10.6.2 - Related_Information_Segment (REL)
	/// </summary>
	public class REL_Segment: Segment 
		{ 
		/// <summary>
		/// Set ID - RELATED INFORMATION
		/// </summary>
		SI_DataType _setIdRel;
		/// <summary>
		/// Set ID - RELATED INFORMATION
		/// </summary>
		public SI_DataType setIdRel 
		{ 
			get { return _setIdRel; } 
			set { _setIdRel = value; } 
		}  		
		/// <summary>
		/// Relationship Type
		/// </summary>
		CWE_DataType _relationshipType;
		/// <summary>
		/// Relationship Type
		/// </summary>
		public CWE_DataType relationshipType 
		{ 
			get { return _relationshipType; } 
			set { _relationshipType = value; } 
		}  		
		/// <summary>
		/// This Relationship Instance Identifier
		/// </summary>
		EI_DataType _thisRelationshipInstanceIdentifier;
		/// <summary>
		/// This Relationship Instance Identifier
		/// </summary>
		public EI_DataType thisRelationshipInstanceIdentifier 
		{ 
			get { return _thisRelationshipInstanceIdentifier; } 
			set { _thisRelationshipInstanceIdentifier = value; } 
		}  		
		/// <summary>
		/// Source Information Instance Identifier
		/// </summary>
		EI_DataType _sourceInformationInstanceIdentifier;
		/// <summary>
		/// Source Information Instance Identifier
		/// </summary>
		public EI_DataType sourceInformationInstanceIdentifier 
		{ 
			get { return _sourceInformationInstanceIdentifier; } 
			set { _sourceInformationInstanceIdentifier = value; } 
		}  		
		/// <summary>
		/// Target Information Instance Identifier
		/// </summary>
		EI_DataType _targetInformationInstanceIdentifier;
		/// <summary>
		/// Target Information Instance Identifier
		/// </summary>
		public EI_DataType targetInformationInstanceIdentifier 
		{ 
			get { return _targetInformationInstanceIdentifier; } 
			set { _targetInformationInstanceIdentifier = value; } 
		}  		
		/// <summary>
		/// Asserting Entity Instance ID
		/// </summary>
		EI_DataType _assertingEntityInstanceId;
		/// <summary>
		/// Asserting Entity Instance ID
		/// </summary>
		public EI_DataType assertingEntityInstanceId 
		{ 
			get { return _assertingEntityInstanceId; } 
			set { _assertingEntityInstanceId = value; } 
		}  		
		/// <summary>
		/// Asserting Person
		/// </summary>
		XCN_DataType _assertingPerson;
		/// <summary>
		/// Asserting Person
		/// </summary>
		public XCN_DataType assertingPerson 
		{ 
			get { return _assertingPerson; } 
			set { _assertingPerson = value; } 
		}  		
		/// <summary>
		/// Asserting Organization
		/// </summary>
		XON_DataType _assertingOrganization;
		/// <summary>
		/// Asserting Organization
		/// </summary>
		public XON_DataType assertingOrganization 
		{ 
			get { return _assertingOrganization; } 
			set { _assertingOrganization = value; } 
		}  		
		/// <summary>
		/// Asserter Address
		/// </summary>
		XAD_DataType _assertorAddress;
		/// <summary>
		/// Asserter Address
		/// </summary>
		public XAD_DataType assertorAddress 
		{ 
			get { return _assertorAddress; } 
			set { _assertorAddress = value; } 
		}  		
		/// <summary>
		/// Asserter Contact
		/// </summary>
		XTN_DataType _assertorContact;
		/// <summary>
		/// Asserter Contact
		/// </summary>
		public XTN_DataType assertorContact 
		{ 
			get { return _assertorContact; } 
			set { _assertorContact = value; } 
		}  		
		/// <summary>
		/// Assertion Date/Time Range
		/// </summary>
		DR_DataType _assertionDateRange;
		/// <summary>
		/// Assertion Date/Time Range
		/// </summary>
		public DR_DataType assertionDateRange 
		{ 
			get { return _assertionDateRange; } 
			set { _assertionDateRange = value; } 
		}  		
		/// <summary>
		/// Negation Indicator
		/// </summary>
		ID_DataType _negationIndicator;
		/// <summary>
		/// Negation Indicator
		/// </summary>
		public ID_DataType negationIndicator 
		{ 
			get { return _negationIndicator; } 
			set { _negationIndicator = value; } 
		}  		
		/// <summary>
		/// Certainty of Relationship
		/// </summary>
		CWE_DataType _certaintyOfRelationship;
		/// <summary>
		/// Certainty of Relationship
		/// </summary>
		public CWE_DataType certaintyOfRelationship 
		{ 
			get { return _certaintyOfRelationship; } 
			set { _certaintyOfRelationship = value; } 
		}  		
		/// <summary>
		/// Priority No.
		/// </summary>
		NM_DataType _priorityNo;
		/// <summary>
		/// Priority No.
		/// </summary>
		public NM_DataType priorityNo 
		{ 
			get { return _priorityNo; } 
			set { _priorityNo = value; } 
		}  		
		/// <summary>
		/// Priority Sequence No.  Rel Preference for Consideration
		/// </summary>
		NM_DataType _prioritySequenceNoRelPreferenceForConsideration;
		/// <summary>
		/// Priority Sequence No.  Rel Preference for Consideration
		/// </summary>
		public NM_DataType prioritySequenceNoRelPreferenceForConsideration 
		{ 
			get { return _prioritySequenceNoRelPreferenceForConsideration; } 
			set { _prioritySequenceNoRelPreferenceForConsideration = value; } 
		}  		
		/// <summary>
		/// Separability Indicator
		/// </summary>
		ID_DataType _separabilityIndicator;
		/// <summary>
		/// Separability Indicator
		/// </summary>
		public ID_DataType separabilityIndicator 
		{ 
			get { return _separabilityIndicator; } 
			set { _separabilityIndicator = value; } 
		}  		
		/// <summary>
		/// Constructor
		/// </summary>
		public REL_Segment()
			: base()
		{ }
		/// <summary>
		/// Constructor with Segment string
		/// </summary> 
		public REL_Segment (string str)
		{
			// Uses the usual HL7 defaults: '|' between fields, and the component, repetition,
			// escape and subcomponent characters in that order. The order matters because each
			// data type gets this same array.
			SegmentParser(str,'|',new char[] {'^', '~', '\\', '&'});
		}
		/// <summary>
		/// Constructor with Segment string and fieldSeparator and encodingChars
		/// </summary>
		/// <param name="str"></param>
		/// <param name="fieldSeperator"></param>
		/// <param name="encodingChars"></param>
		public REL_Segment(string str, char fieldSeperator, char[] encodingChars)
		{
			// For messages whose header declares other delimiters. The separator and encoding
			// characters are passed through as given, so the caller must supply them in the same
			// order as the defaults.
			SegmentParser(str,fieldSeperator,encodingChars);
		}
		/// <summary>
		/// Divides the Segment is its constituent fields and subfields
		/// Assigns each field and subfield to corresponding class object depending on data type
		/// </summary>
		/// <param name="str"></param>
		/// <param name="fieldSeperator"></param>
		/// <param name="encodingChars"></param>
		protected override void Parser(string str, char fieldSeperator, char[] encodingChars) {
			string[] field;
			// The segment name is taken off before the loop, so index 0 is the first data field
			// (Set ID) and not the "REL" tag.
			field = this.RemoveSegHeadAndSplit(str, fieldSeperator); 
			// Each index matches one field in segment order. Indexes past 15 match no branch, so
			// extra fields are dropped without an error.
			for (int i=0;i<field.Length;i++) 
				{
				// Empty fields are skipped and their property stays null. SegmentToString reads
				// null as "not set", so an empty field does not come back as an empty typed value.
				if (field[i] != "") 
					{
					// Each field is handed whole to its data type together with encodingChars.
					// Splitting into components is left to that type.
					if (i == 0) 
						{ setIdRel = new SI_DataType(field[i], encodingChars, false) ;
						}
					else if (i == 1) 
						{ relationshipType = new CWE_DataType(field[i], encodingChars, false) ;
						}
					else if (i == 2) 
						{ thisRelationshipInstanceIdentifier = new EI_DataType(field[i], encodingChars, false) ;
						}
					else if (i == 3) 
						{ sourceInformationInstanceIdentifier = new EI_DataType(field[i], encodingChars, false) ;
						}
					else if (i == 4) 
						{ targetInformationInstanceIdentifier = new EI_DataType(field[i], encodingChars, false) ;
						}
					else if (i == 5) 
						{ assertingEntityInstanceId = new EI_DataType(field[i], encodingChars, false) ;
						}
					else if (i == 6) 
						{ assertingPerson = new XCN_DataType(field[i], encodingChars, false) ;
						}
					else if (i == 7) 
						{ assertingOrganization = new XON_DataType(field[i], encodingChars, false) ;
						}
					else if (i == 8) 
						{ assertorAddress = new XAD_DataType(field[i], encodingChars, false) ;
						}
					else if (i == 9) 
						{ assertorContact = new XTN_DataType(field[i], encodingChars, false) ;
						}
					else if (i == 10) 
						{ assertionDateRange = new DR_DataType(field[i], encodingChars, false) ;
						}
					else if (i == 11) 
						{ negationIndicator = new ID_DataType(field[i], encodingChars, false) ;
						}
					else if (i == 12) 
						{ certaintyOfRelationship = new CWE_DataType(field[i], encodingChars, false) ;
						}
					else if (i == 13) 
						{ priorityNo = new NM_DataType(field[i], encodingChars, false) ;
						}
					else if (i == 14) 
						{ prioritySequenceNoRelPreferenceForConsideration = new NM_DataType(field[i], encodingChars, false) ;
						}
					else if (i == 15) 
						{ separabilityIndicator = new ID_DataType(field[i], encodingChars, false) ;
						}
					}
				}
		}/// <summary>
		/// Constructs a Segment
		/// </summary>
		/// <param name="fieldSeperator"></param>
		/// <param name="encodingChars"></param>
		protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
		{
			// builder collects the finished text. fieldBuilder holds one field at a time and is
			// replaced after each append.
			StringBuilder builder = new StringBuilder();
			StringBuilder fieldBuilder = new StringBuilder();
			char fs = fieldSeperator ;
			
			// The header already ends with a separator, so Set ID is appended with no leading
			// separator. Every later field adds its own separator in front.
			builder.Append("REL" + fs);			
			// If Set ID is null nothing is written, and the separator before relationshipType
			// marks where the first field ends. For example, with only relationshipType set to "X"
			// the output is "REL||X".
			if ( setIdRel!= null) 
			{
				fieldBuilder.Append(setIdRel.ToString(encodingChars,false));
				builder.Append(fieldBuilder);
				fieldBuilder = new StringBuilder();
			}
			// For relationshipType through targetInformationInstanceIdentifier, a null field still
			// writes a bare separator to builder. This keeps the fields after it at their
			// positions.
			if ( relationshipType!= null) 
			{
				fieldBuilder.Append(fs + relationshipType.ToString(encodingChars,false));
				builder.Append(fieldBuilder);
				fieldBuilder = new StringBuilder();
			}
			else {	fieldBuilder.Append(fs);				builder.Append(fieldBuilder);
				fieldBuilder = new StringBuilder();
}
			if ( thisRelationshipInstanceIdentifier!= null) 
			{
				fieldBuilder.Append(fs + thisRelationshipInstanceIdentifier.ToString(encodingChars,false));
				builder.Append(fieldBuilder);
				fieldBuilder = new StringBuilder();
			}
			else {	fieldBuilder.Append(fs);				builder.Append(fieldBuilder);
				fieldBuilder = new StringBuilder();
}
			if ( sourceInformationInstanceIdentifier!= null) 
			{
				fieldBuilder.Append(fs + sourceInformationInstanceIdentifier.ToString(encodingChars,false));
				builder.Append(fieldBuilder);
				fieldBuilder = new StringBuilder();
			}
			else {	fieldBuilder.Append(fs);				builder.Append(fieldBuilder);
				fieldBuilder = new StringBuilder();
}
			if ( targetInformationInstanceIdentifier!= null) 
			{
				fieldBuilder.Append(fs + targetInformationInstanceIdentifier.ToString(encodingChars,false));
				builder.Append(fieldBuilder);
				fieldBuilder = new StringBuilder();
			}
			else {	fieldBuilder.Append(fs);				builder.Append(fieldBuilder);
				fieldBuilder = new StringBuilder();
}
			// In this branch and every branch after it, a null field adds its separator to
			// fieldBuilder but not to builder. Those separators reach the output only when a later
			// set field appends fieldBuilder.
			if ( assertingEntityInstanceId!= null) 
			{
				fieldBuilder.Append(fs + assertingEntityInstanceId.ToString(encodingChars,false));
				builder.Append(fieldBuilder);
				fieldBuilder = new StringBuilder();
			}
			else {	fieldBuilder.Append(fs);}
			if ( assertingPerson!= null) 
			{
				fieldBuilder.Append(fs + assertingPerson.ToString(encodingChars,false));
				builder.Append(fieldBuilder);
				fieldBuilder = new StringBuilder();
			}
			else {	fieldBuilder.Append(fs);}
			if ( assertingOrganization!= null) 
			{
				fieldBuilder.Append(fs + assertingOrganization.ToString(encodingChars,false));
				builder.Append(fieldBuilder);
				fieldBuilder = new StringBuilder();
			}
			else {	fieldBuilder.Append(fs);}
			if ( assertorAddress!= null) 
			{
				fieldBuilder.Append(fs + assertorAddress.ToString(encodingChars,false));
				builder.Append(fieldBuilder);
				fieldBuilder = new StringBuilder();
			}
			else {	fieldBuilder.Append(fs);}
			if ( assertorContact!= null) 
			{
				fieldBuilder.Append(fs + assertorContact.ToString(encodingChars,false));
				builder.Append(fieldBuilder);
				fieldBuilder = new StringBuilder();
			}
			else {	fieldBuilder.Append(fs);}
			if ( assertionDateRange!= null) 
			{
				fieldBuilder.Append(fs + assertionDateRange.ToString(encodingChars,false));
				builder.Append(fieldBuilder);
				fieldBuilder = new StringBuilder();
			}
			else {	fieldBuilder.Append(fs);}
			if ( negationIndicator!= null) 
			{
				fieldBuilder.Append(fs + negationIndicator.ToString(encodingChars,false));
				builder.Append(fieldBuilder);
				fieldBuilder = new StringBuilder();
			}
			else {	fieldBuilder.Append(fs);}
			if ( certaintyOfRelationship!= null) 
			{
				fieldBuilder.Append(fs + certaintyOfRelationship.ToString(encodingChars,false));
				builder.Append(fieldBuilder);
				fieldBuilder = new StringBuilder();
			}
			else {	fieldBuilder.Append(fs);}
			if ( priorityNo!= null) 
			{
				fieldBuilder.Append(fs + priorityNo.ToString(encodingChars,false));
				builder.Append(fieldBuilder);
				fieldBuilder = new StringBuilder();
			}
			else {	fieldBuilder.Append(fs);}
			if ( prioritySequenceNoRelPreferenceForConsideration!= null) 
			{
				fieldBuilder.Append(fs + prioritySequenceNoRelPreferenceForConsideration.ToString(encodingChars,false));
				builder.Append(fieldBuilder);
				fieldBuilder = new StringBuilder();
			}
			else {	fieldBuilder.Append(fs);}
			if ( separabilityIndicator!= null) 
			{
				fieldBuilder.Append(fs + separabilityIndicator.ToString(encodingChars,false));
				builder.Append(fieldBuilder);
				fieldBuilder = new StringBuilder();
			}
			else {	fieldBuilder.Append(fs);}
			// Returns the segment text only. No segment terminator is appended here.
			return builder.ToString();
		}
	}
} //namespace
