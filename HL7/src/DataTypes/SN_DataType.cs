/*
 * Holds a structured numeric value in four positional parts, a comparator, a first number, a
 * separator or suffix and a second number, and converts it to and from delimited text. The string
 * constructors pass the text and encoding characters to the inherited DataTypeParser. Parser
 * assigns the split parts to properties by index, and DataTypeToString writes them back in the
 * same order. It carries the delimiters for empty parts forward, so only trailing empty parts are
 * dropped.
 */
using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    public class SN_DataType : DataType
    {
        ST_DataType _comparator;
        NM_DataType _num1;
        ST_DataType _separatorSuffix;
        NM_DataType _num2;

        #region Properties...

        public ST_DataType comparator
        {
            get { return _comparator; }
            set { _comparator = value; }
        }

        public NM_DataType num1
        {
            get { return _num1; }
            set { _num1 = value; }
        }

        public ST_DataType separatorSuffix
        {
            get { return _separatorSuffix; }
            set { _separatorSuffix = value; }
        }

        public NM_DataType num2
        {
            get { return _num2; }
            set { _num2 = value; }
        }

        #endregion

        #region Constructors...

        public SN_DataType()
        {
        }

        public SN_DataType(string str, bool isSubcomponent)
        {
            // These are the default encoding characters used when the caller gives none.
            DataTypeParser(str, new char[4] { '^', '~', '\\', '&' }, isSubcomponent);
        }

        public SN_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }

        #endregion

        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            // Splitting on every encoding character treats repetition and escape characters as
            // separators as well, so a value that contains them shifts the positions below.
            string[] strValue = str.Split(encodingChars);

            for (int cnt = 0; cnt < strValue.Length; cnt++)
            {
                // Empty parts leave their property null, so "^5" gives num1 = 5 and comparator =
                // null.
                if (strValue[cnt] != "")
                {
                    // Indexes 0 to 3 map to the four properties in order, and any part after the
                    // fourth is ignored.
                    if (cnt == 0) comparator = new ST_DataType(strValue[cnt], encodingChars, true);
                    else if (cnt == 1) num1 = new NM_DataType(strValue[cnt], encodingChars, true);
                    else if (cnt == 2) separatorSuffix = new ST_DataType(strValue[cnt], encodingChars, true);
                    else if (cnt == 3) num2 = new NM_DataType(strValue[cnt], encodingChars, true);
                }
            }
        }

        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder str = new StringBuilder();
            StringBuilder tempStr = new StringBuilder();
            // Inside a subcomponent the parts are joined with the subcomponent character,
            // otherwise with the component character.
            char fieldDelimiter = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            // Sequence Pos: 1
            if (comparator != null)
            {
                tempStr.Append(comparator.ToString(encodingChars, true));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            // Sequence Pos: 2
            if (num1 != null)
            {
                // A null comparator writes nothing, so this delimiter still marks position 2, and
                // num1 5 alone gives "^5".
                tempStr.Append(fieldDelimiter);
                tempStr.Append(num1.ToString(encodingChars, true));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            { tempStr.Append(fieldDelimiter); }
            // Sequence Pos: 3
            if (separatorSuffix != null)
            {
                // Any delimiters left in tempStr by earlier null parts are written before this
                // one. With comparator and num1 null, separatorSuffix "/" and num2 3, the steps
                // give "^", then "^^/" flushed, then "^3", for "^^/^3" when the delimiter is '^'.
                tempStr.Append(fieldDelimiter);
                tempStr.Append(separatorSuffix.ToString(encodingChars, true));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            { tempStr.Append(fieldDelimiter); }
            // Sequence Pos: 4
            if (num2 != null)
            {
                tempStr.Append(fieldDelimiter);
                tempStr.Append(num2.ToString(encodingChars, true));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            { tempStr.Append(fieldDelimiter); }

            // Delimiters pending from null trailing parts are never appended to str. So comparator
            // ">" alone gives ">", and an object with all four parts null gives an empty string.
            return str.ToString();
        }
    }
}
