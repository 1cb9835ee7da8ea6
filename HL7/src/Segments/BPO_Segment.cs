/*
 * Converts a BPO segment between its delimited text form and typed field objects. Parser walks the
 * split field values by position and fills one property per field, collecting repeating fields
 * into lists that become arrays. SegmentToString walks the same properties in the same order and
 * writes them back after a "BPO" prefix, joining repetitions with the repetition character. Both
 * methods take the separator and encoding characters as arguments rather than storing them, so
 * parsing and serializing can use different delimiters.
 */
using System;
using HL7.DataTypes;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Segments
{
    public class BPO_Segment : Segment
    {

        #region Properties

		public SI_DataType setIdBpo
		{
			get { return _setIdBpo; }
			set { _setIdBpo = value; }
		}

		/// <summary>
		/// Repeating fields are held as arrays, one element per repetition. Parser always assigns
		/// them, so after parsing they are empty rather than null when the field is absent; the
		/// serializer treats null and empty alike.
		/// </summary>
		public CWE_DataType[] bpUniversalServiceIdentifier
		{
			get { return _bpUniversalServiceIdentifier; }
			set { _bpUniversalServiceIdentifier = value; }
		}

		public CWE_DataType[] bpProcessingRequirements
		{
			get { return _bpProcessingRequirements; }
			set { _bpProcessingRequirements = value; }
		}

		public NM_DataType bpQuantity
		{
			get { return _bpQuantity; }
			set { _bpQuantity = value; }
		}

		public NM_DataType bpAmount
		{
			get { return _bpAmount; }
			set { _bpAmount = value; }
		}

		public CWE_DataType[] bpUnits
		{
			get { return _bpUnits; }
			set { _bpUnits = value; }
		}

		public DTM_DataType bpIntendedUseDateTime
		{
			get { return _bpIntendedUseDateTime; }
			set { _bpIntendedUseDateTime = value; }
		}

		public PL_DataType bpIntendedDispenseFromLocation
		{
			get { return _bpIntendedDispenseFromLocation; }
			set { _bpIntendedDispenseFromLocation = value; }
		}

		public XAD_DataType bpIntendedDispenseFromAddress
		{
			get { return _bpIntendedDispenseFromAddress; }
			set { _bpIntendedDispenseFromAddress = value; }
		}

		public DTM_DataType bpRequestedDispenseDateTime
		{
			get { return _bpRequestedDispenseDateTime; }
			set { _bpRequestedDispenseDateTime = value; }
		}

		public PL_DataType bpRequestedDispenseToLocation
		{
			get { return _bpRequestedDispenseToLocation; }
			set { _bpRequestedDispenseToLocation = value; }
		}

		public XAD_DataType bpRequestedDispenseToAddress
		{
			get { return _bpRequestedDispenseToAddress; }
			set { _bpRequestedDispenseToAddress = value; }
		}

		public CWE_DataType[] bpIndicationForUse
		{
			get { return _bpIndicationForUse; }
			set { _bpIndicationForUse = value; }
		}

		public ID_DataType[] bpInformedConsentIndicator
		{
			get { return _bpInformedConsentIndicator; }
			set { _bpInformedConsentIndicator = value; }
		}


        #endregion

		#region Backing Fields

		private SI_DataType _setIdBpo;
		private CWE_DataType[] _bpUniversalServiceIdentifier;
		private CWE_DataType[] _bpProcessingRequirements;
		private NM_DataType _bpQuantity;
		private NM_DataType _bpAmount;
		private CWE_DataType[] _bpUnits;
		private DTM_DataType _bpIntendedUseDateTime;
		private PL_DataType _bpIntendedDispenseFromLocation;
		private XAD_DataType _bpIntendedDispenseFromAddress;
		private DTM_DataType _bpRequestedDispenseDateTime;
		private PL_DataType _bpRequestedDispenseToLocation;
		private XAD_DataType _bpRequestedDispenseToAddress;
		private CWE_DataType[] _bpIndicationForUse;
		private ID_DataType[] _bpInformedConsentIndicator;


        #endregion

		#region Constructors 

        /// <summary>
        /// Leaves every field null. Serialized, such an instance gives "BPO||||": the empty set ID,
        /// the separators for fields 1 to 3, and nothing for the later empty fields.
        /// </summary>
        public BPO_Segment() : base() {}

		/// <summary>
		/// Uses '|' as the field separator and the encoding characters '^', '~', '\\', '&amp;' in
		/// that order.
		/// </summary>
		public BPO_Segment(string str)
		{ 
			SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
		}

		/// <summary>
		/// encodingChars is read by index (REPETITION_SEPERATOR), so a custom array must keep the
		/// same order as the defaults.
		/// </summary>
		public BPO_Segment(string str, char fieldSeperator, char[] encodingChars)
		{
			SegmentParser(str, fieldSeperator, encodingChars);
		}

        #endregion

        #region Methods

        /// <summary>
        /// split[0] maps to the set ID, so the split result is expected to start at the first field
        /// after the segment name, matching how SegmentToString writes "BPO" before the set ID.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
		{
			// Repetitions are gathered here during the loop and only turned into arrays once every
			// field has been read.
			List<CWE_DataType> universalServiceIdentifiers = new List<CWE_DataType>();
			List<CWE_DataType> processingRequirements = new List<CWE_DataType>();
			List<CWE_DataType> units = new List<CWE_DataType>();
			List<CWE_DataType> indicationsForUse = new List<CWE_DataType>();
			List<ID_DataType> informedConsentIndicators = new List<ID_DataType>();
			// The split uses only the field separator. Repeating fields are then split on the
			// repetition character, and each repetition becomes its own entry.
			string[] split = RemoveSegHeadAndSplit(str, fieldSeperator);
			for(int i = 0; i < split.Length; i++)
			{
				// An empty field is skipped. A scalar property then keeps whatever value it
				// already had, and the matching list stays empty.
				if(split[i] != "")
				{
					// i is the zero-based position after the segment name, so case 0 is field 1
					// and case 13 is field 14. Positions past 13 match no case and are ignored.
					switch(i)
					{
						case 0:
							setIdBpo = new SI_DataType(split[i], encodingChars, false);	
							break;
						case 1:
							// String.Split keeps empty entries, so "A~~B" yields three CWE values,
							// the middle one built from an empty string.
							foreach(string rep in split[i].Split(encodingChars[REPETITION_SEPERATOR]))
								universalServiceIdentifiers.Add(new CWE_DataType(rep, encodingChars, false));
							break;
						case 2:
							foreach(string rep in split[i].Split(encodingChars[REPETITION_SEPERATOR]))
								processingRequirements.Add(new CWE_DataType(rep, encodingChars, false));
							break;
						case 3:
							bpQuantity = new NM_DataType(split[i], encodingChars, false);	
							break;
						case 4:
							bpAmount = new NM_DataType(split[i], encodingChars, false);	
							break;
						case 5:
							foreach(string rep in split[i].Split(encodingChars[REPETITION_SEPERATOR]))
								units.Add(new CWE_DataType(rep, encodingChars, false));
							break;
						case 6:
							bpIntendedUseDateTime = new DTM_DataType(split[i], encodingChars, false);	
							break;
						case 7:
							bpIntendedDispenseFromLocation = new PL_DataType(split[i], encodingChars, false);	
							break;
						case 8:
							bpIntendedDispenseFromAddress = new XAD_DataType(split[i], encodingChars, false);	
							break;
						case 9:
							bpRequestedDispenseDateTime = new DTM_DataType(split[i], encodingChars, false);	
							break;
						case 10:
							bpRequestedDispenseToLocation = new PL_DataType(split[i], encodingChars, false);	
							break;
						case 11:
							bpRequestedDispenseToAddress = new XAD_DataType(split[i], encodingChars, false);	
							break;
						case 12:
							foreach(string rep in split[i].Split(encodingChars[REPETITION_SEPERATOR]))
								indicationsForUse.Add(new CWE_DataType(rep, encodingChars, false));
							break;
						case 13:
							foreach(string rep in split[i].Split(encodingChars[REPETITION_SEPERATOR]))
								informedConsentIndicators.Add(new ID_DataType(rep, encodingChars, false));
							break;
					}
				}
			}
			// The array properties are assigned here, after the loop, so every parse replaces
			// them, with empty arrays for absent fields.
			bpUniversalServiceIdentifier = universalServiceIdentifiers.ToArray();
			bpProcessingRequirements = processingRequirements.ToArray();
			bpUnits = units.ToArray();
			bpIndicationForUse = indicationsForUse.ToArray();
			bpInformedConsentIndicator = informedConsentIndicators.ToArray();
		}

		/// <summary>
		/// returnString holds the finished text; segstring holds the current field or separators
		/// that are still pending. Some empty fields leave their separator in segstring without
		/// flushing it, and the next field with a value, or a branch that flushes, writes it out
		/// ahead of its own separator, which keeps later fields at their positions.
		/// </summary>
		protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder  returnString = new StringBuilder();
			StringBuilder  segstring = new StringBuilder();
			char fs = fieldSeperator;

			// The segment name and the separator before field 1 are written first, so the set ID
			// needs no leading separator.
			returnString.Append("BPO"+fs); 

			// A null set ID writes nothing, leaving field 1 empty.
			if(setIdBpo != null)
			{	
				segstring.Append(setIdBpo.ToString(encodingChars,false));
				returnString.Append(segstring);
				segstring = new StringBuilder();
			}
			else
			{
				returnString.Append(segstring);
				segstring = new StringBuilder();
			}
            // Count() comes from LINQ; a null array and an empty array both take the else branch.
            if (this.bpUniversalServiceIdentifier != null && this.bpUniversalServiceIdentifier.Count() != 0)
			{
				segstring.Append(fs);
				returnString.Append(segstring);
				segstring = new StringBuilder();
				foreach(CWE_DataType item in bpUniversalServiceIdentifier)
				{
					// segstring was just reset, so its length tells whether an item has already
					// been written and a repetition character is needed before the next one.
					if(segstring.Length != 0)
						segstring.Append(encodingChars[REPETITION_SEPERATOR]); // field repeat
					segstring.Append(item.ToString(encodingChars,false));
				}
				returnString.Append(segstring);
				segstring = new StringBuilder();
			}
			else
			{
				// Unlike most later fields, an empty field 2 flushes its separator at once.
				segstring.Append(fs);
				returnString.Append(segstring);
				segstring = new StringBuilder();
			}
            if (this.bpProcessingRequirements != null && this.bpProcessingRequirements.Count() != 0)
			{
				segstring.Append(fs);
				returnString.Append(segstring);
				segstring = new StringBuilder();
				foreach(CWE_DataType item in bpProcessingRequirements)
				{
					if(segstring.Length != 0)
						segstring.Append(encodingChars[REPETITION_SEPERATOR]); // field repeat
					segstring.Append(item.ToString(encodingChars,false));
				}
				returnString.Append(segstring);
				segstring = new StringBuilder();
			}
			else
			{
				// An empty field 3 leaves its separator pending; the field 4 branch adds its own
				// and flushes both, in either of its branches.
				segstring.Append(fs);
			}
			if(bpQuantity != null)
			{
				segstring.Append(fs);
				segstring.Append(bpQuantity.ToString(encodingChars,false));	
				returnString.Append(segstring);
				segstring = new StringBuilder();
			}
			else
			{
				segstring.Append(fs);
				returnString.Append(segstring);
				segstring = new StringBuilder();
			}
			if(bpAmount != null)
			{
				segstring.Append(fs);
				segstring.Append(bpAmount.ToString(encodingChars,false));	
				returnString.Append(segstring);
				segstring = new StringBuilder();
			}
			else
			{
				// From field 5 on, an empty field only adds a pending separator, so separators
				// build up in segstring until a later field has a value.
				segstring.Append(fs);
			}
            // Example: with the set ID "1", only bpUnits set to one value "U", and the other
            // fields empty, the two pending separators of fields 5 and 6 are flushed here and the
            // output is "BPO|1|||||U", placing "U" at field 6.
            if (this.bpUnits != null && this.bpUnits.Count() != 0)
			{
				segstring.Append(fs);
				returnString.Append(segstring);
				segstring = new StringBuilder();
				foreach(CWE_DataType item in bpUnits)

				{
					if(segstring.Length != 0)
						segstring.Append(encodingChars[REPETITION_SEPERATOR]); // field repeat
					segstring.Append(item.ToString(encodingChars,false));
				}
				returnString.Append(segstring);
				segstring = new StringBuilder();
			}
			else
			{
				segstring.Append(fs);
			}
			if(bpIntendedUseDateTime != null)
			{
				segstring.Append(fs);
				segstring.Append(bpIntendedUseDateTime.ToString(encodingChars,false));	
				returnString.Append(segstring);
				segstring = new StringBuilder();
			}
			else
			{
				segstring.Append(fs);
			}
			if(bpIntendedDispenseFromLocation != null)
			{
				segstring.Append(fs);
				segstring.Append(bpIntendedDispenseFromLocation.ToString(encodingChars,false));	
				returnString.Append(segstring);
				segstring = new StringBuilder();
			}
			else
			{
				segstring.Append(fs);
			}
			if(bpIntendedDispenseFromAddress != null)
			{
				segstring.Append(fs);
				segstring.Append(bpIntendedDispenseFromAddress.ToString(encodingChars,false));	
				returnString.Append(segstring);
				segstring = new StringBuilder();
			}
			else
			{
				segstring.Append(fs);
			}
			if(bpRequestedDispenseDateTime != null)
			{
				segstring.Append(fs);
				segstring.Append(bpRequestedDispenseDateTime.ToString(encodingChars,false));	
				returnString.Append(segstring);
				segstring = new StringBuilder();
			}
			else
			{
				segstring.Append(fs);
			}
			if(bpRequestedDispenseToLocation != null)
			{
				segstring.Append(fs);
				segstring.Append(bpRequestedDispenseToLocation.ToString(encodingChars,false));	
				returnString.Append(segstring);
				segstring = new StringBuilder();
			}
			else
			{
				segstring.Append(fs);
			}
			if(bpRequestedDispenseToAddress != null)
			{
				segstring.Append(fs);
				segstring.Append(bpRequestedDispenseToAddress.ToString(encodingChars,false));	
				returnString.Append(segstring);
				segstring = new StringBuilder();
			}
			else
			{
				segstring.Append(fs);
			}
            if (this.bpIndicationForUse != null && this.bpIndicationForUse.Count() != 0)
			{
				segstring.Append(fs);
				returnString.Append(segstring);
				segstring = new StringBuilder();
				foreach(CWE_DataType item in bpIndicationForUse)
				{
					if(segstring.Length != 0)
						segstring.Append(encodingChars[REPETITION_SEPERATOR]); // field repeat
					segstring.Append(item.ToString(encodingChars,false));
				}
				returnString.Append(segstring);
				segstring = new StringBuilder();
			}
			else
			{
				// Separators pending from empty fields 13 and 14 are kept in segstring but never
				// appended to returnString.
				segstring.Append(fs);
			}
            if (this.bpInformedConsentIndicator != null && this.bpInformedConsentIndicator.Count() != 0)
			{
				segstring.Append(fs);
				returnString.Append(segstring);
				segstring = new StringBuilder();
				foreach(ID_DataType item in bpInformedConsentIndicator)
				{
					if(segstring.Length != 0)
						segstring.Append(encodingChars[REPETITION_SEPERATOR]); // field repeat
					segstring.Append(item.ToString(encodingChars,false));
				}
				returnString.Append(segstring);
				segstring = new StringBuilder();
			}
			else
			{
				// Empty fields at the end of the segment, from field 5 onward, therefore produce
				// no trailing separators: with only the set ID "1" set, the result is "BPO|1|||".
				segstring.Append(fs);
			}
			return returnString.ToString();
		}

        #endregion
    }
}
