/*
 * Reads and writes the three fields of a CTI segment as typed values. Parser maps the split fields
 * by position and leaves empty ones null; SegmentToString writes the fields back, emitting
 * separators for missing middle fields and dropping trailing empty ones.
 */
using System.Text;
using System.Linq;
using System.Xml.Serialization;

using HL7.EnumeratedTypes;
using HL7.DataTypes;

namespace HL7.Segments
{
    /// <summary>
    /// Any property left null is treated as an empty field when writing.
    /// </summary>
    public class CTI_Segment : Segment
    {
        /// <summary>
        /// Sponsor Study ID
        /// </summary>
        private EI_DataType _SponsorStudyId;

        public EI_DataType sponsorStudyId
        {
            get { return _SponsorStudyId; }
            set { _SponsorStudyId = value; }
        }

        /// <summary>
        /// Study Phase Identifier
        /// </summary>
        private CWE_DataType _StudyPhaseIdentifier;

        public CWE_DataType studyPhaseIdentifier
        {
            get { return _StudyPhaseIdentifier; }
            set { _StudyPhaseIdentifier = value; }
        }

        /// <summary>
        /// Study Scheduled Time Point
        /// </summary>
        private CWE_DataType _StudyScheduledTimePoint;

        public CWE_DataType studyScheduledTimePoint
        {
            get { return _StudyScheduledTimePoint; }
            set { _StudyScheduledTimePoint = value; }
        }

        public CTI_Segment()
        {

        }

        public CTI_Segment(string str)
        {
            // Uses '|' as field separator and ^ ~ \ & as encoding characters when none are given.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        public CTI_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // f[0] is the first field after the segment name.
            string[] f = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < f.Length; i++)
            {
                // Empty fields are skipped, so their properties stay null; fields beyond the third
                // are ignored.
                if (f[i] != "")
                {
                    if (i == 0) this.sponsorStudyId = new EI_DataType(f[i], encodingChars);
                    else if (i == 1) this.studyPhaseIdentifier = new CWE_DataType(f[i], encodingChars);
                    else if (i == 2) this.studyScheduledTimePoint = new CWE_DataType(f[i], encodingChars);
                }
            }
        }

        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sgtStr = new StringBuilder();
            StringBuilder strBdr = new StringBuilder();
            char _Fs = fieldSeperator;
            // The name and first separator are always written, so an all-empty segment is "CTI|".
            sgtStr.Append("CTI" + _Fs);

            // Sponsor Study ID
            if (sponsorStudyId != null)
            {
                strBdr.Append(sponsorStudyId.ToString(encodingChars));
                sgtStr.Append(strBdr);
                strBdr = new StringBuilder();
            }
            else
            {
                // With no first value, nothing is written; the next field supplies its own
                // separator.
                sgtStr.Append(strBdr);
                strBdr = new StringBuilder();
            }

            // Study Phase Identifier
            if (studyPhaseIdentifier != null)
            {
                strBdr.Append(_Fs);
                strBdr.Append(studyPhaseIdentifier.ToString(encodingChars));
                sgtStr.Append(strBdr);
                strBdr = new StringBuilder();
            }
            else
            {
                // A missing field's separator is only held in strBdr and written once a later
                // field has a value. Example: "A", null, "T" gives "CTI|A||T", while "A", null,
                // null gives "CTI|A".
                strBdr.Append(_Fs);
            }

            // Study Scheduled Time Point
            if (studyScheduledTimePoint != null)
            {
                strBdr.Append(_Fs);
                strBdr.Append(studyScheduledTimePoint.ToString(encodingChars));
                sgtStr.Append(strBdr);
                strBdr = new StringBuilder();
            }
            else
            {
                strBdr.Append(_Fs);
            }

            // Separators still held in strBdr are dropped, so the text never ends with empty
            // fields.
            return sgtStr.ToString();
        }
    }
}
