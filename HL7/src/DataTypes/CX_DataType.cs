/*
 * Holds a twelve-part extended identifier, splitting a delimited string into typed child values
 * and joining them back into a string. Parser picks the component or subcomponent divider, then
 * maps each non-empty part to a property by its position alone. Every child is built, and later
 * serialized, with its subcomponent flag set, so nested separators are left for the child types to
 * handle. DataTypeToString walks the same twelve properties in index order, so a string that is
 * parsed and then written out keeps each value at its original position.
 */
using System;
using System.Text;
namespace HL7.DataTypes {
    /// <summary>
    /// Extended identifier with twelve positional components, from id number to security check
    /// scheme.
    /// </summary>
    public class CX_DataType: DataType {
        /// <summary>
        /// Position 0. It stays null when that part is empty or the input has fewer parts.
        /// </summary>
        public ST_DataType idNumber {
            get;
            set;
        }
        public ST_DataType identifierCheckDigit {
            get;
            set;
        }
        public ID_DataType checkDigitScheme {
            get;
            set;
        }
        /// <summary>
        /// Position 3. It receives the whole part text, including any subcomponent separators
        /// inside it, and the HD child splits that text further.
        /// </summary>
        public HD_DataType assigningAuthority {
            get;
            set;
        }
        public ID_DataType identifierTypeCode {
            get;
            set;
        }
        /// <summary>
        /// Position 5. It is handled the same way as assigningAuthority.
        /// </summary>
        public HD_DataType assigningFacility {
            get;
            set;
        }
        public DT_DataType effectiveDate {
            get;
            set;
        }
        public DT_DataType expirationDate {
            get;
            set;
        }
        public CWE_DataType assigningJurisdiction {
            get;
            set;
        }
        public CWE_DataType assigningAgencyOrDepartment {
            get;
            set;
        }
        public ST_DataType securityCheck {
            get;
            set;
        }
        /// <summary>
        /// Position 11. This is the last index Parser reads, so a thirteenth part is never stored.
        /// </summary>
        public ID_DataType securityCheckScheme {
            get;
            set;
        }
        /// <summary>
        /// Leaves all twelve properties null. DataTypeToString still writes the dividers queued up
        /// to identifierTypeCode, so with default characters an empty instance renders as "^^^^".
        /// </summary>
        public CX_DataType() {
        }
        public CX_DataType(string str, bool isSubcomponent) {
            // Default encoding characters when the caller supplies none.
            DataTypeParser(str, new char[]{
                '^',
                '~',
                '\\',
                '&'
            }, isSubcomponent);
        }
        /// <summary>
        /// The encodingChars array must have the component separator at COMPONENT_SEPERATOR and the
        /// subcomponent separator at SUBCOMPONENT_SEPERATOR, because both Parser and
        /// DataTypeToString index into it.
        /// </summary>
        public CX_DataType(string str, char[] encodingChars, bool isSubcomponent) {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
        /// <summary>
        /// Treats the text as component-level input, so Parser splits it on the component
        /// separator.
        /// </summary>
        public CX_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent) {
            // The divider for this level acts as the split point, and the part's index alone selects
            // the target. Empty parts leave the property null, and anything past index 11 is
            // ignored.
            string[] components = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            // Split always returns at least one element, so an empty input gives a single empty
            // part and every property stays null.
            for (int i = 0; i < components.Length; i++) {
                // Skipping empty parts still advances i, so gaps keep later values at the right
                // index. With default characters, "123^^^HOSP&1.2&ISO^MR" sets idNumber to "123",
                // leaves positions 1 and 2 null, and sets assigningAuthority and
                // identifierTypeCode.
                if (components[i] != "") {
                    // The if/else chain is a fixed index-to-property table. Reordering it would
                    // silently shift values into the wrong fields.
                    if (i == 0)
                        idNumber = new ST_DataType(components[i], encodingChars, true);
                    else if (i == 1)
                        identifierCheckDigit = new ST_DataType(components[i], encodingChars, true);
                    else if (i == 2)
                        checkDigitScheme = new ID_DataType(components[i], encodingChars, true);
                    else if (i == 3)
                        assigningAuthority = new HD_DataType(components[i], encodingChars, true);
                    else if (i == 4)
                        identifierTypeCode = new ID_DataType(components[i], encodingChars, true);
                    else if (i == 5)
                        assigningFacility = new HD_DataType(components[i], encodingChars, true);
                    else if (i == 6)
                        effectiveDate = new DT_DataType(components[i], encodingChars, true);
                    else if (i == 7)
                        expirationDate = new DT_DataType(components[i], encodingChars, true);
                    else if (i == 8)
                        assigningJurisdiction = new CWE_DataType(components[i], encodingChars, true);
                    else if (i == 9)
                        assigningAgencyOrDepartment = new CWE_DataType(components[i], encodingChars, true);
                    else if (i == 10)
                        securityCheck = new ST_DataType(components[i], encodingChars, true);
                    else if (i == 11)
                        securityCheckScheme = new ID_DataType(components[i], encodingChars, true);
                }
            }
        }
        /// <summary>
        /// Builds the text one field at a time, keeping written output in data and pending dividers
        /// in temp.
        /// </summary>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent) {
            StringBuilder data = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            // Subcomponent output uses the fourth encoding character as the divider, otherwise the
            // first.
            char divider = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            // Most absent fields only queue a divider in temp, and it is emitted just before the
            // next present field, so trailing empty fields produce nothing. The branch for a
            // null identifierTypeCode writes its divider at once instead.
            if (idNumber != null) {
                // The child is written in subcomponent form, mirroring how Parser built it.
                temp.Append(idNumber.ToString(encodingChars, true));
                data.Append(temp);
                temp = new StringBuilder();
            } else {
                // temp is always empty here, so this branch adds nothing to the output.
                data.Append(temp);
                temp = new StringBuilder();
            }
            // Each present field writes all queued dividers plus its own, so its position in the
            // output matches its index on parse.
            if (identifierCheckDigit != null) {
                // The queued dividers in temp come first, followed by this field's own divider.
                // Together they put this field at position 1 after any absent predecessors.
                temp.Append(divider);
                temp.Append(identifierCheckDigit.ToString(encodingChars, true));
                data.Append(temp);
                temp = new StringBuilder();
            } else
                temp.Append(divider);
            if (checkDigitScheme != null) {
                temp.Append(divider);
                temp.Append(checkDigitScheme.ToString(encodingChars, true));
                data.Append(temp);
                temp = new StringBuilder();
            } else
                temp.Append(divider);
            if (assigningAuthority != null) {
                temp.Append(divider);
                temp.Append(assigningAuthority.ToString(encodingChars, true));
                data.Append(temp);
                temp = new StringBuilder();
            } else
                temp.Append(divider);
            // If this value is null, the else branch flushes every divider queued for positions 1
            // to 4 into data. The output then contains four dividers even when nothing after
            // position 0 is set.
            if (identifierTypeCode != null) {
                temp.Append(divider);
                temp.Append(identifierTypeCode.ToString(encodingChars, true));
                data.Append(temp);
                temp = new StringBuilder();
            } else {
                // Together with the flush below, this leaves temp empty. Counting for positions 5
                // to 11 then starts again from zero dividers.
                temp.Append(divider);
                data.Append(temp);
                temp = new StringBuilder();
            }
            // The divider count here restarts after the flush at position 4, yet it still places
            // the field at index 5, since data already holds four dividers.
            if (assigningFacility != null) {
                temp.Append(divider);
                temp.Append(assigningFacility.ToString(encodingChars, true));
                data.Append(temp);
                temp = new StringBuilder();
            } else
                temp.Append(divider);
            if (effectiveDate != null) {
                temp.Append(divider);
                temp.Append(effectiveDate.ToString(encodingChars, true));
                data.Append(temp);
                temp = new StringBuilder();
            } else
                temp.Append(divider);
            if (expirationDate != null) {
                temp.Append(divider);
                temp.Append(expirationDate.ToString(encodingChars, true));
                data.Append(temp);
                temp = new StringBuilder();
            } else
                temp.Append(divider);
            if (assigningJurisdiction != null) {
                temp.Append(divider);
                temp.Append(assigningJurisdiction.ToString(encodingChars, true));
                data.Append(temp);
                temp = new StringBuilder();
            } else
                temp.Append(divider);
            if (assigningAgencyOrDepartment != null) {
                temp.Append(divider);
                temp.Append(assigningAgencyOrDepartment.ToString(encodingChars, true));
                data.Append(temp);
                temp = new StringBuilder();
            } else
                temp.Append(divider);
            if (securityCheck != null) {
                temp.Append(divider);
                temp.Append(securityCheck.ToString(encodingChars, true));
                data.Append(temp);
                temp = new StringBuilder();
            } else
                temp.Append(divider);
            // Dividers still queued after the last field are discarded with temp.
            if (securityCheckScheme != null) {
                temp.Append(divider);
                temp.Append(securityCheckScheme.ToString(encodingChars, true));
                data.Append(temp);
                temp = new StringBuilder();
            } else
                temp.Append(divider);
            // With default characters, only idNumber "id" and securityCheck "sec" set yields
            // "id^^^^^^^^^^sec". That is four flushed dividers plus five queued ones and
            // securityCheck's own, which puts "sec" at index 10.
            return data.ToString();
        }
    }
}
