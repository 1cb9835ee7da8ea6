using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    /**
     *  @brief Build from 'AIG', possibly followed by 'APR' and zero or more 'NTE's.
     */
    public class SRM_S01_RESOURCES_GENERAL_RESOURCE_Structure : Structure
    {
        
        /**
         *  @brief references to multiple 'AIG_Segments's.
         */
        private Segments.AIG_Segment _appointmentInformationGeneralResource;
        
        /**
         *  @brief references to multiple 'APR_Segments's.
         */
        private Segments.APR_Segment _appointmentPreferences;
        
        /**
         *  @brief references to multiple 'NTE_Segments's.
         */
        private Segments.NTE_Segment[] _notesAndCommentsForTheAig;
        
        /**
         *  @brief A public reference of the property 'appointmentInformationGeneralResource'.
         */
        public Segments.AIG_Segment appointmentInformationGeneralResource {
            get {
                return this._appointmentInformationGeneralResource;
            }
            set {
                this._appointmentInformationGeneralResource = value;
            }
        }
        
        /**
         *  @brief A public reference of the property 'appointmentPreferences'.
         */
        public Segments.APR_Segment appointmentPreferences {
            get {
                return this._appointmentPreferences;
            }
            set {
                this._appointmentPreferences = value;
            }
        }
        
        /**
         *  @brief A public reference of the property 'notesAndCommentsForTheAig'.
         */
        public Segments.NTE_Segment[] notesAndCommentsForTheAig {
            get {
                return this._notesAndCommentsForTheAig;
            }
            set {
                this._notesAndCommentsForTheAig = value;
            }
        }
        
        /**
         *  @brief empty constructor.
         *  @details The reference will be checked to make sure the data is included (unless the constructor is an empty one.)
         */
        public SRM_S01_RESOURCES_GENERAL_RESOURCE_Structure() {
        }
        
        /**
         *  @brief on constructor takes a string array as input and parse it with the  with the default values of field seperator, component/.../subcomponent seperators as passes it to base constructor.
         *  @details The reference will be checked to make sure the data is included.
         *  @param segments string[] is passed in as input.
         */
        public SRM_S01_RESOURCES_GENERAL_RESOURCE_Structure(string[] segments) {
            // Applies the standard default delimiters, '|' for fields and the four default
            // encoding characters.
            this.StructureParser(segments, '|', new char[] {
                        '^',
                        '~',
                        '\\',
                        '&'});
        }
        
        /**
         *  @brief on constructor takes a string array as input and parse it as passes it to base constructor.
         *  @details The reference will be checked to make sure the data is included.
         *  @param segments string[] is passed in as input.
         *  @param fieldSeperator char is passed in as input.
         *  @param encodingChars char[] is passed as input.
         */
        public SRM_S01_RESOURCES_GENERAL_RESOURCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars) {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }
        
        /**
         *  @brief Controls the parsing of the segments in the structure, checking each segment in the order of the expected structure, calling the appropriate objects to have them parsed into objects.
         *  @param segments string[] is passed in as input.
         *  @param fieldSeperator char is passed in as input.
         *  @param encodingChars char[] is passed as input.
         */
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
            // Entry zero is the first segment of this group, since the caller passes only this
            // group's segments.
            int segmentPointer = 0;
            string curSeg = segments[segmentPointer].Substring(0, 3);
            List<Segments.NTE_Segment> notesAndCommentsForTheAigList = new List<Segments.NTE_Segment>();
            // AIG is optional during parsing, even though StartOfStructure uses it alone to mark
            // the start of a group.
            if ((curSeg == "AIG")) {
                this.appointmentInformationGeneralResource = new Segments.AIG_Segment(segments[segmentPointer++], fieldSeperator, encodingChars);
                curSeg = ((segmentPointer < segments.Length) ? segments[segmentPointer].Substring(0, 3) : "");
            }
            // APR is read only directly after AIG, or at the start when there is no AIG. A second
            // APR is not read.
            if ((curSeg == "APR")) {
                this.appointmentPreferences = new Segments.APR_Segment(segments[segmentPointer++], fieldSeperator, encodingChars);
                curSeg = ((segmentPointer < segments.Length) ? segments[segmentPointer].Substring(0, 3) : "");
            }
            // Any NTE lines that follow are gathered. Parsing stops at the first segment that is
            // not NTE, and the remaining segments are not read.
            while ((curSeg == "NTE")) {
                notesAndCommentsForTheAigList.Add(new Segments.NTE_Segment(segments[segmentPointer++], fieldSeperator, encodingChars));
                curSeg = ((segmentPointer < segments.Length) ? segments[segmentPointer].Substring(0, 3) : "");
            }
            // The notes array is always assigned, and is empty when there were no NTE segments.
            this.notesAndCommentsForTheAig = notesAndCommentsForTheAigList.ToArray();
        }
        
        /**
         *  @brief Static Method that allows other classes to check if a string is a member of this structure.
         *  @param str string is passed as input.
         *  @returns Boolean flag to return: True for this structure; False for not this structure.
         */
        public static bool Contains(string str) {
            // An enclosing parser uses this list to decide which segments belong to this group, so
            // a name added to Parser must also be added here.
            if ((str == "AIG")) {
                return true;
            }
            else {
                    if ((str == "APR")) {
                        return true;
                    }
                    else {
                            // NTE is a member too, so trailing notes stay with this resource group
                            // rather than going to an outer structure.
                            if ((str == "NTE")) {
                                return true;
                            }
                            else {
                                return false;
                            }
                        }
                }
        }
        
        /**
         *  @brief Static Method that allows other classes to check if a string is the start of this structure.
         *  @param str string is passed as input.
         *  @returns Boolean flag to return: True for the start of this structure; False for not the start of this structure.
         */
        public static bool StartOfStructure(string str) {
            // A new group begins at each AIG, which lets an enclosing parser split consecutive
            // resources apart.
            if ((str == "AIG")) {
                return true;
            }
            else {
                return false;
            }
        }
        
        /**
         *  @brief Controls the transformation of the segments in the structure back into a string.
         *  @param fieldSeperator char is passed in as input.
         *  @param encodingChars char[] is passed as input.
         *  @returns String built from this structure.
         */
        protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
            StringBuilder full = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            // Each segment is written with a leading carriage return, so this text can be appended
            // straight after the segments before it.
            char crlf = '\r';
            if ((this.appointmentInformationGeneralResource != null)) {
                full.Append((crlf + this.appointmentInformationGeneralResource.ToString(fieldSeperator, encodingChars)));
            }
            if ((this.appointmentPreferences != null)) {
                full.Append((crlf + this.appointmentPreferences.ToString(fieldSeperator, encodingChars)));
            }
            // A null notes array and an empty one are treated the same, and neither writes
            // anything.
            if (((this.notesAndCommentsForTheAig != null) 
                        && (this.notesAndCommentsForTheAig.Count() != 0))) {
                foreach (Segments.NTE_Segment item in notesAndCommentsForTheAig) {
                    temp.Append(crlf);
                    temp.Append(item.ToString(fieldSeperator, encodingChars));
                }
                full.Append(temp);
                temp = new StringBuilder();
            }
            return full.ToString();
        }
    }
}
