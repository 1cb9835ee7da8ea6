/*
 * Holds a five-part value (two coded privilege entries, an expiration date, an activation date and
 * a facility identifier) and converts it to and from a delimited string. Constructors that take
 * text pass it to the inherited DataTypeParser. Parser fills the fields by position, and
 * DataTypeToString writes them back in the same order. Both pick one separator from encodingChars
 * by the isSubcomponent flag, so the class reads and writes either as a component or one level
 * deeper as a subcomponent.
 */
namespace HL7.DataTypes{
    using System;
    using System.Text;
    
    public class PIP_DataType : DataType {
        

        /// <summary>
        /// Each field stays null when its position is absent or empty, and DataTypeToString treats
        /// null as a blank position.
        /// </summary>
        private CWE_DataType privilegeField;
        
        private CWE_DataType privilegeClassField;
        
        private DT_DataType expirationDateField;
        
        private DT_DataType activationDateField;

        private EI_DataType facilityField;

        public CWE_DataType privilege {
            get {
                return this.privilegeField;
            }
            set {
                this.privilegeField = value;
            }
        }

        public CWE_DataType privilegeClass {
            get {
                return this.privilegeClassField;
            }
            set {
                this.privilegeClassField = value;
            }
        }

        public DT_DataType expirationDate {
            get {
                return this.expirationDateField;
            }
            set {
                this.expirationDateField = value;
            }
        }

        public DT_DataType activationDate {
            get {
                return this.activationDateField;
            }
            set {
                this.activationDateField = value;
            }
        }

        public EI_DataType facility {
            get {
                return this.facilityField;
            }
            set {
                this.facilityField = value;
            }
        }
        #region -- Constructors --
        public PIP_DataType() {
        }
        
        /// <summary>
        /// The default encoding characters are the usual HL7 delimiters ^ ~ \ &amp;, used when the
        /// caller supplies none.
        /// </summary>
        public PIP_DataType(string str, bool isSubcomponent) {
            this.DataTypeParser(str, new char[] {
                        '^',
                        '~',
                        '\\',
                        '&'}, isSubcomponent);
        }
        
        public PIP_DataType(string str, char[] encodingChars, bool isSubcomponent) {
            this.DataTypeParser(str, encodingChars, isSubcomponent);
        }
        #endregion
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent) {
            // Splitting only on this level's separator keeps a child's subcomponents in its own
            // piece. For example, "P^C^^20200101" places the value at index 3,
            // activationDate, and leaves expirationDate null.
            string[] subcomponents = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            for (int i = 0; (i < subcomponents.Length); i = (i + 1)) {
                // Empty pieces are skipped, so the matching field keeps its current value, which
                // is null on a new instance. Pieces past index 4 are ignored.
                if ((subcomponents[i] != "")) {
                    if ((i == 0)) {
                        // Each child gets the full encodingChars with isSubcomponent set to true,
                        // so it parses its own piece one level down.
                        this.privilege = new CWE_DataType(subcomponents[i], encodingChars, true);
                    }
                    else if ((i == 1)) {
                        this.privilegeClass = new CWE_DataType(subcomponents[i], encodingChars, true);
                    }
                    else if ((i == 2)) {
                        this.expirationDate = new DT_DataType(subcomponents[i], encodingChars, true);
                    }
                    else if ((i == 3)) {
                        this.activationDate = new DT_DataType(subcomponents[i], encodingChars, true);
                    }
                    else if ((i == 4)) {
                        this.facility = new EI_DataType(subcomponents[i], encodingChars, true);
                    }
                }
            }
        }
        #region -- Convert components to strings --
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent) {
            System.Text.StringBuilder finalResult = new System.Text.StringBuilder();
            // tempBuffer holds separators for null fields and goes into finalResult only when a
            // later field is present. Trailing empty positions therefore add no separators.
            System.Text.StringBuilder tempBuffer = new System.Text.StringBuilder();
            // The output separator matches the one Parser splits on at the same level, so writing
            // and reading agree.
            char componentSeparator = (isSubcomponent) ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
                if ((this.privilege != null)) {
                    // Children are always written with isSubcomponent set to true, mirroring how
                    // Parser builds them.
                    tempBuffer.Append(this.privilege.ToString(encodingChars, true));
                    finalResult.Append(tempBuffer);
                    tempBuffer = new System.Text.StringBuilder();
                }
                else {
                    // An absent first component writes nothing. The next present component's own
                    // separator keeps it at its position.
                }
                if ((this.privilegeClass != null)) {
                    tempBuffer.Append(componentSeparator);
                    tempBuffer.Append(this.privilegeClass.ToString(encodingChars, true));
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
                // Suppose privilege is P, privilegeClass and expirationDate are null, and
                // activationDate is D. The two nulls leave ^^ in tempBuffer, and this branch adds
                // ^D, giving P^^^D. Parser reads that back with D at index 3.
                if ((this.activationDate != null)) {
                    tempBuffer.Append(componentSeparator);
                    tempBuffer.Append(this.activationDate.ToString(encodingChars, true));
                    finalResult.Append(tempBuffer);
                    tempBuffer = new System.Text.StringBuilder();
                }
                else {
                    tempBuffer.Append(componentSeparator);
                }
                if ((this.facility != null)) {
                    tempBuffer.Append(componentSeparator);
                    tempBuffer.Append(this.facility.ToString(encodingChars, true));
                    finalResult.Append(tempBuffer);
                    tempBuffer = new System.Text.StringBuilder();
                }
                else {
                    // When facility is null its separator stays in tempBuffer and is dropped at
                    // return. With every field null, the result is an empty string.
                    tempBuffer.Append(componentSeparator);
                }
                return finalResult.ToString();
        }
        #endregion
    }
}
