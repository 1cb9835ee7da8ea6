/*
 * Holds the timing group of a diet order: at most one TQ1 segment followed by any number of TQ2
 * segments. The constructors pass a run of segment lines to the base class. Parser walks those
 * lines in order, taking a leading TQ1 line if there is one and then every consecutive TQ2 line.
 * The static Contains and StartOfStructure methods tell a parent which segment IDs belong to this
 * group and which ID begins a new copy of it. StructureToString writes the segments back in parse
 * order, each one preceded by a carriage return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
    /// <summary>
    /// Message Description : 
    /// Message Structure   : OMD_O03_ORDER_DIET_TIMING_DIET
    /// Event               : 
    /// </summary>
    public class OMD_O03_ORDER_DIET_TIMING_DIET_Structure : Structure
    {
        ///<Summary>
        /// Description  : 
        /// Usage        : Optional
        /// Cardinality  : [0..0]
        ///</Summary>
        ///<ValueSet>
        /// HL7Table???
        ///</ValueSet>
        private TQ1_Segment _timingQuantity;

        ///<Summary>
        /// Description  : 
        /// Usage        : Optional
        /// Cardinality  : [0..*]
        ///</Summary>

        private TQ2_Segment[] _timingQuantityOrderSequence;

        ///<Summary>
        /// Description  : 
        /// Usage        : Optional
        /// Cardinality  : [0..0]
        ///</Summary>
        ///<ValueSet>
        /// HL7Table???
        ///</ValueSet>
        public TQ1_Segment timingQuantity
        {
            // Stays null when no TQ1 line led the parsed run, or when the object was built with
            // the parameterless constructor.
            get { return _timingQuantity; }
            set { _timingQuantity = value; }
        }

        ///<Summary>
        /// Description  : 
        /// Usage        : Optional
        /// Cardinality  : [0..*]
        ///</Summary>
        ///<ValueSet>
        /// HL7Table???
        ///</ValueSet>
        public TQ2_Segment[] timingQuantityOrderSequence
        {
            get { return _timingQuantityOrderSequence; }
            set { _timingQuantityOrderSequence = value; }
        }


        public OMD_O03_ORDER_DIET_TIMING_DIET_Structure()
            : base()
        {
        }

        /// <summary>
        /// Supplies the standard HL7 separators: '|' for fields and '^', '~', '\\', '&amp;' for
        /// components, repetitions, escapes and subcomponents.
        /// </summary>
        public OMD_O03_ORDER_DIET_TIMING_DIET_Structure(string[] segments)
            : this(segments, '|', new char[4] { '^', '~', '\\', '&' })
        {
        }

        public OMD_O03_ORDER_DIET_TIMING_DIET_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base()
        {
            // The caller's delimiters go to the base class's StructureParser together with the
            // lines.
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        #region Parser
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // The first three characters of a line are its segment ID; the code needs at least one
            // line, and that line must be at least three characters long, or it throws here.
            string p = segments[i].Substring(0, 3);

            List<TQ2_Segment> TQ2_s = new List<TQ2_Segment>();

            // TQ1 is optional here: when the run starts with TQ2, this step is skipped and i stays
            // at zero.
            if (p == "TQ1")
            {
                timingQuantity = new TQ1_Segment(segments[i++], fieldSeperator, encodingChars);
                // Reading one past the end gives p the empty string, which stops the TQ2 loop
                // below.
                p = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }


            // Takes TQ2 lines until a different ID appears; for TQ1, TQ2, TQ2 all three lines are
            // used and the array holds two entries.
            while (p == "TQ2")
            {
                 TQ2_s.Add( new TQ2_Segment(segments[i++], fieldSeperator, encodingChars) );
                p = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }


            // Set even when the list is empty, so after parsing this is a zero-length array rather
            // than null.
            timingQuantityOrderSequence = TQ2_s.ToArray();


        }
        #endregion


        #region Contains
        /// <summary>
        /// Both IDs that can occur inside this group; any other ID ends the group's run for a
        /// parent that uses this check.
        /// </summary>
        public static bool Contains(string str)
        {
            if ( str == "TQ1") return true;
            if ( str == "TQ2") return true;
            return false;
        }
        #endregion

        #region StartOfStructure
        /// <summary>
        /// Only TQ1 counts as the first line of a new timing group.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if ( str== "TQ1") return true;
            return false;
        }
        #endregion


        #region StructureToString
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder builder = new StringBuilder();
            StringBuilder tempStr = new StringBuilder();
            // Every segment gets a leading '\r', so TQ1 and one TQ2 give "\rTQ1…\rTQ2…", with no
            // separator at the end.
            char SegEnd = '\r';

            if (timingQuantity != null) {builder.Append(SegEnd+timingQuantity.ToString(fieldSeperator, encodingChars));}
            // A null or zero-length array writes nothing.
            if (timingQuantityOrderSequence != null && timingQuantityOrderSequence.Count() > 0)
            {
                foreach(TQ2_Segment temp in timingQuantityOrderSequence)
                {
                    tempStr.Append(SegEnd);
                    tempStr.Append(temp.ToString(fieldSeperator,encodingChars));
                }
                builder.Append(tempStr);
                tempStr = new StringBuilder();
            }

            return builder.ToString();
        }
        #endregion
    }}
