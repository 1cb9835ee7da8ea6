/*
 * Holds an organization name and its identifier details as ten fields, nine of them child data
 * types and one, idNumber, a plain string, and converts them to and from a delimited string. The
 * parsing constructors pass the input and encoding characters to the base class's DataTypeParser,
 * and the overridden Parser assigns each non-empty piece to a field by its position.
 * DataTypeToString writes the fields back in that order, rendering each child in subcomponent
 * mode. A separator for a missing field is held back and written only if some later field is
 * present, so trailing missing fields add no separators.
 */
using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    /// <summary>
    /// Organization name
    /// </summary>
    public class XON_DataType : DataType
    {
        private ST_DataType _organizationName;
        /// <summary>
        /// Organization Name
        /// </summary>
        public ST_DataType organizationName{ get { return _organizationName; } set { _organizationName = value; } }

        private CWE_DataType _organizationNameTypeCode;
        /// <summary>
        /// Organization Name Type Code
        /// </summary>
        public CWE_DataType organizationNameTypeCode{ get { return _organizationNameTypeCode; } set { _organizationNameTypeCode = value; } }

        /// <summary>
        /// Kept as a raw string: Parser stores its piece without building a child type, and
        /// DataTypeToString writes it verbatim, so any separator characters inside it go into the
        /// output unchanged.
        /// </summary>
        private string _idNumber;
        /// <summary>
        /// ID Number
        /// </summary>
        public string idNumber{ get { return _idNumber; } set { _idNumber = value; } }

        private NM_DataType _identifierCheckDigit;
        /// <summary>
        /// Identifier Check Digit
        /// </summary>
        public NM_DataType identifierCheckDigit{ get { return _identifierCheckDigit; } set { _identifierCheckDigit = value; } }

        private ID_DataType _checkDigitScheme;
        /// <summary>
        /// Check Digit Scheme
        /// </summary>
        public ID_DataType checkDigitScheme{ get { return _checkDigitScheme; } set { _checkDigitScheme = value; } }

        /// <summary>
        /// assigningAuthority and assigningFacility share the HD type; only position 5 versus 7
        /// tells them apart, both in Parser and in DataTypeToString.
        /// </summary>
        private HD_DataType _assigningAuthority;
        /// <summary>
        /// Assigning Authority
        /// </summary>
        public HD_DataType assigningAuthority{ get { return _assigningAuthority; } set { _assigningAuthority = value; } }

        private ID_DataType _identifierTypeCode;
        /// <summary>
        /// Identifier Type Code
        /// </summary>
        public ID_DataType identifierTypeCode{ get { return _identifierTypeCode; } set { _identifierTypeCode = value; } }

        private HD_DataType _assigningFacility;
        /// <summary>
        /// Assigning Facility
        /// </summary>
        public HD_DataType assigningFacility{ get { return _assigningFacility; } set { _assigningFacility = value; } }

        private ID_DataType _nameRepresentationCode;
        /// <summary>
        /// Name Representation Code
        /// </summary>
        public ID_DataType nameRepresentationCode{ get { return _nameRepresentationCode; } set { _nameRepresentationCode = value; } }

        private ST_DataType _organizationIdentifier;
        /// <summary>
        /// Organization Identifier
        /// </summary>
        public ST_DataType organizationIdentifier{ get { return _organizationIdentifier; } set { _organizationIdentifier = value; } }

        /// <summary>
        /// Constructor
        /// </summary>
        public XON_DataType(){}

        /// <summary>
        /// Constructor
        /// </summary>
        public XON_DataType(string str, bool isSubcomponent)
            : base()
        {
            // Uses a fresh default array of four encoding characters when the caller gives none.
            DataTypeParser(str, new char[]{'^', '~', '\\', '&'}, isSubcomponent);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public XON_DataType(string str, char[] encodingChars, bool isSubcomponent)
            : base()
        {
            // encodingChars is indexed with SUBCOMPONENT_SEPERATOR and COMPONENT_SEPERATOR, so it
            // must be long enough for both indexes, or IndexOutOfRangeException follows.
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
        /// <summary>
        /// Shorthand that passes false as isSubcomponent, selecting the component-level separator
        /// for splitting and writing.
        /// </summary>
        public XON_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }

        /// <summary>
        /// Parser
        /// </summary>
        protected override void Parser(String str, char[] encodingChars, bool isSubComponent)
        {
            // Split breaks only on the component separator, or on encodingChars[SUBCOMPONENT_SEPERATOR] in subcomponent mode.
            // The index i therefore counts pieces separated by that one character.
            String[] splitComponents = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            // Pieces past index 9 are ignored, and an empty piece leaves its field null but still
            // counts toward i, so later fields keep their positions.
            for (int i = 0; i < splitComponents.Length; i++)
            {
                if (splitComponents[i] != "")
                {
                    if (i == 0)
                    {
                        // Each child is parsed in subcomponent mode (true), so it writes itself
                        // back using encodingChars[SUBCOMPONENT_SEPERATOR].
                        organizationName = new ST_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 1)
                    {
                        organizationNameTypeCode = new CWE_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 2)
                    {
                        // Assigned as-is, with no child parsing and no use of encodingChars.
                        idNumber = splitComponents[i];
                    }
                    if (i == 3)
                    {
                        identifierCheckDigit = new NM_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 4)
                    {
                        checkDigitScheme = new ID_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 5)
                    {
                        assigningAuthority = new HD_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 6)
                    {
                        identifierTypeCode = new ID_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 7)
                    {
                        assigningFacility = new HD_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 8)
                    {
                        nameRepresentationCode = new ID_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 9)
                    {
                        organizationIdentifier = new ST_DataType(splitComponents[i], encodingChars, true);
                    }
                }
            }
        }

        /// <summary>
        /// Returns HL7 string representation of this data type.
        /// </summary>
        protected override String DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder dataType = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            // In subcomponent mode the fields are joined with encodingChars[SUBCOMPONENT_SEPERATOR] instead of
            // encodingChars[COMPONENT_SEPERATOR].
            char component = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];

            // Unlike every later field, a null organizationName queues no separator, because
            // position 0 needs none before it.
            if (organizationName != null)
            {
                temp.Append(organizationName.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            // For example, organizationName "N", a null organizationNameTypeCode and idNumber "7"
            // give N, separator, separator, 7: the null type code leaves one separator in temp,
            // and idNumber adds its own.
            if (organizationNameTypeCode != null)
            {
                temp.Append(component);
                temp.Append(organizationNameTypeCode.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            // Only null counts as missing here, so an idNumber set to an empty string still writes
            // its separator and keeps later positions; Parser itself never stores an empty piece.
            if (idNumber != null)
            {
                temp.Append(component);
                temp.Append(idNumber);
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            if (identifierCheckDigit != null)
            {
                temp.Append(component);
                temp.Append(identifierCheckDigit.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            if (checkDigitScheme != null)
            {
                temp.Append(component);
                temp.Append(checkDigitScheme.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            if (assigningAuthority != null)
            {
                temp.Append(component);
                temp.Append(assigningAuthority.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            if (identifierTypeCode != null)
            {
                temp.Append(component);
                temp.Append(identifierTypeCode.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            if (assigningFacility != null)
            {
                temp.Append(component);
                temp.Append(assigningFacility.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            if (nameRepresentationCode != null)
            {
                temp.Append(component);
                temp.Append(nameRepresentationCode.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            if (organizationIdentifier != null)
            {
                temp.Append(component);
                temp.Append(organizationIdentifier.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            // Separators still pending in temp are dropped; with every field null the result is an
            // empty string.
            return dataType.ToString();
        }
    }
}
