/*
 * Parses and rebuilds the patient part of a schedule response: optional PID, PV1 and PV2 segments,
 * each taken at most once and only in that order, followed by any number of DG1 diagnosis
 * segments. Parser advances one cursor through the segment strings. It fills each property when
 * the current name matches and otherwise leaves it null. StructureToString emits whatever is set
 * in the same order, each segment after a carriage return, so a parsed instance keeps its segment
 * order when written back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HL7.Segments;

namespace HL7.Structures
{
    public class SRR_S01_SCHEDULE_PATIENT_Structure : Structure
    {
        private PID_Segment _patientIdentification;
        private PV1_Segment _patientVisit;
        private PV2_Segment _patientVisitAdditionalInfo;
        private DG1_Segment[] _diagnosis;

        public PID_Segment patientIdentification
        {
            get { return _patientIdentification; }
            set { _patientIdentification = value; }
        }

        public PV1_Segment patientVisit
        {
            get { return _patientVisit; }
            set { _patientVisit = value; }
        }

        public PV2_Segment patientVisitAdditionalInfo
        {
            get { return _patientVisitAdditionalInfo; }
            set { _patientVisitAdditionalInfo = value; }
        }

        public DG1_Segment[] diagnosis
        {
            get { return _diagnosis; }
            set { _diagnosis = value; }
        }

        public SRR_S01_SCHEDULE_PATIENT_Structure() {}

        public SRR_S01_SCHEDULE_PATIENT_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
        }

        public SRR_S01_SCHEDULE_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Precondition: at least one segment, each at least three characters long. Every step is
        /// optional, so missing segments are skipped: for PID, DG1, DG1 the visit properties stay
        /// null and diagnosis holds two entries. A segment out of order, such as a PV1 after a DG1,
        /// stops parsing and is ignored.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int segPosition = 0;
            string currentSegment = segments[segPosition].Substring(0, 3);
            List<DG1_Segment> diagnosis = new List<DG1_Segment>();
            if (currentSegment == "PID")
            {
                patientIdentification = new PID_Segment(segments[segPosition++], fieldSeperator, encodingChars);
                // When the array is used up the name becomes empty, so each later check fails
                // instead of indexing past the end.
                currentSegment = (segPosition < segments.Length) ? segments[segPosition].Substring(0, 3) : "";
            }

            if (currentSegment == "PV1")
            {
                patientVisit = new PV1_Segment(segments[segPosition++], fieldSeperator, encodingChars);
                currentSegment = (segPosition < segments.Length) ? segments[segPosition].Substring(0, 3) : "";
            }

            if (currentSegment == "PV2")
            {
                patientVisitAdditionalInfo = new PV2_Segment(segments[segPosition++], fieldSeperator, encodingChars);
                currentSegment = (segPosition < segments.Length) ? segments[segPosition].Substring(0, 3) : "";
            }

            while (currentSegment == "DG1")
            {
                diagnosis.Add(new DG1_Segment(segments[segPosition++], fieldSeperator, encodingChars));
                currentSegment = (segPosition < segments.Length) ? segments[segPosition].Substring(0, 3) : "";
            }
            // The array is assigned even when no DG1 was read, giving an empty array instead of
            // null.
            this.diagnosis = diagnosis.ToArray();

        }

        /// <summary>
        /// Returns true for all four names this group reads, so an enclosing parser can tell
        /// whether a segment belongs here. Only PID opens the group, as StartOfStructure shows.
        /// </summary>
        public static bool Contains(string str)
        {
            switch (str)
            {
                case "PID":
                case "PV1":
                case "PV2":
                case "DG1":
                    return true;
            }
            return false;
        }

        public static bool StartOfStructure(string str)
        {
            // Structure only contains one possible StartOfStructure, so we can check against that
            switch (str)
            {
                case "PID":
                    return true;
            }
            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            System.Text.StringBuilder repeatingBuilder = new System.Text.StringBuilder();
            char cr = (char) HL7Constants.ASCII_CR;

            if (patientIdentification != null)
            {
                builder.Append(cr + patientIdentification.ToString(fieldSeperator, encodingChars));
            }

            if (patientVisit != null)
            {
                builder.Append(cr + patientVisit.ToString(fieldSeperator, encodingChars));
            }

            if (patientVisitAdditionalInfo != null)
            {
                builder.Append(cr + patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));
            }

            // Null means the instance was built with the default constructor and never filled;
            // empty means it was parsed without any DG1.
            if (diagnosis != null && diagnosis.Count() != 0)
            {
                foreach (var seg in diagnosis)
                {
                    repeatingBuilder.Append(cr);
                    repeatingBuilder.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(repeatingBuilder);
                repeatingBuilder = new System.Text.StringBuilder();
            }

            return builder.ToString();
        }


    }
}
