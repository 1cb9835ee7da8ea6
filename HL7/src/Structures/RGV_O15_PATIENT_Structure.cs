/*
 * Parses a patient group made of one optional PID, then repeating NTE and AL1 segments, then a
 * nested patient-visit structure built from the segments that follow. Parser advances one shared
 * index through the array, so the parts must appear in that order, and anything after the last
 * recognised segment is left unread. The nested group receives its own sub-array along with the
 * same delimiters. StructureToString writes the parts back in the same order. The static Contains
 * reports every name this group or its nested visit group accepts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.DataTypes;
using HL7.Attributes;

namespace HL7.Structures {

    // RGV_O15_PATIENT_Structure 
    public class RGV_O15_PATIENT_Structure : Structure {
		#region RGV_O15_PATIENT_Structure Attributes

		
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
		
		private NTE_Segment[] _notesAndCommentsForPid;
		public NTE_Segment[] notesAndCommentsForPid {
			get {
				return _notesAndCommentsForPid;
			}
			set	{
				_notesAndCommentsForPid = value;
			}
		}
		
		/// <summary>
		/// An empty array after parsing when no AL1 segments follow the notes, and null after the
		/// default constructor.
		/// </summary>
		private AL1_Segment[] _allergyInformation;
		public AL1_Segment[] allergyInformation {
			get {
				return _allergyInformation;
			}
			set	{
				_allergyInformation = value;
			}
		}
		
		/// <summary>
		/// Null unless Parser found at least one segment that the visit structure's Contains
		/// accepts.
		/// </summary>
		private RGV_O15_PATIENT_PATIENT_VISIT_Structure _patientVisit;
		public RGV_O15_PATIENT_PATIENT_VISIT_Structure patientVisit {
			get {
				return _patientVisit;
			}
			set	{
				_patientVisit = value;
			}
		}
		
		#endregion

        #region Constructors
         
        public RGV_O15_PATIENT_Structure() : base() {
        }
         
        public RGV_O15_PATIENT_Structure(string[] segments)
            : base() {
            this.StructureParser(segments, '|', new char[] { '^','~','\\','&'});
        }

        public RGV_O15_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base() {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }
        #endregion
		
        #region Methods
		
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
 
            int i = 0;
            // Throws on an empty array or on a first string shorter than three characters.
            string segName = segments[i].Substring(0, 3);
            List<NTE_Segment> NTEList = new List<NTE_Segment>();
            List<AL1_Segment> AL1List = new List<AL1_Segment>();

            if(segName=="PID") {
                patientIdentification = new PID_Segment(segments[i++], fieldSeperator, encodingChars);
                segName = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }

            while (segName == "NTE") {
                NTEList.Add(new NTE_Segment(segments[i++], fieldSeperator, encodingChars));
                segName = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            notesAndCommentsForPid = NTEList.ToArray();

            // NTE must come before AL1. For PID,AL1,NTE the note loop takes nothing, the allergy
            // loop takes one segment, and the trailing NTE is then offered to the visit check.
            while (segName == "AL1") {
                AL1List.Add(new AL1_Segment(segments[i++], fieldSeperator, encodingChars));
                segName = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            allergyInformation = AL1List.ToArray();

            // Gathers the longest run of consecutive segments that the visit structure's Contains
            // accepts. It hands them to that structure's constructor as a new array, with the
            // current delimiters.
            if (RGV_O15_PATIENT_PATIENT_VISIT_Structure.Contains(segName)) {

                List<string> sList = new List<string>();
                while (RGV_O15_PATIENT_PATIENT_VISIT_Structure.Contains(segName)) {
                    sList.Add(segments[i++]);
                    if (i < segments.Length) {
                        segName = segments[i].Substring(0, 3);
                    } else {
                        segName = "";
                        // Leaving the loop at the array's end keeps the index from reading past
                        // the last element.
                        break;
                    }
                }
                patientVisit = new RGV_O15_PATIENT_PATIENT_VISIT_Structure(sList.ToArray(), fieldSeperator, encodingChars);
            }

        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Delegates to the visit structure's Contains, so names that only the nested group accepts
        /// also count as part of this group.
        /// </summary>
        public static bool Contains(string str) {
            if (str == "PID") 
                return true;
            else if (str == "NTE") 
                return true;
            else if (str == "AL1") 
                return true;
            else if (RGV_O15_PATIENT_PATIENT_VISIT_Structure.Contains(str)) 
                return true;
            else 
                return false;
        }
         
        /// <summary>
        /// Only PID opens the group, although NTE, AL1 and visit segments also pass Contains.
        /// </summary>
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
                retVal.Append(cr + patientIdentification.ToString(fieldSeperator, encodingChars));
            }

            if (notesAndCommentsForPid != null && notesAndCommentsForPid.Count() != 0) {
                sb = new StringBuilder();
                foreach (NTE_Segment seg in notesAndCommentsForPid) {
                    sb.Append(cr);
                    sb.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                retVal.Append(sb);
                sb = new StringBuilder();
            }

            if (allergyInformation != null && allergyInformation.Count() != 0) {
                sb = new StringBuilder();
                foreach (AL1_Segment seg in allergyInformation) {
                    sb.Append(cr);
                    sb.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                retVal.Append(sb);
                sb = new StringBuilder();
            }

            if (patientVisit != null) {
                // No carriage return is added here, so any separator before the visit segments
                // must come from the nested structure's own output.
                retVal.Append(patientVisit.ToString(fieldSeperator, encodingChars));
            }

	        return retVal.ToString();
        } 
        #endregion
    }
}
