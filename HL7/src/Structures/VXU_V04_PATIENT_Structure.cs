/*
 * Holds the optional PV1 and PV2 pair of a VXU^V04 patient group. It reads them from an array of
 * segment strings and writes them back, each after a carriage return. The constructors call
 * StructureParser, using '|' and the default encoding characters when none are given. The static
 * Contains and StartOfStructure test a segment type: PV1 and PV2 belong to the group, but only PV1
 * starts it.
 */
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
    public class VXU_V04_PATIENT_Structure : Structure
    {
        #region Properties
        /// <summary>
        /// PV1
        /// </summary>
        public PV1_Segment patientVisit { get; set; }

        /// <summary>
        /// PV2
        /// </summary>
        public PV2_Segment patientVisitAdditionalInfo { get; set; }
        #endregion

        #region constructors
        public VXU_V04_PATIENT_Structure()
        {
        }

        public VXU_V04_PATIENT_Structure(string[] segments)
        {
            StructureParser(segments, '|',
                new char[]{ '^', '~', '\\', '&' });
        }

        public VXU_V04_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
        #endregion

        #region methods

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            #region defining variables

            // Reading starts at index 0, with no header to skip. The array must have at least one
            // entry, at least three characters long, or the next line throws.
            int segmentCount = 0;
            string segmentType = segments[segmentCount].Substring(0, 3);


            #endregion

            #region  Segment PV1 (patientVisit)
            // If the first segment is PV2, PV1 is left null and PV2 is still read; if it is
            // neither, nothing is read. Only the first two entries can be read.
            if (segmentType == "PV1")
            {
                patientVisit = new PV1_Segment(segments[segmentCount++], fieldSeperator, encodingChars);
                segmentType = segmentCount < segments.Length ? segments[segmentCount].Substring(0, 3) : "";
            }
            #endregion

            #region  Segment PV2 (patientVisitAdditionalInfo)
            if (segmentType == "PV2")
            {
                patientVisitAdditionalInfo = new PV2_Segment(segments[segmentCount++], fieldSeperator, encodingChars);
                segmentType = segmentCount < segments.Length ? segments[segmentCount].Substring(0, 3) : "";
            }
            #endregion

        }

        //returns if the string passes in is in the structure
        public static bool Contains(string str)
        {
            if (str == "PV1")
                return true;
            else if (str == "PV2")
                return true;
            else
                return false;
        }

        //returns if the string passes in is the start of the structure
        public static bool StartOfStructure(string str)
        {
            // Only PV1 opens the group, so Contains reports a lone PV2 as part of it, but this
            // method does not report it as a start.
            if (str == "PV1")
                return true;
            else
                return false;
        }
        #endregion
        #region serialization

        /// <summary>
        /// Each present segment is written after a carriage return, so the result starts with '\r'.
        /// When both segments are null, the result is empty.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder totalString = new StringBuilder();
            StringBuilder stringSegment = new StringBuilder();
            char segmentSeperator = '\r';

            //for field like PV1_Segment
            if (patientVisit != null)
            {
                totalString.Append(segmentSeperator + patientVisit.ToString(fieldSeperator, encodingChars));
            }

            //for field like PV2_Segment
            if (patientVisitAdditionalInfo != null)
            {
                totalString.Append(segmentSeperator + patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));
            }

            return totalString.ToString();
        }
        #endregion
    }
}
