/*
 * Maps ordered runs of HL7 segment strings onto typed segment objects for five message groups and
 * writes them back out as text. In each class, Parser reads the three-character ID at the front of
 * each string and fills the properties in a fixed order, stopping at the first ID it does not
 * expect. The static Contains and StartOfStructure methods tell a parent which IDs belong to a
 * group and which ID opens it, so the parent can cut its array into chunks for nested groups.
 * StructureToString emits the filled segments in the same order as they were parsed, each one
 * after a carriage return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;
using HL7.Segments;
namespace HL7.Structures
{
	  /// <summary>
	  /// Holds a patient block made of an optional PID, an optional PD1, any number of NK1 segments
	  /// and an optional QRI, in that order.
	  /// </summary>
	  public class RSP_K22_QUERY_RESPONSE_Structure : Structure {
	     private PID_Segment _patientIdentification;
	     private PD1_Segment _additionalDemographics;
	     /// <summary>
	     /// Parser sets this to an empty array, not null, when no NK1 segments are present; a
	     /// caller may still assign null, and StructureToString checks for that.
	     /// </summary>
	     private NK1_Segment[] _nextOfKin;
	     private QRI_Segment _queryResponseInstance;
	     public PID_Segment patientIdentification { get { return _patientIdentification; } set { _patientIdentification = value; } }
	     public PD1_Segment additionalDemographics { get { return _additionalDemographics; } set { _additionalDemographics = value; } }
	     public NK1_Segment[] nextOfKin { get { return _nextOfKin; } set { _nextOfKin = value; } }
	     public QRI_Segment queryResponseInstance { get { return _queryResponseInstance; } set { _queryResponseInstance = value; } }

	     public RSP_K22_QUERY_RESPONSE_Structure() { }
	     /// <summary>
	     /// Uses the default HL7 delimiters: '|' between fields, and the four encoding characters
	     /// in the standard MSH-2 order of component, repetition, escape and subcomponent.
	     /// </summary>
	     public RSP_K22_QUERY_RESPONSE_Structure(string[] segments) { this.StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'}); }
	     public RSP_K22_QUERY_RESPONSE_Structure(string[] segments, char fieldSeperator, char[] encodingChars) {
	         this.StructureParser(segments, fieldSeperator, encodingChars);
	     }

	     /// <summary>
	     /// Walks the segments with a single cursor i, and consumes a segment only when its ID
	     /// matches the next expected slot, so the order PID, PD1, NK1 repeats, QRI is enforced.
	     /// For example, PID, NK1, NK1, QRI leaves additionalDemographics null and nextOfKin with
	     /// two entries, while PD1, PID reads the PD1 and skips the PID. Segments after the last
	     /// match are ignored. An empty array, or a first string shorter than three characters,
	     /// makes the index or Substring throw.
	     /// </summary>
	     protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
	         int i = 0;
	         string seg = segments[i].Substring(0,3);
         // Local list that shadows the field of the same name; it collects the NK1 segments and is
         // copied into the property at the end.
         List<NK1_Segment> _nextOfKin = new List<NK1_Segment>();
	         if (seg == "PID") {
	             patientIdentification = new PID_Segment(segments[i++], fieldSeperator, encodingChars);
	             // Once the cursor passes the end, seg becomes an empty string, so no later check
	             // matches and no index beyond the array is read.
	             if (i < segments.Length) seg = segments[i].Substring(0, 3); else seg = "";
	         }
	         if (seg == "PD1") {
	             additionalDemographics = new PD1_Segment(segments[i++], fieldSeperator, encodingChars);
	             if (i < segments.Length) seg = segments[i].Substring(0, 3); else seg = "";
	         }
	         while (seg == "NK1") {
	             _nextOfKin.Add(new NK1_Segment(segments[i++], fieldSeperator, encodingChars));
	             if (i < segments.Length) seg = segments[i].Substring(0,3); else seg = "";
	         }

	         if (seg == "QRI") {
	             queryResponseInstance = new QRI_Segment(segments[i++], fieldSeperator, encodingChars);
	             if (i < segments.Length) seg = segments[i].Substring(0, 3); else seg = "";
	         }
	         // Assigned after every check has run, so the property is set even when no NK1 was
	         // found.
	         nextOfKin = _nextOfKin.ToArray();
	     }


        /// <summary>
        /// Lists every segment ID this group may hold, so that an enclosing parser can tell when a
        /// run of segments still belongs here.
        /// </summary>
        public static bool Contains(string str) {
           switch (str) {
              case "PID": return true;
              case "PD1": return true;
              case "NK1": return true;
              case "QRI": return true;
           }
           return false;
        }

        /// <summary>
        /// Only PID opens this group, which lets a parent split consecutive patient blocks.
        /// </summary>
        public static bool StartOfStructure(string str) {
           switch (str) {
              case "PID": return true;
           }
           return false;
        }

	     /// <summary>
	     /// Rebuilds the text in parse order and skips null slots, putting '\r' before each present
	     /// segment. The result therefore starts with a carriage return, or is empty when every
	     /// slot is empty.
	     /// </summary>
	     protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
	         StringBuilder sb = new StringBuilder();
         StringBuilder sb2 = new StringBuilder();
	         char CR = '\r';
	         if (patientIdentification != null) sb.Append(CR + patientIdentification.ToString(fieldSeperator, encodingChars));
	         if (additionalDemographics != null) sb.Append(CR + additionalDemographics.ToString(fieldSeperator, encodingChars));
	         // NK1 segments are gathered in sb2 and appended to sb as a block; sb2 is then
	         // replaced so that any later block starts empty.
	         if (nextOfKin != null && nextOfKin.Count() > 0)
         {
             foreach(NK1_Segment seg in nextOfKin)
             {
                 sb2.Append(CR);
                 sb2.Append(seg.ToString(fieldSeperator, encodingChars));
             }
             sb.Append(sb2);
             sb2 = new StringBuilder();
         }
	         if (queryResponseInstance != null) sb.Append(CR + queryResponseInstance.ToString(fieldSeperator, encodingChars));

	         return sb.ToString();
	     }

	  }

	  /// <summary>
	  /// Holds an optional AUT followed by an optional CTD. If CTD comes first it is still read,
	  /// but an AUT after it is ignored.
	  /// </summary>
	  public class RRI_I12_PROCEDURE_AUTHORIZATION_CONTACT_Structure : Structure {
	     private AUT_Segment _authorizationInformation;
	     private CTD_Segment _contactData;
	     public AUT_Segment authorizationInformation { get { return _authorizationInformation; } set { _authorizationInformation = value; } }
	     public CTD_Segment contactData { get { return _contactData; } set { _contactData = value; } }

	     public RRI_I12_PROCEDURE_AUTHORIZATION_CONTACT_Structure() { }
	     public RRI_I12_PROCEDURE_AUTHORIZATION_CONTACT_Structure(string[] segments) { this.StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'}); }
	     public RRI_I12_PROCEDURE_AUTHORIZATION_CONTACT_Structure(string[] segments, char fieldSeperator, char[] encodingChars) {
	         this.StructureParser(segments, fieldSeperator, encodingChars);
	     }

	     protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
	         int i = 0;
	         string seg = segments[i].Substring(0,3);
	         if (seg == "AUT") {
	             authorizationInformation = new AUT_Segment(segments[i++], fieldSeperator, encodingChars);
	             if (i < segments.Length) seg = segments[i].Substring(0, 3); else seg = "";
	         }
	         if (seg == "CTD") {
	             contactData = new CTD_Segment(segments[i++], fieldSeperator, encodingChars);
	             if (i < segments.Length) seg = segments[i].Substring(0, 3); else seg = "";
	         }
	     }


        /// <summary>
        /// AUT and CTD are the only IDs this group accepts.
        /// </summary>
        public static bool Contains(string str) {
           switch (str) {
              case "AUT": return true;
              case "CTD": return true;
           }
           return false;
        }

        /// <summary>
        /// Only AUT opens this group.
        /// </summary>
        public static bool StartOfStructure(string str) {
           switch (str) {
              case "AUT": return true;
           }
           return false;
        }

	     /// <summary>
	     /// Emits AUT and then CTD, each preceded by '\r', and skips whichever one is null.
	     /// </summary>
	     protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
	         StringBuilder sb = new StringBuilder();
         StringBuilder sb2 = new StringBuilder();
	         char CR = '\r';
	         if (authorizationInformation != null) sb.Append(CR + authorizationInformation.ToString(fieldSeperator, encodingChars));
	         if (contactData != null) sb.Append(CR + contactData.ToString(fieldSeperator, encodingChars));

	         return sb.ToString();
	     }

	  }

	  /// <summary>
	  /// Holds one insurance entry: an optional IN1, IN2 and IN3 in that order. A repeated ID, such
	  /// as a second IN1, is not consumed here.
	  /// </summary>
	  public class RQI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure : Structure {
	     private IN1_Segment _insurance;
	     private IN2_Segment _insuranceAdditionalInfo;
	     private IN3_Segment _insuranceAddLInfoCert;
	     public IN1_Segment insurance { get { return _insurance; } set { _insurance = value; } }
	     public IN2_Segment insuranceAdditionalInfo { get { return _insuranceAdditionalInfo; } set { _insuranceAdditionalInfo = value; } }
	     public IN3_Segment insuranceAddLInfoCert { get { return _insuranceAddLInfoCert; } set { _insuranceAddLInfoCert = value; } }

	     public RQI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure() { }
	     public RQI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure(string[] segments) { this.StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'}); }
	     public RQI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars) {
	         this.StructureParser(segments, fieldSeperator, encodingChars);
	     }

	     /// <summary>
	     /// Each ID fills its slot at most once, because every check is an if rather than a loop,
	     /// so splitting repeated entries is left to the parent.
	     /// </summary>
	     protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
	         int i = 0;
	         string seg = segments[i].Substring(0,3);
	         if (seg == "IN1") {
	             insurance = new IN1_Segment(segments[i++], fieldSeperator, encodingChars);
	             if (i < segments.Length) seg = segments[i].Substring(0, 3); else seg = "";
	         }
	         if (seg == "IN2") {
	             insuranceAdditionalInfo = new IN2_Segment(segments[i++], fieldSeperator, encodingChars);
	             if (i < segments.Length) seg = segments[i].Substring(0, 3); else seg = "";
	         }
	         if (seg == "IN3") {
	             insuranceAddLInfoCert = new IN3_Segment(segments[i++], fieldSeperator, encodingChars);
	             if (i < segments.Length) seg = segments[i].Substring(0, 3); else seg = "";
	         }
	     }


        public static bool Contains(string str) {
           switch (str) {
              case "IN1": return true;
              case "IN2": return true;
              case "IN3": return true;
           }
           return false;
        }

        /// <summary>
        /// Only IN1 opens an entry, even though IN2 and IN3 are also members.
        /// </summary>
        public static bool StartOfStructure(string str) {
           switch (str) {
              case "IN1": return true;
           }
           return false;
        }

	     protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
	         StringBuilder sb = new StringBuilder();
         StringBuilder sb2 = new StringBuilder();
	         char CR = '\r';
	         if (insurance != null) sb.Append(CR + insurance.ToString(fieldSeperator, encodingChars));
	         if (insuranceAdditionalInfo != null) sb.Append(CR + insuranceAdditionalInfo.ToString(fieldSeperator, encodingChars));
	         if (insuranceAddLInfoCert != null) sb.Append(CR + insuranceAddLInfoCert.ToString(fieldSeperator, encodingChars));

	         return sb.ToString();
	     }

	  }

	  /// <summary>
	  /// Holds any number of GT1 segments followed by a repeating insurance group, with each
	  /// repetition parsed by the nested insurance structure type.
	  /// </summary>
	  public class RPI_I04_GUARANTOR_INSURANCE_Structure : Structure {
	     private GT1_Segment[] _guarantor;
	     private RPI_I04_GUARANTOR_INSURANCE_INSURANCE_Structure[] _insurance;
	     public GT1_Segment[] guarantor { get { return _guarantor; } set { _guarantor = value; } }
	     public RPI_I04_GUARANTOR_INSURANCE_INSURANCE_Structure[] insurance { get { return _insurance; } set { _insurance = value; } }

	     public RPI_I04_GUARANTOR_INSURANCE_Structure() { }
	     public RPI_I04_GUARANTOR_INSURANCE_Structure(string[] segments) { this.StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'}); }
	     public RPI_I04_GUARANTOR_INSURANCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars) {
	         this.StructureParser(segments, fieldSeperator, encodingChars);
	     }

	     /// <summary>
	     /// Reads all leading GT1 segments first, then hands the following run of IDs that the
	     /// nested type accepts to that type, one chunk per repetition. Anything after that run is
	     /// left unread.
	     /// </summary>
	     protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
	         int i = 0;
	         string seg = segments[i].Substring(0,3);
         List<GT1_Segment> _guarantor = new List<GT1_Segment>();
         List<RPI_I04_GUARANTOR_INSURANCE_INSURANCE_Structure> _insurance = new List<RPI_I04_GUARANTOR_INSURANCE_INSURANCE_Structure>();
	         while (seg == "GT1") {
	             _guarantor.Add(new GT1_Segment(segments[i++], fieldSeperator, encodingChars));
	             if (i < segments.Length) seg = segments[i].Substring(0,3); else seg = "";
	         }
	         // Example: if the nested type accepts IDs S and M and S is its start, the run S, M,
	         // S, M gives two chunks of two segments, [S, M] and [S, M].
	         if (RPI_I04_GUARANTOR_INSURANCE_INSURANCE_Structure.Contains(seg)) {
            List<string> sReps = new List<string>();
            while (RPI_I04_GUARANTOR_INSURANCE_INSURANCE_Structure.Contains(seg)) {
               // A start ID closes the pending chunk only when the chunk already holds segments,
               // so the first start ID of the run does not produce an empty group.
               if (RPI_I04_GUARANTOR_INSURANCE_INSURANCE_Structure.StartOfStructure(seg) && sReps.Count > 0) {
                  _insurance.Add(new RPI_I04_GUARANTOR_INSURANCE_INSURANCE_Structure(sReps.ToArray(), fieldSeperator, encodingChars));
                  sReps = new List<string>();
               }
               sReps.Add(segments[i++]);
               // At the end of the array, seg is cleared and the loop exits; the pending chunk is
               // still added below.
               if (i < segments.Length) seg = segments[i].Substring(0,3); else { seg = ""; break; }
            }
            // The last chunk is added here. It is never empty, because the loop adds a segment
            // before it can exit.
            _insurance.Add(new RPI_I04_GUARANTOR_INSURANCE_INSURANCE_Structure(sReps.ToArray(), fieldSeperator, encodingChars));
         }
	         // Both arrays are assigned even when nothing was found, so they are empty rather than
	         // null after parsing.
	         guarantor = _guarantor.ToArray();
	         insurance = _insurance.ToArray();
	     }


        public static bool Contains(string str) {
           switch (str) {
              case "GT1": return true;
           }
           // Also accepts every ID of the nested insurance group, so a parent keeps feeding
           // insurance segments into this group.
           if (RPI_I04_GUARANTOR_INSURANCE_INSURANCE_Structure.Contains(str)) return true;
           return false;
        }

        public static bool StartOfStructure(string str) {
           switch (str) {
              case "GT1": return true;
           }
           // A start of the nested group also counts as a start here, so a block can open with
           // insurance when no GT1 precedes it.
           if (RPI_I04_GUARANTOR_INSURANCE_INSURANCE_Structure.StartOfStructure(str)) return true;
           return false;
        }

	     protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
	         StringBuilder sb = new StringBuilder();
         StringBuilder sb2 = new StringBuilder();
	         char CR = '\r';
	         // GT1 segments are buffered in sb2, each after '\r', then appended to sb; sb2 is
	         // reset before the insurance loop reuses it.
	         if (guarantor != null && guarantor.Count() > 0)
         {
             foreach(GT1_Segment seg in guarantor)
             {
                 sb2.Append(CR);
                 sb2.Append(seg.ToString(fieldSeperator, encodingChars));
             }
             sb.Append(sb2);
             sb2 = new StringBuilder();
         }
	         // Nested structures are appended without an added carriage return, so any separator
	         // before their segments comes from their own ToString output.
	         if (insurance != null && insurance.Count() > 0)
         {
             foreach(RPI_I04_GUARANTOR_INSURANCE_INSURANCE_Structure seg in insurance)
             {
                 sb2.Append(seg.ToString(fieldSeperator, encodingChars));
             }
             sb.Append(sb2);
             sb2 = new StringBuilder();
         }

	         return sb.ToString();
	     }

	  }

	  /// <summary>
	  /// Holds one observation: an optional OBR, any number of NTE notes, and at most one results
	  /// group parsed by its own structure type.
	  /// </summary>
	  public class RCI_I05_OBSERVATION_Structure : Structure {
	     private OBR_Segment _observationRequest;
	     private NTE_Segment[] _notesAndComments;
	     private RCI_I05_OBSERVATION_RESULTS_Structure _results;
	     public OBR_Segment observationRequest { get { return _observationRequest; } set { _observationRequest = value; } }
	     public NTE_Segment[] notesAndComments { get { return _notesAndComments; } set { _notesAndComments = value; } }
	     public RCI_I05_OBSERVATION_RESULTS_Structure results { get { return _results; } set { _results = value; } }

	     public RCI_I05_OBSERVATION_Structure() { }
	     public RCI_I05_OBSERVATION_Structure(string[] segments) { this.StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'}); }
	     public RCI_I05_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars) {
	         this.StructureParser(segments, fieldSeperator, encodingChars);
	     }

	     /// <summary>
	     /// Reads OBR, then the NTE run, then passes every consecutive ID accepted by the results
	     /// type into a single results structure. Parsing stops at the first ID that fits none of
	     /// these.
	     /// </summary>
	     protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
	         int i = 0;
	         string seg = segments[i].Substring(0,3);
         List<NTE_Segment> _notesAndComments = new List<NTE_Segment>();
	         if (seg == "OBR") {
	             observationRequest = new OBR_Segment(segments[i++], fieldSeperator, encodingChars);
	             if (i < segments.Length) seg = segments[i].Substring(0, 3); else seg = "";
	         }
	         while (seg == "NTE") {
	             _notesAndComments.Add(new NTE_Segment(segments[i++], fieldSeperator, encodingChars));
	             if (i < segments.Length) seg = segments[i].Substring(0,3); else seg = "";
	         }
         if (RCI_I05_OBSERVATION_RESULTS_Structure.Contains(seg)) {
            List<string> sReps = new List<string>();
            // Unlike the repeating insurance group, no StartOfStructure split is made here, so
            // results always holds either one instance or null.
            while (RCI_I05_OBSERVATION_RESULTS_Structure.Contains(seg)) {
               sReps.Add(segments[i++]);
               if (i < segments.Length) seg = segments[i].Substring(0,3); else { seg = ""; break; }
            }
            // results stays null when the first segment after the notes is not a results ID.
            results = new RCI_I05_OBSERVATION_RESULTS_Structure(sReps.ToArray(), fieldSeperator, encodingChars);
         }
	         notesAndComments = _notesAndComments.ToArray();
	     }


        public static bool Contains(string str) {
           switch (str) {
              case "OBR": return true;
              case "NTE": return true;
           }
           // Delegates to the results type, so a parent keeps sending result segments into this
           // observation.
           if (RCI_I05_OBSERVATION_RESULTS_Structure.Contains(str)) return true;
           return false;
        }

        public static bool StartOfStructure(string str) {
           switch (str) {
              case "OBR": return true;
           }
           // Only OBR opens an observation, although Contains also accepts NTE and result IDs.
           return false;
        }

	     protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
	         StringBuilder sb = new StringBuilder();
         StringBuilder sb2 = new StringBuilder();
	         char CR = '\r';
	         if (observationRequest != null) sb.Append(CR + observationRequest.ToString(fieldSeperator, encodingChars));
	         if (notesAndComments != null && notesAndComments.Count() > 0)
         {
             foreach(NTE_Segment seg in notesAndComments)
             {
                 sb2.Append(CR);
                 sb2.Append(seg.ToString(fieldSeperator, encodingChars));
             }
             sb.Append(sb2);
             sb2 = new StringBuilder();
         }
	         // Appended without a leading '\r' of its own, in the same way as the nested groups
	         // above.
	         if (results != null) sb.Append(results.ToString(fieldSeperator, encodingChars));

	         return sb.ToString();
	     }

	  }
}
