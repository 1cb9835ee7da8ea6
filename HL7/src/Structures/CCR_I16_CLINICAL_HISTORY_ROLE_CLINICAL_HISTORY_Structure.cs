using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Diagnostics;
using HL7.Segments;

namespace HL7.Structures
{
    /// <summary>
    /// CCR_I16_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY message structure.
    /// </summary> 
    /// <remarks>
    /// Message Type:  CCR_I16 
    /// </remarks>
    public class CCR_I16_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure : Structure
    {
        private VAR_Segment[] _varianceClinicalHistory;
        private CCR_I16_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure _roleClinicalHistoryObject;

        /// <summary>
        /// VAR (Variance)
        /// </summary>
        public VAR_Segment[] varianceClinicalHistory { get { return _varianceClinicalHistory; } set {_varianceClinicalHistory = value;}}
        /// <summary>
        /// Dynamic Group containing the following segments
        /// <remarks>
        ///OBR (Observation Request)
        /// ODS (Dietary Orders, Supplements and Preferences Segment)
        /// PR1 (Procedures)
        /// RF1 (Referral Information)
        /// AL1 (Patient Allergy Information)
        /// IAM (Patient Adverse Reaction Information)
        /// ACC (Accident)
        /// RMI (Risk Management Incident)
        /// DB1 (Disability Information)
        /// DG1 (Diagnosis)
        /// DRG (Diagnosis Related Group)
        /// </remarks>
        /// </summary>
        public CCR_I16_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure roleClinicalHistoryObject { get { return _roleClinicalHistoryObject; } set {_roleClinicalHistoryObject = value;}}
        
        /// <summary>
        /// Empty Constructor
        /// </summary>
        public CCR_I16_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure() {}
        /// <summary>
        /// Auto parse HL7 Message.
        /// </summary>
        /// <param name="segments">
        /// Array of String hl7 segments that are defined in this 
        /// structure.
        /// </param> 
        public CCR_I16_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure(string[] segments)
        {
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
        public CCR_I16_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
      
        /// <summary>
        /// Reads the clinical history object run first, then any VAR segments. A VAR that comes
        /// first ends the parse with nothing read.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int pos = 0;
            // Throws when the array is empty or the first segment has fewer than three characters.
            string currSeg = segments[pos].Substring(0, 3);

            // Local list objects for collecting dynamic sectional groups
            var presentVarianceClinicalHistory = new List<VAR_Segment>();
			

            // OBR (Observation Request)
            // ODS (Dietary Orders, Supplements and Preferences Segment)
            // PR1 (Procedures)
            // RF1 (Referral Information)
            // AL1 (Patient Allergy Information)
            // IAM (Patient Adverse Reaction Information)
            // ACC (Accident)
            // RMI (Risk Management Incident)
            // DB1 (Disability Information)
            // DG1 (Diagnosis)
            // DRG (Diagnosis Related Group)
            if(CCR_I16_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure.Contains(currSeg))
            {
				var tempRoleClinicalHistoryObject = new List<string>();
				// Every consecutive segment the object group accepts goes into one object
				// instance. A second OBR does not start a new one here.
				while (CCR_I16_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure.Contains(currSeg))
				{
                    tempRoleClinicalHistoryObject.Add(segments[pos++]);
                    if (pos < segments.Length) currSeg = segments[pos].Substring(0, 3);
                    else
                    {
                        currSeg = "";
                        break;
                    }
                }
                roleClinicalHistoryObject = new CCR_I16_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure(tempRoleClinicalHistoryObject.ToArray(), fieldSeperator, encodingChars);
            }            

            // Process dynamic sectional groups

            // VAR (Variance)
            while (currSeg == "VAR")
            {
                // VAR repeats: each consecutive VAR segment becomes one array entry.
                presentVarianceClinicalHistory.Add(new VAR_Segment(segments[pos++], fieldSeperator, encodingChars));
                currSeg = pos < segments.Length ? segments[pos].Substring(0, 3) : "";
            }



            // Set dynamic sectional groups to base array & object
            varianceClinicalHistory = presentVarianceClinicalHistory.ToArray();
            

        }
        
        /// <summary>
        /// Accepts VAR and every code the nested object group accepts.
        /// </summary>
        public static bool Contains(string str)
        {

            if(str == "VAR")
            {
                return true;
            }
            else if(CCR_I16_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure.Contains(str))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Delegates to the nested object group, so this group starts wherever that group starts.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (CCR_I16_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure.StartOfStructure(str)) 
            {
                return true;
            }
            else return false;

        }
        
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
			StringBuilder str = new StringBuilder();
            StringBuilder tempStr = new StringBuilder();
            char sep = Convert.ToChar(HL7Constants.ASCII_CR);
            
            if(roleClinicalHistoryObject != null)
            {
                str.Append(roleClinicalHistoryObject.ToString(fieldSeperator,encodingChars));
            }
            
            if(varianceClinicalHistory != null)
            {
                if (varianceClinicalHistory.Count() > 0)
                {
                    foreach (VAR_Segment s in varianceClinicalHistory)
                    {
                        // Each VAR is written after its own carriage return, which matches the
                        // leading-separator style of the nested group.
                        tempStr.Append(sep);
                        tempStr.Append(s.ToString(fieldSeperator, encodingChars));
                    }
                    str.Append(tempStr);
                    tempStr = new StringBuilder();
                }
            }

			return str.ToString();
		}
    }
}
