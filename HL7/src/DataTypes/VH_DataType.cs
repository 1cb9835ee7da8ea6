/*
 * Holds the four parts of a VH value, two ID children for the day range and two TM children for
 * the hour range, and converts them to and from delimited text. Parser splits incoming text on all
 * encoding characters at once and fills the fields by position. DataTypeToString joins the fields
 * using only the component or subcomponent separator, queuing separators for absent fields and
 * dropping those after the last present one.
 */
using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    /// <summary>
    /// Represents the VH (Visiting Hours) HL7 Data Type.
    /// </summary>
    public class VH_DataType : DataType
    {
        private HL7.DataTypes.ID_DataType _startDayRange;
        private HL7.DataTypes.ID_DataType _endDayRange;
        private HL7.DataTypes.TM_DataType _startHourRange;
        private HL7.DataTypes.TM_DataType _endHourRange;

        public HL7.DataTypes.ID_DataType startDayRange
        {
            get
            {
                return this._startDayRange;
            }
            set
            {
                this._startDayRange = value;
            }
        }
        
        public HL7.DataTypes.ID_DataType endDayRange
        {
            get
            {
                return this._endDayRange;
            }
            set
            {
                this._endDayRange = value;
            }
        }
        
        public HL7.DataTypes.TM_DataType startHourRange
        {
            get
            {
                return this._startHourRange;
            }
            set
            {
                this._startHourRange = value;
            }
        }
        
        public HL7.DataTypes.TM_DataType endHourRange
        {
            get
            {
                return this._endHourRange;
            }
            set
            {
                this._endHourRange = value;
            }
        }

        public VH_DataType() : 
                base()
        {
        }

        public VH_DataType(string str, bool isSubcomponent) 
        {
            // Parses with a fixed default encoding array instead of one taken from a message.
            this.DataTypeParser(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent);
        }

        public VH_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            this.DataTypeParser(str, encodingChars, isSubcomponent);
        }

        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            string[] componentStr;
            // Splits on every character of encodingChars rather than one chosen separator, so
            // isSubComponent is not used here and a piece ends at whichever comes first. With the
            // default array, "MON^FRI&0800" gives three pieces for startDayRange, endDayRange and
            // startHourRange.
            componentStr = str.Split(encodingChars);
            for (int i = 0; i < componentStr.Length; i++)
            {
                // Empty pieces leave their field null, so "^FRI" sets only endDayRange.
                if (!((componentStr[i] == "")))
                {
                    if (i == 0)
                        this.startDayRange = new ID_DataType(componentStr[i], encodingChars, true);
                    else if (i == 1)
                        this.endDayRange = new ID_DataType(componentStr[i], encodingChars, true);
                    else if (i == 2)
                        this.startHourRange = new TM_DataType(componentStr[i], encodingChars, true);
                    else if (i == 3)
                        this.endHourRange = new TM_DataType(componentStr[i], encodingChars, true);
                }
            }
        }

        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder value = new StringBuilder();
            // component keeps separators for absent fields until a later field is present;
            // whatever remains at the end is dropped.
            StringBuilder component = new StringBuilder();
            // encodingChars[COMPONENT_SEPERATOR] is the component separator and encodingChars[SUBCOMPONENT_SEPERATOR] the subcomponent
            // separator, in the same order as the default array '^', '~', '\\', '&'.
            char componentSep = ((isSubcomponent) ? 
                        encodingChars[SUBCOMPONENT_SEPERATOR] : 
                        encodingChars[COMPONENT_SEPERATOR]);
            // startDayRange is written with no leading separator, and a null here queues nothing.
            if (!((startDayRange == null)))
            {
                component.Append(startDayRange.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            if (!((endDayRange == null)))
            {
                component.Append(componentSep);
                component.Append(endDayRange.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                // Worked case with '^' as separator: "MON", then null endDayRange, then "0800".
                // Here "^" is queued, the next block flushes "^^0800" to give "MON^^0800", and a
                // null endHourRange adds one more separator that is never written.
                component.Append(componentSep);
            }
            if (!((startHourRange == null)))
            {
                component.Append(componentSep);
                component.Append(startHourRange.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            if (!((endHourRange == null)))
            {
                component.Append(componentSep);
                component.Append(endHourRange.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            // All four fields null give an empty string.
            return value.ToString();
        }
    }
}
