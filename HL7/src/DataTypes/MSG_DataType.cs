/*
 * Holds a three-part value (message code, trigger event and message structure, each an
 * ID_DataType) and converts it between delimited text and objects. The constructors send the input
 * to the base DataTypeParser, defaulting to four encoding characters when none are given. The
 * Parser override splits the text and builds each part as a subcomponent. DataTypeToString rejoins
 * them and places a separator before the second and third positions whether or not those are set.
 */
using System;
using System.Linq;
using System.Text;
using HL7.Exceptions;
using HL7.Segments;
using HL7.Structures;

namespace HL7.DataTypes
{
    public class MSG_DataType : DataType {
    
        protected ID_DataType _messageCode;
        protected ID_DataType _triggerEvent;
        protected ID_DataType _messageStructure;
        
        public MSG_DataType() {}
        public MSG_DataType(string str, bool isSubcomponent) : base() {
            DataTypeParser(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent);
        }
        public MSG_DataType(string str, char[] encodingChars, bool isSubcomponent) : base() {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
    
        public ID_DataType messageCode {
            get { return this._messageCode; }
            set { this._messageCode = value; }
        }
        public ID_DataType triggerEvent {
            get { return this._triggerEvent; }
            set { this._triggerEvent = value; }
        }
        public ID_DataType messageStructure {
            get { return this._messageStructure; }
            set { this._messageStructure = value; }
        }
    
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent) {
            // Split breaks on each character in encodingChars, so "ADT^A01^ADT_A01" gives three
            // pieces; pieces after the third are ignored.
            string[] component = str.Split(encodingChars);
            for (int i = 0; i < component.Length; i++) {
                // Empty pieces leave their property null, so "ADT^^ADT_A01" sets messageCode and
                // messageStructure only.
                if (component[i] != "") {
                    switch (i) {
                        case 0:
                            // Parts are parsed with isSubcomponent true, so each one writes back
                            // with encodingChars[SUBCOMPONENT_SEPERATOR] between its own parts.
                            messageCode = new ID_DataType(component[i], encodingChars, true);
                            break;        
                        case 1:
                            triggerEvent = new ID_DataType(component[i], encodingChars, true);
                            break;        
                        case 2:
                            messageStructure = new ID_DataType(component[i], encodingChars, true);
                            break;        
                    }
                }
            }
        }
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent) {
            StringBuilder result = new StringBuilder();
            StringBuilder component = new StringBuilder();
            // Picks encodingChars[SUBCOMPONENT_SEPERATOR] when this type is nested in a component, else
            // encodingChars[COMPONENT_SEPERATOR].
            char componentSeperator = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            // A null messageCode contributes nothing, since appending string.Empty adds no
            // characters; the two later positions always begin with the separator.
            if (messageCode != null) {
                component.Append(this.messageCode.ToString(encodingChars, true));
                result.Append(component);
                component = new StringBuilder();
            }
            else {
                component.Append(string.Empty);
                result.Append(component);
                component = new StringBuilder();
            }
            // With '^' as the separator and children writing their own text, code "ADT" and event
            // "A01" with no structure give "ADT^A01^", and all three null give "^^".
            if (triggerEvent != null) {
                component.Append(componentSeperator);
                component.Append(this.triggerEvent.ToString(encodingChars, true));
                result.Append(component);
                component = new StringBuilder();
            }
            else {
                component.Append(componentSeperator);
                result.Append(component);
                component = new StringBuilder();
            }
            if (messageStructure != null) {
                component.Append(componentSeperator);
                component.Append(this.messageStructure.ToString(encodingChars, true));
                result.Append(component);
                component = new StringBuilder();
            }
            else {
                component.Append(componentSeperator);
                result.Append(component);
                component = new StringBuilder();
            }
            return result.ToString();
        }
    }
}
