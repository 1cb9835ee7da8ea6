/*
 * Converts one STF staff segment between its delimited HL7 text and 41 typed properties, one for
 * each field index from 0 to 40. Parser splits the text into fields and sends each non-empty
 * field, by its index, to the matching data type constructor. For the 14 repeating fields it
 * splits the field again on the repetition separator and collects the pieces into arrays.
 * SegmentToString walks the same properties in the same index order to rebuild the text, so a
 * field read at index n is written back at that position after the "STF" header. Both methods take
 * the field separator and the encoding characters as arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    ///<summary>
    ///Implentation of the STF Segment
    ///</summary>
    public class STF_Segment : Segment
    {
		///<summary>
		///Default Constructor
		///</summary>
		public STF_Segment() {}
		
		///<summary>
		///Constructor accepting a full HL7 Segment
		///</summary>
		///<param name="str">String containing a full HL7 Segment</param>
		public STF_Segment(string str)
		{
			// Same as calling the three-argument constructor with '|' and the characters ^ ~ \ &
			// in that order. Which entry acts as the repetition separator is set by the
			// REPETITION_SEPERATOR index, not by this call.
			SegmentParser(str, '|', new char[] {'^', '~', '\\', '&'});
		}
		
		///<summary>
		///Constructor accepting a full HL7 Segment and separators
		///</summary>
		///<param name="str">String containing a full HL7 Segment</param>
		///<param name="fieldSeperator">Seperator used between fields</param>
		///<param name="encodingChars">Seperators used when encoding sub objects.
		///Normally "^~\\&"</param>
		public STF_Segment(string str, char fieldSeperator, char[] encodingChars)
		{
			// The encodingChars array must have at least two entries, because serialization joins
			// repeated values with encodingChars[REPETITION_SEPERATOR].
			SegmentParser(str, fieldSeperator, encodingChars);
		}

        ///<summary>
        ///Implentation of the Parser function.
        ///</summary>
		protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
		{
            // There is one accumulator for each of the 14 repeating fields. Each collects its
            // field's repetitions while the loop runs and is copied into the matching array
            // property after the loop.
            List<CX_DataType> staffIdentifierListList = new List<CX_DataType>();
            List<XPN_DataType> staffNameList = new List<XPN_DataType>();
            List<CWE_DataType> staffTypeList = new List<CWE_DataType>();
            List<CWE_DataType> departmentList = new List<CWE_DataType>();
            List<CWE_DataType> hospitalServiceStfList = new List<CWE_DataType>();
            List<XTN_DataType> phoneList = new List<XTN_DataType>();
            List<XAD_DataType> officeHomeAddressBirthplaceList = new List<XAD_DataType>();
            List<DIN_DataType> institutionActivationDateList = new List<DIN_DataType>();
            List<DIN_DataType> institutionInactivationDateList = new List<DIN_DataType>();
            List<CWE_DataType> backupPersonIdList = new List<CWE_DataType>();
            List<ST_DataType> eMailAddressList = new List<ST_DataType>();
            List<CWE_DataType> citizenshipList = new List<CWE_DataType>();
            List<CWE_DataType> costCenterCodeList = new List<CWE_DataType>();
            List<CWE_DataType> genericResourceTypeOrCategoryList = new List<CWE_DataType>();
            // Index 0 of this array is mapped below to primaryKeyValueStf, which SegmentToString
            // writes directly after "STF" and its separator. Parsing and writing line up only if
            // this split leaves the segment name out of the array.
            string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);
            // Fewer than 41 fields is allowed. Properties whose index lies past the end are never
            // touched here, so single-valued ones keep their prior value, and repeating ones still
            // become empty arrays after the loop.
            for (int i = 0; i < fields.Length; i++)
            {
                // An empty field creates no data type object. Its single-valued property keeps
                // what it held before, which is null on a new instance, and a repeating field adds
                // nothing to its list. Two adjacent field separators in the input produce such an
                // empty field at that index.
                if (fields[i] != "")
                {
                    // Indexes above 40 match no case and are ignored without error. A list field
                    // is split on the repetition separator, and each repetition adds one element
                    // to its list.
                    switch (i)
                    {
                        // Single-valued fields like this one go to their data type whole, without
                        // a split on the repetition separator. Any repetition separator inside
                        // stays part of that one value's text.
                        case 0:
                            primaryKeyValueStf = new CWE_DataType(fields[i], encodingChars, false); break;
                        case 1:
                            // With R as encodingChars[REPETITION_SEPERATOR], "aRbRc" yields three
                            // CX values a, b, c in that order. "aRRb" also yields three, the
                            // middle one built from an empty string, because String.Split keeps
                            // empty pieces.
                            foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) staffIdentifierListList.Add(new CX_DataType(rep, encodingChars, false)); break;
                        case 2:
                            foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) staffNameList.Add(new XPN_DataType(rep, encodingChars, false)); break;
                        case 3:
                            foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) staffTypeList.Add(new CWE_DataType(rep, encodingChars, false)); break;
                        case 4:
                            administrativeSex = new CWE_DataType(fields[i], encodingChars, false); break;
                        case 5:
                            dateTimeOfBirth = new DTM_DataType(fields[i], encodingChars, false); break;
                        case 6:
                            activeInactiveFlag = new ID_DataType(fields[i], encodingChars, false); break;
                        case 7:
                            // Indexes 7 through 14 are all repeating fields, so each of these
                            // cases uses the same split-and-add pattern.
                            foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) departmentList.Add(new CWE_DataType(rep, encodingChars, false)); break;
                        case 8:
                            foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) hospitalServiceStfList.Add(new CWE_DataType(rep, encodingChars, false)); break;
                        case 9:
                            foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) phoneList.Add(new XTN_DataType(rep, encodingChars, false)); break;
                        case 10:
                            foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) officeHomeAddressBirthplaceList.Add(new XAD_DataType(rep, encodingChars, false)); break;
                        case 11:
                            foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) institutionActivationDateList.Add(new DIN_DataType(rep, encodingChars, false)); break;
                        case 12:
                            foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) institutionInactivationDateList.Add(new DIN_DataType(rep, encodingChars, false)); break;
                        case 13:
                            foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) backupPersonIdList.Add(new CWE_DataType(rep, encodingChars, false)); break;
                        case 14:
                            // Each e-mail repetition becomes its own ST value. Its text is passed
                            // through unchanged apart from the split.
                            foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) eMailAddressList.Add(new ST_DataType(rep, encodingChars, false)); break;
                        case 15:
                            preferredMethodOfContact = new CWE_DataType(fields[i], encodingChars, false); break;
                        case 16:
                            maritalStatus = new CWE_DataType(fields[i], encodingChars, false); break;
                        case 17:
                            jobTitle = new ST_DataType(fields[i], encodingChars, false); break;
                        case 18:
                            jobCodeClass = new JCC_DataType(fields[i], encodingChars, false); break;
                        case 19:
                            employmentStatusCode = new CWE_DataType(fields[i], encodingChars, false); break;
                        case 20:
                            additionalInsuredOnAuto = new ID_DataType(fields[i], encodingChars, false); break;
                        case 21:
                            driverSLicenseNumberStaff = new DLN_DataType(fields[i], encodingChars, false); break;
                        case 22:
                            copyAutoIns = new ID_DataType(fields[i], encodingChars, false); break;
                        case 23:
                            autoInsExpires = new DT_DataType(fields[i], encodingChars, false); break;
                        case 24:
                            dateLastDmvReview = new DT_DataType(fields[i], encodingChars, false); break;
                        case 25:
                            dateNextDmvReview = new DT_DataType(fields[i], encodingChars, false); break;
                        case 26:
                            race = new CWE_DataType(fields[i], encodingChars, false); break;
                        case 27:
                            ethnicGroup = new CWE_DataType(fields[i], encodingChars, false); break;
                        case 28:
                            reActivationApprovalIndicator = new ID_DataType(fields[i], encodingChars, false); break;
                        case 29:
                            // Index 29 is the only repeating field among indexes 15 to 34. All the
                            // other cases in that range assign a single object.
                            foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) citizenshipList.Add(new CWE_DataType(rep, encodingChars, false)); break;
                        case 30:
                            dateTimeOfDeath = new DTM_DataType(fields[i], encodingChars, false); break;
                        case 31:
                            deathIndicator = new ID_DataType(fields[i], encodingChars, false); break;
                        case 32:
                            institutionRelationshipTypeCode = new CWE_DataType(fields[i], encodingChars, false); break;
                        case 33:
                            institutionRelationshipPeriod = new DR_DataType(fields[i], encodingChars, false); break;
                        case 34:
                            expectedReturnDate = new DT_DataType(fields[i], encodingChars, false); break;
                        case 35:
                            // Index 35 repeats, like index 38 below. These are the only two
                            // repeating fields above index 29.
                            foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) costCenterCodeList.Add(new CWE_DataType(rep, encodingChars, false)); break;
                        case 36:
                            genericClassificationIndicator = new ID_DataType(fields[i], encodingChars, false); break;
                        case 37:
                            inactiveReasonCode = new CWE_DataType(fields[i], encodingChars, false); break;
                        case 38:
                            foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) genericResourceTypeOrCategoryList.Add(new CWE_DataType(rep, encodingChars, false)); break;
                        case 39:
                            religion = new CWE_DataType(fields[i], encodingChars, false); break;
                        case 40:
                            // Index 40 is the highest case. A signature field is parsed as one ED
                            // value, with no split on the repetition separator.
                            signature = new ED_DataType(fields[i], encodingChars, false); break;
                    }
                }
            }
            // Every repeating property is replaced here, even when its field was absent or empty,
            // so after parsing these arrays are never null. An absent field leaves a zero-length
            // array, which SegmentToString treats the same as null. Any earlier contents of these
            // properties are discarded.
            staffIdentifierList = staffIdentifierListList.ToArray();
            staffName = staffNameList.ToArray();
            staffType = staffTypeList.ToArray();
            department = departmentList.ToArray();
            hospitalServiceStf = hospitalServiceStfList.ToArray();
            phone = phoneList.ToArray();
            officeHomeAddressBirthplace = officeHomeAddressBirthplaceList.ToArray();
            institutionActivationDate = institutionActivationDateList.ToArray();
            institutionInactivationDate = institutionInactivationDateList.ToArray();
            backupPersonId = backupPersonIdList.ToArray();
            eMailAddress = eMailAddressList.ToArray();
            citizenship = citizenshipList.ToArray();
            costCenterCode = costCenterCodeList.ToArray();
            genericResourceTypeOrCategory = genericResourceTypeOrCategoryList.ToArray();
		}
		
		///<summary>
		///Constructs the HL7 Segment string using the values of the current Segment
		///</summary>
		///<param name="fieldSeperator">Seperator used between fields</param>
		///<param name="encodingChars">Seperators used when encoding sub objects.
		///Normally "^~\\&"</param>
		///<returns>A populated HL7 Segment</returns>
		protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
		{
			 // sb holds the finished output. value is a scratch buffer that also holds separators
			 // for absent fields that have not been written yet.
			 StringBuilder sb = new StringBuilder();
             // Separators for absent fields wait in value and reach sb only when a later field is
             // present, so absent fields at the end add nothing. Example with '|' as separator and
             // only primaryKeyValueStf "A" and staffName "B" set: sb becomes "STF|A", and the null
             // staffIdentifierList leaves "|" waiting. staffName then adds a second "|" and
             // flushes both, giving "STF|A||B". The 38 absent fields after it only leave
             // separators waiting, and these are never written.
             StringBuilder value = new StringBuilder();
             char delimit = fieldSeperator;
             // The segment name and one separator are always written. A segment with every
             // property null therefore serializes as "STF" followed by that separator alone.
             sb.Append("STF" + delimit);
             // The first field is appended with no leading delimiter, because the separator after
             // "STF" already comes before it.
             // An absent first field adds nothing, since the header already holds its separator.
             if (primaryKeyValueStf != null) { value.Append(primaryKeyValueStf.ToString(encodingChars, false)); sb.Append(value); value = new StringBuilder(); }
             // Every repeating field follows this pattern. A null or zero-length array counts as
             // absent and leaves one separator waiting. Otherwise the waiting separators plus this
             // field's own go into sb, then the repetitions are written with R between them but
             // not before the first, so elements a, b, c give "aRbRc". Every element must be
             // non-null, because ToString is called on each one.
             if (staffIdentifierList != null && staffIdentifierList.Count() > 0) { value.Append(delimit); sb.Append(value); value = new StringBuilder(); foreach (CX_DataType type in staffIdentifierList) { if (value.Length != 0) value.Append(encodingChars[REPETITION_SEPERATOR]); value.Append(type.ToString(encodingChars, false)); } sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (staffName != null && staffName.Count() > 0) { value.Append(delimit); sb.Append(value); value = new StringBuilder(); foreach (XPN_DataType type in staffName) { if (value.Length != 0) value.Append(encodingChars[REPETITION_SEPERATOR]); value.Append(type.ToString(encodingChars, false)); } sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (staffType != null && staffType.Count() > 0) { value.Append(delimit); sb.Append(value); value = new StringBuilder(); foreach (CWE_DataType type in staffType) { if (value.Length != 0) value.Append(encodingChars[REPETITION_SEPERATOR]); value.Append(type.ToString(encodingChars, false)); } sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             // Every single-valued field follows this pattern. The waiting separators, this
             // field's separator and the value's text go into sb together. A non-null value whose
             // ToString returns an empty string still flushes the waiting separators, so they
             // appear in the output even though nothing follows them.
             if (administrativeSex != null) { value.Append(delimit); value.Append(administrativeSex.ToString(encodingChars, false)); sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (dateTimeOfBirth != null) { value.Append(delimit); value.Append(dateTimeOfBirth.ToString(encodingChars, false)); sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (activeInactiveFlag != null) { value.Append(delimit); value.Append(activeInactiveFlag.ToString(encodingChars, false)); sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             // Same repeating pattern for indexes 7 through 14. None of these calls Count on null,
             // because the null test comes first and short-circuits.
             if (department != null && department.Count() > 0) { value.Append(delimit); sb.Append(value); value = new StringBuilder(); foreach (CWE_DataType type in department) { if (value.Length != 0) value.Append(encodingChars[REPETITION_SEPERATOR]); value.Append(type.ToString(encodingChars, false)); } sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (hospitalServiceStf != null && hospitalServiceStf.Count() > 0) { value.Append(delimit); sb.Append(value); value = new StringBuilder(); foreach (CWE_DataType type in hospitalServiceStf) { if (value.Length != 0) value.Append(encodingChars[REPETITION_SEPERATOR]); value.Append(type.ToString(encodingChars, false)); } sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (phone != null && phone.Count() > 0) { value.Append(delimit); sb.Append(value); value = new StringBuilder(); foreach (XTN_DataType type in phone) { if (value.Length != 0) value.Append(encodingChars[REPETITION_SEPERATOR]); value.Append(type.ToString(encodingChars, false)); } sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (officeHomeAddressBirthplace != null && officeHomeAddressBirthplace.Count() > 0) { value.Append(delimit); sb.Append(value); value = new StringBuilder(); foreach (XAD_DataType type in officeHomeAddressBirthplace) { if (value.Length != 0) value.Append(encodingChars[REPETITION_SEPERATOR]); value.Append(type.ToString(encodingChars, false)); } sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (institutionActivationDate != null && institutionActivationDate.Count() > 0) { value.Append(delimit); sb.Append(value); value = new StringBuilder(); foreach (DIN_DataType type in institutionActivationDate) { if (value.Length != 0) value.Append(encodingChars[REPETITION_SEPERATOR]); value.Append(type.ToString(encodingChars, false)); } sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (institutionInactivationDate != null && institutionInactivationDate.Count() > 0) { value.Append(delimit); sb.Append(value); value = new StringBuilder(); foreach (DIN_DataType type in institutionInactivationDate) { if (value.Length != 0) value.Append(encodingChars[REPETITION_SEPERATOR]); value.Append(type.ToString(encodingChars, false)); } sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (backupPersonId != null && backupPersonId.Count() > 0) { value.Append(delimit); sb.Append(value); value = new StringBuilder(); foreach (CWE_DataType type in backupPersonId) { if (value.Length != 0) value.Append(encodingChars[REPETITION_SEPERATOR]); value.Append(type.ToString(encodingChars, false)); } sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (eMailAddress != null && eMailAddress.Count() > 0) { value.Append(delimit); sb.Append(value); value = new StringBuilder(); foreach (ST_DataType type in eMailAddress) { if (value.Length != 0) value.Append(encodingChars[REPETITION_SEPERATOR]); value.Append(type.ToString(encodingChars, false)); } sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             // From index 15 on, only citizenship, costCenterCode and
             // genericResourceTypeOrCategory use the repeating branch. The rest write a single
             // value.
             if (preferredMethodOfContact != null) { value.Append(delimit); value.Append(preferredMethodOfContact.ToString(encodingChars, false)); sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (maritalStatus != null) { value.Append(delimit); value.Append(maritalStatus.ToString(encodingChars, false)); sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (jobTitle != null) { value.Append(delimit); value.Append(jobTitle.ToString(encodingChars, false)); sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (jobCodeClass != null) { value.Append(delimit); value.Append(jobCodeClass.ToString(encodingChars, false)); sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (employmentStatusCode != null) { value.Append(delimit); value.Append(employmentStatusCode.ToString(encodingChars, false)); sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (additionalInsuredOnAuto != null) { value.Append(delimit); value.Append(additionalInsuredOnAuto.ToString(encodingChars, false)); sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (driverSLicenseNumberStaff != null) { value.Append(delimit); value.Append(driverSLicenseNumberStaff.ToString(encodingChars, false)); sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (copyAutoIns != null) { value.Append(delimit); value.Append(copyAutoIns.ToString(encodingChars, false)); sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (autoInsExpires != null) { value.Append(delimit); value.Append(autoInsExpires.ToString(encodingChars, false)); sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (dateLastDmvReview != null) { value.Append(delimit); value.Append(dateLastDmvReview.ToString(encodingChars, false)); sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (dateNextDmvReview != null) { value.Append(delimit); value.Append(dateNextDmvReview.ToString(encodingChars, false)); sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (race != null) { value.Append(delimit); value.Append(race.ToString(encodingChars, false)); sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (ethnicGroup != null) { value.Append(delimit); value.Append(ethnicGroup.ToString(encodingChars, false)); sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (reActivationApprovalIndicator != null) { value.Append(delimit); value.Append(reActivationApprovalIndicator.ToString(encodingChars, false)); sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             // Citizenship, at index 29, goes between reActivationApprovalIndicator and
             // dateTimeOfDeath, matching case 29 in Parser.
             if (citizenship != null && citizenship.Count() > 0) { value.Append(delimit); sb.Append(value); value = new StringBuilder(); foreach (CWE_DataType type in citizenship) { if (value.Length != 0) value.Append(encodingChars[REPETITION_SEPERATOR]); value.Append(type.ToString(encodingChars, false)); } sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (dateTimeOfDeath != null) { value.Append(delimit); value.Append(dateTimeOfDeath.ToString(encodingChars, false)); sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (deathIndicator != null) { value.Append(delimit); value.Append(deathIndicator.ToString(encodingChars, false)); sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (institutionRelationshipTypeCode != null) { value.Append(delimit); value.Append(institutionRelationshipTypeCode.ToString(encodingChars, false)); sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (institutionRelationshipPeriod != null) { value.Append(delimit); value.Append(institutionRelationshipPeriod.ToString(encodingChars, false)); sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (expectedReturnDate != null) { value.Append(delimit); value.Append(expectedReturnDate.ToString(encodingChars, false)); sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             // The cost center codes at index 35 use the same repetition joining. An empty array
             // here leaves one waiting separator, just like null.
             if (costCenterCode != null && costCenterCode.Count() > 0) { value.Append(delimit); sb.Append(value); value = new StringBuilder(); foreach (CWE_DataType type in costCenterCode) { if (value.Length != 0) value.Append(encodingChars[REPETITION_SEPERATOR]); value.Append(type.ToString(encodingChars, false)); } sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (genericClassificationIndicator != null) { value.Append(delimit); value.Append(genericClassificationIndicator.ToString(encodingChars, false)); sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (inactiveReasonCode != null) { value.Append(delimit); value.Append(inactiveReasonCode.ToString(encodingChars, false)); sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (genericResourceTypeOrCategory != null && genericResourceTypeOrCategory.Count() > 0) { value.Append(delimit); sb.Append(value); value = new StringBuilder(); foreach (CWE_DataType type in genericResourceTypeOrCategory) { if (value.Length != 0) value.Append(encodingChars[REPETITION_SEPERATOR]); value.Append(type.ToString(encodingChars, false)); } sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             if (religion != null) { value.Append(delimit); value.Append(religion.ToString(encodingChars, false)); sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             // Signature is index 40, the last field written. When it is null, its separator stays
             // in value and never reaches sb.
             if (signature != null) { value.Append(delimit); value.Append(signature.ToString(encodingChars, false)); sb.Append(value); value = new StringBuilder(); } else { value.Append(delimit); }
             // Only sb is returned. Any separators still waiting in value are dropped here, which
             // is why absent fields at the end leave no trailing separators.
             return sb.ToString();
		}
		#region Private Properities
		/// <summary>
		/// Backing fields for the 41 public properties below, declared in field index order from 0
		/// to 40. The properties get and set them with no checks, so callers may store null, or
		/// arrays with null elements, which SegmentToString does not guard against.
		/// </summary>
		private CWE_DataType _primaryKeyValueStf;
		/// <summary>
		/// Array-typed fields hold repeating fields. Parser always replaces them with new arrays,
		/// while single-valued fields are assigned only when their text is non-empty.
		/// </summary>
		private CX_DataType[] _staffIdentifierList;
		private XPN_DataType[] _staffName;
		private CWE_DataType[] _staffType;
		private CWE_DataType _administrativeSex;
		private DTM_DataType _dateTimeOfBirth;
		private ID_DataType _activeInactiveFlag;
		/// <summary>
		/// Indexes 7 through 14, from department to eMailAddress, are all stored as arrays.
		/// </summary>
		private CWE_DataType[] _department;
		private CWE_DataType[] _hospitalServiceStf;
		private XTN_DataType[] _phone;
		private XAD_DataType[] _officeHomeAddressBirthplace;
		private DIN_DataType[] _institutionActivationDate;
		private DIN_DataType[] _institutionInactivationDate;
		private CWE_DataType[] _backupPersonId;
		/// <summary>
		/// eMailAddress, at index 14, is the last array in the run of repeating fields that starts
		/// at department.
		/// </summary>
		private ST_DataType[] _eMailAddress;
		private CWE_DataType _preferredMethodOfContact;
		private CWE_DataType _maritalStatus;
		private ST_DataType _jobTitle;
		private JCC_DataType _jobCodeClass;
		private CWE_DataType _employmentStatusCode;
		private ID_DataType _additionalInsuredOnAuto;
		private DLN_DataType _driverSLicenseNumberStaff;
		private ID_DataType _copyAutoIns;
		private DT_DataType _autoInsExpires;
		private DT_DataType _dateLastDmvReview;
		private DT_DataType _dateNextDmvReview;
		private CWE_DataType _race;
		private CWE_DataType _ethnicGroup;
		private ID_DataType _reActivationApprovalIndicator;
		/// <summary>
		/// citizenship, at index 29, is the only array among the fields for indexes 15 to 34.
		/// </summary>
		private CWE_DataType[] _citizenship;
		private DTM_DataType _dateTimeOfDeath;
		private ID_DataType _deathIndicator;
		private CWE_DataType _institutionRelationshipTypeCode;
		private DR_DataType _institutionRelationshipPeriod;
		private DT_DataType _expectedReturnDate;
		/// <summary>
		/// costCenterCode, at index 35, and genericResourceTypeOrCategory, at index 38, are the
		/// last two repeating fields.
		/// </summary>
		private CWE_DataType[] _costCenterCode;
		private ID_DataType _genericClassificationIndicator;
		private CWE_DataType _inactiveReasonCode;
		private CWE_DataType[] _genericResourceTypeOrCategory;
		private CWE_DataType _religion;
		/// <summary>
		/// signature, at index 40, is the highest index Parser assigns and the last field
		/// SegmentToString writes.
		/// </summary>
		private ED_DataType _signature;
		#endregion

		#region Public Properities
		///<summary>
		///Desciption: Primary Key Value - STF
		///</summary>
		public CWE_DataType primaryKeyValueStf { get { return this._primaryKeyValueStf; } set { this._primaryKeyValueStf = value; } }

		///<summary>
		///Desciption: Staff Identifier List
		///</summary>
		public CX_DataType[] staffIdentifierList { get { return this._staffIdentifierList; } set { this._staffIdentifierList = value; } }

		///<summary>
		///Desciption: Staff Name
		///</summary>
		public XPN_DataType[] staffName { get { return this._staffName; } set { this._staffName = value; } }

		///<summary>
		///Desciption: Staff Type
		///</summary>
		public CWE_DataType[] staffType { get { return this._staffType; } set { this._staffType = value; } }

		///<summary>
		///Desciption: Administrative Sex
		///</summary>
		public CWE_DataType administrativeSex { get { return this._administrativeSex; } set { this._administrativeSex = value; } }

		///<summary>
		///Desciption: Date/Time Of Birth
		///</summary>
		public DTM_DataType dateTimeOfBirth { get { return this._dateTimeOfBirth; } set { this._dateTimeOfBirth = value; } }

		///<summary>
		///Desciption: Active/Inactive Flag
		///</summary>
		public ID_DataType activeInactiveFlag { get { return this._activeInactiveFlag; } set { this._activeInactiveFlag = value; } }

		///<summary>
		///Desciption: Department
		///</summary>
		public CWE_DataType[] department { get { return this._department; } set { this._department = value; } }

		///<summary>
		///Desciption: Hospital Service STF
		///</summary>
		public CWE_DataType[] hospitalServiceStf { get { return this._hospitalServiceStf; } set { this._hospitalServiceStf = value; } }

		///<summary>
		///Desciption: Phone
		///</summary>
		public XTN_DataType[] phone { get { return this._phone; } set { this._phone = value; } }

		///<summary>
		///Desciption: Office/Home Address/Birthplace
		///</summary>
		public XAD_DataType[] officeHomeAddressBirthplace { get { return this._officeHomeAddressBirthplace; } set { this._officeHomeAddressBirthplace = value; } }

		///<summary>
		///Desciption: Institution Activation Date
		///</summary>
		public DIN_DataType[] institutionActivationDate { get { return this._institutionActivationDate; } set { this._institutionActivationDate = value; } }

		///<summary>
		///Desciption: Institution Inactivation Date
		///</summary>
		public DIN_DataType[] institutionInactivationDate { get { return this._institutionInactivationDate; } set { this._institutionInactivationDate = value; } }

		///<summary>
		///Desciption: Backup Person ID
		///</summary>
		public CWE_DataType[] backupPersonId { get { return this._backupPersonId; } set { this._backupPersonId = value; } }

		///<summary>
		///Desciption: E-Mail Address
		///</summary>
		public ST_DataType[] eMailAddress { get { return this._eMailAddress; } set { this._eMailAddress = value; } }

		///<summary>
		///Desciption: Preferred Method of Contact
		///</summary>
		public CWE_DataType preferredMethodOfContact { get { return this._preferredMethodOfContact; } set { this._preferredMethodOfContact = value; } }

		///<summary>
		///Desciption: Marital Status
		///</summary>
		public CWE_DataType maritalStatus { get { return this._maritalStatus; } set { this._maritalStatus = value; } }

		///<summary>
		///Desciption: Job Title
		///</summary>
		public ST_DataType jobTitle { get { return this._jobTitle; } set { this._jobTitle = value; } }

		///<summary>
		///Desciption: Job Code/Class
		///</summary>
		public JCC_DataType jobCodeClass { get { return this._jobCodeClass; } set { this._jobCodeClass = value; } }

		///<summary>
		///Desciption: Employment Status Code
		///</summary>
		public CWE_DataType employmentStatusCode { get { return this._employmentStatusCode; } set { this._employmentStatusCode = value; } }

		///<summary>
		///Desciption: Additional Insured on Auto
		///</summary>
		public ID_DataType additionalInsuredOnAuto { get { return this._additionalInsuredOnAuto; } set { this._additionalInsuredOnAuto = value; } }

		///<summary>
		///Desciption: Driver's License Number - Staff
		///</summary>
		public DLN_DataType driverSLicenseNumberStaff { get { return this._driverSLicenseNumberStaff; } set { this._driverSLicenseNumberStaff = value; } }

		///<summary>
		///Desciption: Copy Auto Ins
		///</summary>
		public ID_DataType copyAutoIns { get { return this._copyAutoIns; } set { this._copyAutoIns = value; } }

		///<summary>
		///Desciption: Auto Ins Expires
		///</summary>
		public DT_DataType autoInsExpires { get { return this._autoInsExpires; } set { this._autoInsExpires = value; } }

		///<summary>
		///Desciption: Date Last DMV Review
		///</summary>
		public DT_DataType dateLastDmvReview { get { return this._dateLastDmvReview; } set { this._dateLastDmvReview = value; } }

		///<summary>
		///Desciption: Date Next DMV Review
		///</summary>
		public DT_DataType dateNextDmvReview { get { return this._dateNextDmvReview; } set { this._dateNextDmvReview = value; } }

		///<summary>
		///Desciption: Race
		///</summary>
		public CWE_DataType race { get { return this._race; } set { this._race = value; } }

		///<summary>
		///Desciption: Ethnic Group
		///</summary>
		public CWE_DataType ethnicGroup { get { return this._ethnicGroup; } set { this._ethnicGroup = value; } }

		///<summary>
		///Desciption: Re-activation Approval Indicator
		///</summary>
		public ID_DataType reActivationApprovalIndicator { get { return this._reActivationApprovalIndicator; } set { this._reActivationApprovalIndicator = value; } }

		///<summary>
		///Desciption: Citizenship
		///</summary>
		public CWE_DataType[] citizenship { get { return this._citizenship; } set { this._citizenship = value; } }

		///<summary>
		///Desciption: Date/Time of Death
		///</summary>
		public DTM_DataType dateTimeOfDeath { get { return this._dateTimeOfDeath; } set { this._dateTimeOfDeath = value; } }

		///<summary>
		///Desciption: Death Indicator
		///</summary>
		public ID_DataType deathIndicator { get { return this._deathIndicator; } set { this._deathIndicator = value; } }

		///<summary>
		///Desciption: Institution Relationship Type Code
		///</summary>
		public CWE_DataType institutionRelationshipTypeCode { get { return this._institutionRelationshipTypeCode; } set { this._institutionRelationshipTypeCode = value; } }

		///<summary>
		///Desciption: Institution Relationship Period
		///</summary>
		public DR_DataType institutionRelationshipPeriod { get { return this._institutionRelationshipPeriod; } set { this._institutionRelationshipPeriod = value; } }

		///<summary>
		///Desciption: Expected Return Date
		///</summary>
		public DT_DataType expectedReturnDate { get { return this._expectedReturnDate; } set { this._expectedReturnDate = value; } }

		///<summary>
		///Desciption: Cost Center Code
		///</summary>
		public CWE_DataType[] costCenterCode { get { return this._costCenterCode; } set { this._costCenterCode = value; } }

		///<summary>
		///Desciption: Generic Classification Indicator
		///</summary>
		public ID_DataType genericClassificationIndicator { get { return this._genericClassificationIndicator; } set { this._genericClassificationIndicator = value; } }

		///<summary>
		///Desciption: Inactive Reason Code
		///</summary>
		public CWE_DataType inactiveReasonCode { get { return this._inactiveReasonCode; } set { this._inactiveReasonCode = value; } }

		///<summary>
		///Desciption: Generic Resource Type or Category - STF
		///</summary>
		public CWE_DataType[] genericResourceTypeOrCategory { get { return this._genericResourceTypeOrCategory; } set { this._genericResourceTypeOrCategory = value; } }

		///<summary>
		///Desciption: Religion
		///</summary>
		public CWE_DataType religion { get { return this._religion; } set { this._religion = value; } }

		///<summary>
		///Desciption: Signature
		///</summary>
		public ED_DataType signature { get { return this._signature; } set { this._signature = value; } }

		#endregion
    }
}
