/*
 * Converts a CER segment of an HL7 v2 message between its delimited text and a set of typed field
 * properties. Parsing splits the segment into fields and assigns each non-empty position from 0 to
 * 30 to the property for that position. Three repeating fields are split again on the repetition
 * character into arrays. Serialising walks the same properties in the same order, writing the
 * "CER" tag and then each value behind a field separator. Separators for absent fields are held
 * back and written only when a later value appears, so trailing empty fields after subjectName are
 * left off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    /// <summary>
    /// Holds one parsed CER segment; every property is null until Parser assigns it or a caller
    /// sets it, and SegmentToString treats null as an empty field.
    /// </summary>
    public class CER_Segment : Segment
    {
        /// <summary>
        /// Parsed from index 0 of the split fields and written directly after "CER" plus the field
        /// separator, with no separator of its own in front.
        /// </summary>
        public SI_DataType setIdCer { get; set; }
        public ST_DataType serialNumber { get; set; }
        public ST_DataType version { get; set; }
        public XON_DataType grantingAuthority { get; set; }
        public XCN_DataType issuingAuthority { get; set; }
        public ED_DataType signature { get; set; }
        public ID_DataType grantingCountry { get; set; }
        public CWE_DataType grantingStateProvince { get; set; }
        public CWE_DataType grantingCountyParish { get; set; }
        public CWE_DataType certificateType { get; set; }
        public CWE_DataType certificateDomain { get; set; }
        public EI_DataType subjectId { get; set; }
        public ST_DataType subjectName { get; set; }
        /// <summary>
        /// One element per repetition of index 13; after Parser runs this is always a non-null
        /// array, possibly empty, and SegmentToString writes nothing for null and empty alike.
        /// </summary>
        public CWE_DataType[] subjectDirectoryAttributeExtension { get; set; }
        public CWE_DataType subjectPublicKeyInfo { get; set; }
        public CWE_DataType authorityKeyIdentifier { get; set; }
        public ID_DataType basicConstraint { get; set; }
        /// <summary>
        /// Repeating field at index 17, split and joined with the repetition character like
        /// subjectDirectoryAttributeExtension.
        /// </summary>
        public CWE_DataType[] crlDistributionPoint { get; set; }
        public ID_DataType jurisdictionCountry { get; set; }
        public CWE_DataType jurisdictionStateProvince { get; set; }
        public CWE_DataType jurisdictionCountyParish { get; set; }
        /// <summary>
        /// Repeating field at index 21, handled the same way as the other two array properties.
        /// </summary>
        public CWE_DataType[] jurisdictionBreadth { get; set; }
        /// <summary>
        /// The seven date-time fields occupy consecutive indexes 22 through 28 in the order
        /// declared here, and SegmentToString writes them in that same order.
        /// </summary>
        public DTM_DataType grantingDate { get; set; }
        public DTM_DataType issuingDate { get; set; }
        public DTM_DataType activationDate { get; set; }
        public DTM_DataType inactivationDate { get; set; }
        public DTM_DataType expirationDate { get; set; }
        public DTM_DataType renewalDate { get; set; }
        public DTM_DataType revocationDate { get; set; }
        public CWE_DataType revocationReasonCode { get; set; }
        /// <summary>
        /// Index 30, the last position Parser reads; any field text beyond it is ignored.
        /// </summary>
        public CWE_DataType certificateStatusCode { get; set; }

        /// <summary>
        /// Leaves every property null; serialising such an instance gives "CER" followed by
        /// thirteen separators, as traced at the return of SegmentToString.
        /// </summary>
        public CER_Segment() : base() { }

        /// <summary>
        /// Uses the pipe field separator and the HL7 default encoding characters in their standard
        /// order: component, repetition, escape, subcomponent.
        /// </summary>
        public CER_Segment(string str)
        {
            this.SegmentParser(str, '|', new char[4] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// For segments that use other delimiters; encodingChars must keep the repetition character
        /// at the index named by REPETITION_SEPERATOR, because both parsing and serialising read it
        /// from that slot.
        /// </summary>
        public CER_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Fills the properties from one segment string: every position in the split field list is
        /// checked, empty text is skipped, and each other position is turned into the data type for
        /// its index.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // These lists back the three array-typed fields. Each index is visited once and its
            // text is split on the repetition separator, so each repetition becomes its own
            // element.
            List<CWE_DataType> subjectDirectoryAttributeExtension = new List<CWE_DataType>();
            // Each list starts empty, so a repeating field that is absent or empty in the input
            // ends up as a zero-length array rather than null.
            List<CWE_DataType> crlDistributionPoint = new List<CWE_DataType>();
            List<CWE_DataType> jurisdictionBreadth = new List<CWE_DataType>();

            // The mapping below treats index 0 as setIdCer, so this list is expected to start with
            // the first data field after the segment name.
            string[] strs = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < strs.Length; i++)
            {
                // Empty positions are skipped, so the matching property keeps the value it already
                // had, which is null on a freshly built instance.
                if (strs[i] != "")
                {
                    // Each index maps to exactly one property. For indexes 13, 17 and 21 the text
                    // is split on the repetition character and each piece becomes a CWE_DataType;
                    // with the default '~', "a~b" gives two elements and "a~~b" gives three,
                    // because String.Split keeps the empty piece between adjacent separators.
                    if (i == 0)
                        this.setIdCer = new SI_DataType(strs[i], encodingChars, false);
                    else if (i == 1)
                        this.serialNumber = new ST_DataType(strs[i], encodingChars, false);
                    else if (i == 2)
                        this.version = new ST_DataType(strs[i], encodingChars, false);
                    else if (i == 3)
                        this.grantingAuthority = new XON_DataType(strs[i], encodingChars, false);
                    else if (i == 4)
                        this.issuingAuthority = new XCN_DataType(strs[i], encodingChars, false);
                    else if (i == 5)
                        this.signature = new ED_DataType(strs[i], encodingChars, false);
                    else if (i == 6)
                        this.grantingCountry = new ID_DataType(strs[i], encodingChars, false);
                    else if (i == 7)
                        this.grantingStateProvince = new CWE_DataType(strs[i], encodingChars, false);
                    else if (i == 8)
                        this.grantingCountyParish = new CWE_DataType(strs[i], encodingChars, false);
                    else if (i == 9)
                        this.certificateType = new CWE_DataType(strs[i], encodingChars, false);
                    else if (i == 10)
                        this.certificateDomain = new CWE_DataType(strs[i], encodingChars, false);
                    else if (i == 11)
                        this.subjectId = new EI_DataType(strs[i], encodingChars, false);
                    else if (i == 12)
                        this.subjectName = new ST_DataType(strs[i], encodingChars, false);
                    else if (i == 13)
                        foreach (string rep in strs[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            subjectDirectoryAttributeExtension.Add(new CWE_DataType(rep, encodingChars, false));
                    else if (i == 14)
                        this.subjectPublicKeyInfo = new CWE_DataType(strs[i], encodingChars, false);
                    else if (i == 15)
                        this.authorityKeyIdentifier = new CWE_DataType(strs[i], encodingChars, false);
                    else if (i == 16)
                        this.basicConstraint = new ID_DataType(strs[i], encodingChars, false);
                    else if (i == 17)
                        foreach (string rep in strs[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            crlDistributionPoint.Add(new CWE_DataType(rep, encodingChars, false));
                    else if (i == 18)
                        this.jurisdictionCountry = new ID_DataType(strs[i], encodingChars, false);
                    else if (i == 19)
                        this.jurisdictionStateProvince = new CWE_DataType(strs[i], encodingChars, false);
                    else if (i == 20)
                        this.jurisdictionCountyParish = new CWE_DataType(strs[i], encodingChars, false);
                    else if (i == 21)
                        foreach (string rep in strs[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            jurisdictionBreadth.Add(new CWE_DataType(rep, encodingChars, false));
                    else if (i == 22)
                        this.grantingDate = new DTM_DataType(strs[i], encodingChars, false);
                    else if (i == 23)
                        this.issuingDate = new DTM_DataType(strs[i], encodingChars, false);
                    else if (i == 24)
                        this.activationDate = new DTM_DataType(strs[i], encodingChars, false);
                    else if (i == 25)
                        this.inactivationDate = new DTM_DataType(strs[i], encodingChars, false);
                    else if (i == 26)
                        this.expirationDate = new DTM_DataType(strs[i], encodingChars, false);
                    else if (i == 27)
                        this.renewalDate = new DTM_DataType(strs[i], encodingChars, false);
                    else if (i == 28)
                        this.revocationDate = new DTM_DataType(strs[i], encodingChars, false);
                    else if (i == 29)
                        this.revocationReasonCode = new CWE_DataType(strs[i], encodingChars, false);
                    else if (i == 30)
                        this.certificateStatusCode = new CWE_DataType(strs[i], encodingChars, false);
                }
            }
            // The arrays are always replaced here, even when their field was empty, so an earlier
            // array value on this instance does not survive a later parse.
            this.subjectDirectoryAttributeExtension = subjectDirectoryAttributeExtension.ToArray();
            this.crlDistributionPoint = crlDistributionPoint.ToArray();
            this.jurisdictionBreadth = jurisdictionBreadth.ToArray();
        }

        /// <summary>
        /// Rebuilds the segment text from the properties in field order. A present value is written
        /// as separator plus value, while an absent one leaves its separator pending in
        /// builderField until a later value or the flush at subjectName commits it.
        /// </summary>
        protected override String SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // builderAll holds text that is already committed to the output.
            StringBuilder builderAll = new StringBuilder();
            // builderField holds the current field's text together with any separators still
            // pending from earlier absent fields.
            StringBuilder builderField = new StringBuilder();
            // The separator after the tag is written here, which is why setIdCer below adds none
            // of its own.
            builderAll.Append("CER" + fieldSeperator);
            if (this.setIdCer != null)
            {
                builderField.Append(this.setIdCer.ToString(encodingChars, false));
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }
            else
            {
                // builderField is still empty at this point, so this append adds nothing to the
                // output.
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }

            // Pattern for each single-valued field: a present value is appended after the pending
            // separators and committed. For example, setIdCer "1", serialNumber null and version
            // "V2" give "CER|1", then a pending "|", then "||V2" committed, for "CER|1||V2".
            if (this.serialNumber != null)
            {
                builderField.Append(fieldSeperator);
                builderField.Append(this.serialNumber.ToString(encodingChars, false));
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }
            else
            {
                // Only the separator is recorded; it reaches the output only if some later field
                // commits builderField.
                builderField.Append(fieldSeperator);
            }
            if (this.version != null)
            {
                builderField.Append(fieldSeperator);
                builderField.Append(this.version.ToString(encodingChars, false));
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }
            else
            {
                builderField.Append(fieldSeperator);
            }
            if (this.grantingAuthority != null)
            {
                builderField.Append(fieldSeperator);
                builderField.Append(this.grantingAuthority.ToString(encodingChars, false));
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }
            else
            {
                builderField.Append(fieldSeperator);
            }
            if (this.issuingAuthority != null)
            {
                builderField.Append(fieldSeperator);
                builderField.Append(this.issuingAuthority.ToString(encodingChars, false));
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }
            else
            {
                builderField.Append(fieldSeperator);
            }
            if (this.signature != null)
            {
                builderField.Append(fieldSeperator);
                builderField.Append(this.signature.ToString(encodingChars, false));
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }
            else
            {
                builderField.Append(fieldSeperator);
            }
            if (this.grantingCountry != null)
            {
                builderField.Append(fieldSeperator);
                builderField.Append(this.grantingCountry.ToString(encodingChars, false));
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }
            else
            {
                builderField.Append(fieldSeperator);
            }
            if (this.grantingStateProvince != null)
            {
                builderField.Append(fieldSeperator);
                builderField.Append(this.grantingStateProvince.ToString(encodingChars, false));
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }
            else
            {
                builderField.Append(fieldSeperator);
            }
            if (this.grantingCountyParish != null)
            {
                builderField.Append(fieldSeperator);
                builderField.Append(this.grantingCountyParish.ToString(encodingChars, false));
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }
            else
            {
                builderField.Append(fieldSeperator);
            }
            if (this.certificateType != null)
            {
                builderField.Append(fieldSeperator);
                builderField.Append(this.certificateType.ToString(encodingChars, false));
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }
            else
            {
                builderField.Append(fieldSeperator);
            }
            if (this.certificateDomain != null)
            {
                builderField.Append(fieldSeperator);
                builderField.Append(this.certificateDomain.ToString(encodingChars, false));
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }
            else
            {
                builderField.Append(fieldSeperator);
            }
            if (this.subjectId != null)
            {
                builderField.Append(fieldSeperator);
                builderField.Append(this.subjectId.ToString(encodingChars, false));
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }
            else
            {
                builderField.Append(fieldSeperator);
            }
            if (this.subjectName != null)
            {
                builderField.Append(fieldSeperator);
                builderField.Append(this.subjectName.ToString(encodingChars, false));
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }
            else
            {
                // Unlike the other absent-field branches, this one commits the pending separators,
                // so the output always reaches subjectName's position even when every field up to
                // here is null.
                builderField.Append(fieldSeperator);
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }

            // A null or empty array is treated as absent, so its separator stays pending like that
            // of any null field.
            if (this.subjectDirectoryAttributeExtension != null && this.subjectDirectoryAttributeExtension.Count() != 0)
            {
                // The field separator and any pending separators are committed before the loop, so
                // builderField then holds only the repetitions.
                builderField.Append(fieldSeperator);
                builderAll.Append(builderField);
                builderField = new StringBuilder();
                foreach (CWE_DataType field in this.subjectDirectoryAttributeExtension)
                {
                    // A repetition character goes in front of every repetition written after
                    // builderField already holds text. For example, two entries rendering as "A"
                    // and "B" become "A~B" with the default characters.
                    if (builderField.Length != 0)
                        builderField.Append(encodingChars[REPETITION_SEPERATOR]);
                    builderField.Append(field.ToString(encodingChars, false));
                }
                // The joined repetitions are committed and builderField is reset, so the next
                // field starts with no pending separators.
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }
            else
            {
                builderField.Append(fieldSeperator);
            }

            if (this.subjectPublicKeyInfo != null)
            {
                builderField.Append(fieldSeperator);
                builderField.Append(this.subjectPublicKeyInfo.ToString(encodingChars, false));
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }
            else
            {
                builderField.Append(fieldSeperator);
            }
            if (this.authorityKeyIdentifier != null)
            {
                builderField.Append(fieldSeperator);
                builderField.Append(this.authorityKeyIdentifier.ToString(encodingChars, false));
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }
            else
            {
                builderField.Append(fieldSeperator);
            }
            if (this.basicConstraint != null)
            {
                builderField.Append(fieldSeperator);
                builderField.Append(this.basicConstraint.ToString(encodingChars, false));
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }
            else
            {
                builderField.Append(fieldSeperator);
            }
            // Same absent-or-empty rule and joining as subjectDirectoryAttributeExtension, applied
            // to the index 17 repetitions.
            if (this.crlDistributionPoint != null && this.crlDistributionPoint.Count() != 0)
            {
                builderField.Append(fieldSeperator);
                builderAll.Append(builderField);
                builderField = new StringBuilder();
                foreach (CWE_DataType field in this.crlDistributionPoint)
                {
                    if (builderField.Length != 0)
                        builderField.Append(encodingChars[REPETITION_SEPERATOR]);
                    builderField.Append(field.ToString(encodingChars, false));
                }
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }
            else
            {
                builderField.Append(fieldSeperator);
            }

            if (this.jurisdictionCountry != null)
            {
                builderField.Append(fieldSeperator);
                builderField.Append(this.jurisdictionCountry.ToString(encodingChars, false));
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }
            else
            {
                builderField.Append(fieldSeperator);
            }
            if (this.jurisdictionStateProvince != null)
            {
                builderField.Append(fieldSeperator);
                builderField.Append(this.jurisdictionStateProvince.ToString(encodingChars, false));
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }
            else
            {
                builderField.Append(fieldSeperator);
            }
            if (this.jurisdictionCountyParish != null)
            {
                builderField.Append(fieldSeperator);
                builderField.Append(this.jurisdictionCountyParish.ToString(encodingChars, false));
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }
            else
            {
                builderField.Append(fieldSeperator);
            }
            // Same handling for the index 21 repetitions; an empty array leaves its separator
            // pending.
            if (this.jurisdictionBreadth != null && this.jurisdictionBreadth.Count() != 0)
            {
                builderField.Append(fieldSeperator);
                builderAll.Append(builderField);
                builderField = new StringBuilder();
                foreach (CWE_DataType field in this.jurisdictionBreadth)
                {
                    if (builderField.Length != 0)
                        builderField.Append(encodingChars[REPETITION_SEPERATOR]);
                    builderField.Append(field.ToString(encodingChars, false));
                }
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }
            else
            {
                builderField.Append(fieldSeperator);
            }

            // The date-time fields follow the single-value pattern, so a value here also commits
            // every separator left pending by the absent fields since the last commit.
            if (this.grantingDate != null)
            {
                builderField.Append(fieldSeperator);
                builderField.Append(this.grantingDate.ToString(encodingChars, false));
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }
            else
            {
                builderField.Append(fieldSeperator);
            }
            if (this.issuingDate != null)
            {
                builderField.Append(fieldSeperator);
                builderField.Append(this.issuingDate.ToString(encodingChars, false));
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }
            else
            {
                builderField.Append(fieldSeperator);
            }
            if (this.activationDate != null)
            {
                builderField.Append(fieldSeperator);
                builderField.Append(this.activationDate.ToString(encodingChars, false));
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }
            else
            {
                builderField.Append(fieldSeperator);
            }
            if (this.inactivationDate != null)
            {
                builderField.Append(fieldSeperator);
                builderField.Append(this.inactivationDate.ToString(encodingChars, false));
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }
            else
            {
                builderField.Append(fieldSeperator);
            }
            if (this.expirationDate != null)
            {
                builderField.Append(fieldSeperator);
                builderField.Append(this.expirationDate.ToString(encodingChars, false));
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }
            else
            {
                builderField.Append(fieldSeperator);
            }
            if (this.renewalDate != null)
            {
                builderField.Append(fieldSeperator);
                builderField.Append(this.renewalDate.ToString(encodingChars, false));
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }
            else
            {
                builderField.Append(fieldSeperator);
            }
            if (this.revocationDate != null)
            {
                builderField.Append(fieldSeperator);
                builderField.Append(this.revocationDate.ToString(encodingChars, false));
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }
            else
            {
                builderField.Append(fieldSeperator);
            }
            if (this.revocationReasonCode != null)
            {
                builderField.Append(fieldSeperator);
                builderField.Append(this.revocationReasonCode.ToString(encodingChars, false));
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }
            else
            {
                builderField.Append(fieldSeperator);
            }
            // Last field written. If it and every field back to the last committed one are null,
            // their pending separators are never committed and the output stops at the last
            // present value.
            if (this.certificateStatusCode != null)
            {
                builderField.Append(fieldSeperator);
                builderField.Append(this.certificateStatusCode.ToString(encodingChars, false));
                builderAll.Append(builderField);
                builderField = new StringBuilder();
            }
            else
            {
                builderField.Append(fieldSeperator);
            }
            // For example, with every property null the result is "CER|" plus the twelve
            // separators flushed at subjectName: "CER" followed by thirteen separators, with
            // nothing for the fields after subjectName.
            return builderAll.ToString();
        }
    }
}
