/*
 * Parses a patient group from an array of raw HL7 segment strings into typed segments and two
 * nested groups, and writes it back as carriage-return separated text. Parser moves one cursor
 * through the array in a fixed order: PID, PD1, repeated PRT, NTE and NK1, a single patient visit
 * group, repeating insurance groups, GT1, then repeated AL1. Once the cursor has moved past a
 * step, a segment that belongs to that step is not picked up there. StructureToString writes the
 * members in the same order. The static Contains and StartOfStructure tell a caller which IDs
 * belong here and that PID opens a new patient.
 */
using System;
using System.Text;
using System.Linq;

namespace HL7.Structures
{
    /// <summary>
    /// Properties are null until Parser runs or a setter is called. After Parser, all five array
    /// properties are non-null; patientVisit and guarantor stay null when absent.
    /// </summary>
    public class OML_O35_PATIENT_Structure : Structure
    {
        private global::HL7.Segments.PID_Segment patientIdentificationField;
        private global::HL7.Segments.PD1_Segment additionalDemographicsField;
        private global::HL7.Segments.PRT_Segment[] participationForPatientField;
        private global::HL7.Segments.NTE_Segment[] notesAndCommentsForPatientIdField;
        private global::HL7.Segments.NK1_Segment[] nextOfKinAssociatedPartiesField;
        private global::HL7.Segments.GT1_Segment guarantorField;
        private global::HL7.Segments.AL1_Segment[] allergyInformationField;
        /// <summary>
        /// A single nested group, not an array: at most one visit is parsed.
        /// </summary>
        private HL7.Structures.OML_O35_PATIENT_PATIENT_VISIT_Structure patientVisitField;
        private HL7.Structures.OML_O35_PATIENT_INSURANCE_Structure[] insuranceField;

        public global::HL7.Segments.PID_Segment patientIdentification { get { return this.patientIdentificationField; } set { this.patientIdentificationField = value; } }

        public global::HL7.Segments.PD1_Segment additionalDemographics { get { return this.additionalDemographicsField; } set { this.additionalDemographicsField = value; } }

        public global::HL7.Segments.PRT_Segment[] participationForPatient { get { return this.participationForPatientField; } set { this.participationForPatientField = value; } }

        public global::HL7.Segments.NTE_Segment[] notesAndCommentsForPatientId { get { return this.notesAndCommentsForPatientIdField; } set { this.notesAndCommentsForPatientIdField = value; } }

        public global::HL7.Segments.NK1_Segment[] nextOfKinAssociatedParties { get { return this.nextOfKinAssociatedPartiesField; } set { this.nextOfKinAssociatedPartiesField = value; } }

        public global::HL7.Segments.GT1_Segment guarantor { get { return this.guarantorField; } set { this.guarantorField = value; } }

        public global::HL7.Segments.AL1_Segment[] allergyInformation { get { return this.allergyInformationField; } set { this.allergyInformationField = value; } }

        public HL7.Structures.OML_O35_PATIENT_PATIENT_VISIT_Structure patientVisit { get { return this.patientVisitField; } set { this.patientVisitField = value; } }

        public HL7.Structures.OML_O35_PATIENT_INSURANCE_Structure[] insurance { get { return this.insuranceField; } set { this.insuranceField = value; } }

        public OML_O35_PATIENT_Structure() {}

        /// <summary>
        /// Defaults to the standard HL7 field separator '|' and encoding characters '^', '~', '\\',
        /// '&amp;'.
        /// </summary>
        public OML_O35_PATIENT_Structure(System.String[] segments) { StructureParser(segments, '|', new System.Char[] { '^', '~', '\\', '&' }); }

        public OML_O35_PATIENT_Structure(System.String[] segments, System.Char fieldSeperator, System.Char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // nextIndex is the only cursor. Every step reads from it and advances it, so the
            // sequence of steps below is the accepted segment order.
            int nextIndex = 0;
            // Requires a non-empty array whose first entry has at least three characters, or the
            // index or Substring throws.
            string segmentID = segments[nextIndex].Substring(0, 3);
            // Lists for the repeating members, turned into arrays at the end of Parser.
            var dynamicSegments13 = new System.Collections.Generic.List<global::HL7.Segments.PRT_Segment>();
            var dynamicSegments14 = new System.Collections.Generic.List<global::HL7.Segments.NTE_Segment>();
            var dynamicSegments15 = new System.Collections.Generic.List<global::HL7.Segments.NK1_Segment>();
            var dynamicSegments18 = new System.Collections.Generic.List<global::HL7.Segments.AL1_Segment>();
            var dynamicSegments19 = new System.Collections.Generic.List<HL7.Structures.OML_O35_PATIENT_INSURANCE_Structure>();
            
            // Optional; when the ID is not PID, nothing is consumed and the same ID is tested by
            // the next step.
            if (segmentID == "PID")
            {
                patientIdentification = new HL7.Segments.PID_Segment(segments[nextIndex++], fieldSeperator, encodingChars);
                // Past the last segment the ID becomes "", which none of the literal checks match.
                segmentID = nextIndex < segments.Length ? segments[nextIndex].Substring(0, 3) : "";
            }
            
            if (segmentID == "PD1")
            {
                additionalDemographics = new HL7.Segments.PD1_Segment(segments[nextIndex++], fieldSeperator, encodingChars);
                segmentID = nextIndex < segments.Length ? segments[nextIndex].Substring(0, 3) : "";
            }
            
            //PRT Repeatable
            while (segmentID == "PRT")
            {
                // Takes every consecutive PRT. The NTE and NK1 loops below work the same way, so
                // each list holds only the unbroken run found at its own position.
                dynamicSegments13.Add(new HL7.Segments.PRT_Segment(segments[nextIndex++], fieldSeperator, encodingChars));
                segmentID = nextIndex < segments.Length ? segments[nextIndex].Substring(0, 3) : "";
            }
            
            //NTE Repeatable
            while (segmentID == "NTE")
            {
                dynamicSegments14.Add(new HL7.Segments.NTE_Segment(segments[nextIndex++], fieldSeperator, encodingChars));
                segmentID = nextIndex < segments.Length ? segments[nextIndex].Substring(0, 3) : "";
            }
            
            //NK1 Repeatable
            while (segmentID == "NK1")
            {
                dynamicSegments15.Add(new HL7.Segments.NK1_Segment(segments[nextIndex++], fieldSeperator, encodingChars));
                segmentID = nextIndex < segments.Length ? segments[nextIndex].Substring(0, 3) : "";
            }
            
            // Dynamic Structure
            if (HL7.Structures.OML_O35_PATIENT_PATIENT_VISIT_Structure.Contains(segmentID))
            {
                // The visit group has no StartOfStructure split. Every consecutive ID its Contains
                // accepts goes into one buffer and one structure, so segments that could form two
                // visits are merged into one instance.
                var dynamicSegments = new System.Collections.Generic.List<string>();
                
                while (HL7.Structures.OML_O35_PATIENT_PATIENT_VISIT_Structure.Contains(segmentID))
                {
                    // The current segment is added before the next ID is read, so the loop always
                    // consumes at least the segment that passed the outer check.
                    dynamicSegments.Add(segments[nextIndex++]);
                    
                    if (nextIndex < segments.Length)
                    {
                        segmentID = segments[nextIndex].Substring(0, 3);
                    }
                    else
                    {
                        // At the end of the array the ID is cleared and the loop is left without
                        // reading past the last index.
                        segmentID = "";
                        break;
                    }
                }
                

                // Built once from the whole buffer; the nested constructor parses the raw strings
                // itself.
                patientVisit = new HL7.Structures.OML_O35_PATIENT_PATIENT_VISIT_Structure(dynamicSegments.ToArray(), fieldSeperator, encodingChars);
            }
            
            // Dynamic Structure
            if (HL7.Structures.OML_O35_PATIENT_INSURANCE_Structure.Contains(segmentID))
            {
                // Insurance runs after the visit loop, so an ID accepted by both groups' Contains
                // is taken by the visit group.
                var dynamicSegments = new System.Collections.Generic.List<string>();
                
                while (HL7.Structures.OML_O35_PATIENT_INSURANCE_Structure.Contains(segmentID))
                {
                    //Repeatable Structure
                    if (HL7.Structures.OML_O35_PATIENT_INSURANCE_Structure.StartOfStructure(segmentID) && dynamicSegments.Count > 0)
                    {
                        // When StartOfStructure reports a new instance and the buffer is
                        // non-empty, the buffer becomes one insurance group. Example: for IDs S X
                        // S, where S starts the group, this flushes [S, X] on the second S, and
                        // [S] is added after the loop.
                        dynamicSegments19.Add(new HL7.Structures.OML_O35_PATIENT_INSURANCE_Structure(dynamicSegments.ToArray(), fieldSeperator, encodingChars));
                        dynamicSegments = new System.Collections.Generic.List<string>();
                    }
                    
                    dynamicSegments.Add(segments[nextIndex++]);
                    
                    if (nextIndex < segments.Length)
                    {
                        segmentID = segments[nextIndex].Substring(0, 3);
                    }
                    else
                    {
                        segmentID = "";
                        break;
                    }
                }
                

                // Adds the final buffered group, which the loop never flushes. The buffer is
                // non-empty because the outer check guarantees at least one pass of the loop.
                dynamicSegments19.Add(new HL7.Structures.OML_O35_PATIENT_INSURANCE_Structure(dynamicSegments.ToArray(), fieldSeperator, encodingChars));
            }
            // GT1 and AL1 are read only after both nested groups, so they are matched here only if
            // neither group's Contains accepted those IDs first.
            if (segmentID == "GT1")
            {
                guarantor = new HL7.Segments.GT1_Segment(segments[nextIndex++], fieldSeperator, encodingChars);
                segmentID = nextIndex < segments.Length ? segments[nextIndex].Substring(0, 3) : "";
            }
            
            //AL1 Repeatable
            while (segmentID == "AL1")
            {
                // Last step; anything after the AL1 run is not stored in this object.
                dynamicSegments18.Add(new HL7.Segments.AL1_Segment(segments[nextIndex++], fieldSeperator, encodingChars));
                segmentID = nextIndex < segments.Length ? segments[nextIndex].Substring(0, 3) : "";
            }
            
            // Assigned even when empty, so these properties are never null after parsing.
            participationForPatient = dynamicSegments13.ToArray();
            notesAndCommentsForPatientId = dynamicSegments14.ToArray();
            nextOfKinAssociatedParties = dynamicSegments15.ToArray();
            allergyInformation = dynamicSegments18.ToArray();
            insurance = dynamicSegments19.ToArray();
        }

        /// <summary>
        /// Covers every literal ID handled above, plus whatever the two nested groups accept.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "PID") { return true; }
            if (str == "PD1") { return true; }
            if (str == "PRT") { return true; }
            if (str == "NTE") { return true; }
            if (str == "NK1") { return true; }
            if (str == "GT1") { return true; }
            if (str == "AL1") { return true; }
            if (OML_O35_PATIENT_PATIENT_VISIT_Structure.Contains(str)) { return true; }
            if (OML_O35_PATIENT_INSURANCE_Structure.Contains(str)) { return true; }
            return false;
        }

        public static bool StartOfStructure(string str)
        {
            // Only PID marks the start of a new patient group.
            if (str == "PID") { return true; }
            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            // temp gathers one list at a time and is reset after each, so the next list does not
            // repeat earlier text.
            StringBuilder result = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            // Single segments and list entries are each preceded by '\r'.
            char rep = '\r';
            
            if (patientIdentification != null)
            {
                result.Append(rep + patientIdentification.ToString(fieldSeperator, encodingChars));
            }
            
            if (additionalDemographics != null)
            {
                result.Append(rep + additionalDemographics.ToString(fieldSeperator, encodingChars));
            }
            
            if (participationForPatient != null)
            {
                if (participationForPatient.Count() != 0)
                {
                    foreach (var structure in participationForPatient)
                    {
                        temp.Append(rep);
                        temp.Append(structure.ToString(fieldSeperator, encodingChars));
                    }

                    result.Append(temp);
                    temp = new StringBuilder();
                }
            }
            
            if (notesAndCommentsForPatientId != null)
            {
                if (notesAndCommentsForPatientId.Count() != 0)
                {
                    foreach (var structure in notesAndCommentsForPatientId)
                    {
                        temp.Append(rep);
                        temp.Append(structure.ToString(fieldSeperator, encodingChars));
                    }

                    result.Append(temp);
                    temp = new StringBuilder();
                }
            }
            
            if (nextOfKinAssociatedParties != null)
            {
                if (nextOfKinAssociatedParties.Count() != 0)
                {
                    foreach (var structure in nextOfKinAssociatedParties)
                    {
                        temp.Append(rep);
                        temp.Append(structure.ToString(fieldSeperator, encodingChars));
                    }

                    result.Append(temp);
                    temp = new StringBuilder();
                }
            }
            
            if (patientVisit != null)
            {
                // Nested groups are appended as they render themselves; no '\r' is added here.
                result.Append(patientVisit.ToString(fieldSeperator, encodingChars));
            }
            
            if (insurance != null)
            {
                if (insurance.Count() != 0)
                {
                    foreach (var structure in insurance)
                    {
                        // Each insurance group renders its own segments; entries are concatenated
                        // with nothing in between.
                        temp.Append(structure.ToString(fieldSeperator, encodingChars));
                    }

                    result.Append(temp);
                    temp = new StringBuilder();
                }
            }
            
            if (guarantor != null)
            {
                // Written after the insurance groups, matching the order in which Parser reads
                // them.
                result.Append(rep + guarantor.ToString(fieldSeperator, encodingChars));
            }
            
            if (allergyInformation != null)
            {
                if (allergyInformation.Count() != 0)
                {
                    foreach (var structure in allergyInformation)
                    {
                        temp.Append(rep);
                        temp.Append(structure.ToString(fieldSeperator, encodingChars));
                    }

                    result.Append(temp);
                    temp = new StringBuilder();
                }
            }
            // Empty string when every member is null or empty.
            return result.ToString();
        }
    }
}
