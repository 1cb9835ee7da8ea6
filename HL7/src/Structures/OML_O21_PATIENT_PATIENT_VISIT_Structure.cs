/*
 * Parses and re-serializes a patient-visit group made of an optional PV1, an optional PV2 and any
 * number of PRT segments. The constructors give the raw segment strings and delimiters to the base
 * StructureParser. Parser, the override, reads from index 0, takes each segment only if its first
 * three characters match the next expected step, and stops at the first mismatch.
 * StructureToString writes the members back in that order. The static Contains and
 * StartOfStructure report whether a segment name belongs to the group or opens it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using HL7.Fields;
using HL7.FieldTypes;
using HL7.Segments;

namespace HL7.Structures
{
    public class OML_O21_PATIENT_PATIENT_VISIT_Structure : Structure
    {
        public Segments.PV1_Segment patientVisit { get; set; }
        public Segments.PV2_Segment patientVisitAdditionalInfo { get; set; }
        public Segments.PRT_Segment[] participationForPatientVisit { get; set; }

        public OML_O21_PATIENT_PATIENT_VISIT_Structure() { }

        public OML_O21_PATIENT_PATIENT_VISIT_Structure(string[] segments)
        {
            // Falls back to the standard HL7 delimiters: '|' for fields and ^ ~ \ & for
            // components, repetitions, escapes and subcomponents.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public OML_O21_PATIENT_PATIENT_VISIT_Structure(string[] segments, char fieldSeperator,
            char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator,
            char[] encodingChars)
        {
            int segmentCounter = 0;
            // An empty array or a first segment under three characters makes Substring(0, 3) throw
            // here.
            string segmentName = segments[segmentCounter].Substring(0, 3);

            var PRT_List = new List<Segments.PRT_Segment>();

            if (segmentName == "PV1")
            {
                patientVisit = new Segments.PV1_Segment(segments[segmentCounter++], fieldSeperator, encodingChars);
                segmentName = segmentCounter < segments.Length ? segments[segmentCounter].Substring(0, 3) : "";
            }
            // Tested whether or not PV1 matched, so a group beginning with PV2 still fills
            // patientVisitAdditionalInfo and leaves patientVisit null.
            if (segmentName == "PV2")
            {
                patientVisitAdditionalInfo = new Segments.PV2_Segment(segments[segmentCounter++], fieldSeperator, encodingChars);
                segmentName = segmentCounter < segments.Length ? segments[segmentCounter].Substring(0, 3) : "";
            }
            // Example: ["PV1|..", "PV2|..", "PRT|a", "NTE|.."] takes PRT at index 2, then stops at
            // NTE, which is not consumed.
            while (segmentName == "PRT")
            {
                PRT_List.Add(new Segments.PRT_Segment(segments[segmentCounter++], fieldSeperator, encodingChars));
                // An exhausted array gives an empty name, ending the loop without reading past the
                // last element.
                segmentName = segmentCounter < segments.Length ? segments[segmentCounter].Substring(0, 3) : "";
            }

            // Always assigned here, so a parsed group never leaves this null; it is empty when no
            // PRT followed.
            participationForPatientVisit = PRT_List.ToArray();
        }

        /// <summary>
        /// Exact, case-sensitive match; null or an unlisted name returns false.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "PV1")
            {
                return true;
            }
            else if (str == "PV2")
            {
                return true;
            }
            else if (str == "PRT")
            {
                return true;
            }

            return false;
        }

        public static bool StartOfStructure(string str)
        {
            if (str == "PV1")
            {
                return true;
            }

            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder retVal = new StringBuilder();
            StringBuilder structureString = new StringBuilder();
            // Each segment gets a carriage return in front, so a non-empty result begins with CR
            // and has none at the end; an empty group serializes to an empty string.
            char segDelimiter = (char)HL7Constants.ASCII_CR;

            if (patientVisit != null)
            {
                retVal.Append(segDelimiter + patientVisit.ToString(fieldSeperator, encodingChars));
            }
            if (patientVisitAdditionalInfo != null)
            {
                retVal.Append(segDelimiter + patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));
            }
            if (participationForPatientVisit != null && participationForPatientVisit.Count() != 0)
            {
                foreach (var item in participationForPatientVisit)
                {
                    structureString.Append(segDelimiter);
                    structureString.Append(item.ToString(fieldSeperator, encodingChars));
                }
            }
            retVal.Append(structureString);
            structureString = new StringBuilder();

            return retVal.ToString();
        }
    }
}
