/*
 * Holds one observation group of an OUL_R23 specimen: an OBX segment followed by any number of PRT
 * segments. The constructors that take lines send them to the base class's StructureParser, and
 * Parser reads OBX and then PRT lines. Contains and StartOfStructure tell an enclosing parser
 * which lines belong here and that each OBX begins a new group. StructureToString writes the set
 * parts back out as '\r'-prefixed lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using HL7.Segments;
using HL7; 

namespace HL7.Structures
{
	/// <summary>
	/// Represents the HL7 OUL_R23_SPECIMEN_SPECIMEN_OBSERVATION message structure.  
	/// </summary>
    
    public class OUL_R23_SPECIMEN_SPECIMEN_OBSERVATION_Structure: Structure
    {
        private OBX_Segment _observationForSpecimen;
        /// <summary>
        /// Stays null until it is parsed or set. Parser always stores an array here, which may be
        /// empty.
        /// </summary>
        private PRT_Segment[] _participationForObservation;
            
        
        public OBX_Segment observationForSpecimen
        {
          get { return _observationForSpecimen; }
          set { _observationForSpecimen = value; }
          
        }
        
        public PRT_Segment[] participationForObservation
        {
          get { return _participationForObservation; }
          set { _participationForObservation = value; }
          
        }
        
        
            
        public OUL_R23_SPECIMEN_SPECIMEN_OBSERVATION_Structure(): base()
        {
       
        }
        
		   
        public OUL_R23_SPECIMEN_SPECIMEN_OBSERVATION_Structure(string[] segments): base()
        {
            // Defaults to '|' as the field separator and '^', '~', '\\', '&' as the component,
            // repetition, escape and subcomponent characters.
            StructureParser(segments, '|', new char[] { '^','~','\\','&' });
        }
        
        public OUL_R23_SPECIMEN_SPECIMEN_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars): base()
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }        
        
        
        /// <summary>
        /// Reads at most one OBX line and then every PRT line that follows it directly. Reading
        /// stops at the first other name, and later lines are dropped. For example, [OBX, PRT, NTE]
        /// keeps the OBX and one PRT and ignores the NTE.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
        
        
            int index = 0;
            // Throws if segments is empty or its first line is shorter than three characters.
            string segName = segments[index].Substring(0, 3);			
            
            List<PRT_Segment>  t_participationForObservation = new List<PRT_Segment>();
            
            if (segName == "OBX")
            {
                observationForSpecimen = new OBX_Segment(segments[index++], fieldSeperator, encodingChars);
                segName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }			
                  
        
            // Runs even when no OBX came first, so [PRT, PRT] fills only
            // participationForObservation.
            while (segName == "PRT")
            {
                t_participationForObservation.Add(new PRT_Segment(segments[index++], fieldSeperator, encodingChars));
                segName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }
                  
        
            participationForObservation = t_participationForObservation.ToArray();
            
        
        }
        
        
        /// <summary>
        /// True for OBX and PRT only. An enclosing parser keeps adding lines to this group while it
        /// returns true.
        /// </summary>
        public static bool Contains(string str)
        {
            
            if(str == "OBX")            
                return true;


            if(str == "PRT")            
                return true;
            else
                return false;
            

        }
        
        /// <summary>
        /// Only OBX starts the group, so a parent can split [OBX, PRT, OBX] into two groups.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
        
            if(str == "OBX")            
                return true;
            else
                return false;
        }

        
        /// <summary>
        /// The result starts with '\r' before the first segment. It is empty when neither part is
        /// set or the PRT array is empty.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            
            System.Text.StringBuilder hl7Message = new System.Text.StringBuilder();
            
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            char newLine;
            
            newLine = '\r';
				
            if(observationForSpecimen != null)        
                hl7Message.Append(newLine + observationForSpecimen.ToString(fieldSeperator, encodingChars));
					
            
            if (participationForObservation != null && participationForObservation.Count() > 0)
            {
                // The loop variable has the same name as the property, so within the loop it means
                // one PRT segment.
                foreach (PRT_Segment participationForObservation in participationForObservation)
                {
                    strBuilder.Append(newLine);
                    strBuilder.Append(participationForObservation.ToString(fieldSeperator, encodingChars));
                }
                
                hl7Message.Append(strBuilder);
                // Resets the builder for reuse after its contents have been added to hl7Message.
                strBuilder = new StringBuilder();
            }
            
            
            return hl7Message.ToString();

        
        }
        
    }
}
