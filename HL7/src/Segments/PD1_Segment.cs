using System;
using System.Collections.Generic;
using System.Linq;
using HL7.DataTypes;

namespace HL7.Segments
{
    /// <summary>
    /// This class is for HL7 version 2.4 PD1 Segment
    /// </summary>
    public class PD1_Segment: Segment
    {
        /// <summary>
        /// Patient Demographic (PD1)  Segment - Living Dependency
        /// </summary>
        public CWE_DataType[] livingDependency { get; set; }

        /// <summary>
        /// Patient Demographic (PD1)  Segment - Living Arrangement
        /// </summary>
        public CWE_DataType livingArrangement { get; set; }

        /// <summary>
        /// Patient Demographic (PD1)  Segment - Patient Primary Facility
        /// </summary>
        public XON_DataType[] patientPrimaryFacility { get; set; }

        /// <summary>
        /// Patient Demographic (PD1)  Segment - Patient Primary Care Provider Name &amp; ID No.
        /// </summary>
        public string patientPrimaryCareProviderNameIdNo { get; set; }

        /// <summary>
        /// Patient Demographic (PD1)  Segment - Student Indicator
        /// </summary>
        public CWE_DataType studentIndicator { get; set; }

        /// <summary>
        /// Patient Demographic (PD1)  Segment - Handicap
        /// </summary>
        public CWE_DataType handicap { get; set; }

        /// <summary>
        /// Patient Demographic (PD1)  Segment - Living Will Code
        /// </summary>
        public CWE_DataType livingWillCode { get; set; }

        /// <summary>
        /// Patient Demographic (PD1)  Segment - Organ Donor Code
        /// </summary>
        public CWE_DataType organDonorCode { get; set; }

        /// <summary>
        /// Patient Demographic (PD1)  Segment - Separate Bill
        /// </summary>
        public ID_DataType separateBill { get; set; }

        /// <summary>
        /// Patient Demographic (PD1)  Segment - Duplicate Patient
        /// </summary>
        public CX_DataType[] duplicatePatient { get; set; }

        /// <summary>
        /// Patient Demographic (PD1)  Segment - Publicity Code
        /// </summary>
        public CWE_DataType publicityCode { get; set; }

        /// <summary>
        /// Patient Demographic (PD1)  Segment - Protection Indicator
        /// </summary>
        public ID_DataType protectionIndicator { get; set; }

        /// <summary>
        /// Patient Demographic (PD1)  Segment - Protection Indicator Effective Date
        /// </summary>
        public DT_DataType protectionIndicatorEffectiveDate { get; set; }

        /// <summary>
        /// Patient Demographic (PD1)  Segment - Place of Worship
        /// </summary>
        public XON_DataType[] placeOfWorship { get; set; }

        /// <summary>
        /// Patient Demographic (PD1)  Segment - Advanced Directive Code
        /// </summary>
        public CWE_DataType[] advanceDirectiveCode { get; set; }

        /// <summary>
        /// Patient Demographic (PD1)  Segment - Immunization Registry Status
        /// </summary>
        public CWE_DataType immunizationRegistryStatus { get; set; }

        /// <summary>
        /// Patient Demographic (PD1)  Segment - Immunization Registry Status Effective Date
        /// </summary>
        public DT_DataType immunizationRegistryStatusEffectiveDate { get; set; }

        /// <summary>
        /// Patient Demographic (PD1)  Segment - Publicity Code Effective Date
        /// </summary>
        public DT_DataType publicityCodeEffectiveDate { get; set; }

        /// <summary>
        /// Patient Demographic (PD1)  Segment - Military Branch
        /// </summary>
        public CWE_DataType militaryBranch { get; set; }

        /// <summary>
        /// Patient Demographic (PD1)  Segment - Military Rank/Grade
        /// </summary>
        public CWE_DataType militaryRankGrade { get; set; }

        /// <summary>
        /// Patient Demographic (PD1)  Segment - Military Status
        /// </summary>
        public CWE_DataType militaryStatus { get; set; }

        /// <summary>
        /// Patient Demographic (PD1)  Segment - Advanced Directive Last Verified Date
        /// </summary>
        public DT_DataType advanceDirectiveLastVerifiedDate { get; set; }

        /// <summary>
        /// Initialize Instance of PD1 Segment
        /// </summary>
        public PD1_Segment()
        { }

        /// <summary>
        /// Initialize Instance of PD1 Segment with Segment String and Encoding Chars.
        /// </summary>
        /// <param name="str">PD1 Segment String</param>
        public PD1_Segment(string str)
        {
            // With no separators given, parsing uses '|' between fields and the encoding
            // characters '^', '~', '\\', '&' in that order. SegmentToString takes encodingChars[REPETITION_SEPERATOR]
            // as the join between repeats, so that position must hold the repeat character ('~'
            // here).
            SegmentParser(str, '|', new[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Initialize Instance of PD1 Segment with Segment String, Field Seperator and Encoding Chars.
        /// </summary>
        /// <param name="str">PD1 Segment String</param>
        /// <param name="fieldSeperator">Field Seperator</param>
        /// <param name="encodingChars">Encoding Characters</param>
        public PD1_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            // The caller's encodingChars array must keep the same order as the default set,
            // because SegmentToString reads index 1 as the repeat separator.
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Parse PD1 Segment
        /// </summary>
        /// <param name="str">PD1 Segment</param>
        /// <param name="fieldSeperator">Field Seperator</param>
        /// <param name="encodingChars">Encoding Characters</param>
        protected override  void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // The repeating fields are collected in lists and copied to arrays only after the
            // loop. After a parse, these five properties are always non-null, though they may be
            // empty.
            var livingDependency = new List<CWE_DataType>();
            var patientPrimaryFacility = new List<XON_DataType>();
            var duplicatePatient = new List<CX_DataType>();
            var placeOfWorship = new List<XON_DataType>();
            var advanceDirectiveCode = new List<CWE_DataType>();
            

            // Index 0 is the first field after the segment name, so arrLine[i] maps to the field
            // numbered i + 1. For example, i == 7 fills organDonorCode, the eighth field.
            string[] arrLine = RemoveSegHeadAndSplit(str, fieldSeperator);
            
            // Fields past index 21 match no branch and are dropped without an error.
            for (var i = 0; i < arrLine.Length; i++)
            {
                // An empty field is skipped, so the matching property keeps its earlier value. On
                // a newly built instance that value is null, and SegmentToString then writes the
                // field as empty.
                if (arrLine[i] != "")
                {
                // Each repeating field's text is split on the repeat character here, so each list
                // holds one item per repetition after parsing.
                if (i == 0)
                    foreach (string rep in arrLine[i].Split(encodingChars[REPETITION_SEPERATOR]))
                        livingDependency.Add(new CWE_DataType(rep, encodingChars));
                else if (i == 1)
                    livingArrangement = new CWE_DataType(arrLine[i], encodingChars);
                else if (i == 2)
                    foreach (string rep in arrLine[i].Split(encodingChars[REPETITION_SEPERATOR]))
                        patientPrimaryFacility.Add(new XON_DataType(rep, encodingChars));
                else if (i == 3)
                    patientPrimaryCareProviderNameIdNo = arrLine[i];
                else if (i == 4)
                    studentIndicator = new CWE_DataType(arrLine[i], encodingChars);
                else if (i == 5)
                    handicap = new CWE_DataType(arrLine[i], encodingChars);
                else if (i == 6)
                    livingWillCode = new CWE_DataType(arrLine[i], encodingChars);
                else if (i == 7)
                    organDonorCode = new CWE_DataType(arrLine[i], encodingChars);
                else if (i == 8)
                    separateBill = new ID_DataType(arrLine[i], encodingChars);
                else if (i == 9)
                    foreach (string rep in arrLine[i].Split(encodingChars[REPETITION_SEPERATOR]))
                        duplicatePatient.Add(new CX_DataType(rep, encodingChars));
                else if (i == 10)
                    publicityCode = new CWE_DataType(arrLine[i], encodingChars);
                else if (i == 11)
                    protectionIndicator = new ID_DataType(arrLine[i], encodingChars);
                else if (i == 12)
                    protectionIndicatorEffectiveDate = new DT_DataType(arrLine[i], encodingChars);
                else if (i == 13)
                    foreach (string rep in arrLine[i].Split(encodingChars[REPETITION_SEPERATOR]))
                        placeOfWorship.Add(new XON_DataType(rep, encodingChars));
                else if (i == 14)
                    foreach (string rep in arrLine[i].Split(encodingChars[REPETITION_SEPERATOR]))
                        advanceDirectiveCode.Add(new CWE_DataType(rep, encodingChars));
                else if (i == 15)
                    immunizationRegistryStatus = new CWE_DataType(arrLine[i], encodingChars);
                else if (i == 16)
                    immunizationRegistryStatusEffectiveDate = new DT_DataType(arrLine[i], encodingChars);
                else if (i == 17)
                    publicityCodeEffectiveDate = new DT_DataType(arrLine[i], encodingChars);
                else if (i == 18)
                    militaryBranch = new CWE_DataType(arrLine[i], encodingChars);
                else if (i == 19)
                    militaryRankGrade = new CWE_DataType(arrLine[i], encodingChars);
                else if (i == 20)
                    militaryStatus = new CWE_DataType(arrLine[i], encodingChars);
                else if (i == 21)
                    advanceDirectiveLastVerifiedDate = new DT_DataType(arrLine[i], encodingChars);
                }

            }
            // These assignments overwrite any arrays set before the parse, even when the parsed
            // field was empty.
            this.livingDependency = livingDependency.ToArray();
            this.patientPrimaryFacility = patientPrimaryFacility.ToArray();
            this.duplicatePatient = duplicatePatient.ToArray();
            this.placeOfWorship = placeOfWorship.ToArray();
            this.advanceDirectiveCode = advanceDirectiveCode.ToArray();
            
                       
        }

        /// <summary>
        /// Segment to String
        /// </summary>
        /// <param name="fieldSeperator">Field Seperator</param>
        /// <param name="encodingChars">Encoding Characters</param>
        /// <returns>Segment String</returns>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // Separators for empty fields are held in temp and reach message only when a later
            // field has a value. Empty fields at the end are therefore never written. For example,
            // if only livingArrangement is set, the result is "PD1||X" with no trailing
            // separators.
            var message = new System.Text.StringBuilder();
            var temp = new System.Text.StringBuilder();
            char sepStr = fieldSeperator;
            // The header already ends with one separator. The first field below is therefore
            // written with no leading separator, and every later field adds its own.
            message.Append("PD1" + sepStr);

            // A null array and an empty array produce the same output. Neither writes anything for
            // the first field, and neither holds a pending separator.
            if (livingDependency != null && livingDependency.Count() != 0)
            {
                // This flushes whatever is pending in temp. For the first field temp is still
                // empty, so this call adds nothing.
                message.Append(temp);
                temp = new System.Text.StringBuilder();
                foreach (var item in livingDependency)
                {
                    // Repeats are joined with encodingChars[REPETITION_SEPERATOR]. The check on temp.Length keeps a
                    // repeat separator from appearing before the first item.
                    if (temp.Length != 0)
                        temp.Append(encodingChars[REPETITION_SEPERATOR]);
                    temp.Append(item.ToString(encodingChars));
                }
                message.Append(temp);
                temp = new System.Text.StringBuilder();
            }

            if (livingArrangement != null)
            {
                temp.Append(fieldSeperator);
                temp.Append(livingArrangement.ToString(encodingChars));
                message.Append(temp);
                temp = new System.Text.StringBuilder();
            }
            else
            {
                // A null field adds only its separator to the pending buffer. That separator is
                // written later, and only if some following field is present.
                temp.Append(sepStr);
            }
            // Unlike the first field, this field puts its separator into temp before flushing.
            // That way the pending separators from earlier empty fields and this field's own
            // separator all land in message ahead of the repeats.
            if (patientPrimaryFacility != null && patientPrimaryFacility.Count() != 0)
            {
                temp.Append(fieldSeperator);
                message.Append(temp);
                temp = new System.Text.StringBuilder();
                foreach (var item in patientPrimaryFacility)
                {
                    if (temp.Length != 0)
                        temp.Append(encodingChars[REPETITION_SEPERATOR]);
                    temp.Append(item.ToString(encodingChars));
                }
                message.Append(temp);
                temp = new System.Text.StringBuilder();
            }
            else
            {
                temp.Append(sepStr);
            }

            // This field is stored as raw text. It is written back exactly as parsed, with no
            // encoding applied.
            if (patientPrimaryCareProviderNameIdNo != null)
            {
                temp.Append(fieldSeperator);
                temp.Append(patientPrimaryCareProviderNameIdNo);
                message.Append(temp);
                temp = new System.Text.StringBuilder();
            }
            else
            {
                temp.Append(sepStr);
            }
            if (studentIndicator != null)
            {
                temp.Append(fieldSeperator);
                temp.Append(studentIndicator.ToString(encodingChars));
                message.Append(temp);
                temp = new System.Text.StringBuilder();
            }
            else
            {
                temp.Append(sepStr);
            }
            if (handicap != null)
            {
                temp.Append(fieldSeperator);
                temp.Append(handicap.ToString(encodingChars));
                message.Append(temp);
                temp = new System.Text.StringBuilder();
            }
            else
            {
                temp.Append(sepStr);
            }
            if (livingWillCode != null)
            {
                temp.Append(fieldSeperator);
                temp.Append(livingWillCode.ToString(encodingChars));
                message.Append(temp);
                temp = new System.Text.StringBuilder();
            }
            else
            {
                temp.Append(sepStr);
            }
            if (organDonorCode != null)
            {
                temp.Append(fieldSeperator);
                temp.Append(organDonorCode.ToString(encodingChars));
                message.Append(temp);
                temp = new System.Text.StringBuilder();
            }
            else
            {
                temp.Append(sepStr);
            }
            if (separateBill != null)
            {
                temp.Append(fieldSeperator);
                temp.Append(separateBill.ToString(encodingChars));
                message.Append(temp);
                temp = new System.Text.StringBuilder();
            }
            else
            {
                temp.Append(sepStr);
            }
            // This has the same layout as the other repeating fields: pending separators plus this
            // field's own are flushed first, then the items are joined with encodingChars[REPETITION_SEPERATOR].
            if (duplicatePatient != null && duplicatePatient.Count() != 0)
            {
                temp.Append(fieldSeperator);
                message.Append(temp);
                temp = new System.Text.StringBuilder();
                foreach (var item in duplicatePatient)
                {
                    if (temp.Length != 0)
                        temp.Append(encodingChars[REPETITION_SEPERATOR]);
                    temp.Append(item.ToString(encodingChars));
                }
                message.Append(temp);
                temp = new System.Text.StringBuilder();
            }
            else
            {
                temp.Append(sepStr);
            }
            if (publicityCode != null)
            {
                temp.Append(fieldSeperator);
                temp.Append(publicityCode.ToString(encodingChars));
                message.Append(temp);
                temp = new System.Text.StringBuilder();
            }
            else
            {
                temp.Append(sepStr);
            }
            if (protectionIndicator != null)
            {
                temp.Append(fieldSeperator);
                temp.Append(protectionIndicator.ToString(encodingChars));
                message.Append(temp);
                temp = new System.Text.StringBuilder();
            }
            else
            {
                temp.Append(sepStr);
            }
            if (protectionIndicatorEffectiveDate != null)
            {
                temp.Append(fieldSeperator);
                temp.Append(protectionIndicatorEffectiveDate.ToString(encodingChars));
                message.Append(temp);
                temp = new System.Text.StringBuilder();
            }
            else
            {
                temp.Append(sepStr);
            }
            if (placeOfWorship != null && placeOfWorship.Count() != 0)
            {
                temp.Append(fieldSeperator);
                message.Append(temp);
                temp = new System.Text.StringBuilder();
                foreach (var item in placeOfWorship)
                {
                    if (temp.Length != 0)
                        temp.Append(encodingChars[REPETITION_SEPERATOR]);
                    temp.Append(item.ToString(encodingChars));
                }
                message.Append(temp);
                temp = new System.Text.StringBuilder();
            }
            else
            {
                temp.Append(sepStr);
            }
            if (advanceDirectiveCode != null && advanceDirectiveCode.Count() != 0)
            {
                temp.Append(fieldSeperator);
                message.Append(temp);
                temp = new System.Text.StringBuilder();
                foreach (var item in advanceDirectiveCode)
                {
                    if (temp.Length != 0)
                        temp.Append(encodingChars[REPETITION_SEPERATOR]);
                    temp.Append(item.ToString(encodingChars));
                }
                message.Append(temp);
                temp = new System.Text.StringBuilder();
            }
            else
            {
                temp.Append(sepStr);
            }
            if (immunizationRegistryStatus != null)
            {
                temp.Append(fieldSeperator);
                temp.Append(immunizationRegistryStatus.ToString(encodingChars));
                message.Append(temp);
                temp = new System.Text.StringBuilder();
            }
            else
            {
                temp.Append(sepStr);
            }
            if (immunizationRegistryStatusEffectiveDate != null)
            {
                temp.Append(fieldSeperator);
                temp.Append(immunizationRegistryStatusEffectiveDate.ToString(encodingChars));
                message.Append(temp);
                temp = new System.Text.StringBuilder();
            }
            else
            {
                temp.Append(sepStr);
            }
            if (publicityCodeEffectiveDate != null)
            {
                temp.Append(fieldSeperator);
                temp.Append(publicityCodeEffectiveDate.ToString(encodingChars));
                message.Append(temp);
                temp = new System.Text.StringBuilder();
            }
            else
            {
                temp.Append(sepStr);
            }
            if (militaryBranch != null)
            {
                temp.Append(fieldSeperator);
                temp.Append(militaryBranch.ToString(encodingChars));
                message.Append(temp);
                temp = new System.Text.StringBuilder();
            }
            else
            {
                temp.Append(sepStr);
            }
            if (militaryRankGrade != null)
            {
                temp.Append(fieldSeperator);
                temp.Append(militaryRankGrade.ToString(encodingChars));
                message.Append(temp);
                temp = new System.Text.StringBuilder();
            }
            else
            {
                temp.Append(sepStr);
            }
            if (militaryStatus != null)
            {
                temp.Append(fieldSeperator);
                temp.Append(militaryStatus.ToString(encodingChars));
                message.Append(temp);
                temp = new System.Text.StringBuilder();
            }
            else
            {
                temp.Append(sepStr);
            }
            // For the last field, the separator held in temp is never flushed when the field is
            // null. The result therefore ends at the last field that has a value.
            if (advanceDirectiveLastVerifiedDate != null)
            {
                temp.Append(fieldSeperator);
                temp.Append(advanceDirectiveLastVerifiedDate.ToString(encodingChars));
                message.Append(temp);
                temp = new System.Text.StringBuilder();
            }
            else
            {
                temp.Append(sepStr);
            }

            // Anything left in temp at this point is discarded. This is how trailing empty fields
            // are trimmed from the output.
            return message.ToString();
        }        
    }
}
