/*
 * Holds the eleven parts of an RPT value as child data type objects and converts them to and from
 * one delimited string. Text from the constructors goes through DataTypeParser. Parser splits it
 * on a single separator chosen by isSubComponent and turns each non-empty piece into the matching
 * child, which is itself parsed in subcomponent mode. DataTypeToString writes the children back in
 * the same order with the same separator, so positions survive a round trip while separators after
 * the last present field are left off.
 */
using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    /// <summary>
    /// Represents the RPT (Repeat Pattern) HL7 Data Type.
    /// </summary>
    public class RPT_DataType : DataType
    {
        private HL7.DataTypes.CWE_DataType _repeatPatternCode;
        private HL7.DataTypes.ID_DataType _calendarAlignment;
        private HL7.DataTypes.NM_DataType _phaseRangeBeginValue;
        private HL7.DataTypes.NM_DataType _phaseRangeEndValue;
        private HL7.DataTypes.NM_DataType _periodQuantity;
        private HL7.DataTypes.CWE_DataType _periodUnits;
        private HL7.DataTypes.ID_DataType _institutionSpecifiedTime;
        private HL7.DataTypes.ID_DataType _event;
        private HL7.DataTypes.NM_DataType _eventOffsetQuantity;
        private HL7.DataTypes.CWE_DataType _eventOffsetUnits;
        private HL7.DataTypes.GTS_DataType _generalTimingSpecification;

        public HL7.DataTypes.CWE_DataType repeatPatternCode
        {
            get
            {
                return this._repeatPatternCode;
            }
            set
            {
                this._repeatPatternCode = value;
            }
        }

        public HL7.DataTypes.ID_DataType calendarAlignment
        {
            get
            {
                return this._calendarAlignment;
            }
            set
            {
                this._calendarAlignment = value;
            }
        }

        public HL7.DataTypes.NM_DataType phaseRangeBeginValue
        {
            get
            {
                return this._phaseRangeBeginValue;
            }
            set
            {
                this._phaseRangeBeginValue = value;
            }
        }

        public HL7.DataTypes.NM_DataType phaseRangeEndValue
        {
            get
            {
                return this._phaseRangeEndValue;
            }
            set
            {
                this._phaseRangeEndValue = value;
            }
        }

        public HL7.DataTypes.NM_DataType periodQuantity
        {
            get
            {
                return this._periodQuantity;
            }
            set
            {
                this._periodQuantity = value;
            }
        }
        
        public HL7.DataTypes.CWE_DataType periodUnits
        {
            get
            {
                return this._periodUnits;
            }
            set
            {
                this._periodUnits = value;
            }
        }

        public HL7.DataTypes.ID_DataType institutionSpecifiedTime
        {
            get
            {
                return this._institutionSpecifiedTime;
            }
            set
            {
                this._institutionSpecifiedTime = value;
            }
        }

        public HL7.DataTypes.ID_DataType event_
        {
            get
            {
                return this._event;
            }
            set
            {
                this._event = value;
            }
        }

        public HL7.DataTypes.NM_DataType eventOffsetQuantity
        {
            get
            {
                return this._eventOffsetQuantity;
            }
            set
            {
                this._eventOffsetQuantity = value;
            }
        }

        public HL7.DataTypes.CWE_DataType eventOffsetUnits
        {
            get
            {
                return this._eventOffsetUnits;
            }
            set
            {
                this._eventOffsetUnits = value;
            }
        }

        public HL7.DataTypes.GTS_DataType generalTimingSpecification
        {
            get
            {
                return this._generalTimingSpecification;
            }
            set
            {
                this._generalTimingSpecification = value;
            }
        }

        public RPT_DataType() : 
                base()
        {
        }

        public RPT_DataType(string str, bool isSubcomponent) 
        {
            // Parses with a fixed default encoding array instead of one taken from a message.
            this.DataTypeParser(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent);
        }

        /// <summary>
        /// Parser passes this same encodingChars array to every child it builds, so the whole tree
        /// shares one set of separators.
        /// </summary>
        public RPT_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            this.DataTypeParser(str, encodingChars, isSubcomponent);
        }

        /// <summary>
        /// Splits on the separator DataTypeToString writes between fields (index 3 when
        /// isSubComponent is true, else index 0), so the array index alone maps each piece to one of
        /// the eleven fields, 0 to 10. Pieces past index 10 are ignored.
        /// </summary>
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            string[] componentStr;
            // For example, with '&' as separator, "A&&&&2&D" splits into six pieces: "A" goes to
            // repeatPatternCode, "2" at index 4 to periodQuantity and "D" at index 5 to
            // periodUnits.
            componentStr = str.Split(((isSubComponent) ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]));
            for (int i = 0; i < componentStr.Length; i++)
            {
                // An empty piece leaves its field as it was (null on a new object), and
                // DataTypeToString later writes that as a queued separator.
                if (!((componentStr[i] == "")))
                {
                    // This index chain must match the field order in DataTypeToString; moving a
                    // field in one without the other shifts every later value on a round trip.
                    if (i == 0)
                        this.repeatPatternCode = new CWE_DataType(componentStr[i], encodingChars, true);
                    else if (i == 1)
                        this.calendarAlignment = new ID_DataType(componentStr[i], encodingChars, true);
                    else if (i == 2)
                        this.phaseRangeBeginValue = new NM_DataType(componentStr[i], encodingChars, true);
                    else if (i == 3)
                        this.phaseRangeEndValue = new NM_DataType(componentStr[i], encodingChars, true);
                    else if (i == 4)
                        this.periodQuantity = new NM_DataType(componentStr[i], encodingChars, true);
                    else if (i == 5)
                        this.periodUnits = new CWE_DataType(componentStr[i], encodingChars, true);
                    else if (i == 6)
                        this.institutionSpecifiedTime = new ID_DataType(componentStr[i], encodingChars, true);
                    else if (i == 7)
                        this.event_ = new ID_DataType(componentStr[i], encodingChars, true);
                    else if (i == 8)
                        this.eventOffsetQuantity = new NM_DataType(componentStr[i], encodingChars, true);
                    else if (i == 9)
                        this.eventOffsetUnits = new CWE_DataType(componentStr[i], encodingChars, true);
                    else if (i == 10)
                        this.generalTimingSpecification = new GTS_DataType(componentStr[i], encodingChars, true);
                }
            }
        }

        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder value = new StringBuilder();
            // component is a buffer for separators owed by absent fields: they are copied into
            // value only when a later field is present, and whatever remains after the last field
            // is discarded.
            StringBuilder component = new StringBuilder();
            char componentSep = ((isSubcomponent) ? 
                        encodingChars[SUBCOMPONENT_SEPERATOR] : 
                        encodingChars[COMPONENT_SEPERATOR]);
            // The first field has no separator before it, so a null here queues nothing.
            if (!((repeatPatternCode == null)))
            {
                // Children are written with isSubcomponent true, the same mode Parser used to
                // build them.
                component.Append(repeatPatternCode.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            if (!((calendarAlignment == null)))
            {
                component.Append(componentSep);
                component.Append(calendarAlignment.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                // Queues the separator for a missing calendarAlignment. If phaseRangeBeginValue is
                // set, its block adds a second separator to the same buffer and flushes both, so
                // "A" with begin value "5" gives "A&&5" when '&' is the separator, and Parser
                // reads "5" back at index 2.
                component.Append(componentSep);
            }
            if (!((phaseRangeBeginValue == null)))
            {
                component.Append(componentSep);
                component.Append(phaseRangeBeginValue.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            // Each block from here follows the same pattern: a present field flushes the queued
            // separators plus its own, and an absent one adds one more to the queue.
            if (!((phaseRangeEndValue == null)))
            {
                component.Append(componentSep);
                component.Append(phaseRangeEndValue.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            if (!((periodQuantity == null)))
            {
                component.Append(componentSep);
                component.Append(periodQuantity.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            if (!((this.periodUnits == null)))
            {
                component.Append(componentSep);
                component.Append(this.periodUnits.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            if (!((this.institutionSpecifiedTime == null)))
            {
                component.Append(componentSep);
                component.Append(this.institutionSpecifiedTime.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            if (!((event_ == null)))
            {
                component.Append(componentSep);
                component.Append(this.event_.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            if (!((eventOffsetQuantity == null)))
            {
                component.Append(componentSep);
                component.Append(this.eventOffsetQuantity.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            if (!((eventOffsetUnits == null)))
            {
                component.Append(componentSep);
                component.Append(this.eventOffsetUnits.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            // generalTimingSpecification is last, so when it is null, the separator queued here
            // and any queued since the last present field never reach value.
            if (!((generalTimingSpecification == null)))
            {
                component.Append(componentSep);
                component.Append(this.generalTimingSpecification.ToString(encodingChars, true));
                value.Append(component);
                component = new StringBuilder();
            }
            else
            {
                component.Append(componentSep);
            }
            // If only repeatPatternCode is set, the ten queued separators are discarded and the
            // result is that child's text alone; with every field null it is an empty string.
            return value.ToString();
        }
    }
}
