/*
 * Reads and writes the two fields of a DSC segment, the continuation pointer and its style. Parser
 * maps fields by position and leaves empty ones null; SegmentToString writes them back without
 * trailing empty fields.
 */
using System.Text;
using System.Linq;
using System.Xml.Serialization;

using HL7.EnumeratedTypes;
using HL7.DataTypes;

namespace HL7.Segments
{
    /// <summary>
    /// A null property stands for an empty field.
    /// </summary>
    public class DSC_Segment : Segment
    {
        /// <summary>
        /// Continuation Pointer
        /// </summary>
        private ST_DataType _ContinuationPointer;

        public ST_DataType continuationPointer
        {
            get { return _ContinuationPointer; }
            set { _ContinuationPointer = value; }
        }

        /// <summary>
        /// Continuation Style
        /// </summary>
        private ID_DataType _ContinuationStyle;

        public ID_DataType continuationStyle
        {
            get { return _ContinuationStyle; }
            set { _ContinuationStyle = value; }
        }

        public DSC_Segment()
        {

        }

        public DSC_Segment(string str)
        {
            // Uses '|' and ^ ~ \ & when no separators are given.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        public DSC_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            string[] f = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < f.Length; i++)
            {
                if (f[i] != "")
                {
                    // Empty fields are skipped and fields after the second are ignored.
                    if (i == 0) this.continuationPointer = new ST_DataType(f[i], encodingChars);
                    else if (i == 1) this.continuationStyle = new ID_DataType(f[i], encodingChars);
                }
            }
        }

        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sgtStr = new StringBuilder();
            StringBuilder strBdr = new StringBuilder();
            char _Fs = fieldSeperator;
            sgtStr.Append("DSC" + _Fs);

            // Continuation Pointer
            if (continuationPointer != null)
            {
                strBdr.Append(continuationPointer.ToString(encodingChars));
                sgtStr.Append(strBdr);
                strBdr = new StringBuilder();
            }
            else
            {
                // With no pointer, one separator is held for the style field; it is written only
                // if a style follows.
                strBdr.Append(_Fs);
            }

            // Continuation Style
            if (continuationStyle != null)
            {
                // With a pointer written, strBdr is empty and gets the separator here; without a
                // pointer, the held one is used. "P" and "F" give "DSC|P|F"; null and "F" give
                // "DSC||F".
                if (strBdr.Length == 0) strBdr.Append(_Fs);
                strBdr.Append(continuationStyle.ToString(encodingChars));
                sgtStr.Append(strBdr);
                strBdr = new StringBuilder();
            }
            else
            {
                strBdr.Append(_Fs);
            }

            // Held separators are dropped, so null, null gives "DSC|".
            return sgtStr.ToString();
        }
    }
}
