/*
 * Converts one pricing segment between its delimited text form and typed properties, one property
 * per field position. Parser splits the text after the segment name and turns each non-empty field
 * into a data type object. It splits repeating fields on the repetition separator and stores them
 * as arrays. SegmentToString walks the same properties in the same order: it writes the segment
 * name, then each value preceded by the field separator, with repetitions joined by the repetition
 * separator. Both overrides take the field separator and encoding characters as arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Segments
{
	/// <summary>
	/// Pricing segment: each field is read by its position in the delimited text and written back
	/// in the same order. Property names map to fields.
	/// </summary>
	public class PRC_Segment : Segment
	{	
		/// <summary>
		/// Single-value fields. Each stays null when its text field is empty or missing, and a null
		/// value is written as an empty field.
		/// </summary>
		private DataTypes.CWE_DataType primaryKeyValuePrcField;
		/// <summary>
		/// Repeating fields. Each array holds the repetitions in the order they appeared, and after
		/// parsing it is empty rather than null when the field had no text.
		/// </summary>
		private DataTypes.CWE_DataType[] facilityIdPrcField;
		private DataTypes.CWE_DataType[] departmentField;
		private DataTypes.CWE_DataType[] validPatientClassesField;
		private DataTypes.CP_DataType[] priceField;
		private DataTypes.ST_DataType[] formulaField;
		private DataTypes.NM_DataType minimumQuantityField;
		private DataTypes.NM_DataType maximumQuantityField;
		private DataTypes.MO_DataType minimumPriceField;
		private DataTypes.MO_DataType maximumPriceField;
		private DataTypes.DTM_DataType effectiveStartDateField;
		private DataTypes.DTM_DataType effectiveEndDateField;
		private DataTypes.CWE_DataType priceOverrideFlagField;
		private DataTypes.CWE_DataType[] billingCategoryField;
		private DataTypes.ID_DataType chargeableFlagField;
		private DataTypes.ID_DataType activeInactiveFlagField;
		private DataTypes.MO_DataType costField;
		private DataTypes.CWE_DataType chargeOnIndicatorField;

		/// <summary>
		/// Plain accessors with no checks. A repeating property set to null and one set to an empty
		/// array are written out the same way, as an empty field.
		/// </summary>
		public DataTypes.CWE_DataType primaryKeyValuePrc { get { return this.primaryKeyValuePrcField; } set { this.primaryKeyValuePrcField = value; } }
		public DataTypes.CWE_DataType[] facilityIdPrc { get { return this.facilityIdPrcField; } set { this.facilityIdPrcField = value; } }
		public DataTypes.CWE_DataType[] department { get { return this.departmentField; } set { this.departmentField = value; } }
		public DataTypes.CWE_DataType[] validPatientClasses { get { return this.validPatientClassesField; } set { this.validPatientClassesField = value; } }
		public DataTypes.CP_DataType[] price { get { return this.priceField; } set { this.priceField = value; } }
		public DataTypes.ST_DataType[] formula { get { return this.formulaField; } set { this.formulaField = value; } }
		public DataTypes.NM_DataType minimumQuantity { get { return this.minimumQuantityField; } set { this.minimumQuantityField = value; } }
		public DataTypes.NM_DataType maximumQuantity { get { return this.maximumQuantityField; } set { this.maximumQuantityField = value; } }
		public DataTypes.MO_DataType minimumPrice { get { return this.minimumPriceField; } set { this.minimumPriceField = value; } }
		public DataTypes.MO_DataType maximumPrice { get { return this.maximumPriceField; } set { this.maximumPriceField = value; } }
		public DataTypes.DTM_DataType effectiveStartDate { get { return this.effectiveStartDateField; } set { this.effectiveStartDateField = value; } }
		public DataTypes.DTM_DataType effectiveEndDate { get { return this.effectiveEndDateField; } set { this.effectiveEndDateField = value; } }
		public DataTypes.CWE_DataType priceOverrideFlag { get { return this.priceOverrideFlagField; } set { this.priceOverrideFlagField = value; } }
		public DataTypes.CWE_DataType[] billingCategory { get { return this.billingCategoryField; } set { this.billingCategoryField = value; } }
		public DataTypes.ID_DataType chargeableFlag { get { return this.chargeableFlagField; } set { this.chargeableFlagField = value; } }
		public DataTypes.ID_DataType activeInactiveFlag { get { return this.activeInactiveFlagField; } set { this.activeInactiveFlagField = value; } }
		public DataTypes.MO_DataType cost { get { return this.costField; } set { this.costField = value; } }
		public DataTypes.CWE_DataType chargeOnIndicator { get { return this.chargeOnIndicatorField; } set { this.chargeOnIndicatorField = value; } }
				
		/// <summary>
		/// Leaves every property null, so serializing a fresh instance yields only the segment name
		/// and one field separator, such as "PRC|".
		/// </summary>
		public PRC_Segment() { }
		
		/// <summary>
		/// Uses '|' as the field separator and "^~\&amp;" as the encoding characters. The
		/// serializer treats encodingChars[REPETITION_SEPERATOR] ('~' here) as the repeat separator, so this order
		/// must be kept.
		/// </summary>
		public PRC_Segment(string str) {
			SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
		}
		
		/// <summary>
		/// The caller's encodingChars must keep the repetition separator at index
		/// REPETITION_SEPERATOR, since both parsing and writing index into the array there.
		/// </summary>
		public PRC_Segment(string str, char fieldSeperator, char[] encodingChars) {
			SegmentParser(str, fieldSeperator, encodingChars);
		}
		
		/// <summary>
		/// Runs over the split fields in index order and passes the same encodingChars array
		/// unchanged to every data type constructor.
		/// </summary>
		protected override void Parser(string str, char fieldSeperator, char[] encodingChars) {
			// Repetitions are gathered in lists because their count is known only after splitting;
			// they become the array properties once the loop ends.
			List<DataTypes.CWE_DataType> _facilityIdPrc = new List<DataTypes.CWE_DataType>();
			List<DataTypes.CWE_DataType> _department = new List<DataTypes.CWE_DataType>();
			List<DataTypes.CWE_DataType> _validPatientClasses = new List<DataTypes.CWE_DataType>();
			List<DataTypes.CP_DataType> _price = new List<DataTypes.CP_DataType>();
			List<DataTypes.ST_DataType> _formula = new List<DataTypes.ST_DataType>();
			List<DataTypes.CWE_DataType> _billingCategory = new List<DataTypes.CWE_DataType>();
			
			// Index 0 of the result is mapped to primaryKeyValuePrc, so the segment name must
			// already be stripped from what comes back here.
			String[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);
			
			// Each index maps to exactly one property, and indices above 17 are ignored. With the
			// default characters, a repeating field such as "A~B" yields two entries, A and B.
			for(int i = 0; i < fields.Length; i++) {
				// An empty field is skipped, which leaves a scalar property untouched and adds
				// nothing to the repetition lists.
				if (fields[i] != "")  {
					if (i == 0) 
						primaryKeyValuePrc = new DataTypes.CWE_DataType(fields[i], encodingChars, false);
					else if (i == 1) 
						foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
							_facilityIdPrc.Add(new DataTypes.CWE_DataType(rep, encodingChars, false));
					else if (i == 2) 
						foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
							_department.Add(new DataTypes.CWE_DataType(rep, encodingChars, false));
					else if (i == 3) 
						foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
							_validPatientClasses.Add(new DataTypes.CWE_DataType(rep, encodingChars, false));
					else if (i == 4) 
						foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
							_price.Add(new DataTypes.CP_DataType(rep, encodingChars, false));
					else if (i == 5) 
						foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
							_formula.Add(new DataTypes.ST_DataType(rep, encodingChars, false));
					else if (i == 6) 
						minimumQuantity = new DataTypes.NM_DataType(fields[i], encodingChars, false);
					else if (i == 7) 
						maximumQuantity = new DataTypes.NM_DataType(fields[i], encodingChars, false);
					else if (i == 8) 
						minimumPrice = new DataTypes.MO_DataType(fields[i], encodingChars, false);
					else if (i == 9) 
						maximumPrice = new DataTypes.MO_DataType(fields[i], encodingChars, false);
					else if (i == 10) 
						effectiveStartDate = new DataTypes.DTM_DataType(fields[i], encodingChars, false);
					else if (i == 11) 
						effectiveEndDate = new DataTypes.DTM_DataType(fields[i], encodingChars, false);
					else if (i == 12) 
						priceOverrideFlag = new DataTypes.CWE_DataType(fields[i], encodingChars, false);
					else if (i == 13) 
						foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
							_billingCategory.Add(new DataTypes.CWE_DataType(rep, encodingChars, false));
					else if (i == 14) 
						chargeableFlag = new DataTypes.ID_DataType(fields[i], encodingChars, false);
					else if (i == 15) 
						activeInactiveFlag = new DataTypes.ID_DataType(fields[i], encodingChars, false);
					else if (i == 16) 
						cost = new DataTypes.MO_DataType(fields[i], encodingChars, false);
					else if (i == 17) 
						chargeOnIndicator = new DataTypes.CWE_DataType(fields[i], encodingChars, false);
				}
			}
			// Arrays are assigned after the loop even when empty, so repeating properties are
			// never null after parsing, while scalars may be.
			facilityIdPrc = _facilityIdPrc.ToArray();
			department = _department.ToArray();
			validPatientClasses = _validPatientClasses.ToArray();
			price = _price.ToArray();
			formula = _formula.ToArray();
			billingCategory = _billingCategory.ToArray();
		}
		
		/// <summary>
		/// Builds the text in the same field order Parser reads, using the separators passed here.
		/// </summary>
		protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
		{
			// builder holds the committed output. res holds text not yet committed, mainly field
			// separators for empty fields, which are written only once a later non-empty field
			// follows.
			StringBuilder builder = new StringBuilder();
			StringBuilder res = new StringBuilder();
			char delemiter = fieldSeperator;
			
			// The first field's separator comes with the name, so primaryKeyValuePrc is appended
			// without a leading one.
			builder.Append("PRC" + delemiter);
			
			
			if (primaryKeyValuePrc != null) {
				res.Append(primaryKeyValuePrc.ToString(encodingChars, false));
				builder.Append(res);
				res = new StringBuilder();
			} else { 
				// With a null primary key nothing is written, leaving "PRC|" for the next present
				// field to extend; a lone facility X gives "PRC||X".
				builder.Append(res);
				res = new StringBuilder();
			}
			// Count() on the array is its element count, so null and empty arrays both count as an
			// absent field.
			if (facilityIdPrc != null && facilityIdPrc.Count() != 0) {
				// Pending separators plus this field's own are flushed to builder and res is
				// emptied first. The loop below uses res.Length to decide whether a repetition
				// separator is needed, so leftover separators in res would put one before the
				// first item.
				res.Append(delemiter);
				builder.Append(res);
				res = new StringBuilder();
				foreach(DataTypes.CWE_DataType item in facilityIdPrc)
				{
					// With items X and Y and '~' as repetition separator, this builds "X~Y" with
					// no separator before the first item.
					if (res.Length != 0) res.Append(encodingChars[REPETITION_SEPERATOR]);
					res.Append(item.ToString(encodingChars, false));
				}
				builder.Append(res);
				res = new StringBuilder();
			} else { 
				// For an absent field, its separator is deferred in res rather than written, so it
				// appears only if a later field has a value.
				res.Append(delemiter);
			}
			if (department != null && department.Count() != 0) {
				res.Append(delemiter);
				builder.Append(res);
				res = new StringBuilder();
				foreach(DataTypes.CWE_DataType item in department)
				{
					if (res.Length != 0) res.Append(encodingChars[REPETITION_SEPERATOR]);
					res.Append(item.ToString(encodingChars, false));
				}
				builder.Append(res);
				res = new StringBuilder();
			} else { 
				res.Append(delemiter);
			}
			if (validPatientClasses != null && validPatientClasses.Count() != 0) {
				res.Append(delemiter);
				builder.Append(res);
				res = new StringBuilder();
				foreach(DataTypes.CWE_DataType item in validPatientClasses)
				{
					if (res.Length != 0) res.Append(encodingChars[REPETITION_SEPERATOR]);
					res.Append(item.ToString(encodingChars, false));
				}
				builder.Append(res);
				res = new StringBuilder();
			} else { 
				res.Append(delemiter);
			}
			if (price != null && price.Count() != 0) {
				res.Append(delemiter);
				builder.Append(res);
				res = new StringBuilder();
				foreach(DataTypes.CP_DataType item in price)
				{
					if (res.Length != 0) res.Append(encodingChars[REPETITION_SEPERATOR]);
					res.Append(item.ToString(encodingChars, false));
				}
				builder.Append(res);
				res = new StringBuilder();
			} else { 
				res.Append(delemiter);
			}
			if (formula != null && formula.Count() != 0) {
				res.Append(delemiter);
				builder.Append(res);
				res = new StringBuilder();
				foreach(DataTypes.ST_DataType item in formula)
				{
					if (res.Length != 0) res.Append(encodingChars[REPETITION_SEPERATOR]);
					res.Append(item.ToString(encodingChars, false));
				}
				builder.Append(res);
				res = new StringBuilder();
			} else { 
				res.Append(delemiter);
			}
			// Scalar fields append the separator and value together, then commit them along with
			// any deferred separators. Example: primary key A, minimumQuantity 5, all else null.
			// Fields one to five each defer a separator, so res becomes "|||||" plus "|5", and
			// builder becomes "PRC|A||||||5", which parses back with 5 at index 6.
			if (minimumQuantity != null) {
				res.Append(delemiter);
				res.Append(minimumQuantity.ToString(encodingChars, false));
				builder.Append(res);
				res = new StringBuilder();
			} else { 
				res.Append(delemiter);
			}
			if (maximumQuantity != null) {
				res.Append(delemiter);
				res.Append(maximumQuantity.ToString(encodingChars, false));
				builder.Append(res);
				res = new StringBuilder();
			} else { 
				res.Append(delemiter);
			}
			if (minimumPrice != null) {
				res.Append(delemiter);
				res.Append(minimumPrice.ToString(encodingChars, false));
				builder.Append(res);
				res = new StringBuilder();
			} else { 
				res.Append(delemiter);
			}
			if (maximumPrice != null) {
				res.Append(delemiter);
				res.Append(maximumPrice.ToString(encodingChars, false));
				builder.Append(res);
				res = new StringBuilder();
			} else { 
				res.Append(delemiter);
			}
			if (effectiveStartDate != null) {
				res.Append(delemiter);
				res.Append(effectiveStartDate.ToString(encodingChars, false));
				builder.Append(res);
				res = new StringBuilder();
			} else { 
				res.Append(delemiter);
			}
			if (effectiveEndDate != null) {
				res.Append(delemiter);
				res.Append(effectiveEndDate.ToString(encodingChars, false));
				builder.Append(res);
				res = new StringBuilder();
			} else { 
				res.Append(delemiter);
			}
			if (priceOverrideFlag != null) {
				res.Append(delemiter);
				res.Append(priceOverrideFlag.ToString(encodingChars, false));
				builder.Append(res);
				res = new StringBuilder();
			} else { 
				res.Append(delemiter);
			}
			// billingCategory follows the same repetition pattern as the earlier arrays, placed
			// between priceOverrideFlag and chargeableFlag to match parse index 13.
			if (billingCategory != null && billingCategory.Count() != 0) {
				res.Append(delemiter);
				builder.Append(res);
				res = new StringBuilder();
				foreach(DataTypes.CWE_DataType item in billingCategory)
				{
					if (res.Length != 0) res.Append(encodingChars[REPETITION_SEPERATOR]);
					res.Append(item.ToString(encodingChars, false));
				}
				builder.Append(res);
				res = new StringBuilder();
			} else { 
				res.Append(delemiter);
			}
			if (chargeableFlag != null) {
				res.Append(delemiter);
				res.Append(chargeableFlag.ToString(encodingChars, false));
				builder.Append(res);
				res = new StringBuilder();
			} else { 
				res.Append(delemiter);
			}
			if (activeInactiveFlag != null) {
				res.Append(delemiter);
				res.Append(activeInactiveFlag.ToString(encodingChars, false));
				builder.Append(res);
				res = new StringBuilder();
			} else { 
				res.Append(delemiter);
			}
			if (cost != null) {
				res.Append(delemiter);
				res.Append(cost.ToString(encodingChars, false));
				builder.Append(res);
				res = new StringBuilder();
			} else { 
				res.Append(delemiter);
			}
			// This is the field at parse index 17, and it must stay last here to match the parse
			// order.
			if (chargeOnIndicator != null) {
				res.Append(delemiter);
				res.Append(chargeOnIndicator.ToString(encodingChars, false));
				builder.Append(res);
				res = new StringBuilder();
			} else { 
				res.Append(delemiter);
			}
			
			
			// Separators still in res belong to trailing empty fields and are dropped, so the
			// output ends at the last non-empty field. With only primary key A set, the result is
			// "PRC|A".
			return builder.ToString();
		}
	}
}
