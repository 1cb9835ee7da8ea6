/*
 * Reads and writes one EQU line holding five fields. Parser takes the field strings from the base
 * class's split and builds one typed value for each non-empty position. SegmentToString writes the
 * non-null values back in the same order. The separator after "EQU" is written up front, so the
 * first field needs none. Both methods take the field separator and encoding characters as
 * arguments, so a segment can be read with one set and written with another.
 */
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    /// <summary>
    /// Equipment detail
    /// </summary>
    public class EQU_Segment : Segment
    {
        private EI_DataType _equipmentInstanceIdentifier;

        public EI_DataType equipmentInstanceIdentifier { get => _equipmentInstanceIdentifier; set => _equipmentInstanceIdentifier = value; }

        private DTM_DataType _eventDateTime;

        public DTM_DataType eventDateTime { get => _eventDateTime; set => _eventDateTime = value; }

        private CWE_DataType _equipmentState;

        public CWE_DataType equipmentState { get => _equipmentState; set => _equipmentState = value; }

        private CWE_DataType _localRemoteControlState;

        public CWE_DataType localRemoteControlState { get => _localRemoteControlState; set => _localRemoteControlState = value; }

        private CWE_DataType _alertLevel;

        public CWE_DataType alertLevel { get => _alertLevel; set => _alertLevel = value; }

        public EQU_Segment() : base()
        {
        }
        
        /// <summary>
        /// Uses the standard HL7 delimiters: '|' between fields, and '^', '~', '\\', '&amp;' as the
        /// component, repetition, escape and subcomponent characters.
        /// </summary>
        public EQU_Segment(string str)
        {
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }
        
        public EQU_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }
        
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            string[] strArray = base.RemoveSegHeadAndSplit(str, fieldSeperator);

            // Index 0 pairs with the value SegmentToString writes right after "EQU|". Indexes past
            // 4 match no branch and are ignored.
            for (int i = 0; i < strArray.Length; i++)
            {
                // Empty fields are skipped, so their properties are left null on a freshly
                // constructed segment.
                if (!(strArray[i] == ""))
                {
                    if (i == 0)
                        equipmentInstanceIdentifier = new EI_DataType(strArray[i], encodingChars, false);
                    else if (i == 1)
                        eventDateTime = new DTM_DataType(strArray[i], encodingChars, false);
                    else if (i == 2)
                        equipmentState = new CWE_DataType(strArray[i], encodingChars, false);
                    else if (i == 3)
                        localRemoteControlState = new CWE_DataType(strArray[i], encodingChars, false);
                    else if (i == 4)
                        alertLevel = new CWE_DataType(strArray[i], encodingChars, false);
                }
            }
        }
        
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder strRet = new StringBuilder();
            StringBuilder str = new StringBuilder();
            char delimiter = fieldSeperator;

            strRet.Append("EQU" + delimiter);
            // A null first field adds nothing, which leaves the slot right after "EQU|" empty.
            if (equipmentInstanceIdentifier != null)
            {
                str.Append(equipmentInstanceIdentifier.ToString(encodingChars, false));
                strRet.Append(str);
                str = new StringBuilder();
            }
            else
            {
                strRet.Append(str);
                str = new StringBuilder();
            }

            // Both branches flush straight into strRet, so the eventDateTime separator is always
            // written and the output is at least "EQU||".
            if (eventDateTime != null)
            {
                str.Append(delimiter);
                str.Append(eventDateTime.ToString(encodingChars, false));
                strRet.Append(str);
                str = new StringBuilder();
            }
            else
            {
                str.Append(delimiter);
                strRet.Append(str);
                str = new StringBuilder();
            }

            // From here on, a null field only queues its separator in str, and the queue reaches
            // strRet only when a later field is set. For example, a null state and null
            // local/remote state with alertLevel "A" give "EQU|id|dt|||A", while all three null
            // give "EQU|id|dt".
            if (equipmentState != null)
            {
                str.Append(delimiter);
                str.Append(equipmentState.ToString(encodingChars, false));
                strRet.Append(str);
                str = new StringBuilder();
            }
            else
            {
                str.Append(delimiter);
            }

            if (localRemoteControlState != null)
            {
                str.Append(delimiter);
                str.Append(localRemoteControlState.ToString(encodingChars, false));
                strRet.Append(str);
                str = new StringBuilder();
            }
            else
            {
                str.Append(delimiter);
            }

            if (alertLevel != null)
            {
                str.Append(delimiter);
                str.Append(alertLevel.ToString(encodingChars, false));
                strRet.Append(str);
                str = new StringBuilder();
            }
            else
            {
                str.Append(delimiter);
            }

            // Separators still queued in str for trailing null fields are dropped here.
            return strRet.ToString();
        }
    }
}
