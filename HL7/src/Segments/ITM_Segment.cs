/*
 * Converts an ITM item segment between its delimited text form and 29 typed field values, three of
 * which (approving regulatory agency, ruling act and procedure code modifier) are held as arrays
 * because the field may repeat. The string constructors pass the text and a delimiter set to
 * SegmentParser, and the Parser override here fills the properties by field position, splitting
 * repeating fields on the repetition character. SegmentToString goes the other way: it writes the
 * fields in the same order and holds back separators for absent fields, so nothing trails the last
 * field that has a value. Parser and SegmentToString share nothing but the property values and the
 * delimiter set each is given, so their position order must match for a parse followed by a write
 * to keep every value in its slot.
 */
using HL7.DataTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Segments
{
    /// <summary>
    /// HL7 ITM Segment.
    /// </summary>
    public class ITM_Segment : Segment
    {
        /// <summary>
        /// Backing fields, one per segment field, in the order Parser assigns them and
        /// SegmentToString writes them. All start null, and a field that was empty in parsed text
        /// stays null.
        /// </summary>
        private EI_DataType _itemIdentifier;
        private ST_DataType _itemDescription;
        private CWE_DataType _itemStatus;
        private CWE_DataType _itemType;
        private CWE_DataType _itemCategory;
        private CNE_DataType _subjectToExpirationIndicator;
        private EI_DataType _manufacturerIdentifier;
        private ST_DataType _manufacturerName;
        private ST_DataType _manufacturerCatalogNumber;
        private CWE_DataType _manufacturerLabelerIdentificationCode;
        private CNE_DataType _patientChargeableIndicator;
        private CWE_DataType _transactionCode;
        private CP_DataType _transactionAmountUnit;
        private CNE_DataType _stockedItemIndicator;
        private CWE_DataType _supplyRiskCodes;
        /// <summary>
        /// One of the three array fields. After parsing it is never null, but it may be empty; a
        /// caller may still set it to null, and SegmentToString treats null and empty alike.
        /// </summary>
        private XON_DataType[] _approvingRegulatoryAgency;
        private CNE_DataType _latexIndicator;
        private CWE_DataType[] _rulingAct;
        private CWE_DataType _itemNaturalAccountCode;
        private NM_DataType _approvedToBuyQuantity;
        private MO_DataType _approvedToBuyPrice;
        private CNE_DataType _taxableItemIndicator;
        private CNE_DataType _freightChargeIndicator;
        private CNE_DataType _itemSetIndicator;
        private EI_DataType _itemSetIdentifier;
        private CNE_DataType _trackDepartmentUsageIndicator;
        private CNE_DataType _procedureCode;
        private CNE_DataType[] _procedureCodeModifier;
        private CWE_DataType _specialHandlingCode;

        /// <summary>
        /// Like every property here, this only reads or writes its backing field, with no
        /// validation. Setting it to null makes SegmentToString leave an empty slot for it.
        /// </summary>
        public EI_DataType itemIdentifier
        {
            get { return this._itemIdentifier; }
            set { this._itemIdentifier = value; }
        }

        public ST_DataType itemDescription
        {
            get { return this._itemDescription; }
            set { this._itemDescription = value; }
        }

        public CWE_DataType itemStatus
        {
            get { return this._itemStatus; }
            set { this._itemStatus = value; }
        }

        public CWE_DataType itemType
        {
            get { return this._itemType; }
            set { this._itemType = value; }
        }

        public CWE_DataType itemCategory
        {
            get { return this._itemCategory; }
            set { this._itemCategory = value; }
        }

        public CNE_DataType subjectToExpirationIndicator
        {
            get { return this._subjectToExpirationIndicator; }
            set { this._subjectToExpirationIndicator = value; }
        }

        public EI_DataType manufacturerIdentifier
        {
            get { return this._manufacturerIdentifier; }
            set { this._manufacturerIdentifier = value; }
        }

        public ST_DataType manufacturerName
        {
            get { return this._manufacturerName; }
            set { this._manufacturerName = value; }
        }

        public ST_DataType manufacturerCatalogNumber
        {
            get { return this._manufacturerCatalogNumber; }
            set { this._manufacturerCatalogNumber = value; }
        }

        public CWE_DataType manufacturerLabelerIdentificationCode
        {
            get { return this._manufacturerLabelerIdentificationCode; }
            set { this._manufacturerLabelerIdentificationCode = value; }
        }

        public CNE_DataType patientChargeableIndicator
        {
            get { return this._patientChargeableIndicator; }
            set { this._patientChargeableIndicator = value; }
        }

        public CWE_DataType transactionCode
        {
            get { return this._transactionCode; }
            set { this._transactionCode = value; }
        }

        public CP_DataType transactionAmountUnit
        {
            get { return this._transactionAmountUnit; }
            set { this._transactionAmountUnit = value; }
        }

        public CNE_DataType stockedItemIndicator
        {
            get { return this._stockedItemIndicator; }
            set { this._stockedItemIndicator = value; }
        }

        public CWE_DataType supplyRiskCodes
        {
            get { return this._supplyRiskCodes; }
            set { this._supplyRiskCodes = value; }
        }

        /// <summary>
        /// The array is stored and returned by reference, so changing its elements after assignment
        /// changes what SegmentToString later writes.
        /// </summary>
        public XON_DataType[] approvingRegulatoryAgency
        {
            get { return this._approvingRegulatoryAgency; }
            set { this._approvingRegulatoryAgency = value; }
        }

        public CNE_DataType latexIndicator
        {
            get { return this._latexIndicator; }
            set { this._latexIndicator = value; }
        }

        public CWE_DataType[] rulingAct
        {
            get { return this._rulingAct; }
            set { this._rulingAct = value; }
        }

        public CWE_DataType itemNaturalAccountCode
        {
            get { return this._itemNaturalAccountCode; }
            set { this._itemNaturalAccountCode = value; }
        }

        public NM_DataType approvedToBuyQuantity
        {
            get { return this._approvedToBuyQuantity; }
            set { this._approvedToBuyQuantity = value; }
        }

        public MO_DataType approvedToBuyPrice
        {
            get { return this._approvedToBuyPrice; }
            set { this._approvedToBuyPrice = value; }
        }

        public CNE_DataType taxableItemIndicator
        {
            get { return this._taxableItemIndicator; }
            set { this._taxableItemIndicator = value; }
        }

        public CNE_DataType freightChargeIndicator
        {
            get { return this._freightChargeIndicator; }
            set { this._freightChargeIndicator = value; }
        }

        public CNE_DataType itemSetIndicator
        {
            get { return this._itemSetIndicator; }
            set { this._itemSetIndicator = value; }
        }

        public EI_DataType itemSetIdentifier
        {
            get { return this._itemSetIdentifier; }
            set { this._itemSetIdentifier = value; }
        }

        public CNE_DataType trackDepartmentUsageIndicator
        {
            get { return this._trackDepartmentUsageIndicator; }
            set { this._trackDepartmentUsageIndicator = value; }
        }

        public CNE_DataType procedureCode
        {
            get { return this._procedureCode; }
            set { this._procedureCode = value; }
        }

        public CNE_DataType[] procedureCodeModifier
        {
            get { return this._procedureCodeModifier; }
            set { this._procedureCodeModifier = value; }
        }

        public CWE_DataType specialHandlingCode
        {
            get { return this._specialHandlingCode; }
            set { this._specialHandlingCode = value; }
        }

        /// <summary>
        /// Leaves every field null. Serializing such an instance gives just the segment name
        /// followed by one field separator.
        /// </summary>
        public ITM_Segment()
        {

        }

        public ITM_Segment(string str)
        {
            // Uses the default delimiters: '|' between fields and, in order, component,
            // repetition, escape and subcomponent characters. The order matters because the output
            // code reads the repetition separator as encodingChars[REPETITION_SEPERATOR].
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// encodingChars is read by index, not searched, so it must list its characters in the same
        /// order as the default set in the constructor above.
        /// </summary>
        public ITM_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Fills the properties from one segment's text by dispatching each split field on its
        /// index. Empty fields are skipped and indices past 28 are ignored, so extra fields are
        /// dropped without error. For example, fields {"X1", "", "S"} set itemIdentifier from X1,
        /// leave itemDescription untouched and set itemStatus from S.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Repeating fields are collected into lists and turned into arrays only after the
            // loop, so the three array properties are set even when their field is missing from
            // the text.
            List<XON_DataType> l_approvingRegulatoryAgency = new List<XON_DataType>();
            List<CWE_DataType> l_rulingAct = new List<CWE_DataType>();
            List<CNE_DataType> l_procedureCodeModifier = new List<CNE_DataType>();
            // The loop treats element 0 of this result as the item identifier; each later index
            // maps to the next field in the order of the backing fields.
            string[] fieldList = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < fieldList.Length; i++)
            {
                // Empty text means the field carries no value. Skipping it leaves the property as
                // it was, which is null on a newly built instance, instead of creating an empty
                // value object.
                if (fieldList[i] != "")
                {
                    // This index-to-property chain must stay in step with the block order in
                    // SegmentToString. Moving or inserting a branch without doing the same there
                    // would shift values into the wrong slots when a parsed segment is written
                    // back out.
                    if (i == 0)
                        this.itemIdentifier = new EI_DataType(fieldList[i], encodingChars, false);
                    else if (i == 1)
                        this.itemDescription = new ST_DataType(fieldList[i], encodingChars, false);
                    else if (i == 2)
                        this.itemStatus = new CWE_DataType(fieldList[i], encodingChars, false);
                    else if (i == 3)
                        this.itemType = new CWE_DataType(fieldList[i], encodingChars, false);
                    else if (i == 4)
                        this.itemCategory = new CWE_DataType(fieldList[i], encodingChars, false);
                    else if (i == 5)
                        this.subjectToExpirationIndicator = new CNE_DataType(fieldList[i], encodingChars, false);
                    else if (i == 6)
                        this.manufacturerIdentifier = new EI_DataType(fieldList[i], encodingChars, false);
                    else if (i == 7)
                        this.manufacturerName = new ST_DataType(fieldList[i], encodingChars, false);
                    else if (i == 8)
                        this.manufacturerCatalogNumber = new ST_DataType(fieldList[i], encodingChars, false);
                    else if (i == 9)
                        this.manufacturerLabelerIdentificationCode = new CWE_DataType(fieldList[i], encodingChars, false);
                    else if (i == 10)
                        this.patientChargeableIndicator = new CNE_DataType(fieldList[i], encodingChars, false);
                    else if (i == 11)
                        this.transactionCode = new CWE_DataType(fieldList[i], encodingChars, false);
                    else if (i == 12)
                        this.transactionAmountUnit = new CP_DataType(fieldList[i], encodingChars, false);
                    else if (i == 13)
                        this.stockedItemIndicator = new CNE_DataType(fieldList[i], encodingChars, false);
                    else if (i == 14)
                        this.supplyRiskCodes = new CWE_DataType(fieldList[i], encodingChars, false);
                    else if (i == 15)
                        l_approvingRegulatoryAgency.AddRange(fieldList[i].Split(encodingChars[REPETITION_SEPERATOR]).Select(s => new XON_DataType(s, encodingChars, false)));
                    else if (i == 16)
                        this.latexIndicator = new CNE_DataType(fieldList[i], encodingChars, false);
                    else if (i == 17)
                        l_rulingAct.AddRange(fieldList[i].Split(encodingChars[REPETITION_SEPERATOR]).Select(s => new CWE_DataType(s, encodingChars, false)));
                    else if (i == 18)
                        this.itemNaturalAccountCode = new CWE_DataType(fieldList[i], encodingChars, false);
                    else if (i == 19)
                        this.approvedToBuyQuantity = new NM_DataType(fieldList[i], encodingChars, false);
                    else if (i == 20)
                        this.approvedToBuyPrice = new MO_DataType(fieldList[i], encodingChars, false);
                    else if (i == 21)
                        this.taxableItemIndicator = new CNE_DataType(fieldList[i], encodingChars, false);
                    else if (i == 22)
                        this.freightChargeIndicator = new CNE_DataType(fieldList[i], encodingChars, false);
                    else if (i == 23)
                        this.itemSetIndicator = new CNE_DataType(fieldList[i], encodingChars, false);
                    else if (i == 24)
                        this.itemSetIdentifier = new EI_DataType(fieldList[i], encodingChars, false);
                    else if (i == 25)
                        this.trackDepartmentUsageIndicator = new CNE_DataType(fieldList[i], encodingChars, false);
                    else if (i == 26)
                        this.procedureCode = new CNE_DataType(fieldList[i], encodingChars, false);
                    else if (i == 27)
                        l_procedureCodeModifier.AddRange(fieldList[i].Split(encodingChars[REPETITION_SEPERATOR]).Select(s => new CNE_DataType(s, encodingChars, false)));
                    else if (i == 28)
                        this.specialHandlingCode = new CWE_DataType(fieldList[i], encodingChars, false);
                }
            }
            // Assigned whatever the lists hold, so parsing always replaces these arrays. With the
            // default delimiters, field text "A~B" yields two entries. "A~" also yields two, the
            // second built from an empty string, because Split keeps empty pieces.
            this.approvingRegulatoryAgency = l_approvingRegulatoryAgency.ToArray();
            this.rulingAct = l_rulingAct.ToArray();
            this.procedureCodeModifier = l_procedureCodeModifier.ToArray();
        }

        /// <summary>
        /// Builds the segment text from the properties. sb holds the output committed so far.
        /// sb_temp holds the separators still owed for absent fields, and these are copied into sb
        /// only when a later field has a value.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder sb_temp = new StringBuilder();
            char c = fieldSeperator;
            // The header already ends with one separator. That separator sits in front of the
            // first field, so the item identifier block below adds none of its own.
            sb.Append("ITM" + c);

            // In the else branch sb_temp is still empty, so appending it writes nothing. A missing
            // identifier therefore leaves the header separator as its empty slot; for example,
            // only itemDescription "X" gives ITM||X.
            if (this.itemIdentifier != null)
            {
                sb_temp.Append(this.itemIdentifier.ToString(encodingChars, false));
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
            }
            else
            {
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
            }

            // This is the pattern for every single-valued field. A present value is written after
            // all owed separators plus its own, and then sb_temp is cleared. An absent one only
            // adds its separator to what is owed.
            if (this.itemDescription != null)
            {
                sb_temp.Append(c);
                sb_temp.Append(this.itemDescription.ToString(encodingChars, false));
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
            }
            else
            {
                // Worked case with default delimiters: itemIdentifier A, itemDescription null,
                // itemStatus B. sb becomes ITM|A, sb_temp becomes "|", then itemStatus turns
                // sb_temp into "||B", which is flushed to give ITM|A||B.
                sb_temp.Append(c);
            }

            if (this.itemStatus != null)
            {
                sb_temp.Append(c);
                sb_temp.Append(this.itemStatus.ToString(encodingChars, false));
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
            }
            else
            {
                sb_temp.Append(c);
            }

            if (this.itemType != null)
            {
                sb_temp.Append(c);
                sb_temp.Append(this.itemType.ToString(encodingChars, false));
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
            }
            else
            {
                sb_temp.Append(c);
            }

            if (this.itemCategory != null)
            {
                sb_temp.Append(c);
                sb_temp.Append(this.itemCategory.ToString(encodingChars, false));
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
            }
            else
            {
                sb_temp.Append(c);
            }

            if (this.subjectToExpirationIndicator != null)
            {
                sb_temp.Append(c);
                sb_temp.Append(this.subjectToExpirationIndicator.ToString(encodingChars, false));
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
            }
            else
            {
                sb_temp.Append(c);
            }

            if (this.manufacturerIdentifier != null)
            {
                sb_temp.Append(c);
                sb_temp.Append(this.manufacturerIdentifier.ToString(encodingChars, false));
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
            }
            else
            {
                sb_temp.Append(c);
            }

            if (this.manufacturerName != null)
            {
                sb_temp.Append(c);
                sb_temp.Append(this.manufacturerName.ToString(encodingChars, false));
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
            }
            else
            {
                sb_temp.Append(c);
            }

            if (this.manufacturerCatalogNumber != null)
            {
                sb_temp.Append(c);
                sb_temp.Append(this.manufacturerCatalogNumber.ToString(encodingChars, false));
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
            }
            else
            {
                sb_temp.Append(c);
            }

            if (this.manufacturerLabelerIdentificationCode != null)
            {
                sb_temp.Append(c);
                sb_temp.Append(this.manufacturerLabelerIdentificationCode.ToString(encodingChars, false));
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
            }
            else
            {
                sb_temp.Append(c);
            }

            if (this.patientChargeableIndicator != null)
            {
                sb_temp.Append(c);
                sb_temp.Append(this.patientChargeableIndicator.ToString(encodingChars, false));
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
            }
            else
            {
                sb_temp.Append(c);
            }

            if (this.transactionCode != null)
            {
                sb_temp.Append(c);
                sb_temp.Append(this.transactionCode.ToString(encodingChars, false));
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
            }
            else
            {
                sb_temp.Append(c);
            }

            if (this.transactionAmountUnit != null)
            {
                sb_temp.Append(c);
                sb_temp.Append(this.transactionAmountUnit.ToString(encodingChars, false));
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
            }
            else
            {
                sb_temp.Append(c);
            }

            if (this.stockedItemIndicator != null)
            {
                sb_temp.Append(c);
                sb_temp.Append(this.stockedItemIndicator.ToString(encodingChars, false));
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
            }
            else
            {
                sb_temp.Append(c);
            }

            if (this.supplyRiskCodes != null)
            {
                sb_temp.Append(c);
                sb_temp.Append(this.supplyRiskCodes.ToString(encodingChars, false));
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
            }
            else
            {
                sb_temp.Append(c);
            }

            // Count() is the LINQ extension over the array. An empty array takes the else branch,
            // just like null, and owes one separator.
            if (this.approvingRegulatoryAgency != null && this.approvingRegulatoryAgency.Count() != 0)
            {
                // The owed separators and this field's own are flushed before the loop, so that
                // sb_temp can then be reused, empty, as the buffer that joins the entries.
                sb_temp.Append(c);
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
                foreach (XON_DataType item in this.approvingRegulatoryAgency)
                {
                    // Because sb_temp was just cleared, its length shows whether an earlier entry
                    // has already written text. The repetition character goes only between
                    // entries: A, B and C become A~B~C with the default set.
                    if (sb_temp.Length != 0)
                        sb_temp.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb_temp.Append(item.ToString(encodingChars, false));
                }
                // The joined entries are committed directly. sb_temp is then reset so the next
                // field starts with nothing owed.
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
            }
            else
            {
                sb_temp.Append(c);
            }

            if (this.latexIndicator != null)
            {
                sb_temp.Append(c);
                sb_temp.Append(this.latexIndicator.ToString(encodingChars, false));
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
            }
            else
            {
                sb_temp.Append(c);
            }

            // This follows the same rule as the repeating field above: null or empty is held back,
            // and otherwise the entries are joined with encodingChars[REPETITION_SEPERATOR].
            if (this.rulingAct != null && this.rulingAct.Count() != 0)
            {
                sb_temp.Append(c);
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
                foreach (CWE_DataType item in this.rulingAct)
                {
                    if (sb_temp.Length != 0)
                        sb_temp.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb_temp.Append(item.ToString(encodingChars, false));
                }
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
            }
            else
            {
                // With no entries, this field owes only its separator, matching the empty slot
                // that Parser leaves when it reads that text back.
                sb_temp.Append(c);
            }

            if (this.itemNaturalAccountCode != null)
            {
                sb_temp.Append(c);
                sb_temp.Append(this.itemNaturalAccountCode.ToString(encodingChars, false));
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
            }
            else
            {
                sb_temp.Append(c);
            }

            // Present values are written through the value's own ToString with the same
            // encodingChars, so the component delimiters inside a field come from this set and not
            // from any set used when it was parsed.
            if (this.approvedToBuyQuantity != null)
            {
                sb_temp.Append(c);
                sb_temp.Append(this.approvedToBuyQuantity.ToString(encodingChars, false));
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
            }
            else
            {
                sb_temp.Append(c);
            }

            if (this.approvedToBuyPrice != null)
            {
                sb_temp.Append(c);
                sb_temp.Append(this.approvedToBuyPrice.ToString(encodingChars, false));
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
            }
            else
            {
                sb_temp.Append(c);
            }

            if (this.taxableItemIndicator != null)
            {
                sb_temp.Append(c);
                sb_temp.Append(this.taxableItemIndicator.ToString(encodingChars, false));
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
            }
            else
            {
                sb_temp.Append(c);
            }

            if (this.freightChargeIndicator != null)
            {
                sb_temp.Append(c);
                sb_temp.Append(this.freightChargeIndicator.ToString(encodingChars, false));
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
            }
            else
            {
                sb_temp.Append(c);
            }

            if (this.itemSetIndicator != null)
            {
                sb_temp.Append(c);
                sb_temp.Append(this.itemSetIndicator.ToString(encodingChars, false));
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
            }
            else
            {
                sb_temp.Append(c);
            }

            // itemSetIdentifier is written whether or not itemSetIndicator is set; neither this
            // method nor Parser checks the two against each other.
            if (this.itemSetIdentifier != null)
            {
                sb_temp.Append(c);
                sb_temp.Append(this.itemSetIdentifier.ToString(encodingChars, false));
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
            }
            else
            {
                sb_temp.Append(c);
            }

            if (this.trackDepartmentUsageIndicator != null)
            {
                sb_temp.Append(c);
                sb_temp.Append(this.trackDepartmentUsageIndicator.ToString(encodingChars, false));
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
            }
            else
            {
                sb_temp.Append(c);
            }

            if (this.procedureCode != null)
            {
                sb_temp.Append(c);
                sb_temp.Append(this.procedureCode.ToString(encodingChars, false));
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
            }
            else
            {
                sb_temp.Append(c);
            }

            // This is the last repeating field and follows the same rule as the other two. Parser
            // reads it back from the same position, so an empty array here comes back as an empty
            // array.
            if (this.procedureCodeModifier != null && this.procedureCodeModifier.Count() != 0)
            {
                sb_temp.Append(c);
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
                foreach (CNE_DataType item in this.procedureCodeModifier)
                {
                    if (sb_temp.Length != 0)
                        sb_temp.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb_temp.Append(item.ToString(encodingChars, false));
                }
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
            }
            else
            {
                sb_temp.Append(c);
            }

            // This is the final field. If it is present, every separator still owed is flushed
            // along with its own.
            if (this.specialHandlingCode != null)
            {
                sb_temp.Append(c);
                sb_temp.Append(this.specialHandlingCode.ToString(encodingChars, false));
                sb.Append(sb_temp.ToString());
                sb_temp = new StringBuilder();
            }
            else
            {
                // Any separators still owed here are never copied into sb and are dropped when the
                // method returns. This is what keeps trailing empty fields out of the output, for
                // example ITM|A rather than a line ending in a run of separators.
                sb_temp.Append(c);
            }

            // Only the segment's own text is returned; no segment terminator or line ending is
            // added here.
            return sb.ToString();
        }
    }
}
