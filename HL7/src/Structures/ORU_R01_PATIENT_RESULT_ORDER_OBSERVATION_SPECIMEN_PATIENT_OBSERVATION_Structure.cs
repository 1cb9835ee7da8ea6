/*
 * Holds one specimen observation in a result message: a single OBX segment followed by any number
 * of PRT participation segments. A parent passes the group's lines to the constructor. Parser
 * takes a leading OBX line, if present, and then gathers the PRT lines that follow. The static
 * Contains and StartOfStructure methods tell a caller which segment IDs belong to the group and
 * that OBX opens it, so a run of observations can be split into separate groups. StructureToString
 * writes the segments back in the same order, each preceded by a carriage return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
    /// <summary>
    /// Message Description : 
    /// Message Structure   : ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN_PATIENT_OBSERVATION
    /// Event               : 
    /// </summary>
    public class ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN_PATIENT_OBSERVATION_Structure : Structure
    {
        ///<Summary>
        /// Description  : 
        /// Usage        : Required
        /// Cardinality  : [1..1]
        ///</Summary>
        ///<ValueSet>
        /// HL7Table???
        ///</ValueSet>
        private OBX_Segment _observationRelatedToSpecimen;

        ///<Summary>
        /// Description  : 
        /// Usage        : Required
        /// Cardinality  : [1..1]
        ///</Summary>
        ///<ValueSet>
        /// HL7Table???
        ///</ValueSet>
        public OBX_Segment observationRelatedToSpecimen
        {
            // No checks on set; a null here leaves the OBX line out of the rebuilt text.
            get { return _observationRelatedToSpecimen; }
            set { _observationRelatedToSpecimen = value; }
        }

        ///<Summary>
        /// Description  : 
        /// Usage        : Optional
        /// Cardinality  : [0..*]
        ///</Summary>

        private PRT_Segment[] _participationForObservation;

        ///<Summary>
        /// Description  : 
        /// Usage        : Optional
        /// Cardinality  : [0..*]
        ///</Summary>
        public PRT_Segment[] participationForObservation
        {
            // After parsing this is an array, possibly empty; null set by a caller is tolerated
            // when writing.
            get { return _participationForObservation; }
            set { _participationForObservation = value; }
        }


        public ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN_PATIENT_OBSERVATION_Structure()
            : base()
        {
        }

        /// <summary>
        /// Applies the standard HL7 delimiters: '|' for fields and '^', '~', '\\', '&amp;' for
        /// components, repetitions, escapes and subcomponents.
        /// </summary>
        public ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN_PATIENT_OBSERVATION_Structure(string[] segments)
            : this(segments, '|', new char[4] { '^', '~', '\\', '&' })
        {
        }

        public ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN_PATIENT_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base()
        {
            // Lines and delimiters go unchanged to the base class's StructureParser.
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        #region Parser
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // The ID is the first three characters of the first line; an empty array or a first
            // line shorter than three characters throws here.
            string p = segments[i].Substring(0, 3);

            List<PRT_Segment> PRT_s = new List<PRT_Segment>();

            // When the run starts with something other than OBX, the property stays null and the
            // line is tested as a PRT instead.
            if (p == "OBX")
            {
                observationRelatedToSpecimen = new OBX_Segment(segments[i++], fieldSeperator, encodingChars);
                // Past the end of the array p is the empty string, which ends the PRT loop.
                p = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }


            // Reads PRT lines until another ID appears; for OBX, PRT, PRT, OBX two entries are
            // kept and the second OBX is not read by this object.
            while (p == "PRT")
            {
                 PRT_s.Add( new PRT_Segment(segments[i++], fieldSeperator, encodingChars) );
                p = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }


            // Always set, even when no PRT followed, so the array is never null after parsing.
            participationForObservation = PRT_s.ToArray();


        }
        #endregion


        #region Contains
        /// <summary>
        /// Both IDs that may occur in this group; a parent ends the group's lines at the first
        /// other ID.
        /// </summary>
        public static bool Contains(string str)
        {
            if ( str == "OBX") return true;
            if ( str == "PRT") return true;
            return false;
        }
        #endregion

        #region StartOfStructure
        /// <summary>
        /// OBX alone starts the group, so each OBX in a parent's run begins a separate observation.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if ( str== "OBX") return true;
            return false;
        }
        #endregion


        #region StructureToString
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder builder = new StringBuilder();
            StringBuilder tempStr = new StringBuilder();
            // Each segment is preceded by '\r', so OBX with one PRT gives "\rOBX…\rPRT…", with no
            // separator at the end.
            char SegEnd = '\r';

            if (observationRelatedToSpecimen != null) {builder.Append(SegEnd+observationRelatedToSpecimen.ToString(fieldSeperator, encodingChars));}

            // A null or empty participation array adds nothing to the output.
            if (participationForObservation != null && participationForObservation.Count() > 0)
            {
                foreach(PRT_Segment temp in participationForObservation)
                {
                    tempStr.Append(SegEnd);
                    tempStr.Append(temp.ToString(fieldSeperator,encodingChars));
                }
                builder.Append(tempStr);
                tempStr = new StringBuilder();
            }



            return builder.ToString();
        }
        #endregion
    }}
