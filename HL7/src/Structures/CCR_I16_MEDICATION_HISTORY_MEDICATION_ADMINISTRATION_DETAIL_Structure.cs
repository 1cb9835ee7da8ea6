/*
 * Groups a run of medication administration segments: one or more RXA, then an optional RXR, then
 * any number of OBX, in that order. Parser walks the segment strings with one index and reads each
 * three-character ID to decide which typed segment to build. It stops at the first ID that fits no
 * remaining slot. Contains and StartOfStructure report, for a given ID, whether it belongs to this
 * group and whether it opens one. StructureToString writes the segments back in the parse order.
 */
using System.Collections.Generic;
using HL7.Segments;
using System.Linq;

namespace HL7.Structures {

    public class CCR_I16_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure : Structure {

        // fields
        private RXA_Segment[] pharmacyTreatmentAdministrationField;
        private RXR_Segment pharmacyTreatmentRouteField;
        private OBX_Segment[] observationResultField;

        // properties
        public RXA_Segment[] pharmacyTreatmentAdministration {
            get { return pharmacyTreatmentAdministrationField; }
            set { pharmacyTreatmentAdministrationField = value; }
        }
        public RXR_Segment pharmacyTreatmentRoute {
            get { return pharmacyTreatmentRouteField; }
            set { pharmacyTreatmentRouteField = value; }
        }
        public OBX_Segment[] observationResult {
            get { return observationResultField; }
            set { observationResultField = value; }
        }

        // constructors
        public CCR_I16_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure () { }
        public CCR_I16_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure (string[] segments) {
            StructureParser (segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        public CCR_I16_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure (string[] segments, char fieldSeperator, char[] encodingChars) {
            StructureParser (segments, fieldSeperator, encodingChars);
        }

        // methods
        protected override void Parser (string[] segments, char fieldSeperator, char[] encodingChars) {
            // segments[0] must exist and be at least three characters long, or the indexing or
            // Substring throws. The empty string is the end-of-input ID, and it ends every loop
            // below.
            int index = 0;
            string ID = segments[0].Substring (0, 3);
            List<RXA_Segment> pharmacyTreatmentAdministrationList = new List<RXA_Segment> ();
            List<OBX_Segment> observationResultList = new List<OBX_Segment> ();
            // The loop stops on the first non-RXA ID. IDs ['RXA','RXA','OBX'] give two
            // administrations, a null route and one observation. Segments that match no slot are
            // left unparsed.
            while (ID == "RXA") {
                pharmacyTreatmentAdministrationList.Add (new RXA_Segment (segments[index++], fieldSeperator, encodingChars));

                ID = index < segments.Length ? segments[index].Substring (0, 3) : "";
            }
            if (ID == "RXR") {
                pharmacyTreatmentRoute = new RXR_Segment (segments[index++], fieldSeperator, encodingChars);

                ID = index < segments.Length ? segments[index].Substring (0, 3) : "";
            }
            while (ID == "OBX") {
                observationResultList.Add (new OBX_Segment (segments[index++], fieldSeperator, encodingChars));

                ID = index < segments.Length ? segments[index].Substring (0, 3) : "";
            }
            // The arrays are always built from the lists, so after parsing they are empty rather
            // than null when no such segment was present.
            pharmacyTreatmentAdministration = pharmacyTreatmentAdministrationList.ToArray ();
            observationResult = observationResultList.ToArray ();
        }

        public static bool Contains (string str) {
            switch (str) {
                case "RXA":
                    return true;
                case "RXR":
                    return true;
                case "OBX":
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Only RXA opens this group, although Contains also counts RXR and OBX as members.
        /// </summary>
        public static bool StartOfStructure (string str) {
            switch (str) {
                case "RXA":
                    return true;
                default:
                    return false;
            }
        }

        protected override string StructureToString (char fieldSeperator, char[] encodingChars) {
            System.Text.StringBuilder output = new System.Text.StringBuilder ();
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder ();
            char cr = (char) HL7Constants.ASCII_CR;
            // Every segment is prefixed with a carriage return, so non-empty output starts with CR
            // and has none at the end. The null checks cover objects filled through the setters
            // rather than through Parser.
            if (pharmacyTreatmentAdministration != null && pharmacyTreatmentAdministration.Count () > 0) {
                foreach (RXA_Segment segment in pharmacyTreatmentAdministration) {
                    strBuilder.Append (cr);
                    strBuilder.Append (segment.ToString (fieldSeperator, encodingChars));
                }
                output.Append (strBuilder);
                strBuilder = new System.Text.StringBuilder ();
            }
            if (pharmacyTreatmentRoute != null) {
                output.Append (cr + pharmacyTreatmentRoute.ToString (fieldSeperator, encodingChars));
            }
            if (observationResult != null && observationResult.Count () > 0) {
                foreach (OBX_Segment segment in observationResult) {
                    strBuilder.Append (cr);
                    strBuilder.Append (segment.ToString (fieldSeperator, encodingChars));
                }
                output.Append (strBuilder);
                strBuilder = new System.Text.StringBuilder ();
            }
            return output.ToString ();
        }

    }
}
