/*
 * Represents an MFA segment as six fields and converts between segment text and those fields. The
 * string constructors forward the text and delimiters to the base class's SegmentParser, using '|'
 * and '^', '~', '\\', '&' by default. The Parser override assigns split positions 0 to 5 to the
 * properties in declaration order. SegmentToString writes them back in that order after "MFA" and
 * the separator. The two final fields repeat: one keeps each repetition as a raw string, and the
 * other wraps each in an ID_DataType.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    public class MFA_Segment : Segment
    {
        private ID_DataType _recordLevelEventCode;
        private ST_DataType _mfnControlId;
        private DTM_DataType _eventCompletionDateTime;
        private CWE_DataType _mfnRecordLevelErrorReturn;
        /// <summary>
        /// Unlike the other fields, these repetitions are stored as plain strings with no data type
        /// parsing and are printed back as stored.
        /// </summary>
        private string[] _primaryKeyValueMfa;
        private ID_DataType[] _primaryKeyValueTypeMfa;


        public ID_DataType recordLevelEventCode
        {
            get
            {
                return _recordLevelEventCode;
            }
            set
            {
                _recordLevelEventCode = value;
            }
        }

        public ST_DataType mfnControlId
        {
            get
            {
                return _mfnControlId;
            }
            set
            {
                _mfnControlId = value;
            }
        }

        public DTM_DataType eventCompletionDateTime
        {
            get
            {
                return _eventCompletionDateTime;
            }
            set
            {
                _eventCompletionDateTime = value;
            }
        }

        public CWE_DataType mfnRecordLevelErrorReturn
        {
            get
            {
                return _mfnRecordLevelErrorReturn;
            }
            set
            {
                _mfnRecordLevelErrorReturn = value;
            }
        }

        public string[] primaryKeyValueMfa
        {
            get
            {
                return _primaryKeyValueMfa;
            }
            set
            {
                _primaryKeyValueMfa = value;
            }
        }

        public ID_DataType[] primaryKeyValueTypeMfa
        {
            get
            {
                return _primaryKeyValueTypeMfa;
            }
            set
            {
                _primaryKeyValueTypeMfa = value;
            }
        }


        /// <summary>
        /// Leaves all properties null. SegmentToString treats a null array the same as an empty
        /// one.
        /// </summary>
        public MFA_Segment()
        {
        }

        public MFA_Segment(string str)
        {
            this.SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        public MFA_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Blank positions are skipped and positions beyond 5 are ignored. Both array properties
        /// are reassigned after the loop, so after parsing they are never null, only possibly
        /// empty.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            List<string> _primaryKeyValueMfaList = new List<string>();
            List<ID_DataType> _primaryKeyValueTypeMfaList = new List<ID_DataType>();
            string[] arrData = this.RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < arrData.Length; i++)
            {
                if (arrData[i] != "")
                {
                    // Position 4 is split into raw strings. Empty pieces are kept as empty
                    // strings, such as the middle of "A~~B" when '~' is the repetition character.
                    if (i == 0)
                        this.recordLevelEventCode = new ID_DataType(arrData[i], encodingChars, false);
                    else if (i == 1)
                        this.mfnControlId = new ST_DataType(arrData[i], encodingChars, false);
                    else if (i == 2)
                        this.eventCompletionDateTime = new DTM_DataType(arrData[i], encodingChars, false);
                    else if (i == 3)
                        this.mfnRecordLevelErrorReturn = new CWE_DataType(arrData[i], encodingChars, false);
                    else if (i == 4)
                        _primaryKeyValueMfaList.AddRange(arrData[i].Split(encodingChars[REPETITION_SEPERATOR]));
                    else if (i == 5)
                        foreach (string rep in arrData[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            _primaryKeyValueTypeMfaList.Add(new ID_DataType(rep, encodingChars, false));
                }
            }

            this.primaryKeyValueMfa = _primaryKeyValueMfaList.ToArray();
            this.primaryKeyValueTypeMfa = _primaryKeyValueTypeMfaList.ToArray();
        }

        /// <summary>
        /// sb collects separators for absent fields until a later field commits them to sbResult,
        /// which is the only buffer returned.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sbResult = new StringBuilder();
            StringBuilder sb = new StringBuilder();

            char f = fieldSeperator;

            sbResult.Append("MFA" + f);

            if (this.recordLevelEventCode != null)
            {
                sb.Append(this.recordLevelEventCode.ToString(encodingChars, false));
                sbResult.Append(sb);
                sb = new StringBuilder();
            }

            if (this.mfnControlId != null)
            {
                sb.Append(f);

                sb.Append(this.mfnControlId.ToString(encodingChars, false));
                sbResult.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // A null mfnControlId or eventCompletionDateTime leaves its separator pending. It
                // always gets committed, because every later field flushes sb whether or not it is
                // present.
                sb.Append(f);
            }

            if (this.eventCompletionDateTime != null)
            {
                sb.Append(f);

                sb.Append(this.eventCompletionDateTime.ToString(encodingChars, false));
                sbResult.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(f);
            }

            if (this.mfnRecordLevelErrorReturn != null)
            {
                sb.Append(f);

                sb.Append(this.mfnRecordLevelErrorReturn.ToString(encodingChars, false));
                sbResult.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // From this field on, every absent branch writes its separator at once, so no
                // trailing field is trimmed. With all properties null the result is "MFA||||||",
                // which is six empty field slots.
                sb.Append(f);
                sbResult.Append(sb);
                sb = new StringBuilder();
            }

            if (this.primaryKeyValueMfa != null && this.primaryKeyValueMfa.Count() != 0)
            {
                sb.Append(f);
                sbResult.Append(sb);
                sb = new StringBuilder();
                foreach (string item in this.primaryKeyValueMfa)
                {
                    // Repetitions are joined with encodingChars[REPETITION_SEPERATOR]. For example, items "A" and "B"
                    // give "A~B" with the default delimiters.
                    if (sb.Length != 0)
                        sb.Append(encodingChars[REPETITION_SEPERATOR]);//重复符
                    // Each string is appended as stored, without going through a data type's
                    // ToString.
                    sb.Append(item);
                }

                sbResult.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(f);
                sbResult.Append(sb);
                sb = new StringBuilder();
            }

            // primaryKeyValueTypeMfa is the last field and is printed the same way, with each
            // ID_DataType formatted by its own ToString.
            if (this.primaryKeyValueTypeMfa != null && this.primaryKeyValueTypeMfa.Count() != 0)
            {
                sb.Append(f);
                sbResult.Append(sb);
                sb = new StringBuilder();
                foreach (ID_DataType item in this.primaryKeyValueTypeMfa)
                {
                    if (sb.Length != 0)
                        sb.Append(encodingChars[REPETITION_SEPERATOR]);//重复符
                    sb.Append(item.ToString(encodingChars, false));
                }

                sbResult.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(f);
                sbResult.Append(sb);
                sb = new StringBuilder();
            }

            // Both branches above end by resetting sb after committing it, so no pending separator
            // is lost here.
            return sbResult.ToString();

        }

    }
}
