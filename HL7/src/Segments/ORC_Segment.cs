/*
 * Holds one ORC segment as typed values and converts it in both directions between text and those
 * values. Parser splits the segment text into fields and matches each field to a property by its
 * position. It builds a datatype object for each non-empty field, and splits repeating fields on
 * the repetition character into arrays. SegmentToString walks the same properties in the same
 * order, writing each set value after its field separator. It holds back the separators of unset
 * fields, so gaps keep their positions but trailing empty fields are left off. The delimiters are
 * passed into each call and are not stored on the object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Segments
{
    /// <summary>
    /// Each of the 33 properties stands for one field. Position alone links a property to its place
    /// in the text: index i in Parser and the i-th block after orderControl in SegmentToString. Any
    /// field that is added or reordered must change in both methods in the same way.
    /// </summary>
    public class ORC_Segment : Segment
    {
        /// <summary>
        /// Leaves every field null. SegmentToString on such an object returns only "ORC" followed
        /// by one field separator, because the held-back separators for the empty fields are never
        /// written.
        /// </summary>
        public ORC_Segment() { }
        /// <summary>
        /// Uses '|' as the field separator and the four encoding characters in this array order.
        /// The order matters because Parser and SegmentToString pick the repetition character by
        /// indexing this array at REPETITION_SEPERATOR.
        /// </summary>
        public ORC_Segment(string str) { SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' }); }
        /// <summary>
        /// The array must have an element at REPETITION_SEPERATOR. If it does not, parsing a
        /// non-empty repeating field throws an index exception. This class keeps no copy of the
        /// separators, so SegmentToString has to be given them again.
        /// </summary>
        public ORC_Segment(string str, char fieldSeperator, char[] encodingChars) { SegmentParser(str, fieldSeperator, encodingChars); }
        
        // Internal private Variables
        private DataTypes.ID_DataType _orderControl;
        /// <summary>
        /// Scalar fields stay null until Parser sees a non-empty value for them, or until a caller
        /// sets them. In SegmentToString, null means the field is written as empty.
        /// </summary>
        private DataTypes.EI_DataType _placerOrderNumber;
        private DataTypes.EI_DataType _fillerOrderNumber;
        private DataTypes.EI_DataType _placerGroupNumber;
        private DataTypes.ID_DataType _orderStatus;
        private DataTypes.ID_DataType _responseFlag;
        /// <summary>
        /// Repetitions of this field are kept as raw strings and are not parsed into a datatype.
        /// Whatever a repetition contains between repetition characters, including component
        /// separators, is stored and written back verbatim.
        /// </summary>
        private string[] _quantityTiming;
        private DataTypes.EIP_DataType _parent;
        private DataTypes.DTM_DataType _dateTimeOfTransaction;
        /// <summary>
        /// Array fields hold repeating fields in the order the repetitions appeared in the text.
        /// Parser replaces them as a whole and never appends to an existing array.
        /// </summary>
        private DataTypes.XCN_DataType[] _enteredBy;
        private DataTypes.XCN_DataType[] _verifiedBy;
        private DataTypes.XCN_DataType[] _orderingProvider;
        private DataTypes.PL_DataType _entererSLocation;
        private DataTypes.XTN_DataType[] _callBackPhoneNumber;
        private DataTypes.DTM_DataType _orderEffectiveDateTime;
        private DataTypes.CWE_DataType _orderControlCodeReason;
        private DataTypes.CWE_DataType _enteringOrganization;
        private DataTypes.CWE_DataType _enteringDevice;
        private DataTypes.XCN_DataType[] _actionBy;
        private DataTypes.CWE_DataType _advancedBeneficiaryNoticeCode;
        private DataTypes.XON_DataType[] _orderingFacilityName;
        private DataTypes.XAD_DataType[] _orderingFacilityAddress;
        private DataTypes.XTN_DataType[] _orderingFacilityPhoneNumber;
        private DataTypes.XAD_DataType[] _orderingProviderAddress;
        private DataTypes.CWE_DataType _orderStatusModifier;
        private DataTypes.CWE_DataType _advancedBeneficiaryNoticeOverrideReason;
        private DataTypes.DTM_DataType _fillerSExpectedAvailabilityDateTime;
        private DataTypes.CWE_DataType _confidentialityCode;
        private DataTypes.CWE_DataType _orderType;
        private DataTypes.CNE_DataType _entererAuthorizationMode;
        private DataTypes.CWE_DataType _parentUniversalServiceIdentifier;
        private DataTypes.DT_DataType _advancedBeneficiaryNoticeDate;
        private DataTypes.CX_DataType[] _alternatePlacerOrderNumber;
        
        // Public Approachers
        public DataTypes.ID_DataType orderControl { get { return _orderControl; } set { _orderControl = value; } }
        /// <summary>
        /// The accessors neither validate nor copy. The arrays they return are the same instances
        /// the segment holds, so changing an element from outside changes what SegmentToString
        /// writes.
        /// </summary>
        public DataTypes.EI_DataType placerOrderNumber { get { return _placerOrderNumber; } set { _placerOrderNumber = value; } }
        public DataTypes.EI_DataType fillerOrderNumber { get { return _fillerOrderNumber; } set { _fillerOrderNumber = value; } }
        public DataTypes.EI_DataType placerGroupNumber { get { return _placerGroupNumber; } set { _placerGroupNumber = value; } }
        public DataTypes.ID_DataType orderStatus { get { return _orderStatus; } set { _orderStatus = value; } }
        public DataTypes.ID_DataType responseFlag { get { return _responseFlag; } set { _responseFlag = value; } }
        /// <summary>
        /// x   This field defines quantity, timing, and related information for the order. The TQ1 segment is used to define quantity and timing specific to a service. Used for outpatient and clinic oriented settings where orders may be entered for more than one time or to repeat on a specific day of the week. 
        /// </summary>
        public string[] quantityTiming { get { return _quantityTiming; } set { _quantityTiming = value; } }
        public DataTypes.EIP_DataType parent { get { return _parent; } set { _parent = value; } }
        public DataTypes.DTM_DataType dateTimeOfTransaction { get { return _dateTimeOfTransaction; } set { _dateTimeOfTransaction = value; } }
        /// <summary>
        /// Null and a zero-length array are treated the same when writing: both give an empty
        /// field. Any element that is present must be non-null, because SegmentToString calls
        /// ToString on each one.
        /// </summary>
        public DataTypes.XCN_DataType[] enteredBy { get { return _enteredBy; } set { _enteredBy = value; } }
        public DataTypes.XCN_DataType[] verifiedBy { get { return _verifiedBy; } set { _verifiedBy = value; } }
        public DataTypes.XCN_DataType[] orderingProvider { get { return _orderingProvider; } set { _orderingProvider = value; } }
        public DataTypes.PL_DataType entererSLocation { get { return _entererSLocation; } set { _entererSLocation = value; } }
        public DataTypes.XTN_DataType[] callBackPhoneNumber { get { return _callBackPhoneNumber; } set { _callBackPhoneNumber = value; } }
        public DataTypes.DTM_DataType orderEffectiveDateTime { get { return _orderEffectiveDateTime; } set { _orderEffectiveDateTime = value; } }
        public DataTypes.CWE_DataType orderControlCodeReason { get { return _orderControlCodeReason; } set { _orderControlCodeReason = value; } }
        public DataTypes.CWE_DataType enteringOrganization { get { return _enteringOrganization; } set { _enteringOrganization = value; } }
        public DataTypes.CWE_DataType enteringDevice { get { return _enteringDevice; } set { _enteringDevice = value; } }
        public DataTypes.XCN_DataType[] actionBy { get { return _actionBy; } set { _actionBy = value; } }
        public DataTypes.CWE_DataType advancedBeneficiaryNoticeCode { get { return _advancedBeneficiaryNoticeCode; } set { _advancedBeneficiaryNoticeCode = value; } }
        public DataTypes.XON_DataType[] orderingFacilityName { get { return _orderingFacilityName; } set { _orderingFacilityName = value; } }
        public DataTypes.XAD_DataType[] orderingFacilityAddress { get { return _orderingFacilityAddress; } set { _orderingFacilityAddress = value; } }
        public DataTypes.XTN_DataType[] orderingFacilityPhoneNumber { get { return _orderingFacilityPhoneNumber; } set { _orderingFacilityPhoneNumber = value; } }
        public DataTypes.XAD_DataType[] orderingProviderAddress { get { return _orderingProviderAddress; } set { _orderingProviderAddress = value; } }
        public DataTypes.CWE_DataType orderStatusModifier { get { return _orderStatusModifier; } set { _orderStatusModifier = value; } }
        public DataTypes.CWE_DataType advancedBeneficiaryNoticeOverrideReason { get { return _advancedBeneficiaryNoticeOverrideReason; } set { _advancedBeneficiaryNoticeOverrideReason = value; } }
        public DataTypes.DTM_DataType fillerSExpectedAvailabilityDateTime { get { return _fillerSExpectedAvailabilityDateTime; } set { _fillerSExpectedAvailabilityDateTime = value; } }
        public DataTypes.CWE_DataType confidentialityCode { get { return _confidentialityCode; } set { _confidentialityCode = value; } }
        public DataTypes.CWE_DataType orderType { get { return _orderType; } set { _orderType = value; } }
        public DataTypes.CNE_DataType entererAuthorizationMode { get { return _entererAuthorizationMode; } set { _entererAuthorizationMode = value; } }
        public DataTypes.CWE_DataType parentUniversalServiceIdentifier { get { return _parentUniversalServiceIdentifier; } set { _parentUniversalServiceIdentifier = value; } }
        public DataTypes.DT_DataType advancedBeneficiaryNoticeDate { get { return _advancedBeneficiaryNoticeDate; } set { _advancedBeneficiaryNoticeDate = value; } }
        /// <summary>
        /// This is the last field Parser reads (index 32) and the last one SegmentToString writes.
        /// Any extra fields in the input beyond it are dropped.
        /// </summary>
        public DataTypes.CX_DataType[] alternatePlacerOrderNumber { get { return _alternatePlacerOrderNumber; } set { _alternatePlacerOrderNumber = value; } }

        // Override Methods
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Each repeating field collects its repetitions in a list while the loop runs. The
            // lists are turned into arrays only after every field has been seen.
            List<string> _quantityTiming_Reps = new List<string>();
            List<DataTypes.XCN_DataType> _enteredBy_Reps = new List<DataTypes.XCN_DataType>();
            List<DataTypes.XCN_DataType> _verifiedBy_Reps = new List<DataTypes.XCN_DataType>();
            List<DataTypes.XCN_DataType> _orderingProvider_Reps = new List<DataTypes.XCN_DataType>();
            List<DataTypes.XTN_DataType> _callBackPhoneNumber_Reps = new List<DataTypes.XTN_DataType>();
            List<DataTypes.XCN_DataType> _actionBy_Reps = new List<DataTypes.XCN_DataType>();
            List<DataTypes.XON_DataType> _orderingFacilityName_Reps = new List<DataTypes.XON_DataType>();
            List<DataTypes.XAD_DataType> _orderingFacilityAddress_Reps = new List<DataTypes.XAD_DataType>();
            List<DataTypes.XTN_DataType> _orderingFacilityPhoneNumber_Reps = new List<DataTypes.XTN_DataType>();
            List<DataTypes.XAD_DataType> _orderingProviderAddress_Reps = new List<DataTypes.XAD_DataType>();
            List<DataTypes.CX_DataType> _alternatePlacerOrderNumber_Reps = new List<DataTypes.CX_DataType>();
            
            // Index 0 of the result matches the first field that SegmentToString writes after the
            // "ORC" header and its separator. That is why orderControl sits at index 0 rather than
            // 1.
            string[] temp = RemoveSegHeadAndSplit(str, fieldSeperator);
            // A shorter array leaves the later fields untouched. Indices above 32 match no branch
            // in the chain and are skipped without error.
            for (int i = 0; i < temp.Length; i++)
            {
                // The whole else-if chain below belongs to this check, so an empty field assigns
                // nothing. A scalar property then keeps its previous value: null on a fresh
                // object, or the old value if the object was filled before. For a repeating field,
                // the text is split on encodingChars[REPETITION_SEPERATOR], and each piece, empty
                // ones included, becomes one element. For example, two values joined by one
                // repetition character give two elements.
                if (temp[i] != "")
                    if (i == 0) orderControl = new DataTypes.ID_DataType(temp[i], encodingChars);
else if (i == 1) placerOrderNumber = new DataTypes.EI_DataType(temp[i], encodingChars);
else if (i == 2) fillerOrderNumber = new DataTypes.EI_DataType(temp[i], encodingChars);
else if (i == 3) placerGroupNumber = new DataTypes.EI_DataType(temp[i], encodingChars);
else if (i == 4) orderStatus = new DataTypes.ID_DataType(temp[i], encodingChars);
else if (i == 5) responseFlag = new DataTypes.ID_DataType(temp[i], encodingChars);
else if (i == 6) foreach (string rep in temp[i].Split(encodingChars[REPETITION_SEPERATOR])) _quantityTiming_Reps.Add(rep);
else if (i == 7) parent = new DataTypes.EIP_DataType(temp[i], encodingChars);
else if (i == 8) dateTimeOfTransaction = new DataTypes.DTM_DataType(temp[i], encodingChars);
else if (i == 9) foreach (string rep in temp[i].Split(encodingChars[REPETITION_SEPERATOR])) _enteredBy_Reps.Add(new DataTypes.XCN_DataType(rep, encodingChars));
else if (i == 10) foreach (string rep in temp[i].Split(encodingChars[REPETITION_SEPERATOR])) _verifiedBy_Reps.Add(new DataTypes.XCN_DataType(rep, encodingChars));
else if (i == 11) foreach (string rep in temp[i].Split(encodingChars[REPETITION_SEPERATOR])) _orderingProvider_Reps.Add(new DataTypes.XCN_DataType(rep, encodingChars));
else if (i == 12) entererSLocation = new DataTypes.PL_DataType(temp[i], encodingChars);
else if (i == 13) foreach (string rep in temp[i].Split(encodingChars[REPETITION_SEPERATOR])) _callBackPhoneNumber_Reps.Add(new DataTypes.XTN_DataType(rep, encodingChars));
else if (i == 14) orderEffectiveDateTime = new DataTypes.DTM_DataType(temp[i], encodingChars);
else if (i == 15) orderControlCodeReason = new DataTypes.CWE_DataType(temp[i], encodingChars);
else if (i == 16) enteringOrganization = new DataTypes.CWE_DataType(temp[i], encodingChars);
else if (i == 17) enteringDevice = new DataTypes.CWE_DataType(temp[i], encodingChars);
else if (i == 18) foreach (string rep in temp[i].Split(encodingChars[REPETITION_SEPERATOR])) _actionBy_Reps.Add(new DataTypes.XCN_DataType(rep, encodingChars));
else if (i == 19) advancedBeneficiaryNoticeCode = new DataTypes.CWE_DataType(temp[i], encodingChars);
else if (i == 20) foreach (string rep in temp[i].Split(encodingChars[REPETITION_SEPERATOR])) _orderingFacilityName_Reps.Add(new DataTypes.XON_DataType(rep, encodingChars));
else if (i == 21) foreach (string rep in temp[i].Split(encodingChars[REPETITION_SEPERATOR])) _orderingFacilityAddress_Reps.Add(new DataTypes.XAD_DataType(rep, encodingChars));
else if (i == 22) foreach (string rep in temp[i].Split(encodingChars[REPETITION_SEPERATOR])) _orderingFacilityPhoneNumber_Reps.Add(new DataTypes.XTN_DataType(rep, encodingChars));
else if (i == 23) foreach (string rep in temp[i].Split(encodingChars[REPETITION_SEPERATOR])) _orderingProviderAddress_Reps.Add(new DataTypes.XAD_DataType(rep, encodingChars));
else if (i == 24) orderStatusModifier = new DataTypes.CWE_DataType(temp[i], encodingChars);
else if (i == 25) advancedBeneficiaryNoticeOverrideReason = new DataTypes.CWE_DataType(temp[i], encodingChars);
else if (i == 26) fillerSExpectedAvailabilityDateTime = new DataTypes.DTM_DataType(temp[i], encodingChars);
else if (i == 27) confidentialityCode = new DataTypes.CWE_DataType(temp[i], encodingChars);
else if (i == 28) orderType = new DataTypes.CWE_DataType(temp[i], encodingChars);
else if (i == 29) entererAuthorizationMode = new DataTypes.CNE_DataType(temp[i], encodingChars);
else if (i == 30) parentUniversalServiceIdentifier = new DataTypes.CWE_DataType(temp[i], encodingChars);
else if (i == 31) advancedBeneficiaryNoticeDate = new DataTypes.DT_DataType(temp[i], encodingChars);
else if (i == 32) foreach (string rep in temp[i].Split(encodingChars[REPETITION_SEPERATOR])) _alternatePlacerOrderNumber_Reps.Add(new DataTypes.CX_DataType(rep, encodingChars));
            }
            
            // The arrays are assigned even when their field was empty or missing, so a repeating
            // field ends up as an empty array rather than null, replacing any earlier array. This
            // differs from the scalar fields, which keep their old value when the input is empty.
            quantityTiming = _quantityTiming_Reps.ToArray();
            enteredBy = _enteredBy_Reps.ToArray();
            verifiedBy = _verifiedBy_Reps.ToArray();
            orderingProvider = _orderingProvider_Reps.ToArray();
            callBackPhoneNumber = _callBackPhoneNumber_Reps.ToArray();
            actionBy = _actionBy_Reps.ToArray();
            orderingFacilityName = _orderingFacilityName_Reps.ToArray();
            orderingFacilityAddress = _orderingFacilityAddress_Reps.ToArray();
            orderingFacilityPhoneNumber = _orderingFacilityPhoneNumber_Reps.ToArray();
            orderingProviderAddress = _orderingProviderAddress_Reps.ToArray();
            // From here on, all eleven repeating properties are non-null after a parse, and
            // SegmentToString treats their empty arrays as empty fields.
            alternatePlacerOrderNumber = _alternatePlacerOrderNumber_Reps.ToArray();
            
        }
        /// <summary>
        /// Builds the segment text using two buffers. retVal holds text that is committed. temp
        /// collects separators for fields that are still pending and is flushed into retVal only
        /// when a later field has a value. Separators for unset fields therefore appear only when a
        /// set field follows them. The encoding characters are passed to each datatype's ToString
        /// and are also used for the repetition character.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // Everything in retVal is final. Each field block either appends to retVal or leaves a
            // separator waiting in temp.
            StringBuilder retVal = new StringBuilder();
            // temp is replaced with a new builder after every flush. This keeps already-written
            // text from being appended a second time by a later field.
            StringBuilder temp = new StringBuilder();
            char fs = fieldSeperator;
            
            // The header already ends with a separator, so the first field needs none of its own.
            retVal.Append("ORC" + fs);
                
            // A null orderControl writes nothing and leaves nothing in temp. If placerOrderNumber
            // is set, the result is the header followed by one more separator and its value, which
            // keeps the first field empty in its place.
            if (orderControl != null)
            {
            	temp.Append(orderControl.ToString(encodingChars));
            	retVal.Append(temp);
            	temp = new StringBuilder();
            }

            // A set field writes the separators still waiting in temp, then its own separator and
            // its text, all in one append to retVal.
            if (placerOrderNumber != null)
            {
            	temp.Append(fs);
            	temp.Append(placerOrderNumber.ToString(encodingChars));
            	retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	// An unset field only adds its separator to temp. For example, with orderControl
            	// "X", placerOrderNumber null and fillerOrderNumber "Y", the output is "ORC|X" and
            	// then "||Y". If nothing after "X" is set, it stays "ORC|X".
            	temp.Append(fs);
            }

            if (fillerOrderNumber != null)
            {
            	temp.Append(fs);
            	temp.Append(fillerOrderNumber.ToString(encodingChars));
            	retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	temp.Append(fs);
            }

            if (placerGroupNumber != null)
            {
            	temp.Append(fs);
            	temp.Append(placerGroupNumber.ToString(encodingChars));
            	retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	temp.Append(fs);
            }

            if (orderStatus != null)
            {
            	temp.Append(fs);
            	temp.Append(orderStatus.ToString(encodingChars));
            	retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	temp.Append(fs);
            }

            if (responseFlag != null)
            {
            	temp.Append(fs);
            	temp.Append(responseFlag.ToString(encodingChars));
            	retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	temp.Append(fs);
            }

            // A repeating field counts as set only if its array has at least one element. Count()
            // here is the LINQ extension on the array.
            if(quantityTiming != null && quantityTiming.Count() != 0)
            {
            	// The waiting separators and this field's own separator are flushed first. temp is
            	// then empty again and can be used to build the list of repetitions.
            	temp.Append(fs);
            	retVal.Append(temp);
            	temp = new StringBuilder();
            	
            	foreach (string item in quantityTiming)
	            {
            		// The repetition character is added only when temp already holds text. For two
            		// non-empty items A and B, the result is A, the repetition character, and then
            		// B.
            		if(temp.Length != 0)
					    temp.Append(encodingChars[REPETITION_SEPERATOR]);
					temp.Append(item);
	            }
				// The joined repetitions are committed, and temp is reset to empty so the next
				// field starts with no waiting separators.
				retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	// A null or empty array is handled like an unset scalar: only a waiting separator,
            	// so it takes its place without adding any text.
            	temp.Append(fs);
            }

            // Scalar fields from here to the end follow the same flush-or-defer pattern as
            // placerOrderNumber. Only the property name and its datatype differ.
            if (parent != null)
            {
            	temp.Append(fs);
            	temp.Append(parent.ToString(encodingChars));
            	retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	temp.Append(fs);
            }

            if (dateTimeOfTransaction != null)
            {
            	temp.Append(fs);
            	temp.Append(dateTimeOfTransaction.ToString(encodingChars));
            	retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	temp.Append(fs);
            }

            // This block and the other repeating blocks below repeat the quantityTiming pattern.
            // The one difference is that they call ToString(encodingChars) on each element instead
            // of appending a raw string.
            if(enteredBy != null && enteredBy.Count() != 0)
            {
            	temp.Append(fs);
            	retVal.Append(temp);
            	temp = new StringBuilder();
            	
            	foreach (DataTypes.XCN_DataType item in enteredBy)
	            {
            		if(temp.Length != 0)
					    temp.Append(encodingChars[REPETITION_SEPERATOR]);
					temp.Append(item.ToString(encodingChars));
	            }
				retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	temp.Append(fs);
            }

            if(verifiedBy != null && verifiedBy.Count() != 0)
            {
            	temp.Append(fs);
            	retVal.Append(temp);
            	temp = new StringBuilder();
            	
            	foreach (DataTypes.XCN_DataType item in verifiedBy)
	            {
            		if(temp.Length != 0)
					    temp.Append(encodingChars[REPETITION_SEPERATOR]);
					temp.Append(item.ToString(encodingChars));
	            }
				retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	temp.Append(fs);
            }

            if(orderingProvider != null && orderingProvider.Count() != 0)
            {
            	temp.Append(fs);
            	retVal.Append(temp);
            	temp = new StringBuilder();
            	
            	foreach (DataTypes.XCN_DataType item in orderingProvider)
	            {
            		if(temp.Length != 0)
					    temp.Append(encodingChars[REPETITION_SEPERATOR]);
					temp.Append(item.ToString(encodingChars));
	            }
				retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	temp.Append(fs);
            }

            // entererSLocation is a single value, so it goes through the scalar pattern even
            // though it sits between two repeating fields.
            if (entererSLocation != null)
            {
            	temp.Append(fs);
            	temp.Append(entererSLocation.ToString(encodingChars));
            	retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	temp.Append(fs);
            }

            // Phone numbers can repeat. Each element's text is joined with the repetition
            // character taken from the encodingChars passed to this call, not from the ones used
            // when parsing.
            if(callBackPhoneNumber != null && callBackPhoneNumber.Count() != 0)
            {
            	temp.Append(fs);
            	retVal.Append(temp);
            	temp = new StringBuilder();
            	
            	foreach (DataTypes.XTN_DataType item in callBackPhoneNumber)
	            {
            		if(temp.Length != 0)
					    temp.Append(encodingChars[REPETITION_SEPERATOR]);
					temp.Append(item.ToString(encodingChars));
	            }
				retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	temp.Append(fs);
            }

            if (orderEffectiveDateTime != null)
            {
            	temp.Append(fs);
            	temp.Append(orderEffectiveDateTime.ToString(encodingChars));
            	retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	temp.Append(fs);
            }

            if (orderControlCodeReason != null)
            {
            	temp.Append(fs);
            	temp.Append(orderControlCodeReason.ToString(encodingChars));
            	retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	temp.Append(fs);
            }

            if (enteringOrganization != null)
            {
            	temp.Append(fs);
            	temp.Append(enteringOrganization.ToString(encodingChars));
            	retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	temp.Append(fs);
            }

            if (enteringDevice != null)
            {
            	temp.Append(fs);
            	temp.Append(enteringDevice.ToString(encodingChars));
            	retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	temp.Append(fs);
            }

            // The separators of every unset field since the last written field are waiting in
            // temp. They are flushed here together if actionBy has elements.
            if(actionBy != null && actionBy.Count() != 0)
            {
            	temp.Append(fs);
            	retVal.Append(temp);
            	temp = new StringBuilder();
            	
            	foreach (DataTypes.XCN_DataType item in actionBy)
	            {
            		if(temp.Length != 0)
					    temp.Append(encodingChars[REPETITION_SEPERATOR]);
					temp.Append(item.ToString(encodingChars));
	            }
				retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	temp.Append(fs);
            }

            if (advancedBeneficiaryNoticeCode != null)
            {
            	temp.Append(fs);
            	temp.Append(advancedBeneficiaryNoticeCode.ToString(encodingChars));
            	retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	temp.Append(fs);
            }

            // XON elements serialize the same way as the XCN ones above. Only the element type in
            // the loop changes.
            if(orderingFacilityName != null && orderingFacilityName.Count() != 0)
            {
            	temp.Append(fs);
            	retVal.Append(temp);
            	temp = new StringBuilder();
            	
            	foreach (DataTypes.XON_DataType item in orderingFacilityName)
	            {
            		if(temp.Length != 0)
					    temp.Append(encodingChars[REPETITION_SEPERATOR]);
					temp.Append(item.ToString(encodingChars));
	            }
				retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	temp.Append(fs);
            }

            if(orderingFacilityAddress != null && orderingFacilityAddress.Count() != 0)
            {
            	temp.Append(fs);
            	retVal.Append(temp);
            	temp = new StringBuilder();
            	
            	foreach (DataTypes.XAD_DataType item in orderingFacilityAddress)
	            {
            		if(temp.Length != 0)
					    temp.Append(encodingChars[REPETITION_SEPERATOR]);
					temp.Append(item.ToString(encodingChars));
	            }
				retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	temp.Append(fs);
            }

            if(orderingFacilityPhoneNumber != null && orderingFacilityPhoneNumber.Count() != 0)
            {
            	temp.Append(fs);
            	retVal.Append(temp);
            	temp = new StringBuilder();
            	
            	foreach (DataTypes.XTN_DataType item in orderingFacilityPhoneNumber)
	            {
            		if(temp.Length != 0)
					    temp.Append(encodingChars[REPETITION_SEPERATOR]);
					temp.Append(item.ToString(encodingChars));
	            }
				retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	temp.Append(fs);
            }

            // If this is the last set field, the separators from the scalar fields after it that
            // are still unset stay in temp and are dropped at the end.
            if(orderingProviderAddress != null && orderingProviderAddress.Count() != 0)
            {
            	temp.Append(fs);
            	retVal.Append(temp);
            	temp = new StringBuilder();
            	
            	foreach (DataTypes.XAD_DataType item in orderingProviderAddress)
	            {
            		if(temp.Length != 0)
					    temp.Append(encodingChars[REPETITION_SEPERATOR]);
					temp.Append(item.ToString(encodingChars));
	            }
				retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	temp.Append(fs);
            }

            // From here up to the last repeating field, the eight remaining fields are all
            // scalars, so each one either flushes temp or adds one more waiting separator.
            if (orderStatusModifier != null)
            {
            	temp.Append(fs);
            	temp.Append(orderStatusModifier.ToString(encodingChars));
            	retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	temp.Append(fs);
            }

            if (advancedBeneficiaryNoticeOverrideReason != null)
            {
            	temp.Append(fs);
            	temp.Append(advancedBeneficiaryNoticeOverrideReason.ToString(encodingChars));
            	retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	temp.Append(fs);
            }

            if (fillerSExpectedAvailabilityDateTime != null)
            {
            	temp.Append(fs);
            	temp.Append(fillerSExpectedAvailabilityDateTime.ToString(encodingChars));
            	retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	temp.Append(fs);
            }

            if (confidentialityCode != null)
            {
            	temp.Append(fs);
            	temp.Append(confidentialityCode.ToString(encodingChars));
            	retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	temp.Append(fs);
            }

            if (orderType != null)
            {
            	temp.Append(fs);
            	temp.Append(orderType.ToString(encodingChars));
            	retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	temp.Append(fs);
            }

            // entererAuthorizationMode is the one CNE-typed field. It is serialized like the CWE
            // fields around it.
            if (entererAuthorizationMode != null)
            {
            	temp.Append(fs);
            	temp.Append(entererAuthorizationMode.ToString(encodingChars));
            	retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	temp.Append(fs);
            }

            if (parentUniversalServiceIdentifier != null)
            {
            	temp.Append(fs);
            	temp.Append(parentUniversalServiceIdentifier.ToString(encodingChars));
            	retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	temp.Append(fs);
            }

            // advancedBeneficiaryNoticeDate uses the date-only DT type, while the other date
            // fields use DTM. Both are written through ToString(encodingChars).
            if (advancedBeneficiaryNoticeDate != null)
            {
            	temp.Append(fs);
            	temp.Append(advancedBeneficiaryNoticeDate.ToString(encodingChars));
            	retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	temp.Append(fs);
            }

            // This is the final field. If it is set, every separator still waiting in temp is
            // written before its repetitions.
            if(alternatePlacerOrderNumber != null && alternatePlacerOrderNumber.Count() != 0)
            {
            	temp.Append(fs);
            	retVal.Append(temp);
            	temp = new StringBuilder();
            	
            	foreach (DataTypes.CX_DataType item in alternatePlacerOrderNumber)
	            {
            		if(temp.Length != 0)
					    temp.Append(encodingChars[REPETITION_SEPERATOR]);
					temp.Append(item.ToString(encodingChars));
	            }
				retVal.Append(temp);
            	temp = new StringBuilder();
            }
            else
            {
            	// This separator never reaches the output, because nothing after this point
            	// flushes temp.
            	temp.Append(fs);
            }
            // Any separators still in temp are discarded, so the output ends at the last field
            // that has a value. For example, a segment with only orderControl "X" set gives
            // "ORC|X" rather than "ORC|X" followed by 32 separators.
            return retVal.ToString();
            
        }
    }
}
