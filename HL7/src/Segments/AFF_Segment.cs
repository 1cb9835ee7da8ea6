/*
 * Holds one AFF segment as five typed fields and converts it to and from delimited text. Parser
 * splits the text into fields and assigns each non-empty one by its position, turning the fourth
 * into a list of date ranges split on the repetition separator. SegmentToString writes the fields
 * back in the same order. It holds back the separators for empty fields, so they are written only
 * once a later field has a value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Segments
{
    public class AFF_Segment : Segment
    {
        /// AFFSegmentDef Set Id - AFF (SI) 00287
        public HL7.DataTypes.SI_DataType setIdAff { get; set; }
        /// Professional Organization - AFF (XON) 00288
        public HL7.DataTypes.XON_DataType professionalOrganization { get; set; }
        /// Professional Organization Address - AFF (XAD) 00289
        public HL7.DataTypes.XAD_DataType professionalOrganizationAddress { get; set; }
        /// Professional Organization Affiliation Date Range - AFF (DR) 00290
        public HL7.DataTypes.DR_DataType[] professionalOrganizationAffiliationDateRange { get; set; }
        /// Professional Affiliation Additional Information - AFF (ST) 00291
        public HL7.DataTypes.ST_DataType professionalAffiliationAdditionalInformation { get; set; }

        public AFF_Segment() : base() { }

        public AFF_Segment(string str)
        {
            // Uses the default delimiters. encodingChars[REPETITION_SEPERATOR] ('~') is the repetition separator that
            // SegmentToString places between date ranges.
            this.SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// The caller supplies the delimiters, so text using separators other than the defaults can
        /// still be read.
        /// </summary>
        public AFF_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }

        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Date ranges collect here, and the property ends up as an empty array rather than
            // null when the field is absent or empty.
            List<HL7.DataTypes.DR_DataType> professionalOrganizationAffiliationDateRange__list = new List<HL7.DataTypes.DR_DataType>();
            string[] strArr = RemoveSegHeadAndSplit(str, fieldSeperator); 
            for (int i=0; i<strArr.Length; i++)
            {
                // Empty fields are skipped and their property stays null; fields past index 4
                // match no branch and are ignored.
                if (strArr[i] != "") //field not empty
                {
                    if (i == 0) this.setIdAff = new HL7.DataTypes.SI_DataType(strArr[i], encodingChars);
                    if (i == 1) this.professionalOrganization = new HL7.DataTypes.XON_DataType(strArr[i], encodingChars);
                    if (i == 2) this.professionalOrganizationAddress = new HL7.DataTypes.XAD_DataType(strArr[i], encodingChars);
                    // Field index 3 adds one DR per repetition, split on the repetition
                    // separator.
                    if (i == 3) foreach (string rep in strArr[i].Split(encodingChars[REPETITION_SEPERATOR])) professionalOrganizationAffiliationDateRange__list.Add(new HL7.DataTypes.DR_DataType(rep, encodingChars));
                    if (i == 4) this.professionalAffiliationAdditionalInformation = new HL7.DataTypes.ST_DataType(strArr[i], encodingChars);
                }
            }
            // The assignment runs after the loop, so it also replaces any ranges from an earlier
            // parse with those of this text.
            this.professionalOrganizationAffiliationDateRange = professionalOrganizationAffiliationDateRange__list.ToArray(); 
        }

        /// <summary>
        /// Take setIdAff rendering as 1, professionalAffiliationAdditionalInformation as x, and the
        /// rest null. That gives "AFF|1", the organization adds "|", and the address and date range
        /// queue "||" in strFt. The info field then flushes "|||x", giving "AFF|1||||x".
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder strFt = new StringBuilder();
            char delimiter = fieldSeperator;
            
            sb.Append("AFF" + delimiter);

            // The first field has no leading separator, because "AFF" plus the delimiter already
            // comes before it.
            if (setIdAff != null) { strFt.Append(setIdAff.ToString(encodingChars)); sb.Append(strFt); strFt = new StringBuilder(); } 
            else { sb.Append(strFt); strFt = new StringBuilder(); }
            

            // Even when the organization is empty, its separator goes straight into sb.
            if (professionalOrganization != null) { strFt.Append(fieldSeperator); strFt.Append(professionalOrganization.ToString(encodingChars)); sb.Append(strFt); strFt = new StringBuilder(); }
            else { strFt.Append(fieldSeperator); sb.Append(strFt); strFt = new StringBuilder(); }
            

            // From here on, a null field leaves its separator pending in strFt. It reaches sb only
            // with the next field that is written, so empty trailing fields add nothing.
            if (professionalOrganizationAddress != null) { strFt.Append(fieldSeperator); strFt.Append(professionalOrganizationAddress.ToString(encodingChars)); sb.Append(strFt); strFt = new StringBuilder(); }
            else { strFt.Append(fieldSeperator); }
            

            if (professionalOrganizationAffiliationDateRange != null && professionalOrganizationAffiliationDateRange.Count() != 0)
            {
                // This flushes any pending separators, plus the one for this field, before the
                // repetitions are written.
                strFt.Append(fieldSeperator); sb.Append(strFt); strFt = new StringBuilder();
                foreach (HL7.DataTypes.DR_DataType con in professionalOrganizationAffiliationDateRange)
                {
                    // strFt was just reset, so the first range gets no leading repetition
                    // separator and each later one does.
                    if (strFt.Length != 0) strFt.Append(encodingChars[REPETITION_SEPERATOR]);
                    strFt.Append(con.ToString(encodingChars));
                }
                sb.Append(strFt);
                strFt = new StringBuilder();
            }
            else { strFt.Append(fieldSeperator); }
            

            if (professionalAffiliationAdditionalInformation != null) { strFt.Append(fieldSeperator); strFt.Append(professionalAffiliationAdditionalInformation.ToString(encodingChars)); sb.Append(strFt); strFt = new StringBuilder(); }
            else { strFt.Append(fieldSeperator); }
            // Any separators still pending in strFt are dropped here, because strFt is never
            // appended after the last field.
            return sb.ToString();
        }
    }
}
