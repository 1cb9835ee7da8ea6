/*
 * Parses and renders two more HL7-style values: a single sequence-id string, and a four-part room
 * coverage made of two coded types, a plain amount string and a money-or-percentage value. As with
 * the other data types, Parser fills members from split text and DataTypeToString writes them back
 * with separators. The composite delegates its coded and money parts to their own types at
 * subcomponent level.
 */
using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
	public class SI_DataType : DataType
	{
		/// <summary>
		/// Kept as text; it is not parsed as a number.
		/// </summary>
		private string _sequenceId;
		public string sequenceId
		{
			get { return _sequenceId; }
			set {_sequenceId = value;}
		}
		public SI_DataType()
		: base()
		{
			
		}
		public SI_DataType(string str, bool isSubcomponent)
		: base()
		{
			DataTypeParser(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent);
		}
		public SI_DataType(string str, char[] encodingChars, bool isSubcomponent)
		: base()
		{
			DataTypeParser(str, encodingChars, isSubcomponent);
		}
		public SI_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }
		/// <summary>
		/// Splits on every encoding character and keeps only the piece at index 0, so "7^8" gives
		/// "7" and "^7" leaves sequenceId null.
		/// </summary>
		protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
		{
			string[] strCmp = str.Split(encodingChars);
			for (int index = 0; index < strCmp.Length; index++)
			{
				if (strCmp[index] != "")
				{
					if (index == 0) sequenceId = strCmp[index];
				}
			}
		}
		/// <summary>
		/// Returns sequenceId unchanged, or an empty string when it is null.
		/// </summary>
		protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder sbTemp = new StringBuilder();
			char componentSeperator = (isSubcomponent) ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
			// Sequence Id
			if (sequenceId != null)
			{
				sbTemp.Append(sequenceId);
				sb.Append(sbTemp);
				sbTemp = new StringBuilder();
			}
			else
			{
				sbTemp.Append(componentSeperator);
			}
			return sb.ToString();
		}
	}

	public class RMC_DataType : DataType
	{
		private CWE_DataType _roomType;
		private CWE_DataType _amountType;
		private string _coverageAmount;
		private MOP_DataType _moneyOrPercentage;
		public CWE_DataType roomType
		{
			get { return _roomType; }
			set {_roomType = value;}
		}
		public CWE_DataType amountType
		{
			get { return _amountType; }
			set {_amountType = value;}
		}
		public string coverageAmount
		{
			get { return _coverageAmount; }
			set {_coverageAmount = value;}
		}
		public MOP_DataType moneyOrPercentage
		{
			get { return _moneyOrPercentage; }
			set {_moneyOrPercentage = value;}
		}
		public RMC_DataType()
		: base()
		{
			
		}
		public RMC_DataType(string str, bool isSubcomponent)
		: base()
		{
			DataTypeParser(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent);
		}
		public RMC_DataType(string str, char[] encodingChars, bool isSubcomponent)
		: base()
		{
			DataTypeParser(str, encodingChars, isSubcomponent);
		}
		/// <summary>
		/// The text is split only on this level's separator. A position's index counts those
		/// separators, so "a&amp;b^c" puts "c" at index 1.
		/// </summary>
		protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
		{
			string[] strCmp = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
			for (int index = 0; index < strCmp.Length; index++)
			{
				if (strCmp[index] != "")
				{
					// Pieces 0 to 3 fill the four members in order. coverageAmount is stored as
					// raw text, empty pieces leave members null, and pieces past the fourth are
					// dropped.
					if (index == 0) roomType = new CWE_DataType(strCmp[index], encodingChars, true);
					else if (index == 1) amountType = new CWE_DataType(strCmp[index], encodingChars, true);
					else if (index == 2) coverageAmount = strCmp[index];
					else if (index == 3) moneyOrPercentage = new MOP_DataType(strCmp[index], encodingChars, true);
				}
			}
		}
		/// <summary>
		/// A missing middle component leaves its separator pending in sbTemp. It is written only
		/// when a later component is present, so trailing empty components add nothing. With only
		/// coverageAmount "5" set, the result is "^^5".
		/// </summary>
		protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder sbTemp = new StringBuilder();
			char componentSeperator = (isSubcomponent) ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
			// Room Type
			if (roomType != null)
			{
				sbTemp.Append(roomType.ToString(encodingChars, true));
				sb.Append(sbTemp);
				sbTemp = new StringBuilder();
			}
			else
			{
				// With roomType missing, nothing is pending yet, so this append adds nothing and
				// the first component contributes no text.
				sb.Append(sbTemp);
				sbTemp = new StringBuilder();
			}
			// Amount Type
			if (amountType != null)
			{
				// Writes its own separator after any separators still pending from missing earlier
				// members, which keeps each component at its position.
				sbTemp.Append(componentSeperator);
				sbTemp.Append(amountType.ToString(encodingChars, true));
				sb.Append(sbTemp);
				sbTemp = new StringBuilder();
			}
			else
			{
				sbTemp.Append(componentSeperator);
			}
			// Coverage Amount
			if (coverageAmount != null)
			{
				sbTemp.Append(componentSeperator);
				sbTemp.Append(coverageAmount);
				sb.Append(sbTemp);
				sbTemp = new StringBuilder();
			}
			else
			{
				sbTemp.Append(componentSeperator);
			}
			// Money or Percentage
			if (moneyOrPercentage != null)
			{
				sbTemp.Append(componentSeperator);
				sbTemp.Append(moneyOrPercentage.ToString(encodingChars, true));
				sb.Append(sbTemp);
				sbTemp = new StringBuilder();
			}
			else
			{
				// Unlike the earlier branches, this one flushes the queue: its own separator and
				// any still pending go into the result, so a null moneyOrPercentage ends the text
				// with separators. With '^' as separator and only coverageAmount "5" set, the
				// result is "^^5^"; with every member null it is "^^^".
				sbTemp.Append(componentSeperator);
				sb.Append(sbTemp);
				sbTemp = new StringBuilder();
			}
			return sb.ToString();
		}
	}
}
