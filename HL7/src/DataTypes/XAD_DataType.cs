/*
 * Converts an extended address between its delimited text form and 23 typed properties, one for
 * each component position. The constructors pass the text and separators to the inherited
 * DataTypeParser. Parser splits the text on a single separator and builds a child object from each
 * non-empty piece, except one piece that stays a raw string. DataTypeToString walks the same
 * properties in the same order. It writes each set property after its separator and holds back the
 * separators of unset ones until a later set property needs them. Parser and DataTypeToString
 * share one index-to-property order, so changing it in one place alone shifts every later
 * component.
 */
using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    /// <summary>
    /// Extended address
    /// </summary>
    public class XAD_DataType : DataType
    {
        /// <summary>
        /// Read from piece 0, and the only component written without a leading separator. When it
        /// is null, nothing stands in its place, and the separators of later set components still
        /// put them at index 1 or beyond.
        /// </summary>
        private SAD_DataType _streetAddress;
        /// <summary>
        /// Street Address
        /// </summary>
        public SAD_DataType streetAddress{ get { return _streetAddress; } set { _streetAddress = value; } }

        /// <summary>
        /// Read from piece 1. With only this set to "O" and city set to "C", writing gives "^O^C",
        /// and Parser splits that into an empty piece 0, "O" and "C".
        /// </summary>
        private ST_DataType _otherDesignation;
        /// <summary>
        /// Other Designation
        /// </summary>
        public ST_DataType otherDesignation{ get { return _otherDesignation; } set { _otherDesignation = value; } }

        private ST_DataType _city;
        /// <summary>
        /// City
        /// </summary>
        public ST_DataType city{ get { return _city; } set { _city = value; } }

        private ST_DataType _stateOrProvince;
        /// <summary>
        /// State or Province
        /// </summary>
        public ST_DataType stateOrProvince{ get { return _stateOrProvince; } set { _stateOrProvince = value; } }

        private ST_DataType _zipOrPostalCode;
        /// <summary>
        /// Zip or Postal Code
        /// </summary>
        public ST_DataType zipOrPostalCode{ get { return _zipOrPostalCode; } set { _zipOrPostalCode = value; } }

        /// <summary>
        /// Pieces 5 and 6, country and addressType, are both ID_DataType, so only their position
        /// tells them apart in both directions.
        /// </summary>
        private ID_DataType _country;
        /// <summary>
        /// Country
        /// </summary>
        public ID_DataType country{ get { return _country; } set { _country = value; } }

        private ID_DataType _addressType;
        /// <summary>
        /// Address Type
        /// </summary>
        public ID_DataType addressType{ get { return _addressType; } set { _addressType = value; } }

        private ST_DataType _otherGeographicDesignation;
        /// <summary>
        /// Other Geographic Designation
        /// </summary>
        public ST_DataType otherGeographicDesignation{ get { return _otherGeographicDesignation; } set { _otherGeographicDesignation = value; } }

        /// <summary>
        /// countyParishCode (piece 8) and censusTract (piece 9) are CWE_DataType, as are
        /// expirationReason (14) and protectionCode (21). Position alone decides which property a
        /// coded value lands in.
        /// </summary>
        private CWE_DataType _countyParishCode;
        /// <summary>
        /// County/Parish Code
        /// </summary>
        public CWE_DataType countyParishCode{ get { return _countyParishCode; } set { _countyParishCode = value; } }

        private CWE_DataType _censusTract;
        /// <summary>
        /// Census Tract
        /// </summary>
        public CWE_DataType censusTract{ get { return _censusTract; } set { _censusTract = value; } }

        private ID_DataType _addressRepresentationCode;
        /// <summary>
        /// Address Representation Code
        /// </summary>
        public ID_DataType addressRepresentationCode{ get { return _addressRepresentationCode; } set { _addressRepresentationCode = value; } }

        /// <summary>
        /// Piece 11 is stored as text rather than a child object. Parser never assigns an empty
        /// string here, because it skips empty pieces, so a parsed instance holds either null or
        /// non-empty text.
        /// </summary>
        private string _addressValidityRange;
        /// <summary>
        /// Address Validity Range
        /// </summary>
        public string addressValidityRange{ get { return _addressValidityRange; } set { _addressValidityRange = value; } }

        /// <summary>
        /// Pieces 12 and 13 both become DTM_DataType. The effective value precedes the expiration
        /// value in both Parser and DataTypeToString.
        /// </summary>
        private DTM_DataType _effectiveDate;
        /// <summary>
        /// Effective Date
        /// </summary>
        public DTM_DataType effectiveDate{ get { return _effectiveDate; } set { _effectiveDate = value; } }

        private DTM_DataType _expirationDate;
        /// <summary>
        /// Expiration Date
        /// </summary>
        public DTM_DataType expirationDate{ get { return _expirationDate; } set { _expirationDate = value; } }

        private CWE_DataType _expirationReason;
        /// <summary>
        /// Expiration Reason
        /// </summary>
        public CWE_DataType expirationReason{ get { return _expirationReason; } set { _expirationReason = value; } }

        private ID_DataType _temporaryIndicator;
        /// <summary>
        /// Temporary Indicator
        /// </summary>
        public ID_DataType temporaryIndicator{ get { return _temporaryIndicator; } set { _temporaryIndicator = value; } }

        private ID_DataType _badAddressIndicator;
        /// <summary>
        /// Bad Address Indicator
        /// </summary>
        public ID_DataType badAddressIndicator{ get { return _badAddressIndicator; } set { _badAddressIndicator = value; } }

        private ID_DataType _addressUsage;
        /// <summary>
        /// Address Usage
        /// </summary>
        public ID_DataType addressUsage{ get { return _addressUsage; } set { _addressUsage = value; } }

        private ST_DataType _addressee;
        /// <summary>
        /// Addressee
        /// </summary>
        public ST_DataType addressee{ get { return _addressee; } set { _addressee = value; } }

        private ST_DataType _comment;
        /// <summary>
        /// Comment
        /// </summary>
        public ST_DataType comment{ get { return _comment; } set { _comment = value; } }

        /// <summary>
        /// preferenceOrder, read from piece 20, is the only NM_DataType component of this type.
        /// </summary>
        private NM_DataType _preferenceOrder;
        /// <summary>
        /// Preference Order
        /// </summary>
        public NM_DataType preferenceOrder{ get { return _preferenceOrder; } set { _preferenceOrder = value; } }

        private CWE_DataType _protectionCode;
        /// <summary>
        /// Protection Code
        /// </summary>
        public CWE_DataType protectionCode{ get { return _protectionCode; } set { _protectionCode = value; } }

        /// <summary>
        /// Piece 22, the last position handled. With only this set, writing emits 21 pending
        /// separators from fields 1 to 21 plus its own, then the value. Parser then sees 23 pieces
        /// and puts the value back at index 22.
        /// </summary>
        private EI_DataType _addressIdentifier;
        /// <summary>
        /// Address Identifier
        /// </summary>
        public EI_DataType addressIdentifier{ get { return _addressIdentifier; } set { _addressIdentifier = value; } }

        /// <summary>
        /// Constructor
        /// </summary>
        public XAD_DataType(){}

        /// <summary>
        /// Constructor
        /// </summary>
        public XAD_DataType(string str, bool isSubcomponent)
            : base()
        {
            // Default separators: index 0 ('^') separates components and index 3 ('&') separates
            // subcomponents. DataTypeToString reads those two positions, so a caller-supplied
            // array must keep the same order.
            DataTypeParser(str, new char[]{'^', '~', '\\', '&'}, isSubcomponent);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public XAD_DataType(string str, char[] encodingChars, bool isSubcomponent)
            : base()
        {
            // encodingChars must hold at least four characters, because DataTypeToString indexes
            // position 3.
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
        /// <summary>
        /// Same as the three-argument constructor with isSubcomponent false, so Parser splits on
        /// encodingChars[COMPONENT_SEPERATOR]. In that mode the split reads only that entry of the
        /// array.
        /// </summary>
        public XAD_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }

        /// <summary>
        /// Parser
        /// </summary>
        protected override void Parser(String str, char[] encodingChars, bool isSubComponent)
        {
            // Split breaks only on the separator that DataTypeToString joins with, so other
            // encoding characters stay inside their piece. The index i therefore counts components.
            String[] splitComponents = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            // The loop visits every piece, including empty and surplus ones. Text with no
            // separator gives one piece, so all of it becomes streetAddress. An empty str gives a
            // single empty piece and leaves every property null.
            for (int i = 0; i < splitComponents.Length; i++)
            {
                // An empty piece leaves its property null. DataTypeToString later writes a null
                // property as an empty slot.
                if (splitComponents[i] != "")
                {
                    // Piece positions 0 to 22 map to properties in declaration order. Pieces past
                    // index 22 are ignored.
                    if (i == 0)
                    {
                        // Each child is parsed in subcomponent mode (true), so it writes itself
                        // back using encodingChars[SUBCOMPONENT_SEPERATOR].
                        streetAddress = new SAD_DataType(splitComponents[i], encodingChars, true);
                    }
                    // Pieces 1 to 4 all become ST_DataType. Only the index separates
                    // otherDesignation, city, stateOrProvince and zipOrPostalCode.
                    if (i == 1)
                    {
                        otherDesignation = new ST_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 2)
                    {
                        city = new ST_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 3)
                    {
                        stateOrProvince = new ST_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 4)
                    {
                        zipOrPostalCode = new ST_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 5)
                    {
                        country = new ID_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 6)
                    {
                        addressType = new ID_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 7)
                    {
                        otherGeographicDesignation = new ST_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 8)
                    {
                        countyParishCode = new CWE_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 9)
                    {
                        censusTract = new CWE_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 10)
                    {
                        addressRepresentationCode = new ID_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 11)
                    {
                        // addressValidityRange is kept as the raw piece text. It is not wrapped in
                        // a data type, so it is written back unchanged.
                        addressValidityRange = splitComponents[i];
                    }
                    if (i == 12)
                    {
                        effectiveDate = new DTM_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 13)
                    {
                        expirationDate = new DTM_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 14)
                    {
                        expirationReason = new CWE_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 15)
                    {
                        temporaryIndicator = new ID_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 16)
                    {
                        badAddressIndicator = new ID_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 17)
                    {
                        addressUsage = new ID_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 18)
                    {
                        addressee = new ST_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 19)
                    {
                        comment = new ST_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 20)
                    {
                        preferenceOrder = new NM_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 21)
                    {
                        protectionCode = new CWE_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 22)
                    {
                        addressIdentifier = new EI_DataType(splitComponents[i], encodingChars, true);
                    }
                }
            }
        }

        /// <summary>
        /// Returns HL7 string representation of this data type.
        /// </summary>
        protected override String DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            // dataType holds committed output. temp holds separators for null fields that are
            // still pending. Pending separators are committed only when a later non-null field is
            // written, so trailing empty components are dropped. Example: with only streetAddress
            // "S" and city "C" set, the result is "S^^C".
            StringBuilder dataType = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            // In subcomponent mode the fields are joined with encodingChars[SUBCOMPONENT_SEPERATOR] instead of
            // encodingChars[COMPONENT_SEPERATOR].
            char component = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];

            if (streetAddress != null)
            {
                // The first field gets no leading separator. Every later non-null field prepends
                // one.
                temp.Append(streetAddress.ToString(encodingChars, true));
                dataType.Append(temp);
                // temp is reset after each commit so the separators already written are not
                // appended twice.
                temp = new StringBuilder();
            }
            else
            {
                // A null first field adds no separator of its own.
            }
            // From here on each block follows one pattern. A set field commits any pending
            // separators, then its own separator and its text; an unset field only adds one
            // pending separator. With only otherDesignation "O" set, "^O" is committed and the 21
            // separators from later null fields are dropped.
            if (otherDesignation != null)
            {
                temp.Append(component);
                temp.Append(otherDesignation.ToString(encodingChars, true));
                // No separators can be pending here, because a null streetAddress adds none, so
                // temp holds exactly one separator and the value.
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            // With streetAddress and otherDesignation null and city "C", temp already holds "^"
            // from otherDesignation, so "^^C" is committed. Parser splits that back into two empty
            // pieces and city.
            if (city != null)
            {
                temp.Append(component);
                temp.Append(city.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            if (stateOrProvince != null)
            {
                temp.Append(component);
                temp.Append(stateOrProvince.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            if (zipOrPostalCode != null)
            {
                temp.Append(component);
                temp.Append(zipOrPostalCode.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            if (country != null)
            {
                temp.Append(component);
                temp.Append(country.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            if (addressType != null)
            {
                temp.Append(component);
                temp.Append(addressType.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            if (otherGeographicDesignation != null)
            {
                temp.Append(component);
                temp.Append(otherGeographicDesignation.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            if (countyParishCode != null)
            {
                temp.Append(component);
                temp.Append(countyParishCode.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            if (censusTract != null)
            {
                temp.Append(component);
                temp.Append(censusTract.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            if (addressRepresentationCode != null)
            {
                temp.Append(component);
                temp.Append(addressRepresentationCode.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            // The only test is for null, so an empty string counts as set. It commits all pending
            // separators plus its own and adds no text, so the output ends in a separator. Parsing
            // that output leaves addressValidityRange null.
            if (addressValidityRange != null)
            {
                temp.Append(component);
                // The raw string is appended as stored, with no conversion through encodingChars.
                temp.Append(addressValidityRange);
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            if (effectiveDate != null)
            {
                temp.Append(component);
                temp.Append(effectiveDate.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            if (expirationDate != null)
            {
                temp.Append(component);
                temp.Append(expirationDate.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            if (expirationReason != null)
            {
                temp.Append(component);
                temp.Append(expirationReason.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            if (temporaryIndicator != null)
            {
                temp.Append(component);
                temp.Append(temporaryIndicator.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            if (badAddressIndicator != null)
            {
                temp.Append(component);
                temp.Append(badAddressIndicator.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            if (addressUsage != null)
            {
                temp.Append(component);
                temp.Append(addressUsage.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            if (addressee != null)
            {
                temp.Append(component);
                temp.Append(addressee.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            if (comment != null)
            {
                temp.Append(component);
                temp.Append(comment.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            if (preferenceOrder != null)
            {
                temp.Append(component);
                temp.Append(preferenceOrder.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            if (protectionCode != null)
            {
                temp.Append(component);
                temp.Append(protectionCode.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            // Last block. If addressIdentifier is null, the separator added here and any still
            // pending are never committed. If it is set, this method writes exactly 22 top-level
            // separators, because each of fields 1 to 22 contributes one, whether committed at
            // once or held until now.
            if (addressIdentifier != null)
            {
                temp.Append(component);
                temp.Append(addressIdentifier.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            // Separators still held in temp are discarded here, which trims trailing empty
            // components.
            return dataType.ToString();
        }
    }
}
