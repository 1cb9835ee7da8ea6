/*
 * These classes turn runs of segment lines into typed segment groups and write them back out as
 * text. Each class reads the first three characters of a line as its segment ID. It fills its
 * optional single segments in a fixed order and collects consecutive repeats of a repeatable
 * segment into an array. The static Contains and StartOfStructure helpers report which IDs belong
 * to a group and which ID opens it. StructureToString rebuilds the text by putting '\r' before
 * every present segment. The MFN_M09 group holds a nested detail group: it gathers the consecutive
 * lines that the detail's Contains accepts and passes only those lines to the detail's
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
	#region OML_O35_PATIENT_INSURANCE

	/// <summary>
	/// Holds at most one each of IN1, IN2 and IN3, read in that order, and any of them may be left
	/// null.
	/// </summary>
	public class OML_O35_PATIENT_INSURANCE_Structure : Structure
	{
		IN1_Segment in_1;
		IN2_Segment in_2;
		IN3_Segment in_3;

		public IN1_Segment insurance { get { return in_1; } set { in_1 = value; } }
		public IN2_Segment insuranceAdditionalInformation { get { return in_2; } set { in_2 = value; } }
		public IN3_Segment insuranceAdditionalInformationCertification { get { return in_3; } set { in_3 = value; } }

		public OML_O35_PATIENT_INSURANCE_Structure() : base() { }
		/// <summary>
		/// Uses the default delimiters, '|' between fields and '^', '~', '\\', '&amp;' as encoding
		/// characters, for callers whose text uses the usual separators.
		/// </summary>
		public OML_O35_PATIENT_INSURANCE_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		/// <summary>
		/// Passes caller-chosen delimiters to StructureParser, which this class inherits from
		/// Structure, so the same segment text can be read with other separators.
		/// </summary>
		public OML_O35_PATIENT_INSURANCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		/// <summary>
		/// Works on the first line and moves forward only, with i marking the next unread line.
		/// Each ID gets one check, so the order is fixed. For IN1, IN3 the result is insurance and
		/// certification set, with the IN2 property left null. For IN2, IN1 the result is IN2
		/// parsed and insurance left null, because the IN1 check already ran. Lines after the last
		/// match are ignored.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int i = 0;
			// segments must have at least one line of three or more characters. An empty array
			// throws IndexOutOfRangeException, and a shorter first line throws
			// ArgumentOutOfRangeException from Substring.
			string seg = segments[i].Substring(0, 3);

			if (seg == "IN1")
			{
				insurance = new IN1_Segment(segments[i++], fieldSeperator, encodingChars);
				// Once i passes the last line, seg becomes the empty string, so the later ID
				// checks fail without indexing past the array.
				seg = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}

			if (seg == "IN2")
			{
				insuranceAdditionalInformation = new IN2_Segment(segments[i++], fieldSeperator, encodingChars);
				seg = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}

			if (seg == "IN3")
			{
				insuranceAdditionalInformationCertification = new IN3_Segment(segments[i++], fieldSeperator, encodingChars);
				seg = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}
		}

		/// <summary>
		/// Returns true for each of the three IDs, not only the opening one. A line can therefore
		/// belong to this group without starting it.
		/// </summary>
		public static bool Contains(string str)
		{
			if (str == "IN1") { return true; }
			else if (str == "IN2") { return true; }
			else if (str == "IN3") { return true; }
			return false;
		}

		/// <summary>
		/// Only IN1 opens this group. A run that starts with IN2 or IN3 is not a new group here,
		/// even though Contains accepts it.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if (str == "IN1") { return true; }
			return false;
		}

		/// <summary>
		/// Skips null members, so an empty structure gives an empty string. Each appended segment
		/// is preceded by '\r', so the text begins with a separator rather than ending with one.
		/// The separator is fixed at '\r' and does not depend on the delimiter arguments.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder tempSB = new StringBuilder();
			char lineSeperator = '\r';

			if (insurance != null) { sb.Append(lineSeperator + insurance.ToString(fieldSeperator, encodingChars)); }
			if (insuranceAdditionalInformation != null) { sb.Append(lineSeperator + insuranceAdditionalInformation.ToString(fieldSeperator, encodingChars)); }
			if (insuranceAdditionalInformationCertification != null) { sb.Append(lineSeperator + insuranceAdditionalInformationCertification.ToString(fieldSeperator, encodingChars)); }

			return sb.ToString();
		}
	}

	#endregion

	#region OMB_O27_PATIENT_PATIENT_VISIT

	/// <summary>
	/// Holds at most one PV1 followed by at most one PV2. Either may be null after parsing.
	/// </summary>
	public class OMB_O27_PATIENT_PATIENT_VISIT_Structure : Structure
	{
		PV1_Segment pv_1;
		PV2_Segment pv_2;

		public PV1_Segment patientVisit { get { return pv_1; } set { pv_1 = value; } }
		public PV2_Segment patientVisitAdditionalInfo { get { return pv_2; } set { pv_2 = value; } }

		public OMB_O27_PATIENT_PATIENT_VISIT_Structure() : base() { }
		public OMB_O27_PATIENT_PATIENT_VISIT_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		public OMB_O27_PATIENT_PATIENT_VISIT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		/// <summary>
		/// Same forward scan as the other groups. For PV1, PV2 both are set. For PV2 alone only the
		/// additional-info segment is set. For PV2, PV1 the PV1 line is never read because its
		/// check comes first.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int i = 0;
			string seg = segments[i].Substring(0, 3);

			if (seg == "PV1")
			{
				patientVisit = new PV1_Segment(segments[i++], fieldSeperator, encodingChars);
				seg = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}

			if (seg == "PV2")
			{
				patientVisitAdditionalInfo = new PV2_Segment(segments[i++], fieldSeperator, encodingChars);
				seg = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}
		}

		/// <summary>
		/// Accepts PV1 and PV2 as members of this group.
		/// </summary>
		public static bool Contains(string str)
		{
			if (str == "PV1") { return true; }
			else if (str == "PV2") { return true; }
			return false;
		}

		/// <summary>
		/// Only PV1 opens the group.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if (str == "PV1") { return true; }
			return false;
		}

		/// <summary>
		/// Writes PV1 then PV2, each preceded by '\r', and leaves out whichever is null.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder tempSB = new StringBuilder();
			char lineSeperator = '\r';

			if (patientVisit != null) { sb.Append(lineSeperator + patientVisit.ToString(fieldSeperator, encodingChars)); }
			if (patientVisitAdditionalInfo != null) { sb.Append(lineSeperator + patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars)); }

			return sb.ToString();
		}
	}

	#endregion

	#region OMB_O27_PATIENT_INSURANCE

	/// <summary>
	/// Same layout and parsing rules as the order insurance group above: up to one IN1, IN2 and
	/// IN3, read in that order.
	/// </summary>
	public class OMB_O27_PATIENT_INSURANCE_Structure : Structure
	{
		IN1_Segment in_1;
		IN2_Segment in_2;
		IN3_Segment in_3;

		public IN1_Segment insurance { get { return in_1; } set { in_1 = value; } }
		public IN2_Segment insuranceAdditionalInformation { get { return in_2; } set { in_2 = value; } }
		public IN3_Segment insuranceAdditionalInformationCertification { get { return in_3; } set { in_3 = value; } }

		public OMB_O27_PATIENT_INSURANCE_Structure() : base() { }
		public OMB_O27_PATIENT_INSURANCE_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		public OMB_O27_PATIENT_INSURANCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		/// <summary>
		/// Matches IN1, IN2 and IN3 in order and stops looking at the first line that does not fit
		/// the next expected ID.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int i = 0;
			string seg = segments[i].Substring(0, 3);

			if (seg == "IN1")
			{
				insurance = new IN1_Segment(segments[i++], fieldSeperator, encodingChars);
				seg = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}

			if (seg == "IN2")
			{
				insuranceAdditionalInformation = new IN2_Segment(segments[i++], fieldSeperator, encodingChars);
				seg = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}

			if (seg == "IN3")
			{
				insuranceAdditionalInformationCertification = new IN3_Segment(segments[i++], fieldSeperator, encodingChars);
				seg = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}
		}

		/// <summary>
		/// Accepts all three insurance IDs as members.
		/// </summary>
		public static bool Contains(string str)
		{
			if (str == "IN1") { return true; }
			else if (str == "IN2") { return true; }
			else if (str == "IN3") { return true; }
			return false;
		}

		/// <summary>
		/// Only IN1 opens the group.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if (str == "IN1") { return true; }
			return false;
		}

		/// <summary>
		/// Writes each present insurance segment preceded by '\r' and skips the null ones.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder tempSB = new StringBuilder();
			char lineSeperator = '\r';

			if (insurance != null) { sb.Append(lineSeperator + insurance.ToString(fieldSeperator, encodingChars)); }
			if (insuranceAdditionalInformation != null) { sb.Append(lineSeperator + insuranceAdditionalInformation.ToString(fieldSeperator, encodingChars)); }
			if (insuranceAdditionalInformationCertification != null) { sb.Append(lineSeperator + insuranceAdditionalInformationCertification.ToString(fieldSeperator, encodingChars)); }

			return sb.ToString();
		}
	}

	#endregion

	#region MFN_M16_MATERIAL_ITEM_RECORD_PURCHASING_VENDOR_PACKAGING

	/// <summary>
	/// One optional PKG segment followed by any number of PCE segments.
	/// </summary>
	public class MFN_M16_MATERIAL_ITEM_RECORD_PURCHASING_VENDOR_PACKAGING_Structure : Structure
	{
		PKG_Segment pkg;
		PCE_Segment[] pce_array;

		public PKG_Segment packaging { get { return pkg; } set { pkg = value; } }

		// PCE #Repeatable
		public PCE_Segment[] patientChargeCostCenterException { get { return pce_array; } set { pce_array = value; } }

		public MFN_M16_MATERIAL_ITEM_RECORD_PURCHASING_VENDOR_PACKAGING_Structure() : base() { }
		public MFN_M16_MATERIAL_ITEM_RECORD_PURCHASING_VENDOR_PACKAGING_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		public MFN_M16_MATERIAL_ITEM_RECORD_PURCHASING_VENDOR_PACKAGING_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int i = 0;
			string seg = segments[i].Substring(0, 3);
			// Gathers PCE segments in a list so that their count need not be known before the
			// array is built.
			List<PCE_Segment> pce_Temp_list = new List<PCE_Segment>();

			if (seg == "PKG")
			{
				packaging = new PKG_Segment(segments[i++], fieldSeperator, encodingChars);
				seg = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}

			// Collects PCE lines only while they are consecutive. The first line with another ID
			// ends the loop. For PKG, PCE, PCE, NTE the result is packaging set, two PCE entries,
			// and NTE ignored.
			while (seg == "PCE")
			{
				pce_Temp_list.Add(new PCE_Segment(segments[i++], fieldSeperator, encodingChars));
				seg = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}
			// Always assigned after parsing, as an empty array when no PCE line follows. The
			// repeatable property is therefore never null after Parser runs.
			patientChargeCostCenterException = pce_Temp_list.ToArray();
		}

		/// <summary>
		/// Accepts PKG and PCE as members of this group.
		/// </summary>
		public static bool Contains(string str)
		{
			if (str == "PKG") { return true; }
			else if (str == "PCE") { return true; }
			return false;
		}

		/// <summary>
		/// Only PKG opens the group.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if (str == "PKG") { return true; }
			return false;
		}

		/// <summary>
		/// Writes PKG, then each PCE in array order, with '\r' before every segment.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder tempSB = new StringBuilder();
			char lineSeperator = '\r';

			if (packaging != null) { sb.Append(lineSeperator + packaging.ToString(fieldSeperator, encodingChars)); }
			// A null or empty array adds nothing. This covers both a structure built with the
			// parameterless constructor and one parsed with no PCE lines.
			if (patientChargeCostCenterException != null && patientChargeCostCenterException.Count() != 0)
			{
				foreach (PCE_Segment var_xx in patientChargeCostCenterException)
				{
					tempSB.Append(lineSeperator);
					tempSB.Append(var_xx.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(tempSB);
				// Resets the builder after its contents are copied into sb. The next repeatable
				// section, if one is added, would then start empty.
				tempSB = new StringBuilder();
			}

			return sb.ToString();
		}
	}

	#endregion

	#region MFN_M09_MF_TEST_CATEGORICAL

	/// <summary>
	/// One optional MFE and one optional OM1, followed by a nested detail group built from the
	/// OM3/OM4 lines that come next.
	/// </summary>
	public class MFN_M09_MF_TEST_CATEGORICAL_Structure : Structure
	{
		MFE_Segment mfe;
		OM1_Segment om_1;
		MFN_M09_MF_TEST_CATEGORICAL_MF_TEST_CAT_DETAIL_Structure mf_test_cat_detail;

		public MFE_Segment masterFileEntry { get { return mfe; } set { mfe = value; } }
		public OM1_Segment generalSegmentFieldsThatApplyToMostObservations { get { return om_1; } set { om_1 = value; } }
		public MFN_M09_MF_TEST_CATEGORICAL_MF_TEST_CAT_DETAIL_Structure mfTestCatDetail { get { return mf_test_cat_detail; } set { mf_test_cat_detail = value; } }

		public MFN_M09_MF_TEST_CATEGORICAL_Structure() : base() { }
		public MFN_M09_MF_TEST_CATEGORICAL_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		public MFN_M09_MF_TEST_CATEGORICAL_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int i = 0;
			string seg = segments[i].Substring(0, 3);

			if (seg == "MFE")
			{
				masterFileEntry = new MFE_Segment(segments[i++], fieldSeperator, encodingChars);
				seg = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}

			if (seg == "OM1")
			{
				generalSegmentFieldsThatApplyToMostObservations = new OM1_Segment(segments[i++], fieldSeperator, encodingChars);
				seg = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}

			// Enters only if the line after MFE/OM1 is an OM3 or OM4. Otherwise mfTestCatDetail
			// stays null.
			if (MFN_M09_MF_TEST_CATEGORICAL_MF_TEST_CAT_DETAIL_Structure.Contains(seg))
			{
				List<string> tempList = new List<string>();
				// Gathers every consecutive line whose ID the detail group accepts, in any mix of
				// OM3 and OM4. For MFE, OM1, OM3, OM4, OM4 the list is OM3, OM4, OM4.
				while (MFN_M09_MF_TEST_CATEGORICAL_MF_TEST_CAT_DETAIL_Structure.Contains(seg))
				{
					tempList.Add(segments[i++]);
					// Stops cleanly at the end of the array instead of reading segments[i] past
					// its length.
					if (i < segments.Length) { seg = segments[i].Substring(0, 3); }
					else { seg = ""; break; }
				}
				// The detail receives only the gathered lines and re-parses them from its own
				// index 0. Its parser accepts one OM3 then OM4s only. For gathered OM3, OM4, OM3,
				// the second OM3 is kept in the list but ignored by the detail.
				mfTestCatDetail = new MFN_M09_MF_TEST_CATEGORICAL_MF_TEST_CAT_DETAIL_Structure(tempList.ToArray(), fieldSeperator, encodingChars);
			}
		}

		/// <summary>
		/// Delegates to the detail group's Contains, so OM3 and OM4 also count as members of this
		/// outer group.
		/// </summary>
		public static bool Contains(string str)
		{
			if (str == "MFE") { return true; }
			else if (str == "OM1") { return true; }
			else if (MFN_M09_MF_TEST_CATEGORICAL_MF_TEST_CAT_DETAIL_Structure.Contains(str)) { return true; }
			return false;
		}

		/// <summary>
		/// Only MFE opens the group.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if (str == "MFE") { return true; }
			return false;
		}

		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder tempSB = new StringBuilder();
			char lineSeperator = '\r';

			if (masterFileEntry != null) { sb.Append(lineSeperator + masterFileEntry.ToString(fieldSeperator, encodingChars)); }
			if (generalSegmentFieldsThatApplyToMostObservations != null) { sb.Append(lineSeperator + generalSegmentFieldsThatApplyToMostObservations.ToString(fieldSeperator, encodingChars)); }
			// No '\r' is added here because the detail's own string already puts '\r' before each
			// of its segments.
			if (mfTestCatDetail != null) { sb.Append(mfTestCatDetail.ToString(fieldSeperator, encodingChars)); }

			return sb.ToString();
		}
	}

	#endregion

	#region MFN_M09_MF_TEST_CATEGORICAL_MF_TEST_CAT_DETAIL

	/// <summary>
	/// One optional OM3 followed by any number of OM4 segments. It is filled from the lines that
	/// the outer MFN_M09 group passes in.
	/// </summary>
	public class MFN_M09_MF_TEST_CATEGORICAL_MF_TEST_CAT_DETAIL_Structure : Structure
	{
		OM3_Segment om_3;
		OM4_Segment[] om_4;

		public OM3_Segment categoricalServiceTestObservationSegment { get { return om_3; } set { om_3 = value; } }

		// OM4 #Repeatable
		public OM4_Segment[] observationsThatRequireSpecimens { get { return om_4; } set { om_4 = value; } }

		public MFN_M09_MF_TEST_CATEGORICAL_MF_TEST_CAT_DETAIL_Structure() : base() { }
		public MFN_M09_MF_TEST_CATEGORICAL_MF_TEST_CAT_DETAIL_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		public MFN_M09_MF_TEST_CATEGORICAL_MF_TEST_CAT_DETAIL_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		/// <summary>
		/// Reads OM3 if it comes first, then every consecutive OM4. For OM4, OM4 the OM3 property
		/// stays null and two OM4 entries are kept.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int i = 0;
			string seg = segments[i].Substring(0, 3);
			List<OM4_Segment> om_4_Temp_list = new List<OM4_Segment>();

			if (seg == "OM3")
			{
				categoricalServiceTestObservationSegment = new OM3_Segment(segments[i++], fieldSeperator, encodingChars);
				seg = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}

			while (seg == "OM4")
			{
				om_4_Temp_list.Add(new OM4_Segment(segments[i++], fieldSeperator, encodingChars));
				seg = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}
			// Set to an empty array when no OM4 line follows, so it is never null after parsing.
			observationsThatRequireSpecimens = om_4_Temp_list.ToArray();
		}

		/// <summary>
		/// Accepts OM3 and OM4. The outer group uses this to decide which lines to hand over.
		/// </summary>
		public static bool Contains(string str)
		{
			if (str == "OM3") { return true; }
			else if (str == "OM4") { return true; }
			return false;
		}

		/// <summary>
		/// Only OM3 opens the detail group.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if (str == "OM3") { return true; }
			return false;
		}

		/// <summary>
		/// Writes OM3, then each OM4, each preceded by '\r'. A null or empty OM4 array adds
		/// nothing.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder tempSB = new StringBuilder();
			char lineSeperator = '\r';

			if (categoricalServiceTestObservationSegment != null) { sb.Append(lineSeperator + categoricalServiceTestObservationSegment.ToString(fieldSeperator, encodingChars)); }
			if (observationsThatRequireSpecimens != null && observationsThatRequireSpecimens.Count() != 0)
			{
				foreach (OM4_Segment var_xx in observationsThatRequireSpecimens)
				{
					tempSB.Append(lineSeperator);
					tempSB.Append(var_xx.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(tempSB);
				tempSB = new StringBuilder();
			}

			return sb.ToString();
		}
	}

	#endregion

	#region MFN_M04_MF_CDM

	/// <summary>
	/// One optional MFE, one optional CDM and any number of PRC segments, read in that order.
	/// </summary>
	public class MFN_M04_MF_CDM_Structure : Structure
	{
		MFE_Segment mfe;
		CDM_Segment cdm;
		PRC_Segment[] prc_array;

		public MFE_Segment masterFileEntry { get { return mfe; } set { mfe = value; } }
		public CDM_Segment chargeDescriptionMaster { get { return cdm; } set { cdm = value; } }
		/// <summary>
		/// Repeatable: it holds every consecutive PRC line that follows CDM, or MFE when CDM is
		/// absent.
		/// </summary>
		public PRC_Segment[] priceSegment { get { return prc_array; } set { prc_array = value; } }

		public MFN_M04_MF_CDM_Structure() : base() { }
		public MFN_M04_MF_CDM_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		public MFN_M04_MF_CDM_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		/// <summary>
		/// For MFE, CDM, PRC, PRC the result is three members set with two prices. For MFE, PRC
		/// only the CDM property stays null. A CDM after a PRC is ignored because its check already
		/// ran.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int i = 0;
			string seg = segments[i].Substring(0, 3);
			List<PRC_Segment> prc_Temp_list = new List<PRC_Segment>();

			if (seg == "MFE")
			{
				masterFileEntry = new MFE_Segment(segments[i++], fieldSeperator, encodingChars);
				seg = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}

			if (seg == "CDM")
			{
				chargeDescriptionMaster = new CDM_Segment(segments[i++], fieldSeperator, encodingChars);
				seg = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}

			while (seg == "PRC")
			{
				prc_Temp_list.Add(new PRC_Segment(segments[i++], fieldSeperator, encodingChars));
				seg = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}
			// Assigned even when no PRC line is seen, as an empty array.
			priceSegment = prc_Temp_list.ToArray();
		}

		/// <summary>
		/// Accepts MFE, CDM and PRC as members.
		/// </summary>
		public static bool Contains(string str)
		{
			if (str == "MFE") { return true; }
			else if (str == "CDM") { return true; }
			else if (str == "PRC") { return true; }
			return false;
		}

		/// <summary>
		/// Only MFE opens the group.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if (str == "MFE") { return true; }
			return false;
		}

		/// <summary>
		/// Writes MFE, CDM and every PRC in array order, each preceded by '\r', and skips null or
		/// empty members.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder tempSB = new StringBuilder();
			char lineSeperator = '\r';

			if (masterFileEntry != null) { sb.Append(lineSeperator + masterFileEntry.ToString(fieldSeperator, encodingChars)); }
			if (chargeDescriptionMaster != null) { sb.Append(lineSeperator + chargeDescriptionMaster.ToString(fieldSeperator, encodingChars)); }
			if (priceSegment != null && priceSegment.Count() != 0)
			{
				foreach (PRC_Segment var_xx in priceSegment)
				{
					tempSB.Append(lineSeperator);
					tempSB.Append(var_xx.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(tempSB);
				tempSB = new StringBuilder();
			}

			return sb.ToString();
		}
	}

	#endregion

	#region EHC_E13_REQUEST_RESPONSE

	/// <summary>
	/// At most one OBX, one NTE and one TXA, read in that order. Each is a single segment, not an
	/// array.
	/// </summary>
	public class EHC_E13_REQUEST_RESPONSE_Structure : Structure
	{
		OBX_Segment obx;
		NTE_Segment nte;
		TXA_Segment txa;

		public OBX_Segment observationResult { get { return obx; } set { obx = value; } }
		public NTE_Segment notesAndComments { get { return nte; } set { nte = value; } }
		public TXA_Segment transcriptionDocumentHeader { get { return txa; } set { txa = value; } }

		public EHC_E13_REQUEST_RESPONSE_Structure() : base() { }
		public EHC_E13_REQUEST_RESPONSE_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		public EHC_E13_REQUEST_RESPONSE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		/// <summary>
		/// A second OBX or NTE line is not collected. For OBX, NTE, NTE, TXA the forward scan sets
		/// OBX and the first NTE, then stops at the second NTE, so TXA is never reached.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int i = 0;
			string seg = segments[i].Substring(0, 3);

			if (seg == "OBX")
			{
				observationResult = new OBX_Segment(segments[i++], fieldSeperator, encodingChars);
				seg = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}

			if (seg == "NTE")
			{
				notesAndComments = new NTE_Segment(segments[i++], fieldSeperator, encodingChars);
				seg = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}

			if (seg == "TXA")
			{
				transcriptionDocumentHeader = new TXA_Segment(segments[i++], fieldSeperator, encodingChars);
				seg = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}
		}

		/// <summary>
		/// Accepts OBX, NTE and TXA as members.
		/// </summary>
		public static bool Contains(string str)
		{
			if (str == "OBX") { return true; }
			else if (str == "NTE") { return true; }
			else if (str == "TXA") { return true; }
			return false;
		}

		/// <summary>
		/// Only OBX opens the group. A run that starts with NTE is not a new group here.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if (str == "OBX") { return true; }
			return false;
		}

		/// <summary>
		/// Writes the present segments in OBX, NTE, TXA order, with '\r' before each.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder tempSB = new StringBuilder();
			char lineSeperator = '\r';

			if (observationResult != null) { sb.Append(lineSeperator + observationResult.ToString(fieldSeperator, encodingChars)); }
			if (notesAndComments != null) { sb.Append(lineSeperator + notesAndComments.ToString(fieldSeperator, encodingChars)); }
			if (transcriptionDocumentHeader != null) { sb.Append(lineSeperator + transcriptionDocumentHeader.ToString(fieldSeperator, encodingChars)); }

			return sb.ToString();
		}
	}

	#endregion
}
