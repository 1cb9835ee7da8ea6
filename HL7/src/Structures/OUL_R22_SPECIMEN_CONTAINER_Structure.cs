/*
 * Holds the specimen-container group of an OUL_R22 message: an optional SAC segment followed by an
 * optional INV segment. The constructors that take lines hand them to the base class's
 * StructureParser, and Parser reads them in that fixed order. Contains and StartOfStructure let an
 * enclosing parser collect these lines, and StructureToString turns whichever segments are set
 * back into text.
 */
using System.Linq;
using System.Text;

using HL7.Segments;
using HL7; 

namespace HL7.Structures
{
	/// <summary>
	/// Represents the HL7 OUL_R22_SPECIMEN_CONTAINER message structure.  
	/// </summary>
    
    public class OUL_R22_SPECIMEN_CONTAINER_Structure: Structure
    {
        private SAC_Segment _containerInformation;
        private INV_Segment _detailedSubstanceInformation;
            
        
        public SAC_Segment containerInformation
        {
          get { return _containerInformation; }
          set { _containerInformation = value; }
          
        }
        
        /// <summary>
        /// The property name differs from the backing field _detailedSubstanceInformation, but both
        /// refer to the same INV segment.
        /// </summary>
        public INV_Segment detailedSubstanceInformationEGIdLotManufacturerOfQcSpecimen
        {
          get { return _detailedSubstanceInformation; }
          set { _detailedSubstanceInformation = value; }
          
        }
        
        
            
        public OUL_R22_SPECIMEN_CONTAINER_Structure(): base()
        {
       
        }
        
		   
        public OUL_R22_SPECIMEN_CONTAINER_Structure(string[] segments): base()
        {
            // Defaults to the standard HL7 delimiters, '|' for fields and '^', '~', '\\', '&' for
            // the encoding characters.
            StructureParser(segments, '|', new char[] { '^','~','\\','&' });
        }
        
        public OUL_R22_SPECIMEN_CONTAINER_Structure(string[] segments, char fieldSeperator, char[] encodingChars): base()
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }        
        
        
        /// <summary>
        /// Checks for SAC first and then for INV, so INV is still read when SAC is absent. With
        /// ["INV", "SAC"] only the INV is kept, because nothing is checked after INV. Lines beyond
        /// these two are ignored.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
        
        
            int index = 0;
            // Throws on an empty array or on a first line shorter than three characters. A later
            // missing line gives an empty name instead.
            string segName = segments[index].Substring(0, 3);			
            
            if (segName == "SAC")
            {
                containerInformation = new SAC_Segment(segments[index++], fieldSeperator, encodingChars);
                segName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }			
                  
        
            if (segName == "INV")
            {
                detailedSubstanceInformationEGIdLotManufacturerOfQcSpecimen = new INV_Segment(segments[index++], fieldSeperator, encodingChars);
                segName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }			
                  
        
        }
        
        
        /// <summary>
        /// True only for SAC or INV, the two names this group can hold.
        /// </summary>
        public static bool Contains(string str)
        {
            
            if(str == "SAC")            
                return true;


            if(str == "INV")            
                return true;
            else
                return false;
            

        }
        
        /// <summary>
        /// A new container group starts only at SAC. INV alone does not open one, even though
        /// Parser accepts a group that begins with INV.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
        
            if(str == "SAC")            
                return true;
            else
                return false;
        }

        
        /// <summary>
        /// Each segment that is set is written with a leading '\r'. A group with neither segment
        /// gives an empty string.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            
            System.Text.StringBuilder hl7Message = new System.Text.StringBuilder();
            
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            char newLine;
            
            newLine = '\r';
				
            if(containerInformation != null)        
                hl7Message.Append(newLine + containerInformation.ToString(fieldSeperator, encodingChars));
					
            
            if(detailedSubstanceInformationEGIdLotManufacturerOfQcSpecimen != null)        
                hl7Message.Append(newLine + detailedSubstanceInformationEGIdLotManufacturerOfQcSpecimen.ToString(fieldSeperator, encodingChars));
					
            
            
            return hl7Message.ToString();

        
        }
        
    }
}
