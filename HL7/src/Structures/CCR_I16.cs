/*
 * Models three parts of a CCR_I16 message. The first is a patient group of optional PID and PD1
 * segments. The other two are medication-detail groups, each opened by a single order segment (RXO
 * or RXE) and followed by runs of RXR, RXC and OBX segments. In every class the constructors hand
 * the segment strings and delimiters to the inherited StructureParser, Parser consumes segments
 * front to back by their three-character ID, and StructureToString rebuilds them in the same
 * order. The static Contains and StartOfStructure report which IDs a group accepts and which ID
 * opens it, for use by an enclosing parser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

	/// <summary>
	/// Represents the HL7 structure CCR_I16_PATIENT.  
	/// 
	/// </summary>
	namespace HL7.Structures
	{
	/// <summary>
	/// Patient group: PID is expected first and PD1 may follow; either may be absent and is then
	/// left null.
	/// </summary>
	public class CCR_I16_PATIENT_Structure : Structure {
	    /// <summary>
	    /// Repeating structure members
	    /// </summary>
	    private PID_Segment patientIdentificationField;
	    private PD1_Segment additionalDemographicsField;
	    
	     /* ************* Definition ************* */
	    
	    public PID_Segment patientIdentification{
	        get {
	            return this.patientIdentificationField;
	        }
	        set {
	            this.patientIdentificationField = value;
	        }
	    }
	    public PD1_Segment additionalDemographics{
	        get {
	            return this.additionalDemographicsField;
	        }
	        set {
	            this.additionalDemographicsField = value;
	        }
	    }
	    
	    public CCR_I16_PATIENT_Structure() : base() {
	    }
	    
	    public CCR_I16_PATIENT_Structure(string[] segments) : base() {
	
	        this.StructureParser(segments, '|', new char[]{'^','~','\\','&'});
	    }
	    
	    public CCR_I16_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base(){
	
	        this.StructureParser(segments, fieldSeperator, encodingChars);
	    }
	    
		
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
			int offset = 0;
		    // Requires a non-empty array and segments of at least three characters, since index 0
		    // and Substring(0, 3) are read without checks.
		    string segId = segments[offset].Substring(0, 3);
		    if(segId == "PID") {
		        this.patientIdentification = new PID_Segment(segments[offset++], fieldSeperator, encodingChars);
		        // The empty string marks the end of the array, so the PD1 check below simply fails
		        // rather than indexing past it.
		        segId = offset < segments.Length ? segments[offset].Substring(0, 3) : "";
		    }
		    // For PID, PD1 both slots fill. For PD1, PID only PD1 is taken, and the PID is left
		    // unread, because each slot is checked once and in this order.
		    if(segId == "PD1") {
		        this.additionalDemographics = new PD1_Segment(segments[offset++], fieldSeperator, encodingChars);
		        segId = offset < segments.Length ? segments[offset].Substring(0, 3) : "";
		    }
		}
		
	     /// <summary>
	     /// Only PID and PD1 count as members; a caller can stop feeding segments to this group at
	     /// the first other ID.
	     /// </summary>
	     public static bool Contains(string str) {
	         if(str == "PID") {
	             return true;
	         }
	         else if(str == "PD1") {
	             return true;
	         } else {
	             return false;
	         }
	     }
	    
	     /// <summary>
	     /// Only PID opens the group, so an enclosing parser can begin a new patient group at each
	     /// PID.
	     /// </summary>
	     public static bool StartOfStructure(string str) {
	         if(str == "PID") {
	             return true;
	         } else {
	             return false;
	         }
	     }
		
		protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
			StringBuilder retVal = new StringBuilder();
			StringBuilder subRetVal = new StringBuilder();
		    char segDelim = (char)HL7Constants.ASCII_CR;
		
		    if(this.patientIdentification != null) {
		        // A carriage return goes before every segment, giving output that begins with one
		        // and has none at the end; absent fields add nothing.
		        retVal.Append(segDelim + this.patientIdentification.ToString(fieldSeperator, encodingChars));
		    }
		    if(this.additionalDemographics != null) {
		        retVal.Append(segDelim + this.additionalDemographics.ToString(fieldSeperator, encodingChars));
		    }
		        return retVal.ToString();
		}
	}
	/// <summary>
	/// Order-detail group: one optional RXO, then any number of RXR, then RXC, then OBX segments.
	/// Each repeating run is kept as an array.
	/// </summary>
	public class CCR_I16_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure : Structure {
	    /// <summary>
	    /// Repeating structure members
	    /// </summary>
	    private RXO_Segment pharmacyTreatmentOrderField;
	    /// <summary>
	    /// Repeating slots; after Parser runs they hold arrays that are empty, not null, when no
	    /// matching segment was seen.
	    /// </summary>
	    private RXR_Segment[] pharmacyTreatmentRouteField;
	    private RXC_Segment[] pharmacyTreatmentComponentForRxoField;
	    private OBX_Segment[] observationResultField;
	    
	     /* ************* Definition ************* */
	    
	    public RXO_Segment pharmacyTreatmentOrder{
	        get {
	            return this.pharmacyTreatmentOrderField;
	        }
	        set {
	            this.pharmacyTreatmentOrderField = value;
	        }
	    }
	    public RXR_Segment[] pharmacyTreatmentRoute{
	        get {
	            return this.pharmacyTreatmentRouteField;
	        }
	        set {
	            this.pharmacyTreatmentRouteField = value;
	        }
	    }
	    public RXC_Segment[] pharmacyTreatmentComponentForRxo{
	        get {
	            return this.pharmacyTreatmentComponentForRxoField;
	        }
	        set {
	            this.pharmacyTreatmentComponentForRxoField = value;
	        }
	    }
	    public OBX_Segment[] observationResult{
	        get {
	            return this.observationResultField;
	        }
	        set {
	            this.observationResultField = value;
	        }
	    }
	    
	    public CCR_I16_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure() : base() {
	    }
	    
	    public CCR_I16_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure(string[] segments) : base() {
	
	        this.StructureParser(segments, '|', new char[]{'^','~','\\','&'});
	    }
	    
	    public CCR_I16_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base(){
	
	        this.StructureParser(segments, fieldSeperator, encodingChars);
	    }
	    
		
		/// <summary>
		/// Runs are read greedily and in the fixed order RXR, RXC, OBX, and the parser never
		/// returns to an earlier slot. Example: RXO, RXR, RXR, OBX gives two routes, no components
		/// and one observation. RXO, RXC, RXR stops after the RXC and leaves the RXR unread.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
			int offset = 0;
		    string segId = segments[offset].Substring(0, 3);
		    // Repeats are gathered in lists and converted to arrays at the end, once each run's
		    // length is known.
		    List<RXR_Segment> vector_pharmacyTreatmentRoute = new List<RXR_Segment>();
		    List<RXC_Segment> vector_pharmacyTreatmentComponentForRxo = new List<RXC_Segment>();
		    List<OBX_Segment> vector_observationResult = new List<OBX_Segment>();
		    // A group that does not begin with RXO leaves the order slot null and goes straight on
		    // to the runs.
		    if(segId == "RXO") {
		        this.pharmacyTreatmentOrder = new RXO_Segment(segments[offset++], fieldSeperator, encodingChars);
		        segId = offset < segments.Length ? segments[offset].Substring(0, 3) : "";
		    }
		    // Each loop stops at the first segment with another ID, or at the end of the array,
		    // where segId is the empty string.
		    while(segId == "RXR") {
		        vector_pharmacyTreatmentRoute.Add(new RXR_Segment(segments[offset++], fieldSeperator, encodingChars));
		        segId = offset < segments.Length ? segments[offset].Substring(0, 3) : "";
		    }
		    while(segId == "RXC") {
		        vector_pharmacyTreatmentComponentForRxo.Add(new RXC_Segment(segments[offset++], fieldSeperator, encodingChars));
		        segId = offset < segments.Length ? segments[offset].Substring(0, 3) : "";
		    }
		    while(segId == "OBX") {
		        vector_observationResult.Add(new OBX_Segment(segments[offset++], fieldSeperator, encodingChars));
		        segId = offset < segments.Length ? segments[offset].Substring(0, 3) : "";
		    }
		        // The arrays are assigned unconditionally, so any earlier value of these
		        // properties is replaced, even by an empty array.
		        this.pharmacyTreatmentRoute = vector_pharmacyTreatmentRoute.ToArray();
		        this.pharmacyTreatmentComponentForRxo = vector_pharmacyTreatmentComponentForRxo.ToArray();
		        this.observationResult = vector_observationResult.ToArray();
		}
		
	     /// <summary>
	     /// Every ID this group can hold; an enclosing parser can treat any other ID as the end of
	     /// the group.
	     /// </summary>
	     public static bool Contains(string str) {
	         if(str == "RXO") {
	             return true;
	         }
	         else if(str == "RXR") {
	             return true;
	         }
	         else if(str == "RXC") {
	             return true;
	         }
	         else if(str == "OBX") {
	             return true;
	         } else {
	             return false;
	         }
	     }
	    
	     /// <summary>
	     /// RXO alone opens the group, letting a caller split consecutive order-detail groups at
	     /// each RXO.
	     /// </summary>
	     public static bool StartOfStructure(string str) {
	         if(str == "RXO") {
	             return true;
	         } else {
	             return false;
	         }
	     }
		
		protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
			StringBuilder retVal = new StringBuilder();
			StringBuilder subRetVal = new StringBuilder();
		    char segDelim = (char)HL7Constants.ASCII_CR;
		
		    if(this.pharmacyTreatmentOrder != null) {
		        retVal.Append(segDelim + this.pharmacyTreatmentOrder.ToString(fieldSeperator, encodingChars));
		    }
		    // Null and empty arrays are both skipped, so a property set to null by hand serializes
		    // the same as an empty one.
		    if(this.pharmacyTreatmentRoute!=null && this.pharmacyTreatmentRoute.Count() != 0) {
		        foreach(RXR_Segment item in this.pharmacyTreatmentRoute) {
		            // Each repeat gets its own leading carriage return; two routes produce CR, RXR
		            // text, CR, RXR text.
		            subRetVal.Append(segDelim);
		            subRetVal.Append(item.ToString(fieldSeperator, encodingChars));
		        }
		        retVal.Append(subRetVal);
		        // The buffer is renewed after each run; reusing it would append the already copied
		        // route text again along with the next run.
		        subRetVal = new StringBuilder();
		    }
		    if(this.pharmacyTreatmentComponentForRxo != null && this.pharmacyTreatmentComponentForRxo.Count() != 0) {
		        foreach(RXC_Segment item in this.pharmacyTreatmentComponentForRxo) {
		            subRetVal.Append(segDelim);
		            subRetVal.Append(item.ToString(fieldSeperator, encodingChars));
		        }
		        retVal.Append(subRetVal);
		        subRetVal = new StringBuilder();
		    }
		    if(this.observationResult != null && this.observationResult.Count() != 0) {
		        foreach(OBX_Segment item in this.observationResult) {
		            subRetVal.Append(segDelim);
		            subRetVal.Append(item.ToString(fieldSeperator, encodingChars));
		        }
		        retVal.Append(subRetVal);
		        subRetVal = new StringBuilder();
		    }
		        return retVal.ToString();
		}
	}
	/// <summary>
	/// Encoding-detail group: same layout and parsing as the order-detail group, but opened by an
	/// RXE segment and with its component list tied to RXE.
	/// </summary>
	public class CCR_I16_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure : Structure {
	    /// <summary>
	    /// Repeating structure members
	    /// </summary>
	    private RXE_Segment pharmacyTreatmentEncodedOrderField;
	    private RXR_Segment[] pharmacyTreatmentRouteField;
	    private RXC_Segment[] pharmacyTreatmentComponentForRxeField;
	    private OBX_Segment[] observationResultField;
	    
	     /* ************* Definition ************* */
	    
	    public RXE_Segment pharmacyTreatmentEncodedOrder{
	        get {
	            return this.pharmacyTreatmentEncodedOrderField;
	        }
	        set {
	            this.pharmacyTreatmentEncodedOrderField = value;
	        }
	    }
	    public RXR_Segment[] pharmacyTreatmentRoute{
	        get {
	            return this.pharmacyTreatmentRouteField;
	        }
	        set {
	            this.pharmacyTreatmentRouteField = value;
	        }
	    }
	    public RXC_Segment[] pharmacyTreatmentComponentForRxe{
	        get {
	            return this.pharmacyTreatmentComponentForRxeField;
	        }
	        set {
	            this.pharmacyTreatmentComponentForRxeField = value;
	        }
	    }
	    public OBX_Segment[] observationResult{
	        get {
	            return this.observationResultField;
	        }
	        set {
	            this.observationResultField = value;
	        }
	    }
	    
	    public CCR_I16_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure() : base() {
	    }
	    
	    public CCR_I16_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure(string[] segments) : base() {
	
	        this.StructureParser(segments, '|', new char[]{'^','~','\\','&'});
	    }
	    
	    public CCR_I16_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base(){
	
	        this.StructureParser(segments, fieldSeperator, encodingChars);
	    }
	    
		
		/// <summary>
		/// Uses the same greedy, fixed-order walk as the order-detail parser. Input that starts
		/// with RXR leaves the RXE slot null and continues with the routes.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
			int offset = 0;
		    // An empty array or a segment shorter than three characters makes this read throw.
		    string segId = segments[offset].Substring(0, 3);
		    List<RXR_Segment> vector_pharmacyTreatmentRoute = new List<RXR_Segment>();
		    List<RXC_Segment> vector_pharmacyTreatmentComponentForRxe = new List<RXC_Segment>();
		    List<OBX_Segment> vector_observationResult = new List<OBX_Segment>();
		    if(segId == "RXE") {
		        this.pharmacyTreatmentEncodedOrder = new RXE_Segment(segments[offset++], fieldSeperator, encodingChars);
		        segId = offset < segments.Length ? segments[offset].Substring(0, 3) : "";
		    }
		    while(segId == "RXR") {
		        vector_pharmacyTreatmentRoute.Add(new RXR_Segment(segments[offset++], fieldSeperator, encodingChars));
		        segId = offset < segments.Length ? segments[offset].Substring(0, 3) : "";
		    }
		    while(segId == "RXC") {
		        vector_pharmacyTreatmentComponentForRxe.Add(new RXC_Segment(segments[offset++], fieldSeperator, encodingChars));
		        segId = offset < segments.Length ? segments[offset].Substring(0, 3) : "";
		    }
		    while(segId == "OBX") {
		        vector_observationResult.Add(new OBX_Segment(segments[offset++], fieldSeperator, encodingChars));
		        segId = offset < segments.Length ? segments[offset].Substring(0, 3) : "";
		    }
		        this.pharmacyTreatmentRoute = vector_pharmacyTreatmentRoute.ToArray();
		        this.pharmacyTreatmentComponentForRxe = vector_pharmacyTreatmentComponentForRxe.ToArray();
		        this.observationResult = vector_observationResult.ToArray();
		}
		
	     public static bool Contains(string str) {
	         if(str == "RXE") {
	             return true;
	         }
	         else if(str == "RXR") {
	             return true;
	         }
	         else if(str == "RXC") {
	             return true;
	         }
	         else if(str == "OBX") {
	             return true;
	         } else {
	             return false;
	         }
	     }
	    
	     /// <summary>
	     /// RXE is the only opening ID, so consecutive encoding-detail groups are split at each
	     /// RXE.
	     /// </summary>
	     public static bool StartOfStructure(string str) {
	         if(str == "RXE") {
	             return true;
	         } else {
	             return false;
	         }
	     }
		
		/// <summary>
		/// The output order RXE, RXR, RXC, OBX matches the parse order, with a carriage return
		/// before every segment.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
			StringBuilder retVal = new StringBuilder();
			StringBuilder subRetVal = new StringBuilder();
		    char segDelim = (char)HL7Constants.ASCII_CR;
		
		    if(this.pharmacyTreatmentEncodedOrder != null) {
		        retVal.Append(segDelim + this.pharmacyTreatmentEncodedOrder.ToString(fieldSeperator, encodingChars));
		    }
		    if(this.pharmacyTreatmentRoute!=null && this.pharmacyTreatmentRoute.Count() != 0) {
		        foreach(RXR_Segment item in this.pharmacyTreatmentRoute) {
		            subRetVal.Append(segDelim);
		            subRetVal.Append(item.ToString(fieldSeperator, encodingChars));
		        }
		        retVal.Append(subRetVal);
		        subRetVal = new StringBuilder();
		    }
		    if(this.pharmacyTreatmentComponentForRxe != null && this.pharmacyTreatmentComponentForRxe.Count() != 0) {
		        foreach(RXC_Segment item in this.pharmacyTreatmentComponentForRxe) {
		            subRetVal.Append(segDelim);
		            subRetVal.Append(item.ToString(fieldSeperator, encodingChars));
		        }
		        retVal.Append(subRetVal);
		        subRetVal = new StringBuilder();
		    }
		    if(this.observationResult != null && this.observationResult.Count() != 0) {
		        foreach(OBX_Segment item in this.observationResult) {
		            subRetVal.Append(segDelim);
		            subRetVal.Append(item.ToString(fieldSeperator, encodingChars));
		        }
		        retVal.Append(subRetVal);
		        subRetVal = new StringBuilder();
		    }
		        return retVal.ToString();
		}
	}
}
