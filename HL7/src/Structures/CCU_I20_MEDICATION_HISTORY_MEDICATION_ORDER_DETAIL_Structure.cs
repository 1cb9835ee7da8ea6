/*
 * Models a medication order detail group of a CCU I20 medication history. The group is an optional
 * RXO followed by runs of RXR, RXC and OBX segments, each run zero or more long and in that fixed
 * order. Parser reads them in one forward pass, stopping at the first segment that breaks the
 * order. StructureToString writes them back in the same sequence, each with a leading '\r'.
 * Contains accepts all four IDs, while StartOfStructure accepts only RXO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7;
using HL7.Segments;
namespace HL7.Structures {
    public class CCU_I20_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure : Structure {
        public RXO_Segment pharmacyTreatmentOrder{ get; set; }
        public RXR_Segment[] pharmacyTreatmentRoute{ get; set; }
        public RXC_Segment[] pharmacyTreatmentComponentForRxo{ get; set; }
        public OBX_Segment[] observationResult{ get; set; }
        public CCU_I20_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure () : base () {			
        }
        public CCU_I20_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure (string[] segments) {			
            StructureParser (segments, '|', new char[] {'^', '~', '\\', '&'});
        }
        public CCU_I20_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure (string[] segments, char fieldSeperator, char[] encodingChars) {			
            StructureParser (segments, fieldSeperator, encodingChars);
        }
        protected override void Parser (string[] segments, char fieldSeperator, char[] encodingChars) {
            int index = 0;
            // At least one segment of three or more characters is required here, or indexing or
            // Substring throws.
            string segID = segments[index].Substring (0, 3);
            List<RXR_Segment> pharmacyTreatmentRoute = new List<RXR_Segment>();
            List<RXC_Segment> pharmacyTreatmentComponentForRxo = new List<RXC_Segment>();
            List<OBX_Segment> observationResult = new List<OBX_Segment>();
            /* --- RXO (pharmacyTreatmentOrder) --- */
            
            if (segID == "RXO") {
                pharmacyTreatmentOrder = new RXO_Segment (segments[index++], fieldSeperator, encodingChars);
                segID = index < segments.Length ? segments[index].Substring (0, 3) : "";
            }
            /* --- RXR (pharmacyTreatmentRoute) --- */
            
            while (segID == "RXR") {
                pharmacyTreatmentRoute.Add (new RXR_Segment (segments[index++], fieldSeperator, encodingChars));
                segID = index < segments.Length ? segments[index].Substring (0, 3) : "";
            }
            /* --- RXC (pharmacyTreatmentComponentForRxo) --- */
            
            while (segID == "RXC") {
                pharmacyTreatmentComponentForRxo.Add (new RXC_Segment (segments[index++], fieldSeperator, encodingChars));
                segID = index < segments.Length ? segments[index].Substring (0, 3) : "";
            }
            /* --- OBX (observationResult) --- */
            
            while (segID == "OBX") {
                observationResult.Add (new OBX_Segment (segments[index++], fieldSeperator, encodingChars));
                segID = index < segments.Length ? segments[index].Substring (0, 3) : "";
            }
            // All three arrays are built even when their lists are empty, so after parsing none of
            // them is null.
            this.pharmacyTreatmentRoute = pharmacyTreatmentRoute.ToArray ();
            this.pharmacyTreatmentComponentForRxo = pharmacyTreatmentComponentForRxo.ToArray ();
            this.observationResult = observationResult.ToArray ();
        }
        public static bool Contains (string str) {
            switch (str) {
                case "RXO":
                    return  true;
                case "RXR":
                    return  true;
                case "RXC":
                    return  true;
                case "OBX":
                    return  true;
                default:
                    return  false;
            }
        }

        /// <summary>
        /// RXO is the only ID that opens the group. RXR, RXC and OBX appear only after it.
        /// </summary>
        public static bool StartOfStructure (string str) {
            switch (str) {
                case "RXO":
                    return  true;
                default:
                    return  false;
            }
        }
        /// <summary>
        /// A group holding RXO, one RXR and two OBX becomes
        /// "\r&lt;RXO&gt;\r&lt;RXR&gt;\r&lt;OBX&gt;\r&lt;OBX&gt;". An empty group returns "".
        /// </summary>
        protected override string StructureToString (char fieldSeperator, char[] encodingChars) {
            StringBuilder message = new StringBuilder();
            StringBuilder structure = new StringBuilder();
            char SegmentSeperator = '\r';
            if (pharmacyTreatmentOrder != null) {
                message.Append (SegmentSeperator + pharmacyTreatmentOrder.ToString (fieldSeperator, encodingChars));
            }
            // Each repeating run is built in the structure buffer and appended as a whole, then
            // the buffer is replaced so the next run starts empty.
            if (pharmacyTreatmentRoute != null && pharmacyTreatmentRoute.Count () != 0) {
                foreach (RXR_Segment oneOffpharmacyTreatmentRoute in pharmacyTreatmentRoute) {
                    structure.Append (SegmentSeperator);
                    structure.Append (oneOffpharmacyTreatmentRoute.ToString (fieldSeperator, encodingChars));
                }
                message.Append (structure);
                structure = new StringBuilder();
            }
            if (pharmacyTreatmentComponentForRxo != null && pharmacyTreatmentComponentForRxo.Count () != 0) {
                foreach (RXC_Segment oneOffpharmacyTreatmentComponentForRxo in pharmacyTreatmentComponentForRxo) {
                    structure.Append (SegmentSeperator);
                    structure.Append (oneOffpharmacyTreatmentComponentForRxo.ToString (fieldSeperator, encodingChars));
                }
                message.Append (structure);
                structure = new StringBuilder();
            }
            if (observationResult != null && observationResult.Count () != 0) {
                foreach (OBX_Segment oneOffobservationResult in observationResult) {
                    structure.Append (SegmentSeperator);
                    structure.Append (oneOffobservationResult.ToString (fieldSeperator, encodingChars));
                }
                message.Append (structure);
                structure = new StringBuilder();
            }
            return message.ToString ();
        }
    }
}
