/*
 * Represents an OM3 segment as seven fields, four of which repeat, held as typed HL7 values and
 * arrays of CWE values. Text given to a constructor is passed with its separators to the base
 * class's SegmentParser. Parser splits it into fields, breaks the repeating ones on the repetition
 * character and builds one typed value per piece. SegmentToString rebuilds the text in the same
 * field order and joins repetitions with that same character. Empty fields in the middle keep
 * their place through a buffer of pending separators, while empty fields at the end are left off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    public class OM3_Segment : Segment
    {
        /// <summary>
        /// Backing stores, in segment order. The four arrays are null on a fresh object; after
        /// Parser runs they are non-null, though possibly empty.
        /// </summary>
        NM_DataType _sequenceNumberTestObservationMasterFile;
        CWE_DataType _preferredCodingSystem;
        CWE_DataType[] _validCodedAnswers;
        CWE_DataType[] _normalTextCodesForCategoricalObservations;
        CWE_DataType[] _abnormalTextCodesForCategoricalObservations;
        CWE_DataType[] _criticalTextCodesForCategoricalObservations;
        ID_DataType _valueType;

        #region Setters and getters
        public NM_DataType sequenceNumberTestObservationMasterFile
        {
            get { return this._sequenceNumberTestObservationMasterFile; }
            set { this._sequenceNumberTestObservationMasterFile = value; }
        }
        public CWE_DataType preferredCodingSystem
        {
            get { return this._preferredCodingSystem; }
            set { this._preferredCodingSystem = value; }
        }
        public CWE_DataType[] validCodedAnswers
        {
            get { return this._validCodedAnswers; }
            set { this._validCodedAnswers = value; }
        }
        public CWE_DataType[] normalTextCodesForCategoricalObservations
        {
            get { return this._normalTextCodesForCategoricalObservations; }
            set { this._normalTextCodesForCategoricalObservations = value; }
        }
        public CWE_DataType[] abnormalTextCodesForCategoricalObservations
        {
            get { return this._abnormalTextCodesForCategoricalObservations; }
            set { this._abnormalTextCodesForCategoricalObservations = value; }
        }
        public CWE_DataType[] criticalTextCodesForCategoricalObservations
        {
            get { return this._criticalTextCodesForCategoricalObservations; }
            set { this._criticalTextCodesForCategoricalObservations = value; }
        }
        public ID_DataType valueType
        {
            get { return this._valueType; }
            set { this._valueType = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves every field and array null; SegmentToString then returns just "OM3|".
        /// </summary>
        public OM3_Segment() { }
        /// <summary>
        /// Uses '|' and the four-character encoding array shown; other delimiters need the
        /// three-argument constructor.
        /// </summary>
        public OM3_Segment(string str) : base() { base.SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' }); }
        public OM3_Segment(string str, char fieldSeperator, char[] encodingChars) : base() { base.SegmentParser(str, fieldSeperator, encodingChars); }
        #endregion


        /// <summary>
        /// Parses the OM3 Segment
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // These lists gather repetitions during the loop and are copied to arrays after it, so
            // each array property is replaced even when its field is missing from the text.
            List<CWE_DataType> lst_validCodedAnswers = new List<CWE_DataType>();
            List<CWE_DataType> lst_normalTextCodesForCategoricalObservations = new List<CWE_DataType>();
            List<CWE_DataType> lst_abnormalTextCodesForCategoricalObservations = new List<CWE_DataType>();
            List<CWE_DataType> lst_criticalTextCodesForCategoricalObservations = new List<CWE_DataType>();
            string[] values = RemoveSegHeadAndSplit(str, fieldSeperator);
            // values[0] maps to the sequence number, 1 to the coding system, 2 to 5 to the four
            // repeating code lists and 6 to the value type. Empty entries are skipped and
            // positions past 6 are ignored.
            for (int i = 0; i < values.Length; i++)
            {
                // For the repeating fields, two adjacent repetition characters yield an empty
                // piece from Split, and that piece is still turned into a CWE value.
                if (values[i] != "")
                {
                    if (i == 0) sequenceNumberTestObservationMasterFile = (new NM_DataType(values[i], encodingChars));
                    else if (i == 1) preferredCodingSystem = (new CWE_DataType(values[i], encodingChars));
                    else if (i == 2) foreach (string rep in values[i].Split(encodingChars[REPETITION_SEPERATOR])) lst_validCodedAnswers.Add((new CWE_DataType(rep, encodingChars)));
                    else if (i == 3) foreach (string rep in values[i].Split(encodingChars[REPETITION_SEPERATOR])) lst_normalTextCodesForCategoricalObservations.Add((new CWE_DataType(rep, encodingChars)));
                    else if (i == 4) foreach (string rep in values[i].Split(encodingChars[REPETITION_SEPERATOR])) lst_abnormalTextCodesForCategoricalObservations.Add((new CWE_DataType(rep, encodingChars)));
                    else if (i == 5) foreach (string rep in values[i].Split(encodingChars[REPETITION_SEPERATOR])) lst_criticalTextCodesForCategoricalObservations.Add((new CWE_DataType(rep, encodingChars)));
                    else if (i == 6) valueType = (new ID_DataType(values[i], encodingChars));
                }
            }
            this.validCodedAnswers = lst_validCodedAnswers.ToArray();
            this.normalTextCodesForCategoricalObservations = lst_normalTextCodesForCategoricalObservations.ToArray();
            this.abnormalTextCodesForCategoricalObservations = lst_abnormalTextCodesForCategoricalObservations.ToArray();
            this.criticalTextCodesForCategoricalObservations = lst_criticalTextCodesForCategoricalObservations.ToArray();
        }
        /// <summary>
        /// Creates the string to send based on the OM3 data store in the object.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // sb holds the finished text. sb2 is a scratch buffer that also carries separators for
            // empty fields not yet written: an empty field only adds its separator to sb2, and the
            // next non-empty field flushes sb2 into sb along with its own separator, so gaps keep
            // their positions.
            StringBuilder sb = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();
            char HL7FieldSeparator = fieldSeperator;

            // The sequence number is the first field, so it gets no leading separator; each later
            // field writes one before itself.
            sb.Append("OM3" + HL7FieldSeparator);

            // sequenceNumberTestObservationMasterFile: NM Data Type
            if (sequenceNumberTestObservationMasterFile != null)
            {
                sb2.Append(sequenceNumberTestObservationMasterFile.ToString(encodingChars));
                sb.Append(sb2);
                sb2 = new StringBuilder();
            }

            // preferredCodingSystem: CWE Data Type
            if (preferredCodingSystem != null)
            {
                // Trace with only valueType set, rendering as NM: the coding system and the four
                // arrays leave five pending separators in sb2, valueType adds one more plus NM,
                // and the result is "OM3|||||||NM". If valueType were also null, those six
                // separators would never reach sb and the output would be "OM3|".
                sb2.Append(HL7FieldSeparator);
                sb2.Append(preferredCodingSystem.ToString(encodingChars));
                sb.Append(sb2);
                sb2 = new StringBuilder();
            }
            else { sb2.Append(HL7FieldSeparator); }

            // validCodedAnswers: CWE Data Type
            if (validCodedAnswers != null && validCodedAnswers.Count() != 0)
            {
                // A null or zero-length array counts as empty. Otherwise the pending separators
                // and this field's own separator are flushed to sb first.
                sb2.Append(HL7FieldSeparator);
                sb.Append(sb2);
                sb2 = new StringBuilder();
                // sb2 was just reset, so the length test in the loop sees an empty buffer for the
                // first repetition and places no separator before it.
                foreach (CWE_DataType obj in this.validCodedAnswers)
                {
                    // Every element after the first is preceded by encodingChars[REPETITION_SEPERATOR]. With the
                    // default characters, codes A, B and C give "A~B~C".
                    if (sb2.Length != 0)
                        sb2.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb2.Append(obj.ToString(encodingChars));
                }
                // The joined repetitions go to sb and sb2 is reset, so no separator is pending
                // after a non-empty field.
                sb.Append(sb2);
                sb2 = new StringBuilder();
            }
            else { sb2.Append(HL7FieldSeparator); }

            // normalTextCodesForCategoricalObservations: CWE Data Type
            if (normalTextCodesForCategoricalObservations != null && normalTextCodesForCategoricalObservations.Count() != 0)
            {
                // Same pattern as validCodedAnswers: flush the pending separators plus this
                // field's, then join the repetitions in a fresh buffer.
                sb2.Append(HL7FieldSeparator);
                sb.Append(sb2);
                sb2 = new StringBuilder();
                foreach (CWE_DataType obj in this.normalTextCodesForCategoricalObservations)
                {
                    if (sb2.Length != 0)
                        sb2.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb2.Append(obj.ToString(encodingChars));
                }
                sb.Append(sb2);
                sb2 = new StringBuilder();
            }
            else { sb2.Append(HL7FieldSeparator); }

            // abnormalTextCodesForCategoricalObservations: CWE Data Type
            if (abnormalTextCodesForCategoricalObservations != null && abnormalTextCodesForCategoricalObservations.Count() != 0)
            {
                // Same flush-then-join pattern as the previous repeating fields.
                sb2.Append(HL7FieldSeparator);
                sb.Append(sb2);
                sb2 = new StringBuilder();
                foreach (CWE_DataType obj in this.abnormalTextCodesForCategoricalObservations)
                {
                    if (sb2.Length != 0)
                        sb2.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb2.Append(obj.ToString(encodingChars));
                }
                sb.Append(sb2);
                sb2 = new StringBuilder();
            }
            else { sb2.Append(HL7FieldSeparator); }

            // criticalTextCodesForCategoricalObservations: CWE Data Type
            if (criticalTextCodesForCategoricalObservations != null && criticalTextCodesForCategoricalObservations.Count() != 0)
            {
                // Same flush-then-join pattern; a null or empty array here only adds a pending
                // separator.
                sb2.Append(HL7FieldSeparator);
                sb.Append(sb2);
                sb2 = new StringBuilder();
                foreach (CWE_DataType obj in this.criticalTextCodesForCategoricalObservations)
                {
                    if (sb2.Length != 0)
                        sb2.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb2.Append(obj.ToString(encodingChars));
                }
                sb.Append(sb2);
                sb2 = new StringBuilder();
            }
            else { sb2.Append(HL7FieldSeparator); }

            // valueType: ID Data Type
            if (valueType != null)
            {
                // valueType is the last field. When it is null its separator goes only into sb2,
                // which is never flushed, so trailing empty fields do not appear.
                sb2.Append(HL7FieldSeparator);
                sb2.Append(valueType.ToString(encodingChars));
                sb.Append(sb2);
                sb2 = new StringBuilder();
            }
            else { sb2.Append(HL7FieldSeparator); }

            // Any separators still pending in sb2 are not included in the returned text.
            return sb.ToString();
        }
    }
}
