/*
 * Four HL7 message structures are modeled here as classes derived from Structure, each holding its
 * segments or nested structures as properties and converting between them and ER7 text. A
 * constructor given an array of segment strings passes it, with a field separator and encoding
 * characters, to the base StructureParser; the overridden Parser walks the array once with a
 * single index, identifies each segment by its first three characters and consumes segments only
 * in the class's fixed order. The static Contains and StartOfStructure methods report which
 * segment IDs belong to a structure and which open one, and DFT_P03_COMMON_ORDER uses its
 * children's versions to cut its input into nested groups. StructureToString writes the held parts
 * back out in the order Parser reads them, with a carriage return before each segment it appends
 * directly.
 */
using System;
using System.Linq;
using HL7.Fields; 
 namespace HL7.Structures
 { 
   /// <summary>
   /// Structure EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_INVOICE_PROCESSING
   /// </summary>
   public class EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_INVOICE_PROCESSING_Structure : Structure
   {
		/// <summary>
		/// Null until Parser finds an IPR segment at index 0 or a caller sets the property;
		/// StructureToString skips it while null.
		/// </summary>
		private HL7.Segments.IPR_Segment _invoiceprocessingresults;


		/// <summary>
		/// IPR (Invoice Processing Results) -> invoiceProcessingResults
		/// </summary>
		public HL7.Segments.IPR_Segment  invoiceProcessingResults { 
			get { return _invoiceprocessingresults; } 
			set { _invoiceprocessingresults = value; } 
		}


	 /// <summary>
	 /// Creates an unitialized EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_INVOICE_PROCESSING Structure
	 /// </summary>
      public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_INVOICE_PROCESSING_Structure(): base() 
      {
      }

	 /// <summary>
	 /// Parses an array of Strings (segments corresponding to the structure EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_INVOICE_PROCESSING using the default field (|) and  default encoding characters (^~\&amp;) 
	 /// </summary>
      public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_INVOICE_PROCESSING_Structure(String[] segments) : base() 
      {
			// The defaults are '|' as field separator and '^', '~', '\\', '&' as encoding
			// characters, in that order; the three-argument constructor takes both from the caller
			// instead.
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
      }

	 /// <summary>
	 /// Parses an array of Strings (segments corresponding to the structure EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_INVOICE_PROCESSING using the field seperator and encoding characters provided
	 /// </summary>
      public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_INVOICE_PROCESSING_Structure(String[] segments, char fieldSeperator, char[] encodingChars): base() 
      {
			StructureParser(segments, fieldSeperator, encodingChars);
      } 

     /// <summary>
     /// Only the first segment is examined: if its ID is IPR it is parsed into
     /// invoiceProcessingResults, otherwise nothing is stored, and any later segments are left
     /// unread without an error.
     /// </summary>
     protected override void Parser(String[] segments, char fieldSeperator, char[] encodingChars)
     {
        int idx = 0;
			// The ID is read before any check, so an empty array fails here with
			// IndexOutOfRangeException and a segment shorter than three characters makes Substring
			// throw ArgumentOutOfRangeException.
			String segId = segments[idx].Substring(0,3);
		if (segId == "IPR") {
			this.invoiceProcessingResults = new HL7.Segments.IPR_Segment(segments[idx++], fieldSeperator, encodingChars);
			segId = idx < segments.Length ? segments[idx].Substring(0,3) : "";
		}
     } 
		/// <summary>
		/// A case-sensitive match on the exact ID "IPR"; this is the membership test an enclosing
		/// structure can use, as DFT_P03_COMMON_ORDER does with its own children.
		/// </summary>
		public static bool Contains(String str)
		{
		   if(str=="IPR")
		   {
			return true;
		   }
		   else
		   {
			return false;
		   }
		} 
  		/// <summary>
  		/// With a single segment type, membership and the start of a repetition coincide, so this
  		/// answers the same as Contains.
  		/// </summary>
  		public static bool StartOfStructure(String str)
		{
		   if(str=="IPR")
		   {
			return true;
		   }
		   else
		   {
			return false;
		   }
		} 
      /// <summary>
      /// returns the structure as a HL7 ER7 encoded string
      /// </summary>
      protected override String StructureToString(char fieldSeperator, char[] encodingChars)
      {
		System.Text.StringBuilder _result = new System.Text.StringBuilder();
		var _mybuilder = new System.Text.StringBuilder();
		// The carriage return is written before each segment rather than after, so a non-empty
		// result begins with a carriage return and has none at the end.
		char _cr = (char)HL7Constants.ASCII_CR;
		if (invoiceProcessingResults != null) {
			_result.Append(_cr + invoiceProcessingResults.ToString(fieldSeperator, encodingChars));
		}
		// An empty string when invoiceProcessingResults is null.
		return _result.ToString(); 
		} 


  } // end of structure EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_INVOICE_PROCESSING 
  /// <summary>
   /// Structure DFT_P03_COMMON_ORDER
   /// </summary>
   public class DFT_P03_COMMON_ORDER_Structure : Structure
   {
		private HL7.Segments.ORC_Segment _commonorderacrossallft1s;
		 /// <summary>
		 /// Both arrays are null after the parameterless constructor but are always assigned by
		 /// Parser, possibly as empty arrays, so StructureToString checks for both null and empty.
		 /// </summary>
		 private DFT_P03_COMMON_ORDER_TIMING_QUANTITY_Structure[]  _timingquantity;
		/// <summary>
		/// The order group is singular: one run of consecutive order segments feeds a single
		/// DFT_P03_COMMON_ORDER_ORDER_Structure, unlike the two array fields.
		/// </summary>
		private DFT_P03_COMMON_ORDER_ORDER_Structure _order;		private DFT_P03_COMMON_ORDER_OBSERVATION_Structure[]  _observation;

		/// <summary>
		/// ORC (Common Order) -> commonOrderAcrossAllFt1s
		/// </summary>
		public HL7.Segments.ORC_Segment  commonOrderAcrossAllFt1s { 
			get { return _commonorderacrossallft1s; } 
			set { _commonorderacrossallft1s = value; } 
		} 
		/// <summary>
		///  Timing Quantity ->timingQuantity 
		/// </summary>
		public DFT_P03_COMMON_ORDER_TIMING_QUANTITY_Structure[] timingQuantity { 
			 get { return _timingquantity; } 
			set { _timingquantity = value; } 
 		} 

		/// <summary>
		/// Order-> order
		/// </summary>
		public DFT_P03_COMMON_ORDER_ORDER_Structure  order { 
			get { return _order; } 
			set { _order = value; } 
		}
		 /// <summary>
		///  Observation ->observation 
		/// </summary>
		public DFT_P03_COMMON_ORDER_OBSERVATION_Structure[] observation { 
			 get { return _observation; } 
			set { _observation = value; } 
 		} 


	 /// <summary>
	 /// Creates an unitialized DFT_P03_COMMON_ORDER Structure
	 /// </summary>
      public DFT_P03_COMMON_ORDER_Structure(): base() 
      {
      }

	 /// <summary>
	 /// Parses an array of Strings (segments corresponding to the structure DFT_P03_COMMON_ORDER using the default field (|) and  default encoding characters (^~\&amp;) 
	 /// </summary>
      public DFT_P03_COMMON_ORDER_Structure(String[] segments) : base() 
      {
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
      }

	 /// <summary>
	 /// Parses an array of Strings (segments corresponding to the structure DFT_P03_COMMON_ORDER using the field seperator and encoding characters provided
	 /// </summary>
      public DFT_P03_COMMON_ORDER_Structure(String[] segments, char fieldSeperator, char[] encodingChars): base() 
      {
			StructureParser(segments, fieldSeperator, encodingChars);
      } 

     /// <summary>
     /// Parsing runs in four stages that share idx and segId: an optional ORC, then a run of
     /// timing-quantity groups, one order group and a run of observation groups. A stage runs only
     /// if the current segId belongs to it, so an absent stage is skipped and the next stage sees
     /// the same segment. Segments out of this order are left unread; for example ORC, then a
     /// segment only the observation child accepts, then one only the timing-quantity child
     /// accepts, stores ORC and one observation group and ignores the last segment because its
     /// stage has passed.
     /// </summary>
     protected override void Parser(String[] segments, char fieldSeperator, char[] encodingChars)
     {
        int idx = 0;
			String segId = segments[idx].Substring(0,3);
			// Repetitions are gathered in lists and copied into the array properties only after
			// all stages finish.
			System.Collections.Generic.List<DFT_P03_COMMON_ORDER_TIMING_QUANTITY_Structure> DFT_P03_COMMON_ORDER_TIMING_QUANTITYTmp = new System.Collections.Generic.List<DFT_P03_COMMON_ORDER_TIMING_QUANTITY_Structure>();
			System.Collections.Generic.List<DFT_P03_COMMON_ORDER_OBSERVATION_Structure> DFT_P03_COMMON_ORDER_OBSERVATIONTmp = new System.Collections.Generic.List<DFT_P03_COMMON_ORDER_OBSERVATION_Structure>();
		if (segId == "ORC") {
			this.commonOrderAcrossAllFt1s = new HL7.Segments.ORC_Segment(segments[idx++], fieldSeperator, encodingChars);
			segId = idx < segments.Length ? segments[idx].Substring(0,3) : "";
		} 
		// The outer test matters: without it the flush after the loop would build a group from an
		// empty segment list even when no timing-quantity segment is present.
		if (DFT_P03_COMMON_ORDER_TIMING_QUANTITY_Structure.Contains(segId)) {
			System.Collections.Generic.List<string> subSegments = new System.Collections.Generic.List<string>();
			while (DFT_P03_COMMON_ORDER_TIMING_QUANTITY_Structure.Contains(segId)) {
				// A new group begins when a segment both belongs to the child and opens it while
				// the current list already holds segments. Supposing the child accepts X and Y and
				// only X opens it, X, Y, X, Y yields [X, Y] and [X, Y]; Y, X yields [Y] and [X],
				// since the leading Y has no earlier segment to flush.
				if (DFT_P03_COMMON_ORDER_TIMING_QUANTITY_Structure.StartOfStructure(segId) && subSegments.Count > 0) {
					DFT_P03_COMMON_ORDER_TIMING_QUANTITYTmp.Add(new DFT_P03_COMMON_ORDER_TIMING_QUANTITY_Structure(subSegments.ToArray(), fieldSeperator, encodingChars));
					subSegments = new System.Collections.Generic.List<string>();
				}
				// Consumes the current segment and advances idx before the next ID is read.
				subSegments.Add(segments[idx++]);
				if (idx < segments.Length) {
					segId = segments[idx].Substring(0,3);
				} else {
					// At the end of the array segId becomes "" and the loop exits at once, so the
					// group built so far is still flushed below and later stages test "" instead
					// of reading past the array.
					segId = "";
					break;
				}
			}
			// Flushes the last, still-open group, which the split inside the loop never adds.
			DFT_P03_COMMON_ORDER_TIMING_QUANTITYTmp.Add(new DFT_P03_COMMON_ORDER_TIMING_QUANTITY_Structure(subSegments.ToArray(), fieldSeperator, encodingChars));
		}
		// Unlike the timing-quantity stage there is no split on StartOfStructure: every
		// consecutive segment the order child accepts goes into one
		// DFT_P03_COMMON_ORDER_ORDER_Structure.
		if (DFT_P03_COMMON_ORDER_ORDER_Structure.Contains(segId)) {
			System.Collections.Generic.List<string> subSegments = new System.Collections.Generic.List<string>();
			while (DFT_P03_COMMON_ORDER_ORDER_Structure.Contains(segId)) {
				subSegments.Add(segments[idx++]);
				if (idx < segments.Length) {
					segId = segments[idx].Substring(0,3);
				} else {
					segId = "";
					break;
				}
			}
			// Built once from the whole collected run; if the array ended inside the run, the
			// break above still leaves subSegments holding every segment read.
			this.order = new DFT_P03_COMMON_ORDER_ORDER_Structure(subSegments.ToArray(), fieldSeperator, encodingChars);
		}
		// Same split-and-flush pattern as the timing-quantity stage, producing the observation
		// groups.
		if (DFT_P03_COMMON_ORDER_OBSERVATION_Structure.Contains(segId)) {
			System.Collections.Generic.List<string> subSegments = new System.Collections.Generic.List<string>();
			while (DFT_P03_COMMON_ORDER_OBSERVATION_Structure.Contains(segId)) {
				if (DFT_P03_COMMON_ORDER_OBSERVATION_Structure.StartOfStructure(segId) && subSegments.Count > 0) {
					DFT_P03_COMMON_ORDER_OBSERVATIONTmp.Add(new DFT_P03_COMMON_ORDER_OBSERVATION_Structure(subSegments.ToArray(), fieldSeperator, encodingChars));
					subSegments = new System.Collections.Generic.List<string>();
				}
				subSegments.Add(segments[idx++]);
				if (idx < segments.Length) {
					segId = segments[idx].Substring(0,3);
				} else {
					segId = "";
					break;
				}
			}
			DFT_P03_COMMON_ORDER_OBSERVATIONTmp.Add(new DFT_P03_COMMON_ORDER_OBSERVATION_Structure(subSegments.ToArray(), fieldSeperator, encodingChars));
		}
		// Assigned after all stages, so after parsing both arrays are non-null and are empty when
		// no group was found.
		this.timingQuantity = DFT_P03_COMMON_ORDER_TIMING_QUANTITYTmp.ToArray();
		this.observation = DFT_P03_COMMON_ORDER_OBSERVATIONTmp.ToArray();
     } 
		/// <summary>
		/// True for ORC or for any ID one of the three children accepts, so the membership test
		/// covers the nested groups' segments as well as ORC.
		/// </summary>
		public static bool Contains(String str)
		{
		   if(str=="ORC")
		   {
			return true;
		   }
		   else if(DFT_P03_COMMON_ORDER_TIMING_QUANTITY_Structure.Contains(str))
		   {
			return true;
		   }
		   else if(DFT_P03_COMMON_ORDER_ORDER_Structure.Contains(str))
		   {
			return true;
		   }
		   else if(DFT_P03_COMMON_ORDER_OBSERVATION_Structure.Contains(str))
		   {
			return true;
		   }
		   else
		   {
			return false;
		   }
		} 
  		/// <summary>
  		/// Also true for any ID that opens one of the children, not only ORC, so under this test a
  		/// timing-quantity, order or observation start also counts as the start of a
  		/// DFT_P03_COMMON_ORDER.
  		/// </summary>
  		public static bool StartOfStructure(String str)
		{
		   if(str=="ORC")
		   {
			return true;
		   }
		   else if(DFT_P03_COMMON_ORDER_TIMING_QUANTITY_Structure.StartOfStructure(str))
		   {
			return true;
		   }
		   else if(DFT_P03_COMMON_ORDER_ORDER_Structure.StartOfStructure(str))
		   {
			return true;
		   }
		   else if(DFT_P03_COMMON_ORDER_OBSERVATION_Structure.StartOfStructure(str))
		   {
			return true;
		   }
		   else
		   {
			return false;
		   }
		} 
      /// <summary>
      /// returns the structure as a HL7 ER7 encoded string
      /// </summary>
      protected override String StructureToString(char fieldSeperator, char[] encodingChars)
      {
		System.Text.StringBuilder _result = new System.Text.StringBuilder();
		var _mybuilder = new System.Text.StringBuilder();
		char _cr = (char)HL7Constants.ASCII_CR;
		if (commonOrderAcrossAllFt1s != null) {
			// Only the ORC segment gets a carriage return from this method; nested structures'
			// ToString output is appended as returned, with no separator added here.
			_result.Append(_cr + commonOrderAcrossAllFt1s.ToString(fieldSeperator, encodingChars));
		}
		// A null array comes from the parameterless constructor and an empty one from a parse that
		// found no group; either way nothing is written.
		if (timingQuantity != null && timingQuantity.Count() != 0) {
			foreach(var _thisStructure in timingQuantity)
			{
				_mybuilder.Append(_thisStructure.ToString(fieldSeperator, encodingChars));
			}
			_result.Append(_mybuilder);
			// _mybuilder is replaced after each run so the observation run, appended through the
			// same builder, does not repeat the timing-quantity text.
			_mybuilder = new System.Text.StringBuilder();
		}
		if (order != null) {
			_result.Append(order.ToString(fieldSeperator, encodingChars));
		}
		if (observation != null && observation.Count() != 0) {
			foreach(var _thisStructure in observation)
			{
				_mybuilder.Append(_thisStructure.ToString(fieldSeperator, encodingChars));
			}
			_result.Append(_mybuilder);
			_mybuilder = new System.Text.StringBuilder();
		}
		// The output order matches the parse order: ORC, timing-quantity groups, order,
		// observation groups, which lets the text parse back into the same shape.
		return _result.ToString(); 
		} 


  } // end of structure DFT_P03_COMMON_ORDER 
  /// <summary>
   /// Structure CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT
   /// </summary>
   public class CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure : Structure
   {
		/// <summary>
		/// Twelve optional single segments, each null unless Parser finds it in its place in the
		/// fixed order OBR, ODS, PR1, RF1, AL1, IAM, ACC, RMI, DB1, DG1, DRG, PDA.
		/// </summary>
		private HL7.Segments.OBR_Segment _observation;
		private HL7.Segments.ODS_Segment _dietaryordersupplprefer;
		private HL7.Segments.PR1_Segment _procedure;
		private HL7.Segments.RF1_Segment _referralinformation;
		private HL7.Segments.AL1_Segment _allergyinformation;
		private HL7.Segments.IAM_Segment _patientadversereactioninformation;
		private HL7.Segments.ACC_Segment _accidentinformation;
		private HL7.Segments.RMI_Segment _riskmanagementincident;
		private HL7.Segments.DB1_Segment _disabilityinformation;
		private HL7.Segments.DG1_Segment _diagnosis;
		private HL7.Segments.DRG_Segment _diagnosisrelatedgroup;
		private HL7.Segments.PDA_Segment _patientdeathandautopsy;


		/// <summary>
		/// OBR (Observation Request) -> observation
		/// </summary>
		public HL7.Segments.OBR_Segment  observation { 
			get { return _observation; } 
			set { _observation = value; } 
		}

		/// <summary>
		/// ODS (Dietary Order\, Supplement\, Preference) -> dietaryOrderSupplPrefer
		/// </summary>
		public HL7.Segments.ODS_Segment  dietaryOrderSupplPrefer { 
			get { return _dietaryordersupplprefer; } 
			set { _dietaryordersupplprefer = value; } 
		}

		/// <summary>
		/// PR1 (Procedures) -> procedure
		/// </summary>
		public HL7.Segments.PR1_Segment  procedure { 
			get { return _procedure; } 
			set { _procedure = value; } 
		}

		/// <summary>
		/// RF1 (Referral Information) -> referralInformation
		/// </summary>
		public HL7.Segments.RF1_Segment  referralInformation { 
			get { return _referralinformation; } 
			set { _referralinformation = value; } 
		}

		/// <summary>
		/// AL1 (Patient Allergy Information) -> allergyInformation
		/// </summary>
		public HL7.Segments.AL1_Segment  allergyInformation { 
			get { return _allergyinformation; } 
			set { _allergyinformation = value; } 
		}

		/// <summary>
		/// IAM (Patient Adverse Reaction Information) -> patientAdverseReactionInformation
		/// </summary>
		public HL7.Segments.IAM_Segment  patientAdverseReactionInformation { 
			get { return _patientadversereactioninformation; } 
			set { _patientadversereactioninformation = value; } 
		}

		/// <summary>
		/// ACC (Accident) -> accidentInformation
		/// </summary>
		public HL7.Segments.ACC_Segment  accidentInformation { 
			get { return _accidentinformation; } 
			set { _accidentinformation = value; } 
		}

		/// <summary>
		/// RMI (Risk Management Incident)  -> riskManagementIncident
		/// </summary>
		public HL7.Segments.RMI_Segment  riskManagementIncident { 
			get { return _riskmanagementincident; } 
			set { _riskmanagementincident = value; } 
		}

		/// <summary>
		/// DB1 (Disability Information) -> disabilityInformation
		/// </summary>
		public HL7.Segments.DB1_Segment  disabilityInformation { 
			get { return _disabilityinformation; } 
			set { _disabilityinformation = value; } 
		}

		/// <summary>
		/// DG1 (Diagnosis) -> diagnosis
		/// </summary>
		public HL7.Segments.DG1_Segment  diagnosis { 
			get { return _diagnosis; } 
			set { _diagnosis = value; } 
		}

		/// <summary>
		/// DRG (Diagnosis-Related Group) -> diagnosisRelatedGroup
		/// </summary>
		public HL7.Segments.DRG_Segment  diagnosisRelatedGroup { 
			get { return _diagnosisrelatedgroup; } 
			set { _diagnosisrelatedgroup = value; } 
		}

		/// <summary>
		/// PDA (Patient Death and Autopsy) -> patientDeathAndAutopsy
		/// </summary>
		public HL7.Segments.PDA_Segment  patientDeathAndAutopsy { 
			get { return _patientdeathandautopsy; } 
			set { _patientdeathandautopsy = value; } 
		}


	 /// <summary>
	 /// Creates an unitialized CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT Structure
	 /// </summary>
      public CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure(): base() 
      {
      }

	 /// <summary>
	 /// Parses an array of Strings (segments corresponding to the structure CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT using the default field (|) and  default encoding characters (^~\&amp;) 
	 /// </summary>
      public CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure(String[] segments) : base() 
      {
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
      }

	 /// <summary>
	 /// Parses an array of Strings (segments corresponding to the structure CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT using the field seperator and encoding characters provided
	 /// </summary>
      public CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure(String[] segments, char fieldSeperator, char[] encodingChars): base() 
      {
			StructureParser(segments, fieldSeperator, encodingChars);
      } 

     /// <summary>
     /// A single forward pass: each test consumes at most one segment and only when it has the
     /// expected ID at that point, so segments must come in the listed order and none repeats.
     /// Example: OBR, DG1, PR1 stores OBR, passes the ODS through DB1 tests because segId is DG1,
     /// stores DG1, and then the PR1 segment meets only the DRG and PDA tests and stays unread,
     /// leaving procedure null.
     /// </summary>
     protected override void Parser(String[] segments, char fieldSeperator, char[] encodingChars)
     {
        int idx = 0;
			String segId = segments[idx].Substring(0,3);
		// A missing OBR is allowed; parsing continues with the same segId at the ODS test.
		if (segId == "OBR") {
			this.observation = new HL7.Segments.OBR_Segment(segments[idx++], fieldSeperator, encodingChars);
			segId = idx < segments.Length ? segments[idx].Substring(0,3) : "";
		}
		if (segId == "ODS") {
			this.dietaryOrderSupplPrefer = new HL7.Segments.ODS_Segment(segments[idx++], fieldSeperator, encodingChars);
			segId = idx < segments.Length ? segments[idx].Substring(0,3) : "";
		}
		if (segId == "PR1") {
			this.procedure = new HL7.Segments.PR1_Segment(segments[idx++], fieldSeperator, encodingChars);
			segId = idx < segments.Length ? segments[idx].Substring(0,3) : "";
		}
		if (segId == "RF1") {
			this.referralInformation = new HL7.Segments.RF1_Segment(segments[idx++], fieldSeperator, encodingChars);
			segId = idx < segments.Length ? segments[idx].Substring(0,3) : "";
		}
		if (segId == "AL1") {
			this.allergyInformation = new HL7.Segments.AL1_Segment(segments[idx++], fieldSeperator, encodingChars);
			segId = idx < segments.Length ? segments[idx].Substring(0,3) : "";
		}
		if (segId == "IAM") {
			this.patientAdverseReactionInformation = new HL7.Segments.IAM_Segment(segments[idx++], fieldSeperator, encodingChars);
			segId = idx < segments.Length ? segments[idx].Substring(0,3) : "";
		}
		if (segId == "ACC") {
			this.accidentInformation = new HL7.Segments.ACC_Segment(segments[idx++], fieldSeperator, encodingChars);
			segId = idx < segments.Length ? segments[idx].Substring(0,3) : "";
		}
		if (segId == "RMI") {
			this.riskManagementIncident = new HL7.Segments.RMI_Segment(segments[idx++], fieldSeperator, encodingChars);
			segId = idx < segments.Length ? segments[idx].Substring(0,3) : "";
		}
		if (segId == "DB1") {
			this.disabilityInformation = new HL7.Segments.DB1_Segment(segments[idx++], fieldSeperator, encodingChars);
			segId = idx < segments.Length ? segments[idx].Substring(0,3) : "";
		}
		if (segId == "DG1") {
			this.diagnosis = new HL7.Segments.DG1_Segment(segments[idx++], fieldSeperator, encodingChars);
			segId = idx < segments.Length ? segments[idx].Substring(0,3) : "";
		}
		if (segId == "DRG") {
			this.diagnosisRelatedGroup = new HL7.Segments.DRG_Segment(segments[idx++], fieldSeperator, encodingChars);
			segId = idx < segments.Length ? segments[idx].Substring(0,3) : "";
		}
		// Anything after PDA, or a second copy of an earlier ID, is ignored without an error.
		if (segId == "PDA") {
			this.patientDeathAndAutopsy = new HL7.Segments.PDA_Segment(segments[idx++], fieldSeperator, encodingChars);
			segId = idx < segments.Length ? segments[idx].Substring(0,3) : "";
		}
     } 
		/// <summary>
		/// All twelve IDs count as members while StartOfStructure accepts only OBR; with the
		/// split-and-flush pattern of DFT_P03_COMMON_ORDER's Parser, the run OBR, DG1, OBR, AL1
		/// would be cut into [OBR, DG1] and [OBR, AL1].
		/// </summary>
		public static bool Contains(String str)
		{
		   if(str=="OBR")
		   {
			return true;
		   }
		   else if(str=="ODS")
		   {
			return true;
		   }
		   else if(str=="PR1")
		   {
			return true;
		   }
		   else if(str=="RF1")
		   {
			return true;
		   }
		   else if(str=="AL1")
		   {
			return true;
		   }
		   else if(str=="IAM")
		   {
			return true;
		   }
		   else if(str=="ACC")
		   {
			return true;
		   }
		   else if(str=="RMI")
		   {
			return true;
		   }
		   else if(str=="DB1")
		   {
			return true;
		   }
		   else if(str=="DG1")
		   {
			return true;
		   }
		   else if(str=="DRG")
		   {
			return true;
		   }
		   else if(str=="PDA")
		   {
			return true;
		   }
		   else
		   {
			return false;
		   }
		} 
  		/// <summary>
  		/// Only OBR opens this structure; a run that begins with any other member ID has no start
  		/// marker before it.
  		/// </summary>
  		public static bool StartOfStructure(String str)
		{
		   if(str=="OBR")
		   {
			return true;
		   }
		   else
		   {
			return false;
		   }
		} 
      /// <summary>
      /// returns the structure as a HL7 ER7 encoded string
      /// </summary>
      protected override String StructureToString(char fieldSeperator, char[] encodingChars)
      {
		System.Text.StringBuilder _result = new System.Text.StringBuilder();
		var _mybuilder = new System.Text.StringBuilder();
		char _cr = (char)HL7Constants.ASCII_CR;
		// Segments are written in the same fixed order Parser reads them, each only when non-null
		// and each preceded by a carriage return.
		if (observation != null) {
			_result.Append(_cr + observation.ToString(fieldSeperator, encodingChars));
		}
		if (dietaryOrderSupplPrefer != null) {
			_result.Append(_cr + dietaryOrderSupplPrefer.ToString(fieldSeperator, encodingChars));
		}
		if (procedure != null) {
			_result.Append(_cr + procedure.ToString(fieldSeperator, encodingChars));
		}
		if (referralInformation != null) {
			_result.Append(_cr + referralInformation.ToString(fieldSeperator, encodingChars));
		}
		if (allergyInformation != null) {
			_result.Append(_cr + allergyInformation.ToString(fieldSeperator, encodingChars));
		}
		if (patientAdverseReactionInformation != null) {
			_result.Append(_cr + patientAdverseReactionInformation.ToString(fieldSeperator, encodingChars));
		}
		if (accidentInformation != null) {
			_result.Append(_cr + accidentInformation.ToString(fieldSeperator, encodingChars));
		}
		if (riskManagementIncident != null) {
			_result.Append(_cr + riskManagementIncident.ToString(fieldSeperator, encodingChars));
		}
		if (disabilityInformation != null) {
			_result.Append(_cr + disabilityInformation.ToString(fieldSeperator, encodingChars));
		}
		if (diagnosis != null) {
			_result.Append(_cr + diagnosis.ToString(fieldSeperator, encodingChars));
		}
		if (diagnosisRelatedGroup != null) {
			_result.Append(_cr + diagnosisRelatedGroup.ToString(fieldSeperator, encodingChars));
		}
		if (patientDeathAndAutopsy != null) {
			_result.Append(_cr + patientDeathAndAutopsy.ToString(fieldSeperator, encodingChars));
		}
		// An empty string when no segment is set.
		return _result.ToString(); 
		} 


  } // end of structure CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT 
  /// <summary>
   /// Structure CCU_I20_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL
   /// </summary>
   public class CCU_I20_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure : Structure
   {
		private HL7.Segments.RXE_Segment _pharmacytreatmentencodedorder;
		 /// <summary>
		 /// The route, component and observation arrays hold segments directly rather than nested
		 /// structures, so Parser fills them without sub-grouping and StructureToString puts a
		 /// carriage return before each element.
		 /// </summary>
		 private HL7.Segments.RXR_Segment[]  _pharmacytreatmentroute;
		 private HL7.Segments.RXC_Segment[]  _pharmacytreatmentcomponentforrxe;
		 private HL7.Segments.OBX_Segment[] _observationresult;
		/// <summary>
		/// RXE (Pharmacy/Treatment Encoded Order) -> pharmacyTreatmentEncodedOrder
		/// </summary>
		public HL7.Segments.RXE_Segment  pharmacyTreatmentEncodedOrder { 
			get { return _pharmacytreatmentencodedorder; } 
			set { _pharmacytreatmentencodedorder = value; } 
		}
		 /// <summary>
		///  RXR (Pharmacy/Treatment Route) ->pharmacyTreatmentRoute 
		/// </summary>
		public HL7.Segments.RXR_Segment[] pharmacyTreatmentRoute { 
			 get { return _pharmacytreatmentroute; } 
			set { _pharmacytreatmentroute = value; } 
 		} 
		 /// <summary>
		///  RXC (Pharmacy/Treatment Component(RXE field 3)) ->pharmacyTreatmentComponentForRxe 
		/// </summary>
		public HL7.Segments.RXC_Segment[] pharmacyTreatmentComponentForRxe { 
			 get { return _pharmacytreatmentcomponentforrxe; } 
			set { _pharmacytreatmentcomponentforrxe = value; } 
 		} 

		 /// <summary>
		///  OBX (Observation/Result) ->observationResult 
		/// </summary>
		public HL7.Segments.OBX_Segment[] observationResult { 
			 get { return _observationresult; } 
			set { _observationresult = value; } 
 		} 


	 /// <summary>
	 /// Creates an unitialized CCU_I20_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL Structure
	 /// </summary>
      public CCU_I20_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure(): base() 
      {
      }

	 /// <summary>
	 /// Parses an array of Strings (segments corresponding to the structure CCU_I20_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL using the default field (|) and  default encoding characters (^~\&amp;) 
	 /// </summary>
      public CCU_I20_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure(String[] segments) : base() 
      {
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
      }

	 /// <summary>
	 /// Parses an array of Strings (segments corresponding to the structure CCU_I20_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL using the field seperator and encoding characters provided
	 /// </summary>
      public CCU_I20_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure(String[] segments, char fieldSeperator, char[] encodingChars): base() 
      {
			StructureParser(segments, fieldSeperator, encodingChars);
      } 

     /// <summary>
     /// The order is one optional RXE, then runs of RXR, RXC and OBX, each consumed by a loop that
     /// stops at the first different ID. Example: RXE, RXR, RXR, OBX gives one RXE, two routes, an
     /// empty component array and one observation; RXE, RXC, RXR stops after the RXC, leaving the
     /// RXR unread and the route array empty.
     /// </summary>
     protected override void Parser(String[] segments, char fieldSeperator, char[] encodingChars)
     {
        int idx = 0;
			String segId = segments[idx].Substring(0,3);
			System.Collections.Generic.List<global::HL7.Segments.RXR_Segment> RXR_SegmentTmp = new System.Collections.Generic.List<HL7.Segments.RXR_Segment>();
			System.Collections.Generic.List<global::HL7.Segments.RXC_Segment> RXC_SegmentTmp = new System.Collections.Generic.List<HL7.Segments.RXC_Segment>();
			System.Collections.Generic.List<global::HL7.Segments.OBX_Segment> OBX_SegmentTmp = new System.Collections.Generic.List<HL7.Segments.OBX_Segment>();
		if (segId == "RXE") {
			this.pharmacyTreatmentEncodedOrder = new HL7.Segments.RXE_Segment(segments[idx++], fieldSeperator, encodingChars);
			segId = idx < segments.Length ? segments[idx].Substring(0,3) : "";
		}
		// A run may be empty: if the loop never enters, its list stays empty and the next loop
		// sees the same segId.
		while (segId == "RXR") {
			RXR_SegmentTmp.Add(new HL7.Segments.RXR_Segment(segments[idx++], fieldSeperator, encodingChars));
			segId = idx < segments.Length ? segments[idx].Substring(0,3) : "";
		}
		while (segId == "RXC") {
			RXC_SegmentTmp.Add(new HL7.Segments.RXC_Segment(segments[idx++], fieldSeperator, encodingChars));
			segId = idx < segments.Length ? segments[idx].Substring(0,3) : "";
		}
		while (segId == "OBX") {
			OBX_SegmentTmp.Add(new HL7.Segments.OBX_Segment(segments[idx++], fieldSeperator, encodingChars));
			segId = idx < segments.Length ? segments[idx].Substring(0,3) : "";
		}
		// Assigned even when empty, so after parsing none of the three arrays is null.
		this.pharmacyTreatmentRoute = RXR_SegmentTmp.ToArray();
		this.pharmacyTreatmentComponentForRxe = RXC_SegmentTmp.ToArray();
		this.observationResult = OBX_SegmentTmp.ToArray();
     } 
		/// <summary>
		/// RXE alone opens the structure, but RXR, RXC and OBX are members too, so a run that
		/// begins with RXR belongs here without starting a new instance.
		/// </summary>
		public static bool Contains(String str)
		{
		   if(str=="RXE")
		   {
			return true;
		   }
		   else if(str=="RXR")
		   {
			return true;
		   }
		   else if(str=="RXC")
		   {
			return true;
		   }
		   else if(str=="OBX")
		   {
			return true;
		   }
		   else
		   {
			return false;
		   }
		} 
  		/// <summary>
  		/// Matches Contains only for RXE, the segment Parser reads first.
  		/// </summary>
  		public static bool StartOfStructure(String str)
		{
		   if(str=="RXE")
		   {
			return true;
		   }
		   else
		   {
			return false;
		   }
		} 
      /// <summary>
      /// returns the structure as a HL7 ER7 encoded string
      /// </summary>
      protected override String StructureToString(char fieldSeperator, char[] encodingChars)
      {
		System.Text.StringBuilder _result = new System.Text.StringBuilder();
		var _mybuilder = new System.Text.StringBuilder();
		char _cr = (char)HL7Constants.ASCII_CR;
		if (pharmacyTreatmentEncodedOrder != null) {
			_result.Append(_cr + pharmacyTreatmentEncodedOrder.ToString(fieldSeperator, encodingChars));
		}
		// Count() is the System.Linq extension on the array; the null check comes first because
		// the parameterless constructor leaves the array null.
		if (pharmacyTreatmentRoute != null && pharmacyTreatmentRoute.Count() != 0) {
			foreach(var _thisStructure in pharmacyTreatmentRoute)
			{
				// Unlike the nested structures of DFT_P03_COMMON_ORDER, each repeated segment gets
				// its own leading carriage return here, so two routes add a carriage return, the
				// first route, a carriage return and the second route.
				_mybuilder.Append(_cr);
				_mybuilder.Append(_thisStructure.ToString(fieldSeperator, encodingChars));
			}
			_result.Append(_mybuilder);
			_mybuilder = new System.Text.StringBuilder();
		}
		if (pharmacyTreatmentComponentForRxe != null && pharmacyTreatmentComponentForRxe.Count() != 0) {
			foreach(var _thisStructure in pharmacyTreatmentComponentForRxe)
			{
				_mybuilder.Append(_cr);
				_mybuilder.Append(_thisStructure.ToString(fieldSeperator, encodingChars));
			}
			_result.Append(_mybuilder);
			_mybuilder = new System.Text.StringBuilder();
		}
		if (observationResult != null && observationResult.Count() != 0) {
			foreach(var _thisStructure in observationResult)
			{
				_mybuilder.Append(_cr);
				_mybuilder.Append(_thisStructure.ToString(fieldSeperator, encodingChars));
			}
			_result.Append(_mybuilder);
			_mybuilder = new System.Text.StringBuilder();
		}
		// For RXE with two RXR and one OBX the result is carriage return, RXE text, then carriage
		// return before each of RXR, RXR and OBX, with no trailing carriage return.
		return _result.ToString(); 
		} 


  } // end of structure CCU_I20_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL 
 } // end of namespace HL7.Structures 
