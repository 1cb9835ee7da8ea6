/*
 * Parses and rebuilds five HL7 segment groups, one led by OBR, one led by PAC, two led by OBX and
 * one led by PV1. Each class reads an array of segment lines in a fixed order of slots. A line is
 * taken only when its first three characters match the next expected code, and scanning stops at
 * the first line that fits no remaining slot. Repeating segments become arrays, and nested groups
 * are cut wherever the nested class's StartOfStructure reports a new group. Static Contains and
 * StartOfStructure tell a caller one level up which lines belong to a group and where the next one
 * begins, and StructureToString writes the parts back in parse order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

#pragma warning disable 1591

namespace HL7.Structures
{
	// OUL_R22_SPECIMEN_ORDER hl7 SegPattern
	public class OUL_R22_SPECIMEN_ORDER_Structure : Structure
	{
		/// <summary>
		/// A single segment stays null when its code is missing from the input. After Parser
		/// finishes, every array and nested-group field holds an array, possibly empty. An object
		/// built with the parameterless constructor keeps all of these fields null.
		/// </summary>
		Segments.OBR_Segment _observationOrder;
		Segments.ORC_Segment _commonOrder;
		Segments.NTE_Segment[] _notesAndCommentsForDetail;
		Segments.PRT_Segment[] _participationForObservation;
		Segments.CTI_Segment[] _clinicalTrialIdentification;
		/// <summary>
		/// Each element is one nested group cut from a run of lines accepted by that class's
		/// Contains; see the grouping loop in Parser.
		/// </summary>
		OUL_R22_SPECIMEN_ORDER_TIMING_QTY_Structure[] _timingQty;
		OUL_R22_SPECIMEN_ORDER_RESULT_Structure[] _result;
		
		public Segments.OBR_Segment observationOrder
			{ get { return this._observationOrder; } set { this._observationOrder = value; } }
		public Segments.ORC_Segment commonOrder
			{ get { return this._commonOrder; } set { this._commonOrder = value; } }
		public Segments.NTE_Segment[] notesAndCommentsForDetail
			{ get { return this._notesAndCommentsForDetail; } set { this._notesAndCommentsForDetail = value; } }
		public Segments.PRT_Segment[] participationForObservation
			{ get { return this._participationForObservation; } set { this._participationForObservation = value; } }
		public Segments.CTI_Segment[] clinicalTrialIdentification
			{ get { return this._clinicalTrialIdentification; } set { this._clinicalTrialIdentification = value; } }
		public OUL_R22_SPECIMEN_ORDER_TIMING_QTY_Structure[] timingQty
			{ get { return this._timingQty; } set { this._timingQty = value; } }
		public OUL_R22_SPECIMEN_ORDER_RESULT_Structure[] result
			{ get { return this._result; } set { this._result = value; } }
		
		
		/// <summary>
		/// Leaves every field null. StructureToString skips null parts, so such an object writes
		/// out as an empty string until its properties are set.
		/// </summary>
		public OUL_R22_SPECIMEN_ORDER_Structure()
		{
		}
		
		/// <summary>
		/// Uses the default delimiters: '|' between fields and '^', '~', a backslash and '&amp;' as
		/// encoding characters. The three-argument constructor lets a caller pass different ones.
		/// </summary>
		public OUL_R22_SPECIMEN_ORDER_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		
		public OUL_R22_SPECIMEN_ORDER_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}
		
		/// <summary>
		/// Walks the lines once with index cur, in the slot order OBR, ORC, NTE*, PRT*, timing
		/// groups, result groups, CTI*. Each slot is optional, so a missing OBR only leaves
		/// observationOrder null and matching goes on with ORC. Lines after the first one that fits
		/// no remaining slot are never read.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int cur = 0;
			// Only the first three characters choose the slot. A line shorter than three
			// characters makes Substring throw ArgumentOutOfRangeException, and an empty array
			// throws when segments[0] is read.
			string curSegment = segments[cur].Substring(0, 3);
			
			List<Segments.NTE_Segment> notesAndCommentsForDetailList = new List<Segments.NTE_Segment>();
			List<Segments.PRT_Segment> participationForObservationList = new List<Segments.PRT_Segment>();
			List<Segments.CTI_Segment> clinicalTrialIdentificationList = new List<Segments.CTI_Segment>();
			List<OUL_R22_SPECIMEN_ORDER_TIMING_QTY_Structure> timingQtyList = new List<OUL_R22_SPECIMEN_ORDER_TIMING_QTY_Structure>();
			List<OUL_R22_SPECIMEN_ORDER_RESULT_Structure> resultList = new List<OUL_R22_SPECIMEN_ORDER_RESULT_Structure>();
			
			if (curSegment == "OBR")
			{
				this.observationOrder = new Segments.OBR_Segment(segments[cur++], fieldSeperator, encodingChars);
				// Once the last line has been used the code becomes the empty string, which
				// matches no slot. Every later test and loop then falls through instead of
				// indexing past the end.
				curSegment = cur < segments.Length ? segments[cur].Substring(0, 3) : "";
			}
			
			if (curSegment == "ORC")
			{
				this.commonOrder = new Segments.ORC_Segment(segments[cur++], fieldSeperator, encodingChars);
				curSegment = cur < segments.Length ? segments[cur].Substring(0, 3) : "";
			}
			
			// This loop runs only before any PRT has been read; after the PRT loop, NTE is not
			// tested again at this level except through the nested Contains checks below.
			while (curSegment == "NTE")
			{
				notesAndCommentsForDetailList.Add(new Segments.NTE_Segment(segments[cur++], fieldSeperator, encodingChars));
				curSegment = cur < segments.Length ? segments[cur].Substring(0, 3) : "";
			}
			
			while (curSegment == "PRT")
			{
				participationForObservationList.Add(new Segments.PRT_Segment(segments[cur++], fieldSeperator, encodingChars));
				curSegment = cur < segments.Length ? segments[cur].Substring(0, 3) : "";
			}
			
			
			if (OUL_R22_SPECIMEN_ORDER_TIMING_QTY_Structure.Contains(curSegment))
			{
				// Holds the lines of the group being built. It is flushed into a new nested object
				// whenever the next line starts a group and the list is not empty.
				List<string> timingQtyBroken = new List<string>();
				while (OUL_R22_SPECIMEN_ORDER_TIMING_QTY_Structure.Contains(curSegment))
				{
					// Example: the nested Contains accepts lines A, B and C, and StartOfStructure
					// accepts only A and C. A starts the list and B joins it. C flushes [A, B] as
					// one group and starts a new list, and the add after the loop stores [C]. The
					// Count check keeps a start line at the head of the run from producing an
					// empty group. A run that opens with a non-start line still forms a group.
					if (OUL_R22_SPECIMEN_ORDER_TIMING_QTY_Structure.StartOfStructure(curSegment) && timingQtyBroken.Count > 0)
					{
						timingQtyList.Add(new OUL_R22_SPECIMEN_ORDER_TIMING_QTY_Structure(timingQtyBroken.ToArray(), fieldSeperator, encodingChars));
						timingQtyBroken = new List<string>();
					}
					timingQtyBroken.Add(segments[cur++]);
					if (cur < segments.Length)
					{
						curSegment = segments[cur].Substring(0, 3);
					}
					else
					{
						curSegment = "";
						// Leaving here skips the Contains test on the empty code; the lines still
						// in the list are flushed after the loop.
						break;
					}
				}
				// Stores the last group. The list is non-empty here because the enclosing if
				// guaranteed at least one accepted line.
				timingQtyList.Add(new OUL_R22_SPECIMEN_ORDER_TIMING_QTY_Structure(timingQtyBroken.ToArray(), fieldSeperator, encodingChars));
			}
			
			// Uses the same cutting rule as the timing loop, applied to the lines left after the
			// timing groups. A code accepted by both nested classes is taken as timing while the
			// timing run lasts.
			if (OUL_R22_SPECIMEN_ORDER_RESULT_Structure.Contains(curSegment))
			{
				List<string> resultBroken = new List<string>();
				while (OUL_R22_SPECIMEN_ORDER_RESULT_Structure.Contains(curSegment))
				{
					if (OUL_R22_SPECIMEN_ORDER_RESULT_Structure.StartOfStructure(curSegment) && resultBroken.Count > 0)
					{
						resultList.Add(new OUL_R22_SPECIMEN_ORDER_RESULT_Structure(resultBroken.ToArray(), fieldSeperator, encodingChars));
						resultBroken = new List<string>();
					}
					resultBroken.Add(segments[cur++]);
					if (cur < segments.Length)
					{
						curSegment = segments[cur].Substring(0, 3);
					}
					else
					{
						curSegment = "";
						break;
					}
				}
				resultList.Add(new OUL_R22_SPECIMEN_ORDER_RESULT_Structure(resultBroken.ToArray(), fieldSeperator, encodingChars));
			}
			
			// Only CTI lines at this position are read; once this loop ends, Parser reads no
			// further lines.
			while (curSegment == "CTI")
			{
				clinicalTrialIdentificationList.Add(new Segments.CTI_Segment(segments[cur++], fieldSeperator, encodingChars));
				curSegment = cur < segments.Length ? segments[cur].Substring(0, 3) : "";
			}
			
			// Lists become arrays even when empty, so a parsed group holds empty arrays rather
			// than null for its repeating parts.
			notesAndCommentsForDetail = notesAndCommentsForDetailList.ToArray();
			participationForObservation = participationForObservationList.ToArray();
			clinicalTrialIdentification = clinicalTrialIdentificationList.ToArray();
			timingQty = timingQtyList.ToArray();
			result = resultList.ToArray();
			
		}
		
		/// <summary>
		/// Answers whether a three-character code can appear anywhere in this group, including
		/// inside its nested groups. A caller one level up can then gather this group's lines with
		/// the same loop Parser uses for timingQty and result.
		/// </summary>
		public static bool Contains(string str)
		{
			if (str == "OBR")
			{
				return true;
			}
			else if (str == "ORC")
			{
				return true;
			}
			else if (str == "NTE")
			{
				return true;
			}
			else if (str == "PRT")
			{
				return true;
			}
			else if (str == "CTI")
			{
				return true;
			}
			else if (OUL_R22_SPECIMEN_ORDER_TIMING_QTY_Structure.Contains(str))
			{
				return true;
			}
			else if (OUL_R22_SPECIMEN_ORDER_RESULT_Structure.Contains(str))
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		/// <summary>
		/// Only OBR opens a new group. With the grouping loop, the lines OBR, NTE, OBR, ORC are cut
		/// into two groups at the second OBR.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if (str == "OBR")
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		/// <summary>
		/// Writes the parts in the order Parser reads them, so a parsed group keeps its segment
		/// order when written out. Null single segments and null or empty arrays are skipped.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder retObj = new StringBuilder();
			StringBuilder addObj = new StringBuilder();
			// '\r' separates HL7 segments. Here it is put before each segment rather than after,
			// so any non-empty output starts with '\r'.
			char del = '\r';
			
			if (this.observationOrder != null)
			{
				retObj.Append(del + this.observationOrder.ToString(fieldSeperator, encodingChars));
			}
			
			if (this.commonOrder != null)
			{
				retObj.Append(del + this.commonOrder.ToString(fieldSeperator, encodingChars));
			}
			
			if (notesAndCommentsForDetail != null && notesAndCommentsForDetail.Count() != 0)
			{
				foreach(Segments.NTE_Segment seg in notesAndCommentsForDetail)
				{
					addObj.Append(del);
					addObj.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				retObj.Append(addObj);
				// addObj is reused by the next block. Without this reset, the segments already
				// written would be appended again.
				addObj = new StringBuilder();
			}
			
			if (participationForObservation != null && participationForObservation.Count() != 0)
			{
				foreach(Segments.PRT_Segment seg in participationForObservation)
				{
					addObj.Append(del);
					addObj.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				retObj.Append(addObj);
				addObj = new StringBuilder();
			}
			
			if (timingQty != null && timingQty.Count() != 0)
			{
				foreach(Structure seg in timingQty)
				{
					// No '\r' is added before a nested group here. In the groups shown in this
					// file, StructureToString itself puts '\r' before each of its segments.
					addObj.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				retObj.Append(addObj);
				addObj = new StringBuilder();
			}
			
			if (result != null && result.Count() != 0)
			{
				foreach(Structure seg in result)
				{
					addObj.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				retObj.Append(addObj);
				addObj = new StringBuilder();
			}
			
			if (clinicalTrialIdentification != null && clinicalTrialIdentification.Count() != 0)
			{
				foreach(Segments.CTI_Segment seg in clinicalTrialIdentification)
				{
					addObj.Append(del);
					addObj.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				retObj.Append(addObj);
				addObj = new StringBuilder();
			}
			
			return retObj.ToString();
		}
		
	}
	
	/// <summary>
	/// OSM_R26_SHIPMENT_PACKAGE hl7 SegPattern
	/// </summary>
	public class OSM_R26_SHIPMENT_PACKAGE_Structure : Structure
	{
		/// <summary>
		/// The PAC segment stays null when the first line is not PAC. Both arrays are set by
		/// Parser, possibly empty.
		/// </summary>
		Segments.PAC_Segment _shippingPackageSegment;
		Segments.PRT_Segment[] _participationForShippingPackage;
		OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_Structure[] _specimen;
		
		public Segments.PAC_Segment shippingPackageSegment
			{ get { return this._shippingPackageSegment; } set { this._shippingPackageSegment = value; } }
		public Segments.PRT_Segment[] participationForShippingPackage
			{ get { return this._participationForShippingPackage; } set { this._participationForShippingPackage = value; } }
		/// <summary>
		/// Holds the nested groups read by Parser; its backing field is _specimen.
		/// </summary>
		public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_Structure[] specimen111
			{ get { return this._specimen; } set { this._specimen = value; } }
		
		
		public OSM_R26_SHIPMENT_PACKAGE_Structure()
		{
		}
		
		public OSM_R26_SHIPMENT_PACKAGE_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		
		public OSM_R26_SHIPMENT_PACKAGE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}
		
		/// <summary>
		/// Reads an optional PAC, then any PRT lines. It then reads the lines accepted by
		/// OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_Structure.Contains, cut at each line for which that
		/// class's StartOfStructure is true. Lines after the last matched one are not read, and the
		/// first line must be at least three characters long.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int cur = 0;
			string curSegment = segments[cur].Substring(0, 3);
			
			List<Segments.PRT_Segment> participationForShippingPackageList = new List<Segments.PRT_Segment>();
			List<OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_Structure> specimenList = new List<OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_Structure>();
			
			if (curSegment == "PAC")
			{
				this.shippingPackageSegment = new Segments.PAC_Segment(segments[cur++], fieldSeperator, encodingChars);
				curSegment = cur < segments.Length ? segments[cur].Substring(0, 3) : "";
			}
			
			while (curSegment == "PRT")
			{
				participationForShippingPackageList.Add(new Segments.PRT_Segment(segments[cur++], fieldSeperator, encodingChars));
				curSegment = cur < segments.Length ? segments[cur].Substring(0, 3) : "";
			}
			
			
			if (OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_Structure.Contains(curSegment))
			{
				// PRT lines directly after PAC are consumed by the loop above, so this nested run
				// can only begin with a code other than PRT.
				List<string> specimenBroken = new List<string>();
				while (OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_Structure.Contains(curSegment))
				{
					// The flush happens only when a start line meets a non-empty list, the same
					// rule as in the specimen-order parser.
					if (OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_Structure.StartOfStructure(curSegment) && specimenBroken.Count > 0)
					{
						specimenList.Add(new OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_Structure(specimenBroken.ToArray(), fieldSeperator, encodingChars));
						specimenBroken = new List<string>();
					}
					specimenBroken.Add(segments[cur++]);
					if (cur < segments.Length)
					{
						curSegment = segments[cur].Substring(0, 3);
					}
					else
					{
						curSegment = "";
						break;
					}
				}
				specimenList.Add(new OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_Structure(specimenBroken.ToArray(), fieldSeperator, encodingChars));
			}
			
			this.participationForShippingPackage = participationForShippingPackageList.ToArray();
			// Set even when no nested group was found, which gives an empty array.
			this.specimen111 = specimenList.ToArray();
			
		}
		
		/// <summary>
		/// PAC and PRT belong to this level, and anything the nested class accepts belongs inside
		/// it. Because StartOfStructure accepts only PAC, each PAC begins a new package group.
		/// </summary>
		public static bool Contains(string str)
		{
			if (str == "PAC")
			{
				return true;
			}
			else if (str == "PRT")
			{
				return true;
			}
			else if (OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_Structure.Contains(str))
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		public static bool StartOfStructure(string str)
		{
			if (str == "PAC")
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		/// <summary>
		/// Writes PAC, then the PRT lines, then each nested group, matching Parser's order. A group
		/// with nothing set yields an empty string.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder retObj = new StringBuilder();
			StringBuilder addObj = new StringBuilder();
			char del = '\r';
			
			if (this.shippingPackageSegment != null)
			{
				retObj.Append(del + this.shippingPackageSegment.ToString(fieldSeperator, encodingChars));
			}
			
			if (participationForShippingPackage != null && participationForShippingPackage.Count() != 0)
			{
				foreach(Segments.PRT_Segment seg in participationForShippingPackage)
				{
					addObj.Append(del);
					addObj.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				retObj.Append(addObj);
				addObj = new StringBuilder();
			}
			
			if (specimen111 != null && specimen111.Count() != 0)
			{
				foreach(Structure seg in specimen111)
				{
					addObj.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				retObj.Append(addObj);
				addObj = new StringBuilder();
			}
			
			return retObj.ToString();
		}
		
	}
	
	/// <summary>
	/// OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_PERSON_ANIMAL_IDENTIFICATION_PATIENT_OBSERVATION hl7 SegPattern
	/// </summary>
	public class OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_PERSONANIMAL_IDENTIFICATION_PATIENT_OBSERVATION_Structure : Structure
	{
		/// <summary>
		/// The OBX stays null when the group does not open with OBX. The PRT array is non-null
		/// after Parser.
		/// </summary>
		Segments.OBX_Segment _observationResultSegmentForPatient;
		Segments.PRT_Segment[] _participationForObservation;
		
		public Segments.OBX_Segment observationResultSegmentForPatient
			{ get { return this._observationResultSegmentForPatient; } set { this._observationResultSegmentForPatient = value; } }
		public Segments.PRT_Segment[] participationForObservation
			{ get { return this._participationForObservation; } set { this._participationForObservation = value; } }
		
		
		public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_PERSONANIMAL_IDENTIFICATION_PATIENT_OBSERVATION_Structure()
		{
		}
		
		public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_PERSONANIMAL_IDENTIFICATION_PATIENT_OBSERVATION_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		
		public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_PERSONANIMAL_IDENTIFICATION_PATIENT_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}
		
		/// <summary>
		/// Reads an optional OBX followed by a run of PRT lines. The first line that is neither
		/// ends the scan, and any lines after it are ignored.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int cur = 0;
			string curSegment = segments[cur].Substring(0, 3);
			
			List<Segments.PRT_Segment> participationForObservationList = new List<Segments.PRT_Segment>();
			
			if (curSegment == "OBX")
			{
				this.observationResultSegmentForPatient = new Segments.OBX_Segment(segments[cur++], fieldSeperator, encodingChars);
				curSegment = cur < segments.Length ? segments[cur].Substring(0, 3) : "";
			}
			
			while (curSegment == "PRT")
			{
				participationForObservationList.Add(new Segments.PRT_Segment(segments[cur++], fieldSeperator, encodingChars));
				curSegment = cur < segments.Length ? segments[cur].Substring(0, 3) : "";
			}
			
			this.participationForObservation = participationForObservationList.ToArray();
			
		}
		
		/// <summary>
		/// Accepts only OBX and PRT. In a grouping loop like the ones above, the lines OBX, PRT,
		/// OBX are cut into [OBX, PRT] and [OBX], because StartOfStructure is true only for OBX.
		/// </summary>
		public static bool Contains(string str)
		{
			if (str == "OBX")
			{
				return true;
			}
			else if (str == "PRT")
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		public static bool StartOfStructure(string str)
		{
			if (str == "OBX")
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		/// <summary>
		/// Writes the OBX and then each PRT, each after '\r', mirroring Parser's order.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder retObj = new StringBuilder();
			StringBuilder addObj = new StringBuilder();
			char del = '\r';
			
			if (this.observationResultSegmentForPatient != null)
			{
				retObj.Append(del + this.observationResultSegmentForPatient.ToString(fieldSeperator, encodingChars));
			}
			
			if (participationForObservation != null && participationForObservation.Count() != 0)
			{
				foreach(Segments.PRT_Segment seg in participationForObservation)
				{
					addObj.Append(del);
					addObj.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				retObj.Append(addObj);
				addObj = new StringBuilder();
			}
			
			return retObj.ToString();
		}
		
	}
	
	/// <summary>
	/// ORU_R01_PATIENT_RESULT_PATIENT_VISIT hl7 SegPattern
	/// </summary>
	public class ORU_R01_PATIENT_RESULT_PATIENT_VISIT_Structure : Structure
	{
		/// <summary>
		/// A single segment stays null when its code is missing from the input, and the PRT array
		/// is non-null after Parser.
		/// </summary>
		Segments.PV1_Segment _patientVisit;
		Segments.PV2_Segment _patientVisitAdditionalInfo;
		Segments.PRT_Segment[] _participationForPatientVisit;
		
		public Segments.PV1_Segment patientVisit
			{ get { return this._patientVisit; } set { this._patientVisit = value; } }
		public Segments.PV2_Segment patientVisitAdditionalInfo
			{ get { return this._patientVisitAdditionalInfo; } set { this._patientVisitAdditionalInfo = value; } }
		public Segments.PRT_Segment[] participationForPatientVisit
			{ get { return this._participationForPatientVisit; } set { this._participationForPatientVisit = value; } }
		
		
		public ORU_R01_PATIENT_RESULT_PATIENT_VISIT_Structure()
		{
		}
		
		public ORU_R01_PATIENT_RESULT_PATIENT_VISIT_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		
		public ORU_R01_PATIENT_RESULT_PATIENT_VISIT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}
		
		/// <summary>
		/// Takes at most one PV1 and one PV2, in that order, then any PRT lines. A first line of
		/// PV2 is still read, since the PV1 slot is optional, but a PV1 that comes after PV2 stops
		/// the scan.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int cur = 0;
			string curSegment = segments[cur].Substring(0, 3);
			
			List<Segments.PRT_Segment> participationForPatientVisitList = new List<Segments.PRT_Segment>();
			
			if (curSegment == "PV1")
			{
				this.patientVisit = new Segments.PV1_Segment(segments[cur++], fieldSeperator, encodingChars);
				curSegment = cur < segments.Length ? segments[cur].Substring(0, 3) : "";
			}
			
			if (curSegment == "PV2")
			{
				this.patientVisitAdditionalInfo = new Segments.PV2_Segment(segments[cur++], fieldSeperator, encodingChars);
				curSegment = cur < segments.Length ? segments[cur].Substring(0, 3) : "";
			}
			
			while (curSegment == "PRT")
			{
				participationForPatientVisitList.Add(new Segments.PRT_Segment(segments[cur++], fieldSeperator, encodingChars));
				curSegment = cur < segments.Length ? segments[cur].Substring(0, 3) : "";
			}
			
			this.participationForPatientVisit = participationForPatientVisitList.ToArray();
			
		}
		
		/// <summary>
		/// Any of the three codes keeps a line inside this group; only PV1 starts a new one, as
		/// StartOfStructure below shows.
		/// </summary>
		public static bool Contains(string str)
		{
			if (str == "PV1")
			{
				return true;
			}
			else if (str == "PV2")
			{
				return true;
			}
			else if (str == "PRT")
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		public static bool StartOfStructure(string str)
		{
			if (str == "PV1")
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		/// <summary>
		/// Writes PV1, PV2 and then the PRT lines in Parser's order, each after '\r', skipping
		/// absent parts.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder retObj = new StringBuilder();
			StringBuilder addObj = new StringBuilder();
			char del = '\r';
			
			if (this.patientVisit != null)
			{
				retObj.Append(del + this.patientVisit.ToString(fieldSeperator, encodingChars));
			}
			
			if (this.patientVisitAdditionalInfo != null)
			{
				retObj.Append(del + this.patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));
			}
			
			if (participationForPatientVisit != null && participationForPatientVisit.Count() != 0)
			{
				foreach(Segments.PRT_Segment seg in participationForPatientVisit)
				{
					addObj.Append(del);
					addObj.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				retObj.Append(addObj);
				addObj = new StringBuilder();
			}
			
			return retObj.ToString();
		}
		
	}
	
	/// <summary>
	/// ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_OBSERVATION hl7 SegPattern
	/// </summary>
	public class ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_OBSERVATION_Structure : Structure
	{
		/// <summary>
		/// observationResult stays null when the group does not open with OBX. Both arrays are
		/// non-null after Parser.
		/// </summary>
		Segments.OBX_Segment _observationResult;
		Segments.PRT_Segment[] _participationForObservation;
		Segments.NTE_Segment[] _notesAndComments;
		
		public Segments.OBX_Segment observationResult
			{ get { return this._observationResult; } set { this._observationResult = value; } }
		public Segments.PRT_Segment[] participationForObservation
			{ get { return this._participationForObservation; } set { this._participationForObservation = value; } }
		public Segments.NTE_Segment[] notesAndComments
			{ get { return this._notesAndComments; } set { this._notesAndComments = value; } }
		
		
		public ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_OBSERVATION_Structure()
		{
		}
		
		public ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_OBSERVATION_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		
		public ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}
		
		/// <summary>
		/// Reads an optional OBX, then the PRT lines, then the NTE lines. The two runs are accepted
		/// only in that order, so a PRT that follows an NTE ends the scan and is not stored.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int cur = 0;
			string curSegment = segments[cur].Substring(0, 3);
			
			List<Segments.PRT_Segment> participationForObservationList = new List<Segments.PRT_Segment>();
			List<Segments.NTE_Segment> notesAndCommentsList = new List<Segments.NTE_Segment>();
			
			if (curSegment == "OBX")
			{
				this.observationResult = new Segments.OBX_Segment(segments[cur++], fieldSeperator, encodingChars);
				curSegment = cur < segments.Length ? segments[cur].Substring(0, 3) : "";
			}
			
			while (curSegment == "PRT")
			{
				participationForObservationList.Add(new Segments.PRT_Segment(segments[cur++], fieldSeperator, encodingChars));
				curSegment = cur < segments.Length ? segments[cur].Substring(0, 3) : "";
			}
			
			while (curSegment == "NTE")
			{
				notesAndCommentsList.Add(new Segments.NTE_Segment(segments[cur++], fieldSeperator, encodingChars));
				curSegment = cur < segments.Length ? segments[cur].Substring(0, 3) : "";
			}
			
			this.participationForObservation = participationForObservationList.ToArray();
			this.notesAndComments = notesAndCommentsList.ToArray();
			
		}
		
		/// <summary>
		/// Tells a caller that OBX, PRT and NTE belong here. Because StartOfStructure is true only
		/// for OBX, the run OBX, NTE, OBX, PRT, NTE would be cut into [OBX, NTE] and [OBX, PRT,
		/// NTE].
		/// </summary>
		public static bool Contains(string str)
		{
			if (str == "OBX")
			{
				return true;
			}
			else if (str == "PRT")
			{
				return true;
			}
			else if (str == "NTE")
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		public static bool StartOfStructure(string str)
		{
			if (str == "OBX")
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		/// <summary>
		/// Writes OBX, then the PRT lines, then the NTE lines, the order in which Parser reads
		/// them.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder retObj = new StringBuilder();
			StringBuilder addObj = new StringBuilder();
			char del = '\r';
			
			if (this.observationResult != null)
			{
				retObj.Append(del + this.observationResult.ToString(fieldSeperator, encodingChars));
			}
			
			if (participationForObservation != null && participationForObservation.Count() != 0)
			{
				foreach(Segments.PRT_Segment seg in participationForObservation)
				{
					addObj.Append(del);
					addObj.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				retObj.Append(addObj);
				addObj = new StringBuilder();
			}
			
			if (notesAndComments != null && notesAndComments.Count() != 0)
			{
				foreach(Segments.NTE_Segment seg in notesAndComments)
				{
					addObj.Append(del);
					addObj.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				retObj.Append(addObj);
				addObj = new StringBuilder();
			}
			
			return retObj.ToString();
		}
		
	}
	
}
#pragma warning restore 1591
