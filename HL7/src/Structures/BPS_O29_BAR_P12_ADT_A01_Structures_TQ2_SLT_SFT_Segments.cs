/*
 * Converts HL7 v2 segment groups and three segment types between delimited text and typed objects.
 * Each structure class walks an array of segment strings from index 0. At each step it reads the
 * three-character ID of the current line to decide whether to build the next member, so members
 * must arrive in their fixed order. Its static Contains and StartOfStructure predicates say which
 * IDs belong to the group and which one opens it. Each segment class splits one line into
 * positional fields, builds a typed value for every non-empty field, and writes the fields back
 * after the segment ID, leaving out trailing empty fields.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    /// <summary>
    /// Group of an optional PV1 segment followed by an optional PV2 segment; a member stays null
    /// when its segment is absent from the parsed input.
    /// </summary>
    public class BPS_O29_PATIENT_PATIENT_VISIT_Structure : Structure
    {
        private HL7.Segments.PV1_Segment _patientVisit;
        private HL7.Segments.PV2_Segment _patientVisitAdditionalInfo;
        public HL7.Segments.PV1_Segment patientVisit { get => _patientVisit; set => _patientVisit = value; }
        public HL7.Segments.PV2_Segment patientVisitAdditionalInfo { get => _patientVisitAdditionalInfo; set => _patientVisitAdditionalInfo = value; }

        public BPS_O29_PATIENT_PATIENT_VISIT_Structure() { }
        /// <summary>
        /// Uses '|' as the field separator and "^~\&amp;" as the encoding characters. Code reads
        /// this array by index (for example encodingChars[REPETITION_SEPERATOR]), so the order of
        /// its entries matters.
        /// </summary>
        public BPS_O29_PATIENT_PATIENT_VISIT_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }
        public BPS_O29_PATIENT_PATIENT_VISIT_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // i is the cursor into segments; only an accepted segment advances it, and segments
            // after the last accepted one are never looked at.
            int i = 0;
            // The array must be non-empty and its first entry at least three characters long;
            // otherwise the index or Substring call throws instead of returning an empty group.
            string curSegHl = segments[i].Substring(0, 3);
            // After consuming a line, the lookahead ID is recomputed. Past the end of the array it
            // becomes "", which matches no ID, so the later checks do nothing. A following line
            // shorter than three characters would throw here.
            if (curSegHl == "PV1") { patientVisit = new HL7.Segments.PV1_Segment(segments[i++], fieldSeperator, encodingChars); curSegHl = (i < segments.Length) ? segments[i].Substring(0, 3) : ""; }
            // PV2 is accepted even when PV1 was absent. For ["PV2|…", "OBX|…"], patientVisit stays
            // null, patientVisitAdditionalInfo is set, and the OBX line is left alone.
            if (curSegHl == "PV2") { patientVisitAdditionalInfo = new HL7.Segments.PV2_Segment(segments[i++], fieldSeperator, encodingChars); curSegHl = (i < segments.Length) ? segments[i].Substring(0, 3) : ""; }
        }

        /// <summary>
        /// Case-sensitive exact match on the three-character ID: true for PV1 and PV2 only.
        /// </summary>
        public static bool Contains(string str) { if (str == "PV1") return true; else if (str == "PV2") return true; else return false; }
        /// <summary>
        /// Only PV1 opens the group, so a PV2 line on its own does not count as the start of one.
        /// </summary>
        public static bool StartOfStructure(string str) { if (str == "PV1") return true; else return false; }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder tsb = new StringBuilder();
            char cr = (char)HL7Constants.ASCII_CR;

            // Each present segment is preceded, not followed, by a carriage return. The result
            // starts with CR and has none at the end, and it is "" when both members are null.
            if (patientVisit != null) { sb.Append(cr + patientVisit.ToString(fieldSeperator, encodingChars)); }
            if (patientVisitAdditionalInfo != null) { sb.Append(cr + patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars)); }

            return sb.ToString();
        }
    }

    /// <summary>
    /// Group of an optional PR1 segment followed by any number of consecutive ROL segments.
    /// </summary>
    public class BAR_P12_PROCEDURE_Structure : Structure
    {
        private HL7.Segments.PR1_Segment _procedures;
        private HL7.Segments.ROL_Segment[] _role;
        public HL7.Segments.PR1_Segment procedures { get => _procedures; set => _procedures = value; }
        public HL7.Segments.ROL_Segment[] role { get => _role; set => _role = value; }

        public BAR_P12_PROCEDURE_Structure() { }
        public BAR_P12_PROCEDURE_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }
        public BAR_P12_PROCEDURE_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            string curSegHl = segments[i].Substring(0, 3);
            // Collects ROL segments in input order until the run of ROL lines ends.
            List<HL7.Segments.ROL_Segment> roleTempList = new List<HL7.Segments.ROL_Segment>();

            if (curSegHl == "PR1") { procedures = new HL7.Segments.PR1_Segment(segments[i++], fieldSeperator, encodingChars); curSegHl = (i < segments.Length) ? segments[i].Substring(0, 3) : ""; }

            // Consumes every consecutive ROL line. For ["PR1|…", "ROL|…", "ROL|…", "PR1|…"],
            // procedures is set, two roles are read, and i stops at 3, leaving the second PR1
            // untouched.
            while (curSegHl == "ROL") { roleTempList.Add(new HL7.Segments.ROL_Segment(segments[i++], fieldSeperator, encodingChars)); curSegHl = (i < segments.Length) ? segments[i].Substring(0, 3) : ""; }
            // After parsing, role is never null: it is an empty array when no ROL line follows.
            role = roleTempList.ToArray();
        }

        /// <summary>
        /// Case-sensitive exact match: PR1 and ROL belong to the group, and no other ID does.
        /// </summary>
        public static bool Contains(string str) { if (str == "PR1") return true; else if (str == "ROL") return true; else return false; }
        /// <summary>
        /// A ROL line alone does not start a group; only PR1 does.
        /// </summary>
        public static bool StartOfStructure(string str) { if (str == "PR1") return true; else return false; }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder tsb = new StringBuilder();
            char cr = (char)HL7Constants.ASCII_CR;

            if (procedures != null) { sb.Append(cr + procedures.ToString(fieldSeperator, encodingChars)); }
            // Each ROL line is prefixed with a carriage return in array order. A null or empty
            // array adds nothing, so with no PR1 either the result is "".
            if (role != null && role.Count() != 0) { foreach (HL7.Segments.ROL_Segment curSeg in role) { tsb.Append(cr); tsb.Append(curSeg.ToString(fieldSeperator, encodingChars)); } sb.Append(tsb); tsb = new StringBuilder(); }

            return sb.ToString();
        }
    }

    /// <summary>
    /// Same member layout and the same parsing and writing code as BAR_P12_PROCEDURE_Structure, but
    /// a separate type, so an edit to one class does not reach the other.
    /// </summary>
    public class ADT_A01_PROCEDURE_Structure : Structure
    {
        private HL7.Segments.PR1_Segment _procedures;
        private HL7.Segments.ROL_Segment[] _role;
        public HL7.Segments.PR1_Segment procedures { get => _procedures; set => _procedures = value; }
        public HL7.Segments.ROL_Segment[] role { get => _role; set => _role = value; }

        public ADT_A01_PROCEDURE_Structure() { }
        public ADT_A01_PROCEDURE_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }
        public ADT_A01_PROCEDURE_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // Same precondition as the other groups: a non-empty array whose first entry has at
            // least three characters.
            string curSegHl = segments[i].Substring(0, 3);
            List<HL7.Segments.ROL_Segment> roleTempList = new List<HL7.Segments.ROL_Segment>();

            if (curSegHl == "PR1") { procedures = new HL7.Segments.PR1_Segment(segments[i++], fieldSeperator, encodingChars); curSegHl = (i < segments.Length) ? segments[i].Substring(0, 3) : ""; }

            // Consumes consecutive ROL lines and stops at the first other ID or at the end of the
            // array.
            while (curSegHl == "ROL") { roleTempList.Add(new HL7.Segments.ROL_Segment(segments[i++], fieldSeperator, encodingChars)); curSegHl = (i < segments.Length) ? segments[i].Substring(0, 3) : ""; }
            // role is an empty array, not null, when no ROL line follows.
            role = roleTempList.ToArray();
        }

        public static bool Contains(string str) { if (str == "PR1") return true; else if (str == "ROL") return true; else return false; }
        public static bool StartOfStructure(string str) { if (str == "PR1") return true; else return false; }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder tsb = new StringBuilder();
            char cr = (char)HL7Constants.ASCII_CR;

            if (procedures != null) { sb.Append(cr + procedures.ToString(fieldSeperator, encodingChars)); }
            // A null or empty role array writes nothing; otherwise every ROL line gets its own
            // leading carriage return.
            if (role != null && role.Count() != 0) { foreach (HL7.Segments.ROL_Segment curSeg in role) { tsb.Append(cr); tsb.Append(curSeg.ToString(fieldSeperator, encodingChars)); } sb.Append(tsb); tsb = new StringBuilder(); }

            return sb.ToString();
        }
    }
}

namespace HL7.Segments
{
    /// <summary>
    /// TQ2 segment with ten positional fields. Fields 3 to 5 repeat and are held as arrays; the
    /// rest hold at most one value.
    /// </summary>
    public class TQ2_Segment : Segment
    {
        private HL7.DataTypes.SI_DataType _setIdTq2;
        private HL7.DataTypes.ID_DataType _sequenceResultsFlag;
        private HL7.DataTypes.EI_DataType[] _relatedPlacerNumber;
        private HL7.DataTypes.EI_DataType[] _relatedFillerNumber;
        private HL7.DataTypes.EI_DataType[] _relatedPlacerGroupNumber;
        private HL7.DataTypes.ID_DataType _sequenceConditionCode;
        private HL7.DataTypes.ID_DataType _cyclicEntryExitIndicator;
        private HL7.DataTypes.CQ_DataType _sequenceConditionTimeInterval;
        private HL7.DataTypes.NM_DataType _cyclicGroupMaximumNumberOfRepeats;
        private HL7.DataTypes.ID_DataType _specialServiceRequestRelationship;
        public HL7.DataTypes.SI_DataType setIdTq2 { get => _setIdTq2; set => _setIdTq2 = value; }
        public HL7.DataTypes.ID_DataType sequenceResultsFlag { get => _sequenceResultsFlag; set => _sequenceResultsFlag = value; }
        public HL7.DataTypes.EI_DataType[] relatedPlacerNumber { get => _relatedPlacerNumber; set => _relatedPlacerNumber = value; }
        public HL7.DataTypes.EI_DataType[] relatedFillerNumber { get => _relatedFillerNumber; set => _relatedFillerNumber = value; }
        public HL7.DataTypes.EI_DataType[] relatedPlacerGroupNumber { get => _relatedPlacerGroupNumber; set => _relatedPlacerGroupNumber = value; }
        public HL7.DataTypes.ID_DataType sequenceConditionCode { get => _sequenceConditionCode; set => _sequenceConditionCode = value; }
        public HL7.DataTypes.ID_DataType cyclicEntryExitIndicator { get => _cyclicEntryExitIndicator; set => _cyclicEntryExitIndicator = value; }
        public HL7.DataTypes.CQ_DataType sequenceConditionTimeInterval { get => _sequenceConditionTimeInterval; set => _sequenceConditionTimeInterval = value; }
        public HL7.DataTypes.NM_DataType cyclicGroupMaximumNumberOfRepeats { get => _cyclicGroupMaximumNumberOfRepeats; set => _cyclicGroupMaximumNumberOfRepeats = value; }
        public HL7.DataTypes.ID_DataType specialServiceRequestRelationship { get => _specialServiceRequestRelationship; set => _specialServiceRequestRelationship = value; }

        public TQ2_Segment() { }
        public TQ2_Segment(string str) { SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' }); }
        public TQ2_Segment(string str, char fieldSeperator, char[] encodingChars) { SegmentParser(str, fieldSeperator, encodingChars); }

        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Temporary lists gather the repetitions of the three repeating fields; they become
            // arrays after the loop.
            List<HL7.DataTypes.EI_DataType> relatedPlacerNumberTempList = new List<HL7.DataTypes.EI_DataType>();
            List<HL7.DataTypes.EI_DataType> relatedFillerNumberTempList = new List<HL7.DataTypes.EI_DataType>();
            List<HL7.DataTypes.EI_DataType> relatedPlacerGroupNumberTempList = new List<HL7.DataTypes.EI_DataType>();
            // part[0] is the first field after the segment ID, as case 0 assigns the set ID. An
            // empty field leaves its property null (or its list empty), and fields past index 9
            // fall through the switch and are dropped.
            string[] part = RemoveSegHeadAndSplit(str, fieldSeperator);
            // Each of the three list-valued fields receives one element per repetition: the field
            // text is split on encodingChars[REPETITION_SEPERATOR], the separator the writer joins them with.
            for (int i = 0; i < part.Length; i++) { if (part[i] != "") { switch (i) { case 0: setIdTq2 = new HL7.DataTypes.SI_DataType(part[i], encodingChars, false); break; case 1: sequenceResultsFlag = new HL7.DataTypes.ID_DataType(part[i], encodingChars, false); break; case 2: foreach (string rep in part[i].Split(encodingChars[REPETITION_SEPERATOR])) relatedPlacerNumberTempList.Add(new HL7.DataTypes.EI_DataType(rep, encodingChars, false)); break; case 3: foreach (string rep in part[i].Split(encodingChars[REPETITION_SEPERATOR])) relatedFillerNumberTempList.Add(new HL7.DataTypes.EI_DataType(rep, encodingChars, false)); break; case 4: foreach (string rep in part[i].Split(encodingChars[REPETITION_SEPERATOR])) relatedPlacerGroupNumberTempList.Add(new HL7.DataTypes.EI_DataType(rep, encodingChars, false)); break; case 5: sequenceConditionCode = new HL7.DataTypes.ID_DataType(part[i], encodingChars, false); break; case 6: cyclicEntryExitIndicator = new HL7.DataTypes.ID_DataType(part[i], encodingChars, false); break; case 7: sequenceConditionTimeInterval = new HL7.DataTypes.CQ_DataType(part[i], encodingChars, false); break; case 8: cyclicGroupMaximumNumberOfRepeats = new HL7.DataTypes.NM_DataType(part[i], encodingChars, false); break; case 9: specialServiceRequestRelationship = new HL7.DataTypes.ID_DataType(part[i], encodingChars, false); break; } } }
            // The three arrays are always non-null after parsing, even when their fields were
            // empty or absent from the line.
            relatedPlacerNumber = relatedPlacerNumberTempList.ToArray();
            relatedFillerNumber = relatedFillerNumberTempList.ToArray();
            relatedPlacerGroupNumber = relatedPlacerGroupNumberTempList.ToArray();
        }

        /// <summary>
        /// Builds the line with pending separators. For a null field, tsb keeps a separator but sb
        /// is not written. The next non-null field flushes those separators together with its own
        /// value. For example, with set ID "1" and sequenceConditionCode "X" only, the result is
        /// "TQ2|1|||||X", with X in field six, and nothing follows it.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder tsb = new StringBuilder();
            char cs = fieldSeperator;
            // The header already carries the separator that precedes field one.
            sb.Append("TQ2" + cs);

            // The first field gets no leading separator because the header already ends with one,
            // and adds none when it is null.
            if (setIdTq2 != null) { tsb.Append(setIdTq2.ToString(encodingChars, false)); sb.Append(tsb); tsb = new StringBuilder(); }
            // This opens the pending-separator run that a later non-null field flushes into sb.
            if (sequenceResultsFlag != null) { tsb.Append(cs); tsb.Append(sequenceResultsFlag.ToString(encodingChars, false)); sb.Append(tsb); tsb = new StringBuilder(); } else { tsb.Append(cs); }
            // Repetitions are joined with encodingChars[REPETITION_SEPERATOR]. For two identifiers A and B, the field
            // becomes "A~B" with the default delimiters. An empty array is handled like null: it
            // only adds a pending separator.
            if (relatedPlacerNumber != null && relatedPlacerNumber.Count() != 0) { tsb.Append(cs); sb.Append(tsb); tsb = new StringBuilder(); foreach (HL7.DataTypes.EI_DataType curEi in relatedPlacerNumber) { if (tsb.Length != 0) tsb.Append(encodingChars[REPETITION_SEPERATOR]); tsb.Append(curEi.ToString(encodingChars, false)); } sb.Append(tsb); tsb = new StringBuilder(); } else { tsb.Append(cs); }
            if (relatedFillerNumber != null && relatedFillerNumber.Count() != 0) { tsb.Append(cs); sb.Append(tsb); tsb = new StringBuilder(); foreach (HL7.DataTypes.EI_DataType curEi in relatedFillerNumber) { if (tsb.Length != 0) tsb.Append(encodingChars[REPETITION_SEPERATOR]); tsb.Append(curEi.ToString(encodingChars, false)); } sb.Append(tsb); tsb = new StringBuilder(); } else { tsb.Append(cs); }
            if (relatedPlacerGroupNumber != null && relatedPlacerGroupNumber.Count() != 0) { tsb.Append(cs); sb.Append(tsb); tsb = new StringBuilder(); foreach (HL7.DataTypes.EI_DataType curEi in relatedPlacerGroupNumber) { if (tsb.Length != 0) tsb.Append(encodingChars[REPETITION_SEPERATOR]); tsb.Append(curEi.ToString(encodingChars, false)); } sb.Append(tsb); tsb = new StringBuilder(); } else { tsb.Append(cs); }
            // From here on, the single-valued fields use the same deferred pattern as the second
            // field.
            if (sequenceConditionCode != null) { tsb.Append(cs); tsb.Append(sequenceConditionCode.ToString(encodingChars, false)); sb.Append(tsb); tsb = new StringBuilder(); } else { tsb.Append(cs); }
            if (cyclicEntryExitIndicator != null) { tsb.Append(cs); tsb.Append(cyclicEntryExitIndicator.ToString(encodingChars, false)); sb.Append(tsb); tsb = new StringBuilder(); } else { tsb.Append(cs); }
            if (sequenceConditionTimeInterval != null) { tsb.Append(cs); tsb.Append(sequenceConditionTimeInterval.ToString(encodingChars, false)); sb.Append(tsb); tsb = new StringBuilder(); } else { tsb.Append(cs); }
            if (cyclicGroupMaximumNumberOfRepeats != null) { tsb.Append(cs); tsb.Append(cyclicGroupMaximumNumberOfRepeats.ToString(encodingChars, false)); sb.Append(tsb); tsb = new StringBuilder(); } else { tsb.Append(cs); }
            // If the last field is null, its separator and any still pending ones stay in tsb.
            // Since tsb is never appended after this point, trailing empty fields leave no
            // separators in the output.
            if (specialServiceRequestRelationship != null) { tsb.Append(cs); tsb.Append(specialServiceRequestRelationship.ToString(encodingChars, false)); sb.Append(tsb); tsb = new StringBuilder(); } else { tsb.Append(cs); }

            return sb.ToString();
        }
    }

    /// <summary>
    /// SLT segment with five single-valued positional fields, none repeating.
    /// </summary>
    public class SLT_Segment : Segment
    {
        private HL7.DataTypes.EI_DataType _deviceNumber;
        private HL7.DataTypes.ST_DataType _deviceName;
        private HL7.DataTypes.EI_DataType _lotNumber;
        private HL7.DataTypes.EI_DataType _itemIdentifier;
        private HL7.DataTypes.ST_DataType _barCode;
        public HL7.DataTypes.EI_DataType deviceNumber { get => _deviceNumber; set => _deviceNumber = value; }
        public HL7.DataTypes.ST_DataType deviceName { get => _deviceName; set => _deviceName = value; }
        public HL7.DataTypes.EI_DataType lotNumber { get => _lotNumber; set => _lotNumber = value; }
        public HL7.DataTypes.EI_DataType itemIdentifier { get => _itemIdentifier; set => _itemIdentifier = value; }
        public HL7.DataTypes.ST_DataType barCode { get => _barCode; set => _barCode = value; }

        public SLT_Segment() { }
        public SLT_Segment(string str) { SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' }); }
        public SLT_Segment(string str, char fieldSeperator, char[] encodingChars) { SegmentParser(str, fieldSeperator, encodingChars); }

        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // part[0] is the field right after "SLT", as case 0 assigns the device number.
            string[] part = RemoveSegHeadAndSplit(str, fieldSeperator);
            // Empty fields leave their property null, and fields past index 4 are ignored, so they
            // do not survive a parse-and-write round trip.
            for (int i = 0; i < part.Length; i++) { if (part[i] != "") { switch (i) { case 0: deviceNumber = new HL7.DataTypes.EI_DataType(part[i], encodingChars, false); break; case 1: deviceName = new HL7.DataTypes.ST_DataType(part[i], encodingChars, false); break; case 2: lotNumber = new HL7.DataTypes.EI_DataType(part[i], encodingChars, false); break; case 3: itemIdentifier = new HL7.DataTypes.EI_DataType(part[i], encodingChars, false); break; case 4: barCode = new HL7.DataTypes.ST_DataType(part[i], encodingChars, false); break; } } }
        }

        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder tsb = new StringBuilder();
            char cs = fieldSeperator;
            // Fields are written from index 0 after this header; with every field null the whole
            // result is "SLT|".
            sb.Append("SLT" + cs);

            // The first field adds no separator of its own; a null value here adds nothing at all.
            if (deviceNumber != null) { tsb.Append(deviceNumber.ToString(encodingChars, false)); sb.Append(tsb); tsb = new StringBuilder(); }
            // Null fields from here on only queue a separator in tsb, which the next non-null
            // field flushes.
            if (deviceName != null) { tsb.Append(cs); tsb.Append(deviceName.ToString(encodingChars, false)); sb.Append(tsb); tsb = new StringBuilder(); } else { tsb.Append(cs); }
            if (lotNumber != null) { tsb.Append(cs); tsb.Append(lotNumber.ToString(encodingChars, false)); sb.Append(tsb); tsb = new StringBuilder(); } else { tsb.Append(cs); }
            if (itemIdentifier != null) { tsb.Append(cs); tsb.Append(itemIdentifier.ToString(encodingChars, false)); sb.Append(tsb); tsb = new StringBuilder(); } else { tsb.Append(cs); }
            // Example with only barCode set to "B": three separators queue for fields two to four,
            // this field adds one more, and the line becomes "SLT|||||B", with B in field five.
            if (barCode != null) { tsb.Append(cs); tsb.Append(barCode.ToString(encodingChars, false)); sb.Append(tsb); tsb = new StringBuilder(); } else { tsb.Append(cs); }

            return sb.ToString();
        }
    }

    /// <summary>
    /// SFT segment with six single-valued positional fields: an organization, three strings, a text
    /// value and a date-time.
    /// </summary>
    public class SFT_Segment : Segment
    {
        private HL7.DataTypes.XON_DataType _softwareVendorOrganization;
        private HL7.DataTypes.ST_DataType _softwareCertifiedVersionOrReleaseNumber;
        private HL7.DataTypes.ST_DataType _softwareProductName;
        private HL7.DataTypes.ST_DataType _softwareBinaryId;
        private HL7.DataTypes.TX_DataType _softwareProductInformation;
        private HL7.DataTypes.DTM_DataType _softwareInstallDate;
        public HL7.DataTypes.XON_DataType softwareVendorOrganization { get => _softwareVendorOrganization; set => _softwareVendorOrganization = value; }
        public HL7.DataTypes.ST_DataType softwareCertifiedVersionOrReleaseNumber { get => _softwareCertifiedVersionOrReleaseNumber; set => _softwareCertifiedVersionOrReleaseNumber = value; }
        public HL7.DataTypes.ST_DataType softwareProductName { get => _softwareProductName; set => _softwareProductName = value; }
        public HL7.DataTypes.ST_DataType softwareBinaryId { get => _softwareBinaryId; set => _softwareBinaryId = value; }
        public HL7.DataTypes.TX_DataType softwareProductInformation { get => _softwareProductInformation; set => _softwareProductInformation = value; }
        public HL7.DataTypes.DTM_DataType softwareInstallDate { get => _softwareInstallDate; set => _softwareInstallDate = value; }

        public SFT_Segment() { }
        public SFT_Segment(string str) { SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' }); }
        public SFT_Segment(string str, char fieldSeperator, char[] encodingChars) { SegmentParser(str, fieldSeperator, encodingChars); }

        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // part[0] is the first field after "SFT", matching case 0; empty parts leave their
            // properties null.
            string[] part = RemoveSegHeadAndSplit(str, fieldSeperator);
            // Each non-empty field is parsed into the type tied to its position; indices beyond 5
            // are ignored.
            for (int i = 0; i < part.Length; i++) { if (part[i] != "") { switch (i) { case 0: softwareVendorOrganization = new HL7.DataTypes.XON_DataType(part[i], encodingChars, false); break; case 1: softwareCertifiedVersionOrReleaseNumber = new HL7.DataTypes.ST_DataType(part[i], encodingChars, false); break; case 2: softwareProductName = new HL7.DataTypes.ST_DataType(part[i], encodingChars, false); break; case 3: softwareBinaryId = new HL7.DataTypes.ST_DataType(part[i], encodingChars, false); break; case 4: softwareProductInformation = new HL7.DataTypes.TX_DataType(part[i], encodingChars, false); break; case 5: softwareInstallDate = new HL7.DataTypes.DTM_DataType(part[i], encodingChars, false); break; } } }
        }

        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder tsb = new StringBuilder();
            char cs = fieldSeperator;
            sb.Append("SFT" + cs);

            // In this segment, fields two to four flush their separator into sb immediately even
            // when null; the first adds none, as the header already ends with one. That means at
            // least four separators always follow "SFT", even when every field is null. Only the last two fields defer their separators, so they are
            // dropped when nothing non-null follows them.
            if (softwareVendorOrganization != null) { tsb.Append(softwareVendorOrganization.ToString(encodingChars, false)); sb.Append(tsb); tsb = new StringBuilder(); }
            if (softwareCertifiedVersionOrReleaseNumber != null) { tsb.Append(cs); tsb.Append(softwareCertifiedVersionOrReleaseNumber.ToString(encodingChars, false)); sb.Append(tsb); tsb = new StringBuilder(); } else { tsb.Append(cs); sb.Append(tsb); tsb = new StringBuilder(); }
            if (softwareProductName != null) { tsb.Append(cs); tsb.Append(softwareProductName.ToString(encodingChars, false)); sb.Append(tsb); tsb = new StringBuilder(); } else { tsb.Append(cs); sb.Append(tsb); tsb = new StringBuilder(); }
            if (softwareBinaryId != null) { tsb.Append(cs); tsb.Append(softwareBinaryId.ToString(encodingChars, false)); sb.Append(tsb); tsb = new StringBuilder(); } else { tsb.Append(cs); sb.Append(tsb); tsb = new StringBuilder(); }
            if (softwareProductInformation != null) { tsb.Append(cs); tsb.Append(softwareProductInformation.ToString(encodingChars, false)); sb.Append(tsb); tsb = new StringBuilder(); } else { tsb.Append(cs); }
            // Example with only softwareInstallDate set to "D": fields two to four give "SFT||||",
            // field five queues one separator, and this field flushes it with its own, giving
            // "SFT||||||D".
            if (softwareInstallDate != null) { tsb.Append(cs); tsb.Append(softwareInstallDate.ToString(encodingChars, false)); sb.Append(tsb); tsb = new StringBuilder(); } else { tsb.Append(cs); }

            return sb.ToString();
        }
    }
}
