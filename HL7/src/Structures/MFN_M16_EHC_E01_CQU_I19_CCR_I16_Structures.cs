/*
 * Maps flat lists of HL7 segment strings onto typed groups for several message structures and
 * writes them back out as text. Each class passes its segment strings from the constructors to an
 * overridden Parser. Parser walks the array with a position index and reads the first three
 * characters of each segment to decide, in a fixed order, which field or child structure takes it.
 * Static Contains and StartOfStructure report which prefixes a group accepts and which one opens
 * it, so an enclosing parser can cut its array into child groups. StructureToString joins the
 * parts back together and puts '\r' before each single segment.
 */
using System.Linq;
using HL7.Segments;

namespace HL7.Structures
{
	// MFN_M16_MATERIAL_ITEM_RECORD_PURCHASING_VENDOR ====
	public  class MFN_M16_MATERIAL_ITEM_RECORD_PURCHASING_VENDOR_Structure : Structure
	{
		#region Private Fields
		/// <summary>
		/// Holds the single VND segment; it stays null when the first segment of the input does not
		/// start with "VND".
		/// </summary>
		VND_Segment _purchasingVendor;
		/// <summary>
		/// Parser fills this with one entry per packaging group found after the vendor slot, and
		/// always sets it, to an empty array when there are none.
		/// </summary>
		MFN_M16_MATERIAL_ITEM_RECORD_PURCHASING_VENDOR_PACKAGING_Structure[] _packaging;
		#endregion
		#region Public Properties
		public VND_Segment purchasingVendor { get { return _purchasingVendor; } set { _purchasingVendor = value; } }
		public MFN_M16_MATERIAL_ITEM_RECORD_PURCHASING_VENDOR_PACKAGING_Structure[] packaging { get { return _packaging; } set { _packaging = value; } }
		#endregion
		#region Constructors
		public MFN_M16_MATERIAL_ITEM_RECORD_PURCHASING_VENDOR_Structure(){
		}
		/// <summary>
		/// Uses '|' as the field separator and '^', '~', '\\', '&amp;' as encoding characters, then
		/// hands the segments to StructureParser of the base type.
		/// </summary>
		public MFN_M16_MATERIAL_ITEM_RECORD_PURCHASING_VENDOR_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		/// <summary>
		/// Caller-chosen separators are passed on unchanged to every segment and child structure
		/// built during parsing.
		/// </summary>
		public MFN_M16_MATERIAL_ITEM_RECORD_PURCHASING_VENDOR_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}
		#endregion
		#region Overridden Methods
		/// <summary>
		/// currPos is the index of the next unread segment and cmpPrefix holds its three-letter
		/// code. Each step either consumes that segment or moves on to the next expected part, and
		/// a segment that matches nothing expected at that point ends parsing and stays unread.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
            int currPos = 0;
			// An empty array makes this index throw, and a first segment shorter than three
			// characters makes Substring throw ArgumentOutOfRangeException, so input must hold at
			// least one such segment.
			string cmpPrefix = segments[currPos].Substring(0,3);
			System.Collections.Generic.List<MFN_M16_MATERIAL_ITEM_RECORD_PURCHASING_VENDOR_PACKAGING_Structure>tempList_packaging = new System.Collections.Generic.List<MFN_M16_MATERIAL_ITEM_RECORD_PURCHASING_VENDOR_PACKAGING_Structure>();
			// The vendor segment is optional: with any other first prefix, purchasingVendor stays
			// null and the packaging check below sees the same prefix.
			if (cmpPrefix == "VND"){
				purchasingVendor = new VND_Segment(segments[currPos++], fieldSeperator, encodingChars);
				// At the end of the array the prefix becomes "", which fails every later test, so
				// the remaining checks and loops do nothing.
				cmpPrefix = (currPos < segments.Length) ? segments[currPos].Substring(0,3): "";
			}
			// Gathers every consecutive segment the packaging type accepts; the run ends at the
			// first prefix it does not accept.
			if (MFN_M16_MATERIAL_ITEM_RECORD_PURCHASING_VENDOR_PACKAGING_Structure.Contains(cmpPrefix)){
				System.Collections.Generic.List<string> tempList = new System.Collections.Generic.List<string>();
				while (MFN_M16_MATERIAL_ITEM_RECORD_PURCHASING_VENDOR_PACKAGING_Structure.Contains(cmpPrefix)){
					// A new group is cut each time the packaging type reports a start prefix while
					// segments are already buffered. With start prefix S and member T, the run S,
					// T, S, T yields the groups [S, T] and [S, T], while T, S yields [T] and [S].
					if (MFN_M16_MATERIAL_ITEM_RECORD_PURCHASING_VENDOR_PACKAGING_Structure.StartOfStructure(cmpPrefix) && tempList.Count > 0) {
						tempList_packaging.Add(new MFN_M16_MATERIAL_ITEM_RECORD_PURCHASING_VENDOR_PACKAGING_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
						tempList = new System.Collections.Generic.List<string>();
					}
					// The segment is added after any flush, so a start segment always opens the
					// new buffer instead of closing the old one.
					tempList.Add(segments[currPos++]);
					if (currPos < segments.Length)
						cmpPrefix = segments[currPos].Substring(0,3);
					else
						{ cmpPrefix = ""; break; }
				}
				// Flushes the last group, which is never empty here because the outer check
				// ensures at least one segment entered the loop.
				tempList_packaging.Add(new MFN_M16_MATERIAL_ITEM_RECORD_PURCHASING_VENDOR_PACKAGING_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
			}
			// Set even when no packaging was found, so after parsing callers see an empty array
			// rather than null.
			packaging = tempList_packaging.ToArray();
		}
		#endregion
		#region Structure defination Checks
		/// <summary>
		/// True for VND or for any prefix the packaging type accepts, so an enclosing parser can
		/// keep a whole vendor block, packaging included, in one run.
		/// </summary>
		public static bool Contains(string str) {
			if (str == "VND")
				return true;
			if (MFN_M16_MATERIAL_ITEM_RECORD_PURCHASING_VENDOR_PACKAGING_Structure.Contains(str))
				return true;
			return false;
		}
		/// <summary>
		/// Only VND opens this group, so an enclosing parser that splits on this test starts a new
		/// vendor block at each VND.
		/// </summary>
		public static bool StartOfStructure(string str) {
			if (str == "VND")
				return true;
			return false;
		}
		#endregion
		#region Structure To String
		/// <summary>
		/// Each non-null single segment is written with '\r' in front, so the text starts with '\r'
		/// when purchasingVendor is set. Packaging text is appended exactly as each element returns
		/// it, with no separator added here.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			System.Text.StringBuilder outStr = new System.Text.StringBuilder();
			System.Text.StringBuilder tempStr = new System.Text.StringBuilder();
			char endChar = '\r';
			if (purchasingVendor != null)
				outStr.Append(endChar + purchasingVendor.ToString(fieldSeperator, encodingChars));
			// A null packaging array and an empty one both write nothing.
			if (packaging != null && packaging.Count() != 0) {
				foreach (MFN_M16_MATERIAL_ITEM_RECORD_PURCHASING_VENDOR_PACKAGING_Structure element in packaging) {
					tempStr.Append(element.ToString(fieldSeperator, encodingChars));
				}
				outStr.Append(tempStr);
				tempStr = new System.Text.StringBuilder();
			}
			return outStr.ToString();
		}
		#endregion
	}
	// ====  END MFN_M16_MATERIAL_ITEM_RECORD_PURCHASING_VENDOR
	// EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_INSURANCE ====
	public  class EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_INSURANCE_Structure : Structure
	{
		#region Private Fields
		/// <summary>
		/// Set only when the first segment is IN1.
		/// </summary>
		IN1_Segment _insurance;
		/// <summary>
		/// Set only when IN2 comes first or directly after the IN1.
		/// </summary>
		IN2_Segment _insuranceAdditionalInfo;
		#endregion
		#region Public Properties
		public IN1_Segment insurance { get { return _insurance; } set { _insurance = value; } }
		public IN2_Segment insuranceAdditionalInfo { get { return _insuranceAdditionalInfo; } set { _insuranceAdditionalInfo = value; } }
		#endregion
		#region Constructors
		public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_INSURANCE_Structure(){
		}
		public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_INSURANCE_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_INSURANCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}
		#endregion
		#region Overridden Methods
		/// <summary>
		/// Checks IN1 and then IN2, each optional and taken at most once. IN1, IN2 fills both
		/// fields; IN2 alone fills only insuranceAdditionalInfo; IN2, IN1 fills
		/// insuranceAdditionalInfo and leaves the IN1 unread, because the IN1 check has already
		/// been passed.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
            int currPos = 0;
			string cmpPrefix = segments[currPos].Substring(0,3);
			if (cmpPrefix == "IN1"){
				insurance = new IN1_Segment(segments[currPos++], fieldSeperator, encodingChars);
				cmpPrefix = (currPos < segments.Length) ? segments[currPos].Substring(0,3): "";
			}
			if (cmpPrefix == "IN2"){
				insuranceAdditionalInfo = new IN2_Segment(segments[currPos++], fieldSeperator, encodingChars);
				cmpPrefix = (currPos < segments.Length) ? segments[currPos].Substring(0,3): "";
			}
		}
		#endregion
		#region Structure defination Checks
		/// <summary>
		/// Accepts both members, but StartOfStructure accepts only IN1. A parent that splits on the
		/// start test therefore begins a new insurance group at each IN1 and attaches any following
		/// IN2 to it.
		/// </summary>
		public static bool Contains(string str) {
			if (str == "IN1")
				return true;
			if (str == "IN2")
				return true;
			return false;
		}
		public static bool StartOfStructure(string str) {
			if (str == "IN1")
				return true;
			return false;
		}
		#endregion
		#region Structure To String
		/// <summary>
		/// Writes IN1 and then IN2, each with '\r' in front and skipped when null, so a parsed
		/// group comes back out in the order it was read.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			System.Text.StringBuilder outStr = new System.Text.StringBuilder();
			System.Text.StringBuilder tempStr = new System.Text.StringBuilder();
			char endChar = '\r';
			if (insurance != null)
				outStr.Append(endChar + insurance.ToString(fieldSeperator, encodingChars));
			if (insuranceAdditionalInfo != null)
				outStr.Append(endChar + insuranceAdditionalInfo.ToString(fieldSeperator, encodingChars));
			return outStr.ToString();
		}
		#endregion
	}
	// ====  END EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_INSURANCE
	// CQU_I19_PATIENT_VISITS ====
	public  class CQU_I19_PATIENT_VISITS_Structure : Structure
	{
		#region Private Fields
		PV1_Segment _patientVisit;
		PV2_Segment _patientVisitAdditionalInfo;
		#endregion
		#region Public Properties
		public PV1_Segment patientVisit { get { return _patientVisit; } set { _patientVisit = value; } }
		public PV2_Segment patientVisitAdditionalInfo { get { return _patientVisitAdditionalInfo; } set { _patientVisitAdditionalInfo = value; } }
		#endregion
		#region Constructors
		public CQU_I19_PATIENT_VISITS_Structure(){
		}
		public CQU_I19_PATIENT_VISITS_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		public CQU_I19_PATIENT_VISITS_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}
		#endregion
		#region Overridden Methods
		/// <summary>
		/// Same fixed-order pattern: PV1 and then PV2, each optional. For the input PV2, PV1 only
		/// the PV2 is kept, because the PV1 check runs first and fails.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
            int currPos = 0;
			string cmpPrefix = segments[currPos].Substring(0,3);
			if (cmpPrefix == "PV1"){
				patientVisit = new PV1_Segment(segments[currPos++], fieldSeperator, encodingChars);
				cmpPrefix = (currPos < segments.Length) ? segments[currPos].Substring(0,3): "";
			}
			if (cmpPrefix == "PV2"){
				patientVisitAdditionalInfo = new PV2_Segment(segments[currPos++], fieldSeperator, encodingChars);
				cmpPrefix = (currPos < segments.Length) ? segments[currPos].Substring(0,3): "";
			}
		}
		#endregion
		#region Structure defination Checks
		/// <summary>
		/// Both visit segments count as members, so an enclosing parser keeps PV1 and PV2 together
		/// in one run.
		/// </summary>
		public static bool Contains(string str) {
			if (str == "PV1")
				return true;
			if (str == "PV2")
				return true;
			return false;
		}
		/// <summary>
		/// Only PV1 opens a visit group; PV2 passes Contains but can only continue a group that is
		/// already open.
		/// </summary>
		public static bool StartOfStructure(string str) {
			if (str == "PV1")
				return true;
			return false;
		}
		#endregion
		#region Structure To String
		/// <summary>
		/// Null fields are skipped, so a group with only PV2 writes a single '\r'-prefixed segment.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			System.Text.StringBuilder outStr = new System.Text.StringBuilder();
			System.Text.StringBuilder tempStr = new System.Text.StringBuilder();
			char endChar = '\r';
			if (patientVisit != null)
				outStr.Append(endChar + patientVisit.ToString(fieldSeperator, encodingChars));
			if (patientVisitAdditionalInfo != null)
				outStr.Append(endChar + patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));
			return outStr.ToString();
		}
		#endregion
	}
	// ====  END CQU_I19_PATIENT_VISITS
	// CQU_I19_INSURANCE ====
	public  class CQU_I19_INSURANCE_Structure : Structure
	{
		#region Private Fields
		IN1_Segment _insurance;
		IN2_Segment _insuranceAdditionalInfo;
		/// <summary>
		/// Filled only when IN3 follows the optional IN1 and IN2 slots.
		/// </summary>
		IN3_Segment _insuranceAdditionalInfoCert;
		#endregion
		#region Public Properties
		public IN1_Segment insurance { get { return _insurance; } set { _insurance = value; } }
		public IN2_Segment insuranceAdditionalInfo { get { return _insuranceAdditionalInfo; } set { _insuranceAdditionalInfo = value; } }
		public IN3_Segment insuranceAdditionalInfoCert { get { return _insuranceAdditionalInfoCert; } set { _insuranceAdditionalInfoCert = value; } }
		#endregion
		#region Constructors
		public CQU_I19_INSURANCE_Structure(){
		}
		public CQU_I19_INSURANCE_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		public CQU_I19_INSURANCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}
		#endregion
		#region Overridden Methods
		/// <summary>
		/// Checks IN1, IN2 and IN3 in that order, each optional. IN1, IN3 sets insurance and
		/// insuranceAdditionalInfoCert and leaves insuranceAdditionalInfo null, because the IN2
		/// check passes over a prefix that does not match.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
            int currPos = 0;
			string cmpPrefix = segments[currPos].Substring(0,3);
			if (cmpPrefix == "IN1"){
				insurance = new IN1_Segment(segments[currPos++], fieldSeperator, encodingChars);
				cmpPrefix = (currPos < segments.Length) ? segments[currPos].Substring(0,3): "";
			}
			if (cmpPrefix == "IN2"){
				insuranceAdditionalInfo = new IN2_Segment(segments[currPos++], fieldSeperator, encodingChars);
				cmpPrefix = (currPos < segments.Length) ? segments[currPos].Substring(0,3): "";
			}
			if (cmpPrefix == "IN3"){
				insuranceAdditionalInfoCert = new IN3_Segment(segments[currPos++], fieldSeperator, encodingChars);
				cmpPrefix = (currPos < segments.Length) ? segments[currPos].Substring(0,3): "";
			}
		}
		#endregion
		#region Structure defination Checks
		public static bool Contains(string str) {
			if (str == "IN1")
				return true;
			if (str == "IN2")
				return true;
			if (str == "IN3")
				return true;
			return false;
		}
		/// <summary>
		/// Only IN1 starts this group, so IN2 or IN3 after a fresh IN1 belong to that new group in
		/// a splitting parent.
		/// </summary>
		public static bool StartOfStructure(string str) {
			if (str == "IN1")
				return true;
			return false;
		}
		#endregion
		#region Structure To String
		/// <summary>
		/// Writes IN1, IN2 and IN3 in that order, each with a leading '\r', so the output keeps the
		/// order that parsing expects.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			System.Text.StringBuilder outStr = new System.Text.StringBuilder();
			System.Text.StringBuilder tempStr = new System.Text.StringBuilder();
			char endChar = '\r';
			if (insurance != null)
				outStr.Append(endChar + insurance.ToString(fieldSeperator, encodingChars));
			if (insuranceAdditionalInfo != null)
				outStr.Append(endChar + insuranceAdditionalInfo.ToString(fieldSeperator, encodingChars));
			if (insuranceAdditionalInfoCert != null)
				outStr.Append(endChar + insuranceAdditionalInfoCert.ToString(fieldSeperator, encodingChars));
			return outStr.ToString();
		}
		#endregion
	}
	// ====  END CQU_I19_INSURANCE
	// CCR_I16_PROBLEM_ROLE_PROBLEM ====
	public  class CCR_I16_PROBLEM_ROLE_PROBLEM_Structure : Structure
	{
		#region Private Fields
		/// <summary>
		/// Always set by Parser, possibly to an empty array; holds the VAR segments that follow the
		/// role object.
		/// </summary>
		VAR_Segment[] _varianceProblemRole;
		/// <summary>
		/// Null when the input does not begin with a prefix that the role object type accepts.
		/// </summary>
		CCR_I16_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure _roleProblemObject;
		#endregion
		#region Public Properties
		public VAR_Segment[] varianceProblemRole { get { return _varianceProblemRole; } set { _varianceProblemRole = value; } }
		public CCR_I16_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure roleProblemObject { get { return _roleProblemObject; } set { _roleProblemObject = value; } }
		#endregion
		#region Constructors
		public CCR_I16_PROBLEM_ROLE_PROBLEM_Structure(){
		}
		public CCR_I16_PROBLEM_ROLE_PROBLEM_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		public CCR_I16_PROBLEM_ROLE_PROBLEM_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}
		#endregion
		#region Overridden Methods
		/// <summary>
		/// Reads an optional role object first, then any run of VAR segments. ROL, PRD, VAR, VAR
		/// gives a role object built from [ROL, PRD] and two variance entries, while VAR, VAR alone
		/// leaves roleProblemObject null and still gives two entries.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
            int currPos = 0;
			string cmpPrefix = segments[currPos].Substring(0,3);

			System.Collections.Generic.List<VAR_Segment>tempList_varianceProblemRole = new System.Collections.Generic.List<VAR_Segment>();
			// Unlike the packaging loop, this loop never splits on StartOfStructure, so every
			// consecutive segment the role object type accepts goes into the single object.
			if (CCR_I16_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure.Contains(cmpPrefix)) {
				System.Collections.Generic.List<string> tempList = new System.Collections.Generic.List<string>();
				while (CCR_I16_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure.Contains(cmpPrefix))
				{
					tempList.Add(segments[currPos++]);
					if (currPos < segments.Length) 
						cmpPrefix = segments[currPos].Substring(0,3);
					else 
					{ cmpPrefix = ""; break; }
				}
				roleProblemObject = new CCR_I16_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure(tempList.ToArray(), fieldSeperator, encodingChars);
			}
			// VAR is read only after the role object, so in VAR, ROL the VAR is stored and the ROL
			// stays unread.
			while (cmpPrefix == "VAR")			{
				tempList_varianceProblemRole.Add(new VAR_Segment(segments[currPos++], fieldSeperator, encodingChars));
				cmpPrefix = (currPos < segments.Length) ? segments[currPos].Substring(0,3): "";
			}
			varianceProblemRole = tempList_varianceProblemRole.ToArray();
		}
		#endregion
		#region Structure defination Checks
		/// <summary>
		/// Accepts VAR as well as the role object's members so an enclosing parser can gather the
		/// whole group, while StartOfStructure defers to the role object alone.
		/// </summary>
		public static bool Contains(string str) {
			if (str == "VAR")
				return true;
			if (CCR_I16_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure.Contains(str))
				return true;
			return false;
		}
		/// <summary>
		/// Delegates to the role object's start test, so this group opens only at ROL and never at
		/// VAR.
		/// </summary>
		public static bool StartOfStructure(string str) {
			if (CCR_I16_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure.StartOfStructure(str))
				return true;
			return false;
		}
		#endregion
		#region Structure To String
		/// <summary>
		/// The role object's text is appended as returned, with no '\r' added here, while each VAR
		/// gets '\r' in front; both parts keep the order of parsing.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			System.Text.StringBuilder outStr = new System.Text.StringBuilder();
			System.Text.StringBuilder tempStr = new System.Text.StringBuilder();
			char endChar = '\r';
			if (roleProblemObject != null)
				outStr.Append(roleProblemObject.ToString(fieldSeperator, encodingChars));
			if (varianceProblemRole != null && varianceProblemRole.Count() != 0) {
				foreach (VAR_Segment element in varianceProblemRole) {
					tempStr.Append(endChar);
					tempStr.Append(element.ToString(fieldSeperator, encodingChars));
				}
				outStr.Append(tempStr);
				tempStr = new System.Text.StringBuilder();
			}
			return outStr.ToString();
		}
		#endregion
	}
	// ====  END CCR_I16_PROBLEM_ROLE_PROBLEM
	// CCR_I16_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT ====
	public  class CCR_I16_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure : Structure
	{
		#region Private Fields
		ROL_Segment _roleProblemRole;
		PRD_Segment _providerDataProblemRole;
		#endregion
		#region Public Properties
		public ROL_Segment roleProblemRole { get { return _roleProblemRole; } set { _roleProblemRole = value; } }
		public PRD_Segment providerDataProblemRole { get { return _providerDataProblemRole; } set { _providerDataProblemRole = value; } }
		#endregion
		#region Constructors
		public CCR_I16_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure(){
		}
		public CCR_I16_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		public CCR_I16_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}
		#endregion
		#region Overridden Methods
		/// <summary>
		/// Checks ROL and then PRD, each optional; for the input PRD, ROL only the PRD is kept,
		/// because the ROL check runs first.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
            int currPos = 0;
			string cmpPrefix = segments[currPos].Substring(0,3);
			if (cmpPrefix == "ROL"){
				roleProblemRole = new ROL_Segment(segments[currPos++], fieldSeperator, encodingChars);
				cmpPrefix = (currPos < segments.Length) ? segments[currPos].Substring(0,3): "";
			}
			if (cmpPrefix == "PRD"){
				providerDataProblemRole = new PRD_Segment(segments[currPos++], fieldSeperator, encodingChars);
				cmpPrefix = (currPos < segments.Length) ? segments[currPos].Substring(0,3): "";
			}
		}
		#endregion
		#region Structure defination Checks
		/// <summary>
		/// CCR_I16_PROBLEM_ROLE_PROBLEM_Structure uses this test to decide how far the object's run
		/// of segments extends.
		/// </summary>
		public static bool Contains(string str) {
			if (str == "ROL")
				return true;
			if (str == "PRD")
				return true;
			return false;
		}
		/// <summary>
		/// ROL alone opens the object, and the enclosing problem group's start test returns this
		/// answer.
		/// </summary>
		public static bool StartOfStructure(string str) {
			if (str == "ROL")
				return true;
			return false;
		}
		#endregion
		#region Structure To String
		/// <summary>
		/// Each present segment is written with a leading '\r', which is why the enclosing group
		/// adds no separator before this text.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			System.Text.StringBuilder outStr = new System.Text.StringBuilder();
			System.Text.StringBuilder tempStr = new System.Text.StringBuilder();
			char endChar = '\r';
			if (roleProblemRole != null)
				outStr.Append(endChar + roleProblemRole.ToString(fieldSeperator, encodingChars));
			if (providerDataProblemRole != null)
				outStr.Append(endChar + providerDataProblemRole.ToString(fieldSeperator, encodingChars));
			return outStr.ToString();
		}
		#endregion
	}
	// ====  END CCR_I16_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT
	// CCR_I16_PATHWAY_ROLE_PATHWAY ====
	public  class CCR_I16_PATHWAY_ROLE_PATHWAY_Structure : Structure
	{
		#region Private Fields
		/// <summary>
		/// Always set by Parser, to an empty array when no VAR follows the role object.
		/// </summary>
		VAR_Segment[] _variancePathwayRole;
		/// <summary>
		/// Null when the first segment is not accepted by the pathway role object type.
		/// </summary>
		CCR_I16_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure _rolePathwayObject;
		#endregion
		#region Public Properties
		public VAR_Segment[] variancePathwayRole { get { return _variancePathwayRole; } set { _variancePathwayRole = value; } }
		public CCR_I16_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure rolePathwayObject { get { return _rolePathwayObject; } set { _rolePathwayObject = value; } }
		#endregion
		#region Constructors
		public CCR_I16_PATHWAY_ROLE_PATHWAY_Structure(){
		}
		public CCR_I16_PATHWAY_ROLE_PATHWAY_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		public CCR_I16_PATHWAY_ROLE_PATHWAY_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}
		#endregion
		#region Overridden Methods
		/// <summary>
		/// Gathers the leading run of segments accepted by the pathway role object into one object,
		/// then collects the VAR segments that follow. A segment that is neither, or a role object
		/// segment placed after a VAR, ends parsing and stays unread.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
            int currPos = 0;
			string cmpPrefix = segments[currPos].Substring(0,3);

			System.Collections.Generic.List<VAR_Segment>tempList_variancePathwayRole = new System.Collections.Generic.List<VAR_Segment>();
			// There is no split on StartOfStructure here, so the whole consecutive accepted run
			// becomes one role object.
			if (CCR_I16_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure.Contains(cmpPrefix)) {
				System.Collections.Generic.List<string> tempList = new System.Collections.Generic.List<string>();
				while (CCR_I16_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure.Contains(cmpPrefix))
				{
					tempList.Add(segments[currPos++]);
					if (currPos < segments.Length) 
						cmpPrefix = segments[currPos].Substring(0,3);
					else 
					{ cmpPrefix = ""; break; }
				}
				rolePathwayObject = new CCR_I16_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure(tempList.ToArray(), fieldSeperator, encodingChars);
			}
			// Each VAR becomes its own array entry, so VAR, VAR, VAR yields three elements in
			// input order.
			while (cmpPrefix == "VAR"){
				tempList_variancePathwayRole.Add(new VAR_Segment(segments[currPos++], fieldSeperator, encodingChars));
				cmpPrefix = (currPos < segments.Length) ? segments[currPos].Substring(0,3): "";
			}
			variancePathwayRole = tempList_variancePathwayRole.ToArray();
		}
		#endregion
		#region Structure defination Checks
		/// <summary>
		/// VAR counts as a member so that trailing variances stay with this group in an enclosing
		/// parser.
		/// </summary>
		public static bool Contains(string str) {
			if (str == "VAR")
				return true;
			if (CCR_I16_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure.Contains(str))
				return true;
			return false;
		}
		/// <summary>
		/// The group opens only where the role object's start test agrees, never at VAR.
		/// </summary>
		public static bool StartOfStructure(string str) {
			if (CCR_I16_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure.StartOfStructure(str))
				return true;
			return false;
		}
		#endregion
		#region Structure To String
		/// <summary>
		/// Mirrors the parse order: role object text first, without an added separator, then each
		/// VAR prefixed with '\r'.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			System.Text.StringBuilder outStr = new System.Text.StringBuilder();
			System.Text.StringBuilder tempStr = new System.Text.StringBuilder();
			char endChar = '\r';
			if (rolePathwayObject != null)
				outStr.Append(rolePathwayObject.ToString(fieldSeperator, encodingChars));
			if (variancePathwayRole != null && variancePathwayRole.Count() != 0) {
				foreach (VAR_Segment element in variancePathwayRole) {
					tempStr.Append(endChar);
					tempStr.Append(element.ToString(fieldSeperator, encodingChars));
				}
				outStr.Append(tempStr);
				tempStr = new System.Text.StringBuilder();
			}
			return outStr.ToString();
		}
		#endregion
	}
	// ====  END CCR_I16_PATHWAY_ROLE_PATHWAY
	// CCR_I16_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT ====
	public  class CCR_I16_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure : Structure
	{
		#region Private Fields
		ROL_Segment _roleGoalRole;
		PRD_Segment _providerDataGoalRole;
		#endregion
		#region Public Properties
		public ROL_Segment roleGoalRole { get { return _roleGoalRole; } set { _roleGoalRole = value; } }
		public PRD_Segment providerDataGoalRole { get { return _providerDataGoalRole; } set { _providerDataGoalRole = value; } }
		#endregion
		#region Constructors
		public CCR_I16_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure(){
		}
		public CCR_I16_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		public CCR_I16_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}
		#endregion
		#region Overridden Methods
		/// <summary>
		/// Checks ROL and then PRD, each optional and read at most once; anything after them stays
		/// unread.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
            int currPos = 0;
			string cmpPrefix = segments[currPos].Substring(0,3);
			if (cmpPrefix == "ROL"){
				roleGoalRole = new ROL_Segment(segments[currPos++], fieldSeperator, encodingChars);
				cmpPrefix = (currPos < segments.Length) ? segments[currPos].Substring(0,3): "";
			}
			if (cmpPrefix == "PRD"){
				providerDataGoalRole = new PRD_Segment(segments[currPos++], fieldSeperator, encodingChars);
				cmpPrefix = (currPos < segments.Length) ? segments[currPos].Substring(0,3): "";
			}
		}
		#endregion
		#region Structure defination Checks
		/// <summary>
		/// ROL and PRD are the only prefixes this goal object takes, so an enclosing run of them
		/// ends at any other code.
		/// </summary>
		public static bool Contains(string str) {
			if (str == "ROL")
				return true;
			if (str == "PRD")
				return true;
			return false;
		}
		/// <summary>
		/// Only ROL opens a goal object; a PRD can only follow one.
		/// </summary>
		public static bool StartOfStructure(string str) {
			if (str == "ROL")
				return true;
			return false;
		}
		#endregion
		#region Structure To String
		/// <summary>
		/// Writes ROL then PRD with '\r' before each present one, so an object holding only PRD
		/// produces a single '\r'-prefixed segment.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			System.Text.StringBuilder outStr = new System.Text.StringBuilder();
			System.Text.StringBuilder tempStr = new System.Text.StringBuilder();
			char endChar = '\r';
			if (roleGoalRole != null)
				outStr.Append(endChar + roleGoalRole.ToString(fieldSeperator, encodingChars));
			if (providerDataGoalRole != null)
				outStr.Append(endChar + providerDataGoalRole.ToString(fieldSeperator, encodingChars));
			return outStr.ToString();
		}
		#endregion
	}
	// ====  END CCR_I16_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT
}
