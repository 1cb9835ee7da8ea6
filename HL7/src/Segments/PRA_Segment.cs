/*
 * Holds one PRA segment as twelve typed field values and converts it between HL7 text and those
 * objects in both directions. The string constructors pass the text to the base SegmentParser.
 * Parser fills one property per non-empty field by its index and splits six repeating indexes into
 * arrays. SegmentToString writes the twelve properties back in that same order, leaving out
 * separators after the last field that has data. The index used in Parser and the write order in
 * SegmentToString must stay in step, since the properties are all the state the two directions
 * share.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using HL7.Enum;
using HL7.DataTypes;

namespace HL7.Segments
{
    /// <summary>
    /// Field order is positional: the backing fields follow indexes 0 through 11 as read in Parser
    /// and as written in SegmentToString.
    /// </summary>
    public class PRA_Segment : Segment
    {
        DataTypes.CWE_DataType _primaryKeyValuePra;
        /// <summary>
        /// An array because the field can repeat. Parser always replaces it with a fresh array,
        /// empty when the field was blank.
        /// </summary>
        DataTypes.CWE_DataType[] _practitionerGroup;
        DataTypes.CWE_DataType[] _practitionerCategory;
        /// <summary>
        /// Read as a single value, so its whole field text goes to one ID object even if it
        /// contains a repetition character.
        /// </summary>
        DataTypes.ID_DataType _providerBilling;
        DataTypes.SPD_DataType[] _specialty;
        DataTypes.PLN_DataType[] _practitionerIdNumbers;
        DataTypes.PIP_DataType[] _privileges;
        DataTypes.DT_DataType _dateEnteredPractice;
        DataTypes.CWE_DataType _institution;
        DataTypes.DT_DataType _dateLeftPractice;
        /// <summary>
        /// Repeats like practitionerGroup; it is index 10 in Parser and the second-to-last field
        /// written.
        /// </summary>
        DataTypes.CWE_DataType[] _governmentReimbursementBillingEligibility;
        DataTypes.SI_DataType _setIdPra;

        // Properties (DataTypes)
        public DataTypes.CWE_DataType primaryKeyValuePra
        {
            get { return this._primaryKeyValuePra; }
            set { this._primaryKeyValuePra = value; }
        } // end primaryKeyValuePra
        public DataTypes.CWE_DataType[] practitionerGroup
        {
            // Hands back the stored array without copying, so changes to its elements show up in
            // the next SegmentToString output.
            get { return this._practitionerGroup; }
            set { this._practitionerGroup = value; }
        } // end practitionerGroup
        public DataTypes.CWE_DataType[] practitionerCategory
        {
            get { return this._practitionerCategory; }
            set { this._practitionerCategory = value; }
        } // end practitionerCategory
        public DataTypes.ID_DataType providerBilling
        {
            get { return this._providerBilling; }
            set { this._providerBilling = value; }
        } // end providerBilling
        public DataTypes.SPD_DataType[] specialty
        {
            get { return this._specialty; }
            set { this._specialty = value; }
        } // end specialty
        public DataTypes.PLN_DataType[] practitionerIdNumbers
        {
            get { return this._practitionerIdNumbers; }
            set { this._practitionerIdNumbers = value; }
        } // end practitionerIdNumbers
        public DataTypes.PIP_DataType[] privileges
        {
            get { return this._privileges; }
            set { this._privileges = value; }
        } // end privileges
        public DataTypes.DT_DataType dateEnteredPractice
        {
            get { return this._dateEnteredPractice; }
            set { this._dateEnteredPractice = value; }
        } // end dateEnteredPractice
        public DataTypes.CWE_DataType institution
        {
            get { return this._institution; }
            set { this._institution = value; }
        } // end institution
        public DataTypes.DT_DataType dateLeftPractice
        {
            get { return this._dateLeftPractice; }
            set { this._dateLeftPractice = value; }
        } // end dateLeftPractice
        public DataTypes.CWE_DataType[] governmentReimbursementBillingEligibility
        {
            get { return this._governmentReimbursementBillingEligibility; }
            set { this._governmentReimbursementBillingEligibility = value; }
        } // end governmentReimbursementBillingEligibility
        public DataTypes.SI_DataType setIdPra
        {
            get { return this._setIdPra; }
            set { this._setIdPra = value; }
        } // end setIdPra


        //constructors
        public PRA_Segment()
        {

        }

        /// <summary>
        /// Defaults to '|' between fields and the encoding characters '^', '~', '\\', '&amp;' in
        /// that order. The repetition character is taken from this array by index, so reordering
        /// the array changes how repeats are split.
        /// </summary>
        public PRA_Segment(string str) { SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' }); }

        /// <summary>
        /// For messages whose header declares other separators; the same characters must be used to
        /// split this segment.
        /// </summary>
        public PRA_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        } // end constructor

        /// <summary>
        /// This is the string Parser method
        /// that is called if a string is passed
        /// in the constructor
        /// </summary>
        /// <param name="str">the string to parse</param>
        /// <param name="fieldSeperator">the character to seperate fields</param>
        /// <param name="encodingChars">the array of other encoding characters</param>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // One list per repeating field (indexes 1, 2, 4, 5, 6 and 10). Pieces are gathered
            // here during the scan and copied into the properties after the loop.
            List<DataTypes.CWE_DataType> practitionerGroupList = new List<DataTypes.CWE_DataType>();
            List<DataTypes.CWE_DataType> practitionerCategoryList = new List<DataTypes.CWE_DataType>();
            List<DataTypes.SPD_DataType> specialtyList = new List<DataTypes.SPD_DataType>();
            List<DataTypes.PLN_DataType> practitionerIdNumbersList = new List<DataTypes.PLN_DataType>();
            List<DataTypes.PIP_DataType> privilegesList = new List<DataTypes.PIP_DataType>();
            List<DataTypes.CWE_DataType> governmentReimbursementBillingEligibilityList = new List<DataTypes.CWE_DataType>();
            // Index 0 becomes primaryKeyValuePra and index 11 becomes setIdPra; anything beyond
            // index 11 matches no branch and is ignored.
            string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);

            for (int i = 0; i < fields.Length; i++)
            {
                // A blank field leaves a single property untouched and adds nothing to a list, so
                // a blank repeating field becomes an empty array.
                if (fields[i] != "")
                {
                    // For repeating indexes each piece split off by the repetition character
                    // becomes a separate object. With '~' as that character, "A~B~C" gives three
                    // objects and "A~" gives two, the second built from an empty string.
                    if (i == 0)
                        this.primaryKeyValuePra = new DataTypes.CWE_DataType(fields[i], encodingChars, false);
                    else if (i == 1)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            practitionerGroupList.Add(new DataTypes.CWE_DataType(rep, encodingChars, false));
                    else if (i == 2)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            practitionerCategoryList.Add(new DataTypes.CWE_DataType(rep, encodingChars, false));
                    else if (i == 3)
                        this.providerBilling = new DataTypes.ID_DataType(fields[i], encodingChars, false);
                    else if (i == 4)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            specialtyList.Add(new DataTypes.SPD_DataType(rep, encodingChars, false));
                    else if (i == 5)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            practitionerIdNumbersList.Add(new DataTypes.PLN_DataType(rep, encodingChars, false));
                    else if (i == 6)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            privilegesList.Add(new DataTypes.PIP_DataType(rep, encodingChars, false));
                    else if (i == 7)
                        this.dateEnteredPractice = new DataTypes.DT_DataType(fields[i], encodingChars, false);
                    else if (i == 8)
                        this.institution = new DataTypes.CWE_DataType(fields[i], encodingChars, false);
                    else if (i == 9)
                        this.dateLeftPractice = new DataTypes.DT_DataType(fields[i], encodingChars, false);
                    else if (i == 10)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            governmentReimbursementBillingEligibilityList.Add(new DataTypes.CWE_DataType(rep, encodingChars, false));
                    else if (i == 11)
                        this.setIdPra = new DataTypes.SI_DataType(fields[i], encodingChars, false);
                }
            }
            // Assigned unconditionally, so after parsing none of the six repeating properties is
            // null.
            this.practitionerGroup = practitionerGroupList.ToArray();
            this.practitionerCategory = practitionerCategoryList.ToArray();
            this.specialty = specialtyList.ToArray();
            this.practitionerIdNumbers = practitionerIdNumbersList.ToArray();
            this.privileges = privilegesList.ToArray();
            this.governmentReimbursementBillingEligibility = governmentReimbursementBillingEligibilityList.ToArray();
        } // end Parser

        /// <summary>
        /// this method will turn the current segment into an 
        /// hl7 segment string
        /// </summary>
        /// <param name="fieldSeperator">the character to seperate fields</param>
        /// <param name="encodingChars">the array of other encoding characters</param>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // repeats doubles as a holding area for separators owed by empty fields; they reach
            // hl7Msg only when a later field with a value is written.
            StringBuilder hl7Msg = new StringBuilder();
            //to join repeating fields
            StringBuilder repeats = new StringBuilder();
            char f = fieldSeperator;
            // Writing the name and first separator here lets the first field be appended with no
            // separator in front.
            hl7Msg.Append("PRA" + f);
            // When the first field is null nothing is written or queued, since the separator after
            // the name already stands for it.
            if (this.primaryKeyValuePra != null)
            {
                repeats.Append(this.primaryKeyValuePra.ToString(encodingChars, false));
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
            }
            // A null array and an empty array both count as absent and just queue one separator.
            if (this.practitionerGroup != null && this.practitionerGroup.Count() != 0)
            {
                // Flushing here, before the loop, empties repeats, so the Length check below puts
                // the repetition character only between elements.
                repeats.Append(f);
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
                foreach (DataTypes.CWE_DataType cWE_DataType in this.practitionerGroup)
                {
                    if (repeats.Length != 0) repeats.Append(encodingChars[REPETITION_SEPERATOR]);
                    repeats.Append(cWE_DataType.ToString(encodingChars, false));
                }
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
            }
            else
            {
                // Only queued: separators for absent fields are written later if some following
                // field has a value, and otherwise are never written.
                repeats.Append(f);
            }
            if (this.practitionerCategory != null && this.practitionerCategory.Count() != 0)
            {
                repeats.Append(f);
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
                foreach (DataTypes.CWE_DataType cWE_DataType in this.practitionerCategory)
                {
                    if (repeats.Length != 0) repeats.Append(encodingChars[REPETITION_SEPERATOR]);
                    repeats.Append(cWE_DataType.ToString(encodingChars, false));
                }
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
            }
            else
            {
                repeats.Append(f);
            }
            // A present single field brings its own separator, written after whatever separators
            // earlier absent fields queued.
            if (this.providerBilling != null)
            {
                repeats.Append(f);
                repeats.Append(this.providerBilling.ToString(encodingChars, false));
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
            }
            else
            {
                repeats.Append(f);
            }
            if (this.specialty != null && this.specialty.Count() != 0)
            {
                repeats.Append(f);
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
                foreach (DataTypes.SPD_DataType sPD_DataType in this.specialty)
                {
                    if (repeats.Length != 0) repeats.Append(encodingChars[REPETITION_SEPERATOR]);
                    repeats.Append(sPD_DataType.ToString(encodingChars, false));
                }
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
            }
            else
            {
                repeats.Append(f);
            }
            if (this.practitionerIdNumbers != null && this.practitionerIdNumbers.Count() != 0)
            {
                repeats.Append(f);
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
                foreach (DataTypes.PLN_DataType pLN_DataType in this.practitionerIdNumbers)
                {
                    if (repeats.Length != 0) repeats.Append(encodingChars[REPETITION_SEPERATOR]);
                    repeats.Append(pLN_DataType.ToString(encodingChars, false));
                }
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
            }
            else
            {
                repeats.Append(f);
            }
            if (this.privileges != null && this.privileges.Count() != 0)
            {
                repeats.Append(f);
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
                foreach (DataTypes.PIP_DataType pIP_DataType in this.privileges)
                {
                    if (repeats.Length != 0) repeats.Append(encodingChars[REPETITION_SEPERATOR]);
                    repeats.Append(pIP_DataType.ToString(encodingChars, false));
                }
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
            }
            else
            {
                repeats.Append(f);
            }
            // Dates are written through the data type's own ToString with the same encoding
            // characters; nothing is formatted here.
            if (this.dateEnteredPractice != null)
            {
                repeats.Append(f);
                repeats.Append(this.dateEnteredPractice.ToString(encodingChars, false));
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
            }
            else
            {
                repeats.Append(f);
            }
            if (this.institution != null)
            {
                repeats.Append(f);
                repeats.Append(this.institution.ToString(encodingChars, false));
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
            }
            else
            {
                repeats.Append(f);
            }
            if (this.dateLeftPractice != null)
            {
                repeats.Append(f);
                repeats.Append(this.dateLeftPractice.ToString(encodingChars, false));
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
            }
            else
            {
                repeats.Append(f);
            }
            // The last repeating field; it follows the same flush-then-join steps as
            // practitionerGroup.
            if (this.governmentReimbursementBillingEligibility != null && this.governmentReimbursementBillingEligibility.Count() != 0)
            {
                repeats.Append(f);
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
                foreach (DataTypes.CWE_DataType cWE_DataType in this.governmentReimbursementBillingEligibility)
                {
                    if (repeats.Length != 0) repeats.Append(encodingChars[REPETITION_SEPERATOR]);
                    repeats.Append(cWE_DataType.ToString(encodingChars, false));
                }
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
            }
            else
            {
                repeats.Append(f);
            }
            // The final field. If it is null, its separator and any others still queued are left
            // in repeats and never written.
            if (this.setIdPra != null)
            {
                repeats.Append(f);
                repeats.Append(this.setIdPra.ToString(encodingChars, false));
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
            }
            else
            {
                repeats.Append(f);
            }
            // Trailing separators are cut off here. Example with only setIdPra set to 1: "PRA|" is
            // written, indexes 1 through 10 queue ten separators, and setIdPra adds its own,
            // giving "PRA" followed by twelve separators and then 1. With only primaryKeyValuePra
            // set to K, the result is "PRA|K" and the eleven queued separators are dropped.
            return hl7Msg.ToString();
        } //end SegmentToString
    } // end PRA_Segment

}
