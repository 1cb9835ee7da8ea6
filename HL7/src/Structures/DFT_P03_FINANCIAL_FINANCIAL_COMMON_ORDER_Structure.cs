/*
 * Holds one financial common order group: an optional ORC segment, zero or more
 * FINANCIAL_TIMING_QUANTITY groups, at most one FINANCIAL_ORDER group and zero or more
 * FINANCIAL_OBSERVATION groups. Parser walks the segment array once with a shared index and tries
 * these parts in that fixed order. Each nested part takes the run of following names its type
 * accepts, and the two repeating parts are split wherever their type reports a group start.
 * Contains and StartOfStructure combine ORC with the answers of the three nested types.
 * StructureToString emits the parts in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HL7.Segments;

namespace HL7.Structures
{
    /// <summary>
    /// DFT_P03_FINANCIAL.FINANCIAL_COMMON_ORDER Structure
    /// </summary>
    public class DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_Structure : Structure
    {
        /// <summary>
        /// Null when the first segment is not ORC; the nested parts can still be filled starting
        /// from the first segment.
        /// </summary>
        private ORC_Segment _commonOrderSpecificToAboveFt1;
        private DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_TIMING_QUANTITY_Structure[] _financialTimingQuantity;
        /// <summary>
        /// A single group rather than an array. It is assigned only when an accepted name appears
        /// at its position, so StructureToString checks it on its own.
        /// </summary>
        private DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_ORDER_Structure _financialOrder;
        private DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_OBSERVATION_Structure[] _financialObservation;
        /// <summary>
        /// get / set value of ORC
        /// </summary>
        public ORC_Segment commonOrderSpecificToAboveFt1
        {
            get { return this._commonOrderSpecificToAboveFt1; }
            set { this._commonOrderSpecificToAboveFt1 = value; }
        }
        /// <summary>
        /// get / set value of FINANCIAL_TIMING_QUANTITY
        /// </summary>
        public DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_TIMING_QUANTITY_Structure[] financialTimingQuantity
        {
            get { return this._financialTimingQuantity; }
            set { this._financialTimingQuantity = value; }
        }
        /// <summary>
        /// get / set value of FINANCIAL_ORDER
        /// </summary>
        public DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_ORDER_Structure financialOrder
        {
            get { return this._financialOrder; }
            set { this._financialOrder = value; }
        }
        /// <summary>
        /// get / set value of FINANCIAL_OBSERVATION
        /// </summary>
        public DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_OBSERVATION_Structure[] financialObservation
        {
            get { return this._financialObservation; }
            set { this._financialObservation = value; }
        }
        /// <summary>
        /// constructor
        /// </summary>
        public DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_Structure() : base() { }
        /// <summary>
        /// constructor with message string
        /// </summary>
        public DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }
        public DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }
        /// <summary>
        /// Structure parser
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // segments[0] must exist, and each segment read must be at least three characters
            // long, or indexing or Substring throws.
            int i = 0;
            string segmentName = segments[i].Substring(0, 3);
            List<DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_TIMING_QUANTITY_Structure> tempfinancialTimingQuantity = new List<DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_TIMING_QUANTITY_Structure>();
            List<DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_OBSERVATION_Structure> tempfinancialObservation = new List<DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_OBSERVATION_Structure>();
            if (segmentName == "ORC")
            {
                this.commonOrderSpecificToAboveFt1 = new ORC_Segment(segments[i++], fieldSeperator, encodingChars);
                segmentName = (i < segments.Length ? segments[i].Substring(0, 3) : "");
            }
            // Parts are tried in a fixed order with one cursor. A name accepted by both an earlier
            // and a later part is consumed by the earlier one, and no part is revisited once a
            // later part has run.
            if (DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_TIMING_QUANTITY_Structure.Contains(segmentName))
            {
                List<string> tempSegments = new List<string>();
                while (DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_TIMING_QUANTITY_Structure.Contains(segmentName))
                {
                    // The buffer is flushed only when a new start arrives and the buffer is
                    // non-empty, so each group runs from one start name up to the segment before
                    // the next. For example, with names T t T where T starts a group, this gives
                    // two groups: T t and T.
                    if (DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_TIMING_QUANTITY_Structure.StartOfStructure(segmentName) && tempSegments.Count > 0)
                    {
                        tempfinancialTimingQuantity.Add(new DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_TIMING_QUANTITY_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars));
                        tempSegments = new List<string>();
                    }
                    tempSegments.Add(segments[i++]);
                    if (i < segments.Length)
                        segmentName = segments[i].Substring(0, 3);
                    else
                    {
                        // The empty name fails every following check, so no later part reads past
                        // the array.
                        segmentName = "";
                        break;
                    }
                }
                // Adds the last buffered group, which holds at least one segment because the if
                // above guaranteed a pass through the loop.
                tempfinancialTimingQuantity.Add(new DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_TIMING_QUANTITY_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars));
            }
            if (DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_ORDER_Structure.Contains(segmentName))
            {
                List<string> tempSegments = new List<string>();
                // Unlike the repeating parts, no split is made on StartOfStructure. The whole run
                // becomes one FINANCIAL_ORDER, even if it contains more than one start name.
                while (DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_ORDER_Structure.Contains(segmentName))
                {
                    tempSegments.Add(segments[i++]);
                    if (i < segments.Length)
                        segmentName = segments[i].Substring(0, 3);
                    else
                    {
                        segmentName = "";
                        break;
                    }
                }
                this.financialOrder = new DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_ORDER_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars);
            }
            // Tested on the name left after the order run, or after the timing run when no order
            // follows it.
            if (DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_OBSERVATION_Structure.Contains(segmentName))
            {
                List<string> tempSegments = new List<string>();
                while (DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_OBSERVATION_Structure.Contains(segmentName))
                {
                    if (DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_OBSERVATION_Structure.StartOfStructure(segmentName) && tempSegments.Count > 0)
                    {
                        tempfinancialObservation.Add(new DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_OBSERVATION_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars));
                        tempSegments = new List<string>();
                    }
                    tempSegments.Add(segments[i++]);
                    if (i < segments.Length)
                        segmentName = segments[i].Substring(0, 3);
                    else
                    {
                        segmentName = "";
                        break;
                    }
                }
                tempfinancialObservation.Add(new DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_OBSERVATION_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars));
            }
            // Both arrays are set even when empty, while financialOrder is assigned only inside
            // its own block.
            this.financialTimingQuantity = tempfinancialTimingQuantity.ToArray();
            this.financialObservation = tempfinancialObservation.ToArray();
        }
        /// <summary>
        /// A name counts as part of this group when it is ORC or is accepted by any of the three
        /// nested types.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "ORC")
                return true;
            else if (DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_TIMING_QUANTITY_Structure.Contains(str))
                return true;
            else if (DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_ORDER_Structure.Contains(str))
                return true;
            else if (DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_OBSERVATION_Structure.Contains(str))
                return true;
            else return false;
        }
        /// <summary>
        /// Besides ORC, the start of any nested part also counts. A parent splitting on this answer
        /// therefore opens a new common order at, for example, a FINANCIAL_OBSERVATION start that
        /// has no ORC before it.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "ORC")
                return true;
            else if (DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_TIMING_QUANTITY_Structure.StartOfStructure(str))
                return true;
            else if (DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_ORDER_Structure.StartOfStructure(str))
                return true;
            else if (DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_OBSERVATION_Structure.StartOfStructure(str))
                return true;
            else return false;
        }
        /// <summary>
        /// Output follows parse order. Only the ORC gets an added cr here, and the nested groups'
        /// text is appended as their ToString returns it.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            System.Text.StringBuilder str = new System.Text.StringBuilder();
            System.Text.StringBuilder tmpstr = new System.Text.StringBuilder();
            char cr = (char)HL7Constants.ASCII_CR;
            if (this.commonOrderSpecificToAboveFt1 != null)
                str.Append(cr + this.commonOrderSpecificToAboveFt1.ToString(fieldSeperator, encodingChars));
            if (this.financialTimingQuantity != null && this.financialTimingQuantity.Count() != 0)
            {
                foreach(DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_TIMING_QUANTITY_Structure i in this.financialTimingQuantity)
                    tmpstr.Append(i.ToString(fieldSeperator, encodingChars));
                str.Append(tmpstr);
                // tmpstr is reset so the observation section starts from an empty buffer.
                tmpstr = new System.Text.StringBuilder();
            }
            if (this.financialOrder != null)
                str.Append(this.financialOrder.ToString(fieldSeperator, encodingChars));
            if (this.financialObservation != null && this.financialObservation.Count() != 0)
            {
                foreach(DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_OBSERVATION_Structure i in this.financialObservation)
                    tmpstr.Append(i.ToString(fieldSeperator, encodingChars));
                str.Append(tmpstr);
                tmpstr = new System.Text.StringBuilder();
            }
            return str.ToString();
        }    }
}
