/*
 * Converts one OM7 segment of an HL7 message to and from a set of typed properties, one per
 * position in the segment's field list. The constructors that take text pass it, with the
 * separators, to the inherited SegmentParser. The overridden Parser maps each split position to
 * its property by index and splits the four repeating positions further into arrays.
 * SegmentToString writes the properties back in the same positional order behind a literal "OM7".
 * It uses two builders so that separators for unset properties are written only when a later
 * property has a value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7;
using HL7.DataTypes;

namespace HL7.Segments
{
	/// <summary>
	/// Holds no state beyond the properties below. Parser and SegmentToString must agree on the
	/// position of each property, so a property added to one needs a matching branch at the same
	/// position in the other.
	/// </summary>
	public class OM7_Segment : Segment
	{
		#region Properties
		/// <summary>
		/// Single-valued properties stay null until set or until Parser finds text at their
		/// position. SegmentToString skips a null property but still counts its position with a
		/// separator.
		/// </summary>
		private NM_DataType _sequenceNumberTestObservationMasterFile;
		public NM_DataType sequenceNumberTestObservationMasterFile {
			get { return _sequenceNumberTestObservationMasterFile; }
			set { _sequenceNumberTestObservationMasterFile = value; }
		}
		
		private CWE_DataType _universalServiceIdentifier;
		public CWE_DataType universalServiceIdentifier {
			get { return _universalServiceIdentifier; }
			set { _universalServiceIdentifier = value; }
		}
		
		/// <summary>
		/// Repeating position. Parser always replaces it with an array, which is empty when the
		/// text had nothing there, so it is not null after a parse. SegmentToString treats null and
		/// empty alike.
		/// </summary>
		private CWE_DataType[] _categoryIdentifier;
		public CWE_DataType[] categoryIdentifier {
			get { return _categoryIdentifier; }
			set { _categoryIdentifier = value; }
		}
		
		private TX_DataType _categoryDescription;
		public TX_DataType categoryDescription {
			get { return _categoryDescription; }
			set { _categoryDescription = value; }
		}
		
		private ST_DataType[] _categorySynonym;
		public ST_DataType[] categorySynonym {
			get { return _categorySynonym; }
			set { _categorySynonym = value; }
		}
		
		private DTM_DataType _effectiveTestServiceStartDateTime;
		public DTM_DataType effectiveTestServiceStartDateTime {
			get { return _effectiveTestServiceStartDateTime; }
			set { _effectiveTestServiceStartDateTime = value; }
		}
		
		private DTM_DataType _effectiveTestServiceEndDateTime;
		public DTM_DataType effectiveTestServiceEndDateTime {
			get { return _effectiveTestServiceEndDateTime; }
			set { _effectiveTestServiceEndDateTime = value; }
		}
		
		private NM_DataType _testServiceDefaultDurationQuantity;
		public NM_DataType testServiceDefaultDurationQuantity {
			get { return _testServiceDefaultDurationQuantity; }
			set { _testServiceDefaultDurationQuantity = value; }
		}
		
		private CWE_DataType _testServiceDefaultDurationUnits;
		public CWE_DataType testServiceDefaultDurationUnits {
			get { return _testServiceDefaultDurationUnits; }
			set { _testServiceDefaultDurationUnits = value; }
		}
		
		private CWE_DataType _testServiceDefaultFrequency;
		public CWE_DataType testServiceDefaultFrequency {
			get { return _testServiceDefaultFrequency; }
			set { _testServiceDefaultFrequency = value; }
		}
		
		private ID_DataType _consentIndicator;
		public ID_DataType consentIndicator {
			get { return _consentIndicator; }
			set { _consentIndicator = value; }
		}
		
		private CWE_DataType _consentIdentifier;
		public CWE_DataType consentIdentifier {
			get { return _consentIdentifier; }
			set { _consentIdentifier = value; }
		}
		
		private DTM_DataType _consentEffectiveStartDateTime;
		public DTM_DataType consentEffectiveStartDateTime {
			get { return _consentEffectiveStartDateTime; }
			set { _consentEffectiveStartDateTime = value; }
		}
		
		private DTM_DataType _consentEffectiveEndDateTime;
		public DTM_DataType consentEffectiveEndDateTime {
			get { return _consentEffectiveEndDateTime; }
			set { _consentEffectiveEndDateTime = value; }
		}
		
		private NM_DataType _consentIntervalQuantity;
		public NM_DataType consentIntervalQuantity {
			get { return _consentIntervalQuantity; }
			set { _consentIntervalQuantity = value; }
		}
		
		private CWE_DataType _consentIntervalUnits;
		public CWE_DataType consentIntervalUnits {
			get { return _consentIntervalUnits; }
			set { _consentIntervalUnits = value; }
		}
		
		private NM_DataType _consentWaitingPeriodQuantity;
		public NM_DataType consentWaitingPeriodQuantity {
			get { return _consentWaitingPeriodQuantity; }
			set { _consentWaitingPeriodQuantity = value; }
		}
		
		private CWE_DataType _consentWaitingPeriodUnits;
		public CWE_DataType consentWaitingPeriodUnits {
			get { return _consentWaitingPeriodUnits; }
			set { _consentWaitingPeriodUnits = value; }
		}
		
		private DTM_DataType _effectiveDateTimeOfChange;
		public DTM_DataType effectiveDateTimeOfChange {
			get { return _effectiveDateTimeOfChange; }
			set { _effectiveDateTimeOfChange = value; }
		}
		
		private XCN_DataType _enteredBy;
		public XCN_DataType enteredBy {
			get { return _enteredBy; }
			set { _enteredBy = value; }
		}
		
		/// <summary>
		/// Repeating, like categoryIdentifier; each item is one repetition of the position's text.
		/// </summary>
		private PL_DataType[] _orderableAtLocation;
		public PL_DataType[] orderableAtLocation {
			get { return _orderableAtLocation; }
			set { _orderableAtLocation = value; }
		}
		
		private CWE_DataType _formularyStatus;
		public CWE_DataType formularyStatus {
			get { return _formularyStatus; }
			set { _formularyStatus = value; }
		}
		
		private ID_DataType _specialOrderIndicator;
		public ID_DataType specialOrderIndicator {
			get { return _specialOrderIndicator; }
			set { _specialOrderIndicator = value; }
		}
		
		private CWE_DataType[] _primaryKeyValueCdm;
		public CWE_DataType[] primaryKeyValueCdm {
			get { return _primaryKeyValueCdm; }
			set { _primaryKeyValueCdm = value; }
		}

		#endregion
		/// <summary>
		/// Leaves every property null. SegmentToString on such an instance returns "OM7" followed
		/// by two field separators, because of how universalServiceIdentifier is written.
		/// </summary>
		public OM7_Segment()
		{
		}

		/// <summary>
		/// Uses '|' as the field separator. The encoding array is indexed by REPETITION_SEPERATOR,
		/// so the order of its four characters decides which one splits repetitions.
		/// </summary>
		public OM7_Segment(string str)
		{
			SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
		}

		/// <summary>
		/// encodingChars must have an element at index REPETITION_SEPERATOR. Otherwise, text with
		/// any repeating position filled throws IndexOutOfRangeException here, and so does
		/// SegmentToString with a non-empty array.
		/// </summary>
		public OM7_Segment(string str, char fieldSeperator, char[] encodingChars)
		{
			SegmentParser(str, fieldSeperator, encodingChars);
		}

		/// <summary>
		/// Fills properties by position and leaves alone those whose position is empty. The
		/// exception is the four repeating properties, which it always replaces.
		/// </summary>
		protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
		{
		 // Repeating fields are collected into lists first and turned into arrays after the loop.
		 // Each index's text is split on the repetition character, so every repetition becomes one item.
		 List<CWE_DataType> temp_categoryIdentifier = new List<CWE_DataType>();
		 List<ST_DataType> temp_categorySynonym = new List<ST_DataType>();
		 List<PL_DataType> temp_orderableAtLocation = new List<PL_DataType>();
		 List<CWE_DataType> temp_primaryKeyValueCdm = new List<CWE_DataType>();
			// splits[0] feeds sequenceNumberTestObservationMasterFile, splits[1] feeds
			// universalServiceIdentifier, and so on up to index 23. Positions past 23 are read but
			// match no branch, so they are ignored.
			string[] splits = RemoveSegHeadAndSplit(str, fieldSeperator);

			for (int i = 0; i < splits.Length; i++)
			{
				// An empty position creates no object, so its property keeps its earlier value
				// (null on a new instance). An empty repetition inside a filled position is
				// different: with the repetition character twice in a row, String.Split yields an
				// empty string, and that still becomes an item.
				if (splits[i] != "")
				{
					// The if-else chain acts as a switch on position; each index is tested once
					// and at most one branch runs per position.
					if (i == 0)
						sequenceNumberTestObservationMasterFile = new NM_DataType(splits[i], encodingChars, false);
					
					else if (i == 1)
						universalServiceIdentifier = new CWE_DataType(splits[i], encodingChars, false);
					
					else if (i == 2)
						foreach (string rep in splits[i].Split(encodingChars[REPETITION_SEPERATOR]))
							temp_categoryIdentifier.Add(new CWE_DataType(rep, encodingChars, false));
					
					else if (i == 3)
						categoryDescription = new TX_DataType(splits[i], encodingChars, false);
					
					else if (i == 4)
						foreach (string rep in splits[i].Split(encodingChars[REPETITION_SEPERATOR]))
							temp_categorySynonym.Add(new ST_DataType(rep, encodingChars, false));
					
					else if (i == 5)
						effectiveTestServiceStartDateTime = new DTM_DataType(splits[i], encodingChars, false);
					
					else if (i == 6)
						effectiveTestServiceEndDateTime = new DTM_DataType(splits[i], encodingChars, false);
					
					else if (i == 7)
						testServiceDefaultDurationQuantity = new NM_DataType(splits[i], encodingChars, false);
					
					else if (i == 8)
						testServiceDefaultDurationUnits = new CWE_DataType(splits[i], encodingChars, false);
					
					else if (i == 9)
						testServiceDefaultFrequency = new CWE_DataType(splits[i], encodingChars, false);
					
					else if (i == 10)
						consentIndicator = new ID_DataType(splits[i], encodingChars, false);
					
					else if (i == 11)
						consentIdentifier = new CWE_DataType(splits[i], encodingChars, false);
					
					else if (i == 12)
						consentEffectiveStartDateTime = new DTM_DataType(splits[i], encodingChars, false);
					
					else if (i == 13)
						consentEffectiveEndDateTime = new DTM_DataType(splits[i], encodingChars, false);
					
					else if (i == 14)
						consentIntervalQuantity = new NM_DataType(splits[i], encodingChars, false);
					
					else if (i == 15)
						consentIntervalUnits = new CWE_DataType(splits[i], encodingChars, false);
					
					else if (i == 16)
						consentWaitingPeriodQuantity = new NM_DataType(splits[i], encodingChars, false);
					
					else if (i == 17)
						consentWaitingPeriodUnits = new CWE_DataType(splits[i], encodingChars, false);
					
					else if (i == 18)
						effectiveDateTimeOfChange = new DTM_DataType(splits[i], encodingChars, false);
					
					else if (i == 19)
						enteredBy = new XCN_DataType(splits[i], encodingChars, false);
					
					else if (i == 20)
						foreach (string rep in splits[i].Split(encodingChars[REPETITION_SEPERATOR]))
							temp_orderableAtLocation.Add(new PL_DataType(rep, encodingChars, false));
					
					else if (i == 21)
						formularyStatus = new CWE_DataType(splits[i], encodingChars, false);
					
					else if (i == 22)
						specialOrderIndicator = new ID_DataType(splits[i], encodingChars, false);
					
					else if (i == 23)
						foreach (string rep in splits[i].Split(encodingChars[REPETITION_SEPERATOR]))
							temp_primaryKeyValueCdm.Add(new CWE_DataType(rep, encodingChars, false));
					
				}
			}

			// Runs even when a list collected nothing, so each repeating property ends as an array
			// of length 0 rather than null. Any array from an earlier parse is replaced.
			categoryIdentifier= temp_categoryIdentifier.ToArray();
        
			categorySynonym= temp_categorySynonym.ToArray();
        
			orderableAtLocation= temp_orderableAtLocation.ToArray();
        
			primaryKeyValueCdm= temp_primaryKeyValueCdm.ToArray();
        

		}

		/// <summary>
		/// Appends to strB1 the text of each set property with its leading separator. Separators
		/// for unset properties wait in strB2 and are flushed only before the next set property.
		/// Example with '|': if only universalServiceIdentifier is set and its text is X, the
		/// result is "OM7||X"; separators of the 22 later unset positions are never written.
		/// </summary>
		protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
		{
			// strB1 is the output. strB2 is the pending buffer; it is replaced by a fresh builder
			// after every flush, so it never holds text that strB1 already has.
			StringBuilder strB1 = new StringBuilder();
			StringBuilder strB2 = new StringBuilder();
			char f = fieldSeperator;

			// The separator after "OM7" stands in front of the first property, which is why the
			// first property appends no separator of its own, unlike every later one.
			strB1.Append("OM7" + f);

	 if(sequenceNumberTestObservationMasterFile != null){
		strB2.Append(sequenceNumberTestObservationMasterFile.ToString(encodingChars, false));
		strB1.Append(strB2);
		strB2 = new StringBuilder();}
		else{
		// strB2 is empty at this point, so this flush adds nothing; an unset first property leaves
		// only the header separator.
		strB1.Append(strB2);
		strB2 = new StringBuilder();}
	 // From here on, each property writes its separator before its value, so the count of
	 // separators before a value matches its position.
	 if(universalServiceIdentifier != null){
		strB2.Append(f);
		strB2.Append(universalServiceIdentifier.ToString(encodingChars, false));
		strB1.Append(strB2);
		strB2 = new StringBuilder();}
		else{
		// Unlike later properties, this unset branch flushes its separator at once. The output is
		// therefore at least "OM7" plus two field separators even when nothing is set.
		strB2.Append(f);
		strB1.Append(strB2);
		strB2 = new StringBuilder();}
	 // A repeating property with no items counts as unset: the else branch adds its single
	 // separator to the pending buffer, the same as for a null single-valued property.
	 if(categoryIdentifier  != null && categoryIdentifier.Count() != 0)
			{
				// Flushing here, pending separators and this property's own included, leaves strB2
				// empty before the loop. The Length test inside the loop relies on that to spot
				// the first item.
				strB2.Append(f);
				strB1.Append(strB2);
				strB2 = new StringBuilder();

				foreach(CWE_DataType item in categoryIdentifier)
				{
					// Items are joined with encodingChars[REPETITION_SEPERATOR] and no separator is placed before the
					// first item. For example, items "A" and "B" with the default characters give
					// "A~B".
					if (strB2.Length != 0)
						strB2.Append(encodingChars[REPETITION_SEPERATOR]);
					strB2.Append(item.ToString(encodingChars, false));
				}
				strB1.Append(strB2);
				strB2 = new StringBuilder();
			}
			else{strB2.Append(f);}
	 // Example: if categoryIdentifier had no items and this property's text is D, strB2 already
	 // holds one separator, this adds "|D", and "||D" is flushed after "OM7||".
	 if(categoryDescription != null){
		strB2.Append(f);
		strB2.Append(categoryDescription.ToString(encodingChars, false));
		strB1.Append(strB2);
		strB2 = new StringBuilder();}
		else{
		strB2.Append(f);}
	 if(categorySynonym  != null && categorySynonym.Count() != 0)
			{
				strB2.Append(f);
				strB1.Append(strB2);
				strB2 = new StringBuilder();

				foreach(ST_DataType item in categorySynonym)
				{
					if (strB2.Length != 0)
						strB2.Append(encodingChars[REPETITION_SEPERATOR]);
					strB2.Append(item.ToString(encodingChars, false));
				}
				strB1.Append(strB2);
				strB2 = new StringBuilder();
			}
			else{strB2.Append(f);}
	 // Each single-valued property from here follows the same pattern: separator and value are
	 // flushed together when set; when unset, only the separator is queued.
	 if(effectiveTestServiceStartDateTime != null){
		strB2.Append(f);
		strB2.Append(effectiveTestServiceStartDateTime.ToString(encodingChars, false));
		strB1.Append(strB2);
		strB2 = new StringBuilder();}
		else{
		strB2.Append(f);}
	 if(effectiveTestServiceEndDateTime != null){
		strB2.Append(f);
		strB2.Append(effectiveTestServiceEndDateTime.ToString(encodingChars, false));
		strB1.Append(strB2);
		strB2 = new StringBuilder();}
		else{
		strB2.Append(f);}
	 if(testServiceDefaultDurationQuantity != null){
		strB2.Append(f);
		strB2.Append(testServiceDefaultDurationQuantity.ToString(encodingChars, false));
		strB1.Append(strB2);
		strB2 = new StringBuilder();}
		else{
		strB2.Append(f);}
	 if(testServiceDefaultDurationUnits != null){
		strB2.Append(f);
		strB2.Append(testServiceDefaultDurationUnits.ToString(encodingChars, false));
		strB1.Append(strB2);
		strB2 = new StringBuilder();}
		else{
		strB2.Append(f);}
	 if(testServiceDefaultFrequency != null){
		strB2.Append(f);
		strB2.Append(testServiceDefaultFrequency.ToString(encodingChars, false));
		strB1.Append(strB2);
		strB2 = new StringBuilder();}
		else{
		strB2.Append(f);}
	 if(consentIndicator != null){
		strB2.Append(f);
		strB2.Append(consentIndicator.ToString(encodingChars, false));
		strB1.Append(strB2);
		strB2 = new StringBuilder();}
		else{
		strB2.Append(f);}
	 if(consentIdentifier != null){
		strB2.Append(f);
		strB2.Append(consentIdentifier.ToString(encodingChars, false));
		strB1.Append(strB2);
		strB2 = new StringBuilder();}
		else{
		strB2.Append(f);}
	 if(consentEffectiveStartDateTime != null){
		strB2.Append(f);
		strB2.Append(consentEffectiveStartDateTime.ToString(encodingChars, false));
		strB1.Append(strB2);
		strB2 = new StringBuilder();}
		else{
		strB2.Append(f);}
	 if(consentEffectiveEndDateTime != null){
		strB2.Append(f);
		strB2.Append(consentEffectiveEndDateTime.ToString(encodingChars, false));
		strB1.Append(strB2);
		strB2 = new StringBuilder();}
		else{
		strB2.Append(f);}
	 if(consentIntervalQuantity != null){
		strB2.Append(f);
		strB2.Append(consentIntervalQuantity.ToString(encodingChars, false));
		strB1.Append(strB2);
		strB2 = new StringBuilder();}
		else{
		strB2.Append(f);}
	 if(consentIntervalUnits != null){
		strB2.Append(f);
		strB2.Append(consentIntervalUnits.ToString(encodingChars, false));
		strB1.Append(strB2);
		strB2 = new StringBuilder();}
		else{
		strB2.Append(f);}
	 if(consentWaitingPeriodQuantity != null){
		strB2.Append(f);
		strB2.Append(consentWaitingPeriodQuantity.ToString(encodingChars, false));
		strB1.Append(strB2);
		strB2 = new StringBuilder();}
		else{
		strB2.Append(f);}
	 if(consentWaitingPeriodUnits != null){
		strB2.Append(f);
		strB2.Append(consentWaitingPeriodUnits.ToString(encodingChars, false));
		strB1.Append(strB2);
		strB2 = new StringBuilder();}
		else{
		strB2.Append(f);}
	 if(effectiveDateTimeOfChange != null){
		strB2.Append(f);
		strB2.Append(effectiveDateTimeOfChange.ToString(encodingChars, false));
		strB1.Append(strB2);
		strB2 = new StringBuilder();}
		else{
		strB2.Append(f);}
	 // XCN is written as one value here; any components it has come from its own ToString with the
	 // same encoding characters.
	 if(enteredBy != null){
		strB2.Append(f);
		strB2.Append(enteredBy.ToString(encodingChars, false));
		strB1.Append(strB2);
		strB2 = new StringBuilder();}
		else{
		strB2.Append(f);}
	 // Repeating field, written with the same pattern as categoryIdentifier: flush the pending
	 // separators, then join the items with encodingChars[REPETITION_SEPERATOR].
	 if(orderableAtLocation  != null && orderableAtLocation.Count() != 0)
			{
				strB2.Append(f);
				strB1.Append(strB2);
				strB2 = new StringBuilder();

				foreach(PL_DataType item in orderableAtLocation)
				{
					if (strB2.Length != 0)
						strB2.Append(encodingChars[REPETITION_SEPERATOR]);
					strB2.Append(item.ToString(encodingChars, false));
				}
				strB1.Append(strB2);
				strB2 = new StringBuilder();
			}
			else{strB2.Append(f);}
	 if(formularyStatus != null){
		strB2.Append(f);
		strB2.Append(formularyStatus.ToString(encodingChars, false));
		strB1.Append(strB2);
		strB2 = new StringBuilder();}
		else{
		strB2.Append(f);}
	 if(specialOrderIndicator != null){
		strB2.Append(f);
		strB2.Append(specialOrderIndicator.ToString(encodingChars, false));
		strB1.Append(strB2);
		strB2 = new StringBuilder();}
		else{
		strB2.Append(f);}
	 // Last position written. When this array is null or empty, its separator joins strB2, which
	 // is never flushed after this point.
	 if(primaryKeyValueCdm  != null && primaryKeyValueCdm.Count() != 0)
			{
				strB2.Append(f);
				strB1.Append(strB2);
				strB2 = new StringBuilder();

				foreach(CWE_DataType item in primaryKeyValueCdm)
				{
					if (strB2.Length != 0)
						strB2.Append(encodingChars[REPETITION_SEPERATOR]);
					strB2.Append(item.ToString(encodingChars, false));
				}
				strB1.Append(strB2);
				strB2 = new StringBuilder();
			}
			else{strB2.Append(f);}
			
	 // Only strB1 is returned, so whatever strB2 still holds, the separators of trailing unset
	 // properties, is dropped. The output therefore ends with the last set property, or with the
	 // two separators after "OM7".
	 return strB1.ToString();}

	}
}
