/*
 * Holds the patient visit group of this laboratory order message: one PV1 segment, an optional PV2
 * segment and any number of PRT segments. The constructors pass a run of segment lines on to the
 * base class. Parser reads them in the set order PV1, PV2, PRT and stops at the first line that
 * fits no remaining step. The static Contains and StartOfStructure methods report which segment
 * IDs belong to the group and which one begins it, so a parent can divide its lines.
 * StructureToString writes the segments back in the same order, each one prefixed by a carriage
 * return.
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
    /// Message Structure   : OML_O39_PATIENT_PATIENT_VISIT
    /// Event               : 
    /// </summary>
    public class OML_O39_PATIENT_PATIENT_VISIT_Structure : Structure
    {
        ///<Summary>
        /// Description  : 
        /// Usage        : Required
        /// Cardinality  : [1..1]
        ///</Summary>
        ///<ValueSet>
        /// HL7Table???
        ///</ValueSet>
        private PV1_Segment _patientVisit;

        ///<Summary>
        /// Description  : 
        /// Usage        : Optional
        /// Cardinality  : [0..1]
        ///</Summary>
        ///<ValueSet>
        /// HL7Table???
        ///</ValueSet>
        private PV2_Segment _patientVisitAdditionalInfo;

        ///<Summary>
        /// Description  : 
        /// Usage        : Optional
        /// Cardinality  : [0..*]
        ///</Summary>

        private PRT_Segment[] _participationForPatientVisit;

        ///<Summary>
        /// Description  : 
        /// Usage        : Required
        /// Cardinality  : [1..1]
        ///</Summary>
        ///<ValueSet>
        /// HL7Table???
        ///</ValueSet>
        public PV1_Segment patientVisit
        {
            // Left null when the parsed run did not start with PV1 or when built without input.
            get { return _patientVisit; }
            set { _patientVisit = value; }
        }

        ///<Summary>
        /// Description  : 
        /// Usage        : Optional
        /// Cardinality  : [0..1]
        ///</Summary>
        ///<ValueSet>
        /// HL7Table???
        ///</ValueSet>
        public PV2_Segment patientVisitAdditionalInfo
        {
            // Set only if a PV2 line stood right after PV1, or first in the run, while parsing.
            get { return _patientVisitAdditionalInfo; }
            set { _patientVisitAdditionalInfo = value; }
        }

        ///<Summary>
        /// Description  : 
        /// Usage        : Optional
        /// Cardinality  : [0..*]
        ///</Summary>
        ///<ValueSet>
        /// HL7Table???
        ///</ValueSet>
        public PRT_Segment[] participationForPatientVisit
        {
            // After parsing this holds an array, possibly empty; a null assigned by a caller is
            // skipped on output.
            get { return _participationForPatientVisit; }
            set { _participationForPatientVisit = value; }
        }


        public OML_O39_PATIENT_PATIENT_VISIT_Structure()
            : base()
        {
        }

        /// <summary>
        /// Applies HL7's usual separators: '|' for fields and '^', '~', '\\', '&amp;' for
        /// components, repetitions, escapes and subcomponents.
        /// </summary>
        public OML_O39_PATIENT_PATIENT_VISIT_Structure(string[] segments)
            : this(segments, '|', new char[4] { '^', '~', '\\', '&' })
        {
        }

        public OML_O39_PATIENT_PATIENT_VISIT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base()
        {
            // Lines and separators are handed unchanged to the base class's StructureParser.
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        #region Parser
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // Segment IDs are the first three characters of a line; an empty array or a too-short
            // first line throws at this point.
            string p = segments[i].Substring(0, 3);

            List<PRT_Segment> PRT_s = new List<PRT_Segment>();

            // Skipped when the first line is not PV1; the same line then gets tested as PV2 and
            // then as PRT.
            if (p == "PV1")
            {
                patientVisit = new PV1_Segment(segments[i++], fieldSeperator, encodingChars);
                // When no lines remain, p is set to the empty string, which none of the following
                // checks accepts.
                p = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }


            // Only a PV2 in this exact position is taken; a later PV2, for example after a PRT, is
            // not read.
            if (p == "PV2")
            {
                patientVisitAdditionalInfo = new PV2_Segment(segments[i++], fieldSeperator, encodingChars);
                p = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }


            // Consumes PRT lines until another ID appears; the run PV1, PRT, PRT, PRT yields three
            // participation entries.
            while (p == "PRT")
            {
                 PRT_s.Add( new PRT_Segment(segments[i++], fieldSeperator, encodingChars) );
                p = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }


            // Assigned even when empty, so a parsed object always has a non-null participation
            // array.
            participationForPatientVisit = PRT_s.ToArray();


        }
        #endregion


        #region Contains
        /// <summary>
        /// Lists every ID allowed in the group; a line with any other ID lies outside it.
        /// </summary>
        public static bool Contains(string str)
        {
            if ( str == "PV1") return true;
            if ( str == "PV2") return true;
            if ( str == "PRT") return true;
            return false;
        }
        #endregion

        #region StartOfStructure
        /// <summary>
        /// PV1 alone marks where a new visit group begins.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if ( str== "PV1") return true;
            return false;
        }
        #endregion


        #region StructureToString
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder builder = new StringBuilder();
            StringBuilder tempStr = new StringBuilder();
            // A '\r' precedes each segment, so the output for PV1 and two PRT lines is
            // "\rPV1…\rPRT…\rPRT…", starting with a separator and not ending with one.
            char SegEnd = '\r';

            if (patientVisit != null) {builder.Append(SegEnd+patientVisit.ToString(fieldSeperator, encodingChars));}
if (patientVisitAdditionalInfo != null) {builder.Append(SegEnd+patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));}
            // A null or zero-length participation array adds nothing.
            if (participationForPatientVisit != null && participationForPatientVisit.Count() > 0)
            {
                foreach(PRT_Segment temp in participationForPatientVisit)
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
