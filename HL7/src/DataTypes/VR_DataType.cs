/*
 * Holds a range given by first and last ST values and converts it between delimited text and
 * objects. Constructors hand the input to the base DataTypeParser with the caller's encoding
 * characters or four defaults. The Parser override builds each piece as a subcomponent.
 * DataTypeToString joins them so that the only separators written are those that come before a
 * written value.
 */
using System;
using System.Linq;
using System.Text;
using HL7.Exceptions;
using HL7.Segments;
using HL7.Structures;

namespace HL7.DataTypes
{
    public class VR_DataType : DataType {
    
        protected ST_DataType _firstDataCodeValue;
        protected ST_DataType _lastDataCodeValue;
        
        public VR_DataType() {}
        public VR_DataType(string str, bool isSubcomponent) : base() {
            DataTypeParser(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent);
        }
        public VR_DataType(string str, char[] encodingChars, bool isSubcomponent) : base() {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
    
        public ST_DataType firstDataCodeValue {
            get { return this._firstDataCodeValue; }
            set { this._firstDataCodeValue = value; }
        }
        public ST_DataType lastDataCodeValue {
            get { return this._lastDataCodeValue; }
            set { this._lastDataCodeValue = value; }
        }
    
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent) {
            // Splitting uses every encoding character, so "A^Z" gives first "A" and last "Z";
            // empty pieces leave their property null, and pieces after the second are ignored.
            string[] component = str.Split(encodingChars);
            for (int i = 0; i < component.Length; i++) {
                if (component[i] != "") {
                    switch (i) {
                        case 0:
                            firstDataCodeValue = new ST_DataType(component[i], encodingChars, true);
                            break;        
                        case 1:
                            lastDataCodeValue = new ST_DataType(component[i], encodingChars, true);
                            break;        
                    }
                }
            }
        }
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent) {
            StringBuilder result = new StringBuilder();
            StringBuilder component = new StringBuilder();
            char componentSeperator = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            // With '^' and children writing their own text, both values set gives "A^Z". Only
            // lastDataCodeValue gives "^Z", because the separator left in component when the first
            // is null is written before it. Only the first gives "A", and neither gives an empty
            // string.
            if (firstDataCodeValue != null) {
                component.Append(this.firstDataCodeValue.ToString(encodingChars, true));
                result.Append(component);
                component = new StringBuilder();
            }
            else {
                component.Append(componentSeperator);
            }
            if (lastDataCodeValue != null) {
                if (firstDataCodeValue != null) component.Append(componentSeperator);
                component.Append(this.lastDataCodeValue.ToString(encodingChars, true));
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
