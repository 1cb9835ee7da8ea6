/*
 * Holds the fourteen ABS fields as typed HL7 data-type objects and converts between them and
 * delimited segment text. Parser maps position 0 of the split field list to ABS.1, position 1 to
 * ABS.2 and so on. For each non-empty position it builds the matching data type with the shared
 * encoding characters. SegmentToString writes the tag and then the fields in the same order,
 * passing the encoding characters back to each data type. Null fields become empty positions
 * between separators, while separators for trailing null fields are left out.
 */
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System;

namespace HL7.Segments { 
	/// <summary>
	/// Segment: ABS - ABS Segment
    /// ABS - Segment
	/// </summary>
	public class ABS_Segment : Segment {
	
        /// <summary>
        /// Each backing field stays null until Parser finds a non-empty value at its position or a
        /// caller assigns one, and SegmentToString writes null as an empty field.
        /// </summary>
        private global::HL7.DataTypes.XCN_DataType _dischargeCareProvider;
        private global::HL7.DataTypes.CWE_DataType _transferMedicalServiceCode;
        private global::HL7.DataTypes.CWE_DataType _severityOfIllnessCode;
        private global::HL7.DataTypes.DTM_DataType _dateTimeOfAttestation;
        private global::HL7.DataTypes.XCN_DataType _attestedBy;
        private global::HL7.DataTypes.CWE_DataType _triageCode;
        private global::HL7.DataTypes.DTM_DataType _abstractCompletionDateTime;
        private global::HL7.DataTypes.XCN_DataType _abstractedBy;
        private global::HL7.DataTypes.CWE_DataType _caseCategoryCode;
        private global::HL7.DataTypes.ID_DataType _caesarianSectionIndicator;
        private global::HL7.DataTypes.CWE_DataType _gestationCategoryCode;
        private global::HL7.DataTypes.NM_DataType _gestationPeriodWeeks;
        private global::HL7.DataTypes.CWE_DataType _newbornCode;
        private global::HL7.DataTypes.ID_DataType _stillbornIndicator;
        /// <summary>
        /// ABS.1 - Discharge Care Provider (XCN) 00802
        /// </summary>
        public global::HL7.DataTypes.XCN_DataType dischargeCareProvider {
            get { return _dischargeCareProvider;}
            set { _dischargeCareProvider = value;}
        }

        /// <summary>
        /// ABS.2 - Transfer Medical Service Code (CWE) 00803
        /// </summary>
        public global::HL7.DataTypes.CWE_DataType transferMedicalServiceCode {
            get { return _transferMedicalServiceCode;}
            set { _transferMedicalServiceCode = value;}
        }

        /// <summary>
        /// ABS.3 - Severity of Illness Code (CWE) 00804
        /// </summary>
        public global::HL7.DataTypes.CWE_DataType severityOfIllnessCode {
            get { return _severityOfIllnessCode;}
            set { _severityOfIllnessCode = value;}
        }

        /// <summary>
        /// ABS.4 - Date/Time of Attestation (DTM) 00805
        /// </summary>
        public global::HL7.DataTypes.DTM_DataType dateTimeOfAttestation {
            get { return _dateTimeOfAttestation;}
            set { _dateTimeOfAttestation = value;}
        }

        /// <summary>
        /// ABS.5 - Attested By (XCN) 00806
        /// </summary>
        public global::HL7.DataTypes.XCN_DataType attestedBy {
            get { return _attestedBy;}
            set { _attestedBy = value;}
        }

        /// <summary>
        /// ABS.6 - Triage Code (CWE) 00807
        /// </summary>
        public global::HL7.DataTypes.CWE_DataType triageCode {
            get { return _triageCode;}
            set { _triageCode = value;}
        }

        /// <summary>
        /// ABS.7 - Abstract Completion Date/Time (DTM) 00808
        /// </summary>
        public global::HL7.DataTypes.DTM_DataType abstractCompletionDateTime {
            get { return _abstractCompletionDateTime;}
            set { _abstractCompletionDateTime = value;}
        }

        /// <summary>
        /// ABS.8 - Abstracted By (XCN) 00809
        /// </summary>
        public global::HL7.DataTypes.XCN_DataType abstractedBy {
            get { return _abstractedBy;}
            set { _abstractedBy = value;}
        }

        /// <summary>
        /// ABS.9 - Case Category Code (CWE) 00810
        /// </summary>
        public global::HL7.DataTypes.CWE_DataType caseCategoryCode {
            get { return _caseCategoryCode;}
            set { _caseCategoryCode = value;}
        }

        /// <summary>
        /// ABS.10 - Caesarian Section Indicator (ID) 00811
        /// </summary>
        public global::HL7.DataTypes.ID_DataType caesarianSectionIndicator {
            get { return _caesarianSectionIndicator;}
            set { _caesarianSectionIndicator = value;}
        }

        /// <summary>
        /// ABS.11 - Gestation Category Code (CWE) 00812
        /// </summary>
        public global::HL7.DataTypes.CWE_DataType gestationCategoryCode {
            get { return _gestationCategoryCode;}
            set { _gestationCategoryCode = value;}
        }

        /// <summary>
        /// ABS.12 - Gestation Period Weeks (NM) 00813
        /// </summary>
        public global::HL7.DataTypes.NM_DataType gestationPeriodWeeks {
            get { return _gestationPeriodWeeks;}
            set { _gestationPeriodWeeks = value;}
        }

        /// <summary>
        /// ABS.13 - Newborn Code (CWE) 00814
        /// </summary>
        public global::HL7.DataTypes.CWE_DataType newbornCode {
            get { return _newbornCode;}
            set { _newbornCode = value;}
        }

        /// <summary>
        /// ABS.14 - Stillborn Indicator (ID) 00815
        /// </summary>
        public global::HL7.DataTypes.ID_DataType stillbornIndicator {
            get { return _stillbornIndicator;}
            set { _stillbornIndicator = value;}
        }


		/// <summary>
		/// Default constructor
		/// </summary>
        public ABS_Segment() : base() {
		}

		/// <summary>
		/// Segment Constructor with a valid HL7 Message Segment string.
		/// </summary>
		/// <param name="str">string - Valid HL7 Message Segment</param>
		public ABS_Segment(string str) : this(str, '|', new char[] { '^', '~', '\\', '&' })  {
		}
		/// <summary>
		/// Passes the message's own delimiters on to the base SegmentParser, while the one-argument
		/// constructor above supplies the usual HL7 defaults, | for fields and ^~\&amp; for
		/// encoding.
		/// </summary>
		public ABS_Segment(string str, char fieldSeperator, char[] encodingChars) {
            this.SegmentParser(str, fieldSeperator, encodingChars);
		}

        protected override void Parser(string str, char fieldSeperator, char[] encodingChars) {
			// val holds fields only, so the index is the field number minus one. Example: val =
			// ["", "X^Y"] leaves ABS.1 null and builds transferMedicalServiceCode from X^Y.
			string[] val = this.RemoveSegHeadAndSplit(str, fieldSeperator);
			// Positions past 13 match no branch, so extra fields are dropped without error.
			for (int i=0; i < val.Length; i++) {
				// An empty field is skipped rather than cleared, so any value already in that
				// property survives a second parse.
				if (!val[i].Equals("")) {
					// Each data type gets the raw field text and the full encoding character
					// array, and handling of components and repetitions is left to that type's
					// constructor.
					if (i == 0) this.dischargeCareProvider = new global::HL7.DataTypes.XCN_DataType(val[i], encodingChars, false);
					else if (i == 1) this.transferMedicalServiceCode = new global::HL7.DataTypes.CWE_DataType(val[i], encodingChars, false);
					else if (i == 2) this.severityOfIllnessCode = new global::HL7.DataTypes.CWE_DataType(val[i], encodingChars, false);
					else if (i == 3) this.dateTimeOfAttestation = new global::HL7.DataTypes.DTM_DataType(val[i], encodingChars, false);
					else if (i == 4) this.attestedBy = new global::HL7.DataTypes.XCN_DataType(val[i], encodingChars, false);
					else if (i == 5) this.triageCode = new global::HL7.DataTypes.CWE_DataType(val[i], encodingChars, false);
					else if (i == 6) this.abstractCompletionDateTime = new global::HL7.DataTypes.DTM_DataType(val[i], encodingChars, false);
					else if (i == 7) this.abstractedBy = new global::HL7.DataTypes.XCN_DataType(val[i], encodingChars, false);
					else if (i == 8) this.caseCategoryCode = new global::HL7.DataTypes.CWE_DataType(val[i], encodingChars, false);
					else if (i == 9) this.caesarianSectionIndicator = new global::HL7.DataTypes.ID_DataType(val[i], encodingChars, false);
					else if (i == 10) this.gestationCategoryCode = new global::HL7.DataTypes.CWE_DataType(val[i], encodingChars, false);
					else if (i == 11) this.gestationPeriodWeeks = new global::HL7.DataTypes.NM_DataType(val[i], encodingChars, false);
					else if (i == 12) this.newbornCode = new global::HL7.DataTypes.CWE_DataType(val[i], encodingChars, false);
					else if (i == 13) this.stillbornIndicator = new global::HL7.DataTypes.ID_DataType(val[i], encodingChars, false);
				}
			}
		}

		/// <summary>
		/// arr buffers separators for null fields and is flushed into str only when a later field
		/// has a value, so trailing null fields add nothing. Example: with only
		/// severityOfIllnessCode set, ABS.1 adds nothing, ABS.2 leaves one separator waiting, and
		/// ABS.3 flushes it with its own, giving ABS|||value. With only dischargeCareProvider set,
		/// the result is ABS|value.
		/// </summary>
		protected override string SegmentToString(char fieldSeperator, char[] encodingChars) { 
			StringBuilder str = new StringBuilder();
			StringBuilder arr = new StringBuilder();
			char fs = fieldSeperator;
			// The separator after the tag is always written, so a segment with every field null
			// comes out as ABS followed by one separator.
			str.Append("ABS" + fs);
			// ABS.1 takes no leading separator because the one after the tag already comes before
			// it, while every later field writes its own first.
			if (this.dischargeCareProvider != null) {
				arr.Append(dischargeCareProvider.ToString(encodingChars, false));
				str.Append(arr);
				// Starting a new arr after each flush drops the separators just written, so none
				// is emitted twice.
				arr = new StringBuilder();
			}
			if (this.transferMedicalServiceCode != null) {
				arr.Append(fs);
				arr.Append(transferMedicalServiceCode.ToString(encodingChars, false));
				str.Append(arr);
				arr = new StringBuilder();
			}
			else arr.Append(fs);
			if (this.severityOfIllnessCode != null) {
				arr.Append(fs);
				arr.Append(severityOfIllnessCode.ToString(encodingChars, false));
				str.Append(arr);
				arr = new StringBuilder();
			}
			else arr.Append(fs);
			if (this.dateTimeOfAttestation != null) {
				arr.Append(fs);
				arr.Append(dateTimeOfAttestation.ToString(encodingChars, false));
				str.Append(arr);
				arr = new StringBuilder();
			}
			else arr.Append(fs);
			if (this.attestedBy != null) {
				arr.Append(fs);
				arr.Append(attestedBy.ToString(encodingChars, false));
				str.Append(arr);
				arr = new StringBuilder();
			}
			else arr.Append(fs);
			if (this.triageCode != null) {
				arr.Append(fs);
				arr.Append(triageCode.ToString(encodingChars, false));
				str.Append(arr);
				arr = new StringBuilder();
			}
			else arr.Append(fs);
			if (this.abstractCompletionDateTime != null) {
				arr.Append(fs);
				arr.Append(abstractCompletionDateTime.ToString(encodingChars, false));
				str.Append(arr);
				arr = new StringBuilder();
			}
			else arr.Append(fs);
			if (this.abstractedBy != null) {
				arr.Append(fs);
				arr.Append(abstractedBy.ToString(encodingChars, false));
				str.Append(arr);
				arr = new StringBuilder();
			}
			else arr.Append(fs);
			if (this.caseCategoryCode != null) {
				arr.Append(fs);
				arr.Append(caseCategoryCode.ToString(encodingChars, false));
				str.Append(arr);
				arr = new StringBuilder();
			}
			else arr.Append(fs);
			if (this.caesarianSectionIndicator != null) {
				arr.Append(fs);
				arr.Append(caesarianSectionIndicator.ToString(encodingChars, false));
				str.Append(arr);
				arr = new StringBuilder();
			}
			else arr.Append(fs);
			if (this.gestationCategoryCode != null) {
				arr.Append(fs);
				arr.Append(gestationCategoryCode.ToString(encodingChars, false));
				str.Append(arr);
				arr = new StringBuilder();
			}
			else arr.Append(fs);
			if (this.gestationPeriodWeeks != null) {
				arr.Append(fs);
				arr.Append(gestationPeriodWeeks.ToString(encodingChars, false));
				str.Append(arr);
				arr = new StringBuilder();
			}
			else arr.Append(fs);
			if (this.newbornCode != null) {
				arr.Append(fs);
				arr.Append(newbornCode.ToString(encodingChars, false));
				str.Append(arr);
				arr = new StringBuilder();
			}
			else arr.Append(fs);
			if (this.stillbornIndicator != null) {
				arr.Append(fs);
				arr.Append(stillbornIndicator.ToString(encodingChars, false));
				str.Append(arr);
				arr = new StringBuilder();
			}
			else arr.Append(fs);
			// Separators still waiting in arr belong to trailing null fields and are discarded
			// because only str is returned.
			return str.ToString();
		}

	}
} 
