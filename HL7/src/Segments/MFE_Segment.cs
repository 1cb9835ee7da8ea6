using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using HL7.DataTypes;
// ReSharper disable All

namespace HL7.Segments
{
    /// <summary>
    /// Master File Entry
    /// </summary>
    public class MFE_Segment : Segment
    {
        #region Properties

        /// <summary>
         /// Sequence ID: 1
         /// MFE-1:RecordLevelEventCode (ID) 
         ///  例:MUP
        /// </summary>
        public ID_DataType recordLevelEventCode { get; set; }

         /// <summary>
         /// Sequence ID: 2
         /// MFE-2:MFN Control ID (ST) 
         ///  例:DFT00001
        /// </summary>
        public ST_DataType mfnControlId { get; set; }

         /// <summary>
         /// Sequence ID: 3
         /// MFE-3:Effective Date/Time (DTM) 
         ///  例:20010101224233
        /// </summary>
        public DTM_DataType effectiveDateTime { get; set; }

         /// <summary>
         /// Sequence ID: 4
         /// MFE-4:Primary Key Value-MFE (CM) 
         ///  例:DRC
        /// </summary>
        public string[] primaryKeyValueMfe { get; set; }
         /// <summary>
         /// Sequence ID: 5
         /// MFE-5:Primary Key Value Type (ID) 
         ///  例:didn't find value
        /// </summary>
        public ID_DataType[] primaryKeyValueType { get; set; }

         /// <summary>
         /// Sequence ID: 6
         /// MFE-6:Entered Date/Time (DTM) 
         ///  必須:Optional,
        /// </summary>
        public DTM_DataType enteredDateTime { get; set; }

         /// <summary>
         /// Sequence ID: 7
         /// MFE-7:Entered By (XCN) 
         ///  必須:Optional,
        /// </summary>
        public XCN_DataType enteredBy { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new instance (uninitialized) of MFE_Segment
        /// </summary>
        public MFE_Segment() : base() { }

        /// <summary>
        /// Creates a new instance of MFE_Segment from string
        /// </summary>
        public MFE_Segment(string str) : base() { SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' }); }

        /// <summary>
        /// Creates a new instance of MFE_Segment from string using explicit delimiters
        /// </summary>
        public MFE_Segment(string str, char fieldSeperator, char[] encodingChars) :base() 
                                 { SegmentParser(str, fieldSeperator, encodingChars); }

        #endregion

        #region Overrides
        /// <summary>
        /// Parses a string to set values of properities of MFE_Segment
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {

            // Each repeating field is collected in a list during the scan and copied to its array
            // property at the end, so after parsing the array is never null, only empty.
            List<string> list_primaryKeyValueMfe = new List<string>();
            List<ID_DataType> list_primaryKeyValueType = new List<ID_DataType>();
            // Index 0 of the split result is MFE-1, so field n of the segment sits at index n-1.
            // For example, "MFE|MUP|DFT00001" gives strArr[1] == "DFT00001" for MFE-2.
            string[] strArr = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < strArr.Length; i++)
            {
                // An empty field leaves its property untouched, so after parsing null means absent
                // or empty in the input. Fields past MFE-7 match no case and are dropped.
                if (strArr[i] != "")
                {
                    switch (i)
                    {
                        case 0: recordLevelEventCode = new ID_DataType(strArr[i],encodingChars); break;
                        case 1: mfnControlId = new ST_DataType(strArr[i],encodingChars); break;
                        case 2: effectiveDateTime = new DTM_DataType(strArr[i],encodingChars); break;
                        // The raw field text is split on encodingChars[REPETITION_SEPERATOR], and each repetition is
                        // stored as one element.
                        case 3: list_primaryKeyValueMfe.AddRange(strArr[i].Split(encodingChars[REPETITION_SEPERATOR])); break;
                        case 4: foreach (string rep in strArr[i].Split(encodingChars[REPETITION_SEPERATOR])) list_primaryKeyValueType.Add(new ID_DataType(rep,encodingChars)); break;
                        case 5: enteredDateTime = new DTM_DataType(strArr[i],encodingChars); break;
                        case 6: enteredBy = new XCN_DataType(strArr[i],encodingChars); break;
                    }
                }
            }
            // The arrays are set even when the field was absent, which gives an empty array. The
            // writer treats empty the same as null.
            primaryKeyValueMfe = list_primaryKeyValueMfe.ToArray();
            primaryKeyValueType = list_primaryKeyValueType.ToArray();
        }

        /// <summary>
        /// Convert value of MFE_Segment to string using explicit delimiters
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // strRtn holds the finished text. strBld holds text for the current field, and
            // separators for absent fields wait there until a present field flushes them.
            StringBuilder strRtn = new StringBuilder();
            StringBuilder strBld = new StringBuilder();
            char delims = fieldSeperator;
            // Writes the segment name and the first field separator. The first field below
            // therefore gets no separator of its own.
            strRtn.Append("MFE" + delims);
            if(recordLevelEventCode != null)
            {
                strBld.Append(recordLevelEventCode.ToString(encodingChars));
                strRtn.Append(strBld);                strBld = new StringBuilder();
            }
            else
            {
                // An absent first field adds nothing. The separator after "MFE" already marks its
                // position, and the next field writes its own.
                strRtn.Append(strBld); strBld = new StringBuilder();
            }

            if (mfnControlId != null)
            {
                strBld.Append(delims);
                strBld.Append(mfnControlId.ToString(encodingChars));
                strRtn.Append(strBld);                strBld = new StringBuilder();
            }
            else
            {
                // The separator for an absent field stays in strBld. It reaches the output only if
                // a later field is present, so trailing empty fields leave no separators.
                strBld.Append(delims);
            }

            if (effectiveDateTime != null)
            {
                strBld.Append(delims);
                strBld.Append(effectiveDateTime.ToString(encodingChars));
                strRtn.Append(strBld);                strBld = new StringBuilder();
            }
            else
            {
                strBld.Append(delims);
            }

            if (primaryKeyValueMfe != null && primaryKeyValueMfe.Count() != 0)
            {
                // The pending separators plus this field's own separator are flushed first. strBld
                // is then empty, so the Length check below sees only repetitions.
                strBld.Append(delims);
                strRtn.Append(strBld);                strBld = new StringBuilder();
                foreach (string strThis in primaryKeyValueMfe)
                {
                    // encodingChars[REPETITION_SEPERATOR] is the repetition separator ('~' with the default set). It
                    // goes between elements only, so {"A","B"} becomes "A~B".
                    if (strBld.Length != 0) strBld.Append(encodingChars[REPETITION_SEPERATOR]);
                    strBld.Append(strThis);
                }
                strRtn.Append(strBld);                strBld = new StringBuilder();
            }
            else
            {
                // An absent or empty key list writes its separator straight away.
                strBld.Append(delims);
                strRtn.Append(strBld); strBld = new StringBuilder();
            }

            if (primaryKeyValueType != null && primaryKeyValueType.Count() != 0)
            {
                strBld.Append(delims);
                strRtn.Append(strBld);                strBld = new StringBuilder();
                foreach (ID_DataType strThis in primaryKeyValueType)
                {
                    if (strBld.Length != 0) strBld.Append(encodingChars[REPETITION_SEPERATOR]);
                    strBld.Append(strThis.ToString(encodingChars));
                }
                strRtn.Append(strBld);                strBld = new StringBuilder();
            }
            else
            {
                strBld.Append(delims);
                strRtn.Append(strBld); strBld = new StringBuilder();
            }

            if (enteredDateTime != null)
            {
                strBld.Append(delims);
                strBld.Append(enteredDateTime.ToString(encodingChars));
                strRtn.Append(strBld);                strBld = new StringBuilder();
            }
            else
            {
                strBld.Append(delims);
            }

            if (enteredBy != null)
            {
                strBld.Append(delims);
                strBld.Append(enteredBy.ToString(encodingChars));
                strRtn.Append(strBld);                strBld = new StringBuilder();
            }
            else
            {
                // Nothing flushes strBld after the last field, so pending separators here are
                // discarded.
                strBld.Append(delims);
            }

		    return strRtn.ToString();
        }
        #endregion
    }
}
