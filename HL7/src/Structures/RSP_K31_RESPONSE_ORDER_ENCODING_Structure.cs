/*
 * Parses and rebuilds the encoded-order group of a response: an optional RXE segment, any number
 * of NTE notes, zero or more nested timing structures, then runs of RXR and RXC segments. Parser
 * consumes the segment strings in exactly that order with one cursor, so a segment out of this
 * order ends parsing and everything after it is ignored. Repeating parts are collected in lists
 * and stored as arrays, which StructureToString walks in the same order to rebuild the text. The
 * static Contains and StartOfStructure tell an enclosing parser whether a segment name belongs to
 * this group and whether it opens a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HL7.Segments;

namespace HL7.Structures
{
    public class RSP_K31_RESPONSE_ORDER_ENCODING_Structure : Structure
    {
        private RXE_Segment _pharmacyTreatmentEncodedOrder;
        private NTE_Segment[] _notesAndCommentsForRxe;
        private RXR_Segment[] _pharmacyTreatmentRoute;
        private RXC_Segment[] _pharmacyTreatmentComponent;
        private RSP_K31_RESPONSE_ORDER_ENCODING_TIMING_ENCODED_Structure[] _timingEncoded;

        public RXE_Segment pharmacyTreatmentEncodedOrder
        {
            get { return _pharmacyTreatmentEncodedOrder; }
            set { _pharmacyTreatmentEncodedOrder = value; }
        }

        public NTE_Segment[] notesAndCommentsForRxe
        {
            get { return _notesAndCommentsForRxe; }
            set { _notesAndCommentsForRxe = value; }
        }

        public RXR_Segment[] pharmacyTreatmentRoute
        {
            get { return _pharmacyTreatmentRoute; }
            set { _pharmacyTreatmentRoute = value; }
        }

        public RXC_Segment[] pharmacyTreatmentComponent
        {
            get { return _pharmacyTreatmentComponent; }
            set { _pharmacyTreatmentComponent = value; }
        }

        public RSP_K31_RESPONSE_ORDER_ENCODING_TIMING_ENCODED_Structure[] timingEncoded
        {
            get { return _timingEncoded; }
            set { _timingEncoded = value; }
        }

        public RSP_K31_RESPONSE_ORDER_ENCODING_Structure() {}

        public RSP_K31_RESPONSE_ORDER_ENCODING_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
        }

        public RSP_K31_RESPONSE_ORDER_ENCODING_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Precondition: segments is non-empty and each entry has at least three characters, since
        /// the name is taken with Substring(0, 3). The locals below shadow the array properties and
        /// are copied into them at the end.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int segPosition = 0;
            string currentSegment = segments[segPosition].Substring(0, 3);
            List<NTE_Segment> notesAndCommentsForRxe = new List<NTE_Segment>();
            List<RXR_Segment> pharmacyTreatmentRoute = new List<RXR_Segment>();
            List<RXC_Segment> pharmacyTreatmentComponent = new List<RXC_Segment>();
            List<RSP_K31_RESPONSE_ORDER_ENCODING_TIMING_ENCODED_Structure> timingEncoded = new List<RSP_K31_RESPONSE_ORDER_ENCODING_TIMING_ENCODED_Structure>();
            if (currentSegment == "RXE")
            {
                pharmacyTreatmentEncodedOrder = new RXE_Segment(segments[segPosition++], fieldSeperator, encodingChars);
                currentSegment = (segPosition < segments.Length) ? segments[segPosition].Substring(0, 3) : "";
            }

            // NTE lines are read only directly after the RXE position. An NTE that comes after an
            // RXR, for example, is left unread.
            while (currentSegment == "NTE")
            {
                notesAndCommentsForRxe.Add(new NTE_Segment(segments[segPosition++], fieldSeperator, encodingChars));
                currentSegment = (segPosition < segments.Length) ? segments[segPosition].Substring(0, 3) : "";
            }

            if (RSP_K31_RESPONSE_ORDER_ENCODING_TIMING_ENCODED_Structure.Contains(currentSegment))
            {
                List<string> rep = new List<string>();
                // Segments that the timing structure accepts are split into separate instances: a
                // segment that passes its StartOfStructure closes the current group if that group
                // is non-empty. For a run S, A, S where only S starts a group, this gives [S, A]
                // and [S]. The rep.Count check stops the first start segment from flushing an
                // empty group.
                while (RSP_K31_RESPONSE_ORDER_ENCODING_TIMING_ENCODED_Structure.Contains(currentSegment))
                {
                    if (RSP_K31_RESPONSE_ORDER_ENCODING_TIMING_ENCODED_Structure.StartOfStructure(currentSegment) && rep.Count > 0)
                    {
                        timingEncoded.Add(new RSP_K31_RESPONSE_ORDER_ENCODING_TIMING_ENCODED_Structure(rep.ToArray(), fieldSeperator, encodingChars));
                        rep = new List<string>();
                    }
                    rep.Add(segments[segPosition++]);
                    if (segPosition < segments.Length)
                    {
                        currentSegment = segments[segPosition].Substring(0, 3);
                    }
                    else
                    {
                        // At the end of input the loop breaks before it re-tests the name. The
                        // group still pending in rep is added right after the loop.
                        currentSegment = "";
                        break;
                    }
                }
                // Adds the last group, which the loop never flushes because no further start
                // segment follows it.
                timingEncoded.Add(new RSP_K31_RESPONSE_ORDER_ENCODING_TIMING_ENCODED_Structure(rep.ToArray(), fieldSeperator, encodingChars));
            }

            while (currentSegment == "RXR")
            {
                pharmacyTreatmentRoute.Add(new RXR_Segment(segments[segPosition++], fieldSeperator, encodingChars));
                currentSegment = (segPosition < segments.Length) ? segments[segPosition].Substring(0, 3) : "";
            }

            while (currentSegment == "RXC")
            {
                pharmacyTreatmentComponent.Add(new RXC_Segment(segments[segPosition++], fieldSeperator, encodingChars));
                currentSegment = (segPosition < segments.Length) ? segments[segPosition].Substring(0, 3) : "";
            }
            // The arrays are assigned even when empty, so after parsing these properties hold
            // empty arrays rather than null.
            this.notesAndCommentsForRxe = notesAndCommentsForRxe.ToArray();
            this.pharmacyTreatmentRoute = pharmacyTreatmentRoute.ToArray();
            this.pharmacyTreatmentComponent = pharmacyTreatmentComponent.ToArray();
            this.timingEncoded = timingEncoded.ToArray();

        }

        /// <summary>
        /// Also returns true for any name the timing structure accepts, so an enclosing parser
        /// keeps those segments in this group.
        /// </summary>
        public static bool Contains(string str)
        {
            switch (str)
            {
                case "RXE":
                case "NTE":
                case "RXR":
                case "RXC":
                    return true;
            }
            if (RSP_K31_RESPONSE_ORDER_ENCODING_TIMING_ENCODED_Structure.Contains(str))
            {
                return true;
            }
            return false;
        }

        public static bool StartOfStructure(string str)
        {
            // Structure only contains one possible StartOfStructure, so we can check against that
            switch (str)
            {
                case "RXE":
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Output order matches parse order, so text produced here parses back into the same
        /// fields. Single and repeated segments each get a leading carriage return, and timing
        /// structures are appended exactly as their own ToString returns them.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            System.Text.StringBuilder repeatingBuilder = new System.Text.StringBuilder();
            char cr = (char) HL7Constants.ASCII_CR;

            if (pharmacyTreatmentEncodedOrder != null)
            {
                builder.Append(cr + pharmacyTreatmentEncodedOrder.ToString(fieldSeperator, encodingChars));
            }

            // Both checks are needed: a default-constructed instance leaves the arrays null, while
            // a parsed one holds empty arrays.
            if (notesAndCommentsForRxe != null && notesAndCommentsForRxe.Count() != 0)
            {
                foreach (var seg in notesAndCommentsForRxe)
                {
                    repeatingBuilder.Append(cr);
                    repeatingBuilder.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(repeatingBuilder);
                // A fresh builder is made after each repeating block so that the next block does
                // not append this block's text again.
                repeatingBuilder = new System.Text.StringBuilder();
            }

            if (timingEncoded != null && timingEncoded.Count() != 0)
            {
                foreach (var seg in timingEncoded)
                {
                    repeatingBuilder.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(repeatingBuilder);
                repeatingBuilder = new System.Text.StringBuilder();
            }

            if (pharmacyTreatmentRoute != null && pharmacyTreatmentRoute.Count() != 0)
            {
                foreach (var seg in pharmacyTreatmentRoute)
                {
                    repeatingBuilder.Append(cr);
                    repeatingBuilder.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(repeatingBuilder);
                repeatingBuilder = new System.Text.StringBuilder();
            }

            if (pharmacyTreatmentComponent != null && pharmacyTreatmentComponent.Count() != 0)
            {
                foreach (var seg in pharmacyTreatmentComponent)
                {
                    repeatingBuilder.Append(cr);
                    repeatingBuilder.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(repeatingBuilder);
                repeatingBuilder = new System.Text.StringBuilder();
            }

            return builder.ToString();
        }


    }
}
