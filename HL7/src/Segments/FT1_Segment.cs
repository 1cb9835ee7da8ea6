/*
 * Models one FT1 segment as forty-three properties and converts it to and from delimited text.
 * Each property is a plain get/set over its own private backing field. The string constructors
 * hand the text and the separator set to SegmentParser. Parser assigns the split fields by
 * position and turns the eight repeating fields into arrays. SegmentToString walks the same
 * properties in the same order, writing "FT1" and then each field, and keeps the separators of
 * absent fields in a second builder until a later field needs them. Parser's index chain and
 * SegmentToString's block order must stay aligned, because moving or inserting a field in only one
 * of them shifts every later field in the text.
 */
using HL7.DataTypes;
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;


namespace HL7.Segments
{
    /// <summary>
    /// Holds one FT1 (financial transaction) segment as typed fields. Parser fills them from
    /// delimited text, and SegmentToString writes them back in the same fixed order.
    /// </summary>
    public class FT1_Segment : Segment
    {
        /// <summary>
        /// Index 0 of the split fields. It is the only field written without a separator of its
        /// own, because the separator after "FT1" already comes before it.
        /// </summary>
        private SI_DataType setIdFt1Field;

        /// <summary>
        /// Index 1. When null on output, it owes one separator to the next field that is present.
        /// </summary>
        private ST_DataType transactionIdField;

        /// <summary>
        /// Index 2. When absent, its owed separator always reaches the output, because the date
        /// block that follows always flushes.
        /// </summary>
        private ST_DataType transactionBatchIdField;

        /// <summary>
        /// Index 3. It is one of three fields whose absence is written to the output at once
        /// instead of being carried forward.
        /// </summary>
        private DR_DataType transactionDateField;

        /// <summary>
        /// Index 4. Like every single-valued field, it stays null after parsing when its text is
        /// empty.
        /// </summary>
        private DTM_DataType transactionPostingDateField;

        /// <summary>
        /// Index 5. When null, it is flushed immediately, so its separator appears even if nothing
        /// follows it.
        /// </summary>
        private CWE_DataType transactionTypeField;

        /// <summary>
        /// Index 6. This is the last field whose absence is flushed at once rather than owed.
        /// </summary>
        private CWE_DataType transactionCodeField;

        /// <summary>
        /// Index 7. It is kept as a raw string, so Parser stores the text exactly as split and
        /// SegmentToString appends it without going through encodingChars.
        /// </summary>
        private string transactionDescriptionField;

        /// <summary>
        /// Index 8. It is a raw string like the description, and an empty string set by code counts
        /// as present on output.
        /// </summary>
        private string transactionDescriptionAltField;

        /// <summary>
        /// Index 9. It is the quantity whose absence the worked example on SegmentToString traces.
        /// </summary>
        private NM_DataType transactionQuantityField;

        /// <summary>
        /// Index 10. It is single-valued and written through its own ToString with encodingChars.
        /// </summary>
        private CP_DataType transactionAmountExtendedField;

        /// <summary>
        /// Index 11. It is single-valued, like the extended amount before it.
        /// </summary>
        private CP_DataType transactionAmountUnitField;

        /// <summary>
        /// Index 12.
        /// </summary>
        private CWE_DataType departmentCodeField;

        /// <summary>
        /// Index 13.
        /// </summary>
        private CWE_DataType healthPlanIdField;

        /// <summary>
        /// Index 14.
        /// </summary>
        private CP_DataType insuranceAmountField;

        /// <summary>
        /// Index 15. The whole field text, components included, goes to one value object.
        /// </summary>
        private PL_DataType assignedPatientLocationField;

        /// <summary>
        /// Index 16.
        /// </summary>
        private CWE_DataType feeScheduleField;

        /// <summary>
        /// Index 17. It is the last single-valued field before the first repeating one.
        /// </summary>
        private CWE_DataType patientTypeField;

        /// <summary>
        /// Index 18, a repeating field. After a parse it always holds a new array, which is empty
        /// when the field was absent.
        /// </summary>
        private CWE_DataType[] diagnosisCodeFt1Field;

        /// <summary>
        /// Index 19, a repeating field. Each repeat in the text becomes one element.
        /// </summary>
        private XCN_DataType[] performedByCodeField;

        /// <summary>
        /// Index 20, a repeating field, written with the same join as the two lists before it.
        /// </summary>
        private XCN_DataType[] orderedByCodeField;

        /// <summary>
        /// Index 21. It is single-valued, although it sits between repeating fields.
        /// </summary>
        private CP_DataType unitCostField;

        /// <summary>
        /// Index 22.
        /// </summary>
        private EI_DataType fillerOrderNumberField;

        /// <summary>
        /// Index 23, a repeating field.
        /// </summary>
        private XCN_DataType[] enteredByCodeField;

        /// <summary>
        /// Index 24. It is single-valued and comes right before its repeating list of modifiers.
        /// </summary>
        private CNE_DataType procedureCodeField;

        /// <summary>
        /// Index 25, a repeating field. It is joined back in array order.
        /// </summary>
        private CNE_DataType[] procedureCodeModifierField;

        /// <summary>
        /// Index 26.
        /// </summary>
        private CWE_DataType advancedBeneficiaryNoticeCodeField;

        /// <summary>
        /// Index 27.
        /// </summary>
        private CWE_DataType medicallyNecessaryDuplicateProcedureReasonField;

        /// <summary>
        /// Index 28.
        /// </summary>
        private CWE_DataType ndcCodeField;

        /// <summary>
        /// Index 29.
        /// </summary>
        private CX_DataType paymentReferenceIdField;

        /// <summary>
        /// Index 30, a repeating field. Each repeat is parsed into its own value, so "1~2" with '~'
        /// as the repetition character gives two keys.
        /// </summary>
        private SI_DataType[] transactionReferenceKeyField;

        /// <summary>
        /// Index 31, a repeating field. The ordering facility after it is single-valued.
        /// </summary>
        private XON_DataType[] performingFacilityField;

        /// <summary>
        /// Index 32. Only one value is held, so a repetition character in its text is not split
        /// here.
        /// </summary>
        private XON_DataType orderingFacilityField;

        /// <summary>
        /// Index 33.
        /// </summary>
        private CWE_DataType itemNumberField;

        /// <summary>
        /// Index 34.
        /// </summary>
        private ST_DataType modelNumberField;

        /// <summary>
        /// Index 35, the last repeating field in the segment.
        /// </summary>
        private CWE_DataType[] specialProcessingCodeField;

        /// <summary>
        /// Index 36.
        /// </summary>
        private CWE_DataType clinicCodeField;

        /// <summary>
        /// Index 37.
        /// </summary>
        private CX_DataType referralNumberField;

        /// <summary>
        /// Index 38.
        /// </summary>
        private CX_DataType authorizationNumberField;

        /// <summary>
        /// Index 39.
        /// </summary>
        private CWE_DataType serviceProviderTaxonomyCodeField;

        /// <summary>
        /// Index 40.
        /// </summary>
        private CWE_DataType revenueCodeField;

        /// <summary>
        /// Index 41.
        /// </summary>
        private ST_DataType prescriptionNumberField;

        /// <summary>
        /// Index 42, the highest index Parser reads. When null, it decides whether the output ends
        /// after an earlier field.
        /// </summary>
        private CQ_DataType ndcQtyAndUomField;

        /// <summary>
        /// The properties do no checking, so any value set through them, including null, is what
        /// SegmentToString writes.
        /// </summary>
        public SI_DataType setIdFt1
        {
            get
            {
                return this.setIdFt1Field;
            }
            set
            {
                this.setIdFt1Field = value;
            }
        }

        public ST_DataType transactionId
        {
            get
            {
                return this.transactionIdField;
            }
            set
            {
                this.transactionIdField = value;
            }
        }

        public ST_DataType transactionBatchId
        {
            get
            {
                return this.transactionBatchIdField;
            }
            set
            {
                this.transactionBatchIdField = value;
            }
        }

        public DR_DataType transactionDate
        {
            get
            {
                return this.transactionDateField;
            }
            set
            {
                this.transactionDateField = value;
            }
        }

        public DTM_DataType transactionPostingDate
        {
            get
            {
                return this.transactionPostingDateField;
            }
            set
            {
                this.transactionPostingDateField = value;
            }
        }

        public CWE_DataType transactionType
        {
            get
            {
                return this.transactionTypeField;
            }
            set
            {
                this.transactionTypeField = value;
            }
        }

        public CWE_DataType transactionCode
        {
            get
            {
                return this.transactionCodeField;
            }
            set
            {
                this.transactionCodeField = value;
            }
        }

        public string transactionDescription
        {
            get
            {
                return this.transactionDescriptionField;
            }
            set
            {
                this.transactionDescriptionField = value;
            }
        }

        public string transactionDescriptionAlt
        {
            get
            {
                return this.transactionDescriptionAltField;
            }
            set
            {
                this.transactionDescriptionAltField = value;
            }
        }

        public NM_DataType transactionQuantity
        {
            get
            {
                return this.transactionQuantityField;
            }
            set
            {
                this.transactionQuantityField = value;
            }
        }

        public CP_DataType transactionAmountExtended
        {
            get
            {
                return this.transactionAmountExtendedField;
            }
            set
            {
                this.transactionAmountExtendedField = value;
            }
        }

        public CP_DataType transactionAmountUnit
        {
            get
            {
                return this.transactionAmountUnitField;
            }
            set
            {
                this.transactionAmountUnitField = value;
            }
        }

        public CWE_DataType departmentCode
        {
            get
            {
                return this.departmentCodeField;
            }
            set
            {
                this.departmentCodeField = value;
            }
        }

        public CWE_DataType healthPlanId
        {
            get
            {
                return this.healthPlanIdField;
            }
            set
            {
                this.healthPlanIdField = value;
            }
        }

        public CP_DataType insuranceAmount
        {
            get
            {
                return this.insuranceAmountField;
            }
            set
            {
                this.insuranceAmountField = value;
            }
        }

        public PL_DataType assignedPatientLocation
        {
            get
            {
                return this.assignedPatientLocationField;
            }
            set
            {
                this.assignedPatientLocationField = value;
            }
        }

        public CWE_DataType feeSchedule
        {
            get
            {
                return this.feeScheduleField;
            }
            set
            {
                this.feeScheduleField = value;
            }
        }

        public CWE_DataType patientType
        {
            get
            {
                return this.patientTypeField;
            }
            set
            {
                this.patientTypeField = value;
            }
        }

        /// <summary>
        /// The getter returns the stored array itself, not a copy, so changing an element through
        /// it changes what SegmentToString writes.
        /// </summary>
        public CWE_DataType[] diagnosisCodeFt1
        {
            get
            {
                return this.diagnosisCodeFt1Field;
            }
            // Null is accepted. SegmentToString treats a null array the same as an empty one, as a
            // field that only owes a separator.
            set
            {
                this.diagnosisCodeFt1Field = value;
            }
        }

        public XCN_DataType[] performedByCode
        {
            get
            {
                return this.performedByCodeField;
            }
            set
            {
                this.performedByCodeField = value;
            }
        }

        public XCN_DataType[] orderedByCode
        {
            get
            {
                return this.orderedByCodeField;
            }
            set
            {
                this.orderedByCodeField = value;
            }
        }

        public CP_DataType unitCost
        {
            get
            {
                return this.unitCostField;
            }
            set
            {
                this.unitCostField = value;
            }
        }

        public EI_DataType fillerOrderNumber
        {
            get
            {
                return this.fillerOrderNumberField;
            }
            set
            {
                this.fillerOrderNumberField = value;
            }
        }

        public XCN_DataType[] enteredByCode
        {
            get
            {
                return this.enteredByCodeField;
            }
            set
            {
                this.enteredByCodeField = value;
            }
        }

        public CNE_DataType procedureCode
        {
            get
            {
                return this.procedureCodeField;
            }
            set
            {
                this.procedureCodeField = value;
            }
        }

        public CNE_DataType[] procedureCodeModifier
        {
            get
            {
                return this.procedureCodeModifierField;
            }
            set
            {
                this.procedureCodeModifierField = value;
            }
        }

        public CWE_DataType advancedBeneficiaryNoticeCode
        {
            get
            {
                return this.advancedBeneficiaryNoticeCodeField;
            }
            set
            {
                this.advancedBeneficiaryNoticeCodeField = value;
            }
        }

        public CWE_DataType medicallyNecessaryDuplicateProcedureReason
        {
            get
            {
                return this.medicallyNecessaryDuplicateProcedureReasonField;
            }
            set
            {
                this.medicallyNecessaryDuplicateProcedureReasonField = value;
            }
        }

        public CWE_DataType ndcCode
        {
            get
            {
                return this.ndcCodeField;
            }
            set
            {
                this.ndcCodeField = value;
            }
        }

        public CX_DataType paymentReferenceId
        {
            get
            {
                return this.paymentReferenceIdField;
            }
            set
            {
                this.paymentReferenceIdField = value;
            }
        }

        /// <summary>
        /// As with the other array properties, the array set here is kept by reference, and later
        /// edits to it by the caller show up on output.
        /// </summary>
        public SI_DataType[] transactionReferenceKey
        {
            get
            {
                return this.transactionReferenceKeyField;
            }
            set
            {
                this.transactionReferenceKeyField = value;
            }
        }

        public XON_DataType[] performingFacility
        {
            get
            {
                return this.performingFacilityField;
            }
            set
            {
                this.performingFacilityField = value;
            }
        }

        public XON_DataType orderingFacility
        {
            get
            {
                return this.orderingFacilityField;
            }
            set
            {
                this.orderingFacilityField = value;
            }
        }

        public CWE_DataType itemNumber
        {
            get
            {
                return this.itemNumberField;
            }
            set
            {
                this.itemNumberField = value;
            }
        }

        public ST_DataType modelNumber
        {
            get
            {
                return this.modelNumberField;
            }
            set
            {
                this.modelNumberField = value;
            }
        }

        public CWE_DataType[] specialProcessingCode
        {
            get
            {
                return this.specialProcessingCodeField;
            }
            set
            {
                this.specialProcessingCodeField = value;
            }
        }

        public CWE_DataType clinicCode
        {
            get
            {
                return this.clinicCodeField;
            }
            set
            {
                this.clinicCodeField = value;
            }
        }

        public CX_DataType referralNumber
        {
            get
            {
                return this.referralNumberField;
            }
            set
            {
                this.referralNumberField = value;
            }
        }

        public CX_DataType authorizationNumber
        {
            get
            {
                return this.authorizationNumberField;
            }
            set
            {
                this.authorizationNumberField = value;
            }
        }

        public CWE_DataType serviceProviderTaxonomyCode
        {
            get
            {
                return this.serviceProviderTaxonomyCodeField;
            }
            set
            {
                this.serviceProviderTaxonomyCodeField = value;
            }
        }

        public CWE_DataType revenueCode
        {
            get
            {
                return this.revenueCodeField;
            }
            set
            {
                this.revenueCodeField = value;
            }
        }

        public ST_DataType prescriptionNumber
        {
            get
            {
                return this.prescriptionNumberField;
            }
            set
            {
                this.prescriptionNumberField = value;
            }
        }

        public CQ_DataType ndcQtyAndUom
        {
            get
            {
                return this.ndcQtyAndUomField;
            }
            set
            {
                this.ndcQtyAndUomField = value;
            }
        }

        /// <summary>
        /// Leaves every field null. SegmentToString then gives "FT1" followed by seven separators:
        /// one after the name, three flushed by the date block, two by the type block and one by
        /// the code block. The rest stay owed and are dropped.
        /// </summary>
        public FT1_Segment()
        {
        }

        /// <summary>
        /// Uses '|' as the field separator. The encoding characters go in the order component,
        /// repetition, escape, subcomponent, so encodingChars[REPETITION_SEPERATOR] is the repetition character '~'
        /// that SegmentToString places between repeats.
        /// </summary>
        public FT1_Segment(string str)
        {
            // This is the same as calling the three-argument overload with these four encoding
            // characters and '|'.
            this.SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        public FT1_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            // The caller picks the separators. encodingChars needs an element at
            // REPETITION_SEPERATOR, because Parser indexes it for every non-empty repeating field
            // and SegmentToString indexes it when joining a second repeat.
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Maps each split field to a property by its position: index 0 is the set id and index 42
        /// is the NDC quantity and unit. Fields past index 42 are ignored. An empty field leaves
        /// its property untouched, so single-valued properties stay null unless a value was parsed
        /// or set earlier.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Repeating fields are collected in lists and converted to arrays after the loop.
            // After a parse those arrays are never null, only empty, which matches the
            // null-or-empty test in SegmentToString.
            List<CWE_DataType> diagnosisCodes = new List<CWE_DataType>();
            // These lists live only for this call, so repeats from an earlier parse are never
            // merged with new ones.
            List<XCN_DataType> performedByCodes = new List<XCN_DataType>();
            List<XCN_DataType> orderedByCodes = new List<XCN_DataType>();
            List<XCN_DataType> enteredByCodes = new List<XCN_DataType>();
            List<CNE_DataType> procedureCodeModifiers = new List<CNE_DataType>();
            List<SI_DataType> transactionReferenceKeys = new List<SI_DataType>();
            List<XON_DataType> performingFacilities = new List<XON_DataType>();
            List<CWE_DataType> specialProcessingCodes = new List<CWE_DataType>();
            // The field header is expected to be gone after this call, because index 0 is treated
            // as the set id, not as the segment name.
            string[] fields = base.RemoveSegHeadAndSplit(str, fieldSeperator);
            // The loop covers however many fields the text held. Text with fewer fields never
            // reaches the higher indexes, and fields at index 43 or above match no branch.
            for (int i = 0; i < fields.Length; i++)
            {
                // An empty field is skipped, so "||" and a missing trailing field both give null
                // (or an empty array) rather than an empty value object.
                if (fields[i] != "")
                {
                    // Positions are hard-coded in this chain. Adding a field means renumbering
                    // every later branch and moving the matching block in SegmentToString.
                    if (i == 0)
                    {
                        // The whole field text, with any component characters still in it, goes to
                        // the type's constructor together with encodingChars.
                        this.setIdFt1 = new SI_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 1)
                    {
                        this.transactionId = new ST_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 2)
                    {
                        this.transactionBatchId = new ST_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 3)
                    {
                        this.transactionDate = new DR_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 4)
                    {
                        this.transactionPostingDate = new DTM_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 5)
                    {
                        // The type and code at indexes 5 and 6 are parsed like any other field.
                        // Only their output handling differs.
                        this.transactionType = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 6)
                    {
                        this.transactionCode = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 7)
                    {
                        // The text is stored verbatim. Component or escape characters inside it
                        // are not split or decoded here.
                        this.transactionDescription = fields[i];
                    }
                    else if (i == 8)
                    {
                        // The same raw handling as index 7.
                        this.transactionDescriptionAlt = fields[i];
                    }
                    else if (i == 9)
                    {
                        this.transactionQuantity = new NM_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 10)
                    {
                        this.transactionAmountExtended = new CP_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 11)
                    {
                        this.transactionAmountUnit = new CP_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 12)
                    {
                        this.departmentCode = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 13)
                    {
                        this.healthPlanId = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 14)
                    {
                        this.insuranceAmount = new CP_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 15)
                    {
                        this.assignedPatientLocation = new PL_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 16)
                    {
                        this.feeSchedule = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 17)
                    {
                        this.patientType = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 18)
                    {
                        // Each repeat, separated by the repetition character, becomes one element.
                        foreach (string repeat in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                        {
                            // Only the whole field is tested for emptiness, so "a~~b" with '~' as
                            // the repetition character yields three elements, the middle one built
                            // from an empty string.
                            diagnosisCodes.Add(new CWE_DataType(repeat, encodingChars, false));
                        }
                    }
                    else if (i == 19)
                    {
                        foreach (string repeat in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                        {
                            // A field with no repetition character yields one element, because
                            // Split then returns the whole string.
                            performedByCodes.Add(new XCN_DataType(repeat, encodingChars, false));
                        }
                    }
                    else if (i == 20)
                    {
                        foreach (string repeat in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                        {
                            // This follows the same split as the performers, so the element count
                            // equals the repetition characters plus one.
                            orderedByCodes.Add(new XCN_DataType(repeat, encodingChars, false));
                        }
                    }
                    else if (i == 21)
                    {
                        // For a single-valued field, a repetition character inside it is not
                        // split. The text goes whole to the constructor.
                        this.unitCost = new CP_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 22)
                    {
                        this.fillerOrderNumber = new EI_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 23)
                    {
                        foreach (string repeat in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                        {
                            // These follow the same per-repeat parsing as the two provider lists
                            // above.
                            enteredByCodes.Add(new XCN_DataType(repeat, encodingChars, false));
                        }
                    }
                    else if (i == 24)
                    {
                        this.procedureCode = new CNE_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 25)
                    {
                        foreach (string repeat in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                        {
                            // Modifiers keep the order they had in the text, which is the order
                            // SegmentToString writes them back.
                            procedureCodeModifiers.Add(new CNE_DataType(repeat, encodingChars, false));
                        }
                    }
                    else if (i == 26)
                    {
                        this.advancedBeneficiaryNoticeCode = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 27)
                    {
                        this.medicallyNecessaryDuplicateProcedureReason = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 28)
                    {
                        this.ndcCode = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 29)
                    {
                        this.paymentReferenceId = new CX_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 30)
                    {
                        foreach (string repeat in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                        {
                            transactionReferenceKeys.Add(new SI_DataType(repeat, encodingChars, false));
                        }
                    }
                    else if (i == 31)
                    {
                        foreach (string repeat in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                        {
                            // Each repeat becomes one facility. The single-valued ordering
                            // facility at index 32 is handled separately.
                            performingFacilities.Add(new XON_DataType(repeat, encodingChars, false));
                        }
                    }
                    else if (i == 32)
                    {
                        this.orderingFacility = new XON_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 33)
                    {
                        this.itemNumber = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 34)
                    {
                        this.modelNumber = new ST_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 35)
                    {
                        foreach (string repeat in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                        {
                            // These are the last repeats collected. Every list is turned into an
                            // array only after the loop ends.
                            specialProcessingCodes.Add(new CWE_DataType(repeat, encodingChars, false));
                        }
                    }
                    else if (i == 36)
                    {
                        this.clinicCode = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 37)
                    {
                        this.referralNumber = new CX_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 38)
                    {
                        this.authorizationNumber = new CX_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 39)
                    {
                        this.serviceProviderTaxonomyCode = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 40)
                    {
                        this.revenueCode = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 41)
                    {
                        this.prescriptionNumber = new ST_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 42)
                    {
                        // This is the final branch of the chain.
                        this.ndcQtyAndUom = new CQ_DataType(fields[i], encodingChars, false);
                    }
                }
            }
            // Runs on every parse, so each repeating property is replaced even when its field was
            // absent. An earlier value becomes an empty array, not the old one.
            this.diagnosisCodeFt1 = diagnosisCodes.ToArray();
            this.performedByCode = performedByCodes.ToArray();
            this.orderedByCode = orderedByCodes.ToArray();
            this.enteredByCode = enteredByCodes.ToArray();
            this.procedureCodeModifier = procedureCodeModifiers.ToArray();
            this.transactionReferenceKey = transactionReferenceKeys.ToArray();
            this.performingFacility = performingFacilities.ToArray();
            this.specialProcessingCode = specialProcessingCodes.ToArray();
        }

        /// <summary>
        /// Builds the segment text one field at a time. fieldBuilder holds separators still owed
        /// for absent fields. They are written out only when a later present field flushes them, so
        /// absent fields at the end add no trailing separators. Any separators left in fieldBuilder
        /// when the method returns are dropped. Example: quantity absent and extended amount "5"
        /// gives fieldBuilder "|" then "||5", which is flushed as one empty field followed by 5.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // Holds the committed output that the method returns at the end.
            StringBuilder stringBuilder = new StringBuilder();
            // Holds the separators owed by absent fields plus the field being assembled. After
            // each flush it is replaced by a new builder rather than cleared.
            StringBuilder fieldBuilder = new StringBuilder();
            // Only the field separator goes between fields. encodingChars supplies just the
            // repetition character and is passed to each value's ToString.
            char separator = fieldSeperator;
            // The first separator after the segment name is written here. Because of that, the set
            // id is appended without a leading separator, while every later present field adds its
            // own.
            stringBuilder.Append(string.Concat("FT1", separator));
            if (this.setIdFt1 != null)
            {
                // With set id "1" and transaction id "T", the output starts "FT1|1|T".
                fieldBuilder.Append(this.setIdFt1.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                // A fresh builder, so the set id text is not appended a second time by the next
                // flush.
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // The separator for the absent set id was already written after the segment
                // name, so nothing is owed here.
            }
            // With the set id absent and transaction id "T", fieldBuilder becomes "|T" and the
            // output reads "FT1||T", an empty first field followed by T.
            if (this.transactionId != null)
            {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.transactionId.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // Held, not written yet. The date block further on always flushes, so this
                // separator is never lost.
                fieldBuilder.Append(separator);
            }
            if (this.transactionBatchId != null)
            {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.transactionBatchId.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // Owed. With the transaction id also absent, fieldBuilder now holds two
                // separators.
                fieldBuilder.Append(separator);
            }
            // The date and the transaction type and code write their owed separator straight away
            // when absent, rather than carrying it in fieldBuilder. The output position of later
            // fields depends on which of these two styles each branch uses, so the ordering of
            // these blocks must be kept.
            if (this.transactionDate != null)
            {
                // With set id "1", transaction id and batch id absent, and date "D", fieldBuilder
                // becomes "|||D" and the output reads "FT1|1|||D".
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.transactionDate.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // Flushes at once, so this separator and any earlier owed ones appear even if no
                // later field is present.
                fieldBuilder.Append(separator);
                // Both branches of this block leave fieldBuilder empty, so no separator owed by an
                // earlier field is carried past this point.
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            if (this.transactionPostingDate != null)
            {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.transactionPostingDate.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // Owed. The type block that follows always flushes, so this separator always
                // reaches the output.
                fieldBuilder.Append(separator);
            }
            if (this.transactionType != null)
            {
                // When the posting date was absent, fieldBuilder holds "|", and this makes "||T"
                // for type "T", leaving one empty field before the type.
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.transactionType.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // Flushed immediately like the date above, so it is emitted even when every
                // following field is absent.
                fieldBuilder.Append(separator);
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            if (this.transactionCode != null)
            {
                // The type block always ends with an empty fieldBuilder, so only this field's own
                // separator comes before the code.
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.transactionCode.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // Flushed immediately, same as the type field.
                fieldBuilder.Append(separator);
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            // A plain string field. An empty string still counts as present and writes its
            // separator, unlike null.
            if (this.transactionDescription != null)
            {
                // The stored string is appended exactly as it is, and any separator characters
                // inside it go into the output unchanged.
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.transactionDescription);
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // From here on, an absent field only owes a separator. Nothing reaches the output
                // until a field that is present is met.
                fieldBuilder.Append(separator);
            }
            if (this.transactionDescriptionAlt != null)
            {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.transactionDescriptionAlt);
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // With both descriptions absent and the quantity present, fieldBuilder becomes
                // "|||" plus the quantity text.
                fieldBuilder.Append(separator);
            }
            if (this.transactionQuantity != null)
            {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.transactionQuantity.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // Owed, like every absent field from here to the end.
                fieldBuilder.Append(separator);
            }
            if (this.transactionAmountExtended != null)
            {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.transactionAmountExtended.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // Owed. If fieldBuilder was empty before the quantity and the quantity, extended
                // and unit amounts are all absent, a present department code gets "||||" plus its
                // value.
                fieldBuilder.Append(separator);
            }
            if (this.transactionAmountUnit != null)
            {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.transactionAmountUnit.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                fieldBuilder.Append(separator);
            }
            // A present field flushes everything owed so far in one append, so the gap before it
            // keeps its size however many fields were skipped.
            if (this.departmentCode != null)
            {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.departmentCode.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                fieldBuilder.Append(separator);
            }
            if (this.healthPlanId != null)
            {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.healthPlanId.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                fieldBuilder.Append(separator);
            }
            if (this.insuranceAmount != null)
            {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.insuranceAmount.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // Owed.
                fieldBuilder.Append(separator);
            }
            if (this.assignedPatientLocation != null)
            {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.assignedPatientLocation.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // Owed.
                fieldBuilder.Append(separator);
            }
            if (this.feeSchedule != null)
            {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.feeSchedule.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                fieldBuilder.Append(separator);
            }
            if (this.patientType != null)
            {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.patientType.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // Owed. A present diagnosis list after this flushes it along with its own
                // separator.
                fieldBuilder.Append(separator);
            }
            // A repeating field counts as absent when it is null or has no elements. Both cases
            // only owe a separator.
            if (this.diagnosisCodeFt1 != null && this.diagnosisCodeFt1.Count<CWE_DataType>() != 0)
            {
                // Flushes owed separators plus this field's separator first. fieldBuilder is then
                // reset so its Length tells whether a repeat has already been written.
                fieldBuilder.Append(separator);
                // Any owed separators and this field's own separator reach the output before the
                // first repeat.
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
                CWE_DataType[] diagnosisCodes = this.diagnosisCodeFt1;
                // The loop walks the array in order, so repeats come out in the order they were
                // parsed or set.
                for (int i = 0; i < diagnosisCodes.Length; i++)
                {
                    CWE_DataType diagnosisCode = diagnosisCodes[i];
                    // Puts the repetition character only between elements, never before the first.
                    // Three codes give "a~b~c".
                    if (fieldBuilder.Length != 0)
                    {
                        fieldBuilder.Append(encodingChars[REPETITION_SEPERATOR]);
                    }
                    // A null element in the array would fail here. Parser never stores null
                    // elements.
                    fieldBuilder.Append(diagnosisCode.ToString(encodingChars, false));
                }
                // Writes the joined repeats and resets fieldBuilder, so no separators are owed
                // after a present repeating field.
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // A null or empty array owes one separator, exactly like an absent single-valued
                // field.
                fieldBuilder.Append(separator);
            }
            // Same repeat pattern as the diagnosis codes: flush separators, then join the elements
            // with encodingChars[REPETITION_SEPERATOR].
            if (this.performedByCode != null && this.performedByCode.Count<XCN_DataType>() != 0)
            {
                fieldBuilder.Append(separator);
                stringBuilder.Append(fieldBuilder);
                // After this reset the Length test below works the same way as for the diagnosis
                // codes.
                fieldBuilder = new StringBuilder();
                XCN_DataType[] performedByCodes = this.performedByCode;
                for (int i = 0; i < performedByCodes.Length; i++)
                {
                    XCN_DataType performedBy = performedByCodes[i];
                    if (fieldBuilder.Length != 0)
                    {
                        fieldBuilder.Append(encodingChars[REPETITION_SEPERATOR]);
                    }
                    // Each element is rendered by its own ToString with the same encodingChars, so
                    // the separators inside an element are left to that type.
                    fieldBuilder.Append(performedBy.ToString(encodingChars, false));
                }
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // Owed.
                fieldBuilder.Append(separator);
            }
            // Same repeat pattern: an empty or null array only owes a separator.
            if (this.orderedByCode != null && this.orderedByCode.Count<XCN_DataType>() != 0)
            {
                fieldBuilder.Append(separator);
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
                XCN_DataType[] orderedByCodes = this.orderedByCode;
                for (int i = 0; i < orderedByCodes.Length; i++)
                {
                    XCN_DataType orderedBy = orderedByCodes[i];
                    if (fieldBuilder.Length != 0)
                    {
                        fieldBuilder.Append(encodingChars[REPETITION_SEPERATOR]);
                    }
                    // Two elements give the first value, the repetition character, then the
                    // second, with nothing after the last one.
                    fieldBuilder.Append(orderedBy.ToString(encodingChars, false));
                }
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // Owed.
                fieldBuilder.Append(separator);
            }
            // This is a single value again, written after the three repeating provider blocks.
            if (this.unitCost != null)
            {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.unitCost.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                fieldBuilder.Append(separator);
            }
            if (this.fillerOrderNumber != null)
            {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.fillerOrderNumber.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // Owed.
                fieldBuilder.Append(separator);
            }
            // Same repeat pattern as the other provider lists.
            if (this.enteredByCode != null && this.enteredByCode.Count<XCN_DataType>() != 0)
            {
                fieldBuilder.Append(separator);
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
                XCN_DataType[] enteredByCodes = this.enteredByCode;
                for (int i = 0; i < enteredByCodes.Length; i++)
                {
                    XCN_DataType enteredBy = enteredByCodes[i];
                    if (fieldBuilder.Length != 0)
                    {
                        fieldBuilder.Append(encodingChars[REPETITION_SEPERATOR]);
                    }
                    fieldBuilder.Append(enteredBy.ToString(encodingChars, false));
                }
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // Owed.
                fieldBuilder.Append(separator);
            }
            if (this.procedureCode != null)
            {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.procedureCode.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // Owed. If the procedure code is absent but modifiers are present, one empty field
                // is written between them.
                fieldBuilder.Append(separator);
            }
            // Same repeat pattern; the modifiers are joined in array order.
            if (this.procedureCodeModifier != null && this.procedureCodeModifier.Count<CNE_DataType>() != 0)
            {
                fieldBuilder.Append(separator);
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
                CNE_DataType[] procedureCodeModifiers = this.procedureCodeModifier;
                for (int i = 0; i < procedureCodeModifiers.Length; i++)
                {
                    CNE_DataType modifier = procedureCodeModifiers[i];
                    if (fieldBuilder.Length != 0)
                    {
                        fieldBuilder.Append(encodingChars[REPETITION_SEPERATOR]);
                    }
                    fieldBuilder.Append(modifier.ToString(encodingChars, false));
                }
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // Owed.
                fieldBuilder.Append(separator);
            }
            if (this.advancedBeneficiaryNoticeCode != null)
            {
                fieldBuilder.Append(separator);
                // This is the usual single-value pattern: flush what is owed together with this
                // field's separator, then reset.
                fieldBuilder.Append(this.advancedBeneficiaryNoticeCode.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                fieldBuilder.Append(separator);
            }
            if (this.medicallyNecessaryDuplicateProcedureReason != null)
            {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.medicallyNecessaryDuplicateProcedureReason.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                fieldBuilder.Append(separator);
            }
            if (this.ndcCode != null)
            {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.ndcCode.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // Owed.
                fieldBuilder.Append(separator);
            }
            if (this.paymentReferenceId != null)
            {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.paymentReferenceId.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // Owed.
                fieldBuilder.Append(separator);
            }
            // Same repeat pattern; the keys are joined in array order with the repetition
            // character.
            if (this.transactionReferenceKey != null && this.transactionReferenceKey.Count<SI_DataType>() != 0)
            {
                fieldBuilder.Append(separator);
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
                SI_DataType[] transactionReferenceKeys = this.transactionReferenceKey;
                for (int i = 0; i < transactionReferenceKeys.Length; i++)
                {
                    SI_DataType referenceKey = transactionReferenceKeys[i];
                    if (fieldBuilder.Length != 0)
                    {
                        fieldBuilder.Append(encodingChars[REPETITION_SEPERATOR]);
                    }
                    // Each key is written through its own ToString, and the keys are joined by the
                    // repetition character.
                    fieldBuilder.Append(referenceKey.ToString(encodingChars, false));
                }
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // Owed.
                fieldBuilder.Append(separator);
            }
            // Same repeat pattern for the facilities.
            if (this.performingFacility != null && this.performingFacility.Count<XON_DataType>() != 0)
            {
                fieldBuilder.Append(separator);
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
                XON_DataType[] performingFacilities = this.performingFacility;
                for (int i = 0; i < performingFacilities.Length; i++)
                {
                    XON_DataType facility = performingFacilities[i];
                    if (fieldBuilder.Length != 0)
                    {
                        fieldBuilder.Append(encodingChars[REPETITION_SEPERATOR]);
                    }
                    fieldBuilder.Append(facility.ToString(encodingChars, false));
                }
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // Owed.
                fieldBuilder.Append(separator);
            }
            if (this.orderingFacility != null)
            {
                fieldBuilder.Append(separator);
                // One XON value is written here with no repetition join, unlike the performing
                // facilities above.
                fieldBuilder.Append(this.orderingFacility.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                fieldBuilder.Append(separator);
            }
            if (this.itemNumber != null)
            {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.itemNumber.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                fieldBuilder.Append(separator);
            }
            if (this.modelNumber != null)
            {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.modelNumber.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // Owed.
                fieldBuilder.Append(separator);
            }
            // Same repeat pattern for the processing codes.
            if (this.specialProcessingCode != null && this.specialProcessingCode.Count<CWE_DataType>() != 0)
            {
                fieldBuilder.Append(separator);
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
                CWE_DataType[] specialProcessingCodes = this.specialProcessingCode;
                for (int i = 0; i < specialProcessingCodes.Length; i++)
                {
                    CWE_DataType processingCode = specialProcessingCodes[i];
                    if (fieldBuilder.Length != 0)
                    {
                        fieldBuilder.Append(encodingChars[REPETITION_SEPERATOR]);
                    }
                    fieldBuilder.Append(processingCode.ToString(encodingChars, false));
                }
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // Owed. An empty processing-code array counts as absent here.
                fieldBuilder.Append(separator);
            }
            if (this.clinicCode != null)
            {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.clinicCode.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // Owed.
                fieldBuilder.Append(separator);
            }
            if (this.referralNumber != null)
            {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.referralNumber.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                fieldBuilder.Append(separator);
            }
            if (this.authorizationNumber != null)
            {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.authorizationNumber.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // Owed.
                fieldBuilder.Append(separator);
            }
            if (this.serviceProviderTaxonomyCode != null)
            {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.serviceProviderTaxonomyCode.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                fieldBuilder.Append(separator);
            }
            if (this.revenueCode != null)
            {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.revenueCode.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // Owed.
                fieldBuilder.Append(separator);
            }
            if (this.prescriptionNumber != null)
            {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.prescriptionNumber.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // Owed. It is lost too if the final field is absent.
                fieldBuilder.Append(separator);
            }
            // The last field. If it is absent, the separator owed here, and any still carried from
            // earlier absent fields, never reach the output.
            if (this.ndcQtyAndUom != null)
            {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.ndcQtyAndUom.ToString(encodingChars, false));
                stringBuilder.Append(fieldBuilder);
                fieldBuilder = new StringBuilder();
            }
            else
            {
                // This separator lands in fieldBuilder and is never appended. The output ends at
                // the last field that was present or at the last immediate flush by the date, type
                // or code blocks, whichever came later.
                fieldBuilder.Append(separator);
            }
            // Only flushed content is returned; whatever remains in fieldBuilder is discarded.
            return stringBuilder.ToString();
        }
    }
}
