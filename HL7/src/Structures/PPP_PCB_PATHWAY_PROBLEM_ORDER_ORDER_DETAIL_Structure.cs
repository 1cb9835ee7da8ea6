using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;
namespace HL7.Structures
{
    /// <summary>
    /// Represents Structure PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL.
    /// Corresponds to the hl7 PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL structure (this structure has 4 children).
    /// </summary>
    public class PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_Structure : Structure
    {
        private global::HL7.Segments.OBR_Segment orderDetailSegmentField;
        private global::HL7.Segments.NTE_Segment[] notesCommentsOrderDetailCommentsField;
        private global::HL7.Segments.VAR_Segment[] varianceOrderField;
        private PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure[] orderObservationField;
        /// <summary>
        /// Gets and sets the orderDetailSegment (OBR-Order Detail Segment) of type global::HL7.Segments.OBR_Segment (Required).
        /// This is a leaf child and contains segments.
        /// Corresponds to the OBR hl7 segment.
        /// </summary>
        public global::HL7.Segments.OBR_Segment orderDetailSegment
        {
            get
            {
                return orderDetailSegmentField;
            }

            set
            {
                orderDetailSegmentField=value;
            }
        }
        /// <summary>
        /// Gets and sets the notesCommentsOrderDetailComments (NTE-Notes and Comments) of type global::HL7.Segments.NTE_Segment[] (Optional).
        /// This is a leaf child and contains segments.
        /// Corresponds to the NTE hl7 segment.
        /// </summary>
        public global::HL7.Segments.NTE_Segment[] notesCommentsOrderDetailComments
        {
            get
            {
                return notesCommentsOrderDetailCommentsField;
            }

            set
            {
                notesCommentsOrderDetailCommentsField=value;
            }
        }
        /// <summary>
        /// Gets and sets the varianceOrder (VAR-Variance) of type global::HL7.Segments.VAR_Segment[] (Optional).
        /// This is a leaf child and contains segments.
        /// Corresponds to the VAR hl7 segment.
        /// </summary>
        public global::HL7.Segments.VAR_Segment[] varianceOrder
        {
            get
            {
                return varianceOrderField;
            }

            set
            {
                varianceOrderField=value;
            }
        }
        /// <summary>
        /// Gets and sets the orderObservation (ORDER_OBSERVATION) of type PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure[] (Optional).
        /// This is an encapsulated structure.
        /// </summary>
        public PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure[] orderObservation
        {
            get
            {
                return orderObservationField;
            }

            set
            {
                orderObservationField=value;
            }
        }
        /// <summary>
        /// Constructs a new PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL.
        /// </summary>
        public PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_Structure()
            : base()
        {
		
        }
        /// <summary>
        /// Constructs a new PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_Structure using the segments and the default encoding chars.
        /// </summary>
        /// <param name="segments">The parsed segments of this structure.</param>
        public PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_Structure(string[] segments)
            : base()
        {
		    StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        /// <summary>
        /// Constructs a new PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_Structure using the segments and the specified encoding chars.
        /// </summary>
        /// <param name="segments">The parsed segments of this structure.</param>
        /// <param name="fieldSeperator">The field seperator used to delimit the fields.</param>
        /// <param name="encodingChars">The encoding chars used to seperate components and sub components.</param>
        public PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base()
        {
		    StructureParser(segments, fieldSeperator, encodingChars);
        }
        /// <summary>
        /// Parses the hl7 segments and populates the corresponding Structures.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
		    int i = 0;
		    // Order is OBR, NTE, VAR, then ORDER_OBSERVATION groups; a code out of sequence ends
		    // reading. Assumes at least one segment of three or more characters.
		    string next = segments[i].Substring(0, 3);
		    List<global::HL7.Segments.NTE_Segment> _notesCommentsOrderDetailComments = new List<global::HL7.Segments.NTE_Segment>();
		    List<global::HL7.Segments.VAR_Segment> _varianceOrder = new List<global::HL7.Segments.VAR_Segment>();
		    List<PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure> _orderObservation = new List<PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure>();
		    List<string> remainder;
		    // A missing OBR leaves orderDetailSegment null without error.
		    if(next == "OBR") {
		        this.orderDetailSegment = new global::HL7.Segments.OBR_Segment(segments[i++], fieldSeperator, encodingChars);
		        next = i < segments.Length ? segments[i].Substring(0, 3) : "";
		    }
		    //NTE^Notes and Comments^HL70002 [0..*]
		    while(next == "NTE") {
		        _notesCommentsOrderDetailComments.Add(new global::HL7.Segments.NTE_Segment(segments[i++], fieldSeperator, encodingChars));
		        next = i < segments.Length ? segments[i].Substring(0, 3) : "";
		    }
		    //VAR^Variance^HL70002 [0..*]
		    while(next == "VAR") {
		        _varianceOrder.Add(new global::HL7.Segments.VAR_Segment(segments[i++], fieldSeperator, encodingChars));
		        next = i < segments.Length ? segments[i].Substring(0, 3) : "";
		    }
		    //Group: PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL.ORDER_OBSERVATION [0..*]
		    if(PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure.Contains(next)) {
		        remainder = new List<string>();
		        while(PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure.Contains(next)) {
		            // A start code splits off the gathered run, but only when the run is not
		            // empty, so the first observation is not flushed as an empty group.
		            if(PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure.StartOfStructure(next) && remainder.Count > 0) {
		                _orderObservation.Add(new PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure(remainder.ToArray(), fieldSeperator, encodingChars));
		                remainder = new List<string>();
		            }

		            // Raw segment text is kept, and the child group parses it again with the same
		            // separators.
		            remainder.Add(segments[i++]);
		            if(i < segments.Length)
		                next = segments[i].Substring(0, 3);
		            else {
		                next = "";
		                // Ends at the input's end; the final run is still flushed after the loop.
		                break;
		            }
		        }

		        // The last run always holds at least one segment, because the loop was entered on
		        // a matching code.
		        _orderObservation.Add(new PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure(remainder.ToArray(), fieldSeperator, encodingChars));
		    }

		    // All repeating parts are assigned only here, as arrays that are never null.
		    this.notesCommentsOrderDetailComments = _notesCommentsOrderDetailComments.ToArray();
		    this.varianceOrder = _varianceOrder.ToArray();
		    this.orderObservation = _orderObservation.ToArray();
        }
        /// <summary>
        /// Checks to see if the provided identifier is contained in this structure.
        /// </summary>
        /// <param name="str">The identifier of a segment or structure in this structure.</param>
        /// <returns>True if this structure contains the provided identifier.</returns>
        public static bool Contains(string str)
        {
            if (str == "OBR")
            {
                return true;
            }

            if (str == "NTE")
            {
                return true;
            }

            if (str == "VAR")
            {
                return true;
            }

            // Includes the codes of the nested observation group, so a parent treats the whole
            // order run as one block.
            if (PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure.Contains(str))
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Checks to see if the provided identifier starts this structure.
        /// </summary>
        /// <param name="str">The identifier of a segment or structure in this structure.</param>
        /// <returns>True if the provided identifier starts this structure.</returns>
        public static bool StartOfStructure(string str)
        {
            // Only OBR begins an order detail; a parent uses this code to split repeated orders.
            if (str == "OBR")
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Writes in parse order with a carriage return (13) before each segment. Observation
        /// groups add their own delimiters.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder rtn = new StringBuilder();
            StringBuilder tempstr = new StringBuilder();
            char segDelim = global::System.Convert.ToChar(HL7Constants.ASCII_CR);
            
            if(orderDetailSegment != null) {
                rtn.Append(segDelim + orderDetailSegment.ToString(fieldSeperator, encodingChars));
            }
            
            if(notesCommentsOrderDetailComments != null && notesCommentsOrderDetailComments.Count() > 0) {
                foreach (global::HL7.Segments.NTE_Segment s in notesCommentsOrderDetailComments)
                {
                    tempstr.Append(segDelim);
                    tempstr.Append(s.ToString(fieldSeperator, encodingChars));
                }
                rtn.Append(tempstr);
                tempstr = new StringBuilder();
            }
            
            if(varianceOrder != null && varianceOrder.Count() > 0) {
                foreach (global::HL7.Segments.VAR_Segment s in varianceOrder)
                {
                    tempstr.Append(segDelim);
                    tempstr.Append(s.ToString(fieldSeperator, encodingChars));
                }
                rtn.Append(tempstr);
                tempstr = new StringBuilder();
            }
            
            if(orderObservation != null && orderObservation.Count() > 0) {
                foreach (PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure s in orderObservation)
                {
                    tempstr.Append(s.ToString(fieldSeperator, encodingChars));
                }
                rtn.Append(tempstr);
                tempstr = new StringBuilder();
            }

            return rtn.ToString();
        }

    }
}
