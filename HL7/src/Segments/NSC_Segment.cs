/*
 * Parses an NSC line into nine typed properties and rebuilds it. Parser assigns each non-empty
 * position of the split field list to a property chosen by index, and SegmentToString writes the
 * properties after "NSC|" in that same index order. On output, a null field adds nothing unless a
 * later field has a value, so trailing null fields leave no separators at all.
 */
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    /// <summary>
    /// Application Status Change
    /// </summary>
    public class NSC_Segment : Segment
    {
        private CWE_DataType _applicationChangeType;

        public CWE_DataType applicationChangeType { get => _applicationChangeType; set => _applicationChangeType = value; }

        private ST_DataType _currentCpu;

        public ST_DataType currentCpu { get => _currentCpu; set => _currentCpu = value; }

        private ST_DataType _currentFileserver;

        public ST_DataType currentFileserver { get => _currentFileserver; set => _currentFileserver = value; }

        private HD_DataType _currentApplication;

        public HD_DataType currentApplication { get => _currentApplication; set => _currentApplication = value; }

        private HD_DataType _currentFacility;

        public HD_DataType currentFacility { get => _currentFacility; set => _currentFacility = value; }

        private ST_DataType _newCpu;

        public ST_DataType newCpu { get => _newCpu; set => _newCpu = value; }

        private ST_DataType _newFileserver;

        public ST_DataType newFileserver { get => _newFileserver; set => _newFileserver = value; }

        private HD_DataType _newApplication;

        public HD_DataType newApplication { get => _newApplication; set => _newApplication = value; }

        private HD_DataType _newFacility;

        public HD_DataType newFacility { get => _newFacility; set => _newFacility = value; }

        public NSC_Segment() : base()
        {
        }

        public NSC_Segment(string str)
        {
            // Default HL7 delimiters: '|' for fields, and '^', '~', '\\', '&' for component,
            // repetition, escape and subcomponent.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Custom separators are used here to split fields and, through encodingChars, by every
        /// data type built in Parser.
        /// </summary>
        public NSC_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            string[] strArray = base.RemoveSegHeadAndSplit(str, fieldSeperator);

            for (int i = 0; i < strArray.Length; i++)
            {
                // Without braces, this condition governs the whole else-if chain. An empty
                // position builds nothing, and its property keeps its current value.
                if (!(strArray[i] == ""))

                    if (i == 0)
                        applicationChangeType = new CWE_DataType(strArray[i], encodingChars, false);
                    else if (i == 1)
                        currentCpu = new ST_DataType(strArray[i], encodingChars, false);
                    else if (i == 2)
                        currentFileserver = new ST_DataType(strArray[i], encodingChars, false);
                    else if (i == 3)
                        currentApplication = new HD_DataType(strArray[i], encodingChars, false);
                    else if (i == 4)
                        currentFacility = new HD_DataType(strArray[i], encodingChars, false);
                    else if (i == 5)
                        newCpu = new ST_DataType(strArray[i], encodingChars, false);
                    else if (i == 6)
                        newFileserver = new ST_DataType(strArray[i], encodingChars, false);
                    else if (i == 7)
                        newApplication = new HD_DataType(strArray[i], encodingChars, false);
                    else if (i == 8)
                        newFacility = new HD_DataType(strArray[i], encodingChars, false);
            }
        }

        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // strRet collects the finished text, while str holds separators for null fields until
            // a set field follows and both are appended together.
            StringBuilder strRet = new StringBuilder();
            StringBuilder str = new StringBuilder();
            char delimiter = fieldSeperator;

            strRet.Append("NSC" + delimiter);
            // A null first field writes nothing, because the separator after "NSC" is already
            // present. With every property null, the result is just "NSC|".
            if (applicationChangeType != null)
            {
                str.Append(applicationChangeType.ToString(encodingChars, false));
                strRet.Append(str);
                str = new StringBuilder();
            }
            else
            {
                strRet.Append(str);
                str = new StringBuilder();
            }

            // A null field appends its separator to str only, and it is flushed only if some later
            // field is non-null. For example, a null currentCpu with currentFileserver "FS" gives
            // "NSC|T||FS".
            if (currentCpu != null)
            {
                str.Append(delimiter);
                str.Append(currentCpu.ToString(encodingChars, false));
                strRet.Append(str);
                str = new StringBuilder();
            }
            else
            {
                str.Append(delimiter);
            }

            if (currentFileserver != null)
            {
                str.Append(delimiter);
                str.Append(currentFileserver.ToString(encodingChars, false));
                strRet.Append(str);
                str = new StringBuilder();
            }
            else
            {
                str.Append(delimiter);
            }

            if (currentApplication != null)
            {
                str.Append(delimiter);
                str.Append(currentApplication.ToString(encodingChars, false));
                strRet.Append(str);
                str = new StringBuilder();
            }
            else
            {
                str.Append(delimiter);
            }

            if (currentFacility != null)
            {
                str.Append(delimiter);
                str.Append(currentFacility.ToString(encodingChars, false));
                strRet.Append(str);
                str = new StringBuilder();
            }
            else
            {
                str.Append(delimiter);
            }

            if (newCpu != null)
            {
                str.Append(delimiter);
                str.Append(newCpu.ToString(encodingChars, false));
                strRet.Append(str);
                str = new StringBuilder();
            }
            else
            {
                str.Append(delimiter);
            }

            if (newFileserver != null)
            {
                str.Append(delimiter);
                str.Append(newFileserver.ToString(encodingChars, false));
                strRet.Append(str);
                str = new StringBuilder();
            }
            else
            {
                str.Append(delimiter);
            }

            if (newApplication != null)
            {
                str.Append(delimiter);
                str.Append(newApplication.ToString(encodingChars, false));
                strRet.Append(str);
                str = new StringBuilder();
            }
            else
            {
                str.Append(delimiter);
            }

            // Being last, a null newFacility leaves all queued separators unwritten. With only
            // applicationChangeType "T" and newApplication "A" set, the line is "NSC|T|||||||A".
            if (newFacility != null)
            {
                str.Append(delimiter);
                str.Append(newFacility.ToString(encodingChars, false));
                strRet.Append(str);
                str = new StringBuilder();
            }
            else
            {
                str.Append(delimiter);
            }

            return strRet.ToString();
        }
    }
}
