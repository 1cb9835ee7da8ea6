/*
 * Converts an HL7 IVC segment between its delimited text form and a typed object with thirty
 * properties, one per field position. The string constructors pass the text and delimiters to the
 * inherited SegmentParser. The Parser override walks the split fields by index and builds the
 * matching data-type object for each non-empty one. SegmentToString does the reverse: it writes
 * "IVC", then each field in the same index order, with VAT rates as the only repeating field. Both
 * directions share only the private backing fields, so the indexes in Parser and the block order
 * in SegmentToString must stay aligned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{	
	/// <summary>
	/// Segment subclass whose properties are plain get/set wrappers. Nothing is validated on
	/// assignment, so any value set directly reaches SegmentToString unchanged.
	/// </summary>
	public class IVC_Segment : Segment
	{
		
	    #region Constructors
	
		/// <summary>
		/// Represents an HL7 IVC segment object.
		/// </summary>
		public IVC_Segment()
		  :base(){}

		/// <summary>
		/// Parses an HL7 string and constructs a IVC Segment object.
		/// </summary>
	    /// <param name="str">Represents an HL7 IVC Segment string.</param>
	    public IVC_Segment(string str)
	      :base()
	    {
	      // The default delimiters are the usual HL7 set: "|" between fields and, in MSH-2 order,
	      // the component, repetition, escape and subcomponent characters. Use this constructor
	      // only when the message header declares exactly these; otherwise use the three-argument
	      // constructor.
	      SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
	    }

		/// <summary>
		/// Parses an HL7 string and constructs a IVC Segment object.
		/// </summary>
		/// <param name="str">Represents an HL7 IVC Segment string.</param>
		/// <param name="fieldSeperator">Represents HL7 field seperator character (On the MSH Segment).</param>
		/// <param name="encodingChars">Represents HL7 encoding characters (On the MSH Segment).</param>
		public IVC_Segment(string str, char fieldSeperator, char[] encodingChars)
		  :base()
		{
		  // Both Parser and SegmentToString index encodingChars by position, for example to pick
		  // the repetition character, so a caller's array must follow the same order as the
		  // default array above.
		  SegmentParser(str,fieldSeperator,encodingChars);
		}

	    #endregion
    
	    #region Object Model

	    /// <summary>
	    /// Backing fields, declared in field-position order from 0 to 29. _vatRatesApplied is the
	    /// only array, because position 23 is the only one read as repeating.
	    /// </summary>
	    private EI_DataType _providerInvoiceNumber; private EI_DataType _payerInvoiceNumber; private EI_DataType _contractAgreementNumber; private CWE_DataType _invoiceControl; private CWE_DataType _invoiceReason;
	    private CWE_DataType _invoiceType; private DTM_DataType _invoiceDateTime; private CP_DataType _invoiceAmount; private ST_DataType _paymentTerms; private XON_DataType _providerOrganization;
	    private XON_DataType _payerOrganization; private XCN_DataType _attention; private ID_DataType _lastInvoiceIndicator; private DTM_DataType _invoiceBookingPeriod; private ST_DataType _origin;
	    private CP_DataType _invoiceFixedAmount; private CP_DataType _specialCosts; private CP_DataType _amountForDoctorsTreatment; private XCN_DataType _responsiblePhysician; private CX_DataType _costCenter;
	    private CP_DataType _invoicePrepaidAmount; private CP_DataType _totalInvoiceAmountWithoutPrepaidAmount; private CP_DataType _totalAmountOfVat; private NM_DataType[] _vatRatesApplied; private CWE_DataType _benefitGroup;
	    private ST_DataType _providerTaxId; private ST_DataType _payerTaxId; private CWE_DataType _providerTaxStatus; private CWE_DataType _payerTaxStatus; private ST_DataType _salesTaxId;
	 
		/// <summary>
		/// Provider invoice number
		/// </summary>
		public EI_DataType providerInvoiceNumber{ get{return this._providerInvoiceNumber;} set{this._providerInvoiceNumber = value;}} 
		/// <summary>
		/// Payer invoice number
		/// </summary>
		public EI_DataType payerInvoiceNumber{ get{return this._payerInvoiceNumber;} set{this._payerInvoiceNumber = value;}} 
		/// <summary>
		/// Contract/agreement number
		/// </summary>
		public EI_DataType contractAgreementNumber{ get{return this._contractAgreementNumber;} set{this._contractAgreementNumber = value;}} 
		/// <summary>
		/// Invoice control
		/// </summary>
		public CWE_DataType invoiceControl{ get{return this._invoiceControl;} set{this._invoiceControl = value;}} 
		/// <summary>
		/// Invoice reason
		/// </summary>
		public CWE_DataType invoiceReason{ get{return this._invoiceReason;} set{this._invoiceReason = value;}} 
		/// <summary>
		/// Invoice type
		/// </summary>
		public CWE_DataType invoiceType{ get{return this._invoiceType;} set{this._invoiceType = value;}} 
		/// <summary>
		/// Invoice date/time
		/// </summary>
		public DTM_DataType invoiceDateTime{ get{return this._invoiceDateTime;} set{this._invoiceDateTime = value;}} 
		/// <summary>
		/// Invoice amount
		/// </summary>
		public CP_DataType invoiceAmount{ get{return this._invoiceAmount;} set{this._invoiceAmount = value;}} 
		/// <summary>
		/// Payment terms
		/// </summary>
		public ST_DataType paymentTerms{ get{return this._paymentTerms;} set{this._paymentTerms = value;}} 
		/// <summary>
		/// Provider organization
		/// </summary>
		public XON_DataType providerOrganization{ get{return this._providerOrganization;} set{this._providerOrganization = value;}} 
		/// <summary>
		/// Payer organization
		/// </summary>
		public XON_DataType payerOrganization{ get{return this._payerOrganization;} set{this._payerOrganization = value;}} 
		/// <summary>
		/// Attention
		/// </summary>
		public XCN_DataType attention{ get{return this._attention;} set{this._attention = value;}} 
		/// <summary>
		/// Last invoice indicator
		/// </summary>
		public ID_DataType lastInvoiceIndicator{ get{return this._lastInvoiceIndicator;} set{this._lastInvoiceIndicator = value;}} 
		/// <summary>
		/// Invoice booking period
		/// </summary>
		public DTM_DataType invoiceBookingPeriod{ get{return this._invoiceBookingPeriod;} set{this._invoiceBookingPeriod = value;}} 
		/// <summary>
		/// Origin
		/// </summary>
		public ST_DataType origin{ get{return this._origin;} set{this._origin = value;}} 
		/// <summary>
		/// Invoice fixed amount
		/// </summary>
		public CP_DataType invoiceFixedAmount{ get{return this._invoiceFixedAmount;} set{this._invoiceFixedAmount = value;}} 
		/// <summary>
		/// Special costs
		/// </summary>
		public CP_DataType specialCosts{ get{return this._specialCosts;} set{this._specialCosts = value;}} 
		/// <summary>
		/// Amount for doctors/treatment
		/// </summary>
		public CP_DataType amountForDoctorsTreatment{ get{return this._amountForDoctorsTreatment;} set{this._amountForDoctorsTreatment = value;}} 
		/// <summary>
		/// Responsible physician
		/// </summary>
		public XCN_DataType responsiblePhysician{ get{return this._responsiblePhysician;} set{this._responsiblePhysician = value;}} 
		/// <summary>
		/// Cost center
		/// </summary>
		public CX_DataType costCenter{ get{return this._costCenter;} set{this._costCenter = value;}} 
		/// <summary>
		/// Invoice prepaid amount
		/// </summary>
		public CP_DataType invoicePrepaidAmount{ get{return this._invoicePrepaidAmount;} set{this._invoicePrepaidAmount = value;}} 
		/// <summary>
		/// Total invoice amount without prepaid amount
		/// </summary>
		public CP_DataType totalInvoiceAmountWithoutPrepaidAmount{ get{return this._totalInvoiceAmountWithoutPrepaidAmount;} set{this._totalInvoiceAmountWithoutPrepaidAmount = value;}} 
		/// <summary>
		/// Total amount of VAT
		/// </summary>
		public CP_DataType totalAmountOfVat{ get{return this._totalAmountOfVat;} set{this._totalAmountOfVat = value;}} 
		/// <summary>
		/// VAT rates applied
		/// </summary>
		public NM_DataType[] vatRatesApplied{ get{return this._vatRatesApplied;} set{this._vatRatesApplied = value;}} 
		/// <summary>
		/// Benefit group
		/// </summary>
		public CWE_DataType benefitGroup{ get{return this._benefitGroup;} set{this._benefitGroup = value;}} 
		/// <summary>
		/// Provider Tax ID
		/// </summary>
		public ST_DataType providerTaxId{ get{return this._providerTaxId;} set{this._providerTaxId = value;}} 
		/// <summary>
		/// Payer Tax ID
		/// </summary>
		public ST_DataType payerTaxId{ get{return this._payerTaxId;} set{this._payerTaxId = value;}} 
		/// <summary>
		/// Provider Tax Status
		/// </summary>
		public CWE_DataType providerTaxStatus{ get{return this._providerTaxStatus;} set{this._providerTaxStatus = value;}} 
		/// <summary>
		/// Payer Tax Status
		/// </summary>
		public CWE_DataType payerTaxStatus{ get{return this._payerTaxStatus;} set{this._payerTaxStatus = value;}} 
		/// <summary>
		/// Sales Tax ID
		/// </summary>
		public ST_DataType salesTaxId{ get{return this._salesTaxId;} set{this._salesTaxId = value;}} 

	    #endregion

	    #region Methods

		/* Parser handles turning the HL7-encoded string into a .NET object graph.
		 * The object attributes and constructors need to be setup before you can 
		 * call Parser */

		protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
		{
		
	// Repetitions are gathered here during the loop and published once after it, so every parse
	// assigns the property a fresh array.
	var vatRatesAppliedList = new List<NM_DataType>();

	// Index 0 of the result is the first field after the segment name. Case 0 maps it to
	// providerInvoiceNumber, the field that SegmentToString writes right after "IVC" and its
	// separator.
	string[] pHL7Values = this.RemoveSegHeadAndSplit(str, fieldSeperator);

	for (int i = 0; i < pHL7Values.Length; i++) 
	{
		// Empty positions are skipped, so a property keeps its previous value (null on a new
		// object) rather than receiving an empty data-type object. For split values "A", "", "B",
		// only positions 0 and 2 are set.
		if(pHL7Values[i] != "")
	    {
		 // The switch has no default, so any position past 29 is read and then ignored.
		 switch (i)
	     {
		// Each case hands the raw field text, still containing any inner encoding characters, to
		// the data type's constructor together with the full encoding set.
		case 0: this.providerInvoiceNumber = new EI_DataType(pHL7Values[i], encodingChars, false); break;
		case 1: this.payerInvoiceNumber = new EI_DataType(pHL7Values[i], encodingChars, false); break;
		case 2: this.contractAgreementNumber = new EI_DataType(pHL7Values[i], encodingChars, false); break;
		case 3: this.invoiceControl = new CWE_DataType(pHL7Values[i], encodingChars, false); break;
		case 4: this.invoiceReason = new CWE_DataType(pHL7Values[i], encodingChars, false); break;
		case 5: this.invoiceType = new CWE_DataType(pHL7Values[i], encodingChars, false); break;
		case 6: this.invoiceDateTime = new DTM_DataType(pHL7Values[i], encodingChars, false); break;
		case 7: this.invoiceAmount = new CP_DataType(pHL7Values[i], encodingChars, false); break;
		case 8: this.paymentTerms = new ST_DataType(pHL7Values[i], encodingChars, false); break;
		case 9: this.providerOrganization = new XON_DataType(pHL7Values[i], encodingChars, false); break;
		case 10: this.payerOrganization = new XON_DataType(pHL7Values[i], encodingChars, false); break;
		case 11: this.attention = new XCN_DataType(pHL7Values[i], encodingChars, false); break;
		case 12: this.lastInvoiceIndicator = new ID_DataType(pHL7Values[i], encodingChars, false); break;
		case 13: this.invoiceBookingPeriod = new DTM_DataType(pHL7Values[i], encodingChars, false); break;
		case 14: this.origin = new ST_DataType(pHL7Values[i], encodingChars, false); break;
		case 15: this.invoiceFixedAmount = new CP_DataType(pHL7Values[i], encodingChars, false); break;
		case 16: this.specialCosts = new CP_DataType(pHL7Values[i], encodingChars, false); break;
		case 17: this.amountForDoctorsTreatment = new CP_DataType(pHL7Values[i], encodingChars, false); break;
		case 18: this.responsiblePhysician = new XCN_DataType(pHL7Values[i], encodingChars, false); break;
		case 19: this.costCenter = new CX_DataType(pHL7Values[i], encodingChars, false); break;
		case 20: this.invoicePrepaidAmount = new CP_DataType(pHL7Values[i], encodingChars, false); break;
		case 21: this.totalInvoiceAmountWithoutPrepaidAmount = new CP_DataType(pHL7Values[i], encodingChars, false); break;
		case 22: this.totalAmountOfVat = new CP_DataType(pHL7Values[i], encodingChars, false); break;
		// Only this position accumulates. Each repetition at index 23 adds one entry instead of
		// overwriting the previous one.
		case 23:
			// String.Split keeps empty pieces. If "~" is the repetition character, "5~~7" yields
			// three entries, and the middle one is built from an empty string.
			foreach (var rep in pHL7Values[i].Split(encodingChars[REPETITION_SEPERATOR]))
				vatRatesAppliedList.Add(new NM_DataType(rep, encodingChars, false));
			break;
		case 24: this.benefitGroup = new CWE_DataType(pHL7Values[i], encodingChars, false); break;
		case 25: this.providerTaxId = new ST_DataType(pHL7Values[i], encodingChars, false); break;
		case 26: this.payerTaxId = new ST_DataType(pHL7Values[i], encodingChars, false); break;
		case 27: this.providerTaxStatus = new CWE_DataType(pHL7Values[i], encodingChars, false); break;
		case 28: this.payerTaxStatus = new CWE_DataType(pHL7Values[i], encodingChars, false); break;
		// Position 29 is the last one mapped, and SegmentToString walks these same thirty
		// positions in this order.
		case 29: this.salesTaxId = new ST_DataType(pHL7Values[i], encodingChars, false); break;
	     }
		}
		}

	// After any parse this property is non-null. With no position 23 it becomes an empty array,
	// which replaces any previously assigned value; SegmentToString treats empty and null alike.
	this.vatRatesApplied = vatRatesAppliedList.ToArray();

		}

		/* SegmentToString handles turning the .NET object graph into an HL7-encoded string. */

		protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
		{
		
	// strHL7 is the output. fieldValue is a scratch buffer that also holds separators owed for
	// absent fields until a later block appends them.
	var strHL7 = new StringBuilder();
	var fieldValue = new StringBuilder();
	char fieldSep = fieldSeperator;
		// This separator precedes position 0, so the first field block never adds one of its own.
		strHL7.Append("IVC" + fieldSep);
		// Every block below follows one pattern: a present field adds a separator and its ToString
		// text, while an absent field either defers its separator or writes it at once.
		if(this.providerInvoiceNumber != null)
		{
		    // No leading separator here, unlike every later present field, because the separator
		    // written with the segment name already precedes it.
		    fieldValue.Append(this.providerInvoiceNumber.ToString(encodingChars, false));	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		else
		{
		    // The first field's absence adds nothing. The separator after the segment name already
		    // marks its position, and every later present field adds its own leading separator.
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		if(this.payerInvoiceNumber != null)
		{
			// Anything still pending in fieldValue from earlier absent fields goes out together
			// with this separator and the value. Skipped positions therefore reappear as
			// consecutive separators.
			fieldValue.Append(fieldSep);
		    fieldValue.Append(this.payerInvoiceNumber.ToString(encodingChars, false));	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		else
		{
		    // An absent field's separator only waits in fieldValue. It reaches the output only if
		    // some later block appends fieldValue; otherwise it is dropped when the method
		    // returns.
		    fieldValue.Append(fieldSep); 		
		}
		if(this.contractAgreementNumber != null)
		{
			// Worked case: providerInvoiceNumber "A", payerInvoiceNumber null and
			// contractAgreementNumber "C" give "IVC|A", then a pending "|", then "|C". The text
			// reads "IVC|A||C", keeping the empty position.
			fieldValue.Append(fieldSep);
		    fieldValue.Append(this.contractAgreementNumber.ToString(encodingChars, false));	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		else
		{
		    fieldValue.Append(fieldSep); 		
		}
		if(this.invoiceControl != null)
		{
			fieldValue.Append(fieldSep);
		    fieldValue.Append(this.invoiceControl.ToString(encodingChars, false));	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		else
		{
		    // This absent branch appends at once, writing its own separator plus any pending ones.
		    // Positions up to here therefore always appear in the output, even when nothing later
		    // is set.
		    fieldValue.Append(fieldSep); 	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		if(this.invoiceReason != null)
		{
			fieldValue.Append(fieldSep);
		    fieldValue.Append(this.invoiceReason.ToString(encodingChars, false));	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		else
		{
		    fieldValue.Append(fieldSep); 	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		if(this.invoiceType != null)
		{
			fieldValue.Append(fieldSep);
		    fieldValue.Append(this.invoiceType.ToString(encodingChars, false));	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		else
		{
		    fieldValue.Append(fieldSep); 	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		if(this.invoiceDateTime != null)
		{
			fieldValue.Append(fieldSep);
		    fieldValue.Append(this.invoiceDateTime.ToString(encodingChars, false));	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		else
		{
		    fieldValue.Append(fieldSep); 	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		if(this.invoiceAmount != null)
		{
			fieldValue.Append(fieldSep);
		    fieldValue.Append(this.invoiceAmount.ToString(encodingChars, false));	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		else
		{
		    fieldValue.Append(fieldSep); 	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		if(this.paymentTerms != null)
		{
			fieldValue.Append(fieldSep);
		    fieldValue.Append(this.paymentTerms.ToString(encodingChars, false));	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		else
		{
		    // The separator is only pending here, but the providerOrganization block right after
		    // always writes it, whether that field is present or not.
		    fieldValue.Append(fieldSep); 		
		}
		if(this.providerOrganization != null)
		{
			fieldValue.Append(fieldSep);
		    fieldValue.Append(this.providerOrganization.ToString(encodingChars, false));	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		else
		{
		    fieldValue.Append(fieldSep); 	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		if(this.payerOrganization != null)
		{
			fieldValue.Append(fieldSep);
		    fieldValue.Append(this.payerOrganization.ToString(encodingChars, false));	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		else
		{
		    fieldValue.Append(fieldSep); 	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		if(this.attention != null)
		{
			fieldValue.Append(fieldSep);
		    fieldValue.Append(this.attention.ToString(encodingChars, false));	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		else
		{
		    // Absent positions 11 to 23 all defer their separators. A run of them is written only
		    // by a later present field or by the benefitGroup branch.
		    fieldValue.Append(fieldSep); 		
		}
		if(this.lastInvoiceIndicator != null)
		{
			fieldValue.Append(fieldSep);
		    fieldValue.Append(this.lastInvoiceIndicator.ToString(encodingChars, false));	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		else
		{
		    fieldValue.Append(fieldSep); 		
		}
		if(this.invoiceBookingPeriod != null)
		{
			fieldValue.Append(fieldSep);
		    fieldValue.Append(this.invoiceBookingPeriod.ToString(encodingChars, false));	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		else
		{
		    fieldValue.Append(fieldSep); 		
		}
		if(this.origin != null)
		{
			fieldValue.Append(fieldSep);
		    fieldValue.Append(this.origin.ToString(encodingChars, false));	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		else
		{
		    fieldValue.Append(fieldSep); 		
		}
		if(this.invoiceFixedAmount != null)
		{
			fieldValue.Append(fieldSep);
		    fieldValue.Append(this.invoiceFixedAmount.ToString(encodingChars, false));	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		else
		{
		    fieldValue.Append(fieldSep); 		
		}
		if(this.specialCosts != null)
		{
			fieldValue.Append(fieldSep);
		    fieldValue.Append(this.specialCosts.ToString(encodingChars, false));	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		else
		{
		    fieldValue.Append(fieldSep); 		
		}
		if(this.amountForDoctorsTreatment != null)
		{
			fieldValue.Append(fieldSep);
		    fieldValue.Append(this.amountForDoctorsTreatment.ToString(encodingChars, false));	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		else
		{
		    fieldValue.Append(fieldSep); 		
		}
		if(this.responsiblePhysician != null)
		{
			fieldValue.Append(fieldSep);
		    fieldValue.Append(this.responsiblePhysician.ToString(encodingChars, false));	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		else
		{
		    fieldValue.Append(fieldSep); 		
		}
		if(this.costCenter != null)
		{
			fieldValue.Append(fieldSep);
		    fieldValue.Append(this.costCenter.ToString(encodingChars, false));	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		else
		{
		    fieldValue.Append(fieldSep); 		
		}
		if(this.invoicePrepaidAmount != null)
		{
			fieldValue.Append(fieldSep);
		    fieldValue.Append(this.invoicePrepaidAmount.ToString(encodingChars, false));	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		else
		{
		    fieldValue.Append(fieldSep); 		
		}
		if(this.totalInvoiceAmountWithoutPrepaidAmount != null)
		{
			fieldValue.Append(fieldSep);
		    fieldValue.Append(this.totalInvoiceAmountWithoutPrepaidAmount.ToString(encodingChars, false));	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		else
		{
		    fieldValue.Append(fieldSep); 		
		}
		if(this.totalAmountOfVat != null)
		{
			fieldValue.Append(fieldSep);
		    fieldValue.Append(this.totalAmountOfVat.ToString(encodingChars, false));	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		else
		{
		    fieldValue.Append(fieldSep); 		
		}
		// Count() is the LINQ extension from System.Linq. An empty array is handled like null: no
		// repetition text is written, and the separator stays pending.
		if(vatRatesApplied != null && vatRatesApplied.Count() > 0)
		{
			// The leading separator and any pending ones are flushed first. The fresh buffer below
			// then starts empty, so its Length can tell the first repetition from later ones.
			fieldValue.Append(fieldSep);
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
			foreach (var item in vatRatesApplied) {
				// Length is zero only before the first item has written text. For rates 5 and 7,
				// the field becomes "5", then the repetition character, then "7".
				if(fieldValue.Length > 0)
					fieldValue.Append(encodingChars[REPETITION_SEPERATOR]);
				fieldValue.Append(item.ToString(encodingChars, false));
			}
			strHL7.Append(fieldValue);
		    fieldValue = new StringBuilder();	
		}
		else
		{
		    fieldValue.Append(fieldSep); 		
		}
		if(this.benefitGroup != null)
		{
			fieldValue.Append(fieldSep);
		    fieldValue.Append(this.benefitGroup.ToString(encodingChars, false));	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		else
		{
		    // Appending here writes every separator pending from positions 11 to 23, so the output
		    // always reaches position 24. With every property null, the method returns "IVC"
		    // followed by 25 separators, and positions 25 to 29 leave nothing.
		    fieldValue.Append(fieldSep); 	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		if(this.providerTaxId != null)
		{
			fieldValue.Append(fieldSep);
		    fieldValue.Append(this.providerTaxId.ToString(encodingChars, false));	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		else
		{
		    fieldValue.Append(fieldSep); 		
		}
		if(this.payerTaxId != null)
		{
			fieldValue.Append(fieldSep);
		    fieldValue.Append(this.payerTaxId.ToString(encodingChars, false));	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		else
		{
		    fieldValue.Append(fieldSep); 		
		}
		if(this.providerTaxStatus != null)
		{
			fieldValue.Append(fieldSep);
		    fieldValue.Append(this.providerTaxStatus.ToString(encodingChars, false));	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		else
		{
		    fieldValue.Append(fieldSep); 		
		}
		if(this.payerTaxStatus != null)
		{
			fieldValue.Append(fieldSep);
		    fieldValue.Append(this.payerTaxStatus.ToString(encodingChars, false));	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		else
		{
		    fieldValue.Append(fieldSep); 		
		}
		if(this.salesTaxId != null)
		{
			fieldValue.Append(fieldSep);
		    fieldValue.Append(this.salesTaxId.ToString(encodingChars, false));	
			strHL7.Append(fieldValue);
			fieldValue = new StringBuilder();
		}
		else
		{
		    fieldValue.Append(fieldSep); 		
		}
	// Separators still pending after position 24 are discarded here, because only strHL7 is
	// returned. Trailing absent tax fields therefore add no empty positions at the end.
	return strHL7.ToString();
		
		}
		#endregion
	}
}
