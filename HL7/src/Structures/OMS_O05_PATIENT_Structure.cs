/*
 * Holds a patient group made of single segments (PID, PD1, GT1), repeated segments (PRT, NTE, AL1)
 * and two nested groups, a patient visit and a list of insurance groups. Parser walks the segment
 * strings once, with a cursor, in a fixed order. Each step either consumes matching segments or
 * falls through, so a segment that appears out of that order ends parsing. Segments for the nested
 * groups are gathered and passed to their own constructors. StructureToString emits everything in
 * the same order Parser reads it. The static Contains reports every ID this group or its children
 * accept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    public class OMS_O05_PATIENT_Structure : Structure
    {
        public global::HL7.Segments.PID_Segment patientIdentification { get; set; } = null;
        public global::HL7.Segments.PD1_Segment additionalDemographics { get; set; } = null;
        /// <summary>
        /// Null until Parser runs. Parser always replaces it with an array, which is empty when no
        /// PRT segment is present; the other array properties behave the same way.
        /// </summary>
        public global::HL7.Segments.PRT_Segment[] participationForPatient { get; set; } = null;
        public global::HL7.Segments.NTE_Segment[] notesAndCommentsForPatientId { get; set; } = null;
        public global::HL7.Segments.GT1_Segment guarantor { get; set; } = null;
        public global::HL7.Segments.AL1_Segment[] allergyInformation { get; set; } = null;
        /// <summary>
        /// Remains null when no segment accepted by the visit group follows the PRT and NTE
        /// segments.
        /// </summary>
        public OMS_O05_PATIENT_PATIENT_VISIT_Structure patientVisit { get; set; }
        public OMS_O05_PATIENT_INSURANCE_Structure[] insurance { get; set; }
        public OMS_O05_PATIENT_Structure() { }

        public OMS_O05_PATIENT_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); 
        }

        public OMS_O05_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars); 
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int loopCount = 0;
            // loopCount is the cursor into segments, and seg always holds the ID at the cursor, or
            // "" once the array is used up. An empty array or a short first string throws here.
            string seg = segments[loopCount].Substring(0, 3);
            // Repeating items are collected in lists while parsing and turned into arrays only at
            // the end.
            List<global::HL7.Segments.PRT_Segment> participationForPatient_list = new List<global::HL7.Segments.PRT_Segment>();
            List<global::HL7.Segments.NTE_Segment> notesAndCommentsForPatientId_list = new List<global::HL7.Segments.NTE_Segment>();
            List<global::HL7.Segments.AL1_Segment> allergyInformation_list = new List<global::HL7.Segments.AL1_Segment>();
            List<OMS_O05_PATIENT_INSURANCE_Structure> insurance_list = new List<OMS_O05_PATIENT_INSURANCE_Structure>();

            if (seg == "PID")
            {
                patientIdentification = new global::HL7.Segments.PID_Segment(segments[loopCount++], fieldSeperator, encodingChars);
                seg = loopCount < segments.Length ? segments[loopCount].Substring(0, 3) : "";
            }
            if (seg == "PD1")
            {
                additionalDemographics = new global::HL7.Segments.PD1_Segment(segments[loopCount++], fieldSeperator, encodingChars);
                seg = loopCount < segments.Length ? segments[loopCount].Substring(0, 3) : "";
            }
            // Consumes every consecutive PRT. The first non-PRT segment moves on to the NTE check
            // below.
            while (seg == "PRT")
            {
                participationForPatient_list.Add(new global::HL7.Segments.PRT_Segment(segments[loopCount++], fieldSeperator, encodingChars));
                seg = loopCount < segments.Length ? segments[loopCount].Substring(0, 3) : "";
            }
            while (seg == "NTE") {
                notesAndCommentsForPatientId_list.Add(new global::HL7.Segments.NTE_Segment(segments[loopCount++], fieldSeperator, encodingChars));
                seg = loopCount < segments.Length ? segments[loopCount].Substring(0, 3) : "";
            }

            List<string> str_list;
            // The visit group never splits on StartOfStructure, so every consecutive segment its
            // Contains accepts goes into one patientVisit.
            if (OMS_O05_PATIENT_PATIENT_VISIT_Structure.Contains(seg))
            {
                str_list = new List<string>();
                while (OMS_O05_PATIENT_PATIENT_VISIT_Structure.Contains(seg))
                {
                    str_list.Add(segments[loopCount++]);
                    if (loopCount < segments.Length)
                    {
                        seg = segments[loopCount].Substring(0, 3);
                    }
                    else
                    {
                        seg = "";
                        // Ends the loop at the end of the array regardless of what Contains
                        // answers for an empty string.
                        break;
                    }
                }
                patientVisit = new OMS_O05_PATIENT_PATIENT_VISIT_Structure(str_list.ToArray(), fieldSeperator, encodingChars);
                
            }
            if (OMS_O05_PATIENT_INSURANCE_Structure.Contains(seg))
            {
                str_list = new List<string>();
                while (OMS_O05_PATIENT_INSURANCE_Structure.Contains(seg))
                {
                    // When a start segment arrives and the current list already holds segments,
                    // that list is closed as one insurance group. For example, with start segment
                    // S and member T, the sequence S T S yields [S, T] and then [S].
                    if (OMS_O05_PATIENT_INSURANCE_Structure.StartOfStructure(seg) && str_list.Count > 0)
                    {
                        insurance_list.Add(new OMS_O05_PATIENT_INSURANCE_Structure(str_list.ToArray(), fieldSeperator, encodingChars));
                        str_list = new List<string>();
                    }
                    str_list.Add(segments[loopCount++]);
                    if (loopCount < segments.Length)
                    {
                        seg = segments[loopCount].Substring(0, 3);
                    }
                    else
                    {
                        seg = "";
                        break;
                    }
                }
                // Adds the last open group after the loop ends. That list is never empty, because
                // the enclosing check guaranteed at least one segment.
                insurance_list.Add(new OMS_O05_PATIENT_INSURANCE_Structure(str_list.ToArray(), fieldSeperator, encodingChars));
            }
            // GT1 is read only after the insurance groups, so a GT1 that comes before the
            // insurance segments stops the insurance segments behind it from being parsed.
            if (seg == "GT1")
            {
                guarantor = new global::HL7.Segments.GT1_Segment(segments[loopCount++], fieldSeperator, encodingChars);
                seg = loopCount < segments.Length ? segments[loopCount].Substring(0, 3) : "";
            }
            while (seg == "AL1")
            {
                allergyInformation_list.Add(new global::HL7.Segments.AL1_Segment(segments[loopCount++], fieldSeperator, encodingChars));
                seg = loopCount < segments.Length ? segments[loopCount].Substring(0, 3) : "";
            }

            // Arrays are assigned even when the lists are empty, so after parsing these properties
            // are never null.
            this.participationForPatient = participationForPatient_list.ToArray();
            this.notesAndCommentsForPatientId = notesAndCommentsForPatientId_list.ToArray();
            this.allergyInformation = allergyInformation_list.ToArray();
            this.insurance = insurance_list.ToArray();
        }

        /// <summary>
        /// Includes the nested groups' IDs, so a parent passes their segments here with the rest of
        /// the patient group.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "PID")
                return true;
            else if (str == "PD1")
                return true;
            else if (str == "PRT")
                return true;
            else if (str == "NTE")
                return true;
            else if (str == "GT1")
                return true;
            else if (str == "AL1")
                return true;
            else if (OMS_O05_PATIENT_PATIENT_VISIT_Structure.Contains(str))
                return true;
            else if (OMS_O05_PATIENT_INSURANCE_Structure.Contains(str))
                return true;
            else 
                return false;
        }

        public static bool StartOfStructure(string str)
        {
            // Only PID opens a patient group. A parent therefore begins a new one at each PID.
            if (str == "PID") { return true; }
            else { return false; }
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder result = new StringBuilder ();
            StringBuilder tmp = new StringBuilder();
            char crChar = (char)HL7Constants.ASCII_CR;

            if (patientIdentification != null)
                result.Append(crChar + patientIdentification.ToString(fieldSeperator, encodingChars));
            if (additionalDemographics != null)
                result.Append(crChar + additionalDemographics.ToString(fieldSeperator, encodingChars));
            // A null array and an empty array are both skipped; each segment is preceded by a
            // carriage return.
            if (participationForPatient != null && participationForPatient.Count() != 0)
            {
                foreach (global::HL7.Segments.PRT_Segment i in participationForPatient)
                {
                    tmp.Append(crChar);
                    tmp.Append(i.ToString(fieldSeperator, encodingChars));
                }
                result.Append(tmp);
                tmp = new StringBuilder();
            }
            if (notesAndCommentsForPatientId != null && notesAndCommentsForPatientId.Count() != 0)
            {
                foreach (global::HL7.Segments.NTE_Segment i in notesAndCommentsForPatientId)
                {
                    tmp.Append(crChar);
                    tmp.Append(i.ToString(fieldSeperator, encodingChars));
                }
                result.Append(tmp);
                tmp = new StringBuilder();
            }
   
            // Nested structures are appended as returned, with no carriage return added here;
            // their own output supplies any separators.
            if (patientVisit != null)
                result.Append(patientVisit.ToString(fieldSeperator, encodingChars));
            if (insurance != null && insurance.Count() != 0)
            {
                foreach (OMS_O05_PATIENT_INSURANCE_Structure i in insurance)
                {
                    tmp.Append(i.ToString(fieldSeperator, encodingChars));
                }
                result.Append(tmp);
                tmp = new StringBuilder();
            }
            // Written after the insurance groups, matching the position where Parser looks for
            // GT1.
            if (guarantor != null)
                result.Append(crChar + guarantor.ToString(fieldSeperator, encodingChars));
            if (allergyInformation != null && allergyInformation.Count() != 0)
            {
                foreach (global::HL7.Segments.AL1_Segment i in allergyInformation)
                {
                    tmp.Append(crChar);
                    tmp.Append(i.ToString(fieldSeperator, encodingChars));
                }
                result.Append(tmp);
                tmp = new StringBuilder();
            }
            return result.ToString();
        }
    }
}
