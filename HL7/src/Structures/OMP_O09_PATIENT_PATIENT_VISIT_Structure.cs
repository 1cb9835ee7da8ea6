/*
 * Holds one patient-visit group of an OMP_O09 message, made of a PV1 segment, a PV2 segment and a
 * run of PRT segments, and moves it between HL7 text lines and typed segment objects. The
 * constructors that take segment lines pass them, with the delimiters, to the base class's
 * StructureParser, and Parser, the override here, reads the lines in that fixed order. The static
 * Contains and StartOfStructure let an enclosing structure pick out the lines that belong to this
 * group. StructureToString writes back only the parts that are set.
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
	/// Represents the HL7 OMP_O09_PATIENT_PATIENT_VISIT message structure.  
	/// </summary>
    
    public class OMP_O09_PATIENT_PATIENT_VISIT_Structure: Structure
    {
        private PV1_Segment _patientVisit;
        private PV2_Segment _patientVisitAdditionalInfo;
        /// <summary>
        /// Null until Parser runs or a caller sets it. After parsing it always holds an array,
        /// which is empty when no PRT line follows.
        /// </summary>
        private PRT_Segment[] _participationForPatientVisit;
            
        
        public PV1_Segment patientVisit
        {
          get { return _patientVisit; }
          set { _patientVisit = value; }
          
        }
        
        public PV2_Segment patientVisitAdditionalInfo
        {
          get { return _patientVisitAdditionalInfo; }
          set { _patientVisitAdditionalInfo = value; }
          
        }
        
        public PRT_Segment[] participationForPatientVisit
        {
          get { return _participationForPatientVisit; }
          set { _participationForPatientVisit = value; }
          
        }
        
        
            
        public OMP_O09_PATIENT_PATIENT_VISIT_Structure(): base()
        {
       
        }
        
		   
        /// <summary>
        /// Uses the standard HL7 default delimiters: '|' between fields, then '^' for components,
        /// '~' for repetitions, '\\' for escapes and '&amp;' for subcomponents.
        /// </summary>
        public OMP_O09_PATIENT_PATIENT_VISIT_Structure(string[] segments): base()
        {
            StructureParser(segments, '|', new char[] { '^','~','\\','&' });
        }
        
        public OMP_O09_PATIENT_PATIENT_VISIT_Structure(string[] segments, char fieldSeperator, char[] encodingChars): base()
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }        
        
        
        /// <summary>
        /// Each line's segment name is its first three characters. Lines are taken strictly as PV1,
        /// then PV2, then PRT, and index moves past each one that is kept. The first line out of
        /// that order ends the parse, and it and every line after it are ignored, so [PV2, PV1]
        /// fills only patientVisitAdditionalInfo.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
        
        
            int index = 0;
            // Throws if the array is empty or its first line is shorter than three characters.
            // Later reads check index against the length and use an empty name once the lines run
            // out, and no test matches that name.
            string segName = segments[index].Substring(0, 3);			
            
            List<PRT_Segment>  t_participationForPatientVisit = new List<PRT_Segment>();
            
            if (segName == "PV1")
            {
                patientVisit = new PV1_Segment(segments[index++], fieldSeperator, encodingChars);
                segName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }			
                  
        
            if (segName == "PV2")
            {
                patientVisitAdditionalInfo = new PV2_Segment(segments[index++], fieldSeperator, encodingChars);
                segName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }			
                  
        
            // Gathers consecutive PRT lines. With [PV1, PRT, PRT] it adds two, then stops because
            // index reaches 3 and segName becomes empty.
            while (segName == "PRT")
            {
                t_participationForPatientVisit.Add(new PRT_Segment(segments[index++], fieldSeperator, encodingChars));
                segName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }
                  
        
            participationForPatientVisit = t_participationForPatientVisit.ToArray();
            
        
        }
        
        
        /// <summary>
        /// Tells an enclosing parser whether a segment name belongs anywhere in this group. Any
        /// name other than PV1, PV2 or PRT gives false.
        /// </summary>
        public static bool Contains(string str)
        {
            
            if(str == "PV1")            
                return true;


            if(str == "PV2")            
                return true;


            if(str == "PRT")            
                return true;
            else
                return false;
            

        }
        
        /// <summary>
        /// Only PV1 marks the start, so an enclosing parser can split repeated groups at each PV1.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
        
            if(str == "PV1")            
                return true;
            else
                return false;
        }

        
        /// <summary>
        /// Every segment that is present gets a carriage return in front of it, so the text begins
        /// with '\r' and does not end with one. With nothing set the result is an empty string.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            
            System.Text.StringBuilder hl7Message = new System.Text.StringBuilder();
            
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            char newLine;
            
            newLine = '\r';
				
            if(patientVisit != null)        
                hl7Message.Append(newLine + patientVisit.ToString(fieldSeperator, encodingChars));
					
            
            if(patientVisitAdditionalInfo != null)        
                hl7Message.Append(newLine + patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));
					
            
            if (participationForPatientVisit != null && participationForPatientVisit.Count() > 0)
            {
                // The loop variable reuses the property's name, so inside the loop it refers to a
                // single PRT segment, not the array.
                foreach (PRT_Segment participationForPatientVisit in participationForPatientVisit)
                {
                    strBuilder.Append(newLine);
                    strBuilder.Append(participationForPatientVisit.ToString(fieldSeperator, encodingChars));
                }
                
                hl7Message.Append(strBuilder);
                // Resets the builder so that a later group does not write these lines again.
                strBuilder = new StringBuilder();
            }
            
            
            return hl7Message.ToString();

        
        }
        
    }
}
