/*
 * Holds one clinical history detail group: at most one nested CLINICAL_HISTORY_OBJECT group
 * followed by a run of OBX segments. Parser passes the leading run of segments that the nested
 * type accepts to that type's constructor as one block. It then wraps the following OBX segments
 * one by one. Contains and StartOfStructure forward to the nested type, and only Contains adds
 * OBX, so only what opens the object opens this group. StructureToString writes the object and
 * then the OBX segments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HL7.Segments;

namespace HL7.Structures
{
    /// <summary>
    /// CQU_I19_CLINICAL_HISTORY.CLINICAL_HISTORY_DETAIL Structure
    /// </summary>
    public class CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure : Structure
    {
        private OBX_Segment[] _observationResult;
        /// <summary>
        /// Stays null when the first segment's name is not accepted by the nested type.
        /// </summary>
        private CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure _clinicalHistoryObject;
        /// <summary>
        /// get / set value of OBX
        /// </summary>
        public OBX_Segment[] observationResult
        {
            get { return this._observationResult; }
            set { this._observationResult = value; }
        }
        /// <summary>
        /// get / set value of CLINICAL_HISTORY_OBJECT
        /// </summary>
        public CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure clinicalHistoryObject
        {
            get { return this._clinicalHistoryObject; }
            set { this._clinicalHistoryObject = value; }
        }
        /// <summary>
        /// constructor
        /// </summary>
        public CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure() : base() { }
        /// <summary>
        /// constructor with message string
        /// </summary>
        public CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }
        public CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }
        /// <summary>
        /// Structure parser
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // segments[0] must exist, and each segment read must be at least three characters
            // long, or indexing or Substring throws.
            int i = 0;
            string segmentName = segments[i].Substring(0, 3);
            List<OBX_Segment> tempobservationResult = new List<OBX_Segment>();
            if (CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure.Contains(segmentName))
            {
                List<string> tempSegments = new List<string>();
                // No StartOfStructure split is made here. Every consecutive accepted segment goes
                // into one object, so a second object start within the run is taken into the same
                // object.
                while (CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure.Contains(segmentName))
                {
                    tempSegments.Add(segments[i++]);
                    if (i < segments.Length)
                        segmentName = segments[i].Substring(0, 3);
                    else
                    {
                        // The empty name stops the OBX loop from reading beyond the array.
                        segmentName = "";
                        break;
                    }
                }
                this.clinicalHistoryObject = new CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars);
            }
            while (segmentName == "OBX")
            {
                tempobservationResult.Add(new OBX_Segment(segments[i++], fieldSeperator, encodingChars));
                segmentName = (i < segments.Length ? segments[i].Substring(0, 3) : "");
            }
            // Set even when empty, so observationResult is non-null after a parse, unlike
            // clinicalHistoryObject.
            this.observationResult = tempobservationResult.ToArray();
        }
        public static bool Contains(string str)
        {
            if (str == "OBX")
                return true;
            else if (CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure.Contains(str))
                return true;
            else return false;
        }
        /// <summary>
        /// An OBX alone does not open this group; only a segment that opens the nested object does.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure.StartOfStructure(str))
                return true;
            else return false;
        }
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            System.Text.StringBuilder str = new System.Text.StringBuilder();
            System.Text.StringBuilder tmpstr = new System.Text.StringBuilder();
            char cr = (char)HL7Constants.ASCII_CR;
            // The nested object's text is appended without an added cr, while each OBX segment
            // below gets one.
            if (this.clinicalHistoryObject != null)
                str.Append(this.clinicalHistoryObject.ToString(fieldSeperator, encodingChars));
            if (this.observationResult != null && this.observationResult.Count() != 0)
            {
                foreach(OBX_Segment i in this.observationResult)
                {
                    tmpstr.Append(cr);
                    tmpstr.Append(i.ToString(fieldSeperator, encodingChars));
                }
                str.Append(tmpstr);
                tmpstr = new System.Text.StringBuilder();
            }
            return str.ToString();
        }    }
}
