/*
 * Converts between arrays of HL7 segment strings and typed segment objects for five message
 * groups, and turns those objects back into text. Each constructor that takes segments hands them
 * to the inherited StructureParser, either with the delimiters it is given or with the standard
 * '|' and '^~\&' set. Each Parser override walks the array with an index and reads the first three
 * characters of each segment as its ID. It fills the matching property and stops at the first ID
 * it does not expect at that position. The static Contains and StartOfStructure methods tell a
 * parent parser which IDs belong to a group and which ID opens a new instance, as the pathway
 * parser does for its role-pathway children. StructureToString writes the held segments back in
 * parse order, putting '\r' before each one and skipping null or empty members.
 */
using HL7.Segments;
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;

namespace HL7.Structures
{
    /// <summary>
    /// Group made of an optional PSG segment followed by any number of PSL line items; both members
    /// can be set directly or filled by parsing.
    /// </summary>
    public class EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PSG_Structure : Structure
    {
        PSG_Segment _productServiceGroup;
        /// <summary>
        /// Null until parsed or set; Parser always replaces it with a new array, empty if no PSL
        /// followed.
        /// </summary>
        PSL_Segment[] _productServiceLineItem;
        public PSG_Segment productServiceGroup {
            get{return _productServiceGroup;}
            set{_productServiceGroup = value;}
        }
        public PSL_Segment[] productServiceLineItem {
            get{return _productServiceLineItem;}
            set{_productServiceLineItem = value;}
        }
        /// <summary>
        /// Leaves both members null, so StructureToString on such an instance yields an empty
        /// string.
        /// </summary>
        public EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PSG_Structure()
        {
        }
        /// <summary>
        /// Uses the standard HL7 delimiters: '|' between fields, then '^', '~', backslash and
        /// '&amp;' as the component, repetition, escape and subcomponent characters, in that order.
        /// </summary>
        public EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PSG_Structure(String[] segments)
        {
            this.StructureParser(segments,
                                 '|',
                                 new char[] { '^', '~', '\\', '&' });
        }
        /// <summary>
        /// Use this when the message being read declares delimiters other than the defaults; they
        /// are passed to StructureParser unchanged.
        /// </summary>
        public EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PSG_Structure(String[] segments,
                                                                                  Char fieldSeperator,
                                                                                  Char[] encodingChars)
        {
            this.StructureParser(segments,
                                 fieldSeperator,
                                 encodingChars);
        }
        /// <summary>
        /// Consumes segments from index 0 in a fixed order: at most one PSG, then a run of
        /// consecutive PSLs. The first segment whose ID breaks that pattern ends parsing, and that
        /// segment and everything after it are not read. Example: ["PSG|a", "PSL|1", "PSL|2",
        /// "NTE|x"] fills productServiceGroup from index 0 and two line items, and the NTE is not
        /// read.
        /// </summary>
        protected override void Parser(string[] segments, Char fieldSeperator, Char[] encodingChars)
        {
            int i = 0;
            // The ID is the first three characters, so the array needs at least one element and
            // that element needs at least three characters; otherwise indexing or Substring throws
            // before anything is set.
            string next = segments[i].Substring(0, 3);
            List<PSL_Segment> productServiceLineItemList = new List<PSL_Segment>();
            // PSG is optional: if the first segment is a PSL, productServiceGroup keeps its
            // current value and the line-item loop starts at index 0.
            if (next == "PSG")
            {
                productServiceGroup = new PSG_Segment(segments[i++],
                                                      fieldSeperator, 
                                                      encodingChars);
                // Refreshing next after each consumed segment drives the checks that follow. When
                // the array is used up, the empty string matches no ID, which stops the loop
                // without reading past the end.
                next = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // Every consecutive PSL is collected, so repeats are expected here and are kept in
            // input order.
            while (next == "PSL")
            {
                productServiceLineItemList.Add(new PSL_Segment(segments[i++], 
                                                               fieldSeperator, 
                                                               encodingChars));
                next = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // Always assigns an array, so after parsing the property is never null; any earlier
            // value is replaced.
            productServiceLineItem = productServiceLineItemList.ToArray();
        }
        /// <summary>
        /// Lists every segment ID that may appear in this group, so a parent parser can tell where
        /// the group's run of segments ends.
        /// </summary>
        public static bool Contains(string str)
        {
            switch(str)
            {
                case "PSG":
                    return true;
                case "PSL":
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Only PSG opens an instance, so consecutive groups can be split at each PSG.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            switch (str)
            {
                case "PSG":
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Rebuilds text in the same order Parser reads it, putting '\r' (the HL7 segment
        /// separator) before each segment. A non-empty result therefore starts with '\r' and has no
        /// trailing separator. Example: one PSG and two PSLs give "\rPSG…\rPSL…\rPSL…".
        /// </summary>
        protected override string StructureToString(Char fieldSeperator, Char[] encodingChars)
        {
			StringBuilder hl7StructureBuilder = new StringBuilder();
			StringBuilder hl7Builder = new StringBuilder();
			char cr = '\r';
            // Null members are skipped, which covers instances from the parameterless constructor
            // and callers who clear a property.
            if(productServiceGroup != null)
            {
                    hl7StructureBuilder.Append(cr + productServiceGroup.ToString(fieldSeperator, encodingChars));
            }
            // Checks for null as well as emptiness because the setter accepts null. Count() comes
            // from System.Linq and equals the array length.
            if(productServiceLineItem != null && productServiceLineItem.Count() != 0)
            {
                foreach(PSL_Segment seg in productServiceLineItem)
                {
                    hl7Builder.Append(cr);
                    hl7Builder.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                hl7StructureBuilder.Append(hl7Builder);
				hl7Builder = new StringBuilder();
            }
			return hl7StructureBuilder.ToString();
        }
    }
    /// <summary>
    /// Pairs an optional OBX result with the NTE notes that follow it directly, using the same
    /// parse and output pattern as the PSG group.
    /// </summary>
    public class DFT_P03_COMMON_ORDER_OBSERVATION_Structure : Structure
    {
        OBX_Segment _observationsResult;
        NTE_Segment[] _notesAndCommentsOnResult;
        public OBX_Segment observationsResult {
            get{return _observationsResult;}
            set{_observationsResult = value;}
        }
        public NTE_Segment[] notesAndCommentsOnResult {
            get{return _notesAndCommentsOnResult;}
            set{_notesAndCommentsOnResult = value;}
        }
        public DFT_P03_COMMON_ORDER_OBSERVATION_Structure()
        {
        }
        public DFT_P03_COMMON_ORDER_OBSERVATION_Structure(String[] segments)
        {
            this.StructureParser(segments,
                                 '|',
                                 new char[] { '^', '~', '\\', '&' });
        }
        public DFT_P03_COMMON_ORDER_OBSERVATION_Structure(String[] segments,
                                                                                  Char fieldSeperator,
                                                                                  Char[] encodingChars)
        {
            this.StructureParser(segments,
                                 fieldSeperator,
                                 encodingChars);
        }
        /// <summary>
        /// Reads at most one OBX and then every consecutive NTE; a second OBX ends parsing.
        /// Example: ["OBX|1", "NTE|a", "OBX|2"] fills observationsResult from the first OBX and one
        /// note, and leaves the second OBX unread. A caller holding several observations therefore
        /// has to split the segments at each OBX first, which StartOfStructure identifies.
        /// </summary>
        protected override void Parser(string[] segments, Char fieldSeperator, Char[] encodingChars)
        {
            int i = 0;
            // Same precondition as the other parsers: a non-empty array whose first element has at
            // least three characters.
            string next = segments[i].Substring(0, 3);
            List<NTE_Segment> notesAndCommentsOnResultList = new List<NTE_Segment>();
            if (next == "OBX")
            {
                observationsResult = new OBX_Segment(segments[i++],
                                                      fieldSeperator, 
                                                      encodingChars);
                next = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // If the first segment is an NTE, the OBX check fails and the notes are still
            // collected, leaving observationsResult unchanged.
            while (next == "NTE")
            {
                notesAndCommentsOnResultList.Add(new NTE_Segment(segments[i++], 
                                                               fieldSeperator, 
                                                               encodingChars));
                next = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // Empty array when no NTE followed; never null after parsing.
            notesAndCommentsOnResult = notesAndCommentsOnResultList.ToArray();
        }
        /// <summary>
        /// IDs belonging to this group, used by a parent to find how far the group extends.
        /// </summary>
        public static bool Contains(string str)
        {
            switch(str)
            {
                case "OBX":
                    return true;
                case "NTE":
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// OBX marks the start of a new instance.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            switch (str)
            {
                case "OBX":
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Emits the OBX first and then its notes, each preceded by '\r'. Null or empty members
        /// produce nothing, so an empty instance returns "".
        /// </summary>
        protected override string StructureToString(Char fieldSeperator, Char[] encodingChars)
        {
			StringBuilder hl7StructureBuilder = new StringBuilder();
			StringBuilder hl7Builder = new StringBuilder();
			char cr = '\r';
            if(observationsResult != null)
            {
                    hl7StructureBuilder.Append(cr + observationsResult.ToString(fieldSeperator, encodingChars));
            }
            if(notesAndCommentsOnResult != null && notesAndCommentsOnResult.Count() != 0)
            {
                foreach(NTE_Segment seg in notesAndCommentsOnResult)
                {
                    hl7Builder.Append(cr);
                    hl7Builder.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                hl7StructureBuilder.Append(hl7Builder);
				hl7Builder = new StringBuilder();
            }
			return hl7StructureBuilder.ToString();
        }
    }
    /// <summary>
    /// Pathway group made of an optional PTH, any number of VARs, a run of nested role-pathway
    /// groups, then any number of OBXs. It is the only class here that holds child structures
    /// rather than just segments.
    /// </summary>
    public class CCU_I20_PATHWAY_Structure : Structure
    {
        PTH_Segment _pathway;
        VAR_Segment[] _variancePathway;
        OBX_Segment[] _observationResult;
        /// <summary>
        /// Each element is a separately parsed child structure holding one role-pathway instance's
        /// segments.
        /// </summary>
        CCU_I20_PATHWAY_ROLE_PATHWAY_Structure[] _rolePathway;
        public PTH_Segment pathway {
            get{return _pathway;}
            set{_pathway = value;}
        }
        public VAR_Segment[] variancePathway {
            get{return _variancePathway;}
            set{_variancePathway = value;}
        }
        public OBX_Segment[] observationResult {
            get{return _observationResult;}
            set{_observationResult = value;}
        }
        public CCU_I20_PATHWAY_ROLE_PATHWAY_Structure[] rolePathway {
            get{return _rolePathway;}
            set{_rolePathway = value;}
        }
        public CCU_I20_PATHWAY_Structure()
        {
        }
        public CCU_I20_PATHWAY_Structure(String[] segments)
        {
            this.StructureParser(segments,
                                 '|',
                                 new char[] { '^', '~', '\\', '&' });
        }
        public CCU_I20_PATHWAY_Structure(String[] segments,
                                                                                  Char fieldSeperator,
                                                                                  Char[] encodingChars)
        {
            this.StructureParser(segments,
                                 fieldSeperator,
                                 encodingChars);
        }
        /// <summary>
        /// Walks the segments in the fixed order PTH, VAR run, role-pathway run, OBX run; each step
        /// consumes what matches and passes the rest on. A segment out of that order ends parsing.
        /// Example: [PTH, OBX, VAR] fills pathway and, provided the child group does not claim OBX,
        /// skips the VAR and role steps, takes the OBX, and leaves the trailing VAR unread.
        /// </summary>
        protected override void Parser(string[] segments, Char fieldSeperator, Char[] encodingChars)
        {
            int i = 0;
            // Requires a non-empty array whose first element has at least three characters.
            string next = segments[i].Substring(0, 3);
            List<VAR_Segment> variancePathwayList = new List<VAR_Segment>();
            List<OBX_Segment> observationResultList = new List<OBX_Segment>();
            // The results are collected in lists and converted at the end, so all three array
            // properties are assigned together once every step has run.
            List<CCU_I20_PATHWAY_ROLE_PATHWAY_Structure> rolePathwayList = new List<CCU_I20_PATHWAY_ROLE_PATHWAY_Structure>();
            if (next == "PTH")
            {
                pathway = new PTH_Segment(segments[i++],
                                                      fieldSeperator, 
                                                      encodingChars);
                next = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            while (next == "VAR")
            {
                variancePathwayList.Add(new VAR_Segment(segments[i++], 
                                                               fieldSeperator, 
                                                               encodingChars));
                next = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // This step runs only if the segment after the VARs is claimed by the child group's
            // Contains. The child class alone decides which IDs it owns, so anything it claims is
            // consumed here before the OBX loop sees it.
            if(CCU_I20_PATHWAY_ROLE_PATHWAY_Structure.Contains(next))
            {
                // Holds the raw segment strings of the child instance being built; the child
                // parses them itself, using the same delimiters.
                List<string> rolePathwayChild = new List<string>();
                while(CCU_I20_PATHWAY_ROLE_PATHWAY_Structure.Contains(next))
                {
                    // Flushes the pending child when a new instance starts. The Count check stops
                    // the first segment, which is itself a start, from producing an empty child.
                    // Example with a child group that starts at A and also contains B: [A1, B1,
                    // A2] yields children [A1, B1] and [A2]. A leading B1 before A1 becomes its
                    // own child [B1].
                    if(CCU_I20_PATHWAY_ROLE_PATHWAY_Structure.StartOfStructure(next) && rolePathwayChild.Count > 0)
                    {
                        rolePathwayList.Add(new CCU_I20_PATHWAY_ROLE_PATHWAY_Structure(rolePathwayChild.ToArray(),
                                                                                  fieldSeperator, 
                                                                                  encodingChars));
                        rolePathwayChild = new List<string>();
                    }
                    rolePathwayChild.Add(segments[i++]);
                    // At the end of the array, next becomes "" and the loop exits, so the OBX loop
                    // after it does not run and no index past the end is read.
                    if(i < segments.Length)
                    {
                        next = segments[i].Substring(0,3);
                    }
                    else
                    {
                        next = "";
                        break;
                    }
                }
                // Flushes the last pending child. It always holds at least one segment, because
                // the loop body ran at least once.
                rolePathwayList.Add(new CCU_I20_PATHWAY_ROLE_PATHWAY_Structure(rolePathwayChild.ToArray(),
                                                                          fieldSeperator, 
                                                                          encodingChars));
            }
            // OBXs are read only after the VAR and role-pathway steps. A VAR or role-pathway
            // segment that appears after the first OBX is left unread.
            while (next == "OBX")
            {
                observationResultList.Add(new OBX_Segment(segments[i++], 
                                                               fieldSeperator, 
                                                               encodingChars));
                next = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // All three arrays are assigned even when empty, so none of them is null after
            // parsing.
            variancePathway = variancePathwayList.ToArray();
            observationResult = observationResultList.ToArray();
            rolePathway = rolePathwayList.ToArray();
        }
        /// <summary>
        /// Besides its own IDs, this defers to the role-pathway child's Contains, so a parent also
        /// counts the nested segments as part of this group.
        /// </summary>
        public static bool Contains(string str)
        {
            switch(str)
            {
                case "PTH":
                    return true;
                case "VAR":
                    return true;
                case "OBX":
                    return true;
                default:
                    if(CCU_I20_PATHWAY_ROLE_PATHWAY_Structure.Contains(str)) return true;
                    return false;
            }
        }
        /// <summary>
        /// Only PTH starts a new pathway. A pathway beginning with a VAR or a role-pathway segment
        /// is not recognised as a new instance here.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            switch (str)
            {
                case "PTH":
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Emits PTH, VARs, role-pathway children and OBXs in the order Parser reads them, so the
        /// output keeps the order the parser requires.
        /// </summary>
        protected override string StructureToString(Char fieldSeperator, Char[] encodingChars)
        {
			StringBuilder hl7StructureBuilder = new StringBuilder();
			StringBuilder hl7Builder = new StringBuilder();
			char cr = '\r';
            if(pathway != null)
            {
                    hl7StructureBuilder.Append(cr + pathway.ToString(fieldSeperator, encodingChars));
            }
            if(variancePathway != null && variancePathway.Count() != 0)
            {
                foreach(VAR_Segment seg in variancePathway)
                {
                    hl7Builder.Append(cr);
                    hl7Builder.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                hl7StructureBuilder.Append(hl7Builder);
				// The builder shared by all lists must be reset after each one. Otherwise the next
				// list's segments would be appended after the previous list's content, and that
				// content would be written a second time. For example, two VARs followed by one
				// role child would emit the VARs twice.
				hl7Builder = new StringBuilder();
            }
            if(rolePathway != null && rolePathway.Count() != 0)
            {
                foreach(CCU_I20_PATHWAY_ROLE_PATHWAY_Structure seg in rolePathway)
                {
                    // No '\r' is added before a child, so each child's string has to supply its
                    // own separators for the segments to stay apart.
                    hl7Builder.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                hl7StructureBuilder.Append(hl7Builder);
				hl7Builder = new StringBuilder();
            }
            if(observationResult != null && observationResult.Count() != 0)
            {
                foreach(OBX_Segment seg in observationResult)
                {
                    hl7Builder.Append(cr);
                    hl7Builder.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                hl7StructureBuilder.Append(hl7Builder);
				hl7Builder = new StringBuilder();
            }
			return hl7StructureBuilder.ToString();
        }
    }
    /// <summary>
    /// Clinical-history role object: one optional ROL followed by one optional PRD, with no
    /// repeats.
    /// </summary>
    public class CCI_I22_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure : Structure
    {
        ROL_Segment _roleClinicalHistory;
        PRD_Segment _providerDataClinicalHistory;
        public ROL_Segment roleClinicalHistory {
            get{return _roleClinicalHistory;}
            set{_roleClinicalHistory = value;}
        }
        public PRD_Segment providerDataClinicalHistory {
            get{return _providerDataClinicalHistory;}
            set{_providerDataClinicalHistory = value;}
        }
        public CCI_I22_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure()
        {
        }
        public CCI_I22_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure(String[] segments)
        {
            this.StructureParser(segments,
                                 '|',
                                 new char[] { '^', '~', '\\', '&' });
        }
        public CCI_I22_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure(String[] segments,
                                                                                  Char fieldSeperator,
                                                                                  Char[] encodingChars)
        {
            this.StructureParser(segments,
                                 fieldSeperator,
                                 encodingChars);
        }
        /// <summary>
        /// Takes a ROL at index 0 if present, then a PRD at the current index if present. Each is
        /// read at most once, so a second ROL or any other ID ends parsing. Example: ["PRD|x"]
        /// leaves roleClinicalHistory unchanged and fills providerDataClinicalHistory.
        /// </summary>
        protected override void Parser(string[] segments, Char fieldSeperator, Char[] encodingChars)
        {
            int i = 0;
            // Needs a non-empty array whose first element has at least three characters.
            string next = segments[i].Substring(0, 3);
            if (next == "ROL")
            {
                roleClinicalHistory = new ROL_Segment(segments[i++],
                                                      fieldSeperator, 
                                                      encodingChars);
                next = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (next == "PRD")
            {
                providerDataClinicalHistory = new PRD_Segment(segments[i++],
                                                      fieldSeperator, 
                                                      encodingChars);
                next = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
        }
        /// <summary>
        /// Both IDs belong to this group; a parent uses them to find where it ends.
        /// </summary>
        public static bool Contains(string str)
        {
            switch(str)
            {
                case "ROL":
                    return true;
                case "PRD":
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// ROL is the only ID that opens an instance.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            switch (str)
            {
                case "ROL":
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Writes ROL then PRD, each with a leading '\r', skipping whichever is null; an empty
        /// instance gives "".
        /// </summary>
        protected override string StructureToString(Char fieldSeperator, Char[] encodingChars)
        {
			StringBuilder hl7StructureBuilder = new StringBuilder();
			StringBuilder hl7Builder = new StringBuilder();
			char cr = '\r';
            if(roleClinicalHistory != null)
            {
                    hl7StructureBuilder.Append(cr + roleClinicalHistory.ToString(fieldSeperator, encodingChars));
            }
            if(providerDataClinicalHistory != null)
            {
                    hl7StructureBuilder.Append(cr + providerDataClinicalHistory.ToString(fieldSeperator, encodingChars));
            }
			return hl7StructureBuilder.ToString();
        }
    }
    /// <summary>
    /// Detail object made of twelve single, optional segments, each held in its own property; none
    /// repeats.
    /// </summary>
    public class CCI_I22_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure : Structure
    {
        OBR_Segment _observation;
        ODS_Segment _dietaryOrderSupplPrefer;
        PR1_Segment _procedure;
        RF1_Segment _referralInformation;
        AL1_Segment _allergyInformation;
        IAM_Segment _patientAdverseReactionInformation;
        ACC_Segment _accidentInformation;
        RMI_Segment _riskManagementIncident;
        DB1_Segment _disabilityInformation;
        DG1_Segment _diagnosis;
        DRG_Segment _diagnosisRelatedGroup;
        PDA_Segment _patientDeathAndAutopsy;
        public OBR_Segment observation {
            get{return _observation;}
            set{_observation = value;}
        }
        public ODS_Segment dietaryOrderSupplPrefer {
            get{return _dietaryOrderSupplPrefer;}
            set{_dietaryOrderSupplPrefer = value;}
        }
        public PR1_Segment procedure {
            get{return _procedure;}
            set{_procedure = value;}
        }
        public RF1_Segment referralInformation {
            get{return _referralInformation;}
            set{_referralInformation = value;}
        }
        public AL1_Segment allergyInformation {
            get{return _allergyInformation;}
            set{_allergyInformation = value;}
        }
        public IAM_Segment patientAdverseReactionInformation {
            get{return _patientAdverseReactionInformation;}
            set{_patientAdverseReactionInformation = value;}
        }
        public ACC_Segment accidentInformation {
            get{return _accidentInformation;}
            set{_accidentInformation = value;}
        }
        public RMI_Segment riskManagementIncident {
            get{return _riskManagementIncident;}
            set{_riskManagementIncident = value;}
        }
        public DB1_Segment disabilityInformation {
            get{return _disabilityInformation;}
            set{_disabilityInformation = value;}
        }
        public DG1_Segment diagnosis {
            get{return _diagnosis;}
            set{_diagnosis = value;}
        }
        public DRG_Segment diagnosisRelatedGroup {
            get{return _diagnosisRelatedGroup;}
            set{_diagnosisRelatedGroup = value;}
        }
        public PDA_Segment patientDeathAndAutopsy {
            get{return _patientDeathAndAutopsy;}
            set{_patientDeathAndAutopsy = value;}
        }
        public CCI_I22_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure()
        {
        }
        public CCI_I22_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure(String[] segments)
        {
            this.StructureParser(segments,
                                 '|',
                                 new char[] { '^', '~', '\\', '&' });
        }
        public CCI_I22_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure(String[] segments,
                                                                                  Char fieldSeperator,
                                                                                  Char[] encodingChars)
        {
            this.StructureParser(segments,
                                 fieldSeperator,
                                 encodingChars);
        }
        /// <summary>
        /// Checks the twelve IDs once each in a fixed order (OBR, ODS, PR1, RF1, AL1, IAM, ACC,
        /// RMI, DB1, DG1, DRG, PDA) and consumes the current segment when it matches. Any of them
        /// may be missing, but those present must follow that order. A segment whose check has
        /// already passed is left unread, along with everything after it. Example: ["AL1|a",
        /// "DG1|b", "AL1|c"] fills allergyInformation and diagnosis and leaves the second AL1
        /// unread, since the AL1 check came before DG1.
        /// </summary>
        protected override void Parser(string[] segments, Char fieldSeperator, Char[] encodingChars)
        {
            int i = 0;
            // Needs a non-empty array whose first element has at least three characters.
            string next = segments[i].Substring(0, 3);
            // If the first segment is not an OBR, observation keeps its current value and the same
            // segment is tested against ODS next.
            if (next == "OBR")
            {
                observation = new OBR_Segment(segments[i++],
                                                      fieldSeperator, 
                                                      encodingChars);
                next = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (next == "ODS")
            {
                dietaryOrderSupplPrefer = new ODS_Segment(segments[i++],
                                                      fieldSeperator, 
                                                      encodingChars);
                next = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (next == "PR1")
            {
                procedure = new PR1_Segment(segments[i++],
                                                      fieldSeperator, 
                                                      encodingChars);
                next = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (next == "RF1")
            {
                referralInformation = new RF1_Segment(segments[i++],
                                                      fieldSeperator, 
                                                      encodingChars);
                next = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (next == "AL1")
            {
                allergyInformation = new AL1_Segment(segments[i++],
                                                      fieldSeperator, 
                                                      encodingChars);
                next = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (next == "IAM")
            {
                patientAdverseReactionInformation = new IAM_Segment(segments[i++],
                                                      fieldSeperator, 
                                                      encodingChars);
                next = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (next == "ACC")
            {
                accidentInformation = new ACC_Segment(segments[i++],
                                                      fieldSeperator, 
                                                      encodingChars);
                next = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (next == "RMI")
            {
                riskManagementIncident = new RMI_Segment(segments[i++],
                                                      fieldSeperator, 
                                                      encodingChars);
                next = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (next == "DB1")
            {
                disabilityInformation = new DB1_Segment(segments[i++],
                                                      fieldSeperator, 
                                                      encodingChars);
                next = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (next == "DG1")
            {
                diagnosis = new DG1_Segment(segments[i++],
                                                      fieldSeperator, 
                                                      encodingChars);
                next = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (next == "DRG")
            {
                diagnosisRelatedGroup = new DRG_Segment(segments[i++],
                                                      fieldSeperator, 
                                                      encodingChars);
                next = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (next == "PDA")
            {
                patientDeathAndAutopsy = new PDA_Segment(segments[i++],
                                                      fieldSeperator, 
                                                      encodingChars);
                next = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
        }
        /// <summary>
        /// All twelve IDs belong to the group; a parent uses them to see where it ends.
        /// </summary>
        public static bool Contains(string str)
        {
            switch(str)
            {
                case "OBR":
                    return true;
                case "ODS":
                    return true;
                case "PR1":
                    return true;
                case "RF1":
                    return true;
                case "AL1":
                    return true;
                case "IAM":
                    return true;
                case "ACC":
                    return true;
                case "RMI":
                    return true;
                case "DB1":
                    return true;
                case "DG1":
                    return true;
                case "DRG":
                    return true;
                case "PDA":
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Only OBR starts an instance. A detail object that begins with any of the other eleven
        /// IDs is not treated as a new one.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            switch (str)
            {
                case "OBR":
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Writes the segments that are present in the same fixed order Parser checks them, each
        /// after a '\r', so the output keeps the order the parser requires. Null members are
        /// skipped.
        /// </summary>
        protected override string StructureToString(Char fieldSeperator, Char[] encodingChars)
        {
			StringBuilder hl7StructureBuilder = new StringBuilder();
			StringBuilder hl7Builder = new StringBuilder();
			char cr = '\r';
            if(observation != null)
            {
                    hl7StructureBuilder.Append(cr + observation.ToString(fieldSeperator, encodingChars));
            }
            if(dietaryOrderSupplPrefer != null)
            {
                    hl7StructureBuilder.Append(cr + dietaryOrderSupplPrefer.ToString(fieldSeperator, encodingChars));
            }
            if(procedure != null)
            {
                    hl7StructureBuilder.Append(cr + procedure.ToString(fieldSeperator, encodingChars));
            }
            if(referralInformation != null)
            {
                    hl7StructureBuilder.Append(cr + referralInformation.ToString(fieldSeperator, encodingChars));
            }
            if(allergyInformation != null)
            {
                    hl7StructureBuilder.Append(cr + allergyInformation.ToString(fieldSeperator, encodingChars));
            }
            if(patientAdverseReactionInformation != null)
            {
                    hl7StructureBuilder.Append(cr + patientAdverseReactionInformation.ToString(fieldSeperator, encodingChars));
            }
            if(accidentInformation != null)
            {
                    hl7StructureBuilder.Append(cr + accidentInformation.ToString(fieldSeperator, encodingChars));
            }
            if(riskManagementIncident != null)
            {
                    hl7StructureBuilder.Append(cr + riskManagementIncident.ToString(fieldSeperator, encodingChars));
            }
            if(disabilityInformation != null)
            {
                    hl7StructureBuilder.Append(cr + disabilityInformation.ToString(fieldSeperator, encodingChars));
            }
            if(diagnosis != null)
            {
                    hl7StructureBuilder.Append(cr + diagnosis.ToString(fieldSeperator, encodingChars));
            }
            if(diagnosisRelatedGroup != null)
            {
                    hl7StructureBuilder.Append(cr + diagnosisRelatedGroup.ToString(fieldSeperator, encodingChars));
            }
            if(patientDeathAndAutopsy != null)
            {
                    hl7StructureBuilder.Append(cr + patientDeathAndAutopsy.ToString(fieldSeperator, encodingChars));
            }
			return hl7StructureBuilder.ToString();
        }
    }
}
