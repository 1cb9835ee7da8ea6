/*
 * Holds a charge description master segment as thirteen typed fields and converts between that
 * object and delimited text. Six fields (CDM-2, 6, 7, 9, 11, 12) hold arrays of repetitions. The
 * string constructors pass the text to the base class's SegmentParser. The overridden Parser
 * splits the text into fields by position, splits the repeating ones again on the repetition
 * character, and then replaces all six arrays, leaving an empty array for an absent field.
 * SegmentToString writes the fields back in the same order, joining array elements with the
 * repetition character and holding an empty field's separator until a later field has a value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.DataTypes;

  
namespace HL7.Segments
{
    /// <summary>
    /// HL7 2.7: Charge description Master (CDM) Segment
    /// </summary>
    /// <para>A. Definition: this segment is used by the various systems that need to enter, 
    /// review or modify the charge description MASTER file (Master File Notification 
    /// Transaction MFN^M05). Each instance of this segment is the definition of a specific 
    /// charge code. See HL7 Table 0132 - Procedure code coding method for suggested
    /// values. This segment is related to the price (PRC) segment. That is, all together, 
    /// these segments form the charge description master for the corresponding 
    /// department.</para>
    /// <para>B. Notes and Comments:</para>
    /// <para>CDM-11: The charge code to be omitted on an explosion.</para>
    /// <para>CDM-12: The second level charge code.</para>
    public class CDM_Segment : Segment
    {

        /// <summary>
        /// CDM-1, a single CWE value; it stays null when the first piece is empty or missing.
        /// </summary>
        private CWE_DataType primaryKeyValueCdmField;
        /// <summary>
        /// CDM-2 repetitions in input order. After Parser runs this is a non-null array, possibly
        /// empty.
        /// </summary>
        private CWE_DataType[] chargeCodeAliasField;
        private ST_DataType chargeDescriptionShortField;
        private ST_DataType chargeDescriptionLongField;
        private CWE_DataType descriptionOverrideIndicatorField;
        /// <summary>
        /// CDM-6, an array of repetitions like CDM-7, CDM-9, CDM-11 and CDM-12 below; the other
        /// fields hold one value each.
        /// </summary>
        private CWE_DataType[] explodingChargesField;
        private CNE_DataType[] procedureCodeField;
        /// <summary>
        /// CDM-8, an ID value; CDM-13 below uses the same type.
        /// </summary>
        private ID_DataType activeInactiveFlagField;
        private CWE_DataType[] inventoryNumberField;
        /// <summary>
        /// CDM-10, a numeric NM value parsed from one piece and not split on repetitions.
        /// </summary>
        private NM_DataType resourceLoadField;
        private CX_DataType[] contractNumberField;
        private XON_DataType[] contractOrganizationField;
        private ID_DataType roomFeeIndicatorField;

        public CWE_DataType primaryKeyValueCdm
        {
            get { return this.primaryKeyValueCdmField; }
            set { this.primaryKeyValueCdmField = value; } 
        }

        /// <summary>
        /// Array accessors store the given reference without copying or validation. Assigning null
        /// or an empty array makes SegmentToString treat the field as empty.
        /// </summary>
        public CWE_DataType[] chargeCodeAlias
        {
            get { return this.chargeCodeAliasField; }
            set { this.chargeCodeAliasField = value; } 
        }

        public ST_DataType chargeDescriptionShort
        {
            get { return this.chargeDescriptionShortField; }
            set { this.chargeDescriptionShortField = value; } 
        }

        public ST_DataType chargeDescriptionLong
        {
            get { return this.chargeDescriptionLongField; }
            set { this.chargeDescriptionLongField = value; } 
        }

        public CWE_DataType descriptionOverrideIndicator
        {
            get { return this.descriptionOverrideIndicatorField; }
            set { this.descriptionOverrideIndicatorField = value; } 
        }

        public CWE_DataType[] explodingCharges
        {
            get { return this.explodingChargesField; }
            set { this.explodingChargesField = value; } 
        }

        /// <summary>
        /// Unlike its neighbours this repetition array holds CNE values, so each element is parsed
        /// with CNE_DataType.
        /// </summary>
        public CNE_DataType[] procedureCode
        {
            get { return this.procedureCodeField; }
            set { this.procedureCodeField = value; } 
        }

        public ID_DataType activeInactiveFlag
        {
            get { return this.activeInactiveFlagField; }
            set { this.activeInactiveFlagField = value; } 
        }

        public CWE_DataType[] inventoryNumber
        {
            get { return this.inventoryNumberField; }
            set { this.inventoryNumberField = value; } 
        }

        public NM_DataType resourceLoad
        {
            get { return this.resourceLoadField; }
            set { this.resourceLoadField = value; } 
        }

        /// <summary>
        /// A caller may replace the whole array; SegmentToString reads whichever array is current
        /// when it runs.
        /// </summary>
        public CX_DataType[] contractNumber
        {
            get { return this.contractNumberField; }
            set { this.contractNumberField = value; } 
        }

        public XON_DataType[] contractOrganization
        {
            get { return this.contractOrganizationField; }
            set { this.contractOrganizationField = value; } 
        }

        public ID_DataType roomFeeIndicator
        {
            get { return this.roomFeeIndicatorField; }
            set { this.roomFeeIndicatorField = value; } 
        }



        /// <summary>
        /// Initializes a new instance of CDM_Segment.
        /// </summary>
        public CDM_Segment() { }

        /// <summary>
        /// Initializes a new instance of CDM_Segment using the request string.
        /// FieldSeperator = '|'
        /// EncodingChar = '^~\&'
        /// </summary>
        /// <param name="str">The CDM string which is to be set.</param>
        public CDM_Segment(string str)
        {
            // Default delimiters are '|' between fields and '^', '~', '\\', '&' as encoding
            // characters. Parser and SegmentToString take the repetition character from this array
            // at the REPETITION_SEPERATOR index.
            base.SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Initializes a new instance of CDM_Segment using the request string.
        /// </summary>
        /// <param name="fieldSeperator">Field seperator can not be '\0'.</param>
        /// <param name="encodingChars">Encoding chars can not be null.</param>
        public CDM_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            // Serialization indexes encodingChars[REPETITION_SEPERATOR] for repeats, so the array needs at least two
            // characters.
            base.SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Assigns split piece i to CDM-(i+1) for i from 0 to 12 and ignores later pieces. A
        /// single-valued field stays null when its piece is empty. A repeating piece is split on
        /// the repetition character: with '~', 'A~B' adds two CWE elements to chargeCodeAliasList.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // One list per repeating field (CDM-2, 6, 7, 9, 11, 12). Each field is split again on
            // the repetition character, so each list receives one element per repetition.
            List<CWE_DataType> chargeCodeAliasList = new List<CWE_DataType>();
            List<CWE_DataType> explodingChargesList = new List<CWE_DataType>();
            List<CNE_DataType> procedureCodeList = new List<CNE_DataType>();
            List<CWE_DataType> inventoryNumberList = new List<CWE_DataType>();
            List<CX_DataType> contractNumberList = new List<CX_DataType>();
            List<XON_DataType> contractOrganizationList = new List<XON_DataType>();
            // Position 0 of this array is taken as CDM-1. The index tests below assume
            // RemoveSegHeadAndSplit has already removed the segment name.
            string[] tempStr = base.RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < tempStr.Length; i++)
            {
                // An empty piece assigns nothing. For a repeating field this leaves its list
                // empty, so the resulting array has length zero rather than holding one empty
                // element.
                if (tempStr[i] != "")
                {
                    // Inside a non-empty repeating piece, two adjacent repetition characters still
                    // give an empty string from Split. That empty string is passed to the element
                    // constructor like any other repetition.
                    if (i == 0)
                        this.primaryKeyValueCdm = new CWE_DataType(tempStr[i], encodingChars, false);
                    else if (i == 1)
                        foreach (string rep in tempStr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            chargeCodeAliasList.Add(new CWE_DataType(rep, encodingChars, false));
                    else if (i == 2)
                        this.chargeDescriptionShort = new ST_DataType(tempStr[i], encodingChars, false);
                    else if (i == 3)
                        this.chargeDescriptionLong = new ST_DataType(tempStr[i], encodingChars, false);
                    else if (i == 4)
                        this.descriptionOverrideIndicator = new CWE_DataType(tempStr[i], encodingChars, false);
                    else if (i == 5)
                        foreach (string rep in tempStr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            explodingChargesList.Add(new CWE_DataType(rep, encodingChars, false));
                    else if (i == 6)
                        foreach (string rep in tempStr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            procedureCodeList.Add(new CNE_DataType(rep, encodingChars, false));
                    else if (i == 7)
                        this.activeInactiveFlag = new ID_DataType(tempStr[i], encodingChars, false);
                    else if (i == 8)
                        foreach (string rep in tempStr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            inventoryNumberList.Add(new CWE_DataType(rep, encodingChars, false));
                    else if (i == 9)
                        this.resourceLoad = new NM_DataType(tempStr[i], encodingChars, false);
                    else if (i == 10)
                        foreach (string rep in tempStr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            contractNumberList.Add(new CX_DataType(rep, encodingChars, false));
                    else if (i == 11)
                        foreach (string rep in tempStr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            contractOrganizationList.Add(new XON_DataType(rep, encodingChars, false));
                    else if (i == 12)
                        this.roomFeeIndicator = new ID_DataType(tempStr[i], encodingChars, false);
                }
            }
            // All six arrays are assigned after the loop whatever the input held. Arrays set
            // before parsing are replaced and none is left null; input without CDM-2 yields an
            // empty chargeCodeAlias.
            this.chargeCodeAlias = chargeCodeAliasList.ToArray();
            this.explodingCharges = explodingChargesList.ToArray();
            this.procedureCode = procedureCodeList.ToArray();
            this.inventoryNumber = inventoryNumberList.ToArray();
            this.contractNumber = contractNumberList.ToArray();
            this.contractOrganization = contractOrganizationList.ToArray();
        }

        /// <summary>
        /// Builds the text field by field, from CDM-1 to CDM-13. A null single field, or a null or
        /// empty array, leaves only a pending separator in tempStr. That separator is flushed when
        /// a later field has a value and dropped at the end otherwise. Example with '|' and only
        /// CDM-1 = K and CDM-4 = L: 'CDM|K', then a pending '|' for CDM-2, flushed with CDM-3's
        /// '|', then '|L', giving 'CDM|K|||L'.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder str = new StringBuilder();
            StringBuilder tempStr = new StringBuilder();
            char fs = fieldSeperator;

            // This separator opens CDM-1, so the CDM-1 branch writes the value with no separator
            // of its own.
            str.Append("CDM" + fs);
            //1. Primary Key Value - CDM Part CWE R Y 1650 0132 
            if (this.primaryKeyValueCdm != null)
            {
                tempStr.Append(this.primaryKeyValueCdm.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                // A null CDM-1 writes nothing and leaves nothing pending, since its separator is
                // already in str.
                tempStr = new StringBuilder();
            }
            //2. Charge Code Alias R Y 1651 0132 
            if (this.chargeCodeAlias != null && this.chargeCodeAlias.Count() != 0)
            {
                // For a non-empty array, this field's separator and any pending ones are flushed
                // first; tempStr is then reused to collect the repetitions.
                tempStr.Append(fs);
                str.Append(tempStr);
                tempStr = new StringBuilder();
                foreach (CWE_DataType cda in this.chargeCodeAlias)
                {
                    // The repetition character goes before an element only when tempStr already
                    // holds text. With '~', three elements X, Y, Z become 'X~Y~Z', with no leading
                    // or trailing '~'.
                    if (tempStr.Length != 0)
                        tempStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tempStr.Append(cda.ToString(encodingChars, false));
                }
                // The repetitions are flushed and tempStr is emptied, so the next field starts
                // with nothing pending.
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                // A null or empty CDM-2 array adds only its pending separator, the same as a null
                // single field.
                tempStr.Append(fs);
            }
            //3. Charge Description Short R N 250
            if (this.chargeDescriptionShort != null)
            {
                tempStr.Append(fs);
                tempStr.Append(this.chargeDescriptionShort.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                // Unlike the later null branches, a null CDM-3 flushes its separator and every
                // pending one at once. Every output therefore contains the separators for CDM-2
                // and CDM-3, even when both are empty.
                tempStr.Append(fs);
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            //4. Charge Description Long R Y 40 
            if (this.chargeDescriptionLong != null)
            {
                tempStr.Append(fs);
                tempStr.Append(this.chargeDescriptionLong.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                tempStr.Append(fs);
            }
            //5. Description Override Indicator O B 1662 0134 
            if (this.descriptionOverrideIndicator != null)
            {
                tempStr.Append(fs);
                tempStr.Append(this.descriptionOverrideIndicator.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                tempStr.Append(fs);
            }
            //6. Exploding Charges O Y 1663 0132 
            if (this.explodingCharges != null && this.explodingCharges.Count() != 0)
            {
                // CDM-6 repetitions are written the same way as CDM-2: flush the separator, then
                // join the elements with the repetition character.
                tempStr.Append(fs);
                str.Append(tempStr);
                tempStr = new StringBuilder();
                foreach (CWE_DataType ec in this.explodingCharges)
                {
                    if (tempStr.Length != 0)
                        tempStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tempStr.Append(ec.ToString(encodingChars, false));
                }
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                tempStr.Append(fs);
            }
            //7. Procedure Code O Y 1660 0088 
            if (this.procedureCode != null && this.procedureCode.Count() != 0)
            {
                // CDM-7 elements are CNE values, joined with the same repetition character.
                tempStr.Append(fs);
                str.Append(tempStr);
                tempStr = new StringBuilder();
                foreach (CNE_DataType pc in this.procedureCode)
                {
                    if (tempStr.Length != 0)
                        tempStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tempStr.Append(pc.ToString(encodingChars, false));
                }
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                tempStr.Append(fs);
            }
            //8. Active/Inactive Flag R B 1628 0183 
            if (this.activeInactiveFlag != null)
            {
                // CDM-8 is written as one ID value. A null flag only adds a pending separator, so
                // it shows in the output only if a later field has a value.
                tempStr.Append(fs);
                tempStr.Append(this.activeInactiveFlag.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                tempStr.Append(fs);
            }
            //9. Inventory Number O Y 1667 
            if (this.inventoryNumber != null && this.inventoryNumber.Count() != 0)
            {
                tempStr.Append(fs);
                str.Append(tempStr);
                tempStr = new StringBuilder();
                foreach (CWE_DataType inn in this.inventoryNumber)
                {
                    if (tempStr.Length != 0)
                        tempStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tempStr.Append(inn.ToString(encodingChars, false));
                }
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                tempStr.Append(fs);
            }
            //10. Resource Load O B 1668 
            if (this.resourceLoad != null)
            {
                // CDM-10 is a single NM value and follows the same flush-then-reset steps as the
                // other single fields.
                tempStr.Append(fs);
                tempStr.Append(this.resourceLoad.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                tempStr.Append(fs);
            }
            //11. Contract Number O Y 2055 
            if (this.contractNumber != null && this.contractNumber.Count() != 0)
            {
                tempStr.Append(fs);
                str.Append(tempStr);
                tempStr = new StringBuilder();
                foreach (CX_DataType con in this.contractNumber)
                {
                    if (tempStr.Length != 0)
                        tempStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tempStr.Append(con.ToString(encodingChars, false));
                }
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                tempStr.Append(fs);
            }
            //12. Contract Organization O Y 2056 
            if (this.contractOrganization != null && this.contractOrganization.Count() != 0)
            {
                // CDM-12 is the last repeating field; its XON elements are joined like the other
                // repeating fields.
                tempStr.Append(fs);
                str.Append(tempStr);
                tempStr = new StringBuilder();
                foreach (XON_DataType conn in this.contractOrganization)
                {
                    if (tempStr.Length != 0)
                        tempStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tempStr.Append(conn.ToString(encodingChars, false));
                }
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                tempStr.Append(fs);
            }
            //13. Room Fee Indicator O B 2057 0185 HL70185
            if (this.roomFeeIndicator != null)
            {
                // CDM-13 is the last field. If it is null, its separator stays in tempStr and
                // never reaches str.
                tempStr.Append(fs);
                tempStr.Append(this.roomFeeIndicator.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                tempStr.Append(fs);
            }

            // Only str is returned, so separators left pending for trailing empty fields are
            // dropped. A segment with every field null returns 'CDM' followed by three separators.
            return str.ToString();
        }





    }




}
