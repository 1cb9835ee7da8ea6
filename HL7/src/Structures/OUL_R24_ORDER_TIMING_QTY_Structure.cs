/*
 * Holds one timing group of an HL7 message: an optional TQ1 segment followed by any number of TQ2
 * segments. The constructors hand the segment lines and delimiters to the base StructureParser.
 * The Parser override walks the lines in order, setting the single TQ1 member and gathering the
 * run of TQ2 lines into an array. StructureToString writes the members back in that same order,
 * each preceded by a carriage return. The static Contains and StartOfStructure report which
 * three-letter names belong to this group and which one opens it.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using HL7;
using HL7.Segments;

namespace HL7.Structures
{
    /// <summary>
    /// Message Type R24
    /// </summary>
    public class OUL_R24_ORDER_TIMING_QTY_Structure : Structure
    {
        /// <summary>
        /// Left null when the first parsed line is not TQ1, since Parser only assigns it on a
        /// match.
        /// </summary>
        private TQ1_Segment _timingQuantity;
        /// <summary>
        /// After Parser runs this is never null: it holds the consecutive TQ2 lines in input order,
        /// or is empty when there were none.
        /// </summary>
        private TQ2_Segment[] _timingQuantityOrderSequence;

        ///TQ1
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

        /// <summary>
        /// Repeating [0 - infinity] TQ2
        /// </summary>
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

        ///<summary>
        /// Default constructor
        ///</summary>
        public OUL_R24_ORDER_TIMING_QTY_Structure()
            : base()
        {
            ///TQ1
            _timingQuantity = null;

            // With both members null, StructureToString returns an empty string.
            _timingQuantityOrderSequence = null;
        }

        ///<summary>
        /// Constructor parses a string[] into the structure
        ///</summary>
        public OUL_R24_ORDER_TIMING_QTY_Structure(string[] segments)
        {
            // Uses the standard HL7 delimiters: '|' between fields, with '^', '~', '\\' and '&' as
            // the encoding characters.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        ///<summary>
        /// Constructor parses a string[] into the structure using the field/component seperator
        ///</summary>
        public OUL_R24_ORDER_TIMING_QTY_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <param name="segments">String message lines</param>
        /// <param name="fieldSeperator">Seperator Character</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int currentSegment = 0;
            // The name is the first three characters of the line, so an empty array or a first
            // line shorter than three characters throws here.
            string segName = segments[currentSegment].Substring(0, 3);
            ///TQ1
            List<TQ2_Segment> tempTimingQuantityOrderSequence = new List<TQ2_Segment>();

            ///TQ1
            if (segName == "TQ1")
            {
                this.timingQuantity = new TQ1_Segment(segments[currentSegment], fieldSeperator, encodingChars); ++currentSegment;
                // Past the last line the name becomes empty, so no later check matches; a
                // following line shorter than three characters throws instead.
                segName = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";
            }

            // TQ2 lines are taken even when no TQ1 came first; the run stops at the first other
            // name, and that line and everything after it are left unread.
            while (segName == "TQ2")
            {
                tempTimingQuantityOrderSequence.Add(new TQ2_Segment(segments[currentSegment], fieldSeperator, encodingChars)); ++currentSegment;
                segName = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";
            }

            // Assigned unconditionally, so a parse with no TQ2 lines yields an empty array rather
            // than null.
            this.timingQuantityOrderSequence = tempTimingQuantityOrderSequence.ToArray();

        }

        public static bool Contains(string str)
        {
            if (str == "TQ1")
                return true;
            if (str == "TQ2")
                return true;

            return false;
        }

        public static bool StartOfStructure(string str)
        {
            if (str == "TQ1")
                return true;

            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder tempSB = new StringBuilder();
            // Every segment is prefixed with a carriage return, the HL7 segment terminator, so
            // non-empty output starts with one; for example, one TQ1 and two TQ2 give three
            // segments, each preceded by a carriage return.
            char c = '\r';

            if (timingQuantity != null) sb.Append(c + this.timingQuantity.ToString(fieldSeperator, encodingChars));

            // An empty array is skipped the same way as a null one.
            if (this.timingQuantityOrderSequence != null && this.timingQuantityOrderSequence.Count() != 0)
            {
                foreach (var temp in timingQuantityOrderSequence)
                {
                    tempSB.Append(c); tempSB.Append(temp.ToString(fieldSeperator, encodingChars));
                }
                // The buffer is reset after use so that any later repeating member starts empty.
                sb.Append(tempSB); tempSB = new StringBuilder();
            }

            return sb.ToString();
        }

    }
}
