/*
 * Holds one RCP segment as seven typed fields and converts it between text and objects. The text
 * constructors pass the string and separators to SegmentParser from the base class. Parser maps
 * the split fields by position and splits the last two on the repetition separator into arrays.
 * SegmentToString writes them back in the same order after "RCP" and the field separator.
 * Separators for missing fields wait in a second builder and are written only when a later field
 * is present, so trailing missing fields leave no separators.
 */
#region Using Directives
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;

using HL7.Constants;
using HL7.DataTypes;
#endregion

namespace HL7.Segments
{
    /// <summary>
    ///	RCP - Segment Object
    ///</summary>
    public class RCP_Segment : Segment
    {
        /// <summary>
        /// Segment name as a constant. SegmentToString writes the literal "RCP" itself, so this
        /// value does not feed into the output.
        /// </summary>
        public const string TypeCode = "RCP";
        /// <summary>
        /// Backing fields in field-position order. Null means absent, and Parser sets the two
        /// arrays to non-null arrays, which may be empty.
        /// </summary>
        private ID_DataType _queryPriority;
        private CQ_DataType _quantityLimitedRequest;
        private CNE_DataType _responseModality;
        private DTM_DataType _executionAndDeliveryTime;
        private ID_DataType _modifyIndicator;
        private SRT_DataType[] _sortByField;
        private ID_DataType[] _segmentGroupInclusion;
        /// <summary>
        ///	Query Priority
        ///</summary>
        public ID_DataType queryPriority 
        {
            get { return _queryPriority; }
            set { _queryPriority = value; }
        }
        /// <summary>
        ///	Quantity Limited Request
        ///</summary>
        public CQ_DataType quantityLimitedRequest 
        {
            get { return _quantityLimitedRequest; }
            set { _quantityLimitedRequest = value; }
        }
        /// <summary>
        ///	Response Modality
        /// Item#1900
        ///</summary>
        public CNE_DataType responseModality 
        {
            get { return _responseModality; }
            set { _responseModality = value; }
        }
        /// <summary>
        ///	Execution and Delivery Time
        /// Item#1901
        ///</summary>
        public DTM_DataType executionAndDeliveryTime 
        {
            get { return _executionAndDeliveryTime; }
            set { _executionAndDeliveryTime = value; }
        }
        /// <summary>
        ///	Modify Indicator
        /// Item#1902
        ///</summary>
        public ID_DataType modifyIndicator 
        {
            get { return _modifyIndicator; }
            set { _modifyIndicator = value; }
        }
        /// <summary>
        ///	Sort by Field
        /// Item#1903
        ///</summary>
        public SRT_DataType[] sortByField 
        {
            get { return _sortByField; }
            set { _sortByField = value; }
        }
        /// <summary>
        ///	Segment group inclusion
        ///</summary>
        public ID_DataType[] segmentGroupInclusion 
        {
            get { return _segmentGroupInclusion; }
            set { _segmentGroupInclusion = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public RCP_Segment()
        {
        }

        /// <summary>
        /// Constructor with string
        /// </summary>
        /// <param name="str">String representing a RCP Segment</param>
        public RCP_Segment( string str )
        {
            // The one-argument form uses '|' as the field separator and these four encoding
            // characters in this order. The repeating fields depend on the character at
            // REPETITION_SEPERATOR in this array.
            SegmentParser( str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Constructor with string using the given separators
        /// </summary>
        /// <param name="str">String representing a RCP Segment</param>
        public RCP_Segment( string str, char fieldSeperator, char[] encodingChars )
        {
            SegmentParser( str, fieldSeperator, encodingChars );
        }

        /// <summary>
        /// Index 0 maps to queryPriority through index 6 to segmentGroupInclusion; other indices
        /// match no branch. Each repeating field splits on the repetition character with empty
        /// pieces kept, so "A~~B" in sortByField yields three SRT_DataType items.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            List<SRT_DataType> sortByFieldList = new List<SRT_DataType>();
            List<ID_DataType> segmentGroupInclusionList = new List<ID_DataType>();

            string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < fields.Length; i++)
            {
                // Empty fields build nothing and leave the property as it was.
                if (fields[i] != "")
                {
                    if (i == 0)
                        this.queryPriority = new ID_DataType(fields[i], encodingChars, false);
                    else if (i == 1)
                        this.quantityLimitedRequest = new CQ_DataType(fields[i], encodingChars, false);
                    else if (i == 2)
                        this.responseModality = new CNE_DataType(fields[i], encodingChars, false);
                    else if (i == 3)
                        this.executionAndDeliveryTime = new DTM_DataType(fields[i], encodingChars, false);
                    else if (i == 4)
                        this.modifyIndicator = new ID_DataType(fields[i], encodingChars, false);
                    else if (i == 5)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) sortByFieldList.Add(new SRT_DataType(rep, encodingChars, false));
                    else if (i == 6)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) segmentGroupInclusionList.Add(new ID_DataType(rep, encodingChars, false));
                }
            }
            // Always assigned, even when index 5 or 6 was missing or empty, so these properties
            // are zero-length arrays rather than null after a parse.
            this.sortByField = sortByFieldList.ToArray();
            this.segmentGroupInclusion = segmentGroupInclusionList.ToArray();
        }

        /// <summary>
        /// Writes fields in the same order Parser reads them, with field holding pending
        /// separators. Example: queryPriority "I", quantityLimitedRequest null, responseModality
        /// "R" and the rest null give "RCP|I||R". The one pending separator is flushed with "|R",
        /// and the trailing ones are dropped.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder segment = new StringBuilder();
            StringBuilder field = new StringBuilder();
            char fs = fieldSeperator;

            segment.Append("RCP" + fs);
            if (queryPriority != null)
            {
                field.Append(queryPriority.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            // An absent queryPriority adds nothing, since the header already holds its separator.
            if (quantityLimitedRequest != null)
            {
                // Each present field adds its separator and value to the pending builder, then
                // flushes all of it, which places the separators of earlier missing fields before
                // this value.
                field.Append(fs);
                field.Append(quantityLimitedRequest.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(fs);
            if (responseModality != null)
            {
                field.Append(fs);
                field.Append(responseModality.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(fs);
            if (executionAndDeliveryTime != null)
            {
                field.Append(fs);
                field.Append(executionAndDeliveryTime.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(fs);
            if (modifyIndicator != null)
            {
                field.Append(fs);
                field.Append(modifyIndicator.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(fs);
            // Null and an empty array both count as absent. Otherwise the field separator is
            // flushed first, so the loop starts with an empty builder and the first repetition
            // gets no leading repetition character.
            if (sortByField != null && sortByField.Count() != 0)
            {
                field.Append(fs);
                segment.Append(field);
                field = new StringBuilder();
                foreach (SRT_DataType d in sortByField)
                {
                    // Only repetitions after the first get a leading repetition separator
                    // (encodingChars[REPETITION_SEPERATOR], '~' by default). Example: two items "A" and "B" become
                    // "A~B". If an item renders as empty and it comes first, the next item gets no
                    // separator before it.
                    if (field.Length != 0)
                        field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(d.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(fs);
            // Same pattern for segment group inclusion. When it is absent, all pending separators
            // are left in field.
            if (segmentGroupInclusion != null && segmentGroupInclusion.Count() != 0)
            {
                field.Append(fs);
                segment.Append(field);
                field = new StringBuilder();
                foreach (ID_DataType d in segmentGroupInclusion)
                {
                    if (field.Length != 0)
                        field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(d.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(fs);
            // With every property null the result is just "RCP|", because pending separators are
            // never appended after the last block.
            return segment.ToString();
        }
        
    }
}
