/*
 * Models a patient group of a BAR P02 message. The group is optional PID, PD1 and PV1 segments in
 * that order, followed by any number of DB1 segments. The constructors pass the raw segment
 * strings and delimiters to StructureParser, and the Parser override fills the properties in one
 * forward pass. StructureToString rebuilds the segment text in the same order, and the static
 * Contains and StartOfStructure classify segment IDs for this group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7;
using HL7.Segments;
namespace HL7.Structures {
    public class BAR_P02_PATIENT_Structure : Structure {
        public PID_Segment patientIdentification{ get; set; }
        public PD1_Segment additionalDemographics{ get; set; }
        public PV1_Segment patientVisit{ get; set; }
        public DB1_Segment[] disabilityInformation{ get; set; }
        public BAR_P02_PATIENT_Structure () : base () {			
        }
        public BAR_P02_PATIENT_Structure (string[] segments) {			
            StructureParser (segments, '|', new char[] {'^', '~', '\\', '&'});
        }
        public BAR_P02_PATIENT_Structure (string[] segments, char fieldSeperator, char[] encodingChars) {			
            StructureParser (segments, fieldSeperator, encodingChars);
        }
        protected override void Parser (string[] segments, char fieldSeperator, char[] encodingChars) {
            int index = 0;
            // The first segment is read unconditionally, so segments must hold at least one entry
            // of three or more characters.
            string segID = segments[index].Substring (0, 3);
            List<DB1_Segment> disabilityInformation = new List<DB1_Segment>();
            /* --- PID (patientIdentification) --- */
            
            if (segID == "PID") {
                patientIdentification = new PID_Segment (segments[index++], fieldSeperator, encodingChars);
                segID = index < segments.Length ? segments[index].Substring (0, 3) : "";
            }
            /* --- PD1 (additionalDemographics) --- */
            
            if (segID == "PD1") {
                additionalDemographics = new PD1_Segment (segments[index++], fieldSeperator, encodingChars);
                segID = index < segments.Length ? segments[index].Substring (0, 3) : "";
            }
            /* --- PV1 (patientVisit) --- */
            
            if (segID == "PV1") {
                patientVisit = new PV1_Segment (segments[index++], fieldSeperator, encodingChars);
                segID = index < segments.Length ? segments[index].Substring (0, 3) : "";
            }
            /* --- DB1 (disabilityInformation) --- */
            
            while (segID == "DB1") {
                disabilityInformation.Add (new DB1_Segment (segments[index++], fieldSeperator, encodingChars));
                segID = index < segments.Length ? segments[index].Substring (0, 3) : "";
            }
            // The array is created even when no DB1 was seen, so after parsing it is empty rather
            // than null.
            this.disabilityInformation = disabilityInformation.ToArray ();
        }
        public static bool Contains (string str) {
            switch (str) {
                case "PID":
                    return  true;
                case "PD1":
                    return  true;
                case "PV1":
                    return  true;
                case "DB1":
                    return  true;
                default:
                    return  false;
            }
        }

        /// <summary>
        /// PID alone starts the group. PD1, PV1 and DB1 belong to it but cannot open it.
        /// </summary>
        public static bool StartOfStructure (string str) {
            switch (str) {
                case "PID":
                    return  true;
                default:
                    return  false;
            }
        }
        /// <summary>
        /// Segments are appended in parse order, each prefixed with '\r'. Missing singular segments
        /// and an empty DB1 array add nothing.
        /// </summary>
        protected override string StructureToString (char fieldSeperator, char[] encodingChars) {
            StringBuilder message = new StringBuilder();
            StringBuilder structure = new StringBuilder();
            char SegmentSeperator = '\r';
            if (patientIdentification != null) {
                message.Append (SegmentSeperator + patientIdentification.ToString (fieldSeperator, encodingChars));
            }
            if (additionalDemographics != null) {
                message.Append (SegmentSeperator + additionalDemographics.ToString (fieldSeperator, encodingChars));
            }
            if (patientVisit != null) {
                message.Append (SegmentSeperator + patientVisit.ToString (fieldSeperator, encodingChars));
            }
            if (disabilityInformation != null && disabilityInformation.Count () != 0) {
                foreach (DB1_Segment oneOffdisabilityInformation in disabilityInformation) {
                    structure.Append (SegmentSeperator);
                    structure.Append (oneOffdisabilityInformation.ToString (fieldSeperator, encodingChars));
                }
                message.Append (structure);
                structure = new StringBuilder();
            }
            return message.ToString ();
        }
    }
}
