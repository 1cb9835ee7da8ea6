using HL7.Segments;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    /// <summary>
    /// A class representing the TM DataType
    /// </summary>
    public class TM_DataType : DataType
    {
        #region Private Members

        /// <summary>
        /// Holds the raw time text exactly as it appeared in the field; no format check or
        /// conversion is made.
        /// </summary>
        private string _time;

        #endregion

        #region Public Members

		public string time { get { return _time; } set { _time = value; } }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="TM_DataType"/> class.
        /// </summary>
        public TM_DataType ()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TM_DataType"/> class.
        /// </summary>
        /// <param name="str">The string to be parsed as this datatype.</param>
        /// <param name="isSubcomponent">Specifies if the datatype is a subcomponent.</param>
        public TM_DataType (string str, bool isSubcomponent)
        {
            // Falls back to the default encoding set, in the order component, repetition, escape,
            // subcomponent; index 0 and 3 are read as separators when writing.
            DataTypeParser(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TM_DataType"/> class.
        /// </summary>
        /// <param name="str">The string to be parsed as this datatype.</param>
        /// <param name="encodingChars">The characters to be used for parsing the string.</param>
        /// <param name="isSubcomponent">Specifies if the datatype is a subcomponent.</param>
        public TM_DataType (string str, char[] encodingChars, bool isSubcomponent)
        {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }

		protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            // Splitting on every encoding character means a value holding any of them breaks into
            // pieces, and only the first piece is kept as the time.
            string[] strA = str.Split(encodingChars);
            for (int i = 0; i < strA.Length; i++)
            {
                if (strA[i] != "")
                {
                    // An empty first piece leaves time null, so "" and "^x" both produce no time.
                    if (i == 0) time = strA[i];
                }
            }
        }

		protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            
            StringBuilder str = new StringBuilder();
            StringBuilder strB = new StringBuilder();
            // Component separator at top level, subcomponent separator when nested; writing a
            // single part never emits it.
            char sep = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            if (time != null)
            {
                strB.Append(time);
                str.Append(strB);
                strB = new StringBuilder();
            }
            else
            {
                // This separator is appended to a buffer that is then discarded, so a null time
                // writes an empty string.
                strB.Append(sep);
            }
            return str.ToString();
        }
    }
}
