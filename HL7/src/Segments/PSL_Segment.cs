/*
 * Holds one PSL (product/service line) segment of an HL7 v2 message as 48 typed field values,
 * numbered PSL.1 to PSL.48, and converts between delimited text and those values. The string
 * constructors pass the text and delimiters to the inherited SegmentParser. The Parser override
 * maps the split fields to properties by position and gathers the five repeating fields into
 * arrays. The SegmentToString override writes the properties back in the same order. Both methods
 * share only the backing fields, where null means an empty field. Both pick the repetition
 * character out of encodingChars by index, so the order of that array matters in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;


namespace HL7.Segments
{
	/// <summary>
	/// This Segment  belongs to the HL7 Segment HL7.Segments, and represents a HL7 PSL - ProductServiceLine  Segment.
	/// </summary>
	public class PSL_Segment : Segment
	{
		/// <summary>
		/// Each backing field holds one PSL field, from PSL.1 here to PSL.48 at _comment, in the
		/// order Parser assigns and SegmentToString writes them. Null means the field is empty, and
		/// SegmentToString writes only its separator.
		/// </summary>
		private EI_DataType _providerProductServiceLineItemNumber;
		private EI_DataType _payerProductServiceLineItemNumber;
		private SI_DataType _productServiceLineItemSequenceNumber;
		private EI_DataType _providerTrackingId;
		private EI_DataType _payerTrackingId;
		private CWE_DataType _productServiceLineItemStatus;
		private CWE_DataType _productServiceCode;
		/// <summary>
		/// This and the other array fields (PSL.17 to PSL.20) hold repeating fields. Parser always
		/// replaces them with arrays, empty when the field text is empty or missing.
		/// SegmentToString writes a null array the same way as an empty one.
		/// </summary>
		private CWE_DataType[] _productServiceCodeModifier;
		private ST_DataType _productServiceCodeDescription;
		private DTM_DataType _productServiceEffectiveDate;
		private DTM_DataType _productServiceExpirationDate;
		private CQ_DataType _productServiceQuantity;
		private CP_DataType _productServiceUnitCost;
		private NM_DataType _numberOfItemsPerUnit;
		private CP_DataType _productServiceGrossAmount;
		private CP_DataType _productServiceBilledAmount;
		private CWE_DataType[] _productServiceClarificationCodeType;
		private ST_DataType[] _productServiceClarificationCodeValue;
		private EI_DataType[] _healthDocumentReferenceIdentifier;
		private CWE_DataType[] _processingConsiderationCode;
		private ID_DataType _restrictedDisclosureIndicator;
		private CWE_DataType _relatedProductServiceCodeIndicator;
		private CP_DataType _productServiceAmountForPhysician;
		private NM_DataType _productServiceCostFactor;
		private CX_DataType _costCenter;
		private DR_DataType _billingPeriod;
		private NM_DataType _daysWithoutBilling;
		private NM_DataType _sessionNo;
		private XCN_DataType _executingPhysicianId;
		private XCN_DataType _responsiblePhysicianId;
		private CWE_DataType _roleExecutingPhysician;
		private CWE_DataType _medicalRoleExecutingPhysician;
		private CWE_DataType _sideOfBody;
		private NM_DataType _numberOfTpSPp;
		private CP_DataType _tpValuePp;
		private NM_DataType _internalScalingFactorPp;
		private NM_DataType _externalScalingFactorPp;
		private CP_DataType _amountPp;
		private NM_DataType _numberOfTpSTechnicalPart;
		private CP_DataType _tpValueTechnicalPart;
		private NM_DataType _internalScalingFactorTechnicalPart;
		private NM_DataType _externalScalingFactorTechnicalPart;
		private CP_DataType _amountTechnicalPart;
		private CP_DataType _totalAmountProfessionalPartTechnicalPart;
		private NM_DataType _vatRate;
		private ID_DataType _mainService;
		private ID_DataType _validation;
		/// <summary>
		/// Last field, PSL.48. Parser has no branch past index 47, so any text after the 48th field
		/// is ignored.
		/// </summary>
		private ST_DataType _comment;

		/// <summary>
        /// Gets or sets HL7 PSL.1 - Provider Product/Service Line Item Number (EI).
        /// </summary>
        public EI_DataType providerProductServiceLineItemNumber
		{ 
			// The properties are plain pass-throughs with no checks. Parser assigns through them
			// and SegmentToString reads through them, so logic added to a getter or setter would
			// also affect parsing and output.
			get { return _providerProductServiceLineItemNumber; }
			set { _providerProductServiceLineItemNumber = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.2 - Payer Product/Service Line Item Number (EI).
        /// </summary>
        public EI_DataType payerProductServiceLineItemNumber
		{ 
			get { return _payerProductServiceLineItemNumber; }
			set { _payerProductServiceLineItemNumber = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.3 - Product/Service Line Item Sequence Number (SI).
        /// </summary>
        public SI_DataType productServiceLineItemSequenceNumber
		{ 
			get { return _productServiceLineItemSequenceNumber; }
			set { _productServiceLineItemSequenceNumber = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.4 - Provider Tracking ID (EI).
        /// </summary>
        public EI_DataType providerTrackingId
		{ 
			get { return _providerTrackingId; }
			set { _providerTrackingId = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.5 - Payer Tracking ID (EI).
        /// </summary>
        public EI_DataType payerTrackingId
		{ 
			get { return _payerTrackingId; }
			set { _payerTrackingId = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.6 - Product/Service Line Item Status (CWE).
        /// </summary>
        public CWE_DataType productServiceLineItemStatus
		{ 
			get { return _productServiceLineItemStatus; }
			set { _productServiceLineItemStatus = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.7 - Product/Service Code (CWE).
        /// </summary>
        public CWE_DataType productServiceCode
		{ 
			get { return _productServiceCode; }
			set { _productServiceCode = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.8 - Product/Service Code Modifier repeating field (CWE).
        /// </summary>
        public CWE_DataType[] productServiceCodeModifier
		{ 
			// The getter returns the stored array itself, so changing its elements changes what
			// SegmentToString writes without calling the setter.
			get { return _productServiceCodeModifier; }
			set { _productServiceCodeModifier = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.9 - Product/Service Code Description (ST).
        /// </summary>
        public ST_DataType productServiceCodeDescription
		{ 
			get { return _productServiceCodeDescription; }
			set { _productServiceCodeDescription = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.10 - Product/Service Effective Date (DTM).
        /// </summary>
        public DTM_DataType productServiceEffectiveDate
		{ 
			get { return _productServiceEffectiveDate; }
			set { _productServiceEffectiveDate = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.11 - Product/Service Expiration Date (DTM).
        /// </summary>
        public DTM_DataType productServiceExpirationDate
		{ 
			get { return _productServiceExpirationDate; }
			set { _productServiceExpirationDate = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.12 - Product/Service Quantity (CQ).
        /// </summary>
        public CQ_DataType productServiceQuantity
		{ 
			get { return _productServiceQuantity; }
			set { _productServiceQuantity = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.13 - Product/Service Unit Cost (CP).
        /// </summary>
        public CP_DataType productServiceUnitCost
		{ 
			get { return _productServiceUnitCost; }
			set { _productServiceUnitCost = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.14 - Number of Items per Unit (NM).
        /// </summary>
        public NM_DataType numberOfItemsPerUnit
		{ 
			get { return _numberOfItemsPerUnit; }
			set { _numberOfItemsPerUnit = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.15 - Product/Service Gross Amount (CP).
        /// </summary>
        public CP_DataType productServiceGrossAmount
		{ 
			get { return _productServiceGrossAmount; }
			set { _productServiceGrossAmount = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.16 - Product/Service Billed Amount (CP).
        /// </summary>
        public CP_DataType productServiceBilledAmount
		{ 
			get { return _productServiceBilledAmount; }
			set { _productServiceBilledAmount = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.17 - Product/Service Clarification Code Type repeating field (CWE).
        /// </summary>
        public CWE_DataType[] productServiceClarificationCodeType
		{ 
			get { return _productServiceClarificationCodeType; }
			set { _productServiceClarificationCodeType = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.18 - Product/Service Clarification Code Value repeating field (ST).
        /// </summary>
        public ST_DataType[] productServiceClarificationCodeValue
		{ 
			get { return _productServiceClarificationCodeValue; }
			set { _productServiceClarificationCodeValue = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.19 - Health Document Reference Identifier repeating field (EI).
        /// </summary>
        public EI_DataType[] healthDocumentReferenceIdentifier
		{ 
			get { return _healthDocumentReferenceIdentifier; }
			set { _healthDocumentReferenceIdentifier = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.20 - Processing Consideration Code repeating field (CWE).
        /// </summary>
        public CWE_DataType[] processingConsiderationCode
		{ 
			get { return _processingConsiderationCode; }
			set { _processingConsiderationCode = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.21 - Restricted Disclosure Indicator (ID).
        /// </summary>
        public ID_DataType restrictedDisclosureIndicator
		{ 
			// An empty value here makes SegmentToString flush its pending separators, as it also
			// does for PSL.1, PSL.3, PSL.6 and PSL.7. Output therefore always reaches this field's
			// position even when every field is null.
			get { return _restrictedDisclosureIndicator; }
			set { _restrictedDisclosureIndicator = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.22 - Related Product/Service Code Indicator (CWE).
        /// </summary>
        public CWE_DataType relatedProductServiceCodeIndicator
		{ 
			get { return _relatedProductServiceCodeIndicator; }
			set { _relatedProductServiceCodeIndicator = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.23 - Product/Service Amount for Physician (CP).
        /// </summary>
        public CP_DataType productServiceAmountForPhysician
		{ 
			get { return _productServiceAmountForPhysician; }
			set { _productServiceAmountForPhysician = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.24 - Product/Service Cost Factor (NM).
        /// </summary>
        public NM_DataType productServiceCostFactor
		{ 
			get { return _productServiceCostFactor; }
			set { _productServiceCostFactor = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.25 - Cost Center (CX).
        /// </summary>
        public CX_DataType costCenter
		{ 
			get { return _costCenter; }
			set { _costCenter = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.26 - Billing Period (DR).
        /// </summary>
        public DR_DataType billingPeriod
		{ 
			get { return _billingPeriod; }
			set { _billingPeriod = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.27 - Days without Billing (NM).
        /// </summary>
        public NM_DataType daysWithoutBilling
		{ 
			get { return _daysWithoutBilling; }
			set { _daysWithoutBilling = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.28 - Session No. (NM).
        /// </summary>
        public NM_DataType sessionNo
		{ 
			get { return _sessionNo; }
			set { _sessionNo = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.29 - Executing Physician ID (XCN).
        /// </summary>
        public XCN_DataType executingPhysicianId
		{ 
			get { return _executingPhysicianId; }
			set { _executingPhysicianId = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.30 - Responsible Physician ID (XCN).
        /// </summary>
        public XCN_DataType responsiblePhysicianId
		{ 
			get { return _responsiblePhysicianId; }
			set { _responsiblePhysicianId = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.31 - Role Executing Physician (CWE).
        /// </summary>
        public CWE_DataType roleExecutingPhysician
		{ 
			get { return _roleExecutingPhysician; }
			set { _roleExecutingPhysician = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.32 - Medical Role Executing Physician (CWE).
        /// </summary>
        public CWE_DataType medicalRoleExecutingPhysician
		{ 
			get { return _medicalRoleExecutingPhysician; }
			set { _medicalRoleExecutingPhysician = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.33 - Side of Body (CWE).
        /// </summary>
        public CWE_DataType sideOfBody
		{ 
			get { return _sideOfBody; }
			set { _sideOfBody = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.34 - Number of TP´s in SP (Partner A) (NM).
        /// </summary>
        public NM_DataType numberOfTpSPp
		{ 
			get { return _numberOfTpSPp; }
			set { _numberOfTpSPp = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.35 - "TP" Value (Partner A) (CP).
        /// </summary>
        public CP_DataType tpValuePp
		{ 
			get { return _tpValuePp; }
			set { _tpValuePp = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.36 - Internal Scaling Factor (Partner A) (NM).
        /// </summary>
        public NM_DataType internalScalingFactorPp
		{ 
			get { return _internalScalingFactorPp; }
			set { _internalScalingFactorPp = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.37 - External Scaling Factor (Partner A) (NM).
        /// </summary>
        public NM_DataType externalScalingFactorPp
		{ 
			get { return _externalScalingFactorPp; }
			set { _externalScalingFactorPp = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.38 - Amount (Partner A) (CP).
        /// </summary>
        public CP_DataType amountPp
		{ 
			get { return _amountPp; }
			set { _amountPp = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.39 - Number of TP´s in SP (Technical Part) (NM).
        /// </summary>
        public NM_DataType numberOfTpSTechnicalPart
		{ 
			get { return _numberOfTpSTechnicalPart; }
			set { _numberOfTpSTechnicalPart = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.40 - "TP" Value (Technical Part) (CP).
        /// </summary>
        public CP_DataType tpValueTechnicalPart
		{ 
			get { return _tpValueTechnicalPart; }
			set { _tpValueTechnicalPart = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.41 - Internal Scaling Factor (Technical Part) (NM).
        /// </summary>
        public NM_DataType internalScalingFactorTechnicalPart
		{ 
			get { return _internalScalingFactorTechnicalPart; }
			set { _internalScalingFactorTechnicalPart = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.42 - External Scaling Factor (Technical Part) (NM).
        /// </summary>
        public NM_DataType externalScalingFactorTechnicalPart
		{ 
			get { return _externalScalingFactorTechnicalPart; }
			set { _externalScalingFactorTechnicalPart = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.43 - Amount (Technical Part) (CP).
        /// </summary>
        public CP_DataType amountTechnicalPart
		{ 
			get { return _amountTechnicalPart; }
			set { _amountTechnicalPart = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.44 - Total Amount (Professional Part in Technical Part) (CP).
        /// </summary>
        public CP_DataType totalAmountProfessionalPartTechnicalPart
		{ 
			get { return _totalAmountProfessionalPartTechnicalPart; }
			set { _totalAmountProfessionalPartTechnicalPart = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.45 - VAT Rate (NM).
        /// </summary>
        public NM_DataType vatRate
		{ 
			get { return _vatRate; }
			set { _vatRate = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.46 - Main Service (ID).
        /// </summary>
        public ID_DataType mainService
		{ 
			get { return _mainService; }
			set { _mainService = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.47 - Validation (ID).
        /// </summary>
        public ID_DataType validation
		{ 
			get { return _validation; }
			set { _validation = value; } 
		}
		
		/// <summary>
        /// Gets or sets HL7 PSL.48 - Comment (ST).
        /// </summary>
        public ST_DataType comment
		{ 
			// A null comment adds nothing to the output, because its separator is left pending and
			// never flushed.
			get { return _comment; }
			set { _comment = value; } 
		}
		
		/// <summary>
		/// Parameterless Constructor
		/// </summary>
		public PSL_Segment() : base()
		{

        }
		
		/// <summary>
        /// Converting Constructor
        /// <param name="str">HL7 String representation of an instance of this Segment</param>
		/// </summary> 
		public PSL_Segment(string str) : base()
		{
			// Uses '|' between fields and the four encoding characters in the order given. Parser
			// and SegmentToString index this array with REPETITION_SEPERATOR to find the
			// repetition character.
			SegmentParser(str, '|', new char[] { '^', '~', '\\', '&'});
        }
		
		/// <summary>
        /// Converting Constructor
        /// <param name="str">HL7 String representation of an instance of this Segment</param>
        /// <param name="fieldSeperator">HL7 string representation of the encoding fieldseperator</param>
        /// <param name="encodingChars">HL7 array of characters containing encoding such as fieldseperator and et.c</param>
        /// </summary>
		public PSL_Segment(string str, char fieldSeperator, char[] encodingChars) : base() 
		{
			// For text whose delimiters differ from the defaults. encodingChars must be ordered
			// like the default array, because the repetition character is taken from it by index,
			// and each data type object receives the same array.
			SegmentParser(str, fieldSeperator, encodingChars); 
		}

		/// <summary>
		/// Maps split fields to properties purely by position: fields[i] fills PSL field i+1. Empty
		/// fields are skipped and leave their property unchanged. Repeating fields are split into
		/// lists and stored as arrays only after the loop.
		/// </summary>
		protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
			// Repetitions are gathered here during the loop and turned into arrays at the end.
			// Each repeating property is therefore assigned exactly once per parse, and gets an
			// empty array when its field is empty or missing.
			List<CWE_DataType> codeModifiers = new List<CWE_DataType>();
			List<CWE_DataType> clarificationCodeTypes = new List<CWE_DataType>();
			List<ST_DataType> clarificationCodeValues = new List<ST_DataType>();
			List<EI_DataType> documentReferenceIdentifiers = new List<EI_DataType>();
			List<CWE_DataType> considerationCodes = new List<CWE_DataType>();
			
	        // Index 0 of the result is treated as PSL.1, so the split text must not include the
	        // segment name. Example: a split of {"A", "", "3"} sets PSL.1 from "A", skips PSL.2,
	        // and sets PSL.3 from "3".
	        string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);
			for (int i = 0; i < fields.Length; i++)
            {
	            // Skipping empty text leaves the property at its previous value. On a new instance
	            // that value is null, which SegmentToString writes as an empty position.
	            if (fields[i] != "")
				{
					// The else-if chain tests i from 0 to 47, and higher indices match nothing.
					// Each scalar branch builds a new data type object from the raw text. At
					// indices 7 and 16 to 19, the text is split on the repetition character and
					// each piece becomes one list element. Two repetition characters in a row
					// therefore yield an element built from an empty string.
					if (i == 0)
						providerProductServiceLineItemNumber = new EI_DataType(fields[i], encodingChars, false);
					else if (i == 1)
						payerProductServiceLineItemNumber = new EI_DataType(fields[i], encodingChars, false);
					else if (i == 2)
						productServiceLineItemSequenceNumber = new SI_DataType(fields[i], encodingChars, false);
					else if (i == 3)
						providerTrackingId = new EI_DataType(fields[i], encodingChars, false);
					else if (i == 4)
						payerTrackingId = new EI_DataType(fields[i], encodingChars, false);
					else if (i == 5)
						productServiceLineItemStatus = new CWE_DataType(fields[i], encodingChars, false);
					else if (i == 6)
						productServiceCode = new CWE_DataType(fields[i], encodingChars, false);
					else if (i == 7)
						foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
							codeModifiers.Add(new CWE_DataType(rep, encodingChars, false));
					else if (i == 8)
						productServiceCodeDescription = new ST_DataType(fields[i], encodingChars, false);
					else if (i == 9)
						productServiceEffectiveDate = new DTM_DataType(fields[i], encodingChars, false);
					else if (i == 10)
						productServiceExpirationDate = new DTM_DataType(fields[i], encodingChars, false);
					else if (i == 11)
						productServiceQuantity = new CQ_DataType(fields[i], encodingChars, false);
					else if (i == 12)
						productServiceUnitCost = new CP_DataType(fields[i], encodingChars, false);
					else if (i == 13)
						numberOfItemsPerUnit = new NM_DataType(fields[i], encodingChars, false);
					else if (i == 14)
						productServiceGrossAmount = new CP_DataType(fields[i], encodingChars, false);
					else if (i == 15)
						productServiceBilledAmount = new CP_DataType(fields[i], encodingChars, false);
					else if (i == 16)
						foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
							clarificationCodeTypes.Add(new CWE_DataType(rep, encodingChars, false));
					else if (i == 17)
						foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
							clarificationCodeValues.Add(new ST_DataType(rep, encodingChars, false));
					else if (i == 18)
						foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
							documentReferenceIdentifiers.Add(new EI_DataType(rep, encodingChars, false));
					else if (i == 19)
						foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
							considerationCodes.Add(new CWE_DataType(rep, encodingChars, false));
					else if (i == 20)
						restrictedDisclosureIndicator = new ID_DataType(fields[i], encodingChars, false);
					else if (i == 21)
						relatedProductServiceCodeIndicator = new CWE_DataType(fields[i], encodingChars, false);
					else if (i == 22)
						productServiceAmountForPhysician = new CP_DataType(fields[i], encodingChars, false);
					else if (i == 23)
						productServiceCostFactor = new NM_DataType(fields[i], encodingChars, false);
					else if (i == 24)
						costCenter = new CX_DataType(fields[i], encodingChars, false);
					else if (i == 25)
						billingPeriod = new DR_DataType(fields[i], encodingChars, false);
					else if (i == 26)
						daysWithoutBilling = new NM_DataType(fields[i], encodingChars, false);
					else if (i == 27)
						sessionNo = new NM_DataType(fields[i], encodingChars, false);
					else if (i == 28)
						executingPhysicianId = new XCN_DataType(fields[i], encodingChars, false);
					else if (i == 29)
						responsiblePhysicianId = new XCN_DataType(fields[i], encodingChars, false);
					else if (i == 30)
						roleExecutingPhysician = new CWE_DataType(fields[i], encodingChars, false);
					else if (i == 31)
						medicalRoleExecutingPhysician = new CWE_DataType(fields[i], encodingChars, false);
					else if (i == 32)
						sideOfBody = new CWE_DataType(fields[i], encodingChars, false);
					else if (i == 33)
						numberOfTpSPp = new NM_DataType(fields[i], encodingChars, false);
					else if (i == 34)
						tpValuePp = new CP_DataType(fields[i], encodingChars, false);
					else if (i == 35)
						internalScalingFactorPp = new NM_DataType(fields[i], encodingChars, false);
					else if (i == 36)
						externalScalingFactorPp = new NM_DataType(fields[i], encodingChars, false);
					else if (i == 37)
						amountPp = new CP_DataType(fields[i], encodingChars, false);
					else if (i == 38)
						numberOfTpSTechnicalPart = new NM_DataType(fields[i], encodingChars, false);
					else if (i == 39)
						tpValueTechnicalPart = new CP_DataType(fields[i], encodingChars, false);
					else if (i == 40)
						internalScalingFactorTechnicalPart = new NM_DataType(fields[i], encodingChars, false);
					else if (i == 41)
						externalScalingFactorTechnicalPart = new NM_DataType(fields[i], encodingChars, false);
					else if (i == 42)
						amountTechnicalPart = new CP_DataType(fields[i], encodingChars, false);
					else if (i == 43)
						totalAmountProfessionalPartTechnicalPart = new CP_DataType(fields[i], encodingChars, false);
					else if (i == 44)
						vatRate = new NM_DataType(fields[i], encodingChars, false);
					else if (i == 45)
						mainService = new ID_DataType(fields[i], encodingChars, false);
					else if (i == 46)
						validation = new ID_DataType(fields[i], encodingChars, false);
					else if (i == 47)
						comment = new ST_DataType(fields[i], encodingChars, false);

				}
            }
					
			// These run even when a repeating field was absent, so parsing again on the same
			// instance clears earlier repetitions. Scalar fields that are empty in the new text
			// keep their earlier values.
			productServiceCodeModifier = codeModifiers.ToArray();
			productServiceClarificationCodeType = clarificationCodeTypes.ToArray();
			// PSL.17 and PSL.18 are collected into separate lists with nothing pairing a type to
			// its value, so the two arrays can differ in length.
			productServiceClarificationCodeValue = clarificationCodeValues.ToArray();
			healthDocumentReferenceIdentifier = documentReferenceIdentifiers.ToArray();
			processingConsiderationCode = considerationCodes.ToArray();
		}
		
		/// <summary>
		/// Builds the segment text with two builders. fullStr holds text that will be returned. str
		/// holds a field's output or the separators of empty fields that are still pending. A field
		/// with a value appends its separator and text to str, then copies str into fullStr and
		/// starts a new str. An empty field usually only appends its separator to str, so trailing
		/// empty fields vanish from the result.
		/// </summary>
		protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
			// Only this builder's contents are returned. Anything still in str at the end is
			// dropped.
			StringBuilder fullStr = new StringBuilder();
			// Carries pending separators between fields. It is replaced with a new builder after
			// every flush, not cleared.
			StringBuilder str = new StringBuilder();
			// The header already ends with the separator that precedes PSL.1, so the PSL.1 branch
			// appends no separator of its own.
			str.Append("PSL" + fieldSeperator);
	
			// If PSL.1 is set, output starts "PSL|" followed by its text, given the default
			// delimiters.
			if (providerProductServiceLineItemNumber != null)
            {
            	str.Append(providerProductServiceLineItemNumber.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            // Flushed even when PSL.1 is empty, so the result always starts with the segment
	            // name and one field separator.
	            fullStr.Append(str);
				str = new StringBuilder();
	        }			
			
			// Fields from here on add their own separator before their text, because the separator
			// belongs in front of the field it opens.
			if (payerProductServiceLineItemNumber != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(payerProductServiceLineItemNumber.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            // An empty PSL.2 only adds its separator to str. It reaches fullStr only when a
	            // later branch flushes.
	            str.Append(fieldSeperator);
	        }			
			
			if (productServiceLineItemSequenceNumber != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(productServiceLineItemSequenceNumber.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            // Unlike PSL.2, an empty PSL.3 flushes the pending separators. With PSL.1 and
	            // PSL.2 empty, fullStr becomes "PSL|||" at this point.
	            str.Append(fieldSeperator);
	            fullStr.Append(str);
				str = new StringBuilder();
	        }			
			
			if (providerTrackingId != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(providerTrackingId.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            // Pending only. These separators are written by the PSL.6 branch either way, which
	            // flushes whether or not it has a value.
	            str.Append(fieldSeperator);
	        }			
			
			if (payerTrackingId != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(payerTrackingId.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			if (productServiceLineItemStatus != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(productServiceLineItemStatus.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            // Another unconditional flush: separators through PSL.6 are always written.
	            str.Append(fieldSeperator);
	            fullStr.Append(str);
				str = new StringBuilder();
	        }			
			
			if (productServiceCode != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(productServiceCode.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            // After this flush, every separator through PSL.7 is in fullStr even if all fields
	            // are null.
	            str.Append(fieldSeperator);
	            fullStr.Append(str);
				str = new StringBuilder();
	        }			
			
			// A null array and an empty array are both handled as an absent field. For a present
			// field, the field separator and any pending ones are flushed first, and str is reset
			// so the first repetition gets no repetition character in front of it.
			if (productServiceCodeModifier != null && productServiceCodeModifier.Count() > 0)
			{
	            str.Append(fieldSeperator);
	            fullStr.Append(str);
				str = new StringBuilder();
				foreach (CWE_DataType item in productServiceCodeModifier) 
				{
				    // str.Length shows whether an item has been written yet. An item that renders
				    // as empty text leaves the length at zero, so no repetition character goes
				    // before the next item. Example: items rendering "A" and "B" give "A", the
				    // repetition character, then "B"; items rendering "" and "B" give just "B".
				    if (str.Length != 0)
		                str.Append(encodingChars[REPETITION_SEPERATOR]);
					// Each element is used directly, so the array must not contain null entries.
					str.Append(item.ToString(encodingChars, false));
				}
	            // Writes the joined repetitions, then starts a new builder for the next field.
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            // An empty repeating field adds only its pending separator, like a null scalar.
	            str.Append(fieldSeperator);
	        }			
			
			// From PSL.9 through PSL.20, an empty field only adds a pending separator. A value in
			// any later field writes all of those separators ahead of itself.
			if (productServiceCodeDescription != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(productServiceCodeDescription.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			if (productServiceEffectiveDate != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(productServiceEffectiveDate.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			if (productServiceExpirationDate != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(productServiceExpirationDate.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			// Values are written as their own ToString renders them; this method adds no
			// formatting of its own.
			if (productServiceQuantity != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(productServiceQuantity.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			if (productServiceUnitCost != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(productServiceUnitCost.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			if (numberOfItemsPerUnit != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(numberOfItemsPerUnit.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			if (productServiceGrossAmount != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(productServiceGrossAmount.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			if (productServiceBilledAmount != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(productServiceBilledAmount.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			// Joined the same way as PSL.8. The reset before the loop keeps the repetition
			// character out of the first position.
			if (productServiceClarificationCodeType != null && productServiceClarificationCodeType.Count() > 0)
			{
	            str.Append(fieldSeperator);
	            fullStr.Append(str);
				str = new StringBuilder();
				foreach (CWE_DataType item in productServiceClarificationCodeType) 
				{
				    if (str.Length != 0)
		                str.Append(encodingChars[REPETITION_SEPERATOR]);
					str.Append(item.ToString(encodingChars, false));
				}
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			// Written on its own, so its repetition count does not have to match PSL.17.
			if (productServiceClarificationCodeValue != null && productServiceClarificationCodeValue.Count() > 0)
			{
	            str.Append(fieldSeperator);
	            fullStr.Append(str);
				str = new StringBuilder();
				foreach (ST_DataType item in productServiceClarificationCodeValue) 
				{
				    if (str.Length != 0)
		                str.Append(encodingChars[REPETITION_SEPERATOR]);
					str.Append(item.ToString(encodingChars, false));
				}
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			// Same pattern: separators are flushed, then the elements are joined with the
			// repetition character.
			if (healthDocumentReferenceIdentifier != null && healthDocumentReferenceIdentifier.Count() > 0)
			{
	            str.Append(fieldSeperator);
	            fullStr.Append(str);
				str = new StringBuilder();
				foreach (EI_DataType item in healthDocumentReferenceIdentifier) 
				{
				    if (str.Length != 0)
		                str.Append(encodingChars[REPETITION_SEPERATOR]);
					str.Append(item.ToString(encodingChars, false));
				}
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			// Last repeating field. After it, only scalar fields remain until PSL.48.
			if (processingConsiderationCode != null && processingConsiderationCode.Count() > 0)
			{
	            str.Append(fieldSeperator);
	            fullStr.Append(str);
				str = new StringBuilder();
				foreach (CWE_DataType item in processingConsiderationCode) 
				{
				    if (str.Length != 0)
		                str.Append(encodingChars[REPETITION_SEPERATOR]);
					str.Append(item.ToString(encodingChars, false));
				}
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			if (restrictedDisclosureIndicator != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(restrictedDisclosureIndicator.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            // Unconditional flush for PSL.21. With every field null, the whole result is "PSL"
	            // followed by 21 field separators: one from the header and one each for PSL.2
	            // through PSL.21.
	            str.Append(fieldSeperator);
	            fullStr.Append(str);
				str = new StringBuilder();
	        }			
			
			// From PSL.22 onward, no empty branch flushes. Separators after the last field with a
			// value stay in str and are never returned.
			if (relatedProductServiceCodeIndicator != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(relatedProductServiceCodeIndicator.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            // Pending only. This separator is written only if some field from PSL.23 to PSL.48
	            // has a value.
	            str.Append(fieldSeperator);
	        }			
			
			if (productServiceAmountForPhysician != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(productServiceAmountForPhysician.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			if (productServiceCostFactor != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(productServiceCostFactor.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			// CX, DR and XCN values render their own components, and this method adds only the
			// field separator in front.
			if (costCenter != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(costCenter.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			if (billingPeriod != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(billingPeriod.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			if (daysWithoutBilling != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(daysWithoutBilling.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			if (sessionNo != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(sessionNo.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			// Each scalar branch below follows the same steps: separator, value, flush, new
			// builder. Reordering branches would shift every later field to the wrong position.
			if (executingPhysicianId != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(executingPhysicianId.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			if (responsiblePhysicianId != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(responsiblePhysicianId.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			if (roleExecutingPhysician != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(roleExecutingPhysician.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			if (medicalRoleExecutingPhysician != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(medicalRoleExecutingPhysician.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			if (sideOfBody != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(sideOfBody.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			if (numberOfTpSPp != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(numberOfTpSPp.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			// The Partner A fields PSL.34 to PSL.38 and the Technical Part fields PSL.39 to PSL.43
			// are written one after another in number order, with no link between their values.
			if (tpValuePp != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(tpValuePp.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			if (internalScalingFactorPp != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(internalScalingFactorPp.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			if (externalScalingFactorPp != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(externalScalingFactorPp.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			if (amountPp != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(amountPp.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			if (numberOfTpSTechnicalPart != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(numberOfTpSTechnicalPart.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			if (tpValueTechnicalPart != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(tpValueTechnicalPart.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			if (internalScalingFactorTechnicalPart != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(internalScalingFactorTechnicalPart.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			if (externalScalingFactorTechnicalPart != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(externalScalingFactorTechnicalPart.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			if (amountTechnicalPart != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(amountTechnicalPart.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			if (totalAmountProfessionalPartTechnicalPart != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(totalAmountProfessionalPartTechnicalPart.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			// The rate is written as NM_DataType renders it; this method checks no range.
			if (vatRate != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(vatRate.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			if (mainService != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(mainService.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			if (validation != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(validation.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			// Last field. If it is null, the separator added in the else branch stays in str and
			// is dropped.
			if (comment != null)
            {
	            str.Append(fieldSeperator);
            	str.Append(comment.ToString(encodingChars, false));
	            fullStr.Append(str);
				str = new StringBuilder();
			}
			else
			{
	            str.Append(fieldSeperator);
	        }			
			
			// Only fullStr is returned. Example: with only PSL.1 rendering "A" and PSL.22
			// rendering "X", the result is "PSL|A", then 21 separators for PSL.2 to PSL.22, then
			// "X". The separators for PSL.23 to PSL.48 are left in str and discarded.
			return fullStr.ToString(); 
        }
	}
}
