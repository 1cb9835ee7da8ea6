/*
 * Parses a patient group and writes it back as text. The group is PID, PD1, PRT and NTE segments,
 * an optional nested visit group, repeated nested insurance groups, then GT1 and AL1. Parser walks
 * the segments once with one cursor. For each nested group it gathers the consecutive segments
 * that group's Contains accepts and passes them to that group's constructor. The insurance
 * segments are split into separate groups at each IN1, using StartOfStructure. This class's
 * Contains also accepts the nested groups' tags, so an enclosing structure hands it every segment
 * it needs. StructureToString writes the parts back in the order Parser reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
    public class OMI_O23_PATIENT_Structure : Structure
    {
        public PID_Segment patientIdentification { get; set; }
        public PD1_Segment additionalDemographics { get; set; }
        public PRT_Segment[] participationForPatient { get; set; }
        /// <summary>
        /// After parsing, the arrays, including insurance, are empty rather than null when nothing
        /// matched.
        /// </summary>
        public NTE_Segment[] notesAndCommentsForPatientId { get; set; }
        public GT1_Segment guarantor { get; set; }
        public AL1_Segment[] allergyInformation { get; set; }
        public OMI_O23_PATIENT_PATIENT_VISIT_Structure patientVisit { get; set; }
        public OMI_O23_PATIENT_INSURANCE_Structure[] insurance { get; set; }

        public OMI_O23_PATIENT_Structure()
        { }

        public OMI_O23_PATIENT_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
        }


        public OMI_O23_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        } 

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // An empty array or a first segment under three characters throws. s always holds the
            // tag at cursor i, or "" at the end.
            string s = segments[i].Substring(0, 3);
            var tmpparticipationForPatient = new List<PRT_Segment>();
            var tmpnotesAndCommentsForPatientId = new List<NTE_Segment>();
            var tmpallergyInformation = new List<AL1_Segment>();
            var tmpinsurance = new List<OMI_O23_PATIENT_INSURANCE_Structure>();

            if (s == "PID")
            {
                patientIdentification = new PID_Segment(segments[i++], fieldSeperator, encodingChars);
                s = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            if (s == "PD1")
            {
                additionalDemographics = new PD1_Segment(segments[i++], fieldSeperator, encodingChars);
                s = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            while (s== "PRT")
            {
                tmpparticipationForPatient.Add(new PRT_Segment(segments[i++], fieldSeperator, encodingChars));
                s = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            while (s== "NTE")
            {
                tmpnotesAndCommentsForPatientId.Add(new NTE_Segment(segments[i++], fieldSeperator, encodingChars));
                s = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            // All consecutive segments the visit group accepts go into one buffer. That buffer
            // builds a single visit structure, which parses it with its own rules.
            if (OMI_O23_PATIENT_PATIENT_VISIT_Structure.Contains(s)) 
            {
                var temppatientVisit = new List<string>();
                while (OMI_O23_PATIENT_PATIENT_VISIT_Structure.Contains(s)) 
                {
                    temppatientVisit.Add(segments[i++]);
                    // At the end of the array s becomes "" and the loop stops, so the later checks
                    // all fail cleanly.
                    if (i < segments.Length) s = segments[i].Substring(0, 3);
                    else
                    {
                        s = "";
                        break;
                    }
                }
                patientVisit = new OMI_O23_PATIENT_PATIENT_VISIT_Structure(temppatientVisit.ToArray(), fieldSeperator, encodingChars);
            }
            if (OMI_O23_PATIENT_INSURANCE_Structure.Contains(s)) 
            {
                var tempinsurance = new List<string>();
                while (OMI_O23_PATIENT_INSURANCE_Structure.Contains(s))
                {
                    // A new IN1 closes the buffered group first. IN1, IN2, IN1, IN3 gives two
                    // insurance structures, [IN1, IN2] and [IN1, IN3]. The Count check keeps the
                    // very first IN1 from flushing an empty buffer.
                    if (OMI_O23_PATIENT_INSURANCE_Structure.StartOfStructure(s) && tempinsurance.Count > 0) 
                    {
                        tmpinsurance.Add(new OMI_O23_PATIENT_INSURANCE_Structure(tempinsurance.ToArray(), fieldSeperator, encodingChars));
                        tempinsurance = new List<string>();
                    }
                    tempinsurance.Add(segments[i++]);
                    if (i < segments.Length) s = segments[i].Substring(0, 3);
                    else
                    {
                        s = "";
                        break;
                    }
                }
                // The last buffered group is flushed here. The block is entered only when s
                // matched, so the buffer holds at least one segment.
                tmpinsurance.Add(new OMI_O23_PATIENT_INSURANCE_Structure(tempinsurance.ToArray(), fieldSeperator, encodingChars));
            }
            // GT1 and AL1 are read only after the nested groups. A GT1 placed before the visit or
            // insurance segments ends parsing, and the segments after it stay unread.
            if (s == "GT1")
            {
                guarantor = new GT1_Segment(segments[i++], fieldSeperator, encodingChars);
                s = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            while (s== "AL1")
            {
                tmpallergyInformation.Add(new AL1_Segment(segments[i++], fieldSeperator, encodingChars));
                s = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            participationForPatient = tmpparticipationForPatient.ToArray();
            notesAndCommentsForPatientId = tmpnotesAndCommentsForPatientId.ToArray();
            allergyInformation = tmpallergyInformation.ToArray();
            insurance = tmpinsurance.ToArray();
        }

        public static bool Contains(string str)
        {
            if (str == "PID") return true;
            if (str == "PD1") return true;
            if (str == "PRT") return true;
            if (str == "NTE") return true;
            if (str == "GT1") return true;
            if (str == "AL1") return true;
            // Child tags are included so that segments inside nested groups are also collected
            // into this structure by a parent.
            if (OMI_O23_PATIENT_PATIENT_VISIT_Structure.Contains(str)) return true;
            if (OMI_O23_PATIENT_INSURANCE_Structure.Contains(str)) return true;
            return false;
        }

        public static bool StartOfStructure(string str)
        {
            if (str == "PID") return true;
            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder messageString = new StringBuilder();
            StringBuilder structureString = new StringBuilder();
            char segmentSeparator = '\r';

            if (patientIdentification != null) messageString.Append(segmentSeparator + patientIdentification.ToString(fieldSeperator, encodingChars));
            if (additionalDemographics != null) messageString.Append(segmentSeparator + additionalDemographics.ToString(fieldSeperator, encodingChars));
            if (participationForPatient != null && participationForPatient.Count() != 0)
            {
                foreach (var v in participationForPatient)
                {
                    structureString.Append(segmentSeparator);
                    structureString.Append(v.ToString(fieldSeperator, encodingChars));
                }
                messageString.Append(structureString);
                structureString = new StringBuilder();
            }
            if (notesAndCommentsForPatientId != null && notesAndCommentsForPatientId.Count() != 0)
            {
                foreach (var v in notesAndCommentsForPatientId)
                {
                    structureString.Append(segmentSeparator);
                    structureString.Append(v.ToString(fieldSeperator, encodingChars));
                }
                messageString.Append(structureString);
                structureString = new StringBuilder();
            }
            // Nested groups are appended without a leading separator. The insurance group's
            // StructureToString already prefixes each of its segments with '\r'.
            if (patientVisit != null) messageString.Append(patientVisit.ToString(fieldSeperator, encodingChars));
            if (insurance != null && insurance.Count() != 0)
            {
                foreach (var v in insurance)
                {
                    // Each insurance group's text is concatenated directly, so several groups
                    // follow one another as one run of segments.
                    structureString.Append(v.ToString(fieldSeperator, encodingChars));
                }
                messageString.Append(structureString);
                structureString = new StringBuilder();
            }
            // The GT1 and AL1 segments are written after the nested groups, the same order Parser
            // reads them. A reparse of this output therefore yields the same grouping.
            if (guarantor != null) messageString.Append(segmentSeparator + guarantor.ToString(fieldSeperator, encodingChars));
            if (allergyInformation != null && allergyInformation.Count() != 0)
            {
                foreach (var v in allergyInformation)
                {
                    structureString.Append(segmentSeparator);
                    structureString.Append(v.ToString(fieldSeperator, encodingChars));
                }
                messageString.Append(structureString);
                structureString = new StringBuilder();
            }
            return messageString.ToString();
        }

    }
}
