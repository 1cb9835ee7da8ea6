/*
 * Holds a four-part composite of an NR_DataType range, an NM_DataType number, an ID_DataType code
 * and a second NM_DataType number, and turns it into and out of delimited text. The parsing
 * constructors pass their input to the inherited DataTypeParser, while the Parser override splits
 * a string on the one separator of its level and builds each non-empty piece as a
 * subcomponent-level object. DataTypeToString walks the same four properties in the same order and
 * joins their subcomponent renderings with the separator of the requested level. Empty middle
 * positions survive in the output, and trailing ones vanish.
 */
using System;
using System.Linq;
using System.Text;
using HL7;
using HL7.DataTypes;

namespace HL7.DataTypes
{
    public class DLT_DataType : DataType
    {
        #region "DLT_DataType private variables"

        private NR_DataType _normalRange;

        private NM_DataType _numericThreshold;

        private ID_DataType _changeComputation;

        private NM_DataType _daysRetained;

        #endregion

        #region "DLT_DataType public properties"

        ///<summary>
        ///<para>normalRange</para>
        ///</summary>
        public NR_DataType normalRange
        {
            get { return _normalRange; }
            set { _normalRange = value; }
        }


        ///<summary>
        ///<para>numericThreshold</para>
        ///</summary>
        public NM_DataType numericThreshold
        {
            get { return _numericThreshold; }
            set { _numericThreshold = value; }
        }


        ///<summary>
        ///<para>changeComputation</para>
        ///</summary>
        public ID_DataType changeComputation
        {
            get { return _changeComputation; }
            set { _changeComputation = value; }
        }


        ///<summary>
        ///<para>daysRetained</para>
        ///</summary>
        public NM_DataType daysRetained
        {
            get { return _daysRetained; }
            set { _daysRetained = value; }
        }


        #endregion
        #region "DLT_DataType constructors"
        public DLT_DataType()
        {
        }

        /// <summary>
        /// Uses the default encoding array shown; SUBCOMPONENT_SEPERATOR and COMPONENT_SEPERATOR
        /// are indices into whichever array is passed.
        /// </summary>
        public DLT_DataType(string str, bool isSubcomponent)
            : this(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent)
        {

        }

        public DLT_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            DataTypeParser(str, encodingChars, isSubcomponent);

        }
        #endregion

        #region "DLT_DataType Parser"
        /// <summary>
        /// normalRange is itself two numbers, so the split uses only this level's separator. For
        /// "1&amp;5^2", normalRange receives "1&amp;5", and "2" goes into numericThreshold.
        /// </summary>
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            // Splitting on a single char keeps empty entries, so each piece stays at its component
            // index: "^^C" yields three pieces and only changeComputation is set.
            string[] strArray = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            for (int num = 0; num < strArray.Length; num++)
            {
                // Empty pieces are skipped, leaving the property as it was (null on a new
                // instance); pieces beyond index 3 are ignored.
                if (strArray[num] != "")
                {
                    if (num == 0)
                    {
                        normalRange = new NR_DataType(strArray[num], encodingChars, true);
                    }
                    else if (num == 1)
                    {
                        numericThreshold = new NM_DataType(strArray[num], encodingChars, true);
                    }
                    else if (num == 2)
                    {
                        changeComputation = new ID_DataType(strArray[num], encodingChars, true);
                    }
                    else if (num == 3)
                    {
                        daysRetained = new NM_DataType(strArray[num], encodingChars, true);
                    }
                }
            }
        }
        #endregion

        #region "DLT_DataType ToString"
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            // sw holds the finished text; sb holds separators for null parts until a later
            // non-null part appends them to sw, so a separator reaches the output only when
            // something follows it.
            StringBuilder sw = new StringBuilder();
            StringBuilder sb = new StringBuilder();
            char thisfield;

            thisfield = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];

            if (normalRange != null)
            {
                // The first part gets no leading separator; when it is null nothing is written and
                // the next part's separator alone marks the empty first position.
                sb.Append(normalRange.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            if (numericThreshold != null)
            {
                sb.Append(thisfield);
                sb.Append(numericThreshold.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // With normalRange "R", numericThreshold null and changeComputation "C", this
                // separator waits in sb, then a second separator and "C" join it, giving R, two
                // separators, C.
                sb.Append(thisfield);
            }
            if (changeComputation != null)
            {
                sb.Append(thisfield);
                sb.Append(changeComputation.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(thisfield);
            }
            if (daysRetained != null)
            {
                sb.Append(thisfield);
                sb.Append(daysRetained.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(thisfield);
            }
            // Separators still in sb are dropped here, so all-null input returns an empty string.
            return sw.ToString();
        }
        #endregion
    }
}
