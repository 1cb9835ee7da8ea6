/*
 * Parses and rebuilds a flat group made of one optional TQ1 segment followed by any number of TQ2
 * segments. Parser moves one cursor through the segment strings, taking TQ1 only if it comes first
 * and then every consecutive TQ2. StructureToString writes them back in the same order, each
 * preceded by a carriage return. Contains and StartOfStructure report which tags belong here and
 * which one opens a new instance, for code that splits longer segment runs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
    public class PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ORDER_TIMING_QTY_Structure : Structure
    {
        /// <summary>
        /// Null when the input does not begin with TQ1, and also after the parameterless
        /// constructor.
        /// </summary>
        private TQ1_Segment _timingQuantity;
        private TQ2_Segment[] _timingQuantityOrderSequence;
        public TQ1_Segment timingQuantity
        {
            get
            {
                return _timingQuantity;
            }
            set
            {
                _timingQuantity = value;
            }
        }
        public TQ2_Segment[] timingQuantityOrderSequence
        {
            get
            {
                return _timingQuantityOrderSequence;
            }
            set
            {
                _timingQuantityOrderSequence = value;
            }
        }
        public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ORDER_TIMING_QTY_Structure()
        {
            return;
        }
        public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ORDER_TIMING_QTY_Structure(string[] segments): base() {
            // Uses the HL7 default delimiters '|', '^', '~', '\\' and '&'.
            StructureParser(segments, '|', new char[] {
                '^',
                '~',
                '\\',
                '&'});
            return;
        }
        public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ORDER_TIMING_QTY_Structure(string[] segments, System.Char fieldSeperator, System.Char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
            return;
        }
        protected override void Parser(string[] segments, System.Char fieldSeperator, System.Char[] encodingChars)
        {
            var n = 0;
            // Throws when segments is empty or the first entry is shorter than three characters.
            // The ternaries below set str to "" at the end of input, so neither test can match
            // past the last segment.
            var str = segments[n].Substring(0, 3);
            var list = new List<TQ2_Segment>();
            if (str == "TQ1")
            {
                var timingQuantity = new TQ1_Segment(segments[n++], fieldSeperator, encodingChars);
                str = n < segments.Length ? segments[n].Substring(0, 3) : "";
                this.timingQuantity = timingQuantity;
            }
            // Collects TQ2 lines only while they are adjacent. A TQ2 that comes before TQ1, or
            // after another tag, stops the loop and is not read by this method.
            while (str == "TQ2")
            {
                list.Add(new TQ2_Segment(segments[n++], fieldSeperator, encodingChars));
                str = n < segments.Length ? segments[n].Substring(0, 3) : "";
            }
            // Assigned even when empty, so after parsing this is a zero-length array rather than
            // null.
            this.timingQuantityOrderSequence = list.ToArray();
            return;
        }
        public static bool Contains(string str)
        {
            if (str == "TQ1")
            {
                return true;
            }
            if (str == "TQ2")
            {
                return true;
            }
            return false;
        }
        public static bool StartOfStructure(string str)
        {
            // Only TQ1 opens a new instance; a TQ2 is always taken as continuing the current one.
            if (str == "TQ1")
            {
                return true;
            }
            return false;
        }
        protected override string StructureToString(char fieldSeperator, System.Char[] encodingChars)
        {
            var sb = new StringBuilder();
            var sb2 = new StringBuilder();
            char c = '\r';
            if (timingQuantity != null)
            {
                sb.Append(c + timingQuantity.ToString(fieldSeperator, encodingChars));
            }
            if (timingQuantityOrderSequence != null && timingQuantityOrderSequence.Count() > 0)
            {
                var array = timingQuantityOrderSequence;
                for (var i = 0; i < array.Length; i++)
                {
                    var tQ2_Segment = array[i];
                    // Each repeated segment gets its own '\r' prefix, matching the one added
                    // before TQ1.
                    sb2.Append(c);
                    sb2.Append(tQ2_Segment.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb2);
                sb2 = new StringBuilder();
            }
            return sb.ToString();
        }
    }
}
