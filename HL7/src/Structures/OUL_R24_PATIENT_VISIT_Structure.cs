/*
 * Models the patient-visit group of an OUL_R24 message: an optional PV1, an optional PV2, then any
 * number of PRT segments, in that order. The constructors hand the raw segment strings to the
 * inherited StructureParser. The Parser override consumes them with one forward-moving cursor, and
 * StructureToString emits the present segments in the same order, each preceded by a carriage
 * return. Contains and StartOfStructure give a grouping parser the names that belong here and the
 * single name, PV1, that opens a new instance.
 */
using HL7.Fields;
using HL7.Segments;
using HL7.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{

    /// <summary>
    /// OUL_R24_PATIENT_VISIT Structure sequentially lists all required (R) and optional (*) components. 
    /// In addition, those conditional (C) on the value of another element are similarly listed. 
    /// 
    /// Structures - OUL_R24 All Segments - OUL_R24
    /// </summary>
    public class OUL_R24_PATIENT_VISIT_Structure : Structure
    {



        #region Constructors

        public OUL_R24_PATIENT_VISIT_Structure()
        {
        }

        /// <summary>
        /// Uses the default separators: '|' for fields and '^', '~', '\\', '&amp;' as the encoding
        /// characters, in that order.
        /// </summary>
        public OUL_R24_PATIENT_VISIT_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public OUL_R24_PATIENT_VISIT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }


        #endregion


        #region Properties

        private PV1_Segment _patientVisit;
        private PV2_Segment _patientVisitAdditionalInformation;
        private PRT_Segment[] _participationForPatientVisit;


        /// <returns>This field maps to the first occurance of PV1 segment</returns>
        public PV1_Segment patientVisit
        {
            get { return _patientVisit; }
            set { _patientVisit = value; }
        }

        /// <returns>This field maps to the first occurance of PV2 segment</returns>
        public PV2_Segment patientVisitAdditionalInformation
        {
            get { return _patientVisitAdditionalInformation; }
            set { _patientVisitAdditionalInformation = value; }
        }

        /// <returns>This field maps to the 0 or more occruances of PRT segment</returns>
        public PRT_Segment[] participationForPatientVisit
        {
            get { return _participationForPatientVisit; }
            set { _participationForPatientVisit = value; }
        }

        #endregion


        /// <summary>
        /// The first segment must exist and be at least three characters long, or the indexing or
        /// Substring call throws. Each optional slot is tried once, in order, so segments out of
        /// order are dropped. For example, with [PV2, PV1], the PV1 check fails and PV2 is
        /// consumed. The next name is then PV1, which is not PRT, so the loop never runs and the
        /// PV1 is ignored. With [PV1, PRT], patientVisitAdditionalInformation stays null and one
        /// PRT is collected.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int count = 0;
            string segmentName = segments[count].Substring(0, 3);
            List<PRT_Segment> participationForPatientVisitTemp = new List<PRT_Segment>();


            if (segmentName == "PV1")
            {
                patientVisit = new PV1_Segment(segments[count++], fieldSeperator, encodingChars);
                // Moves to the next name, or to an empty string at the end of the array, so the
                // checks that follow fail without reading past the end.
                segmentName = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
            }

            if (segmentName == "PV2")
            {
                patientVisitAdditionalInformation = new PV2_Segment(segments[count++], fieldSeperator, encodingChars);
                segmentName = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
            }

            while (segmentName == "PRT")
            {
                participationForPatientVisitTemp.Add(new PRT_Segment(segments[count++], fieldSeperator, encodingChars));
                segmentName = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
            }
            // Always stores an array, which is empty when no PRT was found, so this property is
            // non-null after parsing.
            participationForPatientVisit = participationForPatientVisitTemp.ToArray();
        }

        /// <summary>
        /// Returns true for PV1, PV2 and PRT, and false for every other name.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "PV1") return true;
            else
                if (str == "PV2") return true;
                else
                    if (str == "PRT") return true;
                    else
                        return false;
        }

        /// <summary>
        /// Only PV1 starts a new instance. A PV2 or PRT is never treated as the beginning of one.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "PV1") return true;
            else
                return false;
        }

        /// <summary>
        /// Builds the text by appending "\r" plus each non-null segment in slot order, then each
        /// PRT. The output therefore begins with a carriage return whenever anything is present,
        /// and is empty when nothing is. For example, with PV1 set, PV2 null and no PRTs, the
        /// result is "\rPV1...".
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder retValue = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            const char Cr = '\r';


            if (patientVisit != null)
            {
                retValue.Append(Cr + patientVisit.ToString(fieldSeperator, encodingChars));
            }

            if (patientVisitAdditionalInformation != null)
            {
                retValue.Append(Cr + patientVisitAdditionalInformation.ToString(fieldSeperator, encodingChars));
            }

            // Checks for both null and empty, because the array is null on instances made by the
            // parameterless constructor and never parsed.
            if (participationForPatientVisit != null && participationForPatientVisit.Count() != 0)
            {
                foreach (PRT_Segment segment in participationForPatientVisit)
                {
                    temp.Append(Cr);
                    temp.Append(segment.ToString(fieldSeperator, encodingChars));
                }

                retValue.Append(temp);
                temp = new StringBuilder();
            }


            return retValue.ToString();
        }
    }
}
