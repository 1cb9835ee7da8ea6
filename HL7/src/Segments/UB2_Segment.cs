using HL7.DataTypes;
using System.Linq;
using System.Text;
using System.Collections.Generic;

namespace HL7.Segments
{
    /// <summary>
    /// Maps the UB2 billing segment to typed properties. Parser reads fields by position after the
    /// segment name, and SegmentToString writes them back in that same order. A field that is
    /// absent or empty stays null, or becomes an empty array for repeating fields.
    /// </summary>
    public class UB2_Segment: Segment
    {
        #region Constructors

        /// <summary>
        /// Leaves every property null, so SegmentToString on a fresh instance returns only "UB2"
        /// followed by the field separator.
        /// </summary>
        public UB2_Segment(): base()
        {
        }

        /// <summary>
        /// Uses '|' as the field separator and "^~\&amp;" as the encoding characters. Index 1 of
        /// that array, '~', is what SegmentToString puts between repetitions.
        /// </summary>
        public UB2_Segment(string str): base()
        {
            SegmentParser(str, '|', new[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// The encoding characters passed here are kept by the parsed data types, and index 1 must
        /// be the repetition separator for output to join repeating fields correctly.
        /// </summary>
        public UB2_Segment(string str, char fieldSeperator, char[] encodingChars): base()
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        #endregion

        /// <summary>
        /// Position i in the split array is the field number minus one, because the "UB2" name is
        /// removed before splitting. An empty string at a position is skipped, so that property
        /// keeps its previous value, which is null on a new instance.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // These lists gather values for the repeating fields while fields are read. They are
            // copied into the array properties at the end, so every repeating property is non-null
            // after parsing, even when it has no values.
            List<CWE_DataType> _conditionCode2430 = new List<CWE_DataType>();
            List<UVC_DataType> _valueAmountCode = new List<UVC_DataType>();
            List<OCD_DataType> _occurrenceCodeDate3235 = new List<OCD_DataType>();
            List<OSP_DataType> _occurrenceSpanCodeDates36 = new List<OSP_DataType>();
            List<ST_DataType> _uniformBillingLocator2State = new List<ST_DataType>();
            List<ST_DataType> _uniformBilling11State = new List<ST_DataType>();
            List<ST_DataType> _documentControlNumber = new List<ST_DataType>();
            List<ST_DataType> _uniformBilling49National = new List<ST_DataType>();
            List<ST_DataType> _uniformBilling56State = new List<ST_DataType>();
            List<ST_DataType> _uniformBilling78State = new List<ST_DataType>();
            // Positions past index 16 are read by the loop but ignored, so extra trailing fields
            // are dropped without an error.
            string[] __parser = RemoveSegHeadAndSplit(str, fieldSeperator);
            // Each position is handled once per call. A repeating field's text is split on the
            // repetition character, and each repetition goes to its own data type's constructor.
            for (int i = 0; i < __parser.Length; i++) {
                // An empty field is skipped instead of being built as an empty data type. This
                // keeps null as the only marker for "not present", which SegmentToString relies
                // on.
                if (__parser[i] != "") {
                    if (i == 0) setIdUb2 = new SI_DataType(__parser[i], encodingChars);
                    else if (i == 1) coInsuranceDays9 = new ST_DataType(__parser[i], encodingChars);
                    else if (i == 2) foreach (string rep in __parser[i].Split(encodingChars[REPETITION_SEPERATOR])) _conditionCode2430.Add(new CWE_DataType(rep, encodingChars));
                    else if (i == 3) coveredDays7 = new ST_DataType(__parser[i], encodingChars);
                    else if (i == 4) nonCoveredDays8 = new ST_DataType(__parser[i], encodingChars);
                    else if (i == 5) foreach (string rep in __parser[i].Split(encodingChars[REPETITION_SEPERATOR])) _valueAmountCode.Add(new UVC_DataType(rep, encodingChars));
                    else if (i == 6) foreach (string rep in __parser[i].Split(encodingChars[REPETITION_SEPERATOR])) _occurrenceCodeDate3235.Add(new OCD_DataType(rep, encodingChars));
                    else if (i == 7) foreach (string rep in __parser[i].Split(encodingChars[REPETITION_SEPERATOR])) _occurrenceSpanCodeDates36.Add(new OSP_DataType(rep, encodingChars));
                    else if (i == 8) foreach (string rep in __parser[i].Split(encodingChars[REPETITION_SEPERATOR])) _uniformBillingLocator2State.Add(new ST_DataType(rep, encodingChars));
                    else if (i == 9) foreach (string rep in __parser[i].Split(encodingChars[REPETITION_SEPERATOR])) _uniformBilling11State.Add(new ST_DataType(rep, encodingChars));
                    else if (i == 10) uniformBilling31National = new ST_DataType(__parser[i], encodingChars);
                    else if (i == 11) foreach (string rep in __parser[i].Split(encodingChars[REPETITION_SEPERATOR])) _documentControlNumber.Add(new ST_DataType(rep, encodingChars));
                    else if (i == 12) foreach (string rep in __parser[i].Split(encodingChars[REPETITION_SEPERATOR])) _uniformBilling49National.Add(new ST_DataType(rep, encodingChars));
                    else if (i == 13) foreach (string rep in __parser[i].Split(encodingChars[REPETITION_SEPERATOR])) _uniformBilling56State.Add(new ST_DataType(rep, encodingChars));
                    else if (i == 14) uniformBilling57National = new ST_DataType(__parser[i], encodingChars);
                    else if (i == 15) foreach (string rep in __parser[i].Split(encodingChars[REPETITION_SEPERATOR])) _uniformBilling78State.Add(new ST_DataType(rep, encodingChars));
                    else if (i == 16) specialVisitCount = new NM_DataType(__parser[i], encodingChars);
                }
            }
            // Arrays are assigned only after the loop, so a field that was empty in the input
            // gives a zero-length array here, not null. SegmentToString treats both the same way.
            conditionCode2430 = _conditionCode2430.ToArray();
            valueAmountCode = _valueAmountCode.ToArray();
            occurrenceCodeDate3235 = _occurrenceCodeDate3235.ToArray();
            occurrenceSpanCodeDates36 = _occurrenceSpanCodeDates36.ToArray();
            uniformBillingLocator2State = _uniformBillingLocator2State.ToArray();
            uniformBilling11State = _uniformBilling11State.ToArray();
            documentControlNumber = _documentControlNumber.ToArray();
            uniformBilling49National = _uniformBilling49National.ToArray();
            uniformBilling56State = _uniformBilling56State.ToArray();
            uniformBilling78State = _uniformBilling78State.ToArray();
        }

        /// <summary>
        /// Builds the segment text in field order. Separators for null or empty fields are held in
        /// tmpStr and only written to rtnStr when a later field has a value, so trailing empty
        /// fields produce no trailing separators. For example, if setIdUb2 is "1", coveredDays7 is
        /// "5" and everything else is empty, the result is "UB2|1|||5".
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder rtnStr = new StringBuilder();
            StringBuilder tmpStr = new StringBuilder();
            // The same separator goes between the segment name and field 1 and between all later
            // fields.
            char rec = fieldSeperator;
            // The separator after the name comes before field 1, which is why the setIdUb2 block
            // below adds no leading separator of its own.
            rtnStr.Append("UB2" + rec);
            // A null setIdUb2 writes nothing, so the separator from the header already leaves
            // field 1 as an empty position.
            if (setIdUb2 != null) {
                tmpStr.Append(setIdUb2.ToString(encodingChars));
                rtnStr.Append(tmpStr);
                // tmpStr is reset after each flush so the separators held for the next empty
                // fields start counting from zero.
                tmpStr = new StringBuilder();
            }
            if (coInsuranceDays9 != null) {
                tmpStr.Append(rec);
                tmpStr.Append(coInsuranceDays9.ToString(encodingChars));
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
            }
            else {
                // This separator stands for field 2 and is written only if some later field has a
                // value. If none does, it is dropped with the rest of tmpStr.
                tmpStr.Append(rec);
            }
            // A null array and an empty array are both treated as an absent field, so only a
            // pending separator is added.
            if (conditionCode2430 != null && conditionCode2430.Count() != 0) {
                // The field's own separator joins any held separators and is flushed before the
                // items. This ensures the emptiness check inside the loop sees only this field's
                // text.
                tmpStr.Append(rec);
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
                foreach (CWE_DataType item in conditionCode2430) {
                    // A repetition separator goes before every item except the first, so three
                    // items give two separators.
                    if (tmpStr.Length != 0) tmpStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tmpStr.Append(item.ToString(encodingChars));
                }
                // The joined repetitions are written straight away. tmpStr is then cleared so the
                // next field's separator is not counted as part of this one.
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
            }
            else {
                tmpStr.Append(rec);
            }
            if (coveredDays7 != null) {
                tmpStr.Append(rec);
                tmpStr.Append(coveredDays7.ToString(encodingChars));
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
            }
            else {
                tmpStr.Append(rec);
            }
            if (nonCoveredDays8 != null) {
                tmpStr.Append(rec);
                tmpStr.Append(nonCoveredDays8.ToString(encodingChars));
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
            }
            else {
                tmpStr.Append(rec);
            }
            // Same pattern as the condition codes: held separators, then this field's separator,
            // then items joined by encodingChars[REPETITION_SEPERATOR].
            if (valueAmountCode != null && valueAmountCode.Count() != 0) {
                tmpStr.Append(rec);
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
                foreach (UVC_DataType item in valueAmountCode) {
                    if (tmpStr.Length != 0) tmpStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tmpStr.Append(item.ToString(encodingChars));
                }
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
            }
            else {
                tmpStr.Append(rec);
            }
            // The occurrence codes are written with the same repetition joining. An empty array
            // only adds a held separator.
            if (occurrenceCodeDate3235 != null && occurrenceCodeDate3235.Count() != 0) {
                tmpStr.Append(rec);
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
                foreach (OCD_DataType item in occurrenceCodeDate3235) {
                    if (tmpStr.Length != 0) tmpStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tmpStr.Append(item.ToString(encodingChars));
                }
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
            }
            else {
                tmpStr.Append(rec);
            }
            // The occurrence spans follow the same pattern. The check for empty uses Count() from
            // System.Linq on the array.
            if (occurrenceSpanCodeDates36 != null && occurrenceSpanCodeDates36.Count() != 0) {
                tmpStr.Append(rec);
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
                foreach (OSP_DataType item in occurrenceSpanCodeDates36) {
                    if (tmpStr.Length != 0) tmpStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tmpStr.Append(item.ToString(encodingChars));
                }
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
            }
            else {
                tmpStr.Append(rec);
            }
            // From here to field 16, repeating ST fields and single ST fields take turns. Each
            // kind must keep its own separator handling so that field positions stay aligned with
            // the parser's indexes.
            if (uniformBillingLocator2State != null && uniformBillingLocator2State.Count() != 0) {
                tmpStr.Append(rec);
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
                foreach (ST_DataType item in uniformBillingLocator2State) {
                    if (tmpStr.Length != 0) tmpStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tmpStr.Append(item.ToString(encodingChars));
                }
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
            }
            else {
                tmpStr.Append(rec);
            }
            if (uniformBilling11State != null && uniformBilling11State.Count() != 0) {
                tmpStr.Append(rec);
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
                foreach (ST_DataType item in uniformBilling11State) {
                    if (tmpStr.Length != 0) tmpStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tmpStr.Append(item.ToString(encodingChars));
                }
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
            }
            else {
                tmpStr.Append(rec);
            }
            // This is a single-value field at index 10 in Parser, written as one value rather than
            // as a joined list.
            if (uniformBilling31National != null) {
                tmpStr.Append(rec);
                tmpStr.Append(uniformBilling31National.ToString(encodingChars));
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
            }
            else {
                tmpStr.Append(rec);
            }
            if (documentControlNumber != null && documentControlNumber.Count() != 0) {
                tmpStr.Append(rec);
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
                foreach (ST_DataType item in documentControlNumber) {
                    if (tmpStr.Length != 0) tmpStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tmpStr.Append(item.ToString(encodingChars));
                }
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
            }
            else {
                tmpStr.Append(rec);
            }
            if (uniformBilling49National != null && uniformBilling49National.Count() != 0) {
                tmpStr.Append(rec);
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
                foreach (ST_DataType item in uniformBilling49National) {
                    if (tmpStr.Length != 0) tmpStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tmpStr.Append(item.ToString(encodingChars));
                }
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
            }
            else {
                tmpStr.Append(rec);
            }
            if (uniformBilling56State != null && uniformBilling56State.Count() != 0) {
                tmpStr.Append(rec);
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
                foreach (ST_DataType item in uniformBilling56State) {
                    if (tmpStr.Length != 0) tmpStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tmpStr.Append(item.ToString(encodingChars));
                }
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
            }
            else {
                tmpStr.Append(rec);
            }
            // This is a single-value field at index 14 in Parser. Null keeps its position only if
            // a later field has a value.
            if (uniformBilling57National != null) {
                tmpStr.Append(rec);
                tmpStr.Append(uniformBilling57National.ToString(encodingChars));
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
            }
            else {
                tmpStr.Append(rec);
            }
            if (uniformBilling78State != null && uniformBilling78State.Count() != 0) {
                tmpStr.Append(rec);
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
                foreach (ST_DataType item in uniformBilling78State) {
                    if (tmpStr.Length != 0) tmpStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tmpStr.Append(item.ToString(encodingChars));
                }
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
            }
            else {
                tmpStr.Append(rec);
            }
            // This is the last field. If it is null, its held separator and any others before it
            // are thrown away, because tmpStr is never appended after this point.
            if (specialVisitCount != null) {
                tmpStr.Append(rec);
                tmpStr.Append(specialVisitCount.ToString(encodingChars));
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
            }
            else {
                tmpStr.Append(rec);
            }
            // Anything still in tmpStr here is dropped on purpose, which trims trailing empty
            // fields from the output.
            return rtnStr.ToString();
        }

        #region 屬性

        /// <summary>
        /// <para>SetID-UB2</para>
        /// <para>Usage: R, 0000~9999</para>
        /// <para>HL7's Data Type: SI</para>
        /// <para>CMS's Data Type: S</para>
        /// </summary>
        public SI_DataType setIdUb2 { get => setIdUb2Field; set => setIdUb2Field = value; } SI_DataType setIdUb2Field;

        /// <summary>
        /// <para>CO-INSURANCE DAYS (9)</para>
        /// <para>Usage: O, * This field is required if Condition Code = A0, A2, B0, B2, B3, C0, C3. It should be omitted otherwise. Range: 0 to 99 (NUMERIC)</para>
        /// <para>HL7's Data Type: ST</para>
        /// <para>CMS's Data Type: EI</para>
        /// </summary>
        public ST_DataType coInsuranceDays9 { get => coInsuranceDays9Field; set => coInsuranceDays9Field = value; } ST_DataType coInsuranceDays9Field;

        /// <summary>
        /// <para>CONDITION CODE (24-30)</para>
        /// <para>Usage: O, R: 02, 18-30, A0-A9</para>
        /// <para>HL7's Data Type: CWE [1..7]</para>
        /// <para>CMS's Data Type: CC</para>
        /// </summary>
        public CWE_DataType[] conditionCode2430 { get => conditionCode2430Field; set => conditionCode2430Field = value; } CWE_DataType[] conditionCode2430Field;

        /// <summary>
        /// <para>COVERED DAYS (7)</para>
        /// <para>Usage: O</para>
        /// <para>Max Length, HL7 Reccommended: 5</para>
        /// <para>Max Length, CMS Required: 3</para>
        /// <para>HL7's Data Type: ST</para>
        /// <para>CMS's Data Type: S</para>
        /// </summary>
        public ST_DataType coveredDays7 { get => coveredDays7Field; set => coveredDays7Field = value; } ST_DataType coveredDays7Field;

        /// <summary>
        /// <para>NON-COVERED DAYS (8)</para>
        /// <para>Usage: O</para>
        /// <para>HL7's Data Type: ST</para>
        /// <para>CMS's Data Type: S</para>
        /// </summary>
        public ST_DataType nonCoveredDays8 { get => nonCoveredDays8Field; set => nonCoveredDays8Field = value; } ST_DataType nonCoveredDays8Field;

        /// <summary>
        /// <para>VALUE AMOUNT CODE</para>
        /// <para>Usages:</para>
        /// <para>Code: O</para>
        /// <para>Amount: O</para>
        /// <para>R: 01~47;</para>
        /// <para>HL7's Data Type: UVC [1..36]</para>
        /// <para>CMS's Data Type: VC</para>
        /// <para>Flags: Repeating</para>
        /// </summary>
        public UVC_DataType[] valueAmountCode { get => valueAmountCodeField; set => valueAmountCodeField = value; } UVC_DataType[] valueAmountCodeField;

        /// <summary>
        /// <para>OCCURRENCE CODE AND DATE 32-35</para>
        /// <para>Usages:</para>
        /// <para>Code: R</para>
        /// <para>Date: RE</para>
        /// <para>HL7's Data Type: OCD</para>
        /// <para>CMS's Data Type: OC</para>
        /// <para>Max Length: 1</para>
        /// <para>Flags: Repeating</para>
        /// </summary>
        public OCD_DataType[] occurrenceCodeDate3235 { get => occurrenceCodeDate3235Field; set => occurrenceCodeDate3235Field = value; } OCD_DataType[] occurrenceCodeDate3235Field;

        /// <summary>
        /// <para>OCCURRENCE SPAN CODE AND CODE AND DATES 36</para>
        /// <para>Usages:</para>
        /// <para>Code: R</para>
        /// <para>From: O</para>
        /// <para>Through: O</para>
        /// <para>R: 74; 85</para>
        /// <para>HL7's Data Type: OSP</para>
        /// <para>CMS's Data Type: OCSD</para>
        /// <para>Flags: Repeating</para>
        /// </summary>
        public OSP_DataType[] occurrenceSpanCodeDates36 { get => occurrenceSpanCodeDates36Field; set => occurrenceSpanCodeDates36Field = value; } OSP_DataType[] occurrenceSpanCodeDates36Field;

        /// <summary>
        /// <para>UNIFORM BILLING LOCATOR 2 (STATE)</para>
        /// <para>Usage: O</para>
        /// <para>State Assigned: 01~74; 88; AA~CZ; 10~99</para>
        /// <para>HL7's Data Type: ST [1..999]</para>
        /// <para>CMS's Data Type: ULS</para>
        /// <para>Flags: Repeating</para>
        /// <para>Max Length, HL7 reccommended: 50</para>
        /// <para>Max Length, CMS Required: 15</para>
        /// </summary>
        public ST_DataType[] uniformBillingLocator2State { get => uniformBillingLocator2StateField; set => uniformBillingLocator2StateField = value; } ST_DataType[] uniformBillingLocator2StateField;

        /// <summary>
        /// <para>UNIFORM BILLING LOCATOR 11 (STATE)</para>
        /// <para>Usage: O</para>
        /// <para>State Assigned: 01~74; 77; 80; 88; AA~CY; 10~99</para>
        /// <para>HL7's Data Type: ST [1..57]</para>
        /// <para>CMS's Data Type: UL</para>
        /// </summary>
        public ST_DataType[] uniformBilling11State { get => uniformBilling11StateField; set => uniformBilling11StateField = value; } ST_DataType[] uniformBilling11StateField;

        /// <summary>
        /// <para>UNIFORM BILLING LOCATOR 31 (NATIONAL)</para>
        /// <para>Usage: O</para>
        /// <para>Max Length, HL7 reccommended: 50</para>
        /// <para>Max Length, CMS required: 20</para>
        /// <para>HL7's Data Type: ST</para>
        /// <para>CMS's Data Type: UN</para>
        /// </summary>
        public ST_DataType uniformBilling31National { get => uniformBilling31NationalField; set => uniformBilling31NationalField = value; } ST_DataType uniformBilling31NationalField;

        /// <summary>
        /// <para>DOCUMENT CONTROL NUMBER (DCN)</para>
        /// <para>Usage: O</para>
        /// <para>HL7's Data Type: ST</para>
        /// <para>CMS's Data Type: DCN</para>
        /// <para>Flags: Repeating</para>
        /// <para>Max Length, HL7 reccommended: 23</para>
        /// <para>Max Length, CMS Required: 20</para>
        /// </summary>
        public ST_DataType[] documentControlNumber { get => documentControlNumberField; set => documentControlNumberField = value; } ST_DataType[] documentControlNumberField;

        /// <summary>
        /// <para>UNIFORM BILLING LOCATOR 49 (NATIONAL)</para>
        /// <para>Usage: O</para>
        /// <para>Max Length, HL7 reccommended: 23</para>
        /// <para>Max Length, CMS required:20</para>
        /// <para>HL7's Data Type: ST</para>
        /// <para>CMS's Data Type: ALC</para>
        /// <para>Flags: Repeating</para>
        /// </summary>
        public ST_DataType[] uniformBilling49National { get => uniformBilling49NationalField; set => uniformBilling49NationalField = value; } ST_DataType[] uniformBilling49NationalField;

        /// <summary>
        /// <para>UNIFORM BILLING LOCATOR 56 (STATE)</para>
        /// <para>Usage: O</para>
        /// <para>Max Length, HL7 reccommended: 20</para>
        /// <para>Max Length, CMS required:12</para>
        /// <para>HL7's Data Type: ST</para>
        /// <para>CMS's Data Type: SPI</para>
        /// <para>Flags: Repeating</para>
        /// </summary>
        public ST_DataType[] uniformBilling56State { get => uniformBilling56StateField; set => uniformBilling56StateField = value; } ST_DataType[] uniformBilling56StateField;

        /// <summary>
        /// <para>UNIFORM BILLING LOCATOR 57 (NATIONAL)</para>
        /// <para>Usage: O</para>
        /// <para>Air Ambulance Pickup Location: 80~90</para>
        /// <para>HL7's Data Type: ST</para>
        /// <para>CMS's Data Type: API</para>
        /// </summary>
        public ST_DataType uniformBilling57National { get => uniformBilling57NationalField; set => uniformBilling57NationalField = value; } ST_DataType uniformBilling57NationalField;

        /// <summary>
        /// <para>UNIFORM BILLING LOCATOR 78 (STATE)</para>
        /// <para>Usage: O</para>
        /// <para>Max Length, HL7 reccommended: 35</para>
        /// <para>Max Length, CMS required: 30</para>
        /// <para>HL7's Data Type: ST</para>
        /// <para>CMS's Data Type: UR</para>
        /// <para>Flags: Repeating</para>
        /// </summary>
        public ST_DataType[] uniformBilling78State { get => uniformBilling78StateField; set => uniformBilling78StateField = value; } ST_DataType[] uniformBilling78StateField;

        /// <summary>
        /// <para>SPECIAL VISIT COUNT</para>
        /// <para>Usage: O</para>
        /// <para>Max Length, HL7 reccommended: 2</para>
        /// <para>Max Length, CMS required: 2</para>
        /// <para>HL7's Data Type: NM</para>
        /// <para>CMS's Data Type: ASC</para>
        /// </summary>
        public NM_DataType specialVisitCount { get => specialVisitCountField; set => specialVisitCountField = value; } NM_DataType specialVisitCountField;
        #endregion
    }
}
