/*
 * Holds an insurance group of up to three single segments, IN1, IN2 and IN3, none of which repeat.
 * Parser takes each one only if it appears at the current position in that order, moving one index
 * forward through the array. StructureToString writes back the segments that are set, in the same
 * order, each after a carriage return. Contains accepts all three names, while StartOfStructure
 * treats only IN1 as the start of a group.
 */
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.DataTypes;
using HL7.Attributes;

namespace HL7.Structures {
    // RPI_I04_GUARANTOR_INSURANCE_INSURANCE_Structure 
    public class RPI_I04_GUARANTOR_INSURANCE_INSURANCE_Structure : Structure {
		#region RPI_I04_GUARANTOR_INSURANCE_INSURANCE_Structure Attributes

		
		#endregion

		#region Public Fields (Properties)
		
		private IN1_Segment _insurance;
		public IN1_Segment insurance {
			get {
				return _insurance;
			}
			set	{
				_insurance = value;
			}
		}
		
		/// <summary>
		/// Null when the strings contain no IN2 at its expected position.
		/// </summary>
		private IN2_Segment _insuranceAdditionalInfo;
		public IN2_Segment insuranceAdditionalInfo {
			get {
				return _insuranceAdditionalInfo;
			}
			set	{
				_insuranceAdditionalInfo = value;
			}
		}
		
		private IN3_Segment _insuranceAddLInfoCert;
		public IN3_Segment insuranceAddLInfoCert {
			get {
				return _insuranceAddLInfoCert;
			}
			set	{
				_insuranceAddLInfoCert = value;
			}
		}
		
		#endregion

        #region Constructors
         
        public RPI_I04_GUARANTOR_INSURANCE_INSURANCE_Structure() : base() {
        }
         
        public RPI_I04_GUARANTOR_INSURANCE_INSURANCE_Structure(string[] segments)
            : base() {
            // Uses the standard HL7 delimiters: '|' between fields, then the component,
            // repetition, escape and subcomponent characters.
            this.StructureParser(segments, '|', new char[] { '^','~','\\','&'});
        }

        public RPI_I04_GUARANTOR_INSURANCE_INSURANCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base() {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }
        #endregion
		
        #region Methods
		
        /// <summary>
        /// Each check runs once, so order decides what is kept. IN1,IN3 fills the first and third
        /// properties and leaves IN2 null, while IN2,IN1 keeps only the IN2. An empty array or a
        /// first string shorter than three characters throws.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
 
            int i = 0;
            string segName = segments[i].Substring(0, 3);

            if(segName=="IN1") {
                insurance = new IN1_Segment(segments[i++], fieldSeperator, encodingChars);
                segName = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }

            if(segName=="IN2") {
                insuranceAdditionalInfo = new IN2_Segment(segments[i++], fieldSeperator, encodingChars);
                segName = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }

            if(segName=="IN3") {
                insuranceAddLInfoCert = new IN3_Segment(segments[i++], fieldSeperator, encodingChars);
                segName = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }

        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Accepts any of the three names regardless of order, unlike Parser, which needs them in
        /// IN1, IN2, IN3 sequence.
        /// </summary>
        public static bool Contains(string str) {
            if (str == "IN1") 
                return true;
            else if (str == "IN2") 
                return true;
            else if (str == "IN3") 
                return true;
            else 
                return false;
        }
         
        public static bool StartOfStructure(string str) {
            if (str == "IN1") 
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

            if (insurance != null) {
                // Each set segment is written after a carriage return, so output for a full group
                // starts with one, and a group with nothing set gives an empty string.
                retVal.Append(cr + insurance.ToString(fieldSeperator, encodingChars));
            }

            if (insuranceAdditionalInfo != null) {
                retVal.Append(cr + insuranceAdditionalInfo.ToString(fieldSeperator, encodingChars));
            }

            if (insuranceAddLInfoCert != null) {
                retVal.Append(cr + insuranceAddLInfoCert.ToString(fieldSeperator, encodingChars));
            }

	        return retVal.ToString();
        } 
        #endregion
    }
}
