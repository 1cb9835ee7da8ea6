/*
 * Pairs one optional OBX observation segment with the PRT participation segments that follow it.
 * Parser reads the array front to back with one index and stops at the first segment that does not
 * fit the expected order. StructureToString writes the OBX, then every PRT, putting a carriage
 * return in front of each. Contains recognises OBX and PRT, and StartOfStructure recognises only
 * OBX as the opening segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.DataTypes;
using HL7.Attributes;

namespace HL7.Structures {

    // OUL_R22_PATIENT_PATIENT_OBSERVATION_Structure 
    public class OUL_R22_PATIENT_PATIENT_OBSERVATION_Structure : Structure {
		#region OUL_R22_PATIENT_PATIENT_OBSERVATION_Structure Attributes

		
		#endregion

		#region Public Fields (Properties)
		
		private OBX_Segment _observationForPatientId;
		public OBX_Segment observationForPatientId {
			get {
				return _observationForPatientId;
			}
			set	{
				_observationForPatientId = value;
			}
		}
		
		/// <summary>
		/// Zero-length rather than null once Parser has run with no PRT segments, but null after
		/// the default constructor until assigned.
		/// </summary>
		private PRT_Segment[] _participationForObservation;
		public PRT_Segment[] participationForObservation {
			get {
				return _participationForObservation;
			}
			set	{
				_participationForObservation = value;
			}
		}
		
		#endregion

        #region Constructors
         
        public OUL_R22_PATIENT_PATIENT_OBSERVATION_Structure() : base() {
        }
         
        public OUL_R22_PATIENT_PATIENT_OBSERVATION_Structure(string[] segments)
            : base() {
            this.StructureParser(segments, '|', new char[] { '^','~','\\','&'});
        }

        public OUL_R22_PATIENT_PATIENT_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base() {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }
        #endregion
		
        #region Methods
		
        /// <summary>
        /// The segment name is the first three characters of a string, so an empty array or a first
        /// string shorter than three characters throws here.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
 
            int i = 0;
            string segName = segments[i].Substring(0, 3);
            List<PRT_Segment> PRTList = new List<PRT_Segment>();

            if(segName=="OBX") {
                observationForPatientId = new OBX_Segment(segments[i++], fieldSeperator, encodingChars);
                segName = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }

            // Consumes PRT segments while they are consecutive. For OBX,PRT,OBX,PRT only the first
            // two are taken, since the second OBX ends the loop.
            while (segName == "PRT") {
                PRTList.Add(new PRT_Segment(segments[i++], fieldSeperator, encodingChars));
                segName = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            participationForObservation = PRTList.ToArray();

        }
        #endregion

        #region Static Methods
        public static bool Contains(string str) {
            if (str == "OBX") 
                return true;
            else if (str == "PRT") 
                return true;
            else 
                return false;
        }
         
        public static bool StartOfStructure(string str) {
            if (str == "OBX") 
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

            if (observationForPatientId != null) {
                retVal.Append(cr + observationForPatientId.ToString(fieldSeperator, encodingChars));
            }

            // Skips the PRT block when the array is null or empty. Otherwise it builds the block
            // separately and then appends it.
            if (participationForObservation != null && participationForObservation.Count() != 0) {
                sb = new StringBuilder();
                foreach (PRT_Segment seg in participationForObservation) {
                    sb.Append(cr);
                    sb.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                retVal.Append(sb);
                sb = new StringBuilder();
            }

	        return retVal.ToString();
        } 
        #endregion
    }
}
