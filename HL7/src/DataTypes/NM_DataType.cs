/*
 * Holds one numeric value as raw text and converts it to and from delimited form. Constructors
 * feed the base DataTypeParser with the four default encoding characters or the caller's. The
 * Parser override stores the first piece unchanged. DataTypeToString writes it back, or returns an
 * empty string when it is null.
 */
using System;
using System.Linq;
using System.Text;
using HL7.Exceptions;
using HL7.Segments;
using HL7.Structures;

namespace HL7.DataTypes
{
    public class NM_DataType : DataType {
    
        protected string _numeric;
        
        public NM_DataType() {}
        public NM_DataType(string str, bool isSubcomponent) : base() {
            DataTypeParser(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent);
        }
        public NM_DataType(string str, char[] encodingChars, bool isSubcomponent) : base() {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
        /// <summary>
        /// Shorthand for a top-level value: isSubcomponent is false.
        /// </summary>
        public NM_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }
    
        public string numeric {
            get { return this._numeric; }
            set { this._numeric = value; }
        }
    
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent) {
            // The text is kept as given, with no numeric check. Splitting on every encoding
            // character means "12^5" stores "12", and an empty first piece leaves numeric null.
            string[] component = str.Split(encodingChars);
            for (int i = 0; i < component.Length; i++) {
                if (component[i] != "") {
                    switch (i) {
                        case 0:
                            numeric = component[i];
                            break;        
                    }
                }
            }
        }
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent) {
            StringBuilder result = new StringBuilder();
            StringBuilder component = new StringBuilder();
            // Chosen by nesting: encodingChars[SUBCOMPONENT_SEPERATOR] inside a component, encodingChars[COMPONENT_SEPERATOR] otherwise.
            char componentSeperator = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            if (numeric != null) {
                component.Append(this.numeric);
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
