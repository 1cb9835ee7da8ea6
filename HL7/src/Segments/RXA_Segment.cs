/*
 * Converts one RXA segment between its delimited text and 28 typed properties, one per field. The
 * string constructors pass the text to the inherited SegmentParser, which reaches the Parser
 * override. Parser gets the fields from the inherited RemoveSegHeadAndSplit, builds a data-type
 * object for each non-empty field, and splits the seven repeating fields on the repetition
 * character. SegmentToString walks the same properties in field order and writes them back with
 * the given delimiters. It keeps empty fields that come before a written value and drops empty
 * fields after the last one, except that fields 2 to 6 are always written. The field-to-property
 * mapping appears separately in both methods, so any change must be made in both.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using HL7.Tables;
using HL7.Parsers;
using HL7.DataTypes;

namespace HL7.Segments {
    /// <summary>
    /// Vaccine or drug administration segment. Parsing fills properties from the field list, and
    /// SegmentToString writes them back in the same positional order. Each field's position in the
    /// text must match the index used in both methods.
    /// </summary>
    public class RXA_Segment : Segment{

        /// <summary>
        /// Properties are null when their field was empty or missing in the parsed text. The
        /// serializer treats null as an empty field.
        /// </summary>
        private NM_DataType _giveSubIdCounter;
        /// <summary>
        /// Field 1, parsed from fields[0] as an NM value. When set, the serializer writes it
        /// directly after the segment name.
        /// </summary>
        public NM_DataType giveSubIdCounter{
            get { return _giveSubIdCounter; }
            set { _giveSubIdCounter = value; }
        }

        /// <summary>
        /// Field 2, from fields[1]. Like fields 3 to 6, its separator is written even when the
        /// property is null.
        /// </summary>
        private NM_DataType _administrationSubIdCounter;
        public NM_DataType administrationSubIdCounter{
            get { return _administrationSubIdCounter; }
            set { _administrationSubIdCounter = value; }
        }

        /// <summary>
        /// Field 3, from fields[2], held as a DTM value.
        /// </summary>
        private DTM_DataType _dateTimeStartOfAdministration;
        public DTM_DataType dateTimeStartOfAdministration{
            get { return _dateTimeStartOfAdministration; }
            set { _dateTimeStartOfAdministration = value; }
        }

        /// <summary>
        /// Field 4, from fields[3], also a DTM value.
        /// </summary>
        private DTM_DataType _dateTimeEndOfAdministration;
        public DTM_DataType dateTimeEndOfAdministration{
            get { return _dateTimeEndOfAdministration; }
            set { _dateTimeEndOfAdministration = value; }
        }

        /// <summary>
        /// Field 5, from fields[4], a CWE value. An instance with only this set serializes as
        /// "RXA", five separators, the code text and one more separator, because field 6 is always
        /// written.
        /// </summary>
        private CWE_DataType _administeredCode;
        public CWE_DataType administeredCode{
            get { return _administeredCode; }
            set { _administeredCode = value; }
        }

        /// <summary>
        /// Field 6, from fields[5]. It is the last field whose separator the serializer always
        /// writes.
        /// </summary>
        private NM_DataType _administeredAmount;
        public NM_DataType administeredAmount{
            get { return _administeredAmount; }
            set { _administeredAmount = value; }
        }

        /// <summary>
        /// Field 7, from fields[6]. From this field on, an empty field only adds a pending
        /// separator.
        /// </summary>
        private CWE_DataType _administeredUnits;
        public CWE_DataType administeredUnits{
            get { return _administeredUnits; }
            set { _administeredUnits = value; }
        }

        /// <summary>
        /// Field 8, from fields[7], a CWE value.
        /// </summary>
        private CWE_DataType _administeredDosageForm;
        public CWE_DataType administeredDosageForm{
            get { return _administeredDosageForm; }
            set { _administeredDosageForm = value; }
        }

        /// <summary>
        /// Array-valued properties hold repetitions. After parsing they are never null, only empty
        /// when the field had no value. Code that sets them directly may still assign null, which
        /// the serializer accepts.
        /// </summary>
        private CWE_DataType[] _administrationNotes;
        /// <summary>
        /// Field 9, from fields[8]. Each repetition in the text becomes one CWE element.
        /// </summary>
        public CWE_DataType[] administrationNotes{
            get { return _administrationNotes; }
            set { _administrationNotes = value; }
        }

        /// <summary>
        /// Field 10, from fields[9], repeating, with one XCN element per repetition.
        /// </summary>
        private XCN_DataType[] _administeringProvider;
        public XCN_DataType[] administeringProvider{
            get { return _administeringProvider; }
            set { _administeringProvider = value; }
        }

        /// <summary>
        /// Field 11, from fields[10], an LA2 value.
        /// </summary>
        private LA2_DataType _administeredAtLocation;
        public LA2_DataType administeredAtLocation{
            get { return _administeredAtLocation; }
            set { _administeredAtLocation = value; }
        }

        /// <summary>
        /// Field 12, from fields[11], kept as ST text.
        /// </summary>
        private ST_DataType _administeredPerTimeUnit;
        public ST_DataType administeredPerTimeUnit{
            get { return _administeredPerTimeUnit; }
            set { _administeredPerTimeUnit = value; }
        }

        /// <summary>
        /// Field 13, from fields[12], an NM value.
        /// </summary>
        private NM_DataType _administeredStrength;
        public NM_DataType administeredStrength{
            get { return _administeredStrength; }
            set { _administeredStrength = value; }
        }

        /// <summary>
        /// Field 14, from fields[13], a CWE value.
        /// </summary>
        private CWE_DataType _administeredStrengthUnits;
        public CWE_DataType administeredStrengthUnits{
            get { return _administeredStrengthUnits; }
            set { _administeredStrengthUnits = value; }
        }

        /// <summary>
        /// Field 15, from fields[14], repeating, with one ST element per repetition.
        /// </summary>
        private ST_DataType[] _substanceLotNumber;
        public ST_DataType[] substanceLotNumber{
            get { return _substanceLotNumber; }
            set { _substanceLotNumber = value; }
        }

        /// <summary>
        /// Field 16, from fields[15], repeating DTM values. Neither method ties its element count
        /// to substanceLotNumber; each array is parsed and written on its own.
        /// </summary>
        private DTM_DataType[] _substanceExpirationDate;
        public DTM_DataType[] substanceExpirationDate{
            get { return _substanceExpirationDate; }
            set { _substanceExpirationDate = value; }
        }

        /// <summary>
        /// Field 17, from fields[16], repeating CWE values.
        /// </summary>
        private CWE_DataType[] _substanceManufacturerName;
        public CWE_DataType[] substanceManufacturerName{
            get { return _substanceManufacturerName; }
            set { _substanceManufacturerName = value; }
        }

        /// <summary>
        /// Field 18, from fields[17], repeating CWE values.
        /// </summary>
        private CWE_DataType[] _substanceTreatmentRefusalReason;
        public CWE_DataType[] substanceTreatmentRefusalReason{
            get { return _substanceTreatmentRefusalReason; }
            set { _substanceTreatmentRefusalReason = value; }
        }

        /// <summary>
        /// Field 19, from fields[18]. It is the last repeating field.
        /// </summary>
        private CWE_DataType[] _indication;
        public CWE_DataType[] indication{
            get { return _indication; }
            set { _indication = value; }
        }

        /// <summary>
        /// Field 20, from fields[19], an ID value.
        /// </summary>
        private ID_DataType _completionStatus;
        public ID_DataType completionStatus{
            get { return _completionStatus; }
            set { _completionStatus = value; }
        }

        /// <summary>
        /// Field 21, from fields[20], an ID value.
        /// </summary>
        private ID_DataType _actionCodeRxa;
        public ID_DataType actionCodeRxa{
            get { return _actionCodeRxa; }
            set { _actionCodeRxa = value; }
        }

        /// <summary>
        /// Field 22, from fields[21], a DTM value.
        /// </summary>
        private DTM_DataType _systemEntryDateTime;
        public DTM_DataType systemEntryDateTime{
            get { return _systemEntryDateTime; }
            set { _systemEntryDateTime = value; }
        }

        /// <summary>
        /// Field 23, from fields[22], an NM value.
        /// </summary>
        private NM_DataType _administeredDrugStrengthVolume;
        public NM_DataType administeredDrugStrengthVolume{
            get { return _administeredDrugStrengthVolume; }
            set { _administeredDrugStrengthVolume = value; }
        }

        /// <summary>
        /// Field 24, from fields[23], a CWE value.
        /// </summary>
        private CWE_DataType _administeredDrugStrengthVolumeUnits;
        public CWE_DataType administeredDrugStrengthVolumeUnits{
            get { return _administeredDrugStrengthVolumeUnits; }
            set { _administeredDrugStrengthVolumeUnits = value; }
        }

        /// <summary>
        /// Field 25, from fields[24], a CWE value.
        /// </summary>
        private CWE_DataType _administeredBarcodeIdentifier;
        public CWE_DataType administeredBarcodeIdentifier{
            get { return _administeredBarcodeIdentifier; }
            set { _administeredBarcodeIdentifier = value; }
        }

        /// <summary>
        /// Field 26, from fields[25], an ID value.
        /// </summary>
        private ID_DataType _pharmacyOrderType;
        public ID_DataType pharmacyOrderType{
            get { return _pharmacyOrderType; }
            set { _pharmacyOrderType = value; }
        }

        /// <summary>
        /// Field 27, from fields[26], a PL value.
        /// </summary>
        private PL_DataType _administerAt;
        public PL_DataType administerAt{
            get { return _administerAt; }
            set { _administerAt = value; }
        }

        /// <summary>
        /// Field 28, from fields[27]. It is the highest field read or written, so a text with more
        /// fields loses the extra ones when it is parsed and serialized again.
        /// </summary>
        private XAD_DataType _administeredAtAddress;
        public XAD_DataType administeredAtAddress{
            get { return _administeredAtAddress; }
            set { _administeredAtAddress = value; }
        }



        /// <summary>
        /// Leaves every property null. Serializing this instance gives just the segment name and
        /// one separator.
        /// </summary>
        public RXA_Segment() {
        }

        /// <summary>
        /// Uses the default delimiters: '|' between fields, then component '^', repetition '~',
        /// escape '\\' and subcomponent '&amp;'. The order of encodingChars matters, because the
        /// serializer reads index 1 as the repetition separator.
        /// </summary>
        public RXA_Segment(String str) {
            // This constructor passes the fixed default set whatever the text contains. Text built
            // with other delimiters must use the three-argument constructor.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// For messages that declare their own delimiters. encodingChars must keep the same order
        /// as the default array, with the repetition character at index 1.
        /// </summary>
        public RXA_Segment(String str, char fieldSeperator, char[] encodingChars) {
            // Parser itself reads only the entry at REPETITION_SEPERATOR and passes the whole
            // array on to every data-type constructor.
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Called through SegmentParser. fields excludes the segment name, so fields[0] is field 1
        /// of the segment. For example, "RXA|0|1|20200101" gives fields[0] = "0" for
        /// giveSubIdCounter and fields[2] = "20200101" for the start time.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars) {
            // There is one list per repeating field. Each index appears once in the branch chain,
            // so each list is filled in at most one loop pass and turned into an array after the
            // loop.
            var administrationNotesList = new List<CWE_DataType>();
            var administeringProviderList = new List<XCN_DataType>();
            var substanceLotNumberList = new List<ST_DataType>();
            var substanceExpirationDateList = new List<DTM_DataType>();
            var substanceManufacturerNameList = new List<CWE_DataType>();
            var substanceTreatmentRefusalReasonList = new List<CWE_DataType>();
            var indicationList = new List<CWE_DataType>();
            // Indices beyond 27 match no branch and are silently ignored.
            string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);
            // The loop covers only the fields present. A short text such as "RXA|0" visits index 0
            // alone and leaves every later non-repeating property untouched.
            for(int i = 0; i < fields.Length; i++) {
                // Empty fields are skipped, so the matching property keeps its previous value,
                // which is null on a fresh instance.
                if(fields[i] != "") {
                    // Index i holds field i+1. Repeating branches split on the repetition
                    // character and keep empty pieces, so "A~~B" with the defaults yields three
                    // elements, the middle one built from an empty string. Non-repeating branches
                    // pass the whole field, repetition characters included, to the data type.
                    if (i == 0) { giveSubIdCounter = new NM_DataType(fields[i], encodingChars); }
                    else if (i == 1) { administrationSubIdCounter = new NM_DataType(fields[i], encodingChars); }
                    else if (i == 2) { dateTimeStartOfAdministration = new DTM_DataType(fields[i], encodingChars); }
                    else if (i == 3) { dateTimeEndOfAdministration = new DTM_DataType(fields[i], encodingChars); }
                    else if (i == 4) { administeredCode = new CWE_DataType(fields[i], encodingChars); }
                    else if (i == 5) { administeredAmount = new NM_DataType(fields[i], encodingChars); }
                    else if (i == 6) { administeredUnits = new CWE_DataType(fields[i], encodingChars); }
                    else if (i == 7) { administeredDosageForm = new CWE_DataType(fields[i], encodingChars); }
                    else if (i == 8) { foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) administrationNotesList.Add(new CWE_DataType(rep, encodingChars)); }
                    else if (i == 9) { foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) administeringProviderList.Add(new XCN_DataType(rep, encodingChars)); }
                    else if (i == 10) { administeredAtLocation = new LA2_DataType(fields[i], encodingChars); }
                    else if (i == 11) { administeredPerTimeUnit = new ST_DataType(fields[i], encodingChars); }
                    else if (i == 12) { administeredStrength = new NM_DataType(fields[i], encodingChars); }
                    else if (i == 13) { administeredStrengthUnits = new CWE_DataType(fields[i], encodingChars); }
                    else if (i == 14) { foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) substanceLotNumberList.Add(new ST_DataType(rep, encodingChars)); }
                    else if (i == 15) { foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) substanceExpirationDateList.Add(new DTM_DataType(rep, encodingChars)); }
                    else if (i == 16) { foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) substanceManufacturerNameList.Add(new CWE_DataType(rep, encodingChars)); }
                    else if (i == 17) { foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) substanceTreatmentRefusalReasonList.Add(new CWE_DataType(rep, encodingChars)); }
                    else if (i == 18) { foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) indicationList.Add(new CWE_DataType(rep, encodingChars)); }
                    else if (i == 19) { completionStatus = new ID_DataType(fields[i], encodingChars); }
                    else if (i == 20) { actionCodeRxa = new ID_DataType(fields[i], encodingChars); }
                    else if (i == 21) { systemEntryDateTime = new DTM_DataType(fields[i], encodingChars); }
                    else if (i == 22) { administeredDrugStrengthVolume = new NM_DataType(fields[i], encodingChars); }
                    else if (i == 23) { administeredDrugStrengthVolumeUnits = new CWE_DataType(fields[i], encodingChars); }
                    else if (i == 24) { administeredBarcodeIdentifier = new CWE_DataType(fields[i], encodingChars); }
                    else if (i == 25) { pharmacyOrderType = new ID_DataType(fields[i], encodingChars); }
                    else if (i == 26) { administerAt = new PL_DataType(fields[i], encodingChars); }
                    else if (i == 27) { administeredAtAddress = new XAD_DataType(fields[i], encodingChars); }
                }
            }
            // The lists are converted even when empty, so repeating properties end up as
            // zero-length arrays rather than null.
            administrationNotes = administrationNotesList.ToArray();
            // If Parser runs a second time on the same instance, these seven arrays are always
            // replaced. A non-repeating property whose field is now empty keeps the value from the
            // earlier call.
            administeringProvider = administeringProviderList.ToArray();
            substanceLotNumber = substanceLotNumberList.ToArray();
            substanceExpirationDate = substanceExpirationDateList.ToArray();
            substanceManufacturerName = substanceManufacturerNameList.ToArray();
            substanceTreatmentRefusalReason = substanceTreatmentRefusalReasonList.ToArray();
            indication = indicationList.ToArray();
        }

        /// <summary>
        /// Rebuilds the segment text. fieldBuilder carries separators that are still pending. A
        /// field's leading separator goes into fieldBuilder, and that buffer is copied into builder
        /// only when a value is written. This lets runs of empty fields be emitted just before the
        /// next field that has a value.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars) {
            // builder holds the text committed so far, and only its contents are returned.
            var builder = new StringBuilder();
            // After each flush this buffer is replaced by a new, empty one. At the start of every
            // field check below, it therefore holds nothing but separators of skipped fields.
            var fieldBuilder = new StringBuilder();
        	char fS = fieldSeperator;
            // The segment name is a fixed literal here and is not taken from any parsed text.
            builder.Append("RXA" + fS);
            // Field 1 has no leading separator because the one after the segment name was already
            // appended with the name.
            if(giveSubIdCounter != null) { fieldBuilder.Append(giveSubIdCounter.ToString(encodingChars)); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder(); }
            // Fields 2 to 6 flush their separator to builder immediately even when empty. The
            // output therefore always reaches at least field 6, as in "RXA|||||".
            if(administrationSubIdCounter != null) { fieldBuilder.Append(fS); fieldBuilder.Append(administrationSubIdCounter.ToString(encodingChars)); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder(); }
            else { fieldBuilder.Append(fS); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder(); }
            // With only dateTimeStartOfAdministration set to 20200101, the output is
            // "RXA|||20200101|||". Field 1 adds nothing, and fields 2, 4, 5 and 6 each add a bare
            // separator.
            if(dateTimeStartOfAdministration != null) { fieldBuilder.Append(fS); fieldBuilder.Append(dateTimeStartOfAdministration.ToString(encodingChars)); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder(); }
            else { fieldBuilder.Append(fS); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder(); }
            if(dateTimeEndOfAdministration != null) { fieldBuilder.Append(fS); fieldBuilder.Append(dateTimeEndOfAdministration.ToString(encodingChars)); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder(); }
            else { fieldBuilder.Append(fS); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder(); }
            if(administeredCode != null) { fieldBuilder.Append(fS); fieldBuilder.Append(administeredCode.ToString(encodingChars)); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder(); }
            else { fieldBuilder.Append(fS); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder(); }
            if(administeredAmount != null) { fieldBuilder.Append(fS); fieldBuilder.Append(administeredAmount.ToString(encodingChars)); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder(); }
            else { fieldBuilder.Append(fS); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder(); }
            // From field 7 on, the empty branch no longer flushes: the separator stays in
            // fieldBuilder and reaches builder only if a later field has a value. With fields 7 to
            // 12 empty and administeredStrength set, the six pending separators and field 13's own
            // are written together, giving seven before its value.
            if(administeredUnits != null) { fieldBuilder.Append(fS); fieldBuilder.Append(administeredUnits.ToString(encodingChars)); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder(); }
            else fieldBuilder.Append(fS);
            // A non-null branch appends its own separator after the pending ones, so the flushed
            // run has exactly one separator per field since the last written value.
            if(administeredDosageForm != null) { fieldBuilder.Append(fS); fieldBuilder.Append(administeredDosageForm.ToString(encodingChars)); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder(); }
            else fieldBuilder.Append(fS);
            // A repeating field requires a non-null array with at least one element. Otherwise it
            // counts as empty and adds a pending separator like any other empty field.
            if(administrationNotes != null && administrationNotes.Count() > 0) {
                // The pending separators, including this field's own, are flushed before the
                // repetitions are built. fieldBuilder then starts empty, so the first repetition
                // gets no leading repetition character.
                fieldBuilder.Append(fS); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder();
                // Repetitions are joined with encodingChars[REPETITION_SEPERATOR]. With the defaults, two notes A and
                // B are written as "A~B".
                foreach(var a in administrationNotes) { if(fieldBuilder.Length != 0)  fieldBuilder.Append(encodingChars[REPETITION_SEPERATOR]); fieldBuilder.Append(a.ToString(encodingChars)); }
                // The buffer is reset so that it is empty again for the next field's pending
                // separators.
                builder.Append(fieldBuilder); fieldBuilder = new StringBuilder();
            } else fieldBuilder.Append(fS);
            // Field 10 uses the same flush-then-join steps as field 9, joining XCN elements.
            if(administeringProvider != null && administeringProvider.Count() > 0) {
                fieldBuilder.Append(fS); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder();
                // With the default delimiters, two providers P and Q are written as "|P~Q" after
                // any pending separators.
                foreach(var a in administeringProvider) { if(fieldBuilder.Length != 0)  fieldBuilder.Append(encodingChars[REPETITION_SEPERATOR]); fieldBuilder.Append(a.ToString(encodingChars)); }
                builder.Append(fieldBuilder); fieldBuilder = new StringBuilder();
            } else fieldBuilder.Append(fS);
            // Fields 11 to 14 return to the pending pattern. Each value's ToString receives the
            // same encodingChars as the segment.
            if(administeredAtLocation != null) { fieldBuilder.Append(fS); fieldBuilder.Append(administeredAtLocation.ToString(encodingChars)); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder(); }
            else fieldBuilder.Append(fS);
            if(administeredPerTimeUnit != null) { fieldBuilder.Append(fS); fieldBuilder.Append(administeredPerTimeUnit.ToString(encodingChars)); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder(); }
            else fieldBuilder.Append(fS);
            if(administeredStrength != null) { fieldBuilder.Append(fS); fieldBuilder.Append(administeredStrength.ToString(encodingChars)); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder(); }
            else fieldBuilder.Append(fS);
            if(administeredStrengthUnits != null) { fieldBuilder.Append(fS); fieldBuilder.Append(administeredStrengthUnits.ToString(encodingChars)); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder(); }
            else fieldBuilder.Append(fS);
            // Fields 15 to 19 are each written only when their array has elements. An empty
            // lot-number array followed by a filled expiration-date array still leaves an empty
            // field 15 in place.
            if(substanceLotNumber != null && substanceLotNumber.Count() > 0) {
                fieldBuilder.Append(fS); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder();
                foreach(var a in substanceLotNumber) { if(fieldBuilder.Length != 0)  fieldBuilder.Append(encodingChars[REPETITION_SEPERATOR]); fieldBuilder.Append(a.ToString(encodingChars)); }
                builder.Append(fieldBuilder); fieldBuilder = new StringBuilder();
            } else fieldBuilder.Append(fS);
            // Field 16 repetitions are joined the same way, from DTM elements.
            if(substanceExpirationDate != null && substanceExpirationDate.Count() > 0) {
                fieldBuilder.Append(fS); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder();
                foreach(var a in substanceExpirationDate) { if(fieldBuilder.Length != 0)  fieldBuilder.Append(encodingChars[REPETITION_SEPERATOR]); fieldBuilder.Append(a.ToString(encodingChars)); }
                builder.Append(fieldBuilder); fieldBuilder = new StringBuilder();
            } else fieldBuilder.Append(fS);
            // Field 17 repetitions are joined from CWE elements.
            if(substanceManufacturerName != null && substanceManufacturerName.Count() > 0) {
                fieldBuilder.Append(fS); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder();
                foreach(var a in substanceManufacturerName) { if(fieldBuilder.Length != 0)  fieldBuilder.Append(encodingChars[REPETITION_SEPERATOR]); fieldBuilder.Append(a.ToString(encodingChars)); }
                builder.Append(fieldBuilder); fieldBuilder = new StringBuilder();
            } else fieldBuilder.Append(fS);
            // Field 18 repetitions are joined from CWE elements.
            if(substanceTreatmentRefusalReason != null && substanceTreatmentRefusalReason.Count() > 0) {
                fieldBuilder.Append(fS); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder();
                foreach(var a in substanceTreatmentRefusalReason) { if(fieldBuilder.Length != 0)  fieldBuilder.Append(encodingChars[REPETITION_SEPERATOR]); fieldBuilder.Append(a.ToString(encodingChars)); }
                builder.Append(fieldBuilder); fieldBuilder = new StringBuilder();
            } else fieldBuilder.Append(fS);
            // Field 19 is the last repeating field that is written.
            if(indication != null && indication.Count() > 0) {
                fieldBuilder.Append(fS); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder();
                foreach(var a in indication) { if(fieldBuilder.Length != 0)  fieldBuilder.Append(encodingChars[REPETITION_SEPERATOR]); fieldBuilder.Append(a.ToString(encodingChars)); }
                builder.Append(fieldBuilder); fieldBuilder = new StringBuilder();
            } else fieldBuilder.Append(fS);
            // From field 20 to field 28, every field uses the pending pattern.
            if(completionStatus != null) { fieldBuilder.Append(fS); fieldBuilder.Append(completionStatus.ToString(encodingChars)); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder(); }
            else fieldBuilder.Append(fS);
            if(actionCodeRxa != null) { fieldBuilder.Append(fS); fieldBuilder.Append(actionCodeRxa.ToString(encodingChars)); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder(); }
            else fieldBuilder.Append(fS);
            if(systemEntryDateTime != null) { fieldBuilder.Append(fS); fieldBuilder.Append(systemEntryDateTime.ToString(encodingChars)); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder(); }
            else fieldBuilder.Append(fS);
            if(administeredDrugStrengthVolume != null) { fieldBuilder.Append(fS); fieldBuilder.Append(administeredDrugStrengthVolume.ToString(encodingChars)); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder(); }
            else fieldBuilder.Append(fS);
            if(administeredDrugStrengthVolumeUnits != null) { fieldBuilder.Append(fS); fieldBuilder.Append(administeredDrugStrengthVolumeUnits.ToString(encodingChars)); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder(); }
            else fieldBuilder.Append(fS);
            if(administeredBarcodeIdentifier != null) { fieldBuilder.Append(fS); fieldBuilder.Append(administeredBarcodeIdentifier.ToString(encodingChars)); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder(); }
            else fieldBuilder.Append(fS);
            if(pharmacyOrderType != null) { fieldBuilder.Append(fS); fieldBuilder.Append(pharmacyOrderType.ToString(encodingChars)); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder(); }
            else fieldBuilder.Append(fS);
            if(administerAt != null) { fieldBuilder.Append(fS); fieldBuilder.Append(administerAt.ToString(encodingChars)); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder(); }
            else fieldBuilder.Append(fS);
            // Field 28 is the last field. If the last non-null property is completionStatus, the
            // separators pending for fields 21 to 28 are never flushed, and the text ends right
            // after the field 20 value.
            if(administeredAtAddress != null) { fieldBuilder.Append(fS); fieldBuilder.Append(administeredAtAddress.ToString(encodingChars)); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder(); }
            else fieldBuilder.Append(fS);
            // Any separators still pending for empty trailing fields are discarded here.
            return builder.ToString();
        }
    }
}
