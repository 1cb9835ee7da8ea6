/*
 * Groups the segments of one patient entry (PID, PD1, MRG and PV1) into typed segment objects and
 * writes them back out as text. Parser walks the segment strings once in that fixed order and
 * takes at most one of each. StructureToString emits whichever segments are present, in the same
 * order. The static Contains and StartOfStructure let an enclosing parser tell which names belong
 * to this group and which one opens it.
 */
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
    public class ADT_A39_PATIENT_Structure : Structure
    {
        private PID_Segment _patientIdentification;
        public PID_Segment patientIdentification { get { return _patientIdentification; } set { _patientIdentification = value; } }
        private PD1_Segment _additionalDemographics;
        public PD1_Segment additionalDemographics { get { return _additionalDemographics; } set { _additionalDemographics = value; } }
        private MRG_Segment _mergeInformation;
        public MRG_Segment mergeInformation { get { return _mergeInformation; } set { _mergeInformation = value; } }
        private PV1_Segment _patientVisit;
        public PV1_Segment patientVisit { get { return _patientVisit; } set { _patientVisit = value; } }
        
        public ADT_A39_PATIENT_Structure() : base() { }

        /// <summary>
        /// With no separators given, '|' is the field separator and '^', '~', backslash and '&amp;'
        /// are the encoding characters.
        /// </summary>
        public ADT_A39_PATIENT_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }

        public ADT_A39_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }
        
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Needs at least one segment of three or more characters; an empty array or a shorter
            // first string throws at the first Substring. Each step below compares the current
            // three-letter name, consumes the segment on a match by advancing i, and then reads
            // the next name.
            int i = 0;
            string name = segments[i].Substring(0, 3);
            
            
            #region PID
            if (name == "PID") {
                patientIdentification = new PID_Segment(segments[i++], fieldSeperator, encodingChars);
                // Past the last segment the name becomes the empty string, which matches no later
                // check, so no index beyond the array is read.
                name = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            #endregion
            
            #region PD1
            if (name == "PD1") {
                additionalDemographics = new PD1_Segment(segments[i++], fieldSeperator, encodingChars);
                name = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            #endregion
            
            #region MRG
            if (name == "MRG") {
                mergeInformation = new MRG_Segment(segments[i++], fieldSeperator, encodingChars);
                name = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            #endregion
            
            #region PV1
            // The order is binding. For PID, PV1, MRG the PD1 and MRG checks are passed over and
            // PV1 is taken. The trailing MRG is left unread because no check follows PV1.
            if (name == "PV1") {
                patientVisit = new PV1_Segment(segments[i++], fieldSeperator, encodingChars);
                name = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            #endregion
            
        }


        /// <summary>
        /// Accepts exactly the four names Parser can consume.
        /// </summary>
        public static new bool Contains(string str) {
            if (str == "PID") return true;
            if (str == "PD1") return true;
            if (str == "MRG") return true;
            if (str == "PV1") return true;
            return false;
        }
        
        /// <summary>
        /// In a grouping loop like the one in CQU_I19_GOAL_Structure.Parser, only a PID marks where
        /// a new patient group begins.
        /// </summary>
        public static bool StartOfStructure(string str) {
            if (str == "PID") return true;
            return false;
        }

        /// <summary>
        /// Each present segment is written after a carriage return, so a non-empty result starts
        /// with '\r'. When all four are null, as after the parameterless constructor, the result is
        /// empty.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder builder = new StringBuilder();
            StringBuilder structureBuilder = new StringBuilder();
            char newLine = '\r';
            
            if (patientIdentification != null) builder.Append(newLine + patientIdentification.ToString(fieldSeperator, encodingChars));

            if (additionalDemographics != null) builder.Append(newLine + additionalDemographics.ToString(fieldSeperator, encodingChars));

            if (mergeInformation != null) builder.Append(newLine + mergeInformation.ToString(fieldSeperator, encodingChars));

            if (patientVisit != null) builder.Append(newLine + patientVisit.ToString(fieldSeperator, encodingChars));

            return builder.ToString();
        }

    }
}
