/*
 * Reads and writes an order-detail group: an optional OBR, then runs of NTE and VAR segments, then
 * nested order-observation groups. Parser consumes these in that fixed order using each segment's
 * three-character id. Observation runs are handed to the child structure, split wherever the
 * child's StartOfStructure reports a new start. Contains and StartOfStructure let an enclosing
 * parser gather this group's segments and split repeats at each OBR. StructureToString writes the
 * parts back in the parse order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    public class PPG_PCG_PATHWAY_GOAL_ORDER_ORDER_DETAIL_Structure: Structure
    {
        public HL7.Segments.OBR_Segment orderDetailSegment { get; set; }
        public HL7.Segments.NTE_Segment[] notesCommentsOrderDetailComments { get; set; }
        public HL7.Segments.VAR_Segment[] varianceOrder { get; set; }
        public PPG_PCG_PATHWAY_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure[] orderObservation { get; set; }



        public PPG_PCG_PATHWAY_GOAL_ORDER_ORDER_DETAIL_Structure() { }
        
        public PPG_PCG_PATHWAY_GOAL_ORDER_ORDER_DETAIL_Structure(string[] segments) { StructureParser(segments, '|', new[] { '^', '~', '\\', '&' }); }
        
        public PPG_PCG_PATHWAY_GOAL_ORDER_ORDER_DETAIL_Structure(string[] segments, char fieldSeperator, char[] encodingChars) 
            { StructureParser(segments, fieldSeperator, encodingChars); }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            var index = 0;
            // The first segment must exist and be at least three characters long, or Substring or
            // the array access throws.
            var str = segments[index].Substring(0, 3);
            
            var notesCommentsOrderDetailCommentsList = new List<HL7.Segments.NTE_Segment>();
            var varianceOrderList = new List<HL7.Segments.VAR_Segment>();
            var orderObservationList = new List<PPG_PCG_PATHWAY_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure>();    
            // OBR is optional. When it is absent the field stays null and the first segment is
            // tested as an NTE next.
            if (str == "OBR") {
                orderDetailSegment = new HL7.Segments.OBR_Segment(segments[index++], fieldSeperator, encodingChars);
                str = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }
            // Notes come before variances. In NTE, VAR, NTE only the first NTE lands in this list,
            // and the later one goes to the observation check.
            while (str == "NTE") {
                notesCommentsOrderDetailCommentsList.Add(new HL7.Segments.NTE_Segment(segments[index++], fieldSeperator, encodingChars));
                str = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }
            while (str == "VAR") {
                varianceOrderList.Add(new HL7.Segments.VAR_Segment(segments[index++], fieldSeperator, encodingChars));
                str = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }
            // The observation run is every consecutive segment the child's Contains accepts. A
            // buffered group is flushed only when a start id arrives and the buffer is non-empty,
            // so two start segments with one segment after each give two children.
            if (PPG_PCG_PATHWAY_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure.Contains(str)) {
                var tmplst = new List<string>();
                while (PPG_PCG_PATHWAY_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure.Contains(str)) {
                    if (PPG_PCG_PATHWAY_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure.StartOfStructure(str) && tmplst.Count > 0) { 
                        orderObservationList.Add(new PPG_PCG_PATHWAY_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure(tmplst.ToArray(), fieldSeperator, encodingChars));  
                        tmplst = new List<string>();
                    }
                    tmplst.Add(segments[index++]);
                    // Running out of segments empties str and exits. The last buffered group is
                    // then built after the loop.
                    if (index < segments.Length) { str = segments[index].Substring(0, 3); } else { str = ""; break; }
                }
                orderObservationList.Add(new PPG_PCG_PATHWAY_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure(tmplst.ToArray(), fieldSeperator, encodingChars));
            }
            // Each list becomes an array even when empty, so these members are non-null after
            // parsing while orderDetailSegment may still be null.
            notesCommentsOrderDetailComments = notesCommentsOrderDetailCommentsList.ToArray();
            varianceOrder = varianceOrderList.ToArray();
            orderObservation = orderObservationList.ToArray();
        }

        public static bool Contains(string str)
        {
            // Returns true for OBR, NTE, VAR or any id the nested observation group accepts, so an
            // enclosing parser keeps them in one run.
            if (str == "OBR") { return true; } else if (str == "NTE") { return true; }
            else if (str == "VAR") { return true; } else if (PPG_PCG_PATHWAY_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure.Contains(str)) { return true; } else { return false; }
        }
        public static bool StartOfStructure(string str)
        {
            // Only OBR opens a new order-detail group. An NTE or VAR after it joins the current
            // one.
            if (str == "OBR") { return true; } else { return false; }
        }
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
    	    StringBuilder sb = new StringBuilder();
            StringBuilder lsb = new StringBuilder();
            char terchar = '\r';

            // Each single segment is written with a leading '\r', so the output begins with a
            // separator.
            if (orderDetailSegment != null) { sb.Append(terchar + orderDetailSegment.ToString(fieldSeperator, encodingChars)); }
            if (notesCommentsOrderDetailComments != null && notesCommentsOrderDetailComments.Count() != 0) { 
                foreach(HL7.Segments.NTE_Segment _NTE_Segment in notesCommentsOrderDetailComments)
                { lsb.Append(terchar); lsb.Append(_NTE_Segment.ToString(fieldSeperator, encodingChars)); }
                sb.Append(lsb); lsb = new StringBuilder();
            }
            if (varianceOrder != null && varianceOrder.Count() != 0) { 
                foreach(HL7.Segments.VAR_Segment _VAR_Segment in varianceOrder)
                { lsb.Append(terchar); lsb.Append(_VAR_Segment.ToString(fieldSeperator, encodingChars)); }
                sb.Append(lsb); lsb = new StringBuilder();
            }
            if (orderObservation != null && orderObservation.Count() != 0) { 
                foreach(PPG_PCG_PATHWAY_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure _PPG_PCG_PATHWAY_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure in orderObservation)
                { lsb.Append(_PPG_PCG_PATHWAY_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure.ToString(fieldSeperator, encodingChars)); }
                sb.Append(lsb); lsb = new StringBuilder();
            }
            return sb.ToString();
        }
    }
}
