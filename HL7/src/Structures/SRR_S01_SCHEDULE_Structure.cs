using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    /**
     *  @brief Build from 'SCH', and contains one or more 'TQ1', possibly followed by 'NTE's and followed by one or more 'SRR_S01_SCHEDULE_PATIENT_Structure's.
     */
    public class SRR_S01_SCHEDULE_Structure : Structure
    {
        
        /**
         *  @brief references to multiple 'SCH_Segments's.
         */
        private Segments.SCH_Segment _scheduleActivityInformation;
        
        /**
         *  @brief references to multiple 'TQ1_Segments's.
         */
        private Segments.TQ1_Segment[] _timingQuantity;
        
        /**
         *  @brief references to multiple 'NTE_Segments's.
         */
        private Segments.NTE_Segment[] _notesAndCommentsForTheSch;
        
        /**
         *  @brief references to multiple 'SRR_S01_SCHEDULE_PATIENT_Structure[]s'.
         */
        private SRR_S01_SCHEDULE_PATIENT_Structure[] _patient;
        
        /**
         *  @brief A public reference of the property 'scheduleActivityInformation'.
         */
        public Segments.SCH_Segment scheduleActivityInformation {
            get {
                return this._scheduleActivityInformation;
            }
            set {
                this._scheduleActivityInformation = value;
            }
        }
        
        /**
         *  @brief A public reference of the property 'timingQuantity'.
         */
        public Segments.TQ1_Segment[] timingQuantity {
            get {
                return this._timingQuantity;
            }
            set {
                this._timingQuantity = value;
            }
        }
        
        /**
         *  @brief A public reference of the property 'notesAndCommentsForTheSch'.
         */
        public Segments.NTE_Segment[] notesAndCommentsForTheSch {
            get {
                return this._notesAndCommentsForTheSch;
            }
            set {
                this._notesAndCommentsForTheSch = value;
            }
        }
        
        /**
         *  @brief A public reference of the property 'patient'.
         */
        public SRR_S01_SCHEDULE_PATIENT_Structure[] patient {
            get {
                return this._patient;
            }
            set {
                this._patient = value;
            }
        }
        
        /**
         *  @brief empty constructor.
         *  @details The reference will be checked to make sure the data is included (unless the constructor is an empty one.)
         */
        public SRR_S01_SCHEDULE_Structure() {
        }
        
        /**
         *  @brief on constructor takes a string array as input and parse it with the  with the default values of field seperator, component/.../subcomponent seperators as passes it to base constructor.
         *  @details The reference will be checked to make sure the data is included.
         *  @param segments string[] is passed in as input.
         */
        public SRR_S01_SCHEDULE_Structure(string[] segments) {
            // Uses the default field separator '|' and the default encoding characters.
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
        public SRR_S01_SCHEDULE_Structure(string[] segments, char fieldSeperator, char[] encodingChars) {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }
        
        /**
         *  @brief Controls the parsing of the segments in the structure, checking each segment in the order of the expected structure, calling the appropriate objects to have them parsed into objects.
         *  @param segments string[] is passed in as input.
         *  @param fieldSeperator char is passed in as input.
         *  @param encodingChars char[] is passed as input.
         */
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
            // This structure starts at entry zero because it receives only its own segments from
            // the enclosing parser.
            int segmentPointer = 0;
            string curSeg = segments[segmentPointer].Substring(0, 3);
            List<Segments.TQ1_Segment> timingQuantityList = new List<Segments.TQ1_Segment>();
            List<Segments.NTE_Segment> notesAndCommentsForTheSchList = new List<Segments.NTE_Segment>();
            List<SRR_S01_SCHEDULE_PATIENT_Structure> patientList = new List<SRR_S01_SCHEDULE_PATIENT_Structure>();
            List<string> tempList;
            // SCH is optional here; without it, parsing moves straight on to TQ1.
            if ((curSeg == "SCH")) {
                this.scheduleActivityInformation = new Segments.SCH_Segment(segments[segmentPointer++], fieldSeperator, encodingChars);
                curSeg = ((segmentPointer < segments.Length) ? segments[segmentPointer].Substring(0, 3) : "");
            }
            // Repeated segments are collected in order. A group that is absent leaves an empty
            // array.
            while ((curSeg == "TQ1")) {
                timingQuantityList.Add(new Segments.TQ1_Segment(segments[segmentPointer++], fieldSeperator, encodingChars));
                curSeg = ((segmentPointer < segments.Length) ? segments[segmentPointer].Substring(0, 3) : "");
            }
            while ((curSeg == "NTE")) {
                notesAndCommentsForTheSchList.Add(new Segments.NTE_Segment(segments[segmentPointer++], fieldSeperator, encodingChars));
                curSeg = ((segmentPointer < segments.Length) ? segments[segmentPointer].Substring(0, 3) : "");
            }
            // Patient groups are recognised by whatever segment names the patient structure itself
            // accepts.
            if ((SRR_S01_SCHEDULE_PATIENT_Structure.Contains(curSeg) == true)) {
                tempList = new List<string>();
                while ((SRR_S01_SCHEDULE_PATIENT_Structure.Contains(curSeg) == true)) {
                    // A new patient group starts only when a start segment arrives after segments
                    // have already been gathered. For example, a start segment followed by another
                    // segment and then a second start segment gives two groups.
                    if (((SRR_S01_SCHEDULE_PATIENT_Structure.StartOfStructure(curSeg) == true) 
                                && (tempList.Count > 0))) {
                        patientList.Add(new SRR_S01_SCHEDULE_PATIENT_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
                        tempList = new List<string>();
                    }
                    // The segment is added before the bounds test, so the last segment of the
                    // input is never lost.
                    tempList.Add(segments[segmentPointer++]);
                    if ((segmentPointer >= segments.Length)) {
                        curSeg = "";
                        // An empty name makes the final flush below run without reading past the
                        // end.
                        break;
                    }
                    curSeg = segments[segmentPointer].Substring(0, 3);
                }
                // Flushes the last group still being gathered. tempList is never empty at this
                // point, because the outer test ensured that at least one segment was added.
                patientList.Add(new SRR_S01_SCHEDULE_PATIENT_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
            }
            // The arrays are always assigned, never null, after a parse.
            this.timingQuantity = timingQuantityList.ToArray();
            this.notesAndCommentsForTheSch = notesAndCommentsForTheSchList.ToArray();
            this.patient = patientList.ToArray();
        }
        
        /**
         *  @brief Static Method that allows other classes to check if a string is a member of this structure.
         *  @param str string is passed as input.
         *  @returns Boolean flag to return: True for this structure; False for not this structure.
         */
        public static bool Contains(string str) {
            // Any segment the patient structure contains also counts as part of this structure, so
            // an enclosing parser keeps feeding those segments here.
            if ((str == "SCH")) {
                return true;
            }
            else {
                    if ((str == "TQ1")) {
                        return true;
                    }
                    else {
                            if ((str == "NTE")) {
                                return true;
                            }
                            else {
                                    if ((SRR_S01_SCHEDULE_PATIENT_Structure.Contains(str) == true)) {
                                        return true;
                                    }
                                    else {
                                        return false;
                                    }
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
            // Only SCH opens this structure, so an enclosing parser can begin a new schedule group
            // at each SCH.
            if ((str == "SCH")) {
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
            // Each segment is preceded by a carriage return, so the output begins with one and can
            // be appended directly after earlier segments.
            char crlf = '\r';
            if ((this.scheduleActivityInformation != null)) {
                full.Append((crlf + this.scheduleActivityInformation.ToString(fieldSeperator, encodingChars)));
            }
            // A null array and an empty array are treated the same, and both write nothing.
            if (((this.timingQuantity != null) 
                        && (this.timingQuantity.Count() != 0))) {
                foreach (Segments.TQ1_Segment item in timingQuantity) {
                    temp.Append(crlf);
                    temp.Append(item.ToString(fieldSeperator, encodingChars));
                }
                full.Append(temp);
                temp = new StringBuilder();
            }
            if (((this.notesAndCommentsForTheSch != null) 
                        && (this.notesAndCommentsForTheSch.Count() != 0))) {
                foreach (Segments.NTE_Segment item in notesAndCommentsForTheSch) {
                    temp.Append(crlf);
                    temp.Append(item.ToString(fieldSeperator, encodingChars));
                }
                full.Append(temp);
                temp = new StringBuilder();
            }
            if (((this.patient != null) 
                        && (this.patient.Count() != 0))) {
                foreach (SRR_S01_SCHEDULE_PATIENT_Structure item in patient) {
                    // No carriage return is added here, because each patient structure's string
                    // supplies its own leading separators.
                    temp.Append(item.ToString(fieldSeperator, encodingChars));
                }
                full.Append(temp);
                temp = new StringBuilder();
            }
            return full.ToString();
        }
    }
}
