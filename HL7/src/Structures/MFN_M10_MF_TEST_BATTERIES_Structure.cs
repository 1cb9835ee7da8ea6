using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using HL7;
using HL7.Segments;

namespace HL7.Structures
{
    /// <summary>
    /// Represents the HL7 structure MFN_M10_MF_TEST_BATTERIES_Structure.
    /// </summary>
    /// <remarks>
    /// Last updated for HL7 version : 2.6
    /// </remarks>
    public class MFN_M10_MF_TEST_BATTERIES_Structure : Structure
    {
        private MFE_Segment mMasterFileEntry;
        private OM1_Segment mGeneralSegmentFieldsThatApplyToMostObservations;
        private MFN_M10_MF_TEST_BATTERIES_MF_TEST_BATT_DETAIL_Structure mMfTestBattDetail;
        /// <summary>
        /// MFE
        /// </summary>
        public MFE_Segment masterFileEntry { get { return mMasterFileEntry;  } set { this.mMasterFileEntry = value; } }
        /// <summary>
        /// OM1
        /// </summary>
        public OM1_Segment generalSegmentFieldsThatApplyToMostObservations { get { return mGeneralSegmentFieldsThatApplyToMostObservations;  } set { this.mGeneralSegmentFieldsThatApplyToMostObservations = value; } }
        /// <summary>
        /// MFN_M10_MF_TEST_BATTERIES_MF_TEST_BATT_DETAIL
        /// </summary>
        public MFN_M10_MF_TEST_BATTERIES_MF_TEST_BATT_DETAIL_Structure mfTestBattDetail { get { return mMfTestBattDetail;  } set { this.mMfTestBattDetail = value; } }
        public MFN_M10_MF_TEST_BATTERIES_Structure() : base()
        {
        }
        /// <summary>
        /// Initializes a new instance of the MFN_M10_MF_TEST_BATTERIES_Structure class, parsing the provided message.
        /// </summary>
        /// <param name="segments">The segments making up this structure.</param>
        public MFN_M10_MF_TEST_BATTERIES_Structure(string[] segments) : base()
        {
            // Use the default delimiters
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        /// <summary>
        /// Initializes a new instance of the MFN_M10_MF_TEST_BATTERIES_Structure class, parsing the provided message with the given delimiters.
        /// </summary>
        /// <param name="segments">The segments making up this structure.</param>
        /// <param name="fieldSeperator">The field(|) delimiter.</param>
        /// <param name="encodingChars">The default HL7 encoding characters.</param>
        public MFN_M10_MF_TEST_BATTERIES_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base()
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
        /// <summary>
        /// Populate the structure with the given segments
        /// </summary>
        /// <param name="segments">The segments to parse</param>
        /// <param name="fieldSeperator">The field(|) delimiter.</param>
        /// <param name="encodingChars">The default HL7 encoding characters.</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Parsing always reads segments[0], so an empty array throws; each segment needs at
            // least three characters for Substring(0, 3).
            int iSegment = 0;
            // 1) Detect which segment we are starting with.
            string strSegName = segments[iSegment].Substring(0, 3);
            // Match zero or one instance of <see cref="MFE_Segment"/>
            if (strSegName == "MFE")
            {
                // Parse an instance of the segment
              masterFileEntry = new MFE_Segment(segments[iSegment++], fieldSeperator, encodingChars);
                // Determine if there is another instance of this segment
                strSegName = (iSegment < segments.Length) ? segments[iSegment].Substring(0, 3) : "";
            }
            // Match zero or one instance of <see cref="OM1_Segment"/>
            if (strSegName == "OM1")
            {
                // Parse an instance of the segment
              generalSegmentFieldsThatApplyToMostObservations = new OM1_Segment(segments[iSegment++], fieldSeperator, encodingChars);
                // Determine if there is another instance of this segment
                strSegName = (iSegment < segments.Length) ? segments[iSegment].Substring(0, 3) : "";
            }
            // Match zero or one instance of the MFN_M10_MF_TEST_BATTERIES_MF_TEST_BATT_DETAIL structure
            if (MFN_M10_MF_TEST_BATTERIES_MF_TEST_BATT_DETAIL_Structure.Contains(strSegName))
            {
                // Only one detail group is kept: every following segment the detail group claims
                // is buffered into a single instance, with no split on a start segment.
                List<string> tempSegments = new List<string>();
                while(MFN_M10_MF_TEST_BATTERIES_MF_TEST_BATT_DETAIL_Structure.Contains(strSegName))
                {
                    // Store the segment
                    tempSegments.Add(segments[iSegment++]);
                    // Peek at the next segment
                    if (iSegment < segments.Length)
                    {
                        // The name of the next segment is peeked at without consuming it, so a
                        // segment outside the group stays for the caller.
                        strSegName = segments[iSegment].Substring(0, 3);
                    }
                    else
                    {
                        // No more segments left
                        strSegName = "";
                        // Breaking at the end of input still reaches the build below, so the
                        // buffered detail is kept.
                        break;
                    }
                }
                // Store the structure
                mfTestBattDetail = new MFN_M10_MF_TEST_BATTERIES_MF_TEST_BATT_DETAIL_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars);
            }
        }
        /// <summary>
        /// Determine if the provided segment is contained within this structure
        /// </summary>
        /// <param name="str">Segment, e.g. PID</param>
        /// <returns>True if segment is part of group, else false</returns>
        public static bool Contains(string str)
        {
            // Membership includes MFE, OM1 and any name the detail group claims, so the parent can
            // route all of those here.
            switch (str)
            {
                case "MFE":
                    return true;
                case "OM1":
                    return true;
            }
            if(MFN_M10_MF_TEST_BATTERIES_MF_TEST_BATT_DETAIL_Structure.Contains(str))
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Determine if the provided segment is the start of the structure
        /// </summary>
        /// <param name="str">Segment, e.g. PID</param>
        /// <returns>True if segment is should mark a new instance of a structure group</returns>
        public static bool StartOfStructure(string str)
        {
            switch (str)
            {
                // Only MFE starts a new instance of this group.
                case "MFE":
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Return the current structure as a string
        /// </summary>
        /// <param name="fieldSeperator">The field(|) delimiter.</param>
        /// <param name="encodingChars">The default HL7 encoding characters.</param>
        /// <returns></returns>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder buffer = new StringBuilder();
            StringBuilder current = new StringBuilder();
            // Each single segment is prefixed with a carriage return; the nested detail group adds
            // its own separators.
            char newLine = '\r';
            // Add MFE
            if (masterFileEntry != null)
            {
                buffer.Append(newLine + masterFileEntry.ToString(fieldSeperator, encodingChars));
            }
            // Add OM1
            if (generalSegmentFieldsThatApplyToMostObservations != null)
            {
                buffer.Append(newLine + generalSegmentFieldsThatApplyToMostObservations.ToString(fieldSeperator, encodingChars));
            }
            // Add MFN_M10_MF_TEST_BATTERIES_MF_TEST_BATT_DETAIL
            if (mfTestBattDetail != null)
            {
            buffer.Append(mfTestBattDetail.ToString(fieldSeperator, encodingChars));
            }
            return buffer.ToString();
        }
    }
}
