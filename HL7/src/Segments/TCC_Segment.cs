using System;
using System.Linq;
using System.Text;
using HL7.DataTypes;


namespace HL7.Segments
{
    /// <summary>
    /// Represents the HL7 TCC Message Segment.  This segment is Test Code Configuration
    /// <para>Segment Description: Test code configuration</para>
    /// <para>Segment Attributes:</para>
    /// <para>Usage - R - a conformant implementation shall support this segment.</para>
    /// <para>Minimum Cardinality - 1 - This segment must be supported by receiving system.</para>
    /// <para>Maximum Cardinality - 1 - This segment is limited to one repetition.</para>
    /// </summary>
    public class TCC_Segment : Segment
    {
        private CWE_DataType var_universalServiceIdentifier;
        private EI_DataType var_equipmentTestApplicationIdentifier;
        private string var_specimenSource;
        private SN_DataType var_autoDilutionFactorDefault;
        private SN_DataType var_rerunDilutionFactorDefault;
        private SN_DataType var_preDilutionFactorDefault;
        private SN_DataType var_endogenousContentOfPreDilutionDiluent;
        private NM_DataType var_inventoryLimitsWarningLevel;
        private ID_DataType var_automaticRerunAllowed;
        private ID_DataType var_automaticRepeatAllowed;
        private ID_DataType var_automaticReflexAllowed;
        private SN_DataType var_equipmentDynamicRange;
        private CWE_DataType var_units;
        private CWE_DataType var_processingType;

        /// <summary>
        /// HL7 Get/Set for TCC.1 - universalServiceIdentifier.  Documentation: This field uniquely identifies the test this instrument performs and that this interface understands. The specific content and format of the defined universal service ID are the defined coding used to communicate between the laboratory and the healthcare facility.
        /// <para>Long Name - </para>
        /// <para>Data Type - CWE - Coded With Exceptions</para>
        /// <para>Required Field - false</para>
        /// <para>Repeating Field - false</para>
        /// <para>Backward Compatibility ID -  </para>
        /// </summary>
        public CWE_DataType universalServiceIdentifier { get { return var_universalServiceIdentifier; } set { var_universalServiceIdentifier = value; } }
        /// <summary>
        /// HL7 Get/Set for TCC.2 - equipmentTestApplicationIdentifier.  Documentation:  
        /// <para>Long Name - </para>
        /// <para>Data Type - EI - Entity Identifier</para>
        /// <para>Required Field - false</para>
        /// <para>Repeating Field - false</para>
        /// <para>Backward Compatibility ID -  </para>
        /// </summary>
        public EI_DataType equipmentTestApplicationIdentifier { get { return var_equipmentTestApplicationIdentifier; } set { var_equipmentTestApplicationIdentifier = value; } }
        /// <summary>
        /// HL7 Get/Set for TCC.3 - specimenSource.  Documentation: Options allow for multiple volume per specimen type in one system.
        /// <para>Long Name - </para>
        /// <para>Data Type - ST - String Data</para>
        /// <para>Required Field - false</para>
        /// <para>Repeating Field - false</para>
        /// <para>Backward Compatibility ID -  </para>
        /// </summary>
        public string specimenSource { get { return var_specimenSource; } set { var_specimenSource = value; } }
        /// <summary>
        /// HL7 Get/Set for TCC.4 - autoDilutionFactorDefault.  Documentation: The default factor for performing an auto dilution (default N: 1, factor for testing of serial dilutions).
        /// <para>Long Name - </para>
        /// <para>Data Type - SN - Structured Numeric</para>
        /// <para>Required Field - false</para>
        /// <para>Repeating Field - false</para>
        /// <para>Backward Compatibility ID -  </para>
        /// </summary>
        public SN_DataType autoDilutionFactorDefault { get { return var_autoDilutionFactorDefault; } set { var_autoDilutionFactorDefault = value; } }
        /// <summary>
        /// HL7 Get/Set for TCC.5 - rerunDilutionFactorDefault.  Documentation: Default dilution factor for performing a manual dilution of sample (default N: 1).
        /// <para>Long Name - </para>
        /// <para>Data Type - SN - Structured Numeric</para>
        /// <para>Required Field - false</para>
        /// <para>Repeating Field - false</para>
        /// <para>Backward Compatibility ID -  </para>
        /// </summary>
        public SN_DataType rerunDilutionFactorDefault { get { return var_rerunDilutionFactorDefault; } set { var_rerunDilutionFactorDefault = value; } }
        /// <summary>
        /// HL7 Get/Set for TCC.6 - preDilutionFactorDefault.  Documentation: Default dilution factor for performing an initial dilution on a given test and sample (not reportable result). A format should be used that shows that these are coupled; e.g. the '3' in N: 3 is related to the '4' in S: 4 (2nd, 3rd, etc. parts of this repeating field).
        /// <para>Long Name - </para>
        /// <para>Data Type - SN - Structured Numeric</para>
        /// <para>Required Field - false</para>
        /// <para>Repeating Field - false</para>
        /// <para>Backward Compatibility ID -  </para>
        /// </summary>
        public SN_DataType preDilutionFactorDefault { get { return var_preDilutionFactorDefault; } set { var_preDilutionFactorDefault = value; } }
        /// <summary>
        /// HL7 Get/Set for TCC.7 - endogenousContentOfPreDilutionDiluent.  Documentation: This defines what is default in the diluent used for the pre-dilution. If specified here then ideally the sample result should be corrected for the content of the diluent used. This applies to iControl Tests where a predil is requested, or an Auto Di/Rerun Di is performed using a Pre-di diluent.
        /// <para>Long Name - </para>
        /// <para>Data Type - SN - Structured Numeric</para>
        /// <para>Required Field - false</para>
        /// <para>Repeating Field - false</para>
        /// <para>Backward Compatibility ID -  </para>
        /// </summary>
        public SN_DataType endogenousContentOfPreDilutionDiluent { get { return var_endogenousContentOfPreDilutionDiluent; } set { var_endogenousContentOfPreDilutionDiluent = value; } }
        /// <summary>
        /// HL7 Get/Set for TCC.8 - inventoryLimitsWarningLevel.  Documentation: A warning level for inventory indicating when a warning should be presented when the volume available for a test falls to or below this limit (0 = no warning).
        /// <para>Long Name - </para>
        /// <para>Data Type - NM - Numeric</para>
        /// <para>Required Field - false</para>
        /// <para>Repeating Field - false</para>
        /// <para>Backward Compatibility ID -  </para>
        /// </summary>
        public NM_DataType inventoryLimitsWarningLevel { get { return var_inventoryLimitsWarningLevel; } set { var_inventoryLimitsWarningLevel = value; } }
        /// <summary>
        /// HL7 Get/Set for TCC.9 - automaticRerunAllowed.  Documentation: This allows for the configured tests on a sample to be automatically re-run if they flag a need to be rerun. A separate field is provided on the sample to turn this on (or off) on a per sample basis.
        /// <para>Long Name - </para>
        /// <para>Data Type - ID - Coded Value for HL7 Defined Tables</para>
        /// <para>Required Field - false</para>
        /// <para>Repeating Field - false</para>
        /// <para>Backward Compatibility ID -  </para>
        /// </summary>
        public ID_DataType automaticRerunAllowed { get { return var_automaticRerunAllowed; } set { var_automaticRerunAllowed = value; } }
        /// <summary>
        /// HL7 Get/Set for TCC.10 - automaticRepeatAllowed.  Documentation: This allows for the configured tests on a sample to be automatically repeated. A separate field is provided on the sample to turn this on (or off) on a per sample basis.
        /// <para>Long Name - </para>
        /// <para>Data Type - ID - Coded Value for HL7 Defined Tables</para>
        /// <para>Required Field - false</para>
        /// <para>Repeating Field - false</para>
        /// <para>Backward Compatibility ID -  </para>
        /// </summary>
        public ID_DataType automaticRepeatAllowed { get { return var_automaticRepeatAllowed; } set { var_automaticRepeatAllowed = value; } }
        /// <summary>
        /// HL7 Get/Set for TCC.11 - automaticReflexAllowed.  Documentation: This allows the configured test to be automatically repeated with an alternative technique if a defined result is reached. A separate field is provided on the sample to turn this on (or off) on a per sample basis.
        /// <para>Long Name - </para>
        /// <para>Data Type - ID - Coded Value for HL7 Defined Tables</para>
        /// <para>Required Field - false</para>
        /// <para>Repeating Field - false</para>
        /// <para>Backward Compatibility ID -  </para>
        /// </summary>
        public ID_DataType automaticReflexAllowed { get { return var_automaticReflexAllowed; } set { var_automaticReflexAllowed = value; } }
        /// <summary>
        /// HL7 Get/Set for TCC.12 - equipmentDynamicRange.  Documentation: According to equipment configuration.
        /// <para>Long Name - </para>
        /// <para>Data Type - SN - Structured Numeric</para>
        /// <para>Required Field - false</para>
        /// <para>Repeating Field - false</para>
        /// <para>Backward Compatibility ID -  </para>
        /// </summary>
        public SN_DataType equipmentDynamicRange { get { return var_equipmentDynamicRange; } set { var_equipmentDynamicRange = value; } }
        /// <summary>
        /// HL7 Get/Set for TCC.13 - units.  Documentation: This should be the units in which the test should be reported. The unit should be defined in HL7 Table 0630. This may in some cases have to differ from the unit for the test as defined in TQC.10.25 - Test Units in that that may be the master unit for the test.So fields in this section will describe the unit for reporting for the Tests referenced in the HL7 FQ Section.
        /// <para>Long Name - </para>
        /// <para>Data Type - CWE - Coded With Exceptions</para>
        /// <para>Required Field - false</para>
        /// <para>Repeating Field - false</para>
        /// <para>Backward Compatibility ID -  </para>
        /// </summary>
        public CWE_DataType units { get { return var_units; } set { var_units = value; } }
        /// <summary>
        /// HL7 Get/Set for TCC.14 - processingType.  Documentation: Identifiers used to determine processing procedures.
        /// <para>Long Name - </para>
        /// <para>Data Type - CWE - Coded With Exceptions</para>
        /// <para>Required Field - false</para>
        /// <para>Repeating Field - false</para>
        /// <para>Backward Compatibility ID -  </para>
        /// </summary>
        public CWE_DataType processingType { get { return var_processingType; } set { var_processingType = value; } }

        /// <summary>
        /// Class Constructor.
        /// </summary>
        public TCC_Segment(){}
        /// <summary>
        /// Constructor that contains a string parameter holding the segment data.
        /// </summary>
        /// <param name="str">This string parameter holds the raw segment data.</param>
        public TCC_Segment(string str)
        {
            // Uses the default separators: '|' between fields, then '^', '~', '\' and '&' as the
            // encoding characters.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }
        /// <summary>
        /// Constructor that contains a string parameter holding the segment data in addtion to other
        /// parameters that define the encoding characters of the message this segment is associated with.
        /// </summary>
        /// <param name="str">This string parameter holds the raw segment data.</param>
        /// <param name="fieldSeperator">The Field Seperator character doesn't exist in the raw segment data, so this field is required to define what encodings to use.</param
        /// <param name="encodingChars">The rest of the encoding chars don't exist in the raw segment data, so this field is required to define what encodings to use. <para>Encoding chars - Extended encoding chars - 0-^, 1-~, 2-\, 3-& </para></param>
        public TCC_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            // The encoding characters are passed on to every field type, which splits its own
            // components with them.
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// This function takes the raw segment data and parses it using the field seperator and encodingChars into this segment object.
        /// </summary>
        /// <param name="str">This string parameter holds the raw segment data.</param>
        /// <param name="fieldSeperator">The Field Seperator character doesn't exist in the raw segment data, so this field is required to define what encodings to use.</param>
        /// <param name="encodingChars">The rest of the encoding chars don't exist in the raw segment data, so this field is required to define what encodings to use. <para>Encoding chars - Extended encoding chars - 0-^, 1-~, 2-\, 3-& </para></param>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            string[] strFields;

            // Split the message and strip all segment headers.
            strFields = RemoveSegHeadAndSplit(str, fieldSeperator);

            // Fields beyond the fourteenth fall through every branch and are dropped.
            for (int i = 0; i < strFields.Length; i++)
            {
                // Make sure the field is not an empty string.  Data exists.
                if (strFields[i] != "")
                {
                    // The index decides the type. For example, strFields[7] becomes TCC.8 as an NM
                    // value and strFields[2] stays raw text for TCC.3. Reordering these branches
                    // shifts every field.
                    if (i == 0)
                        universalServiceIdentifier = new CWE_DataType(strFields[i], encodingChars, false);
                    else if (i == 1)
                        equipmentTestApplicationIdentifier = new EI_DataType(strFields[i], encodingChars, false);
                    else if (i == 2)
                        specimenSource = strFields[i];
                    else if (i == 3)
                        autoDilutionFactorDefault = new SN_DataType(strFields[i], encodingChars, false);
                    else if (i == 4)
                        rerunDilutionFactorDefault = new SN_DataType(strFields[i], encodingChars, false);
                    else if (i == 5)
                        preDilutionFactorDefault = new SN_DataType(strFields[i], encodingChars, false);
                    else if (i == 6)
                        endogenousContentOfPreDilutionDiluent = new SN_DataType(strFields[i], encodingChars, false);
                    else if (i == 7)
                        inventoryLimitsWarningLevel = new NM_DataType(strFields[i], encodingChars, false);
                    else if (i == 8)
                        automaticRerunAllowed = new ID_DataType(strFields[i], encodingChars, false);
                    else if (i == 9)
                        automaticRepeatAllowed = new ID_DataType(strFields[i], encodingChars, false);
                    else if (i == 10)
                        automaticReflexAllowed = new ID_DataType(strFields[i], encodingChars, false);
                    else if (i == 11)
                        equipmentDynamicRange = new SN_DataType(strFields[i], encodingChars, false);
                    else if (i == 12)
                        units = new CWE_DataType(strFields[i], encodingChars, false);
                    else if (i == 13)
                        processingType = new CWE_DataType(strFields[i], encodingChars, false);

                }
            }

        }

        /// <summary>
        /// This function takes segment object and the encodingChars to construct a string of the raw segment data.
        /// </summary>
        /// <param name="fieldSeperator">The Field Seperator character to use when constructing the raw segment data.</param>
        /// <param name="encodingChars">The encoding chars to use when constructing the raw segment data. <para>Encoding chars - Extended encoding chars - 0-^, 1-~, 2-\, 3-& </para></param>
        /// <returns>Returns the raw segment data of this object.</returns>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder str = new StringBuilder();
            StringBuilder tempStr = new StringBuilder();
            // The field separator doubles as the header terminator, so the output starts "TCC|"
            // under the default separators.
            char delimiter = fieldSeperator;

            str.Append("TCC" + delimiter);					// Set Segment Header


            #region Field TCC.1
            // TCC.1 follows the header separator directly, with no separator of its own.
            if (this.universalServiceIdentifier != null)
            {
                tempStr.Append(this.universalServiceIdentifier.ToString(encodingChars, false));


                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                // A null TCC.1 adds nothing, since the header already holds its separator.
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            #endregion

            #region Field TCC.2
            // From TCC.2 onward, each present field writes a separator and then its value.
            if (this.equipmentTestApplicationIdentifier != null)
            {
                tempStr.Append(delimiter);

                tempStr.Append(this.equipmentTestApplicationIdentifier.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
                 {tempStr.Append(delimiter);
            // A null TCC.2 also writes its separator straight away.
            str.Append(tempStr);
            tempStr = new StringBuilder();}
            #endregion

            #region Field TCC.3
            // From TCC.3 onward, a null field adds its separator only to tempStr. That separator
            // reaches the output only when a later non-null field appends tempStr. For example,
            // with TCC.3 and TCC.4 null and TCC.5 set, three separators come before the TCC.5
            // value.
            if (this.specimenSource != null)
            {
                tempStr.Append(delimiter);

                // specimenSource is written as stored, without escaping.
                tempStr.Append(this.specimenSource);
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
                tempStr.Append(delimiter);
            #endregion

            #region Field TCC.4
            if (this.autoDilutionFactorDefault != null)
            {
                tempStr.Append(delimiter);

                tempStr.Append(this.autoDilutionFactorDefault.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
                tempStr.Append(delimiter);
            #endregion

            #region Field TCC.5
            if (this.rerunDilutionFactorDefault != null)
            {
                tempStr.Append(delimiter);

                tempStr.Append(this.rerunDilutionFactorDefault.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
                tempStr.Append(delimiter);
            #endregion

            #region Field TCC.6
            if (this.preDilutionFactorDefault != null)
            {
                tempStr.Append(delimiter);

                tempStr.Append(this.preDilutionFactorDefault.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
                tempStr.Append(delimiter);
            #endregion

            #region Field TCC.7
            if (this.endogenousContentOfPreDilutionDiluent != null)
            {
                tempStr.Append(delimiter);

                tempStr.Append(this.endogenousContentOfPreDilutionDiluent.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
                tempStr.Append(delimiter);
            #endregion

            #region Field TCC.8
            if (this.inventoryLimitsWarningLevel != null)
            {
                tempStr.Append(delimiter);

                tempStr.Append(this.inventoryLimitsWarningLevel.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
                tempStr.Append(delimiter);
            #endregion

            #region Field TCC.9
            if (this.automaticRerunAllowed != null)
            {
                tempStr.Append(delimiter);

                tempStr.Append(this.automaticRerunAllowed.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
                tempStr.Append(delimiter);
            #endregion

            #region Field TCC.10
            if (this.automaticRepeatAllowed != null)
            {
                tempStr.Append(delimiter);

                tempStr.Append(this.automaticRepeatAllowed.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
                tempStr.Append(delimiter);
            #endregion

            #region Field TCC.11
            if (this.automaticReflexAllowed != null)
            {
                tempStr.Append(delimiter);

                tempStr.Append(this.automaticReflexAllowed.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
                tempStr.Append(delimiter);
            #endregion

            #region Field TCC.12
            if (this.equipmentDynamicRange != null)
            {
                tempStr.Append(delimiter);

                tempStr.Append(this.equipmentDynamicRange.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
                tempStr.Append(delimiter);
            #endregion

            #region Field TCC.13
            if (this.units != null)
            {
                tempStr.Append(delimiter);

                tempStr.Append(this.units.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
                tempStr.Append(delimiter);
            #endregion

            #region Field TCC.14
            // After TCC.14 nothing flushes tempStr, so separators left pending by trailing null
            // fields are not written.
            if (this.processingType != null)
            {
                tempStr.Append(delimiter);

                tempStr.Append(this.processingType.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
                tempStr.Append(delimiter);
            #endregion


            // Returns the segment text without any segment separator. The containing structure
            // adds that separator.
            return str.ToString();
        }
    }

}
