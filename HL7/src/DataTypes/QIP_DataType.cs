/*
 * Holds a two-part value, a segment field name and its values, each kept as an ST_DataType, and
 * converts it to and from delimited text. The string constructors hand the text and encoding
 * characters to the inherited DataTypeParser, Parser fills the two properties by position, and
 * DataTypeToString joins them again with the component or subcomponent character.
 */
using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    public class QIP_DataType : DataType
    {
        ST_DataType _segmentFieldName;
        ST_DataType _values;

        #region Properties...

        public ST_DataType segmentFieldName
        {
            get { return _segmentFieldName; }
            set { _segmentFieldName = value; }
        }

        public ST_DataType values
        {
            get { return _values; }
            set { _values = value; }
        }

        #endregion

        #region Constructors...

        public QIP_DataType()
        {
        }

        public QIP_DataType(string str, bool isSubcomponent)
        {
            // The four characters used when the caller gives none, and DataTypeToString picks its
            // delimiter from this array by index.
            DataTypeParser(str, new char[4] { '^', '~', '\\', '&' }, isSubcomponent);
        }

        public QIP_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }

        #endregion

        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            // Splits on all encoding characters, so only the first two parts are used and any
            // others are ignored.
            string[] strValue = str.Split(encodingChars);

            for (int cnt = 0; cnt < strValue.Length; cnt++)
            {
                // An empty part leaves its property null, so "^A" sets only values, to "A".
                if (strValue[cnt] != "")
                {
                    if (cnt == 0) segmentFieldName = new ST_DataType(strValue[cnt], encodingChars, true);
                    else if (cnt == 1) values = new ST_DataType(strValue[cnt], encodingChars, true);
                }
            }
        }

        /// <summary>
        /// Unlike the case of a missing first part, a missing values part still adds one delimiter.
        /// For example, a name of "PID.3" alone produces "PID.3^".
        /// </summary>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder str = new StringBuilder();
            StringBuilder tempStr = new StringBuilder();
            // The delimiter depends only on isSubcomponent, not on which parts are present.
            char fieldDelimiter = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            // Sequence Pos: 1
            if (segmentFieldName != null)
            {
                tempStr.Append(segmentFieldName.ToString(encodingChars, true));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            // Sequence Pos: 2
            if (values != null)
            {
                // The delimiter comes first even when no name was written, so values "5" alone
                // produce "^5" when the delimiter is '^'.
                tempStr.Append(fieldDelimiter);
                tempStr.Append(values.ToString(encodingChars, true));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                tempStr.Append(fieldDelimiter);
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }

            // With both parts null the result is a single delimiter, never an empty string.
            return str.ToString();
        }
    }
}
