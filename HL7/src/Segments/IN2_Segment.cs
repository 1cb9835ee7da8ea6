/*
 * Maps the IN2 segment of an HL7 message between delimited text and 72 typed properties, one per
 * field position. The constructors hand the text and delimiters to SegmentParser from the Segment
 * base. Parser, an override of a Segment method, reads the split fields by index, builds a data
 * type object for each non-empty position, and turns repeating positions into arrays.
 * SegmentToString writes the properties back out in the same position order: an absent field still
 * leaves its separator unless it sits at the end, where the separators are dropped. Parser's index
 * branches and SegmentToString's block order both tie each property to one position, so the two
 * must change together.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using HL7.DataTypes;
using HL7.Fields;

namespace HL7
{
    namespace Segments
    {
	/// <summary>
	/// Holds one parsed IN2 segment. Array properties are repeating fields. The other properties
	/// each hold a single value taken from the whole field text.
	/// </summary>
	public class IN2_Segment: Segment
	{
		/// <summary>
		/// Parser fills this from sA[0], with one CX_DataType per repetition. After Parser runs it
		/// is an array, empty when that position was blank.
		/// </summary>
		public CX_DataType[] insuredSEmployeeId {get;set;}

		/// <summary>
		/// Parser builds this from the whole of sA[1] without splitting repetitions, and assigns it
		/// only when that position is non-empty.
		/// </summary>
		public ST_DataType insuredSSocialSecurityNumber {get;set;}

		/// <summary>
		/// Parser fills this from sA[2], with one XCN_DataType per repetition. It becomes an empty
		/// array when the position is blank.
		/// </summary>
		public XCN_DataType[] insuredSEmployerSNameAndId {get;set;}

		/// <summary>
		/// Taken whole from sA[3] as a single CWE_DataType. Parser does not assign it when the text
		/// is empty.
		/// </summary>
		public CWE_DataType employerInformationData {get;set;}

		/// <summary>
		/// Repeating field from sA[4]. Each repetition becomes a separate CWE_DataType.
		/// </summary>
		public CWE_DataType[] mailClaimParty {get;set;}

		/// <summary>
		/// Single ST_DataType built from sA[5].
		/// </summary>
		public ST_DataType medicareHealthInsCardNumber {get;set;}

		/// <summary>
		/// Repeating field from sA[6], with one XPN_DataType per repetition.
		/// </summary>
		public XPN_DataType[] medicaidCaseName {get;set;}

		/// <summary>
		/// Single ST_DataType built from sA[7].
		/// </summary>
		public ST_DataType medicaidCaseNumber {get;set;}

		/// <summary>
		/// Repeating field from sA[8], with one XPN_DataType per repetition.
		/// </summary>
		public XPN_DataType[] militarySponsorName {get;set;}

		/// <summary>
		/// Single ST_DataType built from sA[9].
		/// </summary>
		public ST_DataType militaryIdNumber {get;set;}

		/// <summary>
		/// Single CWE_DataType built from sA[10].
		/// </summary>
		public CWE_DataType dependentOfMilitaryRecipient {get;set;}

		/// <summary>
		/// Single ST_DataType built from sA[11].
		/// </summary>
		public ST_DataType militaryOrganization {get;set;}

		/// <summary>
		/// Single ST_DataType built from sA[12].
		/// </summary>
		public ST_DataType militaryStation {get;set;}

		/// <summary>
		/// Single CWE_DataType built from sA[13].
		/// </summary>
		public CWE_DataType militaryService {get;set;}

		/// <summary>
		/// Single CWE_DataType built from sA[14].
		/// </summary>
		public CWE_DataType militaryRankGrade {get;set;}

		/// <summary>
		/// Single CWE_DataType built from sA[15].
		/// </summary>
		public CWE_DataType militaryStatus {get;set;}

		/// <summary>
		/// Single DT_DataType built from sA[16].
		/// </summary>
		public DT_DataType militaryRetireDate {get;set;}

		/// <summary>
		/// Single ID_DataType built from sA[17].
		/// </summary>
		public ID_DataType militaryNonAvailCertOnFile {get;set;}

		/// <summary>
		/// Single ID_DataType built from sA[18].
		/// </summary>
		public ID_DataType babyCoverage {get;set;}

		/// <summary>
		/// Single ID_DataType built from sA[19].
		/// </summary>
		public ID_DataType combineBabyBill {get;set;}

		/// <summary>
		/// Single ST_DataType built from sA[20].
		/// </summary>
		public ST_DataType bloodDeductible {get;set;}

		/// <summary>
		/// Repeating field from sA[21], with one XPN_DataType per repetition.
		/// </summary>
		public XPN_DataType[] specialCoverageApprovalName {get;set;}

		/// <summary>
		/// Single ST_DataType built from sA[22].
		/// </summary>
		public ST_DataType specialCoverageApprovalTitle {get;set;}

		/// <summary>
		/// Repeating field from sA[23], with one CWE_DataType per repetition.
		/// </summary>
		public CWE_DataType[] nonCoveredInsuranceCode {get;set;}

		/// <summary>
		/// Repeating field from sA[24], with one CX_DataType per repetition.
		/// </summary>
		public CX_DataType[] payorId {get;set;}

		/// <summary>
		/// Repeating field from sA[25], with one CX_DataType per repetition.
		/// </summary>
		public CX_DataType[] payorSubscriberId {get;set;}

		/// <summary>
		/// Single CWE_DataType built from sA[26].
		/// </summary>
		public CWE_DataType eligibilitySource {get;set;}

		/// <summary>
		/// Repeating field from sA[27], with one RMC_DataType per repetition.
		/// </summary>
		public RMC_DataType[] roomCoverageTypeAmount {get;set;}

		/// <summary>
		/// Repeating field from sA[28], with one PTA_DataType per repetition.
		/// </summary>
		public PTA_DataType[] policyTypeAmount {get;set;}

		/// <summary>
		/// Single DDI_DataType built from sA[29].
		/// </summary>
		public DDI_DataType dailyDeductible {get;set;}

		/// <summary>
		/// Single CWE_DataType built from sA[30].
		/// </summary>
		public CWE_DataType livingDependency {get;set;}

		/// <summary>
		/// Repeating field from sA[31], with one CWE_DataType per repetition.
		/// </summary>
		public CWE_DataType[] ambulatoryStatus {get;set;}

		/// <summary>
		/// Repeating field from sA[32], with one CWE_DataType per repetition.
		/// </summary>
		public CWE_DataType[] citizenship {get;set;}

		/// <summary>
		/// Single CWE_DataType built from sA[33].
		/// </summary>
		public CWE_DataType primaryLanguage {get;set;}

		/// <summary>
		/// Single CWE_DataType built from sA[34].
		/// </summary>
		public CWE_DataType livingArrangement {get;set;}

		/// <summary>
		/// Single CWE_DataType built from sA[35].
		/// </summary>
		public CWE_DataType publicityCode {get;set;}

		/// <summary>
		/// Single ID_DataType built from sA[36].
		/// </summary>
		public ID_DataType protectionIndicator {get;set;}

		/// <summary>
		/// Single CWE_DataType built from sA[37].
		/// </summary>
		public CWE_DataType studentIndicator {get;set;}

		/// <summary>
		/// Single CWE_DataType built from sA[38].
		/// </summary>
		public CWE_DataType religion {get;set;}

		/// <summary>
		/// Repeating field from sA[39], with one XPN_DataType per repetition.
		/// </summary>
		public XPN_DataType[] motherSMaidenName {get;set;}

		/// <summary>
		/// Single CWE_DataType built from sA[40].
		/// </summary>
		public CWE_DataType nationality {get;set;}

		/// <summary>
		/// Repeating field from sA[41], with one CWE_DataType per repetition.
		/// </summary>
		public CWE_DataType[] ethnicGroup {get;set;}

		/// <summary>
		/// Repeating field from sA[42], with one CWE_DataType per repetition.
		/// </summary>
		public CWE_DataType[] maritalStatus {get;set;}

		/// <summary>
		/// Single DT_DataType built from sA[43].
		/// </summary>
		public DT_DataType insuredSEmploymentStartDate {get;set;}

		/// <summary>
		/// Single DT_DataType built from sA[44].
		/// </summary>
		public DT_DataType employmentStopDate {get;set;}

		/// <summary>
		/// Single ST_DataType built from sA[45].
		/// </summary>
		public ST_DataType jobTitle {get;set;}

		/// <summary>
		/// Single JCC_DataType built from sA[46].
		/// </summary>
		public JCC_DataType jobCodeClass {get;set;}

		/// <summary>
		/// Single CWE_DataType built from sA[47].
		/// </summary>
		public CWE_DataType jobStatus {get;set;}

		/// <summary>
		/// Repeating field from sA[48], with one XPN_DataType per repetition.
		/// </summary>
		public XPN_DataType[] employerContactPersonName {get;set;}

		/// <summary>
		/// Repeating field from sA[49], with one XTN_DataType per repetition.
		/// </summary>
		public XTN_DataType[] employerContactPersonPhoneNumber {get;set;}

		/// <summary>
		/// Single CWE_DataType built from sA[50].
		/// </summary>
		public CWE_DataType employerContactReason {get;set;}

		/// <summary>
		/// Repeating field from sA[51], with one XPN_DataType per repetition.
		/// </summary>
		public XPN_DataType[] insuredSContactPersonSName {get;set;}

		/// <summary>
		/// Repeating field from sA[52], with one XTN_DataType per repetition.
		/// </summary>
		public XTN_DataType[] insuredSContactPersonPhoneNumber {get;set;}

		/// <summary>
		/// Repeating field from sA[53], with one CWE_DataType per repetition.
		/// </summary>
		public CWE_DataType[] insuredSContactPersonReason {get;set;}

		/// <summary>
		/// Single DT_DataType built from sA[54].
		/// </summary>
		public DT_DataType relationshipToThePatientStartDate {get;set;}

		/// <summary>
		/// Repeating field from sA[55]. Unlike the start date at sA[54], this one is split into one
		/// DT_DataType per repetition.
		/// </summary>
		public DT_DataType[] relationshipToThePatientStopDate {get;set;}

		/// <summary>
		/// Single CWE_DataType built from sA[56].
		/// </summary>
		public CWE_DataType insuranceCoContactReason {get;set;}

		/// <summary>
		/// Repeating field from sA[57], with one XTN_DataType per repetition.
		/// </summary>
		public XTN_DataType[] insuranceCoContactPhoneNumber {get;set;}

		/// <summary>
		/// Single CWE_DataType built from sA[58].
		/// </summary>
		public CWE_DataType policyScope {get;set;}

		/// <summary>
		/// Single CWE_DataType built from sA[59].
		/// </summary>
		public CWE_DataType policySource {get;set;}

		/// <summary>
		/// Single CX_DataType built from sA[60]. Unlike the CX arrays, it is not split on the
		/// repetition separator.
		/// </summary>
		public CX_DataType patientMemberNumber {get;set;}

		/// <summary>
		/// Single CWE_DataType built from sA[61].
		/// </summary>
		public CWE_DataType guarantorSRelationshipToInsured {get;set;}

		/// <summary>
		/// Repeating field from sA[62], with one XTN_DataType per repetition.
		/// </summary>
		public XTN_DataType[] insuredSPhoneNumberHome {get;set;}

		/// <summary>
		/// Repeating field from sA[63], with one XTN_DataType per repetition.
		/// </summary>
		public XTN_DataType[] insuredSEmployerPhoneNumber {get;set;}

		/// <summary>
		/// Single CWE_DataType built from sA[64].
		/// </summary>
		public CWE_DataType militaryHandicappedProgram {get;set;}

		/// <summary>
		/// Single ID_DataType built from sA[65].
		/// </summary>
		public ID_DataType suspendFlag {get;set;}

		/// <summary>
		/// Single ID_DataType built from sA[66].
		/// </summary>
		public ID_DataType copayLimitFlag {get;set;}

		/// <summary>
		/// Single ID_DataType built from sA[67].
		/// </summary>
		public ID_DataType stoplossLimitFlag {get;set;}

		/// <summary>
		/// Repeating field from sA[68], with one XON_DataType per repetition.
		/// </summary>
		public XON_DataType[] insuredOrganizationNameAndId {get;set;}

		/// <summary>
		/// Repeating field from sA[69], with one XON_DataType per repetition.
		/// </summary>
		public XON_DataType[] insuredEmployerOrganizationNameAndId {get;set;}

		/// <summary>
		/// Repeating field from sA[70], with one CWE_DataType per repetition.
		/// </summary>
		public CWE_DataType[] race {get;set;}

		/// <summary>
		/// Single CWE_DataType built from sA[71], the highest position Parser reads. Any text at a
		/// later position is ignored.
		/// </summary>
		public CWE_DataType patientSRelationshipToInsured {get;set;}



		/// <summary>
		/// Leaves every property null. SegmentToString on such an object writes only "IN2" and the
		/// field separator, because each absent field's separator stays pending and is never
		/// flushed.
		/// </summary>
		public IN2_Segment():base(){}
		/// <summary>
		/// Uses '|' as the field separator and the four-character encoding array shown here. The
		/// array's order matters, because the code reads its entries by index, for example
		/// encodingChars[REPETITION_SEPERATOR].
		/// </summary>
		public  IN2_Segment(string str)
		{
			SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
		}
		/// <summary>
		/// Lets the caller supply delimiters. encodingChars must follow the same index layout as
		/// the default array, since each data type constructor and the repetition split read it by
		/// position.
		/// </summary>
		public  IN2_Segment(string str, char fieldSeperator, char[] encodingChars)
		{
			SegmentParser(str, fieldSeperator, encodingChars);
		}

		/// <summary>
		/// Fills the properties from one segment's text. It splits the fields, maps each non-empty
		/// position to a property by index, and then replaces every repeating property with an
		/// array built from its list.
		/// </summary>
		protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
		{
			// The lists collect values for the repeating fields and become arrays at the end. Each
			// position is visited once, and its text is split on the repetition separator so
			// every repetition becomes its own entry.
			List<CX_DataType> insuredSEmployeeIdList = new List<CX_DataType>();
			// Each list gathers repetitions for a single position only, because the loop visits
			// each index once.
			List<XCN_DataType> insuredSEmployerSNameAndIdList = new List<XCN_DataType>();
			List<CWE_DataType> mailClaimPartyList = new List<CWE_DataType>();
			List<XPN_DataType> medicaidCaseNameList = new List<XPN_DataType>();
			List<XPN_DataType> militarySponsorNameList = new List<XPN_DataType>();
			List<XPN_DataType> specialCoverageApprovalNameList = new List<XPN_DataType>();
			List<CWE_DataType> nonCoveredInsuranceCodeList = new List<CWE_DataType>();
			List<CX_DataType> payorIdList = new List<CX_DataType>();
			List<CX_DataType> payorSubscriberIdList = new List<CX_DataType>();
			List<RMC_DataType> roomCoverageTypeAmountList = new List<RMC_DataType>();
			List<PTA_DataType> policyTypeAmountList = new List<PTA_DataType>();
			List<CWE_DataType> ambulatoryStatusList = new List<CWE_DataType>();
			List<CWE_DataType> citizenshipList = new List<CWE_DataType>();
			List<XPN_DataType> motherSMaidenNameList = new List<XPN_DataType>();
			List<CWE_DataType> ethnicGroupList = new List<CWE_DataType>();
			List<CWE_DataType> maritalStatusList = new List<CWE_DataType>();
			List<XPN_DataType> employerContactPersonNameList = new List<XPN_DataType>();
			List<XTN_DataType> employerContactPersonPhoneNumberList = new List<XTN_DataType>();
			List<XPN_DataType> insuredSContactPersonSNameList = new List<XPN_DataType>();
			List<XTN_DataType> insuredSContactPersonPhoneNumberList = new List<XTN_DataType>();
			List<CWE_DataType> insuredSContactPersonReasonList = new List<CWE_DataType>();
			List<DT_DataType> relationshipToThePatientStopDateList = new List<DT_DataType>();
			List<XTN_DataType> insuranceCoContactPhoneNumberList = new List<XTN_DataType>();
			List<XTN_DataType> insuredSPhoneNumberHomeList = new List<XTN_DataType>();
			List<XTN_DataType> insuredSEmployerPhoneNumberList = new List<XTN_DataType>();
			List<XON_DataType> insuredOrganizationNameAndIdList = new List<XON_DataType>();
			List<XON_DataType> insuredEmployerOrganizationNameAndIdList = new List<XON_DataType>();
			// raceList is the last of the 28 lists. Each list has a matching ToArray assignment
			// after the loop, so adding a repeating field needs a list, a branch and an
			// assignment.
			List<CWE_DataType> raceList = new List<CWE_DataType>();


			// The branches below send sA[0] to insuredSEmployeeId. So sA must start at the first
			// field after the segment name, with the name itself removed.
			string[] sA = RemoveSegHeadAndSplit(str, fieldSeperator);
			// Walks positions in order, but the result does not depend on that order, because each
			// index writes to a different property or list.
			for (int i = 0; i < sA.Length; i++)
			{
				// A blank position leaves its single-value property unassigned and its list empty,
				// so after Parser a missing repeating field reads as an empty array rather than an
				// array holding one empty object.
				if (sA[i] != "")
				{ // remove empty strings to avoid premature returns of empty data types
					
					// Dispatches by index. Single-value positions get the whole text, including
					// any repetition separators. Repeating positions are split first, and Split
					// keeps empty pieces: two separators in a row yield an entry built from an
					// empty string. Indices above 71 match no branch and are dropped.
					if (i == 0)
						foreach (string rep in sA[i].Split(encodingChars[REPETITION_SEPERATOR])) insuredSEmployeeIdList.Add( new CX_DataType(rep, encodingChars, false));
					else if (i == 1)
						insuredSSocialSecurityNumber= new ST_DataType(sA[i], encodingChars, false);
					else if (i == 2)
						foreach (string rep in sA[i].Split(encodingChars[REPETITION_SEPERATOR])) insuredSEmployerSNameAndIdList.Add( new XCN_DataType(rep, encodingChars, false));
					else if (i == 3)
						employerInformationData= new CWE_DataType(sA[i], encodingChars, false);
					else if (i == 4)
						foreach (string rep in sA[i].Split(encodingChars[REPETITION_SEPERATOR])) mailClaimPartyList.Add( new CWE_DataType(rep, encodingChars, false));
					else if (i == 5)
						medicareHealthInsCardNumber= new ST_DataType(sA[i], encodingChars, false);
					else if (i == 6)
						foreach (string rep in sA[i].Split(encodingChars[REPETITION_SEPERATOR])) medicaidCaseNameList.Add( new XPN_DataType(rep, encodingChars, false));
					else if (i == 7)
						medicaidCaseNumber= new ST_DataType(sA[i], encodingChars, false);
					else if (i == 8)
						foreach (string rep in sA[i].Split(encodingChars[REPETITION_SEPERATOR])) militarySponsorNameList.Add( new XPN_DataType(rep, encodingChars, false));
					else if (i == 9)
						militaryIdNumber= new ST_DataType(sA[i], encodingChars, false);
					else if (i == 10)
						dependentOfMilitaryRecipient= new CWE_DataType(sA[i], encodingChars, false);
					else if (i == 11)
						militaryOrganization= new ST_DataType(sA[i], encodingChars, false);
					else if (i == 12)
						militaryStation= new ST_DataType(sA[i], encodingChars, false);
					else if (i == 13)
						militaryService= new CWE_DataType(sA[i], encodingChars, false);
					else if (i == 14)
						militaryRankGrade= new CWE_DataType(sA[i], encodingChars, false);
					else if (i == 15)
						militaryStatus= new CWE_DataType(sA[i], encodingChars, false);
					else if (i == 16)
						militaryRetireDate= new DT_DataType(sA[i], encodingChars, false);
					else if (i == 17)
						militaryNonAvailCertOnFile= new ID_DataType(sA[i], encodingChars, false);
					else if (i == 18)
						babyCoverage= new ID_DataType(sA[i], encodingChars, false);
					else if (i == 19)
						combineBabyBill= new ID_DataType(sA[i], encodingChars, false);
					else if (i == 20)
						bloodDeductible= new ST_DataType(sA[i], encodingChars, false);
					else if (i == 21)
						foreach (string rep in sA[i].Split(encodingChars[REPETITION_SEPERATOR])) specialCoverageApprovalNameList.Add( new XPN_DataType(rep, encodingChars, false));
					else if (i == 22)
						specialCoverageApprovalTitle= new ST_DataType(sA[i], encodingChars, false);
					else if (i == 23)
						foreach (string rep in sA[i].Split(encodingChars[REPETITION_SEPERATOR])) nonCoveredInsuranceCodeList.Add( new CWE_DataType(rep, encodingChars, false));
					else if (i == 24)
						foreach (string rep in sA[i].Split(encodingChars[REPETITION_SEPERATOR])) payorIdList.Add( new CX_DataType(rep, encodingChars, false));
					else if (i == 25)
						foreach (string rep in sA[i].Split(encodingChars[REPETITION_SEPERATOR])) payorSubscriberIdList.Add( new CX_DataType(rep, encodingChars, false));
					else if (i == 26)
						eligibilitySource= new CWE_DataType(sA[i], encodingChars, false);
					else if (i == 27)
						foreach (string rep in sA[i].Split(encodingChars[REPETITION_SEPERATOR])) roomCoverageTypeAmountList.Add( new RMC_DataType(rep, encodingChars, false));
					else if (i == 28)
						foreach (string rep in sA[i].Split(encodingChars[REPETITION_SEPERATOR])) policyTypeAmountList.Add( new PTA_DataType(rep, encodingChars, false));
					else if (i == 29)
						dailyDeductible= new DDI_DataType(sA[i], encodingChars, false);
					else if (i == 30)
						livingDependency= new CWE_DataType(sA[i], encodingChars, false);
					else if (i == 31)
						foreach (string rep in sA[i].Split(encodingChars[REPETITION_SEPERATOR])) ambulatoryStatusList.Add( new CWE_DataType(rep, encodingChars, false));
					else if (i == 32)
						foreach (string rep in sA[i].Split(encodingChars[REPETITION_SEPERATOR])) citizenshipList.Add( new CWE_DataType(rep, encodingChars, false));
					else if (i == 33)
						primaryLanguage= new CWE_DataType(sA[i], encodingChars, false);
					else if (i == 34)
						livingArrangement= new CWE_DataType(sA[i], encodingChars, false);
					else if (i == 35)
						publicityCode= new CWE_DataType(sA[i], encodingChars, false);
					else if (i == 36)
						protectionIndicator= new ID_DataType(sA[i], encodingChars, false);
					else if (i == 37)
						studentIndicator= new CWE_DataType(sA[i], encodingChars, false);
					else if (i == 38)
						religion= new CWE_DataType(sA[i], encodingChars, false);
					else if (i == 39)
						foreach (string rep in sA[i].Split(encodingChars[REPETITION_SEPERATOR])) motherSMaidenNameList.Add( new XPN_DataType(rep, encodingChars, false));
					else if (i == 40)
						nationality= new CWE_DataType(sA[i], encodingChars, false);
					else if (i == 41)
						foreach (string rep in sA[i].Split(encodingChars[REPETITION_SEPERATOR])) ethnicGroupList.Add( new CWE_DataType(rep, encodingChars, false));
					else if (i == 42)
						foreach (string rep in sA[i].Split(encodingChars[REPETITION_SEPERATOR])) maritalStatusList.Add( new CWE_DataType(rep, encodingChars, false));
					else if (i == 43)
						insuredSEmploymentStartDate= new DT_DataType(sA[i], encodingChars, false);
					else if (i == 44)
						employmentStopDate= new DT_DataType(sA[i], encodingChars, false);
					else if (i == 45)
						jobTitle= new ST_DataType(sA[i], encodingChars, false);
					else if (i == 46)
						jobCodeClass= new JCC_DataType(sA[i], encodingChars, false);
					else if (i == 47)
						jobStatus= new CWE_DataType(sA[i], encodingChars, false);
					else if (i == 48)
						foreach (string rep in sA[i].Split(encodingChars[REPETITION_SEPERATOR])) employerContactPersonNameList.Add( new XPN_DataType(rep, encodingChars, false));
					else if (i == 49)
						foreach (string rep in sA[i].Split(encodingChars[REPETITION_SEPERATOR])) employerContactPersonPhoneNumberList.Add( new XTN_DataType(rep, encodingChars, false));
					else if (i == 50)
						employerContactReason= new CWE_DataType(sA[i], encodingChars, false);
					else if (i == 51)
						foreach (string rep in sA[i].Split(encodingChars[REPETITION_SEPERATOR])) insuredSContactPersonSNameList.Add( new XPN_DataType(rep, encodingChars, false));
					else if (i == 52)
						foreach (string rep in sA[i].Split(encodingChars[REPETITION_SEPERATOR])) insuredSContactPersonPhoneNumberList.Add( new XTN_DataType(rep, encodingChars, false));
					else if (i == 53)
						foreach (string rep in sA[i].Split(encodingChars[REPETITION_SEPERATOR])) insuredSContactPersonReasonList.Add( new CWE_DataType(rep, encodingChars, false));
					else if (i == 54)
						relationshipToThePatientStartDate= new DT_DataType(sA[i], encodingChars, false);
					else if (i == 55)
						foreach (string rep in sA[i].Split(encodingChars[REPETITION_SEPERATOR])) relationshipToThePatientStopDateList.Add( new DT_DataType(rep, encodingChars, false));
					else if (i == 56)
						insuranceCoContactReason= new CWE_DataType(sA[i], encodingChars, false);
					else if (i == 57)
						foreach (string rep in sA[i].Split(encodingChars[REPETITION_SEPERATOR])) insuranceCoContactPhoneNumberList.Add( new XTN_DataType(rep, encodingChars, false));
					else if (i == 58)
						policyScope= new CWE_DataType(sA[i], encodingChars, false);
					else if (i == 59)
						policySource= new CWE_DataType(sA[i], encodingChars, false);
					else if (i == 60)
						patientMemberNumber= new CX_DataType(sA[i], encodingChars, false);
					else if (i == 61)
						guarantorSRelationshipToInsured= new CWE_DataType(sA[i], encodingChars, false);
					else if (i == 62)
						foreach (string rep in sA[i].Split(encodingChars[REPETITION_SEPERATOR])) insuredSPhoneNumberHomeList.Add( new XTN_DataType(rep, encodingChars, false));
					else if (i == 63)
						foreach (string rep in sA[i].Split(encodingChars[REPETITION_SEPERATOR])) insuredSEmployerPhoneNumberList.Add( new XTN_DataType(rep, encodingChars, false));
					else if (i == 64)
						militaryHandicappedProgram= new CWE_DataType(sA[i], encodingChars, false);
					else if (i == 65)
						suspendFlag= new ID_DataType(sA[i], encodingChars, false);
					else if (i == 66)
						copayLimitFlag= new ID_DataType(sA[i], encodingChars, false);
					else if (i == 67)
						stoplossLimitFlag= new ID_DataType(sA[i], encodingChars, false);
					else if (i == 68)
						foreach (string rep in sA[i].Split(encodingChars[REPETITION_SEPERATOR])) insuredOrganizationNameAndIdList.Add( new XON_DataType(rep, encodingChars, false));
					else if (i == 69)
						foreach (string rep in sA[i].Split(encodingChars[REPETITION_SEPERATOR])) insuredEmployerOrganizationNameAndIdList.Add( new XON_DataType(rep, encodingChars, false));
					else if (i == 70)
						foreach (string rep in sA[i].Split(encodingChars[REPETITION_SEPERATOR])) raceList.Add( new CWE_DataType(rep, encodingChars, false));
					else if (i == 71)
						patientSRelationshipToInsured= new CWE_DataType(sA[i], encodingChars, false);
				}
			}

			// Runs after the loop for all 28 repeating properties, so each ends up as an array,
			// empty if its position was blank. Any array the property held before Parser ran is
			// replaced.
			insuredSEmployeeId = insuredSEmployeeIdList.ToArray(); 
			insuredSEmployerSNameAndId = insuredSEmployerSNameAndIdList.ToArray(); 
			mailClaimParty = mailClaimPartyList.ToArray(); 
			medicaidCaseName = medicaidCaseNameList.ToArray(); 
			militarySponsorName = militarySponsorNameList.ToArray(); 
			specialCoverageApprovalName = specialCoverageApprovalNameList.ToArray(); 
			nonCoveredInsuranceCode = nonCoveredInsuranceCodeList.ToArray(); 
			payorId = payorIdList.ToArray(); 
			payorSubscriberId = payorSubscriberIdList.ToArray(); 
			roomCoverageTypeAmount = roomCoverageTypeAmountList.ToArray(); 
			policyTypeAmount = policyTypeAmountList.ToArray(); 
			ambulatoryStatus = ambulatoryStatusList.ToArray(); 
			citizenship = citizenshipList.ToArray(); 
			motherSMaidenName = motherSMaidenNameList.ToArray(); 
			ethnicGroup = ethnicGroupList.ToArray(); 
			maritalStatus = maritalStatusList.ToArray(); 
			employerContactPersonName = employerContactPersonNameList.ToArray(); 
			employerContactPersonPhoneNumber = employerContactPersonPhoneNumberList.ToArray(); 
			insuredSContactPersonSName = insuredSContactPersonSNameList.ToArray(); 
			insuredSContactPersonPhoneNumber = insuredSContactPersonPhoneNumberList.ToArray(); 
			insuredSContactPersonReason = insuredSContactPersonReasonList.ToArray(); 
			relationshipToThePatientStopDate = relationshipToThePatientStopDateList.ToArray(); 
			insuranceCoContactPhoneNumber = insuranceCoContactPhoneNumberList.ToArray(); 
			insuredSPhoneNumberHome = insuredSPhoneNumberHomeList.ToArray(); 
			insuredSEmployerPhoneNumber = insuredSEmployerPhoneNumberList.ToArray(); 
			insuredOrganizationNameAndId = insuredOrganizationNameAndIdList.ToArray(); 
			insuredEmployerOrganizationNameAndId = insuredEmployerOrganizationNameAndIdList.ToArray(); 
			// Last of the conversions. The single-value properties need no step here because the
			// loop assigned them directly.
			race = raceList.ToArray(); 
		}

		/// <summary>
		///Get corresponding Message as a string with the following deliminaters
		/// </summary>
		protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
		{
			// segmentSB holds the finished output. fieldSB holds the current field plus any
			// separators still owed for absent fields before it.
			StringBuilder segmentSB = new StringBuilder();
			// Separators for absent fields collect in fieldSB and reach segmentSB only when a
			// later field is present, so trailing absent fields add nothing to the result.
			StringBuilder fieldSB = new StringBuilder();

			// Short alias so each block can append the field separator.
			char fs = fieldSeperator;

			// The separator written with the segment name is the one in front of slot 0, which is
			// why the first block below appends no separator of its own.
			segmentSB.Append("IN2" + fs);


			// A null or empty array writes nothing. Slot 0 needs no else branch because its
			// separator already went out with the header.
			if (insuredSEmployeeId != null && insuredSEmployeeId.Count() != 0)
			{
				// fieldSB is still empty at this point, so this adds no text.
				segmentSB.Append(fieldSB);  // append the field string
				// Resets fieldSB before the loop so its Length check treats the first repetition
				// as the start of the field.
				fieldSB = new StringBuilder();  // clear the field.
				
				foreach (var item in insuredSEmployeeId) // enter the data type object loop if the data type object is a list
					{
						// fieldSB was reset just above, so the first repetition gets no separator.
						// Each later one is preceded by encodingChars[REPETITION_SEPERATOR], giving for example "a~b"
						// for two items under the default delimiters.
						if(fieldSB.Length != 0 ) fieldSB.Append(encodingChars[REPETITION_SEPERATOR]); // append the data type repetition seperator
						// Each repetition is rendered with the same encodingChars, so repetition
						// and component separators stay consistent with the field separator passed
						// in.
						fieldSB.Append(item.ToString(encodingChars, false));
					}
				// Copies the repetitions straight after "IN2" and the field separator. Nothing is
				// pending yet because this is the first slot.
				segmentSB.Append(fieldSB);
				fieldSB = new StringBuilder();
			}


			// Slot 1. When the value is present, any owed separators plus this field's own
			// separator go out together with the value. When it is null, one separator is left
			// waiting. With slot 0 empty and this value present, the result begins "IN2" followed
			// by two separators and the value.
			if (insuredSSocialSecurityNumber != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(insuredSSocialSecurityNumber.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				// The separator is only queued here. If no later field is present it is never
				// written, which trims trailing empty fields.
				fieldSB.Append(fs);
			}


			// Slot 2, the first repeating field that can be preceded by pending separators. An
			// empty array counts as absent, just like null.
			if (insuredSEmployerSNameAndId != null && insuredSEmployerSNameAndId.Count() != 0)
			{
				fieldSB.Append(fs);
				// Flushes the owed separators and this field's own separator before the
				// repetitions are written.
				segmentSB.Append(fieldSB);  // append the field string
				// Without this reset, the pending separators would make Length non-zero, so the
				// first repetition would get a repetition separator in front of it and the
				// separators would be copied out a second time.
				fieldSB = new StringBuilder();  // clear the field.
				
				foreach (var item in insuredSEmployerSNameAndId) // enter the data type object loop if the data type object is a list
					{
						if(fieldSB.Length != 0 ) fieldSB.Append(encodingChars[REPETITION_SEPERATOR]); // append the data type repetition seperator
						fieldSB.Append(item.ToString(encodingChars, false));
					}
				segmentSB.Append(fieldSB);
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 3, a single CWE value, handled the same way as slot 1.
			if (employerInformationData != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(employerInformationData.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 4, repeating. The flush-then-reset order from slot 2 applies here and to each
			// later array block.
			if (mailClaimParty != null && mailClaimParty.Count() != 0)
			{
				fieldSB.Append(fs);
				segmentSB.Append(fieldSB);  // append the field string
				fieldSB = new StringBuilder();  // clear the field.
				
				foreach (var item in mailClaimParty) // enter the data type object loop if the data type object is a list
					{
						if(fieldSB.Length != 0 ) fieldSB.Append(encodingChars[REPETITION_SEPERATOR]); // append the data type repetition seperator
						fieldSB.Append(item.ToString(encodingChars, false));
					}
				segmentSB.Append(fieldSB);
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 5, a single value.
			if (medicareHealthInsCardNumber != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(medicareHealthInsCardNumber.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 6, repeating. For example, if slots 3 to 5 were null, three separators are
			// pending here, and this block adds a fourth before the names.
			if (medicaidCaseName != null && medicaidCaseName.Count() != 0)
			{
				fieldSB.Append(fs);
				segmentSB.Append(fieldSB);  // append the field string
				fieldSB = new StringBuilder();  // clear the field.
				
				foreach (var item in medicaidCaseName) // enter the data type object loop if the data type object is a list
					{
						if(fieldSB.Length != 0 ) fieldSB.Append(encodingChars[REPETITION_SEPERATOR]); // append the data type repetition seperator
						fieldSB.Append(item.ToString(encodingChars, false));
					}
				segmentSB.Append(fieldSB);
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 7, a single value.
			if (medicaidCaseNumber != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(medicaidCaseNumber.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 8, repeating.
			if (militarySponsorName != null && militarySponsorName.Count() != 0)
			{
				fieldSB.Append(fs);
				segmentSB.Append(fieldSB);  // append the field string
				fieldSB = new StringBuilder();  // clear the field.
				
				foreach (var item in militarySponsorName) // enter the data type object loop if the data type object is a list
					{
						if(fieldSB.Length != 0 ) fieldSB.Append(encodingChars[REPETITION_SEPERATOR]); // append the data type repetition seperator
						fieldSB.Append(item.ToString(encodingChars, false));
					}
				segmentSB.Append(fieldSB);
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 9, a single value.
			if (militaryIdNumber != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(militaryIdNumber.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 10, a single value.
			if (dependentOfMilitaryRecipient != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(dependentOfMilitaryRecipient.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 11, a single value.
			if (militaryOrganization != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(militaryOrganization.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 12, a single value.
			if (militaryStation != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(militaryStation.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 13, a single value.
			if (militaryService != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(militaryService.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 14, a single value.
			if (militaryRankGrade != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(militaryRankGrade.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 15, a single value.
			if (militaryStatus != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(militaryStatus.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 16, a single date value.
			if (militaryRetireDate != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(militaryRetireDate.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 17, a single ID value.
			if (militaryNonAvailCertOnFile != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(militaryNonAvailCertOnFile.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 18, a single ID value.
			if (babyCoverage != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(babyCoverage.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 19, a single ID value.
			if (combineBabyBill != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(combineBabyBill.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 20, a single value.
			if (bloodDeductible != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(bloodDeductible.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 21, repeating.
			if (specialCoverageApprovalName != null && specialCoverageApprovalName.Count() != 0)
			{
				fieldSB.Append(fs);
				segmentSB.Append(fieldSB);  // append the field string
				fieldSB = new StringBuilder();  // clear the field.
				
				foreach (var item in specialCoverageApprovalName) // enter the data type object loop if the data type object is a list
					{
						if(fieldSB.Length != 0 ) fieldSB.Append(encodingChars[REPETITION_SEPERATOR]); // append the data type repetition seperator
						fieldSB.Append(item.ToString(encodingChars, false));
					}
				segmentSB.Append(fieldSB);
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 22, a single value.
			if (specialCoverageApprovalTitle != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(specialCoverageApprovalTitle.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 23, repeating.
			if (nonCoveredInsuranceCode != null && nonCoveredInsuranceCode.Count() != 0)
			{
				fieldSB.Append(fs);
				segmentSB.Append(fieldSB);  // append the field string
				fieldSB = new StringBuilder();  // clear the field.
				
				foreach (var item in nonCoveredInsuranceCode) // enter the data type object loop if the data type object is a list
					{
						if(fieldSB.Length != 0 ) fieldSB.Append(encodingChars[REPETITION_SEPERATOR]); // append the data type repetition seperator
						fieldSB.Append(item.ToString(encodingChars, false));
					}
				segmentSB.Append(fieldSB);
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 24. If only slot 0 is set before this, slots 1 to 23 have queued 23 separators.
			// This block adds the 24th and flushes them all, so the payor IDs land 24 separators
			// after the first field.
			if (payorId != null && payorId.Count() != 0)
			{
				fieldSB.Append(fs);
				segmentSB.Append(fieldSB);  // append the field string
				fieldSB = new StringBuilder();  // clear the field.
				
				foreach (var item in payorId) // enter the data type object loop if the data type object is a list
					{
						if(fieldSB.Length != 0 ) fieldSB.Append(encodingChars[REPETITION_SEPERATOR]); // append the data type repetition seperator
						fieldSB.Append(item.ToString(encodingChars, false));
					}
				segmentSB.Append(fieldSB);
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 25, repeating.
			if (payorSubscriberId != null && payorSubscriberId.Count() != 0)
			{
				fieldSB.Append(fs);
				segmentSB.Append(fieldSB);  // append the field string
				fieldSB = new StringBuilder();  // clear the field.
				
				foreach (var item in payorSubscriberId) // enter the data type object loop if the data type object is a list
					{
						if(fieldSB.Length != 0 ) fieldSB.Append(encodingChars[REPETITION_SEPERATOR]); // append the data type repetition seperator
						fieldSB.Append(item.ToString(encodingChars, false));
					}
				segmentSB.Append(fieldSB);
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 26, a single value.
			if (eligibilitySource != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(eligibilitySource.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 27, repeating.
			if (roomCoverageTypeAmount != null && roomCoverageTypeAmount.Count() != 0)
			{
				fieldSB.Append(fs);
				segmentSB.Append(fieldSB);  // append the field string
				fieldSB = new StringBuilder();  // clear the field.
				
				foreach (var item in roomCoverageTypeAmount) // enter the data type object loop if the data type object is a list
					{
						if(fieldSB.Length != 0 ) fieldSB.Append(encodingChars[REPETITION_SEPERATOR]); // append the data type repetition seperator
						fieldSB.Append(item.ToString(encodingChars, false));
					}
				segmentSB.Append(fieldSB);
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 28, repeating.
			if (policyTypeAmount != null && policyTypeAmount.Count() != 0)
			{
				fieldSB.Append(fs);
				segmentSB.Append(fieldSB);  // append the field string
				fieldSB = new StringBuilder();  // clear the field.
				
				foreach (var item in policyTypeAmount) // enter the data type object loop if the data type object is a list
					{
						if(fieldSB.Length != 0 ) fieldSB.Append(encodingChars[REPETITION_SEPERATOR]); // append the data type repetition seperator
						fieldSB.Append(item.ToString(encodingChars, false));
					}
				segmentSB.Append(fieldSB);
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 29, a single DDI value.
			if (dailyDeductible != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(dailyDeductible.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 30, a single value.
			if (livingDependency != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(livingDependency.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 31, repeating.
			if (ambulatoryStatus != null && ambulatoryStatus.Count() != 0)
			{
				fieldSB.Append(fs);
				segmentSB.Append(fieldSB);  // append the field string
				fieldSB = new StringBuilder();  // clear the field.
				
				foreach (var item in ambulatoryStatus) // enter the data type object loop if the data type object is a list
					{
						if(fieldSB.Length != 0 ) fieldSB.Append(encodingChars[REPETITION_SEPERATOR]); // append the data type repetition seperator
						fieldSB.Append(item.ToString(encodingChars, false));
					}
				segmentSB.Append(fieldSB);
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 32, repeating.
			if (citizenship != null && citizenship.Count() != 0)
			{
				fieldSB.Append(fs);
				segmentSB.Append(fieldSB);  // append the field string
				fieldSB = new StringBuilder();  // clear the field.
				
				foreach (var item in citizenship) // enter the data type object loop if the data type object is a list
					{
						if(fieldSB.Length != 0 ) fieldSB.Append(encodingChars[REPETITION_SEPERATOR]); // append the data type repetition seperator
						fieldSB.Append(item.ToString(encodingChars, false));
					}
				segmentSB.Append(fieldSB);
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 33, a single value.
			if (primaryLanguage != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(primaryLanguage.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 34, a single value.
			if (livingArrangement != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(livingArrangement.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 35, a single value.
			if (publicityCode != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(publicityCode.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 36, a single ID value.
			if (protectionIndicator != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(protectionIndicator.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 37, a single value.
			if (studentIndicator != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(studentIndicator.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 38, a single value.
			if (religion != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(religion.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 39, repeating.
			if (motherSMaidenName != null && motherSMaidenName.Count() != 0)
			{
				fieldSB.Append(fs);
				segmentSB.Append(fieldSB);  // append the field string
				fieldSB = new StringBuilder();  // clear the field.
				
				foreach (var item in motherSMaidenName) // enter the data type object loop if the data type object is a list
					{
						if(fieldSB.Length != 0 ) fieldSB.Append(encodingChars[REPETITION_SEPERATOR]); // append the data type repetition seperator
						fieldSB.Append(item.ToString(encodingChars, false));
					}
				segmentSB.Append(fieldSB);
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 40, a single value.
			if (nationality != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(nationality.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 41, repeating.
			if (ethnicGroup != null && ethnicGroup.Count() != 0)
			{
				fieldSB.Append(fs);
				segmentSB.Append(fieldSB);  // append the field string
				fieldSB = new StringBuilder();  // clear the field.
				
				foreach (var item in ethnicGroup) // enter the data type object loop if the data type object is a list
					{
						if(fieldSB.Length != 0 ) fieldSB.Append(encodingChars[REPETITION_SEPERATOR]); // append the data type repetition seperator
						fieldSB.Append(item.ToString(encodingChars, false));
					}
				segmentSB.Append(fieldSB);
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 42, repeating.
			if (maritalStatus != null && maritalStatus.Count() != 0)
			{
				fieldSB.Append(fs);
				segmentSB.Append(fieldSB);  // append the field string
				fieldSB = new StringBuilder();  // clear the field.
				
				foreach (var item in maritalStatus) // enter the data type object loop if the data type object is a list
					{
						if(fieldSB.Length != 0 ) fieldSB.Append(encodingChars[REPETITION_SEPERATOR]); // append the data type repetition seperator
						fieldSB.Append(item.ToString(encodingChars, false));
					}
				segmentSB.Append(fieldSB);
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 43, a single date value.
			if (insuredSEmploymentStartDate != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(insuredSEmploymentStartDate.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 44, a single date value.
			if (employmentStopDate != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(employmentStopDate.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 45, a single value.
			if (jobTitle != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(jobTitle.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 46, a single JCC value.
			if (jobCodeClass != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(jobCodeClass.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 47, a single value.
			if (jobStatus != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(jobStatus.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 48, repeating.
			if (employerContactPersonName != null && employerContactPersonName.Count() != 0)
			{
				fieldSB.Append(fs);
				segmentSB.Append(fieldSB);  // append the field string
				fieldSB = new StringBuilder();  // clear the field.
				
				foreach (var item in employerContactPersonName) // enter the data type object loop if the data type object is a list
					{
						if(fieldSB.Length != 0 ) fieldSB.Append(encodingChars[REPETITION_SEPERATOR]); // append the data type repetition seperator
						fieldSB.Append(item.ToString(encodingChars, false));
					}
				segmentSB.Append(fieldSB);
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 49, repeating phone numbers.
			if (employerContactPersonPhoneNumber != null && employerContactPersonPhoneNumber.Count() != 0)
			{
				fieldSB.Append(fs);
				segmentSB.Append(fieldSB);  // append the field string
				fieldSB = new StringBuilder();  // clear the field.
				
				foreach (var item in employerContactPersonPhoneNumber) // enter the data type object loop if the data type object is a list
					{
						if(fieldSB.Length != 0 ) fieldSB.Append(encodingChars[REPETITION_SEPERATOR]); // append the data type repetition seperator
						fieldSB.Append(item.ToString(encodingChars, false));
					}
				segmentSB.Append(fieldSB);
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 50, a single value.
			if (employerContactReason != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(employerContactReason.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 51, repeating.
			if (insuredSContactPersonSName != null && insuredSContactPersonSName.Count() != 0)
			{
				fieldSB.Append(fs);
				segmentSB.Append(fieldSB);  // append the field string
				fieldSB = new StringBuilder();  // clear the field.
				
				foreach (var item in insuredSContactPersonSName) // enter the data type object loop if the data type object is a list
					{
						if(fieldSB.Length != 0 ) fieldSB.Append(encodingChars[REPETITION_SEPERATOR]); // append the data type repetition seperator
						fieldSB.Append(item.ToString(encodingChars, false));
					}
				segmentSB.Append(fieldSB);
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 52, repeating phone numbers.
			if (insuredSContactPersonPhoneNumber != null && insuredSContactPersonPhoneNumber.Count() != 0)
			{
				fieldSB.Append(fs);
				segmentSB.Append(fieldSB);  // append the field string
				fieldSB = new StringBuilder();  // clear the field.
				
				foreach (var item in insuredSContactPersonPhoneNumber) // enter the data type object loop if the data type object is a list
					{
						if(fieldSB.Length != 0 ) fieldSB.Append(encodingChars[REPETITION_SEPERATOR]); // append the data type repetition seperator
						fieldSB.Append(item.ToString(encodingChars, false));
					}
				segmentSB.Append(fieldSB);
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 53, repeating.
			if (insuredSContactPersonReason != null && insuredSContactPersonReason.Count() != 0)
			{
				fieldSB.Append(fs);
				segmentSB.Append(fieldSB);  // append the field string
				fieldSB = new StringBuilder();  // clear the field.
				
				foreach (var item in insuredSContactPersonReason) // enter the data type object loop if the data type object is a list
					{
						if(fieldSB.Length != 0 ) fieldSB.Append(encodingChars[REPETITION_SEPERATOR]); // append the data type repetition seperator
						fieldSB.Append(item.ToString(encodingChars, false));
					}
				segmentSB.Append(fieldSB);
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 54, a single date value.
			if (relationshipToThePatientStartDate != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(relationshipToThePatientStartDate.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 55, repeating dates, which Parser splits on the repetition separator.
			if (relationshipToThePatientStopDate != null && relationshipToThePatientStopDate.Count() != 0)
			{
				fieldSB.Append(fs);
				segmentSB.Append(fieldSB);  // append the field string
				fieldSB = new StringBuilder();  // clear the field.
				
				foreach (var item in relationshipToThePatientStopDate) // enter the data type object loop if the data type object is a list
					{
						if(fieldSB.Length != 0 ) fieldSB.Append(encodingChars[REPETITION_SEPERATOR]); // append the data type repetition seperator
						fieldSB.Append(item.ToString(encodingChars, false));
					}
				segmentSB.Append(fieldSB);
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 56, a single value.
			if (insuranceCoContactReason != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(insuranceCoContactReason.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 57, repeating phone numbers.
			if (insuranceCoContactPhoneNumber != null && insuranceCoContactPhoneNumber.Count() != 0)
			{
				fieldSB.Append(fs);
				segmentSB.Append(fieldSB);  // append the field string
				fieldSB = new StringBuilder();  // clear the field.
				
				foreach (var item in insuranceCoContactPhoneNumber) // enter the data type object loop if the data type object is a list
					{
						if(fieldSB.Length != 0 ) fieldSB.Append(encodingChars[REPETITION_SEPERATOR]); // append the data type repetition seperator
						fieldSB.Append(item.ToString(encodingChars, false));
					}
				segmentSB.Append(fieldSB);
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 58, a single value.
			if (policyScope != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(policyScope.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 59, a single value.
			if (policySource != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(policySource.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 60, a single CX value, written without repetition handling.
			if (patientMemberNumber != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(patientMemberNumber.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 61, a single value.
			if (guarantorSRelationshipToInsured != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(guarantorSRelationshipToInsured.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 62, repeating phone numbers.
			if (insuredSPhoneNumberHome != null && insuredSPhoneNumberHome.Count() != 0)
			{
				fieldSB.Append(fs);
				segmentSB.Append(fieldSB);  // append the field string
				fieldSB = new StringBuilder();  // clear the field.
				
				foreach (var item in insuredSPhoneNumberHome) // enter the data type object loop if the data type object is a list
					{
						if(fieldSB.Length != 0 ) fieldSB.Append(encodingChars[REPETITION_SEPERATOR]); // append the data type repetition seperator
						fieldSB.Append(item.ToString(encodingChars, false));
					}
				segmentSB.Append(fieldSB);
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 63, repeating phone numbers.
			if (insuredSEmployerPhoneNumber != null && insuredSEmployerPhoneNumber.Count() != 0)
			{
				fieldSB.Append(fs);
				segmentSB.Append(fieldSB);  // append the field string
				fieldSB = new StringBuilder();  // clear the field.
				
				foreach (var item in insuredSEmployerPhoneNumber) // enter the data type object loop if the data type object is a list
					{
						if(fieldSB.Length != 0 ) fieldSB.Append(encodingChars[REPETITION_SEPERATOR]); // append the data type repetition seperator
						fieldSB.Append(item.ToString(encodingChars, false));
					}
				segmentSB.Append(fieldSB);
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 64, a single value.
			if (militaryHandicappedProgram != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(militaryHandicappedProgram.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 65, a single ID value.
			if (suspendFlag != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(suspendFlag.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 66, a single ID value.
			if (copayLimitFlag != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(copayLimitFlag.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 67, a single ID value.
			if (stoplossLimitFlag != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(stoplossLimitFlag.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 68, repeating organization entries.
			if (insuredOrganizationNameAndId != null && insuredOrganizationNameAndId.Count() != 0)
			{
				fieldSB.Append(fs);
				segmentSB.Append(fieldSB);  // append the field string
				fieldSB = new StringBuilder();  // clear the field.
				
				foreach (var item in insuredOrganizationNameAndId) // enter the data type object loop if the data type object is a list
					{
						if(fieldSB.Length != 0 ) fieldSB.Append(encodingChars[REPETITION_SEPERATOR]); // append the data type repetition seperator
						fieldSB.Append(item.ToString(encodingChars, false));
					}
				segmentSB.Append(fieldSB);
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 69, repeating organization entries.
			if (insuredEmployerOrganizationNameAndId != null && insuredEmployerOrganizationNameAndId.Count() != 0)
			{
				fieldSB.Append(fs);
				segmentSB.Append(fieldSB);  // append the field string
				fieldSB = new StringBuilder();  // clear the field.
				
				foreach (var item in insuredEmployerOrganizationNameAndId) // enter the data type object loop if the data type object is a list
					{
						if(fieldSB.Length != 0 ) fieldSB.Append(encodingChars[REPETITION_SEPERATOR]); // append the data type repetition seperator
						fieldSB.Append(item.ToString(encodingChars, false));
					}
				segmentSB.Append(fieldSB);
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 70, repeating.
			if (race != null && race.Count() != 0)
			{
				fieldSB.Append(fs);
				segmentSB.Append(fieldSB);  // append the field string
				fieldSB = new StringBuilder();  // clear the field.
				
				foreach (var item in race) // enter the data type object loop if the data type object is a list
					{
						if(fieldSB.Length != 0 ) fieldSB.Append(encodingChars[REPETITION_SEPERATOR]); // append the data type repetition seperator
						fieldSB.Append(item.ToString(encodingChars, false));
					}
				segmentSB.Append(fieldSB);
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Slot 71, the last slot. If it is null, its separator joins the pending ones in
			// fieldSB, none of which are copied out.
			if (patientSRelationshipToInsured != null)
			{
				fieldSB.Append(fs);
				fieldSB.Append(patientSRelationshipToInsured.ToString(encodingChars, false));
				segmentSB.Append(fieldSB); 
				fieldSB = new StringBuilder();
			}
			else
			{
				fieldSB.Append(fs);
			}


			// Any separators still in fieldSB are discarded here. For example, with only slot 1
			// set, the output is "IN2", two field separators and that value, and the 70 separators
			// queued for slots 2 to 71 never appear.
			return segmentSB.ToString();
		}

	}

    }
}
