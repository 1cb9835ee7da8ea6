/*
 * Converts one pharmacy-order segment line to and from 36 typed properties, one per data field,
 * seven of which are repeating arrays. The constructors that take a string pass it to the base
 * SegmentParser, together with the field separator and the encoding characters. Parser then builds
 * a typed value for each non-empty field, chosen by its 0-based index. SegmentToString walks the
 * same properties in the same index order to rebuild the line, and it holds back the separators
 * for empty fields until a later field has a value. The backing fields are the only state the two
 * directions share, so a property set after parsing changes what is written.
 */
using HL7.BaseDataTypes;
using HL7.DataTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Segments
{
    /// <summary>
    /// Segment type for the pharmacy order segment. Field positions are fixed: the parser maps the
    /// 0-based index after the segment name to a property, and SegmentToString writes the
    /// properties back in the same order.
    /// </summary>
    public class RXO_Segment : Segment
    {
        /// <summary>
        /// Backing fields are declared in field-index order. _requestedGiveCode is index 0, each
        /// following field is the next index, and _pharmacyPhoneNumber is index 35. A parsed line
        /// writes back the same way only while this order, the Parser branches and the
        /// SegmentToString blocks all stay in step.
        /// </summary>
        CWE_DataType _requestedGiveCode;
        /// <summary>
        /// Indexes 1 and 2 are parsed and written independently of each other, each as its own NM
        /// value.
        /// </summary>
        NM_DataType _requestedGiveAmountMinimum;
        NM_DataType _requestedGiveAmountMaximum;
        CWE_DataType _requestedGiveUnits;
        CWE_DataType _requestedDosageForm;
        /// <summary>
        /// Array-typed members hold fields that can repeat. After Parser runs they are never null,
        /// but they can be empty.
        /// </summary>
        CWE_DataType[] _providerSPharmacyTreatmentInstructions;
        /// <summary>
        /// Index 6 is the second repeating field and follows the same list-then-array path in
        /// Parser as index 5.
        /// </summary>
        CWE_DataType[] _providerSAdministrationInstructions;
        /// <summary>
        /// Index 7 is a single LA1 value, not a repeating one. Its whole field text, including any
        /// repetition separator inside it, goes to one constructor.
        /// </summary>
        LA1_DataType _deliverToLocation;
        ID_DataType _allowSubstitutions;
        CWE_DataType _requestedDispenseCode;
        NM_DataType _requestedDispenseAmount;
        CWE_DataType _requestedDispenseUnits;
        NM_DataType _numberOfRefills;
        /// <summary>
        /// Indexes 13 and 14 are the two repeating fields whose elements are XCN composites. Each
        /// repetition is parsed on its own.
        /// </summary>
        XCN_DataType[] _orderingProviderSDeaNumber;
        XCN_DataType[] _pharmacistTreatmentSupplierSVerifierId;
        /// <summary>
        /// Index 15 is stored as the typed ID object, like indexes 8 and 26, rather than as a bool
        /// or enum.
        /// </summary>
        ID_DataType _needsHumanReview;
        ST_DataType _requestedGivePerTimeUnit;
        NM_DataType _requestedGiveStrength;
        CWE_DataType _requestedGiveStrengthUnits;
        CWE_DataType[] _indication;
        ST_DataType _requestedGiveRateAmount;
        CWE_DataType _requestedGiveRateUnits;
        /// <summary>
        /// Index 22 is the only CQ-typed field in the segment.
        /// </summary>
        CQ_DataType _totalDailyDose;
        CWE_DataType[] _supplementaryCode;
        NM_DataType _requestedDrugStrengthVolume;
        CWE_DataType _requestedDrugStrengthVolumeUnits;
        ID_DataType _pharmacyOrderType;
        NM_DataType _dispensingInterval;
        EI_DataType _medicationInstanceIdentifier;
        EI_DataType _segmentInstanceIdentifier;
        /// <summary>
        /// Index 30 is the only field typed CNE. Every other coded value in this segment uses
        /// CWE_DataType.
        /// </summary>
        CNE_DataType _moodCode;
        CWE_DataType _dispensingPharmacy;
        XAD_DataType _dispensingPharmacyAddress;
        PL_DataType _deliverToPatientLocation;
        XAD_DataType _deliverToAddress;
        /// <summary>
        /// Index 35 is the last index Parser recognises and the last block SegmentToString writes.
        /// </summary>
        XTN_DataType[] _pharmacyPhoneNumber;
        /// <summary>
        /// Every property is a plain get/set over its backing field, with no checks. Setting a
        /// scalar to null makes SegmentToString treat that field as empty. Changing one property
        /// never affects another.
        /// </summary>
        public CWE_DataType requestedGiveCode
        {
            get { return this._requestedGiveCode; }
            set { this._requestedGiveCode = value; }
        }
        public NM_DataType requestedGiveAmountMinimum
        {
            get { return this._requestedGiveAmountMinimum; }
            set { this._requestedGiveAmountMinimum = value; }
        }
        public NM_DataType requestedGiveAmountMaximum
        {
            get { return this._requestedGiveAmountMaximum; }
            set { this._requestedGiveAmountMaximum = value; }
        }
        public CWE_DataType requestedGiveUnits
        {
            get { return this._requestedGiveUnits; }
            set { this._requestedGiveUnits = value; }
        }
        public CWE_DataType requestedDosageForm
        {
            get { return this._requestedDosageForm; }
            set { this._requestedDosageForm = value; }
        }
        /// <summary>
        /// Repeating-field getters return the array itself, so changing an element through the
        /// getter changes what SegmentToString writes. A non-empty array must not hold null
        /// elements, because SegmentToString calls ToString on each one.
        /// </summary>
        public CWE_DataType[] providerSPharmacyTreatmentInstructions
        {
            get { return this._providerSPharmacyTreatmentInstructions; }
            set { this._providerSPharmacyTreatmentInstructions = value; }
        }
        public CWE_DataType[] providerSAdministrationInstructions
        {
            get { return this._providerSAdministrationInstructions; }
            set { this._providerSAdministrationInstructions = value; }
        }
        public LA1_DataType deliverToLocation
        {
            get { return this._deliverToLocation; }
            set { this._deliverToLocation = value; }
        }
        public ID_DataType allowSubstitutions
        {
            get { return this._allowSubstitutions; }
            set { this._allowSubstitutions = value; }
        }
        public CWE_DataType requestedDispenseCode
        {
            get { return this._requestedDispenseCode; }
            set { this._requestedDispenseCode = value; }
        }
        public NM_DataType requestedDispenseAmount
        {
            get { return this._requestedDispenseAmount; }
            set { this._requestedDispenseAmount = value; }
        }
        public CWE_DataType requestedDispenseUnits
        {
            get { return this._requestedDispenseUnits; }
            set { this._requestedDispenseUnits = value; }
        }
        public NM_DataType numberOfRefills
        {
            get { return this._numberOfRefills; }
            set { this._numberOfRefills = value; }
        }
        /// <summary>
        /// Elements are written in array order, so the first XCN here becomes the first repetition
        /// of index 13 in the output.
        /// </summary>
        public XCN_DataType[] orderingProviderSDeaNumber
        {
            get { return this._orderingProviderSDeaNumber; }
            set { this._orderingProviderSDeaNumber = value; }
        }
        public XCN_DataType[] pharmacistTreatmentSupplierSVerifierId
        {
            get { return this._pharmacistTreatmentSupplierSVerifierId; }
            set { this._pharmacistTreatmentSupplierSVerifierId = value; }
        }
        public ID_DataType needsHumanReview
        {
            get { return this._needsHumanReview; }
            set { this._needsHumanReview = value; }
        }
        public ST_DataType requestedGivePerTimeUnit
        {
            get { return this._requestedGivePerTimeUnit; }
            set { this._requestedGivePerTimeUnit = value; }
        }
        public NM_DataType requestedGiveStrength
        {
            get { return this._requestedGiveStrength; }
            set { this._requestedGiveStrength = value; }
        }
        public CWE_DataType requestedGiveStrengthUnits
        {
            get { return this._requestedGiveStrengthUnits; }
            set { this._requestedGiveStrengthUnits = value; }
        }
        public CWE_DataType[] indication
        {
            get { return this._indication; }
            set { this._indication = value; }
        }
        public ST_DataType requestedGiveRateAmount
        {
            get { return this._requestedGiveRateAmount; }
            set { this._requestedGiveRateAmount = value; }
        }
        public CWE_DataType requestedGiveRateUnits
        {
            get { return this._requestedGiveRateUnits; }
            set { this._requestedGiveRateUnits = value; }
        }
        /// <summary>
        /// The CQ value is kept whole. Its components are split and joined only inside CQ_DataType.
        /// </summary>
        public CQ_DataType totalDailyDose
        {
            get { return this._totalDailyDose; }
            set { this._totalDailyDose = value; }
        }
        public CWE_DataType[] supplementaryCode
        {
            get { return this._supplementaryCode; }
            set { this._supplementaryCode = value; }
        }
        public NM_DataType requestedDrugStrengthVolume
        {
            get { return this._requestedDrugStrengthVolume; }
            set { this._requestedDrugStrengthVolume = value; }
        }
        public CWE_DataType requestedDrugStrengthVolumeUnits
        {
            get { return this._requestedDrugStrengthVolumeUnits; }
            set { this._requestedDrugStrengthVolumeUnits = value; }
        }
        public ID_DataType pharmacyOrderType
        {
            get { return this._pharmacyOrderType; }
            set { this._pharmacyOrderType = value; }
        }
        public NM_DataType dispensingInterval
        {
            get { return this._dispensingInterval; }
            set { this._dispensingInterval = value; }
        }
        public EI_DataType medicationInstanceIdentifier
        {
            get { return this._medicationInstanceIdentifier; }
            set { this._medicationInstanceIdentifier = value; }
        }
        public EI_DataType segmentInstanceIdentifier
        {
            get { return this._segmentInstanceIdentifier; }
            set { this._segmentInstanceIdentifier = value; }
        }
        public CNE_DataType moodCode
        {
            get { return this._moodCode; }
            set { this._moodCode = value; }
        }
        public CWE_DataType dispensingPharmacy
        {
            get { return this._dispensingPharmacy; }
            set { this._dispensingPharmacy = value; }
        }
        public XAD_DataType dispensingPharmacyAddress
        {
            get { return this._dispensingPharmacyAddress; }
            set { this._dispensingPharmacyAddress = value; }
        }
        public PL_DataType deliverToPatientLocation
        {
            get { return this._deliverToPatientLocation; }
            set { this._deliverToPatientLocation = value; }
        }
        public XAD_DataType deliverToAddress
        {
            get { return this._deliverToAddress; }
            set { this._deliverToAddress = value; }
        }
        /// <summary>
        /// Index 35 is the last repeating array. When it has elements, its block in SegmentToString
        /// is what flushes any separators still pending for earlier empty fields.
        /// </summary>
        public XTN_DataType[] pharmacyPhoneNumber
        {
            get { return this._pharmacyPhoneNumber; }
            set { this._pharmacyPhoneNumber = value; }
        }
        /// <summary>
        /// Leaves every backing field null, the arrays included, because Parser is not run. On such
        /// an object SegmentToString returns just "RXO" and one field separator, since each empty
        /// field only adds to a buffer that is then discarded.
        /// </summary>
        public RXO_Segment()
            : base()
        {
        }
        /// <summary>
        /// Parses with the default delimiters: '|' separates fields, and '^', '~', '\\' and '&amp;'
        /// are the encoding characters in that order. SegmentToString uses index 1 ('~') to join
        /// repetitions.
        /// </summary>
        public RXO_Segment(string str)
            : base()
        {
            // Given a line such as RXO|A||3 with these delimiters, index 0 gets the text A, index
            // 1 is skipped because it is empty, and index 2 gets the text 3.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }
        /// <summary>
        /// Use this overload when the message header declares other delimiters. Callers must pass
        /// encodingChars with at least two entries, because index 1 is read when repeating fields
        /// are written.
        /// </summary>
        public RXO_Segment(string str, char fieldSeperator, char[] encodingChars)
            : base()
        {
            // Parser passes this same encodingChars array to every data-type constructor and reads
            // it at REPETITION_SEPERATOR to split repeating fields. Components and repetitions
            // therefore both use the caller's characters.
            SegmentParser(str, fieldSeperator, encodingChars);
        }
        /// <summary>
        /// Fills the properties from one segment line. Index c is counted after the segment name is
        /// removed, so c == 0 is the first data field. Indexes above 35 are ignored.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Repeating fields are first collected in lists and turned into arrays after the loop.
            // This way every array property ends up non-null, even when its field is absent.
            List<CWE_DataType> pharmacyTreatmentInstructionsList = new List<CWE_DataType>();
            // There is one list for each repeating field, at indexes 5, 6, 13, 14, 19, 23 and 35.
            // The lists are local, so nothing from an earlier parse carries into them.
            List<CWE_DataType> administrationInstructionsList = new List<CWE_DataType>();
            List<XCN_DataType> deaNumberList = new List<XCN_DataType>();
            List<XCN_DataType> verifierIdList = new List<XCN_DataType>();
            List<CWE_DataType> indicationList = new List<CWE_DataType>();
            List<CWE_DataType> supplementaryCodeList = new List<CWE_DataType>();
            List<XTN_DataType> pharmacyPhoneNumberList = new List<XTN_DataType>();

            // _fields holds only the data fields, and its length bounds the loop. A line with
            // fewer than 36 data fields leaves the later properties as they were. A line with more
            // has the extra fields fall through every branch.
            string[] _fields = RemoveSegHeadAndSplit(str, fieldSeperator);

            // For the data fields "X", "", "2", the loop sets requestedGiveCode from X at c == 0,
            // skips c == 1 because its text is empty, and sets requestedGiveAmountMaximum from 2
            // at c == 2. Scalar fields take the whole field text. Only indexes 5, 6, 13, 14, 19,
            // 23 and 35 are split on the repetition separator.
            for (int c = 0; c < _fields.Length; c++)
            { 
                // An empty field creates no object. The property keeps whatever value it had
                // before, so a never-set scalar stays null. In SegmentToString, null means "write
                // nothing".
                if (_fields[c] != "")
                {
                    // Each index is read at most once. A repeating field is split on the
                    // repetition separator, and each repetition goes to its own element's
                    // constructor.
                    if (c == 0)
                        this.requestedGiveCode = new CWE_DataType(_fields[c], encodingChars);
                    else if (c == 1)
                        this.requestedGiveAmountMinimum = new NM_DataType(_fields[c], encodingChars);
                    else if (c == 2)
                        this.requestedGiveAmountMaximum = new NM_DataType(_fields[c], encodingChars);
                    else if (c == 3)
                        this.requestedGiveUnits = new CWE_DataType(_fields[c], encodingChars);
                    else if (c == 4)
                        this.requestedDosageForm = new CWE_DataType(_fields[c], encodingChars);
                    else if (c == 5)
                        foreach (string rep in _fields[c].Split(encodingChars[REPETITION_SEPERATOR])) pharmacyTreatmentInstructionsList.Add(new CWE_DataType(rep, encodingChars));
                    else if (c == 6)
                        foreach (string rep in _fields[c].Split(encodingChars[REPETITION_SEPERATOR])) administrationInstructionsList.Add(new CWE_DataType(rep, encodingChars));
                    else if (c == 7)
                        this.deliverToLocation = new LA1_DataType(_fields[c], encodingChars);
                    else if (c == 8)
                        this.allowSubstitutions = new ID_DataType(_fields[c], encodingChars);
                    else if (c == 9)
                        this.requestedDispenseCode = new CWE_DataType(_fields[c], encodingChars);
                    else if (c == 10)
                        this.requestedDispenseAmount = new NM_DataType(_fields[c], encodingChars);
                    else if (c == 11)
                        this.requestedDispenseUnits = new CWE_DataType(_fields[c], encodingChars);
                    else if (c == 12)
                        this.numberOfRefills = new NM_DataType(_fields[c], encodingChars);
                    else if (c == 13)
                        foreach (string rep in _fields[c].Split(encodingChars[REPETITION_SEPERATOR])) deaNumberList.Add(new XCN_DataType(rep, encodingChars));
                    else if (c == 14)
                        foreach (string rep in _fields[c].Split(encodingChars[REPETITION_SEPERATOR])) verifierIdList.Add(new XCN_DataType(rep, encodingChars));
                    else if (c == 15)
                        this.needsHumanReview = new ID_DataType(_fields[c], encodingChars);
                    else if (c == 16)
                        this.requestedGivePerTimeUnit = new ST_DataType(_fields[c], encodingChars);
                    else if (c == 17)
                        this.requestedGiveStrength = new NM_DataType(_fields[c], encodingChars);
                    else if (c == 18)
                        this.requestedGiveStrengthUnits = new CWE_DataType(_fields[c], encodingChars);
                    else if (c == 19)
                        foreach (string rep in _fields[c].Split(encodingChars[REPETITION_SEPERATOR])) indicationList.Add(new CWE_DataType(rep, encodingChars));
                    else if (c == 20)
                        this.requestedGiveRateAmount = new ST_DataType(_fields[c], encodingChars);
                    else if (c == 21)
                        this.requestedGiveRateUnits = new CWE_DataType(_fields[c], encodingChars);
                    else if (c == 22)
                        this.totalDailyDose = new CQ_DataType(_fields[c], encodingChars);
                    else if (c == 23)
                        foreach (string rep in _fields[c].Split(encodingChars[REPETITION_SEPERATOR])) supplementaryCodeList.Add(new CWE_DataType(rep, encodingChars));
                    else if (c == 24)
                        this.requestedDrugStrengthVolume = new NM_DataType(_fields[c], encodingChars);
                    else if (c == 25)
                        this.requestedDrugStrengthVolumeUnits = new CWE_DataType(_fields[c], encodingChars);
                    else if (c == 26)
                        this.pharmacyOrderType = new ID_DataType(_fields[c], encodingChars);
                    else if (c == 27)
                        this.dispensingInterval = new NM_DataType(_fields[c], encodingChars);
                    else if (c == 28)
                        this.medicationInstanceIdentifier = new EI_DataType(_fields[c], encodingChars);
                    else if (c == 29)
                        this.segmentInstanceIdentifier = new EI_DataType(_fields[c], encodingChars);
                    else if (c == 30)
                        this.moodCode = new CNE_DataType(_fields[c], encodingChars);
                    else if (c == 31)
                        this.dispensingPharmacy = new CWE_DataType(_fields[c], encodingChars);
                    else if (c == 32)
                        this.dispensingPharmacyAddress = new XAD_DataType(_fields[c], encodingChars);
                    else if (c == 33)
                        this.deliverToPatientLocation = new PL_DataType(_fields[c], encodingChars);
                    else if (c == 34)
                        this.deliverToAddress = new XAD_DataType(_fields[c], encodingChars);
                    else if (c == 35)
                        foreach (string rep in _fields[c].Split(encodingChars[REPETITION_SEPERATOR])) pharmacyPhoneNumberList.Add(new XTN_DataType(rep, encodingChars));
               }
            }
            // ToArray on an empty list gives a zero-length array, not null. SegmentToString treats
            // null and zero-length the same way, so either one writes an empty field.
            this.providerSPharmacyTreatmentInstructions = pharmacyTreatmentInstructionsList.ToArray();
            // These seven assignments run after the loop whether or not their fields were present.
            // So calling Parser on an object that already holds repetitions replaces every
            // repeating array, while a scalar property keeps its old value when its field is
            // empty.
            this.providerSAdministrationInstructions = administrationInstructionsList.ToArray();
            this.orderingProviderSDeaNumber = deaNumberList.ToArray();
            this.pharmacistTreatmentSupplierSVerifierId = verifierIdList.ToArray();
            this.indication = indicationList.ToArray();
            this.supplementaryCode = supplementaryCodeList.ToArray();
            this.pharmacyPhoneNumber = pharmacyPhoneNumberList.ToArray();
        }
        /// <summary>
        /// Builds the segment line from the properties. _field acts as a buffer of pending
        /// separators: for an empty field, a separator is added to _field instead of str. The
        /// buffered separators reach str only when a later field has a value. This means trailing
        /// empty fields add no trailing separators. For example, if only requestedGiveCode is set,
        /// the output is just "RXO|" followed by that value.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // str collects the finished line, and only its text is returned.
            StringBuilder str = new StringBuilder();
            // _field holds either separators waiting for a later non-empty field or, inside a
            // repeating block, the repetitions being joined.
            StringBuilder _field = new StringBuilder();
            // This field separator is used by every block below. The repetition separator comes
            // from encodingChars instead.
            char _fieldSep = fieldSeperator;
            // The separator after the segment name is written here. For that reason, the first
            // field's value is appended without a leading separator of its own.
            str.Append("RXO" + _fieldSep);
            // Index 0 is the only block with no else branch and no separator of its own, because
            // the one after "RXO" already covers it.
            if (this.requestedGiveCode != null)
            {
                // _field is empty at this point, so it ends up holding only the value.
                _field.Append(this.requestedGiveCode.ToString(encodingChars));
                // Appending a StringBuilder copies its current text into str, so the reset that
                // follows does not change what was written.
                str.Append(_field);
                // The buffer is reset after each flush. Without this, the same text would be
                // copied into str again by the next non-null field.
                _field = new StringBuilder();
            }
            // An absent requestedGiveCode adds nothing, since the header already holds its
            // separator.
            if (this.requestedGiveAmountMinimum != null)
            {
                // This separator ends the previous field. Any separators for earlier empty fields
                // are already in _field, so they are written out together with this value.
                _field.Append(_fieldSep);
                // With index 0 set to A and index 1 set to 5, str goes from "RXO|A" to "RXO|A|5".
                // If index 0 were null, this block would produce "RXO||5", which still parses 5
                // back to index 1.
                _field.Append(this.requestedGiveAmountMinimum.ToString(encodingChars));
                str.Append(_field);
                // Resetting drops the separators that were just flushed, so each separator is
                // written exactly once.
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            // Suppose indexes 0 and 1 are null and index 2 holds 5. The else branch above left one
            // pending separator, and this block adds a second, giving "RXO|||5", which parses back
            // to index 2.
            if (this.requestedGiveAmountMaximum != null)
            {
                _field.Append(_fieldSep);
                _field.Append(this.requestedGiveAmountMaximum.ToString(encodingChars));
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            if (this.requestedGiveUnits != null)
            {
                _field.Append(_fieldSep);
                _field.Append(this.requestedGiveUnits.ToString(encodingChars));
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            // Index 4 is the last scalar before the first repeating block and uses the same
            // flush-or-buffer steps.
            if (this.requestedDosageForm != null)
            {
                _field.Append(_fieldSep);
                _field.Append(this.requestedDosageForm.ToString(encodingChars));
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            // Count() is the LINQ extension on the array. The length check makes an empty array
            // write the same as null, which keeps parse-then-write output free of stray
            // separators.
            if (this.providerSPharmacyTreatmentInstructions != null && this.providerSPharmacyTreatmentInstructions.Count() != 0)
            {
                // The pending separators and this field's own separator are flushed before the
                // loop. Inside the loop, _field is then reused to hold only the repetitions.
                _field.Append(_fieldSep);
                // This flush writes the pending separators plus this field's own separator before
                // any repetition text, so the repetitions start right after a field separator.
                str.Append(_field);
                _field = new StringBuilder();
                // Elements are visited in array order, so repetitions keep the order in which
                // Parser read them.
                foreach (CWE_DataType r in this.providerSPharmacyTreatmentInstructions)
                {
                    // The repetition separator goes in only after something is already buffered.
                    // For example, two items "A" and "B" give "A~B", with no leading '~'.
                    if (_field.Length != 0)
                        _field.Append(encodingChars[REPETITION_SEPERATOR]);

                    // Each element formats itself with the same encodingChars, so its component
                    // separators match the rest of the line.
                    _field.Append(r.ToString(encodingChars));
                }
                // The joined repetitions are flushed, and the buffer is reset so the next field
                // starts with no pending separators.
                str.Append(_field);
                // After this reset the next block starts with no pending separators, just as after
                // a scalar flush.
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            // Same repeat-join pattern as above, for a different repeating field.
            if (this.providerSAdministrationInstructions != null && this.providerSAdministrationInstructions.Count() != 0)
            {
                _field.Append(_fieldSep);
                str.Append(_field);
                _field = new StringBuilder();
                foreach (CWE_DataType r in this.providerSAdministrationInstructions)
                {
                    if (_field.Length != 0)
                        _field.Append(encodingChars[REPETITION_SEPERATOR]);

                    _field.Append(r.ToString(encodingChars));
                }
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            // Index 7 goes back to the single-value pattern.
            if (this.deliverToLocation != null)
            {
                _field.Append(_fieldSep);
                _field.Append(this.deliverToLocation.ToString(encodingChars));
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            // Index 8 is written through its own ToString, like any other scalar here.
            if (this.allowSubstitutions != null)
            {
                _field.Append(_fieldSep);
                _field.Append(this.allowSubstitutions.ToString(encodingChars));
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            if (this.requestedDispenseCode != null)
            {
                _field.Append(_fieldSep);
                _field.Append(this.requestedDispenseCode.ToString(encodingChars));
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            if (this.requestedDispenseAmount != null)
            {
                _field.Append(_fieldSep);
                _field.Append(this.requestedDispenseAmount.ToString(encodingChars));
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            if (this.requestedDispenseUnits != null)
            {
                _field.Append(_fieldSep);
                _field.Append(this.requestedDispenseUnits.ToString(encodingChars));
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            // Index 12 is written as the text from NM_DataType.ToString. This method does no
            // number formatting.
            if (this.numberOfRefills != null)
            {
                _field.Append(_fieldSep);
                _field.Append(this.numberOfRefills.ToString(encodingChars));
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            // Same repeat-join pattern as above. Each element's own ToString output is placed
            // between '~' separators.
            if (this.orderingProviderSDeaNumber != null && this.orderingProviderSDeaNumber.Count() != 0)
            {
                // With one XCN element P, this block adds the field separator and then P. With two
                // elements P and Q, the text after the separator is P and Q joined by the
                // repetition separator.
                _field.Append(_fieldSep);
                str.Append(_field);
                _field = new StringBuilder();
                foreach (XCN_DataType r in this.orderingProviderSDeaNumber)
                {
                    if (_field.Length != 0)
                        _field.Append(encodingChars[REPETITION_SEPERATOR]);

                    _field.Append(r.ToString(encodingChars));
                }
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            // Same repeat-join pattern as above.
            if (this.pharmacistTreatmentSupplierSVerifierId != null && this.pharmacistTreatmentSupplierSVerifierId.Count() != 0)
            {
                _field.Append(_fieldSep);
                str.Append(_field);
                _field = new StringBuilder();
                foreach (XCN_DataType r in this.pharmacistTreatmentSupplierSVerifierId)
                {
                    if (_field.Length != 0)
                        _field.Append(encodingChars[REPETITION_SEPERATOR]);

                    _field.Append(r.ToString(encodingChars));
                }
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            // If indexes 13 and 14 were empty, their two buffered separators are written here
            // ahead of this field's own, three in all before the value.
            if (this.needsHumanReview != null)
            {
                _field.Append(_fieldSep);
                _field.Append(this.needsHumanReview.ToString(encodingChars));
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            if (this.requestedGivePerTimeUnit != null)
            {
                _field.Append(_fieldSep);
                _field.Append(this.requestedGivePerTimeUnit.ToString(encodingChars));
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            if (this.requestedGiveStrength != null)
            {
                _field.Append(_fieldSep);
                _field.Append(this.requestedGiveStrength.ToString(encodingChars));
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            if (this.requestedGiveStrengthUnits != null)
            {
                _field.Append(_fieldSep);
                _field.Append(this.requestedGiveStrengthUnits.ToString(encodingChars));
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            // Same repeat-join pattern as above.
            if (this.indication != null && this.indication.Count() != 0)
            {
                // Index 19 is the fifth of the seven repeating blocks, handled exactly like the
                // others.
                _field.Append(_fieldSep);
                str.Append(_field);
                _field = new StringBuilder();
                foreach (CWE_DataType r in this.indication)
                {
                    if (_field.Length != 0)
                        _field.Append(encodingChars[REPETITION_SEPERATOR]);

                    _field.Append(r.ToString(encodingChars));
                }
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            if (this.requestedGiveRateAmount != null)
            {
                _field.Append(_fieldSep);
                _field.Append(this.requestedGiveRateAmount.ToString(encodingChars));
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            if (this.requestedGiveRateUnits != null)
            {
                _field.Append(_fieldSep);
                _field.Append(this.requestedGiveRateUnits.ToString(encodingChars));
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            // Index 22's CQ value is written as one unit. Its inner separators come from
            // CQ_DataType.ToString.
            if (this.totalDailyDose != null)
            {
                _field.Append(_fieldSep);
                _field.Append(this.totalDailyDose.ToString(encodingChars));
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            // Same repeat-join pattern as above.
            if (this.supplementaryCode != null && this.supplementaryCode.Count() != 0)
            {
                // Index 23 is the sixth repeating block. When it is empty, its separator is
                // buffered like any scalar's.
                _field.Append(_fieldSep);
                str.Append(_field);
                _field = new StringBuilder();
                foreach (CWE_DataType r in this.supplementaryCode)
                {
                    if (_field.Length != 0)
                        _field.Append(encodingChars[REPETITION_SEPERATOR]);

                    _field.Append(r.ToString(encodingChars));
                }
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            if (this.requestedDrugStrengthVolume != null)
            {
                _field.Append(_fieldSep);
                _field.Append(this.requestedDrugStrengthVolume.ToString(encodingChars));
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            if (this.requestedDrugStrengthVolumeUnits != null)
            {
                _field.Append(_fieldSep);
                _field.Append(this.requestedDrugStrengthVolumeUnits.ToString(encodingChars));
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            // Index 26 is written like index 8 and index 15, through its ID object's ToString.
            if (this.pharmacyOrderType != null)
            {
                _field.Append(_fieldSep);
                _field.Append(this.pharmacyOrderType.ToString(encodingChars));
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            if (this.dispensingInterval != null)
            {
                _field.Append(_fieldSep);
                _field.Append(this.dispensingInterval.ToString(encodingChars));
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            // Indexes 28 and 29 are both EI values. Their order here must match c == 28 and c ==
            // 29 in Parser, or a round trip would exchange them.
            if (this.medicationInstanceIdentifier != null)
            {
                _field.Append(_fieldSep);
                _field.Append(this.medicationInstanceIdentifier.ToString(encodingChars));
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            if (this.segmentInstanceIdentifier != null)
            {
                _field.Append(_fieldSep);
                _field.Append(this.segmentInstanceIdentifier.ToString(encodingChars));
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            if (this.moodCode != null)
            {
                _field.Append(_fieldSep);
                _field.Append(this.moodCode.ToString(encodingChars));
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            if (this.dispensingPharmacy != null)
            {
                _field.Append(_fieldSep);
                _field.Append(this.dispensingPharmacy.ToString(encodingChars));
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            // Index 32 and index 34 share the XAD type, so swapping these blocks would exchange
            // the two addresses on a round trip without any type error.
            if (this.dispensingPharmacyAddress != null)
            {
                _field.Append(_fieldSep);
                _field.Append(this.dispensingPharmacyAddress.ToString(encodingChars));
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            if (this.deliverToPatientLocation != null)
            {
                _field.Append(_fieldSep);
                _field.Append(this.deliverToPatientLocation.ToString(encodingChars));
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            // Index 34 is the last scalar block.
            if (this.deliverToAddress != null)
            {
                _field.Append(_fieldSep);
                _field.Append(this.deliverToAddress.ToString(encodingChars));
                str.Append(_field);
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            // The last field in the segment. If it is empty, its separator stays only in _field
            // and is dropped, together with any other pending separators, when the method returns.
            if (this.pharmacyPhoneNumber != null && this.pharmacyPhoneNumber.Count() != 0)
            {
                // Suppose only the phone numbers are set. The 34 separators buffered for empty
                // indexes 1 to 34 plus this one are flushed here, so 35 separators follow the one
                // after "RXO", and the numbers land at index 35 on re-parse.
                _field.Append(_fieldSep);
                str.Append(_field);
                _field = new StringBuilder();
                foreach (XTN_DataType r in this.pharmacyPhoneNumber)
                {
                    if (_field.Length != 0)
                        _field.Append(encodingChars[REPETITION_SEPERATOR]);

                    _field.Append(r.ToString(encodingChars));
                }
                // The joined phone numbers are the last text written to str.
                str.Append(_field);
                // This reset leaves _field empty, so nothing is pending when the method returns.
                _field = new StringBuilder();
            }
            else
                _field.Append(_fieldSep);
            // Only str is returned. Anything left in _field is separators for trailing empty
            // fields, which are left out on purpose.
            return str.ToString();
        }
    }
}
