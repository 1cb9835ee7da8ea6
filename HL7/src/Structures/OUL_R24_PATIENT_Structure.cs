/*
 * Holds the patient group of an OUL_R24 message. It reads PID, PD1, PRT and NTE segments directly,
 * and hands consecutive lines it does not own to two nested structures: a list of
 * patient-observation groups and one visit group. Parser moves a single index through the lines in
 * a fixed order. Each nested part is first gathered as raw lines, using the nested type's static
 * Contains, and is then passed to that type's constructor, which parses it in turn. Contains here
 * combines this level's names with those of both nested types, so a parent can collect the whole
 * group. StructureToString writes everything back in the same order.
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
	/// Represents the HL7 OUL_R24_PATIENT message structure.  
	/// </summary>
    
    public class OUL_R24_PATIENT_Structure: Structure
    {
        private PID_Segment _patientIdentification;
        private PD1_Segment _additionalDemographics;
        private PRT_Segment[] _participationForPatient;
        private NTE_Segment[] _notesAndCommentsForPatientId;
        /// <summary>
        /// Each element holds the lines of one observation group. Parser always stores an array
        /// here, empty when no such lines follow the NTE run.
        /// </summary>
        private OUL_R24_PATIENT_PATIENT_OBSERVATION_Structure[] _patientObservation;
        /// <summary>
        /// Holds at most one visit group. It stays null when no line accepted by
        /// OUL_R24_PATIENT_VISIT_Structure.Contains is reached.
        /// </summary>
        private OUL_R24_PATIENT_VISIT_Structure _visit;
            
        
        public PID_Segment patientIdentification
        {
          get { return _patientIdentification; }
          set { _patientIdentification = value; }
          
        }
        
        public PD1_Segment additionalDemographics
        {
          get { return _additionalDemographics; }
          set { _additionalDemographics = value; }
          
        }
        
        public PRT_Segment[] participationForPatient
        {
          get { return _participationForPatient; }
          set { _participationForPatient = value; }
          
        }
        
        public NTE_Segment[] notesAndCommentsForPatientId
        {
          get { return _notesAndCommentsForPatientId; }
          set { _notesAndCommentsForPatientId = value; }
          
        }
        
        public OUL_R24_PATIENT_PATIENT_OBSERVATION_Structure[] patientObservation
        {
          get { return _patientObservation; }
          set { _patientObservation = value; }
          
        }
        
        public OUL_R24_PATIENT_VISIT_Structure visit
        {
          get { return _visit; }
          set { _visit = value; }
          
        }
        
        
            
        public OUL_R24_PATIENT_Structure(): base()
        {
       
        }
        
		   
        public OUL_R24_PATIENT_Structure(string[] segments): base()
        {
            // The single-argument form assumes the standard HL7 delimiters: '|' for fields and
            // '^', '~', '\\', '&' for the encoding characters.
            StructureParser(segments, '|', new char[] { '^','~','\\','&' });
        }
        
        public OUL_R24_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars): base()
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }        
        
        
        /// <summary>
        /// Reads in a fixed order: PID, PD1, a PRT run, an NTE run, observation groups and then a
        /// visit group. Each step looks only at the current name, so an out-of-order line such as a
        /// PRT after an NTE is not read as participation. That line passes to the later steps, and
        /// if neither nested Contains accepts it, it and everything after it are ignored.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
        
        
            int index = 0;
            // Throws if segments is empty or its first line has fewer than three characters.
            string segName = segments[index].Substring(0, 3);			
            
            List<PRT_Segment>  t_participationForPatient = new List<PRT_Segment>();
            List<NTE_Segment>  t_notesAndCommentsForPatientId = new List<NTE_Segment>();
            List<OUL_R24_PATIENT_PATIENT_OBSERVATION_Structure>  t_patientObservation = new List<OUL_R24_PATIENT_PATIENT_OBSERVATION_Structure>();
            
            if (segName == "PID")
            {
                patientIdentification = new PID_Segment(segments[index++], fieldSeperator, encodingChars);
                segName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }			
                  
        
            if (segName == "PD1")
            {
                additionalDemographics = new PD1_Segment(segments[index++], fieldSeperator, encodingChars);
                segName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }			
                  
        
            while (segName == "PRT")
            {
                t_participationForPatient.Add(new PRT_Segment(segments[index++], fieldSeperator, encodingChars));
                segName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }
                  
        
            while (segName == "NTE")
            {
                t_notesAndCommentsForPatientId.Add(new NTE_Segment(segments[index++], fieldSeperator, encodingChars));
                segName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }
                  
        
            // A name claimed by both nested types is always taken here first, because this check
            // comes before the visit check.
            if (OUL_R24_PATIENT_PATIENT_OBSERVATION_Structure.Contains(segName) == true)
            {
                System.Collections.Generic.List<string> t_patientObservationSegments = new List<string>();
                
                while (OUL_R24_PATIENT_PATIENT_OBSERVATION_Structure.Contains(segName) == true)
                {	
                    // Closes the current observation group when a line that starts a new one
                    // arrives. The Count check stops the very first line from closing an empty
                    // group. If the nested StartOfStructure accepts X, the names [X, Y, X, Y] give
                    // two groups, [X, Y] and [X, Y].
                    if (OUL_R24_PATIENT_PATIENT_OBSERVATION_Structure.StartOfStructure(segName) == true && t_patientObservationSegments.Count > 0)
                    {
                        t_patientObservation.Add(new OUL_R24_PATIENT_PATIENT_OBSERVATION_Structure(t_patientObservationSegments.ToArray(), fieldSeperator, encodingChars));
                        t_patientObservationSegments = new List<string>();
                    }
                    
                    t_patientObservationSegments.Add(segments[index++]);
                    
                    if (index < segments.Length)
                        segName = segments[index].Substring(0, 3);
                    else
                    {
                        // When the lines run out, the empty name ends the loop and also makes the
                        // visit check below fail.
                        segName = "";
                        break;
                    }                
                }
                // Adds the last group that was still being gathered. It is never empty, because
                // this block is entered only when the first name matched.
                t_patientObservation.Add(new OUL_R24_PATIENT_PATIENT_OBSERVATION_Structure(t_patientObservationSegments.ToArray(), fieldSeperator, encodingChars));
                
            }
            
        
            if (OUL_R24_PATIENT_VISIT_Structure.Contains(segName) == true)
            {
                System.Collections.Generic.List<string> t_patientVisit = new List<string>();
                
                // All consecutive lines the visit type accepts go into one group. Nothing here
                // splits on a start segment, so a second visit's lines join the first.
                while (OUL_R24_PATIENT_VISIT_Structure.Contains(segName) == true)
                {	
                    t_patientVisit.Add(segments[index++]);
                    
                    if (index < segments.Length)
                        segName = segments[index].Substring(0, 3);
                    else
                    {
                        segName = "";
                        break;
                    }                
                }
                visit = new OUL_R24_PATIENT_VISIT_Structure(t_patientVisit.ToArray(), fieldSeperator, encodingChars);
                
            }
            
            // The repeated parts are assigned only after all reading is done, so they hold empty
            // arrays rather than null even when nothing matched.
            participationForPatient = t_participationForPatient.ToArray();
            
            notesAndCommentsForPatientId = t_notesAndCommentsForPatientId.ToArray();
            
            patientObservation = t_patientObservation.ToArray();
            
        
        }
        
        
        /// <summary>
        /// Matches this level's four segment names and also any name either nested structure
        /// accepts, so an enclosing parser keeps the observation and visit lines inside this
        /// patient group.
        /// </summary>
        public static bool Contains(string str)
        {
            
            if(str == "PID")            
                return true;


            if(str == "PD1")            
                return true;


            if(str == "PRT")            
                return true;


            if(str == "NTE")            
                return true;


            if(OUL_R24_PATIENT_PATIENT_OBSERVATION_Structure.Contains(str))
                return true;


            if(OUL_R24_PATIENT_VISIT_Structure.Contains(str))
                return true;
            else
                return false;
            

        }
        
        /// <summary>
        /// Only PID starts a patient group, which lets a parent split repeated patients at each
        /// PID.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
        
            if(str == "PID")            
                return true;
            else
                return false;
        }

        
        /// <summary>
        /// Writes the parts in the order Parser reads them. Segments owned here each get a leading
        /// '\r'. The observation and visit structures are added using their own ToString output,
        /// with no '\r' added before them at this level.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            
            System.Text.StringBuilder hl7Message = new System.Text.StringBuilder();
            
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            char newLine;
            
            newLine = '\r';
				
            if(patientIdentification != null)        
                hl7Message.Append(newLine + patientIdentification.ToString(fieldSeperator, encodingChars));
					
            
            if(additionalDemographics != null)        
                hl7Message.Append(newLine + additionalDemographics.ToString(fieldSeperator, encodingChars));
					
            
            if (participationForPatient != null && participationForPatient.Count() > 0)
            {
                // The loop variables in this method reuse their properties' names, so inside each
                // loop the name refers to one element.
                foreach (PRT_Segment participationForPatient in participationForPatient)
                {
                    strBuilder.Append(newLine);
                    strBuilder.Append(participationForPatient.ToString(fieldSeperator, encodingChars));
                }
                
                hl7Message.Append(strBuilder);
                strBuilder = new StringBuilder();
            }
            
            if (notesAndCommentsForPatientId != null && notesAndCommentsForPatientId.Count() > 0)
            {
                foreach (NTE_Segment notesAndCommentsForPatientId in notesAndCommentsForPatientId)
                {
                    strBuilder.Append(newLine);
                    strBuilder.Append(notesAndCommentsForPatientId.ToString(fieldSeperator, encodingChars));
                }
                
                hl7Message.Append(strBuilder);
                strBuilder = new StringBuilder();
            }
            
            if (patientObservation != null && patientObservation.Count() > 0)
            {
                // Adds every observation group one after another into strBuilder, then copies the
                // whole run into hl7Message.
                foreach (OUL_R24_PATIENT_PATIENT_OBSERVATION_Structure patientObservation in patientObservation)
                    strBuilder.Append(patientObservation.ToString(fieldSeperator, encodingChars));
                
                hl7Message.Append(strBuilder);
                strBuilder = new StringBuilder();
            }
            
                        
            if(visit != null)
                hl7Message.Append(visit.ToString(fieldSeperator, encodingChars));						
            
            
            return hl7Message.ToString();

        
        }
        
    }
}
