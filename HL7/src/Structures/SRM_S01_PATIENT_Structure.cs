using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    /// <summary>
    /// Holds one patient group of an SRM_S01 message: PID, PV1, an optional PV2, then any number of
    /// OBX and DG1 segments, always read and written in that order.
    /// </summary>
    public class SRM_S01_PATIENT_Structure : Structure
    {
        
        /// <summary>
        /// Accessor for patientIdentification:PID_Segment, required
        /// </summary>
        public global::HL7.Segments.PID_Segment patientIdentification { get; set; }

        /// <summary>
        /// Accessor for patientVisit:PV1_Segment, required
        /// </summary>
        public global::HL7.Segments.PV1_Segment patientVisit { get; set; }

        /// <summary>
        /// Accessor for patientVisitAdditionalInfo:PV2_Segment, optional
        /// </summary>
        public global::HL7.Segments.PV2_Segment patientVisitAdditionalInfo { get; set; }

        /// <summary>
        /// Accessor for observationResult:OBX_Segment, optional, repeating
        /// </summary>
        public global::HL7.Segments.OBX_Segment[] observationResult { get; set; }

        /// <summary>
        /// Accessor for diagnosis:DG1_Segment, optional, repeating
        /// </summary>
        public global::HL7.Segments.DG1_Segment[] diagnosis { get; set; }
        

        /// <summary>
        /// Default constructor
        /// </summary>
        public SRM_S01_PATIENT_Structure() {}

        /// <summary>
        /// Takes the segments in a message and parses them into this structure
        /// Default field seperator '|' and encoding characters '^~\&'
        /// </summary>
        /// <param name="segments"></param>
        public SRM_S01_PATIENT_Structure(string[] segments)
        {
            this.StructureParser(segments, '|', new char[4] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Takes the segments in a message and parses them into this structure
        /// </summary>
        /// <param name="segments"></param>
        /// <param name="fieldSeperator"></param>
        public SRM_S01_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Takes the segments in a message and parses them into this structure
        /// </summary>
        /// <param name="segments"></param>
        /// <param name="fieldSeperator"></param>
        /// <returns></returns>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // Only the first three characters, the segment id, pick the branch. A segment shorter
            // than three characters makes Substring throw, and an empty array fails on the index.
            string str = segments[i].Substring(0, 3);

            List<global::HL7.Segments.OBX_Segment> lstobservationResult = new List<global::HL7.Segments.OBX_Segment>();
            List<global::HL7.Segments.DG1_Segment> lstdiagnosis = new List<global::HL7.Segments.DG1_Segment>();

            // Each step consumes a segment only if its id matches, so a missing required PID or
            // PV1 leaves that property null instead of failing. Once the array runs out, str
            // becomes empty and no later test matches.
            if (str == "PID") { patientIdentification = new global::HL7.Segments.PID_Segment(segments[i++], fieldSeperator, encodingChars); str = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            
            if (str == "PV1") { patientVisit = new global::HL7.Segments.PV1_Segment(segments[i++], fieldSeperator, encodingChars); str = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            
            if (str == "PV2") { patientVisitAdditionalInfo = new global::HL7.Segments.PV2_Segment(segments[i++], fieldSeperator, encodingChars); str = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            
            // Segments out of order are not picked up. An OBX after a DG1 is never read, because
            // parsing only moves forward and stops at the first id it does not expect.
            while (str == "OBX") { lstobservationResult.Add(new global::HL7.Segments.OBX_Segment(segments[i++], fieldSeperator, encodingChars)); str = i < segments.Length ? segments[i].Substring(0, 3) : ""; }

            while (str == "DG1") { lstdiagnosis.Add(new global::HL7.Segments.DG1_Segment(segments[i++], fieldSeperator, encodingChars)); str = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            
            // The arrays are always assigned, even when empty, so a parsed instance never has null
            // lists.
            observationResult = lstobservationResult.ToArray();
            diagnosis = lstdiagnosis.ToArray();
        }

        /// <summary>
        /// Method for testing whether the message contains this structure
        /// Generated from parameter: patientIdentification:PID_Segment
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool Contains(string str)
        {
            if (str == "PID") return true;
            if (str == "PV1") return true;
            if (str == "PV2") return true;
            if (str == "OBX") return true;
            if (str == "DG1") return true;
            return false;
        }

        /// <summary>
        /// Method for testing whether this is the START of the message
        /// Generated from parameter: patientIdentification:PID_Segment
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool StartOfStructure(string str)
        {
            if (str == "PID") return true;
            return false;
        }

        /// <summary>
        /// Converts the structure back into an HL7 string
        /// </summary>
        /// <param name="fieldSeperator"></param>
        /// <param name="encodingChars"></param>
        /// <returns></returns>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder sbgroups = new StringBuilder();
            char segdelimitor = '\r';
            
            if (patientIdentification != null) {  sb.Append(segdelimitor + patientIdentification.ToString(fieldSeperator, encodingChars)); }
            if (patientVisit != null) {  sb.Append(segdelimitor + patientVisit.ToString(fieldSeperator, encodingChars)); }
            if (patientVisitAdditionalInfo != null) {  sb.Append(segdelimitor + patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars)); }

            // A null or empty list writes nothing, so the empty arrays from parsing and unset
            // properties give the same output.
            if (observationResult != null && observationResult.Count() != 0)
            {
                foreach (var seg in observationResult)
                {
                    sbgroups.Append(segdelimitor);
                    sbgroups.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sbgroups);
                sbgroups = new StringBuilder();
            }

            if (diagnosis != null && diagnosis.Count() != 0)
            {
                foreach (var seg in diagnosis)
                {
                    sbgroups.Append(segdelimitor);
                    sbgroups.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sbgroups);
                sbgroups = new StringBuilder();
            }

            return sb.ToString();
        }
    }
}
