/*
 * Holds the twenty-six fields of a DG1 segment, fills them from segment text and writes them back
 * out. Parser splits the text on the field separator and assigns each non-empty piece by its
 * position. It keeps ten fields as raw strings, builds typed values for the rest, and splits field
 * 15 into an array of repeats. SegmentToString writes "DG1", the separator and the fields in the
 * same order. It holds the separators of absent fields in a buffer until a present field, or one
 * of the two branches that commit at once, writes them out. On both sides, null marks a field as
 * absent.
 */
namespace HL7.Segments
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using HL7.DataTypes;
    /// <summary>
    /// Auto Generated Class Of DG1 Segment
    /// </summary>
    public class DG1_Segment: Segment
    {
        /// <summary>
        /// Field 0. Its value follows the separator after "DG1" directly, with no separator of its
        /// own.
        /// </summary>
        private SI_DataType setIdDg1Field;
        /// <summary>
        /// Set ID DG1
        /// </summary>
        public SI_DataType setIdDg1
        {
            get { return this.setIdDg1Field; }
            set { this.setIdDg1Field = value; }
        }
        
        /// <summary>
        /// Field 1, kept as the raw field text with no split into components. SegmentToString
        /// writes it back unchanged, so any delimiter characters in a string set by a caller go out
        /// as they are.
        /// </summary>
        private string diagnosisCodingMethodField;
        /// <summary>
        /// Diagnosis Coding Method
        /// </summary>
        public string diagnosisCodingMethod
        {
            get { return this.diagnosisCodingMethodField; }
            set { this.diagnosisCodingMethodField = value; }
        }
        
        private CWE_DataType diagnosisCodeDg1Field;
        /// <summary>
        /// Diagnosis Code - DG1
        /// </summary>
        public CWE_DataType diagnosisCodeDg1
        {
            get { return this.diagnosisCodeDg1Field; }
            set { this.diagnosisCodeDg1Field = value; }
        }
        
        /// <summary>
        /// Field 3, a raw string like field 1.
        /// </summary>
        private string diagnosisDescriptionField;
        /// <summary>
        /// Diagnosis Description
        /// </summary>
        public string diagnosisDescription
        {
            get { return this.diagnosisDescriptionField; }
            set { this.diagnosisDescriptionField = value; }
        }
        
        /// <summary>
        /// Field 4. Parser builds it from the piece at index 4 and the segment's encoding
        /// characters.
        /// </summary>
        private DTM_DataType diagnosisDateTimeField;
        /// <summary>
        /// Diagnosis Date/Time
        /// </summary>
        public DTM_DataType diagnosisDateTime
        {
            get { return this.diagnosisDateTimeField; }
            set { this.diagnosisDateTimeField = value; }
        }
        
        private CWE_DataType diagnosisTypeField;
        /// <summary>
        /// Diagnosis Type
        /// </summary>
        public CWE_DataType diagnosisType
        {
            get { return this.diagnosisTypeField; }
            set { this.diagnosisTypeField = value; }
        }
        
        /// <summary>
        /// Fields 6 to 13 are all stored and written as raw strings in the same way. An empty
        /// string set by a caller counts as present, which commits any buffered separators on
        /// output.
        /// </summary>
        private string majorDiagnosticCategoryField;
        /// <summary>
        /// Major Diagnostic Category
        /// </summary>
        public string majorDiagnosticCategory
        {
            get { return this.majorDiagnosticCategoryField; }
            set { this.majorDiagnosticCategoryField = value; }
        }
        
        private string diagnosticRelatedGroupField;
        /// <summary>
        /// Diagnostic Related Group
        /// </summary>
        public string diagnosticRelatedGroup
        {
            get { return this.diagnosticRelatedGroupField; }
            set { this.diagnosticRelatedGroupField = value; }
        }
        
        private string drgApprovalIndicatorField;
        /// <summary>
        /// DRG Approval Indicator
        /// </summary>
        public string drgApprovalIndicator
        {
            get { return this.drgApprovalIndicatorField; }
            set { this.drgApprovalIndicatorField = value; }
        }
        
        private string drgGrouperReviewCodeField;
        /// <summary>
        /// DRG Grouper Review Code
        /// </summary>
        public string drgGrouperReviewCode
        {
            get { return this.drgGrouperReviewCodeField; }
            set { this.drgGrouperReviewCodeField = value; }
        }
        
        private string outlierTypeField;
        /// <summary>
        /// Outlier Type
        /// </summary>
        public string outlierType
        {
            get { return this.outlierTypeField; }
            set { this.outlierTypeField = value; }
        }
        
        private string outlierDaysField;
        /// <summary>
        /// Outlier Days
        /// </summary>
        public string outlierDays
        {
            get { return this.outlierDaysField; }
            set { this.outlierDaysField = value; }
        }
        
        private string outlierCostField;
        /// <summary>
        /// Outlier Cost
        /// </summary>
        public string outlierCost
        {
            get { return this.outlierCostField; }
            set { this.outlierCostField = value; }
        }
        
        private string grouperVersionAndTypeField;
        /// <summary>
        /// Grouper Version and Type
        /// </summary>
        public string grouperVersionAndType
        {
            get { return this.grouperVersionAndTypeField; }
            set { this.grouperVersionAndTypeField = value; }
        }
        
        /// <summary>
        /// Field 14, the last field before the repeating one.
        /// </summary>
        private NM_DataType diagnosisPriorityField;
        /// <summary>
        /// Diagnosis Priority
        /// </summary>
        public NM_DataType diagnosisPriority
        {
            get { return this.diagnosisPriorityField; }
            set { this.diagnosisPriorityField = value; }
        }
        
        /// <summary>
        /// Field 15 is the only repeating field here, with one XCN item per repeat. Parser always
        /// replaces this array, so after parsing it is empty rather than null when the field was
        /// blank. SegmentToString treats null and empty alike.
        /// </summary>
        private XCN_DataType[] diagnosingClinicianField;
        /// <summary>
        /// Diagnosing Clinician
        /// </summary>
        public XCN_DataType[] diagnosingClinician
        {
            get { return this.diagnosingClinicianField; }
            set { this.diagnosingClinicianField = value; }
        }
        
        private CWE_DataType diagnosisClassificationField;
        /// <summary>
        /// Diagnosis Classification
        /// </summary>
        public CWE_DataType diagnosisClassification
        {
            get { return this.diagnosisClassificationField; }
            set { this.diagnosisClassificationField = value; }
        }
        
        /// <summary>
        /// Fields 17, 20 and 23 are ID values. Like the other typed fields, they are built from
        /// their piece with the segment's encoding characters.
        /// </summary>
        private ID_DataType confidentialIndicatorField;
        /// <summary>
        /// Confidential Indicator
        /// </summary>
        public ID_DataType confidentialIndicator
        {
            get { return this.confidentialIndicatorField; }
            set { this.confidentialIndicatorField = value; }
        }
        
        private DTM_DataType attestationDateTimeField;
        /// <summary>
        /// Attestation Date/Time
        /// </summary>
        public DTM_DataType attestationDateTime
        {
            get { return this.attestationDateTimeField; }
            set { this.attestationDateTimeField = value; }
        }
        
        /// <summary>
        /// Fields 19 and 21 are EI values: the diagnosis's own identifier and the parent it refers
        /// to.
        /// </summary>
        private EI_DataType diagnosisIdentifierField;
        /// <summary>
        /// Diagnosis Identifier
        /// </summary>
        public EI_DataType diagnosisIdentifier
        {
            get { return this.diagnosisIdentifierField; }
            set { this.diagnosisIdentifierField = value; }
        }
        
        private ID_DataType diagnosisActionCodeField;
        /// <summary>
        /// Diagnosis Action Code
        /// </summary>
        public ID_DataType diagnosisActionCode
        {
            get { return this.diagnosisActionCodeField; }
            set { this.diagnosisActionCodeField = value; }
        }
        
        private EI_DataType parentDiagnosisField;
        /// <summary>
        /// Parent Diagnosis
        /// </summary>
        public EI_DataType parentDiagnosis
        {
            get { return this.parentDiagnosisField; }
            set { this.parentDiagnosisField = value; }
        }
        
        private CWE_DataType drgCclValueCodeField;
        /// <summary>
        /// DRG CCL Value Code
        /// </summary>
        public CWE_DataType drgCclValueCode
        {
            get { return this.drgCclValueCodeField; }
            set { this.drgCclValueCodeField = value; }
        }
        
        private ID_DataType drgGroupingUsageField;
        /// <summary>
        /// DRG Grouping Usage
        /// </summary>
        public ID_DataType drgGroupingUsage
        {
            get { return this.drgGroupingUsageField; }
            set { this.drgGroupingUsageField = value; }
        }
        
        private CWE_DataType drgDiagnosisDeterminationStatusField;
        /// <summary>
        /// DRG Diagnosis Determination Status
        /// </summary>
        public CWE_DataType drgDiagnosisDeterminationStatus
        {
            get { return this.drgDiagnosisDeterminationStatusField; }
            set { this.drgDiagnosisDeterminationStatusField = value; }
        }
        
        /// <summary>
        /// Field 25, the last position. Parser ignores any pieces after index 25.
        /// </summary>
        private CWE_DataType presentOnAdmissionPoaIndicatorField;
        /// <summary>
        /// Present On Admission (POA) Indicator
        /// </summary>
        public CWE_DataType presentOnAdmissionPoaIndicator
        {
            get { return this.presentOnAdmissionPoaIndicatorField; }
            set { this.presentOnAdmissionPoaIndicatorField = value; }
        }
        
        /// <summary>
        /// Constructor For DG1 Segment Class
        /// </summary>
        public DG1_Segment()
        {
        }
        
        /// <summary>
        /// Constructor For DG1 Segment Class
        /// </summary>
        /// <param name="str">String For Parser</param>
        public DG1_Segment(string str)
        {
            // The no-separator constructor uses the default delimiters: '|' between fields and, in
            // order, '^', '~', '\\' and '&' as encoding characters. encodingChars[REPETITION_SEPERATOR] ('~') is the
            // one SegmentToString uses to join repeats.
            this.SegmentParser(str, '|', new char[]{'^', '~', '\\', '&'});
        }
        
        /// <summary>
        /// Constructor For DG1 Segment Class
        /// </summary>
        /// <param name="str">String For Parser</param>
        /// <param name="fieldSeperator">Field Seperator</param>
        /// <param name="encodingChars">Encoding Chars Array</param>
        public DG1_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            // The caller's separator and encoding characters are used instead of the defaults. The
            // same encodingChars array also gives the repetition character for field 15.
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }
        
        /// <summary>
        /// DG1 Segment Class Parser
        /// </summary>
        /// <param name="str">String For Parser</param>
        /// <param name="fieldSeperator">Field Seperator</param>
        /// <param name="encodingChars">Encoding Chars Array</param>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Repeats are gathered in this list and stored after the loop ends. So
            // diagnosingClinician is replaced on every parse, even when field 15 is empty or
            // missing.
            List<XCN_DataType> tempDiagnosingClinician = new List<XCN_DataType>();
            string[] tempMessage = this.RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < tempMessage.Length; ++i)
            {
                // An empty piece is skipped, so a scalar property keeps its previous value, which
                // is null on a fresh instance. The list above still empties diagnosingClinician.
                if( tempMessage[i] != "" )
                {
                    if(i == 0)
                    {
                        this.setIdDg1 = new SI_DataType(tempMessage[i], encodingChars, false);
                    }
                    if(i == 1)
                    {
                        // The piece is stored as it is, with no encoding-character handling,
                        // unlike the typed fields.
                        this.diagnosisCodingMethod = tempMessage[i];
                    }
                    if(i == 2)
                    {
                        this.diagnosisCodeDg1 = new CWE_DataType(tempMessage[i], encodingChars, false);
                    }
                    if(i == 3)
                    {
                        this.diagnosisDescription = tempMessage[i];
                    }
                    if(i == 4)
                    {
                        this.diagnosisDateTime = new DTM_DataType(tempMessage[i], encodingChars, false);
                    }
                    if(i == 5)
                    {
                        this.diagnosisType = new CWE_DataType(tempMessage[i], encodingChars, false);
                    }
                    if(i == 6)
                    {
                        this.majorDiagnosticCategory = tempMessage[i];
                    }
                    if(i == 7)
                    {
                        this.diagnosticRelatedGroup = tempMessage[i];
                    }
                    if(i == 8)
                    {
                        this.drgApprovalIndicator = tempMessage[i];
                    }
                    if(i == 9)
                    {
                        this.drgGrouperReviewCode = tempMessage[i];
                    }
                    if(i == 10)
                    {
                        this.outlierType = tempMessage[i];
                    }
                    if(i == 11)
                    {
                        this.outlierDays = tempMessage[i];
                    }
                    if(i == 12)
                    {
                        this.outlierCost = tempMessage[i];
                    }
                    if(i == 13)
                    {
                        this.grouperVersionAndType = tempMessage[i];
                    }
                    if(i == 14)
                    {
                        this.diagnosisPriority = new NM_DataType(tempMessage[i], encodingChars, false);
                    }
                    if(i == 15)
                    {
                        // The field text is split on the repetition character and each repeat
                        // becomes one XCN item.
                        foreach (string rep in tempMessage[i].Split(encodingChars[REPETITION_SEPERATOR]))
                        {
                            // Each repeat string becomes one item, in input order. Example: two
                            // repeats joined by the repetition character give two items. Two
                            // repetition characters in a row give an empty string, which still
                            // becomes an item.
                            tempDiagnosingClinician.Add(new XCN_DataType( rep, encodingChars, false));
                        }
                    }
                    if(i == 16)
                    {
                        this.diagnosisClassification = new CWE_DataType(tempMessage[i], encodingChars, false);
                    }
                    if(i == 17)
                    {
                        this.confidentialIndicator = new ID_DataType(tempMessage[i], encodingChars, false);
                    }
                    if(i == 18)
                    {
                        this.attestationDateTime = new DTM_DataType(tempMessage[i], encodingChars, false);
                    }
                    if(i == 19)
                    {
                        this.diagnosisIdentifier = new EI_DataType(tempMessage[i], encodingChars, false);
                    }
                    if(i == 20)
                    {
                        this.diagnosisActionCode = new ID_DataType(tempMessage[i], encodingChars, false);
                    }
                    if(i == 21)
                    {
                        this.parentDiagnosis = new EI_DataType(tempMessage[i], encodingChars, false);
                    }
                    if(i == 22)
                    {
                        this.drgCclValueCode = new CWE_DataType(tempMessage[i], encodingChars, false);
                    }
                    if(i == 23)
                    {
                        this.drgGroupingUsage = new ID_DataType(tempMessage[i], encodingChars, false);
                    }
                    if(i == 24)
                    {
                        this.drgDiagnosisDeterminationStatus = new CWE_DataType(tempMessage[i], encodingChars, false);
                    }
                    if(i == 25)
                    {
                        this.presentOnAdmissionPoaIndicator = new CWE_DataType(tempMessage[i], encodingChars, false);
                    }
                }
            }
            // Always assigned, so a blank field 15 leaves an empty array rather than null.
            this.diagnosingClinician = tempDiagnosingClinician.ToArray();
        }
        
        /// <summary>
        /// To String Method For The DG1 Segment Class
        /// </summary>
        /// <param name="fieldSeperator">Field Seperator</param>
        /// <param name="encodingChars">Encoding Chars Array</param>
        /// <returns>"DG1" Segment String</returns>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder commonStr = new StringBuilder();
            StringBuilder fieldValueStr = new StringBuilder();
            char c = fieldSeperator; 
            // The separator after the name is always written, so field 0's value follows it
            // directly.
            commonStr.Append("DG1" + c);
            if( this.setIdDg1 != null )
            {
                fieldValueStr.Append(this.setIdDg1.ToString(encodingChars, false));
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                // When Set ID is absent, nothing is written for it. The separator after the segment
                // name already marks the empty first field, and the next field adds its own leading separator.
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            // A present string field commits the buffered separators, its own leading separator
            // and the raw value, then clears the buffer. Null is the only absent case, because
            // Parser never stores empty strings.
            if( this.diagnosisCodingMethod != null )
            {
                fieldValueStr.Append(c);
                fieldValueStr.Append(this.diagnosisCodingMethod);
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                // An absent field only adds its separator to the buffer. It reaches the output
                // only if a later field is present or a committing branch runs.
                fieldValueStr.Append(c);
            }
            if( this.diagnosisCodeDg1 != null )
            {
                fieldValueStr.Append(c);
                fieldValueStr.Append(this.diagnosisCodeDg1.ToString(encodingChars, false));
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                // Unlike most absent fields, an absent diagnosisCodeDg1 commits its separator and
                // any pending ones at once. Example: with no fields set, the output is "DG1"
                // followed by six separators, because diagnosisType also commits. Fields after
                // index 5 add nothing.
                fieldValueStr.Append(c);
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            if( this.diagnosisDescription != null )
            {
                fieldValueStr.Append(c);
                fieldValueStr.Append(this.diagnosisDescription);
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                fieldValueStr.Append(c);
            }
            if( this.diagnosisDateTime != null )
            {
                fieldValueStr.Append(c);
                fieldValueStr.Append(this.diagnosisDateTime.ToString(encodingChars, false));
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                fieldValueStr.Append(c);
            }
            if( this.diagnosisType != null )
            {
                fieldValueStr.Append(c);
                fieldValueStr.Append(this.diagnosisType.ToString(encodingChars, false));
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                // This branch also commits at once. Together with the field 2 branch, DG1 output
                // always carries separators through field 5's position.
                fieldValueStr.Append(c);
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            if( this.majorDiagnosticCategory != null )
            {
                fieldValueStr.Append(c);
                fieldValueStr.Append(this.majorDiagnosticCategory);
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                fieldValueStr.Append(c);
            }
            if( this.diagnosticRelatedGroup != null )
            {
                fieldValueStr.Append(c);
                fieldValueStr.Append(this.diagnosticRelatedGroup);
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                fieldValueStr.Append(c);
            }
            if( this.drgApprovalIndicator != null )
            {
                fieldValueStr.Append(c);
                fieldValueStr.Append(this.drgApprovalIndicator);
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                fieldValueStr.Append(c);
            }
            if( this.drgGrouperReviewCode != null )
            {
                fieldValueStr.Append(c);
                fieldValueStr.Append(this.drgGrouperReviewCode);
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                fieldValueStr.Append(c);
            }
            if( this.outlierType != null )
            {
                fieldValueStr.Append(c);
                fieldValueStr.Append(this.outlierType);
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                fieldValueStr.Append(c);
            }
            if( this.outlierDays != null )
            {
                fieldValueStr.Append(c);
                fieldValueStr.Append(this.outlierDays);
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                fieldValueStr.Append(c);
            }
            if( this.outlierCost != null )
            {
                fieldValueStr.Append(c);
                fieldValueStr.Append(this.outlierCost);
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                fieldValueStr.Append(c);
            }
            if( this.grouperVersionAndType != null )
            {
                fieldValueStr.Append(c);
                fieldValueStr.Append(this.grouperVersionAndType);
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                fieldValueStr.Append(c);
            }
            if( this.diagnosisPriority != null )
            {
                fieldValueStr.Append(c);
                fieldValueStr.Append(this.diagnosisPriority.ToString(encodingChars, false));
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                fieldValueStr.Append(c);
            }
            // Null and empty arrays both take the else branch, which only buffers one separator. A
            // one-item array gets no repetition character.
            if( this.diagnosingClinician != null && this.diagnosingClinician.Count() != 0 )
            {
                // The leading separator and any buffered ones are committed before the repeats.
                // The buffer is then empty, so it can hold only the joined repeats.
                fieldValueStr.Append(c);
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
                // Items are written in array order, so the order from parsing is kept.
                foreach( XCN_DataType item in this.diagnosingClinician)
                {
                    // The buffer's length shows whether an item was already written, so the
                    // repetition character goes only between items. Example: three items give X, Y
                    // and Z joined by two repetition characters.
                    if (fieldValueStr.Length != 0 ) fieldValueStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    fieldValueStr.Append(item.ToString(encodingChars, false));
                }            commonStr.Append(fieldValueStr);
                // The joined repeats were committed just above. The buffer is reset so the next
                // field starts clean.
                fieldValueStr = new StringBuilder();
            }
            else
            {
                // Buffered like other absent fields. It is written only if a later field is
                // present.
                fieldValueStr.Append(c);
            }
            // Field 16. From here on, every absent branch buffers, so nothing after field 5 is
            // written unless a later field is present.
            if( this.diagnosisClassification != null )
            {
                fieldValueStr.Append(c);
                fieldValueStr.Append(this.diagnosisClassification.ToString(encodingChars, false));
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                fieldValueStr.Append(c);
            }
            if( this.confidentialIndicator != null )
            {
                fieldValueStr.Append(c);
                fieldValueStr.Append(this.confidentialIndicator.ToString(encodingChars, false));
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                fieldValueStr.Append(c);
            }
            if( this.attestationDateTime != null )
            {
                fieldValueStr.Append(c);
                fieldValueStr.Append(this.attestationDateTime.ToString(encodingChars, false));
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                fieldValueStr.Append(c);
            }
            // Fields 19 to 24 follow the same pattern: a present value commits the pending
            // separators, and an absent one adds to them.
            if( this.diagnosisIdentifier != null )
            {
                fieldValueStr.Append(c);
                fieldValueStr.Append(this.diagnosisIdentifier.ToString(encodingChars, false));
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                fieldValueStr.Append(c);
            }
            if( this.diagnosisActionCode != null )
            {
                fieldValueStr.Append(c);
                fieldValueStr.Append(this.diagnosisActionCode.ToString(encodingChars, false));
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                fieldValueStr.Append(c);
            }
            if( this.parentDiagnosis != null )
            {
                fieldValueStr.Append(c);
                fieldValueStr.Append(this.parentDiagnosis.ToString(encodingChars, false));
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                fieldValueStr.Append(c);
            }
            if( this.drgCclValueCode != null )
            {
                fieldValueStr.Append(c);
                fieldValueStr.Append(this.drgCclValueCode.ToString(encodingChars, false));
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                fieldValueStr.Append(c);
            }
            if( this.drgGroupingUsage != null )
            {
                fieldValueStr.Append(c);
                fieldValueStr.Append(this.drgGroupingUsage.ToString(encodingChars, false));
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                fieldValueStr.Append(c);
            }
            if( this.drgDiagnosisDeterminationStatus != null )
            {
                fieldValueStr.Append(c);
                fieldValueStr.Append(this.drgDiagnosisDeterminationStatus.ToString(encodingChars, false));
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                fieldValueStr.Append(c);
            }
            // Field 25, the last one written.
            if( this.presentOnAdmissionPoaIndicator != null )
            {
                fieldValueStr.Append(c);
                fieldValueStr.Append(this.presentOnAdmissionPoaIndicator.ToString(encodingChars, false));
                commonStr.Append(fieldValueStr);
                fieldValueStr = new StringBuilder();
            }
            else
            {
                // This separator, like any still in the buffer, is never written, because the
                // method returns commonStr without the buffer.
                fieldValueStr.Append(c);
            }
            // Example: with only setIdDg1 set to 1, the result is "DG1|1" followed by five
            // separators, which the field 2 and field 5 branches commit.
            return commonStr.ToString();
        }
    }
}
