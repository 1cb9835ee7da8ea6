/*
 * Converts a telephone-number value between its delimited text form and eighteen positional
 * properties, the first a raw string and the rest typed wrappers. The constructors pass text and
 * encoding characters to the base DataTypeParser, and the Parser override splits that text at the
 * separator for its nesting level and builds one wrapper per non-empty piece. DataTypeToString
 * walks the same eighteen properties in the same order. It commits each set value together with
 * the separators before it and holds back separators for nulls in a pending buffer. Parser and
 * DataTypeToString must give each property the same position, or a value lands in a different
 * property when written text is parsed again.
 */
using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    /// <summary>
    /// Telephone-number field type. Parser fills up to 18 components by position; DataTypeToString
    /// joins the set ones back in the same order.
    /// </summary>
    public class XTN_DataType : DataType
    {
        /// <summary>
        /// The only component held as a raw string rather than a typed wrapper. It is written back
        /// exactly as stored, with no encoding-character handling.
        /// </summary>
        private string telephoneNumberField;
        /// <summary>
        /// Position 1. Like every wrapper field here, null means the component is absent, and
        /// Parser creates the wrapper from a non-empty piece with the subcomponent flag set to
        /// true.
        /// </summary>
        private ID_DataType telecommunicationUseCodeField;
        /// <summary>
        /// Position 2. A set value is written after exactly two separators, so "555^^PH" parses
        /// back into this same property.
        /// </summary>
        private ID_DataType telecommunicationEquipmentTypeField;
        /// <summary>
        /// Position 3, the last component before the four SNM positions.
        /// </summary>
        private ST_DataType communicationAddressField;
        /// <summary>
        /// Positions 4 to 7 all hold SNM wrappers. Reordering them in only one of the two methods
        /// would move numbers between country, area, local and extension with no error raised.
        /// </summary>
        private SNM_DataType countryCodeField;
        private SNM_DataType areaCityCodeField;
        private SNM_DataType localNumberField;
        private SNM_DataType extensionField;
        /// <summary>
        /// Positions 8 to 11 are ST wrappers.
        /// </summary>
        private ST_DataType anyTextField;
        private ST_DataType extensionPrefixField;
        private ST_DataType speedDialCodeField;
        private ST_DataType unformattedTelephoneNumberField;
        /// <summary>
        /// Positions 12 and 13 are DTM wrappers, each built from its own piece.
        /// </summary>
        private DTM_DataType effectiveStartDateField;
        private DTM_DataType expirationDateField;
        /// <summary>
        /// Positions 14 and 15 are CWE wrappers. Their inner parts stay together through the split
        /// only when they are joined by a character other than the one this level splits on.
        /// </summary>
        private CWE_DataType expirationReasonField;
        private CWE_DataType protectionCodeField;
        /// <summary>
        /// Position 16, built as an EI wrapper.
        /// </summary>
        private EI_DataType sharedTelecommunicationIdentifierField;
        /// <summary>
        /// Position 17, the highest index Parser reads.
        /// </summary>
        private NM_DataType preferenceOrderField;
        /// <summary>
        /// Any non-null string, even an empty one, is written by DataTypeToString. Because it goes
        /// out without escaping, a stored '^' becomes a boundary when the text is parsed again at
        /// component level with the default characters, so "555^1" comes back as telephoneNumber
        /// "555" and telecommunicationUseCode "1".
        /// </summary>
        public string telephoneNumber
        {
            get
            {
                return this.telephoneNumberField;
            }
            set
            {
                // No check is made here. Null removes the component from the output, and Parser
                // never stores an empty string here because it skips empty pieces.
                this.telephoneNumberField = value;
            }
        }
        /// <summary>
        /// Returns null until Parser finds a non-empty piece at position 1 or a caller assigns a
        /// value.
        /// </summary>
        public ID_DataType telecommunicationUseCode
        {
            get
            {
                return this.telecommunicationUseCodeField;
            }
            set
            {
                this.telecommunicationUseCodeField = value;
            }
        }
        public ID_DataType telecommunicationEquipmentType
        {
            get
            {
                return this.telecommunicationEquipmentTypeField;
            }
            set
            {
                this.telecommunicationEquipmentTypeField = value;
            }
        }
        public ST_DataType communicationAddress
        {
            get
            {
                return this.communicationAddressField;
            }
            set
            {
                this.communicationAddressField = value;
            }
        }
        public SNM_DataType countryCode
        {
            get
            {
                return this.countryCodeField;
            }
            set
            {
                this.countryCodeField = value;
            }
        }
        public SNM_DataType areaCityCode
        {
            get
            {
                return this.areaCityCodeField;
            }
            set
            {
                this.areaCityCodeField = value;
            }
        }
        public SNM_DataType localNumber
        {
            get
            {
                return this.localNumberField;
            }
            set
            {
                this.localNumberField = value;
            }
        }
        public SNM_DataType extension
        {
            get
            {
                return this.extensionField;
            }
            set
            {
                this.extensionField = value;
            }
        }
        public ST_DataType anyText
        {
            get
            {
                return this.anyTextField;
            }
            set
            {
                this.anyTextField = value;
            }
        }
        public ST_DataType extensionPrefix
        {
            get
            {
                return this.extensionPrefixField;
            }
            set
            {
                this.extensionPrefixField = value;
            }
        }
        public ST_DataType speedDialCode
        {
            get
            {
                return this.speedDialCodeField;
            }
            set
            {
                this.speedDialCodeField = value;
            }
        }
        public ST_DataType unformattedTelephoneNumber
        {
            get
            {
                return this.unformattedTelephoneNumberField;
            }
            set
            {
                this.unformattedTelephoneNumberField = value;
            }
        }
        /// <summary>
        /// Assigning null here or in any other setter drops the component from the output without
        /// moving later values, since the null position still counts toward the separators written
        /// before them.
        /// </summary>
        public DTM_DataType effectiveStartDate
        {
            get
            {
                return this.effectiveStartDateField;
            }
            set
            {
                this.effectiveStartDateField = value;
            }
        }
        public DTM_DataType expirationDate
        {
            get
            {
                return this.expirationDateField;
            }
            set
            {
                this.expirationDateField = value;
            }
        }
        public CWE_DataType expirationReason
        {
            get
            {
                return this.expirationReasonField;
            }
            set
            {
                this.expirationReasonField = value;
            }
        }
        public CWE_DataType protectionCode
        {
            get
            {
                return this.protectionCodeField;
            }
            set
            {
                this.protectionCodeField = value;
            }
        }
        public EI_DataType sharedTelecommunicationIdentifier
        {
            get
            {
                return this.sharedTelecommunicationIdentifierField;
            }
            set
            {
                this.sharedTelecommunicationIdentifierField = value;
            }
        }
        public NM_DataType preferenceOrder
        {
            get
            {
                return this.preferenceOrderField;
            }
            set
            {
                this.preferenceOrderField = value;
            }
        }
        /// <summary>
        /// Leaves all eighteen components null so they can be assigned one by one before writing.
        /// </summary>
        public XTN_DataType() : base()
        {
        }
        /// <summary>
        /// Uses the default characters, with '^' as the first entry and '&amp;' as the fourth.
        /// isSubcomponent decides which of them Parser splits on.
        /// </summary>
        public XTN_DataType(string str, bool isSubcomponent) : base()
        {
            this.DataTypeParser(str, new char[] {'^', '~', '\\', '&'}, isSubcomponent);
        }
        /// <summary>
        /// The same array is handed to every nested wrapper that Parser creates, so custom
        /// separators apply at every level of this value.
        /// </summary>
        public XTN_DataType(string str, char[] encodingChars, bool isSubcomponent) : base()
        {
            this.DataTypeParser(str, encodingChars, isSubcomponent);
        }
        /// <summary>
        /// Defaults to component level, so with the usual characters text such as "555-1234^PRN^PH"
        /// is split at '^' rather than '&amp;'.
        /// </summary>
        public XTN_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }
        /// <summary>
        /// Position decides the target: component 0 goes to telephoneNumber, 1 to
        /// telecommunicationUseCode, and so on up to 17 to preferenceOrder. Components past index
        /// 17 are ignored. An empty component leaves its property null, so parsing "555-1234^^PH"
        /// sets telephoneNumber and telecommunicationEquipmentType only.
        /// </summary>
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            // The split uses only the separator for this level, encodingChars[SUBCOMPONENT_SEPERATOR] in subcomponent
            // mode and encodingChars[COMPONENT_SEPERATOR] otherwise, so a nested value keeps its subcomponents and
            // later pieces stay at their indices.
            string[] components = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            // For "555^^^^1" the pieces are "555", "", "", "" and "1", so index 4 puts "1" into
            // countryCode.
            for (int index = 0; index < components.Length; index++)
            {
                // Skipping empty pieces keeps the index count intact. An empty slot still uses up
                // its position, so later components stay aligned.
                if (components[index] != "")
                {
                    // Each non-empty piece is parsed as a subcomponent (true) with the same
                    // encoding characters.
                    if (index == 0)
                        this.telephoneNumber = components[index];
                    else
                        if (index == 1)
                            this.telecommunicationUseCode = new ID_DataType(components[index], encodingChars, true);
                        else
                            if (index == 2)
                                this.telecommunicationEquipmentType = new ID_DataType(components[index], encodingChars, true);
                            else
                                if (index == 3)
                                    this.communicationAddress = new ST_DataType(components[index], encodingChars, true);
                                else
                                    if (index == 4)
                                        this.countryCode = new SNM_DataType(components[index], encodingChars, true);
                                    else
                                        if (index == 5)
                                            this.areaCityCode = new SNM_DataType(components[index], encodingChars, true);
                                        else
                                            if (index == 6)
                                                this.localNumber = new SNM_DataType(components[index], encodingChars, true);
                                            else
                                                if (index == 7)
                                                    this.extension = new SNM_DataType(components[index], encodingChars, true);
                                                else
                                                    if (index == 8)
                                                        this.anyText = new ST_DataType(components[index], encodingChars, true);
                                                    else
                                                        if (index == 9)
                                                            this.extensionPrefix = new ST_DataType(components[index], encodingChars, true);
                                                        else
                                                            if (index == 10)
                                                                this.speedDialCode = new ST_DataType(components[index], encodingChars, true);
                                                            else
                                                                if (index == 11)
                                                                    this.unformattedTelephoneNumber = new ST_DataType(components[index], encodingChars, true);
                                                                else
                                                                    if (index == 12)
                                                                        this.effectiveStartDate = new DTM_DataType(components[index], encodingChars, true);
                                                                    else
                                                                        if (index == 13)
                                                                            this.expirationDate = new DTM_DataType(components[index], encodingChars, true);
                                                                        else
                                                                            if (index == 14)
                                                                                this.expirationReason = new CWE_DataType(components[index], encodingChars, true);
                                                                            else
                                                                                if (index == 15)
                                                                                    this.protectionCode = new CWE_DataType(components[index], encodingChars, true);
                                                                                else
                                                                                    if (index == 16)
                                                                                        this.sharedTelecommunicationIdentifier = new EI_DataType(components[index], encodingChars, true);
                                                                                    else
                                                                                        if (index == 17)
                                                                                            this.preferenceOrder = new NM_DataType(components[index], encodingChars, true);
                }
            }
        }
        /// <summary>
        /// Builds the text from the set components. A null component adds its separator to the
        /// pending buffer, and that buffer is only copied into the result when a later component is
        /// set. Trailing empty components therefore add no separators.
        /// </summary>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            // result holds the committed output. pending holds separators for null components that
            // may still be needed.
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            System.Text.StringBuilder pending = new System.Text.StringBuilder();
            // encodingChars[SUBCOMPONENT_SEPERATOR] ('&' by default) is used when this value sits inside another
            // component, and encodingChars[COMPONENT_SEPERATOR] ('^') otherwise. Callers must pass at least four
            // characters.
            char separator = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            // When telephoneNumber is null, nothing is written and nothing is left pending,
            // because the next set component brings its own separator. Setting only
            // telecommunicationUseCode gives "^PRN".
            if (this.telephoneNumber != null)
            {
                // No separator goes before the first component. Every later component is preceded
                // by one.
                pending.Append(this.telephoneNumber);
                result.Append(pending);
                // A fresh builder replaces pending after each commit, so separators already copied
                // into result are not written a second time.
                pending = new System.Text.StringBuilder();
            }
            // Each position from 1 to 17 contributes exactly one separator, either committed or
            // pending, so a value at position k is preceded by exactly k separators from this
            // method. With only telephoneNumber "555" and preferenceOrder set, the output is
            // "555", then seventeen separators, then the order value.
            if (this.telecommunicationUseCode != null)
            {
                // A set component first writes the separators left pending by nulls before it,
                // then its own separator and value. Setting only telephoneNumber and
                // communicationAddress gives "555^^^addr" with the default characters.
                pending.Append(separator);
                // Nested values are always rendered as subcomponents, whatever isSubcomponent is
                // for this value.
                pending.Append(this.telecommunicationUseCode.ToString(encodingChars, true));
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            } else {
                // Null use code: its separator waits in pending until a later set component
                // commits it.
                pending.Append(separator);
            }
            // With telephoneNumber "555-1234", a null use code and equipment type "PH", pending
            // already holds one separator and this branch adds a second. The result is
            // "555-1234^^PH", the same text the Parser example reads.
            if (this.telecommunicationEquipmentType != null)
            {
                pending.Append(separator);
                pending.Append(this.telecommunicationEquipmentType.ToString(encodingChars, true));
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            } else {
                pending.Append(separator);
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            }
            // From here on each null only grows pending, and a run of nulls followed by a set
            // value is written in a single append.
            if (this.communicationAddress != null)
            {
                pending.Append(separator);
                pending.Append(this.communicationAddress.ToString(encodingChars, true));
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            } else {
                pending.Append(separator);
            }
            // With telephoneNumber, the use code, the equipment type and communicationAddress all
            // set, a country code written here is preceded by four separators, matching piece
            // index 4 in Parser.
            if (this.countryCode != null)
            {
                pending.Append(separator);
                pending.Append(this.countryCode.ToString(encodingChars, true));
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            } else {
                pending.Append(separator);
            }
            if (this.areaCityCode != null)
            {
                pending.Append(separator);
                pending.Append(this.areaCityCode.ToString(encodingChars, true));
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            } else {
                pending.Append(separator);
            }
            if (this.localNumber != null)
            {
                pending.Append(separator);
                pending.Append(this.localNumber.ToString(encodingChars, true));
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            } else {
                pending.Append(separator);
            }
            if (this.extension != null)
            {
                pending.Append(separator);
                pending.Append(this.extension.ToString(encodingChars, true));
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            } else {
                pending.Append(separator);
            }
            // The four ST components from anyText to unformattedTelephoneNumber follow the same
            // commit-or-defer step. Only their wrappers' ToString output differs.
            if (this.anyText != null)
            {
                pending.Append(separator);
                pending.Append(this.anyText.ToString(encodingChars, true));
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            } else {
                pending.Append(separator);
            }
            if (this.extensionPrefix != null)
            {
                pending.Append(separator);
                pending.Append(this.extensionPrefix.ToString(encodingChars, true));
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            } else {
                pending.Append(separator);
            }
            if (this.speedDialCode != null)
            {
                pending.Append(separator);
                pending.Append(this.speedDialCode.ToString(encodingChars, true));
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            } else {
                pending.Append(separator);
            }
            if (this.unformattedTelephoneNumber != null)
            {
                pending.Append(separator);
                pending.Append(this.unformattedTelephoneNumber.ToString(encodingChars, true));
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            } else {
                pending.Append(separator);
            }
            // Date values come from the DTM wrapper's own ToString, and this method only adds the
            // separators around them.
            if (this.effectiveStartDate != null)
            {
                pending.Append(separator);
                pending.Append(this.effectiveStartDate.ToString(encodingChars, true));
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            } else {
                pending.Append(separator);
            }
            if (this.expirationDate != null)
            {
                pending.Append(separator);
                pending.Append(this.expirationDate.ToString(encodingChars, true));
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            } else {
                pending.Append(separator);
            }
            // CWE values are appended as their wrapper returns them, so any separators inside them
            // are not counted toward the per-position separator count.
            if (this.expirationReason != null)
            {
                pending.Append(separator);
                pending.Append(this.expirationReason.ToString(encodingChars, true));
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            } else {
                pending.Append(separator);
            }
            if (this.protectionCode != null)
            {
                pending.Append(separator);
                pending.Append(this.protectionCode.ToString(encodingChars, true));
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            } else {
                pending.Append(separator);
            }
            // EI value at position 16. Its separator count before it is sixteen whenever it is
            // set.
            if (this.sharedTelecommunicationIdentifier != null)
            {
                pending.Append(separator);
                pending.Append(this.sharedTelecommunicationIdentifier.ToString(encodingChars, true));
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            } else {
                pending.Append(separator);
            }
            // preferenceOrder is the last position. A set value commits everything still pending,
            // and a null one leaves a pending buffer that no later step copies into result.
            if (this.preferenceOrder != null)
            {
                pending.Append(separator);
                pending.Append(this.preferenceOrder.ToString(encodingChars, true));
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            } else {
                // This separator would only reach the output if a component were added after
                // position 17, which would also need a matching index 18 branch in Parser.
                pending.Append(separator);
            }
            // Separators still in pending are dropped here, which is what trims trailing empty
            // components.
            return result.ToString();
        }
    }
}
