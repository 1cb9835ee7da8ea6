/*
 * Reads and writes a PSG segment, which holds up to six fields. Each field is stored as a typed
 * HL7 data-type object, and a field left null means it was absent. Parser maps the split field
 * strings by position onto the six properties. SegmentToString rebuilds the text from those same
 * properties in the same order, so a segment that is parsed and then rebuilt keeps each field in
 * its position.
 */
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    public class PSG_Segment : Segment
    {
         /// <summary>
         /// The six backing fields below are only set by Parser or by callers through the
         /// properties, and each stays null until given a non-empty value.
         /// </summary>
         private EI_DataType _providerProductServiceGroupNumber ;
        public EI_DataType providerProductServiceGroupNumber
        {
		get { return _providerProductServiceGroupNumber ; }
		set {  _providerProductServiceGroupNumber = value; }
        }
        private EI_DataType _payerProductServiceGroupNumber ;
        public EI_DataType payerProductServiceGroupNumber
        {
		get { return _payerProductServiceGroupNumber ; }
		set {  _payerProductServiceGroupNumber = value; }
        }
        private SI_DataType _productServiceGroupSequenceNumber ;
        public SI_DataType productServiceGroupSequenceNumber
        {
		get { return _productServiceGroupSequenceNumber ; }
		set {  _productServiceGroupSequenceNumber = value; }
        }
        private ID_DataType _adjudicateAsGroup ;
        public ID_DataType adjudicateAsGroup
        {
		get { return _adjudicateAsGroup ; }
		set {  _adjudicateAsGroup = value; }
        }
        private CP_DataType _productServiceGroupBilledAmount ;
        public CP_DataType productServiceGroupBilledAmount
        {
		get { return _productServiceGroupBilledAmount ; }
		set {  _productServiceGroupBilledAmount = value; }
        }
        private ST_DataType _productServiceGroupDescription ;
        public ST_DataType productServiceGroupDescription
        {
		get { return _productServiceGroupDescription ; }
		set {  _productServiceGroupDescription = value; }
        }

		/// <summary>
		/// Leaves all six fields null, so SegmentToString on a new instance yields "PSG" followed
		/// by six separators and nothing else.
		/// </summary>
		public PSG_Segment() 
		{

		}
		/// <summary>
		/// Uses the usual HL7 delimiters: '|' between fields, and '^', '~', '\\' and '&amp;' as the
		/// component, repetition, escape and subcomponent characters.
		/// </summary>
		public PSG_Segment(string str)
		{
			SegmentParser(str, '|',new char[] {'^', '~', '\\', '&'} );
		}

		/// <summary>
		/// Lets a message with its own delimiters be read; the same characters should be passed
		/// back to SegmentToString so the output matches.
		/// </summary>
		public PSG_Segment(string str, char fieldSeperator, char[] encodingChars)
		{
			SegmentParser(str, fieldSeperator, encodingChars);
		}

        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
		{
			// Index 0 of the result is treated as the first PSG field, so the segment name itself
			// is not expected in items.
			string[] items = RemoveSegHeadAndSplit(str, fieldSeperator);
			for(int i=0;i< items.Length ;i++)
			{
				// An empty field is skipped, which leaves that property as it was (null on a fresh
				// instance) rather than holding an empty object.
				if(items[i]=="")
					continue;
				// Position decides the type of each field; fields after index 5 are ignored
				// without error.
				if(i==0)
                    providerProductServiceGroupNumber = new EI_DataType(items[i], encodingChars, false);
				else if(i==1)
                    payerProductServiceGroupNumber = new EI_DataType(items[i], encodingChars, false);
				else if(i==2)
                    productServiceGroupSequenceNumber = new SI_DataType(items[i], encodingChars, false);
				else if(i==3)
                    adjudicateAsGroup = new ID_DataType(items[i], encodingChars, false);
				else if(i==4)
                    productServiceGroupBilledAmount = new CP_DataType(items[i], encodingChars, false);
				else if(i==5)
                    productServiceGroupDescription = new ST_DataType(items[i], encodingChars, false);
			}
		}

        /// <summary>
        /// Field order here must mirror the index order in Parser, or a parsed-then-rebuilt segment
        /// would shift its values.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
		{
			System.Text.StringBuilder itemValue = new System.Text.StringBuilder();
			System.Text.StringBuilder str = new System.Text.StringBuilder();
			char fs = fieldSeperator;

			// The separator after the segment name is always written, so the first field needs no
			// leading separator of its own.
			str.Append("PSG" + fs);
            if (providerProductServiceGroupNumber != null)
            {
                 itemValue.Append(providerProductServiceGroupNumber.ToString(encodingChars, false));
                 str.Append(itemValue);
                 itemValue = new System.Text.StringBuilder();
            }
            else
            {
                    // itemValue is empty here, so a null first field adds nothing and the next
                    // separator follows directly.
                    str.Append(itemValue);
                    itemValue = new System.Text.StringBuilder();
            }
            if (payerProductServiceGroupNumber != null)
            {
                 itemValue.Append(fs);
                 itemValue.Append(payerProductServiceGroupNumber.ToString(encodingChars, false));
                 str.Append(itemValue);
                 itemValue = new System.Text.StringBuilder();
            }
            else
            {
                    // For an absent field the separator is held in itemValue rather than written
                    // at once, and the next field's branch appends it along with its own. For
                    // example, if both this field and the next are null, "||" goes out in one
                    // append and positions stay correct.
                    itemValue.Append(fs);
            }
            // Each later field writes its leading separator even when null, so output never drops
            // trailing empty fields. With only the description set, the result is "PSG||||||desc".
            if (productServiceGroupSequenceNumber != null)
            {
                 itemValue.Append(fs);
                 itemValue.Append(productServiceGroupSequenceNumber.ToString(encodingChars, false));
                 str.Append(itemValue);
                 itemValue = new System.Text.StringBuilder();
            }
            else
            {
                    itemValue.Append(fs);
                    str.Append(itemValue);
                    itemValue = new System.Text.StringBuilder();
            }
            if (adjudicateAsGroup != null)
            {
                 itemValue.Append(fs);
                 itemValue.Append(adjudicateAsGroup.ToString(encodingChars, false));
                 str.Append(itemValue);
                 itemValue = new System.Text.StringBuilder();
            }
            else
            {
                    itemValue.Append(fs);
                    str.Append(itemValue);
                    itemValue = new System.Text.StringBuilder();
            }
            if (productServiceGroupBilledAmount != null)
            {
                 itemValue.Append(fs);
                 itemValue.Append(productServiceGroupBilledAmount.ToString(encodingChars, false));
                 str.Append(itemValue);
                 itemValue = new System.Text.StringBuilder();
            }
            else
            {
                    itemValue.Append(fs);
                    str.Append(itemValue);
                    itemValue = new System.Text.StringBuilder();
            }
            if (productServiceGroupDescription != null)
            {
                 itemValue.Append(fs);
                 itemValue.Append(productServiceGroupDescription.ToString(encodingChars, false));
                 str.Append(itemValue);
                 itemValue = new System.Text.StringBuilder();
            }
            else
            {
                    itemValue.Append(fs);
                    str.Append(itemValue);
                    itemValue = new System.Text.StringBuilder();
            }
			// The text has no segment terminator; joining segments into a message is left to the
			// caller.
			return str.ToString();
		}
    }
}
