/*
 * Maps a UB1 segment between its delimited text and twenty-three properties, one per field
 * position from 0 to 22. Only the set ID is built into a data type. Every other field keeps the
 * raw text of its position, and the three repeating fields are split into string arrays with no
 * further parsing of their content. Parser reads the fields in index order and skips empty ones.
 * SegmentToString writes them back in the same order, deferring the separators of null fields so
 * that trailing empty fields leave nothing behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HL7.DataTypes;
using System.Text;

namespace HL7.Segments
{
    /// <summary>
    /// UB1 segment
    /// </summary>
    public class UB1_Segment : Segment
    {
        /// <summary>
        /// Fields are listed in field-position order, index 0 to 22. Both Parser's switch and
        /// SegmentToString follow this order, so a field added or moved here must be placed at the
        /// same position in both.
        /// </summary>
        private SI_DataType _setIdUb1;
        /// <summary>
        /// Apart from _setIdUb1, each field stores its text exactly as split out, with no component
        /// parsing here. Any component or subcomponent separators inside it are kept and written
        /// back unchanged.
        /// </summary>
        private string _bloodDeductible;
        private string _bloodFurnishedPints;
        private string _bloodReplacedPints;
        private string _bloodNotReplacedPints;
        private string _coInsuranceDays;
        /// <summary>
        /// _conditionCode, _valueAmountCode and _occurrence are the repeating fields. After a parse
        /// they are never null, only empty when their field was blank or absent.
        /// </summary>
        private string[] _conditionCode;
        private string _coveredDays;
        private string _nonCoveredDays;
        private string[] _valueAmountCode;
        private string _numberOfGraceDays;
        private string _specialProgramIndicator;
        private string _psroUrApprovalIndicator;
        private string _psroUrApprovedStayFm;
        private string _psroUrApprovedStayTo;
        private string[] _occurrence;
        private string _occurrenceSpan;
        private string _occurSpanStartDate;
        private string _occurSpanEndDate;
        private string _ub82Locator2;
        private string _ub82Locator9;
        private string _ub82Locator27;
        private string _ub82Locator45;

        /// <summary>
        /// Set ID – UB1
        /// </summary>
        public SI_DataType setIdUb1
        {
            // The accessors pass values through with no check. A null value means the position is
            // absent and is written as an empty field.
            get { return this._setIdUb1; }
            set { this._setIdUb1 = value; }
        }
        /// <summary>
        /// Blood Deductible Pints
        /// </summary>
        public string bloodDeductible
        {
            get { return this._bloodDeductible; }
            set { this._bloodDeductible = value; }
        }
        /// <summary>
        /// Blood Furnished Pints
        /// </summary>
        public string bloodFurnishedPints
        {
            get { return this._bloodFurnishedPints; }
            set { this._bloodFurnishedPints = value; }
        }
        /// <summary>
        /// Blood Replaced Pints
        /// </summary>
        public string bloodReplacedPints
        {
            get { return this._bloodReplacedPints; }
            set { this._bloodReplacedPints = value; }
        }
        /// <summary>
        /// Blood Not Replaced Pints
        /// </summary>
        public string bloodNotReplacedPints
        {
            get { return this._bloodNotReplacedPints; }
            set { this._bloodNotReplacedPints = value; }
        }
        /// <summary>
        /// Co-Insurance Days
        /// </summary>
        public string coInsuranceDays
        {
            get { return this._coInsuranceDays; }
            set { this._coInsuranceDays = value; }
        }
        /// <summary>
        /// Condition Code
        /// </summary>
        public string[] conditionCode
        {
            get { return this._conditionCode; }
            set { this._conditionCode = value; }
        }
        /// <summary>
        /// Covered Days
        /// </summary>
        public string coveredDays
        {
            get { return this._coveredDays; }
            set { this._coveredDays = value; }
        }
        /// <summary>
        /// Non Covered Days
        /// </summary>
        public string nonCoveredDays
        {
            get { return this._nonCoveredDays; }
            set { this._nonCoveredDays = value; }
        }
        /// <summary>
        /// Value Amount Code
        /// </summary>
        public string[] valueAmountCode
        {
            get { return this._valueAmountCode; }
            set { this._valueAmountCode = value; }
        }
        /// <summary>
        /// Number Of Grace Days
        /// </summary>
        public string numberOfGraceDays
        {
            get { return this._numberOfGraceDays; }
            set { this._numberOfGraceDays = value; }
        }
        /// <summary>
        /// Special Program Indicator
        /// </summary>
        public string specialProgramIndicator
        {
            get { return this._specialProgramIndicator; }
            set { this._specialProgramIndicator = value; }
        }
        /// <summary>
        /// PSRO/UR Approval Indicator
        /// </summary>
        public string psroUrApprovalIndicator
        {
            get { return this._psroUrApprovalIndicator; }
            set { this._psroUrApprovalIndicator = value; }
        }
        /// <summary>
        /// PSRO/UR Approved Stay-Fm
        /// </summary>
        public string psroUrApprovedStayFm
        {
            get { return this._psroUrApprovedStayFm; }
            set { this._psroUrApprovedStayFm = value; }
        }
        /// <summary>
        /// PSRO/UR Approved Stay-To
        /// </summary>
        public string psroUrApprovedStayTo
        {
            get { return this._psroUrApprovedStayTo; }
            set { this._psroUrApprovedStayTo = value; }
        }
        /// <summary>
        /// Occurrence
        /// </summary>
        public string[] occurrence
        {
            get { return this._occurrence; }
            set { this._occurrence = value; }
        }
        /// <summary>
        /// Occurrence Span
        /// </summary>
        public string occurrenceSpan
        {
            get { return this._occurrenceSpan; }
            set { this._occurrenceSpan = value; }
        }
        /// <summary>
        /// Occur Span Start Date
        /// </summary>
        public string occurSpanStartDate
        {
            get { return this._occurSpanStartDate; }
            set { this._occurSpanStartDate = value; }
        }
        /// <summary>
        /// Occur Span End Date
        /// </summary>
        public string occurSpanEndDate
        {
            get { return this._occurSpanEndDate; }
            set { this._occurSpanEndDate = value; }
        }
        /// <summary>
        /// UB-82 Locator 2
        /// </summary>
        public string ub82Locator2
        {
            get { return this._ub82Locator2; }
            set { this._ub82Locator2 = value; }
        }
        /// <summary>
        /// UB-82 Locator 9
        /// </summary>
        public string ub82Locator9
        {
            get { return this._ub82Locator9; }
            set { this._ub82Locator9 = value; }
        }
        /// <summary>
        /// UB-82 Locator 27
        /// </summary>
        public string ub82Locator27
        {
            get { return this._ub82Locator27; }
            set { this._ub82Locator27 = value; }
        }
        /// <summary>
        /// UB-82 Locator 45
        /// </summary>
        public string ub82Locator45
        {
            get { return this._ub82Locator45; }
            set { this._ub82Locator45 = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public UB1_Segment() { }

        /// <summary>
        /// Constructor
        /// to create segment from string
        /// </summary>
        /// <param name="str">String to parser</param>
        public UB1_Segment(string str)
        {
            // Uses '|' as the field separator and the listed characters as encoding characters in
            // that order. The repetition separator is picked from this array by the
            // REPETITION_SEPERATOR index, so the order of the characters matters.
            SegmentParser(str, '|', new[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Constructor
        /// to create segment from string
        /// </summary>
        /// <param name="str">String to parser</param>
        /// <param name="fieldSeperator">Delimiter for field</param>
        /// <param name="encodingChars">Encoding characters</param>
        public UB1_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            // Caller-chosen delimiters are passed on unchanged. encodingChars must reach the
            // REPETITION_SEPERATOR index, because Parser and SegmentToString index into it
            // whenever a repeating field has content.
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Parser string to class properties
        /// </summary>
        /// <param name="str">String to parser</param>
        /// <param name="fieldSeperator">Delimiter for field</param>
        /// <param name="encodingChars">Encoding characters</param>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // These lists gather the repeating fields while scanning. Each field's text is split
            // on the repetition separator, so every repetition becomes its own entry.
            List<string> conditionCode_list = new List<string>();
            List<string> valueAmountCode_list = new List<string>();
            List<string> occurrence_list = new List<string>();

            // The switch treats index 0 as the set ID, so the split fields start after the segment
            // name rather than with it.
            string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < fields.Length; i++)
            {
                // Empty fields are skipped, so their properties keep their earlier value (null on
                // a fresh instance). For example, fields "1", "", "2" set setIdUb1 and
                // bloodFurnishedPints but leave bloodDeductible untouched.
                if (fields[i] != "")
                {
                    switch (i)
                    {
                        case 0:
                            setIdUb1 = new SI_DataType(fields[i], encodingChars, false);
                            break;
                        case 1:
                            // The field is stored as raw text. A value such as "3^x" keeps its
                            // inner separator, because no data type is built for this position.
                            bloodDeductible = fields[i];
                            break;
                        case 2:
                            bloodFurnishedPints = fields[i];
                            break;
                        case 3:
                            bloodReplacedPints = fields[i];
                            break;
                        case 4:
                            bloodNotReplacedPints = fields[i];
                            break;
                        case 5:
                            coInsuranceDays = fields[i];
                            break;
                        // String.Split keeps empty pieces, so text that ends with the repetition
                        // separator adds an empty final entry to the list. Text with no separator
                        // becomes a single entry.
                        case 6:
                            // Each repetition, split on the repetition separator, goes in as
                            // its own element.
                            foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) conditionCode_list.Add(rep);
                            break;
                        case 7:
                            coveredDays = fields[i];
                            break;
                        case 8:
                            nonCoveredDays = fields[i];
                            break;
                        case 9:
                            foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) valueAmountCode_list.Add(rep);
                            break;
                        case 10:
                            numberOfGraceDays = fields[i];
                            break;
                        case 11:
                            specialProgramIndicator = fields[i];
                            break;
                        case 12:
                            psroUrApprovalIndicator = fields[i];
                            break;
                        case 13:
                            psroUrApprovedStayFm = fields[i];
                            break;
                        case 14:
                            psroUrApprovedStayTo = fields[i];
                            break;
                        case 15:
                            foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) occurrence_list.Add(rep);
                            break;
                        case 16:
                            occurrenceSpan = fields[i];
                            break;
                        case 17:
                            occurSpanStartDate = fields[i];
                            break;
                        case 18:
                            occurSpanEndDate = fields[i];
                            break;
                        case 19:
                            ub82Locator2 = fields[i];
                            break;
                        case 20:
                            ub82Locator9 = fields[i];
                            break;
                        case 21:
                            ub82Locator27 = fields[i];
                            break;
                        case 22:
                            ub82Locator45 = fields[i];
                            break;

                        // Positions past 22 are ignored, so extra fields in the text are dropped
                        // and are not written back by SegmentToString.
                        default:
                            break;
                    }
                }
            }

            // The arrays are assigned after the loop even when nothing was found. The three
            // repeating properties therefore end as empty arrays, not null, and any arrays set
            // before the parse are replaced.
            conditionCode = conditionCode_list.ToArray();
            valueAmountCode = valueAmountCode_list.ToArray();
            occurrence = occurrence_list.ToArray();
        }

        /// <summary>
        /// Convert segment class to string
        /// </summary>
        /// <param name="fieldSeperator">Delimiter for field</param>
        /// <param name="encodingChars">Encoding characters</param>
        /// <returns>String converted from object</returns>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // field buffers pending separators. A null or empty property only appends a field
            // separator to it, and the next property with a value flushes the buffer plus its own
            // separator into result. Example with '|' where only setIdUb1 "1" and coveredDays "5"
            // are set: positions 1 to 6 leave six pending separators, and coveredDays adds the
            // seventh, giving "UB1|1|||||||5".
            StringBuilder result = new StringBuilder();
            StringBuilder field = new StringBuilder();

            char curDelimit = fieldSeperator;
            result.Append("UB1" + curDelimit);

            // The set ID follows the separator already written after "UB1", so it takes no leading
            // separator. A null set ID adds nothing pending, since there is no else branch.
            if (setIdUb1 != null)
            {
                field.Append(setIdUb1.ToString(encodingChars, false));
                result.Append(field);
                field = new StringBuilder();
            }
            // An empty string is not null, so it still flushes the buffer and writes a separator
            // with nothing after it. Parser never stores an empty string here, but a caller can.
            if (bloodDeductible != null)
            {
                field.Append(curDelimit);
                field.Append(bloodDeductible);
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            if (bloodFurnishedPints != null)
            {
                field.Append(curDelimit);
                field.Append(bloodFurnishedPints);
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            if (bloodReplacedPints != null)
            {
                field.Append(curDelimit);
                field.Append(bloodReplacedPints);
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            if (bloodNotReplacedPints != null)
            {
                field.Append(curDelimit);
                field.Append(bloodNotReplacedPints);
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            if (coInsuranceDays != null)
            {
                field.Append(curDelimit);
                field.Append(coInsuranceDays);
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            if (conditionCode != null && conditionCode.Count() > 0)
            {
                // The pending separators and this field's own separator are moved to result before
                // the loop, and field is reset. The Length check then counts only repetitions, and
                // the first element gets no repetition separator from leftover field separators.
                field.Append(curDelimit);
                result.Append(field);
                field = new StringBuilder();
                foreach (string tempdata in conditionCode)
                {
                    // encodingChars[REPETITION_SEPERATOR] is the repetition separator. It goes only between elements,
                    // so one element gives no separator and two give "a~b" with the defaults.
                    if (field.Length != 0) field.Append(encodingChars[REPETITION_SEPERATOR]);
                    // Elements are appended verbatim with no escaping. To parse back into the same
                    // values, an element must not contain the field separator or the repetition
                    // separator.
                    field.Append(tempdata);
                }
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            if (coveredDays != null)
            {
                field.Append(curDelimit);
                field.Append(coveredDays);
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            if (nonCoveredDays != null)
            {
                field.Append(curDelimit);
                field.Append(nonCoveredDays);
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            // Same null-or-empty test as conditionCode. An empty valueAmountCode array only adds a
            // pending separator for position 9.
            if (valueAmountCode != null && valueAmountCode.Count() > 0)
            {
                field.Append(curDelimit);
                result.Append(field);
                field = new StringBuilder();
                foreach (string tempdata in valueAmountCode)
                {
                    if (field.Length != 0) field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(tempdata);
                }
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            if (numberOfGraceDays != null)
            {
                field.Append(curDelimit);
                field.Append(numberOfGraceDays);
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            if (specialProgramIndicator != null)
            {
                field.Append(curDelimit);
                field.Append(specialProgramIndicator);
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            if (psroUrApprovalIndicator != null)
            {
                field.Append(curDelimit);
                field.Append(psroUrApprovalIndicator);
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            if (psroUrApprovedStayFm != null)
            {
                field.Append(curDelimit);
                field.Append(psroUrApprovedStayFm);
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            if (psroUrApprovedStayTo != null)
            {
                field.Append(curDelimit);
                field.Append(psroUrApprovedStayTo);
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            // occurrence sits at position 15, between psroUrApprovedStayTo and occurrenceSpan,
            // matching case 15 in Parser.
            if (occurrence != null && occurrence.Count() > 0)
            {
                field.Append(curDelimit);
                result.Append(field);
                field = new StringBuilder();
                foreach (string tempdata in occurrence)
                {
                    if (field.Length != 0) field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(tempdata);
                }
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            if (occurrenceSpan != null)
            {
                field.Append(curDelimit);
                field.Append(occurrenceSpan);
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            if (occurSpanStartDate != null)
            {
                field.Append(curDelimit);
                field.Append(occurSpanStartDate);
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            if (occurSpanEndDate != null)
            {
                field.Append(curDelimit);
                field.Append(occurSpanEndDate);
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            // The four locator fields, positions 19 to 22, are written last. When they are null,
            // their separators stay pending and are later discarded.
            if (ub82Locator2 != null)
            {
                field.Append(curDelimit);
                field.Append(ub82Locator2);
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            if (ub82Locator9 != null)
            {
                field.Append(curDelimit);
                field.Append(ub82Locator9);
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            if (ub82Locator27 != null)
            {
                field.Append(curDelimit);
                field.Append(ub82Locator27);
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            if (ub82Locator45 != null)
            {
                field.Append(curDelimit);
                field.Append(ub82Locator45);
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            // Separators still pending in field are never appended, so trailing null or empty
            // properties leave no separators at the end. For example, with only setIdUb1 "1" set
            // the result is "UB1|1", and with nothing set it is "UB1|".
            return result.ToString();
        }
    }
}
