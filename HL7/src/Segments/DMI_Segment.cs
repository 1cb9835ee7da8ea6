/*
 * Holds the five fields of a DMI segment as typed values and converts between them and delimited
 * segment text. The text constructors pass raw input to the inherited SegmentParser, and the
 * Parser override builds one typed value for each non-empty position. SegmentToString goes the
 * other way and writes the fields after the "DMI" name in the same order. Both directions share
 * the five properties, so a field left null by parsing comes out as an empty slot. A field set
 * through its property after construction appears in the next serialization.
 */
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    public class DMI_Segment : Segment
    {
        #region Properties

        /// <summary>
        /// Position 0 in Parser and the first value after the segment name on output. It stays null
        /// when that field is empty in the input.
        /// </summary>
        private CNE_DataType _diagnosticRelatedGroup;
        public CNE_DataType diagnosticRelatedGroup
        {
            get { return _diagnosticRelatedGroup; }
            set { _diagnosticRelatedGroup = value; }
        }

        private CNE_DataType _majorDiagnosticCategory;
        public CNE_DataType majorDiagnosticCategory
        {
            get { return _majorDiagnosticCategory; }
            set { _majorDiagnosticCategory = value; }
        }

        /// <summary>
        /// Position 2 in both Parser and SegmentToString. It is the only NR value in the segment.
        /// </summary>
        private NR_DataType _lowerAndUpperTrimPoints;
        public NR_DataType lowerAndUpperTrimPoints
        {
            get { return _lowerAndUpperTrimPoints; }
            set { _lowerAndUpperTrimPoints = value; }
        }

        private NM_DataType _averageLengthOfStay;
        public NM_DataType averageLengthOfStay
        {
            get { return _averageLengthOfStay; }
            set { _averageLengthOfStay = value; }
        }

        private NM_DataType _relativeWeight;
        public NM_DataType relativeWeight
        {
            get { return _relativeWeight; }
            set { _relativeWeight = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Leaves every field null, so SegmentToString yields only "DMI" followed by the field
        /// separator.
        /// </summary>
        public DMI_Segment()
        { 
            
        }

        /// <summary>
        /// Uses the standard HL7 delimiters: '|' between fields, and '^', '~', '\\', '&amp;' as the
        /// encoding characters handed to each field's type.
        /// </summary>
        public DMI_Segment(string str)
        {
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        public DMI_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Maps split positions 0 to 4 onto the five fields in order. An empty string is skipped
        /// and leaves that property as it was, which is null on a new object. Positions past 4
        /// match no case, so extra trailing fields are dropped without error.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            string[] segMembers = RemoveSegHeadAndSplit(str, fieldSeperator);

            for (int i = 0; i < segMembers.Length; i++)
            {
                if (segMembers[i] != "")
                {
                    switch (i)
                    {
                        case 0:
                            diagnosticRelatedGroup = new CNE_DataType(segMembers[i], encodingChars, false);
                            break;

                        case 1:
                            majorDiagnosticCategory = new CNE_DataType(segMembers[i], encodingChars, false);
                            break;

                        case 2:
                            lowerAndUpperTrimPoints = new NR_DataType(segMembers[i], encodingChars, false);
                            break;

                        case 3:
                            averageLengthOfStay = new NM_DataType(segMembers[i], encodingChars, false);
                            break;

                        case 4:
                            relativeWeight = new NM_DataType(segMembers[i], encodingChars, false);
                            break;
                    }
                }
            }
        }

        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // encodedSegMemberString is the output. dtMembers buffers the separators of null
            // fields until a later non-null field needs them.
            StringBuilder encodedSegMemberString = new StringBuilder();
            
            StringBuilder dtMembers = new StringBuilder();

            char c = fieldSeperator;
            encodedSegMemberString.Append("DMI" + c);

            #region DataTypes

            // The first field needs no leading separator because the header append already ended
            // with one.
            if (diagnosticRelatedGroup != null)
            {
                dtMembers.Append(diagnosticRelatedGroup.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                // Nothing is held; the separator after "DMI" already marks this field. Example:
                // with only the relative weight set, three held separators and its own come out
                // before it, giving "DMI|||||<weight>".
            }
            if (majorDiagnosticCategory != null)
            {
                dtMembers.Append(c);
                dtMembers.Append(majorDiagnosticCategory.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                // This separator is only held, not written. If no later field is set it is
                // dropped, so trailing empty fields leave no separators; with only the first field
                // set the result is "DMI|<group>".
                dtMembers.Append(c);
            }
            if (lowerAndUpperTrimPoints != null)
            {
                dtMembers.Append(c);
                dtMembers.Append(lowerAndUpperTrimPoints.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                dtMembers.Append(c);
            }
            if (averageLengthOfStay != null)
            {
                dtMembers.Append(c);
                dtMembers.Append(averageLengthOfStay.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                dtMembers.Append(c);
            }
            if (relativeWeight != null)
            {
                // Flushing dtMembers writes the separators held for the null fields before this
                // one, which keeps this value at position 4.
                dtMembers.Append(c);
                dtMembers.Append(relativeWeight.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                // Nothing follows, so this held separator is never flushed into the output.
                dtMembers.Append(c);
            }

            #endregion

            // No segment terminator is appended here.
            return encodedSegMemberString.ToString();
        }

        #endregion
    }
}
