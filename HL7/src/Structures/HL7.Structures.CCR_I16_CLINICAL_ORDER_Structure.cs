/*
 * Turns a run of raw segment strings into one clinical-order block and back into text. Parser
 * takes at most one ORC, then consecutive instances of the nested timing group, then instances of
 * the nested detail group, then any number of CTI segments. It stops at the first name that fits
 * none of the remaining slots. Each group run is split into per-instance string arrays using the
 * nested structure's static Contains and StartOfStructure, and each array is passed to that
 * structure's constructor. StructureToString writes the parts back in the same order Parser reads
 * them.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using HL7.Segments;

namespace HL7.Structures
{
    /// <summary>
    /// Generated from [[Structure]] "CCR_I16_CLINICAL_ORDER (0434)".<br/>
    /// </summary>

    public class CCR_I16_CLINICAL_ORDER_Structure : Structure
    {



        private ORC_Segment commonOrderField;
        private CTI_Segment[] clinicalTrialIdentificationField;
        /// <summary>
        /// Each element is built from its own slice of the input. The field is null until Parser
        /// runs, then an array that is empty when no timing segment matched.
        /// </summary>
        private CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_TIMING_Structure[] clinicalOrderTimingField;
        private CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_DETAIL_Structure[] clinicalOrderDetailField;







        /// <summary>
        /// ORC_Segment.<br/>
        /// </summary>
        public ORC_Segment commonOrder
        {
            get { return this.commonOrderField; }
            set { this.commonOrderField = value; }
        }
        /// <summary>
        /// CTI_Segment (Repeating).<br/>
        /// </summary>
        public CTI_Segment[] clinicalTrialIdentification
        {
            get { return this.clinicalTrialIdentificationField; }
            set { this.clinicalTrialIdentificationField = value; }
        }
        /// <summary>
        /// CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_TIMING_Structure (Repeating).<br/>
        /// </summary>
        public CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_TIMING_Structure[] clinicalOrderTiming
        {
            get { return this.clinicalOrderTimingField; }
            set { this.clinicalOrderTimingField = value; }
        }
        /// <summary>
        /// CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_DETAIL_Structure (Repeating).<br/>
        /// </summary>
        public CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_DETAIL_Structure[] clinicalOrderDetail
        {
            get { return this.clinicalOrderDetailField; }
            set { this.clinicalOrderDetailField = value; }
        }
        public CCR_I16_CLINICAL_ORDER_Structure() { }
        public CCR_I16_CLINICAL_ORDER_Structure(string[] segments)
        {
            // These are the HL7 default delimiters: '|' between fields, then the component,
            // repetition, escape and subcomponent separators.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        public CCR_I16_CLINICAL_ORDER_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int segIndex = 0;
            // Throws if the array is empty or the first string is shorter than three characters.
            string segmentName = segments[segIndex].Substring(0, 3);
            List<CTI_Segment> clinicalTrialIdentification = new List<CTI_Segment>();
            List<CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_TIMING_Structure> clinicalOrderTiming = new List<CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_TIMING_Structure>();
            List<CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_DETAIL_Structure> clinicalOrderDetail = new List<CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_DETAIL_Structure>();
            //untangel all not-repeating, not-grouped and not-complex segments.
            if (segmentName == "ORC")
            {
                commonOrder = new ORC_Segment(segments[segIndex++], fieldSeperator, encodingChars);
                // Past the last string the name becomes empty, so the CTI loop cannot index beyond
                // the array.
                segmentName = (segIndex < segments.Length) ? segments[segIndex].Substring(0, 3) : "";
            }
            //untangel all repeating segment, grouped segments and complex structures.
            if (CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_TIMING_Structure.Contains(segmentName))
            {
                // Collects the raw strings of the timing instance currently being built.
                List<string> tmp = new List<string>();
                while (CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_TIMING_Structure.Contains(segmentName))
                {
                    // A start segment closes the instance collected so far. The Count check stops
                    // the very first start segment from flushing an empty instance. Take the run
                    // S, X, S, X, X, where only S starts the group and both names are contained:
                    // it yields two instances, [S, X] and [S, X, X].
                    if (CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_TIMING_Structure.StartOfStructure(segmentName) && tmp.Count > 0)
                    {
                        clinicalOrderTiming.Add(new CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_TIMING_Structure(tmp.ToArray(), fieldSeperator, encodingChars));
                        tmp = new List<string>();
                    }
                    // A contained segment that is not a start segment joins the current instance,
                    // even when it is the first of the run.
                    tmp.Add(segments[segIndex++]);
                    if (segIndex < segments.Length)
                    {
                        segmentName = segments[segIndex].Substring(0, 3);
                    }
                    else
                    {
                        // The break leaves the loop at the end of the array, so Contains is not
                        // asked about the cleared name and no index past the end is read.
                        segmentName = "";
                        break;
                    }
                }
                // Flushes the last instance. The enclosing if guarantees the loop ran at least
                // once, so this instance always holds one or more strings.
                clinicalOrderTiming.Add(new CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_TIMING_Structure(tmp.ToArray(), fieldSeperator, encodingChars));
            }
            //untangel all repeating segment, grouped segments and complex structures.
            if (CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_DETAIL_Structure.Contains(segmentName))
            {
                List<string> tmp = new List<string>();
                while (CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_DETAIL_Structure.Contains(segmentName))
                {
                    if (CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_DETAIL_Structure.StartOfStructure(segmentName) && tmp.Count > 0)
                    {
                        clinicalOrderDetail.Add(new CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_DETAIL_Structure(tmp.ToArray(), fieldSeperator, encodingChars));
                        tmp = new List<string>();
                    }
                    tmp.Add(segments[segIndex++]);
                    if (segIndex < segments.Length)
                    {
                        segmentName = segments[segIndex].Substring(0, 3);
                    }
                    else
                    {
                        segmentName = "";
                        break;
                    }
                }
                // Applies the same split as the timing loop to the segments that follow the last
                // timing instance.
                clinicalOrderDetail.Add(new CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_DETAIL_Structure(tmp.ToArray(), fieldSeperator, encodingChars));
            }
            //untangel all repeating segment, grouped segments and complex structures.
            while (segmentName == "CTI")
            {
                // CTI is read only after both groups, even though Contains lists it beside ORC.
                clinicalTrialIdentification.Add(new CTI_Segment(segments[segIndex++], fieldSeperator, encodingChars));
                segmentName = (segIndex < segments.Length) ? segments[segIndex].Substring(0, 3) : "";
            }
            this.clinicalTrialIdentification = clinicalTrialIdentification.ToArray();
            this.clinicalOrderTiming = clinicalOrderTiming.ToArray();
            this.clinicalOrderDetail = clinicalOrderDetail.ToArray();
        }



        /// <summary>
        /// Indicates whether the current structure contains the segment as it's start segment.<br/>
        /// </summary>
        public static new bool Contains(string str)
        {
            // Combines this block's own names with every name either nested group accepts, so an
            // enclosing parser hands this block its groups' segments too.
            return
                (str == "ORC") ||
                (str == "CTI") ||
                (CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_TIMING_Structure.Contains(str)) ||
                (CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_DETAIL_Structure.Contains(str)) ||

                 false;
        }
        /// <summary>
        /// Indicates whether the current segment is the Structures start segment.<br/>
        /// <br/>
        /// Please use Contains(string str) to determin self containment.<br/>
        /// </summary>
        public static new bool StartOfStructure(string str)
        {
            // Only ORC opens a new block; group and CTI segments after it stay in the same block.
            return
                (str == "ORC") ||

                false;
        }
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder result = new StringBuilder();
            StringBuilder sb = new StringBuilder();
            var NL = '\r';
            if (commonOrder != null)
            {
                result.Append(NL + commonOrder.ToString(fieldSeperator, encodingChars));
            }
            // Each group instance is appended exactly as its own ToString returns it; no carriage
            // return is added here. ORC and each CTI do get one in front.
            if ((clinicalOrderTiming != null) && (clinicalOrderTiming.Count() != 0))
            {
                foreach (var clinicalOrderTimingInstance in clinicalOrderTiming)
                {
                    sb.Append(clinicalOrderTimingInstance.ToString(fieldSeperator, encodingChars));
                }
                result.Append(sb);
                // sb is replaced after each repeating part so the next part starts from empty text
                // instead of rewriting earlier output.
                sb = new StringBuilder();
            }
            if ((clinicalOrderDetail != null) && (clinicalOrderDetail.Count() != 0))
            {
                foreach (var clinicalOrderDetailInstance in clinicalOrderDetail)
                {
                    sb.Append(clinicalOrderDetailInstance.ToString(fieldSeperator, encodingChars));
                }
                result.Append(sb);
                sb = new StringBuilder();
            }
            // CTI is written after both groups, matching the order Parser reads them in.
            if ((clinicalTrialIdentification != null) && (clinicalTrialIdentification.Count() != 0))
            {
                foreach (var clinicalTrialIdentificationInstance in clinicalTrialIdentification)
                {
                    sb.Append(NL);
                    sb.Append(clinicalTrialIdentificationInstance.ToString(fieldSeperator, encodingChars));
                }
                result.Append(sb);
                sb = new StringBuilder();
            }
            return result.ToString();
        }
    }
}
