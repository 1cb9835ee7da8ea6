/*
 * Models an RF1 referral segment as twelve typed fields and converts it between delimited text and
 * those fields. The constructors pass the raw text and delimiters to SegmentParser. The Parser
 * override maps each split field by its position to a property and collects the three repeating
 * fields into arrays. SegmentToString walks the same fields in the same order after writing "RF1"
 * and a separator. It holds the separators of absent fields in a buffer until a later value needs
 * them. The same encoding character array is handed to every data type in both directions.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;

namespace HL7.Segments
{
	/// <summary>
	/// RF1 – Referral Segment
	/// </summary>
	public class RF1_Segment : Segment
	{
		#region " Properties "

		/// <summary>
		/// Filled from split index 0 by Parser, and written by SegmentToString straight after the
		/// header separator with no separator of its own.
		/// </summary>
		private DataTypes.CWE_DataType _referralStatus;
		public DataTypes.CWE_DataType referralStatus 
		{
			get 
			{ 
				return _referralStatus;
			}
			set 
			{
				_referralStatus = value;
			}
		}

		private DataTypes.CWE_DataType _referralPriority;
		public DataTypes.CWE_DataType referralPriority 
		{
			get 
			{ 
				return _referralPriority;
			}
			set 
			{
				_referralPriority = value;
			}
		}

		private DataTypes.CWE_DataType _referralType;
		public DataTypes.CWE_DataType referralType 
		{
			get 
			{ 
				return _referralType;
			}
			set 
			{
				_referralType = value;
			}
		}

		/// <summary>
		/// Holds the repetitions of split index 3 in their original order; after Parser runs it is
		/// an empty array rather than null when the field was blank or absent.
		/// </summary>
		private DataTypes.CWE_DataType[] _referralDisposition;
		public DataTypes.CWE_DataType[] referralDisposition 
		{
			get 
			{ 
				return _referralDisposition;
			}
			set 
			{
				_referralDisposition = value;
			}
		}

		private DataTypes.CWE_DataType _referralCategory;
		public DataTypes.CWE_DataType referralCategory 
		{
			get 
			{ 
				return _referralCategory;
			}
			set 
			{
				_referralCategory = value;
			}
		}

		private DataTypes.EI_DataType _originatingReferralIdentifier;
		public DataTypes.EI_DataType originatingReferralIdentifier 
		{
			get 
			{ 
				return _originatingReferralIdentifier;
			}
			set 
			{
				_originatingReferralIdentifier = value;
			}
		}

		/// <summary>
		/// Filled from split index 6; effectiveDate, expirationDate and processDate are parsed and
		/// written the same way, at indexes 6, 7 and 8.
		/// </summary>
		private DataTypes.DTM_DataType _effectiveDate;
		public DataTypes.DTM_DataType effectiveDate 
		{
			get 
			{ 
				return _effectiveDate;
			}
			set 
			{
				_effectiveDate = value;
			}
		}

		private DataTypes.DTM_DataType _expirationDate;
		public DataTypes.DTM_DataType expirationDate 
		{
			get 
			{ 
				return _expirationDate;
			}
			set 
			{
				_expirationDate = value;
			}
		}

		private DataTypes.DTM_DataType _processDate;
		public DataTypes.DTM_DataType processDate 
		{
			get 
			{ 
				return _processDate;
			}
			set 
			{
				_processDate = value;
			}
		}

		/// <summary>
		/// Repetitions of split index 9; like the other array fields, an empty array is treated by
		/// SegmentToString exactly like null.
		/// </summary>
		private DataTypes.CWE_DataType[] _referralReason;
		public DataTypes.CWE_DataType[] referralReason 
		{
			get 
			{ 
				return _referralReason;
			}
			set 
			{
				_referralReason = value;
			}
		}

		/// <summary>
		/// Repetitions of split index 10, built as EI values rather than CWE values.
		/// </summary>
		private DataTypes.EI_DataType[] _externalReferralIdentifier;
		public DataTypes.EI_DataType[] externalReferralIdentifier 
		{
			get 
			{ 
				return _externalReferralIdentifier;
			}
			set 
			{
				_externalReferralIdentifier = value;
			}
		}

		private DataTypes.CWE_DataType _referralDocumentationCompletionStatus;
		public DataTypes.CWE_DataType referralDocumentationCompletionStatus 
		{
			get 
			{ 
				return _referralDocumentationCompletionStatus;
			}
			set 
			{
				_referralDocumentationCompletionStatus = value;
			}
		}
		#endregion

		#region " Constructors "
		
		/// <summary>
		/// Initializes a new instance of the <see cref="RF1_Segment"/> class.
		/// </summary>
		public RF1_Segment()
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="RF1_Segment"/> class.
		/// </summary>
		/// <param name="str">The segment string.</param>
		public RF1_Segment(string str) 
		{
			// The order of this array matters because Parser and SegmentToString index it with
			// REPETITION_SEPERATOR, and the whole array is passed on to each data type's
			// constructor and ToString.
			SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RF1_Segment"/> class.
		/// </summary>
		/// <param name="str">The segment string.</param>
		/// <param name="fieldSeperator">The field seperator.</param>
		/// <param name="encodingChars">The encoding chars.</param>
		public RF1_Segment(string str, char fieldSeperator, char[] encodingChars) 
		{
			// Caller-supplied encodingChars must follow the same positional layout as the default
			// array used by the single-argument constructor.
			SegmentParser(str, fieldSeperator, encodingChars);
		}
		
		#endregion

		#region " Functions "

		/// <summary>
		/// Parses the segment string.
		/// </summary>
		/// <param name="str">The segment string.</param>
		/// <param name="fieldSeperator">The field seperator.</param>
		/// <param name="encodingChars">The encoding chars.</param>
		protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
		{
			// These lists gather repetitions across the loop and become the array properties only
			// once the loop has finished.
			List<DataTypes.CWE_DataType> listReferralDisposition = new List<DataTypes.CWE_DataType>();
			List<DataTypes.CWE_DataType> listReferralReason = new List<DataTypes.CWE_DataType>();
			List<DataTypes.EI_DataType> listExternalReferralIdentifier = new List<DataTypes.EI_DataType>();
			// Parser treats index 0 of the result as referralStatus, so the positions of the
			// branches below must match the order SegmentToString writes.
			string[] strArrRemSegHead = RemoveSegHeadAndSplit(str, fieldSeperator);
			for(int i = 0; i < strArrRemSegHead.Length; i++)
			{
				// An empty field is skipped, which leaves its property unchanged (null on a newly
				// built instance). Indexes above 11 fall through every branch and are ignored.
				if(strArrRemSegHead[i] != "")
				{
					if(i == 0)
						referralStatus = new DataTypes.CWE_DataType(strArrRemSegHead[i], encodingChars, false);
					else if(i == 1)
						referralPriority = new DataTypes.CWE_DataType(strArrRemSegHead[i], encodingChars, false);
					else if(i == 2)
						referralType = new DataTypes.CWE_DataType(strArrRemSegHead[i], encodingChars, false);
					else if(i == 3)
						foreach (string rep in strArrRemSegHead[i].Split(encodingChars[REPETITION_SEPERATOR])) listReferralDisposition.Add(new DataTypes.CWE_DataType(rep, encodingChars, false));
					else if(i == 4)
						referralCategory = new DataTypes.CWE_DataType(strArrRemSegHead[i], encodingChars, false);
					else if(i == 5)
						originatingReferralIdentifier = new DataTypes.EI_DataType(strArrRemSegHead[i], encodingChars, false);
					else if(i == 6)
						effectiveDate = new DataTypes.DTM_DataType(strArrRemSegHead[i], encodingChars, false);
					else if(i == 7)
						expirationDate = new DataTypes.DTM_DataType(strArrRemSegHead[i], encodingChars, false);
					else if(i == 8)
						processDate = new DataTypes.DTM_DataType(strArrRemSegHead[i], encodingChars, false);
					else if(i == 9)
						foreach (string rep in strArrRemSegHead[i].Split(encodingChars[REPETITION_SEPERATOR])) listReferralReason.Add(new DataTypes.CWE_DataType(rep, encodingChars, false));
					else if(i == 10)
						foreach (string rep in strArrRemSegHead[i].Split(encodingChars[REPETITION_SEPERATOR])) listExternalReferralIdentifier.Add(new DataTypes.EI_DataType(rep, encodingChars, false));
					else if(i == 11)
						referralDocumentationCompletionStatus = new DataTypes.CWE_DataType(strArrRemSegHead[i], encodingChars, false);
				}
			}
			// These assignments run whether or not the fields were present, so after parsing the
			// three array properties are never null, only possibly empty.
			referralDisposition = listReferralDisposition.ToArray();
			referralReason = listReferralReason.ToArray();
			externalReferralIdentifier = listExternalReferralIdentifier.ToArray();
		}
		
		/// <summary>
		/// Converts the segment to segment string.
		/// </summary>
		/// <param name="fieldSeperator">The field seperator.</param>
		/// <param name="encodingChars">The encoding chars.</param>
		/// <returns></returns>
		protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
		{
			// sbStrSegment is the finished output; sbStrField is a staging buffer that can hold
			// queued separators for null fields ahead of the next value.
			StringBuilder sbStrSegment = new StringBuilder();
			StringBuilder sbStrField = new StringBuilder();
			char fs = fieldSeperator;
			// The header already ends with a separator, which is why referralStatus below writes
			// its value without one.
			sbStrSegment.Append("RF1" + fs);

			// A null referralStatus adds nothing, because the header's separator already stands
			// for it; "RF1|" followed by a priority of "P" gives "RF1||P".
			if(referralStatus != null)
			{
				sbStrField.Append(referralStatus.ToString(encodingChars, false));
				sbStrSegment.Append(sbStrField);
				sbStrField = new StringBuilder();
			}

			if(referralPriority != null)
			{
				sbStrField.Append(fs);
				sbStrField.Append(referralPriority.ToString(encodingChars, false));
				sbStrSegment.Append(sbStrField);
				sbStrField = new StringBuilder();
			}
			else
			{
				// A null field only queues its separator in sbStrField, and the queue reaches the
				// output only when a later branch appends sbStrField. For example, with only
				// referralStatus "A" and referralType "B" set: "RF1|A", then "|" is queued for
				// priority, then "||B" is flushed, giving "RF1|A||B".
				sbStrField.Append(fs);
			}

			if(referralType != null)
			{
				sbStrField.Append(fs);
				sbStrField.Append(referralType.ToString(encodingChars, false));
				sbStrSegment.Append(sbStrField);
				sbStrField = new StringBuilder();
			}
			else
			{
				sbStrField.Append(fs);
			}

			// Empty and null arrays are handled alike, matching Parser, which produces empty
			// arrays for blank repeating fields.
			if(referralDisposition != null &&referralDisposition.Count() != 0)
			{
				// Queued separators and this field's own separator are flushed first, and the
				// buffer is cleared so that it can then hold only the repetitions.
				sbStrField.Append(fs);
				sbStrSegment.Append(sbStrField);
				sbStrField = new StringBuilder();
				foreach(DataTypes.CWE_DataType val in referralDisposition)
				{
					// Because the buffer was just cleared, its length is zero only before the
					// first repetition, so the repetition separator goes only between values. Two
					// values X and Y give X, the separator, then Y.
					if(sbStrField.Length != 0)
						sbStrField.Append(encodingChars[REPETITION_SEPERATOR]);
					sbStrField.Append(val.ToString(encodingChars, false));
				}
				sbStrSegment.Append(sbStrField);
				sbStrField = new StringBuilder();
			}
			else
			{
				sbStrField.Append(fs);
			}

			if(referralCategory != null)
			{
				sbStrField.Append(fs); 
				sbStrField.Append(referralCategory.ToString(encodingChars, false));
				sbStrSegment.Append(sbStrField);
				sbStrField = new StringBuilder();
			}
			else
			{
				sbStrField.Append(fs);
			}

			if(originatingReferralIdentifier != null)
			{
				sbStrField.Append(fs); 
				sbStrField.Append(originatingReferralIdentifier.ToString(encodingChars, false));
				sbStrSegment.Append(sbStrField);
				sbStrField = new StringBuilder();
			}
			else
			{
				sbStrField.Append(fs);
				sbStrSegment.Append(sbStrField);
				sbStrField = new StringBuilder();
			}

			if(effectiveDate != null)
			{
				sbStrField.Append(fs); 
				sbStrField.Append(effectiveDate.ToString(encodingChars, false));
				sbStrSegment.Append(sbStrField);
				sbStrField = new StringBuilder();
			}
			else
			{
				sbStrField.Append(fs);
			}

			if(expirationDate != null)
			{
				sbStrField.Append(fs); 
				sbStrField.Append(expirationDate.ToString(encodingChars, false));
				sbStrSegment.Append(sbStrField);
				sbStrField = new StringBuilder();
			}
			else
			{
				sbStrField.Append(fs);
			}

			if(processDate != null)
			{
				sbStrField.Append(fs); 
				sbStrField.Append(processDate.ToString(encodingChars, false));
				sbStrSegment.Append(sbStrField);
				sbStrField = new StringBuilder();
			}
			else
			{
				sbStrField.Append(fs);
			}

			// This follows the same repeat rule as referralDisposition, with pending separators
			// written first and values joined by encodingChars[REPETITION_SEPERATOR].
			if(referralReason != null &&referralReason.Count() != 0)
			{
				sbStrField.Append(fs);
				sbStrSegment.Append(sbStrField);
				sbStrField = new StringBuilder();
				foreach(DataTypes.CWE_DataType val in referralReason)
				{
					if(sbStrField.Length != 0)
						sbStrField.Append(encodingChars[REPETITION_SEPERATOR]);
					sbStrField.Append(val.ToString(encodingChars, false));
				}
				sbStrSegment.Append(sbStrField);
				sbStrField = new StringBuilder();
			}
			else
			{
				sbStrField.Append(fs);
			}

			// Serialised like the other repeating fields, except that each repetition is written
			// by the EI type.
			if(externalReferralIdentifier != null &&externalReferralIdentifier.Count() != 0)
			{
				sbStrField.Append(fs);
				sbStrSegment.Append(sbStrField);
				sbStrField = new StringBuilder();
				foreach(DataTypes.EI_DataType val in externalReferralIdentifier)
				{
					if(sbStrField.Length != 0)
						sbStrField.Append(encodingChars[REPETITION_SEPERATOR]);
					sbStrField.Append(val.ToString(encodingChars, false));
				}
				sbStrSegment.Append(sbStrField);
				sbStrField = new StringBuilder();
			}
			else
			{
				sbStrField.Append(fs);
			}

			// Last field; if it is null, its queued separator, together with any others still
			// pending, is never appended, so no separators are emitted for it.
			if(referralDocumentationCompletionStatus != null)
			{
				sbStrField.Append(fs); 
				sbStrField.Append(referralDocumentationCompletionStatus.ToString(encodingChars, false));
				sbStrSegment.Append(sbStrField);
				sbStrField = new StringBuilder();
			}
			else
			{
				sbStrField.Append(fs);
			}

			// Only sbStrSegment is returned, so anything still left in sbStrField at this point is
			// dropped.
			return sbStrSegment.ToString();
		}

		#endregion
	}
}
