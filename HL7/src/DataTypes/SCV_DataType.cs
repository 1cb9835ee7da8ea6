using HL7.Segments;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    /// <summary>
    /// A class representing the SCV DataType
    /// </summary>
    public class SCV_DataType : DataType
    {
        #region Private Members

        private CWE_DataType _parameterClass;
        private ST_DataType _parameterValue;

        #endregion

        #region Public Members

		public CWE_DataType parameterClass { get { return _parameterClass; } set { _parameterClass = value; } }

		public ST_DataType parameterValue { get { return _parameterValue; } set { _parameterValue = value; } }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="SCV_DataType"/> class.
        /// </summary>
        public SCV_DataType ()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SCV_DataType"/> class.
        /// </summary>
        /// <param name="str">The string to be parsed as this datatype.</param>
        /// <param name="isSubcomponent">Specifies if the datatype is a subcomponent.</param>
        public SCV_DataType (string str, bool isSubcomponent)
        {
            DataTypeParser(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SCV_DataType"/> class.
        /// </summary>
        /// <param name="str">The string to be parsed as this datatype.</param>
        /// <param name="encodingChars">The characters to be used for parsing the string.</param>
        /// <param name="isSubcomponent">Specifies if the datatype is a subcomponent.</param>
        public SCV_DataType (string str, char[] encodingChars, bool isSubcomponent)
        {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }

		/// <summary>
		/// Splits only on this level's separator, so parameterClass gets its whole text even when
		/// it has inner parts of its own.
		/// </summary>
		protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            string[] strA = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            for (int i = 0; i < strA.Length; i++)
            {
                if (strA[i] != "")
                {
                    // Empty pieces are skipped, leaving that part null rather than an empty
                    // object; pieces after index 1 are dropped.
                    if (i == 0) parameterClass = new CWE_DataType(strA[i], encodingChars, true);
                    else if (i == 1) parameterValue = new ST_DataType(strA[i], encodingChars, true);
                }
            }
        }

		protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            
            StringBuilder str = new StringBuilder();
            StringBuilder strB = new StringBuilder();
            // Chosen once and used between both parts; nested values use the subcomponent
            // character at index 3.
            char sep = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            if (parameterClass != null)
            {
                strB.Append(parameterClass.ToString(encodingChars, true));
                str.Append(strB);
                strB = new StringBuilder();
            }
            else
            {
                // A null part only adds a separator to the pending buffer; it reaches the output
                // only if a later part is present, so trailing empty parts leave no trailing
                // separators.
                strB.Append(sep);
            }
            if (parameterValue != null)
            {
                // The pending separator, or this one after a present class, keeps the position.
                // Example: class null and value "5" gives "^5".
                if (parameterClass != null) strB.Append(sep);
                strB.Append(parameterValue.ToString(encodingChars, true));
                str.Append(strB);
                strB = new StringBuilder();
            }
            else
            {
                strB.Append(sep);
            }
            return str.ToString();
        }
    }
}
