/*
 * Holds the six fields of a VAR segment, two of which may repeat and are stored as arrays. The
 * string constructors pass the text and delimiters to the base class's SegmentParser. Parser maps
 * the split fields onto properties by position, splitting the fourth and sixth fields on the
 * repetition separator. SegmentToString writes the fields back in the same order and joins repeats
 * with the repetition separator. It buffers the separators of empty fields, so empty fields after
 * the second are left off the end of the output.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    public class VAR_Segment : Segment
    {
        // Component Block
        private EI_DataType _varianceInstanceId;
        private DTM_DataType _documentedDateTime;
        private DTM_DataType _statedVarianceDateTime;
        /// <summary>
        /// Repeating field; Parser always replaces it with an array, which is empty when the field
        /// is absent from the input.
        /// </summary>
        private XCN_DataType[] _varianceOriginator;
        private CWE_DataType _varianceClassification;
        private ST_DataType[] _varianceDescription;

        // Component Accessors
        public EI_DataType varianceInstanceId { get { return _varianceInstanceId; } set { _varianceInstanceId = value; } }
        public DTM_DataType documentedDateTime { get { return _documentedDateTime; } set { _documentedDateTime = value; } }
        public DTM_DataType statedVarianceDateTime { get { return _statedVarianceDateTime; } set { _statedVarianceDateTime = value; } }
        public XCN_DataType[] varianceOriginator { get { return _varianceOriginator; } set { _varianceOriginator = value; } }
        public CWE_DataType varianceClassification { get { return _varianceClassification; } set { _varianceClassification = value; } }
        public ST_DataType[] varianceDescription { get { return _varianceDescription; } set { _varianceDescription = value; } }

        /// <summary>
        /// All fields null; SegmentToString then yields VAR||, since only the separator before the
        /// second field is written unconditionally.
        /// </summary>
        public VAR_Segment() { }

        public VAR_Segment(string str)
        {
            // Default delimiters used when the caller supplies none: the pipe between fields and
            // these four encoding characters in this order.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        public VAR_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Parses out an HL7 string into the component properties belonging to this class.
        /// </summary>
        /// <param name="str">HL7 segment string</param>
        /// <param name="fieldSeperator">character used to seperate fields</param>
        /// <param name="encodingChars">4 characters non-alphanumeric characters used to seperate various fields</param>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Create list variables to hold multi-occurring components
            List<XCN_DataType> varianceOriginator = new List<XCN_DataType>();
            // Repeats are gathered in these lists and copied into the properties after the loop.
            // The locals share the properties' names, so the later assignments need this to reach
            // the properties.
            List<ST_DataType> varianceDescription = new List<ST_DataType>();

            string[] components = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < components.Length; i++)
            {
                if (components[i] != "")
                {
                    if (i == 0) { varianceInstanceId = new EI_DataType(components[i], encodingChars); } //Single Value
                    else if (i == 1) { documentedDateTime = new DTM_DataType(components[i], encodingChars); } //Single Value
                    else if (i == 2) { statedVarianceDateTime = new DTM_DataType(components[i], encodingChars); } //Single Value
                    else if (i == 3) { foreach (string rep in components[i].Split(encodingChars[REPETITION_SEPERATOR])) varianceOriginator.Add(new XCN_DataType(rep, encodingChars)); } //Multi Value
                    else if (i == 4) { varianceClassification = new CWE_DataType(components[i], encodingChars); } //Single Value
                    else if (i == 5) { foreach (string rep in components[i].Split(encodingChars[REPETITION_SEPERATOR])) varianceDescription.Add(new ST_DataType(rep, encodingChars)); } //Multi Value
                }
            }
            // Assigned even when no repetitions were read, so after parsing these arrays are empty
            // rather than null, and any earlier values are replaced. SegmentToString treats empty
            // and null alike.
            this.varianceOriginator = varianceOriginator.ToArray();
            this.varianceDescription = varianceDescription.ToArray();
        }

        /// <summary>
        /// Gets the HL7 string representation of this object
        /// </summary>
        /// <param name="fieldSeperator">character used to seperate fields</param>
        /// <param name="encodingChars">4 characters non-alphanumeric characters used to seperate various fields</param>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder tempsb = new StringBuilder();
            char fs = fieldSeperator;

            sb.Append("VAR" + fs);

            if (this.varianceInstanceId != null) { tempsb.Append(this.varianceInstanceId.ToString(encodingChars)); sb.Append(tempsb); tempsb = new StringBuilder(); }
            else { sb.Append(tempsb); tempsb = new StringBuilder(); }
            if (this.documentedDateTime != null) { tempsb.Append(fs); tempsb.Append(this.documentedDateTime.ToString(encodingChars)); sb.Append(tempsb); tempsb = new StringBuilder(); }
            else { tempsb.Append(fs); sb.Append(tempsb); tempsb = new StringBuilder(); }
            // An absent third field leaves its separator pending in tempsb; it is written only if
            // a later field has content.
            if (this.statedVarianceDateTime != null) { tempsb.Append(fs); tempsb.Append(this.statedVarianceDateTime.ToString(encodingChars)); sb.Append(tempsb); tempsb = new StringBuilder(); }
            else { tempsb.Append(fs); }
            // Count() here is the LINQ extension over the array; an empty array takes the same
            // path as null.
            if (this.varianceOriginator != null && this.varianceOriginator.Count() != 0)
            {
                    // The leading separator is flushed together with any pending ones before the
                    // repetitions start. This leaves tempsb empty when the loop begins, so its
                    // length shows whether a repetition separator is needed before the current
                    // value.
                    tempsb.Append(fs);
                    sb.Append(tempsb);
                    tempsb = new StringBuilder();
                    foreach (var curOccur in this.varianceOriginator)
                    {
                            if (tempsb.Length != 0)
                                tempsb.Append(encodingChars[REPETITION_SEPERATOR]);
                            tempsb.Append(curOccur.ToString(encodingChars));
                    }
                    sb.Append(tempsb);
                    tempsb = new StringBuilder();
            }
            else { tempsb.Append(fs); }
            // For example, with only varianceClassification set to C, the separators for the third
            // and fourth fields are held until this branch, giving VAR|||||C.
            if (this.varianceClassification != null) { tempsb.Append(fs); tempsb.Append(this.varianceClassification.ToString(encodingChars)); sb.Append(tempsb); tempsb = new StringBuilder(); }
            else { tempsb.Append(fs); }
            if (this.varianceDescription != null && this.varianceDescription.Count() != 0)
            {
                    tempsb.Append(fs);
                    sb.Append(tempsb);
                    tempsb = new StringBuilder();
                    foreach (var curOccur in this.varianceDescription)
                    {
                            if (tempsb.Length != 0)
                                tempsb.Append(encodingChars[REPETITION_SEPERATOR]);
                            tempsb.Append(curOccur.ToString(encodingChars));
                    }
                    sb.Append(tempsb);
                    tempsb = new StringBuilder();
            }
            else { tempsb.Append(fs); }

            // Any separators still pending in tempsb are discarded here, so empty fields at the
            // end of the segment are not written.
            return sb.ToString();
        }
    }
}
