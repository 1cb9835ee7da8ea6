/*
 * Represents a DSP segment of five fields (two SI values, a TX data line, an ST break point and a
 * TX result id) and converts it to and from delimited text. The text constructors hand raw input
 * to the inherited SegmentParser, Parser fills the properties by position, and SegmentToString
 * writes them back after "DSP" in the same order. Null fields become empty slots, and separators
 * for trailing empty fields are mostly left out. The data line is the exception, as described
 * where it is written.
 */
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    public class DSP_Segment : Segment
    {
        #region Properties

        /// <summary>
        /// Position 0 in Parser and the first value after "DSP" on output.
        /// </summary>
        private SI_DataType _setIdDsp;
        public SI_DataType setIdDsp
        {
            get { return _setIdDsp; }
            set { _setIdDsp = value; }
        }

        private SI_DataType _displayLevel;
        public SI_DataType displayLevel
        {
            get { return _displayLevel; }
            set { _displayLevel = value; }
        }

        private TX_DataType _dataLine;
        public TX_DataType dataLine
        {
            get { return _dataLine; }
            set { _dataLine = value; }
        }

        private ST_DataType _logicalBreakPoint;
        public ST_DataType logicalBreakPoint
        {
            get { return _logicalBreakPoint; }
            set { _logicalBreakPoint = value; }
        }

        private TX_DataType _resultId;
        public TX_DataType resultId
        {
            get { return _resultId; }
            set { _resultId = value; }
        }

        #endregion

        #region Methods

        public DSP_Segment()
        { 
            
        }

        /// <summary>
        /// Defaults to '|' as the field separator and '^', '~', '\\', '&amp;' as the encoding
        /// characters, the usual HL7 set.
        /// </summary>
        public DSP_Segment(string str)
        {
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        public DSP_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Walks positions 0 to 4. An empty string keeps the property unchanged, and any position
        /// beyond 4 is ignored, so the instance reflects only the non-empty fields of the input.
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
                            setIdDsp = new SI_DataType(segMembers[i], encodingChars, false);
                            break;

                        case 1:
                            displayLevel = new SI_DataType(segMembers[i], encodingChars, false);
                            break;

                        case 2:
                            dataLine = new TX_DataType(segMembers[i], encodingChars, false);
                            break;

                        case 3:
                            logicalBreakPoint = new ST_DataType(segMembers[i], encodingChars, false);
                            break;

                        case 4:
                            resultId = new TX_DataType(segMembers[i], encodingChars, false);
                            break;
                    }
                }
            }
        }

        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder encodedSegMemberString = new StringBuilder();
            
            // Holds separators for null fields until a non-null field, or the data-line step,
            // flushes them into the output.
            StringBuilder dtMembers = new StringBuilder();

            char c = fieldSeperator;
            encodedSegMemberString.Append("DSP" + c);

            #region DataTypes

            if (setIdDsp != null)
            {
                dtMembers.Append(setIdDsp.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                // Nothing is held; the separator after "DSP" already marks this field. Example:
                // with only the display level set, the result is "DSP||<level>".
            }
            if (displayLevel != null)
            {
                dtMembers.Append(c);
                dtMembers.Append(displayLevel.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                // This separator is held here, then written by the data-line step whether or not
                // that field is set.
                dtMembers.Append(c);
            }
            // Unlike the other fields, a null data line writes its own separator at once, together
            // with any held for a null display level. The output therefore always reaches the
            // third field: with every field null the result is "DSP|||".
            if (dataLine != null)
            {
                dtMembers.Append(c);
                dtMembers.Append(dataLine.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                dtMembers.Append(c);

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            // From here on, null fields hold their separators again. With only the result id set
            // the output is "DSP|||||<id>": one separator after the name, two flushed at the data
            // line, one held for the break point, and the id's own.
            if (logicalBreakPoint != null)
            {
                dtMembers.Append(c);
                dtMembers.Append(logicalBreakPoint.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                dtMembers.Append(c);
            }
            if (resultId != null)
            {
                dtMembers.Append(c);
                dtMembers.Append(resultId.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                // This separator is never flushed, so trailing empty fields add no separators.
                dtMembers.Append(c);
            }

            #endregion

            // The returned string carries no segment terminator.
            return encodedSegMemberString.ToString();
        }

        #endregion
    }
}
