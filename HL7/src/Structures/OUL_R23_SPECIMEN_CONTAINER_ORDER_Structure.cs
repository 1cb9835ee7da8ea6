/*
 * Reads and writes one specimen-container order group. It holds an optional OBR and ORC, runs of
 * NTE and PRT segments, nested timing and result groups, and trailing CTI segments. Parser moves a
 * single cursor through the segment array in that fixed order: each step either consumes matching
 * segments or passes the current one on unchanged. Nested runs are handed to the child structures'
 * constructors, which are split by their own StartOfStructure. StructureToString writes everything
 * back in the same sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    public class OUL_R23_SPECIMEN_CONTAINER_ORDER_Structure: Structure
    {
        public HL7.Segments.OBR_Segment observationOrder { get; set; }
        public HL7.Segments.ORC_Segment commonOrder { get; set; }
        public HL7.Segments.NTE_Segment[] notesAndCommentsForDetail { get; set; }
        public HL7.Segments.PRT_Segment[] participationForObservation { get; set; }
        public HL7.Segments.CTI_Segment[] clinicalTrialIdentification { get; set; }
        public OUL_R23_SPECIMEN_CONTAINER_ORDER_TIMING_QTY_Structure[] timingQty { get; set; }
        public OUL_R23_SPECIMEN_CONTAINER_ORDER_RESULT_Structure[] result { get; set; }



        /// <summary>
        /// Leaves every member null. StructureToString skips null members, so such an instance
        /// renders as an empty string.
        /// </summary>
        public OUL_R23_SPECIMEN_CONTAINER_ORDER_Structure() { }
        
        public OUL_R23_SPECIMEN_CONTAINER_ORDER_Structure(string[] segments) { StructureParser(segments, '|', new[] { '^', '~', '\\', '&' }); }
        
        public OUL_R23_SPECIMEN_CONTAINER_ORDER_Structure(string[] segments, char fieldSeperator, char[] encodingChars) 
            { StructureParser(segments, fieldSeperator, encodingChars); }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // index marks the next unread segment and str holds its id. Every step below reads
            // both and advances them only when it consumes a segment.
            var index = 0;
            var str = segments[index].Substring(0, 3);
            
            var notesAndCommentsForDetailList = new List<HL7.Segments.NTE_Segment>();
            var participationForObservationList = new List<HL7.Segments.PRT_Segment>();
            var clinicalTrialIdentificationList = new List<HL7.Segments.CTI_Segment>();
            var timingQtyList = new List<OUL_R23_SPECIMEN_CONTAINER_ORDER_TIMING_QTY_Structure>();    
            var resultList = new List<OUL_R23_SPECIMEN_CONTAINER_ORDER_RESULT_Structure>();    
            // Each single segment is optional. On a mismatch the field stays null and the same
            // segment is offered to the next step, so a group starting with ORC still parses.
            if (str == "OBR") {
                observationOrder = new HL7.Segments.OBR_Segment(segments[index++], fieldSeperator, encodingChars);
                str = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }
            if (str == "ORC") {
                commonOrder = new HL7.Segments.ORC_Segment(segments[index++], fieldSeperator, encodingChars);
                str = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }
            // NTE and PRT repeat. Each while loop takes every consecutive segment with that id and
            // stops at the first other id.
            while (str == "NTE") {
                notesAndCommentsForDetailList.Add(new HL7.Segments.NTE_Segment(segments[index++], fieldSeperator, encodingChars));
                str = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }
            while (str == "PRT") {
                participationForObservationList.Add(new HL7.Segments.PRT_Segment(segments[index++], fieldSeperator, encodingChars));
                str = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }

            // The timing run is every consecutive segment the child's Contains accepts. It is cut
            // into separate child structures wherever the child's StartOfStructure id appears
            // after at least one buffered segment.
            if (OUL_R23_SPECIMEN_CONTAINER_ORDER_TIMING_QTY_Structure.Contains(str)) {
                var tmplst = new List<string>();
                while (OUL_R23_SPECIMEN_CONTAINER_ORDER_TIMING_QTY_Structure.Contains(str)) {
                    if (OUL_R23_SPECIMEN_CONTAINER_ORDER_TIMING_QTY_Structure.StartOfStructure(str) && tmplst.Count > 0) { 
                        timingQtyList.Add(new OUL_R23_SPECIMEN_CONTAINER_ORDER_TIMING_QTY_Structure(tmplst.ToArray(), fieldSeperator, encodingChars));  
                        tmplst = new List<string>();
                    }
                    tmplst.Add(segments[index++]);
                    // Reaching the end empties str and leaves the loop. The buffered group is
                    // still built below, and the later steps see no more input.
                    if (index < segments.Length) { str = segments[index].Substring(0, 3); } else { str = ""; break; }
                }
                timingQtyList.Add(new OUL_R23_SPECIMEN_CONTAINER_ORDER_TIMING_QTY_Structure(tmplst.ToArray(), fieldSeperator, encodingChars));
            }
            // Result groups are gathered the same way, but only after the timing run. A segment
            // that both children accept is claimed by the timing run first.
            if (OUL_R23_SPECIMEN_CONTAINER_ORDER_RESULT_Structure.Contains(str)) {
                var tmplst = new List<string>();
                while (OUL_R23_SPECIMEN_CONTAINER_ORDER_RESULT_Structure.Contains(str)) {
                    if (OUL_R23_SPECIMEN_CONTAINER_ORDER_RESULT_Structure.StartOfStructure(str) && tmplst.Count > 0) { 
                        resultList.Add(new OUL_R23_SPECIMEN_CONTAINER_ORDER_RESULT_Structure(tmplst.ToArray(), fieldSeperator, encodingChars));  
                        tmplst = new List<string>();
                    }
                    tmplst.Add(segments[index++]);
                    if (index < segments.Length) { str = segments[index].Substring(0, 3); } else { str = ""; break; }
                }
                resultList.Add(new OUL_R23_SPECIMEN_CONTAINER_ORDER_RESULT_Structure(tmplst.ToArray(), fieldSeperator, encodingChars));
            }
            // CTI segments are looked for only after the timing and result runs. That matches the
            // order StructureToString writes them.
            while (str == "CTI") {
                clinicalTrialIdentificationList.Add(new HL7.Segments.CTI_Segment(segments[index++], fieldSeperator, encodingChars));
                str = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }
            // Lists become arrays even when empty, so these members are non-null after parsing.
            notesAndCommentsForDetail = notesAndCommentsForDetailList.ToArray();
            participationForObservation = participationForObservationList.ToArray();
            clinicalTrialIdentification = clinicalTrialIdentificationList.ToArray();
            timingQty = timingQtyList.ToArray();
            result = resultList.ToArray();
        }

        public static bool Contains(string str)
        {
            // Returns true for any id this group or its nested timing and result groups accept.
            // This lets an enclosing parser keep the whole run together.
            if (str == "OBR") { return true; } else if (str == "ORC") { return true; } else if (str == "NTE") { return true; }
            else if (str == "PRT") { return true; } else if (str == "CTI") { return true; } else if (OUL_R23_SPECIMEN_CONTAINER_ORDER_TIMING_QTY_Structure.Contains(str)) { return true; } else if (OUL_R23_SPECIMEN_CONTAINER_ORDER_RESULT_Structure.Contains(str)) { return true; } else { return false; }
        }
        public static bool StartOfStructure(string str)
        {
            // Only OBR opens a new instance. A parent's run of OBR, ORC, NTE, OBR therefore splits
            // into two groups, with ORC and NTE staying in the first.
            if (str == "OBR") { return true; } else { return false; }
        }
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
    	    StringBuilder sb = new StringBuilder();
            StringBuilder lsb = new StringBuilder();
            char terchar = '\r';

            // Output order is OBR, ORC, NTE, PRT, timing groups, result groups, CTI, which is the
            // same sequence Parser reads.
            if (observationOrder != null) { sb.Append(terchar + observationOrder.ToString(fieldSeperator, encodingChars)); }
            if (commonOrder != null) { sb.Append(terchar + commonOrder.ToString(fieldSeperator, encodingChars)); }
            if (notesAndCommentsForDetail != null && notesAndCommentsForDetail.Count() != 0) { 
                foreach(HL7.Segments.NTE_Segment _NTE_Segment in notesAndCommentsForDetail)
                { lsb.Append(terchar); lsb.Append(_NTE_Segment.ToString(fieldSeperator, encodingChars)); }
                // lsb is replaced after each block so one kind's segments are not written again
                // with the next.
                sb.Append(lsb); lsb = new StringBuilder();
            }
            if (participationForObservation != null && participationForObservation.Count() != 0) { 
                foreach(HL7.Segments.PRT_Segment _PRT_Segment in participationForObservation)
                { lsb.Append(terchar); lsb.Append(_PRT_Segment.ToString(fieldSeperator, encodingChars)); }
                sb.Append(lsb); lsb = new StringBuilder();
            }
            if (timingQty != null && timingQty.Count() != 0) { 
                foreach(OUL_R23_SPECIMEN_CONTAINER_ORDER_TIMING_QTY_Structure _OUL_R23_SPECIMEN_CONTAINER_ORDER_TIMING_QTY_Structure in timingQty)
                { lsb.Append(_OUL_R23_SPECIMEN_CONTAINER_ORDER_TIMING_QTY_Structure.ToString(fieldSeperator, encodingChars)); }
                sb.Append(lsb); lsb = new StringBuilder();
            }
            if (result != null && result.Count() != 0) { 
                foreach(OUL_R23_SPECIMEN_CONTAINER_ORDER_RESULT_Structure _OUL_R23_SPECIMEN_CONTAINER_ORDER_RESULT_Structure in result)
                { lsb.Append(_OUL_R23_SPECIMEN_CONTAINER_ORDER_RESULT_Structure.ToString(fieldSeperator, encodingChars)); }
                sb.Append(lsb); lsb = new StringBuilder();
            }
            if (clinicalTrialIdentification != null && clinicalTrialIdentification.Count() != 0) { 
                foreach(HL7.Segments.CTI_Segment _CTI_Segment in clinicalTrialIdentification)
                { lsb.Append(terchar); lsb.Append(_CTI_Segment.ToString(fieldSeperator, encodingChars)); }
                sb.Append(lsb); lsb = new StringBuilder();
            }
            return sb.ToString();
        }
    }
}
