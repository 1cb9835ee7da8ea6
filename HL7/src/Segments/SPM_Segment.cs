using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    /// <summary>
    /// Holds one specimen segment as typed fields. Each property mirrors one field position, and
    /// array properties are the fields the segment declares as repeating. Any field may be null
    /// when it was absent or empty in the parsed text, and serialisation treats null the same as an
    /// empty array.
    /// </summary>
    public class SPM_Segment : Segment
    {
        /// <summary>
        /// Get or sets the SetIdSpm property
        /// </summary>
        public SI_DataType setIdSpm { get; set; }
        /// <summary>
        /// Get or sets the SpecimenId property
        /// </summary>
        public EIP_DataType specimenId { get; set; }
        /// <summary>
        /// Get or sets the SpecimenParentIds property
        /// </summary>
        public EIP_DataType[] specimenParentIds { get; set; }
        /// <summary>
        /// Get or sets the SpecimenType property
        /// </summary>
        public CWE_DataType specimenType { get; set; }
        /// <summary>
        /// Get or sets the SpecimenTypeModifier property
        /// </summary>
        public CWE_DataType[] specimenTypeModifier { get; set; }
        /// <summary>
        /// Get or sets the SpecimenAdditives property
        /// </summary>
        public CWE_DataType[] specimenAdditives { get; set; }
        /// <summary>
        /// Get or sets the SpecimenCollectionMethod property
        /// </summary>
        public CWE_DataType specimenCollectionMethod { get; set; }
        /// <summary>
        /// Get or sets the SpecimenSourceSite property
        /// </summary>
        public CWE_DataType specimenSourceSite { get; set; }
        /// <summary>
        /// Get or sets the SpecimenSourceSiteModifier property
        /// </summary>
        public CWE_DataType[] specimenSourceSiteModifier { get; set; }
        /// <summary>
        /// Get or sets the SpecimenCollectionSite property
        /// </summary>
        public CWE_DataType specimenCollectionSite { get; set; }
        /// <summary>
        /// Get or sets the SpecimenRole property
        /// </summary>
        public CWE_DataType[] specimenRole { get; set; }
        /// <summary>
        /// Get or sets the SpecimenCollectionAmount property
        /// </summary>
        public CQ_DataType specimenCollectionAmount { get; set; }
        /// <summary>
        /// Get or sets the GroupedSpecimenCount property
        /// </summary>
        public NM_DataType groupedSpecimenCount { get; set; }
        /// <summary>
        /// Get or sets the SpecimenDescription property
        /// </summary>
        public ST_DataType[] specimenDescription { get; set; }
        /// <summary>
        /// Get or sets the SpecimenHandlingCode property
        /// </summary>
        public CWE_DataType[] specimenHandlingCode { get; set; }
        /// <summary>
        /// Get or sets the SpecimenRiskCode property
        /// </summary>
        public CWE_DataType[] specimenRiskCode { get; set; }
        /// <summary>
        /// Get or sets the SpecimenCollectionDateTime property
        /// </summary>
        public DR_DataType specimenCollectionDateTime { get; set; }
        /// <summary>
        /// Get or sets the SpecimenReceivedDateTime property
        /// </summary>
        public DTM_DataType specimenReceivedDateTime { get; set; }
        /// <summary>
        /// Get or sets the SpecimenExpirationDateTime property
        /// </summary>
        public DTM_DataType specimenExpirationDateTime { get; set; }
        /// <summary>
        /// Get or sets the SpecimenAvailability property
        /// </summary>
        public ID_DataType specimenAvailability { get; set; }
        /// <summary>
        /// Get or sets the SpecimenRejectReason property
        /// </summary>
        public CWE_DataType[] specimenRejectReason { get; set; }
        /// <summary>
        /// Get or sets the SpecimenQuality property
        /// </summary>
        public CWE_DataType specimenQuality { get; set; }
        /// <summary>
        /// Get or sets the SpecimenAppropriateness property
        /// </summary>
        public CWE_DataType specimenAppropriateness { get; set; }
        /// <summary>
        /// Get or sets the SpecimenCondition property
        /// </summary>
        public CWE_DataType[] specimenCondition { get; set; }
        /// <summary>
        /// Get or sets the SpecimenCurrentQuantity property
        /// </summary>
        public CQ_DataType specimenCurrentQuantity { get; set; }
        /// <summary>
        /// Get or sets the NumberOfSpecimenContainers property
        /// </summary>
        public NM_DataType numberOfSpecimenContainers { get; set; }
        /// <summary>
        /// Get or sets the ContainerType property
        /// </summary>
        public CWE_DataType containerType { get; set; }
        /// <summary>
        /// Get or sets the ContainerCondition property
        /// </summary>
        public CWE_DataType containerCondition { get; set; }
        /// <summary>
        /// Get or sets the SpecimenChildRole property
        /// </summary>
        public CWE_DataType specimenChildRole { get; set; }
        /// <summary>
        /// Get or sets the AccessionId property
        /// </summary>
        public CX_DataType[] accessionId { get; set; }
        /// <summary>
        /// Get or sets the OtherSpecimenId property
        /// </summary>
        public CX_DataType[] otherSpecimenId { get; set; }
        /// <summary>
        /// Get or sets the ShipmentId property
        /// </summary>
        public EI_DataType[] shipmentId { get; set; }
        /// <summary>
        /// SPM segment constructor
        /// </summary>
        public SPM_Segment() { }
        /// <summary>
        /// SPM segment constructor
        /// </summary>
        /// <param name="str">str param.</param>
        public SPM_Segment(string str) { SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' }); }
        /// <summary>
        /// SPM segment constructor
        /// <param name="str">str param.</param>
        /// <param name="fieldSeperator">The field seperator.</param>
        /// <param name="encodingChars">Encoding Characters.</param>
        /// </summary>
        public SPM_Segment(string str, char fieldSeperator, char[] encodingChars) { SegmentParser(str, fieldSeperator, encodingChars); }
        /// <summary>
        /// Fills the properties from one segment's text. Field position j maps to exactly one
        /// property (0 is Set ID, 31 is Shipment ID), so changing the order of the branches below
        /// changes which text lands in which property. Positions beyond 31 are read but ignored.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // The repeating fields collect into lists first and become arrays only after the loop.
            // That way every array property is replaced by a non-null array, empty when its field
            // was absent, even if this instance held values before.
            List<EIP_DataType> specimenParentIdsList = new List<EIP_DataType>();
            List<CWE_DataType> specimenTypeModifierList = new List<CWE_DataType>();
            List<CWE_DataType> specimenAdditivesList = new List<CWE_DataType>();
            List<CWE_DataType> specimenSourceSiteModifierList = new List<CWE_DataType>();
            List<CWE_DataType> specimenRoleList = new List<CWE_DataType>();
            List<ST_DataType> specimenDescriptionList = new List<ST_DataType>();
            List<CWE_DataType> specimenHandlingCodeList = new List<CWE_DataType>();
            List<CWE_DataType> specimenRiskCodeList = new List<CWE_DataType>();
            List<CWE_DataType> specimenRejectReasonList = new List<CWE_DataType>();
            List<CWE_DataType> specimenConditionList = new List<CWE_DataType>();
            List<CX_DataType> accessionIdList = new List<CX_DataType>();
            List<CX_DataType> otherSpecimenIdList = new List<CX_DataType>();
            List<EI_DataType> shipmentIdList = new List<EI_DataType>();
            // Index 0 is the first field after the segment name, not the name itself. The removal
            // of the header and the split are left to the base class.
            string[] strSplitArray = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int j = 0; j < strSplitArray.Length; j++)
            {
                // An empty field creates no object. A single-valued property then keeps whatever
                // it already held (null on a fresh instance), and a repeating list stays empty.
                // This is what lets serialisation skip such fields.
                if (strSplitArray[j] != "")
                {
                    // The field text is handed to the data type constructor along with the
                    // encoding characters, and splitting into components is left to that type.
                    // List fields are first split on the repetition separator, and each
                    // repetition becomes one entry.
                    if (j == 0) setIdSpm = new SI_DataType(strSplitArray[j], encodingChars, false);
                    else if (j == 1) specimenId = new EIP_DataType(strSplitArray[j], encodingChars, false);
                    else if (j == 2) foreach (string rep in strSplitArray[j].Split(encodingChars[REPETITION_SEPERATOR])) specimenParentIdsList.Add(new EIP_DataType(rep, encodingChars, false));
                    else if (j == 3) specimenType = new CWE_DataType(strSplitArray[j], encodingChars, false);
                    else if (j == 4) foreach (string rep in strSplitArray[j].Split(encodingChars[REPETITION_SEPERATOR])) specimenTypeModifierList.Add(new CWE_DataType(rep, encodingChars, false));
                    else if (j == 5) foreach (string rep in strSplitArray[j].Split(encodingChars[REPETITION_SEPERATOR])) specimenAdditivesList.Add(new CWE_DataType(rep, encodingChars, false));
                    else if (j == 6) specimenCollectionMethod = new CWE_DataType(strSplitArray[j], encodingChars, false);
                    else if (j == 7) specimenSourceSite = new CWE_DataType(strSplitArray[j], encodingChars, false);
                    else if (j == 8) foreach (string rep in strSplitArray[j].Split(encodingChars[REPETITION_SEPERATOR])) specimenSourceSiteModifierList.Add(new CWE_DataType(rep, encodingChars, false));
                    else if (j == 9) specimenCollectionSite = new CWE_DataType(strSplitArray[j], encodingChars, false);
                    else if (j == 10) foreach (string rep in strSplitArray[j].Split(encodingChars[REPETITION_SEPERATOR])) specimenRoleList.Add(new CWE_DataType(rep, encodingChars, false));
                    else if (j == 11) specimenCollectionAmount = new CQ_DataType(strSplitArray[j], encodingChars, false);
                    else if (j == 12) groupedSpecimenCount = new NM_DataType(strSplitArray[j], encodingChars, false);
                    else if (j == 13) foreach (string rep in strSplitArray[j].Split(encodingChars[REPETITION_SEPERATOR])) specimenDescriptionList.Add(new ST_DataType(rep, encodingChars, false));
                    else if (j == 14) foreach (string rep in strSplitArray[j].Split(encodingChars[REPETITION_SEPERATOR])) specimenHandlingCodeList.Add(new CWE_DataType(rep, encodingChars, false));
                    else if (j == 15) foreach (string rep in strSplitArray[j].Split(encodingChars[REPETITION_SEPERATOR])) specimenRiskCodeList.Add(new CWE_DataType(rep, encodingChars, false));
                    else if (j == 16) specimenCollectionDateTime = new DR_DataType(strSplitArray[j], encodingChars, false);
                    else if (j == 17) specimenReceivedDateTime = new DTM_DataType(strSplitArray[j], encodingChars, false);
                    else if (j == 18) specimenExpirationDateTime = new DTM_DataType(strSplitArray[j], encodingChars, false);
                    else if (j == 19) specimenAvailability = new ID_DataType(strSplitArray[j], encodingChars, false);
                    else if (j == 20) foreach (string rep in strSplitArray[j].Split(encodingChars[REPETITION_SEPERATOR])) specimenRejectReasonList.Add(new CWE_DataType(rep, encodingChars, false));
                    else if (j == 21) specimenQuality = new CWE_DataType(strSplitArray[j], encodingChars, false);
                    else if (j == 22) specimenAppropriateness = new CWE_DataType(strSplitArray[j], encodingChars, false);
                    else if (j == 23) foreach (string rep in strSplitArray[j].Split(encodingChars[REPETITION_SEPERATOR])) specimenConditionList.Add(new CWE_DataType(rep, encodingChars, false));
                    else if (j == 24) specimenCurrentQuantity = new CQ_DataType(strSplitArray[j], encodingChars, false);
                    else if (j == 25) numberOfSpecimenContainers = new NM_DataType(strSplitArray[j], encodingChars, false);
                    else if (j == 26) containerType = new CWE_DataType(strSplitArray[j], encodingChars, false);
                    else if (j == 27) containerCondition = new CWE_DataType(strSplitArray[j], encodingChars, false);
                    else if (j == 28) specimenChildRole = new CWE_DataType(strSplitArray[j], encodingChars, false);
                    else if (j == 29) foreach (string rep in strSplitArray[j].Split(encodingChars[REPETITION_SEPERATOR])) accessionIdList.Add(new CX_DataType(rep, encodingChars, false));
                    else if (j == 30) foreach (string rep in strSplitArray[j].Split(encodingChars[REPETITION_SEPERATOR])) otherSpecimenIdList.Add(new CX_DataType(rep, encodingChars, false));
                    else if (j == 31) foreach (string rep in strSplitArray[j].Split(encodingChars[REPETITION_SEPERATOR])) shipmentIdList.Add(new EI_DataType(rep, encodingChars, false));
                }
            }
            // ToArray runs even for lists that stayed empty. Afterwards the repeating properties
            // are never null on a parsed instance, only zero-length.
            specimenParentIds = specimenParentIdsList.ToArray();
            specimenTypeModifier = specimenTypeModifierList.ToArray();
            specimenAdditives = specimenAdditivesList.ToArray();
            specimenSourceSiteModifier = specimenSourceSiteModifierList.ToArray();
            specimenRole = specimenRoleList.ToArray();
            specimenDescription = specimenDescriptionList.ToArray();
            specimenHandlingCode = specimenHandlingCodeList.ToArray();
            specimenRiskCode = specimenRiskCodeList.ToArray();
            specimenRejectReason = specimenRejectReasonList.ToArray();
            specimenCondition = specimenConditionList.ToArray();
            accessionId = accessionIdList.ToArray();
            otherSpecimenId = otherSpecimenIdList.ToArray();
            shipmentId = shipmentIdList.ToArray();
        }
        /// <summary>
        /// ToString method that returns a string which respects the HL7 escaping rules.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // strBldrSegment is the finished output. strBldrField is a pending buffer: a null
            // field only appends its field separator to strBldrField, and those separators reach
            // the segment only when a later field has content. The separators of trailing empty
            // fields are therefore never written. For example, with only Set ID "1" and Specimen
            // Type "X" set, the result is "SPM|1|||X" rather than a string ending in a run of
            // separators.
            StringBuilder strBldrSegment = new StringBuilder();
            // Every branch that writes content to strBldrSegment replaces strBldrField with a new
            // builder. The pending separators are then consumed once and not emitted again by the
            // next field.
            StringBuilder strBldrField = new StringBuilder();
            char strHl7FieldSeperator = fieldSeperator;
            // The separator after the segment name already opens field 0. Set ID therefore appends
            // no separator of its own, while every later field starts with one.
            strBldrSegment.Append("SPM" + strHl7FieldSeperator);
            //Set ID - SPM
            if (setIdSpm != null) { strBldrField.Append(setIdSpm.ToString(encodingChars, false)); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder(); }
            //Specimen ID
            if (specimenId != null) { strBldrField.Append(strHl7FieldSeperator); strBldrField.Append(specimenId.ToString(encodingChars, false)); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder(); }
            else { strBldrField.Append(strHl7FieldSeperator); }
            //Specimen Parent IDs
            if (specimenParentIds != null && specimenParentIds.Count() != 0)
            {
                // This flushes the separators pending from earlier empty fields plus this field's
                // own separator, then empties the buffer. Starting the repetitions with an empty
                // buffer is what lets the Length test in the loop leave out a repetition separator
                // before the first entry.
                strBldrField.Append(strHl7FieldSeperator); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder();
                // encodingChars[REPETITION_SEPERATOR] is used as the repetition separator. With the default set
                // passed by the one-argument constructor that is '~', so two entries A and B come
                // out as "A~B". A caller-supplied encodingChars array must keep the repetition
                // character at index 1.
                foreach (EIP_DataType comp in specimenParentIds) { if (strBldrField.Length != 0) { strBldrField.Append(encodingChars[REPETITION_SEPERATOR]); } strBldrField.Append(comp.ToString(encodingChars, false)); }
                // The joined repetitions go out at once and the buffer is reset. Pending
                // separators for the following fields start again from empty.
                strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder();
            }
            else { strBldrField.Append(strHl7FieldSeperator); }
            //Specimen Type
            if (specimenType != null) { strBldrField.Append(strHl7FieldSeperator); strBldrField.Append(specimenType.ToString(encodingChars, false)); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder(); }
            else { strBldrField.Append(strHl7FieldSeperator); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder(); }
            //Specimen Type Modifier
            if (specimenTypeModifier != null && specimenTypeModifier.Count() != 0)
            {
                // This is the same flush-then-join pattern as Specimen Parent IDs. A zero-length
                // array is handled like null, adding only a pending separator.
                strBldrField.Append(strHl7FieldSeperator); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder();
                foreach (CWE_DataType comp in specimenTypeModifier) { if (strBldrField.Length != 0) { strBldrField.Append(encodingChars[REPETITION_SEPERATOR]); } strBldrField.Append(comp.ToString(encodingChars, false)); }
                strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder();
            }
            else { strBldrField.Append(strHl7FieldSeperator); }
            //Specimen Additives
            if (specimenAdditives != null && specimenAdditives.Count() != 0)
            {
                // This is the same pattern. An empty array writes nothing unless a later field has
                // content.
                strBldrField.Append(strHl7FieldSeperator); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder();
                foreach (CWE_DataType comp in specimenAdditives) { if (strBldrField.Length != 0) { strBldrField.Append(encodingChars[REPETITION_SEPERATOR]); } strBldrField.Append(comp.ToString(encodingChars, false)); }
                strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder();
            }
            else { strBldrField.Append(strHl7FieldSeperator); }
            //Specimen Collection Method
            if (specimenCollectionMethod != null) { strBldrField.Append(strHl7FieldSeperator); strBldrField.Append(specimenCollectionMethod.ToString(encodingChars, false)); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder(); }
            else { strBldrField.Append(strHl7FieldSeperator); }
            //Specimen Source Site
            if (specimenSourceSite != null) { strBldrField.Append(strHl7FieldSeperator); strBldrField.Append(specimenSourceSite.ToString(encodingChars, false)); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder(); }
            else { strBldrField.Append(strHl7FieldSeperator); }
            //Specimen Source Site Modifier
            if (specimenSourceSiteModifier != null && specimenSourceSiteModifier.Count() != 0)
            {
                // This is the same pattern. Repetitions are joined with encodingChars[REPETITION_SEPERATOR].
                strBldrField.Append(strHl7FieldSeperator); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder();
                foreach (CWE_DataType comp in specimenSourceSiteModifier) { if (strBldrField.Length != 0) { strBldrField.Append(encodingChars[REPETITION_SEPERATOR]); } strBldrField.Append(comp.ToString(encodingChars, false)); }
                strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder();
            }
            else { strBldrField.Append(strHl7FieldSeperator); }
            //Specimen Collection Site
            if (specimenCollectionSite != null) { strBldrField.Append(strHl7FieldSeperator); strBldrField.Append(specimenCollectionSite.ToString(encodingChars, false)); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder(); }
            else { strBldrField.Append(strHl7FieldSeperator); }
            //Specimen Role
            if (specimenRole != null && specimenRole.Count() != 0)
            {
                // This is the same pattern. Repetitions are joined with encodingChars[REPETITION_SEPERATOR].
                strBldrField.Append(strHl7FieldSeperator); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder();
                foreach (CWE_DataType comp in specimenRole) { if (strBldrField.Length != 0) { strBldrField.Append(encodingChars[REPETITION_SEPERATOR]); } strBldrField.Append(comp.ToString(encodingChars, false)); }
                strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder();
            }
            else { strBldrField.Append(strHl7FieldSeperator); }
            //Specimen Collection Amount
            if (specimenCollectionAmount != null) { strBldrField.Append(strHl7FieldSeperator); strBldrField.Append(specimenCollectionAmount.ToString(encodingChars, false)); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder(); }
            else { strBldrField.Append(strHl7FieldSeperator); }
            //Grouped Specimen Count
            if (groupedSpecimenCount != null) { strBldrField.Append(strHl7FieldSeperator); strBldrField.Append(groupedSpecimenCount.ToString(encodingChars, false)); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder(); }
            else { strBldrField.Append(strHl7FieldSeperator); }
            //Specimen Description
            if (specimenDescription != null && specimenDescription.Count() != 0)
            {
                // This is the same pattern, applied to plain string entries.
                strBldrField.Append(strHl7FieldSeperator); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder();
                foreach (ST_DataType comp in specimenDescription) { if (strBldrField.Length != 0) { strBldrField.Append(encodingChars[REPETITION_SEPERATOR]); } strBldrField.Append(comp.ToString(encodingChars, false)); }
                strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder();
            }
            else { strBldrField.Append(strHl7FieldSeperator); }
            //Specimen Handling Code
            if (specimenHandlingCode != null && specimenHandlingCode.Count() != 0)
            {
                // This is the same pattern. Repetitions are joined with encodingChars[REPETITION_SEPERATOR].
                strBldrField.Append(strHl7FieldSeperator); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder();
                foreach (CWE_DataType comp in specimenHandlingCode) { if (strBldrField.Length != 0) { strBldrField.Append(encodingChars[REPETITION_SEPERATOR]); } strBldrField.Append(comp.ToString(encodingChars, false)); }
                strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder();
            }
            else { strBldrField.Append(strHl7FieldSeperator); }
            //Specimen Risk Code
            if (specimenRiskCode != null && specimenRiskCode.Count() != 0)
            {
                // This is the same pattern. Repetitions are joined with encodingChars[REPETITION_SEPERATOR].
                strBldrField.Append(strHl7FieldSeperator); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder();
                foreach (CWE_DataType comp in specimenRiskCode) { if (strBldrField.Length != 0) { strBldrField.Append(encodingChars[REPETITION_SEPERATOR]); } strBldrField.Append(comp.ToString(encodingChars, false)); }
                strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder();
            }
            else { strBldrField.Append(strHl7FieldSeperator); }
            //Specimen Collection Date/Time
            if (specimenCollectionDateTime != null) { strBldrField.Append(strHl7FieldSeperator); strBldrField.Append(specimenCollectionDateTime.ToString(encodingChars, false)); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder(); }
            else { strBldrField.Append(strHl7FieldSeperator); }
            //Specimen Received Date/Time
            if (specimenReceivedDateTime != null) { strBldrField.Append(strHl7FieldSeperator); strBldrField.Append(specimenReceivedDateTime.ToString(encodingChars, false)); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder(); }
            else { strBldrField.Append(strHl7FieldSeperator); }
            //Specimen Expiration Date/Time
            if (specimenExpirationDateTime != null) { strBldrField.Append(strHl7FieldSeperator); strBldrField.Append(specimenExpirationDateTime.ToString(encodingChars, false)); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder(); }
            else { strBldrField.Append(strHl7FieldSeperator); }
            //Specimen Availability
            if (specimenAvailability != null) { strBldrField.Append(strHl7FieldSeperator); strBldrField.Append(specimenAvailability.ToString(encodingChars, false)); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder(); }
            else { strBldrField.Append(strHl7FieldSeperator); }
            //Specimen Reject Reason
            if (specimenRejectReason != null && specimenRejectReason.Count() != 0)
            {
                // This is the same pattern. Repetitions are joined with encodingChars[REPETITION_SEPERATOR].
                strBldrField.Append(strHl7FieldSeperator); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder();
                foreach (CWE_DataType comp in specimenRejectReason) { if (strBldrField.Length != 0) { strBldrField.Append(encodingChars[REPETITION_SEPERATOR]); } strBldrField.Append(comp.ToString(encodingChars, false)); }
                strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder();
            }
            else { strBldrField.Append(strHl7FieldSeperator); }
            //Specimen Quality
            if (specimenQuality != null) { strBldrField.Append(strHl7FieldSeperator); strBldrField.Append(specimenQuality.ToString(encodingChars, false)); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder(); }
            else { strBldrField.Append(strHl7FieldSeperator); }
            //Specimen Appropriateness
            if (specimenAppropriateness != null) { strBldrField.Append(strHl7FieldSeperator); strBldrField.Append(specimenAppropriateness.ToString(encodingChars, false)); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder(); }
            else { strBldrField.Append(strHl7FieldSeperator); }
            //Specimen Condition
            if (specimenCondition != null && specimenCondition.Count() != 0)
            {
                // This is the same pattern. Repetitions are joined with encodingChars[REPETITION_SEPERATOR].
                strBldrField.Append(strHl7FieldSeperator); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder();
                foreach (CWE_DataType comp in specimenCondition) { if (strBldrField.Length != 0) { strBldrField.Append(encodingChars[REPETITION_SEPERATOR]); } strBldrField.Append(comp.ToString(encodingChars, false)); }
                strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder();
            }
            else { strBldrField.Append(strHl7FieldSeperator); }
            //Specimen Current Quantity
            if (specimenCurrentQuantity != null) { strBldrField.Append(strHl7FieldSeperator); strBldrField.Append(specimenCurrentQuantity.ToString(encodingChars, false)); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder(); }
            else { strBldrField.Append(strHl7FieldSeperator); }
            //Number of Specimen Containers
            if (numberOfSpecimenContainers != null) { strBldrField.Append(strHl7FieldSeperator); strBldrField.Append(numberOfSpecimenContainers.ToString(encodingChars, false)); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder(); }
            else { strBldrField.Append(strHl7FieldSeperator); }
            //Container Type
            if (containerType != null) { strBldrField.Append(strHl7FieldSeperator); strBldrField.Append(containerType.ToString(encodingChars, false)); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder(); }
            else { strBldrField.Append(strHl7FieldSeperator); }
            //Container Condition
            if (containerCondition != null) { strBldrField.Append(strHl7FieldSeperator); strBldrField.Append(containerCondition.ToString(encodingChars, false)); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder(); }
            else { strBldrField.Append(strHl7FieldSeperator); }
            //Specimen Child Role
            if (specimenChildRole != null) { strBldrField.Append(strHl7FieldSeperator); strBldrField.Append(specimenChildRole.ToString(encodingChars, false)); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder(); }
            else { strBldrField.Append(strHl7FieldSeperator); }
            //Accession ID
            if (accessionId != null && accessionId.Count() != 0)
            {
                // This is the same pattern. Repetitions are joined with encodingChars[REPETITION_SEPERATOR].
                strBldrField.Append(strHl7FieldSeperator); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder();
                foreach (CX_DataType comp in accessionId) { if (strBldrField.Length != 0) { strBldrField.Append(encodingChars[REPETITION_SEPERATOR]); } strBldrField.Append(comp.ToString(encodingChars, false)); }
                strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder();
            }
            else { strBldrField.Append(strHl7FieldSeperator); }
            //Other Specimen ID
            if (otherSpecimenId != null && otherSpecimenId.Count() != 0)
            {
                // This is the same pattern. Repetitions are joined with encodingChars[REPETITION_SEPERATOR].
                strBldrField.Append(strHl7FieldSeperator); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder();
                foreach (CX_DataType comp in otherSpecimenId) { if (strBldrField.Length != 0) { strBldrField.Append(encodingChars[REPETITION_SEPERATOR]); } strBldrField.Append(comp.ToString(encodingChars, false)); }
                strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder();
            }
            else { strBldrField.Append(strHl7FieldSeperator); }
            //Shipment ID
            if (shipmentId != null && shipmentId.Count() != 0)
            {
                // This is the last field. If it is null or empty, its separator and any still
                // pending ones stay in strBldrField and are discarded.
                strBldrField.Append(strHl7FieldSeperator); strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder();
                foreach (EI_DataType comp in shipmentId) { if (strBldrField.Length != 0) { strBldrField.Append(encodingChars[REPETITION_SEPERATOR]); } strBldrField.Append(comp.ToString(encodingChars, false)); }
                strBldrSegment.Append(strBldrField); strBldrField = new StringBuilder();
            }
            else { strBldrField.Append(strHl7FieldSeperator); }
            // Only strBldrSegment is returned. Whatever is left in strBldrField at this point is
            // the trailing run of empty-field separators and is dropped on purpose.
            return strBldrSegment.ToString();
        }
    }
}
