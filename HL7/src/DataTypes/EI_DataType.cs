using HL7.Segments;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    /// <summary>
    /// A class representing the EI DataType
    /// </summary>
    public class EI_DataType : DataType
    {
        #region Private Members

        private ST_DataType _entityIdentifier;
        private IS_DataType _namespaceId;
        private ST_DataType _universalId;
        private ID_DataType _universalIdType;

        #endregion

        #region Public Members

		public ST_DataType entityIdentifier { get { return _entityIdentifier; } set { _entityIdentifier = value; } }

		public IS_DataType namespaceId { get { return _namespaceId; } set { _namespaceId = value; } }

		public ST_DataType universalId { get { return _universalId; } set { _universalId = value; } }

		public ID_DataType universalIdType { get { return _universalIdType; } set { _universalIdType = value; } }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="EI_DataType"/> class.
        /// </summary>
        public EI_DataType ()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EI_DataType"/> class.
        /// </summary>
        /// <param name="str">The string to be parsed as this datatype.</param>
        /// <param name="isSubcomponent">Specifies if the datatype is a subcomponent.</param>
        public EI_DataType (string str, bool isSubcomponent)
        {
            DataTypeParser(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EI_DataType"/> class.
        /// </summary>
        /// <param name="str">The string to be parsed as this datatype.</param>
        /// <param name="encodingChars">The characters to be used for parsing the string.</param>
        /// <param name="isSubcomponent">Specifies if the datatype is a subcomponent.</param>
        public EI_DataType (string str, char[] encodingChars, bool isSubcomponent)
        {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
        public EI_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }

		/// <summary>
		/// Position in the split decides the part: 0 identifier, 1 namespace, 2 universal id, 3 its
		/// type; empty pieces stay null.
		/// </summary>
		protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            // Splitting only on this level's separator, the one the writer joins with, means a
            // repetition or escape character in the text does not shift later parts.
            string[] strA = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            for (int i = 0; i < strA.Length; i++)
            {
                if (strA[i] != "")
                {
                    if (i == 0) entityIdentifier = new ST_DataType(strA[i], encodingChars, true);
                    else if (i == 1) namespaceId = new IS_DataType(strA[i], encodingChars, true);
                    else if (i == 2) universalId = new ST_DataType(strA[i], encodingChars, true);
                    else if (i == 3) universalIdType = new ID_DataType(strA[i], encodingChars, true);
                }
            }
        }

		protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            
            StringBuilder str = new StringBuilder();
            StringBuilder strB = new StringBuilder();
            // Each part is written nested, so an inner value uses the subcomponent separator while
            // this one uses the separator chosen here.
            char sep = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            if (entityIdentifier != null)
            {
                strB.Append(entityIdentifier.ToString(encodingChars, true));
                str.Append(strB);
                strB = new StringBuilder();
            }
            else
            {
                // The first part has no separator before it, so a missing one adds nothing.
                // Separators for later missing parts build up in strB and are flushed only before
                // the next present part. Example: identifier "A", namespace null, universal id "B"
                // gives "A^^B".
            }
            if (namespaceId != null)
            {
                strB.Append(sep);
                strB.Append(namespaceId.ToString(encodingChars, true));
                str.Append(strB);
                strB = new StringBuilder();
            }
            else
            {
                strB.Append(sep);
            }
            if (universalId != null)
            {
                strB.Append(sep);
                strB.Append(universalId.ToString(encodingChars, true));
                str.Append(strB);
                strB = new StringBuilder();
            }
            else
            {
                strB.Append(sep);
            }
            // When the last parts are null their separators never leave strB, so the output ends
            // at the last present part.
            if (universalIdType != null)
            {
                strB.Append(sep);
                strB.Append(universalIdType.ToString(encodingChars, true));
                str.Append(strB);
                strB = new StringBuilder();
            }
            else
            {
                strB.Append(sep);
            }
            // Returns an empty string when every part is null.
            return str.ToString();
        }
    }
}
