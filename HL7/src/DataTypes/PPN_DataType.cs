/*
 * Holds the 26 components of an HL7 PPN value and converts them to and from delimited text. The
 * constructors that take text pass it, with the encoding characters and a flag for component or
 * subcomponent level, to the inherited DataTypeParser. Parser splits the text on that level's
 * single separator and fills one property per non-empty piece by position, building each typed
 * child with the subcomponent flag set. DataTypeToString walks the same fields in the same order
 * and holds back separators for absent fields, so only gaps before a present field are written.
 * Both methods must keep one field order, or written text reads back into other properties.
 */
using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    /// <summary>
    /// Represents the PPN (Performing Person Time Stamp) HL7 Data Type.
    /// </summary>
    public class PPN_DataType : DataType
    {
        /// <summary>
        /// Declaration order follows the position each component takes in the text, from
        /// _personIdentifier at index 0 to _securityCheckScheme at index 25, and Parser and
        /// DataTypeToString both rely on that order. A null field means the component is absent.
        /// </summary>
        private HL7.DataTypes.ST_DataType _personIdentifier;
        private HL7.DataTypes.FN_DataType _familyName;
        private HL7.DataTypes.ST_DataType _firstName;
        private HL7.DataTypes.ST_DataType _secondNameOrInitial;
        private HL7.DataTypes.ST_DataType _suffix;
        private HL7.DataTypes.ST_DataType _prefix;
        /// <summary>
        /// Held as plain text rather than a typed child. Parser stores the piece at index 6 as it
        /// is, and DataTypeToString appends it with no conversion and no use of the encoding
        /// characters.
        /// </summary>
        private String _degree;
        private HL7.DataTypes.CWE_DataType _sourceTable;
        /// <summary>
        /// Index 8. An HD parsed as a subcomponent splits its own piece on the subcomponent
        /// separator, so at component level with the default characters "LAB&amp;1.2.3&amp;ISO"
        /// fills its namespaceId, universalId and universalIdType.
        /// </summary>
        private HL7.DataTypes.HD_DataType _assigningAuthority;
        private HL7.DataTypes.ID_DataType _nameTypeCode;
        private HL7.DataTypes.ST_DataType _identifierCheckDigit;
        private HL7.DataTypes.ID_DataType _checkDigitScheme;
        private HL7.DataTypes.ID_DataType _identifierTypeCode;
        /// <summary>
        /// Index 13, read and written the same way as _assigningAuthority at index 8.
        /// </summary>
        private HL7.DataTypes.HD_DataType _assigningFacility;
        private HL7.DataTypes.DTM_DataType _dateTimeActionPerformed;
        private HL7.DataTypes.ID_DataType _nameRepresentationCode;
        private HL7.DataTypes.CWE_DataType _nameContext;
        /// <summary>
        /// Index 17, the second raw string. Like _degree, it is stored and written back without a
        /// child object.
        /// </summary>
        private String _nameValidityRange;
        private HL7.DataTypes.ID_DataType _nameAssemblyOrder;
        private HL7.DataTypes.DTM_DataType _effectiveDate;
        private HL7.DataTypes.DTM_DataType _expirationDate;
        private HL7.DataTypes.ST_DataType _professionalSuffix;
        private HL7.DataTypes.CWE_DataType _assigningJurisdiction;
        private HL7.DataTypes.CWE_DataType _assigningAgencyOrDepartment;
        private HL7.DataTypes.ST_DataType _securityCheck;
        /// <summary>
        /// Index 25, the last position any branch in Parser maps to.
        /// </summary>
        private HL7.DataTypes.ID_DataType _securityCheckScheme;

        /// <summary>
        /// None of the setters check the value. Assigning null marks the component absent, while
        /// any non-null child counts as present and gets its separator written even if its own text
        /// is empty.
        /// </summary>
        public HL7.DataTypes.ST_DataType personIdentifier
        {
            get
            {
                return this._personIdentifier;
            }
            set
            {
                this._personIdentifier = value;
            }
        }
        
        public HL7.DataTypes.FN_DataType familyName
        {
            get
            {
                return this._familyName;
            }
            set
            {
                this._familyName = value;
            }
        }

        /// <summary>
        /// Reads and writes _firstName, the field Parser fills from index 2.
        /// </summary>
        public HL7.DataTypes.ST_DataType givenName
        {
            get
            {
                return this._firstName;
            }
            set
            {
                this._firstName = value;
            }
        }

        /// <summary>
        /// Backed by _secondNameOrInitial, which holds the piece at index 3.
        /// </summary>
        public HL7.DataTypes.ST_DataType secondAndFurtherGivenNamesOrInitialsThereof
        {
            get
            {
                return this._secondNameOrInitial;
            }
            set
            {
                this._secondNameOrInitial = value;
            }
        }

        /// <summary>
        /// Backed by _suffix, which holds the piece at index 4.
        /// </summary>
        public HL7.DataTypes.ST_DataType suffixEGJrOrIii
        {
            get
            {
                return this._suffix;
            }
            set
            {
                this._suffix = value;
            }
        }

        /// <summary>
        /// Backed by _prefix, which holds the piece at index 5.
        /// </summary>
        public HL7.DataTypes.ST_DataType prefixEGDr
        {
            get
            {
                return this._prefix;
            }
            set
            {
                this._prefix = value;
            }
        }

        /// <summary>
        /// Backed by _degree. Because it is a string, it is written exactly as stored, with no
        /// encoding characters applied.
        /// </summary>
        public String degreeEGMd
        {
            get
            {
                return this._degree;
            }
            set
            {
                this._degree = value;
            }
        }

        public HL7.DataTypes.CWE_DataType sourceTable
        {
            get
            {
                return this._sourceTable;
            }
            set
            {
                this._sourceTable = value;
            }
        }

        /// <summary>
        /// The getter returns the stored HD object itself. Changing one of its parts on that object
        /// changes what this PPN writes, and assigning a new HD replaces all three parts at once.
        /// </summary>
        public HL7.DataTypes.HD_DataType assigningAuthority
        {
            get
            {
                return this._assigningAuthority;
            }
            set
            {
                this._assigningAuthority = value;
            }
        }

        public HL7.DataTypes.ID_DataType nameTypeCode
        {
            get
            {
                return this._nameTypeCode;
            }
            set
            {
                this._nameTypeCode = value;
            }
        }

        public HL7.DataTypes.ST_DataType identifierCheckDigit
        {
            get
            {
                return this._identifierCheckDigit;
            }
            set
            {
                this._identifierCheckDigit = value;
            }
        }

        public HL7.DataTypes.ID_DataType checkDigitScheme
        {
            get
            {
                return this._checkDigitScheme;
            }
            set
            {
                this._checkDigitScheme = value;
            }
        }

        public HL7.DataTypes.ID_DataType identifierTypeCode
        {
            get
            {
                return this._identifierTypeCode;
            }
            set
            {
                this._identifierTypeCode = value;
            }
        }

        public HL7.DataTypes.HD_DataType assigningFacility
        {
            get
            {
                return this._assigningFacility;
            }
            set
            {
                this._assigningFacility = value;
            }
        }

        /// <summary>
        /// Written back through the child's own ToString. This class does no date handling of its
        /// own.
        /// </summary>
        public HL7.DataTypes.DTM_DataType dateTimeActionPerformed
        {
            get
            {
                return this._dateTimeActionPerformed;
            }
            set
            {
                this._dateTimeActionPerformed = value;
            }
        }

        public HL7.DataTypes.ID_DataType nameRepresentationCode
        {
            get
            {
                return this._nameRepresentationCode;
            }
            set
            {
                this._nameRepresentationCode = value;
            }
        }

        public HL7.DataTypes.CWE_DataType nameContext
        {
            get
            {
                return this._nameContext;
            }
            set
            {
                this._nameContext = value;
            }
        }

        /// <summary>
        /// Raw text for index 17, written back exactly as stored.
        /// </summary>
        public String nameValidityRange
        {
            get
            {
                return this._nameValidityRange;
            }
            set
            {
                this._nameValidityRange = value;
            }
        }

        public HL7.DataTypes.ID_DataType nameAssemblyOrder
        {
            get
            {
                return this._nameAssemblyOrder;
            }
            set
            {
                this._nameAssemblyOrder = value;
            }
        }

        public HL7.DataTypes.DTM_DataType effectiveDate
        {
            get
            {
                return this._effectiveDate;
            }
            set
            {
                this._effectiveDate = value;
            }
        }

        public HL7.DataTypes.DTM_DataType expirationDate
        {
            get
            {
                return this._expirationDate;
            }
            set
            {
                this._expirationDate = value;
            }
        }

        public HL7.DataTypes.ST_DataType professionalSuffix
        {
            get
            {
                return this._professionalSuffix;
            }
            set
            {
                this._professionalSuffix = value;
            }
        }

        public HL7.DataTypes.CWE_DataType assigningJurisdiction
        {
            get
            {
                return this._assigningJurisdiction;
            }
            set
            {
                this._assigningJurisdiction = value;
            }
        }

        public HL7.DataTypes.CWE_DataType assigningAgencyOrDepartment
        {
            get
            {
                return this._assigningAgencyOrDepartment;
            }
            set
            {
                this._assigningAgencyOrDepartment = value;
            }
        }

        public HL7.DataTypes.ST_DataType securityCheck
        {
            get
            {
                return this._securityCheck;
            }
            set
            {
                this._securityCheck = value;
            }
        }

        public HL7.DataTypes.ID_DataType securityCheckScheme
        {
            get
            {
                return this._securityCheckScheme;
            }
            set
            {
                this._securityCheckScheme = value;
            }
        }

        /// <summary>
        /// Leaves all 26 fields null. A value built this way has to be filled through the
        /// properties before it writes anything.
        /// </summary>
        public PPN_DataType() : 
                base()
        {
        }

        /// <summary>
        /// Always uses the four built-in encoding characters, so text that uses other delimiters
        /// will not split as intended here. isSubcomponent picks which of the four separates the
        /// pieces.
        /// </summary>
        public PPN_DataType(string str, bool isSubcomponent) 
        {
            this.DataTypeParser(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent);
        }

        /// <summary>
        /// The same encodingChars array is handed to every child that Parser creates. It must reach
        /// the indexes named by SUBCOMPONENT_SEPERATOR and COMPONENT_SEPERATOR, or the separator
        /// lookup throws IndexOutOfRangeException.
        /// </summary>
        public PPN_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            this.DataTypeParser(str, encodingChars, isSubcomponent);
        }

        /// <summary>
        /// Splits on this level's separator ('&amp;' as a subcomponent, '^' otherwise) and assigns
        /// each piece purely by index, 0 to 25.
        /// Pieces past index 25 are ignored. Because the split does not break on the other encoding
        /// characters, an HD value such as assigningAuthority receives its whole text here. For
        /// example, "A&amp;B" at position 8 is passed whole to index 8.
        /// </summary>
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            string[] componentStr;
            // str must not be null, because Split is called on it directly. An empty str splits
            // into a single empty piece, so no field is set. With the default characters,
            // "123^SMITH^^^^^^^LAB&1.2.3&ISO" puts "123" at index 0, "SMITH" at index 1 and
            // "LAB&1.2.3&ISO" at index 8.
            componentStr = str.Split((isSubComponent) ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            // Fields are only ever assigned here and never cleared, so an empty piece keeps
            // whatever value that field already held.
            for (int i = 0; i < componentStr.Length; i++)
            {
                // Empty pieces leave their fields null, so "^SMITH" sets only familyName and keeps
                // every later index in place.
                if (!((componentStr[i] == "")))
                {
                    // Components are parsed as subcomponents, which makes their own output use
                    // encodingChars[SUBCOMPONENT_SEPERATOR] internally.
                    if (i == 0)
                        this.personIdentifier = new ST_DataType(componentStr[i], encodingChars, true);
                    else if (i == 1)
                        this.familyName = new FN_DataType(componentStr[i], encodingChars, true);
                    else if (i == 2)
                        this.givenName = new ST_DataType(componentStr[i], encodingChars, true);
                    else if (i == 3)
                        this.secondAndFurtherGivenNamesOrInitialsThereof = new ST_DataType(componentStr[i], encodingChars, true);
                    else if (i == 4)
                        this.suffixEGJrOrIii = new ST_DataType(componentStr[i], encodingChars, true);
                    else if (i == 5)
                        this.prefixEGDr = new ST_DataType(componentStr[i], encodingChars, true);
                    else if (i == 6)
                        this.degreeEGMd = componentStr[i];
                    else if (i == 7)
                        this.sourceTable = new CWE_DataType(componentStr[i], encodingChars, true);
                    else if (i == 8)
                        this.assigningAuthority = new HD_DataType(componentStr[i], encodingChars, true);
                    else if (i == 9)
                        this.nameTypeCode = new ID_DataType(componentStr[i], encodingChars, true);
                    else if (i == 10)
                        this.identifierCheckDigit = new ST_DataType(componentStr[i], encodingChars, true);
                    else if (i == 11)
                        this.checkDigitScheme = new ID_DataType(componentStr[i], encodingChars, true);
                    else if (i == 12)
                        this.identifierTypeCode = new ID_DataType(componentStr[i], encodingChars, true);
                    else if (i == 13)
                        this.assigningFacility = new HD_DataType(componentStr[i], encodingChars, true);
                    else if (i == 14)
                        this.dateTimeActionPerformed = new DTM_DataType(componentStr[i], encodingChars, true);
                    else if (i == 15)
                        this.nameRepresentationCode = new ID_DataType(componentStr[i], encodingChars, true);
                    else if (i == 16)
                        this.nameContext = new CWE_DataType(componentStr[i], encodingChars, true);
                    else if (i == 17)
                        this.nameValidityRange = componentStr[i];
                    else if (i == 18)
                        this.nameAssemblyOrder = new ID_DataType(componentStr[i], encodingChars, true);
                    else if (i == 19)
                        this.effectiveDate = new DTM_DataType(componentStr[i], encodingChars, true);
                    else if (i == 20)
                        this.expirationDate = new DTM_DataType(componentStr[i], encodingChars, true);
                    else if (i == 21)
                        this.professionalSuffix = new ST_DataType(componentStr[i], encodingChars, true);
                    else if (i == 22)
                        this.assigningJurisdiction = new CWE_DataType(componentStr[i], encodingChars, true);
                    else if (i == 23)
                        this.assigningAgencyOrDepartment = new CWE_DataType(componentStr[i], encodingChars, true);
                    else if (i == 24)
                        this.securityCheck = new ST_DataType(componentStr[i], encodingChars, true);
                    else if (i == 25)
                        this.securityCheckScheme = new ID_DataType(componentStr[i], encodingChars, true);
                }
            }
        }

        /// <summary>
        /// Writes all 26 fields in parse order. Empty middle fields keep their separators so
        /// indexes are preserved, and trailing empty fields are left out.
        /// </summary>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            // value receives only finished text: a present field together with the separators held
            // for the absent fields before it.
            StringBuilder value = new StringBuilder();
            // component collects those held separators and the current field until the next flush
            // into value.
            StringBuilder component = new StringBuilder();
            // encodingChars[COMPONENT_SEPERATOR] is the component separator and encodingChars[SUBCOMPONENT_SEPERATOR] the subcomponent
            // separator, in the order of the default array.
            char componentSep = ((isSubcomponent) ? 
                        encodingChars[SUBCOMPONENT_SEPERATOR] : 
                        encodingChars[COMPONENT_SEPERATOR]);
            // The first field is written without a separator. When it is null, the separators in
            // front of the next present field mark its empty slot.
            if (!((personIdentifier == null)))
            {
                // Children are always written with isSubcomponent true, whatever this call's own
                // flag is, matching the flag Parser builds them with.
                component.Append(personIdentifier.ToString(encodingChars, true));
                value.Append(component);
                // Each flush is followed by a new buffer so separators are not repeated.
                component = new StringBuilder();
            }
            // If personIdentifier is null, this is the first text written, so the output begins
            // with a separator and familyName is still read back at index 1.
            if (!((familyName == null)))
            {
                // Each field from index 1 on adds exactly one separator, either held or written.
                // So the text of the field at index n follows exactly n separators, and Split
                // returns it at index n again as long as no field text contains that separator.
                component.Append(componentSep);
                component.Append(familyName.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                // A null field's separator is held in component and reaches the output only if a
                // later field is present. With just familyName "SMITH" and givenName "JOHN", the
                // output is "^SMITH^JOHN". With only personIdentifier "123", it is "123".
                component.Append(componentSep);
            }
            // givenName reads _firstName, so this writes the piece that Parser took from index 2.
            if (!((givenName == null)))
            {
                component.Append(componentSep);
                component.Append(givenName.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            if (!((secondAndFurtherGivenNamesOrInitialsThereof == null)))
            {
                component.Append(componentSep);
                component.Append(secondAndFurtherGivenNamesOrInitialsThereof.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            if (!((this.suffixEGJrOrIii == null)))
            {
                component.Append(componentSep);
                component.Append(this.suffixEGJrOrIii.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            if (!((prefixEGDr == null)))
            {
                component.Append(componentSep);
                component.Append(prefixEGDr.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            // degreeEGMd is a string, so it is appended directly. An empty string, which is not
            // null, still writes its separator and counts as present.
            if (!((degreeEGMd == null)))
            {
                // Text set through degreeEGMd must not contain this level's separator. It is
                // written unchanged, so Split would cut it into extra pieces and shift every later
                // field. Text that came from Parser cannot contain it, because Split removed every
                // occurrence.
                component.Append(componentSep);
                component.Append(degreeEGMd);
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            if (!((sourceTable == null)))
            {
                component.Append(componentSep);
                component.Append(sourceTable.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            // Worked example: personIdentifier "123" and an assigningAuthority whose text is
            // "LAB", with everything else null. Indexes 1 to 7 each hold one separator and index 8
            // adds one more, which gives "123^^^^^^^^LAB" with the default characters. Splitting
            // that returns "LAB" at index 8.
            if (!((assigningAuthority == null)))
            {
                component.Append(componentSep);
                // HD_DataType.DataTypeToString with isSubcomponent true joins its parts with the
                // subcomponent separator and drops its own trailing empty parts. Its text
                // therefore fits inside this single PPN piece, as in "LAB&1.2.3&ISO".
                component.Append(assigningAuthority.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            // nameTypeCode comes right after assigningAuthority. If sourceTable is "X",
            // assigningAuthority is null and nameTypeCode is "Y", the output has "X^^Y", and the
            // empty piece between the separators keeps index 8.
            if (!((nameTypeCode == null)))
            {
                component.Append(componentSep);
                component.Append(nameTypeCode.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            if (!((identifierCheckDigit == null)))
            {
                component.Append(componentSep);
                component.Append(identifierCheckDigit.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            if (!((checkDigitScheme == null)))
            {
                component.Append(componentSep);
                component.Append(checkDigitScheme.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            if (!((identifierTypeCode == null)))
            {
                component.Append(componentSep);
                component.Append(identifierTypeCode.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            if (!((assigningFacility == null)))
            {
                component.Append(componentSep);
                // Written the same way as assigningAuthority, with the HD's own parts joined by
                // the subcomponent separator.
                component.Append(assigningFacility.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            if (!((dateTimeActionPerformed == null)))
            {
                component.Append(componentSep);
                component.Append(dateTimeActionPerformed.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            if (!((nameRepresentationCode == null)))
            {
                component.Append(componentSep);
                component.Append(nameRepresentationCode.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            if (!((nameContext == null)))
            {
                component.Append(componentSep);
                component.Append(nameContext.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            // nameValidityRange is appended as raw text, just as degreeEGMd is. Its null check
            // alone decides whether the pending separators are flushed.
            if (!((nameValidityRange == null)))
            {
                // The same rule as for degreeEGMd applies: stored text containing this level's
                // separator would be split into extra pieces when read back.
                component.Append(componentSep);
                component.Append(nameValidityRange);
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            if (!((nameAssemblyOrder == null)))
            {
                component.Append(componentSep);
                component.Append(nameAssemblyOrder.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            // effectiveDate and expirationDate sit at indexes 19 and 20. Swapping these two blocks
            // without also swapping Parser's branches would exchange the dates on a round trip.
            if (!((effectiveDate == null)))
            {
                component.Append(componentSep);
                component.Append(effectiveDate.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            if (!((expirationDate == null)))
            {
                component.Append(componentSep);
                component.Append(expirationDate.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            if (!((professionalSuffix == null)))
            {
                component.Append(componentSep);
                component.Append(professionalSuffix.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            if (!((assigningJurisdiction == null)))
            {
                component.Append(componentSep);
                component.Append(assigningJurisdiction.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            if (!((assigningAgencyOrDepartment == null)))
            {
                component.Append(componentSep);
                component.Append(assigningAgencyOrDepartment.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            // securityCheck at index 24 and securityCheckScheme at index 25 are the last two
            // positions Parser reads. Anything written after them would be dropped on reparse.
            if (!((securityCheck == null)))
            {
                component.Append(componentSep);
                component.Append(securityCheck.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            // Worked example: if securityCheckScheme is the only present field, the absent fields
            // at indexes 1 to 24 each hold one separator and this branch adds the 25th. The output
            // is 25 separators followed by its text, and personIdentifier adds nothing.
            if (!((securityCheckScheme == null)))
            {
                component.Append(componentSep);
                component.Append(securityCheckScheme.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                // If securityCheckScheme is null, any separators still held are discarded here.
                // This is how trailing empty components disappear.
                component.Append(componentSep);
            }
            // Returns an empty string when every field is null.
            return value.ToString();
        }
    }
}
