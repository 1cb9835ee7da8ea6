/*
 * Parses an HL7 order group made of an optional ORC line followed by the lines of one order-detail
 * group, and writes it back as text. Parser takes ORC if it comes first. It then hands every
 * following line whose name the detail structure's Contains accepts to a single detail structure,
 * stopping at the first name it rejects. Contains accepts ORC plus whatever the detail group
 * accepts, so a parent sees every line this group can hold.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Model;
using HL7.Meta;
using HL7.Segments;

namespace HL7.Structures {
    public class PPP_PCB_PATHWAY_PROBLEM_ORDER_Structure : Structure {

        // Public Members
        private ORC_Segment _commonOrder;
        private PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_Structure _orderDetail;

        public ORC_Segment commonOrder {
            get { return _commonOrder; }
            set { _commonOrder = value; }
        }

        public PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_Structure orderDetail {
            get { return _orderDetail; }
            set { _orderDetail = value; }
        }
        // End Members

        #region "Constructors"
        public PPP_PCB_PATHWAY_PROBLEM_ORDER_Structure()
            : base() { }

        /// <summary>
        /// Falls back to the standard HL7 delimiters: '|' for fields and '^', '~', '\\', '&amp;'
        /// for components, repetitions, escapes and subcomponents.
        /// </summary>
        public PPP_PCB_PATHWAY_PROBLEM_ORDER_Structure(string[] segments)
           : this(segments, '|', new char[] { '^', '~', '\\', '&' })
        { }

        public PPP_PCB_PATHWAY_PROBLEM_ORDER_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
        #endregion

        #region "Static Members"
        /// <summary>
        /// Needs at least one line, and every line read must have three or more characters for
        /// Substring(0, 3).
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
            int segmentNumber = 0;
            string segmentName = segments[segmentNumber].Substring(0, 3);

            if (segmentName == "ORC") {
                commonOrder = new ORC_Segment(segments[segmentNumber++], fieldSeperator, encodingChars);
                segmentName = (segmentNumber < segments.Length) ? segments[segmentNumber].Substring(0, 3) : "";
            }

            // Detail lines are not split by StartOfStructure, so all consecutive detail lines go
            // into one orderDetail. Lines after the first rejected name are left unread.
            if (PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_Structure.Contains(segmentName)) {
                List<string> tmpOrderDetail = new List<string>();
                while (PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_Structure.Contains(segmentName)) {
                    tmpOrderDetail.Add(segments[segmentNumber++]);
                    if (segmentNumber < segments.Length){
                        segmentName = segments[segmentNumber].Substring(0, 3);
                    } else{
                        segmentName = "";
                        // At the end of input the loop exits here, so the index never passes the
                        // array's length.
                        break;
                    }
                }
                orderDetail = new PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_Structure(tmpOrderDetail.ToArray(), fieldSeperator, encodingChars);
}
        }
        public static bool Contains(string str) {
            switch (str) {
                case ("ORC"): return true;
                default: return 
            PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_Structure.Contains(str);;
            }
        }

        public static bool StartOfStructure(string str) {
            switch (str) {
                case ("ORC"): return true;
                default: return false;
            }
        }

        #endregion

        protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
            StringBuilder result = new StringBuilder();
            StringBuilder o = new StringBuilder();
            char segmentDelimiter = '\r';
            if (commonOrder != null) {
                result.Append(segmentDelimiter + commonOrder.ToString(fieldSeperator, encodingChars));
            }

            // The detail text is appended as returned, with no carriage return added here, unlike
            // the ORC line above.
            if (this.orderDetail != null) {
                result.Append(orderDetail.ToString(fieldSeperator, encodingChars));
            }

            return result.ToString();
        }

    }
}
