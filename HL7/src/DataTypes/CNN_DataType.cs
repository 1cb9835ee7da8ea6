/*
 * Holds the eleven parts of one composite value and converts it both ways between text and
 * objects. Parsing splits the input on a single separator, the component one or the subcomponent
 * one depending on the flag. It then builds each non-empty piece, by its position, into an ST, IS
 * or ID child, and every child is marked as a subcomponent. Writing walks the same eleven parts in
 * the same order with the same separator choice, so a value written and parsed again with the same
 * encoding characters and flag lands in the same positions. Empty pieces on read and null parts on
 * write both mean an absent part.
 */
using HL7.Segments;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    /// <summary>
    /// A class representing the CNN DataType
    /// </summary>
    public class CNN_DataType : DataType
    {
        #region Private Members

        /// <summary>
        /// Each part stays null until parsing finds a non-empty piece at its index or a caller sets
        /// it; null is how the writer knows to leave the part out.
        /// </summary>
        private ST_DataType _idNumber;
        private ST_DataType _familyName;
        private ST_DataType _givenName;
        private ST_DataType _secondAndFurtherGivenNamesOrInitialsThereof;
        private ST_DataType _suffixEGJrOrIii;
        private ST_DataType _prefixEGDr;
        private IS_DataType _degreeEGMd;
        private IS_DataType _sourceTable;
        private IS_DataType _assigningAuthorityNamespaceId;
        private ST_DataType _assigningAuthorityUniversalId;
        private ID_DataType _assigningAuthorityUniversalIdType;

        #endregion

        #region Public Members

		/// <summary>
		/// Setters accept null, which the writer treats as an absent part rather than an empty one.
		/// </summary>
		public ST_DataType idNumber { get { return _idNumber; } set { _idNumber = value; } }

		public ST_DataType familyName { get { return _familyName; } set { _familyName = value; } }

		public ST_DataType givenName { get { return _givenName; } set { _givenName = value; } }

		public ST_DataType secondAndFurtherGivenNamesOrInitialsThereof { get { return _secondAndFurtherGivenNamesOrInitialsThereof; } set { _secondAndFurtherGivenNamesOrInitialsThereof = value; } }

		public ST_DataType suffixEGJrOrIii { get { return _suffixEGJrOrIii; } set { _suffixEGJrOrIii = value; } }

		public ST_DataType prefixEGDr { get { return _prefixEGDr; } set { _prefixEGDr = value; } }

		public IS_DataType degreeEGMd { get { return _degreeEGMd; } set { _degreeEGMd = value; } }

		public IS_DataType sourceTable { get { return _sourceTable; } set { _sourceTable = value; } }

		public IS_DataType assigningAuthorityNamespaceId { get { return _assigningAuthorityNamespaceId; } set { _assigningAuthorityNamespaceId = value; } }

		public ST_DataType assigningAuthorityUniversalId { get { return _assigningAuthorityUniversalId; } set { _assigningAuthorityUniversalId = value; } }

		public ID_DataType assigningAuthorityUniversalIdType { get { return _assigningAuthorityUniversalIdType; } set { _assigningAuthorityUniversalIdType = value; } }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CNN_DataType"/> class.
        /// </summary>
        public CNN_DataType ()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CNN_DataType"/> class.
        /// </summary>
        /// <param name="str">The string to be parsed as this datatype.</param>
        /// <param name="isSubcomponent">Specifies if the datatype is a subcomponent.</param>
        public CNN_DataType (string str, bool isSubcomponent)
        {
            // Uses the default encoding characters '^', '~', '\\', '&'; Parser reads only the
            // entry at the component or subcomponent index, so any array passed must be long
            // enough for that index.
            DataTypeParser(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CNN_DataType"/> class.
        /// </summary>
        /// <param name="str">The string to be parsed as this datatype.</param>
        /// <param name="encodingChars">The characters to be used for parsing the string.</param>
        /// <param name="isSubcomponent">Specifies if the datatype is a subcomponent.</param>
        public CNN_DataType (string str, char[] encodingChars, bool isSubcomponent)
        {
            // Caller-supplied characters let a message with other delimiters parse, and they are
            // passed unchanged to every child part.
            DataTypeParser(str, encodingChars, isSubcomponent);
        }

		/// <summary>
		/// Example with component separator '^': "123^Doe^Jane" gives idNumber "123", familyName
		/// "Doe" and givenName "Jane"; "123^^Jane" leaves familyName null because its piece is
		/// empty; any pieces after the eleventh are ignored; an empty input leaves every part null.
		/// </summary>
		protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            // Splitting only on this level's separator keeps any other separator inside its part,
            // so every later part stays in its position.
            string[] strA = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            for (int i = 0; i < strA.Length; i++)
            {
                // Skipping empty pieces keeps absent parts null, which matches how the writer
                // marks absence.
                if (strA[i] != "")
                {
                    // Children always get true for the subcomponent flag, so their own split uses
                    // the subcomponent separator; the component separator has already been split
                    // away at this level.
                    if (i == 0) idNumber = new ST_DataType(strA[i], encodingChars, true);
                    else if (i == 1) familyName = new ST_DataType(strA[i], encodingChars, true);
                    else if (i == 2) givenName = new ST_DataType(strA[i], encodingChars, true);
                    else if (i == 3) secondAndFurtherGivenNamesOrInitialsThereof = new ST_DataType(strA[i], encodingChars, true);
                    else if (i == 4) suffixEGJrOrIii = new ST_DataType(strA[i], encodingChars, true);
                    else if (i == 5) prefixEGDr = new ST_DataType(strA[i], encodingChars, true);
                    else if (i == 6) degreeEGMd = new IS_DataType(strA[i], encodingChars, true);
                    else if (i == 7) sourceTable = new IS_DataType(strA[i], encodingChars, true);
                    else if (i == 8) assigningAuthorityNamespaceId = new IS_DataType(strA[i], encodingChars, true);
                    else if (i == 9) assigningAuthorityUniversalId = new ST_DataType(strA[i], encodingChars, true);
                    else if (i == 10) assigningAuthorityUniversalIdType = new ID_DataType(strA[i], encodingChars, true);
                }
            }
        }

		/// <summary>
		/// Builds the text in the same part order as Parser. str holds the finished output, and
		/// strB holds separators owed for absent parts, which are written only when a later present
		/// part follows.
		/// </summary>
		protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            
            StringBuilder str = new StringBuilder();
            StringBuilder strB = new StringBuilder();
            // Must match the choice in Parser, otherwise a written value would split at the wrong
            // level when read back.
            char sep = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            if (idNumber != null)
            {
                strB.Append(idNumber.ToString(encodingChars, true));
                str.Append(strB);
                strB = new StringBuilder();
            }
            else
            {
                // The first part has no separator before it, so a missing one adds nothing; later
                // missing parts add separators to strB that are written only once a later part is
                // present, so the position of each present part matches its parse index on
                // read-back.
            }
            if (familyName != null)
            {
                // A present part appends its own separator after any pending ones. Example:
                // idNumber "1", familyName null, givenName "J": after familyName strB is "^", then
                // "^J" is added, so str becomes "1^^J" and "J" parses back at index 2.
                strB.Append(sep);
                strB.Append(familyName.ToString(encodingChars, true));
                str.Append(strB);
                strB = new StringBuilder();
            }
            else
            {
                // An absent part owes one separator; it stays in strB until a present part flushes
                // it.
                strB.Append(sep);
            }
            if (givenName != null)
            {
                strB.Append(sep);
                strB.Append(givenName.ToString(encodingChars, true));
                str.Append(strB);
                strB = new StringBuilder();
            }
            else
            {
                strB.Append(sep);
            }
            if (secondAndFurtherGivenNamesOrInitialsThereof != null)
            {
                strB.Append(sep);
                strB.Append(secondAndFurtherGivenNamesOrInitialsThereof.ToString(encodingChars, true));
                str.Append(strB);
                strB = new StringBuilder();
            }
            else
            {
                strB.Append(sep);
            }
            if (suffixEGJrOrIii != null)
            {
                strB.Append(sep);
                strB.Append(suffixEGJrOrIii.ToString(encodingChars, true));
                str.Append(strB);
                strB = new StringBuilder();
            }
            else
            {
                strB.Append(sep);
            }
            if (prefixEGDr != null)
            {
                strB.Append(sep);
                strB.Append(prefixEGDr.ToString(encodingChars, true));
                str.Append(strB);
                strB = new StringBuilder();
            }
            else
            {
                strB.Append(sep);
            }
            if (degreeEGMd != null)
            {
                strB.Append(sep);
                strB.Append(degreeEGMd.ToString(encodingChars, true));
                str.Append(strB);
                strB = new StringBuilder();
            }
            else
            {
                strB.Append(sep);
            }
            if (sourceTable != null)
            {
                strB.Append(sep);
                strB.Append(sourceTable.ToString(encodingChars, true));
                str.Append(strB);
                strB = new StringBuilder();
            }
            else
            {
                strB.Append(sep);
            }
            if (assigningAuthorityNamespaceId != null)
            {
                strB.Append(sep);
                strB.Append(assigningAuthorityNamespaceId.ToString(encodingChars, true));
                str.Append(strB);
                strB = new StringBuilder();
            }
            else
            {
                strB.Append(sep);
            }
            if (assigningAuthorityUniversalId != null)
            {
                strB.Append(sep);
                strB.Append(assigningAuthorityUniversalId.ToString(encodingChars, true));
                str.Append(strB);
                strB = new StringBuilder();
            }
            else
            {
                strB.Append(sep);
            }
            if (assigningAuthorityUniversalIdType != null)
            {
                strB.Append(sep);
                strB.Append(assigningAuthorityUniversalIdType.ToString(encodingChars, true));
                str.Append(strB);
                strB = new StringBuilder();
            }
            else
            {
                strB.Append(sep);
            }
            // Separators still pending in strB are dropped, so trailing absent parts leave no
            // trailing separators: with only idNumber "1" set the result is "1", and with every
            // part null it is an empty string.
            return str.ToString();
        }
    }
}
