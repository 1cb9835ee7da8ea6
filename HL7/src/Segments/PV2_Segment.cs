using HL7.DataTypes;
using System.Text;
using System.Linq;
using System.Collections.Generic;

namespace HL7.Segments
{
	/// <summary>
	/// Holds the PV2 segment as one typed property per field, PV2.1 to PV2.50. Repeating fields are
	/// arrays and all others are single values. A null property means the field is absent, and it
	/// is written as an empty slot or left out at the end.
	/// </summary>
	public class PV2_Segment : Segment
	{
		private PL_DataType priorPendingLocationField;
		private CWE_DataType accommodationCodeField;
		private CWE_DataType admitReasonField;
		private CWE_DataType transferReasonField;
		private ST_DataType[] patientValuablesField;
		private ST_DataType patientValuablesLocationField;
		private CWE_DataType[] visitUserCodeField;
		private DTM_DataType expectedAdmitDateTimeField;
		private DTM_DataType expectedDischargeDateTimeField;
		private NM_DataType estimatedLengthOfInpatientStayField;
		private NM_DataType actualLengthOfInpatientStayField;
		private ST_DataType visitDescriptionField;
		private XCN_DataType[] referralSourceCodeField;
		private DT_DataType previousServiceDateField;
		private ID_DataType employmentIllnessRelatedIndicatorField;
		private CWE_DataType purgeStatusCodeField;
		private DT_DataType purgeStatusDateField;
		private CWE_DataType specialProgramCodeField;
		private ID_DataType retentionIndicatorField;
		private NM_DataType expectedNumberOfInsurancePlansField;
		private CWE_DataType visitPublicityCodeField;
		private ID_DataType visitProtectionIndicatorField;
		private XON_DataType[] clinicOrganizationNameField;
		private CWE_DataType patientStatusCodeField;
		private CWE_DataType visitPriorityCodeField;
		private DT_DataType previousTreatmentDateField;
		private CWE_DataType expectedDischargeDispositionField;
		private DT_DataType signatureOnFileDateField;
		private DT_DataType firstSimilarIllnessDateField;
		private CWE_DataType patientChargeAdjustmentCodeField;
		private CWE_DataType recurringServiceCodeField;
		private ID_DataType billingMediaCodeField;
		private DTM_DataType expectedSurgeryDateAndTimeField;
		private ID_DataType militaryPartnershipCodeField;
		private ID_DataType militaryNonAvailabilityCodeField;
		private ID_DataType newbornBabyIndicatorField;
		private ID_DataType babyDetainedIndicatorField;
		private CWE_DataType modeOfArrivalCodeField;
		private CWE_DataType[] recreationalDrugUseCodeField;
		private CWE_DataType admissionLevelOfCareCodeField;
		private CWE_DataType[] precautionCodeField;
		private CWE_DataType patientConditionCodeField;
		private CWE_DataType livingWillCodeField;
		private CWE_DataType organDonorCodeField;
		private CWE_DataType[] advanceDirectiveCodeField;
		private DT_DataType patientStatusEffectiveDateField;
		private DTM_DataType expectedLoaReturnDateTimeField;
		private DTM_DataType expectedPreAdmissionTestingDateTimeField;
		private CWE_DataType[] notifyClergyCodeField;
		private DT_DataType advanceDirectiveLastVerifiedDateField;
		/// <summary> 
        /// Gets or sets the value of the "Prior Pending Location" field.
        /// This Message Element is identified as PV2.1 Prior Pending Location
        /// </summary>
		public PL_DataType priorPendingLocation
		{
			get { return this.priorPendingLocationField; }
			set { this.priorPendingLocationField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Accommodation Code" field.
        /// This Message Element is identified as PV2.2 Accommodation Code
        /// </summary>
		public CWE_DataType accommodationCode
		{
			get { return this.accommodationCodeField; }
			set { this.accommodationCodeField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Admit Reason" field.
        /// This Message Element is identified as PV2.3 Admit Reason
        /// </summary>
		public CWE_DataType admitReason
		{
			get { return this.admitReasonField; }
			set { this.admitReasonField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Transfer Reason" field.
        /// This Message Element is identified as PV2.4 Transfer Reason
        /// </summary>
		public CWE_DataType transferReason
		{
			get { return this.transferReasonField; }
			set { this.transferReasonField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Patient Valuables" field.
        /// This Message Element is identified as PV2.5 Patient Valuables
        /// </summary>
		public ST_DataType[] patientValuables
		{
			get { return this.patientValuablesField; }
			set { this.patientValuablesField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Patient Valuables Location" field.
        /// This Message Element is identified as PV2.6 Patient Valuables Location
        /// </summary>
		public ST_DataType patientValuablesLocation
		{
			get { return this.patientValuablesLocationField; }
			set { this.patientValuablesLocationField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Visit User Code" field.
        /// This Message Element is identified as PV2.7 Visit User Code
        /// </summary>
		public CWE_DataType[] visitUserCode
		{
			get { return this.visitUserCodeField; }
			set { this.visitUserCodeField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Expected Admit Date/Time" field.
        /// This Message Element is identified as PV2.8 Expected Admit Date/Time
        /// </summary>
		public DTM_DataType expectedAdmitDateTime
		{
			get { return this.expectedAdmitDateTimeField; }
			set { this.expectedAdmitDateTimeField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Expected Discharge Date/Time" field.
        /// This Message Element is identified as PV2.9 Expected Discharge Date/Time
        /// </summary>
		public DTM_DataType expectedDischargeDateTime
		{
			get { return this.expectedDischargeDateTimeField; }
			set { this.expectedDischargeDateTimeField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Estimated Length Of Inpatient Stay" field.
        /// This Message Element is identified as PV2.10 Estimated Length Of Inpatient Stay
        /// </summary>
		public NM_DataType estimatedLengthOfInpatientStay
		{
			get { return this.estimatedLengthOfInpatientStayField; }
			set { this.estimatedLengthOfInpatientStayField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Actual Length Of Inpatient Stay" field.
        /// This Message Element is identified as PV2.11 Actual Length Of Inpatient Stay
        /// </summary>
		public NM_DataType actualLengthOfInpatientStay
		{
			get { return this.actualLengthOfInpatientStayField; }
			set { this.actualLengthOfInpatientStayField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Visit Description" field.
        /// This Message Element is identified as PV2.12 Visit Description
        /// </summary>
		public ST_DataType visitDescription
		{
			get { return this.visitDescriptionField; }
			set { this.visitDescriptionField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Referral Source Code" field.
        /// This Message Element is identified as PV2.13 Referral Source Code
        /// </summary>
		public XCN_DataType[] referralSourceCode
		{
			get { return this.referralSourceCodeField; }
			set { this.referralSourceCodeField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Previous Service Date" field.
        /// This Message Element is identified as PV2.14 Previous Service Date
        /// </summary>
		public DT_DataType previousServiceDate
		{
			get { return this.previousServiceDateField; }
			set { this.previousServiceDateField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Employment Illness Related Indicator" field.
        /// This Message Element is identified as PV2.15 Employment Illness Related Indicator
        /// </summary>
		public ID_DataType employmentIllnessRelatedIndicator
		{
			get { return this.employmentIllnessRelatedIndicatorField; }
			set { this.employmentIllnessRelatedIndicatorField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Purge Status Code" field.
        /// This Message Element is identified as PV2.16 Purge Status Code
        /// </summary>
		public CWE_DataType purgeStatusCode
		{
			get { return this.purgeStatusCodeField; }
			set { this.purgeStatusCodeField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Purge Status Date" field.
        /// This Message Element is identified as PV2.17 Purge Status Date
        /// </summary>
		public DT_DataType purgeStatusDate
		{
			get { return this.purgeStatusDateField; }
			set { this.purgeStatusDateField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Special Program Code" field.
        /// This Message Element is identified as PV2.18 Special Program Code
        /// </summary>
		public CWE_DataType specialProgramCode
		{
			get { return this.specialProgramCodeField; }
			set { this.specialProgramCodeField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Retention Indicator" field.
        /// This Message Element is identified as PV2.19 Retention Indicator
        /// </summary>
		public ID_DataType retentionIndicator
		{
			get { return this.retentionIndicatorField; }
			set { this.retentionIndicatorField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Expected Number Of Insurance Plans" field.
        /// This Message Element is identified as PV2.20 Expected Number Of Insurance Plans
        /// </summary>
		public NM_DataType expectedNumberOfInsurancePlans
		{
			get { return this.expectedNumberOfInsurancePlansField; }
			set { this.expectedNumberOfInsurancePlansField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Visit Publicity Code" field.
        /// This Message Element is identified as PV2.21 Visit Publicity Code
        /// </summary>
		public CWE_DataType visitPublicityCode
		{
			get { return this.visitPublicityCodeField; }
			set { this.visitPublicityCodeField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Visit Protection Indicator" field.
        /// This Message Element is identified as PV2.22 Visit Protection Indicator
        /// </summary>
		public ID_DataType visitProtectionIndicator
		{
			get { return this.visitProtectionIndicatorField; }
			set { this.visitProtectionIndicatorField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Clinic Organization Name" field.
        /// This Message Element is identified as PV2.23 Clinic Organization Name
        /// </summary>
		public XON_DataType[] clinicOrganizationName
		{
			get { return this.clinicOrganizationNameField; }
			set { this.clinicOrganizationNameField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Patient Status Code" field.
        /// This Message Element is identified as PV2.24 Patient Status Code
        /// </summary>
		public CWE_DataType patientStatusCode
		{
			get { return this.patientStatusCodeField; }
			set { this.patientStatusCodeField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Visit Priority Code" field.
        /// This Message Element is identified as PV2.25 Visit Priority Code
        /// </summary>
		public CWE_DataType visitPriorityCode
		{
			get { return this.visitPriorityCodeField; }
			set { this.visitPriorityCodeField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Previous Treatment Date" field.
        /// This Message Element is identified as PV2.26 Previous Treatment Date
        /// </summary>
		public DT_DataType previousTreatmentDate
		{
			get { return this.previousTreatmentDateField; }
			set { this.previousTreatmentDateField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Expected Discharge Disposition" field.
        /// This Message Element is identified as PV2.27 Expected Discharge Disposition
        /// </summary>
		public CWE_DataType expectedDischargeDisposition
		{
			get { return this.expectedDischargeDispositionField; }
			set { this.expectedDischargeDispositionField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Signature On File Date" field.
        /// This Message Element is identified as PV2.28 Signature On File Date
        /// </summary>
		public DT_DataType signatureOnFileDate
		{
			get { return this.signatureOnFileDateField; }
			set { this.signatureOnFileDateField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "First Similar Illness Date" field.
        /// This Message Element is identified as PV2.29 First Similar Illness Date
        /// </summary>
		public DT_DataType firstSimilarIllnessDate
		{
			get { return this.firstSimilarIllnessDateField; }
			set { this.firstSimilarIllnessDateField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Patient Charge Adjustment Code" field.
        /// This Message Element is identified as PV2.30 Patient Charge Adjustment Code
        /// </summary>
		public CWE_DataType patientChargeAdjustmentCode
		{
			get { return this.patientChargeAdjustmentCodeField; }
			set { this.patientChargeAdjustmentCodeField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Recurring Service Code" field.
        /// This Message Element is identified as PV2.31 Recurring Service Code
        /// </summary>
		public CWE_DataType recurringServiceCode
		{
			get { return this.recurringServiceCodeField; }
			set { this.recurringServiceCodeField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Billing Media Code" field.
        /// This Message Element is identified as PV2.32 Billing Media Code
        /// </summary>
		public ID_DataType billingMediaCode
		{
			get { return this.billingMediaCodeField; }
			set { this.billingMediaCodeField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Expected Surgery Date and Time" field.
        /// This Message Element is identified as PV2.33 Expected Surgery Date and Time
        /// </summary>
		public DTM_DataType expectedSurgeryDateAndTime
		{
			get { return this.expectedSurgeryDateAndTimeField; }
			set { this.expectedSurgeryDateAndTimeField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Military Partnership Code" field.
        /// This Message Element is identified as PV2.34 Military Partnership Code
        /// </summary>
		public ID_DataType militaryPartnershipCode
		{
			get { return this.militaryPartnershipCodeField; }
			set { this.militaryPartnershipCodeField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Military Non-Availability Code" field.
        /// This Message Element is identified as PV2.35 Military Non-Availability Code
        /// </summary>
		public ID_DataType militaryNonAvailabilityCode
		{
			get { return this.militaryNonAvailabilityCodeField; }
			set { this.militaryNonAvailabilityCodeField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Newborn Baby Indicator" field.
        /// This Message Element is identified as PV2.36 Newborn Baby Indicator
        /// </summary>
		public ID_DataType newbornBabyIndicator
		{
			get { return this.newbornBabyIndicatorField; }
			set { this.newbornBabyIndicatorField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Baby Detained Indicator" field.
        /// This Message Element is identified as PV2.37 Baby Detained Indicator
        /// </summary>
		public ID_DataType babyDetainedIndicator
		{
			get { return this.babyDetainedIndicatorField; }
			set { this.babyDetainedIndicatorField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Mode Of Arrival Code" field.
        /// This Message Element is identified as PV2.38 Mode Of Arrival Code
        /// </summary>
		public CWE_DataType modeOfArrivalCode
		{
			get { return this.modeOfArrivalCodeField; }
			set { this.modeOfArrivalCodeField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Recreational Drug Use Code" field.
        /// This Message Element is identified as PV2.39 Recreational Drug Use Code
        /// </summary>
		public CWE_DataType[] recreationalDrugUseCode
		{
			get { return this.recreationalDrugUseCodeField; }
			set { this.recreationalDrugUseCodeField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Admission Level Of Care Code" field.
        /// This Message Element is identified as PV2.40 Admission Level Of Care Code
        /// </summary>
		public CWE_DataType admissionLevelOfCareCode
		{
			get { return this.admissionLevelOfCareCodeField; }
			set { this.admissionLevelOfCareCodeField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Precaution Code" field.
        /// This Message Element is identified as PV2.41 Precaution Code
        /// </summary>
		public CWE_DataType[] precautionCode
		{
			get { return this.precautionCodeField; }
			set { this.precautionCodeField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Patient Condition Code" field.
        /// This Message Element is identified as PV2.42 Patient Condition Code
        /// </summary>
		public CWE_DataType patientConditionCode
		{
			get { return this.patientConditionCodeField; }
			set { this.patientConditionCodeField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Living Will Code" field.
        /// This Message Element is identified as PV2.43 Living Will Code
        /// </summary>
		public CWE_DataType livingWillCode
		{
			get { return this.livingWillCodeField; }
			set { this.livingWillCodeField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Organ Donor Code" field.
        /// This Message Element is identified as PV2.44 Organ Donor Code
        /// </summary>
		public CWE_DataType organDonorCode
		{
			get { return this.organDonorCodeField; }
			set { this.organDonorCodeField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Advance Directive Code" field.
        /// This Message Element is identified as PV2.45 Advance Directive Code
        /// </summary>
		public CWE_DataType[] advanceDirectiveCode
		{
			get { return this.advanceDirectiveCodeField; }
			set { this.advanceDirectiveCodeField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Patient Status Effective Date" field.
        /// This Message Element is identified as PV2.46 Patient Status Effective Date
        /// </summary>
		public DT_DataType patientStatusEffectiveDate
		{
			get { return this.patientStatusEffectiveDateField; }
			set { this.patientStatusEffectiveDateField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Expected LOA Return Date/Time" field.
        /// This Message Element is identified as PV2.47 Expected LOA Return Date/Time
        /// </summary>
		public DTM_DataType expectedLoaReturnDateTime
		{
			get { return this.expectedLoaReturnDateTimeField; }
			set { this.expectedLoaReturnDateTimeField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Expected Pre-admission Testing Date/Time" field.
        /// This Message Element is identified as PV2.48 Expected Pre-admission Testing Date/Time
        /// </summary>
		public DTM_DataType expectedPreAdmissionTestingDateTime
		{
			get { return this.expectedPreAdmissionTestingDateTimeField; }
			set { this.expectedPreAdmissionTestingDateTimeField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Notify Clergy Code" field.
        /// This Message Element is identified as PV2.49 Notify Clergy Code
        /// </summary>
		public CWE_DataType[] notifyClergyCode
		{
			get { return this.notifyClergyCodeField; }
			set { this.notifyClergyCodeField = value; }
		}
		/// <summary> 
        /// Gets or sets the value of the "Advance Directive Last Verified Date" field.
        /// This Message Element is identified as PV2.50 Advance Directive Last Verified Date
        /// </summary>
		public DT_DataType advanceDirectiveLastVerifiedDate
		{
			get { return this.advanceDirectiveLastVerifiedDateField; }
			set { this.advanceDirectiveLastVerifiedDateField = value; }
		}
		/// <summary>
		/// Initializes a new instance of the PV2_Segment class.
		/// </summary>
		public PV2_Segment()
			: base()
		{
		}
		/// <summary>
		/// Initializes a new instance of the PV2_Segment class.
		/// The value is constructed based on the given string.
		/// </summary>
		///  <param name="str">The string value of the row which indicates the PV2 object.</param>
		public PV2_Segment(string str)
			: this(str, '|', new[]{'^', '~', '\\', '&'})
		{
		}
		/// <summary>
		/// Initializes a new instance of the PV2_Segment class.
		/// The value is constructed based on the given string.
		/// </summary>
		///  <param name="str">The string value of the row which indicates the PV2 object.</param>
		public PV2_Segment(string str, char fieldSeperator, char[] encodingChars)
			: base()
		{
			// Parsing goes through the base class's SegmentParser, which is expected to call the
			// Parser override below with the same separators.
			this.SegmentParser(str, fieldSeperator, encodingChars);
		}
		/// <summary>
		/// Sets the values of the fields of this object.
		/// </summary>
		///  <param name="str">The string value of the HL7 message.</param>
		protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
		{
			// Repeating fields are gathered in lists and copied to the array properties after the
			// loop. Each list gets one entry per repetition here, because each field's text is
			// split on the repetition character. The array properties are therefore never null
			// after parsing; a field that is absent or empty gives an empty array.
			var patientValuablesList = new List<ST_DataType>();
			var visitUserCodeList = new List<CWE_DataType>();
			var referralSourceCodeList = new List<XCN_DataType>();
			var clinicOrganizationNameList = new List<XON_DataType>();
			var recreationalDrugUseCodeList = new List<CWE_DataType>();
			var precautionCodeList = new List<CWE_DataType>();
			var advanceDirectiveCodeList = new List<CWE_DataType>();
			var notifyClergyCodeList = new List<CWE_DataType>();
			// strArr starts at PV2.1 because the segment name is removed first. So index i holds
			// field PV2.(i+1). Changing this offset would shift every field by one.
			string[] strArr = this.RemoveSegHeadAndSplit(str, fieldSeperator);
			for (int i = 0; i < strArr.Length; i++)
			{
				string fieldValue = strArr[i];
				// Empty fields are skipped, so their properties keep whatever value they had
				// before. A fresh instance leaves them null, and the writer then emits them as
				// empty slots. Indices above 49 match no branch and are dropped.
				if (fieldValue != "")
				{
					if (i == 0)
						this.priorPendingLocation = new PL_DataType(fieldValue, encodingChars, false);
					else if (i == 1)
						this.accommodationCode = new CWE_DataType(fieldValue, encodingChars, false);
					else if (i == 2)
						this.admitReason = new CWE_DataType(fieldValue, encodingChars, false);
					else if (i == 3)
						this.transferReason = new CWE_DataType(fieldValue, encodingChars, false);
					else if (i == 4)
						foreach (string rep in fieldValue.Split(encodingChars[REPETITION_SEPERATOR]))
							patientValuablesList.Add(new ST_DataType(rep, encodingChars, false));
					else if (i == 5)
						this.patientValuablesLocation = new ST_DataType(fieldValue, encodingChars, false);
					else if (i == 6)
						foreach (string rep in fieldValue.Split(encodingChars[REPETITION_SEPERATOR]))
							visitUserCodeList.Add(new CWE_DataType(rep, encodingChars, false));
					else if (i == 7)
						this.expectedAdmitDateTime = new DTM_DataType(fieldValue, encodingChars, false);
					else if (i == 8)
						this.expectedDischargeDateTime = new DTM_DataType(fieldValue, encodingChars, false);
					else if (i == 9)
						this.estimatedLengthOfInpatientStay = new NM_DataType(fieldValue, encodingChars, false);
					else if (i == 10)
						this.actualLengthOfInpatientStay = new NM_DataType(fieldValue, encodingChars, false);
					else if (i == 11)
						this.visitDescription = new ST_DataType(fieldValue, encodingChars, false);
					else if (i == 12)
						foreach (string rep in fieldValue.Split(encodingChars[REPETITION_SEPERATOR]))
							referralSourceCodeList.Add(new XCN_DataType(rep, encodingChars, false));
					else if (i == 13)
						this.previousServiceDate = new DT_DataType(fieldValue, encodingChars, false);
					else if (i == 14)
						this.employmentIllnessRelatedIndicator = new ID_DataType(fieldValue, encodingChars, false);
					else if (i == 15)
						this.purgeStatusCode = new CWE_DataType(fieldValue, encodingChars, false);
					else if (i == 16)
						this.purgeStatusDate = new DT_DataType(fieldValue, encodingChars, false);
					else if (i == 17)
						this.specialProgramCode = new CWE_DataType(fieldValue, encodingChars, false);
					else if (i == 18)
						this.retentionIndicator = new ID_DataType(fieldValue, encodingChars, false);
					else if (i == 19)
						this.expectedNumberOfInsurancePlans = new NM_DataType(fieldValue, encodingChars, false);
					else if (i == 20)
						this.visitPublicityCode = new CWE_DataType(fieldValue, encodingChars, false);
					else if (i == 21)
						this.visitProtectionIndicator = new ID_DataType(fieldValue, encodingChars, false);
					else if (i == 22)
						foreach (string rep in fieldValue.Split(encodingChars[REPETITION_SEPERATOR]))
							clinicOrganizationNameList.Add(new XON_DataType(rep, encodingChars, false));
					else if (i == 23)
						this.patientStatusCode = new CWE_DataType(fieldValue, encodingChars, false);
					else if (i == 24)
						this.visitPriorityCode = new CWE_DataType(fieldValue, encodingChars, false);
					else if (i == 25)
						this.previousTreatmentDate = new DT_DataType(fieldValue, encodingChars, false);
					else if (i == 26)
						this.expectedDischargeDisposition = new CWE_DataType(fieldValue, encodingChars, false);
					else if (i == 27)
						this.signatureOnFileDate = new DT_DataType(fieldValue, encodingChars, false);
					else if (i == 28)
						this.firstSimilarIllnessDate = new DT_DataType(fieldValue, encodingChars, false);
					else if (i == 29)
						this.patientChargeAdjustmentCode = new CWE_DataType(fieldValue, encodingChars, false);
					else if (i == 30)
						this.recurringServiceCode = new CWE_DataType(fieldValue, encodingChars, false);
					else if (i == 31)
						this.billingMediaCode = new ID_DataType(fieldValue, encodingChars, false);
					else if (i == 32)
						this.expectedSurgeryDateAndTime = new DTM_DataType(fieldValue, encodingChars, false);
					else if (i == 33)
						this.militaryPartnershipCode = new ID_DataType(fieldValue, encodingChars, false);
					else if (i == 34)
						this.militaryNonAvailabilityCode = new ID_DataType(fieldValue, encodingChars, false);
					else if (i == 35)
						this.newbornBabyIndicator = new ID_DataType(fieldValue, encodingChars, false);
					else if (i == 36)
						this.babyDetainedIndicator = new ID_DataType(fieldValue, encodingChars, false);
					else if (i == 37)
						this.modeOfArrivalCode = new CWE_DataType(fieldValue, encodingChars, false);
					else if (i == 38)
						foreach (string rep in fieldValue.Split(encodingChars[REPETITION_SEPERATOR]))
							recreationalDrugUseCodeList.Add(new CWE_DataType(rep, encodingChars, false));
					else if (i == 39)
						this.admissionLevelOfCareCode = new CWE_DataType(fieldValue, encodingChars, false);
					else if (i == 40)
						foreach (string rep in fieldValue.Split(encodingChars[REPETITION_SEPERATOR]))
							precautionCodeList.Add(new CWE_DataType(rep, encodingChars, false));
					else if (i == 41)
						this.patientConditionCode = new CWE_DataType(fieldValue, encodingChars, false);
					else if (i == 42)
						this.livingWillCode = new CWE_DataType(fieldValue, encodingChars, false);
					else if (i == 43)
						this.organDonorCode = new CWE_DataType(fieldValue, encodingChars, false);
					else if (i == 44)
						foreach (string rep in fieldValue.Split(encodingChars[REPETITION_SEPERATOR]))
							advanceDirectiveCodeList.Add(new CWE_DataType(rep, encodingChars, false));
					else if (i == 45)
						this.patientStatusEffectiveDate = new DT_DataType(fieldValue, encodingChars, false);
					else if (i == 46)
						this.expectedLoaReturnDateTime = new DTM_DataType(fieldValue, encodingChars, false);
					else if (i == 47)
						this.expectedPreAdmissionTestingDateTime = new DTM_DataType(fieldValue, encodingChars, false);
					else if (i == 48)
						foreach (string rep in fieldValue.Split(encodingChars[REPETITION_SEPERATOR]))
							notifyClergyCodeList.Add(new CWE_DataType(rep, encodingChars, false));
					else if (i == 49)
						this.advanceDirectiveLastVerifiedDate = new DT_DataType(fieldValue, encodingChars, false);
				}
			}
			// These assignments overwrite any arrays set before parsing, even when the field was
			// empty in the text.
			this.patientValuables = patientValuablesList.ToArray();
			this.visitUserCode = visitUserCodeList.ToArray();
			this.referralSourceCode = referralSourceCodeList.ToArray();
			this.clinicOrganizationName = clinicOrganizationNameList.ToArray();
			this.recreationalDrugUseCode = recreationalDrugUseCodeList.ToArray();
			this.precautionCode = precautionCodeList.ToArray();
			this.advanceDirectiveCode = advanceDirectiveCodeList.ToArray();
			this.notifyClergyCode = notifyClergyCodeList.ToArray();
		}
		/// <summary>
		/// Returns a string who contains the types and the values of the fields of this object.
		/// </summary>
		protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
		{
			var result = new StringBuilder();
			var fieldString = new StringBuilder();
			var fsep = fieldSeperator;
			result.Append("PV2").Append(fsep);
			// Rebuilding works with a pending-separator buffer. An absent field adds only its
			// separator to fieldString, and nothing goes into result. The next present field
			// flushes that buffer along with its own separator. Trailing absent fields are never
			// flushed, so the line ends at the last present field. For example, if only PV2.1 and
			// PV2.3 are set, the output is "PV2|" + PV2.1 + "||" + PV2.3, with no separators after
			// it.
			if (this.priorPendingLocation != null)
			{
				// PV2.1 has no leading separator of its own because the header above already ended
				// with one. If PV2.1 is absent, nothing is buffered, and PV2.2 still supplies the
				// single separator that comes before it.
				fieldString.Append((this.priorPendingLocation).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			if (this.accommodationCode != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.accommodationCode).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.admitReason != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.admitReason).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.transferReason != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.transferReason).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			// An empty array is treated like null, so a field with no repetitions becomes an empty
			// slot or is trimmed at the end. This is also why parsing can always assign arrays,
			// even empty ones, without adding output.
			if (this.patientValuables != null && this.patientValuables.Count() > 0)
			{
				// The pending separators and this field's separator go to result before the loop.
				// This leaves fieldString empty, so the Length check inside the loop adds a
				// repetition mark only between items and never before the first.
				fieldString.Append(fsep);
				result.Append(fieldString);
				fieldString = new StringBuilder();
				foreach (ST_DataType item in this.patientValuables)
				{
					// encodingChars[REPETITION_SEPERATOR] is the repetition separator. With the default set it is
					// '~', so two items A and B are written as "A~B".
					if (fieldString.Length != 0)
						fieldString.Append(encodingChars[REPETITION_SEPERATOR]);
					fieldString.Append((item).ToString(encodingChars, false));
				}
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.patientValuablesLocation != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.patientValuablesLocation).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.visitUserCode != null && this.visitUserCode.Count() > 0)
			{
				fieldString.Append(fsep);
				result.Append(fieldString);
				fieldString = new StringBuilder();
				foreach (CWE_DataType item in this.visitUserCode)
				{
					if (fieldString.Length != 0)
						fieldString.Append(encodingChars[REPETITION_SEPERATOR]);
					fieldString.Append((item).ToString(encodingChars, false));
				}
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.expectedAdmitDateTime != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.expectedAdmitDateTime).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.expectedDischargeDateTime != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.expectedDischargeDateTime).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.estimatedLengthOfInpatientStay != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.estimatedLengthOfInpatientStay).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.actualLengthOfInpatientStay != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.actualLengthOfInpatientStay).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.visitDescription != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.visitDescription).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.referralSourceCode != null && this.referralSourceCode.Count() > 0)
			{
				fieldString.Append(fsep);
				result.Append(fieldString);
				fieldString = new StringBuilder();
				foreach (XCN_DataType item in this.referralSourceCode)
				{
					if (fieldString.Length != 0)
						fieldString.Append(encodingChars[REPETITION_SEPERATOR]);
					fieldString.Append((item).ToString(encodingChars, false));
				}
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.previousServiceDate != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.previousServiceDate).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.employmentIllnessRelatedIndicator != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.employmentIllnessRelatedIndicator).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.purgeStatusCode != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.purgeStatusCode).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.purgeStatusDate != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.purgeStatusDate).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.specialProgramCode != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.specialProgramCode).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.retentionIndicator != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.retentionIndicator).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.expectedNumberOfInsurancePlans != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.expectedNumberOfInsurancePlans).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.visitPublicityCode != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.visitPublicityCode).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.visitProtectionIndicator != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.visitProtectionIndicator).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.clinicOrganizationName != null && this.clinicOrganizationName.Count() > 0)
			{
				fieldString.Append(fsep);
				result.Append(fieldString);
				fieldString = new StringBuilder();
				foreach (XON_DataType item in this.clinicOrganizationName)
				{
					if (fieldString.Length != 0)
						fieldString.Append(encodingChars[REPETITION_SEPERATOR]);
					fieldString.Append((item).ToString(encodingChars, false));
				}
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.patientStatusCode != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.patientStatusCode).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.visitPriorityCode != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.visitPriorityCode).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.previousTreatmentDate != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.previousTreatmentDate).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.expectedDischargeDisposition != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.expectedDischargeDisposition).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.signatureOnFileDate != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.signatureOnFileDate).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.firstSimilarIllnessDate != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.firstSimilarIllnessDate).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.patientChargeAdjustmentCode != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.patientChargeAdjustmentCode).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.recurringServiceCode != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.recurringServiceCode).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.billingMediaCode != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.billingMediaCode).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.expectedSurgeryDateAndTime != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.expectedSurgeryDateAndTime).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.militaryPartnershipCode != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.militaryPartnershipCode).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.militaryNonAvailabilityCode != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.militaryNonAvailabilityCode).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.newbornBabyIndicator != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.newbornBabyIndicator).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.babyDetainedIndicator != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.babyDetainedIndicator).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.modeOfArrivalCode != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.modeOfArrivalCode).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.recreationalDrugUseCode != null && this.recreationalDrugUseCode.Count() > 0)
			{
				fieldString.Append(fsep);
				result.Append(fieldString);
				fieldString = new StringBuilder();
				foreach (CWE_DataType item in this.recreationalDrugUseCode)
				{
					if (fieldString.Length != 0)
						fieldString.Append(encodingChars[REPETITION_SEPERATOR]);
					fieldString.Append((item).ToString(encodingChars, false));
				}
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.admissionLevelOfCareCode != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.admissionLevelOfCareCode).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.precautionCode != null && this.precautionCode.Count() > 0)
			{
				fieldString.Append(fsep);
				result.Append(fieldString);
				fieldString = new StringBuilder();
				foreach (CWE_DataType item in this.precautionCode)
				{
					if (fieldString.Length != 0)
						fieldString.Append(encodingChars[REPETITION_SEPERATOR]);
					fieldString.Append((item).ToString(encodingChars, false));
				}
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.patientConditionCode != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.patientConditionCode).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.livingWillCode != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.livingWillCode).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.organDonorCode != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.organDonorCode).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.advanceDirectiveCode != null && this.advanceDirectiveCode.Count() > 0)
			{
				fieldString.Append(fsep);
				result.Append(fieldString);
				fieldString = new StringBuilder();
				foreach (CWE_DataType item in this.advanceDirectiveCode)
				{
					if (fieldString.Length != 0)
						fieldString.Append(encodingChars[REPETITION_SEPERATOR]);
					fieldString.Append((item).ToString(encodingChars, false));
				}
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.patientStatusEffectiveDate != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.patientStatusEffectiveDate).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.expectedLoaReturnDateTime != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.expectedLoaReturnDateTime).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.expectedPreAdmissionTestingDateTime != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.expectedPreAdmissionTestingDateTime).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.notifyClergyCode != null && this.notifyClergyCode.Count() > 0)
			{
				fieldString.Append(fsep);
				result.Append(fieldString);
				fieldString = new StringBuilder();
				foreach (CWE_DataType item in this.notifyClergyCode)
				{
					if (fieldString.Length != 0)
						fieldString.Append(encodingChars[REPETITION_SEPERATOR]);
					fieldString.Append((item).ToString(encodingChars, false));
				}
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			if (this.advanceDirectiveLastVerifiedDate != null)
			{
				fieldString.Append(fsep);
				fieldString.Append((this.advanceDirectiveLastVerifiedDate).ToString(encodingChars, false));
				result.Append(fieldString);
				fieldString = new StringBuilder();
			}
			else
				fieldString.Append(fsep);
			// Any separators still in fieldString belong to trailing absent fields and are
			// discarded.
			return result.ToString();
		}
	}
}
