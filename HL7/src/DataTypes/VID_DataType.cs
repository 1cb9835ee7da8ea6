/*
 * Holds a version identifier value, an ID version plus two CWE codes, and converts it between
 * delimited text and objects. Constructors hand the text to the base DataTypeParser with the
 * caller's encoding characters or four defaults. The Parser override splits at this level's
 * separator and builds each part as a subcomponent. DataTypeToString joins them back, keeping
 * separators for empty middle positions and dropping empty trailing ones.
 */
using System;
using System.Linq;
using System.Text;
using HL7.Exceptions;
using HL7.Segments;
using HL7.Structures;

namespace HL7.DataTypes
{
    public class VID_DataType : DataType {
    
        protected ID_DataType _versionId;
        protected CWE_DataType _internationalizationCode;
        protected CWE_DataType _internationalVersionId;
        
        public VID_DataType() {}
        public VID_DataType(string str, bool isSubcomponent) : base() {
            DataTypeParser(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent);
        }
        public VID_DataType(string str, char[] encodingChars, bool isSubcomponent) : base() {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
        /// <summary>
        /// Shorthand for a top-level value with the default encoding characters.
        /// </summary>
        public VID_DataType(string str) : this(str, false) { }
    
        public ID_DataType versionId {
            get { return this._versionId; }
            set { this._versionId = value; }
        }
        public CWE_DataType internationalizationCode {
            get { return this._internationalizationCode; }
            set { this._internationalizationCode = value; }
        }
        public CWE_DataType internationalVersionId {
            get { return this._internationalVersionId; }
            set { this._internationalVersionId = value; }
        }
    
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent) {
            // Only this level's separator splits the input, so "2.7^X&Y" fills versionId and a
            // two-part internationalizationCode.
            string[] component = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            // An empty piece leaves its property null, and pieces after the third are ignored, so
            // "2.7^^Z" sets versionId and internationalVersionId only.
            for (int i = 0; i < component.Length; i++) {
                if (component[i] != "") {
                    switch (i) {
                        case 0:
                            // Child values are built as subcomponents, so their own parts are
                            // joined with encodingChars[SUBCOMPONENT_SEPERATOR].
                            versionId = new ID_DataType(component[i], encodingChars, true);
                            break;        
                        case 1:
                            internationalizationCode = new CWE_DataType(component[i], encodingChars, true);
                            break;        
                        case 2:
                            internationalVersionId = new CWE_DataType(component[i], encodingChars, true);
                            break;        
                    }
                }
            }
        }
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent) {
            StringBuilder result = new StringBuilder();
            StringBuilder component = new StringBuilder();
            // The separator depends on nesting: encodingChars[SUBCOMPONENT_SEPERATOR] when this value sits inside a
            // component, otherwise encodingChars[COMPONENT_SEPERATOR].
            char componentSeperator = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            // A null versionId adds nothing, so a value holding only later parts starts with a
            // separator.
            if (versionId != null) {
                component.Append(this.versionId.ToString(encodingChars, true));
                result.Append(component);
                component = new StringBuilder();
            }
            else {
                result.Append(component);
                component = new StringBuilder();
            }
            // When internationalizationCode is null its separator waits in component and reaches
            // result only together with a following internationalVersionId. With '^' and children
            // writing their own text, versionId "2.7" plus internationalVersionId "Z" gives
            // "2.7^^Z", while versionId alone gives "2.7".
            if (internationalizationCode != null) {
                component.Append(componentSeperator);
                component.Append(this.internationalizationCode.ToString(encodingChars, true));
                result.Append(component);
                component = new StringBuilder();
            }
            else {
                component.Append(componentSeperator);
            }
            // If internationalVersionId is null, nothing from component reaches result, so
            // trailing empty positions are not written.
            if (internationalVersionId != null) {
                component.Append(componentSeperator);
                component.Append(this.internationalVersionId.ToString(encodingChars, true));
                result.Append(component);
                component = new StringBuilder();
            }
            else {
                component.Append(componentSeperator);
            }
            return result.ToString();
        }
    }
}
