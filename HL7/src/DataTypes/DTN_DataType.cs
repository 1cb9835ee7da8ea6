/*
 * Holds a two-part value, a CWE day type and an NM number of days, and converts it between
 * delimited text and objects. A constructor passes the input to the base DataTypeParser, using
 * either the caller's encoding characters or a default set of four. The Parser override splits the
 * text and builds each part as a subcomponent. DataTypeToString writes the parts back, and each
 * child formats itself with the same encoding characters.
 */
using System;
using System.Linq;
using System.Text;
using HL7.Exceptions;
using HL7.Segments;
using HL7.Structures;

namespace HL7.DataTypes
{
    public class DTN_DataType : DataType {
    
        protected CWE_DataType _dayType;
        protected NM_DataType _numberOfDays;
        
        public DTN_DataType() {}
        /// <summary>
        /// Uses the default set of four encoding characters; isSubcomponent selects which separator
        /// Parser splits on.
        /// </summary>
        public DTN_DataType(string str, bool isSubcomponent) : base() {
            DataTypeParser(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent);
        }
        public DTN_DataType(string str, char[] encodingChars, bool isSubcomponent) : base() {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
    
        public CWE_DataType dayType {
            get { return this._dayType; }
            set { this._dayType = value; }
        }
        public NM_DataType numberOfDays {
            get { return this._numberOfDays; }
            set { this._numberOfDays = value; }
        }
    
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent) {
            // Only this level's separator splits the input, so "LIMIT^30" gives dayType "LIMIT" and
            // numberOfDays "30", and a dayType's own '&' parts stay with it.
            string[] component = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            // Empty pieces are skipped, so their property stays null, and any piece after the
            // second is ignored.
            for (int i = 0; i < component.Length; i++) {
                if (component[i] != "") {
                    switch (i) {
                        case 0:
                            dayType = new CWE_DataType(component[i], encodingChars, true);
                            break;        
                        case 1:
                            numberOfDays = new NM_DataType(component[i], encodingChars, true);
                            break;        
                    }
                }
            }
        }
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent) {
            StringBuilder result = new StringBuilder();
            StringBuilder component = new StringBuilder();
            // Nested values join with encodingChars[SUBCOMPONENT_SEPERATOR]; top-level values join with
            // encodingChars[COMPONENT_SEPERATOR].
            char componentSeperator = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            // Traced with '^' as the separator and children that write back their own text: both
            // parts set gives "LIMIT^30". Only numberOfDays set gives "^30", because the separator
            // written here stands in for the missing dayType and the check before numberOfDays
            // then adds none. Neither set gives "^^".
            if (dayType != null) {
                component.Append(this.dayType.ToString(encodingChars, true));
                result.Append(component);
                component = new StringBuilder();
            }
            else {
                component.Append(componentSeperator);
                result.Append(component);
                component = new StringBuilder();
            }
            if (numberOfDays != null) {
                if (dayType != null) component.Append(componentSeperator);
                component.Append(this.numberOfDays.ToString(encodingChars, true));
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
