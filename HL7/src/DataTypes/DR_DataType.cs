using HL7.Segments;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    /// <summary>
    /// A class representing the DR DataType
    /// </summary>
    public class DR_DataType : DataType
    {
        #region Private Members

        private DTM_DataType _rangeStartDateTime;
        private DTM_DataType _rangeEndDateTime;

        #endregion

        #region Public Members

		public DTM_DataType rangeStartDateTime { get { return _rangeStartDateTime; } set { _rangeStartDateTime = value; } }

		public DTM_DataType rangeEndDateTime { get { return _rangeEndDateTime; } set { _rangeEndDateTime = value; } }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DR_DataType"/> class.
        /// </summary>
        public DR_DataType ()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DR_DataType"/> class.
        /// </summary>
        /// <param name="str">The string to be parsed as this datatype.</param>
        /// <param name="isSubcomponent">Specifies if the datatype is a subcomponent.</param>
        public DR_DataType (string str, bool isSubcomponent)
        {
            DataTypeParser(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DR_DataType"/> class.
        /// </summary>
        /// <param name="str">The string to be parsed as this datatype.</param>
        /// <param name="encodingChars">The characters to be used for parsing the string.</param>
        /// <param name="isSubcomponent">Specifies if the datatype is a subcomponent.</param>
        public DR_DataType (string str, char[] encodingChars, bool isSubcomponent)
        {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
        public DR_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }

		/// <summary>
		/// Index 0 becomes the range start and index 1 the range end; an empty piece leaves that
		/// end of the range null.
		/// </summary>
		protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            // Only this level's separator splits the input, the one the writer joins the two
            // date-times with, so other encoding characters stay inside their piece.
            string[] strA = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            for (int i = 0; i < strA.Length; i++)
            {
                if (strA[i] != "")
                {
                    if (i == 0) rangeStartDateTime = new DTM_DataType(strA[i], encodingChars, true);
                    else if (i == 1) rangeEndDateTime = new DTM_DataType(strA[i], encodingChars, true);
                }
            }
        }

		protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            
            StringBuilder str = new StringBuilder();
            StringBuilder strB = new StringBuilder();
            // Top-level values separate the two dates with index 0, nested values with index 3.
            char sep = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            if (rangeStartDateTime != null)
            {
                strB.Append(rangeStartDateTime.ToString(encodingChars, true));
                str.Append(strB);
                strB = new StringBuilder();
            }
            else
            {
                // With no start, the separator waits in strB, so a range with only an end is
                // written as "^end" and keeps its position.
                strB.Append(sep);
            }
            if (rangeEndDateTime != null)
            {
                if (rangeStartDateTime != null) strB.Append(sep);
                strB.Append(rangeEndDateTime.ToString(encodingChars, true));
                str.Append(strB);
                strB = new StringBuilder();
            }
            else
            {
                // A null end leaves nothing behind, so a range with only a start is written as
                // just the start.
                strB.Append(sep);
            }
            return str.ToString();
        }
    }
}
