/*
 * Four classes turn an array of HL7 segment strings into a typed segment group and back into
 * delimited text. In each class, Parser reads the segments in a fixed order and takes the first
 * three characters of each as its segment ID. Single segments become fields, and repeated segments
 * are collected into arrays. Runs of segments that belong to a nested group are cut into separate
 * group objects wherever that group's StartOfStructure returns true. The static Contains and
 * StartOfStructure methods let an enclosing parser decide which segments belong to a group and
 * where a new one begins. StructureToString writes the fields back in the same order that Parser
 * reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7
{
    namespace Structures
    {
		/// <summary>
		/// EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO (Structure)
		/// </summary>
		public class EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_Structure : Structure
		{
			/// <summary>
			/// Stays null unless the first segment passed to Parser is a PID segment;
			/// StructureToString skips it while it is null.
			/// </summary>
			private HL7.Segments.PID_Segment _PersonIdentification;
			public HL7.Segments.PID_Segment personIdentification
			{
				get { return this._PersonIdentification; }
				set { this._PersonIdentification = value; }
			}
		
			private HL7.Segments.PV1_Segment _PatientVisit;
			public HL7.Segments.PV1_Segment patientVisit
			{
				get { return this._PatientVisit; }
				set { this._PatientVisit = value; }
			}
		
			private HL7.Segments.PV2_Segment _PatientVisitAdditionalInfo;
			public HL7.Segments.PV2_Segment patientVisitAdditionalInfo
			{
				get { return this._PatientVisitAdditionalInfo; }
				set { this._PatientVisitAdditionalInfo = value; }
			}
		
			/// <summary>
			/// The array fields are null after the parameterless constructor but are always set by
			/// Parser, possibly to an empty array.
			/// </summary>
			private HL7.Segments.ACC_Segment[] _Accident;
			public HL7.Segments.ACC_Segment[] accident
			{
				get { return this._Accident; }
				set { this._Accident = value; }
			}
		
			private HL7.Segments.OBX_Segment[] _Observation;
			public HL7.Segments.OBX_Segment[] observation
			{
				get { return this._Observation; }
				set { this._Observation = value; }
			}
		
			/// <summary>
			/// Each entry is built from one run of segments that the insurance group's
			/// StartOfStructure split off; see the grouping loop in Parser.
			/// </summary>
			private EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_INSURANCE_Structure[] _Insurance;
			public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_INSURANCE_Structure[] insurance
			{
				get { return this._Insurance; }
				set { this._Insurance = value; }
			}
		
			private EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_DIAGNOSIS_Structure[] _Diagnosis;
			public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_DIAGNOSIS_Structure[] diagnosis
			{
				get { return this._Diagnosis; }
				set { this._Diagnosis = value; }
			}
		
			/// <summary>
			/// Leaves every field null; the fields can be filled through the setters and serialized
			/// with StructureToString.
			/// </summary>
			public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_Structure()
			{}
		
			public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_Structure(string[] segments)
			{
				// Uses the standard HL7 delimiters: '|' between fields and '^', '~', '\\', '&' as
				// the encoding characters.
				StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
			}
		
			public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
			{
				StructureParser(segments, fieldSeperator, encodingChars);
			}
		
			/// <summary>
			/// Consumes segments from index 0 in the order PID, PV1, PV2, ACC*, insurance groups,
			/// diagnosis groups, OBX*. Parsing stops at the first segment that does not fit the
			/// current position, and nothing after that segment is read. No error is raised, and
			/// the stopping index is not returned.
			/// </summary>
			protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
			{
				int cntr = 0;
				string tempStr;
				List<HL7.Segments.ACC_Segment> accidentList = new List<HL7.Segments.ACC_Segment>();
				List<HL7.Segments.OBX_Segment> observationList = new List<HL7.Segments.OBX_Segment>();
				List<EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_INSURANCE_Structure> insuranceList = new List<EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_INSURANCE_Structure>();
				List<EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_DIAGNOSIS_Structure> diagnosisList = new List<EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_DIAGNOSIS_Structure>();
		
				// The array must hold at least one entry, and every segment read must be at least
				// three characters long, or Substring throws.
				tempStr = segments[cntr].Substring(0, 3);
				if (tempStr == "PID")
				{
					this.personIdentification = new HL7.Segments.PID_Segment(segments[cntr++], fieldSeperator, encodingChars);
					// At the end of the array the tag becomes "", which matches none of the later
					// checks, so each remaining step is skipped.
					tempStr = (cntr < segments.Length ? segments[cntr].Substring(0, 3) : "");			
				}
				if (tempStr == "PV1")
				{
					this.patientVisit = new HL7.Segments.PV1_Segment(segments[cntr++], fieldSeperator, encodingChars);
					tempStr = (cntr < segments.Length ? segments[cntr].Substring(0, 3) : "");			
				}
				if (tempStr == "PV2")
				{
					this.patientVisitAdditionalInfo = new HL7.Segments.PV2_Segment(segments[cntr++], fieldSeperator, encodingChars);
					tempStr = (cntr < segments.Length ? segments[cntr].Substring(0, 3) : "");			
				}
				// ACC repeats, so this loop adds ACC segments until the next tag differs or the
				// array runs out.
				while (tempStr == "ACC")
				{
					accidentList.Add(new HL7.Segments.ACC_Segment(segments[cntr++], fieldSeperator, encodingChars));
					tempStr = (cntr < segments.Length ? segments[cntr].Substring(0, 3) : "");			
				}
				// The segments that the insurance group claims are gathered into temporary lists,
				// one list per group instance.
				if (EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_INSURANCE_Structure.Contains(tempStr))
				{
					List<string> tempGroup = new List<string>();
					while (EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_INSURANCE_Structure.Contains(tempStr))
					{
						// For example, with tags S T S T where S is the group start, the second S
						// flushes [S,T] as one group and starts a new list. The final add after
						// the loop then flushes the second [S,T], giving two groups.
						if (EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_INSURANCE_Structure.StartOfStructure(tempStr))
						{
							// The count check keeps the first start segment from flushing an empty
							// group. A first segment that is not a start tag still opens the first
							// group.
							if (tempGroup.Count > 0)
							{
								insuranceList.Add(new EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_INSURANCE_Structure(tempGroup.ToArray(), fieldSeperator, encodingChars));
								tempGroup = new List<string>();
							}
						}
						tempGroup.Add(segments[cntr++]);
						// Breaking here leaves tempStr at "" so that the following diagnosis and
						// OBX checks cannot index past the end of the array.
						if (cntr < segments.Length)
							tempStr = segments[cntr].Substring(0, 3);
						else
						{
							tempStr = "";
							break;
						}
					}
					// Flushes the last open list, so entering this branch always yields at least
					// one insurance group.
					insuranceList.Add(new EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_INSURANCE_Structure(tempGroup.ToArray(), fieldSeperator, encodingChars));
				}
				// Uses the same grouping loop for diagnosis groups, which are read only after all
				// insurance groups.
				if (EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_DIAGNOSIS_Structure.Contains(tempStr))
				{
					List<string> tempGroup = new List<string>();
					while (EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_DIAGNOSIS_Structure.Contains(tempStr))
					{
						if (EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_DIAGNOSIS_Structure.StartOfStructure(tempStr))
						{
							if (tempGroup.Count > 0)
							{
								diagnosisList.Add(new EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_DIAGNOSIS_Structure(tempGroup.ToArray(), fieldSeperator, encodingChars));
								tempGroup = new List<string>();
							}
						}
						tempGroup.Add(segments[cntr++]);
						if (cntr < segments.Length)
							tempStr = segments[cntr].Substring(0, 3);
						else
						{
							tempStr = "";
							break;
						}
					}
					diagnosisList.Add(new EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_DIAGNOSIS_Structure(tempGroup.ToArray(), fieldSeperator, encodingChars));
				}
				// OBX segments are accepted only after the nested groups. An OBX that comes
				// earlier stops parsing at that point.
				while (tempStr == "OBX")
				{
					observationList.Add(new HL7.Segments.OBX_Segment(segments[cntr++], fieldSeperator, encodingChars));
					tempStr = (cntr < segments.Length ? segments[cntr].Substring(0, 3) : "");			
				}
				// Arrays are assigned even when empty, so after parsing these properties are never
				// null.
				this.accident = accidentList.ToArray();
				this.observation = observationList.ToArray();
				this.insurance = insuranceList.ToArray();
				this.diagnosis = diagnosisList.ToArray();
			}
			
			/// <summary>
			/// An enclosing parser calls this to decide whether a segment tag belongs to this
			/// group. Tags of both nested groups count, so a parent passes whole runs of insurance
			/// and diagnosis segments down here.
			/// </summary>
			public static bool Contains(string str)
			{
				if (str == "PID")
					return true;
				if (str == "PV1")
					return true;
				if (str == "PV2")
					return true;
				if (str == "ACC")
					return true;
				if (str == "OBX")
					return true;
				if(EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_INSURANCE_Structure.Contains(str))
					return true;
				if(EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_DIAGNOSIS_Structure.Contains(str))
					return true;
				return false;
			}
		
			/// <summary>
			/// Only PID opens a new instance of this group, so an enclosing parser cuts its run of
			/// segments at each PID.
			/// </summary>
			public static bool StartOfStructure(string str)
			{
				if (str == "PID")
					return true;
				return false;
			}
		
			/// <summary>
			/// Builds the text from scratch in the order Parser reads it, skipping null fields and
			/// empty arrays. Each segment this method writes directly is preceded by segDelim, so
			/// the text starts with a delimiter instead of ending with one.
			/// </summary>
			protected override string StructureToString(char fieldSeperator, char[] encodingChars)
			{
				StringBuilder strMessage = new StringBuilder();
				StringBuilder grpSB = new StringBuilder();
				char segDelim = (char)HL7Constants.ASCII_CR;
				if (personIdentification != null)
				{
					// The char is added to the segment text by string concatenation before it is
					// appended.
					strMessage.Append(segDelim + personIdentification.ToString(fieldSeperator, encodingChars));
				}
				if (patientVisit != null)
				{
					strMessage.Append(segDelim + patientVisit.ToString(fieldSeperator, encodingChars));
				}
				if (patientVisitAdditionalInfo != null)
				{
					strMessage.Append(segDelim + patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));
				}
				// Count() is the LINQ extension; both the null check and the empty check are
				// needed because the parameterless constructor leaves arrays null.
				if (accident != null && accident.Count() != 0)
				{
					foreach (HL7.Segments.ACC_Segment field in accident)
					{
						grpSB.Append(segDelim);
						grpSB.Append(field.ToString(fieldSeperator, encodingChars));
					}
					strMessage.Append(grpSB);
					// A fresh builder keeps the ACC text from being appended a second time with
					// the next block.
					grpSB = new StringBuilder();
				}
				if (insurance != null && insurance.Count() != 0)
				{
					foreach (EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_INSURANCE_Structure field in insurance)
					{
						// No segDelim is added before nested groups; each group's own ToString
						// output is appended as it is.
						grpSB.Append(field.ToString(fieldSeperator, encodingChars));
					}
					strMessage.Append(grpSB);
					grpSB = new StringBuilder();
				}
				if (diagnosis != null && diagnosis.Count() != 0)
				{
					foreach (EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_DIAGNOSIS_Structure field in diagnosis)
					{
						grpSB.Append(field.ToString(fieldSeperator, encodingChars));
					}
					strMessage.Append(grpSB);
					grpSB = new StringBuilder();
				}
				if (observation != null && observation.Count() != 0)
				{
					foreach (HL7.Segments.OBX_Segment field in observation)
					{
						// OBX segments get a delimiter each, like other plain segments.
						grpSB.Append(segDelim);
						grpSB.Append(field.ToString(fieldSeperator, encodingChars));
					}
					strMessage.Append(grpSB);
					grpSB = new StringBuilder();
				}
				return strMessage.ToString();
			}
		}		

		/// <summary>
		/// DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_TIMING_QUANTITY (Structure)
		/// </summary>
		public class DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_TIMING_QUANTITY_Structure : Structure
		{
			/// <summary>
			/// Filled only when the first segment is TQ1; null otherwise.
			/// </summary>
			private HL7.Segments.TQ1_Segment _TimingQuantity;
			public HL7.Segments.TQ1_Segment timingQuantity
			{
				get { return this._TimingQuantity; }
				set { this._TimingQuantity = value; }
			}
		
			/// <summary>
			/// After Parser this holds every TQ2 that directly follows the optional TQ1, and it may
			/// be empty.
			/// </summary>
			private HL7.Segments.TQ2_Segment[] _TimingQuantityOrderSequence;
			public HL7.Segments.TQ2_Segment[] timingQuantityOrderSequence
			{
				get { return this._TimingQuantityOrderSequence; }
				set { this._TimingQuantityOrderSequence = value; }
			}
		
			public DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_TIMING_QUANTITY_Structure()
			{}
		
			public DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_TIMING_QUANTITY_Structure(string[] segments)
			{
				// Same default HL7 delimiters as the other classes: '|' and '^', '~', '\\', '&'.
				StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
			}
		
			public DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_FINANCIAL_TIMING_QUANTITY_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
			{
				StructureParser(segments, fieldSeperator, encodingChars);
			}
		
			/// <summary>
			/// Reads an optional TQ1 followed by any number of TQ2 segments. Any other tag ends
			/// parsing, and anything after it is ignored.
			/// </summary>
			protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
			{
				int cntr = 0;
				string tempStr;
				List<HL7.Segments.TQ2_Segment> timingQuantityOrderSequenceList = new List<HL7.Segments.TQ2_Segment>();
		
				// Requires a non-empty array whose first segment has at least three characters.
				tempStr = segments[cntr].Substring(0, 3);
				if (tempStr == "TQ1")
				{
					this.timingQuantity = new HL7.Segments.TQ1_Segment(segments[cntr++], fieldSeperator, encodingChars);
					tempStr = (cntr < segments.Length ? segments[cntr].Substring(0, 3) : "");			
				}
				while (tempStr == "TQ2")
				{
					timingQuantityOrderSequenceList.Add(new HL7.Segments.TQ2_Segment(segments[cntr++], fieldSeperator, encodingChars));
					tempStr = (cntr < segments.Length ? segments[cntr].Substring(0, 3) : "");			
				}
				// Always assigned, so the property is an empty array rather than null when no TQ2
				// was found.
				this.timingQuantityOrderSequence = timingQuantityOrderSequenceList.ToArray();
			}
			
			/// <summary>
			/// Both tags belong to this group, which lets an enclosing parser route TQ1 and TQ2
			/// runs here.
			/// </summary>
			public static bool Contains(string str)
			{
				if (str == "TQ1")
					return true;
				if (str == "TQ2")
					return true;
				return false;
			}
		
			/// <summary>
			/// A new group starts at TQ1, so tags TQ1 TQ2 TQ1 in a parent form two groups. A TQ2
			/// run with no TQ1 in front of it stays in the group already open.
			/// </summary>
			public static bool StartOfStructure(string str)
			{
				if (str == "TQ1")
					return true;
				return false;
			}
		
			/// <summary>
			/// Writes TQ1 and then each TQ2, each prefixed with segDelim, so an empty group
			/// produces "".
			/// </summary>
			protected override string StructureToString(char fieldSeperator, char[] encodingChars)
			{
				StringBuilder strMessage = new StringBuilder();
				StringBuilder grpSB = new StringBuilder();
				char segDelim = (char)HL7Constants.ASCII_CR;
				if (timingQuantity != null)
				{
					strMessage.Append(segDelim + timingQuantity.ToString(fieldSeperator, encodingChars));
				}
				if (timingQuantityOrderSequence != null && timingQuantityOrderSequence.Count() != 0)
				{
					foreach (HL7.Segments.TQ2_Segment field in timingQuantityOrderSequence)
					{
						grpSB.Append(segDelim);
						grpSB.Append(field.ToString(fieldSeperator, encodingChars));
					}
					strMessage.Append(grpSB);
					grpSB = new StringBuilder();
				}
				return strMessage.ToString();
			}
		}		

		/// <summary>
		/// DFT_P03_COMMON_ORDER_TIMING_QUANTITY (Structure)
		/// </summary>
		public class DFT_P03_COMMON_ORDER_TIMING_QUANTITY_Structure : Structure
		{
			/// <summary>
			/// Same layout as the financial timing group: an optional TQ1 followed by repeated TQ2
			/// segments.
			/// </summary>
			private HL7.Segments.TQ1_Segment _TimingQuantity;
			public HL7.Segments.TQ1_Segment timingQuantity
			{
				get { return this._TimingQuantity; }
				set { this._TimingQuantity = value; }
			}
		
			private HL7.Segments.TQ2_Segment[] _TimingQuantityOrderSequence;
			public HL7.Segments.TQ2_Segment[] timingQuantityOrderSequence
			{
				get { return this._TimingQuantityOrderSequence; }
				set { this._TimingQuantityOrderSequence = value; }
			}
		
			public DFT_P03_COMMON_ORDER_TIMING_QUANTITY_Structure()
			{}
		
			public DFT_P03_COMMON_ORDER_TIMING_QUANTITY_Structure(string[] segments)
			{
				StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
			}
		
			public DFT_P03_COMMON_ORDER_TIMING_QUANTITY_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
			{
				StructureParser(segments, fieldSeperator, encodingChars);
			}
		
			/// <summary>
			/// Behaves like the financial timing parser: an optional TQ1, then a TQ2 loop, stopping
			/// at the first other tag.
			/// </summary>
			protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
			{
				int cntr = 0;
				string tempStr;
				List<HL7.Segments.TQ2_Segment> timingQuantityOrderSequenceList = new List<HL7.Segments.TQ2_Segment>();
		
				// The first segment must exist and have at least three characters, or Substring
				// throws.
				tempStr = segments[cntr].Substring(0, 3);
				if (tempStr == "TQ1")
				{
					this.timingQuantity = new HL7.Segments.TQ1_Segment(segments[cntr++], fieldSeperator, encodingChars);
					tempStr = (cntr < segments.Length ? segments[cntr].Substring(0, 3) : "");			
				}
				while (tempStr == "TQ2")
				{
					timingQuantityOrderSequenceList.Add(new HL7.Segments.TQ2_Segment(segments[cntr++], fieldSeperator, encodingChars));
					tempStr = (cntr < segments.Length ? segments[cntr].Substring(0, 3) : "");			
				}
				this.timingQuantityOrderSequence = timingQuantityOrderSequenceList.ToArray();
			}
			
			/// <summary>
			/// Lists the tags an enclosing parser should pass to this group.
			/// </summary>
			public static bool Contains(string str)
			{
				if (str == "TQ1")
					return true;
				if (str == "TQ2")
					return true;
				return false;
			}
		
			/// <summary>
			/// Each TQ1 begins a new instance of this group when a parent splits its segments.
			/// </summary>
			public static bool StartOfStructure(string str)
			{
				if (str == "TQ1")
					return true;
				return false;
			}
		
			/// <summary>
			/// Output order matches parse order; every segment is preceded by segDelim.
			/// </summary>
			protected override string StructureToString(char fieldSeperator, char[] encodingChars)
			{
				StringBuilder strMessage = new StringBuilder();
				StringBuilder grpSB = new StringBuilder();
				char segDelim = (char)HL7Constants.ASCII_CR;
				if (timingQuantity != null)
				{
					strMessage.Append(segDelim + timingQuantity.ToString(fieldSeperator, encodingChars));
				}
				if (timingQuantityOrderSequence != null && timingQuantityOrderSequence.Count() != 0)
				{
					foreach (HL7.Segments.TQ2_Segment field in timingQuantityOrderSequence)
					{
						grpSB.Append(segDelim);
						grpSB.Append(field.ToString(fieldSeperator, encodingChars));
					}
					strMessage.Append(grpSB);
					grpSB = new StringBuilder();
				}
				return strMessage.ToString();
			}
		}		

		/// <summary>
		/// CCU_I20_CLINICAL_HISTORY (Structure)
		/// </summary>
		public class CCU_I20_CLINICAL_HISTORY_Structure : Structure
		{
			/// <summary>
			/// Null unless the first segment is ORC; ORC is also the tag that StartOfStructure uses
			/// to begin this group.
			/// </summary>
			private HL7.Segments.ORC_Segment _CommonOrder;
			public HL7.Segments.ORC_Segment commonOrder
			{
				get { return this._CommonOrder; }
				set { this._CommonOrder = value; }
			}
		
			/// <summary>
			/// Holds the CTI segments that follow both nested group runs.
			/// </summary>
			private HL7.Segments.CTI_Segment[] _ClinicalTrialIdentification;
			public HL7.Segments.CTI_Segment[] clinicalTrialIdentification
			{
				get { return this._ClinicalTrialIdentification; }
				set { this._ClinicalTrialIdentification = value; }
			}
		
			private CCU_I20_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure[] _ClinicalHistoryDetail;
			public CCU_I20_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure[] clinicalHistoryDetail
			{
				get { return this._ClinicalHistoryDetail; }
				set { this._ClinicalHistoryDetail = value; }
			}
		
			private CCU_I20_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure[] _RoleClinicalHistory;
			public CCU_I20_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure[] roleClinicalHistory
			{
				get { return this._RoleClinicalHistory; }
				set { this._RoleClinicalHistory = value; }
			}
		
			public CCU_I20_CLINICAL_HISTORY_Structure()
			{}
		
			public CCU_I20_CLINICAL_HISTORY_Structure(string[] segments)
			{
				StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
			}
		
			public CCU_I20_CLINICAL_HISTORY_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
			{
				StructureParser(segments, fieldSeperator, encodingChars);
			}
		
			/// <summary>
			/// Consumes ORC, then detail groups, then role groups, then CTI segments. CTI is read
			/// after the nested groups, so a CTI placed before them ends the detail and role loops
			/// without being read there.
			/// </summary>
			protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
			{
				int cntr = 0;
				string tempStr;
				List<HL7.Segments.CTI_Segment> clinicalTrialIdentificationList = new List<HL7.Segments.CTI_Segment>();
				List<CCU_I20_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure> clinicalHistoryDetailList = new List<CCU_I20_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure>();
				List<CCU_I20_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure> roleClinicalHistoryList = new List<CCU_I20_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure>();
		
				// Precondition: at least one segment, and every segment read must be at least
				// three characters long.
				tempStr = segments[cntr].Substring(0, 3);
				if (tempStr == "ORC")
				{
					this.commonOrder = new HL7.Segments.ORC_Segment(segments[cntr++], fieldSeperator, encodingChars);
					tempStr = (cntr < segments.Length ? segments[cntr].Substring(0, 3) : "");			
				}
				// Detail segments are cut into groups at each tag for which the detail group's
				// StartOfStructure is true; the first group is flushed only when a second start
				// appears.
				if (CCU_I20_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure.Contains(tempStr))
				{
					List<string> tempGroup = new List<string>();
					while (CCU_I20_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure.Contains(tempStr))
					{
						if (CCU_I20_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure.StartOfStructure(tempStr))
						{
							if (tempGroup.Count > 0)
							{
								clinicalHistoryDetailList.Add(new CCU_I20_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure(tempGroup.ToArray(), fieldSeperator, encodingChars));
								tempGroup = new List<string>();
							}
						}
						tempGroup.Add(segments[cntr++]);
						if (cntr < segments.Length)
							tempStr = segments[cntr].Substring(0, 3);
						else
						{
							tempStr = "";
							// Setting "" before breaking makes the role and CTI checks fail
							// cleanly at the end of the array.
							break;
						}
					}
					// The last open detail list is flushed here, so this branch always produces at
					// least one detail group.
					clinicalHistoryDetailList.Add(new CCU_I20_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure(tempGroup.ToArray(), fieldSeperator, encodingChars));
				}
				// Role groups are gathered the same way, starting from wherever the detail loop
				// stopped.
				if (CCU_I20_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure.Contains(tempStr))
				{
					List<string> tempGroup = new List<string>();
					while (CCU_I20_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure.Contains(tempStr))
					{
						if (CCU_I20_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure.StartOfStructure(tempStr))
						{
							if (tempGroup.Count > 0)
							{
								roleClinicalHistoryList.Add(new CCU_I20_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure(tempGroup.ToArray(), fieldSeperator, encodingChars));
								tempGroup = new List<string>();
							}
						}
						tempGroup.Add(segments[cntr++]);
						if (cntr < segments.Length)
							tempStr = segments[cntr].Substring(0, 3);
						else
						{
							tempStr = "";
							break;
						}
					}
					roleClinicalHistoryList.Add(new CCU_I20_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure(tempGroup.ToArray(), fieldSeperator, encodingChars));
				}
				// CTI repeats; this loop stops at the first tag other than CTI, and later segments
				// stay unread.
				while (tempStr == "CTI")
				{
					clinicalTrialIdentificationList.Add(new HL7.Segments.CTI_Segment(segments[cntr++], fieldSeperator, encodingChars));
					tempStr = (cntr < segments.Length ? segments[cntr].Substring(0, 3) : "");			
				}
				// All three arrays are assigned even when empty, so none of them is null after
				// parsing.
				this.clinicalTrialIdentification = clinicalTrialIdentificationList.ToArray();
				this.clinicalHistoryDetail = clinicalHistoryDetailList.ToArray();
				this.roleClinicalHistory = roleClinicalHistoryList.ToArray();
			}
			
			/// <summary>
			/// Includes the tags of both nested groups, so an enclosing parser keeps their segments
			/// inside this clinical history group.
			/// </summary>
			public static bool Contains(string str)
			{
				if (str == "ORC")
					return true;
				if (str == "CTI")
					return true;
				if(CCU_I20_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure.Contains(str))
					return true;
				if(CCU_I20_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure.Contains(str))
					return true;
				return false;
			}
		
			/// <summary>
			/// A new clinical history group begins at each ORC in the parent's run of segments.
			/// </summary>
			public static bool StartOfStructure(string str)
			{
				if (str == "ORC")
					return true;
				return false;
			}
		
			/// <summary>
			/// Writes ORC, detail groups, role groups, then CTI segments, matching the order Parser
			/// reads them.
			/// </summary>
			protected override string StructureToString(char fieldSeperator, char[] encodingChars)
			{
				StringBuilder strMessage = new StringBuilder();
				StringBuilder grpSB = new StringBuilder();
				char segDelim = (char)HL7Constants.ASCII_CR;
				if (commonOrder != null)
				{
					strMessage.Append(segDelim + commonOrder.ToString(fieldSeperator, encodingChars));
				}
				if (clinicalHistoryDetail != null && clinicalHistoryDetail.Count() != 0)
				{
					foreach (CCU_I20_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure field in clinicalHistoryDetail)
					{
						// Nested group output is appended with no segDelim of its own, unlike the
						// ORC and CTI segments.
						grpSB.Append(field.ToString(fieldSeperator, encodingChars));
					}
					strMessage.Append(grpSB);
					grpSB = new StringBuilder();
				}
				if (roleClinicalHistory != null && roleClinicalHistory.Count() != 0)
				{
					foreach (CCU_I20_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure field in roleClinicalHistory)
					{
						grpSB.Append(field.ToString(fieldSeperator, encodingChars));
					}
					strMessage.Append(grpSB);
					grpSB = new StringBuilder();
				}
				if (clinicalTrialIdentification != null && clinicalTrialIdentification.Count() != 0)
				{
					foreach (HL7.Segments.CTI_Segment field in clinicalTrialIdentification)
					{
						// Each CTI segment gets its own leading segDelim.
						grpSB.Append(segDelim);
						grpSB.Append(field.ToString(fieldSeperator, encodingChars));
					}
					strMessage.Append(grpSB);
					grpSB = new StringBuilder();
				}
				return strMessage.ToString();
			}
		}		
    }
}
