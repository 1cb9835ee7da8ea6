/*
 * Maps a PDA segment between text and nine typed HL7 fields, of which only the first, the cause
 * code list, repeats. Constructors pass the text and separators to the base class's SegmentParser.
 * Parser splits the text, assigns each non-empty field by position and gathers repetitions of the
 * first field into an array. SegmentToString writes "PDA" and the fields back in the same order
 * and joins the cause codes with the repetition character. It carries separators for empty middle
 * fields in a pending buffer and leaves empty trailing fields out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    public class PDA_Segment : Segment
    {
        /// <summary>
        /// Backing stores, in segment order. deathCauseCode is null on a fresh object and non-null,
        /// possibly empty, after Parser runs.
        /// </summary>
        CWE_DataType[] _deathCauseCode;
        PL_DataType _deathLocation;
        ID_DataType _deathCertifiedIndicator;
        DTM_DataType _deathCertificateSignedDateTime;
        XCN_DataType _deathCertifiedBy;
        ID_DataType _autopsyIndicator;
        DR_DataType _autopsyStartAndEndDateTime;
        XCN_DataType _autopsyPerformedBy;
        ID_DataType _coronerIndicator;

        #region Setters and getters
        public CWE_DataType[] deathCauseCode
        {
            get { return this._deathCauseCode; }
            set { this._deathCauseCode = value; }
        }
        public PL_DataType deathLocation
        {
            get { return this._deathLocation; }
            set { this._deathLocation = value; }
        }
        public ID_DataType deathCertifiedIndicator
        {
            get { return this._deathCertifiedIndicator; }
            set { this._deathCertifiedIndicator = value; }
        }
        public DTM_DataType deathCertificateSignedDateTime
        {
            get { return this._deathCertificateSignedDateTime; }
            set { this._deathCertificateSignedDateTime = value; }
        }
        public XCN_DataType deathCertifiedBy
        {
            get { return this._deathCertifiedBy; }
            set { this._deathCertifiedBy = value; }
        }
        public ID_DataType autopsyIndicator
        {
            get { return this._autopsyIndicator; }
            set { this._autopsyIndicator = value; }
        }
        public DR_DataType autopsyStartAndEndDateTime
        {
            get { return this._autopsyStartAndEndDateTime; }
            set { this._autopsyStartAndEndDateTime = value; }
        }
        public XCN_DataType autopsyPerformedBy
        {
            get { return this._autopsyPerformedBy; }
            set { this._autopsyPerformedBy = value; }
        }
        public ID_DataType coronerIndicator
        {
            get { return this._coronerIndicator; }
            set { this._coronerIndicator = value; }
        }
        #endregion
        
        #region Constructors
        /// <summary>
        /// Leaves every field null; SegmentToString then returns just "PDA|".
        /// </summary>
        public PDA_Segment() { }
        /// <summary>
        /// Uses '|' and the four-character encoding array shown; other delimiters need the
        /// three-argument constructor.
        /// </summary>
        public PDA_Segment(string str) : base() { base.SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' }); }
        public PDA_Segment(string str, char fieldSeperator, char[] encodingChars) : base() { base.SegmentParser(str, fieldSeperator, encodingChars); }
        #endregion


        /// <summary>
        /// Parses the PDA Segment
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Collects cause-code repetitions; it is copied to deathCauseCode after the loop, so
            // that property is replaced even when the field is absent.
            List<CWE_DataType> lst_deathCauseCode = new List<CWE_DataType>();
            string[] values = RemoveSegHeadAndSplit(str, fieldSeperator);
            // values[0] is the cause code list and values[1] to values[8] follow the property
            // order above. Empty entries are skipped and positions past 8 are ignored.
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i] != "")
                {
                    // The field text is split on the repeat separator, encodingChars[REPETITION_SEPERATOR], and each
                    // repetition becomes one CWE element.
                    if (i == 0) foreach (string rep in values[i].Split(encodingChars[REPETITION_SEPERATOR])) lst_deathCauseCode.Add((new CWE_DataType(rep, encodingChars)));
                    else if (i == 1) deathLocation = (new PL_DataType(values[i], encodingChars));
                    else if (i == 2) deathCertifiedIndicator = (new ID_DataType(values[i], encodingChars));
                    else if (i == 3) deathCertificateSignedDateTime = (new DTM_DataType(values[i], encodingChars));
                    else if (i == 4) deathCertifiedBy = (new XCN_DataType(values[i], encodingChars));
                    else if (i == 5) autopsyIndicator = (new ID_DataType(values[i], encodingChars));
                    else if (i == 6) autopsyStartAndEndDateTime = (new DR_DataType(values[i], encodingChars));
                    else if (i == 7) autopsyPerformedBy = (new XCN_DataType(values[i], encodingChars));
                    else if (i == 8) coronerIndicator = (new ID_DataType(values[i], encodingChars));
                }
            }
            this.deathCauseCode = lst_deathCauseCode.ToArray();
        }
        /// <summary>
        /// Creates the string to send based on the PDA data store in the object.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // sb holds the finished text; sb2 collects repetitions and also carries separators for
            // empty fields until a later non-empty field flushes them into sb.
            StringBuilder sb = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();
            char HL7FieldSeparator = fieldSeperator;

            // The separator written here already follows the name, so the first field is written
            // without a leading separator.
            sb.Append("PDA" + HL7FieldSeparator);

            // deathCauseCode: CWE Data Type
            if (deathCauseCode != null && deathCauseCode.Count() != 0)
            {
                // sb2 is still empty at this point, so this append adds nothing; the reset leaves
                // an empty buffer for the loop's length test on the first code.
                sb.Append(sb2);
                sb2 = new StringBuilder();
                foreach (CWE_DataType obj in this.deathCauseCode)
                {
                    // Elements are joined with encodingChars[REPETITION_SEPERATOR], which is '~' by default. Two
                    // codes A and B give "A~B".
                    if (sb2.Length != 0)
                        sb2.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb2.Append(obj.ToString(encodingChars));
                }
                // Moves the joined codes to sb and clears sb2, so nothing is pending before the
                // next field.
                sb.Append(sb2);
                sb2 = new StringBuilder();
            }

            // deathLocation: PL Data Type
            if (deathLocation != null)
            {
                // When deathCauseCode is null or empty nothing is written for it, and this
                // separator follows the name's directly: with only deathLocation set to X the
                // result is "PDA||X".
                sb2.Append(HL7FieldSeparator);
                sb2.Append(deathLocation.ToString(encodingChars));
                sb.Append(sb2);
                sb2 = new StringBuilder();
            }
            else { sb2.Append(HL7FieldSeparator); }

            // deathCertifiedIndicator: ID Data Type
            if (deathCertifiedIndicator != null)
            {
                // From here on each field either flushes pending separators plus its own and its
                // value, or only adds its separator to sb2 when null.
                sb2.Append(HL7FieldSeparator);
                sb2.Append(deathCertifiedIndicator.ToString(encodingChars));
                sb.Append(sb2);
                sb2 = new StringBuilder();
            }
            else { sb2.Append(HL7FieldSeparator); }

            // deathCertificateSignedDateTime: DTM Data Type
            if (deathCertificateSignedDateTime != null)
            {
                sb2.Append(HL7FieldSeparator);
                sb2.Append(deathCertificateSignedDateTime.ToString(encodingChars));
                sb.Append(sb2);
                sb2 = new StringBuilder();
            }
            else { sb2.Append(HL7FieldSeparator); }

            // deathCertifiedBy: XCN Data Type
            if (deathCertifiedBy != null)
            {
                sb2.Append(HL7FieldSeparator);
                sb2.Append(deathCertifiedBy.ToString(encodingChars));
                sb.Append(sb2);
                sb2 = new StringBuilder();
            }
            else { sb2.Append(HL7FieldSeparator); }

            // autopsyIndicator: ID Data Type
            if (autopsyIndicator != null)
            {
                // Same pattern: a null autopsyIndicator adds only a pending separator.
                sb2.Append(HL7FieldSeparator);
                sb2.Append(autopsyIndicator.ToString(encodingChars));
                sb.Append(sb2);
                sb2 = new StringBuilder();
            }
            else { sb2.Append(HL7FieldSeparator); }

            // autopsyStartAndEndDateTime: DR Data Type
            if (autopsyStartAndEndDateTime != null)
            {
                sb2.Append(HL7FieldSeparator);
                sb2.Append(autopsyStartAndEndDateTime.ToString(encodingChars));
                sb.Append(sb2);
                sb2 = new StringBuilder();
            }
            else { sb2.Append(HL7FieldSeparator); }

            // autopsyPerformedBy: XCN Data Type
            if (autopsyPerformedBy != null)
            {
                sb2.Append(HL7FieldSeparator);
                sb2.Append(autopsyPerformedBy.ToString(encodingChars));
                sb.Append(sb2);
                sb2 = new StringBuilder();
            }
            else { sb2.Append(HL7FieldSeparator); }

            // coronerIndicator: ID Data Type
            if (coronerIndicator != null)
            {
                // Trace with only coronerIndicator set to Y: fields 1 to 7 leave seven pending
                // separators, this field adds one more, and the result is "PDA|||||||||Y". If this
                // field is null, its separator and any before it stay in sb2 and are dropped.
                sb2.Append(HL7FieldSeparator);
                sb2.Append(coronerIndicator.ToString(encodingChars));
                sb.Append(sb2);
                sb2 = new StringBuilder();
            }
            else { sb2.Append(HL7FieldSeparator); }

            // Any separators still pending in sb2 are not part of the returned text.
            return sb.ToString();
        }
    }
}
