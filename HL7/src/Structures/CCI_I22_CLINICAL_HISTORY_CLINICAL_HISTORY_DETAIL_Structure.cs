/*
 * Models a detail group of a CCI I22 clinical history. The group is an optional nested
 * clinical-history-object structure followed by any number of OBX segments. Parser hands the
 * leading run of segments that the nested type's Contains accepts to that type's constructor as a
 * sub-array, then reads OBX segments itself. Contains and StartOfStructure delegate to the nested
 * type, adding OBX only to Contains. StructureToString writes the nested text first, then the OBX
 * segments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7;
using HL7.Segments;
namespace HL7.Structures {
    public class CCI_I22_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure : Structure {
        public OBX_Segment[] observationResult{ get; set; }
        public CCI_I22_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure clinicalHistoryObject{ get; set; }
        public CCI_I22_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure () : base () {			
        }
        public CCI_I22_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure (string[] segments) {			
            StructureParser (segments, '|', new char[] {'^', '~', '\\', '&'});
        }
        public CCI_I22_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure (string[] segments, char fieldSeperator, char[] encodingChars) {			
            StructureParser (segments, fieldSeperator, encodingChars);
        }
        protected override void Parser (string[] segments, char fieldSeperator, char[] encodingChars) {
            int index = 0;
            // segments must be non-empty, and each ID read must come from a segment of at least
            // three characters.
            string segID = segments[index].Substring (0, 3);
            List<OBX_Segment> observationResult = new List<OBX_Segment>();
            /* --- CLINICAL_HISTORY_OBJECT (clinicalHistoryObject) --- */
            if (CCI_I22_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure.Contains (segID)) {
                List<String> clinicalHistoryObject = new List<String>();
                // The run is limited only by the nested Contains. It ends at the first ID the
                // nested type rejects, or at the end of the array, where segID becomes "" so the
                // OBX loop below does not run.
                while (CCI_I22_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure.Contains (segID)) {
                    clinicalHistoryObject.Add (segments[index++]);
                    if (index < segments.Length) {
                        segID = segments[index].Substring (0, 3);
                    } else {
                        segID = "";
                        break;
                    }			
                }
                // The nested structure receives only the collected sub-array, with the same
                // delimiters. The outer index has already moved past those segments.
                this.clinicalHistoryObject = new CCI_I22_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure (clinicalHistoryObject.ToArray (), fieldSeperator, encodingChars);
            }
            /* --- OBX (observationResult) --- */
            
            while (segID == "OBX") {
                observationResult.Add (new OBX_Segment (segments[index++], fieldSeperator, encodingChars));
                segID = index < segments.Length ? segments[index].Substring (0, 3) : "";
            }
            this.observationResult = observationResult.ToArray ();
        }
        public static bool Contains (string str) {
            switch (str) {
                case "OBX":
                    return  true;
                default:
                    // Any ID other than OBX counts as part of this group when the nested structure
                    // accepts it.
                    if (CCI_I22_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure.Contains (str)) {
                        return  true;
                    } else {
                        return  false;
                    }
            }
        }

        /// <summary>
        /// The group can begin only where the nested structure can, so a lone OBX does not start
        /// it.
        /// </summary>
        public static bool StartOfStructure (string str) {
            if (CCI_I22_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure.StartOfStructure (str)) {
                return  true;
            } else {
                return  false;
            }
        }
        protected override string StructureToString (char fieldSeperator, char[] encodingChars) {
            StringBuilder message = new StringBuilder();
            StringBuilder structure = new StringBuilder();
            char SegmentSeperator = '\r';
            /* --- CLINICAL_HISTORY_OBJECT (clinicalHistoryObject) --- */
            if (clinicalHistoryObject != null) {
                // The nested text is appended as returned, with no '\r' added here, unlike the OBX
                // segments below.
                message.Append(clinicalHistoryObject.ToString (fieldSeperator, encodingChars));
            }
            if (observationResult != null && observationResult.Count () != 0) {
                foreach (OBX_Segment oneOffobservationResult in observationResult) {
                    structure.Append (SegmentSeperator);
                    structure.Append (oneOffobservationResult.ToString (fieldSeperator, encodingChars));
                }
                message.Append (structure);
                structure = new StringBuilder();
            }
            return message.ToString ();
        }
    }
}
