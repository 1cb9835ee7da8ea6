/*
 * Reads a patient block made of one optional PID segment followed by any run of NTE note segments,
 * and rebuilds it as text. Parser moves a single index forward through the strings, so a PID that
 * comes after an NTE is never picked up. StructureToString writes PID first and then each note,
 * with a carriage return before every segment. Contains accepts PID and NTE, while
 * StartOfStructure accepts only PID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.DataTypes;
using HL7.Attributes;

namespace HL7.Structures {

    // ORD_O04_RESPONSE_PATIENT_Structure 
    public class ORD_O04_RESPONSE_PATIENT_Structure : Structure {
		#region ORD_O04_RESPONSE_PATIENT_Structure Attributes

		
		#endregion

		#region Public Fields (Properties)
		
		private PID_Segment _patientIdentification;
		public PID_Segment patientIdentification {
			get {
				return _patientIdentification;
			}
			set	{
				_patientIdentification = value;
			}
		}
		
		/// <summary>
		/// Filled by Parser with the notes in their input order, as an empty array when there are
		/// none. It stays null after the default constructor.
		/// </summary>
		private NTE_Segment[] _notesAndCommentsForPatientId;
		public NTE_Segment[] notesAndCommentsForPatientId {
			get {
				return _notesAndCommentsForPatientId;
			}
			set	{
				_notesAndCommentsForPatientId = value;
			}
		}
		
		#endregion

        #region Constructors
         
        public ORD_O04_RESPONSE_PATIENT_Structure() : base() {
        }
         
        public ORD_O04_RESPONSE_PATIENT_Structure(string[] segments)
            : base() {
            this.StructureParser(segments, '|', new char[] { '^','~','\\','&'});
        }

        public ORD_O04_RESPONSE_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base() {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }
        #endregion
		
        #region Methods
		
        /// <summary>
        /// Fails with an exception when given no strings or a first string shorter than three
        /// characters, because the segment name is cut from the first three characters.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
 
            int i = 0;
            string segName = segments[i].Substring(0, 3);
            List<NTE_Segment> NTEList = new List<NTE_Segment>();

            if(segName=="PID") {
                patientIdentification = new PID_Segment(segments[i++], fieldSeperator, encodingChars);
                segName = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }

            // Stops at the first name other than NTE or at the end of the array. For PID,NTE,OBX,
            // one note is kept and OBX is left for nobody.
            while (segName == "NTE") {
                NTEList.Add(new NTE_Segment(segments[i++], fieldSeperator, encodingChars));
                segName = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            notesAndCommentsForPatientId = NTEList.ToArray();

        }
        #endregion

        #region Static Methods
        public static bool Contains(string str) {
            if (str == "PID") 
                return true;
            else if (str == "NTE") 
                return true;
            else 
                return false;
        }
         
        public static bool StartOfStructure(string str) {
            if (str == "PID") 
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

            if (patientIdentification != null) {
                // Because each segment is written after a carriage return, a non-empty result
                // starts with one, and a structure with nothing set yields an empty string.
                retVal.Append(cr + patientIdentification.ToString(fieldSeperator, encodingChars));
            }

            if (notesAndCommentsForPatientId != null && notesAndCommentsForPatientId.Count() != 0) {
                sb = new StringBuilder();
                foreach (NTE_Segment seg in notesAndCommentsForPatientId) {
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
