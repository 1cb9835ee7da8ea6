/*
 * Holds one SDD segment as seven single-value typed fields and converts it between text and
 * objects. The text constructors pass the string and separators to SegmentParser from the base
 * class. Parser builds one data-type object for each non-empty field by position, and
 * SegmentToString writes them back in the same order after "SDD" and the field separator. No field
 * here is split into repetitions, so encodingChars is only handed on to the data-type constructors
 * and ToString calls.
 */
#region Using Directives
using System;
using System.Linq;
using System.Text;

using HL7.Constants;
using HL7.DataTypes;
#endregion

namespace HL7.Segments
{
    /// <summary>
    ///	SDD - Segment Object
    ///</summary>
    public class SDD_Segment : Segment
    {
        /// <summary>
        /// Backing fields in field-position order. Each is null until set or parsed, and null is
        /// written as an empty field.
        /// </summary>
        private EI_DataType _lotNumber;
        private EI_DataType _deviceNumber;
        private ST_DataType _deviceName;
        private CWE_DataType _deviceDataState;
        private CWE_DataType _loadStatus;
        private NM_DataType _controlCode;
        private ST_DataType _operatorName;
        /// <summary>
        ///	Lot Number
        /// Item#3263
        ///</summary>
        public EI_DataType lotNumber 
        {
            get { return _lotNumber; }
            set { _lotNumber = value; }
        }
        /// <summary>
        ///	Device Number
        /// Item#3264
        ///</summary>
        public EI_DataType deviceNumber 
        {
            get { return _deviceNumber; }
            set { _deviceNumber = value; }
        }
        /// <summary>
        ///	Device Name
        /// Item#3265
        ///</summary>
        public ST_DataType deviceName 
        {
            get { return _deviceName; }
            set { _deviceName = value; }
        }
        /// <summary>
        ///	Device Data State
        /// Item#2260
        ///</summary>
        public CWE_DataType deviceDataState 
        {
            get { return _deviceDataState; }
            set { _deviceDataState = value; }
        }
        /// <summary>
        ///	Load status
        /// Item#2781
        ///</summary>
        public CWE_DataType loadStatus 
        {
            get { return _loadStatus; }
            set { _loadStatus = value; }
        }
        /// <summary>
        ///	Control Code
        /// Item#2721
        ///</summary>
        public NM_DataType controlCode 
        {
            get { return _controlCode; }
            set { _controlCode = value; }
        }
        /// <summary>
        ///	Operator&apos;s Name
        /// Item#3098
        ///</summary>
        public ST_DataType operatorName 
        {
            get { return _operatorName; }
            set { _operatorName = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SDD_Segment()
        {
        }

        /// <summary>
        /// Constructor with string
        /// </summary>
        /// <param name="str">String representing a SDD Segment</param>
        public SDD_Segment( string str )
        {
            // Default separators: '|' between fields, and these four encoding characters, which
            // are passed to every data type built while parsing.
            SegmentParser( str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Constructor with string using the given separators
        /// </summary>
        /// <param name="str">String representing a SDD Segment</param>
        public SDD_Segment( string str, char fieldSeperator, char[] encodingChars )
        {
            SegmentParser( str, fieldSeperator, encodingChars );
        }

        /// <summary>
        /// Index 0 becomes lotNumber and index 6 operatorName; any other index matches no branch. A
        /// field containing the repetition character is still handed whole to one constructor, as
        /// no field here repeats.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < fields.Length; i++)
            {
                // An empty field leaves its property untouched, which is null on a new segment. A
                // later SegmentToString then writes that position as an empty field.
                if (fields[i] != "")
                {
                    if (i == 0)
                        this.lotNumber = new EI_DataType(fields[i], encodingChars, false);
                    else if (i == 1)
                        this.deviceNumber = new EI_DataType(fields[i], encodingChars, false);
                    else if (i == 2)
                        this.deviceName = new ST_DataType(fields[i], encodingChars, false);
                    else if (i == 3)
                        this.deviceDataState = new CWE_DataType(fields[i], encodingChars, false);
                    else if (i == 4)
                        this.loadStatus = new CWE_DataType(fields[i], encodingChars, false);
                    else if (i == 5)
                        this.controlCode = new NM_DataType(fields[i], encodingChars, false);
                    else if (i == 6)
                        this.operatorName = new ST_DataType(fields[i], encodingChars, false);
                }
            }
        }

        /// <summary>
        /// Writes the seven fields in Parser's order, with field holding separators for missing
        /// ones until a present field flushes them. Example: lotNumber "L", deviceNumber and
        /// deviceName null, deviceDataState "S" and the rest null give "SDD|L|||S". The three
        /// trailing separators are never written.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder segment = new StringBuilder();
            StringBuilder field = new StringBuilder();
            char fs = fieldSeperator;

            segment.Append("SDD" + fs);
            // A present lotNumber takes no leading separator, because the one after "SDD" already
            // marks its position.
            if (lotNumber != null)
            {
                field.Append(lotNumber.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            // An absent lotNumber adds nothing, since the header already holds its separator.
            if (deviceNumber != null)
            {
                // From here each present field adds its own separator, then its value, and flushes
                // any separators left by missing fields before it.
                field.Append(fs);
                field.Append(deviceNumber.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(fs);
            if (deviceName != null)
            {
                field.Append(fs);
                field.Append(deviceName.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(fs);
            if (deviceDataState != null)
            {
                field.Append(fs);
                field.Append(deviceDataState.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(fs);
            if (loadStatus != null)
            {
                field.Append(fs);
                field.Append(loadStatus.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(fs);
            if (controlCode != null)
            {
                field.Append(fs);
                field.Append(controlCode.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(fs);
            // operatorName is the last field, so when it is null the separator added here, along
            // with any pending ones, is discarded.
            if (operatorName != null)
            {
                field.Append(fs);
                field.Append(operatorName.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(fs);
            // Trailing missing fields leave no separators, so a segment with every property null
            // returns only "SDD|".
            return segment.ToString();
        }
        
    }
}
