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
    /// CCI_I22_APPOINTMENT_HISTORY message structure.
    /// </summary> 
    /// <remarks>
    /// Message Type:  CCI_I22 
    /// </remarks>
    public class CCI_I22_APPOINTMENT_HISTORY_Structure : Structure
    {
        private SCH_Segment _scheduleActivityInformation;
        private CCI_I22_APPOINTMENT_HISTORY_RESOURCES_Structure[] _resources;

        /// <summary>
        /// SCH (Scheduling Activity Information)
        /// </summary>
        public SCH_Segment scheduleActivityInformation { get { return _scheduleActivityInformation; } set {_scheduleActivityInformation = value;}}
        /// <summary>
        /// Dynamic Group containing the following segments
        /// <remarks>
        ///RGS (Resource Group Segment)
        /// </remarks>
        /// </summary>
        public CCI_I22_APPOINTMENT_HISTORY_RESOURCES_Structure[] resources { get { return _resources; } set {_resources = value;}}
        
        /// <summary>
        /// Empty Constructor
        /// </summary>
        public CCI_I22_APPOINTMENT_HISTORY_Structure() {}
        /// <summary>
        /// Auto parse HL7 Message.
        /// </summary>
        /// <param name="segments">
        /// Array of String hl7 segments that are defined in this 
        /// structure.
        /// </param> 
        public CCI_I22_APPOINTMENT_HISTORY_Structure(string[] segments)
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
        public CCI_I22_APPOINTMENT_HISTORY_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
      
        /// <summary>
        /// Reads an optional SCH first, then the resource groups. Any other code ends the parse.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int pos = 0;
            // Throws if the array is empty or the first segment has fewer than three characters.
            string currSeg = segments[pos].Substring(0, 3);

            // Local list objects for collecting dynamic sectional groups
            var presentResources = new List<CCI_I22_APPOINTMENT_HISTORY_RESOURCES_Structure>();
			

            // SCH (Scheduling Activity Information)
            if (currSeg == "SCH")
            {

                scheduleActivityInformation = new SCH_Segment(segments[pos++], fieldSeperator, encodingChars);
                currSeg = pos < segments.Length ? segments[pos].Substring(0, 3) : "";
            }

            if(CCI_I22_APPOINTMENT_HISTORY_RESOURCES_Structure.Contains(currSeg))
            {
				var tempResources = new List<string>();
				while (CCI_I22_APPOINTMENT_HISTORY_RESOURCES_Structure.Contains(currSeg))
				{
                        // Each RGS closes the resource group collected so far. For example, RGS,
                        // RGS gives two groups. The count check stops the first RGS from producing
                        // an empty group.
                        if (CCI_I22_APPOINTMENT_HISTORY_RESOURCES_Structure.StartOfStructure(currSeg) && tempResources.Count > 0)
                        {
                            presentResources.Add(new CCI_I22_APPOINTMENT_HISTORY_RESOURCES_Structure(tempResources.ToArray(), fieldSeperator, encodingChars));
                            tempResources = new List<string>();
                        }
                    tempResources.Add(segments[pos++]);
                    if (pos < segments.Length) currSeg = segments[pos].Substring(0, 3);
                    else
                    {
                        currSeg = "";
                        break;
                    }
                }
                // Adds the final group. This runs only after the loop has taken at least one
                // segment.
                presentResources.Add(new CCI_I22_APPOINTMENT_HISTORY_RESOURCES_Structure(tempResources.ToArray(), fieldSeperator, encodingChars));
            }

            // Set dynamic sectional groups to base array & object
            resources = presentResources.ToArray();
            

        }
        
        /// <summary>
        /// Accepts SCH plus every code a resource group accepts.
        /// </summary>
        public static bool Contains(string str)
        {

            if(str == "SCH")
            {
                return true;
            }
            else if(CCI_I22_APPOINTMENT_HISTORY_RESOURCES_Structure.Contains(str))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Only SCH starts a new appointment history, so a parent splitting on this keeps the RGS
        /// runs inside the current one.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "SCH") 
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
            
            if(scheduleActivityInformation != null)
            {
                // Carriage return goes before the segment. The resource groups add their own
                // leading separators.
                str.Append(sep + scheduleActivityInformation.ToString(fieldSeperator,encodingChars));
            }
            
            if(resources != null)
            {
                if (resources.Count() > 0)
                {
                    foreach (CCI_I22_APPOINTMENT_HISTORY_RESOURCES_Structure s in resources)
                    {
                    tempStr.Append(s.ToString(fieldSeperator,encodingChars));
                    }
                    str.Append(tempStr);
                    tempStr = new StringBuilder();
                }
            }        

			return str.ToString();
		}
    }
}
