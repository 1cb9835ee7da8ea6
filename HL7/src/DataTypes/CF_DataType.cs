using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
	/// <summary>
 	/// Class provides implementation for HL7 DataType "CF".
 	/// </summary>
	public class CF_DataType : DataType
	{
        /// <summary>
        /// Stores information about "Identifier" field.
        /// </summary>
        private ST_DataType identifierField;
        /// <summary>
        /// Stores information about "FormattedText" field.
        /// </summary>
        private FT_DataType formattedTextField;
        /// <summary>
        /// Stores information about "NameOfCodingSystem" field.
        /// </summary>
        private ID_DataType nameOfCodingSystemField;
        /// <summary>
        /// Stores information about "AlternateIdentifier" field.
        /// </summary>
        private ST_DataType alternateIdentifierField;
        /// <summary>
        /// Stores information about "AlternateFormattedText" field.
        /// </summary>
        private FT_DataType alternateFormattedTextField;
        /// <summary>
        /// Stores information about "NameOfAlternateCodingSystem" field.
        /// </summary>
        private ID_DataType nameOfAlternateCodingSystemField;
        /// <summary>
        /// Stores information about "CodingSystemVersionId" field.
        /// </summary>
        private ST_DataType codingSystemVersionIdField;
        /// <summary>
        /// Stores information about "AlternateCodingSystemVersionId" field.
        /// </summary>
        private ST_DataType alternateCodingSystemVersionIdField;
        /// <summary>
        /// Stores information about "OriginalText" field.
        /// </summary>
        private ST_DataType originalTextField;
        /// <summary>
        /// Stores information about "SecondAlternateIdentifier" field.
        /// </summary>
        private ST_DataType secondAlternateIdentifierField;
        /// <summary>
        /// Stores information about "SecondAlternateFormattedText" field.
        /// </summary>
        private FT_DataType secondAlternateFormattedTextField;
        /// <summary>
        /// Stores information about "NameOfSecondAlternateCodingSystem" field.
        /// </summary>
        private ID_DataType nameOfSecondAlternateCodingSystemField;
        /// <summary>
        /// Stores information about "SecondAlternateCodingSystemVersionId" field.
        /// </summary>
        private ST_DataType secondAlternateCodingSystemVersionIdField;
        /// <summary>
        /// Stores information about "CodingSystemOid" field.
        /// </summary>
        private ST_DataType codingSystemOidField;
        /// <summary>
        /// Stores information about "ValueSetOid" field.
        /// </summary>
        private ST_DataType valueSetOidField;
        /// <summary>
        /// Stores information about "ValueSetVersionId" field.
        /// </summary>
        private DTM_DataType valueSetVersionIdField;
        /// <summary>
        /// Stores information about "AlternateCodingSystemOid" field.
        /// </summary>
        private ST_DataType alternateCodingSystemOidField;
        /// <summary>
        /// Stores information about "AlternateValueSetOid" field.
        /// </summary>
        private ST_DataType alternateValueSetOidField;
        /// <summary>
        /// Stores information about "AlternateValueSetVersionId" field.
        /// </summary>
        private DTM_DataType alternateValueSetVersionIdField;
        /// <summary>
        /// Stores information about "SecondAlternateCodingSystemOid" field.
        /// </summary>
        private ST_DataType secondAlternateCodingSystemOidField;
        /// <summary>
        /// Stores information about "SecondAlternateValueSetOid" field.
        /// </summary>
        private ST_DataType secondAlternateValueSetOidField;
        /// <summary>
        /// Stores information about "SecondAlternateValueSetVersionId" field.
        /// </summary>
        private DTM_DataType secondAlternateValueSetVersionIdField;
        /// <summary>
        /// Defines getter and setter for "Identifier" field.
        /// </summary>
        public ST_DataType identifier {
            
            get { return this.identifierField; }
            set { this.identifierField = value; }
            
        }
        /// <summary>
        /// Defines getter and setter for "FormattedText" field.
        /// </summary>
        public FT_DataType formattedText {
            
            get { return this.formattedTextField; }
            set { this.formattedTextField = value; }
            
        }
        /// <summary>
        /// Defines getter and setter for "NameOfCodingSystem" field.
        /// </summary>
        public ID_DataType nameOfCodingSystem {
            
            get { return this.nameOfCodingSystemField; }
            set { this.nameOfCodingSystemField = value; }
            
        }
        /// <summary>
        /// Defines getter and setter for "AlternateIdentifier" field.
        /// </summary>
        public ST_DataType alternateIdentifier {
            
            get { return this.alternateIdentifierField; }
            set { this.alternateIdentifierField = value; }
            
        }
        /// <summary>
        /// Defines getter and setter for "AlternateFormattedText" field.
        /// </summary>
        public FT_DataType alternateFormattedText {
            
            get { return this.alternateFormattedTextField; }
            set { this.alternateFormattedTextField = value; }
            
        }
        /// <summary>
        /// Defines getter and setter for "NameOfAlternateCodingSystem" field.
        /// </summary>
        public ID_DataType nameOfAlternateCodingSystem {
            
            get { return this.nameOfAlternateCodingSystemField; }
            set { this.nameOfAlternateCodingSystemField = value; }
            
        }
        /// <summary>
        /// Defines getter and setter for "CodingSystemVersionId" field.
        /// </summary>
        public ST_DataType codingSystemVersionId {
            
            get { return this.codingSystemVersionIdField; }
            set { this.codingSystemVersionIdField = value; }
            
        }
        /// <summary>
        /// Defines getter and setter for "AlternateCodingSystemVersionId" field.
        /// </summary>
        public ST_DataType alternateCodingSystemVersionId {
            
            get { return this.alternateCodingSystemVersionIdField; }
            set { this.alternateCodingSystemVersionIdField = value; }
            
        }
        /// <summary>
        /// Defines getter and setter for "OriginalText" field.
        /// </summary>
        public ST_DataType originalText {
            
            get { return this.originalTextField; }
            set { this.originalTextField = value; }
            
        }
        /// <summary>
        /// Defines getter and setter for "SecondAlternateIdentifier" field.
        /// </summary>
        public ST_DataType secondAlternateIdentifier {
            
            get { return this.secondAlternateIdentifierField; }
            set { this.secondAlternateIdentifierField = value; }
            
        }
        /// <summary>
        /// Defines getter and setter for "SecondAlternateFormattedText" field.
        /// </summary>
        public FT_DataType secondAlternateFormattedText {
            
            get { return this.secondAlternateFormattedTextField; }
            set { this.secondAlternateFormattedTextField = value; }
            
        }
        /// <summary>
        /// Defines getter and setter for "NameOfSecondAlternateCodingSystem" field.
        /// </summary>
        public ID_DataType nameOfSecondAlternateCodingSystem {
            
            get { return this.nameOfSecondAlternateCodingSystemField; }
            set { this.nameOfSecondAlternateCodingSystemField = value; }
            
        }
        /// <summary>
        /// Defines getter and setter for "SecondAlternateCodingSystemVersionId" field.
        /// </summary>
        public ST_DataType secondAlternateCodingSystemVersionId {
            
            get { return this.secondAlternateCodingSystemVersionIdField; }
            set { this.secondAlternateCodingSystemVersionIdField = value; }
            
        }
        /// <summary>
        /// Defines getter and setter for "CodingSystemOid" field.
        /// </summary>
        public ST_DataType codingSystemOid {
            
            get { return this.codingSystemOidField; }
            set { this.codingSystemOidField = value; }
            
        }
        /// <summary>
        /// Defines getter and setter for "ValueSetOid" field.
        /// </summary>
        public ST_DataType valueSetOid {
            
            get { return this.valueSetOidField; }
            set { this.valueSetOidField = value; }
            
        }
        /// <summary>
        /// Defines getter and setter for "ValueSetVersionId" field.
        /// </summary>
        public DTM_DataType valueSetVersionId {
            
            get { return this.valueSetVersionIdField; }
            set { this.valueSetVersionIdField = value; }
            
        }
        /// <summary>
        /// Defines getter and setter for "AlternateCodingSystemOid" field.
        /// </summary>
        public ST_DataType alternateCodingSystemOid {
            
            get { return this.alternateCodingSystemOidField; }
            set { this.alternateCodingSystemOidField = value; }
            
        }
        /// <summary>
        /// Defines getter and setter for "AlternateValueSetOid" field.
        /// </summary>
        public ST_DataType alternateValueSetOid {
            
            get { return this.alternateValueSetOidField; }
            set { this.alternateValueSetOidField = value; }
            
        }
        /// <summary>
        /// Defines getter and setter for "AlternateValueSetVersionId" field.
        /// </summary>
        public DTM_DataType alternateValueSetVersionId {
            
            get { return this.alternateValueSetVersionIdField; }
            set { this.alternateValueSetVersionIdField = value; }
            
        }
        /// <summary>
        /// Defines getter and setter for "SecondAlternateCodingSystemOid" field.
        /// </summary>
        public ST_DataType secondAlternateCodingSystemOid {
            
            get { return this.secondAlternateCodingSystemOidField; }
            set { this.secondAlternateCodingSystemOidField = value; }
            
        }
        /// <summary>
        /// Defines getter and setter for "SecondAlternateValueSetOid" field.
        /// </summary>
        public ST_DataType secondAlternateValueSetOid {
            
            get { return this.secondAlternateValueSetOidField; }
            set { this.secondAlternateValueSetOidField = value; }
            
        }
        /// <summary>
        /// Defines getter and setter for "SecondAlternateValueSetVersionId" field.
        /// </summary>
        public DTM_DataType secondAlternateValueSetVersionId {
            
            get { return this.secondAlternateValueSetVersionIdField; }
            set { this.secondAlternateValueSetVersionIdField = value; }
            
        }
        /// <summary>
        /// Creates new empty CF.
        /// </summary>
        public CF_DataType():base() 
		{
        }

        /// <summary>
        /// Creates a CF datatype from a string, and default delimiters.
        /// </summary>
        /// <param name="str">The formatted string representing this datatype</param>
        /// <param name="isSubcomponent">Whether this datatype is a subcomponent</param>
        public CF_DataType(string str, bool isSubcomponent)
            : base()
        {
            // Default delimiters, in the order the writer indexes them: position 0 separates
            // components and position 3 separates subcomponents.
            DataTypeParser(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent);
        }

        /// <summary>
        /// Creates a CF datatype from a string, and specified delimiters.
        /// </summary>
        /// <param name="str">The formatted string representing this datatype</param>
        /// <param name="encodingChars">Delimiters to use for parsing</param>
        /// <param name="isSubcomponent">Whether this datatype is a subcomponent</param>
        public CF_DataType(string str, char[] encodingChars, bool isSubcomponent)
            : base()
        {
            // The caller's delimiters are used for both parsing and writing. DataTypeToString
            // reads positions 0 and 3, so the array needs at least four entries.
            DataTypeParser(str, encodingChars, isSubcomponent);
        }

        /// <summary>
        /// Provides base for abstract method for parsing.
        /// </summary>
        /// <param name="str">Parsed string, which should be item of this class.</param>
        /// <param name="encodingChars"></param>
        /// <param name="isSubComponent"></param>
		protected override void Parser(string str, char[] encodingChars, bool isSubComponent) 
		{
            // Split breaks only on the delimiter that joins this type's parts, the same one the
            // writer uses, so a part's index counts those delimiters before it. For example,
            // "A&B^C" with the default delimiters gives two parts: A&B and C.
            string[] fields = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            // The part's index alone decides which property it fills; index 0 is identifier and
            // index 21 is secondAlternateValueSetVersionId. Parts past index 21 are read but never
            // stored.
            for (int strpos = 0; strpos < fields.Length; strpos++)
            {
                // An empty part leaves its property unchanged, which is null on a new instance.
                // Then "A^^L" sets identifier and nameOfCodingSystem but not formattedText.
                if (fields[strpos] != "")
                {
                    if (strpos == 0)
                    {
                        identifier = new ST_DataType(fields[strpos], encodingChars, true);
                    }
                    else if (strpos == 1)
                    {
                        // Positions 1, 4 and 10 are parsed as FT; the other text-like positions
                        // use ST. Writing them back uses FT_DataType's own ToString.
                        formattedText = new FT_DataType(fields[strpos], encodingChars, true);
                    }
                    else if (strpos == 2)
                    {
                        nameOfCodingSystem = new ID_DataType(fields[strpos], encodingChars, true);
                    }
                    else if (strpos == 3)
                    {
                        alternateIdentifier = new ST_DataType(fields[strpos], encodingChars, true);
                    }
                    else if (strpos == 4)
                    {
                        alternateFormattedText = new FT_DataType(fields[strpos], encodingChars, true);
                    }
                    else if (strpos == 5)
                    {
                        nameOfAlternateCodingSystem = new ID_DataType(fields[strpos], encodingChars, true);
                    }
                    else if (strpos == 6)
                    {
                        codingSystemVersionId = new ST_DataType(fields[strpos], encodingChars, true);
                    }
                    else if (strpos == 7)
                    {
                        alternateCodingSystemVersionId = new ST_DataType(fields[strpos], encodingChars, true);
                    }
                    else if (strpos == 8)
                    {
                        originalText = new ST_DataType(fields[strpos], encodingChars, true);
                    }
                    else if (strpos == 9)
                    {
                        secondAlternateIdentifier = new ST_DataType(fields[strpos], encodingChars, true);
                    }
                    else if (strpos == 10)
                    {
                        secondAlternateFormattedText = new FT_DataType(fields[strpos], encodingChars, true);
                    }
                    else if (strpos == 11)
                    {
                        nameOfSecondAlternateCodingSystem = new ID_DataType(fields[strpos], encodingChars, true);
                    }
                    else if (strpos == 12)
                    {
                        secondAlternateCodingSystemVersionId = new ST_DataType(fields[strpos], encodingChars, true);
                    }
                    else if (strpos == 13)
                    {
                        codingSystemOid = new ST_DataType(fields[strpos], encodingChars, true);
                    }
                    else if (strpos == 14)
                    {
                        valueSetOid = new ST_DataType(fields[strpos], encodingChars, true);
                    }
                    else if (strpos == 15)
                    {
                        // Positions 15, 18 and 21 are parsed as DTM rather than ST. Parsing there
                        // depends on DTM_DataType accepting the part's text.
                        valueSetVersionId = new DTM_DataType(fields[strpos], encodingChars, true);
                    }
                    else if (strpos == 16)
                    {
                        alternateCodingSystemOid = new ST_DataType(fields[strpos], encodingChars, true);
                    }
                    else if (strpos == 17)
                    {
                        alternateValueSetOid = new ST_DataType(fields[strpos], encodingChars, true);
                    }
                    else if (strpos == 18)
                    {
                        alternateValueSetVersionId = new DTM_DataType(fields[strpos], encodingChars, true);
                    }
                    else if (strpos == 19)
                    {
                        secondAlternateCodingSystemOid = new ST_DataType(fields[strpos], encodingChars, true);
                    }
                    else if (strpos == 20)
                    {
                        secondAlternateValueSetOid = new ST_DataType(fields[strpos], encodingChars, true);
                    }
                    else if (strpos == 21)
                    {
                        secondAlternateValueSetVersionId = new DTM_DataType(fields[strpos], encodingChars, true);
                    }
                }
            }
		}

        	
		/// <summary>
		/// Converts data type to string.
		/// </summary>
		/// <returns></returns>
		protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent) 
		{
            // result holds only the text written so far, up to and including the last non-null
            // part. temp holds the delimiters of null parts that come after it.
            StringBuilder result = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            // Inside a subcomponent the parts are joined with the fourth delimiter (default '&'),
            // otherwise with the first (default '^'). Each child is still written with
            // isSubcomponent true.
            char outerDelimiter = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];

            
            // The first part has no delimiter before it. When identifier is null, the delimiter
            // written for formattedText still leads the output, so "^T" keeps T in position 1.
            if (identifier != null)
            {
                temp.Append(identifier.ToString(encodingChars, true));
                result.Append(temp);
                temp = new StringBuilder();
            }

            // When a part is present, the delimiters held back for earlier null parts are written
            // first, then its own delimiter and value. For example, if identifier is "A",
            // formattedText is null and nameOfCodingSystem is "L", the output is "A^^L".
            if (formattedText != null)
            {
                // Each part's delimiter goes before its value, so part n follows exactly n
                // delimiters. Blocks must stay in the same order as the parser's indices.
                temp.Append(outerDelimiter);
                temp.Append(formattedText.ToString(encodingChars, true));
                result.Append(temp);
                // temp is reset only after a flush. Delimiters for null parts keep building up
                // until some later part is present.
                temp = new StringBuilder();
            }
            else
            {
                // For a null part, the delimiter is added only to temp. If no later part is set,
                // it is never written, so trailing empty parts are left off. For example,
                // identifier "A" alone gives "A".
                temp.Append(outerDelimiter);
            }

            if (nameOfCodingSystem != null)
            {
                temp.Append(outerDelimiter);
                temp.Append(nameOfCodingSystem.ToString(encodingChars, true));
                result.Append(temp);
                temp = new StringBuilder();
            }
            else
            {
                temp.Append(outerDelimiter);
            }

            if (alternateIdentifier != null)
            {
                temp.Append(outerDelimiter);
                temp.Append(alternateIdentifier.ToString(encodingChars, true));
                result.Append(temp);
                temp = new StringBuilder();
            }
            else
            {
                temp.Append(outerDelimiter);
            }

            if (alternateFormattedText != null)
            {
                temp.Append(outerDelimiter);
                temp.Append(alternateFormattedText.ToString(encodingChars, true));
                result.Append(temp);
                temp = new StringBuilder();
            }
            else
            {
                temp.Append(outerDelimiter);
            }

            if (nameOfAlternateCodingSystem != null)
            {
                temp.Append(outerDelimiter);
                temp.Append(nameOfAlternateCodingSystem.ToString(encodingChars, true));
                result.Append(temp);
                temp = new StringBuilder();
            }
            else
            {
                temp.Append(outerDelimiter);
            }

            if (codingSystemVersionId != null)
            {
                temp.Append(outerDelimiter);
                temp.Append(codingSystemVersionId.ToString(encodingChars, true));
                result.Append(temp);
                temp = new StringBuilder();
            }
            else
            {
                temp.Append(outerDelimiter);
            }

            if (alternateCodingSystemVersionId != null)
            {
                temp.Append(outerDelimiter);
                temp.Append(alternateCodingSystemVersionId.ToString(encodingChars, true));
                result.Append(temp);
                temp = new StringBuilder();
            }
            else
            {
                temp.Append(outerDelimiter);
            }

            if (originalText != null)
            {
                temp.Append(outerDelimiter);
                temp.Append(originalText.ToString(encodingChars, true));
                result.Append(temp);
                temp = new StringBuilder();
            }
            else
            {
                temp.Append(outerDelimiter);
            }

            if (secondAlternateIdentifier != null)
            {
                temp.Append(outerDelimiter);
                temp.Append(secondAlternateIdentifier.ToString(encodingChars, true));
                result.Append(temp);
                temp = new StringBuilder();
            }
            else
            {
                temp.Append(outerDelimiter);
            }

            if (secondAlternateFormattedText != null)
            {
                temp.Append(outerDelimiter);
                temp.Append(secondAlternateFormattedText.ToString(encodingChars, true));
                result.Append(temp);
                temp = new StringBuilder();
            }
            else
            {
                temp.Append(outerDelimiter);
            }

            if (nameOfSecondAlternateCodingSystem != null)
            {
                temp.Append(outerDelimiter);
                temp.Append(nameOfSecondAlternateCodingSystem.ToString(encodingChars, true));
                result.Append(temp);
                temp = new StringBuilder();
            }
            else
            {
                temp.Append(outerDelimiter);
            }

            if (secondAlternateCodingSystemVersionId != null)
            {
                temp.Append(outerDelimiter);
                temp.Append(secondAlternateCodingSystemVersionId.ToString(encodingChars, true));
                result.Append(temp);
                temp = new StringBuilder();
            }
            else
            {
                temp.Append(outerDelimiter);
            }

            if (codingSystemOid != null)
            {
                temp.Append(outerDelimiter);
                temp.Append(codingSystemOid.ToString(encodingChars, true));
                result.Append(temp);
                temp = new StringBuilder();
            }
            else
            {
                temp.Append(outerDelimiter);
            }

            if (valueSetOid != null)
            {
                temp.Append(outerDelimiter);
                temp.Append(valueSetOid.ToString(encodingChars, true));
                result.Append(temp);
                temp = new StringBuilder();
            }
            else
            {
                temp.Append(outerDelimiter);
            }

            if (valueSetVersionId != null)
            {
                temp.Append(outerDelimiter);
                temp.Append(valueSetVersionId.ToString(encodingChars, true));
                result.Append(temp);
                temp = new StringBuilder();
            }
            else
            {
                temp.Append(outerDelimiter);
            }

            if (alternateCodingSystemOid != null)
            {
                temp.Append(outerDelimiter);
                temp.Append(alternateCodingSystemOid.ToString(encodingChars, true));
                result.Append(temp);
                temp = new StringBuilder();
            }
            else
            {
                temp.Append(outerDelimiter);
            }

            if (alternateValueSetOid != null)
            {
                temp.Append(outerDelimiter);
                temp.Append(alternateValueSetOid.ToString(encodingChars, true));
                result.Append(temp);
                temp = new StringBuilder();
            }
            else
            {
                temp.Append(outerDelimiter);
            }

            if (alternateValueSetVersionId != null)
            {
                temp.Append(outerDelimiter);
                temp.Append(alternateValueSetVersionId.ToString(encodingChars, true));
                result.Append(temp);
                temp = new StringBuilder();
            }
            else
            {
                temp.Append(outerDelimiter);
            }

            if (secondAlternateCodingSystemOid != null)
            {
                temp.Append(outerDelimiter);
                temp.Append(secondAlternateCodingSystemOid.ToString(encodingChars, true));
                result.Append(temp);
                temp = new StringBuilder();
            }
            else
            {
                temp.Append(outerDelimiter);
            }

            if (secondAlternateValueSetOid != null)
            {
                temp.Append(outerDelimiter);
                temp.Append(secondAlternateValueSetOid.ToString(encodingChars, true));
                result.Append(temp);
                temp = new StringBuilder();
            }
            else
            {
                temp.Append(outerDelimiter);
            }

            // In this last block, the delimiters still held in temp when the part is null are
            // dropped once the method returns.
            if (secondAlternateValueSetVersionId != null)
            {
                temp.Append(outerDelimiter);
                temp.Append(secondAlternateValueSetVersionId.ToString(encodingChars, true));
                result.Append(temp);
                temp = new StringBuilder();
            }
            else
            {
                temp.Append(outerDelimiter);
            }

			// If every part is null, the result is the empty string.
			return result.ToString();
		}
		
	} // end class
}
