/*
 * Converts a delimited extended-name string into 25 nullable, typed component properties, and
 * writes those properties back out as delimited text. Parser splits the input on the separator for
 * its nesting level. It hands each non-empty piece, chosen by position, to a child type built in
 * subcomponent mode, except positions 6 and 16, which are kept as raw strings. DataTypeToString
 * walks the same 25 positions in the same order. It skips null components and defers their
 * separators, so gaps inside the text are kept and trailing gaps vanish. The two methods share
 * only the properties, so any property a caller sets between parsing and writing shows up in the
 * output.
 */
namespace HL7.DataTypes{
    using System;
    using System.Text;
    
    /// <summary>
    /// Composite of 25 positional components. The component order in Parser and DataTypeToString
    /// must stay identical, because position is the only thing that identifies a component in the
    /// text.
    /// </summary>
    public class XCN_DataType : DataType {
        

        /// <summary>
        /// Position 0. Like every component field, it stays null until Parser sees a non-empty
        /// piece at its index or a caller assigns it, and DataTypeToString treats null as absent.
        /// </summary>
        private ST_DataType personIdentifierField;
        
        /// <summary>
        /// Position 1, and the only component held as FN_DataType. Its piece may still carry inner
        /// parts for the child type to split further.
        /// </summary>
        private FN_DataType familyNameField;
        private ST_DataType givenNameField;
        
        /// <summary>
        /// Positions 3, 4 and 5 are consecutive ST_DataType fields, filled from indexes 3, 4 and 5
        /// in that order.
        /// </summary>
        private ST_DataType secondAndFurtherGivenNamesOrInitialsThereofField;
        private ST_DataType suffixEGJrOrIiiField;
        
        private ST_DataType prefixEGDrField;
        
        /// <summary>
        /// Held as a raw string rather than a wrapped type. Parser copies the piece as is, and
        /// DataTypeToString writes it back unchanged, with no nested encoding.
        /// </summary>
        private string degreeEGMdField;
        
        private CWE_DataType sourceTableField;
        
        /// <summary>
        /// Positions 8 and 13 are both HD_DataType, so only their index tells them apart.
        /// Exchanging their branches in Parser or DataTypeToString would swap the values without
        /// any error.
        /// </summary>
        private HD_DataType assigningAuthorityField;
        
        /// <summary>
        /// One of six ID_DataType positions: 9, 11, 12, 14, 17 and 24.
        /// </summary>
        private ID_DataType nameTypeCodeField;
        
        private ST_DataType identifierCheckDigitField;
        private ID_DataType checkDigitSchemeField;
        
        private ID_DataType identifierTypeCodeField;
        
        private HD_DataType assigningFacilityField;
        
        private ID_DataType nameRepresentationCodeField;
        
        private CWE_DataType nameContextField;
        
        /// <summary>
        /// Raw string like degreeEGMd. It is stored and emitted verbatim, so any delimiter inside
        /// it would be written out unescaped.
        /// </summary>
        private string nameValidityRangeField;
        
        private ID_DataType nameAssemblyOrderField;
        
        /// <summary>
        /// Positions 18 and 19 are both DTM_DataType, so a date that sits one position off in the
        /// text is stored in the other property, and nothing reports it.
        /// </summary>
        private DTM_DataType effectiveDateField;
        
        private DTM_DataType expirationDateField;
        
        private ST_DataType professionalSuffixField;
        
        private CWE_DataType assigningJurisdictionField;
        
        private CWE_DataType assigningAgencyOrDepartmentField;
        
        /// <summary>
        /// Positions 23 and 24 are the last two that Parser maps and DataTypeToString writes.
        /// </summary>
        private ST_DataType securityCheckField;
        
        private ID_DataType securityCheckSchemeField;

        /// <summary>
        /// A plain pass-through with no validation. Assigning null makes position 0 absent, so the
        /// output then starts with a separator, for example "^F" when only familyName is set.
        /// </summary>
        public ST_DataType personIdentifier {
            get {
                return this.personIdentifierField;
            }
            set {
                this.personIdentifierField = value;
            }
        }

        public FN_DataType familyName {
            get {
                return this.familyNameField;
            }
            set {
                this.familyNameField = value;
            }
        }

        public ST_DataType givenName {
            get {
                return this.givenNameField;
            }
            set {
                this.givenNameField = value;
            }
        }

        public ST_DataType secondAndFurtherGivenNamesOrInitialsThereof {
            get {
                return this.secondAndFurtherGivenNamesOrInitialsThereofField;
            }
            set {
                this.secondAndFurtherGivenNamesOrInitialsThereofField = value;
            }
        }

        public ST_DataType suffixEGJrOrIii {
            get {
                return this.suffixEGJrOrIiiField;
            }
            set {
                this.suffixEGJrOrIiiField = value;
            }
        }

        public ST_DataType prefixEGDr {
            get {
                return this.prefixEGDrField;
            }
            set {
                this.prefixEGDrField = value;
            }
        }

        /// <summary>
        /// Any non-null value is written, including an empty string, while Parser never stores an
        /// empty piece. For example, with personIdentifier "1" and only this set to "", the output
        /// is "1^^^^^^": six separators with nothing after the last.
        /// </summary>
        public string degreeEGMd {
            get {
                return this.degreeEGMdField;
            }
            set {
                this.degreeEGMdField = value;
            }
        }

        public CWE_DataType sourceTable {
            get {
                return this.sourceTableField;
            }
            set {
                this.sourceTableField = value;
            }
        }

        public HD_DataType assigningAuthority {
            get {
                return this.assigningAuthorityField;
            }
            set {
                this.assigningAuthorityField = value;
            }
        }

        public ID_DataType nameTypeCode {
            get {
                return this.nameTypeCodeField;
            }
            set {
                this.nameTypeCodeField = value;
            }
        }

        public ST_DataType identifierCheckDigit {
            get {
                return this.identifierCheckDigitField;
            }
            set {
                this.identifierCheckDigitField = value;
            }
        }

        public ID_DataType checkDigitScheme {
            get {
                return this.checkDigitSchemeField;
            }
            set {
                this.checkDigitSchemeField = value;
            }
        }

        public ID_DataType identifierTypeCode {
            get {
                return this.identifierTypeCodeField;
            }
            set {
                this.identifierTypeCodeField = value;
            }
        }

        public HD_DataType assigningFacility {
            get {
                return this.assigningFacilityField;
            }
            set {
                this.assigningFacilityField = value;
            }
        }

        public ID_DataType nameRepresentationCode {
            get {
                return this.nameRepresentationCodeField;
            }
            set {
                this.nameRepresentationCodeField = value;
            }
        }

        public CWE_DataType nameContext {
            get {
                return this.nameContextField;
            }
            set {
                this.nameContextField = value;
            }
        }

        /// <summary>
        /// Like degreeEGMd, an empty string set here still counts as present and forces every
        /// pending separator up to position 16 into the output.
        /// </summary>
        public string nameValidityRange {
            get {
                return this.nameValidityRangeField;
            }
            set {
                this.nameValidityRangeField = value;
            }
        }

        public ID_DataType nameAssemblyOrder {
            get {
                return this.nameAssemblyOrderField;
            }
            set {
                this.nameAssemblyOrderField = value;
            }
        }

        public DTM_DataType effectiveDate {
            get {
                return this.effectiveDateField;
            }
            set {
                this.effectiveDateField = value;
            }
        }

        public DTM_DataType expirationDate {
            get {
                return this.expirationDateField;
            }
            set {
                this.expirationDateField = value;
            }
        }

        public ST_DataType professionalSuffix {
            get {
                return this.professionalSuffixField;
            }
            set {
                this.professionalSuffixField = value;
            }
        }

        public CWE_DataType assigningJurisdiction {
            get {
                return this.assigningJurisdictionField;
            }
            set {
                this.assigningJurisdictionField = value;
            }
        }

        public CWE_DataType assigningAgencyOrDepartment {
            get {
                return this.assigningAgencyOrDepartmentField;
            }
            set {
                this.assigningAgencyOrDepartmentField = value;
            }
        }

        public ST_DataType securityCheck {
            get {
                return this.securityCheckField;
            }
            set {
                this.securityCheckField = value;
            }
        }
        
        public ID_DataType securityCheckScheme {
            get {
                return this.securityCheckSchemeField;
            }
            set {
                this.securityCheckSchemeField = value;
            }
        }
        #region -- Constructors --
        /// <summary>
        /// Leaves all 25 components null, so DataTypeToString returns an empty string until
        /// properties are assigned.
        /// </summary>
        public XCN_DataType() {
        }
        
        /// <summary>
        /// Uses the default encoding characters in the order component, repetition, escape,
        /// subcomponent. DataTypeToString depends on that order: index 0 is the component separator
        /// and index 3 is the subcomponent separator.
        /// </summary>
        public XCN_DataType(string str, bool isSubcomponent) {
            // A new array is built on each call, so callers never hold a reference to it.
            this.DataTypeParser(str, new char[] {
                        '^',
                        '~',
                        '\\',
                        '&'}, isSubcomponent);
        }
        
        /// <summary>
        /// The caller supplies the encoding characters. The array must have at least four entries
        /// in the same order as the default, or DataTypeToString reads the wrong separator or
        /// indexes past the end.
        /// </summary>
        public XCN_DataType(string str, char[] encodingChars, bool isSubcomponent) {
            // isSubcomponent picks the split character in Parser. False means
            // encodingChars[COMPONENT_SEPERATOR], and true means
            // encodingChars[SUBCOMPONENT_SEPERATOR].
            this.DataTypeParser(str, encodingChars, isSubcomponent);
        }
        /// <summary>
        /// Shorthand for the top-level case: isSubcomponent is false, so the text is split on the
        /// component separator, which is '^' in the default order.
        /// </summary>
        public XCN_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }
        #endregion
        /// <summary>
        /// Maps each delimited piece to a component by its position, 0 through 24.
        /// </summary>
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent) {
            // Splits only on the component separator for this context, the same one that
            // DataTypeToString writes. Subcomponents and escape sequences stay inside their piece
            // for the child type. For example, "A&B^C" gives two pieces, and C lands at index 1.
            string[] subcomponents = str.Split((isSubComponent) ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            // string.Split returns at least one element. An empty input gives one empty piece, so
            // every component stays null. An input with no separator gives one piece, which fills
            // only personIdentifier.
            for (int i = 0; (i < subcomponents.Length); i = (i + 1)) {
                // An empty piece leaves its property untouched, so it stays null on a fresh
                // instance. Consecutive separators keep later components at their correct
                // positions while marking the skipped ones absent.
                if ((subcomponents[i] != "")) {
                    // Pieces beyond index 24 match no branch and are silently dropped.
                    if ((i == 0)) {
                        // Every child is built with isSubcomponent set to true. When written back,
                        // the child therefore uses the subcomponent separator for its own parts,
                        // not this composite's separator.
                        this.personIdentifier = new ST_DataType(subcomponents[i], encodingChars, true);
                    }
                    else if ((i == 1)) {
                        // The split used only this level's separator, so this piece can still hold
                        // subcomponent separators, which FN_DataType receives intact. For "S&P^G"
                        // in component context, familyName gets "S&P" only if it sits at index 1.
                        // Here "S&P" lands at index 0 and "G" at index 1.
                        this.familyName = new FN_DataType(subcomponents[i], encodingChars, true);
                    }
                    else if ((i == 2)) {
                        // When this composite is itself a subcomponent, the split used the
                        // subcomponent separator, so no piece handed to a child still contains
                        // that separator.
                        this.givenName = new ST_DataType(subcomponents[i], encodingChars, true);
                    }
                    else if ((i == 3)) {
                        this.secondAndFurtherGivenNamesOrInitialsThereof = new ST_DataType(subcomponents[i], encodingChars, true);
                    }
                    else if ((i == 4)) {
                        this.suffixEGJrOrIii = new ST_DataType(subcomponents[i], encodingChars, true);
                    }
                    else if ((i == 5)) {
                        this.prefixEGDr = new ST_DataType(subcomponents[i], encodingChars, true);
                    }
                    else if ((i == 6)) {
                        // Stored as the raw piece; no child type parses it.
                        this.degreeEGMd = subcomponents[i];
                    }
                    else if ((i == 7)) {
                        // The CWE_DataType child receives the whole piece. Splitting it further is
                        // left to that type.
                        this.sourceTable = new CWE_DataType(subcomponents[i], encodingChars, true);
                    }
                    else if ((i == 8)) {
                        this.assigningAuthority = new HD_DataType(subcomponents[i], encodingChars, true);
                    }
                    else if ((i == 9)) {
                        this.nameTypeCode = new ID_DataType(subcomponents[i], encodingChars, true);
                    }
                    else if ((i == 10)) {
                        this.identifierCheckDigit = new ST_DataType(subcomponents[i], encodingChars, true);
                    }
                    else if ((i == 11)) {
                        this.checkDigitScheme = new ID_DataType(subcomponents[i], encodingChars, true);
                    }
                    else if ((i == 12)) {
                        this.identifierTypeCode = new ID_DataType(subcomponents[i], encodingChars, true);
                    }
                    else if ((i == 13)) {
                        this.assigningFacility = new HD_DataType(subcomponents[i], encodingChars, true);
                    }
                    else if ((i == 14)) {
                        this.nameRepresentationCode = new ID_DataType(subcomponents[i], encodingChars, true);
                    }
                    else if ((i == 15)) {
                        this.nameContext = new CWE_DataType(subcomponents[i], encodingChars, true);
                    }
                    else if ((i == 16)) {
                        // Raw piece, stored without a wrapping type.
                        this.nameValidityRange = subcomponents[i];
                    }
                    else if ((i == 17)) {
                        this.nameAssemblyOrder = new ID_DataType(subcomponents[i], encodingChars, true);
                    }
                    else if ((i == 18)) {
                        // Both date positions go to DTM_DataType unchanged. This method does no
                        // date checking of its own.
                        this.effectiveDate = new DTM_DataType(subcomponents[i], encodingChars, true);
                    }
                    else if ((i == 19)) {
                        this.expirationDate = new DTM_DataType(subcomponents[i], encodingChars, true);
                    }
                    else if ((i == 20)) {
                        this.professionalSuffix = new ST_DataType(subcomponents[i], encodingChars, true);
                    }
                    else if ((i == 21)) {
                        this.assigningJurisdiction = new CWE_DataType(subcomponents[i], encodingChars, true);
                    }
                    else if ((i == 22)) {
                        this.assigningAgencyOrDepartment = new CWE_DataType(subcomponents[i], encodingChars, true);
                    }
                    else if ((i == 23)) {
                        this.securityCheck = new ST_DataType(subcomponents[i], encodingChars, true);
                    }
                    else if ((i == 24)) {
                        // With 26 or more pieces, the extras are dropped, so writing this instance
                        // back yields at most 25 positions and 24 separators.
                        this.securityCheckScheme = new ID_DataType(subcomponents[i], encodingChars, true);
                    }
                }
            }
        }
        #region -- Convert components to strings --
        /// <summary>
        /// Rebuilds the delimited text in component order. tempBuffer holds the separators for
        /// absent components and is copied into finalResult only when a later component is present.
        /// As a result, trailing absent components add nothing to the output. For example, with
        /// personIdentifier "1", familyName null and givenName "G", the output is "1^^G". With only
        /// personIdentifier set, the output is just "1".
        /// </summary>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent) {
            // Parsing and then writing does not always reproduce the input text. "1^^G^^" parses
            // to two components and is written back as "1^^G", because trailing empty positions
            // are not kept.
            System.Text.StringBuilder finalResult = new System.Text.StringBuilder();
            // Holds the separators of absent positions since the last present one. Its length
            // equals that count, because each absent position adds exactly one separator.
            System.Text.StringBuilder tempBuffer = new System.Text.StringBuilder();
            // A subcomponent context uses encodingChars[SUBCOMPONENT_SEPERATOR] ('&' by default). Otherwise
            // encodingChars[COMPONENT_SEPERATOR] ('^' by default) is used.
            char componentSeparator = (isSubcomponent) ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
                // tempBuffer is always empty at this point, so the flush below copies only the
                // first value.
                if ((this.personIdentifier != null)) {
                    // The first component is written without a leading separator. Each later
                    // present component prefixes its own separator.
                    tempBuffer.Append(this.personIdentifier.ToString(encodingChars, true));
                    finalResult.Append(tempBuffer);
                    // A new builder replaces tempBuffer after each flush. Without the reset,
                    // separators already copied into finalResult would be copied again by the next
                    // present component, and every later value would shift to the right.
                    tempBuffer = new System.Text.StringBuilder();
                }
                else {
                    // The first component has no leading separator, so nothing is deferred for it.
                    // The next present component's own separator keeps it at its position.
                }
                if ((this.familyName != null)) {
                    // The leading separator, together with any pending separators already in
                    // tempBuffer, keeps this component at position 1.
                    tempBuffer.Append(componentSeparator);
                    // The child is rendered as a subcomponent, so its inner parts use the
                    // subcomponent separator.
                    tempBuffer.Append(this.familyName.ToString(encodingChars, true));
                    finalResult.Append(tempBuffer);
                    tempBuffer = new System.Text.StringBuilder();
                }
                else {
                    // Held back with the other pending separators. If every remaining component is
                    // null, these are discarded when the method returns.
                    tempBuffer.Append(componentSeparator);
                }
                // Trace with personIdentifier and familyName null and givenName "G": position 0
                // adds nothing, position 1 defers "^", and this branch adds "^G", so finalResult
                // becomes "^^G".
                if ((this.givenName != null)) {
                    tempBuffer.Append(componentSeparator);
                    tempBuffer.Append(this.givenName.ToString(encodingChars, true));
                    finalResult.Append(tempBuffer);
                    tempBuffer = new System.Text.StringBuilder();
                }
                else {
                    // Each absent position from here to the end defers one separator. The
                    // separators come out only if some later position is non-null.
                    tempBuffer.Append(componentSeparator);
                }
                if ((this.secondAndFurtherGivenNamesOrInitialsThereof != null)) {
                    tempBuffer.Append(componentSeparator);
                    tempBuffer.Append(this.secondAndFurtherGivenNamesOrInitialsThereof.ToString(encodingChars, true));
                    finalResult.Append(tempBuffer);
                    tempBuffer = new System.Text.StringBuilder();
                }
                else {
                    tempBuffer.Append(componentSeparator);
                }
                if ((this.suffixEGJrOrIii != null)) {
                    tempBuffer.Append(componentSeparator);
                    tempBuffer.Append(this.suffixEGJrOrIii.ToString(encodingChars, true));
                    finalResult.Append(tempBuffer);
                    tempBuffer = new System.Text.StringBuilder();
                }
                else {
                    tempBuffer.Append(componentSeparator);
                }
                if ((this.prefixEGDr != null)) {
                    tempBuffer.Append(componentSeparator);
                    tempBuffer.Append(this.prefixEGDr.ToString(encodingChars, true));
                    finalResult.Append(tempBuffer);
                    tempBuffer = new System.Text.StringBuilder();
                }
                else {
                    tempBuffer.Append(componentSeparator);
                }
                // Checked for null only, so an empty string here is treated as present and flushes
                // every pending separator.
                if ((this.degreeEGMd != null)) {
                    tempBuffer.Append(componentSeparator);
                    // Written verbatim, because this is a raw string with no child rendering.
                    tempBuffer.Append(this.degreeEGMd);
                    finalResult.Append(tempBuffer);
                    tempBuffer = new System.Text.StringBuilder();
                }
                else {
                    tempBuffer.Append(componentSeparator);
                }
                if ((this.sourceTable != null)) {
                    tempBuffer.Append(componentSeparator);
                    tempBuffer.Append(this.sourceTable.ToString(encodingChars, true));
                    finalResult.Append(tempBuffer);
                    tempBuffer = new System.Text.StringBuilder();
                }
                else {
                    tempBuffer.Append(componentSeparator);
                }
                if ((this.assigningAuthority != null)) {
                    tempBuffer.Append(componentSeparator);
                    tempBuffer.Append(this.assigningAuthority.ToString(encodingChars, true));
                    finalResult.Append(tempBuffer);
                    tempBuffer = new System.Text.StringBuilder();
                }
                else {
                    tempBuffer.Append(componentSeparator);
                }
                // Each ID_DataType position is written through the child's own ToString in
                // subcomponent form, like the other typed positions.
                if ((this.nameTypeCode != null)) {
                    tempBuffer.Append(componentSeparator);
                    tempBuffer.Append(this.nameTypeCode.ToString(encodingChars, true));
                    finalResult.Append(tempBuffer);
                    tempBuffer = new System.Text.StringBuilder();
                }
                else {
                    tempBuffer.Append(componentSeparator);
                }
                if ((this.identifierCheckDigit != null)) {
                    tempBuffer.Append(componentSeparator);
                    tempBuffer.Append(this.identifierCheckDigit.ToString(encodingChars, true));
                    finalResult.Append(tempBuffer);
                    tempBuffer = new System.Text.StringBuilder();
                }
                else {
                    tempBuffer.Append(componentSeparator);
                }
                if ((this.checkDigitScheme != null)) {
                    tempBuffer.Append(componentSeparator);
                    tempBuffer.Append(this.checkDigitScheme.ToString(encodingChars, true));
                    finalResult.Append(tempBuffer);
                    tempBuffer = new System.Text.StringBuilder();
                }
                else {
                    tempBuffer.Append(componentSeparator);
                }
                // From here to the end, every position follows the same pattern. A present value
                // flushes the pending separators plus its own and then resets, and an absent one
                // adds one pending separator.
                if ((this.identifierTypeCode != null)) {
                    tempBuffer.Append(componentSeparator);
                    tempBuffer.Append(this.identifierTypeCode.ToString(encodingChars, true));
                    finalResult.Append(tempBuffer);
                    tempBuffer = new System.Text.StringBuilder();
                }
                else {
                    tempBuffer.Append(componentSeparator);
                }
                if ((this.assigningFacility != null)) {
                    tempBuffer.Append(componentSeparator);
                    tempBuffer.Append(this.assigningFacility.ToString(encodingChars, true));
                    finalResult.Append(tempBuffer);
                    tempBuffer = new System.Text.StringBuilder();
                }
                else {
                    tempBuffer.Append(componentSeparator);
                }
                if ((this.nameRepresentationCode != null)) {
                    tempBuffer.Append(componentSeparator);
                    tempBuffer.Append(this.nameRepresentationCode.ToString(encodingChars, true));
                    finalResult.Append(tempBuffer);
                    tempBuffer = new System.Text.StringBuilder();
                }
                else {
                    tempBuffer.Append(componentSeparator);
                }
                if ((this.nameContext != null)) {
                    tempBuffer.Append(componentSeparator);
                    tempBuffer.Append(this.nameContext.ToString(encodingChars, true));
                    finalResult.Append(tempBuffer);
                    tempBuffer = new System.Text.StringBuilder();
                }
                else {
                    tempBuffer.Append(componentSeparator);
                }
                // Uses the same null-only test as degreeEGMd. A non-null value is appended without
                // being passed through any child type.
                if ((this.nameValidityRange != null)) {
                    tempBuffer.Append(componentSeparator);
                    // Raw string, appended as stored.
                    tempBuffer.Append(this.nameValidityRange);
                    finalResult.Append(tempBuffer);
                    tempBuffer = new System.Text.StringBuilder();
                }
                else {
                    tempBuffer.Append(componentSeparator);
                }
                if ((this.nameAssemblyOrder != null)) {
                    tempBuffer.Append(componentSeparator);
                    tempBuffer.Append(this.nameAssemblyOrder.ToString(encodingChars, true));
                    finalResult.Append(tempBuffer);
                    tempBuffer = new System.Text.StringBuilder();
                }
                else {
                    tempBuffer.Append(componentSeparator);
                }
                // The date positions get no special handling here. Their text comes entirely from
                // DTM_DataType.ToString.
                if ((this.effectiveDate != null)) {
                    tempBuffer.Append(componentSeparator);
                    tempBuffer.Append(this.effectiveDate.ToString(encodingChars, true));
                    finalResult.Append(tempBuffer);
                    tempBuffer = new System.Text.StringBuilder();
                }
                else {
                    tempBuffer.Append(componentSeparator);
                }
                if ((this.expirationDate != null)) {
                    tempBuffer.Append(componentSeparator);
                    tempBuffer.Append(this.expirationDate.ToString(encodingChars, true));
                    finalResult.Append(tempBuffer);
                    tempBuffer = new System.Text.StringBuilder();
                }
                else {
                    tempBuffer.Append(componentSeparator);
                }
                if ((this.professionalSuffix != null)) {
                    tempBuffer.Append(componentSeparator);
                    tempBuffer.Append(this.professionalSuffix.ToString(encodingChars, true));
                    finalResult.Append(tempBuffer);
                    tempBuffer = new System.Text.StringBuilder();
                }
                else {
                    tempBuffer.Append(componentSeparator);
                }
                // Positions 21 and 22 are both CWE_DataType, and only their order in this sequence
                // keeps them apart in the output.
                if ((this.assigningJurisdiction != null)) {
                    tempBuffer.Append(componentSeparator);
                    tempBuffer.Append(this.assigningJurisdiction.ToString(encodingChars, true));
                    finalResult.Append(tempBuffer);
                    tempBuffer = new System.Text.StringBuilder();
                }
                else {
                    tempBuffer.Append(componentSeparator);
                }
                if ((this.assigningAgencyOrDepartment != null)) {
                    tempBuffer.Append(componentSeparator);
                    tempBuffer.Append(this.assigningAgencyOrDepartment.ToString(encodingChars, true));
                    finalResult.Append(tempBuffer);
                    tempBuffer = new System.Text.StringBuilder();
                }
                else {
                    tempBuffer.Append(componentSeparator);
                }
                if ((this.securityCheck != null)) {
                    tempBuffer.Append(componentSeparator);
                    tempBuffer.Append(this.securityCheck.ToString(encodingChars, true));
                    finalResult.Append(tempBuffer);
                    tempBuffer = new System.Text.StringBuilder();
                }
                else {
                    tempBuffer.Append(componentSeparator);
                }
                // Last position, index 24. Any separators still pending after this point are
                // dropped with tempBuffer.
                if ((this.securityCheckScheme != null)) {
                    // Trace with only this component set: position 0 adds nothing, positions 1
                    // through 23 defer 23 separators, and this branch adds the 24th. The result is
                    // 24 separators followed by the value.
                    tempBuffer.Append(componentSeparator);
                    tempBuffer.Append(this.securityCheckScheme.ToString(encodingChars, true));
                    finalResult.Append(tempBuffer);
                    tempBuffer = new System.Text.StringBuilder();
                }
                else {
                    tempBuffer.Append(componentSeparator);
                }
                // Only finalResult is returned, so separators that were never followed by a value
                // do not appear.
                return finalResult.ToString();
        }
        #endregion
    }
}
