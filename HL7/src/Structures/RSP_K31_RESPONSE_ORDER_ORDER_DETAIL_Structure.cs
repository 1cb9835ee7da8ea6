using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
    /// <summary>
    /// Represents the HL7 RSP_K31_RESPONSE_ORDER_ORDER_DETAIL Structure. A structure containing an ORDER_ORDER_DETAIL for an RSP_K31_RESPONSE_GET_CONTENT group. See chapter(s): 4.5
    /// </summary>
    public class RSP_K31_RESPONSE_ORDER_ORDER_DETAIL_Structure : Structure{
    
        private RXO_Segment pharmacyTreatmentOrderField;
        private NTE_Segment[] notesAndCommentsForRxoField;
        private RXR_Segment[] pharmacyTreatmentRouteField;
        private RSP_K31_RESPONSE_ORDER_ORDER_DETAIL_COMPONENTS_Structure[] componentsField;
        
        /// <summary>
        /// Represents the HL7 RXO Segment.
        /// </summary>
        public RXO_Segment pharmacyTreatmentOrder {
            get {
                return this.pharmacyTreatmentOrderField;
            }
            set {
                this.pharmacyTreatmentOrderField = value;
            }
        }
        
        /// <summary>
        /// Represents the HL7 NTE Segment.
        /// </summary>
        public NTE_Segment[] notesAndCommentsForRxo {
            get {
                return this.notesAndCommentsForRxoField;
            }
            set {
                this.notesAndCommentsForRxoField = value;
            }
        }
        
        /// <summary>
        /// Represents the HL7 RXR Segment.
        /// </summary>
        public RXR_Segment[] pharmacyTreatmentRoute {
            get {
                return this.pharmacyTreatmentRouteField;
            }
            set {
                this.pharmacyTreatmentRouteField = value;
            }
        }
        
        /// <summary>
        /// Represents the structure RSP_K31_RESPONSE_ORDER_ORDER_DETAIL_COMPONENTS. A structure containing order detail component information for an RSP_K31_RESPONSE_GET_CONTENT group. See chapter(s): 4.5.4
        /// </summary>
        public RSP_K31_RESPONSE_ORDER_ORDER_DETAIL_COMPONENTS_Structure[] components {
            get {
                return this.componentsField;
            }
            set {
                this.componentsField = value;
            }
        }
        
        /// <summary>
        /// Empty constructor
        /// </summary>
        public RSP_K31_RESPONSE_ORDER_ORDER_DETAIL_Structure() : 
                base() {
        }
        
        /// <summary>
        /// Constructor that initializes the structure by raw HL7 segments
        /// </summary>
        /// <param name="segments">Raw HL7 segments</param>
        public RSP_K31_RESPONSE_ORDER_ORDER_DETAIL_Structure(string[] segments) {
            // With no separator or encoding chars given, this uses '|' as field separator and '^',
            // '~', '\\', '&' as encoding chars, in that order.
            this.StructureParser(segments, '|', new char[] {
                        '^', 
                        '~', 
                        '\\', 
                        '&'});
        }
        
        /// <summary>
        /// An optimized constructor that initializes the structure by raw HL7 segments, accepts the field seperator and encoding chars as serparameter
        /// </summary>
        /// <param name="segments">Raw HL7 segments</param>
        /// <param name="fieldSeperator">Field seperator in the source HL7 Message</param>
        /// <param name="encodingChars">Encoding Chars for the ComposMembers</param>
        public RSP_K31_RESPONSE_ORDER_ORDER_DETAIL_Structure(string[] segments, char fieldSeperator, char[] encodingChars) {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }
        
        /// <summary>
        /// Segments are consumed strictly in the order RXO, NTE, RXR, then component groups; a
        /// segment out of that order stops parsing, and it and everything after it are left unread
        /// without error.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
            int index = 0; // Current segment index in the segments list
            // Every segment string must be at least three characters long, and the array must not
            // be empty, or Substring or the index throws.
            string segment = segments[index].Substring(0, 3);
            
            // Define the necessary list variables
            List<NTE_Segment> notesAndCommentsForRxo = new List<NTE_Segment>();
            List<RXR_Segment> pharmacyTreatmentRoute = new List<RXR_Segment>();
            List<RSP_K31_RESPONSE_ORDER_ORDER_DETAIL_COMPONENTS_Structure> components = new List<RSP_K31_RESPONSE_ORDER_ORDER_DETAIL_COMPONENTS_Structure>();
            
            // Parse the RXO segment
            if ((segment == "RXO")) {
                // RXO is optional: if the first segment is something else, pharmacyTreatmentOrder
                // stays null and parsing carries on with the NTE check.
                this.pharmacyTreatmentOrder = new RXO_Segment(segments[index++], fieldSeperator, encodingChars);
                // An empty string marks the end of input, so none of the later checks can match
                // once all segments are used.
                segment = ((index < segments.Length) ? segments[index].Substring(0, 3) : "");
            }
            
            // Parse NTE segments
            while ((segment == "NTE")) {
                notesAndCommentsForRxo.Add(new NTE_Segment(segments[index++], fieldSeperator, encodingChars));
                segment = ((index < segments.Length) ? segments[index].Substring(0, 3) : "");
            }
            
            // Parse RXR segments
            while ((segment == "RXR")) {
                pharmacyTreatmentRoute.Add(new RXR_Segment(segments[index++], fieldSeperator, encodingChars));
                segment = ((index < segments.Length) ? segments[index].Substring(0, 3) : "");
            }
            
            // Parse Structures
            if (RSP_K31_RESPONSE_ORDER_ORDER_DETAIL_COMPONENTS_Structure.Contains(segment)) {
                List<string> tempSegments = new List<string>();
                while (RSP_K31_RESPONSE_ORDER_ORDER_DETAIL_COMPONENTS_Structure.Contains(segment)) {
                    // A segment that starts a component group closes the run collected so far, so
                    // repeated groups become separate entries; the Count check keeps the first
                    // start segment from producing an empty group.
                    if (RSP_K31_RESPONSE_ORDER_ORDER_DETAIL_COMPONENTS_Structure.StartOfStructure(segment) && (tempSegments.Count > 0)) {
                        components.Add(new RSP_K31_RESPONSE_ORDER_ORDER_DETAIL_COMPONENTS_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars));
                        tempSegments = new List<string>();
                    }
                    // Index and segment move forward together here, unlike the single-segment
                    // branches, because the loop exit and the end-of-input break both need the
                    // updated segment.
                    tempSegments.Add(segments[index++]);
                    if ((index < segments.Length)) {
                        segment = segments[index].Substring(0, 3);
                    }
                    else {
                        segment = "";
                        break;
                    }
                }
                // The last run is flushed after the loop, so there is always at least one
                // component when this branch is entered.
                components.Add(new RSP_K31_RESPONSE_ORDER_ORDER_DETAIL_COMPONENTS_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars));
            }
            
            // Put values in there arrays
            this.notesAndCommentsForRxo = notesAndCommentsForRxo.ToArray();
            this.pharmacyTreatmentRoute = pharmacyTreatmentRoute.ToArray();
            this.components = components.ToArray();
        }
        
        /// <summary>
        /// Checks if a given string is part of the Structure
        /// </summary>
        /// <param name="str">string to check</param>
        /// <returns>If the string is part of the Structure</returns>
        public static bool Contains(string str) {
            // A parent parser uses this to decide which segments belong to this group; it must
            // list every segment the nested components group accepts, or those segments would end
            // the group early.
            if ((str == "RXO")) {
                return true;
            }
            if ((str == "NTE")) {
                return true;
            }
            if ((str == "RXR")) {
                return true;
            }
            if (RSP_K31_RESPONSE_ORDER_ORDER_DETAIL_COMPONENTS_Structure.Contains(str)) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Check if the given string is segment x of the Structure
        /// </summary>
        /// <param name="str">string to check</param>
        /// <returns>If the string is segment x of the Structure</returns>
        public static bool StartOfStructure(string str) {
            // Only RXO starts a new order detail, so a parent splits repeated order details on
            // each RXO.
            if ((str == "RXO")) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Output follows the parse order so a parsed structure writes its segments back in the
        /// same sequence; each segment is preceded by a carriage return, so the result starts with
        /// one rather than ending with one.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
            StringBuilder builder = new StringBuilder();
            StringBuilder tmpBuilder = new StringBuilder(); // Temorary string builder
            char sep = ((char)(HL7Constants.ASCII_CR));
            
            if ((this.pharmacyTreatmentOrder != null)) {
                // The separator goes before the segment, which lets nested output be appended
                // without adding its own separator.
                builder.Append(sep + this.pharmacyTreatmentOrder.ToString(fieldSeperator, encodingChars));
            }
            
            if ((this.notesAndCommentsForRxo != null)
                        && (this.notesAndCommentsForRxo.Count() > 0)) {
                foreach (NTE_Segment item in this.notesAndCommentsForRxo) {
                    tmpBuilder.Append(sep);
                    tmpBuilder.Append(item.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            
            if ((this.pharmacyTreatmentRoute != null)
                        && (this.pharmacyTreatmentRoute.Count() > 0)) {
                foreach (RXR_Segment item in this.pharmacyTreatmentRoute) {
                    tmpBuilder.Append(sep);
                    tmpBuilder.Append(item.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            
            if ((this.components != null)
                        && (this.components.Count() > 0)) {
                foreach (RSP_K31_RESPONSE_ORDER_ORDER_DETAIL_COMPONENTS_Structure item in this.components) {
                    // No separator is added here because each component writes its own leading
                    // carriage returns.
                    tmpBuilder.Append(item.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            
            return builder.ToString();
        }
    }
}
