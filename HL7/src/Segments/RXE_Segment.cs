/*
 * Converts one pharmacy order segment between its delimited text and a set of typed properties,
 * one property per field position. The text constructors pass the text and separators to the
 * inherited SegmentParser, and Parser, the override here, walks the split fields by position and
 * stores a raw string, a typed value or an array of repetitions for each. SegmentToString goes the
 * other way: it writes the header and then the fields in the same positional order, so a field's
 * index in Parser and its place in the writer must always change together. A null property means
 * absent. From giveDosageForm on, the separators of absent fields are held back and written only
 * ahead of a later present field.
 */
using HL7.DataTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Segments
{
    /// <summary>
    /// Holds one pharmacy order segment. Each field is a typed value, and a field left out of the
    /// text stays null. Repeating fields are arrays, and after parsing they are empty rather than
    /// null.
    /// </summary>
    public class RXE_Segment : Segment
    {
        /// <summary>
        /// Backing fields, one for each Parser index from 0 to 44 and in that order. None has an
        /// initial value, so on a default-constructed instance each one is null, the arrays
        /// included.
        /// </summary>
        private string quantityTimingV;
        private CWE_DataType giveCodeV;
        private NM_DataType giveAmountMinimumV;
        private NM_DataType giveAmountMaximumV;
        private CWE_DataType giveUnitsV;
        private CWE_DataType giveDosageFormV;
        /// <summary>
        /// The first of the eight array-backed fields. After Parser each holds an empty array when
        /// its text was absent. SegmentToString treats null and a zero-length array alike, so
        /// either one marks the field absent.
        /// </summary>
        private CWE_DataType[] providerSAdministrationInstructionsV;
        private string deliverToLocationV;
        private ID_DataType substitutionStatusV;
        private NM_DataType dispenseAmountV;
        private CWE_DataType dispenseUnitsV;
        private NM_DataType numberOfRefillsV;
        private XCN_DataType[] orderingProviderSDeaNumberV;
        private XCN_DataType[] pharmacistTreatmentSupplierSVerifierIdV;
        private ST_DataType prescriptionNumberV;
        private NM_DataType numberOfRefillsRemainingV;
        private NM_DataType numberOfRefillsDosesDispensedV;
        private DTM_DataType dTOfMostRecentRefillOrDoseDispensedV;
        private CQ_DataType totalDailyDoseV;
        private ID_DataType needsHumanReviewV;
        private CWE_DataType[] pharmacyTreatmentSupplierSSpecialDispensingInstructionsV;
        private ST_DataType givePerTimeUnitV;
        private ST_DataType giveRateAmountV;
        private CWE_DataType giveRateUnitsV;
        private NM_DataType giveStrengthV;
        private CWE_DataType giveStrengthUnitsV;
        private CWE_DataType[] giveIndicationV;
        private NM_DataType dispensePackageSizeV;
        private CWE_DataType dispensePackageSizeUnitV;
        private ID_DataType dispensePackageMethodV;
        private CWE_DataType[] supplementaryCodeV;
        private DTM_DataType originalOrderDateTimeV;
        private NM_DataType giveDrugStrengthVolumeV;
        private CWE_DataType giveDrugStrengthVolumeUnitsV;
        private CWE_DataType controlledSubstanceScheduleV;
        private ID_DataType formularyStatusV;
        private CWE_DataType[] pharmaceuticalSubstanceAlternativeV;
        private CWE_DataType pharmacyOfMostRecentFillV;
        private NM_DataType initialDispenseAmountV;
        private CWE_DataType dispensingPharmacyV;
        private XAD_DataType dispensingPharmacyAddressV;
        private PL_DataType deliverToPatientLocationV;
        private XAD_DataType deliverToAddressV;
        private ID_DataType pharmacyOrderTypeV;
        private XTN_DataType[] pharmacyPhoneNumberV;

		#region Public_Properties
		/// <summary>
		/// Kept as raw text: it is neither parsed into a data type nor escaped when written back.
		/// </summary>
		public string quantityTiming
        {
            get { return quantityTimingV; }
            set { quantityTimingV = value; }
        }

        /// <summary>
        /// Parser index 1. The writer commits this slot's separator even when the value is null, so
        /// a value set here always lands in the second position after the header.
        /// </summary>
        public CWE_DataType giveCode
        {
            get { return giveCodeV; }
            set { giveCodeV = value; }
        }

        /// <summary>
        /// Parser index 2. This is the last field whose separator is committed at once when the
        /// value is null.
        /// </summary>
        public NM_DataType giveAmountMinimum
        {
            get { return giveAmountMinimumV; }
            set { giveAmountMinimumV = value; }
        }

        /// <summary>
        /// Parser index 3. When this is null its separator is only held, but the giveUnits branch
        /// always commits tmpVal, null or not, so this slot is never dropped from the output.
        /// </summary>
        public NM_DataType giveAmountMaximum
        {
            get { return giveAmountMaximumV; }
            set { giveAmountMaximumV = value; }
        }

        /// <summary>
        /// Parser index 4. Writing this field commits all pending separators whether it is set or
        /// not, so every position up to here is present in the output.
        /// </summary>
        public CWE_DataType giveUnits
        {
            get { return giveUnitsV; }
            set { giveUnitsV = value; }
        }

        /// <summary>
        /// Parser index 5. This is the first field whose held separator can be dropped when no
        /// later field has a value.
        /// </summary>
        public CWE_DataType giveDosageForm
        {
            get { return giveDosageFormV; }
            set { giveDosageFormV = value; }
        }

        /// <summary>
        /// Repeating field. On output its items are joined with encodingChars[REPETITION_SEPERATOR].
        /// </summary>
        public CWE_DataType[] providerSAdministrationInstructions
        {
            // The getter returns the stored array itself, and the setter keeps the caller's
            // reference. Items changed in that array after it is assigned therefore show up in the
            // next output.
            get { return providerSAdministrationInstructionsV; }
            set { providerSAdministrationInstructionsV = value; }
        }

        /// <summary>
        /// Kept as raw text, like quantityTiming, and written back verbatim.
        /// </summary>
        public string deliverToLocation
        {
            // Parser index 7. The writer tests this only against null, so an empty string still
            // counts as present: it flushes held separators and writes a separator with nothing
            // after it.
            get { return deliverToLocationV; }
            set { deliverToLocationV = value; }
        }

        /// <summary>
        /// Parser index 8, parsed as ID_DataType.
        /// </summary>
        public ID_DataType substitutionStatus
        {
            get { return substitutionStatusV; }
            set { substitutionStatusV = value; }
        }

        /// <summary>
        /// Parser index 9, a numeric NM_DataType value.
        /// </summary>
        public NM_DataType dispenseAmount
        {
            get { return dispenseAmountV; }
            set { dispenseAmountV = value; }
        }

        public CWE_DataType dispenseUnits
        {
            get { return dispenseUnitsV; }
            set { dispenseUnitsV = value; }
        }

        /// <summary>
        /// Parser index 11, which is field 12 of the segment.
        /// </summary>
        public NM_DataType numberOfRefills
        {
            get { return numberOfRefillsV; }
            set { numberOfRefillsV = value; }
        }

        /// <summary>
        /// Repeating field, written like providerSAdministrationInstructions.
        /// </summary>
        public XCN_DataType[] orderingProviderSDeaNumber
        {
            // Parser index 12. Each repetition in the text becomes its own XCN_DataType element.
            get { return orderingProviderSDeaNumberV; }
            set { orderingProviderSDeaNumberV = value; }
        }

        public XCN_DataType[] pharmacistTreatmentSupplierSVerifierId
        {
            // Parser index 13. This is the second XCN_DataType array, split and joined the same
            // way as index 12.
            get { return pharmacistTreatmentSupplierSVerifierIdV; }
            set { pharmacistTreatmentSupplierSVerifierIdV = value; }
        }

        public ST_DataType prescriptionNumber
        {
            // Parser index 14, which is field 15 of the segment, held as ST_DataType text.
            get { return prescriptionNumberV; }
            set { prescriptionNumberV = value; }
        }

        public NM_DataType numberOfRefillsRemaining
        {
            // Parser indexes 15 and 16 both hold NM_DataType counts.
            get { return numberOfRefillsRemainingV; }
            set { numberOfRefillsRemainingV = value; }
        }

        public NM_DataType numberOfRefillsDosesDispensed
        {
            get { return numberOfRefillsDosesDispensedV; }
            set { numberOfRefillsDosesDispensedV = value; }
        }

        public DTM_DataType dTOfMostRecentRefillOrDoseDispensed
        {
            // Parser index 17, a DTM_DataType date/time value.
            get { return dTOfMostRecentRefillOrDoseDispensedV; }
            set { dTOfMostRecentRefillOrDoseDispensedV = value; }
        }

        public CQ_DataType totalDailyDose
        {
            // Parser index 18, the only CQ_DataType field in the segment.
            get { return totalDailyDoseV; }
            set { totalDailyDoseV = value; }
        }

        public ID_DataType needsHumanReview
        {
            // Parser index 19, an ID_DataType value.
            get { return needsHumanReviewV; }
            set { needsHumanReviewV = value; }
        }

        public CWE_DataType[] pharmacyTreatmentSupplierSSpecialDispensingInstructions
        {
            // Parser index 20. This is a repeating CWE_DataType field, joined with the repetition
            // separator on output.
            get { return pharmacyTreatmentSupplierSSpecialDispensingInstructionsV; }
            set { pharmacyTreatmentSupplierSSpecialDispensingInstructionsV = value; }
        }

        public ST_DataType givePerTimeUnit
        {
            // Parser indexes 21 and 22 are stored as ST_DataType text, not as NM_DataType numbers,
            // so their content is never read as a number here.
            get { return givePerTimeUnitV; }
            set { givePerTimeUnitV = value; }
        }

        public ST_DataType giveRateAmount
        {
            get { return giveRateAmountV; }
            set { giveRateAmountV = value; }
        }

        public CWE_DataType giveRateUnits
        {
            // Parser index 23, a coded CWE_DataType value.
            get { return giveRateUnitsV; }
            set { giveRateUnitsV = value; }
        }

        public NM_DataType giveStrength
        {
            // Parser index 24, with its units at index 25.
            get { return giveStrengthV; }
            set { giveStrengthV = value; }
        }

        public CWE_DataType giveStrengthUnits
        {
            get { return giveStrengthUnitsV; }
            set { giveStrengthUnitsV = value; }
        }

        public CWE_DataType[] giveIndication
        {
            // Parser index 26, a repeating CWE_DataType field.
            get { return giveIndicationV; }
            set { giveIndicationV = value; }
        }

        public NM_DataType dispensePackageSize
        {
            // Parser indexes 27 to 29 are a number, a coded unit and an ID_DataType value, in that
            // order.
            get { return dispensePackageSizeV; }
            set { dispensePackageSizeV = value; }
        }

        public CWE_DataType dispensePackageSizeUnit
        {
            get { return dispensePackageSizeUnitV; }
            set { dispensePackageSizeUnitV = value; }
        }

        public ID_DataType dispensePackageMethod
        {
            get { return dispensePackageMethodV; }
            set { dispensePackageMethodV = value; }
        }

        public CWE_DataType[] supplementaryCode
        {
            // Parser index 30, a repeating CWE_DataType field.
            get { return supplementaryCodeV; }
            set { supplementaryCodeV = value; }
        }

        public DTM_DataType originalOrderDateTime
        {
            // Parser index 31, a DTM_DataType value.
            get { return originalOrderDateTimeV; }
            set { originalOrderDateTimeV = value; }
        }

        public NM_DataType giveDrugStrengthVolume
        {
            // Parser indexes 32 and 33 are a number and its coded unit.
            get { return giveDrugStrengthVolumeV; }
            set { giveDrugStrengthVolumeV = value; }
        }

        public CWE_DataType giveDrugStrengthVolumeUnits
        {
            get { return giveDrugStrengthVolumeUnitsV; }
            set { giveDrugStrengthVolumeUnitsV = value; }
        }

        public CWE_DataType controlledSubstanceSchedule
        {
            // Parser index 34, a coded CWE_DataType value.
            get { return controlledSubstanceScheduleV; }
            set { controlledSubstanceScheduleV = value; }
        }

        public ID_DataType formularyStatus
        {
            // Parser index 35, an ID_DataType value.
            get { return formularyStatusV; }
            set { formularyStatusV = value; }
        }

        public CWE_DataType[] pharmaceuticalSubstanceAlternative
        {
            // Parser index 36, a repeating CWE_DataType field.
            get { return pharmaceuticalSubstanceAlternativeV; }
            set { pharmaceuticalSubstanceAlternativeV = value; }
        }

        public CWE_DataType pharmacyOfMostRecentFill
        {
            // Parser indexes 37 to 39 are a coded value, a number and a coded value.
            get { return pharmacyOfMostRecentFillV; }
            set { pharmacyOfMostRecentFillV = value; }
        }

        public NM_DataType initialDispenseAmount
        {
            get { return initialDispenseAmountV; }
            set { initialDispenseAmountV = value; }
        }

        public CWE_DataType dispensingPharmacy
        {
            get { return dispensingPharmacyV; }
            set { dispensingPharmacyV = value; }
        }

        public XAD_DataType dispensingPharmacyAddress
        {
            // Parser index 40. Index 42 uses the same XAD_DataType.
            get { return dispensingPharmacyAddressV; }
            set { dispensingPharmacyAddressV = value; }
        }

        public PL_DataType deliverToPatientLocation
        {
            // Parser index 41, the only PL_DataType field, which sits between the two XAD_DataType
            // fields.
            get { return deliverToPatientLocationV; }
            set { deliverToPatientLocationV = value; }
        }

        public XAD_DataType deliverToAddress
        {
            get { return deliverToAddressV; }
            set { deliverToAddressV = value; }
        }

        public ID_DataType pharmacyOrderType
        {
            // Parser index 43, an ID_DataType value.
            get { return pharmacyOrderTypeV; }
            set { pharmacyOrderTypeV = value; }
        }

        public XTN_DataType[] pharmacyPhoneNumber
        {
            // Parser index 44, the last position Parser maps and the last field SegmentToString
            // writes.
            get { return pharmacyPhoneNumberV; }
            set { pharmacyPhoneNumberV = value; }
        }
		#endregion
		#region Constructors
		/// <summary>
		/// Leaves every field null, so SegmentToString writes only the header until properties are
		/// set.
		/// </summary>
		public RXE_Segment()
            : base() { }

        /// <summary>
        /// Uses the default separators: '|' between fields, with '^', '~', '\\', '&amp;' as the
        /// encoding characters. The writer treats encodingChars[REPETITION_SEPERATOR] ('~' here) as the repetition
        /// separator.
        /// </summary>
        public RXE_Segment(string str)
        {
            // Writing back with the same separators keeps the component and repetition characters
            // matched to what was read.
            this.SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// For messages whose header declares other separators. encodingChars must keep the same
        /// order as the default, because index 1 is used as the repetition separator.
        /// </summary>
        public RXE_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            // encodingChars is used as given, with no length check here. It needs an entry at
            // REPETITION_SEPERATOR as soon as any repeating field has text to split.
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }
        #endregion

        /// <summary>
        /// Maps each field position to its property. Index 0 is the field written right after
        /// "RXE", so index n is field n+1 of the segment. Call this on a fresh instance: fields
        /// that are empty in the text are skipped, not cleared.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Collects the repeating fields. Each non-empty field is split on the repetition
            // separator, and every repetition adds one element.
            List<CWE_DataType> providerSAdministrationInstructionsL = new List<CWE_DataType>();
            List<XCN_DataType> orderingProviderSDeaNumberL = new List<XCN_DataType>();
            List<XCN_DataType> pharmacistTreatmentSupplierSVerifierIdL = new List<XCN_DataType>();
            List<CWE_DataType> pharmacyTreatmentSupplierSSpecialDispensingInstructionsL = new List<CWE_DataType>();
            List<CWE_DataType> giveIndicationL = new List<CWE_DataType>();
            List<CWE_DataType> supplementaryCodeL = new List<CWE_DataType>();
            List<CWE_DataType> pharmaceuticalSubstanceAlternativeL = new List<CWE_DataType>();
            List<XTN_DataType> pharmacyPhoneNumberL = new List<XTN_DataType>();

            // The segment name is removed before splitting, so index 0 lines up with
            // quantityTiming.
            string[] segField = RemoveSegHeadAndSplit(str, fieldSeperator);

            // Visits only the positions the split produced. A shorter segment just ends early, and
            // properties for the missing positions keep their values. Example: with fields Q,
            // empty and 5 after the name, index 0 sets quantityTiming, index 1 is skipped and
            // index 2 sets giveAmountMinimum.
            for (int i = 0; i < segField.Length; i++)
            {
                // An empty field means absent, and the property keeps its current value. Positions
                // past index 44 match no branch and are dropped.
                if (segField[i] != "")
                {
                    // The else-if chain is keyed only by position. Moving or inserting a branch
                    // shifts every later field, and SegmentToString has to change in step or the
                    // round trip breaks.
                    if (i == 0)
                    {
                        // Stored unparsed, so any components or escapes in it come back out
                        // exactly as read.
                        quantityTiming = segField[i];
                    }
                    else if (i == 1)
                    {
                        // Each typed field is built from the whole field text with the same
                        // encodingChars and false as the third argument. SegmentToString passes
                        // that same false back to ToString.
                        giveCode = new CWE_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 2)
                    {
                        // NM_DataType is built from the text as given, and this method makes no
                        // numeric check of its own.
                        giveAmountMinimum = new NM_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 3)
                    {
                        giveAmountMaximum = new NM_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 4)
                    {
                        giveUnits = new CWE_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 5)
                    {
                        giveDosageForm = new CWE_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 6)
                    {
                        // String.Split keeps empty entries, so A~~B with the default characters
                        // gives three elements, the middle one built from an empty string. A field
                        // with no repetition separator gives a one-element list.
                        foreach (string rep in segField[i].Split(encodingChars[REPETITION_SEPERATOR])) providerSAdministrationInstructionsL.Add(new CWE_DataType(rep, encodingChars, false));
                    }
                    else if (i == 7)
                    {
                        // Copied without parsing, like index 0. Components and escapes inside it
                        // stay in the string just as read.
                        deliverToLocation = segField[i];
                    }
                    else if (i == 8)
                    {
                        substitutionStatus = new ID_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 9)
                    {
                        dispenseAmount = new NM_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 10)
                    {
                        dispenseUnits = new CWE_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 11)
                    {
                        numberOfRefills = new NM_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 12)
                    {
                        // The same split-and-add pattern as index 6, here building XCN_DataType
                        // items.
                        foreach (string rep in segField[i].Split(encodingChars[REPETITION_SEPERATOR])) orderingProviderSDeaNumberL.Add(new XCN_DataType(rep, encodingChars, false));
                    }
                    else if (i == 13)
                    {
                        // A second XCN_DataType repeating field, filled the same way as index 12.
                        foreach (string rep in segField[i].Split(encodingChars[REPETITION_SEPERATOR])) pharmacistTreatmentSupplierSVerifierIdL.Add(new XCN_DataType(rep, encodingChars, false));
                    }
                    else if (i == 14)
                    {
                        prescriptionNumber = new ST_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 15)
                    {
                        numberOfRefillsRemaining = new NM_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 16)
                    {
                        numberOfRefillsDosesDispensed = new NM_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 17)
                    {
                        // A DTM_DataType value built from the raw field text.
                        dTOfMostRecentRefillOrDoseDispensed = new DTM_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 18)
                    {
                        totalDailyDose = new CQ_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 19)
                    {
                        needsHumanReview = new ID_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 20)
                    {
                        // A repeating field again. Each array-backed position uses the same split,
                        // build and add steps, only the item type differs.
                        foreach (string rep in segField[i].Split(encodingChars[REPETITION_SEPERATOR])) pharmacyTreatmentSupplierSSpecialDispensingInstructionsL.Add(new CWE_DataType(rep, encodingChars, false));
                    }
                    else if (i == 21)
                    {
                        // Indexes 21 and 22 are read into ST_DataType, so their text is kept and
                        // not parsed as a number.
                        givePerTimeUnit = new ST_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 22)
                    {
                        giveRateAmount = new ST_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 23)
                    {
                        giveRateUnits = new CWE_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 24)
                    {
                        giveStrength = new NM_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 25)
                    {
                        giveStrengthUnits = new CWE_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 26)
                    {
                        foreach (string rep in segField[i].Split(encodingChars[REPETITION_SEPERATOR])) giveIndicationL.Add(new CWE_DataType(rep, encodingChars, false));
                    }
                    else if (i == 27)
                    {
                        dispensePackageSize = new NM_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 28)
                    {
                        dispensePackageSizeUnit = new CWE_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 29)
                    {
                        dispensePackageMethod = new ID_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 30)
                    {
                        foreach (string rep in segField[i].Split(encodingChars[REPETITION_SEPERATOR])) supplementaryCodeL.Add(new CWE_DataType(rep, encodingChars, false));
                    }
                    else if (i == 31)
                    {
                        originalOrderDateTime = new DTM_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 32)
                    {
                        giveDrugStrengthVolume = new NM_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 33)
                    {
                        giveDrugStrengthVolumeUnits = new CWE_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 34)
                    {
                        controlledSubstanceSchedule = new CWE_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 35)
                    {
                        formularyStatus = new ID_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 36)
                    {
                        foreach (string rep in segField[i].Split(encodingChars[REPETITION_SEPERATOR])) pharmaceuticalSubstanceAlternativeL.Add(new CWE_DataType(rep, encodingChars, false));
                    }
                    else if (i == 37)
                    {
                        pharmacyOfMostRecentFill = new CWE_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 38)
                    {
                        initialDispenseAmount = new NM_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 39)
                    {
                        dispensingPharmacy = new CWE_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 40)
                    {
                        // Indexes 40 and 42 both use XAD_DataType, and index 41 between them uses
                        // PL_DataType. Mixing them up would put an address where a location
                        // belongs.
                        dispensingPharmacyAddress = new XAD_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 41)
                    {
                        deliverToPatientLocation = new PL_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 42)
                    {
                        deliverToAddress = new XAD_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 43)
                    {
                        pharmacyOrderType = new ID_DataType(segField[i], encodingChars, false);
                    }
                    else if (i == 44)
                    {
                        // The last mapped index. Any field after this one in the text is passed
                        // over and left out of the output.
                        foreach (string rep in segField[i].Split(encodingChars[REPETITION_SEPERATOR])) pharmacyPhoneNumberL.Add(new XTN_DataType(rep, encodingChars, false));
                    }
                }
            }
            // These are always assigned, even when empty, so after a parse the arrays are never
            // null.
            providerSAdministrationInstructions = providerSAdministrationInstructionsL.ToArray();
            // Unlike the single-value fields, which keep their old value when the text is empty,
            // these eight are replaced on every parse. An empty field therefore clears them to a
            // zero-length array.
            orderingProviderSDeaNumber = orderingProviderSDeaNumberL.ToArray();
            pharmacistTreatmentSupplierSVerifierId = pharmacistTreatmentSupplierSVerifierIdL.ToArray();
            pharmacyTreatmentSupplierSSpecialDispensingInstructions = pharmacyTreatmentSupplierSSpecialDispensingInstructionsL.ToArray();
            giveIndication = giveIndicationL.ToArray();
            supplementaryCode = supplementaryCodeL.ToArray();
            pharmaceuticalSubstanceAlternative = pharmaceuticalSubstanceAlternativeL.ToArray();
            pharmacyPhoneNumber = pharmacyPhoneNumberL.ToArray();

        }

        /// <summary>
        /// Writes "RXE", the field separator, and then the fields in the same order Parser reads
        /// them. Each present field is written as separator plus value.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // segStr is the finished output. tmpVal holds text that has not been committed yet.
            StringBuilder segStr = new StringBuilder();
            // Each branch below either commits tmpVal into segStr and starts a new builder, or
            // leaves separators pending in tmpVal. A reset is done by making a new StringBuilder,
            // so no text carries over between fields.
            StringBuilder tmpVal = new StringBuilder();

            // Field 1 (quantityTiming) follows this separator directly, so it gets no separator of
            // its own.
            segStr.Append("RXE" + fieldSeperator);

            // When quantityTiming is null, nothing is written here.
            if (quantityTiming != null)
            {
                // Nothing is pending yet, so going through tmpVal is the same as appending the
                // value directly. An empty string adds nothing, and the next separator follows the
                // header's one.
                tmpVal.Append(quantityTiming);
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }

            // ToString(encodingChars, false) renders the typed value with the caller's separators.
            // The false flag matches the one Parser used to build the value.
            if (giveCode != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(giveCode.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                // For these early fields, the separator for a null value is committed at once, so
                // the empty slot always appears in the output.
                tmpVal.Append(fieldSeperator);
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }

            // Like giveCode, this branch commits in both cases.
            if (giveAmountMinimum != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(giveAmountMinimum.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }

            if (giveAmountMaximum != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(giveAmountMaximum.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                // For a null field from here on, its separator is only held in tmpVal. It is
                // written out only when a later field has a value, and the held separators go out
                // ahead of that value. Separators still held at the end are dropped, so trailing
                // empty fields never appear. Example: with only quantityTiming "Q" and giveCode
                // "A" set, the output is "RXE|Q|A|||". That is the header, "Q", "A", the separator
                // committed for giveAmountMinimum, and the pair flushed by the null giveUnits.
                tmpVal.Append(fieldSeperator);
            }

            // tmpVal is committed whether this field is set or not, so a separator held for
            // giveAmountMaximum goes out here. Example: with giveAmountMaximum null and giveUnits
            // rendering as U, this appends two separators followed by U.
            if (giveUnits != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(giveUnits.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                // Flushes any separator held for giveAmountMaximum along with this one. This keeps
                // the field positions aligned.
                tmpVal.Append(fieldSeperator);
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }

            // From here on every scalar field follows one pattern. A present value flushes the
            // held separators plus its own, then itself. A null value only adds one more held
            // separator.
            if (giveDosageForm != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(giveDosageForm.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            // A null or empty array counts as absent and follows the held-separator rule.
            if (providerSAdministrationInstructions != null && providerSAdministrationInstructions.Count() != 0)
            {
                // The held separators and this field's own separator are flushed before the items.
                // Without this, tmpVal.Length would be non-zero and a stray repetition separator
                // would go in front of the first item.
                tmpVal.Append(fieldSeperator);
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
                // tmpVal was just emptied, so its length shows whether anything has been written
                // yet for this field.
                foreach (CWE_DataType v in providerSAdministrationInstructions)
                {
                    // The repetition separator goes only between items, never before the first
                    // one. For example, two items A and B become "A~B" with the default
                    // characters.
                    if (tmpVal.Length != 0)
                        tmpVal.Append(encodingChars[REPETITION_SEPERATOR]);
                    tmpVal.Append(v.ToString(encodingChars, false));
                }
                // The joined items are committed right after the field separator that went out
                // above, so the positions of later fields stay aligned.
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            // Written verbatim. The value passes through no ToString(encodingChars, ...) of a data
            // type.
            if (deliverToLocation != null)
            {
                // A non-null empty string counts as present here, so it flushes the held
                // separators and adds its own with nothing after it.
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(deliverToLocation);
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            if (substitutionStatus != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(substitutionStatus.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            // A numeric field, written through NM_DataType.ToString with the same separators.
            if (dispenseAmount != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(dispenseAmount.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            // Coded units follow their amount. If both are null they add two held separators.
            if (dispenseUnits != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(dispenseUnits.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            if (numberOfRefills != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(numberOfRefills.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            // The same layout as the first repeating field, here for XCN_DataType items.
            if (orderingProviderSDeaNumber != null && orderingProviderSDeaNumber.Count() != 0)
            {
                tmpVal.Append(fieldSeperator);
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
                foreach (XCN_DataType v in orderingProviderSDeaNumber)
                {
                    if (tmpVal.Length != 0)
                        tmpVal.Append(encodingChars[REPETITION_SEPERATOR]);
                    tmpVal.Append(v.ToString(encodingChars, false));
                }
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            // A second XCN_DataType array. If it is null or empty it adds one held separator, like
            // a scalar.
            if (pharmacistTreatmentSupplierSVerifierId != null && pharmacistTreatmentSupplierSVerifierId.Count() != 0)
            {
                tmpVal.Append(fieldSeperator);
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
                foreach (XCN_DataType v in pharmacistTreatmentSupplierSVerifierId)
                {
                    if (tmpVal.Length != 0)
                        tmpVal.Append(encodingChars[REPETITION_SEPERATOR]);
                    tmpVal.Append(v.ToString(encodingChars, false));
                }
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            // Example: with only prescriptionNumber set to P, the output is RXE, then 15 field
            // separators, then P. Four of those come from the committed early fields, nine are
            // held for indexes 5 to 13 and one is this field's own, which puts P back at index 14
            // for Parser.
            if (prescriptionNumber != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(prescriptionNumber.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            if (numberOfRefillsRemaining != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(numberOfRefillsRemaining.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            if (numberOfRefillsDosesDispensed != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(numberOfRefillsDosesDispensed.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            // A DTM_DataType value is written with the same encodingChars as the rest.
            if (dTOfMostRecentRefillOrDoseDispensed != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(dTOfMostRecentRefillOrDoseDispensed.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            // The CQ_DataType value renders its own components, using the characters in
            // encodingChars.
            if (totalDailyDose != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(totalDailyDose.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            if (needsHumanReview != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(needsHumanReview.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            // A repeating field. Its items are joined only between one another, never before the
            // first.
            if (pharmacyTreatmentSupplierSSpecialDispensingInstructions != null && pharmacyTreatmentSupplierSSpecialDispensingInstructions.Count() != 0)
            {
                tmpVal.Append(fieldSeperator);
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
                foreach (CWE_DataType v in pharmacyTreatmentSupplierSSpecialDispensingInstructions)
                {
                    if (tmpVal.Length != 0)
                        tmpVal.Append(encodingChars[REPETITION_SEPERATOR]);
                    tmpVal.Append(v.ToString(encodingChars, false));
                }
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            // Indexes 21 and 22 are written through ST_DataType.ToString like any other typed
            // value.
            if (givePerTimeUnit != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(givePerTimeUnit.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            if (giveRateAmount != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(giveRateAmount.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            if (giveRateUnits != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(giveRateUnits.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            if (giveStrength != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(giveStrength.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            if (giveStrengthUnits != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(giveStrengthUnits.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            // The same repeating-field layout, for index 26.
            if (giveIndication != null && giveIndication.Count() != 0)
            {
                tmpVal.Append(fieldSeperator);
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
                foreach (CWE_DataType v in giveIndication)
                {
                    if (tmpVal.Length != 0)
                        tmpVal.Append(encodingChars[REPETITION_SEPERATOR]);
                    tmpVal.Append(v.ToString(encodingChars, false));
                }
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            // Indexes 27 to 29 follow the scalar pattern one after another.
            if (dispensePackageSize != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(dispensePackageSize.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            if (dispensePackageSizeUnit != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(dispensePackageSizeUnit.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            if (dispensePackageMethod != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(dispensePackageMethod.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            // Index 30, a repeating CWE_DataType field.
            if (supplementaryCode != null && supplementaryCode.Count() != 0)
            {
                tmpVal.Append(fieldSeperator);
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
                foreach (CWE_DataType v in supplementaryCode)
                {
                    if (tmpVal.Length != 0)
                        tmpVal.Append(encodingChars[REPETITION_SEPERATOR]);
                    tmpVal.Append(v.ToString(encodingChars, false));
                }
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            // Index 31. If this is null and a later field is set, its slot shows up as one extra
            // separator ahead of that value.
            if (originalOrderDateTime != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(originalOrderDateTime.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            // Indexes 32 and 33 are a number and its coded unit.
            if (giveDrugStrengthVolume != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(giveDrugStrengthVolume.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            if (giveDrugStrengthVolumeUnits != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(giveDrugStrengthVolumeUnits.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            if (controlledSubstanceSchedule != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(controlledSubstanceSchedule.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            // Index 35, an ID_DataType value.
            if (formularyStatus != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(formularyStatus.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            // Index 36, the last repeating CWE_DataType field.
            if (pharmaceuticalSubstanceAlternative != null && pharmaceuticalSubstanceAlternative.Count() != 0)
            {
                tmpVal.Append(fieldSeperator);
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
                foreach (CWE_DataType v in pharmaceuticalSubstanceAlternative)
                {
                    if (tmpVal.Length != 0)
                        tmpVal.Append(encodingChars[REPETITION_SEPERATOR]);
                    tmpVal.Append(v.ToString(encodingChars, false));
                }
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            // Indexes 37 to 39 follow the scalar pattern.
            if (pharmacyOfMostRecentFill != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(pharmacyOfMostRecentFill.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            if (initialDispenseAmount != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(initialDispenseAmount.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            if (dispensingPharmacy != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(dispensingPharmacy.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            // The two XAD_DataType fields and the PL_DataType field between them are written in
            // the order Parser reads them: 40, 41, 42.
            if (dispensingPharmacyAddress != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(dispensingPharmacyAddress.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            if (deliverToPatientLocation != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(deliverToPatientLocation.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            if (deliverToAddress != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(deliverToAddress.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            // Index 43. A separator held here is written only if pharmacyPhoneNumber has items.
            if (pharmacyOrderType != null)
            {
                tmpVal.Append(fieldSeperator);
                tmpVal.Append(pharmacyOrderType.ToString(encodingChars, false));
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                tmpVal.Append(fieldSeperator);
            }

            // This is the last field, index 44. A separator held here, or earlier, is never
            // appended to segStr.
            if (pharmacyPhoneNumber != null && pharmacyPhoneNumber.Count() != 0)
            {
                // Flushes every separator held since the last present field. Example: if index 14
                // is the last present field before this one, indexes 15 to 43 hold 29 separators,
                // and with this field's own, 30 go out before the first phone number.
                tmpVal.Append(fieldSeperator);
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
                foreach (XTN_DataType v in pharmacyPhoneNumber)
                {
                    if (tmpVal.Length != 0)
                        tmpVal.Append(encodingChars[REPETITION_SEPERATOR]);
                    // Each XTN_DataType item is rendered with the same separators, and the
                    // repetition separator goes only between items.
                    tmpVal.Append(v.ToString(encodingChars, false));
                }
                segStr.Append(tmpVal);
                tmpVal = new StringBuilder();
            }
            else
            {
                // Nothing follows this field, so this separator and any others still held are
                // never committed.
                tmpVal.Append(fieldSeperator);
            }

            // tmpVal is discarded here, together with any separators for trailing absent fields.
            return segStr.ToString();
        }
    }
}
