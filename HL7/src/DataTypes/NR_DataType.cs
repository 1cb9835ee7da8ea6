/*
 * Holds two NM_DataType numbers and converts them to and from text. Parser splits on every
 * encoding character and takes the first two pieces, while DataTypeToString joins the two values
 * with the separator of the requested level. DLT_DataType builds and renders it at subcomponent
 * level.
 */
using System;
using System.Linq;
using System.Text;
using HL7;

namespace HL7.DataTypes
{
    public class NR_DataType : DataType
    {
        #region "NR_DataType private variables"

        private NM_DataType _lowValue;

        private NM_DataType _highValue;

        #endregion

        #region "NR_DataType public properties"

        ///<summary>
        ///<para>lowValue</para>
        ///</summary>
        public NM_DataType lowValue
        {
            get { return _lowValue; }
            set { _lowValue = value; }
        }


        ///<summary>
        ///<para>highValue</para>
        ///</summary>
        public NM_DataType highValue
        {
            get { return _highValue; }
            set { _highValue = value; }
        }


        #endregion
        #region "NR_DataType constructors"
        public NR_DataType()
        {
        }

        public NR_DataType(string str, bool isSubcomponent)
            : this(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent)
        {

        }

        public NR_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
        #endregion

        #region "NR_DataType Parser"
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            // Unlike the single-separator split in DLT_DataType, this splits on all encoding
            // characters whatever isSubComponent is, so "1&5" and "1^5" both set lowValue from "1"
            // and highValue from "5", and a third piece is ignored.
            string[] strArray = str.Split(encodingChars);
            for (int num = 0; num < strArray.Length; num++)
            {
                if (strArray[num] != "")
                {
                    if (num == 0)
                    {
                        // Empty pieces are skipped, so "^5" sets only highValue; each value is
                        // parsed at subcomponent level.
                        lowValue = new NM_DataType(strArray[num], encodingChars, true);
                    }
                    else if (num == 1)
                    {
                        highValue = new NM_DataType(strArray[num], encodingChars, true);
                    }
                }
            }
        }
        #endregion

        #region "NR_DataType ToString"
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder sw = new StringBuilder();
            StringBuilder sb = new StringBuilder();
            char thisfield;

            thisfield = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];

            if (lowValue != null)
            {
                sb.Append(lowValue.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            if (highValue != null)
            {
                sb.Append(thisfield);
                sb.Append(highValue.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // This pending separator is dropped when highValue is null, so low "1" alone
                // renders as "1"; null low with high "5" renders as the separator then "5".
                sb.Append(thisfield);
            }
            return sw.ToString();
        }
        #endregion
    }
}
