/*
 * Reads and writes a timing group made of one optional TQ1 segment followed by any number of TQ2
 * segments. Parser consumes them in that order by segment id. Contains and StartOfStructure let an
 * enclosing parser keep a TQ1 and its following TQ2 segments together, and split the run at each
 * TQ1. StructureToString writes them back in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    public class ORU_R30_TIMING_QTY_Structure: Structure
    {
        public HL7.Segments.TQ1_Segment timingQuantity { get; set; }
        public HL7.Segments.TQ2_Segment[] timingQuantityOrderSequence { get; set; }



        public ORU_R30_TIMING_QTY_Structure() { }
        
        public ORU_R30_TIMING_QTY_Structure(string[] segments) { StructureParser(segments, '|', new[] { '^', '~', '\\', '&' }); }
        
        public ORU_R30_TIMING_QTY_Structure(string[] segments, char fieldSeperator, char[] encodingChars) 
            { StructureParser(segments, fieldSeperator, encodingChars); }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            var index = 0;
            var str = segments[index].Substring(0, 3);
            
            var timingQuantityOrderSequenceList = new List<HL7.Segments.TQ2_Segment>();    
            if (str == "TQ1") {
                timingQuantity = new HL7.Segments.TQ1_Segment(segments[index++], fieldSeperator, encodingChars);
                str = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }
            // Consecutive TQ2 segments are collected. For example, ["TQ1|..", "TQ2|..", "TQ2|.."]
            // sets timingQuantity, yields two entries and leaves str empty.
            while (str == "TQ2") {
                timingQuantityOrderSequenceList.Add(new HL7.Segments.TQ2_Segment(segments[index++], fieldSeperator, encodingChars));
                str = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }
            // With no TQ2 the array is empty rather than null. timingQuantity stays null when the
            // first segment is not TQ1.
            timingQuantityOrderSequence = timingQuantityOrderSequenceList.ToArray();
        }

        public static bool Contains(string str)
        {
            if (str == "TQ1") { return true; } else if (str == "TQ2") { return true; } else { return false; }
        }
        public static bool StartOfStructure(string str)
        {
            // A TQ2 never opens a group, so a parent keeps it with the TQ1 before it.
            if (str == "TQ1") { return true; } else { return false; }
        }
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
    	    StringBuilder sb = new StringBuilder();
            StringBuilder lsb = new StringBuilder();
            char terchar = '\r';

            if (timingQuantity != null) { sb.Append(terchar + timingQuantity.ToString(fieldSeperator, encodingChars)); }
            if (timingQuantityOrderSequence != null && timingQuantityOrderSequence.Count() != 0) { 
                foreach(HL7.Segments.TQ2_Segment _TQ2_Segment in timingQuantityOrderSequence)
                { lsb.Append(terchar); lsb.Append(_TQ2_Segment.ToString(fieldSeperator, encodingChars)); }
                sb.Append(lsb); lsb = new StringBuilder();
            }
            return sb.ToString();
        }
    }
}
