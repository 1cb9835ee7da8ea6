/*
 * Converts an RXG segment between its delimited text and thirty typed properties, six of which are
 * repeating arrays. Parser walks the split fields by index and skips empty ones. It builds a typed
 * value from each field's text and collects repetitions in lists that become arrays at the end.
 * SegmentToString writes the header and then each field behind a field separator. It keeps the
 * separators of null fields in field_builder, and a run of empty fields reaches the output only
 * when a later field has a value or when RXG-4, RXG-5 or RXG-7 flushes it. Delimiters are passed
 * to each method rather than stored.
 */
using HL7.DataTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Segments {
  /// <summary>
  /// RXG-9, RXG-13 and RXG-19 to RXG-22 are arrays; every other property holds one value or null.
  /// </summary>
  public class RXG_Segment:Segment {
    //characteristics of segment with name 'RXG'

    #region Ctors
    public RXG_Segment() { }

    /// <summary>
    /// Uses '|' between fields and passes '^', '~', '\\', '&amp;' as encodingChars. Parser and
    /// SegmentToString pick the repetition character from this array by the index
    /// REPETITION_SEPERATOR.
    /// </summary>
    public RXG_Segment(string str) {
      SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
    }

    /// <summary>
    /// encodingChars must have at least two entries, because SegmentToString reads encodingChars[REPETITION_SEPERATOR]
    /// whenever a repeating field has elements.
    /// </summary>
    public RXG_Segment(string str, char fieldSeperator, char[] encodingChars) {
      SegmentParser(str, fieldSeperator, encodingChars);
    }
    #endregion

    //fields of segment
    #region Properties
    //RXG_1 : Give Sub-ID Counter : NM
    public NM_DataType giveSubIdCounter { get; set; }

    //RXG_2 : Dispense Sub-ID Counter : NM
    public NM_DataType dispenseSubIdCounter { get; set; }

    //RXG_3 : Quantity/Timing : string
    public string quantityTiming { get; set; }

    //RXG_4 : Give Code : CWE
    public CWE_DataType giveCode { get; set; }

    //RXG_5 : Give Amount - Minimum : NM
    public NM_DataType giveAmountMinimum { get; set; }

    //RXG_6 : Give Amount - Maximum : NM
    public NM_DataType giveAmountMaximum { get; set; }

    //RXG_7 : Give Units : CWE
    public CWE_DataType giveUnits { get; set; }

    //RXG_8 : Give Dosage Form : CWE
    public CWE_DataType giveDosageForm { get; set; }

    //RXG_9 : Administration Notes : CWE
    public CWE_DataType[] administrationNotes { get; set; }

    //RXG_10 : Substitution Status : ID
    public ID_DataType substitutionStatus { get; set; }

    //RXG_11 : Dispense-To Location : LA2
    public LA2_DataType dispenseToLocation { get; set; }

    //RXG_12 : Needs Human Review : ID
    public ID_DataType needsHumanReview { get; set; }

    //RXG_13 : Pharmacy/Treatment Supplier's Special Administration Instructions : CWE
    public CWE_DataType[] pharmacyTreatmentSupplierSSpecialAdministrationInstructions { get; set; }

    //RXG_14 : Give Per (Time Unit) : ST
    public ST_DataType givePerTimeUnit { get; set; }

    //RXG_15 : Give Rate Amount : ST
    public ST_DataType giveRateAmount { get; set; }

    //RXG_16 : Give Rate Units : CWE
    public CWE_DataType giveRateUnits { get; set; }

    //RXG_17 : Give Strength : NM
    public NM_DataType giveStrength { get; set; }

    //RXG_18 : Give Strength Units : CWE
    public CWE_DataType giveStrengthUnits { get; set; }

    //RXG_19 : Substance Lot Number : ST
    public ST_DataType[] substanceLotNumber { get; set; }

    //RXG_20 : Substance Expiration Date : DTM
    public DTM_DataType[] substanceExpirationDate { get; set; }

    //RXG_21 : Substance Manufacturer Name : CWE
    public CWE_DataType[] substanceManufacturerName { get; set; }

    //RXG_22 : Indication : CWE
    public CWE_DataType[] indication { get; set; }

    //RXG_23 : Give Drug Strength Volume : NM
    public NM_DataType giveDrugStrengthVolume { get; set; }

    //RXG_24 : Give Drug Strength Volume Units : CWE
    public CWE_DataType giveDrugStrengthVolumeUnits { get; set; }

    //RXG_25 : Give Barcode Identifier : CWE
    public CWE_DataType giveBarcodeIdentifier { get; set; }

    //RXG_26 : Pharmacy Order Type : ID
    public ID_DataType pharmacyOrderType { get; set; }

    //RXG_27 : Dispense To Pharmacy : CWE
    public CWE_DataType dispenseToPharmacy { get; set; }

    //RXG_28 : Dispense To Pharmacy Address : XAD
    public XAD_DataType dispenseToPharmacyAddress { get; set; }

    //RXG_29 : Deliver to Patient Location : PL
    public PL_DataType deliverToPatientLocation { get; set; }

    //RXG_30 : Deliver to Address : XAD
    public XAD_DataType deliverToAddress { get; set; }

    #endregion

    //override abstract methods
    protected override void Parser(string str, char fieldSeperator, char[] encodingChars) {
      // Each list gathers one repeating field's repetitions. The ToArray calls after the loop
      // leave all six array properties non-null, empty when their field was missing or empty.
      // SegmentToString treats an empty array like null, so either case writes only a separator.
      List<CWE_DataType> administrationNotes_builder = new List<CWE_DataType>();
      List<CWE_DataType> pharmacyTreatmentSupplierSSpecialAdministrationInstructions_builder = new List<CWE_DataType>();
      List<ST_DataType> substanceLotNumber_builder = new List<ST_DataType>();
      List<DTM_DataType> substanceExpirationDate_builder = new List<DTM_DataType>();
      List<CWE_DataType> substanceManufacturerName_builder = new List<CWE_DataType>();
      List<CWE_DataType> indication_builder = new List<CWE_DataType>();

      // The loop maps index 0 to RXG-1 through index 29 to RXG-30. Fields beyond index 29 match no
      // branch and are dropped.
      string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);

      // Repeating branches use string.Split, which keeps empty pieces. With '~' as the repetition
      // character, "a~~b" in RXG-9 gives three CWE values, the middle one built from an empty
      // string.
      for (int i = 0; i < fields.Length; i++) {
        // Skipping leaves a single-valued property at its current value (null on a fresh instance)
        // and a repeating field's list empty.
        if (fields[i] == "")
          continue;

        // Each branch hands the field text to the data type constructor. The repeating branches
        // split the field on the repetition character and add one element per repetition.
        if (i == 0)
          giveSubIdCounter = new NM_DataType(fields[i], encodingChars);
        else if (i == 1)
          dispenseSubIdCounter = new NM_DataType(fields[i], encodingChars);
        else if (i == 2)
          quantityTiming = fields[i];
        else if (i == 3)
          giveCode = new CWE_DataType(fields[i], encodingChars);
        else if (i == 4)
          giveAmountMinimum = new NM_DataType(fields[i], encodingChars);
        else if (i == 5)
          giveAmountMaximum = new NM_DataType(fields[i], encodingChars);
        else if (i == 6)
          giveUnits = new CWE_DataType(fields[i], encodingChars);
        else if (i == 7)
          giveDosageForm = new CWE_DataType(fields[i], encodingChars);
        else if (i == 8)
          foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) administrationNotes_builder.Add(new CWE_DataType(rep, encodingChars));
        else if (i == 9)
          substitutionStatus = new ID_DataType(fields[i], encodingChars);
        else if (i == 10)
          dispenseToLocation = new LA2_DataType(fields[i], encodingChars);
        else if (i == 11)
          needsHumanReview = new ID_DataType(fields[i], encodingChars);
        else if (i == 12)
          foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) pharmacyTreatmentSupplierSSpecialAdministrationInstructions_builder.Add(new CWE_DataType(rep, encodingChars));
        else if (i == 13)
          givePerTimeUnit = new ST_DataType(fields[i], encodingChars);
        else if (i == 14)
          giveRateAmount = new ST_DataType(fields[i], encodingChars);
        else if (i == 15)
          giveRateUnits = new CWE_DataType(fields[i], encodingChars);
        else if (i == 16)
          giveStrength = new NM_DataType(fields[i], encodingChars);
        else if (i == 17)
          giveStrengthUnits = new CWE_DataType(fields[i], encodingChars);
        else if (i == 18)
          foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) substanceLotNumber_builder.Add(new ST_DataType(rep, encodingChars));
        else if (i == 19)
          foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) substanceExpirationDate_builder.Add(new DTM_DataType(rep, encodingChars));
        else if (i == 20)
          foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) substanceManufacturerName_builder.Add(new CWE_DataType(rep, encodingChars));
        else if (i == 21)
          foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) indication_builder.Add(new CWE_DataType(rep, encodingChars));
        else if (i == 22)
          giveDrugStrengthVolume = new NM_DataType(fields[i], encodingChars);
        else if (i == 23)
          giveDrugStrengthVolumeUnits = new CWE_DataType(fields[i], encodingChars);
        else if (i == 24)
          giveBarcodeIdentifier = new CWE_DataType(fields[i], encodingChars);
        else if (i == 25)
          pharmacyOrderType = new ID_DataType(fields[i], encodingChars);
        else if (i == 26)
          dispenseToPharmacy = new CWE_DataType(fields[i], encodingChars);
        else if (i == 27)
          dispenseToPharmacyAddress = new XAD_DataType(fields[i], encodingChars);
        else if (i == 28)
          deliverToPatientLocation = new PL_DataType(fields[i], encodingChars);
        else if (i == 29)
          deliverToAddress = new XAD_DataType(fields[i], encodingChars);
      }

      //use this to convert stuff that was REPEATABLE
      administrationNotes = administrationNotes_builder.ToArray();
      pharmacyTreatmentSupplierSSpecialAdministrationInstructions = pharmacyTreatmentSupplierSSpecialAdministrationInstructions_builder.ToArray();
      substanceLotNumber = substanceLotNumber_builder.ToArray();
      substanceExpirationDate = substanceExpirationDate_builder.ToArray();
      substanceManufacturerName = substanceManufacturerName_builder.ToArray();
      indication = indication_builder.ToArray();
    }

    /// <summary>
    /// Worked case with every property null: the header gives "RXG|" and RXG-2 and RXG-3 buffer
    /// "||". RXG-4 adds one separator and flushes, RXG-5 flushes one, RXG-6 buffers one and RXG-7
    /// flushes two. The result is "RXG|||||||", and the separators for RXG-8 to RXG-30 stay in the
    /// buffer and are never written.
    /// </summary>
    protected override string SegmentToString(char fieldSeperator, char[] encodingChars) {
      StringBuilder building = new StringBuilder();
      StringBuilder field_builder = new StringBuilder();
      char separator = fieldSeperator;

      // The separator after the header is the one in front of RXG-1, so RXG-1 below appends no
      // separator of its own and writes nothing when null.
      building.Append("RXG" + separator);

      if (giveSubIdCounter != null) {
        field_builder.Append(giveSubIdCounter.ToString(encodingChars));
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }

      // From RXG-2 on, a present field appends its separator after any separators still buffered
      // by earlier null fields. It then flushes them all together, which keeps each value at its
      // own position.
      if (dispenseSubIdCounter != null) {
        field_builder.Append(separator);
        field_builder.Append(dispenseSubIdCounter.ToString(encodingChars));
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }
      else
        field_builder.Append(separator);

      // RXG-3 is held as a raw string, so it is written back as the text that was read, without
      // going through encodingChars.
      if (quantityTiming != null) {
        field_builder.Append(separator);
        field_builder.Append(quantityTiming);
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }
      else
        field_builder.Append(separator);

      // Example: with RXG-2 and RXG-3 null and RXG-4 writing "X", the buffer holds "||". This
      // branch makes it "|||X", and the output becomes "RXG||||X", with X in the fourth field.
      if (giveCode != null) {
        field_builder.Append(separator);
        field_builder.Append(giveCode.ToString(encodingChars));
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }
      else {
        // Unlike most null fields, a null RXG-4 flushes the buffer at once, so the output always
        // reaches the RXG-4 slot even when nothing after it is set.
        field_builder.Append(separator);
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }

      if (giveAmountMinimum != null) {
        field_builder.Append(separator);
        field_builder.Append(giveAmountMinimum.ToString(encodingChars));
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }
      else {
        // A null RXG-5 also flushes immediately, the same as RXG-4.
        field_builder.Append(separator);
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }

      // A null RXG-6 only buffers its separator, which RXG-7 then flushes whether or not RXG-7 has
      // a value.
      if (giveAmountMaximum != null) {
        field_builder.Append(separator);
        field_builder.Append(giveAmountMaximum.ToString(encodingChars));
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }
      else
        field_builder.Append(separator);

      if (giveUnits != null) {
        field_builder.Append(separator);
        field_builder.Append(giveUnits.ToString(encodingChars));
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }
      else {
        // After this flush the result holds at least seven separators after "RXG". From here on,
        // every null field only buffers.
        field_builder.Append(separator);
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }

      if (giveDosageForm != null) {
        field_builder.Append(separator);
        field_builder.Append(giveDosageForm.ToString(encodingChars));
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }
      else
        field_builder.Append(separator);

      // The separator and any buffered ones are flushed first, so field_builder starts empty and
      // its Length shows whether an element came before. Two notes whose ToString gives "a" and
      // "b" become "|a~b" when '~' is the repetition character.
      if (administrationNotes != null && administrationNotes.Count() != 0) {
        field_builder.Append(separator);
        building.Append(field_builder);
        field_builder = new StringBuilder();
        foreach (CWE_DataType administrationNotes_element in administrationNotes) {
          // Length is 0 before the first element, so no repetition character leads the field.
          if (field_builder.Length != 0)
            field_builder.Append(encodingChars[REPETITION_SEPERATOR]);
          field_builder.Append(administrationNotes_element.ToString(encodingChars));
        }
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }
      else
        field_builder.Append(separator);

      if (substitutionStatus != null) {
        field_builder.Append(separator);
        field_builder.Append(substitutionStatus.ToString(encodingChars));
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }
      else
        field_builder.Append(separator);

      // With RXG-10 null and RXG-11 writing "L", RXG-10's buffered separator is written together
      // with RXG-11's. RXG-10 stays empty instead of "L" moving into its slot.
      if (dispenseToLocation != null) {
        field_builder.Append(separator);
        field_builder.Append(dispenseToLocation.ToString(encodingChars));
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }
      else
        field_builder.Append(separator);

      if (needsHumanReview != null) {
        field_builder.Append(separator);
        field_builder.Append(needsHumanReview.ToString(encodingChars));
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }
      else
        field_builder.Append(separator);

      // Same repeat handling as RXG-9. The elements are joined with encodingChars[REPETITION_SEPERATOR].
      if (pharmacyTreatmentSupplierSSpecialAdministrationInstructions != null && pharmacyTreatmentSupplierSSpecialAdministrationInstructions.Count() != 0) {
        field_builder.Append(separator);
        building.Append(field_builder);
        field_builder = new StringBuilder();
        foreach (CWE_DataType pharmacyTreatmentSupplierSSpecialAdministrationInstructions_element in pharmacyTreatmentSupplierSSpecialAdministrationInstructions) {
          if (field_builder.Length != 0)
            field_builder.Append(encodingChars[REPETITION_SEPERATOR]);
          field_builder.Append(pharmacyTreatmentSupplierSSpecialAdministrationInstructions_element.ToString(encodingChars));
        }
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }
      else
        field_builder.Append(separator);

      // RXG-14 and RXG-15 are ST values, written through their ToString with encodingChars, not as
      // raw text the way RXG-3 is.
      if (givePerTimeUnit != null) {
        field_builder.Append(separator);
        field_builder.Append(givePerTimeUnit.ToString(encodingChars));
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }
      else
        field_builder.Append(separator);

      if (giveRateAmount != null) {
        field_builder.Append(separator);
        field_builder.Append(giveRateAmount.ToString(encodingChars));
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }
      else
        field_builder.Append(separator);

      if (giveRateUnits != null) {
        field_builder.Append(separator);
        field_builder.Append(giveRateUnits.ToString(encodingChars));
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }
      else
        field_builder.Append(separator);

      if (giveStrength != null) {
        field_builder.Append(separator);
        field_builder.Append(giveStrength.ToString(encodingChars));
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }
      else
        field_builder.Append(separator);

      if (giveStrengthUnits != null) {
        field_builder.Append(separator);
        field_builder.Append(giveStrengthUnits.ToString(encodingChars));
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }
      else
        field_builder.Append(separator);

      // Same repeat handling as RXG-9. The elements are joined with encodingChars[REPETITION_SEPERATOR].
      if (substanceLotNumber != null && substanceLotNumber.Count() != 0) {
        field_builder.Append(separator);
        building.Append(field_builder);
        field_builder = new StringBuilder();
        foreach (ST_DataType substanceLotNumber_element in substanceLotNumber) {
          if (field_builder.Length != 0)
            field_builder.Append(encodingChars[REPETITION_SEPERATOR]);
          field_builder.Append(substanceLotNumber_element.ToString(encodingChars));
        }
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }
      else
        field_builder.Append(separator);

      // Same repeat handling as RXG-9. The elements are joined with encodingChars[REPETITION_SEPERATOR].
      if (substanceExpirationDate != null && substanceExpirationDate.Count() != 0) {
        // Each date repetition is written by its own ToString, so the text form of the dates comes
        // from DTM_DataType, not from this method.
        field_builder.Append(separator);
        building.Append(field_builder);
        field_builder = new StringBuilder();
        foreach (DTM_DataType substanceExpirationDate_element in substanceExpirationDate) {
          if (field_builder.Length != 0)
            field_builder.Append(encodingChars[REPETITION_SEPERATOR]);
          field_builder.Append(substanceExpirationDate_element.ToString(encodingChars));
        }
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }
      else
        field_builder.Append(separator);

      // Same repeat handling as RXG-9. The elements are joined with encodingChars[REPETITION_SEPERATOR].
      if (substanceManufacturerName != null && substanceManufacturerName.Count() != 0) {
        field_builder.Append(separator);
        building.Append(field_builder);
        field_builder = new StringBuilder();
        foreach (CWE_DataType substanceManufacturerName_element in substanceManufacturerName) {
          if (field_builder.Length != 0)
            field_builder.Append(encodingChars[REPETITION_SEPERATOR]);
          field_builder.Append(substanceManufacturerName_element.ToString(encodingChars));
        }
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }
      else
        field_builder.Append(separator);

      // Same repeat handling as RXG-9. The elements are joined with encodingChars[REPETITION_SEPERATOR].
      if (indication != null && indication.Count() != 0) {
        field_builder.Append(separator);
        building.Append(field_builder);
        field_builder = new StringBuilder();
        foreach (CWE_DataType indication_element in indication) {
          if (field_builder.Length != 0)
            field_builder.Append(encodingChars[REPETITION_SEPERATOR]);
          field_builder.Append(indication_element.ToString(encodingChars));
        }
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }
      else
        field_builder.Append(separator);

      if (giveDrugStrengthVolume != null) {
        field_builder.Append(separator);
        field_builder.Append(giveDrugStrengthVolume.ToString(encodingChars));
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }
      else
        field_builder.Append(separator);

      if (giveDrugStrengthVolumeUnits != null) {
        field_builder.Append(separator);
        field_builder.Append(giveDrugStrengthVolumeUnits.ToString(encodingChars));
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }
      else
        field_builder.Append(separator);

      if (giveBarcodeIdentifier != null) {
        field_builder.Append(separator);
        field_builder.Append(giveBarcodeIdentifier.ToString(encodingChars));
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }
      else
        field_builder.Append(separator);

      if (pharmacyOrderType != null) {
        field_builder.Append(separator);
        field_builder.Append(pharmacyOrderType.ToString(encodingChars));
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }
      else
        field_builder.Append(separator);

      if (dispenseToPharmacy != null) {
        field_builder.Append(separator);
        field_builder.Append(dispenseToPharmacy.ToString(encodingChars));
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }
      else
        field_builder.Append(separator);

      // If RXG-28 has a value but RXG-27 is null, RXG-27's buffered separator is flushed here, so
      // the address still lands in the twenty-eighth field.
      if (dispenseToPharmacyAddress != null) {
        field_builder.Append(separator);
        field_builder.Append(dispenseToPharmacyAddress.ToString(encodingChars));
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }
      else
        field_builder.Append(separator);

      if (deliverToPatientLocation != null) {
        field_builder.Append(separator);
        field_builder.Append(deliverToPatientLocation.ToString(encodingChars));
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }
      else
        field_builder.Append(separator);

      // RXG-30 is the last field handled. When it is null, its separator stays in the buffer.
      if (deliverToAddress != null) {
        field_builder.Append(separator);
        field_builder.Append(deliverToAddress.ToString(encodingChars));
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }
      else
        field_builder.Append(separator);

      // Anything still in field_builder is dropped here, so null fields after the last value past
      // RXG-7 add nothing. Example: with every property null except RXG-10 writing "Y", the result
      // is "RXG" followed by ten separators and "Y", with no separators for RXG-11 to RXG-30.
      return building.ToString();
    }
  }
}
