/*
 * Converts an RXD segment between its delimited text and typed properties, one property for each
 * of its 34 fields. The constructors that take text pass it to SegmentParser from the Segment base
 * class. The Parser override splits the text into fields and fills the properties by position,
 * building arrays for the fields that may repeat. The SegmentToString override walks the same
 * properties in the same order and joins them back with the field and repetition separators. The
 * properties are the only state the two methods share, so the field order in Parser and in
 * SegmentToString has to stay in step.
 */
using System.Collections.Generic;
using HL7.DataTypes;
using System.Text;
using System.Linq;
namespace HL7.Segments
{
public class RXD_Segment : Segment
{
/// <summary>
/// Leaves every property null, for building a segment in code; if nothing is set, SegmentToString
/// writes "RXD" followed by seven field separators and nothing else.
/// </summary>
public RXD_Segment()
 :base()
{
}
/// <summary>
/// Uses the usual HL7 delimiters, '|' between fields and '^', '~', '\\', '&amp;' as the encoding
/// characters in that order; the repeating fields are split with the character REPETITION_SEPERATOR
/// picks from this array.
/// </summary>
public RXD_Segment(string str)
{
 SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
}
/// <summary>
/// encodingChars must hold at least two characters, because SegmentToString reads encodingChars[REPETITION_SEPERATOR]
/// as the repetition separator.
/// </summary>
public RXD_Segment(string str, char fieldSeperator, char[] encodingChars)
{
 // Same as the constructor above, but with caller-supplied delimiters for text that does not use
 // the defaults.
 SegmentParser(str, fieldSeperator, encodingChars);
}
/// <summary>
/// First field of the segment; unlike every later field it is written with no separator of its own,
/// since the one after "RXD" already sets it apart.
/// </summary>
NM_DataType _dispenseSubIdCounter;
public NM_DataType dispenseSubIdCounter
{
get { return _dispenseSubIdCounter; }
set { _dispenseSubIdCounter = value; }
}
CWE_DataType _dispenseGiveCode;
public CWE_DataType dispenseGiveCode
{
get { return _dispenseGiveCode; }
set { _dispenseGiveCode = value; }
}
DTM_DataType _dateTimeDispensed;
public DTM_DataType dateTimeDispensed
{
get { return _dateTimeDispensed; }
set { _dateTimeDispensed = value; }
}
NM_DataType _actualDispenseAmount;
public NM_DataType actualDispenseAmount
{
get { return _actualDispenseAmount; }
set { _actualDispenseAmount = value; }
}
CWE_DataType _actualDispenseUnits;
public CWE_DataType actualDispenseUnits
{
get { return _actualDispenseUnits; }
set { _actualDispenseUnits = value; }
}
CWE_DataType _actualDosageForm;
public CWE_DataType actualDosageForm
{
get { return _actualDosageForm; }
set { _actualDosageForm = value; }
}
ST_DataType _prescriptionNumber;
public ST_DataType prescriptionNumber
{
get { return _prescriptionNumber; }
set { _prescriptionNumber = value; }
}
NM_DataType _numberOfRefillsRemaining;
public NM_DataType numberOfRefillsRemaining
{
get { return _numberOfRefillsRemaining; }
set { _numberOfRefillsRemaining = value; }
}
/// <summary>
/// Repeating field: after Parser it is an array, possibly empty but not null, and SegmentToString
/// treats a null array and an empty array alike.
/// </summary>
ST_DataType[] _dispenseNotes;
public ST_DataType[] dispenseNotes
{
get { return _dispenseNotes; }
set { _dispenseNotes = value; }
}
XCN_DataType[] _dispensingProvider;
public XCN_DataType[] dispensingProvider
{
get { return _dispensingProvider; }
set { _dispensingProvider = value; }
}
ID_DataType _substitutionStatus;
public ID_DataType substitutionStatus
{
get { return _substitutionStatus; }
set { _substitutionStatus = value; }
}
CQ_DataType _totalDailyDose;
public CQ_DataType totalDailyDose
{
get { return _totalDailyDose; }
set { _totalDailyDose = value; }
}
LA2_DataType _dispenseToLocation;
public LA2_DataType dispenseToLocation
{
get { return _dispenseToLocation; }
set { _dispenseToLocation = value; }
}
ID_DataType _needsHumanReview;
public ID_DataType needsHumanReview
{
get { return _needsHumanReview; }
set { _needsHumanReview = value; }
}
/// <summary>
/// Parser fills this from index 14 by way of dispensingInstructionsList.
/// </summary>
CWE_DataType[] _pharmacyTreatmentSupplierSSpecialDispensingInstructions;
public CWE_DataType[] pharmacyTreatmentSupplierSSpecialDispensingInstructions
{
get { return _pharmacyTreatmentSupplierSSpecialDispensingInstructions; }
set { _pharmacyTreatmentSupplierSSpecialDispensingInstructions = value; }
}
NM_DataType _actualStrength;
public NM_DataType actualStrength
{
get { return _actualStrength; }
set { _actualStrength = value; }
}
CWE_DataType _actualStrengthUnit;
public CWE_DataType actualStrengthUnit
{
get { return _actualStrengthUnit; }
set { _actualStrengthUnit = value; }
}
ST_DataType[] _substanceLotNumber;
public ST_DataType[] substanceLotNumber
{
get { return _substanceLotNumber; }
set { _substanceLotNumber = value; }
}
DTM_DataType[] _substanceExpirationDate;
public DTM_DataType[] substanceExpirationDate
{
get { return _substanceExpirationDate; }
set { _substanceExpirationDate = value; }
}
CWE_DataType[] _substanceManufacturerName;
public CWE_DataType[] substanceManufacturerName
{
get { return _substanceManufacturerName; }
set { _substanceManufacturerName = value; }
}
CWE_DataType[] _indication;
public CWE_DataType[] indication
{
get { return _indication; }
set { _indication = value; }
}
NM_DataType _dispensePackageSize;
public NM_DataType dispensePackageSize
{
get { return _dispensePackageSize; }
set { _dispensePackageSize = value; }
}
CWE_DataType _dispensePackageSizeUnit;
public CWE_DataType dispensePackageSizeUnit
{
get { return _dispensePackageSizeUnit; }
set { _dispensePackageSizeUnit = value; }
}
ID_DataType _dispensePackageMethod;
public ID_DataType dispensePackageMethod
{
get { return _dispensePackageMethod; }
set { _dispensePackageMethod = value; }
}
CWE_DataType[] _supplementaryCode;
public CWE_DataType[] supplementaryCode
{
get { return _supplementaryCode; }
set { _supplementaryCode = value; }
}
CWE_DataType _initiatingLocation;
public CWE_DataType initiatingLocation
{
get { return _initiatingLocation; }
set { _initiatingLocation = value; }
}
CWE_DataType _packagingAssemblyLocation;
public CWE_DataType packagingAssemblyLocation
{
get { return _packagingAssemblyLocation; }
set { _packagingAssemblyLocation = value; }
}
NM_DataType _actualDrugStrengthVolume;
public NM_DataType actualDrugStrengthVolume
{
get { return _actualDrugStrengthVolume; }
set { _actualDrugStrengthVolume = value; }
}
CWE_DataType _actualDrugStrengthVolumeUnits;
public CWE_DataType actualDrugStrengthVolumeUnits
{
get { return _actualDrugStrengthVolumeUnits; }
set { _actualDrugStrengthVolumeUnits = value; }
}
CWE_DataType _dispenseToPharmacy;
public CWE_DataType dispenseToPharmacy
{
get { return _dispenseToPharmacy; }
set { _dispenseToPharmacy = value; }
}
XAD_DataType _dispenseToPharmacyAddress;
public XAD_DataType dispenseToPharmacyAddress
{
get { return _dispenseToPharmacyAddress; }
set { _dispenseToPharmacyAddress = value; }
}
ID_DataType _pharmacyOrderType;
public ID_DataType pharmacyOrderType
{
get { return _pharmacyOrderType; }
set { _pharmacyOrderType = value; }
}
CWE_DataType _dispenseType;
public CWE_DataType dispenseType
{
get { return _dispenseType; }
set { _dispenseType = value; }
}
/// <summary>
/// Last field handled (index 33 in Parser); anything after it in the input text is not stored.
/// </summary>
XTN_DataType[] _pharmacyPhoneNumber;
public XTN_DataType[] pharmacyPhoneNumber
{
get { return _pharmacyPhoneNumber; }
set { _pharmacyPhoneNumber = value; }
}
/// <summary>
/// Fills the properties from the segment text by position, building a new typed value from each
/// non-empty field with the same encodingChars.
/// </summary>
protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
{
// Repetitions are gathered in these lists during the loop and turned into arrays only afterwards,
// so every repeating property ends up as an array even when its field is missing or empty.
List<ST_DataType> dispenseNotesList = new List<ST_DataType>();
List<XCN_DataType> dispensingProviderList = new List<XCN_DataType>();
List<CWE_DataType> dispensingInstructionsList = new List<CWE_DataType>();
List<ST_DataType> substanceLotNumberList = new List<ST_DataType>();
List<DTM_DataType> substanceExpirationDateList = new List<DTM_DataType>();
List<CWE_DataType> substanceManufacturerNameList = new List<CWE_DataType>();
List<CWE_DataType> indicationList = new List<CWE_DataType>();
List<CWE_DataType> supplementaryCodeList = new List<CWE_DataType>();
List<XTN_DataType> pharmacyPhoneNumberList = new List<XTN_DataType>();

// fields[0] is the value that SegmentToString writes first, right after "RXD" and the separator,
// so index i here is the (i+1)th field of the segment.
string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);
// Only indices 0 to 33 have a branch; any further fields are read but dropped.
for(int i=0; i < fields.Length; i++ )
{
// Empty fields are skipped, so a scalar property keeps its current value (null on a new instance)
// and no repetition is added; for example, fields "1", "" and "x" set dispenseSubIdCounter, leave
// dispenseGiveCode alone and build dateTimeDispensed from "x".
if (fields[i]!="")
{
// The repeating branches (indices 8, 9, 14, 17 to 20, 24 and 33) split on the repetition separator
// and keep empty pieces, as String.Split does by default: with '~' as that separator, "a~~b"
// yields three entries, the middle one built from an empty string.
if ( i == 0 ) { dispenseSubIdCounter = new NM_DataType(fields[i], encodingChars, false); }
else if ( i == 1 ) { dispenseGiveCode = new CWE_DataType(fields[i], encodingChars, false); }
else if ( i == 2 ) { dateTimeDispensed = new DTM_DataType(fields[i], encodingChars, false); }
else if ( i == 3 ) { actualDispenseAmount = new NM_DataType(fields[i], encodingChars, false); }
else if ( i == 4 ) { actualDispenseUnits = new CWE_DataType(fields[i], encodingChars, false); }
else if ( i == 5 ) { actualDosageForm = new CWE_DataType(fields[i], encodingChars, false); }
else if ( i == 6 ) { prescriptionNumber = new ST_DataType(fields[i], encodingChars, false); }
else if ( i == 7 ) { numberOfRefillsRemaining = new NM_DataType(fields[i], encodingChars, false); }
else if ( i == 8 ) { foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) dispenseNotesList.Add(new ST_DataType(rep, encodingChars, false)); }
else if ( i == 9 ) { foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) dispensingProviderList.Add(new XCN_DataType(rep, encodingChars, false)); }
else if ( i == 10 ) { substitutionStatus = new ID_DataType(fields[i], encodingChars, false); }
else if ( i == 11 ) { totalDailyDose = new CQ_DataType(fields[i], encodingChars, false); }
else if ( i == 12 ) { dispenseToLocation = new LA2_DataType(fields[i], encodingChars, false); }
else if ( i == 13 ) { needsHumanReview = new ID_DataType(fields[i], encodingChars, false); }
else if ( i == 14 ) { foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) dispensingInstructionsList.Add(new CWE_DataType(rep, encodingChars, false)); }
else if ( i == 15 ) { actualStrength = new NM_DataType(fields[i], encodingChars, false); }
else if ( i == 16 ) { actualStrengthUnit = new CWE_DataType(fields[i], encodingChars, false); }
else if ( i == 17 ) { foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) substanceLotNumberList.Add(new ST_DataType(rep, encodingChars, false)); }
else if ( i == 18 ) { foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) substanceExpirationDateList.Add(new DTM_DataType(rep, encodingChars, false)); }
else if ( i == 19 ) { foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) substanceManufacturerNameList.Add(new CWE_DataType(rep, encodingChars, false)); }
else if ( i == 20 ) { foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) indicationList.Add(new CWE_DataType(rep, encodingChars, false)); }
else if ( i == 21 ) { dispensePackageSize = new NM_DataType(fields[i], encodingChars, false); }
else if ( i == 22 ) { dispensePackageSizeUnit = new CWE_DataType(fields[i], encodingChars, false); }
else if ( i == 23 ) { dispensePackageMethod = new ID_DataType(fields[i], encodingChars, false); }
else if ( i == 24 ) { foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) supplementaryCodeList.Add(new CWE_DataType(rep, encodingChars, false)); }
else if ( i == 25 ) { initiatingLocation = new CWE_DataType(fields[i], encodingChars, false); }
else if ( i == 26 ) { packagingAssemblyLocation = new CWE_DataType(fields[i], encodingChars, false); }
else if ( i == 27 ) { actualDrugStrengthVolume = new NM_DataType(fields[i], encodingChars, false); }
else if ( i == 28 ) { actualDrugStrengthVolumeUnits = new CWE_DataType(fields[i], encodingChars, false); }
else if ( i == 29 ) { dispenseToPharmacy = new CWE_DataType(fields[i], encodingChars, false); }
else if ( i == 30 ) { dispenseToPharmacyAddress = new XAD_DataType(fields[i], encodingChars, false); }
else if ( i == 31 ) { pharmacyOrderType = new ID_DataType(fields[i], encodingChars, false); }
else if ( i == 32 ) { dispenseType = new CWE_DataType(fields[i], encodingChars, false); }
else if ( i == 33 ) { foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) pharmacyPhoneNumberList.Add(new XTN_DataType(rep, encodingChars, false)); }
}// end if (fields[i]!="")
}// end for(int i=0; i < fields.Length; i++ )
// These assignments run even when a field was absent, so they replace any arrays already on the
// object with empty ones, unlike the scalar properties, which are only set when their field has
// text.
dispenseNotes=dispenseNotesList.ToArray();
dispensingProvider=dispensingProviderList.ToArray();
pharmacyTreatmentSupplierSSpecialDispensingInstructions=dispensingInstructionsList.ToArray();
substanceLotNumber=substanceLotNumberList.ToArray();
substanceExpirationDate=substanceExpirationDateList.ToArray();
substanceManufacturerName=substanceManufacturerNameList.ToArray();
indication=indicationList.ToArray();
supplementaryCode=supplementaryCodeList.ToArray();
pharmacyPhoneNumber=pharmacyPhoneNumberList.ToArray();
}//end protected override void Parser

/// <summary>
/// Writes a separator and then the value for each field, in the same order as Parser's indices.
/// Separators for most empty fields are held back in field and are written only when a later field
/// with a value flushes them. That keeps empty fields between values in their places and leaves off
/// empty fields at the end. For example, with only dispenseSubIdCounter = 1 and
/// numberOfRefillsRemaining = 2 the result is "RXD|1|||||||2"; with only the first set it is
/// "RXD|1||||||".
/// </summary>
protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
{
   // segment holds the finished text; field is a scratch buffer for the current field plus any
   // separators held back from earlier empty fields.
   StringBuilder segment = new StringBuilder();

   StringBuilder field = new StringBuilder();

   char separator = fieldSeperator;

   // RXD
   segment.Append("RXD" + separator );

   // When the first field is null nothing is written for it, which still leaves its place marked
   // by the separator after "RXD".
   if ( dispenseSubIdCounter != null )
   {
   field.Append(dispenseSubIdCounter.ToString(encodingChars, false));
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   segment.Append(field);
   field=new StringBuilder();
   }

   // From here on each field writes its own leading separator, so a value lands after the right
   // number of separators even when earlier fields were empty.
   if ( dispenseGiveCode != null )
   {
   field.Append(separator);
   field.Append(dispenseGiveCode.ToString(encodingChars, false));
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   // Empty dispenseGiveCode, dateTimeDispensed and actualDispenseAmount, like prescriptionNumber
   // below, write their separator straight away instead of holding it back.
   field.Append(separator);
   segment.Append(field);
   field=new StringBuilder();
   }

   if ( dateTimeDispensed != null )
   {
   field.Append(separator);
   field.Append(dateTimeDispensed.ToString(encodingChars, false));
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   field.Append(separator);
   segment.Append(field);
   field=new StringBuilder();
   }

   if ( actualDispenseAmount != null )
   {
   field.Append(separator);
   field.Append(actualDispenseAmount.ToString(encodingChars, false));
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   field.Append(separator);
   segment.Append(field);
   field=new StringBuilder();
   }

   if ( actualDispenseUnits != null )
   {
   field.Append(separator);
   field.Append(actualDispenseUnits.ToString(encodingChars, false));
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   // The separator stays in field without being flushed; the next field with a value appends its
   // own separator and value to the same buffer and writes it all at once, so field must not be
   // reset in this branch.
   field.Append(separator);
   }

   if ( actualDosageForm != null )
   {
   field.Append(separator);
   field.Append(actualDosageForm.ToString(encodingChars, false));
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   field.Append(separator);
   }

   if ( prescriptionNumber != null )
   {
   field.Append(separator);
   field.Append(prescriptionNumber.ToString(encodingChars, false));
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   // This branch also flushes the separators held back by actualDispenseUnits and
   // actualDosageForm, so the places of the first seven fields are always written even when all of
   // them are empty.
   field.Append(separator);
   segment.Append(field);
   field=new StringBuilder();
   }

   if ( numberOfRefillsRemaining != null )
   {
   field.Append(separator);
   field.Append(numberOfRefillsRemaining.ToString(encodingChars, false));
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   // From here to the end, every empty field only adds to the held-back separators; if no later
   // field has a value they are never appended, so the text ends at the last field that has one.
   field.Append(separator);
   }

   // Count here is the System.Linq extension on the array; a null or empty array gets the same
   // held-back separator as an empty scalar field.
   if ( dispenseNotes != null && dispenseNotes.Count () != 0 )
   {
   // The held-back separators and this field's own separator are flushed before the loop and field
   // is emptied, so inside the loop field holds only this field's repetitions.
   field.Append(separator);
   segment.Append(field);
   field=new StringBuilder();
   foreach (ST_DataType z in dispenseNotes)
   {
   // Because field was just emptied, its length is zero until a repetition has been written, which
   // puts the repetition separator between repetitions and not before the first: notes "a" and "b"
   // with '~' come out as "|a~b".
   if (field.Length != 0 )
   {
   // encodingChars[REPETITION_SEPERATOR] is the repetition separator, given the order of the encoding characters.
   field.Append(encodingChars[REPETITION_SEPERATOR]);
   }
   field.Append(z.ToString(encodingChars, false));
   }// end foreach
   // Flushing and resetting here means the next field starts with an empty buffer.
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   field.Append(separator);
   }

   if ( dispensingProvider != null && dispensingProvider.Count () != 0 )
   {
   field.Append(separator);
   segment.Append(field);
   field=new StringBuilder();
   foreach (XCN_DataType z in dispensingProvider)
   {
   if (field.Length != 0 )
   {
   field.Append(encodingChars[REPETITION_SEPERATOR]);
   }
   field.Append(z.ToString(encodingChars, false));
   }// end foreach
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   field.Append(separator);
   }

   if ( substitutionStatus != null )
   {
   field.Append(separator);
   field.Append(substitutionStatus.ToString(encodingChars, false));
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   field.Append(separator);
   }

   if ( totalDailyDose != null )
   {
   field.Append(separator);
   field.Append(totalDailyDose.ToString(encodingChars, false));
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   field.Append(separator);
   }

   if ( dispenseToLocation != null )
   {
   field.Append(separator);
   field.Append(dispenseToLocation.ToString(encodingChars, false));
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   field.Append(separator);
   }

   if ( needsHumanReview != null )
   {
   field.Append(separator);
   field.Append(needsHumanReview.ToString(encodingChars, false));
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   field.Append(separator);
   }

   if ( pharmacyTreatmentSupplierSSpecialDispensingInstructions != null && pharmacyTreatmentSupplierSSpecialDispensingInstructions.Count () != 0 )
   {
   field.Append(separator);
   segment.Append(field);
   field=new StringBuilder();
   foreach (CWE_DataType z in pharmacyTreatmentSupplierSSpecialDispensingInstructions)
   {
   if (field.Length != 0 )
   {
   field.Append(encodingChars[REPETITION_SEPERATOR]);
   }
   field.Append(z.ToString(encodingChars, false));
   }// end foreach
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   field.Append(separator);
   }

   if ( actualStrength != null )
   {
   field.Append(separator);
   field.Append(actualStrength.ToString(encodingChars, false));
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   field.Append(separator);
   }

   if ( actualStrengthUnit != null )
   {
   field.Append(separator);
   field.Append(actualStrengthUnit.ToString(encodingChars, false));
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   field.Append(separator);
   }

   if ( substanceLotNumber != null && substanceLotNumber.Count () != 0 )
   {
   field.Append(separator);
   segment.Append(field);
   field=new StringBuilder();
   foreach (ST_DataType z in substanceLotNumber)
   {
   if (field.Length != 0 )
   {
   field.Append(encodingChars[REPETITION_SEPERATOR]);
   }
   field.Append(z.ToString(encodingChars, false));
   }// end foreach
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   field.Append(separator);
   }

   // Expiration dates are a separate array from lot numbers, and each is written in its own order;
   // nothing here pairs the nth date with the nth lot.
   if ( substanceExpirationDate != null && substanceExpirationDate.Count () != 0 )
   {
   field.Append(separator);
   segment.Append(field);
   field=new StringBuilder();
   foreach (DTM_DataType z in substanceExpirationDate)
   {
   if (field.Length != 0 )
   {
   field.Append(encodingChars[REPETITION_SEPERATOR]);
   }
   field.Append(z.ToString(encodingChars, false));
   }// end foreach
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   field.Append(separator);
   }

   if ( substanceManufacturerName != null && substanceManufacturerName.Count () != 0 )
   {
   field.Append(separator);
   segment.Append(field);
   field=new StringBuilder();
   foreach (CWE_DataType z in substanceManufacturerName)
   {
   if (field.Length != 0 )
   {
   field.Append(encodingChars[REPETITION_SEPERATOR]);
   }
   field.Append(z.ToString(encodingChars, false));
   }// end foreach
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   field.Append(separator);
   }

   if ( indication != null && indication.Count () != 0 )
   {
   field.Append(separator);
   segment.Append(field);
   field=new StringBuilder();
   foreach (CWE_DataType z in indication)
   {
   if (field.Length != 0 )
   {
   field.Append(encodingChars[REPETITION_SEPERATOR]);
   }
   field.Append(z.ToString(encodingChars, false));
   }// end foreach
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   field.Append(separator);
   }

   if ( dispensePackageSize != null )
   {
   field.Append(separator);
   field.Append(dispensePackageSize.ToString(encodingChars, false));
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   field.Append(separator);
   }

   if ( dispensePackageSizeUnit != null )
   {
   field.Append(separator);
   field.Append(dispensePackageSizeUnit.ToString(encodingChars, false));
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   field.Append(separator);
   }

   if ( dispensePackageMethod != null )
   {
   field.Append(separator);
   field.Append(dispensePackageMethod.ToString(encodingChars, false));
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   field.Append(separator);
   }

   if ( supplementaryCode != null && supplementaryCode.Count () != 0 )
   {
   field.Append(separator);
   segment.Append(field);
   field=new StringBuilder();
   foreach (CWE_DataType z in supplementaryCode)
   {
   if (field.Length != 0 )
   {
   field.Append(encodingChars[REPETITION_SEPERATOR]);
   }
   field.Append(z.ToString(encodingChars, false));
   }// end foreach
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   field.Append(separator);
   }

   if ( initiatingLocation != null )
   {
   field.Append(separator);
   field.Append(initiatingLocation.ToString(encodingChars, false));
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   field.Append(separator);
   }

   if ( packagingAssemblyLocation != null )
   {
   field.Append(separator);
   field.Append(packagingAssemblyLocation.ToString(encodingChars, false));
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   field.Append(separator);
   }

   if ( actualDrugStrengthVolume != null )
   {
   field.Append(separator);
   field.Append(actualDrugStrengthVolume.ToString(encodingChars, false));
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   field.Append(separator);
   }

   if ( actualDrugStrengthVolumeUnits != null )
   {
   field.Append(separator);
   field.Append(actualDrugStrengthVolumeUnits.ToString(encodingChars, false));
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   field.Append(separator);
   }

   if ( dispenseToPharmacy != null )
   {
   field.Append(separator);
   field.Append(dispenseToPharmacy.ToString(encodingChars, false));
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   field.Append(separator);
   }

   if ( dispenseToPharmacyAddress != null )
   {
   field.Append(separator);
   field.Append(dispenseToPharmacyAddress.ToString(encodingChars, false));
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   field.Append(separator);
   }

   if ( pharmacyOrderType != null )
   {
   field.Append(separator);
   field.Append(pharmacyOrderType.ToString(encodingChars, false));
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   field.Append(separator);
   }

   if ( dispenseType != null )
   {
   field.Append(separator);
   field.Append(dispenseType.ToString(encodingChars, false));
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   field.Append(separator);
   }

   // Last field written (index 33 in Parser); same repeating pattern as the ones above.
   if ( pharmacyPhoneNumber != null && pharmacyPhoneNumber.Count () != 0 )
   {
   field.Append(separator);
   segment.Append(field);
   field=new StringBuilder();
   foreach (XTN_DataType z in pharmacyPhoneNumber)
   {
   if (field.Length != 0 )
   {
   field.Append(encodingChars[REPETITION_SEPERATOR]);
   }
   field.Append(z.ToString(encodingChars, false));
   }// end foreach
   segment.Append(field);
   field=new StringBuilder();
   }else
   {
   // Nothing flushes field after this point, so this separator and any held back from the empty
   // fields before it are not written.
   field.Append(separator);
   }
   // Only segment is returned, with no segment terminator appended here.
   return segment.ToString();
}//end protected override string SegmentToString
}// end public class RXD_Segment : Segment
}// end namespace HL7.Segments
