/*
 * Reads one RXE segment followed by runs of RXR, RXC and OBX segments from an array of HL7 segment
 * strings, and writes them back in the same order. The constructors pass the lines and delimiters
 * to the inherited StructureParser. The overriding Parser moves an index forward and gathers each
 * repeating run into a list, which becomes an array at the end. StructureToString emits the RXE
 * and then every element of each array, each prefixed with '\r'. Contains lists every segment ID
 * this group accepts, and StartOfStructure names RXE as the one that opens it.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using HL7.Description.Segments;
using HL7.Segments;

/// <summary>
/// Represents the HL7 message sturcture CQU_I19_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL. This structure is defined by
/// the following message definitions:
/// CQU_I19
/// UNKNOWN
/// </summary>
/// <remarks>
/// Generic HL7 Structure, custom classes should be derived from this class
/// </remarks>
namespace HL7.Structures
{
    public class CQU_I19_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure : Structure
    {
        /// <summary>
        /// A single optional segment; it is null when the input did not begin with RXE, or when the
        /// instance came from the parameterless constructor.
        /// </summary>
        private RXE_Segment rxe;
        /// <summary>
        /// After Parser runs, these three arrays are non-null but may be empty. With the
        /// parameterless constructor they stay null until set, which is why StructureToString tests
        /// for null.
        /// </summary>
        private RXR_Segment[] rxrSegments;
        private RXC_Segment[] rxcSegments;
        private OBX_Segment[] obxSegments;

        /// <summary>
        /// Gets or sets the RXE-Pharmacy/Treatment Encoded Order Segment
        /// </summary>
        public RXE_Segment pharmacyTreatmentEncodedOrder { get => rxe; set => rxe = value; }
        /// <summary>
        /// Gets or sets the RXR-Pharmacy/Treatment Route Segment
        /// </summary>
        public RXR_Segment[] pharmacyTreatmentRoute { get => rxrSegments; set => rxrSegments = value; }
        /// <summary>
        /// Gets or sets the RXC-Pharmacy/Treatment Component for RXE Segment
        /// </summary>
        public RXC_Segment[] pharmacyTreatmentComponentForRxe { get => rxcSegments; set => rxcSegments = value; }
        /// <summary>
        /// Gets or sets the OBX-Observation Result Segment
        /// </summary>
        public OBX_Segment[] observationResult { get => obxSegments; set => obxSegments = value; }

        public CQU_I19_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure()
        {
        }

        public CQU_I19_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public CQU_I19_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int segmentIndex = 0;
            // segments[0] must exist and be at least three characters long, otherwise the indexing
            // or Substring throws.
            string segmentId = segments[segmentIndex].Substring(0, 3);

            List<RXR_Segment> segmentListRXR_Segments = new List<RXR_Segment>();
            List<RXC_Segment> segmentListRXC_Segments = new List<RXC_Segment>();
            List<OBX_Segment> segmentListOBX_Segments = new List<OBX_Segment>();

            if (segmentId == "RXE")
            {
                pharmacyTreatmentEncodedOrder = new RXE_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                segmentId = (segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "");
            }
            // Runs are taken strictly in the order RXR, RXC, OBX. For RXE, RXR, RXR, OBX the RXR
            // list gets two entries, the RXC loop is skipped and OBX gets one. An RXR that appears
            // after an RXC is not read.
            while (segmentId == "RXR")
            {
                {
                    // segmentIndex++ consumes the line, and the next ID is computed before the
                    // loop test. Past the last element the ID becomes "", which stops the loop
                    // without an out-of-range read.
                    segmentListRXR_Segments.Add(new RXR_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
                    segmentId = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
                }
            }
            while (segmentId == "RXC")
            {
                {
                    segmentListRXC_Segments.Add(new RXC_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
                    segmentId = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
                }
            }
            while (segmentId == "OBX")
            {
                {
                    segmentListOBX_Segments.Add(new OBX_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
                    segmentId = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
                }
            }

            // The lists are always turned into arrays, so a run with no segments leaves an empty
            // array rather than null.
            pharmacyTreatmentRoute = segmentListRXR_Segments.ToArray();
            pharmacyTreatmentComponentForRxe = segmentListRXC_Segments.ToArray();
            observationResult = segmentListOBX_Segments.ToArray();
        }

        public static bool Contains(string str)
        {
            if (str == "RXE")
                return true;
            if (str == "RXR")
                return true;
            if (str == "RXC")
                return true;
            if (str == "OBX")
                return true;
            return false;
        }

        /// <summary>
        /// Only one ID opens the group; RXR, RXC and OBX are accepted by Contains but never start a
        /// new instance on their own.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "RXE")
                return true;
            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder builder1 = new StringBuilder();
            StringBuilder builder2 = new StringBuilder();
            char separator = '\r';

            if (pharmacyTreatmentEncodedOrder != null) builder1.Append(separator + pharmacyTreatmentEncodedOrder.ToString(fieldSeperator, encodingChars));
            // Null or empty arrays add nothing. Otherwise each segment is written as '\r' plus its
            // text into builder2, which is then appended and replaced so that the next run starts
            // fresh.
            if (pharmacyTreatmentRoute != null && pharmacyTreatmentRoute.Count() != 0)
            {
                foreach (RXR_Segment segment in pharmacyTreatmentRoute)
                {
                    builder2.Append(separator);
                    builder2.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                builder1.Append(builder2);
                builder2 = new StringBuilder();
            }
            if (pharmacyTreatmentComponentForRxe != null && pharmacyTreatmentComponentForRxe.Count() != 0)
            {
                foreach (RXC_Segment segment in pharmacyTreatmentComponentForRxe)
                {
                    builder2.Append(separator);
                    builder2.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                builder1.Append(builder2);
                builder2 = new StringBuilder();
            }
            if (observationResult != null && observationResult.Count() != 0)
            {
                foreach (OBX_Segment segment in observationResult)
                {
                    builder2.Append(separator);
                    builder2.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                builder1.Append(builder2);
                builder2 = new StringBuilder();
            }

            return builder1.ToString();
        }
    }
}
