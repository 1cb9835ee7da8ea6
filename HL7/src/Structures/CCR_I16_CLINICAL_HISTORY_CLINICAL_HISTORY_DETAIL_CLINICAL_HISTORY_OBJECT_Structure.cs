/*
 * Holds one clinical history object group of a CCR_I16 message, which is up to eleven optional
 * segments, each kept in its own property. The constructors hand a raw segment array and
 * separators to the base StructureParser. Parser then walks the array once in a fixed tag order
 * and takes at most one segment per tag. Contains and StartOfStructure are static tag tests that
 * let a caller decide which raw segments belong to such a group and where a new group begins.
 * StructureToString writes the set segments back in the same order Parser reads them, so parsing
 * and then writing keeps the known segments in sequence.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using HL7.Segments;

namespace HL7.Structures
{
    /// <summary>
    /// CCR_I16_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT message structure.
    /// </summary> 
    /// <remarks>
    /// Message Type:  CCR_I16 
    /// </remarks>
    public class CCR_I16_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure : Structure
    {
        /// <summary>
        /// Each field holds at most one segment. A field stays null when its tag was absent or out
        /// of order in the parsed input, and StructureToString skips null fields.
        /// </summary>
        private OBR_Segment _observation;
        private ODS_Segment _dietaryOrderSupplPrefer;
        private PR1_Segment _procedure;
        private RF1_Segment _referralInformation;
        private AL1_Segment _allergyInformation;
        private IAM_Segment _patientAdverseReactionInformation;
        private ACC_Segment _accidentInformation;
        private RMI_Segment _riskManagementIncident;
        private DB1_Segment _disabilityInformation;
        private DG1_Segment _diagnosis;
        private DRG_Segment _diagnosisRelatedGroup;

        /// <summary>
        /// OBR (Observation Request)
        /// </summary>
        public OBR_Segment observation { get { return _observation; } set {_observation = value;}}
        /// <summary>
        /// ODS (Dietary Orders, Supplements and Preferences Segment)
        /// </summary>
        public ODS_Segment dietaryOrderSupplPrefer { get { return _dietaryOrderSupplPrefer; } set {_dietaryOrderSupplPrefer = value;}}
        /// <summary>
        /// PR1 (Procedures)
        /// </summary>
        public PR1_Segment procedure { get { return _procedure; } set {_procedure = value;}}
        /// <summary>
        /// RF1 (Referral Information)
        /// </summary>
        public RF1_Segment referralInformation { get { return _referralInformation; } set {_referralInformation = value;}}
        /// <summary>
        /// AL1 (Patient Allergy Information)
        /// </summary>
        public AL1_Segment allergyInformation { get { return _allergyInformation; } set {_allergyInformation = value;}}
        /// <summary>
        /// IAM (Patient Adverse Reaction Information)
        /// </summary>
        public IAM_Segment patientAdverseReactionInformation { get { return _patientAdverseReactionInformation; } set {_patientAdverseReactionInformation = value;}}
        /// <summary>
        /// ACC (Accident Segment)
        /// </summary>
        public ACC_Segment accidentInformation { get { return _accidentInformation; } set {_accidentInformation = value;}}
        /// <summary>
        /// RMI (Risk Management Incident)
        /// </summary>
        public RMI_Segment riskManagementIncident { get { return _riskManagementIncident; } set {_riskManagementIncident = value;}}
        /// <summary>
        /// DB1 (Disability Information)
        /// </summary>
        public DB1_Segment disabilityInformation { get { return _disabilityInformation; } set {_disabilityInformation = value;}}
        /// <summary>
        /// DG1 (Diagnosis)
        /// </summary>
        public DG1_Segment diagnosis { get { return _diagnosis; } set {_diagnosis = value;}}
        /// <summary>
        /// DRG (Diagnosis Related Group)
        /// </summary>
        public DRG_Segment diagnosisRelatedGroup { get { return _diagnosisRelatedGroup; } set {_diagnosisRelatedGroup = value;}}
        
        /// <summary>
        /// Empty Constructor
        /// </summary>
        public CCR_I16_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure() {}
        /// <summary>
        /// Auto parse HL7 Message.
        /// </summary>
        /// <param name="segments">
        /// Array of String hl7 segments that are defined in this 
        /// structure.
        /// </param> 
        public CCR_I16_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure(string[] segments)
        {
            // With no separators given, the standard HL7 defaults are used: '|' between fields,
            // and caret, tilde, backslash and ampersand as the encoding characters, in that order.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        /// <summary>
        /// Auto parse HL7 Message.
        /// </summary>
        /// <param name="segments">
        /// Array of String hl7 segments that are defined in this 
        /// structure.
        /// </param>
        /// <param name="fieldSeperator">
        /// HL7 default field sepeator
        /// </param>
        /// <param name="encodingChars">
        /// HL7 default encoding characters
        /// </param>
        public CCR_I16_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Use this overload when the input uses delimiters other than the defaults; the same
            // values reach every segment built in Parser.
            StructureParser(segments, fieldSeperator, encodingChars);
        }
      
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // pos indexes the next unread segment and currSeg holds its three-character tag. The
            // array must hold at least one entry of three or more characters, or the indexing or
            // Substring call throws.
            int pos = 0;
            string currSeg = segments[pos].Substring(0, 3);


            // OBR (Observation Request)
            if (currSeg == "OBR")
            {

                // On a matching tag the segment is built from the raw string, and pos moves past
                // it.
                observation = new OBR_Segment(segments[pos++], fieldSeperator, encodingChars);
                // The next tag is read only when one remains. Otherwise currSeg becomes empty, so
                // every later tag test fails and the method ends without reading past the array.
                currSeg = pos < segments.Length ? segments[pos].Substring(0, 3) : "";
            }

            // ODS (Dietary Orders, Supplements and Preferences Segment)
            if (currSeg == "ODS")
            {

                // The tests run in a fixed sequence and each tag is tested only once. Input [DG1,
                // OBR] sets only diagnosis: OBR, ODS and the rest fail on DG1, DG1 matches,
                // currSeg becomes OBR, the DRG test fails, and the OBR segment is left unread.
                dietaryOrderSupplPrefer = new ODS_Segment(segments[pos++], fieldSeperator, encodingChars);
                currSeg = pos < segments.Length ? segments[pos].Substring(0, 3) : "";
            }

            // PR1 (Procedures)
            if (currSeg == "PR1")
            {

                // A repeated tag is not collected. For [PR1, PR1] the first segment fills
                // procedure and the second is ignored, since no later test matches PR1.
                procedure = new PR1_Segment(segments[pos++], fieldSeperator, encodingChars);
                currSeg = pos < segments.Length ? segments[pos].Substring(0, 3) : "";
            }

            // RF1 (Referral Information)
            if (currSeg == "RF1")
            {

                referralInformation = new RF1_Segment(segments[pos++], fieldSeperator, encodingChars);
                currSeg = pos < segments.Length ? segments[pos].Substring(0, 3) : "";
            }

            // AL1 (Patient Allergy Information)
            if (currSeg == "AL1")
            {

                allergyInformation = new AL1_Segment(segments[pos++], fieldSeperator, encodingChars);
                currSeg = pos < segments.Length ? segments[pos].Substring(0, 3) : "";
            }

            // IAM (Patient Adverse Reaction Information)
            if (currSeg == "IAM")
            {

                patientAdverseReactionInformation = new IAM_Segment(segments[pos++], fieldSeperator, encodingChars);
                currSeg = pos < segments.Length ? segments[pos].Substring(0, 3) : "";
            }

            // ACC (Accident Segment)
            if (currSeg == "ACC")
            {

                accidentInformation = new ACC_Segment(segments[pos++], fieldSeperator, encodingChars);
                currSeg = pos < segments.Length ? segments[pos].Substring(0, 3) : "";
            }

            // RMI (Risk Management Incident)
            if (currSeg == "RMI")
            {

                riskManagementIncident = new RMI_Segment(segments[pos++], fieldSeperator, encodingChars);
                currSeg = pos < segments.Length ? segments[pos].Substring(0, 3) : "";
            }

            // DB1 (Disability Information)
            if (currSeg == "DB1")
            {

                disabilityInformation = new DB1_Segment(segments[pos++], fieldSeperator, encodingChars);
                currSeg = pos < segments.Length ? segments[pos].Substring(0, 3) : "";
            }

            // DG1 (Diagnosis)
            if (currSeg == "DG1")
            {

                diagnosis = new DG1_Segment(segments[pos++], fieldSeperator, encodingChars);
                currSeg = pos < segments.Length ? segments[pos].Substring(0, 3) : "";
            }

            // DRG (Diagnosis Related Group)
            if (currSeg == "DRG")
            {

                // DRG is the last test, so any segments still unread after this point are dropped
                // without error.
                diagnosisRelatedGroup = new DRG_Segment(segments[pos++], fieldSeperator, encodingChars);
                currSeg = pos < segments.Length ? segments[pos].Substring(0, 3) : "";
            }


        }
        
        /// <summary>
        /// Reports whether a three-character tag is one of the eleven this group can hold; a caller
        /// can keep gathering segments for the group while this stays true. The comparison is exact
        /// and case-sensitive, so null, an empty string or "obr" all give false.
        /// </summary>
        public static bool Contains(string str)
        {

            if(str == "OBR")
            {
                return true;
            }
            else if(str == "ODS")
            {
                return true;
            }
            else if(str == "PR1")
            {
                return true;
            }
            else if(str == "RF1")
            {
                return true;
            }
            else if(str == "AL1")
            {
                return true;
            }
            else if(str == "IAM")
            {
                return true;
            }
            else if(str == "ACC")
            {
                return true;
            }
            else if(str == "RMI")
            {
                return true;
            }
            else if(str == "DB1")
            {
                return true;
            }
            else if(str == "DG1")
            {
                return true;
            }
            else if(str == "DRG")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Only OBR marks the start of a new group. A caller splitting a run of tags into several
        /// groups begins a new one at each OBR, and a run that starts with, for example, DG1 is not
        /// seen as a new group.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "OBR") 
            {
                return true;
            }
            else return false;

        }
        
        /// <summary>
        /// Builds the text from the set segments in parse order and puts sep before each one. The
        /// result therefore starts with sep, and it is an empty string when no segment is set.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
			StringBuilder str = new StringBuilder();
            StringBuilder tempStr = new StringBuilder();
            // sep, converted from HL7Constants.ASCII_CR, is the separator written before every
            // segment.
            char sep = Convert.ToChar(HL7Constants.ASCII_CR);
            
            if(observation != null)
            {
                // The field separator and encoding characters given here are passed to each
                // segment's ToString, so the output can use different delimiters from the parsed
                // input.
                str.Append(sep + observation.ToString(fieldSeperator,encodingChars));
            }
            
            if(dietaryOrderSupplPrefer != null)
            {
                str.Append(sep + dietaryOrderSupplPrefer.ToString(fieldSeperator,encodingChars));
            }
            
            if(procedure != null)
            {
                str.Append(sep + procedure.ToString(fieldSeperator,encodingChars));
            }
            
            if(referralInformation != null)
            {
                str.Append(sep + referralInformation.ToString(fieldSeperator,encodingChars));
            }
            
            if(allergyInformation != null)
            {
                str.Append(sep + allergyInformation.ToString(fieldSeperator,encodingChars));
            }
            
            if(patientAdverseReactionInformation != null)
            {
                str.Append(sep + patientAdverseReactionInformation.ToString(fieldSeperator,encodingChars));
            }
            
            if(accidentInformation != null)
            {
                str.Append(sep + accidentInformation.ToString(fieldSeperator,encodingChars));
            }
            
            if(riskManagementIncident != null)
            {
                str.Append(sep + riskManagementIncident.ToString(fieldSeperator,encodingChars));
            }
            
            if(disabilityInformation != null)
            {
                str.Append(sep + disabilityInformation.ToString(fieldSeperator,encodingChars));
            }
            
            if(diagnosis != null)
            {
                str.Append(sep + diagnosis.ToString(fieldSeperator,encodingChars));
            }
            
            if(diagnosisRelatedGroup != null)
            {
                str.Append(sep + diagnosisRelatedGroup.ToString(fieldSeperator,encodingChars));
            }

			// Example: with only observation and diagnosis set, the result is sep, the OBR text,
			// sep, then the DG1 text.
			return str.ToString();
		}
    }
}
