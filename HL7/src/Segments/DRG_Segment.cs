/*
 * Reads and writes one HL7 DRG segment, holding its 33 fields DRG-1 through DRG-33 as typed
 * data-type objects. The text constructors pass the raw segment and its delimiters to the
 * inherited SegmentParser. The Parser override walks the split fields by position and builds each
 * non-empty one into the matching property, leaving empty ones untouched. SegmentToString goes the
 * other way, writing the properties out in the same positional order, so the switch in Parser and
 * the if-blocks in SegmentToString must stay aligned field for field. The properties are the only
 * state the two directions share, and callers may also set them directly before serializing.
 */
namespace HL7.Segments
{
  using System;
  using System.Text;
  using HL7.DataTypes;

  /// <summary>
  /// Each property is null until a non-empty field is parsed into it or a caller assigns it, and
  /// null is what SegmentToString treats as an absent field.
  /// </summary>
  public class DRG_Segment : Segment
  {
    /// <summary>
    /// Leaves every field null, so serializing a fresh instance yields only the segment name
    /// followed by one field separator, "DRG|".
    /// </summary>
    public DRG_Segment() { }
    /// <summary>
    /// Uses the usual HL7 delimiters: '|' between fields, and the encoding characters '^', '~',
    /// '\\', '&amp;' in the standard component, repetition, escape, subcomponent order.
    /// </summary>
    public DRG_Segment(string str)
    {
      SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
    }
    /// <summary>
    /// For messages that declare other delimiters. The same encodingChars array is passed on to
    /// every field's data-type constructor during parsing.
    /// </summary>
    public DRG_Segment(string str, char fieldSeperator, char[] encodingChars)
    {
      SegmentParser(str, fieldSeperator, encodingChars);
    }

    /// <summary>
    /// Split index i fills DRG-(i+1). For example, if the fields after the name are "A||C", index 0
    /// builds diagnosticRelatedGroup from "A". Index 1 is empty and skipped. Index 2 builds
    /// drgApprovalIndicator from "C".
    /// </summary>
    protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
    {
      // Index 0 is handled as DRG-1, so the returned array must begin with the first field after
      // the segment name, not with the name itself.
      string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);

      // The switch has no default, so fields past index 32 match no case and are dropped silently
      // rather than rejected.
      for (int i = 0; i < fields.Length; i++)
      {
        // An empty field never clears a property; it stays at its current value, which is null on
        // a new instance. That null later makes SegmentToString emit the position as an empty
        // field.
        if (fields[i] != "")
        {
          switch (i)
          {
              case 0: // DRG-1
               
                // Parsing of the field's inner structure is left to the data-type constructor,
                // which gets the raw field text and the same encodingChars. Every case passes
                // false in the same way.
                diagnosticRelatedGroup =
                  new CNE_DataType(fields[i], encodingChars, false);

                break;
              case 1: // DRG-2
                
                drgAssignedDateTime =
                  new DTM_DataType(fields[i], encodingChars, false);

                break;
              case 2: // DRG-3
             
                drgApprovalIndicator =
                  new ID_DataType(fields[i], encodingChars, false);

                break;
              case 3: // DRG-4
               
                drgGrouperReviewCode =
                  new CWE_DataType(fields[i], encodingChars, false);

                break;
              case 4: // DRG-5
  
                outlierType =
                  new CWE_DataType(fields[i], encodingChars, false);

                break;
              case 5: // DRG-6
            
                // DRG-6 is built as an NM value, the same type used for effectiveWeight and
                // calculatedDays.
                outlierDays =
                  new NM_DataType(fields[i], encodingChars, false);

                break;
              case 6: // DRG-7
             
                outlierCost =
                  new CP_DataType(fields[i], encodingChars, false);

                break;
              case 7: // DRG-8
               
                drgPayor =
                  new CWE_DataType(fields[i], encodingChars, false);

                break;
              case 8: // DRG-9
             
                outlierReimbursement =
                  new CP_DataType(fields[i], encodingChars, false);

                break;
              case 9: // DRG-10
           
                confidentialIndicator =
                  new ID_DataType(fields[i], encodingChars, false);

                break;
              case 10: // DRG-11
          
                drgTransferType =
                  new CWE_DataType(fields[i], encodingChars, false);

                break;
              case 11: // DRG-12
            
                // DRG-12 is the only field built as XPN.
                nameOfCoder =
                  new XPN_DataType(fields[i], encodingChars, false);

                break;
              case 12: // DRG-13
         
                grouperStatus =
                  new CWE_DataType(fields[i], encodingChars, false);

                break;
              case 13: // DRG-14
        
                pcclValueCode =
                  new CWE_DataType(fields[i], encodingChars, false);

                break;
              case 14: // DRG-15
           
                effectiveWeight =
                  new NM_DataType(fields[i], encodingChars, false);

                break;
              case 15: // DRG-16
            
                monetaryAmount =
                  new MO_DataType(fields[i], encodingChars, false);

                break;
              case 16: // DRG-17
          
                statusPatient =
                  new CWE_DataType(fields[i], encodingChars, false);

                break;
              case 17: // DRG-18
         
                // DRG-18 and DRG-19 are the only fields built as ST.
                grouperSoftwareName =
                  new ST_DataType(fields[i], encodingChars, false);

                break;
              case 18: // DRG-19
         
                grouperSoftwareVersion =
                   new ST_DataType(fields[i], encodingChars, false);

                break;
              case 19: // DRG-20
            
                statusFinancialCalculation =
                   new CWE_DataType(fields[i], encodingChars, false);

                break;
              case 20: // DRG-21
         
                relativeDiscountSurcharge =
                  new MO_DataType(fields[i], encodingChars, false);

                break;
              case 21: // DRG-22
         
                basicCharge =
                  new MO_DataType(fields[i], encodingChars, false);

                break;
              case 22: // DRG-23
          
                totalCharge =
                  new MO_DataType(fields[i], encodingChars, false);

                break;
              case 23: // DRG-24
         
                discountSurcharge =
                  new MO_DataType(fields[i], encodingChars, false);

                break;
              case 24: // DRG-25
           
                calculatedDays =
                  new NM_DataType(fields[i], encodingChars, false);

                break;
              case 25: // DRG-26
        
                statusGender =
                  new CWE_DataType(fields[i], encodingChars, false);

                break;
              case 26: // DRG-27
          
                statusAge =
                  new CWE_DataType(fields[i], encodingChars, false);

                break;
              case 27: // DRG-28
        
                statusLengthOfStay =
                  new CWE_DataType(fields[i], encodingChars, false);

                break;
              case 28: // DRG-29
         
                statusSameDayFlag =
                  new CWE_DataType(fields[i], encodingChars, false);

                break;
              case 29: // DRG-30
          
                statusSeparationMode =
                  new CWE_DataType(fields[i], encodingChars, false);

                break;
              case 30: // DRG-31
          
                statusWeightAtBirth =
                  new CWE_DataType(fields[i], encodingChars, false);

                break;
              case 31: // DRG-32
          
                statusRespirationMinutes =
                  new CWE_DataType(fields[i], encodingChars, false);

                break;
              case 32: // DRG-33
            
                // DRG-33 is the highest position mapped. Any new case must be matched by a new
                // block at the end of SegmentToString to keep output positions aligned.
                statusAdmission =
                  new CWE_DataType(fields[i], encodingChars, false);

                break;
          }
        }
      }
    }

    /// <summary>
    /// Serializes DRG-1 to DRG-33 in order using a pending buffer. Each absent field adds one
    /// separator to str. A present field adds a separator plus its value, and then the whole buffer
    /// is flushed into segStr. Separators for absent fields therefore appear only when a later
    /// field is present, so trailing empty fields are dropped. For example, with only DRG-1="A" and
    /// DRG-3="C" set, the output is "DRG|A", then a pending "|" for DRG-2, then "||C" is flushed,
    /// giving "DRG|A||C".
    /// </summary>
    protected override String SegmentToString(char fieldSeperator, char[] encodingChars)
    {
      // segStr holds committed output. str holds separators for absent fields that are not yet
      // known to be followed by a present one.
      StringBuilder segStr = new StringBuilder();
      StringBuilder str = new StringBuilder();
      char sd = fieldSeperator;
      // The separator after the name already opens DRG-1, which is why the first block below
      // writes no separator of its own.
      segStr.Append("DRG" + sd);

      // DRG-1 has no else branch. When it is null nothing is written, and DRG-2 still lands in the
      // right place because its own leading separator follows the one after the name, giving e.g.
      // "DRG||B".
      if (diagnosticRelatedGroup != null)
      {
        str.Append(diagnosticRelatedGroup.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }

      if (drgAssignedDateTime != null)
      {
        // The separator is written before the value, so it closes the previous field and keeps
        // each value at the position Parser's split index expects.
        str.Append(sd);
        str.Append(drgAssignedDateTime.ToString(encodingChars, false));
        // Flushing here also commits any separators left pending by absent fields before this one.
        // With DRG-2 absent, for example, DRG-3 writes "||value".
        segStr.Append(str);
        // The buffer is reset so it only counts absent fields that come after this one.
        str = new StringBuilder();
      }
      else
        str.Append(sd);

      if (drgApprovalIndicator != null)
      {
        str.Append(sd);
        str.Append(drgApprovalIndicator.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }
      else
        str.Append(sd);

      if (drgGrouperReviewCode != null)
      {
        str.Append(sd);
        str.Append(drgGrouperReviewCode.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }
      else
        str.Append(sd);

      if (outlierType != null)
      {
        str.Append(sd);
        str.Append(outlierType.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }
      else
        str.Append(sd);

      if (outlierDays != null)
      {
        str.Append(sd);
        str.Append(outlierDays.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }
      else
        str.Append(sd);

      if (outlierCost != null)
      {
        str.Append(sd);
        str.Append(outlierCost.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }
      else
        str.Append(sd);

      if (drgPayor != null)
      {
        str.Append(sd);
        str.Append(drgPayor.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }
      else
        str.Append(sd);

      if (outlierReimbursement != null)
      {
        str.Append(sd);
        str.Append(outlierReimbursement.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }
      else
        str.Append(sd);

      if (confidentialIndicator != null)
      {
        str.Append(sd);
        str.Append(confidentialIndicator.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }
      else
        str.Append(sd);

      if (drgTransferType != null)
      {
        str.Append(sd);
        str.Append(drgTransferType.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }
      else
        str.Append(sd);

      if (nameOfCoder != null)
      {
        str.Append(sd);
        str.Append(nameOfCoder.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }
      else
        str.Append(sd);

      if (grouperStatus != null)
      {
        str.Append(sd);
        str.Append(grouperStatus.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }
      else
        str.Append(sd);

      if (pcclValueCode != null)
      {
        str.Append(sd);
        str.Append(pcclValueCode.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }
      else
        str.Append(sd);


      // DRG-15 follows the same pending-buffer pattern. The order of these blocks, not the
      // property names, decides each field's output position.
      if (effectiveWeight != null)
      {
        str.Append(sd);
        str.Append(effectiveWeight.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }
      else
        str.Append(sd);

      if (monetaryAmount != null)
      {
        str.Append(sd);
        str.Append(monetaryAmount.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }
      else
        str.Append(sd);

      if (statusPatient != null)
      {
        str.Append(sd);
        str.Append(statusPatient.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }
      else
        str.Append(sd);

      if (grouperSoftwareName != null)
      {
        str.Append(sd);
        str.Append(grouperSoftwareName.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }
      else
        str.Append(sd);

      if (grouperSoftwareVersion != null)
      {
        str.Append(sd);
        str.Append(grouperSoftwareVersion.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }
      else
        str.Append(sd);

      if (statusFinancialCalculation != null)
      {
        str.Append(sd);
        str.Append(statusFinancialCalculation.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }
      else
        str.Append(sd);

      if (relativeDiscountSurcharge != null)
      {
        str.Append(sd);
        str.Append(relativeDiscountSurcharge.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }
      else
        str.Append(sd);

      if (basicCharge != null)
      {
        str.Append(sd);
        str.Append(basicCharge.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }
      else
        str.Append(sd);

      if (totalCharge != null)
      {
        str.Append(sd);
        str.Append(totalCharge.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }
      else
        str.Append(sd);

      if (discountSurcharge != null)
      {
        str.Append(sd);
        str.Append(discountSurcharge.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }
      else
        str.Append(sd);

      if (calculatedDays != null)
      {
        str.Append(sd);
        str.Append(calculatedDays.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }
      else
        str.Append(sd);

      if (statusGender != null)
      {
        str.Append(sd);
        str.Append(statusGender.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }
      else
        str.Append(sd);

      if (statusAge != null)
      {
        str.Append(sd);
        str.Append(statusAge.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }
      else
        str.Append(sd);

      if (statusLengthOfStay != null)
      {
        str.Append(sd);
        str.Append(statusLengthOfStay.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }
      else
        str.Append(sd);

      if (statusSameDayFlag != null)
      {
        str.Append(sd);
        str.Append(statusSameDayFlag.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }
      else
        str.Append(sd);

      if (statusSeparationMode != null)
      {
        str.Append(sd);
        str.Append(statusSeparationMode.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }
      else
        str.Append(sd);

      if (statusWeightAtBirth != null)
      {
        str.Append(sd);
        str.Append(statusWeightAtBirth.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }
      else
        str.Append(sd);

      if (statusRespirationMinutes != null)
      {
        str.Append(sd);
        str.Append(statusRespirationMinutes.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }
      else
        str.Append(sd);

      // DRG-33 is the last block. If it is null, its separator joins the pending buffer and is
      // never flushed.
      if (statusAdmission != null)
      {
        str.Append(sd);
        str.Append(statusAdmission.ToString(encodingChars, false));
        segStr.Append(str);
        str = new StringBuilder();
      }
      else
        str.Append(sd);


      // Anything left in str, meaning separators for trailing absent fields, is discarded here. If
      // no field is set, the method returns "DRG|".
      return segStr.ToString();
    }
    /// <summary>
    /// This is the backing field for DRG-1. Every DRG property uses the same pattern: a private
    /// field behind a plain get/set, with no validation.
    /// </summary>
    private HL7.DataTypes.CNE_DataType _diagnosticRelatedGroup;
    /// <summary>
    /// DRG-1 is split index 0 in Parser and the first block in SegmentToString. Assigning null
    /// drops it from output without shifting later fields.
    /// </summary>
    public HL7.DataTypes.CNE_DataType diagnosticRelatedGroup 
    { 
      get { return this._diagnosticRelatedGroup; }
      set { this._diagnosticRelatedGroup = value; } 
    }

    private HL7.DataTypes.DTM_DataType _drgAssignedDateTime;
    public HL7.DataTypes.DTM_DataType drgAssignedDateTime 
    { 
      get { return this._drgAssignedDateTime; }
      set { this._drgAssignedDateTime = value; } 
    }

    private HL7.DataTypes.ID_DataType _drgApprovalIndicator;
    public HL7.DataTypes.ID_DataType drgApprovalIndicator 
    { 
      get { return this._drgApprovalIndicator; }
      set { this._drgApprovalIndicator = value; } 
    }

    private HL7.DataTypes.CWE_DataType _drgGrouperReviewCode;
    public HL7.DataTypes.CWE_DataType drgGrouperReviewCode 
    { 
      get { return this._drgGrouperReviewCode; }
      set { this._drgGrouperReviewCode = value; } 
    }

    private HL7.DataTypes.CWE_DataType _outlierType;
    public HL7.DataTypes.CWE_DataType outlierType 
    { 
      get { return this._outlierType; }
      set { this._outlierType = value; } 
    }

    /// <summary>
    /// DRG-6 is read from split index 5 and written as the sixth position after the name.
    /// </summary>
    private HL7.DataTypes.NM_DataType _outlierDays;
    public HL7.DataTypes.NM_DataType outlierDays 
    { 
      get { return this._outlierDays; }
      set { this._outlierDays = value; } 
    }

    private HL7.DataTypes.CP_DataType _outlierCost;
    public HL7.DataTypes.CP_DataType outlierCost 
    { 
      get { return this._outlierCost; }
      set { this._outlierCost = value; } 
    }

    private HL7.DataTypes.CWE_DataType _drgPayor;
    public HL7.DataTypes.CWE_DataType drgPayor 
    { 
      get { return this._drgPayor; }
      set { this._drgPayor = value; } 
    }

    private HL7.DataTypes.CP_DataType _outlierReimbursement;
    public HL7.DataTypes.CP_DataType outlierReimbursement 
    { 
      get { return this._outlierReimbursement; }
      set { this._outlierReimbursement = value; } 
    }

    private HL7.DataTypes.ID_DataType _confidentialIndicator;
    public HL7.DataTypes.ID_DataType confidentialIndicator 
    { 
      get { return this._confidentialIndicator; }
      set { this._confidentialIndicator = value; } 
    }

    private HL7.DataTypes.CWE_DataType _drgTransferType;
    public HL7.DataTypes.CWE_DataType drgTransferType 
    { 
      get { return this._drgTransferType; }
      set { this._drgTransferType = value; } 
    }

    /// <summary>
    /// DRG-12 is read from split index 11.
    /// </summary>
    private HL7.DataTypes.XPN_DataType _nameOfCoder;
    public HL7.DataTypes.XPN_DataType nameOfCoder 
    { 
      get { return this._nameOfCoder; }
      set { this._nameOfCoder = value; } 
    }

    private HL7.DataTypes.CWE_DataType _grouperStatus;
    public HL7.DataTypes.CWE_DataType grouperStatus 
    { 
      get { return this._grouperStatus; }
      set { this._grouperStatus = value; } 
    }

    private HL7.DataTypes.CWE_DataType _pcclValueCode;
    public HL7.DataTypes.CWE_DataType pcclValueCode 
    { 
      get { return this._pcclValueCode; }
      set { this._pcclValueCode = value; } 
    }

    private HL7.DataTypes.NM_DataType _effectiveWeight;
    public HL7.DataTypes.NM_DataType effectiveWeight 
    { 
      get { return this._effectiveWeight; }
      set { this._effectiveWeight = value; } 
    }

    /// <summary>
    /// DRG-16 is read from split index 15 and built as MO, the same type used for DRG-21 through
    /// DRG-24.
    /// </summary>
    private HL7.DataTypes.MO_DataType _monetaryAmount;
    public HL7.DataTypes.MO_DataType monetaryAmount 
    { 
      get { return this._monetaryAmount; }
      set { this._monetaryAmount = value; } 
    }

    private HL7.DataTypes.CWE_DataType _statusPatient;
    public HL7.DataTypes.CWE_DataType statusPatient 
    { 
      get { return this._statusPatient; }
      set { this._statusPatient = value; } 
    }

    /// <summary>
    /// DRG-18 is read from split index 17.
    /// </summary>
    private HL7.DataTypes.ST_DataType _grouperSoftwareName;
    public HL7.DataTypes.ST_DataType grouperSoftwareName 
    { 
      get { return this._grouperSoftwareName; }
      set { this._grouperSoftwareName = value; } 
    }

    private HL7.DataTypes.ST_DataType _grouperSoftwareVersion;
    public HL7.DataTypes.ST_DataType grouperSoftwareVersion 
    { 
      get { return this._grouperSoftwareVersion; }
      set { this._grouperSoftwareVersion = value; } 
    }

    private HL7.DataTypes.CWE_DataType _statusFinancialCalculation;
    public HL7.DataTypes.CWE_DataType statusFinancialCalculation 
    { 
      get { return this._statusFinancialCalculation; }
      set { this._statusFinancialCalculation = value; } 
    }

    private HL7.DataTypes.MO_DataType _relativeDiscountSurcharge;
    public HL7.DataTypes.MO_DataType relativeDiscountSurcharge 
    { 
      get { return this._relativeDiscountSurcharge; }
      set { this._relativeDiscountSurcharge = value; } 
    }

    private HL7.DataTypes.MO_DataType _basicCharge;
    public HL7.DataTypes.MO_DataType basicCharge 
    { 
      get { return this._basicCharge; }
      set { this._basicCharge = value; } 
    }

    private HL7.DataTypes.MO_DataType _totalCharge;
    public HL7.DataTypes.MO_DataType totalCharge 
    { 
      get { return this._totalCharge; }
      set { this._totalCharge = value; } 
    }

    private HL7.DataTypes.MO_DataType _discountSurcharge;
    public HL7.DataTypes.MO_DataType discountSurcharge 
    { 
      get { return this._discountSurcharge; }
      set { this._discountSurcharge = value; } 
    }

    /// <summary>
    /// DRG-25 is read from split index 24.
    /// </summary>
    private HL7.DataTypes.NM_DataType _calculatedDays;
    public HL7.DataTypes.NM_DataType calculatedDays 
    { 
      get { return this._calculatedDays; }
      set { this._calculatedDays = value; } 
    }

    private HL7.DataTypes.CWE_DataType _statusGender;
    public HL7.DataTypes.CWE_DataType statusGender 
    { 
      get { return this._statusGender; }
      set { this._statusGender = value; } 
    }

    private HL7.DataTypes.CWE_DataType _statusAge;
    public HL7.DataTypes.CWE_DataType statusAge 
    { 
      get { return this._statusAge; }
      set { this._statusAge = value; } 
    }

    private HL7.DataTypes.CWE_DataType _statusLengthOfStay;
    public HL7.DataTypes.CWE_DataType statusLengthOfStay 
    { 
      get { return this._statusLengthOfStay; }
      set { this._statusLengthOfStay = value; } 
    }

    private HL7.DataTypes.CWE_DataType _statusSameDayFlag;
    public HL7.DataTypes.CWE_DataType statusSameDayFlag 
    { 
      get { return this._statusSameDayFlag; }
      set { this._statusSameDayFlag = value; } 
    }

    private HL7.DataTypes.CWE_DataType _statusSeparationMode;
    public HL7.DataTypes.CWE_DataType statusSeparationMode 
    { 
      get { return this._statusSeparationMode; }
      set { this._statusSeparationMode = value; } 
    }

    private HL7.DataTypes.CWE_DataType _statusWeightAtBirth;
    public HL7.DataTypes.CWE_DataType statusWeightAtBirth 
    { 
      get { return this._statusWeightAtBirth; }
      set { this._statusWeightAtBirth = value; } 
    }

    private HL7.DataTypes.CWE_DataType _statusRespirationMinutes;
    public HL7.DataTypes.CWE_DataType statusRespirationMinutes 
    { 
      get { return this._statusRespirationMinutes; }
      set { this._statusRespirationMinutes = value; } 
    }

    /// <summary>
    /// DRG-33 is read from split index 32, the last index Parser handles. When it is null and no
    /// earlier field is set, nothing is written for it.
    /// </summary>
    private HL7.DataTypes.CWE_DataType _statusAdmission;
    public HL7.DataTypes.CWE_DataType statusAdmission 
    { 
      get { return this._statusAdmission; }
      set { this._statusAdmission = value; } 
    }
  }
}
