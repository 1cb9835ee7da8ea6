/*
 * Parses a patient observation group, an optional OBX segment followed by any number of PRT
 * segments, and writes it back out. Parser consumes the segments in that order with one cursor.
 * Contains and StartOfStructure tell an enclosing parser which segment names belong to this group
 * and which one opens a new instance. StructureToString writes the parts back in the same order.
 */
namespace HL7.Structures {
    using System;
    using System.Text;
    using System.Collections.Generic;
    using System.Linq;
    using HL7.Segments;

    ///<summary>
    ///Structure: ORU_R30_PATIENT_OBSERVATION(HL7_Structure):
    ///  SegmentGroup: ORU_R30_PATIENT_OBSERVATION
    ///    defines_class_for_segment(observationForPatientId): OBX (ObservationsResult)
    ///    defines_class_for_atleast_0_or_more(participationForObservation): PRT (ParticipationInformation)
    ///  SegmentGroupEnd
    ///;Structure
    ///</summary>
    public class ORU_R30_PATIENT_OBSERVATION_Structure: Structure {

        /// <summary>
        /// StructureSegmentProperty for observationForPatientId
        /// </summary>
        public OBX_Segment observationForPatientId { get; set; }

        /// <summary>
        /// StructureListSegmentProperty for participationForObservation
        /// </summary>
        public PRT_Segment[] participationForObservation { get; set; }

        /// <summary>
        /// Empty Constructor
        /// </summary>
        public ORU_R30_PATIENT_OBSERVATION_Structure(): base() {}

        /// <summary>
        /// Constructor With Params Which Parses Segment Array
        /// </summary>
        public ORU_R30_PATIENT_OBSERVATION_Structure(string[] segments): base() {
            // Parses with the standard HL7 delimiters: the field separator '|', then the
            // component, repetition, escape and subcomponent characters.
            this.StructureParser(segments,'|',new char[] {'^','~','\\','&'});
        }

        /// <summary>
        /// Constructor With Params which parses Segment Array with custom field and encoding characters.
        /// </summary>
        public ORU_R30_PATIENT_OBSERVATION_Structure(string[] segments,char fieldSeperator,char[] encodingChars): base() {
            // Parses with delimiters chosen by the caller, which are passed on to each segment
            // constructor.
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Structure Parser
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
            // The array must hold at least one segment of at least three characters, or the
            // indexing or Substring call throws.
            int currentPosition = 0;
            string segmentName = segments[currentPosition].Substring(0,3);
            
            List<PRT_Segment> participationForObservationList = new List<PRT_Segment>();

            // OBX is taken only if it is the first segment. Otherwise the property stays null, and
            // parsing goes on with the same segment.
            if (segmentName == "OBX") 
            {
                observationForPatientId = new OBX_Segment(segments[currentPosition], fieldSeperator, encodingChars);
                currentPosition++;
                segmentName = (currentPosition < segments.Length) ? segments[currentPosition].Substring(0,3) : "";
            }

            // Consumes consecutive PRT segments. When the end of the array is reached, the name
            // becomes "" and the loop stops.
            while (segmentName == "PRT") 
            {
                participationForObservationList.Add(new PRT_Segment(segments[currentPosition], fieldSeperator, encodingChars));
                currentPosition++;
                segmentName = (currentPosition < segments.Length) ? segments[currentPosition].Substring(0,3) : "";
            }

            // The array is set even when no PRT was found, so it is empty rather than null.
            // Segments after the PRT run are not read.
            this.participationForObservation = participationForObservationList.ToArray();
        }

        /// <summary>
        /// Returns true if any segment of structure found
        /// </summary>
        public static bool Contains(string str) {
            // Both OBX and PRT belong to this group, so an enclosing parser keeps adding segments
            // to it while either name appears.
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
            // Only OBX opens a new group, so each OBX after the first starts another instance, and
            // PRT segments attach to the OBX before them.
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
			
			// Segments are joined with a carriage return written in front of each one, so the
			// output starts with '\r' unless it is empty.
			char segmentSeperator = '\r';

            if (this.observationForPatientId != null) 
            {
                retVal.Append(segmentSeperator + observationForPatientId.ToString(fieldSeperator, encodingChars));
            }

            // Skips a null or empty array. Inside the loop the bare name refers to the current
            // element, because the loop variable hides the property.
            if (participationForObservation != null && participationForObservation.Count() != 0) {
                foreach(PRT_Segment participationForObservation in this.participationForObservation) {
                    structList.Append(segmentSeperator);
                    structList.Append(participationForObservation.ToString(fieldSeperator, encodingChars));
                }
			    retVal.Append(structList);
			    // The builder is reset after use, which keeps the pattern safe should another
			    // repeating block be added after this one.
			    structList = new StringBuilder();
            }
            return retVal.ToString();
        }
    }
}
