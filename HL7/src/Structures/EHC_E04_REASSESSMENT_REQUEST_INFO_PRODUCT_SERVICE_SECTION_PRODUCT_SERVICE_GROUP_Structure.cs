/*
 * Holds a product/service group made of an optional PSG segment followed by any number of PSL
 * line-item segments. The constructors pass raw segment lines, with either the standard HL7
 * delimiters or caller-supplied ones, to StructureParser from the Structure base class. The Parser
 * override consumes lines from the front with a single index. The static Contains and
 * StartOfStructure methods report that PSG and PSL belong to this group and that PSG starts a new
 * repeat, which is what an enclosing parser uses to cut its segment list. StructureToString writes
 * PSG first and then the line items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Fields;
using HL7.Fields.Fields;
using HL7.Segments;
using HL7.Parser;

namespace HL7.Structures
{
    public class EHC_E04_REASSESSMENT_REQUEST_INFO_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure : Structure
    {
        //Private Variables
        private global::HL7.Segments.PSG_Segment _productServiceGroup;
        private global::HL7.Segments.PSL_Segment[] _productServiceLineItem;

        //Public Properties
        /// <summary>EHC_E04_REASSESSMENT_REQUEST_INFO____PRODUCT_SERVICE_SECTION.PRODUCT_SERVICE_GROUP Property<para/>
        /// HL7 Definition: Product/Service Group Segment</summary>
        public global::HL7.Segments.PSG_Segment productServiceGroup
        {
            get { return this._productServiceGroup; }
            set { this._productServiceGroup = value; }
        }

        /// <summary>EHC_E04_REASSESSMENT_REQUEST_INFO____PRODUCT_SERVICE_SECTION.PRODUCT_SERVICE_LINE_ITEM Property<para/>
        /// HL7 Definition: Product/Service Line Item</summary>
        public global::HL7.Segments.PSL_Segment[] productServiceLineItem
        {
            get { return this._productServiceLineItem; }
            set { this._productServiceLineItem = value; }
        }

        //Constructors
        public EHC_E04_REASSESSMENT_REQUEST_INFO_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure() : base() { }
        public EHC_E04_REASSESSMENT_REQUEST_INFO_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }
        public EHC_E04_REASSESSMENT_REQUEST_INFO_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }

        //Methods
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // The name is the first three characters of the line, so a line shorter than that
            // throws.
            string segmentName = segments[i].Substring(0, 3);
            List<global::HL7.Segments.PSL_Segment> productServiceLineItemList = new List<global::HL7.Segments.PSL_Segment>();

            // The PSG slot is filled only if it is the very first line. A group that starts
            // directly with PSL leaves productServiceGroup null and the line items are still read.
            if (segmentName == "PSG") { this.productServiceGroup = new global::HL7.Segments.PSG_Segment(segments[i++], fieldSeperator, encodingChars); segmentName = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            // For example, lines PSG, PSL, PSL, PSG read one group segment and two line items. The
            // second PSG stops the loop and is not consumed here, because splitting repeats is
            // left to the enclosing parser.
            while (segmentName == "PSL") { productServiceLineItemList.Add(new global::HL7.Segments.PSL_Segment(segments[i++], fieldSeperator, encodingChars)); segmentName = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            // Always assigned by a parse, empty when no PSL line followed, so later code can test
            // Count instead of null.
            this.productServiceLineItem = productServiceLineItemList.ToArray();
        }

        public static bool Contains(string str)
        {
            if (str == "PSG") { return true; }
            else if (str == "PSL") { return true; }
            else { return false; }
        }

        public static bool StartOfStructure(string str)
        {
            // Only PSG opens a new group, so line items following a PSG are kept with it by an
            // enclosing parser.
            if (str == "PSG") { return true; }
            else { return false; }
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder str = new StringBuilder();
            StringBuilder group = new StringBuilder();
            char terminator = '\r';

            // Each emitted segment is preceded by a carriage return, giving
            // \rPSG...\rPSL...\rPSL... for the example above.
            if (productServiceGroup != null) { str.Append(terminator + productServiceGroup.ToString(fieldSeperator, encodingChars)); }
            // Skipped both for a null array (default constructor) and for an empty one (parse
            // without PSL lines).
            if (productServiceLineItem != null && productServiceLineItem.Count() != 0)
            {
                foreach (var seg in productServiceLineItem) { group.Append(terminator); group.Append(seg.ToString(fieldSeperator, encodingChars)); }
                str.Append(group);
                group = new StringBuilder();
            }
            return str.ToString();
        }
    }
}
