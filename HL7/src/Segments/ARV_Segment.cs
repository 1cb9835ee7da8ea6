/*
 * Reads and writes an ARV segment of six fields. Parser maps each position in the split field
 * array to one property, skips empty fields so their properties stay unset, and splits positions 3
 * and 4 on the repetition character into arrays; positions past 5 are ignored. SegmentToString
 * writes the fields back in that order and holds the separators of absent later fields in a
 * pending buffer, so they are written only when a following field is present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    public class ARV_Segment : Segment
    {
        /// <summary>
        /// Position 0. It is written right after the segment name with no leading separator, so
        /// nothing is written for it when it is null.
        /// </summary>
        private SI_DataType _setId;
        private CNE_DataType _accessRestrictionActionCode;
        private CWE_DataType _accessRestrictionValue;
        /// <summary>
        /// Position 3, one entry per repetition. A parse always sets it to an array, empty if the
        /// field was blank or missing.
        /// </summary>
        private CWE_DataType[] _accessRestrictionReason;
        /// <summary>
        /// Position 4, built the same way as accessRestrictionReason.
        /// </summary>
        private ST_DataType[] _specialAccessRestrictionInstructions;
        private DR_DataType _accessRestrictionDateRange;
        
        public SI_DataType setId
        {
            get { return this._setId; }
            set { this._setId = value; }
        }
        
        public CNE_DataType accessRestrictionActionCode
        {
            get { return this._accessRestrictionActionCode; }
            set { this._accessRestrictionActionCode = value; }
        }
        
        public CWE_DataType accessRestrictionValue
        {
            get { return this._accessRestrictionValue; }
            set { this._accessRestrictionValue = value; }
        }
        
        public CWE_DataType[] accessRestrictionReason
        {
            get { return this._accessRestrictionReason; }
            set { this._accessRestrictionReason = value; }
        }
        
        public ST_DataType[] specialAccessRestrictionInstructions
        {
            get { return this._specialAccessRestrictionInstructions; }
            set { this._specialAccessRestrictionInstructions = value; }
        }
        
        public DR_DataType accessRestrictionDateRange
        {
            get { return this._accessRestrictionDateRange; }
            set { this._accessRestrictionDateRange = value; }
        }
        
        /// <summary>
        /// Leaves every property null; SegmentToString treats null arrays the same as empty ones.
        /// </summary>
        public ARV_Segment()
        {
        }
        
        /// <summary>
        /// Default separators: '|' between fields, and '^', '~', '\\', '&amp;' as encoding
        /// characters. SegmentToString joins repetitions with encodingChars[REPETITION_SEPERATOR].
        /// </summary>
        public ARV_Segment(string str)
        {
            this.SegmentParser(str, '|', new char[] {
                    '^',
                    '~',
                    '\\',
                    '&'});
        }
        
        /// <summary>
        /// encodingChars must be long enough to index REPETITION_SEPERATOR whenever a repeating
        /// field is read or written, because both Parser and SegmentToString index it directly.
        /// </summary>
        public ARV_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }
        
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // The lists become arrays after the loop, so the two repeating properties are replaced
            // on every parse, even when their fields are missing.
            List<CWE_DataType> accessRestrictionReasonList = new List<CWE_DataType>();
            List<ST_DataType> specialInstructionsList = new List<ST_DataType>();
            string[] segarr = this.RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; (i < segarr.Length); i = (i + 1))
            {
                // An empty field is skipped, and the property keeps its value, which is null on a
                // new instance. A field missing at the end just makes segarr shorter.
                if (!(segarr[i] == ""))
                {
                    if ((i == 0))
                    {
                        this.setId = new SI_DataType(segarr[i], encodingChars, false);
                    }
                    else
                    {
                        if ((i == 1))
                        {
                            this.accessRestrictionActionCode = new CNE_DataType(segarr[i], encodingChars, false);
                        }
                        else
                        {
                            if ((i == 2))
                            {
                                this.accessRestrictionValue = new CWE_DataType(segarr[i], encodingChars, false);
                            }
                            else
                            {
                                if ((i == 3))
                                {
                                    // Each repeating field adds one entry per repetition,
                                    // split on the repetition character.
                                    foreach (string rep in segarr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                                    {
                                        // Split keeps empty pieces, so a field A~~B with '~' as
                                        // the repetition character gives three entries, the middle
                                        // one built from an empty string.
                                        accessRestrictionReasonList.Add(new CWE_DataType(rep, encodingChars, false));
                                    }
                                }
                                else
                                {
                                    if ((i == 4))
                                    {
                                        foreach (string rep in segarr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                                        {
                                            specialInstructionsList.Add(new ST_DataType(rep, encodingChars, false));
                                        }
                                    }
                                    else
                                    {
                                        if ((i == 5))
                                        {
                                            this.accessRestrictionDateRange = new DR_DataType(segarr[i], encodingChars, false);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            this.accessRestrictionReason = accessRestrictionReasonList.ToArray();
            this.specialAccessRestrictionInstructions = specialInstructionsList.ToArray();
        }
        
        /// <summary>
        /// Fields 1 and 2 write their separator even when null, so the output always has ARV, a
        /// separator, setId and two more separators. From field 3 on, a missing field only adds to
        /// pending, which the next present field writes out and which is dropped at the end.
        /// Example: with setId 1 and only a date range X, the result is ARV|1|||||X; with no date
        /// range it ends at ARV|1||.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder result = new StringBuilder();
            StringBuilder pending = new StringBuilder();
            char fc = fieldSeperator;
            result.Append(("ARV" + fc));
            if ((this.setId != null))
            {
                pending.Append(this.setId.ToString(encodingChars, false));
                result.Append(pending);
                pending = new StringBuilder();
            }
            if ((this.accessRestrictionActionCode != null))
            {
                pending.Append(fc);
                pending.Append(this.accessRestrictionActionCode.ToString(encodingChars, false));
                result.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fc);
                result.Append(pending);
                pending = new StringBuilder();
            }
            if ((this.accessRestrictionValue != null))
            {
                pending.Append(fc);
                pending.Append(this.accessRestrictionValue.ToString(encodingChars, false));
                result.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fc);
                result.Append(pending);
                pending = new StringBuilder();
            }
            if (((this.accessRestrictionReason != null) 
                        && (Enumerable.Count(this.accessRestrictionReason) != 0)))
            {
                // The field separator is written first and pending is cleared, so pending.Length
                // in the loop shows whether an entry has been written and the repetition character
                // goes only between entries.
                pending.Append(fc);
                result.Append(pending);
                pending = new StringBuilder();
                foreach (CWE_DataType tempField in this.accessRestrictionReason)
                {
                    if ((pending.Length != 0))
                    {
                        pending.Append(encodingChars[REPETITION_SEPERATOR]);
                    }
                    pending.Append(tempField.ToString(encodingChars, false));
                }
                result.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                // Kept in pending rather than result: it is written only if a later field is
                // present.
                pending.Append(fc);
            }
            if (((this.specialAccessRestrictionInstructions != null) 
                        && (Enumerable.Count(this.specialAccessRestrictionInstructions) != 0)))
            {
                pending.Append(fc);
                result.Append(pending);
                pending = new StringBuilder();
                foreach (ST_DataType tempField in this.specialAccessRestrictionInstructions)
                {
                    if ((pending.Length != 0))
                    {
                        pending.Append(encodingChars[REPETITION_SEPERATOR]);
                    }
                    pending.Append(tempField.ToString(encodingChars, false));
                }
                result.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                // Adds to any separator already held for a missing accessRestrictionReason, so a
                // present date range after two missing fields gets all three separators.
                pending.Append(fc);
            }
            if ((this.accessRestrictionDateRange != null))
            {
                pending.Append(fc);
                pending.Append(this.accessRestrictionDateRange.ToString(encodingChars, false));
                result.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                // This is the last field, so a separator left in pending here is discarded when
                // the method returns and the output has no trailing empty fields.
                pending.Append(fc);
            }
            return result.ToString();
        }
    }
}
