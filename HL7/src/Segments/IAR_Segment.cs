/*
 * Converts one IAR line to four typed properties and back. Parser fills each property from its
 * position in the split field list, and SegmentToString writes them out after "IAR|" in the same
 * order. Separators are placed so that each field keeps its position when earlier fields are null.
 */
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    /// <summary>
    /// Allergy Reaction
    /// </summary>
    public class IAR_Segment : Segment
    {
        private CWE_DataType _allergyReactionCode;

        public CWE_DataType allergyReactionCode { get => _allergyReactionCode; set => _allergyReactionCode = value; }

        private CWE_DataType _allergySeverityCode;

        public CWE_DataType allergySeverityCode { get => _allergySeverityCode; set => _allergySeverityCode = value; }

        private CWE_DataType _sensitivityToCausativeAgentCode;

        public CWE_DataType sensitivityToCausativeAgentCode { get => _sensitivityToCausativeAgentCode; set => _sensitivityToCausativeAgentCode = value; }

        private ST_DataType _management;

        public ST_DataType management { get => _management; set => _management = value; }

        public IAR_Segment() : base()
        {
        }
        
        public IAR_Segment(string str)
        {
            // Default HL7 delimiters: '|' for fields, and '^', '~', '\\', '&' as the component,
            // repetition, escape and subcomponent characters.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }
        
        public IAR_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }
        
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            string[] strArray = base.RemoveSegHeadAndSplit(str, fieldSeperator);

            for (int i = 0; i < strArray.Length; i++)
            {
                // With no braces, the whole if/else-if chain below is the single statement guarded
                // by this empty check. Empty fields therefore build nothing and leave their
                // property untouched.
                if (!(strArray[i] == ""))

                    if (i == 0)
                        allergyReactionCode = new CWE_DataType(strArray[i], encodingChars, false);
                    else if (i == 1)
                        allergySeverityCode = new CWE_DataType(strArray[i], encodingChars, false);
                    else if (i == 2)
                        sensitivityToCausativeAgentCode = new CWE_DataType(strArray[i], encodingChars, false);
                    else if (i == 3)
                        management = new ST_DataType(strArray[i], encodingChars, false);
            }
        }
        
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder strRet = new StringBuilder();
            StringBuilder str = new StringBuilder();
            char delimiter = fieldSeperator;

            strRet.Append("IAR" + delimiter);
            // A null first field writes nothing, since the separator after "IAR" is already in
            // place.
            if (allergyReactionCode != null)
            {
                str.Append(allergyReactionCode.ToString(encodingChars, false));
                strRet.Append(str);
                str = new StringBuilder();
            }
            else
            {
                strRet.Append(str);
                str = new StringBuilder();
            }

            // Both branches flush to strRet, so the output always reaches at least "IAR||", even
            // when the first two fields are null.
            if (allergySeverityCode != null)
            {
                str.Append(delimiter);
                str.Append(allergySeverityCode.ToString(encodingChars, false));
                strRet.Append(str);
                str = new StringBuilder();
            }
            else
            {
                str.Append(delimiter);
                strRet.Append(str);
                str = new StringBuilder();
            }

            // From here, a null field only queues its separator, which is written once a later
            // field is set. A null sensitivity code with management "M" gives "IAR|r|s||M", and
            // both null give "IAR|r|s".
            if (sensitivityToCausativeAgentCode != null)
            {
                str.Append(delimiter);
                str.Append(sensitivityToCausativeAgentCode.ToString(encodingChars, false));
                strRet.Append(str);
                str = new StringBuilder();
            }
            else
            {
                str.Append(delimiter);
            }

            if (management != null)
            {
                str.Append(delimiter);
                str.Append(management.ToString(encodingChars, false));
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
