/*
 * Wraps a single NM value and converts it between delimited text and an object. The constructors
 * pass the input to the base DataTypeParser. The Parser override keeps only the first piece and
 * builds it as a subcomponent. DataTypeToString returns that child's own text.
 */
using System;
using System.Linq;
using System.Text;
using HL7.Exceptions;
using HL7.Segments;
using HL7.Structures;

namespace HL7.DataTypes
{
    public class NA_DataType : DataType {
    
        protected NM_DataType _value1;
        
        public NA_DataType() {}
        public NA_DataType(string str, bool isSubcomponent) : base() {
            DataTypeParser(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent);
        }
        public NA_DataType(string str, char[] encodingChars, bool isSubcomponent) : base() {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
    
        public NM_DataType value1 {
            get { return this._value1; }
            set { this._value1 = value; }
        }
    
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent) {
            // Input is split on every encoding character, so "7^8" sets value1 from "7" and drops
            // "8"; an empty first piece leaves value1 null.
            string[] component = str.Split(encodingChars);
            for (int i = 0; i < component.Length; i++) {
                if (component[i] != "") {
                    switch (i) {
                        case 0:
                            value1 = new NM_DataType(component[i], encodingChars, true);
                            break;        
                    }
                }
            }
        }
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent) {
            StringBuilder result = new StringBuilder();
            StringBuilder component = new StringBuilder();
            char componentSeperator = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            // When value1 is null the result is an empty string.
            if (value1 != null) {
                component.Append(this.value1.ToString(encodingChars, true));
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
