using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
    /// <summary>
    /// Represents the HL7 PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION Structure. A structure containing OBSERVATION information for an PTR_PCF_ORDER_DETAIL group. See chapter(s): 12.4.3
    /// </summary>
    public class PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure : Structure{
    
        private OBX_Segment observationResultField;
        private NTE_Segment[] notesCommentsObservationCommentsField;
        private VAR_Segment[] varianceObservationResultField;
        
        /// <summary>
        /// Represents the HL7 OBX Segment.
        /// </summary>
        public OBX_Segment observationResult {
            get {
                return this.observationResultField;
            }
            set {
                this.observationResultField = value;
            }
        }
        
        /// <summary>
        /// Represents the HL7 NTE Segment.
        /// </summary>
        public NTE_Segment[] notesCommentsObservationComments {
            get {
                return this.notesCommentsObservationCommentsField;
            }
            set {
                this.notesCommentsObservationCommentsField = value;
            }
        }
        
        /// <summary>
        /// Represents the HL7 VAR Segment.
        /// </summary>
        public VAR_Segment[] varianceObservationResult {
            get {
                return this.varianceObservationResultField;
            }
            set {
                this.varianceObservationResultField = value;
            }
        }
        
        /// <summary>
        /// Empty constructor
        /// </summary>
        public PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure() : 
                base() {
        }
        
        /// <summary>
        /// Constructor that initializes the structure by raw HL7 segments
        /// </summary>
        /// <param name="segments">Raw HL7 segments</param>
        public PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure(string[] segments) {
            // Defaults to '|' and the '^', '~', '\\', '&' encoding chars.
            this.StructureParser(segments, '|', new char[] {
                        '^', 
                        '~', 
                        '\\', 
                        '&'});
        }
        
        /// <summary>
        /// An optimized constructor that initializes the structure by raw HL7 segments, accepts the field seperator and encoding chars as serparameter
        /// </summary>
        /// <param name="segments">Raw HL7 segments</param>
        /// <param name="fieldSeperator">Field seperator in the source HL7 Message</param>
        /// <param name="encodingChars">Encoding Chars for the ComposMembers</param>
        public PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars) {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }
        
        /// <summary>
        /// Reads OBX once, then any NTE, then any VAR, in that order; a segment of any other type,
        /// or an NTE after a VAR, ends parsing and the rest are ignored.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
            int index = 0; // Current segment index in the segments list
            // The array must not be empty and its first segment must be at least three characters
            // long.
            string segment = segments[index].Substring(0, 3);
            
            // Define the necessary list variables
            List<NTE_Segment> notesCommentsObservationComments = new List<NTE_Segment>();
            List<VAR_Segment> varianceObservationResult = new List<VAR_Segment>();
            
            // Parse the OBX segment
            if ((segment == "OBX")) {
                // OBX is optional; without it observationResult stays null but notes and variances
                // are still collected.
                this.observationResult = new OBX_Segment(segments[index++], fieldSeperator, encodingChars);
                segment = ((index < segments.Length) ? segments[index].Substring(0, 3) : "");
            }
            
            // Parse NTE segments
            while ((segment == "NTE")) {
                // Notes bind to this observation only while they come straight after OBX and
                // before any VAR.
                notesCommentsObservationComments.Add(new NTE_Segment(segments[index++], fieldSeperator, encodingChars));
                segment = ((index < segments.Length) ? segments[index].Substring(0, 3) : "");
            }
            
            // Parse VAR segments
            while ((segment == "VAR")) {
                varianceObservationResult.Add(new VAR_Segment(segments[index++], fieldSeperator, encodingChars));
                segment = ((index < segments.Length) ? segments[index].Substring(0, 3) : "");
            }
            
            // Put values in there arrays
            this.notesCommentsObservationComments = notesCommentsObservationComments.ToArray();
            this.varianceObservationResult = varianceObservationResult.ToArray();
        }
        
        /// <summary>
        /// Checks if a given string is part of the Structure
        /// </summary>
        /// <param name="str">string to check</param>
        /// <returns>If the string is part of the Structure</returns>
        public static bool Contains(string str) {
            // A parent uses this to keep NTE and VAR lines with this observation; any other type
            // ends the group.
            if ((str == "OBX")) {
                return true;
            }
            if ((str == "NTE")) {
                return true;
            }
            if ((str == "VAR")) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Check if the given string is segment x of the Structure
        /// </summary>
        /// <param name="str">string to check</param>
        /// <returns>If the string is segment x of the Structure</returns>
        public static bool StartOfStructure(string str) {
            // Each OBX opens a new observation, so a parent splitting on this gives one structure
            // per OBX with its following notes and variances.
            if ((str == "OBX")) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Writes OBX, notes, then variances, each after a carriage return, matching the parse
        /// order so a parsed structure writes its segments back in the same sequence.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
            StringBuilder builder = new StringBuilder();
            StringBuilder tmpBuilder = new StringBuilder(); // Temorary string builder
            char sep = ((char)(HL7Constants.ASCII_CR));
            
            if ((this.observationResult != null)) {
                builder.Append(sep + this.observationResult.ToString(fieldSeperator, encodingChars));
            }
            
            if ((this.notesCommentsObservationComments != null)
                        && (this.notesCommentsObservationComments.Count() > 0)) {
                foreach (NTE_Segment item in this.notesCommentsObservationComments) {
                    tmpBuilder.Append(sep);
                    tmpBuilder.Append(item.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            
            if ((this.varianceObservationResult != null)
                        && (this.varianceObservationResult.Count() > 0)) {
                foreach (VAR_Segment item in this.varianceObservationResult) {
                    tmpBuilder.Append(sep);
                    tmpBuilder.Append(item.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            
            return builder.ToString();
        }
    }
}
