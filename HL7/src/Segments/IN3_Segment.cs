/*
 * Holds the twenty-five fields of an IN3 segment as typed properties, eight of them repeating, and
 * converts between them and the segment's delimited text. A text constructor passes the string and
 * delimiters to the base SegmentParser. The Parser override splits on the field separator, maps
 * each position to one property and builds a data-type object per non-empty field or per
 * repetition. Repetitions are gathered in lists that become arrays at the end. SegmentToString
 * writes the fields in the same order, holding separators for empty fields until a later field has
 * a value, so trailing empty fields are omitted; both methods must keep that order for text to
 * round-trip.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using HL7.DataTypes;

namespace HL7.Segments
{
	/// <summary>
	/// Defines a HL7 IN3 Segment.
	/// </summary>

	public class IN3_Segment : Segment
	{
		#region Member Variables
		/// <summary>
		/// Each field holds one parsed IN3 field. Null means absent, and SegmentToString writes an
		/// absent field as an empty position.
		/// </summary>
		private SI_DataType _setIdIn3;
		private CX_DataType _certificationNumber;
		/// <summary>
		/// Array fields hold repetitions in message order. Parser always sets them to arrays, empty
		/// when the field was blank, and SegmentToString treats null and empty alike.
		/// </summary>
		private XCN_DataType[] _certifiedBy;
		private ID_DataType _certificationRequired;
		private MOP_DataType _penalty;
		private DTM_DataType _certificationDateTime;
		private DTM_DataType _certificationModifyDateTime;
		/// <summary>
		/// Backing field for the operator_ property. The property carries a trailing underscore
		/// because operator is a reserved C# keyword, while the field's leading underscore already
		/// avoids the clash.
		/// </summary>
		private XCN_DataType[] _operator;
		private DT_DataType _certificationBeginDate;
		private DT_DataType _certificationEndDate;
		private DTN_DataType _days;
		private CWE_DataType _nonConcurCodeDescription;
		private DTM_DataType _nonConcurEffectiveDateTime;
		private XCN_DataType[] _physicianReviewer;
		private ST_DataType _certificationContact;
		private XTN_DataType[] _certificationContactPhoneNumber;
		private CWE_DataType _appealReason;
		private CWE_DataType _certificationAgency;
		private XTN_DataType[] _certificationAgencyPhoneNumber;
		private ICD_DataType[] _preCertificationRequirement;
		private ST_DataType _caseManager;
		private DT_DataType _secondOpinionDate;
		private CWE_DataType _secondOpinionStatus;
		private CWE_DataType[] _secondOpinionDocumentationReceived;
		private XCN_DataType[] _secondOpinionPhysician;
		#endregion

		#region Public Properties
        /// <summary>
        /// IN3.1: Set ID Insurance Certification (SI)
        /// </summary>
        public SI_DataType setIdIn3 {get{return _setIdIn3;} set{_setIdIn3=value;}}
        /// <summary>
        /// IN3.2: Certification Number (CX)
        /// </summary>
        public CX_DataType certificationNumber {get{return _certificationNumber;} set{_certificationNumber=value;}}
        /// <summary>
        /// IN3.3: Certified By (XCN)
        /// </summary>
        public XCN_DataType[] certifiedBy {get{return _certifiedBy;} set{_certifiedBy=value;}}
        /// <summary>
        /// IN3.4: Certification Required (ID)
        /// </summary>
        public ID_DataType certificationRequired {get{return _certificationRequired;} set{_certificationRequired=value;}}
        /// <summary>
        /// IN3.5: Penalty (MOP)
        /// </summary>
        public MOP_DataType penalty {get{return _penalty;} set{_penalty=value;}}
        /// <summary>
        /// IN3.6: Certification Date/Time (DTM)
        /// </summary>
        public DTM_DataType certificationDateTime {get{return _certificationDateTime;} set{_certificationDateTime=value;}}
        /// <summary>
        /// IN3.7: Certification Modify Date/Time (DTM)
        /// </summary>
        public DTM_DataType certificationModifyDateTime {get{return _certificationModifyDateTime;} set{_certificationModifyDateTime=value;}}
        /// <summary>
        /// IN3.8: Operator (XCN)
        /// </summary>
        public XCN_DataType[] operator_ {get{return _operator;} set{_operator=value;}}
        /// <summary>
        /// IN3.9: Certification Begin Date (DT)
        /// </summary>
        public DT_DataType certificationBeginDate {get{return _certificationBeginDate;} set{_certificationBeginDate=value;}}
        /// <summary>
        /// IN3.10: Certification End Date (DT)
        /// </summary>
        public DT_DataType certificationEndDate {get{return _certificationEndDate;} set{_certificationEndDate=value;}}
        /// <summary>
        /// IN3.11: Days (DTN)
        /// </summary>
        public DTN_DataType days {get{return _days;} set{_days=value;}}
        /// <summary>
        /// IN3.12: Non-Concur Code/Description (CWE)
        /// </summary>
        public CWE_DataType nonConcurCodeDescription {get{return _nonConcurCodeDescription;} set{_nonConcurCodeDescription=value;}}
        /// <summary>
        /// IN3.13: Non-Concur Effective Date/Time (DTM)
        /// </summary>
        public DTM_DataType nonConcurEffectiveDateTime {get{return _nonConcurEffectiveDateTime;} set{_nonConcurEffectiveDateTime=value;}}
        /// <summary>
        /// IN3.14: Physician Reviewer (XCN)
        /// </summary>
        public XCN_DataType[] physicianReviewer {get{return _physicianReviewer;} set{_physicianReviewer=value;}}
        /// <summary>
        /// IN3.15: Certification Contact (ST)
        /// </summary>
        public ST_DataType certificationContact {get{return _certificationContact;} set{_certificationContact=value;}}
        /// <summary>
        /// IN3.16: Certification Contact Phone Number (XTN)
        /// </summary>
        public XTN_DataType[] certificationContactPhoneNumber {get{return _certificationContactPhoneNumber;} set{_certificationContactPhoneNumber=value;}}
        /// <summary>
        /// IN3.17: Appeal Reason (CWE)
        /// </summary>
        public CWE_DataType appealReason {get{return _appealReason;} set{_appealReason=value;}}
        /// <summary>
        /// IN3.18: Certification Agency (CWE)
        /// </summary>
        public CWE_DataType certificationAgency {get{return _certificationAgency;} set{_certificationAgency=value;}}
        /// <summary>
        /// IN3.19: Certification Agency Phone Number (XTN)
        /// </summary>
        public XTN_DataType[] certificationAgencyPhoneNumber {get{return _certificationAgencyPhoneNumber;} set{_certificationAgencyPhoneNumber=value;}}
        /// <summary>
        /// IN3.20: Pre-Certification Requirement (ICD)
        /// </summary>
        public ICD_DataType[] preCertificationRequirement {get{return _preCertificationRequirement;} set{_preCertificationRequirement=value;}}
        /// <summary>
        /// IN3.21: Case Manager (ST)
        /// </summary>
        public ST_DataType caseManager {get{return _caseManager;} set{_caseManager=value;}}
        /// <summary>
        /// IN3.22: Second Opinion Date (DT)
        /// </summary>
        public DT_DataType secondOpinionDate {get{return _secondOpinionDate;} set{_secondOpinionDate=value;}}
        /// <summary>
        /// IN3.23: Second Opinion Status (CWE)
        /// </summary>
        public CWE_DataType secondOpinionStatus {get{return _secondOpinionStatus;} set{_secondOpinionStatus=value;}}
        /// <summary>
        /// IN3.24: Second Opinion Documentation Received (CWE)
        /// </summary>
        public CWE_DataType[] secondOpinionDocumentationReceived {get{return _secondOpinionDocumentationReceived;} set{_secondOpinionDocumentationReceived=value;}}
        /// <summary>
        /// IN3.25: Second Opinion Physician (XCN)
        /// </summary>
        public XCN_DataType[] secondOpinionPhysician {get{return _secondOpinionPhysician;} set{_secondOpinionPhysician=value;}}
        #endregion
      
        #region Constructors
        /// <summary>
        /// All fields start null, so SegmentToString on a fresh instance returns "IN3" plus one
        /// field separator and nothing more.
        /// </summary>
        public IN3_Segment()
        {
        }

        /// <summary>
        /// Uses the usual HL7 defaults: '|' for fields and '^', '~', '\\', '&amp;' as encoding
        /// characters. The array is indexed by constants such as REPETITION_SEPERATOR, so the order
        /// of its entries matters.
        /// </summary>
        public IN3_Segment(string str)
		{
			this.SegmentParser( str, '|', new char[] { '^', '~', '\\', '&' } );
		}
      
        /// <summary>
        /// Use this overload when the message declares its own delimiters. The encodingChars array
        /// must have at least two entries, because SegmentToString reads encodingChars[REPETITION_SEPERATOR].
        /// </summary>
        public IN3_Segment(string str, char fieldSeperator, char[] encodingChars)
		{
			this.SegmentParser( str, fieldSeperator, encodingChars );
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Makes one pass over the split fields. Single fields are assigned as soon as they are
		/// seen, while repeating fields are collected in these lists and written to the properties
		/// only after the loop.
		/// </summary>
		protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
		{
			List<XCN_DataType> certifiedBy_lst0 = new List<XCN_DataType>();
			List<XCN_DataType> operator__lst0 = new List<XCN_DataType>();
			List<XCN_DataType> physicianReviewer_lst0 = new List<XCN_DataType>();
			List<XTN_DataType> certificationContactPhoneNumber_lst0 = new List<XTN_DataType>();
			List<XTN_DataType> certificationAgencyPhoneNumber_lst0 = new List<XTN_DataType>();
			List<ICD_DataType> preCertificationRequirement_lst0 = new List<ICD_DataType>();
			List<CWE_DataType> secondOpinionDocumentationReceived_lst0 = new List<CWE_DataType>();
			List<XCN_DataType> secondOpinionPhysician_lst0 = new List<XCN_DataType>();

			// The split is on the field separator only. Each entry is one whole field, and it goes
			// to the data type constructor with the encoding characters still in it. A repeating
			// field is first split on encodingChars[REPETITION_SEPERATOR], one constructor call per repetition.
			string[] firstParse = this.RemoveSegHeadAndSplit(str,fieldSeperator);

			// Index i is IN3 field i+1: index 0 is Set ID, index 7 is Operator and index 24 is
			// Second Opinion Physician. A shorter split leaves the later properties untouched, and
			// any entries after index 24 are ignored.
			for (int i = 0; i < firstParse.Length; i++)
			{
				// A blank field is skipped entirely: no object and no list entry is made, and a
				// single-value property keeps whatever it held before.
				if( firstParse[i] != "" )
				{
					// For repeating fields String.Split keeps empty pieces. A field of a, two
					// repetition separators, then b gives three repetitions, the middle one built
					// from an empty string.
					if( i == 0 )
						this.setIdIn3 = new SI_DataType( firstParse[i], encodingChars, false );
					else if( i == 1 )
						this.certificationNumber = new CX_DataType( firstParse[i], encodingChars, false );
					else if( i == 2 )
						foreach (string rep in firstParse[i].Split(encodingChars[REPETITION_SEPERATOR]))
							certifiedBy_lst0.Add( new XCN_DataType( rep, encodingChars, false ) );
					else if( i == 3 )
						this.certificationRequired = new ID_DataType( firstParse[i], encodingChars, false );
					else if( i == 4 )
						this.penalty = new MOP_DataType( firstParse[i], encodingChars, false );
					else if( i == 5 )
						this.certificationDateTime = new DTM_DataType( firstParse[i], encodingChars, false );
					else if( i == 6 )
						this.certificationModifyDateTime = new DTM_DataType( firstParse[i], encodingChars, false );
					else if( i == 7 )
						foreach (string rep in firstParse[i].Split(encodingChars[REPETITION_SEPERATOR]))
							operator__lst0.Add( new XCN_DataType( rep, encodingChars, false ) );
					else if( i == 8 )
						this.certificationBeginDate = new DT_DataType( firstParse[i], encodingChars, false );
					else if( i == 9 )
						this.certificationEndDate = new DT_DataType( firstParse[i], encodingChars, false );
					else if( i == 10 )
						this.days = new DTN_DataType( firstParse[i], encodingChars, false );
					else if( i == 11 )
						this.nonConcurCodeDescription = new CWE_DataType( firstParse[i], encodingChars, false );
					else if( i == 12 )
						this.nonConcurEffectiveDateTime = new DTM_DataType( firstParse[i], encodingChars, false );
					else if( i == 13 )
						foreach (string rep in firstParse[i].Split(encodingChars[REPETITION_SEPERATOR]))
							physicianReviewer_lst0.Add( new XCN_DataType( rep, encodingChars, false ) );
					else if( i == 14 )
						this.certificationContact = new ST_DataType( firstParse[i], encodingChars, false );
					else if( i == 15 )
						foreach (string rep in firstParse[i].Split(encodingChars[REPETITION_SEPERATOR]))
							certificationContactPhoneNumber_lst0.Add( new XTN_DataType( rep, encodingChars, false ) );
					else if( i == 16 )
						this.appealReason = new CWE_DataType( firstParse[i], encodingChars, false );
					else if( i == 17 )
						this.certificationAgency = new CWE_DataType( firstParse[i], encodingChars, false );
					else if( i == 18 )
						foreach (string rep in firstParse[i].Split(encodingChars[REPETITION_SEPERATOR]))
							certificationAgencyPhoneNumber_lst0.Add( new XTN_DataType( rep, encodingChars, false ) );
					else if( i == 19 )
						foreach (string rep in firstParse[i].Split(encodingChars[REPETITION_SEPERATOR]))
							preCertificationRequirement_lst0.Add( new ICD_DataType( rep, encodingChars, false ) );
					else if( i == 20 )
						this.caseManager = new ST_DataType( firstParse[i], encodingChars, false );
					else if( i == 21 )
						this.secondOpinionDate = new DT_DataType( firstParse[i], encodingChars, false );
					else if( i == 22 )
						this.secondOpinionStatus = new CWE_DataType( firstParse[i], encodingChars, false );
					else if( i == 23 )
						foreach (string rep in firstParse[i].Split(encodingChars[REPETITION_SEPERATOR]))
							secondOpinionDocumentationReceived_lst0.Add( new CWE_DataType( rep, encodingChars, false ) );
					else if( i == 24 )
						foreach (string rep in firstParse[i].Split(encodingChars[REPETITION_SEPERATOR]))
							secondOpinionPhysician_lst0.Add( new XCN_DataType( rep, encodingChars, false ) );
				}
			}
			// These assignments run even when a list stayed empty, so each repeating property ends
			// as a fresh array after every parse.
			this.certifiedBy = certifiedBy_lst0.ToArray();
			this.operator_ = operator__lst0.ToArray();
			this.physicianReviewer = physicianReviewer_lst0.ToArray();
			this.certificationContactPhoneNumber = certificationContactPhoneNumber_lst0.ToArray();
			this.certificationAgencyPhoneNumber = certificationAgencyPhoneNumber_lst0.ToArray();
			this.preCertificationRequirement = preCertificationRequirement_lst0.ToArray();
			this.secondOpinionDocumentationReceived = secondOpinionDocumentationReceived_lst0.ToArray();
			this.secondOpinionPhysician = secondOpinionPhysician_lst0.ToArray();
			return;
		}

		protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
		{	
            StringBuilder builder = new StringBuilder();
            StringBuilder fieldBuilder = new StringBuilder();
	
			// fS is the separator the caller passed, so the output uses the message's own field
			// delimiter rather than a fixed pipe.
			char fS = fieldSeperator;
			// Field 1 gets no separator of its own because the header already ends with fS; each
			// later field adds one in front.
			builder.Append("IN3" + fS);
			if(this.setIdIn3 != null)
			{
				fieldBuilder.Append( this.setIdIn3.ToString(encodingChars, false) );
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			else
			{
				// fieldBuilder is still empty here, so an absent Set ID adds nothing and the
				// header's separator alone marks the empty first position.
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			// Pattern for single fields: when the field has a value, the held separators, this
			// field's separator and the value go to builder together; when it is null, only one
			// separator is held in fieldBuilder.
			if(this.certificationNumber != null)
			{
				fieldBuilder.Append(fS);
				// encodingChars is passed to every data type's ToString, so the components inside
				// a field use the same delimiters as the rest of the segment.
				fieldBuilder.Append( this.certificationNumber.ToString(encodingChars, false) );
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			else
			{
				// Held separators pile up across consecutive empty fields. After three absent
				// fields fieldBuilder holds three separators, and they are written only by the
				// next field with a value.
				fieldBuilder.Append( fS );
			}
			// Repeating fields flush the held separators plus their own before the loop.
			// fieldBuilder then restarts empty, so the repetition check counts only this field's
			// output.
			if (this.certifiedBy != null && this.certifiedBy.Count() != 0 )
			{
				fieldBuilder.Append( fS );
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
				// Example: with Set ID serializing to 1, certificationNumber null and two
				// Certified By entries a and b, builder goes from "IN3|" to "IN3|1". The held
				// separator and this field's own make "IN3|1||", then the loop adds a, the
				// repetition separator and b.
				foreach(XCN_DataType item in this.certifiedBy)
				{
					if( fieldBuilder.Length != 0 )
						fieldBuilder.Append( encodingChars[REPETITION_SEPERATOR] );
					fieldBuilder.Append( item.ToString(encodingChars, false) );
				}
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			else
			{
				fieldBuilder.Append( fS );
			}
			if(this.certificationRequired != null)
			{
				fieldBuilder.Append(fS);
				fieldBuilder.Append( this.certificationRequired.ToString(encodingChars, false) );
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			else
			{
				fieldBuilder.Append( fS );
			}
			// Single-field blocks differ only in the property they read and share the same
			// separator handling, so a new field would follow this shape.
			if(this.penalty != null)
			{
				fieldBuilder.Append(fS);
				fieldBuilder.Append( this.penalty.ToString(encodingChars, false) );
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			else
			{
				fieldBuilder.Append( fS );
			}
			if(this.certificationDateTime != null)
			{
				fieldBuilder.Append(fS);
				fieldBuilder.Append( this.certificationDateTime.ToString(encodingChars, false) );
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			else
			{
				fieldBuilder.Append( fS );
			}
			if(this.certificationModifyDateTime != null)
			{
				fieldBuilder.Append(fS);
				fieldBuilder.Append( this.certificationModifyDateTime.ToString(encodingChars, false) );
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			else
			{
				fieldBuilder.Append( fS );
			}
			if (this.operator_ != null && this.operator_.Count() != 0 )
			{
				fieldBuilder.Append( fS );
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
				foreach(XCN_DataType item in this.operator_)
				{
					if( fieldBuilder.Length != 0 )
						fieldBuilder.Append( encodingChars[REPETITION_SEPERATOR] );
					fieldBuilder.Append( item.ToString(encodingChars, false) );
				}
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			else
			{
				fieldBuilder.Append( fS );
			}
			if(this.certificationBeginDate != null)
			{
				fieldBuilder.Append(fS);
				fieldBuilder.Append( this.certificationBeginDate.ToString(encodingChars, false) );
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			else
			{
				fieldBuilder.Append( fS );
			}
			if(this.certificationEndDate != null)
			{
				fieldBuilder.Append(fS);
				fieldBuilder.Append( this.certificationEndDate.ToString(encodingChars, false) );
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			else
			{
				fieldBuilder.Append( fS );
			}
			if(this.days != null)
			{
				fieldBuilder.Append(fS);
				fieldBuilder.Append( this.days.ToString(encodingChars, false) );
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			else
			{
				fieldBuilder.Append( fS );
			}
			if(this.nonConcurCodeDescription != null)
			{
				fieldBuilder.Append(fS);
				fieldBuilder.Append( this.nonConcurCodeDescription.ToString(encodingChars, false) );
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			else
			{
				fieldBuilder.Append( fS );
			}
			if(this.nonConcurEffectiveDateTime != null)
			{
				fieldBuilder.Append(fS);
				fieldBuilder.Append( this.nonConcurEffectiveDateTime.ToString(encodingChars, false) );
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			else
			{
				fieldBuilder.Append( fS );
			}
			// Physician Reviewer is position 14 of 25. Every field's position comes only from the
			// count of separators written before it, so reordering blocks would shift every later
			// field.
			if (this.physicianReviewer != null && this.physicianReviewer.Count() != 0 )
			{
				fieldBuilder.Append( fS );
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
				foreach(XCN_DataType item in this.physicianReviewer)
				{
					if( fieldBuilder.Length != 0 )
						fieldBuilder.Append( encodingChars[REPETITION_SEPERATOR] );
					fieldBuilder.Append( item.ToString(encodingChars, false) );
				}
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			else
			{
				fieldBuilder.Append( fS );
			}
			// Parser builds certificationContact from the whole field without splitting on
			// repetitions, and it is written back here as one value.
			if(this.certificationContact != null)
			{
				fieldBuilder.Append(fS);
				fieldBuilder.Append( this.certificationContact.ToString(encodingChars, false) );
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			else
			{
				fieldBuilder.Append( fS );
			}
			if (this.certificationContactPhoneNumber != null && this.certificationContactPhoneNumber.Count() != 0 )
			{
				fieldBuilder.Append( fS );
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
				// Each element must be non-null, because item.ToString is called on every entry of
				// the array without a check.
				foreach(XTN_DataType item in this.certificationContactPhoneNumber)
				{
					if( fieldBuilder.Length != 0 )
						fieldBuilder.Append( encodingChars[REPETITION_SEPERATOR] );
					fieldBuilder.Append( item.ToString(encodingChars, false) );
				}
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			else
			{
				fieldBuilder.Append( fS );
			}
			if(this.appealReason != null)
			{
				fieldBuilder.Append(fS);
				fieldBuilder.Append( this.appealReason.ToString(encodingChars, false) );
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			else
			{
				fieldBuilder.Append( fS );
			}
			if(this.certificationAgency != null)
			{
				fieldBuilder.Append(fS);
				fieldBuilder.Append( this.certificationAgency.ToString(encodingChars, false) );
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			else
			{
				fieldBuilder.Append( fS );
			}
			if (this.certificationAgencyPhoneNumber != null && this.certificationAgencyPhoneNumber.Count() != 0 )
			{
				fieldBuilder.Append( fS );
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
				foreach(XTN_DataType item in this.certificationAgencyPhoneNumber)
				{
					if( fieldBuilder.Length != 0 )
						fieldBuilder.Append( encodingChars[REPETITION_SEPERATOR] );
					fieldBuilder.Append( item.ToString(encodingChars, false) );
				}
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			else
			{
				fieldBuilder.Append( fS );
			}
			// Matches index 19 in Parser, where the field is split into ICD_DataType repetitions;
			// the two methods must stay in step.
			if (this.preCertificationRequirement != null && this.preCertificationRequirement.Count() != 0 )
			{
				fieldBuilder.Append( fS );
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
				foreach(ICD_DataType item in this.preCertificationRequirement)
				{
					if( fieldBuilder.Length != 0 )
						fieldBuilder.Append( encodingChars[REPETITION_SEPERATOR] );
					fieldBuilder.Append( item.ToString(encodingChars, false) );
				}
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			else
			{
				fieldBuilder.Append( fS );
			}
			if(this.caseManager != null)
			{
				fieldBuilder.Append(fS);
				fieldBuilder.Append( this.caseManager.ToString(encodingChars, false) );
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			else
			{
				fieldBuilder.Append( fS );
			}
			// If fields 15 through 21 are all absent while an earlier field had a value, seven
			// separators are held when this block runs. A value here writes eight in all, the last
			// being its own.
			if(this.secondOpinionDate != null)
			{
				fieldBuilder.Append(fS);
				fieldBuilder.Append( this.secondOpinionDate.ToString(encodingChars, false) );
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			else
			{
				fieldBuilder.Append( fS );
			}
			if(this.secondOpinionStatus != null)
			{
				fieldBuilder.Append(fS);
				fieldBuilder.Append( this.secondOpinionStatus.ToString(encodingChars, false) );
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			else
			{
				fieldBuilder.Append( fS );
			}
			if (this.secondOpinionDocumentationReceived != null && this.secondOpinionDocumentationReceived.Count() != 0 )
			{
				fieldBuilder.Append( fS );
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
				// Elements are CWE_DataType, built at index 23 in Parser.
				foreach(CWE_DataType item in this.secondOpinionDocumentationReceived)
				{
					if( fieldBuilder.Length != 0 )
						fieldBuilder.Append( encodingChars[REPETITION_SEPERATOR] );
					fieldBuilder.Append( item.ToString(encodingChars, false) );
				}
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			else
			{
				fieldBuilder.Append( fS );
			}
			// The last two fields both repeat; when both are empty, their held separators are the
			// trailing ones that the return discards.
			if (this.secondOpinionPhysician != null && this.secondOpinionPhysician.Count() != 0 )
			{
				fieldBuilder.Append( fS );
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
				foreach(XCN_DataType item in this.secondOpinionPhysician)
				{
					if( fieldBuilder.Length != 0 )
						fieldBuilder.Append( encodingChars[REPETITION_SEPERATOR] );
					fieldBuilder.Append( item.ToString(encodingChars, false) );
				}
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			else
			{
				// This separator is held but never flushed, since no field follows.
				fieldBuilder.Append( fS );
			}
			// Only separators up to the last field with a value reach builder. An instance with
			// only Days set returns "IN3", eleven field separators and the Days text: one from the
			// header, nine held for fields 2 to 10, and one of its own.
			return builder.ToString();
		}
		#endregion
	}
}
