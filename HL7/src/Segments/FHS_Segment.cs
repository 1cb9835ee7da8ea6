using System;
using System.Text;
using System.Linq;
using HL7.DataTypes;


namespace HL7.Segments
{
    /// <summary>
    /// Reads and writes the FHS segment, which has 14 fields. Fields 1 and 2 hold the file's
    /// separator and encoding characters as plain text values.
    /// </summary>
    public class FHS_Segment : Segment
    {
        private ST_DataType FHS_1;
        private ST_DataType FHS_2;
        private HD_DataType FHS_3;
        private HD_DataType FHS_4;
        private HD_DataType FHS_5;
        private HD_DataType FHS_6;
        private DTM_DataType FHS_7;
        private ST_DataType FHS_8;
        private ST_DataType FHS_9;
        private ST_DataType FHS_10;
        private ST_DataType FHS_11;
        private ST_DataType FHS_12;
        private HD_DataType FHS_13;
        private HD_DataType FHS_14;

        /// <summary>
        /// 1 File Field Separator
        /// </summary>
        public ST_DataType fileFieldSeparator       
        {
            get { return FHS_1; }
            set { FHS_1 = value; }
        }

        /// <summary>
        /// 2 File Encoding Characters
        /// </summary>
        public ST_DataType fileEncodingCharacters
        {
            get { return FHS_2; }
            set { FHS_2 = value; }
        }

        /// <summary>
        /// 3 File Sending Application
        /// </summary>
        public HD_DataType fileSendingApplication
        {
            get { return FHS_3; }
            set { FHS_3 = value; }
        }

        /// <summary>
        /// 4 File Sending Facility
        /// </summary>
        public HD_DataType fileSendingFacility
        {
            get { return FHS_4; }
            set { FHS_4 = value; }
        }

        /// <summary>
        /// 5 File Receiving Application
        /// </summary>
        public HD_DataType fileReceivingApplication
        {
            get { return FHS_5; }
            set { FHS_5 = value; }
        }

        /// <summary>
        /// 6 File Receiving Facility
        /// </summary>
        public HD_DataType fileReceivingFacility
        {
            get { return FHS_6; }
            set { FHS_6 = value; }
        }

        /// <summary>
        /// 7 File Creation Date/Time
        /// </summary>
        public DTM_DataType fileCreationDateTime
        {
            get { return FHS_7; }
            set { FHS_7 = value; }
        }

        /// <summary>
        /// 8 File Security
        /// </summary>
        public ST_DataType fileSecurity 
        {
            get { return FHS_8; }
            set { FHS_8 = value; }
        }

        /// <summary>
        ///  9 File Name/ID
        /// </summary>
        public ST_DataType fileNameId  
        {
            get { return FHS_9; }
            set { FHS_9 = value; }
        }

        /// <summary>
        /// 10 File Header Comment 
        /// </summary>
        public ST_DataType fileHeaderComment
        {
            get { return FHS_10; }
            set { FHS_10 = value; }
        }

        /// <summary>
        ///  11 File Control ID 
        /// </summary>
        public ST_DataType fileControlId  
        {
            get { return FHS_11; }
            set { FHS_11 = value; }
        }

        /// <summary>
        /// 12 Reference File Control ID 
        /// </summary>
        public ST_DataType referenceFileControlId 
        {
            get { return FHS_12; }
            set { FHS_12 = value; }
        }

        /// <summary>
        /// 13 File Sending Network Address
        /// </summary>
        public HD_DataType fileSendingNetworkAddress
        {
            get { return FHS_13; }
            set { FHS_13 = value; }
        }

        /// <summary>
        /// 14 File Receiving Network Address  
        /// </summary>
        public HD_DataType fileReceivingNetworkAddress   
        {
            get { return FHS_14; }
            set { FHS_14 = value; }
        }

        /// <summary>
        /// Initializes a new instance of <see cref="FHS_Segment"/>
        /// </summary>
        public FHS_Segment()
            : base()
        { }

        /// <summary>
        /// Initializes a new instance of <see cref="FHS_Segment"/> and parses
        /// the provided HL7 string using the default encoding characters.
        /// </summary>
        /// <remarks>
        /// For more information about the structure of a segment, please refer to HL7 documentation: "?".
        /// </remarks>
        /// <param name="str">HL7 FHS segment string to parse</param>
        /// <exception cref="NullReferenceException">Missing mandatory parameter: str</exception>
        /// <exception cref="ArgumentException">Message structural error: Incorrect segment header</exception>
        public FHS_Segment(string str)
        {
            // Default separators "|" and "^~\&", in the order component, repeat, escape,
            // subcomponent. These are the characters used to parse, not the values read into
            // fields 1 and 2.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Initializes a new instance of <see cref="FHS_Segment"/> and parses
        /// the provided HL7 string using the given encoding characters.
        /// </summary>
        /// <remarks>
        /// For more information about the structure of a segment, please refer to HL7 documentation: "?".
        /// </remarks>
        /// <param name="str">HL7 FHS segment string to parse</param>
        /// <param name="fieldSeperator">Char used as a field seperator</param>
        /// <param name="encodingChars">Chars[] of length 4 used as encoding chars, containing (in sequence): 
        /// 1) component seperator char, (normally "^")
        /// 2) repeat field seperator char, (normally "~")
        /// 3) escape char, (normally "\")
        /// 4) subcomponent seperator char (normally "&")</param>
        /// <exception cref="NullReferenceException">Missing mandatory parameter: str</exception>
        /// <exception cref="ArgumentException">Message structural error: Incorrect segment header</exception>
        /// <exception cref="IndexOutOfRangeException">Encoding characters error: encodingChars parameter must contain 4 chars</exception>
        public FHS_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars); ;
        }

        /// <summary>
        /// Parses the specified HL7 string using the given encoding chars into the current 
        /// <see cref="FHS_Segment"/> instance.
        /// </summary>
        /// <param name="str">HL7 FHS segment string to parse</param>
        /// <param name="fieldSeperator">Char used as a field seperator</param>
        /// <param name="encodingChars">Chars[] of length 4 used as encoding chars, containing (in sequence): 
        /// 1) component seperator char, (normally "^")
        /// 2) repeat field seperator char, (normally "~")
        /// 3) escape char, (normally "\")
        /// 4) subcomponent seperator char (normally "&")</param>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Index 0 maps to field 1 and each later index to the next field, so i == 13 is field
            // 14. Anything beyond index 13 is ignored.
            string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < fields.Length; i++)
            {
                //Make sure the the field is not empty
                if (fields[i] != "")
                {
                    if (i == 0)
                    {
                        // Whatever text sits at index 0 is wrapped as a data type like any other
                        // field. Nothing here checks it against the fieldSeperator argument.
                        fileFieldSeparator = new ST_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 1)
                    {
                        // Parsed with the same encodingChars it may itself contain. Any
                        // interpretation of those characters happens inside ST_DataType.
                        fileEncodingCharacters = new ST_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 2)
                    {
                        fileSendingApplication = new HD_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 3)
                    {
                        fileSendingFacility = new HD_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 4)
                    {
                        fileReceivingApplication = new HD_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 5)
                    {
                        fileReceivingFacility = new HD_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 6)
                    {
                        fileCreationDateTime = new DTM_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 7)
                    {
                        fileSecurity = new ST_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 8)
                    {
                        fileNameId = new ST_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 9)
                    {
                        fileHeaderComment = new ST_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 10)
                    {
                        fileControlId = new ST_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 11)
                    {
                        referenceFileControlId = new ST_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 12)
                    {
                        fileSendingNetworkAddress = new HD_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 13)
                    {
                        fileReceivingNetworkAddress = new HD_DataType(fields[i], encodingChars, false);
                    }
                }
            }
        }

        /// <summary>
        /// Converts the current <see cref="FHS_Segment"/> instance into an HL7 string using the provided encoding characters.
        /// </summary>
        /// <param name="fieldSeperator">Char used as a field seperator</param>
        /// <param name="encodingChars">Chars[] of length 4 used as encoding chars, containing (in sequence): 
        /// 1) component seperator char, (normally "^")
        /// 2) repeat field seperator char, (normally "~")
        /// 3) escape char, (normally "\")
        /// 4) subcomponent seperator char (normally "&")</param>
        /// <returns>HL7 string representation of the <see cref="FHS_Segment"/> instance.</returns>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // sbAux buffers separators for missing fields. They flush only when a later field has
            // a value, so trailing empty fields are omitted.
            StringBuilder MessageString = new StringBuilder();
            StringBuilder sbAux = new StringBuilder();

            char fs = fieldSeperator; //Just for readabilities

            //Start of with segment header
            MessageString.Append("FHS" + fs);
            //Index 1 - File Field Separator
            if (fileFieldSeparator != null)
            {
                // The stored value is written through ToString with the current encodingChars. The
                // output is not forced to match the fieldSeperator actually being used.
                sbAux.Append(FHS_1.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                // Field 1 adds nothing; its separator was already written after "FHS". Field 2
                // flushes its separator immediately. Fields 3 to 14 defer theirs.
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }

            //Index 2 - File Encoding Characters
            if (fileEncodingCharacters != null)
            {
                sbAux.Append(fs);
                sbAux.Append(FHS_2.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                sbAux.Append(fs);
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }

            //Index 3 - File Sending Application
            if (fileSendingApplication != null)
            {
                sbAux.Append(fs);
                sbAux.Append(FHS_3.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                // Deferred. This separator is written only if a later field has a value. Example:
                // with only fields 1 to 3 set, the output ends after field 3's value.
                sbAux.Append(fs);
            }

            //Index 4 - File Sending Facility
            if (fileSendingFacility != null)
            {
                sbAux.Append(fs);
                sbAux.Append(FHS_4.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                sbAux.Append(fs);
            }

            //Index 5 - File Receiving Application
            if (fileReceivingApplication != null)
            {
                sbAux.Append(fs);
                sbAux.Append(FHS_5.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                sbAux.Append(fs);
            }

            //Index 6 - File Receiving Facility
            if (fileReceivingFacility != null)
            {
                sbAux.Append(fs);
                sbAux.Append(FHS_6.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                sbAux.Append(fs);
            }

            //Index 7 - File Creation Date/Time
            if (fileCreationDateTime != null)
            {
                sbAux.Append(fs);
                sbAux.Append(FHS_7.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                sbAux.Append(fs);
            }

            //Index 8 - File Security
            if (fileSecurity != null)
            {
                sbAux.Append(fs);
                sbAux.Append(FHS_8.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                sbAux.Append(fs);
            }

            //Index 9 - File Name/ID
            if (fileNameId != null)
            {
                sbAux.Append(fs);
                sbAux.Append(FHS_9.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                sbAux.Append(fs);
            }

            //Index 10 - File Header Comment
            if (fileHeaderComment != null)
            {
                sbAux.Append(fs);
                sbAux.Append(FHS_10.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                sbAux.Append(fs);
            }

            //Index 11 - File Control ID
            if (fileControlId != null)
            {
                sbAux.Append(fs);
                sbAux.Append(FHS_11.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                sbAux.Append(fs);
            }

            //Index 12 - Reference File Control ID
            if (referenceFileControlId != null)
            {
                sbAux.Append(fs);
                sbAux.Append(FHS_12.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                sbAux.Append(fs);
            }

            //Index 13 - File Sending Network Address
            if (fileSendingNetworkAddress != null)
            {
                sbAux.Append(fs);
                sbAux.Append(FHS_13.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                sbAux.Append(fs);
            }

            //Index 14 - File Receiving Network Address
            if (fileReceivingNetworkAddress != null)
            {
                sbAux.Append(fs);
                sbAux.Append(FHS_14.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                // This separator and any others still pending are dropped. The segment ends at the
                // last field that has a value.
                sbAux.Append(fs);
            }

            // Returns only MessageString. Separators left in sbAux are intentionally not written.
            return MessageString.ToString();
        }
    }
}
