/*
 * Holds one patient-visit group of up to two HL7 segments, a PV1 and an optional PV2, and converts
 * it between raw segment strings and text. The segment-array constructors pass the strings and
 * delimiters to the inherited StructureParser. The Parser override fills the two properties in a
 * fixed order, and StructureToString writes back whichever are set, each preceded by a carriage
 * return. The static Contains and StartOfStructure report which segment names belong to the group
 * and which one opens it.
 */
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.DataTypes;
using HL7.Attributes;

namespace HL7.Structures {
    // OMN_O07_PATIENT_PATIENT_VISIT_Structure 
    public class OMN_O07_PATIENT_PATIENT_VISIT_Structure : Structure {
		#region OMN_O07_PATIENT_PATIENT_VISIT_Structure Attributes

		
		#endregion

		#region Public Fields (Properties)
		
		private PV1_Segment _patientVisit;
		public PV1_Segment patientVisit {
			get {
				return _patientVisit;
			}
			set	{
				_patientVisit = value;
			}
		}
		
		private PV2_Segment _patientVisitAdditionalInfo;
		public PV2_Segment patientVisitAdditionalInfo {
			get {
				return _patientVisitAdditionalInfo;
			}
			set	{
				_patientVisitAdditionalInfo = value;
			}
		}
		
		#endregion

        #region Constructors
         
        public OMN_O07_PATIENT_PATIENT_VISIT_Structure() : base() {
        }
         
        public OMN_O07_PATIENT_PATIENT_VISIT_Structure(string[] segments)
            : base() {
            // Uses the standard HL7 field separator '|' and the encoding characters for component,
            // repetition, escape and subcomponent, in that order, when the caller gives none.
            this.StructureParser(segments, '|', new char[] { '^','~','\\','&'});
        }

        public OMN_O07_PATIENT_PATIENT_VISIT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base() {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }
        #endregion
		
        #region Methods
		
        /// <summary>
        /// Takes the first three characters of each string as the segment name and accepts segments
        /// only in the order PV1 then PV2. The first name that doesn't match in turn ends parsing,
        /// so for PV2,PV1 only the PV2 is kept. An empty array, or a first string shorter than
        /// three characters, throws.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
 
            int i = 0;
            string segName = segments[i].Substring(0, 3);

            if(segName=="PV1") {
                patientVisit = new PV1_Segment(segments[i++], fieldSeperator, encodingChars);
                segName = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }

            if(segName=="PV2") {
                patientVisitAdditionalInfo = new PV2_Segment(segments[i++], fieldSeperator, encodingChars);
                segName = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }

        }
        #endregion

        #region Static Methods
        public static bool Contains(string str) {
            if (str == "PV1") 
                return true;
            else if (str == "PV2") 
                return true;
            else 
                return false;
        }
         
        public static bool StartOfStructure(string str) {
            if (str == "PV1") 
                    return true;
            else 
                return false;
        }
        #endregion
        #region Overrides for Parsing

        protected override string StructureToString(char fieldSeperator, char[] encodingChars) { 

        StringBuilder retVal = new StringBuilder();
        StringBuilder sb = new StringBuilder();
	        char cr = (char)HL7Constants.ASCII_CR;

            if (patientVisit != null) {
                retVal.Append(cr + patientVisit.ToString(fieldSeperator, encodingChars));
            }

            if (patientVisitAdditionalInfo != null) {
                retVal.Append(cr + patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));
            }

	        return retVal.ToString();
        } 
        #endregion
    }
}
