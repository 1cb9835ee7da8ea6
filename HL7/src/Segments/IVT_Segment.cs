/*
 * Represents an HL7 IVT segment as twenty-six typed fields and converts between those fields and
 * delimited text. The text constructors pass the raw text and separators to the inherited
 * SegmentParser. The Parser override walks the split fields by position and builds one data-type
 * object per non-empty field, splitting the two repeating fields on the repetition character.
 * SegmentToString works the other way: it writes "IVT" and then each field in the same order,
 * leaving absent fields empty. Past the second field, it leaves off the separators for trailing
 * absent fields. Both directions share the properties and the REPETITION_SEPERATOR entry of
 * encodingChars.
 */
using System.Collections.Generic;
using System.Linq;
using HL7.DataTypes;


namespace HL7.Segments
{
	/*******************************************************
     * Defining the IVT Segment
     * 
	 * HL7.Segments.IVT_Segment
	 * 
	 * ****************************************************/
	public class IVT_Segment : Segment
	{
		/// <summary>
		/// Every field stays null here, so SegmentToString on a fresh instance gives "IVT||" with
		/// '|'. The first separator follows the name, and the second is always written for field 2.
		/// </summary>
		public IVT_Segment()
		{

		}
		/// <summary>
		/// Parses with the default separator '|' and encoding characters ^ ~ \ &amp;, in that
		/// order; encodingChars[REPETITION_SEPERATOR] is the repetition separator used when writing.
		/// </summary>
		public IVT_Segment(string str)
		{
			SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
		}
		/// <summary>
		/// encodingChars must have at least two entries, because SegmentToString uses
		/// encodingChars[REPETITION_SEPERATOR] between repetitions.
		/// </summary>
		public IVT_Segment(string str, char fieldSeperator, char[] encodingChars)
		{
			SegmentParser(str, fieldSeperator, encodingChars);
		}

#region "Public Variables"
		/// <summary>
		/// Each backing field holds one IVT field in the order Parser reads them. Null means
		/// absent, and SegmentToString writes an absent field as an empty slot.
		/// </summary>
		private SI_DataType _setIdIvt;
		private EI_DataType _inventoryLocationIdentifier;
		private ST_DataType _inventoryLocationName;
		private EI_DataType _sourceLocationIdentifier;
		private ST_DataType _sourceLocationName;
		private CWE_DataType _itemStatus;
		/// <summary>
		/// After Parser runs, this array is never null; it is empty when the field was absent.
		/// SegmentToString treats null and empty alike.
		/// </summary>
		private EI_DataType[] _binLocationIdentifier;
		private CWE_DataType _orderPackaging;
		private CWE_DataType _issuePackaging;
		private EI_DataType _defaultInventoryAssetAccount;
		private CNE_DataType _patientChargeableIndicator;
		private CWE_DataType _transactionCode;
		private CP_DataType _transactionAmountUnit;
		private CWE_DataType _itemImportanceCode;
		private CNE_DataType _stockedItemIndicator;
		private CNE_DataType _consignmentItemIndicator;
		private CNE_DataType _reusableItemIndicator;
		private CP_DataType _reusableCost;
		private EI_DataType[] _substituteItemIdentifier;
		private EI_DataType _latexFreeSubstituteItemIdentifier;
		private CWE_DataType _recommendedReorderTheory;
		private NM_DataType _recommendedSafetyStockDays;
		private NM_DataType _recommendedMaximumDaysInventory;
		private NM_DataType _recommendedOrderPoint;
		private NM_DataType _recommendedOrderAmount;
		private CNE_DataType _operatingRoomParLevelIndicator;
		/// <summary>
		/// The properties are plain pass-throughs with no checks. Assigning null is how a caller
		/// marks a field absent for SegmentToString.
		/// </summary>
		public SI_DataType setIdIvt { get { return _setIdIvt; } set { _setIdIvt = value; } }
		public EI_DataType inventoryLocationIdentifier { get { return _inventoryLocationIdentifier; } set { _inventoryLocationIdentifier = value; } }
		public ST_DataType inventoryLocationName { get { return _inventoryLocationName; } set { _inventoryLocationName = value; } }
		public EI_DataType sourceLocationIdentifier { get { return _sourceLocationIdentifier; } set { _sourceLocationIdentifier = value; } }
		public ST_DataType sourceLocationName { get { return _sourceLocationName; } set { _sourceLocationName = value; } }
		public CWE_DataType itemStatus { get { return _itemStatus; } set { _itemStatus = value; } }
		public EI_DataType[] binLocationIdentifier { get { return _binLocationIdentifier; } set { _binLocationIdentifier = value; } }
		public CWE_DataType orderPackaging { get { return _orderPackaging; } set { _orderPackaging = value; } }
		public CWE_DataType issuePackaging { get { return _issuePackaging; } set { _issuePackaging = value; } }
		public EI_DataType defaultInventoryAssetAccount { get { return _defaultInventoryAssetAccount; } set { _defaultInventoryAssetAccount = value; } }
		public CNE_DataType patientChargeableIndicator { get { return _patientChargeableIndicator; } set { _patientChargeableIndicator = value; } }
		public CWE_DataType transactionCode { get { return _transactionCode; } set { _transactionCode = value; } }
		public CP_DataType transactionAmountUnit { get { return _transactionAmountUnit; } set { _transactionAmountUnit = value; } }
		public CWE_DataType itemImportanceCode { get { return _itemImportanceCode; } set { _itemImportanceCode = value; } }
		public CNE_DataType stockedItemIndicator { get { return _stockedItemIndicator; } set { _stockedItemIndicator = value; } }
		public CNE_DataType consignmentItemIndicator { get { return _consignmentItemIndicator; } set { _consignmentItemIndicator = value; } }
		public CNE_DataType reusableItemIndicator { get { return _reusableItemIndicator; } set { _reusableItemIndicator = value; } }
		public CP_DataType reusableCost { get { return _reusableCost; } set { _reusableCost = value; } }
		public EI_DataType[] substituteItemIdentifier { get { return _substituteItemIdentifier; } set { _substituteItemIdentifier = value; } }
		public EI_DataType latexFreeSubstituteItemIdentifier { get { return _latexFreeSubstituteItemIdentifier; } set { _latexFreeSubstituteItemIdentifier = value; } }
		public CWE_DataType recommendedReorderTheory { get { return _recommendedReorderTheory; } set { _recommendedReorderTheory = value; } }
		public NM_DataType recommendedSafetyStockDays { get { return _recommendedSafetyStockDays; } set { _recommendedSafetyStockDays = value; } }
		public NM_DataType recommendedMaximumDaysInventory { get { return _recommendedMaximumDaysInventory; } set { _recommendedMaximumDaysInventory = value; } }
		public NM_DataType recommendedOrderPoint { get { return _recommendedOrderPoint; } set { _recommendedOrderPoint = value; } }
		public NM_DataType recommendedOrderAmount { get { return _recommendedOrderAmount; } set { _recommendedOrderAmount = value; } }
		public CNE_DataType operatingRoomParLevelIndicator { get { return _operatingRoomParLevelIndicator; } set { _operatingRoomParLevelIndicator = value; } }
#endregion
		/// <summary>
		/// Maps the split field strings onto the properties by position. Index i fills field i+1,
		/// so setIdIvt comes from index 0.
		/// </summary>
		protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
		{
			// These lists gather repetitions during the loop and become the two array properties
			// only after every field has been read.
			List<EI_DataType> binLocationIdentifierList = new List<EI_DataType>();
			List<EI_DataType> substituteItemIdentifierList = new List<EI_DataType>();
			// Index 0 is treated as the first IVT field, so the array used here must start after
			// the segment name.
			string[] splitString = RemoveSegHeadAndSplit(str, fieldSeperator);
			for (int i = 0; i < splitString.Length; i++)
			{
				// An empty field is skipped rather than set to null, so its property keeps
				// whatever value it already had. On a newly built instance, that value is null.
				if (splitString[i] != "")
				{
					// Indexes above 25 match no branch, so any extra fields in the input are
					// ignored.
					if (i == 0)
					{
						setIdIvt = new SI_DataType(splitString[i], encodingChars, false);
					}
					else if (i == 1)
					{
						inventoryLocationIdentifier = new EI_DataType(splitString[i], encodingChars, false);
					}
					else if (i == 2)
					{
						inventoryLocationName = new ST_DataType(splitString[i], encodingChars, false);
					}
					else if (i == 3)
					{
						sourceLocationIdentifier = new EI_DataType(splitString[i], encodingChars, false);
					}
					else if (i == 4)
					{
						sourceLocationName = new ST_DataType(splitString[i], encodingChars, false);
					}
					else if (i == 5)
					{
						itemStatus = new CWE_DataType(splitString[i], encodingChars, false);
					}
					else if (i == 6)
					{
						// The component at this index is split into repetitions on encodingChars[REPETITION_SEPERATOR],
						// and each repetition goes into the list.
						foreach (string rep in splitString[i].Split(encodingChars[REPETITION_SEPERATOR]))
							binLocationIdentifierList.Add(new EI_DataType(rep, encodingChars, false));
					}
					else if (i == 7)
					{
						orderPackaging = new CWE_DataType(splitString[i], encodingChars, false);
					}
					else if (i == 8)
					{
						issuePackaging = new CWE_DataType(splitString[i], encodingChars, false);
					}
					else if (i == 9)
					{
						defaultInventoryAssetAccount = new EI_DataType(splitString[i], encodingChars, false);
					}
					else if (i == 10)
					{
						patientChargeableIndicator = new CNE_DataType(splitString[i], encodingChars, false);
					}
					else if (i == 11)
					{
						transactionCode = new CWE_DataType(splitString[i], encodingChars, false);
					}
					else if (i == 12)
					{
						transactionAmountUnit = new CP_DataType(splitString[i], encodingChars, false);
					}
					else if (i == 13)
					{
						itemImportanceCode = new CWE_DataType(splitString[i], encodingChars, false);
					}
					else if (i == 14)
					{
						stockedItemIndicator = new CNE_DataType(splitString[i], encodingChars, false);
					}
					else if (i == 15)
					{
						consignmentItemIndicator = new CNE_DataType(splitString[i], encodingChars, false);
					}
					else if (i == 16)
					{
						reusableItemIndicator = new CNE_DataType(splitString[i], encodingChars, false);
					}
					else if (i == 17)
					{
						reusableCost = new CP_DataType(splitString[i], encodingChars, false);
					}
					else if (i == 18)
					{
						// Works like index 6. An empty repetition, as in "A~~B", still adds an
						// entry built from the empty string, so that input yields three entries.
						foreach (string rep in splitString[i].Split(encodingChars[REPETITION_SEPERATOR]))
							substituteItemIdentifierList.Add(new EI_DataType(rep, encodingChars, false));
					}
					else if (i == 19)
					{
						latexFreeSubstituteItemIdentifier = new EI_DataType(splitString[i], encodingChars, false);
					}
					else if (i == 20)
					{
						recommendedReorderTheory = new CWE_DataType(splitString[i], encodingChars, false);
					}
					else if (i == 21)
					{
						recommendedSafetyStockDays = new NM_DataType(splitString[i], encodingChars, false);
					}
					else if (i == 22)
					{
						recommendedMaximumDaysInventory = new NM_DataType(splitString[i], encodingChars, false);
					}
					else if (i == 23)
					{
						recommendedOrderPoint = new NM_DataType(splitString[i], encodingChars, false);
					}
					else if (i == 24)
					{
						recommendedOrderAmount = new NM_DataType(splitString[i], encodingChars, false);
					}
					else if (i == 25)
					{
						operatingRoomParLevelIndicator = new CNE_DataType(splitString[i], encodingChars, false);
					}
				}
			}
			// Unlike the scalar fields, both arrays are always replaced, so a second parse with
			// the field absent leaves an empty array where one had been set.
			binLocationIdentifier = binLocationIdentifierList.ToArray();
			substituteItemIdentifier = substituteItemIdentifierList.ToArray();
		}
		/// <summary>
		/// Builds the text with two buffers. builder holds what is final, and str holds separators
		/// still pending plus the field being written. A field's text and any pending separators
		/// reach builder only when a present field is met.
		/// </summary>
		protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			System.Text.StringBuilder str = new System.Text.StringBuilder();
			char ch = fieldSeperator;
			// The separator written here is the one in front of field 1, which is why setIdIvt is
			// appended below without a separator of its own.
			builder.Append("IVT" + ch);
			if (setIdIvt != null)
			{
				str.Append(setIdIvt.ToString(encodingChars, false));
				builder.Append(str);
				str = new System.Text.StringBuilder();
			}
			else
			{
				// Appending the empty buffer changes nothing, so a null setIdIvt simply leaves
				// field 1 empty right after "IVT|".
				builder.Append(str);
				str = new System.Text.StringBuilder();
			}
			if (inventoryLocationIdentifier != null)
			{
				str.Append(ch);
				str.Append(inventoryLocationIdentifier.ToString(encodingChars, false));
				builder.Append(str);
				str = new System.Text.StringBuilder();
			}
			else
			{
				// Field 2's separator is flushed even when the field is null. Because of this, the
				// output always has at least two separators after the name, for example "IVT|1|"
				// when only setIdIvt is set.
				str.Append(ch);
				builder.Append(str);
				str = new System.Text.StringBuilder();
			}
			if (inventoryLocationName != null)
			{
				str.Append(ch);
				str.Append(inventoryLocationName.ToString(encodingChars, false));
				builder.Append(str);
				str = new System.Text.StringBuilder();
			}
			else
			{
				// From this field on, a null field's separator stays in str and reaches builder
				// only with the next present field. For example, with this field null and
				// sourceLocationIdentifier "S", str becomes "||S", which puts S in field 4.
				str.Append(ch);
			}
			if (sourceLocationIdentifier != null)
			{
				str.Append(ch);
				str.Append(sourceLocationIdentifier.ToString(encodingChars, false));
				builder.Append(str);
				str = new System.Text.StringBuilder();
			}
			else
			{
				str.Append(ch);
			}
			if (sourceLocationName != null)
			{
				str.Append(ch);
				str.Append(sourceLocationName.ToString(encodingChars, false));
				builder.Append(str);
				str = new System.Text.StringBuilder();
			}
			else
			{
				str.Append(ch);
			}
			if (itemStatus != null)
			{
				str.Append(ch);
				str.Append(itemStatus.ToString(encodingChars, false));
				builder.Append(str);
				str = new System.Text.StringBuilder();
			}
			else
			{
				str.Append(ch);
			}
			// Count() is the System.Linq extension, and an empty array takes the same path as
			// null, adding only a pending separator.
			if (binLocationIdentifier != null && (binLocationIdentifier).Count() != 0)
			{
				// The pending separators and this field's own separator are flushed, and str is
				// emptied before the loop. This is needed because the loop reads str.Length to
				// decide whether a repetition separator goes in.
				str.Append(ch);
				builder.Append(str);
				str = new System.Text.StringBuilder();
				foreach (EI_DataType value in binLocationIdentifier)
				{
					// str.Length is zero only before the first repetition, so encodingChars[REPETITION_SEPERATOR]
					// goes between entries only. For example, two entries A and B give "A~B" with
					// the default characters.
					if (str.Length != 0)
						str.Append(encodingChars[REPETITION_SEPERATOR]);
					// Each entry is written with its own ToString using the same encodingChars.
					// The finished repetition text is then flushed in one step.
					str.Append(value.ToString(encodingChars, false));
				}
				builder.Append(str);
				str = new System.Text.StringBuilder();
			}
			else
			{
				str.Append(ch);
			}
			if (orderPackaging != null)
			{
				str.Append(ch);
				str.Append(orderPackaging.ToString(encodingChars, false));
				builder.Append(str);
				str = new System.Text.StringBuilder();
			}
			else
			{
				str.Append(ch);
			}
			if (issuePackaging != null)
			{
				str.Append(ch);
				str.Append(issuePackaging.ToString(encodingChars, false));
				builder.Append(str);
				str = new System.Text.StringBuilder();
			}
			else
			{
				str.Append(ch);
			}
			if (defaultInventoryAssetAccount != null)
			{
				str.Append(ch);
				str.Append(defaultInventoryAssetAccount.ToString(encodingChars, false));
				builder.Append(str);
				str = new System.Text.StringBuilder();
			}
			else
			{
				str.Append(ch);
			}
			if (patientChargeableIndicator != null)
			{
				str.Append(ch);
				str.Append(patientChargeableIndicator.ToString(encodingChars, false));
				builder.Append(str);
				str = new System.Text.StringBuilder();
			}
			else
			{
				str.Append(ch);
			}
			if (transactionCode != null)
			{
				str.Append(ch);
				str.Append(transactionCode.ToString(encodingChars, false));
				builder.Append(str);
				str = new System.Text.StringBuilder();
			}
			else
			{
				str.Append(ch);
			}
			if (transactionAmountUnit != null)
			{
				str.Append(ch);
				str.Append(transactionAmountUnit.ToString(encodingChars, false));
				builder.Append(str);
				str = new System.Text.StringBuilder();
			}
			else
			{
				str.Append(ch);
			}
			if (itemImportanceCode != null)
			{
				str.Append(ch);
				str.Append(itemImportanceCode.ToString(encodingChars, false));
				builder.Append(str);
				str = new System.Text.StringBuilder();
			}
			else
			{
				str.Append(ch);
			}
			if (stockedItemIndicator != null)
			{
				str.Append(ch);
				str.Append(stockedItemIndicator.ToString(encodingChars, false));
				builder.Append(str);
				str = new System.Text.StringBuilder();
			}
			else
			{
				str.Append(ch);
			}
			if (consignmentItemIndicator != null)
			{
				str.Append(ch);
				str.Append(consignmentItemIndicator.ToString(encodingChars, false));
				builder.Append(str);
				str = new System.Text.StringBuilder();
			}
			else
			{
				str.Append(ch);
			}
			if (reusableItemIndicator != null)
			{
				str.Append(ch);
				str.Append(reusableItemIndicator.ToString(encodingChars, false));
				builder.Append(str);
				str = new System.Text.StringBuilder();
			}
			else
			{
				str.Append(ch);
			}
			if (reusableCost != null)
			{
				str.Append(ch);
				str.Append(reusableCost.ToString(encodingChars, false));
				builder.Append(str);
				str = new System.Text.StringBuilder();
			}
			else
			{
				str.Append(ch);
			}
			// Same rules as the bin location repetitions: empty counts as absent, and entries are
			// joined with encodingChars[REPETITION_SEPERATOR].
			if (substituteItemIdentifier != null && (substituteItemIdentifier).Count() != 0)
			{
				// Same flush as for the bin location: the pending separators and this field's
				// separator are written first, so the joining loop starts with an empty str.
				str.Append(ch);
				builder.Append(str);
				str = new System.Text.StringBuilder();
				foreach (EI_DataType value in substituteItemIdentifier)
				{
					if (str.Length != 0)
						str.Append(encodingChars[REPETITION_SEPERATOR]);
					str.Append(value.ToString(encodingChars, false));
				}
				builder.Append(str);
				str = new System.Text.StringBuilder();
			}
			else
			{
				str.Append(ch);
			}
			if (latexFreeSubstituteItemIdentifier != null)
			{
				str.Append(ch);
				str.Append(latexFreeSubstituteItemIdentifier.ToString(encodingChars, false));
				builder.Append(str);
				str = new System.Text.StringBuilder();
			}
			else
			{
				str.Append(ch);
			}
			if (recommendedReorderTheory != null)
			{
				str.Append(ch);
				str.Append(recommendedReorderTheory.ToString(encodingChars, false));
				builder.Append(str);
				str = new System.Text.StringBuilder();
			}
			else
			{
				str.Append(ch);
			}
			// The four NM fields from here to recommendedOrderAmount follow the same pattern. Each
			// is written only when set, and otherwise it adds a pending separator.
			if (recommendedSafetyStockDays != null)
			{
				str.Append(ch);
				str.Append(recommendedSafetyStockDays.ToString(encodingChars, false));
				builder.Append(str);
				str = new System.Text.StringBuilder();
			}
			else
			{
				str.Append(ch);
			}
			if (recommendedMaximumDaysInventory != null)
			{
				str.Append(ch);
				str.Append(recommendedMaximumDaysInventory.ToString(encodingChars, false));
				builder.Append(str);
				str = new System.Text.StringBuilder();
			}
			else
			{
				str.Append(ch);
			}
			if (recommendedOrderPoint != null)
			{
				str.Append(ch);
				str.Append(recommendedOrderPoint.ToString(encodingChars, false));
				builder.Append(str);
				str = new System.Text.StringBuilder();
			}
			else
			{
				str.Append(ch);
			}
			if (recommendedOrderAmount != null)
			{
				str.Append(ch);
				str.Append(recommendedOrderAmount.ToString(encodingChars, false));
				builder.Append(str);
				str = new System.Text.StringBuilder();
			}
			else
			{
				str.Append(ch);
			}
			// This is the last field, index 25 in Parser. If it is set, everything still pending
			// is written; if not, its separator joins the ones that will be discarded.
			if (operatingRoomParLevelIndicator != null)
			{
				str.Append(ch);
				str.Append(operatingRoomParLevelIndicator.ToString(encodingChars, false));
				builder.Append(str);
				str = new System.Text.StringBuilder();
			}
			else
			{
				str.Append(ch);
			}
			// Whatever is left in str is dropped. With only setIdIvt set to "1", the 24 separators
			// collected for fields 3 to 26 never appear, and the result is "IVT|1|".
			return builder.ToString();
		}
	}
}
