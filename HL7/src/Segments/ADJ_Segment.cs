/*
 * Holds one ADJ segment as typed fields and converts it between its delimited text and those
 * fields. Parser takes the segment split into fields and assigns each non-empty field by its
 * position to the matching property, gathering the two repeating positions into arrays.
 * SegmentToString writes the segment name, then every property in the same order, one field
 * separator per position, and joins repetitions with the repetition character. Because both
 * methods use the same order of positions, text parsed and written again keeps each value in its
 * place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using HL7.DataTypes;

namespace HL7.Segments
{
  /// <summary>
  /// The ADJ (Adjustment) Segment
  /// </summary>
  public class ADJ_Segment : Segment
	{
		/// <summary>
		/// The ADJ Segment Constructor
		/// </summary>
		public ADJ_Segment()
		{}

    /// <summary>
    /// The ADJ Segment Constructor with String Segment
    /// </summary>
    public ADJ_Segment(string str)
    {
      // Uses the default separators, | for fields and ^ ~ \ & as encoding characters, for text
      // that does not bring its own.
      SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
    }

    /// <summary>
    /// The ADJ Segment Constructor with String Segment and Encoding Characters
    /// </summary>
    public ADJ_Segment(string str, char fieldSeperator, char[] encodingChars)
    {
      // Used when the separators come from the message header, as in the message parsers.
      SegmentParser(str, fieldSeperator, encodingChars);
    }

		/// This segment has the following Fields
		#region ADJ Segment Fields
      	/// <summary>
		/// Provider Adjustment Number
		/// </summary>
		private EI_DataType _providerAdjustmentNumber;
      	/// <summary>
		/// Provider Adjustment Number
		/// </summary>
		public EI_DataType providerAdjustmentNumber
		{
			get { return _providerAdjustmentNumber; }
			set	 { _providerAdjustmentNumber = value; }
		}

      	/// <summary>
		/// Payer Adjustment Number
		/// </summary>
		private EI_DataType _payerAdjustmentNumber;
      	/// <summary>
		/// Payer Adjustment Number
		/// </summary>
		public EI_DataType payerAdjustmentNumber
		{
			get { return _payerAdjustmentNumber; }
			set	 { _payerAdjustmentNumber = value; }
		}

      	/// <summary>
		/// Adjustment Sequence Number
		/// </summary>
		private SI_DataType _adjustmentSequenceNumber;
      	/// <summary>
		/// Adjustment Sequence Number
		/// </summary>
		public SI_DataType adjustmentSequenceNumber
		{
			get { return _adjustmentSequenceNumber; }
			set	 { _adjustmentSequenceNumber = value; }
		}

      	/// <summary>
		/// Adjustment Category
		/// </summary>
		private CWE_DataType _adjustmentCategory;
      	/// <summary>
		/// Adjustment Category
		/// </summary>
		public CWE_DataType adjustmentCategory
		{
			get { return _adjustmentCategory; }
			set	 { _adjustmentCategory = value; }
		}

      	/// <summary>
		/// Adjustment Amount
		/// </summary>
		private CP_DataType[] _adjustmentAmount;
      	/// <summary>
		/// Adjustment Amount
		/// </summary>
		public CP_DataType[] adjustmentAmount
		{
			// After Parser runs this holds an empty array rather than null when the field is
			// absent, since the list is always converted.
			get { return _adjustmentAmount; }
			set	 { _adjustmentAmount = value; }
		}

      	/// <summary>
		/// Adjustment Quantity
		/// </summary>
		private CQ_DataType _adjustmentQuantity;
      	/// <summary>
		/// Adjustment Quantity
		/// </summary>
		public CQ_DataType adjustmentQuantity
		{
			get { return _adjustmentQuantity; }
			set	 { _adjustmentQuantity = value; }
		}

      	/// <summary>
		/// Adjustment Reason Pa
		/// </summary>
		private CWE_DataType[] _adjustmentReasonPa;
      	/// <summary>
		/// Adjustment Reason Pa
		/// </summary>
		public CWE_DataType[] adjustmentReasonPa
		{
			// Like adjustmentAmount, set to an empty array by Parser when no reason is present.
			get { return _adjustmentReasonPa; }
			set	 { _adjustmentReasonPa = value; }
		}

      	/// <summary>
		/// Adjustment Description
		/// </summary>
		private ST_DataType _adjustmentDescription;
      	/// <summary>
		/// Adjustment Description
		/// </summary>
		public ST_DataType adjustmentDescription
		{
			get { return _adjustmentDescription; }
			set	 { _adjustmentDescription = value; }
		}

      	/// <summary>
		/// Original Value
		/// </summary>
		private NM_DataType _originalValue;
      	/// <summary>
		/// Original Value
		/// </summary>
		public NM_DataType originalValue
		{
			get { return _originalValue; }
			set	 { _originalValue = value; }
		}

      	/// <summary>
		/// Substitute Value
		/// </summary>
		private NM_DataType _substituteValue;
      	/// <summary>
		/// Substitute Value
		/// </summary>
		public NM_DataType substituteValue
		{
			get { return _substituteValue; }
			set	 { _substituteValue = value; }
		}

      	/// <summary>
		/// Adjustment Action
		/// </summary>
		private CWE_DataType _adjustmentAction;
      	/// <summary>
		/// Adjustment Action
		/// </summary>
		public CWE_DataType adjustmentAction
		{
			get { return _adjustmentAction; }
			set	 { _adjustmentAction = value; }
		}

      	/// <summary>
		/// Provider Adjustment Number Cross-Reference
		/// </summary>
		private EI_DataType _providerAdjustmentNumberCrossReference;
      	/// <summary>
		/// Provider Adjustment Number Cross-Reference
		/// </summary>
		public EI_DataType providerAdjustmentNumberCrossReference
		{
			get { return _providerAdjustmentNumberCrossReference; }
			set	 { _providerAdjustmentNumberCrossReference = value; }
		}

      	/// <summary>
		/// Provider Product/Service Line Item Number Cro
		/// </summary>
		private EI_DataType _providerProductServiceLineItemNumberCrossReference;
      	/// <summary>
		/// Provider Product/Service Line Item Number Cro
		/// </summary>
		public EI_DataType providerProductServiceLineItemNumberCrossReference
		{
			get { return _providerProductServiceLineItemNumberCrossReference; }
			set	 { _providerProductServiceLineItemNumberCrossReference = value; }
		}

      	/// <summary>
		/// Adjustment Date
		/// </summary>
		private DTM_DataType _adjustmentDate;
      	/// <summary>
		/// Adjustment Date
		/// </summary>
		public DTM_DataType adjustmentDate
		{
			get { return _adjustmentDate; }
			set	 { _adjustmentDate = value; }
		}

		#endregion

		/// <summary>
		/// Parse the ADJ segment
		/// </summary>
		protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
		{
		// The two repeating positions are gathered in lists and assigned only after the loop.
		List<CP_DataType> adjAMount = new List<CP_DataType>();
		List<CWE_DataType> adjReasonCode = new List<CWE_DataType>();
		// Position 0 of splitSegment is the field written first after "ADJ" by SegmentToString.
		string[] splitSegment = RemoveSegHeadAndSplit(str, fieldSeperator);
		    for (int cnt = 0; cnt < splitSegment.Length; cnt++)
		    {
		        // Empty fields are skipped, so their properties keep their current value, which is
		        // null on a new segment.
		        if (splitSegment[cnt] != "")
		        {
		            // Positions above 13 match no case and are dropped.
		            switch (cnt)
		            {
		                    case 0: providerAdjustmentNumber = new EI_DataType(splitSegment[cnt], encodingChars, false);
		                        break;
		                    case 1: payerAdjustmentNumber = new EI_DataType(splitSegment[cnt], encodingChars, false);
		                        break;
		                    case 2: adjustmentSequenceNumber = new SI_DataType(splitSegment[cnt], encodingChars, false);
		                        break;
		                    case 3: adjustmentCategory = new CWE_DataType(splitSegment[cnt], encodingChars, false);
		                        break;
		                    // The value at this position is split on the repetition character and
		                    // each repetition is added as one amount.
		                    case 4: foreach (string rep in splitSegment[cnt].Split(encodingChars[REPETITION_SEPERATOR]))
		                                adjAMount.Add(new CP_DataType(rep, encodingChars, false));
		                        break;
		                    case 5: adjustmentQuantity = new CQ_DataType(splitSegment[cnt], encodingChars, false);
		                        break;
		                    // As at position 4, a value "x~y" with ~ as the repetition character
		                    // adds two reason entries.
		                    case 6: foreach (string rep in splitSegment[cnt].Split(encodingChars[REPETITION_SEPERATOR]))
		                                adjReasonCode.Add(new CWE_DataType(rep, encodingChars, false));
		                        break;
		                    case 7: adjustmentDescription = new ST_DataType(splitSegment[cnt], encodingChars, false);
		                        break;
		                    case 8: originalValue = new NM_DataType(splitSegment[cnt], encodingChars, false);
		                        break;
		                    case 9: substituteValue = new NM_DataType(splitSegment[cnt], encodingChars, false);
		                        break;
		                    case 10: adjustmentAction = new CWE_DataType(splitSegment[cnt], encodingChars, false);
		                        break;
		                    case 11: providerAdjustmentNumberCrossReference = new EI_DataType(splitSegment[cnt], encodingChars, false);
		                        break;
		                    case 12: providerProductServiceLineItemNumberCrossReference = new EI_DataType(splitSegment[cnt], encodingChars, false);
		                        break;
		                    // Position 13 is the last field read; it is also the last one written
		                    // by SegmentToString.
		                    case 13: adjustmentDate = new DTM_DataType(splitSegment[cnt], encodingChars, false);
		                        break;
		            }    
		        }
		    }
		    // Always assigned, so a segment with no amounts or reasons ends with empty arrays.
		    adjustmentAmount = adjAMount.ToArray();
		    adjustmentReasonPa = adjReasonCode.ToArray();
		}
    /// <summary>
    /// Validates the HL7 string build by the message parser.
    /// </summary>
    /// <returns>An HL7 validated message string</returns>
    protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
    {
      // field is a buffer for the current position; in several null branches below the separator
      // is left in it and not appended yet, and is written together with the next value that is
      // appended.
      StringBuilder adjSeg = new StringBuilder();
      StringBuilder field = new StringBuilder();
      char fs = fieldSeperator;
        // The separator after the name opens position 0, so every later position adds its own
        // separator in front.
        adjSeg.Append("ADJ" + fs);
				// When null nothing is written, which leaves position 0 empty right after "ADJ|".
				if (providerAdjustmentNumber != null) {
				   field.Append(providerAdjustmentNumber.ToString(encodingChars,false));
				   adjSeg.Append(field);
				   field = new StringBuilder();
				}
				if (payerAdjustmentNumber != null) {
				   field.Append(fs);
				   field.Append(payerAdjustmentNumber.ToString(encodingChars,false));
				   adjSeg.Append(field);
				   field = new StringBuilder();
				}
				else
				{
				   // For positions 1 to 3 a missing value still appends its separator at once,
				   // keeping the count of positions.
				   field.Append(fs);
					 adjSeg.Append(field);
					 field = new StringBuilder();
				}
				if (adjustmentSequenceNumber != null) {
				   field.Append(fs);
				   field.Append(adjustmentSequenceNumber.ToString(encodingChars,false));
				   adjSeg.Append(field);
				   field = new StringBuilder();
				}
				else
				{
				   field.Append(fs);
					 adjSeg.Append(field);
					 field = new StringBuilder();
				}
				if (adjustmentCategory != null) {
				   field.Append(fs);
				   field.Append(adjustmentCategory.ToString(encodingChars,false));
				   adjSeg.Append(field);
				   field = new StringBuilder();
				}
				else
				{
				   field.Append(fs);
					 adjSeg.Append(field);
					 field = new StringBuilder();
				}
				// Repeating fields write one field separator, then join the values with
				// encodingChars[REPETITION_SEPERATOR], the repetition character; for two amounts "a" and "b" this
				// gives "|a~b".
				if(adjustmentAmount != null && adjustmentAmount.Count() != 0) {
				   field.Append(fs);
					 adjSeg.Append(field); 
					 field = new StringBuilder();
				   foreach (CP_DataType dt in adjustmentAmount) {
				   	 if (field.Length != 0)
				     	field.Append(encodingChars[REPETITION_SEPERATOR]);
				   	field.Append(dt.ToString(encodingChars,false));
				   }
				   adjSeg.Append(field);
				   field = new StringBuilder();
				}
				else {
				   // The separator stays in field and is flushed with the next appended value;
				   // with no amounts and a quantity of 5, field becomes "||5" and the output gains
				   // "||5".
				   field.Append(fs);
				}
				if (adjustmentQuantity != null) {
				   field.Append(fs);
				   field.Append(adjustmentQuantity.ToString(encodingChars,false));
				   adjSeg.Append(field);
				   field = new StringBuilder();
				}
				else {
				   // From here on each null field only adds a pending separator to field, and the
				   // pending separators come out with the next value or at the end.
				   field.Append(fs);
				}
				if(adjustmentReasonPa != null && adjustmentReasonPa.Count() != 0) {
				   field.Append(fs);
					 adjSeg.Append(field);
					 field = new StringBuilder();
				   foreach (CWE_DataType dt in adjustmentReasonPa) {
				   	 if (field.Length != 0)
				     	field.Append(encodingChars[REPETITION_SEPERATOR]);
				   	field.Append(dt.ToString(encodingChars,false));
				   }
				   adjSeg.Append(field);
				   field = new StringBuilder();
				}
				else {
				   field.Append(fs);
				}
				if (adjustmentDescription != null) {
				   field.Append(fs);
				   field.Append(adjustmentDescription.ToString(encodingChars,false));
				   adjSeg.Append(field);
				   field = new StringBuilder();
				}
				else {
				   field.Append(fs);
				}
				if (originalValue != null) {
				   field.Append(fs);
				   field.Append(originalValue.ToString(encodingChars,false));
				   adjSeg.Append(field);
				   field = new StringBuilder();
				}
				else {
				   field.Append(fs);
				}
				if (substituteValue != null) {
				   field.Append(fs);
				   field.Append(substituteValue.ToString(encodingChars,false));
				   adjSeg.Append(field);
				   field = new StringBuilder();
				}
				else {
				   field.Append(fs);
				}
				if (adjustmentAction != null) {
				   field.Append(fs);
				   field.Append(adjustmentAction.ToString(encodingChars,false));
				   adjSeg.Append(field);
				   field = new StringBuilder();
				}
				else {
				   field.Append(fs);
				}
				if (providerAdjustmentNumberCrossReference != null) {
				   field.Append(fs);
				   field.Append(providerAdjustmentNumberCrossReference.ToString(encodingChars,false));
				   adjSeg.Append(field);
				   field = new StringBuilder();
				}
				else {
				   field.Append(fs);
				}
				if (providerProductServiceLineItemNumberCrossReference != null) {
				   field.Append(fs);
				   field.Append(providerProductServiceLineItemNumberCrossReference.ToString(encodingChars,false));
				   adjSeg.Append(field);
				   field = new StringBuilder();
				}
				else {
				   field.Append(fs);
				}
				// A non-null date appends field, so any separators still pending from earlier null
				// fields come out before its own.
				if (adjustmentDate != null) {
				   field.Append(fs);
				   field.Append(adjustmentDate.ToString(encodingChars,false));
				   adjSeg.Append(field);
				   field = new StringBuilder();
				}
				else
				{
				   // This branch flushes every pending separator; with all properties null the
				   // output is "ADJ" followed by 14 separators.
				   field.Append(fs);
					 adjSeg.Append(field);
					 field = new StringBuilder();
				}
		// Holds one separator for each of the 14 positions, so the count of positions is kept
		// whichever values are null.
		return adjSeg.ToString();
	  }
  }
}
