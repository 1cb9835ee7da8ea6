/*
 * Parses an HL7 order-detail group and writes it back in the same order: an optional OBR line,
 * then NTE comment lines, then VAR lines, then zero or more order-observation groups. Parser walks
 * the lines once with a shared index, filling each part in turn. At the observation lines it uses
 * the nested structure's Contains to decide which lines belong, and its StartOfStructure to cut
 * them into separate groups. Contains accepts OBR, NTE, VAR and every name the observation group
 * accepts, so an enclosing parser can hand this class all of its lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Model;
using HL7.Meta;
using HL7.Segments;

namespace HL7.Structures {
    public class PPR_PC1_PROBLEM_ORDER_ORDER_DETAIL_Structure : Structure {

        // Public Members
        private OBR_Segment _orderDetailSegment;
        private NTE_Segment[] _notesCommentsOrderDetailComments;
        private VAR_Segment[] _varianceOrder;
        /// <summary>
        /// One entry per observation group found; empty after a parse when no observation lines
        /// follow.
        /// </summary>
        private PPR_PC1_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure[] _orderObservation;

        public OBR_Segment orderDetailSegment {
            get { return _orderDetailSegment; }
            set { _orderDetailSegment = value; }
        }

        public NTE_Segment[] notesCommentsOrderDetailComments {
            get { return _notesCommentsOrderDetailComments; }
            set { _notesCommentsOrderDetailComments = value; }
        }

        public VAR_Segment[] varianceOrder {
            get { return _varianceOrder; }
            set { _varianceOrder = value; }
        }

        public PPR_PC1_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure[] orderObservation {
            get { return _orderObservation; }
            set { _orderObservation = value; }
        }
        // End Members

        #region "Constructors"
        public PPR_PC1_PROBLEM_ORDER_ORDER_DETAIL_Structure()
            : base() { }

        public PPR_PC1_PROBLEM_ORDER_ORDER_DETAIL_Structure(string[] segments)
           : this(segments, '|', new char[] { '^', '~', '\\', '&' })
        { }

        public PPR_PC1_PROBLEM_ORDER_ORDER_DETAIL_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
        #endregion

        #region "Static Members"
        /// <summary>
        /// The parts are read strictly in the order OBR, NTE, VAR, observations, and a line out of
        /// that order ends parsing, so an NTE after a VAR is left unread. The array needs at least
        /// one line, and each line read needs three or more characters.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
            int segmentNumber = 0;
            string segmentName = segments[segmentNumber].Substring(0, 3);

            List<NTE_Segment> notesCommentsOrderDetailComments = new List<NTE_Segment>();
            List<VAR_Segment> varianceOrder = new List<VAR_Segment>();
            List<PPR_PC1_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure> PPR_POR = new List<PPR_PC1_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure>();

            if (segmentName == "OBR") {
                orderDetailSegment = new OBR_Segment(segments[segmentNumber++], fieldSeperator, encodingChars);
                segmentName = (segmentNumber < segments.Length) ? segments[segmentNumber].Substring(0, 3) : "";
            }

            while (segmentName == "NTE") {
                notesCommentsOrderDetailComments.Add(new NTE_Segment(segments[segmentNumber++], fieldSeperator, encodingChars)); 
                segmentName = (segmentNumber < segments.Length) ? segments[segmentNumber].Substring(0, 3) : "";
            }

            while (segmentName == "VAR") {
                varianceOrder.Add(new VAR_Segment(segments[segmentNumber++], fieldSeperator, encodingChars)); 
                segmentName = (segmentNumber < segments.Length) ? segments[segmentNumber].Substring(0, 3) : "";
            }

            // Checking Contains first means no observation group, not even an empty one, is
            // created when no observation lines follow.
            if (PPR_PC1_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure.Contains(segmentName)) {
                List<string> tmpPPR_POR = new List<string>();
                while (PPR_PC1_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure.Contains(segmentName)) {
                    // A start name flushes the lines gathered so far as one group, except on the
                    // very first line, when the buffer is still empty. With S a start name and C
                    // another accepted name, the sequence S, C, S gives the groups [S, C] and [S].
                    if (PPR_PC1_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure.StartOfStructure(segmentName) && tmpPPR_POR.Count > 0) {
                        PPR_POR.Add(new PPR_PC1_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure(tmpPPR_POR.ToArray(), fieldSeperator, encodingChars));
                        tmpPPR_POR = new List<string>();
                    }
                    tmpPPR_POR.Add(segments[segmentNumber++]);
                    if (segmentNumber < segments.Length){
                        segmentName = segments[segmentNumber].Substring(0, 3);
                    } else{
                        segmentName = "";
                        // Leaves the loop at the end of input; the buffered lines still become the
                        // last group just below.
                        break;
                    }
                }
                // Builds the final group from the buffer, which holds at least one line because
                // the loop body ran at least once.
                PPR_POR.Add(new PPR_PC1_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure(tmpPPR_POR.ToArray(), fieldSeperator, encodingChars));
}

            // Assigned as arrays built from lists, so these are empty rather than null when a part
            // is absent.
            this.notesCommentsOrderDetailComments = notesCommentsOrderDetailComments.ToArray();
            this.varianceOrder = varianceOrder.ToArray();
            this.orderObservation = PPR_POR.ToArray();
        }
        public static bool Contains(string str) {
            switch (str) {
                case ("OBR"): return true;
                case ("NTE"): return true;
                case ("VAR"): return true;
                default: return 
            PPR_PC1_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure.Contains(str);;
            }
        }

        /// <summary>
        /// Only OBR starts a new detail group, so a parent can split repeated details on it.
        /// </summary>
        public static bool StartOfStructure(string str) {
            switch (str) {
                case ("OBR"): return true;
                default: return false;
            }
        }

        #endregion

        protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
            StringBuilder result = new StringBuilder();
            StringBuilder o = new StringBuilder();
            char segmentDelimiter = '\r';
            if (orderDetailSegment != null) {
                result.Append(segmentDelimiter + orderDetailSegment.ToString(fieldSeperator, encodingChars));
            }

            if (this.notesCommentsOrderDetailComments != null && this.notesCommentsOrderDetailComments.Count() > 0) {
                foreach(NTE_Segment item in this.notesCommentsOrderDetailComments) {
                     o.Append(segmentDelimiter);
                     o.Append(item.ToString(fieldSeperator, encodingChars));
                }
                result.Append(o);
                // Reset after each block so the next block does not append earlier lines a second
                // time.
                o = new StringBuilder();
            }

            if (this.varianceOrder != null && this.varianceOrder.Count() > 0) {
                foreach(VAR_Segment item in this.varianceOrder) {
                     o.Append(segmentDelimiter);
                     o.Append(item.ToString(fieldSeperator, encodingChars));
                }
                result.Append(o);
                o = new StringBuilder();
            }

            if (this.orderObservation != null && this.orderObservation.Count() > 0) {
                foreach (PPR_PC1_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure item in this.orderObservation) {
                     // Observation text is appended as the nested structure returns it, with no
                     // carriage return inserted here.
                     o.Append(item.ToString(fieldSeperator, encodingChars));
                }
                result.Append(o);
                o = new StringBuilder();
            }

            return result.ToString();
        }

    }
}
