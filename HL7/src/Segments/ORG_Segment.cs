/*
 * Maps the thirteen fields of an ORG segment to typed properties and back to delimited text. The
 * string constructors pass the text and delimiters to the base SegmentParser, and the Parser
 * override assigns each non-empty field by position. It splits the thirteenth field into cost
 * center codes on the repetition character. SegmentToString rebuilds the line in the same field
 * order after "ORG" and the field separator. It holds back separators for null fields until a
 * later field has a value, so empty fields at the end are not written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    public class ORG_Segment : Segment
    {
        /// <summary>
        /// Field 1, read from index 0 and written straight after the header with no separator of
        /// its own.
        /// </summary>
        private SI_DataType _setIdOrg;

        public SI_DataType setIdOrg
        {
            get { return _setIdOrg; }
            set { _setIdOrg = value; }
        }

        /// <summary>
        /// Field 2, from index 1; with setIdOrg null and this set to A, the output starts "ORG||A".
        /// </summary>
        private CWE_DataType _organizationUnitCode;

        public CWE_DataType organizationUnitCode
        {
            get { return _organizationUnitCode; }
            set { _organizationUnitCode = value; }
        }

        private CWE_DataType _organizationUnitTypeCode;

        public CWE_DataType organizationUnitTypeCode
        {
            get { return _organizationUnitTypeCode; }
            set { _organizationUnitTypeCode = value; }
        }

        /// <summary>
        /// Fields 4, 11 and 12 are ID values, parsed and written the same way as the other
        /// single-valued fields.
        /// </summary>
        private ID_DataType _primaryOrgUnitIndicator;

        public ID_DataType primaryOrgUnitIndicator
        {
            get { return _primaryOrgUnitIndicator; }
            set { _primaryOrgUnitIndicator = value; }
        }

        /// <summary>
        /// Field 5, from index 4, and the only CX value in the segment.
        /// </summary>
        private CX_DataType _practitionerOrgUnitIdentifier;

        public CX_DataType practitionerOrgUnitIdentifier
        {
            get { return _practitionerOrgUnitIdentifier; }
            set { _practitionerOrgUnitIdentifier = value; }
        }

        /// <summary>
        /// Fields 6 to 8, from indexes 5 to 7, are separate CWE values; each keeps its position on
        /// output because a null one before it still leaves its separator pending.
        /// </summary>
        private CWE_DataType _healthCareProviderTypeCode;

        public CWE_DataType healthCareProviderTypeCode
        {
            get { return _healthCareProviderTypeCode; }
            set { _healthCareProviderTypeCode = value; }
        }

        private CWE_DataType _healthCareProviderClassificationCode;

        public CWE_DataType healthCareProviderClassificationCode
        {
            get { return _healthCareProviderClassificationCode; }
            set { _healthCareProviderClassificationCode = value; }
        }

        private CWE_DataType _healthCareProviderAreaOfSpecializationCode;

        public CWE_DataType healthCareProviderAreaOfSpecializationCode
        {
            get { return _healthCareProviderAreaOfSpecializationCode; }
            set { _healthCareProviderAreaOfSpecializationCode = value; }
        }

        /// <summary>
        /// Field 9, from index 8.
        /// </summary>
        private DR_DataType _effectiveDateRange;

        public DR_DataType effectiveDateRange
        {
            get { return _effectiveDateRange; }
            set { _effectiveDateRange = value; }
        }

        private CWE_DataType _employmentStatusCode;

        public CWE_DataType employmentStatusCode
        {
            get { return _employmentStatusCode; }
            set { _employmentStatusCode = value; }
        }

        private ID_DataType _boardApprovalIndicator;

        public ID_DataType boardApprovalIndicator
        {
            get { return _boardApprovalIndicator; }
            set { _boardApprovalIndicator = value; }
        }

        private ID_DataType _primaryCarePhysicianIndicator;

        public ID_DataType primaryCarePhysicianIndicator
        {
            get { return _primaryCarePhysicianIndicator; }
            set { _primaryCarePhysicianIndicator = value; }
        }

        /// <summary>
        /// Field 13, from index 12, and the only repeating field. Parser always replaces it with a
        /// new array, empty when the field is blank or absent, and SegmentToString writes nothing
        /// for an empty or null array.
        /// </summary>
        private CWE_DataType[] _costCenterCode;

        public CWE_DataType[] costCenterCode
        {
            get { return _costCenterCode; }
            set { _costCenterCode = value; }
        }


        /// <summary>
        /// Leaves every property null; serializing such an instance gives just "ORG|".
        /// </summary>
        public ORG_Segment()
        { }


        /// <summary>
        /// Parses with the default delimiters '|' and "^~\&amp;". The repetition character '~' is
        /// encodingChars[REPETITION_SEPERATOR].
        /// </summary>
        public ORG_Segment(string str)
        {
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// encodingChars must have an entry at REPETITION_SEPERATOR when cost center codes are
        /// split or joined, since Parser and SegmentToString index it there.
        /// </summary>
        public ORG_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Collects the cost center repetitions; it stays empty unless index 12 holds text.
            List<CWE_DataType> costCenterCode1 = new List<CWE_DataType>();
            // Index 0 is the first field after the segment name, matching where SegmentToString
            // writes setIdOrg; indexes beyond 12 are ignored.
            string[] ss = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int x = 0; x < ss.Length; x++)
            {
                // Empty fields are skipped, so their properties keep whatever value they had, null
                // on a new instance.
                if (ss[x] != "")
                {
                    // With the default delimiters, a cost center field such as "X~~Z" yields three
                    // entries, the middle one built from an empty string, because Split keeps
                    // empty pieces.
                    if (x == 0)
                        setIdOrg = new SI_DataType(ss[x], encodingChars, false);
                    else if (x == 1)
                        organizationUnitCode = new CWE_DataType(ss[x], encodingChars, false);
                    else if (x == 2)
                        organizationUnitTypeCode = new CWE_DataType(ss[x], encodingChars, false);
                    else if (x == 3)
                        primaryOrgUnitIndicator = new ID_DataType(ss[x], encodingChars, false);
                    else if (x == 4)
                        practitionerOrgUnitIdentifier = new CX_DataType(ss[x], encodingChars, false);
                    else if (x == 5)
                        healthCareProviderTypeCode = new CWE_DataType(ss[x], encodingChars, false);
                    else if (x == 6)
                        healthCareProviderClassificationCode = new CWE_DataType(ss[x], encodingChars, false);
                    else if (x == 7)
                        healthCareProviderAreaOfSpecializationCode = new CWE_DataType(ss[x], encodingChars, false);
                    else if (x == 8)
                        effectiveDateRange = new DR_DataType(ss[x], encodingChars, false);
                    else if (x == 9)
                        employmentStatusCode = new CWE_DataType(ss[x], encodingChars, false);
                    else if (x == 10)
                        boardApprovalIndicator = new ID_DataType(ss[x], encodingChars, false);
                    else if (x == 11)
                        primaryCarePhysicianIndicator = new ID_DataType(ss[x], encodingChars, false);
                    else if (x == 12)
                        foreach (string rep in ss[x].Split(encodingChars[REPETITION_SEPERATOR]))
                            costCenterCode1.Add(new CWE_DataType(rep, encodingChars, false));
                }
            }
            // Runs after the loop whether or not index 12 was present, so a parsed instance never
            // has a null costCenterCode.
            costCenterCode = costCenterCode1.ToArray();


        }

        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder segment = new StringBuilder();
            StringBuilder storeDataType = new StringBuilder();
            char fs = fieldSeperator;
            // From here, storeDataType carries separators owed by null fields. Each non-null field
            // adds its own separator, flushes the whole builder to segment and starts a new one.
            segment.Append("ORG" + fs);


            // No separator before the first field, because the header already ends with one; the
            // else branch appends an empty builder, which adds nothing.
            if (setIdOrg != null)
            {
                storeDataType.Append(setIdOrg.ToString(encodingChars, false));
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }
            else
            {
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }



            // From here on, a null field only appends fs to storeDataType. With only
            // organizationUnitCode A and employmentStatusCode E set, the seven nulls between them
            // leave seven separators pending and E adds one more, giving "ORG||A||||||||E".
            if (organizationUnitCode != null)
            {
                storeDataType.Append(fs);
                storeDataType.Append(organizationUnitCode.ToString(encodingChars, false));
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }
            else
                storeDataType.Append(fs);




            if (organizationUnitTypeCode != null)
            {
                storeDataType.Append(fs);
                storeDataType.Append(organizationUnitTypeCode.ToString(encodingChars, false));
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }
            else
                storeDataType.Append(fs);




            if (primaryOrgUnitIndicator != null)
            {
                storeDataType.Append(fs);
                storeDataType.Append(primaryOrgUnitIndicator.ToString(encodingChars, false));
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }
            else
                storeDataType.Append(fs);




            if (practitionerOrgUnitIdentifier != null)
            {
                storeDataType.Append(fs);
                storeDataType.Append(practitionerOrgUnitIdentifier.ToString(encodingChars, false));
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }
            else
                storeDataType.Append(fs);




            if (healthCareProviderTypeCode != null)
            {
                storeDataType.Append(fs);
                storeDataType.Append(healthCareProviderTypeCode.ToString(encodingChars, false));
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }
            else
                storeDataType.Append(fs);




            if (healthCareProviderClassificationCode != null)
            {
                storeDataType.Append(fs);
                storeDataType.Append(healthCareProviderClassificationCode.ToString(encodingChars, false));
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }
            else
                storeDataType.Append(fs);




            if (healthCareProviderAreaOfSpecializationCode != null)
            {
                storeDataType.Append(fs);
                storeDataType.Append(healthCareProviderAreaOfSpecializationCode.ToString(encodingChars, false));
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }
            else
                storeDataType.Append(fs);




            if (effectiveDateRange != null)
            {
                storeDataType.Append(fs);
                storeDataType.Append(effectiveDateRange.ToString(encodingChars, false));
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }
            else
                storeDataType.Append(fs);




            if (employmentStatusCode != null)
            {
                storeDataType.Append(fs);
                storeDataType.Append(employmentStatusCode.ToString(encodingChars, false));
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }
            else
                storeDataType.Append(fs);




            if (boardApprovalIndicator != null)
            {
                storeDataType.Append(fs);
                storeDataType.Append(boardApprovalIndicator.ToString(encodingChars, false));
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }
            else
                storeDataType.Append(fs);




            // If this and the cost center codes are null, the separators still pending from
            // trailing nulls are never flushed.
            if (primaryCarePhysicianIndicator != null)
            {
                storeDataType.Append(fs);
                storeDataType.Append(primaryCarePhysicianIndicator.ToString(encodingChars, false));
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }
            else
                storeDataType.Append(fs);




            // Null and empty arrays both fall through to the else branch. A non-empty array is
            // written as one field with repetitions joined by encodingChars[REPETITION_SEPERATOR]. For example, codes
            // X, Y and Z produce "|X~Y~Z".
            if (costCenterCode != null && costCenterCode.Count() > 0)
            {
                // Flushes pending separators plus this field's own one before the entries, so the
                // loop starts with an empty builder and puts no repetition separator before the
                // first code.
                storeDataType.Append(fs);
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
                foreach (CWE_DataType hl7type in costCenterCode)
                {
                    if (storeDataType.Length != 0)
                        storeDataType.Append(encodingChars[REPETITION_SEPERATOR]);
                    storeDataType.Append(hl7type.ToString(encodingChars, false));
                }
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }
            else
                storeDataType.Append(fs);


            // storeDataType may still hold separators here; they are dropped, so the line ends at
            // the last field with a value.
            return segment.ToString();
        }





    }







}
