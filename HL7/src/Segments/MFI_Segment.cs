/*
 * Reads and writes the MFI segment's six fields. The text constructors pass the segment string and
 * separators to SegmentParser, and the Parser override turns each non-empty field into a typed
 * value. The second field is kept as an array with one entry per repetition. SegmentToString works
 * the other way: it writes "MFI", the field separator and the six fields in the same positions
 * that Parser reads them. Null fields, which is all of them after the parameterless constructor,
 * are written as empty slots, so the output always holds all six field positions.
 */
using HL7.DataTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Segments
{
    /// <summary>
    /// MFI segment.
    /// </summary>
    public class MFI_Segment : Segment
    {
        public CWE_DataType masterFileIdentifier { get; set; }
        /// <summary>
        /// Repeating field. After Parser runs it is never null and holds one entry per repetition.
        /// </summary>
        public HD_DataType[] masterFileApplicationIdentifier { get; set; }
        public ID_DataType fileLevelEventCode { get; set; }
        public DTM_DataType enteredDateTime { get; set; }
        public DTM_DataType effectiveDateTime { get; set; }
        public ID_DataType responseLevelCode { get; set; }

        public MFI_Segment()
            : base()
        {
        }

        /// <summary>
        /// Uses '|' as the field separator and '^', '~', backslash, '&amp;' as encoding characters.
        /// A caller of the other constructor must keep this order, because REPETITION_SEPERATOR
        /// picks the repetition character from the array by position.
        /// </summary>
        public MFI_Segment(String str)
            : base()
        {
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        public MFI_Segment(String str, char fieldSeperator, char[] encodingChars)
            : base()
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Maps each split field to one property by its zero-based index and ignores indexes past
        /// five. Empty fields are skipped and leave their property as it was. For the repeating
        /// field, the text "a~~b" with '~' as the repetition character gives three entries, the
        /// middle one built from an empty string.
        /// </summary>
        protected override void Parser(String str, char fieldSeperator, char[] encodingChars)
        {
            List<HD_DataType> masterFileApplicationIdentifierList = new List<HD_DataType>();

            String[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < fields.Length; i++)
            {
                if (!fields[i].Equals(""))
                {
                    if (i == 0)
                        masterFileIdentifier = new CWE_DataType(fields[i], encodingChars);
                    else if (i == 1)
                        foreach (String rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            masterFileApplicationIdentifierList.Add(new HD_DataType(rep, encodingChars));
                    else if (i == 2)
                        fileLevelEventCode = new ID_DataType(fields[i], encodingChars);
                    else if (i == 3)
                        enteredDateTime = new DTM_DataType(fields[i], encodingChars);
                    else if (i == 4)
                        effectiveDateTime = new DTM_DataType(fields[i], encodingChars);
                    else if (i == 5)
                        responseLevelCode = new ID_DataType(fields[i], encodingChars);
                }
            }
            masterFileApplicationIdentifier = masterFileApplicationIdentifierList.ToArray();
        }

        /// <summary>
        /// Builds the text field by field, with tmpBuilder holding separators for null slots until
        /// they are flushed into strb. Every slot's separator reaches strb, because the third and
        /// sixth fields flush whatever is pending even when they are null. Example: with only
        /// masterFileIdentifier set, and its text X, the result is MFI|X|||||.
        /// </summary>
        protected override String SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder strb = new StringBuilder();
            StringBuilder tmpBuilder = new StringBuilder();
            char delim = fieldSeperator;

            strb.Append("MFI" + delim);
            // The first field needs no separator of its own, since strb already ends with one.
            // When the field is null, appending the empty buffer adds nothing.
            if (masterFileIdentifier != null)
            {
                tmpBuilder.Append(masterFileIdentifier.ToString(encodingChars));
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            else
            {
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            // The pending separators and this slot's separator are flushed before the entries are
            // written into the emptied tmpBuilder. A null or zero-length array only queues a
            // separator.
            if (masterFileApplicationIdentifier != null && masterFileApplicationIdentifier.Count() != 0)
            {
                tmpBuilder.Append(delim);
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
                foreach (HD_DataType data in masterFileApplicationIdentifier)
                {
                    // Repeats are joined with encodingChars[REPETITION_SEPERATOR]. No separator goes before the first
                    // entry.
                    if (tmpBuilder.Length != 0)
                        tmpBuilder.Append(encodingChars[REPETITION_SEPERATOR]);
                    tmpBuilder.Append(data.ToString(encodingChars));
                }
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            else
            {
                tmpBuilder.Append(delim);
            }
            if (fileLevelEventCode != null)
            {
                tmpBuilder.Append(delim);
                tmpBuilder.Append(fileLevelEventCode.ToString(encodingChars));
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            else
            {
                tmpBuilder.Append(delim);
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            // The fourth and fifth fields only queue their separator when null. The sixth field's
            // branch then flushes them together with its own.
            if (enteredDateTime != null)
            {
                tmpBuilder.Append(delim);
                tmpBuilder.Append(enteredDateTime.ToString(encodingChars));
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            else
            {
                tmpBuilder.Append(delim);
            }
            if (effectiveDateTime != null)
            {
                tmpBuilder.Append(delim);
                tmpBuilder.Append(effectiveDateTime.ToString(encodingChars));
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            else
            {
                tmpBuilder.Append(delim);
            }
            if (responseLevelCode != null)
            {
                tmpBuilder.Append(delim);
                tmpBuilder.Append(responseLevelCode.ToString(encodingChars));
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            else
            {
                tmpBuilder.Append(delim);
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            return strb.ToString();
        }
    }
}
