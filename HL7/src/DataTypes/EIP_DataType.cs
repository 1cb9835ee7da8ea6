/*
 * Holds a pair of EI_DataType identifiers and converts the pair to and from text with one
 * separator of the current level between them. Parser fills the two properties from the first two
 * non-empty pieces, each parsed at subcomponent level, and DataTypeToString writes them back in
 * the same order. A separator appears in the output only when the second identifier is present.
 */
using System;
using System.Linq;
using System.Text;
using HL7;

namespace HL7.DataTypes
{
    public class EIP_DataType : DataType
    {
        #region "EIP_DataType private variables"

        private EI_DataType _placerAssignedIdentifier;

        private EI_DataType _fillerAssignedIdentifier;

        #endregion

        #region "EIP_DataType public properties"

        ///<summary>
        ///<para>placerAssignedIdentifier</para>
        ///</summary>
        public EI_DataType placerAssignedIdentifier
        {
            get { return _placerAssignedIdentifier; }
            set { _placerAssignedIdentifier = value; }
        }


        ///<summary>
        ///<para>fillerAssignedIdentifier</para>
        ///</summary>
        public EI_DataType fillerAssignedIdentifier
        {
            get { return _fillerAssignedIdentifier; }
            set { _fillerAssignedIdentifier = value; }
        }


        #endregion
        #region "EIP_DataType constructors"
        public EIP_DataType()
        {
        }

        public EIP_DataType(string str, bool isSubcomponent)
            : this(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent)
        {

        }

        public EIP_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
        /// <summary>
        /// Defaults to component level, so the input is split on
        /// encodingChars[COMPONENT_SEPERATOR].
        /// </summary>
        public EIP_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }
        #endregion

        #region "EIP_DataType Parser"
        /// <summary>
        /// Both identifiers are parsed as subcomponents. The split uses only the separator of this
        /// level, so an identifier with its own '&amp;' parts reaches its parser whole.
        /// </summary>
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            // Empty entries are kept, so "^F" gives ["", "F"]: placerAssignedIdentifier stays null
            // and only fillerAssignedIdentifier is built; pieces past index 1 are ignored.
            string[] strArray = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            for (int num = 0; num < strArray.Length; num++)
            {
                if (strArray[num] != "")
                {
                    if (num == 0)
                    {
                        placerAssignedIdentifier = new EI_DataType(strArray[num], encodingChars, true);
                    }
                    else if (num == 1)
                    {
                        fillerAssignedIdentifier = new EI_DataType(strArray[num], encodingChars, true);
                    }
                }
            }
        }
        #endregion

        #region "EIP_DataType ToString"
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            // sw collects the output; sb carries a separator for a null part until a later
            // non-null part flushes it into sw.
            StringBuilder sw = new StringBuilder();
            StringBuilder sb = new StringBuilder();
            char thisfield;

            thisfield = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];

            if (placerAssignedIdentifier != null)
            {
                // No leading separator for the first part; with it null and the second set to "F",
                // the result is the separator followed by "F".
                sb.Append(placerAssignedIdentifier.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            if (fillerAssignedIdentifier != null)
            {
                sb.Append(thisfield);
                sb.Append(fillerAssignedIdentifier.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // The separator left in sb is never appended, so a lone placer identifier renders
                // without a trailing separator and two nulls give an empty string.
                sb.Append(thisfield);
            }
            return sw.ToString();
        }
        #endregion
    }
}
