/*
 * Holds the three fields of an OM5 segment and converts them between delimited text and typed
 * values. A constructor that gets text passes it, with the field separator and encoding
 * characters, to SegmentParser. Parser, an override of the base class hook, maps each split field
 * by position onto a property. SegmentToString writes the same properties back in the same order
 * after an OM5 header. The middle field repeats and is kept as an array; the other two hold single
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7;
using HL7.Segments;
using HL7.DataTypes;

namespace HL7.Segments
{
    public class OM5_Segment : Segment
    {
        private NM_DataType _sequenceNumberTestObservationMasterFile;
        /// <summary>
        /// Null until Parser runs or the setter is used; after Parser it is an array, empty when
        /// the field was blank.
        /// </summary>
        private CWE_DataType[] _testObservationsIncludedWithinAnOrderedTestBattery;
        private ST_DataType _observationIdSuffixes;

        public NM_DataType sequenceNumberTestObservationMasterFile
        {
            get { return _sequenceNumberTestObservationMasterFile; }
            set { _sequenceNumberTestObservationMasterFile = value; }
        }

        public CWE_DataType[] testObservationsIncludedWithinAnOrderedTestBattery
        {
            get { return _testObservationsIncludedWithinAnOrderedTestBattery; }
            set { _testObservationsIncludedWithinAnOrderedTestBattery = value; }
        }

        public ST_DataType observationIdSuffixes
        {
            get { return _observationIdSuffixes; }
            set { _observationIdSuffixes = value; }
        }


        /// <summary>
        /// Leaves every field null, so the segment is filled in through the setters.
        /// </summary>
        public OM5_Segment()
            : base()
        {

        }

        /// <summary>
        /// Uses a vertical bar as field separator and the encoding characters in the order ^, ~,
        /// backslash, &amp;.
        /// </summary>
        public OM5_Segment(string str)
            : base()
        {
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        public OM5_Segment(string str, char fieldSeperator, char[] encodingChars)
            : base()
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }


        /// <summary>
        /// Fields are matched by their index in the array from RemoveSegHeadAndSplit: 0 goes to the
        /// sequence number, 1 to the repeating list, 2 to the suffixes, and higher indices are
        /// ignored. Empty strings are skipped, so those properties keep the value they had before
        /// the call.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {

            List<CWE_DataType> testObservationsIncludedWithinAnOrderedTestBattery_l = new List<CWE_DataType>();
            String[] strFields = RemoveSegHeadAndSplit(str, fieldSeperator);

            for (int i = 0; i < strFields.Length; ++i)
            {
                if (strFields[i] != "")
                {
                    if (i == 0)
                    {
                        sequenceNumberTestObservationMasterFile = new NM_DataType(strFields[i], encodingChars, false);
                    }
                    if (i == 1)
                    {
                        // Each repetition, split on encodingChars[REPETITION_SEPERATOR], becomes its own list entry.
                        foreach (string rep in strFields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            testObservationsIncludedWithinAnOrderedTestBattery_l.Add(new CWE_DataType(rep, encodingChars, false));
                    }
                    if (i == 2)
                    {
                        observationIdSuffixes = new ST_DataType(strFields[i], encodingChars, false);
                    }
                }
            }
            // Assigned even when no repetition was read, so after parsing this property is an
            // empty array rather than null.
            this.testObservationsIncludedWithinAnOrderedTestBattery = testObservationsIncludedWithinAnOrderedTestBattery_l.ToArray();
        }

        /// <summary>
        /// sb holds separators for empty fields until a later field with a value appends them to
        /// segment, so empty trailing fields add nothing. Example with '|' as separator and only
        /// observationIdSuffixes set to X: the header gives OM5|, the empty list leaves | pending,
        /// and the suffix adds ||X, giving OM5|||X.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder segment = new StringBuilder();
            StringBuilder sb = new StringBuilder();
            char fieldSeperatorTemp = fieldSeperator;

            segment.Append("OM5" + fieldSeperator);

            // The header already ends with a separator, so the first field needs none, and an
            // absent value leaves nothing pending.
            if (sequenceNumberTestObservationMasterFile != null)
            {
                sb.Append(sequenceNumberTestObservationMasterFile.ToString(encodingChars, false));
                segment.Append(sb);
                sb = new StringBuilder();
            }
            if (testObservationsIncludedWithinAnOrderedTestBattery != null && testObservationsIncludedWithinAnOrderedTestBattery.Count() != 0)
            {
                sb.Append(fieldSeperatorTemp);
                segment.Append(sb);
                sb = new StringBuilder();
                foreach (CWE_DataType dt in testObservationsIncludedWithinAnOrderedTestBattery)
                {
                    // encodingChars[REPETITION_SEPERATOR] separates the repetitions, so encodingChars must hold at
                    // least two characters when the list has an entry.
                    if (sb.Length != 0)
                        sb.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb.Append(dt.ToString(encodingChars, false));
                }
                segment.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fieldSeperatorTemp);
            }
            if (observationIdSuffixes != null)
            {
                sb.Append(fieldSeperatorTemp);
                sb.Append(observationIdSuffixes.ToString(encodingChars, false));
                segment.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // No field follows, so a blank last field adds no text to the result.
                sb.Append(fieldSeperatorTemp);
            }

            return segment.ToString();
        }
    }
}
