using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    /// <summary>
    /// The Coded with Exceptions (CWE) data type is used to transmit codes 
    /// in which the sender needs to transmit text,
    /// an alternative code, the text associated with an alternative code and more 
    /// than one alternative encoding scheme.
    /// </summary>
    public class CWE_DataType: DataType
    {
        ST_DataType _identifier;
        ST_DataType _text;
        ID_DataType _nameOfCodingSystem;
        ST_DataType _alternateIdentifier;
        ST_DataType _alternateText;
        ID_DataType _nameOfAlternateCodingSystem;
        ST_DataType _codingSystemVersionId;
        ST_DataType _alternateCodingSystemVersionId;
        ST_DataType _originalText;
        ST_DataType _secondAlternateIdentifier;
        ST_DataType _secondAlternateText;
        ID_DataType _nameOfSecondAlternateCodingSystem;
        ST_DataType _secondAlternateCodingSystemVersionId;
        ST_DataType _codingSystemOid;
        ST_DataType _valueSetOid;
        DTM_DataType _valueSetVersionId;
        ST_DataType _alternateCodingSystemOid;
        ST_DataType _alternateValueSetOid;
        DTM_DataType _alternateValueSetVersionId;
        ST_DataType _secondAlternateCodingSystemOid;
        ST_DataType _secondAlternateValueSetOid;
        DTM_DataType _secondAlternateValueSetVersionId;

        /// <summary>
        /// Get or set identifier that is the primary identifier for the alternative coding system.
        /// </summary>
        public ST_DataType identifier
        {
            get { return _identifier; }
            set { _identifier = value; }
        }


        /// <summary>
        /// Get or set the text associated with the primary identifier for the alternative coding system.
        /// </summary>
        public ST_DataType text
        {
            get { return _text; }
            set { _text = value; }
        }


        /// <summary>
        /// Get or set the name of the primary coding system.
        /// </summary>
        public ID_DataType nameOfCodingSystem
        {
            get { return _nameOfCodingSystem; }
            set { _nameOfCodingSystem = value; }
        }


        /// <summary>
        /// Get or set the alternate identifier that might be provided if the sending system 
        /// has the ability to send the local system.
        /// </summary>
        public ST_DataType alternateIdentifier
        {
            get { return _alternateIdentifier; }
            set { _alternateIdentifier = value; }
        }


        /// <summary>
        /// Get or set the text associated with the alternate identifier that might be sent. 
        /// Ordinarily the text from the coding system used in the sending system is sent because 
        /// the sending system does not know enough about the intentions of the receiver to determine the “best” text to send.
        /// </summary>
        public ST_DataType alternateText
        {
            get { return _alternateText; }
            set { _alternateText = value; }
        }


        /// <summary>
        /// Get or set the name of the coding system that defines the alternate coding system identifier.
        /// </summary>
        public ID_DataType nameOfAlternateCodingSystem
        {
            get { return _nameOfAlternateCodingSystem; }
            set { _nameOfAlternateCodingSystem = value; }
        }


        /// <summary>
        /// Get or set the version identifier for the coding system identified in CWE.1
        /// </summary>
        public ST_DataType codingSystemVersionId
        {
            get { return _codingSystemVersionId; }
            set { _codingSystemVersionId = value; }
        }


        /// <summary>
        /// Get or set the version of the alternate coding system identified in CWE.5
        /// </summary>
        public ST_DataType alternateCodingSystemVersionId
        {
            get { return _alternateCodingSystemVersionId; }
            set { _alternateCodingSystemVersionId = value; }
        }


        /// <summary>
        /// Get or set the text that is originally entered by the person doing the coding if the sending application provides this information.
        /// </summary>
        public ST_DataType originalText
        {
            get { return _originalText; }
            set { _originalText = value; }
        }


        /// <summary>
        /// Get or set a secondary Alternate Identifier.
        /// </summary>
        public ST_DataType secondAlternateIdentifier
        {
            get { return _secondAlternateIdentifier; }
            set { _secondAlternateIdentifier = value; }
        }


        /// <summary>
        /// Get or set text associated with the second alternate identifier.
        /// </summary>
        public ST_DataType secondAlternateText
        {
            get { return _secondAlternateText; }
            set { _secondAlternateText = value; }
        }


        /// <summary>
        /// Get or set the name of the coding system that defines the second alternate coding system identifier.
        /// </summary>
        public ID_DataType nameOfSecondAlternateCodingSystem
        {
            get { return _nameOfSecondAlternateCodingSystem; }
            set { _nameOfSecondAlternateCodingSystem = value; }
        }


        /// <summary>
        /// Get or set the version of the second alternate coding system identified in CWE.12.
        /// </summary>
        public ST_DataType secondAlternateCodingSystemVersionId
        {
            get { return _secondAlternateCodingSystemVersionId; }
            set { _secondAlternateCodingSystemVersionId = value; }
        }


        /// <summary>
        /// Get or set the OID for the coding system in CWE.1
        /// </summary>
        public ST_DataType codingSystemOid
        {
            get { return _codingSystemOid; }
            set { _codingSystemOid = value; }
        }


        /// <summary>
        /// Get or set the Object Identifier for the value set on which this coded element is based.
        /// </summary>
        public ST_DataType valueSetOid
        {
            get { return _valueSetOid; }
            set { _valueSetOid = value; }
        }


        /// <summary>
        /// Get or set the Version Identifier for the value set.
        /// </summary>
        public DTM_DataType valueSetVersionId
        {
            get { return _valueSetVersionId; }
            set { _valueSetVersionId = value; }
        }


        /// <summary>
        /// Get or set OID for the alternate coding system
        /// </summary>
        public ST_DataType alternateCodingSystemOid
        {
            get { return _alternateCodingSystemOid; }
            set { _alternateCodingSystemOid = value; }
        }


        /// <summary>
        /// Get or set the OID identifying the value set of the alternate coded element.
        /// </summary>
        public ST_DataType alternateValueSetOid
        {
            get { return _alternateValueSetOid; }
            set { _alternateValueSetOid = value; }
        }


        /// <summary>
        /// Get or set the Version Identifier for the alternate value set.
        /// </summary>
        public DTM_DataType alternateValueSetVersionId
        {
            get { return _alternateValueSetVersionId; }
            set { _alternateValueSetVersionId = value; }
        }


        /// <summary>
        /// Get or set the OID identifying the second alternate coding system.
        /// </summary>
        public ST_DataType secondAlternateCodingSystemOid
        {
            get { return _secondAlternateCodingSystemOid; }
            set { _secondAlternateCodingSystemOid = value; }
        }


        /// <summary>
        /// Get or set the OID of the value set of the second alternate coded element.
        /// </summary>
        public ST_DataType secondAlternateValueSetOid
        {
            get { return _secondAlternateValueSetOid; }
            set { _secondAlternateValueSetOid = value; }
        }


        /// <summary>
        /// Get or set the Version Identifier for the second alternate value set.
        /// </summary>
        public DTM_DataType secondAlternateValueSetVersionId
        {
            get { return _secondAlternateValueSetVersionId; }
            set { _secondAlternateValueSetVersionId = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CWE_DataType() { }

        /// <summary>
        /// Constructor that initializes the composite type fields
        /// in the CWE (Coded with Exceptions) object
        /// </summary>
        /// <param name="str">the input CWE (Coded with Exceptions) string</param>
        /// <param name="isSubcomponent">indicates whether this datatype is a subcomponent</param>
        public CWE_DataType(string str, bool isSubcomponent)
        {
            // Default separators in order: component, repetition, escape and subcomponent. The
            // encoder uses index 0 and index 3.
            char[] encodingChars = { '^', '~', '\\', '&' };
            DataTypeParser(str, encodingChars, isSubcomponent);
        }

        /// <summary>
        /// Constructor that initializes the composite type fields
        /// in the CWE (Coded with Exceptions) object
        /// </summary>
        /// <param name="str">the input CWE (Coded with Exceptions) string</param>
        /// <param name="encodingChars">contains the separators</param>
        /// <param name="isSubcomponent">indicates whether this datatype is a subcomponent</param>
        public CWE_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            // A caller-supplied array must keep this order and have at least four entries.
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
        public CWE_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }

        /// <summary>
        /// Parser that decodes the input string to CWE (Coded with Exceptions) 
        /// elements and store those elements in the DataType object
        /// </summary>
        /// <param name="str">the input CWE (Coded with Exceptions) string</param>
        /// <param name="encodingChars">contains the separators</param>
        /// <param name="isSubComponent">indicate whether this datatype is a subcomponent</param>
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            // Parts are split only at the separator the encoder joins with: '&' (index 3) for a
            // subcomponent and '^' (index 0) otherwise.
            string[] items = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            // Positions 0 to 21 map to the 22 properties in declaration order. Items past 21 are
            // ignored, and a null str throws from Split.
            for (int i = 0; i < items.Length; i++)
            {
                // Skipped empty items leave their property unchanged. "E11^Diabetes^I10" sets only
                // the first three properties and leaves the other nineteen null.
                if (items[i] != "")
                {
                    // Every part is parsed as a subcomponent. DTM parts (positions 15, 18 and 21)
                    // are given the same separators as the strings.
                    if (i == 0)
                        this.identifier = new ST_DataType(items[i], encodingChars, true);
                    else if (i == 1)
                        this.text = new ST_DataType(items[i], encodingChars, true);
                    else if (i == 2)
                        this.nameOfCodingSystem = new ID_DataType(items[i], encodingChars, true);
                    else if (i == 3)
                        this.alternateIdentifier = new ST_DataType(items[i], encodingChars, true);
                    else if (i == 4)
                        this.alternateText = new ST_DataType(items[i], encodingChars, true);
                    else if (i == 5)
                        this.nameOfAlternateCodingSystem = new ID_DataType(items[i], encodingChars, true);
                    else if (i == 6)
                        this.codingSystemVersionId = new ST_DataType(items[i], encodingChars, true);
                    else if (i == 7)
                        this.alternateCodingSystemVersionId = new ST_DataType(items[i], encodingChars, true);
                    else if (i == 8)
                        this.originalText = new ST_DataType(items[i], encodingChars, true);
                    else if (i == 9)
                        this.secondAlternateIdentifier = new ST_DataType(items[i], encodingChars, true);
                    else if (i == 10)
                        this.secondAlternateText = new ST_DataType(items[i], encodingChars, true);
                    else if (i == 11)
                        this.nameOfSecondAlternateCodingSystem = new ID_DataType(items[i], encodingChars, true);
                    else if (i == 12)
                        this.secondAlternateCodingSystemVersionId = new ST_DataType(items[i], encodingChars, true);
                    else if (i == 13)
                        this.codingSystemOid = new ST_DataType(items[i], encodingChars, true);
                    else if (i == 14)
                        this.valueSetOid = new ST_DataType(items[i], encodingChars, true);
                    else if (i == 15)
                        this.valueSetVersionId = new DTM_DataType(items[i], encodingChars, true);
                    else if (i == 16)
                        this.alternateCodingSystemOid = new ST_DataType(items[i], encodingChars, true);
                    else if (i == 17)
                        this.alternateValueSetOid = new ST_DataType(items[i], encodingChars, true);
                    else if (i == 18)
                        this.alternateValueSetVersionId = new DTM_DataType(items[i], encodingChars, true);
                    else if (i == 19)
                        this.secondAlternateCodingSystemOid = new ST_DataType(items[i], encodingChars, true);
                    else if (i == 20)
                        this.secondAlternateValueSetOid = new ST_DataType(items[i], encodingChars, true);
                    else if (i == 21)
                        this.secondAlternateValueSetVersionId = new DTM_DataType(items[i], encodingChars, true);
                }
            }
        }

        /// <summary>
        /// Encoder that encodes the CWE (Coded with Exceptions) elements in the DataType object
        /// to string using the CWE (Coded with Exceptions) encoding rule
        /// </summary>
        /// <param name="encodingChars">contains the separators</param>
        /// <param name="isSubcomponent">indicate whether this datatype is a subcomponent</param>
        /// <returns>the encoded string using the CWE (Coded with Exceptions) encoding rule</returns>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder buffer = new StringBuilder();
            StringBuilder tempBuffer = new StringBuilder();
            // The join character is '&' (index 3) when this CWE is a subcomponent, as inside DLN,
            // and '^' otherwise.
            char subcomponentSeparator = (isSubcomponent) ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];

            // The identifier goes first, with no leading separator. Each later part prefixes one
            // separator, so the output positions match the parser's positions.
            if (this.identifier != null)
            {
                tempBuffer.Append(this.identifier.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
                tempBuffer.Append(string.Empty);

            // With only the first three parts set, the output is "E11^Diabetes^I10".
            if (this.text != null)
            {
                tempBuffer.Append(subcomponentSeparator);
                tempBuffer.Append(this.text.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
                tempBuffer.Append(subcomponentSeparator);

            // The encoder writes the parts in the same order that the parser reads them.
            // Reordering either one alone moves values into the wrong properties on a round trip.
            if (this.nameOfCodingSystem != null)
            {
                tempBuffer.Append(subcomponentSeparator);
                tempBuffer.Append(this.nameOfCodingSystem.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
                tempBuffer.Append(subcomponentSeparator);

            if (this.alternateIdentifier != null)
            {
                tempBuffer.Append(subcomponentSeparator);
                tempBuffer.Append(this.alternateIdentifier.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
                tempBuffer.Append(subcomponentSeparator);

            if (this.alternateText != null)
            {
                tempBuffer.Append(subcomponentSeparator);
                tempBuffer.Append(this.alternateText.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
                tempBuffer.Append(subcomponentSeparator);

            if (this.nameOfAlternateCodingSystem != null)
            {
                tempBuffer.Append(subcomponentSeparator);
                tempBuffer.Append(this.nameOfAlternateCodingSystem.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
                tempBuffer.Append(subcomponentSeparator);

            if (this.codingSystemVersionId != null)
            {
                tempBuffer.Append(subcomponentSeparator);
                tempBuffer.Append(this.codingSystemVersionId.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
                tempBuffer.Append(subcomponentSeparator);

            if (this.alternateCodingSystemVersionId != null)
            {
                tempBuffer.Append(subcomponentSeparator);
                tempBuffer.Append(this.alternateCodingSystemVersionId.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
                tempBuffer.Append(subcomponentSeparator);

            if (this.originalText != null)
            {
                tempBuffer.Append(subcomponentSeparator);
                tempBuffer.Append(this.originalText.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
                tempBuffer.Append(subcomponentSeparator);

            if (this.secondAlternateIdentifier != null)
            {
                tempBuffer.Append(subcomponentSeparator);
                tempBuffer.Append(this.secondAlternateIdentifier.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
                tempBuffer.Append(subcomponentSeparator);

            if (this.secondAlternateText != null)
            {
                tempBuffer.Append(subcomponentSeparator);
                tempBuffer.Append(this.secondAlternateText.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
                tempBuffer.Append(subcomponentSeparator);

            if (this.nameOfSecondAlternateCodingSystem != null)
            {
                tempBuffer.Append(subcomponentSeparator);
                tempBuffer.Append(this.nameOfSecondAlternateCodingSystem.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
                tempBuffer.Append(subcomponentSeparator);

            if (this.secondAlternateCodingSystemVersionId != null)
            {
                tempBuffer.Append(subcomponentSeparator);
                tempBuffer.Append(this.secondAlternateCodingSystemVersionId.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
                tempBuffer.Append(subcomponentSeparator);

            if (this.codingSystemOid != null)
            {
                tempBuffer.Append(subcomponentSeparator);
                tempBuffer.Append(this.codingSystemOid.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
                tempBuffer.Append(subcomponentSeparator);

            if (this.valueSetOid != null)
            {
                tempBuffer.Append(subcomponentSeparator);
                tempBuffer.Append(this.valueSetOid.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
                tempBuffer.Append(subcomponentSeparator);

            // The value set version is a DTM and is encoded by its own type, not as plain text.
            if (this.valueSetVersionId != null)
            {
                tempBuffer.Append(subcomponentSeparator);
                tempBuffer.Append(this.valueSetVersionId.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
                tempBuffer.Append(subcomponentSeparator);

            if (this.alternateCodingSystemOid != null)
            {
                tempBuffer.Append(subcomponentSeparator);
                tempBuffer.Append(this.alternateCodingSystemOid.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
                tempBuffer.Append(subcomponentSeparator);

            if (this.alternateValueSetOid != null)
            {
                tempBuffer.Append(subcomponentSeparator);
                tempBuffer.Append(this.alternateValueSetOid.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
                tempBuffer.Append(subcomponentSeparator);

            if (this.alternateValueSetVersionId != null)
            {
                tempBuffer.Append(subcomponentSeparator);
                tempBuffer.Append(this.alternateValueSetVersionId.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
                tempBuffer.Append(subcomponentSeparator);

            if (this.secondAlternateCodingSystemOid != null)
            {
                tempBuffer.Append(subcomponentSeparator);
                tempBuffer.Append(this.secondAlternateCodingSystemOid.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
                tempBuffer.Append(subcomponentSeparator);

            if (this.secondAlternateValueSetOid != null)
            {
                tempBuffer.Append(subcomponentSeparator);
                tempBuffer.Append(this.secondAlternateValueSetOid.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
                tempBuffer.Append(subcomponentSeparator);

            if (this.secondAlternateValueSetVersionId != null)
            {
                tempBuffer.Append(subcomponentSeparator);
                tempBuffer.Append(this.secondAlternateValueSetVersionId.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
                tempBuffer.Append(subcomponentSeparator);

            // The result holds only what was flushed into buffer. Text still pending in tempBuffer
            // is dropped.
            return buffer.ToString();
        }
    }
}
