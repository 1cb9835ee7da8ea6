/*
 * Holds an occurrence span, a CNE code plus start and stop DT dates, and converts it between
 * delimited text and objects. Constructors pass the text and encoding characters, or four
 * defaults, to the base DataTypeParser. The Parser override splits at this level's separator and
 * builds each part as a subcomponent. DataTypeToString rejoins them so that empty trailing
 * positions are dropped while empty middle positions keep their separators.
 */
using System;
using System.Linq;
using System.Text;
using HL7.Exceptions;
using HL7.Segments;
using HL7.Structures;

namespace HL7.DataTypes
{
    public class OSP_DataType : DataType {
    
        protected CNE_DataType _occurrenceSpanCode;
        protected DT_DataType _occurrenceSpanStartDate;
        protected DT_DataType _occurrenceSpanStopDate;
        
        public OSP_DataType() {}
        public OSP_DataType(string str, bool isSubcomponent) : base() {
            DataTypeParser(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent);
        }
        public OSP_DataType(string str, char[] encodingChars, bool isSubcomponent) : base() {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
        /// <summary>
        /// Shorthand for a top-level value: isSubcomponent is false.
        /// </summary>
        public OSP_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }
    
        public CNE_DataType occurrenceSpanCode {
            get { return this._occurrenceSpanCode; }
            set { this._occurrenceSpanCode = value; }
        }
        public DT_DataType occurrenceSpanStartDate {
            get { return this._occurrenceSpanStartDate; }
            set { this._occurrenceSpanStartDate = value; }
        }
        public DT_DataType occurrenceSpanStopDate {
            get { return this._occurrenceSpanStopDate; }
            set { this._occurrenceSpanStopDate = value; }
        }
    
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent) {
            // Only this level's separator ends a piece. For example, "C1^20200101^20200131" gives
            // a code and both dates.
            string[] component = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            // Empty pieces leave their property null, and pieces after the third are ignored.
            for (int i = 0; i < component.Length; i++) {
                if (component[i] != "") {
                    switch (i) {
                        case 0:
                            // Parts are parsed as subcomponents, so a code written with its own
                            // subcomponents reaches the code whole.
                            occurrenceSpanCode = new CNE_DataType(component[i], encodingChars, true);
                            break;        
                        case 1:
                            occurrenceSpanStartDate = new DT_DataType(component[i], encodingChars, true);
                            break;        
                        case 2:
                            occurrenceSpanStopDate = new DT_DataType(component[i], encodingChars, true);
                            break;        
                    }
                }
            }
        }
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent) {
            StringBuilder result = new StringBuilder();
            StringBuilder component = new StringBuilder();
            char componentSeperator = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            // A null code adds nothing, so the output for a span without a code starts with the
            // separator before the start date.
            if (occurrenceSpanCode != null) {
                component.Append(this.occurrenceSpanCode.ToString(encodingChars, true));
                result.Append(component);
                component = new StringBuilder();
            }
            else {
                result.Append(component);
                component = new StringBuilder();
            }
            // When the start date is null its separator stays pending in component rather than
            // going to result, and it is written only if a stop date follows. With '^' and
            // children writing their own text, code "C1" plus stop "20200131" gives
            // "C1^^20200131", code only gives "C1", and code plus start gives "C1^20200101".
            if (occurrenceSpanStartDate != null) {
                component.Append(componentSeperator);
                component.Append(this.occurrenceSpanStartDate.ToString(encodingChars, true));
                result.Append(component);
                component = new StringBuilder();
            }
            else {
                component.Append(componentSeperator);
            }
            // A null stop date leaves its separator, and any pending one, out of result, so
            // trailing empty positions are not written.
            if (occurrenceSpanStopDate != null) {
                component.Append(componentSeperator);
                component.Append(this.occurrenceSpanStopDate.ToString(encodingChars, true));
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
