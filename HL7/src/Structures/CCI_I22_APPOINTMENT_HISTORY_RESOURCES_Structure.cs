using System;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using HL7.Segments;

namespace HL7.Structures
{
    /// <summary>
    /// CCI_I22_APPOINTMENT_HISTORY_RESOURCES message structure.
    /// </summary> 
    /// <remarks>
    /// Message Type:  CCI_I22 
    /// </remarks>
    public class CCI_I22_APPOINTMENT_HISTORY_RESOURCES_Structure : Structure
    {
        private RGS_Segment _resourceGroupSegment;

        /// <summary>
        /// RGS (Resource Group Segment)
        /// </summary>
        public RGS_Segment resourceGroupSegment { get { return _resourceGroupSegment; } set {_resourceGroupSegment = value;}}
        
        /// <summary>
        /// Empty Constructor
        /// </summary>
        public CCI_I22_APPOINTMENT_HISTORY_RESOURCES_Structure() {}
        /// <summary>
        /// Auto parse HL7 Message.
        /// </summary>
        /// <param name="segments">
        /// Array of String hl7 segments that are defined in this 
        /// structure.
        /// </param> 
        public CCI_I22_APPOINTMENT_HISTORY_RESOURCES_Structure(string[] segments)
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
        public CCI_I22_APPOINTMENT_HISTORY_RESOURCES_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
      
        /// <summary>
        /// Reads at most one RGS. Any other segments passed in are ignored.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int pos = 0;
            // Throws if the array is empty or the first segment has fewer than three characters.
            string currSeg = segments[pos].Substring(0, 3);


            // RGS (Resource Group Segment)
            if (currSeg == "RGS")
            {

                resourceGroupSegment = new RGS_Segment(segments[pos++], fieldSeperator, encodingChars);
                currSeg = pos < segments.Length ? segments[pos].Substring(0, 3) : "";
            }


        }
        
        public static bool Contains(string str)
        {

            if(str == "RGS")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// RGS both starts and makes up this group. The parent relies on this to split consecutive
        /// RGS segments into separate groups.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "RGS") 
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
            
            if(resourceGroupSegment != null)
            {
                // The leading carriage return lets parent groups join children directly without
                // adding their own separators.
                str.Append(sep + resourceGroupSegment.ToString(fieldSeperator,encodingChars));
            }

			return str.ToString();
		}
    }
}
