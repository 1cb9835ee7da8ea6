/*
 * Reads and writes one specimen group: an optional SPM segment followed by a run of nested
 * patient-observation groups. Parser walks the segment strings by their three-character ids. It
 * takes SPM first, then cuts the rest of the run into child structures wherever the child reports
 * a new start. Contains and StartOfStructure let an enclosing parser decide which segments belong
 * here and where another specimen group begins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    public class ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN_Structure: Structure
    {
        public HL7.Segments.SPM_Segment specimen { get; set; }
        public ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN_PATIENT_OBSERVATION_Structure[] patientObservation { get; set; }



        public ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN_Structure() { }
        
        /// <summary>
        /// With no delimiters given, the standard HL7 defaults are used: '|' between fields, then
        /// '^', '~', '\\' and '&amp;' for component, repetition, escape and subcomponent.
        /// </summary>
        public ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN_Structure(string[] segments) { StructureParser(segments, '|', new[] { '^', '~', '\\', '&' }); }
        
        public ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN_Structure(string[] segments, char fieldSeperator, char[] encodingChars) 
            { StructureParser(segments, fieldSeperator, encodingChars); }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            var index = 0;
            // A segment id is its first three characters. A segment shorter than that makes
            // Substring throw, and an empty array fails on segments[0].
            var str = segments[index].Substring(0, 3);
            
            var patientObservationList = new List<ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN_PATIENT_OBSERVATION_Structure>();    
            if (str == "SPM") {
                specimen = new HL7.Segments.SPM_Segment(segments[index++], fieldSeperator, encodingChars);
                // An exhausted array leaves str empty, which no later check accepts.
                str = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }
            if (ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN_PATIENT_OBSERVATION_Structure.Contains(str)) {
                var tmplst = new List<string>();
                while (ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN_PATIENT_OBSERVATION_Structure.Contains(str)) {
                    // A start id flushes the buffer only when it already holds segments, so the
                    // first segment never yields an empty group. Three start segments in a row,
                    // for example, give three groups: two flushed here and the last after the
                    // loop.
                    if (ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN_PATIENT_OBSERVATION_Structure.StartOfStructure(str) && tmplst.Count > 0) { 
                        patientObservationList.Add(new ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN_PATIENT_OBSERVATION_Structure(tmplst.ToArray(), fieldSeperator, encodingChars));  
                        tmplst = new List<string>();
                    }
                    tmplst.Add(segments[index++]);
                    if (index < segments.Length) { str = segments[index].Substring(0, 3); } else { str = ""; break; }
                }
                patientObservationList.Add(new ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN_PATIENT_OBSERVATION_Structure(tmplst.ToArray(), fieldSeperator, encodingChars));
            }
            // With no observation run the array is empty, not null.
            patientObservation = patientObservationList.ToArray();
        }

        public static bool Contains(string str)
        {
            if (str == "SPM") { return true; } else if (ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN_PATIENT_OBSERVATION_Structure.Contains(str)) { return true; } else { return false; }
        }
        public static bool StartOfStructure(string str)
        {
            if (str == "SPM") { return true; } else { return false; }
        }
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
    	    StringBuilder sb = new StringBuilder();
            StringBuilder lsb = new StringBuilder();
            char terchar = '\r';

            // Each segment is written with a leading '\r', so the text starts with a separator
            // rather than ending with one.
            if (specimen != null) { sb.Append(terchar + specimen.ToString(fieldSeperator, encodingChars)); }
            if (patientObservation != null && patientObservation.Count() != 0) { 
                // Nested groups get no '\r' from this method, unlike the single segments.
                foreach(ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN_PATIENT_OBSERVATION_Structure _ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN_PATIENT_OBSERVATION_Structure in patientObservation)
                { lsb.Append(_ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN_PATIENT_OBSERVATION_Structure.ToString(fieldSeperator, encodingChars)); }
                sb.Append(lsb); lsb = new StringBuilder();
            }
            return sb.ToString();
        }
    }
}
