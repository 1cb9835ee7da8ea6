/*
 * Holds one timing group of an HL7 order response: an optional TQ1 segment followed by any number
 * of TQ2 segments. The constructors that take segment strings pass them, along with the
 * separators, to the inherited StructureParser. The Parser override reads the strings by their
 * first three characters, in TQ1-then-TQ2 order. Contains and StartOfStructure are static, so an
 * enclosing structure can test which segment IDs belong here and which one opens a group.
 * StructureToString writes the segments back out in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Elements;
using HL7.Segments;

namespace HL7.Structures
{
    public class ORD_O04_RESPONSE_ORDER_TRAY_TIMING_TRAY_Structure : Structure
    {
        private TQ1_Segment timingQuantityField;

        public TQ1_Segment timingQuantity
        {
            get { return timingQuantityField; }
            set { timingQuantityField = value; }
        }

        /// <summary>
        /// Null until parsed or assigned; once Parser finishes, it holds an array, which is empty
        /// when no TQ2 followed.
        /// </summary>
        private TQ2_Segment[] timingQuantityOrderSequenceField;

        public TQ2_Segment[] timingQuantityOrderSequence
        {
            get { return timingQuantityOrderSequenceField; }
            set { timingQuantityOrderSequenceField = value; }
        }

        public ORD_O04_RESPONSE_ORDER_TRAY_TIMING_TRAY_Structure()
        {
        }

        public ORD_O04_RESPONSE_ORDER_TRAY_TIMING_TRAY_Structure(String[] segments)
        {
            // When the caller supplies no separators, uses '|' for fields and '^', '~', '\\', '&'
            // as the encoding characters.
            StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
        }

        public ORD_O04_RESPONSE_ORDER_TRAY_TIMING_TRAY_Structure(String[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int currentSegment = 0;

            // The first string gives the starting ID. An empty array throws
            // IndexOutOfRangeException, and a string shorter than three characters makes Substring
            // throw.
            string segID = segments[currentSegment].Substring(0, 3);

            List<TQ2_Segment> tmptimingQuantityOrderSequence = new List<TQ2_Segment>();

            // TQ1 is optional: if the first segment is a TQ2, timingQuantity stays null and the
            // loop below still reads it. A first segment that is neither ID ends parsing, leaving
            // an empty TQ2 array.
            if (segID == "TQ1")
            {
                this.timingQuantity = new TQ1_Segment(segments[currentSegment++], 
                    fieldSeperator, encodingChars);
                // Past the end of the array, segID becomes empty, so the TQ2 loop stops instead of
                // indexing out of range.
                segID = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";
            }

            while (segID == "TQ2")
            {
                tmptimingQuantityOrderSequence.Add(new TQ2_Segment(segments[currentSegment++], 
                    fieldSeperator, encodingChars));
                segID = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";
            }

            this.timingQuantityOrderSequence = tmptimingQuantityOrderSequence.ToArray();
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
            // Only TQ1 counts as a group start; TQ2 is accepted by Contains but never opens a
            // group.
            if (str == "TQ1")
                return true;

            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder encodedMessage = new StringBuilder();

            StringBuilder tmpstr = new StringBuilder();

            char namedSeperator = Convert.ToChar(HL7Constants.ASCII_CR);

            if (timingQuantity != null)
            {
                // Each segment gets the ASCII_CR separator in front, so the result begins with
                // one. TQ1 plus two TQ2s gives separator, TQ1, separator, TQ2, separator, TQ2.
                encodedMessage.Append(namedSeperator + timingQuantity.ToString(fieldSeperator, encodingChars));
            }

            if (timingQuantityOrderSequence != null && timingQuantityOrderSequence.Count() != 0)
            {
                foreach (TQ2_Segment item in timingQuantityOrderSequence)
                {
                    tmpstr.Append(namedSeperator);
                    tmpstr.Append(item.ToString(fieldSeperator, encodingChars));
                }
                encodedMessage.Append((tmpstr));
                tmpstr = new StringBuilder();
            }

            return encodedMessage.ToString();
        }




    }
}
