/*
 * Handles a visit observation group: an optional OBX segment followed by zero or more PRT
 * segments, read from a segment array and written back out. Parser moves one cursor forward
 * through the array, storing the OBX and collecting the PRT run into an array. The static Contains
 * and StartOfStructure answer, for an enclosing parser, whether a segment name belongs here and
 * whether it opens a new group, which happens only for OBX. StructureToString emits the OBX and
 * then the PRT segments, each preceded by a carriage return.
 */
namespace HL7.Structures {
    using System;
    using System.Text;
    using System.Collections.Generic;
    using System.Linq;
    using HL7.Segments;

    ///<summary>
    ///Structure: OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_PATIENT_VISIT_OBSERVATION(HL7_Structure):
    ///  SegmentGroup: OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_PATIENT_VISIT_OBSERVATION
    ///    defines_class_for_segment(observationResultSegmentForVisit): OBX (ObservationsResult)
    ///    defines_class_for_atleast_0_or_more(participationForPatientVisitObservation): PRT (ParticipationInformation)
    ///  SegmentGroupEnd
    ///;Structure
    ///</summary>
    public class OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_PATIENT_VISIT_OBSERVATION_Structure: Structure {

        /// <summary>
        /// StructureSegmentProperty for observationResultSegmentForVisit
        /// </summary>
        public OBX_Segment observationResultSegmentForVisit { get; set; }

        /// <summary>
        /// StructureListSegmentProperty for participationForPatientVisitObservation
        /// </summary>
        public PRT_Segment[] participationForPatientVisitObservation { get; set; }

        /// <summary>
        /// Empty Constructor
        /// </summary>
        public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_PATIENT_VISIT_OBSERVATION_Structure(): base() {}

        /// <summary>
        /// Constructor With Params Which Parses Segment Array
        /// </summary>
        public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_PATIENT_VISIT_OBSERVATION_Structure(string[] segments): base() {
            // Uses the standard HL7 delimiters: the field separator '|' plus the component,
            // repetition, escape and subcomponent characters.
            this.StructureParser(segments,'|',new char[] {'^','~','\\','&'});
        }

        /// <summary>
        /// Constructor With Params which parses Segment Array with custom field and encoding characters.
        /// </summary>
        public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_PATIENT_VISIT_OBSERVATION_Structure(string[] segments,char fieldSeperator,char[] encodingChars): base() {
            // Uses the delimiters given by the caller, passing them unchanged to every segment
            // parsed.
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Structure Parser
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
            // Needs a non-empty array whose first entry has at least three characters, because the
            // name is taken by Substring(0,3).
            int currentPosition = 0;
            string segmentName = segments[currentPosition].Substring(0,3);
            
            List<PRT_Segment> participationForPatientVisitObservationList = new List<PRT_Segment>();

            // The OBX is optional. When the first segment has another name, the property stays
            // null and the cursor does not move.
            if (segmentName == "OBX") 
            {
                observationResultSegmentForVisit = new OBX_Segment(segments[currentPosition], fieldSeperator, encodingChars);
                currentPosition++;
                segmentName = (currentPosition < segments.Length) ? segments[currentPosition].Substring(0,3) : "";
            }

            // Collects PRT segments until a different name appears or the array ends, at which
            // point the name is set to "".
            while (segmentName == "PRT") 
            {
                participationForPatientVisitObservationList.Add(new PRT_Segment(segments[currentPosition], fieldSeperator, encodingChars));
                currentPosition++;
                segmentName = (currentPosition < segments.Length) ? segments[currentPosition].Substring(0,3) : "";
            }

            // Always assigns an array, so a group without PRT segments has an empty array.
            // Anything after the PRT run is left unread.
            this.participationForPatientVisitObservation = participationForPatientVisitObservationList.ToArray();
        }

        /// <summary>
        /// Returns true if any segment of structure found
        /// </summary>
        public static bool Contains(string str) {
            // Returns true for OBX or PRT, the only two names this group holds, and false for
            // anything else, including "".
            if (str == "OBX") {
                return true;
            } else if (str == "PRT") {
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// Returns true if start segment of structure found
        /// </summary>
        public static bool StartOfStructure(string str) {
            // A new group starts at each OBX. In a run OBX, PRT, OBX, for example, a splitting
            // parser that uses this test makes two groups: [OBX, PRT] and [OBX].
            if (str == "OBX") {
                return true;
            } else {
                return false;
            }
        }
        
        /// <summary>
        /// Structure Parser Structure >> String
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
            
			StringBuilder retVal = new StringBuilder();
			StringBuilder structList = new StringBuilder();
			
			// HL7 segments end in a carriage return. Here it is written before each segment
			// instead, so a group with both parts null or empty yields "".
			char segmentSeperator = '\r';

            if (this.observationResultSegmentForVisit != null) 
            {
                retVal.Append(segmentSeperator + observationResultSegmentForVisit.ToString(fieldSeperator, encodingChars));
            }

            // Empty and null arrays are both skipped. The foreach variable hides the property of
            // the same name, so this. is used to reach the array itself.
            if (participationForPatientVisitObservation != null && participationForPatientVisitObservation.Count() != 0) {
                foreach(PRT_Segment participationForPatientVisitObservation in this.participationForPatientVisitObservation) {
                    structList.Append(segmentSeperator);
                    structList.Append(participationForPatientVisitObservation.ToString(fieldSeperator, encodingChars));
                }
			    retVal.Append(structList);
			    // A fresh builder prevents reuse of already appended text if another block
			    // follows.
			    structList = new StringBuilder();
            }
            return retVal.ToString();
        }
    }
}
