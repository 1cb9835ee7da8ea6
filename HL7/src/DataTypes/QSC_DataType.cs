/*
 * Holds a four-part composite of an ST_DataType, an ID_DataType, another ST_DataType and another
 * ID_DataType, and converts it to and from delimited text. Parser splits the input on every
 * encoding character and assigns the first four non-empty pieces by position, each parsed at
 * subcomponent level. DataTypeToString writes the same four properties in order, joined by the
 * separator of the requested level, keeping empty middle positions and dropping trailing ones.
 */
using System;
using System.Linq;
using System.Text;
using HL7;
using HL7.DataTypes;

namespace HL7.DataTypes
{
    public class QSC_DataType : DataType
    {
        #region "QSC_DataType private variables"

        private ST_DataType _segmentFieldName;

        private ID_DataType _relationalOperator;

        private ST_DataType _value;

        private ID_DataType _relationalConjunction;

        #endregion

        #region "QSC_DataType public properties"

        ///<summary>
        ///<para>segmentFieldName</para>
        ///</summary>
        public ST_DataType segmentFieldName
        {
            get { return _segmentFieldName; }
            set { _segmentFieldName = value; }
        }


        ///<summary>
        ///<para>relationalOperator</para>
        ///</summary>
        public ID_DataType relationalOperator
        {
            get { return _relationalOperator; }
            set { _relationalOperator = value; }
        }


        ///<summary>
        ///<para>value</para>
        ///</summary>
        public ST_DataType value
        {
            get { return _value; }
            // Inside this setter, value is the implicit setter parameter, which hides the property
            // of the same name, so the incoming object is what gets stored.
            set { _value = value; }
        }


        ///<summary>
        ///<para>relationalConjunction</para>
        ///</summary>
        public ID_DataType relationalConjunction
        {
            get { return _relationalConjunction; }
            set { _relationalConjunction = value; }
        }


        #endregion
        #region "QSC_DataType constructors"
        public QSC_DataType()
        {
        }

        public QSC_DataType(string str, bool isSubcomponent)
            : this(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent)
        {

        }

        public QSC_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
        #endregion

        #region "QSC_DataType Parser"
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            // Any encoding character ends a piece, not only this level's separator, so "A&B^C"
            // gives three pieces: segmentFieldName "A", relationalOperator "B", value "C".
            string[] strArray = str.Split(encodingChars);
            for (int num = 0; num < strArray.Length; num++)
            {
                // Empty entries are kept by Split, so positions stay aligned; an empty piece
                // leaves its property null on a new instance, and pieces past index 3 are ignored.
                if (strArray[num] != "")
                {
                    if (num == 0)
                    {
                        segmentFieldName = new ST_DataType(strArray[num], encodingChars, true);
                    }
                    else if (num == 1)
                    {
                        relationalOperator = new ID_DataType(strArray[num], encodingChars, true);
                    }
                    else if (num == 2)
                    {
                        // Here value names the property, not a setter parameter.
                        value = new ST_DataType(strArray[num], encodingChars, true);
                    }
                    else if (num == 3)
                    {
                        relationalConjunction = new ID_DataType(strArray[num], encodingChars, true);
                    }
                }
            }
        }
        #endregion

        #region "QSC_DataType ToString"
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder sw = new StringBuilder();
            // sb holds separators for null parts until a later non-null part flushes them into sw.
            StringBuilder sb = new StringBuilder();
            char thisfield;

            thisfield = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];

            if (segmentFieldName != null)
            {
                // No leading separator for the first part; when it is null, the following part's
                // separator marks its empty position.
                sb.Append(segmentFieldName.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            if (relationalOperator != null)
            {
                sb.Append(thisfield);
                sb.Append(relationalOperator.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(thisfield);
            }
            if (value != null)
            {
                sb.Append(thisfield);
                sb.Append(value.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(thisfield);
            }
            if (relationalConjunction != null)
            {
                sb.Append(thisfield);
                sb.Append(relationalConjunction.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // With only segmentFieldName "F" and value "V" set, the output is F, two
                // separators, V; this last separator is discarded.
                sb.Append(thisfield);
            }
            // Returns an empty string when all four parts are null.
            return sw.ToString();
        }
        #endregion
    }
}
