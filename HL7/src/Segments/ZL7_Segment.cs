/*
 * Holds a two-field custom segment, typed as a CWE_DataType and an NM_DataType, and converts it
 * between delimited text and those typed values. The constructors hand the text and delimiters to
 * the base class's SegmentParser. The Parser override maps split fields by position onto the two
 * properties, and SegmentToString rebuilds the text from whichever properties are set.
 */
using HL7.DataTypes;

namespace HL7.Segments {

    public class ZL7_Segment : Segment {

        // fields
        private CWE_DataType primaryKeyValueZl7Field;
        private NM_DataType displaySortKeyField;

        // properties
        public CWE_DataType primaryKeyValueZl7 {
            get { return primaryKeyValueZl7Field; }
            set { primaryKeyValueZl7Field = value; }
        }
        public NM_DataType displaySortKey {
            get { return displaySortKeyField; }
            set { displaySortKeyField = value; }
        }

        // constructors
        public ZL7_Segment () : base () { }
        /// <summary>
        /// Uses the default delimiters: '|' between fields and '^', '~', '\\', '&amp;' as the
        /// encoding characters, in that order.
        /// </summary>
        public ZL7_Segment (string str) {
            SegmentParser (str, '|', new char[] { '^', '~', '\\', '&' });
        }
        public ZL7_Segment (string str, char fieldSeperator, char[] encodingChars) : base () {
            SegmentParser (str, fieldSeperator, encodingChars);
        }

        // methods
        protected override void Parser (string str, char fieldSeperator, char[] encodingChars) {
            string[] fields = RemoveSegHeadAndSplit (str, fieldSeperator);
            for (int index = 0; index < fields.Length; index++) {
                // Empty fields are skipped, so the matching property keeps its prior value, which
                // is null on a fresh object. Positions after index 1 are ignored.
                if (fields[index] != "") {
                    switch (index) {
                        case 0:
                            primaryKeyValueZl7 = new CWE_DataType (fields[index], encodingChars, false);
                            break;
                        case 1:
                            displaySortKey = new NM_DataType (fields[index], encodingChars, false);
                            break;
                    }
                }
            }
        }
        protected override string SegmentToString (char fieldSeperator, char[] encodingChars) {
            System.Text.StringBuilder output = new System.Text.StringBuilder ();
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder ();
            char sep = fieldSeperator;
            output.Append ("ZL7" + sep);
            if (primaryKeyValueZl7 != null) {
                strBuilder.Append (primaryKeyValueZl7.ToString (encodingChars, false));
                output.Append (strBuilder);
                strBuilder = new System.Text.StringBuilder ();
            }
            // The separator before the sort key is written whether or not the sort key is set. A
            // key "A" with no sort key gives "ZL7|A|", and two null properties give "ZL7||".
            if (displaySortKey != null) {
                strBuilder.Append (sep);
                strBuilder.Append (displaySortKey.ToString (encodingChars, false));
                output.Append (strBuilder);
                strBuilder = new System.Text.StringBuilder ();
            } else {
                strBuilder.Append (sep);
                output.Append (strBuilder);
                strBuilder = new System.Text.StringBuilder ();
            }
            return output.ToString ();
        }

    }
}
