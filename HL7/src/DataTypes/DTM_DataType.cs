/*
 * Wraps a single raw string and converts it to and from text: Parser keeps only the first piece of
 * the input, and DataTypeToString returns the stored string, or an empty string when it is null.
 */
using System;
using System.Linq;
using System.Text;
using HL7;

namespace HL7.DataTypes
{
    public class DTM_DataType : DataType
    {
        #region "DTM_DataType private variables"

        private string _dateTime;

        #endregion

        #region "DTM_DataType public properties"

        ///<summary>
        ///<para>dateTime</para>
        ///</summary>
        public string dateTime
        {
            get { return _dateTime; }
            set { _dateTime = value; }
        }


        #endregion
        #region "DTM_DataType constructors"
        public DTM_DataType()
        {
        }

        public DTM_DataType(string str, bool isSubcomponent)
            : this(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent)
        {

        }

        public DTM_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
        /// <summary>
        /// These shorter overloads treat the input as component level, and the one-argument form
        /// also uses the default encoding array.
        /// </summary>
        public DTM_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }
        public DTM_DataType(string str) : this(str, false) { }
        #endregion

        #region "DTM_DataType Parser"
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            // Splits on every encoding character, so "abc^def" keeps "abc" and drops the rest; an
            // empty first piece leaves dateTime null.
            string[] strArray = str.Split(encodingChars);
            for (int num = 0; num < strArray.Length; num++)
            {
                if (strArray[num] != "")
                {
                    if (num == 0)
                    {
                        dateTime = strArray[num];
                    }
                }
            }
        }
        #endregion

        #region "DTM_DataType ToString"
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder sw = new StringBuilder();
            StringBuilder sb = new StringBuilder();
            char thisfield;

            thisfield = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];

            if (dateTime != null)
            {
                sb.Append(dateTime);
                sw.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // This separator is never copied into sw, so a null dateTime renders as an empty
                // string at either level.
                sb.Append(thisfield);
            }
            return sw.ToString();
        }
        #endregion
    }
}
