/*
 * Models one patient-observation group of an OUL_R23 message: an optional OBX segment followed by
 * any number of PRT segments. The constructors pass raw segment strings to the inherited
 * StructureParser, and the Parser override walks them in that fixed order with a single cursor.
 * StructureToString writes them back in the same order, putting a carriage return before each
 * segment. The static Contains and StartOfStructure tell a grouping parser which segment names
 * belong to this group and which name opens a new instance.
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
    /// OUL_R23_PATIENT_PATIENT_OBSERVATION Structure sequentially lists all required (R) and optional (*) components. 
    /// In addition, those conditional (C) on the value of another element are similarly listed. 
    /// 
    /// Structures - OUL_R23 All Segments - OUL_R23
    /// </summary>
    public class OUL_R23_PATIENT_PATIENT_OBSERVATION_Structure : Structure
    {



        #region Constructors

        public OUL_R23_PATIENT_PATIENT_OBSERVATION_Structure()
        {
        }

        /// <summary>
        /// Uses '|' as the field separator and '^', '~', '\\', '&amp;' as the encoding characters,
        /// passed in that order, as the three-argument constructor expects its caller to do.
        /// </summary>
        public OUL_R23_PATIENT_PATIENT_OBSERVATION_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public OUL_R23_PATIENT_PATIENT_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }


        #endregion


        #region Properties

        private OBX_Segment _observationForPatientId;
        private PRT_Segment[] _participationForObservation;


        /// <returns>This field maps to the first occurance of OBX segment</returns>
        public OBX_Segment observationForPatientId
        {
            get { return _observationForPatientId; }
            set { _observationForPatientId = value; }
        }

        /// <returns>This field maps to the 0 or more occruances of PRT segment</returns>
        public PRT_Segment[] participationForObservation
        {
            get { return _participationForObservation; }
            set { _participationForObservation = value; }
        }

        #endregion


        /// <summary>
        /// Reads the segments left to right and never backs up. The array must have at least one
        /// entry, and that entry must be at least three characters long, or the indexing or
        /// Substring call throws. Parsing stops at the first name that does not fit its expected
        /// position, and every segment from there on is ignored. For example, with [OBX, PRT, PRT]
        /// the OBX becomes observationForPatientId and both PRTs go into
        /// participationForObservation.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int count = 0;
            string segmentName = segments[count].Substring(0, 3);
            List<PRT_Segment> participationForObservationTemp = new List<PRT_Segment>();


            if (segmentName == "OBX")
            {
                observationForPatientId = new OBX_Segment(segments[count++], fieldSeperator, encodingChars);
                // Peeks at the next name after consuming a segment. When the array is used up it
                // yields an empty string instead, so the PRT loop ends without indexing past the
                // end.
                segmentName = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
            }

            while (segmentName == "PRT")
            {
                participationForObservationTemp.Add(new PRT_Segment(segments[count++], fieldSeperator, encodingChars));
                segmentName = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
            }
            // Assigns an array even when no PRT followed, so after a successful parse the property
            // holds an empty array rather than null.
            participationForObservation = participationForObservationTemp.ToArray();
        }

        /// <summary>
        /// Returns true only for OBX and PRT, the two segment names this group can hold.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "OBX") return true;
            else
                if (str == "PRT") return true;
                else
                    return false;
        }

        /// <summary>
        /// Only OBX marks the beginning of a new instance of this group; a PRT never does.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "OBX") return true;
            else
                return false;
        }

        /// <summary>
        /// A null OBX or an empty PRT array contributes nothing. For one OBX and two PRTs the
        /// result is "\rOBX...\rPRT...\rPRT...", which starts with '\r' and has no trailing
        /// separator.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder retValue = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            const char Cr = '\r';


            if (observationForPatientId != null)
            {
                retValue.Append(Cr + observationForPatientId.ToString(fieldSeperator, encodingChars));
            }

            // The null check covers instances built with the parameterless constructor, where
            // Parser never ran and the array was never assigned.
            if (participationForObservation != null && participationForObservation.Count() != 0)
            {
                foreach (PRT_Segment segment in participationForObservation)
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
