/*
 * Reads and writes the five fields of an ECD segment. Parser maps fields by position: typed values
 * for the first three, the raw completion-time text, and the repeating parameters split on the
 * repetition character. SegmentToString writes them back in the same order. Separators for most
 * missing fields are held until a later field has a value, so trailing empty fields are dropped.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Xml.Serialization;

using HL7.EnumeratedTypes;
using HL7.DataTypes;

namespace HL7.Segments
{
    /// <summary>
    /// Null properties, and an empty parameters array, are written as empty fields.
    /// </summary>
    public class ECD_Segment : Segment
    {
        /// <summary>
        /// Reference Command Number
        /// </summary>
        private NM_DataType _ReferenceCommandNumber;

        public NM_DataType referenceCommandNumber
        {
            get { return _ReferenceCommandNumber; }
            set { _ReferenceCommandNumber = value; }
        }

        /// <summary>
        /// Remote Control Command
        /// </summary>
        private CWE_DataType _RemoteControlCommand;

        public CWE_DataType remoteControlCommand
        {
            get { return _RemoteControlCommand; }
            set { _RemoteControlCommand = value; }
        }

        /// <summary>
        /// Response Required
        /// </summary>
        private ID_DataType _ResponseRequired;

        public ID_DataType responseRequired
        {
            get { return _ResponseRequired; }
            set { _ResponseRequired = value; }
        }

        /// <summary>
        /// Requested Completion Time
        /// </summary>
        private string _RequestedCompletionTime;

        /// <summary>
        /// Held as the raw field text and written back unchanged, with no parsing into a data type.
        /// </summary>
        public string requestedCompletionTime
        {
            get { return _RequestedCompletionTime; }
            set { _RequestedCompletionTime = value; }
        }

        /// <summary>
        /// Parameters
        /// </summary>
        private TX_DataType[] _Parameters;

        public TX_DataType[] parameters
        {
            get { return _Parameters; }
            set { _Parameters = value; }
        }

        public ECD_Segment()
        {

        }

        public ECD_Segment(string str)
        {
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        public ECD_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Collects every repetition of the fifth field.
            List<TX_DataType> _Parameters = new List<TX_DataType>();

            string[] f = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < f.Length; i++)
            {
                if (f[i] != "")
                {
                    // Empty fields leave their property unset, and fields past the fifth are
                    // ignored. For the fifth field, each value between repetition characters
                    // becomes its own TX value, including empty ones.
                    if (i == 0) this.referenceCommandNumber = new NM_DataType(f[i], encodingChars);
                    else if (i == 1) this.remoteControlCommand = new CWE_DataType(f[i], encodingChars);
                    else if (i == 2) this.responseRequired = new ID_DataType(f[i], encodingChars);
                    else if (i == 3) this.requestedCompletionTime = f[i];
                    else if (i == 4) foreach (string rep in f[i].Split(encodingChars[REPETITION_SEPERATOR])) _Parameters.Add(new TX_DataType(rep, encodingChars));
                }
            }

            // Always assigned, so parameters is an empty array rather than null when the fifth
            // field is missing or empty.
            this.parameters = _Parameters.ToArray();
        }

        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sgtStr = new StringBuilder();
            StringBuilder strBdr = new StringBuilder();
            char _Fs = fieldSeperator;
            // The name and first separator are always written.
            sgtStr.Append("ECD" + _Fs);

            // Reference Command Number
            if (referenceCommandNumber != null)
            {
                strBdr.Append(referenceCommandNumber.ToString(encodingChars));
                sgtStr.Append(strBdr);
                strBdr = new StringBuilder();
            }
            else
            {
                sgtStr.Append(strBdr);
                strBdr = new StringBuilder();
            }

            // Remote Control Command
            if (remoteControlCommand != null)
            {
                strBdr.Append(_Fs);
                strBdr.Append(remoteControlCommand.ToString(encodingChars));
                sgtStr.Append(strBdr);
                strBdr = new StringBuilder();
            }
            else
            {
                // Unlike the other missing fields, this separator is written at once, so the
                // output always reaches at least the second field. A number of "1" with nothing
                // else gives "ECD|1|".
                strBdr.Append(_Fs);
                sgtStr.Append(strBdr);
                strBdr = new StringBuilder();
            }

            // Response Required
            if (responseRequired != null)
            {
                strBdr.Append(_Fs);
                strBdr.Append(responseRequired.ToString(encodingChars));
                sgtStr.Append(strBdr);
                strBdr = new StringBuilder();
            }
            else
            {
                // This separator is held and written only when a later field has a value.
                strBdr.Append(_Fs);
            }

            // Requested Completion Time
            if (requestedCompletionTime != null)
            {
                strBdr.Append(_Fs);
                strBdr.Append(requestedCompletionTime);
                sgtStr.Append(strBdr);
                strBdr = new StringBuilder();
            }
            else
            {
                strBdr.Append(_Fs);
            }

            // Parameters
            if (parameters != null && parameters.Count() != 0)
            {
                // The held separators and this field's own are written before the repetitions.
                // With only parameters "a" and "b" and '~' as the repetition character, the result
                // is "ECD|||||a~b".
                strBdr.Append(_Fs);
                sgtStr.Append(strBdr);
                strBdr = new StringBuilder();
                foreach (TX_DataType obj in parameters)
                {
                    // Repetitions are joined with encodingChars[REPETITION_SEPERATOR], the repetition character
                    // (default '~'). The first value gets no leading character.
                    if (strBdr.Length != 0) strBdr.Append(encodingChars[REPETITION_SEPERATOR]);
                    strBdr.Append(obj.ToString(encodingChars));
                }
                sgtStr.Append(strBdr);
                strBdr = new StringBuilder();
            }
            else
            {
                strBdr.Append(_Fs);
            }

            // Separators still held for empty trailing fields are discarded.
            return sgtStr.ToString();
        }
    }
}
