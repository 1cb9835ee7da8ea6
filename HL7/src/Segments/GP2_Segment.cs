/*
 * Holds the fourteen fields of an HL7 GP2 segment as typed values and converts them to and from
 * delimited text. A string constructor passes the text to the inherited SegmentParser. The Parser
 * override then assigns each split field to a property by its position, and it collects the three
 * repeatable fields in lists first. SegmentToString writes the same properties back in the same
 * order after "GP2", so both methods must keep one field order. The properties are plain get/set
 * with no checks, so any of them may be null when the segment is written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    public class GP2_Segment: Segment
	{
		private CWE_DataType _revenueCode;
		public CWE_DataType revenueCode
		{
			get { return _revenueCode; }
			set { _revenueCode = value; }
		}
		//OPTIONAL
		//Revenue code
		private NM_DataType _numberOfServiceUnits;
		public NM_DataType numberOfServiceUnits
		{
			get { return _numberOfServiceUnits; }
			set { _numberOfServiceUnits = value; }
		}
		//OPTIONAL
		//Number of service units
		private CP_DataType[] _charge;
		public CP_DataType[] charge
		{
			get { return _charge; }
			set { _charge = value; }
		}
		//REPEATABLE
		//Charge
		private CWE_DataType _reimbursementActionCode;
		public CWE_DataType reimbursementActionCode
		{
			get { return _reimbursementActionCode; }
			set { _reimbursementActionCode = value; }
		}
		//OPTIONAL
		//Reimbursement action code
		private CWE_DataType _denialOrRejectionCode;
		public CWE_DataType denialOrRejectionCode
		{
			get { return _denialOrRejectionCode; }
			set { _denialOrRejectionCode = value; }
		}
		//OPTIONAL
		//Denial or rejection code
		private CWE_DataType[] _oceEditCode;
		public CWE_DataType[] oceEditCode
		{
			get { return _oceEditCode; }
			set { _oceEditCode = value; }
		}
		//REPEATABLE
		//OCE edit code
		private CWE_DataType _ambulatoryPaymentClassificationCode;
		public CWE_DataType ambulatoryPaymentClassificationCode
		{
			get { return _ambulatoryPaymentClassificationCode; }
			set { _ambulatoryPaymentClassificationCode = value; }
		}
		//OPTIONAL
		//Ambulatory Payment Classification Code
		private CWE_DataType[] _modifierEditCode;
		public CWE_DataType[] modifierEditCode
		{
			get { return _modifierEditCode; }
			set { _modifierEditCode = value; }
		}
		//REPEATABLE
		//Modifier edit code
		private CWE_DataType _paymentAdjustmentCode;
		public CWE_DataType paymentAdjustmentCode
		{
			get { return _paymentAdjustmentCode; }
			set { _paymentAdjustmentCode = value; }
		}
		//OPTIONAL
		//Payment adjustment code
		private CWE_DataType _packagingStatusCode;
		public CWE_DataType packagingStatusCode
		{
			get { return _packagingStatusCode; }
			set { _packagingStatusCode = value; }
		}
		//OPTIONAL
		//Packaging status code
		private CP_DataType _expectedCmsPaymentAmount;
		public CP_DataType expectedCmsPaymentAmount
		{
			get { return _expectedCmsPaymentAmount; }
			set { _expectedCmsPaymentAmount = value; }
		}
		//OPTIONAL
		//Expected Cms Payment Amount
		private CWE_DataType _reimbursementTypeCode;
		public CWE_DataType reimbursementTypeCode
		{
			get { return _reimbursementTypeCode; }
			set { _reimbursementTypeCode = value; }
		}
		//OPTIONAL
		//Reimbursement Type Code
		private CP_DataType _coPayAmount;
		public CP_DataType coPayAmount
		{
			get { return _coPayAmount; }
			set { _coPayAmount = value; }
		}
		//OPTIONAL
		//Co-pay amount
		private NM_DataType _payRatePerServiceUnit;
		public NM_DataType payRatePerServiceUnit
		{
			get { return _payRatePerServiceUnit; }
			set { _payRatePerServiceUnit = value; }
		}
		//OPTIONAL
		//Pay rate per service unit

		//The constructors taking a string parse the HL7 encoded segment into the data type components of this class.
        public GP2_Segment()
		{
		}
		/// <summary>
		/// Uses '|' between fields and the four encoding characters in this order. The repetition
		/// character is read from this array at index REPETITION_SEPERATOR, so the order of the
		/// array matters to both parsing and writing.
		/// </summary>
		public GP2_Segment(string str) : this(str, '|', new char[] { '^', '~', '\\', '&' })
		{ }
        public GP2_Segment(string str, char fieldSeperator, char[] encodingChars)
		{
			// Parsing runs inside the constructor, so a segment built from text already has its
			// properties filled. With the parameterless constructor every property stays null
			// until it is set.
			SegmentParser(str, fieldSeperator, encodingChars);
		}

		/// <summary>
		/// Fields are identified only by their position in the split array: s[0] is read as
		/// revenueCode, which matches the first field SegmentToString writes after "GP2" and the
		/// separator. Indexes above 13 fall through every branch and are ignored.
		/// </summary>
		protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
		{
			//Fields=14
			List<CP_DataType> tempchargeList = new List<CP_DataType>();
			List<CWE_DataType> tempoceEditCodeList = new List<CWE_DataType>();
			List<CWE_DataType> tempmodifierEditCodeList = new List<CWE_DataType>();
			string[] s = RemoveSegHeadAndSplit(str, fieldSeperator);

			// Each repetition becomes its own object, including an empty one between two
			// separators. For example, a charge field "a~~b", with '~' as the repetition
			// character, yields three CP_DataType entries.
			for (int i = 0; i < s.Length; i++)
			{
				// An empty field creates no object, so its property keeps its earlier value, which
				// is null for a newly constructed segment.
				if (!s[i].Equals(""))
				{
					//Parse each individual subcomponent of this segment
					if (i==0)
						revenueCode = new HL7.DataTypes.CWE_DataType(s[i], encodingChars);
					else if (i==1)
						numberOfServiceUnits = new HL7.DataTypes.NM_DataType(s[i], encodingChars);
					else if (i==2)
						foreach (string rep in s[i].Split(encodingChars[REPETITION_SEPERATOR]))
							tempchargeList.Add(new HL7.DataTypes.CP_DataType(rep, encodingChars));
					else if (i==3)
						reimbursementActionCode = new HL7.DataTypes.CWE_DataType(s[i], encodingChars);
					else if (i==4)
						denialOrRejectionCode = new HL7.DataTypes.CWE_DataType(s[i], encodingChars);
					else if (i==5)
						foreach (string rep in s[i].Split(encodingChars[REPETITION_SEPERATOR]))
							tempoceEditCodeList.Add(new HL7.DataTypes.CWE_DataType(rep, encodingChars));
					else if (i==6)
						ambulatoryPaymentClassificationCode = new HL7.DataTypes.CWE_DataType(s[i], encodingChars);
					else if (i==7)
						foreach (string rep in s[i].Split(encodingChars[REPETITION_SEPERATOR]))
							tempmodifierEditCodeList.Add(new HL7.DataTypes.CWE_DataType(rep, encodingChars));
					else if (i==8)
						paymentAdjustmentCode = new HL7.DataTypes.CWE_DataType(s[i], encodingChars);
					else if (i==9)
						packagingStatusCode = new HL7.DataTypes.CWE_DataType(s[i], encodingChars);
					else if (i==10)
						expectedCmsPaymentAmount = new HL7.DataTypes.CP_DataType(s[i], encodingChars);
					else if (i==11)
						reimbursementTypeCode = new HL7.DataTypes.CWE_DataType(s[i], encodingChars);
					else if (i==12)
						coPayAmount = new HL7.DataTypes.CP_DataType(s[i], encodingChars);
					else if (i == 13)
						payRatePerServiceUnit = new HL7.DataTypes.NM_DataType(s[i], encodingChars);
				}
			}
			// These three assignments run even when the field was empty or missing. After Parser,
			// each repeatable property therefore holds an array, possibly of length zero, that
			// replaces any earlier value.
			charge = tempchargeList.ToArray();;
			oceEditCode = tempoceEditCodeList.ToArray();;
			modifierEditCode = tempmodifierEditCodeList.ToArray();;
		}
		/// <summary>
		/// Separators for null fields are not written at once. They pile up in sb and are flushed
		/// into result only when a later field has a value, so trailing empty fields are dropped.
		/// For example, suppose only revenueCode and reimbursementActionCode are set and their
		/// ToString calls give "X" and "Y". The output is then "GP2|X|||Y", and Y lands at split
		/// index 3 when the text is parsed again.
		/// </summary>
		protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
		{
			//For complex substructures, use their "ToString(...)" function, which will return the entire substructure as an encoded string

			StringBuilder result = new StringBuilder();
			StringBuilder sb = new StringBuilder();
			char fS = fieldSeperator;
			result.Append("GP2");
			result.Append(fS);
			// The first field gets no leading separator, because the one after "GP2" already
			// stands in front of it. When revenueCode is null nothing is added here, and the next
			// field's own separator leaves the first field empty.
			if (revenueCode != null)
			{
				sb.Append(revenueCode.ToString(encodingChars));
				result.Append(sb);
				// sb is replaced after every flush so the separators already copied into result
				// are not written a second time.
				sb = new StringBuilder();
			}
			if (numberOfServiceUnits != null)
			{
				sb.Append(fS);
				sb.Append(numberOfServiceUnits.ToString(encodingChars));
				result.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fS);
			}
			// For a repeatable field, the pending separators plus this field's own separator are
			// flushed first. sb is then reused to join the repetitions, and the repetition
			// character goes before an item only once sb already holds text.
			if (charge != null && charge.Count() != 0)
			{
				sb.Append(fS);
				result.Append(sb);
				sb = new StringBuilder();
				foreach (CP_DataType rep in charge)
				{
					if (sb.Length != 0) sb.Append(encodingChars[REPETITION_SEPERATOR]);
					sb.Append(rep.ToString(encodingChars));
				}
				result.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fS);
			}
			if (reimbursementActionCode != null)
			{
				sb.Append(fS);
				sb.Append(reimbursementActionCode.ToString(encodingChars));
				result.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fS);
			}
			if (denialOrRejectionCode != null)
			{
				sb.Append(fS);
				sb.Append(denialOrRejectionCode.ToString(encodingChars));
				result.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fS);
			}
			// This works the same way as charge: null or zero entries give an empty field, and
			// entries are joined with encodingChars[REPETITION_SEPERATOR].
			if (oceEditCode != null && oceEditCode.Count() != 0)
			{
				sb.Append(fS);
				result.Append(sb);
				sb = new StringBuilder();
				foreach (CWE_DataType rep in oceEditCode)
				{
					if (sb.Length != 0) sb.Append(encodingChars[REPETITION_SEPERATOR]);
					sb.Append(rep.ToString(encodingChars));
				}
				result.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fS);
			}
			if (ambulatoryPaymentClassificationCode != null)
			{
				sb.Append(fS);
				sb.Append(ambulatoryPaymentClassificationCode.ToString(encodingChars));
				result.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fS);
			}
			if (modifierEditCode != null && modifierEditCode.Count() != 0)
			{
				sb.Append(fS);
				result.Append(sb);
				sb = new StringBuilder();
				foreach (CWE_DataType rep in modifierEditCode)
				{
					if (sb.Length != 0) sb.Append(encodingChars[REPETITION_SEPERATOR]);
					sb.Append(rep.ToString(encodingChars));
				}
				result.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fS);
			}
			if (paymentAdjustmentCode != null)
			{
				sb.Append(fS);
				sb.Append(paymentAdjustmentCode.ToString(encodingChars));
				result.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fS);
			}
			if (packagingStatusCode != null)
			{
				sb.Append(fS);
				sb.Append(packagingStatusCode.ToString(encodingChars));
				result.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fS);
			}
			if (expectedCmsPaymentAmount != null)
			{
				sb.Append(fS);
				sb.Append(expectedCmsPaymentAmount.ToString(encodingChars));
				result.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fS);
			}
			if (reimbursementTypeCode != null)
			{
				sb.Append(fS);
				sb.Append(reimbursementTypeCode.ToString(encodingChars));
				result.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fS);
			}
			if (coPayAmount != null)
			{
				sb.Append(fS);
				sb.Append(coPayAmount.ToString(encodingChars));
				result.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fS);
			}
			if (payRatePerServiceUnit != null)
			{
				sb.Append(fS);
				sb.Append(payRatePerServiceUnit.ToString(encodingChars));
				result.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fS);
			}

			// Any separators still left in sb belong to empty trailing fields and are discarded.
			// With every property null, the result is just "GP2" followed by one separator.
			return result.ToString();
		}
	}
}
