/*
 * Maps flat lists of HL7 segment strings onto six message-group classes, and turns those classes
 * back into segment text. Each class is built empty or from a string array, and its constructors
 * pass the array, the field separator and the encoding characters to the base StructureParser. The
 * Parser override walks the array once with a single index, reading the three-letter name at the
 * start of each entry. It consumes segments only in a fixed order, as single segments, runs of
 * repeated segments, or nested group structures. The static Contains and StartOfStructure tests
 * let an enclosing parser decide which names belong to a group and where a repeat of it begins, as
 * the EHC_E01 and EAC_U07 parsers do for their nested groups. StructureToString writes the filled
 * members back in the same order, with the segment terminator constant placed in front of each
 * segment it emits itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

#region HL7
namespace HL7.Structures
{
    /// <summary>
    /// OML_O21_PATIENT_INSURANCE (Structure)
    /// 
    /// OML_O21_PATIENT_INSURANCE refers to the following table : 
    /// IN1
    /// IN2
    /// IN3
    /// </summary>
    
    public class OML_O21_PATIENT_INSURANCE_Structure : Structure
    {
        /// <summary>
        /// Each of the three segments is optional and appears at most once. A field stays null when
        /// its segment is absent from the input, and StructureToString skips null fields.
        /// </summary>
        private global::HL7.Segments.IN1_Segment _insurance;
        private global::HL7.Segments.IN2_Segment _insuranceAdditionalInformation;
        private global::HL7.Segments.IN3_Segment _insuranceAdditionalInformationCertification;

        /// <summary>
        /// IN1
        /// </summary>
        public global::HL7.Segments.IN1_Segment insurance { get { return _insurance; } set { _insurance = value; } }

        /// <summary>
        /// IN2
        /// </summary>
        public global::HL7.Segments.IN2_Segment insuranceAdditionalInformation { get { return _insuranceAdditionalInformation; } set { _insuranceAdditionalInformation = value; } }

        /// <summary>
        /// IN3
        /// </summary>
        public global::HL7.Segments.IN3_Segment insuranceAdditionalInformationCertification { get { return _insuranceAdditionalInformationCertification; } set { _insuranceAdditionalInformationCertification = value; } }

        /// <summary>
        /// Leaves every member null so a caller can fill them through the properties;
        /// StructureToString on a fresh instance yields an empty string.
        /// </summary>
        public OML_O21_PATIENT_INSURANCE_Structure() : base()
        {
        }

        public OML_O21_PATIENT_INSURANCE_Structure(string[] segments)
            : base()
        {
            // Uses the standard HL7 delimiters: '|' between fields, and '^', '~', '\\', '&' as the
            // encoding characters.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Lets a caller pass the delimiters the message actually declares; they go to
        /// StructureParser unchanged.
        /// </summary>
        public OML_O21_PATIENT_INSURANCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base()
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Reads entries from index 0 and accepts IN1, IN2 and IN3 only in that order, each at most
        /// once. Anything after the last match is not parsed, including a repeated or out-of-order
        /// segment. For example, [IN2, IN1] fills only insuranceAdditionalInformation: the IN1
        /// check has already been passed when IN2 is read, and the IN3 check then fails on IN1.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // The segment name is the first three characters. This needs a non-empty array whose
            // first entry has at least three characters; otherwise the indexing or Substring
            // throws.
            String currSegName = segments[i].Substring(0, 3);
            if (currSegName == "IN1")
            {
                // The post-increment passes the current entry and advances i in one step, so i
                // always points at the next unread entry.
                insurance = new global::HL7.Segments.IN1_Segment(segments[i++], fieldSeperator, encodingChars);
                // Past the last entry the name becomes an empty string. That matches none of the
                // later checks, so parsing ends without reading beyond the array.
                currSegName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (currSegName == "IN2")
            {
                insuranceAdditionalInformation = new global::HL7.Segments.IN2_Segment(segments[i++], fieldSeperator, encodingChars);
                currSegName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (currSegName == "IN3")
            {
                insuranceAdditionalInformationCertification = new global::HL7.Segments.IN3_Segment(segments[i++], fieldSeperator, encodingChars);
                currSegName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
        }

        /// <summary>
        /// Reports whether a segment name belongs anywhere in this group, so an enclosing parser
        /// can keep collecting entries for it. The comparison is exact and case-sensitive.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "IN1") { return true; }
            else if (str == "IN2") { return true; }
            else if (str == "IN3") { return true; }
            else return false;
        }

        /// <summary>
        /// Only IN1 opens the group. An IN2 or IN3 with no IN1 before it is still accepted by
        /// Contains but never starts a new repeat.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "IN1") { return true; }
            else return false;
        }

        /// <summary>
        /// Builds the text in parse order. Each present segment is preceded by the terminator, so
        /// the result starts with a terminator rather than ending with one. For example, IN1 and
        /// IN3 set give terminator, IN1 text, terminator, IN3 text; no members set gives an empty
        /// string.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            char segTermChar = HL7Constants.SEGMENT_TERMINATOR_CR;
            if (insurance != null)
            {
                sb.Append(segTermChar + insurance.ToString(fieldSeperator, encodingChars)); // Adds a new segment
            }
            if (insuranceAdditionalInformation != null)
            {
                sb.Append(segTermChar + insuranceAdditionalInformation.ToString(fieldSeperator, encodingChars)); // Adds a new segment
            }
            if (insuranceAdditionalInformationCertification != null)
            {
                sb.Append(segTermChar + insuranceAdditionalInformationCertification.ToString(fieldSeperator, encodingChars)); // Adds a new segment
            }

            return sb.ToString();
        }
    }
}
#endregion






#region HL7
namespace HL7.Structures
{
    /// <summary>
    /// MFN_M16_MATERIAL_ITEM_RECORD_MATERIAL_LOCATION (Structure)
    /// 
    /// MFN_M16_MATERIAL_ITEM_RECORD_MATERIAL_LOCATION refers to the following table : 
    /// IVT
    /// ILT
    /// NTE
    /// </summary>
    
    public class MFN_M16_MATERIAL_ITEM_RECORD_MATERIAL_LOCATION_Structure : Structure
    {
        /// <summary>
        /// IVT is single, while ILT and NTE repeat. After Parser runs, the arrays are non-null but
        /// may be empty. Arrays set through the properties may be null, which StructureToString
        /// allows.
        /// </summary>
        private global::HL7.Segments.IVT_Segment _materialLocation;
        private global::HL7.Segments.ILT_Segment[] _materialLotQuantity;
        private global::HL7.Segments.NTE_Segment[] _notesForIvt;

        /// <summary>
        /// IVT : represents a location where materials are acquired, stored, and dispensed.
        /// </summary>
        public global::HL7.Segments.IVT_Segment materialLocation { get { return _materialLocation; } set { _materialLocation = value; } }

        /// <summary>
        /// ILT
        /// </summary>
        public global::HL7.Segments.ILT_Segment[] materialLotQuantity { get { return _materialLotQuantity; } set { _materialLotQuantity = value; } }

        /// <summary>
        /// NTE
        /// </summary>
        public global::HL7.Segments.NTE_Segment[] notesForIvt { get { return _notesForIvt; } set { _notesForIvt = value; } }

        public MFN_M16_MATERIAL_ITEM_RECORD_MATERIAL_LOCATION_Structure() : base()
        {
        }

        public MFN_M16_MATERIAL_ITEM_RECORD_MATERIAL_LOCATION_Structure(string[] segments)
            : base()
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public MFN_M16_MATERIAL_ITEM_RECORD_MATERIAL_LOCATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base()
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Unlike the single-segment case, the while loops consume every consecutive ILT and then
        /// every consecutive NTE. For [IVT, ILT, ILT, NTE] this yields one location, two lot
        /// quantities and one note. An ILT that appears after an NTE is left unparsed.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            String currSegName = segments[i].Substring(0, 3);
            // The lists collect repeats of unknown count and are copied into arrays at the end.
            List<global::HL7.Segments.ILT_Segment> tmpMaterialLotQuantity = new List<global::HL7.Segments.ILT_Segment>();
            List<global::HL7.Segments.NTE_Segment> tmpNotesForIvt = new List<global::HL7.Segments.NTE_Segment>();
            if (currSegName == "IVT")
            {
                materialLocation = new global::HL7.Segments.IVT_Segment(segments[i++], fieldSeperator, encodingChars);
                currSegName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // A missing IVT does not stop parsing: an array starting with ILT still fills the lot
            // quantities, with materialLocation left null.
            while (currSegName == "ILT")
            {
                tmpMaterialLotQuantity.Add(new global::HL7.Segments.ILT_Segment(segments[i++], fieldSeperator, encodingChars));
                currSegName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            while (currSegName == "NTE")
            {
                tmpNotesForIvt.Add(new global::HL7.Segments.NTE_Segment(segments[i++], fieldSeperator, encodingChars));
                currSegName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // Assigned even when the lists are empty, so after parsing these properties hold
            // zero-length arrays, not null.
            materialLotQuantity = tmpMaterialLotQuantity.ToArray();
            notesForIvt = tmpNotesForIvt.ToArray();
        }

        public static bool Contains(string str)
        {
            if (str == "IVT") { return true; }
            else if (str == "ILT") { return true; }
            else if (str == "NTE") { return true; }
            else return false;
        }

        /// <summary>
        /// Only IVT marks the start of this group; ILT and NTE are members but never begin a
        /// repeat.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "IVT") { return true; }
            else return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            // ssb gathers one repeated array at a time before it is appended to sb.
            StringBuilder ssb = new StringBuilder();
            char segTermChar = HL7Constants.SEGMENT_TERMINATOR_CR;
            if (materialLocation != null)
            {
                sb.Append(segTermChar + materialLocation.ToString(fieldSeperator, encodingChars)); // Adds a new segment
            }
            // Count() here is the LINQ extension on the array, which is why System.Linq is
            // imported. Null and zero-length arrays both emit nothing.
            if (materialLotQuantity != null && materialLotQuantity.Count() != 0)
            {
                foreach (global::HL7.Segments.ILT_Segment item in materialLotQuantity)
                {
                    // Each repeat gets its own leading terminator, matching the format of the
                    // single segment above.
                    ssb.Append(segTermChar);
                    ssb.Append(item.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(ssb); // Appends everything to parent stringbuilder
                ssb = new StringBuilder(); // Resets the context - for reusage of the stringbuilder
            }
            if (notesForIvt != null && notesForIvt.Count() != 0)
            {
                foreach (global::HL7.Segments.NTE_Segment item in notesForIvt)
                {
                    ssb.Append(segTermChar);
                    ssb.Append(item.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(ssb); // Appends everything to parent stringbuilder
                ssb = new StringBuilder(); // Resets the context - for reusage of the stringbuilder
            }

            return sb.ToString();
        }
    }
}
#endregion






#region HL7
namespace HL7.Structures
{
    /// <summary>
    /// MFN_M06_MF_CLIN_STUDY_MF_PHASE_SCHED_DETAIL (Structure)
    /// 
    /// MFN_M06_MF_CLIN_STUDY_MF_PHASE_SCHED_DETAIL refers to the following table : 
    /// CM1
    /// CM2
    /// </summary>
    
    public class MFN_M06_MF_CLIN_STUDY_MF_PHASE_SCHED_DETAIL_Structure : Structure
    {
        /// <summary>
        /// Holds one optional CM1 followed by any number of CM2 entries.
        /// </summary>
        private global::HL7.Segments.CM1_Segment _clinicalStudyPhase;
        private global::HL7.Segments.CM2_Segment[] _clinicalStudySchedule;

        /// <summary>
        /// CM1
        /// </summary>
        public global::HL7.Segments.CM1_Segment clinicalStudyPhase { get { return _clinicalStudyPhase; } set { _clinicalStudyPhase = value; } }

        /// <summary>
        /// CM2
        /// </summary>
        public global::HL7.Segments.CM2_Segment[] clinicalStudySchedule { get { return _clinicalStudySchedule; } set { _clinicalStudySchedule = value; } }

        public MFN_M06_MF_CLIN_STUDY_MF_PHASE_SCHED_DETAIL_Structure() : base()
        {
        }

        public MFN_M06_MF_CLIN_STUDY_MF_PHASE_SCHED_DETAIL_Structure(string[] segments)
            : base()
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public MFN_M06_MF_CLIN_STUDY_MF_PHASE_SCHED_DETAIL_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base()
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Same pattern with one optional CM1, then a run of CM2. For [CM1, CM2, CM2, CM2],
        /// clinicalStudySchedule ends with three elements. For [CM2] alone, clinicalStudyPhase
        /// stays null while the run is still read.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            String currSegName = segments[i].Substring(0, 3);
            List<global::HL7.Segments.CM2_Segment> tmpClinicalStudySchedule = new List<global::HL7.Segments.CM2_Segment>();
            if (currSegName == "CM1")
            {
                clinicalStudyPhase = new global::HL7.Segments.CM1_Segment(segments[i++], fieldSeperator, encodingChars);
                currSegName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            while (currSegName == "CM2")
            {
                tmpClinicalStudySchedule.Add(new global::HL7.Segments.CM2_Segment(segments[i++], fieldSeperator, encodingChars));
                currSegName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // An empty list still yields a zero-length array, so the property is non-null after
            // parsing.
            clinicalStudySchedule = tmpClinicalStudySchedule.ToArray();
        }

        public static bool Contains(string str)
        {
            if (str == "CM1") { return true; }
            else if (str == "CM2") { return true; }
            else return false;
        }

        /// <summary>
        /// CM1 alone marks the start; a CM2 run with no CM1 is recognised only through Contains.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "CM1") { return true; }
            else return false;
        }

        /// <summary>
        /// Output follows the order Parser reads: CM1 first, then each CM2 with its own leading
        /// terminator.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder ssb = new StringBuilder();
            char segTermChar = HL7Constants.SEGMENT_TERMINATOR_CR;
            if (clinicalStudyPhase != null)
            {
                sb.Append(segTermChar + clinicalStudyPhase.ToString(fieldSeperator, encodingChars)); // Adds a new segment
            }
            if (clinicalStudySchedule != null && clinicalStudySchedule.Count() != 0)
            {
                foreach (global::HL7.Segments.CM2_Segment item in clinicalStudySchedule)
                {
                    ssb.Append(segTermChar);
                    ssb.Append(item.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(ssb); // Appends everything to parent stringbuilder
                ssb = new StringBuilder(); // Resets the context - for reusage of the stringbuilder
            }

            return sb.ToString();
        }
    }
}
#endregion






#region HL7
namespace HL7.Structures
{
    /// <summary>
    /// EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION (Structure)
    /// 
    /// EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION refers to the following table : 
    /// PSS
    /// EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP
    /// </summary>
    
    public class EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_Structure : Structure
    {
        private global::HL7.Segments.PSS_Segment _productServiceSection;
        /// <summary>
        /// Holds repeats of a nested group structure rather than of single segments. Each element
        /// is built from the run of entries that make up one repeat.
        /// </summary>
        private EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure[] _productServiceGroup1111;

        /// <summary>
        /// PSS : is used within the product submission message dialogue to identify the specific product credit submission.
        /// </summary>
        public global::HL7.Segments.PSS_Segment productServiceSection { get { return _productServiceSection; } set { _productServiceSection = value; } }

        /// <summary>
        /// EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP
        /// </summary>
        public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure[] productServiceGroup1111 { get { return _productServiceGroup1111; } set { _productServiceGroup1111 = value; } }

        public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_Structure() : base()
        {
        }

        public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_Structure(string[] segments)
            : base()
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base()
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Reads an optional PSS, then splits the following run of group-member entries into
        /// repeats, passing each repeat's raw strings to the nested structure's constructor.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            String currSegName = segments[i].Substring(0, 3);
            List<EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure> tmpProductServiceGroup1111 = new List<EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure>();
            if (currSegName == "PSS")
            {
                productServiceSection = new global::HL7.Segments.PSS_Segment(segments[i++], fieldSeperator, encodingChars);
                currSegName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // Checking membership before the loop keeps the group array empty when no group
            // segment follows the PSS, instead of holding one group with no entries.
            if (EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure.Contains(currSegName))
            {
                // groupMembers holds the raw strings of the repeat being collected; they are
                // parsed only once that repeat is complete.
                List<String> groupMembers = new List<string>();
                while (EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure.Contains(currSegName))
                {
                    // A start-of-group name closes the repeat in progress, but only if it already
                    // has members, so the first start segment does not flush an empty list.
                    // Example: with group names S and T, where only S starts the group, [PSS, S,
                    // T, S, T] gives two groups, [S, T] and [S, T]. [PSS, T, S] gives [T] and [S],
                    // because a leading non-start member still opens the first repeat.
                    if (EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure.StartOfStructure(currSegName) && groupMembers.Count > 0)
                    {
                        tmpProductServiceGroup1111.Add(new EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure(groupMembers.ToArray(), fieldSeperator, encodingChars));
                        groupMembers = new List<String>();
                    }
                    groupMembers.Add(segments[i++]);
                    // When the array runs out, the loop stops at once so the index never passes
                    // the end.
                    if (i < segments.Length)
                    {
                        currSegName = segments[i].Substring(0, 3);
                    }
                    else
                    {
                        currSegName = "";
                        break;
                    }
                }
                // The last repeat has no following start segment to close it, so it is added here
                // after the loop whenever the membership check above passed.
                tmpProductServiceGroup1111.Add(new EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure(groupMembers.ToArray(), fieldSeperator, encodingChars));
            }
            productServiceGroup1111 = tmpProductServiceGroup1111.ToArray();
        }

        /// <summary>
        /// Membership includes every name the nested group accepts, so an enclosing parser also
        /// treats group-only segments as part of this section.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "PSS") { return true; }
            else if (EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure.Contains(str)) { return true; }
            else return false;
        }

        /// <summary>
        /// Only PSS opens this section; group segments without a PSS before them are members but do
        /// not start a new section.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "PSS") { return true; }
            else return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder ssb = new StringBuilder();
            char segTermChar = HL7Constants.SEGMENT_TERMINATOR_CR;
            if (productServiceSection != null)
            {
                sb.Append(segTermChar + productServiceSection.ToString(fieldSeperator, encodingChars)); // Adds a new segment
            }
            if (productServiceGroup1111 != null && productServiceGroup1111.Count() != 0)
            {
                foreach (EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure item in productServiceGroup1111)
                {
                    // No terminator is added here: each group's ToString output is appended
                    // unchanged.
                    ssb.Append(item.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(ssb); // Appends everything to parent stringbuilder
                ssb = new StringBuilder(); // Resets the context - for reusage of the stringbuilder
            }

            return sb.ToString();
        }
    }
}
#endregion






#region HL7
namespace HL7.Structures
{
    /// <summary>
    /// EAC_U07_COMMAND (Structure)
    /// 
    /// EAC_U07_COMMAND refers to the following table : 
    /// ECD
    /// TQ1
    /// EAC_U07_COMMAND_SPECIMEN_CONTAINER
    /// CNS
    /// </summary>
    
    public class EAC_U07_COMMAND_Structure : Structure
    {
        private global::HL7.Segments.ECD_Segment _equipmentCommandDetail;
        private global::HL7.Segments.TQ1_Segment _timingQuantity;
        private global::HL7.Segments.CNS_Segment _clearNotification;
        /// <summary>
        /// A single nested group rather than an array, so at most one specimen container is kept.
        /// </summary>
        private EAC_U07_COMMAND_SPECIMEN_CONTAINER_Structure _specimenContainer;

        /// <summary>
        /// ECD
        /// </summary>
        public global::HL7.Segments.ECD_Segment equipmentCommandDetail { get { return _equipmentCommandDetail; } set { _equipmentCommandDetail = value; } }

        /// <summary>
        /// TQ1
        /// </summary>
        public global::HL7.Segments.TQ1_Segment timingQuantity { get { return _timingQuantity; } set { _timingQuantity = value; } }

        /// <summary>
        /// CNS
        /// </summary>
        public global::HL7.Segments.CNS_Segment clearNotification { get { return _clearNotification; } set { _clearNotification = value; } }

        /// <summary>
        /// EAC_U07_COMMAND_SPECIMEN_CONTAINER
        /// </summary>
        public EAC_U07_COMMAND_SPECIMEN_CONTAINER_Structure specimenContainer { get { return _specimenContainer; } set { _specimenContainer = value; } }

        public EAC_U07_COMMAND_Structure() : base()
        {
        }

        public EAC_U07_COMMAND_Structure(string[] segments)
            : base()
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public EAC_U07_COMMAND_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base()
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Accepts the fixed order ECD, TQ1, specimen container group, CNS; each part is optional
        /// and read at most once.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            String currSegName = segments[i].Substring(0, 3);
            if (currSegName == "ECD")
            {
                equipmentCommandDetail = new global::HL7.Segments.ECD_Segment(segments[i++], fieldSeperator, encodingChars);
                currSegName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (currSegName == "TQ1")
            {
                timingQuantity = new global::HL7.Segments.TQ1_Segment(segments[i++], fieldSeperator, encodingChars);
                currSegName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (EAC_U07_COMMAND_SPECIMEN_CONTAINER_Structure.Contains(currSegName))
            {
                List<String> groupMembers = new List<String>();
                // Unlike the EHC parser, this loop never checks StartOfStructure, so all
                // consecutive group entries go into one container structure. For example, [ECD, X,
                // Y, X] with X and Y group names gives a single container holding all three
                // entries.
                while (EAC_U07_COMMAND_SPECIMEN_CONTAINER_Structure.Contains(currSegName))
                {
                    groupMembers.Add(segments[i++]);
                    if (i < segments.Length)
                    {
                        currSegName = segments[i].Substring(0, 3);
                    }
                    else
                    {
                        currSegName = "";
                        break;
                    }
                }
                // Built only when at least one group entry was found; otherwise specimenContainer
                // stays null and is skipped on output.
                specimenContainer = new EAC_U07_COMMAND_SPECIMEN_CONTAINER_Structure(groupMembers.ToArray(), fieldSeperator, encodingChars);
            }
            // CNS is read only after the container run ends, so a CNS placed before the ECD or TQ1
            // is left unparsed.
            if (currSegName == "CNS")
            {
                clearNotification = new global::HL7.Segments.CNS_Segment(segments[i++], fieldSeperator, encodingChars);
                currSegName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
        }

        public static bool Contains(string str)
        {
            // Includes the nested group's names, so an enclosing parser keeps collecting command
            // entries through the specimen container segments.
            if (str == "ECD") { return true; }
            else if (str == "TQ1") { return true; }
            else if (str == "CNS") { return true; }
            else if (EAC_U07_COMMAND_SPECIMEN_CONTAINER_Structure.Contains(str)) { return true; }
            else return false;
        }

        public static bool StartOfStructure(string str)
        {
            if (str == "ECD") { return true; }
            else return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            char segTermChar = HL7Constants.SEGMENT_TERMINATOR_CR;
            if (equipmentCommandDetail != null)
            {
                sb.Append(segTermChar + equipmentCommandDetail.ToString(fieldSeperator, encodingChars)); // Adds a new segment
            }
            if (timingQuantity != null)
            {
                sb.Append(segTermChar + timingQuantity.ToString(fieldSeperator, encodingChars)); // Adds a new segment
            }
            // The nested structure's text is appended without an added terminator, as with the EHC
            // group repeats.
            if (specimenContainer != null)
            {
                sb.Append(specimenContainer.ToString(fieldSeperator, encodingChars));
            }
            if (clearNotification != null)
            {
                sb.Append(segTermChar + clearNotification.ToString(fieldSeperator, encodingChars)); // Adds a new segment
            }

            return sb.ToString();
        }
    }
}
#endregion






#region HL7
namespace HL7.Structures
{
    /// <summary>
    /// DFT_P11_COMMON_ORDER_ORDER (Structure)
    /// 
    /// DFT_P11_COMMON_ORDER_ORDER refers to the following table : 
    /// OBR
    /// NTE
    /// </summary>
    
    public class DFT_P11_COMMON_ORDER_ORDER_Structure : Structure
    {
        /// <summary>
        /// Holds one optional OBR followed by zero or more NTE notes.
        /// </summary>
        private global::HL7.Segments.OBR_Segment _orderDetailSegment;
        private global::HL7.Segments.NTE_Segment[] _notesAndCommentsOnOrderDetail;

        /// <summary>
        /// OBR
        /// </summary>
        public global::HL7.Segments.OBR_Segment orderDetailSegment { get { return _orderDetailSegment; } set { _orderDetailSegment = value; } }

        /// <summary>
        /// NTE
        /// </summary>
        public global::HL7.Segments.NTE_Segment[] notesAndCommentsOnOrderDetail { get { return _notesAndCommentsOnOrderDetail; } set { _notesAndCommentsOnOrderDetail = value; } }

        public DFT_P11_COMMON_ORDER_ORDER_Structure() : base()
        {
        }

        public DFT_P11_COMMON_ORDER_ORDER_Structure(string[] segments)
            : base()
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public DFT_P11_COMMON_ORDER_ORDER_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base()
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// For [OBR, NTE, NTE] this sets the order detail and a two-element notes array. An NTE
        /// before the OBR is read as a note, and the OBR after it is then left unparsed.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            String currSegName = segments[i].Substring(0, 3);
            List<global::HL7.Segments.NTE_Segment> tmpNotesAndCommentsOnOrderDetail = new List<global::HL7.Segments.NTE_Segment>();
            if (currSegName == "OBR")
            {
                orderDetailSegment = new global::HL7.Segments.OBR_Segment(segments[i++], fieldSeperator, encodingChars);
                currSegName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            while (currSegName == "NTE")
            {
                tmpNotesAndCommentsOnOrderDetail.Add(new global::HL7.Segments.NTE_Segment(segments[i++], fieldSeperator, encodingChars));
                currSegName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // A zero-length array, not null, when no NTE followed.
            notesAndCommentsOnOrderDetail = tmpNotesAndCommentsOnOrderDetail.ToArray();
        }

        public static bool Contains(string str)
        {
            if (str == "OBR") { return true; }
            else if (str == "NTE") { return true; }
            else return false;
        }

        /// <summary>
        /// OBR starts the group, so an enclosing parser can split consecutive orders at each OBR.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "OBR") { return true; }
            else return false;
        }

        /// <summary>
        /// Writes the OBR and then every note, each preceded by the terminator. A null or empty
        /// notes array adds nothing.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder ssb = new StringBuilder();
            char segTermChar = HL7Constants.SEGMENT_TERMINATOR_CR;
            if (orderDetailSegment != null)
            {
                sb.Append(segTermChar + orderDetailSegment.ToString(fieldSeperator, encodingChars)); // Adds a new segment
            }
            if (notesAndCommentsOnOrderDetail != null && notesAndCommentsOnOrderDetail.Count() != 0)
            {
                foreach (global::HL7.Segments.NTE_Segment item in notesAndCommentsOnOrderDetail)
                {
                    ssb.Append(segTermChar);
                    ssb.Append(item.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(ssb); // Appends everything to parent stringbuilder
                ssb = new StringBuilder(); // Resets the context - for reusage of the stringbuilder
            }

            return sb.ToString();
        }
    }
}
#endregion
