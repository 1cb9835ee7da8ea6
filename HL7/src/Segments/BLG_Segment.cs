/*
 * Holds the four BLG fields as typed data-type objects and converts between them and delimited
 * segment text. Parser maps each non-empty field position to one property. SegmentToString writes
 * the fields back after the BLG tag in the same order, holding separators for null fields until a
 * later field is written, so trailing null fields leave no separators.
 */
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System;

namespace HL7.Segments { 
	/// <summary>
	/// Segment: BLG - BLG Segment
    /// BLG - Segment
	/// </summary>
	public class BLG_Segment : Segment {
	
        private global::HL7.DataTypes.CCD_DataType _whenToCharge;
        private global::HL7.DataTypes.ID_DataType _chargeType;
        private global::HL7.DataTypes.CX_DataType _accountId;
        private global::HL7.DataTypes.CWE_DataType _chargeTypeReason;
        /// <summary>
        /// BLG.1 - When to Charge (CCD) 00694
        /// </summary>
        public global::HL7.DataTypes.CCD_DataType whenToCharge {
            get { return _whenToCharge;}
            set { _whenToCharge = value;}
        }

        /// <summary>
        /// BLG.2 - Charge Type (ID) 00695
        /// </summary>
        public global::HL7.DataTypes.ID_DataType chargeType {
            get { return _chargeType;}
            set { _chargeType = value;}
        }

        /// <summary>
        /// BLG.3 - Account ID (CX) 00696
        /// </summary>
        public global::HL7.DataTypes.CX_DataType accountId {
            get { return _accountId;}
            set { _accountId = value;}
        }

        /// <summary>
        /// BLG.4 - Charge Type Reason (CWE) 00697
        /// </summary>
        public global::HL7.DataTypes.CWE_DataType chargeTypeReason {
            get { return _chargeTypeReason;}
            set { _chargeTypeReason = value;}
        }


		/// <summary>
		/// Default constructor
		/// </summary>
        public BLG_Segment() : base() {
		}

		/// <summary>
		/// Segment Constructor with a valid HL7 Message Segment string.
		/// </summary>
		/// <param name="str">string - Valid HL7 Message Segment</param>
		public BLG_Segment(string str) : this(str, '|', new char[] { '^', '~', '\\', '&' })  {
		}
		/// <summary>
		/// Hands the given delimiters to the base SegmentParser, whereas the one-argument
		/// constructor supplies the usual HL7 defaults.
		/// </summary>
		public BLG_Segment(string str, char fieldSeperator, char[] encodingChars) {
            this.SegmentParser(str, fieldSeperator, encodingChars);
		}

        protected override void Parser(string str, char fieldSeperator, char[] encodingChars) {
			// val[0] is BLG.1, so whenToCharge comes from the first field after the tag. Positions
			// after 3 are ignored, and empty positions keep the property's current value.
			string[] val = this.RemoveSegHeadAndSplit(str, fieldSeperator);
			for (int i=0; i < val.Length; i++) {
				if (!val[i].Equals("")) {
					if (i == 0) this.whenToCharge = new global::HL7.DataTypes.CCD_DataType(val[i], encodingChars, false);
					else if (i == 1) this.chargeType = new global::HL7.DataTypes.ID_DataType(val[i], encodingChars, false);
					else if (i == 2) this.accountId = new global::HL7.DataTypes.CX_DataType(val[i], encodingChars, false);
					else if (i == 3) this.chargeTypeReason = new global::HL7.DataTypes.CWE_DataType(val[i], encodingChars, false);
				}
			}
		}

		protected override string SegmentToString(char fieldSeperator, char[] encodingChars) { 
			StringBuilder str = new StringBuilder();
			StringBuilder arr = new StringBuilder();
			char fs = fieldSeperator;
			// Example: with only accountId set, BLG.1 adds nothing, BLG.2 leaves one separator
			// waiting, and BLG.3 flushes it with its own, giving BLG|||id. With only whenToCharge
			// set, the result is BLG|value.
			str.Append("BLG" + fs);
			if (this.whenToCharge != null) {
				arr.Append(whenToCharge.ToString(encodingChars, false));
				str.Append(arr);
				arr = new StringBuilder();
			}
			if (this.chargeType != null) {
				arr.Append(fs);
				arr.Append(chargeType.ToString(encodingChars, false));
				str.Append(arr);
				arr = new StringBuilder();
			}
			else arr.Append(fs);
			if (this.accountId != null) {
				arr.Append(fs);
				arr.Append(accountId.ToString(encodingChars, false));
				str.Append(arr);
				arr = new StringBuilder();
			}
			else arr.Append(fs);
			if (this.chargeTypeReason != null) {
				arr.Append(fs);
				arr.Append(chargeTypeReason.ToString(encodingChars, false));
				str.Append(arr);
				arr = new StringBuilder();
			}
			else arr.Append(fs);
			// Separators left in arr belong to trailing null fields and are dropped here.
			return str.ToString();
		}

	}
} 
