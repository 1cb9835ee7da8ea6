/*
 * Maps a TQ1 segment between its delimited text and fourteen typed properties, one per field
 * position. The string constructors hand the text and delimiters to the base SegmentParser. Parser
 * takes the fields from RemoveSegHeadAndSplit and builds each non-empty one into its data type by
 * position. It splits four repeating fields on the repetition separator into arrays.
 * SegmentToString goes the other way: it writes "TQ1" and then each property in the same position
 * order. It holds back the separators of null fields until a later field has a value, so trailing
 * empty fields leave no separators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HL7.DataTypes;
using System.Text;

namespace HL7.Segments
{
    /// <summary>
    /// TQ1 segment
    /// </summary>
    public class TQ1_Segment : Segment
    {
        /// <summary>
        /// Fields are in field-position order, from _setIdTq1 at index 0 to _totalOccurrences at
        /// index 13. Parser's switch assigns by that index and SegmentToString writes in the same
        /// order, so moving a field in one place without the other shifts every later position.
        /// </summary>
        private SI_DataType _setIdTq1;
        private CQ_DataType _quantity;
        /// <summary>
        /// The four array fields are the repeating ones. After a parse each is a non-null array,
        /// empty when its field was blank or absent. SegmentToString writes an empty array the same
        /// way as null.
        /// </summary>
        private RPT_DataType[] _repeatPattern;
        private TM_DataType[] _explicitTime;
        private CQ_DataType[] _relativeTimeAndUnits;
        private CQ_DataType _serviceDuration;
        private DTM_DataType _startDateTime;
        private DTM_DataType _endDateTime;
        private CWE_DataType[] _priority;
        private TX_DataType _conditionText;
        private TX_DataType _textInstruction;
        private ID_DataType _conjunction;
        private CQ_DataType _occurrenceDuration;
        private NM_DataType _totalOccurrences;

        /// <summary>
        /// Set ID- TQ1
        /// </summary>
        public SI_DataType setIdTq1
        {
            // The accessors pass values through with no check. A null value means the field is
            // absent and is written as an empty position.
            get { return this._setIdTq1; }
            set { this._setIdTq1 = value; }
        }
        /// <summary>
        /// Quantity
        /// </summary>
        public CQ_DataType quantity
        {
            get { return this._quantity; }
            set { this._quantity = value; }
        }
        /// <summary>
        /// Repeat Pattern
        /// </summary>
        public RPT_DataType[] repeatPattern
        {
            get { return this._repeatPattern; }
            set { this._repeatPattern = value; }
        }
        /// <summary>
        /// Explicit Time
        /// </summary>
        public TM_DataType[] explicitTime
        {
            get { return this._explicitTime; }
            set { this._explicitTime = value; }
        }
        /// <summary>
        /// Relative Time And Units
        /// </summary>
        public CQ_DataType[] relativeTimeAndUnits
        {
            get { return this._relativeTimeAndUnits; }
            set { this._relativeTimeAndUnits = value; }
        }
        /// <summary>
        /// Service Duration
        /// </summary>
        public CQ_DataType serviceDuration
        {
            get { return this._serviceDuration; }
            set { this._serviceDuration = value; }
        }
        /// <summary>
        /// Start Date/Time
        /// </summary>
        public DTM_DataType startDateTime
        {
            get { return this._startDateTime; }
            set { this._startDateTime = value; }
        }
        /// <summary>
        /// End Date/Time
        /// </summary>
        public DTM_DataType endDateTime
        {
            get { return this._endDateTime; }
            set { this._endDateTime = value; }
        }
        /// <summary>
        /// Priority
        /// </summary>
        public CWE_DataType[] priority
        {
            get { return this._priority; }
            set { this._priority = value; }
        }
        /// <summary>
        /// Condition Text
        /// </summary>
        public TX_DataType conditionText
        {
            get { return this._conditionText; }
            set { this._conditionText = value; }
        }
        /// <summary>
        /// Text Instruction
        /// </summary>
        public TX_DataType textInstruction
        {
            get { return this._textInstruction; }
            set { this._textInstruction = value; }
        }
        /// <summary>
        /// Conjunction
        /// </summary>
        public ID_DataType conjunction
        {
            get { return this._conjunction; }
            set { this._conjunction = value; }
        }
        /// <summary>
        /// Occurrence Duration
        /// </summary>
        public CQ_DataType occurrenceDuration
        {
            get { return this._occurrenceDuration; }
            set { this._occurrenceDuration = value; }
        }
        /// <summary>
        /// Total Occurrences
        /// </summary>
        public NM_DataType totalOccurrences
        {
            get { return this._totalOccurrences; }
            set { this._totalOccurrences = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public TQ1_Segment() { }

        /// <summary>
        /// Constructor
        /// to create segment from string
        /// </summary>
        /// <param name="str">String to parser</param>
        public TQ1_Segment(string str)
        {
            // Uses '|' as the field separator and the listed characters as encoding characters in
            // that order. Parser and SegmentToString pick the repetition separator out of this
            // array by the REPETITION_SEPERATOR index, so the order of the characters matters.
            SegmentParser(str, '|', new[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Constructor
        /// to create segment from string
        /// </summary>
        /// <param name="str">String to parser</param>
        /// <param name="fieldSeperator">Delimiter for field</param>
        /// <param name="encodingChars">Encoding characters</param>
        public TQ1_Segment(string str, char fieldSeperator, char[] encodingChars)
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
            // These lists collect the repeating fields. Each field is split on the repetition
            // separator, and each repetition becomes one element.
            List<RPT_DataType> repeatPattern_list = new List<RPT_DataType>();
            List<TM_DataType> explicitTime_list = new List<TM_DataType>();
            List<CQ_DataType> relativeTimeAndUnits_list = new List<CQ_DataType>();
            List<CWE_DataType> priority_list = new List<CWE_DataType>();

            // The switch maps index 0 to setIdTq1, so the split fields start after the segment
            // name. For example, fields "1", "", "X" give setIdTq1 from "1", skip quantity, and
            // send "X" to repeatPattern.
            string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < fields.Length; i++)
            {
                // Empty fields are skipped entirely. Their scalar properties keep whatever value
                // they held before the parse (null on a fresh instance) and are not set to an
                // empty object.
                if (fields[i] != "")
                {
                    switch (i)
                    {
                        case 0:
                            setIdTq1 = new SI_DataType(fields[i], encodingChars, false);
                            break;
                        case 1:
                            quantity = new CQ_DataType(fields[i], encodingChars, false);
                            break;
                        case 2:
                            // Each repetition, split on the repetition separator, goes to its own
                            // RPT_DataType.
                            foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) repeatPattern_list.Add(new RPT_DataType(rep, encodingChars, false));
                            break;
                        case 3:
                            foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) explicitTime_list.Add(new TM_DataType(rep, encodingChars, false));
                            break;
                        case 4:
                            foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) relativeTimeAndUnits_list.Add(new CQ_DataType(rep, encodingChars, false));
                            break;
                        case 5:
                            serviceDuration = new CQ_DataType(fields[i], encodingChars, false);
                            break;
                        case 6:
                            startDateTime = new DTM_DataType(fields[i], encodingChars, false);
                            break;
                        case 7:
                            endDateTime = new DTM_DataType(fields[i], encodingChars, false);
                            break;
                        case 8:
                            foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) priority_list.Add(new CWE_DataType(rep, encodingChars, false));
                            break;
                        case 9:
                            conditionText = new TX_DataType(fields[i], encodingChars, false);
                            break;
                        case 10:
                            textInstruction = new TX_DataType(fields[i], encodingChars, false);
                            break;
                        case 11:
                            conjunction = new ID_DataType(fields[i], encodingChars, false);
                            break;
                        case 12:
                            occurrenceDuration = new CQ_DataType(fields[i], encodingChars, false);
                            break;
                        case 13:
                            totalOccurrences = new NM_DataType(fields[i], encodingChars, false);
                            break;

                        // Positions past 13 are ignored, so extra fields in the text are dropped
                        // and are not written back by SegmentToString.
                        default:
                            break;
                    }
                }
            }

            // The arrays are assigned after the loop even when no repetition was found. Repeating
            // properties therefore end as empty arrays, not null, and any arrays set before the
            // parse are replaced.
            repeatPattern = repeatPattern_list.ToArray();
            explicitTime = explicitTime_list.ToArray();
            relativeTimeAndUnits = relativeTimeAndUnits_list.ToArray();
            priority = priority_list.ToArray();
        }

        /// <summary>
        /// Convert segment class to string
        /// </summary>
        /// <param name="fieldSeperator">Delimiter for field</param>
        /// <param name="encodingChars">Encoding characters</param>
        /// <returns>String converted from object</returns>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // field is a buffer of pending separators. A null or empty property only appends a
            // field separator to it, and the next property with a value flushes the buffer plus
            // its own separator into result. Example with '|' where only setIdTq1 "1" and
            // startDateTime "X" are set: positions 1 to 5 leave five pending separators, and
            // startDateTime adds the sixth, giving "TQ1|1||||||X".
            StringBuilder result = new StringBuilder();
            StringBuilder field = new StringBuilder();

            char curDelimit = fieldSeperator;
            result.Append("TQ1" + curDelimit);

            // The set ID follows the separator already written after "TQ1", so it takes no leading
            // separator. A null set ID leaves nothing pending and has no else branch.
            if (setIdTq1 != null)
            {
                field.Append(setIdTq1.ToString(encodingChars, false));
                result.Append(field);
                field = new StringBuilder();
            }
            if (quantity != null)
            {
                field.Append(curDelimit);
                field.Append(quantity.ToString(encodingChars, false));
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            if (repeatPattern != null && repeatPattern.Count() > 0)
            {
                // The pending separators and this field's own separator go to result before the
                // loop, and field is emptied. The Length check below then sees only repetitions.
                // Without this flush, the leftover separators would make the first element get a
                // repetition separator too.
                field.Append(curDelimit);
                result.Append(field);
                field = new StringBuilder();
                foreach (RPT_DataType tempdata in repeatPattern)
                {
                    // encodingChars[REPETITION_SEPERATOR] is the repetition separator. It is placed only between
                    // elements, never before the first one.
                    if (field.Length != 0) field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(tempdata.ToString(encodingChars, false));
                }
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            if (explicitTime != null && explicitTime.Count() > 0)
            {
                field.Append(curDelimit);
                result.Append(field);
                field = new StringBuilder();
                foreach (TM_DataType tempdata in explicitTime)
                {
                    if (field.Length != 0) field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(tempdata.ToString(encodingChars, false));
                }
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            if (relativeTimeAndUnits != null && relativeTimeAndUnits.Count() > 0)
            {
                field.Append(curDelimit);
                result.Append(field);
                field = new StringBuilder();
                foreach (CQ_DataType tempdata in relativeTimeAndUnits)
                {
                    if (field.Length != 0) field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(tempdata.ToString(encodingChars, false));
                }
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            if (serviceDuration != null)
            {
                field.Append(curDelimit);
                field.Append(serviceDuration.ToString(encodingChars, false));
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            if (startDateTime != null)
            {
                field.Append(curDelimit);
                field.Append(startDateTime.ToString(encodingChars, false));
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            if (endDateTime != null)
            {
                field.Append(curDelimit);
                field.Append(endDateTime.ToString(encodingChars, false));
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            // priority is written between endDateTime and conditionText, matching case 8 in
            // Parser. Like the other arrays, an empty array only adds a pending separator.
            if (priority != null && priority.Count() > 0)
            {
                field.Append(curDelimit);
                result.Append(field);
                field = new StringBuilder();
                foreach (CWE_DataType tempdata in priority)
                {
                    if (field.Length != 0) field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(tempdata.ToString(encodingChars, false));
                }
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            if (conditionText != null)
            {
                field.Append(curDelimit);
                field.Append(conditionText.ToString(encodingChars, false));
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            if (textInstruction != null)
            {
                field.Append(curDelimit);
                field.Append(textInstruction.ToString(encodingChars, false));
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            if (conjunction != null)
            {
                field.Append(curDelimit);
                field.Append(conjunction.ToString(encodingChars, false));
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            if (occurrenceDuration != null)
            {
                field.Append(curDelimit);
                field.Append(occurrenceDuration.ToString(encodingChars, false));
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            if (totalOccurrences != null)
            {
                field.Append(curDelimit);
                field.Append(totalOccurrences.ToString(encodingChars, false));
                result.Append(field);
                field = new StringBuilder();
            }
            else { field.Append(curDelimit); }
            // Separators still pending in field are never appended, so trailing null or empty
            // properties leave no separators at the end. For example, with only setIdTq1 "1" set
            // the result is "TQ1|1", and with nothing set it is "TQ1|".
            return result.ToString();
        }
    }
}
