/*
 * Holds a specimen-order group: an OBR and an ORC segment, repeating NTE and PRT segments, and
 * repeating nested timing-quantity and result groups. Parser moves a cursor through the segment
 * strings in that fixed order. Consecutive segments that a nested group's Contains accepts are
 * sliced into one child structure per StartOfStructure boundary. StructureToString writes
 * everything back in the same order. The static Contains and StartOfStructure let a parent route
 * segments here and split repeated groups at each OBR.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    public class OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_Structure : Structure
    {
        public global::HL7.Segments.OBR_Segment observationOrder { get; set; } = null;
        public global::HL7.Segments.ORC_Segment commonOrder { get; set; } = null;
        public global::HL7.Segments.NTE_Segment[] notesAndCommentsForDetail { get; set; } = null;
        public global::HL7.Segments.PRT_Segment[] participationForObservation { get; set; } = null;
        /// <summary>
        /// Like result, set by Parser to an array, which is empty when no matching segments follow,
        /// and otherwise null.
        /// </summary>
        public OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_TIMING_QTY_Structure[] timingQty { get; set; }
        public OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_RESULT_Structure[] result { get; set; }
        public OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_Structure() { }

        public OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); 
        }

        public OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars); 
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int loopCount = 0;
            // Throws on an empty array or a first string shorter than three characters; later
            // reads guard the index and use "" past the end.
            string seg = segments[loopCount].Substring(0, 3);
            List<global::HL7.Segments.NTE_Segment> notesAndCommentsForDetail_list = new List<global::HL7.Segments.NTE_Segment>();
            List<global::HL7.Segments.PRT_Segment> participationForObservation_list = new List<global::HL7.Segments.PRT_Segment>();
            List<OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_TIMING_QTY_Structure> timingQty_list = new List<OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_TIMING_QTY_Structure>();
            List<OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_RESULT_Structure> result_list = new List<OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_RESULT_Structure>();

            // OBR and ORC are each tested once and independently, so ORC without OBR is accepted,
            // and a second OBR is left for the parent, whose StartOfStructure treats it as a new
            // group.
            if (seg == "OBR")
            {
                observationOrder = new global::HL7.Segments.OBR_Segment(segments[loopCount++], fieldSeperator, encodingChars);
                seg = loopCount < segments.Length ? segments[loopCount].Substring(0, 3) : "";
            }
            if (seg == "ORC")
            {
                commonOrder = new global::HL7.Segments.ORC_Segment(segments[loopCount++], fieldSeperator, encodingChars);
                seg = loopCount < segments.Length ? segments[loopCount].Substring(0, 3) : "";
            }
            // Because the NTE and PRT loops run before the nested groups, NTE or PRT segments
            // directly after ORC always land here rather than in a child group.
            while (seg == "NTE")
            {
                notesAndCommentsForDetail_list.Add(new global::HL7.Segments.NTE_Segment(segments[loopCount++], fieldSeperator, encodingChars));
                seg = loopCount < segments.Length ? segments[loopCount].Substring(0, 3) : "";
            }
            while (seg == "PRT")
            {
                participationForObservation_list.Add(new global::HL7.Segments.PRT_Segment(segments[loopCount++], fieldSeperator, encodingChars));
                seg = loopCount < segments.Length ? segments[loopCount].Substring(0, 3) : "";
            }

            List<string> str_list;
            if (OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_TIMING_QTY_Structure.Contains(seg))
            {
                str_list = new List<string>();
                while (OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_TIMING_QTY_Structure.Contains(seg))
                {
                    // Splits the accepted run into one timing-quantity group per start segment. A
                    // start segment closes the previous list only if that list is non-empty, so
                    // the first segment never produces an empty group.
                    if (OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_TIMING_QTY_Structure.StartOfStructure(seg) && str_list.Count > 0)
                    {
                        timingQty_list.Add(new OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_TIMING_QTY_Structure(str_list.ToArray(), fieldSeperator, encodingChars));
                        str_list = new List<string>();
                    }
                    str_list.Add(segments[loopCount++]);
                    if (loopCount < segments.Length)
                    {
                        seg = segments[loopCount].Substring(0, 3);
                    }
                    else
                    {
                        seg = "";
                        // Stops at the end of the array whatever Contains answers for the empty
                        // ID.
                        break;
                    }
                }
                // Closes the final timing-quantity group, which holds at least the segment that
                // made the enclosing check true.
                timingQty_list.Add(new OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_TIMING_QTY_Structure(str_list.ToArray(), fieldSeperator, encodingChars));
            }
            // Result groups are read only after the timing-quantity groups, so timing segments
            // that appear after a result group are not picked up here.
            if (OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_RESULT_Structure.Contains(seg))
            {
                str_list = new List<string>();
                while (OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_RESULT_Structure.Contains(seg))
                {
                    if (OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_RESULT_Structure.StartOfStructure(seg) && str_list.Count > 0)
                    {
                        result_list.Add(new OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_RESULT_Structure(str_list.ToArray(), fieldSeperator, encodingChars));
                        str_list = new List<string>();
                    }
                    str_list.Add(segments[loopCount++]);
                    if (loopCount < segments.Length)
                    {
                        seg = segments[loopCount].Substring(0, 3);
                    }
                    else
                    {
                        seg = "";
                        break;
                    }
                }
                result_list.Add(new OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_RESULT_Structure(str_list.ToArray(), fieldSeperator, encodingChars));
            }
            // Converting the lists leaves all four array properties non-null after parsing, even
            // when nothing matched.
            this.notesAndCommentsForDetail = notesAndCommentsForDetail_list.ToArray();
            this.participationForObservation = participationForObservation_list.ToArray();
            this.timingQty = timingQty_list.ToArray();
            this.result = result_list.ToArray();
        }

        /// <summary>
        /// Includes the IDs the nested groups accept, so a parent keeps their segments inside this
        /// order group.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "OBR")
                return true;
            else if (str == "ORC")
                return true;
            else if (str == "NTE")
                return true;
            else if (str == "PRT")
                return true;
            else if (OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_TIMING_QTY_Structure.Contains(str))
                return true;
            else if (OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_RESULT_Structure.Contains(str))
                return true;
            else
                return false;
        }

        public static bool StartOfStructure(string str)
        {
            // A parent starts a new order group at each OBR and keeps any ORC that follows it in
            // the same group.
            if (str == "OBR") { return true; }
            else { return false; }
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            // This local StringBuilder hides the result property inside this method, which is why
            // the property is reached through this.result further down.
            StringBuilder result = new StringBuilder ();
            StringBuilder tmp = new StringBuilder();
            char crChar = (char)HL7Constants.ASCII_CR;

            if (observationOrder != null)
                result.Append(crChar + observationOrder.ToString(fieldSeperator, encodingChars));
            if (commonOrder != null)
                result.Append(crChar + commonOrder.ToString(fieldSeperator, encodingChars));
            // Null and empty arrays are both skipped; each NTE and PRT segment gets a leading
            // carriage return.
            if (notesAndCommentsForDetail != null && notesAndCommentsForDetail.Count() != 0)
            {
                foreach (global::HL7.Segments.NTE_Segment i in notesAndCommentsForDetail)
                {
                    tmp.Append(crChar);
                    tmp.Append(i.ToString(fieldSeperator, encodingChars));
                }
                result.Append(tmp);
                tmp = new StringBuilder();
            }
            if (participationForObservation != null && participationForObservation.Count() != 0)
            {
                foreach (global::HL7.Segments.PRT_Segment i in participationForObservation)
                {
                    tmp.Append(crChar);
                    tmp.Append(i.ToString(fieldSeperator, encodingChars));
                }
                result.Append(tmp);
                tmp = new StringBuilder();
            }
            // Child groups are concatenated as their ToString returns them, with no carriage
            // return added here.
            if (timingQty != null && timingQty.Count() != 0)
            {
                foreach (OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_TIMING_QTY_Structure i in timingQty)
                {
                    tmp.Append(i.ToString(fieldSeperator, encodingChars));
                }
                result.Append(tmp);
                tmp = new StringBuilder();
            }
            // Written last, after the timing-quantity groups, in the same order Parser reads them.
            if (this.result != null && this.result.Count() != 0)
            {
                foreach (OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_RESULT_Structure i in this.result)
                {
                    tmp.Append(i.ToString(fieldSeperator, encodingChars));
                }
                result.Append(tmp);
                tmp = new StringBuilder();
            }
            return result.ToString();
        }
    }
}
