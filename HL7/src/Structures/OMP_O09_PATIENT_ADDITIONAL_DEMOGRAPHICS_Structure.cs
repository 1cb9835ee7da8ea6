/*
 * Groups an optional PD1 additional-demographics segment with any number of PRT participation
 * segments after it. It parses them from an array of segment strings and writes them back as text,
 * with a carriage return before each segment. Parser walks the array once with a single index, so
 * segment order matters. StructureToString emits the single segment first and the repeating ones
 * after it. Contains accepts both names, while StartOfStructure accepts only PD1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.DataTypes;
using HL7.Attributes;

namespace HL7.Structures {

    // OMP_O09_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure 
    public class OMP_O09_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure : Structure {
		#region OMP_O09_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure Attributes

		
		#endregion

		#region Public Fields (Properties)
		
		private PD1_Segment _additionalDemographics;
		public PD1_Segment additionalDemographics {
			get {
				return _additionalDemographics;
			}
			set	{
				_additionalDemographics = value;
			}
		}
		
		/// <summary>
		/// Holds the PRT segments in input order. After Parser runs it is a zero-length array
		/// rather than null when none are present, but the default constructor leaves it null.
		/// </summary>
		private PRT_Segment[] _participationForAdditionalDemographics;
		public PRT_Segment[] participationForAdditionalDemographics {
			get {
				return _participationForAdditionalDemographics;
			}
			set	{
				_participationForAdditionalDemographics = value;
			}
		}
		
		#endregion

        #region Constructors
         
        public OMP_O09_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure() : base() {
        }
         
        public OMP_O09_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure(string[] segments)
            : base() {
            // Falls back to the standard HL7 separator and encoding characters when none are
            // given.
            this.StructureParser(segments, '|', new char[] { '^','~','\\','&'});
        }

        public OMP_O09_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base() {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }
        #endregion
		
        #region Methods
		
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
 
            int i = 0;
            // Throws if the array is empty or its first string is shorter than three characters.
            // Names are compared case-sensitively.
            string segName = segments[i].Substring(0, 3);
            List<PRT_Segment> PRTList = new List<PRT_Segment>();

            if(segName=="PD1") {
                additionalDemographics = new PD1_Segment(segments[i++], fieldSeperator, encodingChars);
                segName = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }

            // Collects consecutive PRT segments. For PD1,PRT,PRT,NTE the loop takes two and stops
            // at NTE, which stays unread. A PRT run still parses when PD1 is absent.
            while (segName == "PRT") {
                PRTList.Add(new PRT_Segment(segments[i++], fieldSeperator, encodingChars));
                segName = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            participationForAdditionalDemographics = PRTList.ToArray();

        }
        #endregion

        #region Static Methods
        public static bool Contains(string str) {
            if (str == "PD1") 
                return true;
            else if (str == "PRT") 
                return true;
            else 
                return false;
        }
         
        public static bool StartOfStructure(string str) {
            if (str == "PD1") 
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

            if (additionalDemographics != null) {
                retVal.Append(cr + additionalDemographics.ToString(fieldSeperator, encodingChars));
            }

            // Count() comes from System.Linq. The null check covers a property that was never
            // parsed or was set to null through its setter.
            if (participationForAdditionalDemographics != null && participationForAdditionalDemographics.Count() != 0) {
                sb = new StringBuilder();
                foreach (PRT_Segment seg in participationForAdditionalDemographics) {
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
