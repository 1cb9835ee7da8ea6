/*
 * Parses and rebuilds a PRR_PC5 order detail group: an optional OBR segment, runs of NTE and VAR
 * segments, then repeating order observation child groups. Parser advances one shared index
 * through the segment array and takes each part only when the next segment name matches it. It
 * builds one child structure for each run of observation segments, splitting the runs at that
 * child's start segment. Contains and StartOfStructure let an enclosing parser collect a whole
 * order detail group and begin a new one at each OBR. StructureToString writes the parts back in
 * parse order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.Fields;

namespace HL7.Structures
{
    ///<summary>
    /// Segment Structure for PRR_PC5_PATIENT_PROBLEM_ORDER_ORDER_DETAIL v2.9.1
    ///</summary>
    public class PRR_PC5_PATIENT_PROBLEM_ORDER_ORDER_DETAIL_Structure : Structure
    {
        /// <summary>
        /// Null when the group has no leading OBR segment. The array fields become empty arrays
        /// after Parser when nothing matched them.
        /// </summary>
        OBR_Segment _orderDetailSegment;
        NTE_Segment[] _notesCommentsOrderDetailComments;
        VAR_Segment[] _varianceOrder;
        PRR_PC5_PATIENT_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure[] _orderObservation;

        public OBR_Segment orderDetailSegment { get { return this._orderDetailSegment; } set { this._orderDetailSegment = value; } }
        public NTE_Segment[] notesCommentsOrderDetailComments { get { return this._notesCommentsOrderDetailComments; } set { this._notesCommentsOrderDetailComments = value; } }
        public VAR_Segment[] varianceOrder { get { return this._varianceOrder; } set { this._varianceOrder = value; } }
        public PRR_PC5_PATIENT_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure[] orderObservation { get { return this._orderObservation; } set { this._orderObservation = value; } }

        public PRR_PC5_PATIENT_PROBLEM_ORDER_ORDER_DETAIL_Structure()
        {
        }
        public PRR_PC5_PATIENT_PROBLEM_ORDER_ORDER_DETAIL_Structure(string[] segments)
        {
            // Assume default delimiters.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public PRR_PC5_PATIENT_PROBLEM_ORDER_ORDER_DETAIL_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int index = 0;
            // Needs at least one segment, and a first string of three or more characters, or the
            // indexing or Substring throws.
            string segmentName = segments[index].Substring(0, 3);
            List<NTE_Segment> notesCommentsOrderDetailComments_tmp = new List<NTE_Segment>();
            List<VAR_Segment> varianceOrder_tmp = new List<VAR_Segment>();
            List<PRR_PC5_PATIENT_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure> orderObservation_tmp = new List<PRR_PC5_PATIENT_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure>();

            if (segmentName == "OBR") // Segment or Group starts here.
            {
                orderDetailSegment = new OBR_Segment(segments[index++], fieldSeperator, encodingChars);
                segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }

            // NTE must come before VAR: an NTE after the VAR run is not stored as a note.
            while (segmentName == "NTE")
            {
                notesCommentsOrderDetailComments_tmp.Add(new NTE_Segment(segments[index++], fieldSeperator, encodingChars));
                segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }

            while (segmentName == "VAR")
            {
                varianceOrder_tmp.Add(new VAR_Segment(segments[index++], fieldSeperator, encodingChars));
                segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }

            // Observation segments are buffered until a start segment arrives while the buffer is
            // non-empty. With start name X, the run X,Y,X yields two children, [X,Y] and [X].
            if (PRR_PC5_PATIENT_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure.Contains(segmentName))
            {
                List<string> structureSegments = new List<string>();
                while (PRR_PC5_PATIENT_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure.Contains(segmentName))
                {
                    if (PRR_PC5_PATIENT_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure.StartOfStructure(segmentName) && structureSegments.Count > 0)
                    {
                        orderObservation_tmp.Add(new PRR_PC5_PATIENT_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
                        structureSegments = new List<string>();
                    }

                    structureSegments.Add(segments[index++]);

                    if (index < segments.Length)
                    {
                        segmentName = segments[index].Substring(0, 3);
                    }
                    else
                    {
                        // Clearing the name at the end of the array stops the loop without reading
                        // past the last segment.
                        segmentName = "";
                        break;
                    }
                }
                // The final buffered child is added here, since no later start segment closes it.
                // The buffer always holds at least one segment at this point.
                orderObservation_tmp.Add(new PRR_PC5_PATIENT_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
            }


            // Segments left after the observation groups are not stored anywhere.
            this.notesCommentsOrderDetailComments = notesCommentsOrderDetailComments_tmp.ToArray();
            this.varianceOrder = varianceOrder_tmp.ToArray();
            this.orderObservation = orderObservation_tmp.ToArray();

            return;
        }

        new public static bool Contains(string str)
        {
            switch (str)
            {
                case "OBR": return true;
                case "NTE": return true;
                case "VAR": return true;
                // Names other than OBR, NTE and VAR are accepted when the observation child group
                // accepts them, so a parent gathers the nested observations together with their
                // order detail.
                default: return PRR_PC5_PATIENT_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure.Contains(str);
            }
        }
        public static bool StartOfStructure(string str)
        {
            switch (str)
            {
                case "OBR": return true;
                default: return false;
            }
        }


        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder sb_child = new StringBuilder();
            // Each held segment gets a leading carriage return. Observation children add their own
            // text exactly as their ToString returns it.
            char segDelin = '\r';

            if (orderDetailSegment != null)
                sb.Append(segDelin + orderDetailSegment.ToString(fieldSeperator, encodingChars));

            if (notesCommentsOrderDetailComments != null && notesCommentsOrderDetailComments.Count() > 0)
            {
                foreach (NTE_Segment seg in notesCommentsOrderDetailComments)
                {
                    sb_child.Append(segDelin);
                    sb_child.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb_child);
                sb_child = new StringBuilder();
            }

            if (varianceOrder != null && varianceOrder.Count() > 0)
            {
                foreach (VAR_Segment seg in varianceOrder)
                {
                    sb_child.Append(segDelin);
                    sb_child.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb_child);
                sb_child = new StringBuilder();
            }

            // Children are written in array order. Null and empty arrays add nothing, so a group
            // with nothing set gives an empty string.
            if (orderObservation != null && orderObservation.Count() > 0)
            {
                foreach (PRR_PC5_PATIENT_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure str in orderObservation)
                {
                    sb_child.Append(str.ToString(fieldSeperator, encodingChars));
                    sb.Append(sb_child);
                    sb_child = new StringBuilder();
                }
                sb.Append(sb_child);
                sb_child = new StringBuilder();
            }

            return sb.ToString();
        }
    }
}
