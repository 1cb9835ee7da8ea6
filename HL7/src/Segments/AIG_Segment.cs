using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using HL7.DataTypes;
// ReSharper disable All

namespace HL7.Segments
{
    /// <summary>
    /// Appointment Information - General Resource
    /// </summary>
    public class AIG_Segment : Segment
    {
        public const string TypeCode = "AIG";
        #region Properties

        /// <summary>
         /// Sequence ID: 1
         /// AIG-1:Set ID - AIG (SI) 
         ///  必須:Optional, データ例:n n
        /// </summary>
        public SI_DataType setIdAig { get; set; }

         /// <summary>
         /// Sequence ID: 2
         /// AIG-2:Segment Action Code (ID) 
         ///  必須:Optional, データ例:X
        /// </summary>
        public ID_DataType segmentActionCode { get; set; }

         /// <summary>
         /// Sequence ID: 3
         /// AIG-3:Resource ID (CWE) 
         ///  必須:Required, データ例:X
        /// </summary>
        public CWE_DataType resourceId { get; set; }

         /// <summary>
         /// Sequence ID: 4
         /// AIG-4:Resource Type (CWE) 
         ///  必須:Optional, データ例:XXXX
        /// </summary>
        public CWE_DataType resourceType { get; set; }

         /// <summary>
         /// Sequence ID: 5
         /// AIG-5:Resource Group (CWE) 
         ///  必須:Optional, データ例:X
        /// </summary>
        public CWE_DataType[] resourceGroup { get; set; }

         /// <summary>
         /// Sequence ID: 6
         /// AIG-6:Resource Quantity (NM) 
         ///  必須:Optional, データ例:999
        /// </summary>
        public NM_DataType resourceQuantity { get; set; }

         /// <summary>
         /// Sequence ID: 7
         /// AIG-7:Resource Quantity Units (CNE) 
         ///  必須:Optional, データ例:XXXXXXXXXXXXXXXXXXXX
        /// </summary>
        public CNE_DataType resourceQuantityUnits { get; set; }

         /// <summary>
         /// Sequence ID: 8
         /// AIG-8:Start Date/Time (DTM) 
         ///  必須:Optional, データ例:yyyymmddhhmmss
        /// </summary>
        public DTM_DataType startDateTime { get; set; }

         /// <summary>
         /// Sequence ID: 9
         /// AIG-9:Start Date/Time Offset (NM) 
         ///  必須:Optional, データ例:999
        /// </summary>
        public NM_DataType startDateTimeOffset { get; set; }

         /// <summary>
         /// Sequence ID: 10
         /// AIG-10:Start Date/Time Offset Units (CNE) 
         ///  必須:Optional, データ例:XXXXXXXXXXXXXXXXXXXX
        /// </summary>
        public CNE_DataType startDateTimeOffsetUnits { get; set; }

         /// <summary>
         /// Sequence ID: 11
         /// AIG-11:Duration (NM) 
         ///  必須:Optional, データ例:9999
        /// </summary>
        public NM_DataType duration { get; set; }

         /// <summary>
         /// Sequence ID: 12
         /// AIG-12:Duration Units (CNE) 
         ///  必須:Optional, データ例:XXXXXXXXXXXXXXXXXXXX
        /// </summary>
        public CNE_DataType durationUnits { get; set; }

         /// <summary>
         /// Sequence ID: 13
         /// AIG-13:Allow Substitution Code (CWE) 
         ///  必須:Optional, データ例:X
        /// </summary>
        public CWE_DataType allowSubstitutionCode { get; set; }

         /// <summary>
         /// Sequence ID: 14
         /// AIG-14:Filler Status Code (CWE) 
         ///  必須:Optional, データ例:X
        /// </summary>
        public CWE_DataType fillerStatusCode { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new instance (uninitialized) of AIG_Segment
        /// </summary>
        public AIG_Segment() : base() { }

        /// <summary>
        /// Creates a new instance of AIG_Segment from string
        /// </summary>
        public AIG_Segment(string str) : base() { SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' }); }

        /// <summary>
        /// Creates a new instance of AIG_Segment from string using explicit delimiters
        /// </summary>
        public AIG_Segment(string str, char fieldSeperator, char[] encodingChars) :base() 
                                 { SegmentParser(str, fieldSeperator, encodingChars); }

        #endregion

        #region Overrides
        /// <summary>
        /// Parses a string to set values of properities of AIG_Segment
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {

            // Collects AIG-5. The property is assigned after the scan, so it is an empty array,
            // not null, when the field is absent.
            List<CWE_DataType> list_resourceGroup = new List<CWE_DataType>();
            // Index 0 is AIG-1, so AIG-n is at index n-1. For example, "AIG|1||R1" puts "R1" at
            // index 2 for AIG-3.
            string[] strArr = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < strArr.Length; i++)
            {
                // An empty field is skipped and its property stays as it was. Text beyond AIG-14
                // matches no case.
                if (strArr[i] != "")
                {
                    switch (i)
                    {
                        case 0: setIdAig = new SI_DataType(strArr[i],encodingChars); break;
                        case 1: segmentActionCode = new ID_DataType(strArr[i],encodingChars); break;
                        case 2: resourceId = new CWE_DataType(strArr[i],encodingChars); break;
                        case 3: resourceType = new CWE_DataType(strArr[i],encodingChars); break;
                        // The field text is split on the repetition separator, and each repetition
                        // becomes one CWE value in the list.
                        case 4: foreach (string strRep in strArr[i].Split(encodingChars[REPETITION_SEPERATOR])) list_resourceGroup.Add(new CWE_DataType(strRep,encodingChars)); break;
                        case 5: resourceQuantity = new NM_DataType(strArr[i],encodingChars); break;
                        case 6: resourceQuantityUnits = new CNE_DataType(strArr[i],encodingChars); break;
                        case 7: startDateTime = new DTM_DataType(strArr[i],encodingChars); break;
                        case 8: startDateTimeOffset = new NM_DataType(strArr[i],encodingChars); break;
                        case 9: startDateTimeOffsetUnits = new CNE_DataType(strArr[i],encodingChars); break;
                        case 10: duration = new NM_DataType(strArr[i],encodingChars); break;
                        case 11: durationUnits = new CNE_DataType(strArr[i],encodingChars); break;
                        case 12: allowSubstitutionCode = new CWE_DataType(strArr[i],encodingChars); break;
                        case 13: fillerStatusCode = new CWE_DataType(strArr[i],encodingChars); break;
                    }
                }
            }
            // The array is assigned even when empty, and the writer treats an empty array like
            // null.
            resourceGroup = list_resourceGroup.ToArray();
        }

        /// <summary>
        /// Convert value of AIG_Segment to string using explicit delimiters
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // strRtn is the output. strBld carries separators for absent fields forward until a
            // present field flushes them with its own separator.
            StringBuilder strRtn = new StringBuilder();
            StringBuilder strBld = new StringBuilder();
            char delims = fieldSeperator;
            // The name and the first separator are written together, so AIG-1 is appended without
            // a separator.
            strRtn.Append("AIG" + delims);
            if(setIdAig != null)
            {
                strBld.Append(setIdAig.ToString(encodingChars));
                strRtn.Append(strBld);                strBld = new StringBuilder();
            }
            else
            {
                // An absent AIG-1 adds nothing, since the header already holds its separator.
                strRtn.Append(strBld); strBld = new StringBuilder();
            }

            if (segmentActionCode != null)
            {
                strBld.Append(delims);
                strBld.Append(segmentActionCode.ToString(encodingChars));
                strRtn.Append(strBld);                strBld = new StringBuilder();
            }
            else
            {
                // Held back. This separator appears only if some later field is present, so
                // trailing absent fields add nothing.
                strBld.Append(delims);
            }

            if (resourceId != null)
            {
                strBld.Append(delims);
                strBld.Append(resourceId.ToString(encodingChars));
                strRtn.Append(strBld);                strBld = new StringBuilder();
            }
            else
            {
                strBld.Append(delims);
            }

            if (resourceType != null)
            {
                strBld.Append(delims);
                strBld.Append(resourceType.ToString(encodingChars));
                strRtn.Append(strBld);                strBld = new StringBuilder();
            }
            else
            {
                // An absent AIG-4 is flushed immediately, unlike most optional fields here.
                strBld.Append(delims);
                strRtn.Append(strBld); strBld = new StringBuilder();
            }

            if (resourceGroup != null && resourceGroup.Count() != 0)
            {
                // Flushes the pending separators and this field's own separator first. strBld then
                // starts empty, so the check below adds a separator only between repetitions.
                strBld.Append(delims);
                strRtn.Append(strBld);                strBld = new StringBuilder();
                foreach (CWE_DataType strThis in resourceGroup)
                {
                    // encodingChars[REPETITION_SEPERATOR] is the repetition separator. Two groups X and Y give "X~Y"
                    // with the default set.
                    if (strBld.Length != 0) strBld.Append(encodingChars[REPETITION_SEPERATOR]);
                    strBld.Append(strThis.ToString(encodingChars));
                }
                strRtn.Append(strBld);                strBld = new StringBuilder();
            }
            else
            {
                // An absent or empty group list leaves its separator pending, like the scalar
                // fields.
                strBld.Append(delims);
            }

            if (resourceQuantity != null)
            {
                strBld.Append(delims);
                strBld.Append(resourceQuantity.ToString(encodingChars));
                strRtn.Append(strBld);                strBld = new StringBuilder();
            }
            else
            {
                strBld.Append(delims);
            }

            if (resourceQuantityUnits != null)
            {
                strBld.Append(delims);
                strBld.Append(resourceQuantityUnits.ToString(encodingChars));
                strRtn.Append(strBld);                strBld = new StringBuilder();
            }
            else
            {
                strBld.Append(delims);
            }

            if (startDateTime != null)
            {
                strBld.Append(delims);
                strBld.Append(startDateTime.ToString(encodingChars));
                strRtn.Append(strBld);                strBld = new StringBuilder();
            }
            else
            {
                strBld.Append(delims);
            }

            if (startDateTimeOffset != null)
            {
                strBld.Append(delims);
                strBld.Append(startDateTimeOffset.ToString(encodingChars));
                strRtn.Append(strBld);                strBld = new StringBuilder();
            }
            else
            {
                strBld.Append(delims);
            }

            if (startDateTimeOffsetUnits != null)
            {
                strBld.Append(delims);
                strBld.Append(startDateTimeOffsetUnits.ToString(encodingChars));
                strRtn.Append(strBld);                strBld = new StringBuilder();
            }
            else
            {
                strBld.Append(delims);
            }

            if (duration != null)
            {
                strBld.Append(delims);
                strBld.Append(duration.ToString(encodingChars));
                strRtn.Append(strBld);                strBld = new StringBuilder();
            }
            else
            {
                strBld.Append(delims);
            }

            if (durationUnits != null)
            {
                strBld.Append(delims);
                strBld.Append(durationUnits.ToString(encodingChars));
                strRtn.Append(strBld);                strBld = new StringBuilder();
            }
            else
            {
                strBld.Append(delims);
            }

            if (allowSubstitutionCode != null)
            {
                strBld.Append(delims);
                strBld.Append(allowSubstitutionCode.ToString(encodingChars));
                strRtn.Append(strBld);                strBld = new StringBuilder();
            }
            else
            {
                strBld.Append(delims);
            }

            if (fillerStatusCode != null)
            {
                strBld.Append(delims);
                strBld.Append(fillerStatusCode.ToString(encodingChars));
                strRtn.Append(strBld);                strBld = new StringBuilder();
            }
            else
            {
                // No flush follows the last field, so separators still pending in strBld are
                // dropped from the result.
                strBld.Append(delims);
            }

		    return strRtn.ToString();
        }
        #endregion
    }
}
