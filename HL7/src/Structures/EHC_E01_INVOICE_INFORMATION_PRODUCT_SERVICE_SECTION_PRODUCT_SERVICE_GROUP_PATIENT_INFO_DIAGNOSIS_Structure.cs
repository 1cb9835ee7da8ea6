/*
 * Parses and rebuilds an HL7 group made of an optional DG1 segment and a trailing run of NTE
 * segments. Given the lines and delimiters, the constructors call the inherited StructureParser.
 * The overriding Parser steps an index through the array, takes DG1 at most once, then takes every
 * consecutive NTE and stores them as an array. StructureToString reverses this, writing DG1 and
 * each NTE with a leading '\r'. Contains accepts DG1 and NTE while StartOfStructure accepts only
 * DG1, so a caller can split a longer segment list into groups at each DG1.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using HL7.Description.Segments;
using HL7.Segments;

/// <summary>
/// Represents the HL7 message sturcture EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_DIAGNOSIS. This structure is defined by
/// the following message definitions:
/// EHC_E01
/// UNKNOWN
/// </summary>
/// <remarks>
/// Generic HL7 Structure, custom classes should be derived from this class
/// </remarks>
namespace HL7.Structures
{
    public class EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_DIAGNOSIS_Structure : Structure
    {
        private DG1_Segment dg1;
        /// <summary>
        /// This stays null until Parser runs or a caller sets it; Parser always stores an array,
        /// possibly an empty one.
        /// </summary>
        private NTE_Segment[] nteSegments;

        /// <summary>
        /// Gets or sets the DG1-diagnosis Segment
        /// </summary>
        public DG1_Segment diagnosis { get => dg1; set => dg1 = value; }
        /// <summary>
        /// Gets or sets the NTE-Notes and Comments Segment
        /// </summary>
        public NTE_Segment[] notesAndComments { get => nteSegments; set => nteSegments = value; }

        public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_DIAGNOSIS_Structure()
        {
        }

        public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_DIAGNOSIS_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_DIAGNOSIS_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int segmentIndex = 0;
            // The first element must be present and hold at least three characters.
            string segmentId = segments[segmentIndex].Substring(0, 3);

            List<NTE_Segment> segmentListNTE_Segments = new List<NTE_Segment>();

            // If the group does not start with DG1, diagnosis stays null and parsing falls through
            // to the NTE loop, so input that starts with NTE still fills the notes.
            if (segmentId == "DG1")
            {
                diagnosis = new DG1_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                segmentId = (segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "");
            }
            while (segmentId == "NTE")
            {
                {
                    segmentListNTE_Segments.Add(new NTE_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
                    // Once the index passes the last line the ID becomes "", which ends the loop
                    // without reading out of range.
                    segmentId = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
                }
            }

            notesAndComments = segmentListNTE_Segments.ToArray();
        }

        public static bool Contains(string str)
        {
            if (str == "DG1")
                return true;
            if (str == "NTE")
                return true;
            return false;
        }

        public static bool StartOfStructure(string str)
        {
            if (str == "DG1")
                return true;
            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder builder1 = new StringBuilder();
            StringBuilder builder2 = new StringBuilder();
            char separator = '\r';

            if (diagnosis != null) builder1.Append(separator + diagnosis.ToString(fieldSeperator, encodingChars));
            // For example, DG1 plus two NTEs gives "\rDG1...\rNTE...\rNTE...". With diagnosis null
            // and no notes, the result is an empty string.
            if (notesAndComments != null && notesAndComments.Count() != 0)
            {
                foreach (NTE_Segment segment in notesAndComments)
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
