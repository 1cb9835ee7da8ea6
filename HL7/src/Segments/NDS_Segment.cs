/*
 * Holds the four fields of an NDS segment as typed HL7 values and converts between them and
 * delimited segment text. A constructor given text passes it, with either the default separators
 * or ones the caller supplies, to the base class's SegmentParser. Parser splits that text and
 * builds one typed value for each non-empty field, by position. SegmentToString goes the other
 * way: it writes "NDS", then each field in the same order, rendering every value with the same
 * encoding characters.
 */
using System;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    public class NDS_Segment : Segment
    {
        /// <summary>
        /// Backing stores for the four fields, in segment order; null marks a field that was absent
        /// or empty, and SegmentToString writes it as an empty slot.
        /// </summary>
        NM_DataType _notificationReferenceNumber;
        DTM_DataType _notificationDateTime;
        CWE_DataType _notificationAlertSeverity;
        CWE_DataType _notificationCode;

        #region Setters and getters
        public NM_DataType notificationReferenceNumber
        {
            get { return this._notificationReferenceNumber; }
            set { this._notificationReferenceNumber = value; }
        }
        public DTM_DataType notificationDateTime
        {
            get { return this._notificationDateTime; }
            set { this._notificationDateTime = value; }
        }
        public CWE_DataType notificationAlertSeverity
        {
            get { return this._notificationAlertSeverity; }
            set { this._notificationAlertSeverity = value; }
        }
        public CWE_DataType notificationCode
        {
            get { return this._notificationCode; }
            set { this._notificationCode = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves every field null, so SegmentToString on a fresh object returns "NDS||||".
        /// </summary>
        public NDS_Segment() { }
        /// <summary>
        /// Uses '|' as the field separator and the four-character encoding array shown; text that
        /// uses other delimiters needs the three-argument constructor.
        /// </summary>
        public NDS_Segment(string str) : base() { base.SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' }); }
        public NDS_Segment(string str, char fieldSeperator, char[] encodingChars) : base() { base.SegmentParser(str, fieldSeperator, encodingChars); }
        #endregion


        /// <summary>
        /// Parses the NDS Segment
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Position in values decides the property: 0 is the reference number, 1 the date-time,
            // 2 the severity and 3 the code. Empty entries are skipped, so that property keeps its
            // previous value, and any position past 3 is ignored.
            string[] values = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i] != "")
                {
                    if (i == 0) notificationReferenceNumber = (new NM_DataType(values[i], encodingChars));
                    else if (i == 1) notificationDateTime = (new DTM_DataType(values[i], encodingChars));
                    else if (i == 2) notificationAlertSeverity = (new CWE_DataType(values[i], encodingChars));
                    else if (i == 3) notificationCode = (new CWE_DataType(values[i], encodingChars));
                }
            }
        }
        /// <summary>
        /// Creates the string to send based on the NDS data store in the object.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();
            char HL7FieldSeparator = fieldSeperator;

            // The separator written here already follows the segment name, so the first field is
            // appended with no separator of its own; every later field writes its separator first.
            sb.Append("NDS" + HL7FieldSeparator);

            // notificationReferenceNumber: NM Data Type
            if (notificationReferenceNumber != null)
            {
                sb2.Append(notificationReferenceNumber.ToString(encodingChars));
                sb.Append(sb2);
                sb2 = new StringBuilder();
            }

            // notificationDateTime: DTM Data Type
            if (notificationDateTime != null)
            {
                // Each later field emits its separator even when it is null (see the else branch),
                // so trailing empty fields stay in the output. With only the reference number set,
                // and assuming NM renders it as "5", the result is "NDS|5|||".
                sb2.Append(HL7FieldSeparator);
                sb2.Append(notificationDateTime.ToString(encodingChars));
                sb.Append(sb2);
                sb2 = new StringBuilder();
            }
            else { sb2.Append(HL7FieldSeparator); sb.Append(sb2); sb2 = new StringBuilder(); }

            // notificationAlertSeverity: CWE Data Type
            if (notificationAlertSeverity != null)
            {
                sb2.Append(HL7FieldSeparator);
                sb2.Append(notificationAlertSeverity.ToString(encodingChars));
                sb.Append(sb2);
                sb2 = new StringBuilder();
            }
            else { sb2.Append(HL7FieldSeparator); sb.Append(sb2); sb2 = new StringBuilder(); }

            // notificationCode: CWE Data Type
            if (notificationCode != null)
            {
                sb2.Append(HL7FieldSeparator);
                sb2.Append(notificationCode.ToString(encodingChars));
                sb.Append(sb2);
                sb2 = new StringBuilder();
            }
            else { sb2.Append(HL7FieldSeparator); sb.Append(sb2); sb2 = new StringBuilder(); }

            return sb.ToString();
        }
    }
}
