using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
    /// <summary>
    /// Represents the HL7 RPR_I03_PROVIDER Structure. A structure containing PROVIDER information for an RPR_I03_RESPONSE_STAFF group. See chapter(s): 14.7.6
    /// </summary>
    public class RPR_I03_PROVIDER_Structure : Structure{
    
        private PRD_Segment providerDataField;
        private CTD_Segment[] contactDataField;
        
        /// <summary>
        /// Represents the HL7 PRD Segment.
        /// </summary>
        public PRD_Segment providerData {
            get {
                return this.providerDataField;
            }
            set {
                this.providerDataField = value;
            }
        }
        
        /// <summary>
        /// Represents the HL7 CTD Segment.
        /// </summary>
        public CTD_Segment[] contactData {
            get {
                return this.contactDataField;
            }
            set {
                this.contactDataField = value;
            }
        }
        
        /// <summary>
        /// Empty constructor
        /// </summary>
        public RPR_I03_PROVIDER_Structure() : 
                base() {
        }
        
        /// <summary>
        /// Constructor that initializes the structure by raw HL7 segments
        /// </summary>
        /// <param name="segments">Raw HL7 segments</param>
        public RPR_I03_PROVIDER_Structure(string[] segments) {
            // Defaults to the usual '|' field separator and the '^', '~', '\\', '&' encoding chars
            // when none are passed.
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
        public RPR_I03_PROVIDER_Structure(string[] segments, char fieldSeperator, char[] encodingChars) {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }
        
        /// <summary>
        /// Only PRD then CTD are read, in that order; the first segment of any other type ends
        /// parsing, and it and the rest are ignored.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
            int index = 0; // Current segment index in the segments list
            // Needs a non-empty array whose first segment has at least three characters.
            string segment = segments[index].Substring(0, 3);
            
            // Define the necessary list variables
            List<CTD_Segment> contactData = new List<CTD_Segment>();
            
            // Parse the PRD segment
            if ((segment == "PRD")) {
                // PRD is optional; if missing, providerData stays null and CTD segments can still
                // be read.
                this.providerData = new PRD_Segment(segments[index++], fieldSeperator, encodingChars);
                segment = ((index < segments.Length) ? segments[index].Substring(0, 3) : "");
            }
            
            // Parse CTD segments
            while ((segment == "CTD")) {
                contactData.Add(new CTD_Segment(segments[index++], fieldSeperator, encodingChars));
                segment = ((index < segments.Length) ? segments[index].Substring(0, 3) : "");
            }
            
            // Put values in there arrays
            this.contactData = contactData.ToArray();
        }
        
        /// <summary>
        /// Checks if a given string is part of the Structure
        /// </summary>
        /// <param name="str">string to check</param>
        /// <returns>If the string is part of the Structure</returns>
        public static bool Contains(string str) {
            // A parent uses this to keep CTD lines inside this provider group; any type not listed
            // here ends the group.
            if ((str == "PRD")) {
                return true;
            }
            if ((str == "CTD")) {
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
            // Each PRD begins a new provider, so repeated providers in a parent split at every
            // PRD.
            if ((str == "PRD")) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Each segment is written with a leading carriage return, so joining several providers
        /// needs no extra separator.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
            StringBuilder builder = new StringBuilder();
            StringBuilder tmpBuilder = new StringBuilder(); // Temorary string builder
            char sep = ((char)(HL7Constants.ASCII_CR));
            
            if ((this.providerData != null)) {
                builder.Append(sep + this.providerData.ToString(fieldSeperator, encodingChars));
            }
            
            if ((this.contactData != null)
                        && (this.contactData.Count() > 0)) {
                foreach (CTD_Segment item in this.contactData) {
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
