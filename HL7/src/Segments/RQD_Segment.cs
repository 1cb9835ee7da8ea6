using HL7.DataTypes;
using System.Linq;
using System.Text;

namespace HL7.Segments
{
    /// <summary>
    /// Maps the RQD requisition segment to ten single-value typed properties. None of its fields
    /// repeat, so parsing and output each need only one pass by position.
    /// </summary>
    public class RQD_Segment: Segment
    {
        #region Constructors

        /// <summary>
        /// Leaves every property null. SegmentToString then returns only "RQD" followed by the
        /// field separator.
        /// </summary>
        public RQD_Segment(): base()
        {
        }

        /// <summary>
        /// Uses '|' as the field separator and "^~\&amp;" as the encoding characters, which are
        /// passed to every data type the parser builds.
        /// </summary>
        public RQD_Segment(string str): base()
        {
            SegmentParser(str, '|', new[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// The encoding characters given here are passed on as they are to each field's data type,
        /// both when parsing and when writing.
        /// </summary>
        public RQD_Segment(string str, char fieldSeperator, char[] encodingChars): base()
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        #endregion

        /// <summary>
        /// Index i is the field number minus one, because the segment name is removed before
        /// splitting. Empty fields are skipped so their properties stay null, and positions past
        /// index 9 are ignored.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            string[] __parser = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < __parser.Length; i++) {
                if (__parser[i] != "") {
                    if (i == 0) requisitionLineNumber = new SI_DataType(__parser[i], encodingChars);
                    else if (i == 1) itemCodeInternal = new CWE_DataType(__parser[i], encodingChars);
                    else if (i == 2) itemCodeExternal = new CWE_DataType(__parser[i], encodingChars);
                    else if (i == 3) hospitalItemCode = new CWE_DataType(__parser[i], encodingChars);
                    else if (i == 4) requisitionQuantity = new NM_DataType(__parser[i], encodingChars);
                    else if (i == 5) requisitionUnitOfMeasure = new CWE_DataType(__parser[i], encodingChars);
                    else if (i == 6) costCenterAccountNumber = new CX_DataType(__parser[i], encodingChars);
                    else if (i == 7) itemNaturalAccountCode = new CWE_DataType(__parser[i], encodingChars);
                    else if (i == 8) deliverToId = new CWE_DataType(__parser[i], encodingChars);
                    else if (i == 9) dateNeeded = new DT_DataType(__parser[i], encodingChars);
                }
            }
        }

        /// <summary>
        /// Writes fields in the same order Parser reads them. Separators for null fields are held
        /// in tmpStr and written only when a later field has a value. For example, if only the line
        /// number "1" and quantity "10" are set, the result is "RQD|1||||10".
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder rtnStr = new StringBuilder();
            StringBuilder tmpStr = new StringBuilder();
            char rec = fieldSeperator;
            // The separator after the name serves as the one before field 1, so the
            // requisitionLineNumber block adds no leading separator.
            rtnStr.Append("RQD" + rec);
            // A null line number writes nothing. The header separator alone still marks field 1 as
            // empty.
            if (requisitionLineNumber != null) {
                tmpStr.Append(requisitionLineNumber.ToString(encodingChars));
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
            }
            if (itemCodeInternal != null) {
                tmpStr.Append(rec);
                tmpStr.Append(itemCodeInternal.ToString(encodingChars));
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
            }
            else {
                // This held separator keeps field 2's position only if some later field has a
                // value. Otherwise it is dropped at the end.
                tmpStr.Append(rec);
            }
            if (itemCodeExternal != null) {
                tmpStr.Append(rec);
                tmpStr.Append(itemCodeExternal.ToString(encodingChars));
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
            }
            else {
                tmpStr.Append(rec);
            }
            if (hospitalItemCode != null) {
                tmpStr.Append(rec);
                tmpStr.Append(hospitalItemCode.ToString(encodingChars));
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
            }
            else {
                tmpStr.Append(rec);
            }
            if (requisitionQuantity != null) {
                tmpStr.Append(rec);
                tmpStr.Append(requisitionQuantity.ToString(encodingChars));
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
            }
            else {
                tmpStr.Append(rec);
            }
            if (requisitionUnitOfMeasure != null) {
                tmpStr.Append(rec);
                tmpStr.Append(requisitionUnitOfMeasure.ToString(encodingChars));
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
            }
            else {
                tmpStr.Append(rec);
            }
            // This field is a CX value. Its components are written by its own ToString using the
            // encoding characters, not split here.
            if (costCenterAccountNumber != null) {
                tmpStr.Append(rec);
                tmpStr.Append(costCenterAccountNumber.ToString(encodingChars));
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
            }
            else {
                tmpStr.Append(rec);
            }
            if (itemNaturalAccountCode != null) {
                tmpStr.Append(rec);
                tmpStr.Append(itemNaturalAccountCode.ToString(encodingChars));
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
            }
            else {
                tmpStr.Append(rec);
            }
            if (deliverToId != null) {
                tmpStr.Append(rec);
                tmpStr.Append(deliverToId.ToString(encodingChars));
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
            }
            else {
                tmpStr.Append(rec);
            }
            // This is the last field. If it is null, its held separator and any earlier ones are
            // dropped, because tmpStr is not appended after this point.
            if (dateNeeded != null) {
                tmpStr.Append(rec);
                tmpStr.Append(dateNeeded.ToString(encodingChars));
                rtnStr.Append(tmpStr);
                tmpStr = new StringBuilder();
            }
            else {
                tmpStr.Append(rec);
            }
            // Whatever remains in tmpStr is thrown away here, so the output never ends with
            // separators for empty fields.
            return rtnStr.ToString();
        }

        #region 屬性

        /// <summary>
        /// <para>REQUISITION LINE NUMBER</para>
        /// <para>Usage: R</para>
        /// <para>HL7's Data Type: SI [1..4]</para>
        /// <para>CMS's Data Type: RLN</para>
        /// </summary>
        public SI_DataType requisitionLineNumber { get => requisitionLineNumberField; set => requisitionLineNumberField = value; } SI_DataType requisitionLineNumberField;

        /// <summary>
        /// <para>ITEM CODE – INTERNAL</para>
        /// <para>Usage: R</para>
        /// <para>HL7's Data Type: CWE [1..20]</para>
        /// <para>CMS's Data Type: IT</para>
        /// <para>Note: Not Recommended</para>
        /// </summary>
        public CWE_DataType itemCodeInternal { get => itemCodeInternalField; set => itemCodeInternalField = value; } CWE_DataType itemCodeInternalField;

        /// <summary>
        /// <para>ITEM CODE –EXTERNAL</para>
        /// <para>Usage: O, Maximum Length: 15</para>
        /// <para>HL7's Data Type: CWE [1..3]</para>
        /// <para>CMS's Data Type: EIN</para>
        /// </summary>
        public CWE_DataType itemCodeExternal { get => itemCodeExternalField; set => itemCodeExternalField = value; } CWE_DataType itemCodeExternalField;

        /// <summary>
        /// <para>HOSPITAL ITEM CODE</para>
        /// <para>Usage: O, 4</para>
        /// <para>HL7's Data Type: CWE [1..1]</para>
        /// <para>CMS's Data Type: HOC</para>
        /// </summary>
        public CWE_DataType hospitalItemCode { get => hospitalItemCodeField; set => hospitalItemCodeField = value; } CWE_DataType hospitalItemCodeField;

        /// <summary>
        /// <para>REQUISITION QUANTITY</para>
        /// <para>Usage: R</para>
        /// <para>HL7's Data Type: NM</para>
        /// <para>CMS's Data Type: RQ</para>
        /// </summary>
        public NM_DataType requisitionQuantity { get => requisitionQuantityField; set => requisitionQuantityField = value; } NM_DataType requisitionQuantityField;

        /// <summary>
        /// <para>REQUISITION UNIT OF MEASURE</para>
        /// <para>Usage: R, 5</para>
        /// <para>HL7's Data Type: CWE [1..2]</para>
        /// <para>CMS's Data Type: RU</para>
        /// </summary>
        public CWE_DataType requisitionUnitOfMeasure { get => requisitionUnitOfMeasureField; set => requisitionUnitOfMeasureField = value; } CWE_DataType requisitionUnitOfMeasureField;

        /// <summary>
        /// <para>COST CENTER ACCOUNT NUMBER</para>
        /// <para>Usage: O[1..10]</para>
        /// <para>HL7's Data Type: CX</para>
        /// <para>CMS's Data Type: CCAN, O[1..15]</para>
        /// <para>Components: Identifier(Max Length: 8); Type Code(Max Length: 3)</para>
        /// </summary>
        public CX_DataType costCenterAccountNumber { get => costCenterAccountNumberField; set => costCenterAccountNumberField = value; } CX_DataType costCenterAccountNumberField;

        /// <summary>
        /// <para>ITEM NATURAL ACCOUNT CODE</para>
        /// <para>Usage: O, R: 1,3</para>
        /// <para>HL7's Data Type: CWE [1..4]</para>
        /// <para>CMS's Data Type: NA</para>
        /// <para>Components: Identifier: R: 1,3; Maximum Length: 60</para>
        /// </summary>
        public CWE_DataType itemNaturalAccountCode { get => itemNaturalAccountCodeField; set => itemNaturalAccountCodeField = value; } CWE_DataType itemNaturalAccountCodeField;

        /// <summary>
        /// <para>DELIVER TO ID</para>
        /// <para>Usage: O, 4</para>
        /// <para>HL7's Data Type: CWE [1..3]</para>
        /// <para>CMS's Data Type: DID</para>
        /// </summary>
        public CWE_DataType deliverToId { get => deliverToIdField; set => deliverToIdField = value; } CWE_DataType deliverToIdField;

        /// <summary>
        /// <para>DATE NEEDED</para>
        /// <para>Usage: O, 6</para>
        /// <para>HL7's Data Type: DT</para>
        /// <para>CMS's Data Type: DN</para>
        /// </summary>
        public DT_DataType dateNeeded { get => dateNeededField; set => dateNeededField = value; } DT_DataType dateNeededField;
        #endregion
    }
}
