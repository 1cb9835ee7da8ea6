/*
 * Holds a timing/quantity group: an optional TQ1 segment followed by any number of TQ2 segments,
 * read from raw segment lines and written back in the same order. The constructors hand the lines
 * and delimiters to StructureParser from the Structure base class, and the Parser override fills
 * the two properties using one running index. The static Contains and StartOfStructure methods
 * give an enclosing parser the names this group accepts and tell it that TQ1 begins a new repeat.
 * StructureToString prefixes each stored segment with a carriage return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Fields;
using HL7.Fields.Fields;
using HL7.Segments;
using HL7.Parser;

namespace HL7.Structures
{
    public class DFT_P11_COMMON_ORDER_TIMING_QUANTITY_Structure : Structure
    {
        //Private Variables
        private global::HL7.Segments.TQ1_Segment _timingQuantity;
        private global::HL7.Segments.TQ2_Segment[] _timingQuantityOrderSequence;

        //Public Properties
        /// <summary>DFT_P11_COMMON_ORDER.TIMING/QUANTITY Property<para/>
        /// HL7 Definition: Timing/Quantity Segment</summary>
        public global::HL7.Segments.TQ1_Segment timingQuantity
        {
            get { return this._timingQuantity; }
            set { this._timingQuantity = value; }
        }

        /// <summary>DFT_P11_COMMON_ORDER.TIMING_QUANTITY_ORDER_SEQUENCE Property<para/>
        /// HL7 Definition: Timing/Quantity Order Sequence Status Segment</summary>
        public global::HL7.Segments.TQ2_Segment[] timingQuantityOrderSequence
        {
            get { return this._timingQuantityOrderSequence; }
            set { this._timingQuantityOrderSequence = value; }
        }

        //Constructors
        public DFT_P11_COMMON_ORDER_TIMING_QUANTITY_Structure() : base() { }
        public DFT_P11_COMMON_ORDER_TIMING_QUANTITY_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }
        public DFT_P11_COMMON_ORDER_TIMING_QUANTITY_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }

        //Methods
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // An empty array or a first line shorter than three characters throws here, before any
            // segment is built.
            string segmentName = segments[i].Substring(0, 3);
            List<global::HL7.Segments.TQ2_Segment> timingQuantityOrderSequenceList = new List<global::HL7.Segments.TQ2_Segment>();

            // At most one TQ1 is taken, and only from the first line. After each consumed line,
            // the name is cleared once the index passes the end, so the checks below fail instead
            // of reading beyond the array.
            if (segmentName == "TQ1") { this.timingQuantity = new global::HL7.Segments.TQ1_Segment(segments[i++], fieldSeperator, encodingChars); segmentName = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            // All consecutive TQ2 lines are collected. For example, TQ1, TQ2, TQ2, TQ2 gives
            // timingQuantityOrderSequence a length of 3, and a TQ1 appearing after them is left
            // unread.
            while (segmentName == "TQ2") { timingQuantityOrderSequenceList.Add(new global::HL7.Segments.TQ2_Segment(segments[i++], fieldSeperator, encodingChars)); segmentName = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            // The array is set even when it is empty, so after parsing it is never null.
            this.timingQuantityOrderSequence = timingQuantityOrderSequenceList.ToArray();
        }

        public static bool Contains(string str)
        {
            if (str == "TQ1") { return true; }
            else if (str == "TQ2") { return true; }
            else { return false; }
        }

        public static bool StartOfStructure(string str)
        {
            // TQ2 alone never marks a new repeat; an enclosing parser splits groups only at a TQ1.
            if (str == "TQ1") { return true; }
            else { return false; }
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder str = new StringBuilder();
            StringBuilder group = new StringBuilder();
            char terminator = '\r';

            // The TQ1 text comes first, followed by each TQ2 in array order, so the output order
            // matches the order required by Parser.
            if (timingQuantity != null) { str.Append(terminator + timingQuantity.ToString(fieldSeperator, encodingChars)); }
            // Both the null case and the empty case are skipped, so a group with only TQ1
            // serialises to a single \rTQ1... segment.
            if (timingQuantityOrderSequence != null && timingQuantityOrderSequence.Count() != 0)
            {
                foreach (var seg in timingQuantityOrderSequence) { group.Append(terminator); group.Append(seg.ToString(fieldSeperator, encodingChars)); }
                str.Append(group);
                group = new StringBuilder();
            }
            return str.ToString();
        }
    }
}
