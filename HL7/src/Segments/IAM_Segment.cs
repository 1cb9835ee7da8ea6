/*
 * Holds the fields of an IAM segment as typed values and converts between those values and one
 * delimited text line. The string constructors pass the text and delimiters to the inherited
 * SegmentParser. The Parser override maps each split field by its position (0 to 29) onto a
 * property. SegmentToString walks the same properties in the same order to rebuild a line that
 * starts with "IAM". Field 4 is the only repeated field: it is stored as an array and split or
 * joined with the repetition character at encodingChars[REPETITION_SEPERATOR].
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using HL7.DataTypes;




namespace HL7.Segments
{
    /// <summary>
    /// Every property starts as null and is only filled by a setter or by parsing a non-blank
    /// field. SegmentToString writes a null property, or an empty reaction array, as an empty
    /// field.
    /// </summary>
    public class IAM_Segment : Segment
    {
        /// <summary>
        /// Filled from parsed field index 0 and written right after "IAM" and the first separator,
        /// with no separator of its own.
        /// </summary>
        private SI_DataType setIdIamField;

		/// <summary>
		/// Getter and Setter for SetIDIAM
		/// </summary>		
		public SI_DataType setIdIam
        {
			get
            {
				return this.setIdIamField;
			}
			set
            {
				this.setIdIamField = value;
			}
		}
        /// <summary>
        /// Filled from parsed field index 1 as a CWE value and written as the second field after
        /// the segment name.
        /// </summary>
        private CWE_DataType allergenTypeCodeField;

		/// <summary>
		/// Getter and Setter for Allergen Type Code
		/// </summary>		
		public CWE_DataType allergenTypeCode
        {
			get
            {
				return this.allergenTypeCodeField;
			}
			set
            {
				this.allergenTypeCodeField = value;
			}
		}
        /// <summary>
        /// Filled from parsed field index 2. When null, SegmentToString still flushes its separator
        /// at once, unlike most other fields.
        /// </summary>
        private CWE_DataType allergenCodeMnemonicDescriptionField;

		/// <summary>
		/// Getter and Setter for Allergen Code/Mnemonic/Description
		/// </summary>		
		public CWE_DataType allergenCodeMnemonicDescription
        {
			get
            {
				return this.allergenCodeMnemonicDescriptionField;
			}
			set
            {
				this.allergenCodeMnemonicDescriptionField = value;
			}
		}
        /// <summary>
        /// Filled from parsed field index 3 as a CWE value.
        /// </summary>
        private CWE_DataType allergySeverityCodeField;

		/// <summary>
		/// Getter and Setter for Allergy Severity Code
		/// </summary>		
		public CWE_DataType allergySeverityCode
        {
			get
            {
				return this.allergySeverityCodeField;
			}
			set
            {
				this.allergySeverityCodeField = value;
			}
		}
        /// <summary>
        /// Parser always replaces this with a new array, which is empty when field 4 is blank.
        /// Field 4 is split on the repetition character, so parsing yields one element per
        /// repetition.
        /// </summary>
        private ST_DataType[] allergyReactionCodeField;

		/// <summary>
		/// Getter and Setter for Allergy Reaction Code
		/// </summary>		
		public ST_DataType[] allergyReactionCode
        {
			get
            {
				return this.allergyReactionCodeField;
			}
			// A null array is accepted and is written the same way as an empty one, as an empty
			// field.
			set
            {
				this.allergyReactionCodeField = value;
			}
		}
        /// <summary>
        /// Filled from parsed field index 5 as a CNE value. Like index 2, a null value flushes its
        /// separator immediately when writing.
        /// </summary>
        private CNE_DataType allergyActionCodeField;

		/// <summary>
		/// Getter and Setter for Allergy Action Code
		/// </summary>		
		public CNE_DataType allergyActionCode
        {
			get
            {
				return this.allergyActionCodeField;
			}
			set
            {
				this.allergyActionCodeField = value;
			}
		}
        /// <summary>
        /// Filled from parsed field index 6 as an EI value.
        /// </summary>
        private EI_DataType allergyUniqueIdentifierField;

		/// <summary>
		/// Getter and Setter for Allergy Unique Identifier
		/// </summary>		
		public EI_DataType allergyUniqueIdentifier
        {
			get
            {
				return this.allergyUniqueIdentifierField;
			}
			set
            {
				this.allergyUniqueIdentifierField = value;
			}
		}
        /// <summary>
        /// Filled from parsed field index 7 as a single ST value, not split on repetitions.
        /// </summary>
        private ST_DataType actionReasonField;

		/// <summary>
		/// Getter and Setter for Action Reason
		/// </summary>		
		public ST_DataType actionReason
        {
			get
            {
				return this.actionReasonField;
			}
			set
            {
				this.actionReasonField = value;
			}
		}
        /// <summary>
        /// Filled from parsed field index 8 as a CWE value.
        /// </summary>
        private CWE_DataType sensitivityToCausativeAgentCodeField;

		/// <summary>
		/// Getter and Setter for Sensitivity to Causative Agent Code
		/// </summary>		
		public CWE_DataType sensitivityToCausativeAgentCode
        {
			get
            {
				return this.sensitivityToCausativeAgentCodeField;
			}
			set
            {
				this.sensitivityToCausativeAgentCodeField = value;
			}
		}
        /// <summary>
        /// Filled from parsed field index 9 as a CWE value.
        /// </summary>
        private CWE_DataType allergenGroupCodeMnemonicDescriptionField;

		/// <summary>
		/// Getter and Setter for Allergen Group Code/Mnemonic/Description
		/// </summary>		
		public CWE_DataType allergenGroupCodeMnemonicDescription
        {
			get
            {
				return this.allergenGroupCodeMnemonicDescriptionField;
			}
			set
            {
				this.allergenGroupCodeMnemonicDescriptionField = value;
			}
		}
        /// <summary>
        /// Filled from parsed field index 10 as a DT value. The free-text companion at index 11 is
        /// kept separately.
        /// </summary>
        private DT_DataType onsetDateField;

		/// <summary>
		/// Getter and Setter for Onset Date
		/// </summary>		
		public DT_DataType onsetDate
        {
			get
            {
				return this.onsetDateField;
			}
			set
            {
				this.onsetDateField = value;
			}
		}
        /// <summary>
        /// Filled from parsed field index 11 as plain ST text.
        /// </summary>
        private ST_DataType onsetDateTextField;

		/// <summary>
		/// Getter and Setter for Onset Date Text
		/// </summary>		
		public ST_DataType onsetDateText
        {
			get
            {
				return this.onsetDateTextField;
			}
			set
            {
				this.onsetDateTextField = value;
			}
		}
        /// <summary>
        /// Filled from parsed field index 12 as a DTM value.
        /// </summary>
        private DTM_DataType reportedDateTimeField;

		/// <summary>
		/// Getter and Setter for Reported Date/Time
		/// </summary>		
		public DTM_DataType reportedDateTime
        {
			get
            {
				return this.reportedDateTimeField;
			}
			set
            {
				this.reportedDateTimeField = value;
			}
		}
        /// <summary>
        /// Filled from parsed field index 13 as an XPN value.
        /// </summary>
        private XPN_DataType reportedByField;

		/// <summary>
		/// Getter and Setter for Reported By
		/// </summary>		
		public XPN_DataType reportedBy
        {
			get
            {
				return this.reportedByField;
			}
			set
            {
				this.reportedByField = value;
			}
		}
        /// <summary>
        /// Filled from parsed field index 14 as a CWE value.
        /// </summary>
        private CWE_DataType relationshipToPatientCodeField;

		/// <summary>
		/// Getter and Setter for Relationship to Patient Code
		/// </summary>		
		public CWE_DataType relationshipToPatientCode
        {
			get
            {
				return this.relationshipToPatientCodeField;
			}
			set
            {
				this.relationshipToPatientCodeField = value;
			}
		}
        /// <summary>
        /// Filled from parsed field index 15 as a CWE value.
        /// </summary>
        private CWE_DataType alertDeviceCodeField;

		/// <summary>
		/// Getter and Setter for Alert Device Code
		/// </summary>		
		public CWE_DataType alertDeviceCode
        {
			get
            {
				return this.alertDeviceCodeField;
			}
			set
            {
				this.alertDeviceCodeField = value;
			}
		}
        /// <summary>
        /// Filled from parsed field index 16 as a CWE value.
        /// </summary>
        private CWE_DataType allergyClinicalStatusCodeField;

		/// <summary>
		/// Getter and Setter for Allergy Clinical Status Code
		/// </summary>		
		public CWE_DataType allergyClinicalStatusCode
        {
			get
            {
				return this.allergyClinicalStatusCodeField;
			}
			set
            {
				this.allergyClinicalStatusCodeField = value;
			}
		}
        /// <summary>
        /// Filled from parsed field index 17 as an XCN value. It is paired with the organization at
        /// index 18 and the time at index 19.
        /// </summary>
        private XCN_DataType statusedByPersonField;

		/// <summary>
		/// Getter and Setter for Statused by Person
		/// </summary>		
		public XCN_DataType statusedByPerson
        {
			get
            {
				return this.statusedByPersonField;
			}
			set
            {
				this.statusedByPersonField = value;
			}
		}
        /// <summary>
        /// Filled from parsed field index 18 as an XON value.
        /// </summary>
        private XON_DataType statusedByOrganizationField;

		/// <summary>
		/// Getter and Setter for Statused by Organization
		/// </summary>		
		public XON_DataType statusedByOrganization
        {
			get
            {
				return this.statusedByOrganizationField;
			}
			set
            {
				this.statusedByOrganizationField = value;
			}
		}
        /// <summary>
        /// Filled from parsed field index 19 as a DTM value.
        /// </summary>
        private DTM_DataType statusedAtDateTimeField;

		/// <summary>
		/// Getter and Setter for Statused at Date/Time
		/// </summary>		
		public DTM_DataType statusedAtDateTime
        {
			get
            {
				return this.statusedAtDateTimeField;
			}
			set
            {
				this.statusedAtDateTimeField = value;
			}
		}
        /// <summary>
        /// Filled from parsed field index 20 as an XCN value.
        /// </summary>
        private XCN_DataType inactivatedByPersonField;

		/// <summary>
		/// Getter and Setter for Inactivated by Person
		/// </summary>		
		public XCN_DataType inactivatedByPerson
        {
			get
            {
				return this.inactivatedByPersonField;
			}
			set
            {
				this.inactivatedByPersonField = value;
			}
		}
        /// <summary>
        /// Filled from parsed field index 21 as a DTM value.
        /// </summary>
        private DTM_DataType inactivatedDateTimeField;

		/// <summary>
		/// Getter and Setter for Inactivated Date/Time
		/// </summary>		
		public DTM_DataType inactivatedDateTime
        {
			get
            {
				return this.inactivatedDateTimeField;
			}
			set
            {
				this.inactivatedDateTimeField = value;
			}
		}
        /// <summary>
        /// Filled from parsed field index 22 as an XCN value.
        /// </summary>
        private XCN_DataType initiallyRecordedByPersonField;

		/// <summary>
		/// Getter and Setter for Initially Recorded by Person
		/// </summary>		
		public XCN_DataType initiallyRecordedByPerson
        {
			get
            {
				return this.initiallyRecordedByPersonField;
			}
			set
            {
				this.initiallyRecordedByPersonField = value;
			}
		}
        /// <summary>
        /// Filled from parsed field index 23 as a DTM value.
        /// </summary>
        private DTM_DataType initiallyRecordedDateTimeField;

		/// <summary>
		/// Getter and Setter for Initially Recorded Date/Time
		/// </summary>		
		public DTM_DataType initiallyRecordedDateTime
        {
			get
            {
				return this.initiallyRecordedDateTimeField;
			}
			set
            {
				this.initiallyRecordedDateTimeField = value;
			}
		}
        /// <summary>
        /// Filled from parsed field index 24 as an XCN value.
        /// </summary>
        private XCN_DataType modifiedByPersonField;

		/// <summary>
		/// Getter and Setter for Modified by Person
		/// </summary>		
		public XCN_DataType modifiedByPerson
        {
			get
            {
				return this.modifiedByPersonField;
			}
			set
            {
				this.modifiedByPersonField = value;
			}
		}
        /// <summary>
        /// Filled from parsed field index 25 as a DTM value.
        /// </summary>
        private DTM_DataType modifiedDateTimeField;

		/// <summary>
		/// Getter and Setter for Modified Date/Time
		/// </summary>		
		public DTM_DataType modifiedDateTime
        {
			get
            {
				return this.modifiedDateTimeField;
			}
			set
            {
				this.modifiedDateTimeField = value;
			}
		}
        /// <summary>
        /// Filled from parsed field index 26 as a CWE value.
        /// </summary>
        private CWE_DataType clinicianIdentifiedCodeField;

		/// <summary>
		/// Getter and Setter for Clinician Identified Code
		/// </summary>		
		public CWE_DataType clinicianIdentifiedCode
        {
			get
            {
				return this.clinicianIdentifiedCodeField;
			}
			set
            {
				this.clinicianIdentifiedCodeField = value;
			}
		}
        /// <summary>
        /// Filled from parsed field index 27 as an XON value. The organization fields come after
        /// the clinician code here, not next to their person fields.
        /// </summary>
        private XON_DataType initiallyRecordedByOrganizationField;

		/// <summary>
		/// Getter and Setter for Initially Recorded by Organization
		/// </summary>		
		public XON_DataType initiallyRecordedByOrganization
        {
			get
            {
				return this.initiallyRecordedByOrganizationField;
			}
			set
            {
				this.initiallyRecordedByOrganizationField = value;
			}
		}
        /// <summary>
        /// Filled from parsed field index 28 as an XON value.
        /// </summary>
        private XON_DataType modifiedByOrganizationField;

		/// <summary>
		/// Getter and Setter for Modified by Organization
		/// </summary>		
		public XON_DataType modifiedByOrganization
        {
			get
            {
				return this.modifiedByOrganizationField;
			}
			set
            {
				this.modifiedByOrganizationField = value;
			}
		}
        /// <summary>
        /// Filled from parsed field index 29, the highest index the parser handles, and written as
        /// the last field.
        /// </summary>
        private XON_DataType inactivatedByOrganizationField;

		/// <summary>
		/// Getter and Setter for Inactivated by Organization
		/// </summary>		
		public XON_DataType inactivatedByOrganization
        {
			get
            {
				return this.inactivatedByOrganizationField;
			}
			set
            {
				this.inactivatedByOrganizationField = value;
			}
		}

		#region Constructor
		/// <summary>
		/// Constructor of IAM_Segment
		/// </summary>
        public IAM_Segment()
        {
        }

		/// <summary>
		/// Constructor of IAM_Segment
		/// </summary>
		/// <param name="str"></param>
        public IAM_Segment(string str)
        {
            // Uses the standard default delimiters: '|' between fields, then component '^',
            // repetition '~', escape '\\' and subcomponent '&'. SegmentToString relies on this
            // order, since it takes encodingChars[REPETITION_SEPERATOR] as the repetition separator.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

		/// <summary>
		/// Constructor of IAM_Segment
		/// </summary>
		/// <param name="str"></param>
		/// <param name="fieldSeperator"></param>
		/// <param name="encodingChars"></param>
		public IAM_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
			// Takes the delimiters as given. When field 4 is non-blank, encodingChars must have an
			// element at REPETITION_SEPERATOR, because parsing indexes it to split the
			// repetitions.
			SegmentParser(str, fieldSeperator, encodingChars);

		}

		#endregion

		#region Parser

		/// <summary>
		///  This function parses string and fills the corresponging member variables
		/// </summary>
		/// <param name="str"></param>
		/// <param name="fieldSeperator"></param>
		/// <param name="encodingChars"></param>
		override protected void Parser(string str, char fieldSeperator, char[] encodingChars)
		{
			// Collects the field 4 repetitions during the loop. It is turned into the property
			// only after the loop, so the property is set even when field 4 is missing.
			List<ST_DataType> allergyReactionCode_collection = new List<ST_DataType>();

			// The resulting array is read by position: element 0 goes to setIdIam and element 29
			// to inactivatedByOrganization.
			string[] field = RemoveSegHeadAndSplit(str, fieldSeperator);

			// Indices above 29 match no branch, so any extra fields are ignored rather than
			// rejected.
			for(int index = 0; index < field.Length; index ++)
			{
				// A blank field is skipped, so its property keeps its current value, which is null
				// on a newly built segment. A blank field 4 adds nothing and leaves the collection
				// empty.
				if(field[index] != "")
				{
					// Each branch ends with continue only to leave the if chain. Exactly one
					// branch runs per non-blank index from 0 to 29.
					if(index == 0)
					{
						setIdIam = new SI_DataType(field[index], encodingChars, false);
						continue;
					}
					else if(index == 1)
					{
						allergenTypeCode = new CWE_DataType(field[index], encodingChars, false);
						continue;
					}
					else if(index == 2)
					{
						allergenCodeMnemonicDescription = new CWE_DataType(field[index], encodingChars, false);
						continue;
					}
					else if(index == 3)
					{
						allergySeverityCode = new CWE_DataType(field[index], encodingChars, false);
						continue;
					}
					else if(index == 4)
					{
						// Each repetition, separated by encodingChars[REPETITION_SEPERATOR], becomes its own ST value.
						foreach(string allergyReactionCode_rep in field[index].Split(encodingChars[REPETITION_SEPERATOR]))
							allergyReactionCode_collection.Add(new ST_DataType(allergyReactionCode_rep, encodingChars, false));
						continue;
					}
					else if(index == 5)
					{
						allergyActionCode = new CNE_DataType(field[index], encodingChars, false);
						continue;
					}
					else if(index == 6)
					{
						allergyUniqueIdentifier = new EI_DataType(field[index], encodingChars, false);
						continue;
					}
					else if(index == 7)
					{
						actionReason = new ST_DataType(field[index], encodingChars, false);
						continue;
					}
					else if(index == 8)
					{
						sensitivityToCausativeAgentCode = new CWE_DataType(field[index], encodingChars, false);
						continue;
					}
					else if(index == 9)
					{
						allergenGroupCodeMnemonicDescription = new CWE_DataType(field[index], encodingChars, false);
						continue;
					}
					else if(index == 10)
					{
						onsetDate = new DT_DataType(field[index], encodingChars, false);
						continue;
					}
					else if(index == 11)
					{
						onsetDateText = new ST_DataType(field[index], encodingChars, false);
						continue;
					}
					else if(index == 12)
					{
						reportedDateTime = new DTM_DataType(field[index], encodingChars, false);
						continue;
					}
					else if(index == 13)
					{
						reportedBy = new XPN_DataType(field[index], encodingChars, false);
						continue;
					}
					else if(index == 14)
					{
						relationshipToPatientCode = new CWE_DataType(field[index], encodingChars, false);
						continue;
					}
					else if(index == 15)
					{
						alertDeviceCode = new CWE_DataType(field[index], encodingChars, false);
						continue;
					}
					else if(index == 16)
					{
						allergyClinicalStatusCode = new CWE_DataType(field[index], encodingChars, false);
						continue;
					}
					else if(index == 17)
					{
						statusedByPerson = new XCN_DataType(field[index], encodingChars, false);
						continue;
					}
					else if(index == 18)
					{
						statusedByOrganization = new XON_DataType(field[index], encodingChars, false);
						continue;
					}
					else if(index == 19)
					{
						statusedAtDateTime = new DTM_DataType(field[index], encodingChars, false);
						continue;
					}
					else if(index == 20)
					{
						inactivatedByPerson = new XCN_DataType(field[index], encodingChars, false);
						continue;
					}
					else if(index == 21)
					{
						inactivatedDateTime = new DTM_DataType(field[index], encodingChars, false);
						continue;
					}
					else if(index == 22)
					{
						initiallyRecordedByPerson = new XCN_DataType(field[index], encodingChars, false);
						continue;
					}
					else if(index == 23)
					{
						initiallyRecordedDateTime = new DTM_DataType(field[index], encodingChars, false);
						continue;
					}
					else if(index == 24)
					{
						modifiedByPerson = new XCN_DataType(field[index], encodingChars, false);
						continue;
					}
					else if(index == 25)
					{
						modifiedDateTime = new DTM_DataType(field[index], encodingChars, false);
						continue;
					}
					else if(index == 26)
					{
						clinicianIdentifiedCode = new CWE_DataType(field[index], encodingChars, false);
						continue;
					}
					else if(index == 27)
					{
						initiallyRecordedByOrganization = new XON_DataType(field[index], encodingChars, false);
						continue;
					}
					else if(index == 28)
					{
						modifiedByOrganization = new XON_DataType(field[index], encodingChars, false);
						continue;
					}
					else if(index == 29)
					{
						inactivatedByOrganization = new XON_DataType(field[index], encodingChars, false);
						continue;
					}
				}
			}


			// Always assigns a new array, even if no repetitions were found. String.Split keeps
			// empty pieces, so a field 4 of "A~~B" gives three ST values, the middle one built
			// from an empty string.
			allergyReactionCode = allergyReactionCode_collection.ToArray();
		}

		#endregion

		#region ToString

		/// <summary>
		/// This function ouputs all member variables in structured string
		/// </summary>
		/// <returns>string</returns>
		/// <param name="fieldSeperator"></param>
		/// <param name="encodingChars"></param>
		override protected String SegmentToString(char fieldSeperator, char[] encodingChars)
		{
			// results holds the finished text. buf holds the current field plus any separators for
			// earlier null fields that have not been written yet.
			StringBuilder results = new StringBuilder();
			StringBuilder buf = new StringBuilder();

			char fs = fieldSeperator;

			// The segment name and first separator are always written, so even a segment with
			// every property null begins with "IAM" and the separator.
			results.Append("IAM" + fs);
			// No leading separator is needed here because the name already supplied one. A null
			// value contributes nothing.
			if(setIdIam != null)
			{
				buf.Append(setIdIam.ToString(encodingChars, false));
				results.Append(buf);
				buf = new StringBuilder();
			}
			else
			{
				results.Append(buf);
				buf = new StringBuilder();
			}
			// This is the usual pattern. When the value is present, its separator and value are
			// added to buf, and all of buf, including separators left over from earlier null
			// fields, is flushed to results. When the value is null, only its separator is left
			// waiting in buf.
			if(allergenTypeCode != null)
			{
				buf.Append(fs);
				buf.Append(allergenTypeCode.ToString(encodingChars, false));
				results.Append(buf);
				buf = new StringBuilder();
			}
			else
				buf.Append(fs);
			// Unlike the usual pattern, a null value here flushes buf at once, so this field's
			// separator and any waiting ones always reach results. For example, with only setIdIam
			// "1" set, the output grows to "IAM|1||" at this point.
			if(allergenCodeMnemonicDescription != null)
			{
				buf.Append(fs);
				buf.Append(allergenCodeMnemonicDescription.ToString(encodingChars, false));
				results.Append(buf);
				buf = new StringBuilder();
			}
			else
			{
				buf.Append(fs);
				results.Append(buf);
				buf = new StringBuilder();
			}
			if(allergySeverityCode != null)
			{
				buf.Append(fs);
				buf.Append(allergySeverityCode.ToString(encodingChars, false));
				results.Append(buf);
				buf = new StringBuilder();
			}
			else
				buf.Append(fs);
			// A null array and an empty array are handled alike; both leave only a waiting
			// separator. Count() is the LINQ extension applied to the array.
			if(allergyReactionCode != null && allergyReactionCode.Count() != 0)
			{
				// The field separator and any waiting ones are flushed first. buf is then cleared
				// so that its length can tell whether a repetition has already been written.
				buf.Append(fs);
				results.Append(buf);
				buf = new StringBuilder();
				foreach(ST_DataType allergyReactionCode_index in allergyReactionCode)
				{
					// The repetition character is added between values only once buf has content,
					// so reactions A and B become "A~B" with the default delimiters.
					if(buf.Length != 0)
					{
						// encodingChars[REPETITION_SEPERATOR] is the repetition character under the component,
						// repetition, escape, subcomponent order.
						buf.Append(encodingChars[REPETITION_SEPERATOR]);
					}
					buf.Append(allergyReactionCode_index.ToString(encodingChars, false));
				}
				results.Append(buf);
				buf = new StringBuilder();
			}
			else
				buf.Append(fs);
			// Like index 2, a null value flushes its separator and all waiting ones right away.
			// Continuing the setIdIam-only example, the output becomes "IAM|1|||||" here.
			if(allergyActionCode != null)
			{
				buf.Append(fs);
				buf.Append(allergyActionCode.ToString(encodingChars, false));
				results.Append(buf);
				buf = new StringBuilder();
			}
			else
			{
				buf.Append(fs);
				results.Append(buf);
				buf = new StringBuilder();
			}
			// From this field onward every branch follows the usual pattern, so the separators of
			// null fields are only written if a later field is present.
			if(allergyUniqueIdentifier != null)
			{
				buf.Append(fs);
				buf.Append(allergyUniqueIdentifier.ToString(encodingChars, false));
				results.Append(buf);
				buf = new StringBuilder();
			}
			else
				buf.Append(fs);
			if(actionReason != null)
			{
				buf.Append(fs);
				buf.Append(actionReason.ToString(encodingChars, false));
				results.Append(buf);
				buf = new StringBuilder();
			}
			else
				buf.Append(fs);
			if(sensitivityToCausativeAgentCode != null)
			{
				buf.Append(fs);
				buf.Append(sensitivityToCausativeAgentCode.ToString(encodingChars, false));
				results.Append(buf);
				buf = new StringBuilder();
			}
			else
				buf.Append(fs);
			if(allergenGroupCodeMnemonicDescription != null)
			{
				buf.Append(fs);
				buf.Append(allergenGroupCodeMnemonicDescription.ToString(encodingChars, false));
				results.Append(buf);
				buf = new StringBuilder();
			}
			else
				buf.Append(fs);
			// A present onsetDate after several null fields writes all the waiting separators
			// first, which keeps it at its correct position.
			if(onsetDate != null)
			{
				buf.Append(fs);
				buf.Append(onsetDate.ToString(encodingChars, false));
				results.Append(buf);
				buf = new StringBuilder();
			}
			else
				buf.Append(fs);
			if(onsetDateText != null)
			{
				buf.Append(fs);
				buf.Append(onsetDateText.ToString(encodingChars, false));
				results.Append(buf);
				buf = new StringBuilder();
			}
			else
				buf.Append(fs);
			if(reportedDateTime != null)
			{
				buf.Append(fs);
				buf.Append(reportedDateTime.ToString(encodingChars, false));
				results.Append(buf);
				buf = new StringBuilder();
			}
			else
				buf.Append(fs);
			if(reportedBy != null)
			{
				buf.Append(fs);
				buf.Append(reportedBy.ToString(encodingChars, false));
				results.Append(buf);
				buf = new StringBuilder();
			}
			else
				buf.Append(fs);
			if(relationshipToPatientCode != null)
			{
				buf.Append(fs);
				buf.Append(relationshipToPatientCode.ToString(encodingChars, false));
				results.Append(buf);
				buf = new StringBuilder();
			}
			else
				buf.Append(fs);
			if(alertDeviceCode != null)
			{
				buf.Append(fs);
				buf.Append(alertDeviceCode.ToString(encodingChars, false));
				results.Append(buf);
				buf = new StringBuilder();
			}
			else
				buf.Append(fs);
			if(allergyClinicalStatusCode != null)
			{
				buf.Append(fs);
				buf.Append(allergyClinicalStatusCode.ToString(encodingChars, false));
				results.Append(buf);
				buf = new StringBuilder();
			}
			else
				buf.Append(fs);
			if(statusedByPerson != null)
			{
				buf.Append(fs);
				buf.Append(statusedByPerson.ToString(encodingChars, false));
				results.Append(buf);
				buf = new StringBuilder();
			}
			else
				buf.Append(fs);
			if(statusedByOrganization != null)
			{
				buf.Append(fs);
				buf.Append(statusedByOrganization.ToString(encodingChars, false));
				results.Append(buf);
				buf = new StringBuilder();
			}
			else
				buf.Append(fs);
			if(statusedAtDateTime != null)
			{
				buf.Append(fs);
				buf.Append(statusedAtDateTime.ToString(encodingChars, false));
				results.Append(buf);
				buf = new StringBuilder();
			}
			else
				buf.Append(fs);
			if(inactivatedByPerson != null)
			{
				buf.Append(fs);
				buf.Append(inactivatedByPerson.ToString(encodingChars, false));
				results.Append(buf);
				buf = new StringBuilder();
			}
			else
				buf.Append(fs);
			if(inactivatedDateTime != null)
			{
				buf.Append(fs);
				buf.Append(inactivatedDateTime.ToString(encodingChars, false));
				results.Append(buf);
				buf = new StringBuilder();
			}
			else
				buf.Append(fs);
			if(initiallyRecordedByPerson != null)
			{
				buf.Append(fs);
				buf.Append(initiallyRecordedByPerson.ToString(encodingChars, false));
				results.Append(buf);
				buf = new StringBuilder();
			}
			else
				buf.Append(fs);
			if(initiallyRecordedDateTime != null)
			{
				buf.Append(fs);
				buf.Append(initiallyRecordedDateTime.ToString(encodingChars, false));
				results.Append(buf);
				buf = new StringBuilder();
			}
			else
				buf.Append(fs);
			if(modifiedByPerson != null)
			{
				buf.Append(fs);
				buf.Append(modifiedByPerson.ToString(encodingChars, false));
				results.Append(buf);
				buf = new StringBuilder();
			}
			else
				buf.Append(fs);
			if(modifiedDateTime != null)
			{
				buf.Append(fs);
				buf.Append(modifiedDateTime.ToString(encodingChars, false));
				results.Append(buf);
				buf = new StringBuilder();
			}
			else
				buf.Append(fs);
			if(clinicianIdentifiedCode != null)
			{
				buf.Append(fs);
				buf.Append(clinicianIdentifiedCode.ToString(encodingChars, false));
				results.Append(buf);
				buf = new StringBuilder();
			}
			else
				buf.Append(fs);
			if(initiallyRecordedByOrganization != null)
			{
				buf.Append(fs);
				buf.Append(initiallyRecordedByOrganization.ToString(encodingChars, false));
				results.Append(buf);
				buf = new StringBuilder();
			}
			else
				buf.Append(fs);
			if(modifiedByOrganization != null)
			{
				buf.Append(fs);
				buf.Append(modifiedByOrganization.ToString(encodingChars, false));
				results.Append(buf);
				buf = new StringBuilder();
			}
			else
				buf.Append(fs);
			// This is the last field. Anything still waiting in buf after this branch is never
			// appended to results.
			if(inactivatedByOrganization != null)
			{
				buf.Append(fs);
				buf.Append(inactivatedByOrganization.ToString(encodingChars, false));
				results.Append(buf);
				buf = new StringBuilder();
			}
			else
				buf.Append(fs);




			// Separators for null fields after the last present or flushed field are dropped, so
			// trailing empty fields add no separators. In the setIdIam-only example the result
			// stays "IAM|1|||||".
			return results.ToString();
		}
		#endregion

	}
}
