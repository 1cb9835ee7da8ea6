using System;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    /// <summary>
    /// This class is for HL7 version 2.4  LCH Segment
    /// </summary>
    public class LCH_Segment: Segment
    {
        /// <summary>
        /// Location Characteristic (LCH) Segment ; Primary Key Value – LCH
        /// </summary>
        public PL_DataType primaryKeyValueLch { get; set; }

        /// <summary>
        /// Location Characteristic (LCH) Segment ; Segment Action Code
        /// </summary>
        public ID_DataType segmentActionCode { get; set; }

        /// <summary>
        /// Location Characteristic (LCH) Segment ; Segment Unique Key
        /// </summary>
        public EI_DataType segmentUniqueKey { get; set; }

        /// <summary>
        /// Location Characteristic (LCH) Segment ; Location Characteristic ID
        /// </summary>
        public CWE_DataType locationCharacteristicId { get; set; }

        /// <summary>
        /// Location Characteristic (LCH) Segment ; Location Characteristic Value –LCH
        /// </summary>
        public CWE_DataType locationCharacteristicValueLch { get; set; }

        /// <summary>
        /// Initialize Instance of LCH Segment
        /// </summary>
        public LCH_Segment()
        { }

        /// <summary>
        /// Initialize Instance of LCH Segment with Segment String and Encoding Chars.
        /// </summary>
        /// <param name="str">LCH Segment String</param>
        public LCH_Segment(string str)
        {
            // These defaults match PD1_Segment. SegmentToString itself uses no repeat separator,
            // since none of these fields are written as lists.
            SegmentParser(str, '|', new[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Initialize Instance of LCH Segment with Segment String, Field Seperator and Encoding Chars.
        /// </summary>
        /// <param name="str">LCH Segment String</param>
        /// <param name="fieldSeperator">Field Seperator</param>
        /// <param name="encodingChars">Encoding Characters</param>
        public LCH_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Parse LCH Segment
        /// </summary>
        /// <param name="str">LCH Segment</param>
        /// <param name="fieldSeperator">Field Seperator</param>
        /// <param name="encodingChars">Encoding Characters</param>
        protected override  void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Index 0 is the first field after the segment name, so fields are numbered i + 1.
            // Indexes past 4 are ignored.
            string[] arrLine = RemoveSegHeadAndSplit(str, fieldSeperator);

            for (var i = 0; i < arrLine.Length;i++)
            {
            // The if statement here has no braces, so it covers the whole else-if chain below it.
            // Empty fields leave their property unchanged.
            if (arrLine[i] != "")
                if (i == 0)
                    primaryKeyValueLch = new PL_DataType(arrLine[i], encodingChars);
                else if (i == 1)
                    segmentActionCode = new ID_DataType(arrLine[i], encodingChars);
                else if (i == 2)
                    segmentUniqueKey = new EI_DataType(arrLine[i], encodingChars);
                else if (i == 3)
                    locationCharacteristicId = new CWE_DataType(arrLine[i], encodingChars);
                else if (i == 4)
                    locationCharacteristicValueLch = new CWE_DataType(arrLine[i], encodingChars);
            }
        }

        /// <summary>
        /// Segment to String
        /// </summary>
        /// <param name="fieldSeperator">Field Seperator</param>
        /// <param name="encodingChars">Encoding Characters</param>
        /// <returns>Segment String</returns>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            var message = new System.Text.StringBuilder();
            var temp = new System.Text.StringBuilder();
            char sepStr = fieldSeperator;
            // The header carries the separator for the first field, so primaryKeyValueLch is
            // written without a leading separator. When it is null, nothing is written and no
            // separator is held back.
            message.Append("LCH" + sepStr);

            if (primaryKeyValueLch != null)
            {
                
                temp.Append(primaryKeyValueLch.ToString(encodingChars));
                message.Append(temp);
                temp = new System.Text.StringBuilder();
            }

            // If primaryKeyValueLch is null, this field's own separator produces "LCH||..." and
            // field positions are preserved. Separators held back for null fields are written only
            // when a later field has a value.
            if (segmentActionCode != null)
            {
                temp.Append(fieldSeperator);
                temp.Append(segmentActionCode.ToString(encodingChars));
                message.Append(temp);
                temp = new System.Text.StringBuilder();
            }
            else
            {
                temp.Append(sepStr);
            }
            if (segmentUniqueKey != null)
            {
                temp.Append(fieldSeperator);
                temp.Append(segmentUniqueKey.ToString(encodingChars));
                message.Append(temp);
                temp = new System.Text.StringBuilder();
            }
            else
            {
                temp.Append(sepStr);
            }
            if (locationCharacteristicId != null)
            {
                temp.Append(fieldSeperator);
                temp.Append(locationCharacteristicId.ToString(encodingChars));
                message.Append(temp);
                temp = new System.Text.StringBuilder();
            }
            else
            {
                // Unlike the earlier fields, a null here flushes its separator right away. So when
                // this field is empty, the separator is kept even if no later field has a value.
                temp.Append(sepStr);
                message.Append(temp);
                temp = new System.Text.StringBuilder();
            }
            if (locationCharacteristicValueLch != null)
            {
                temp.Append(fieldSeperator);
                temp.Append(locationCharacteristicValueLch.ToString(encodingChars));
                message.Append(temp);
                temp = new System.Text.StringBuilder();
            }
            else
            {
                // This flushes the separator immediately, so a null last field still ends the
                // output with a field separator rather than being trimmed.
                temp.Append(sepStr);
                message.Append(temp);
                temp = new System.Text.StringBuilder();
            }
            return message.ToString();
        }        
    }
}
