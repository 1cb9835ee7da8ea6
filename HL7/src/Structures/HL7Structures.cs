/*
 * Parses groups of HL7 segment strings into typed objects and writes them back out as text. The
 * parsing constructors of each Structure subclass call StructureParser, which keeps the raw array
 * and then runs the subclass's Parser override. Parser reads the first three characters of each
 * string as the segment type. It consumes segments in a fixed order, building single segments,
 * arrays of repeated segments, or nested structures from contiguous runs, and it stops at the
 * first type it does not expect. StructureToString rebuilds the text in the same order, with a
 * carriage return before each segment it writes directly, and the static Contains and
 * StartOfStructure helpers tell a parser which types belong to a group and where a new repetition
 * of it begins.
 */
using System;
using System.Collections.Generic;
using System.Text;
using HL7.Segments;
using System.Linq;

namespace HL7.Structures
{
    /// <summary>
    /// Base for every segment group in this file: subclasses override Parser and StructureToString,
    /// whose base versions do nothing and return an empty string.
    /// </summary>
    public class Structure : Core.HL7
    {
        /// <summary>
        /// Holds the same array reference given to StructureParser, not a copy, so later changes to
        /// the caller's array show through here; it also keeps segments that Parser stopped before
        /// reading.
        /// </summary>
        private string[] _originalText;
        public string[] originalStructureText
        {
            get { return _originalText; }
            set { _originalText = value; }
        }

        /// <summary>
        /// Records the raw segments first, then hands the same arguments to the Parser override, so
        /// subclasses only need to implement Parser.
        /// </summary>
        protected virtual void StructureParser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            originalStructureText = segments;
            Parser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Empty by default, so a plain Structure parses nothing and keeps only the raw text.
        /// </summary>
        protected virtual void Parser(string[] segments, char fieldSeperator, char[] encodingChars) { }

        /// <summary>
        /// Serializes with the standard HL7 delimiters: '|' between fields and '^', '~', '\\',
        /// '&amp;' as the encoding characters, in that order.
        /// </summary>
        public override string ToString()
        {
            return ToString('|', new char[] { '^', '~', '\\', '&' });
        }

        public virtual string ToString(char fieldSeperator, char[] encodingChars)
        {
            return (StructureToString(fieldSeperator, encodingChars));
        }

        protected virtual string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            return "";
        }
    }

    /// <summary>
    /// Patient group with an optional PID, PD1, PV1 and PV2 in that order, then any number of OBX
    /// segments and then any number of DG1 segments.
    /// </summary>
    public class SIU_S12_PATIENT_Structure : Structure
    {
        #region PatSegments

        private PID_Segment _idenSeg;
        public PID_Segment patientIdentification
        {
            get { return _idenSeg; }
            set { _idenSeg = value; }
        }

        private PD1_Segment _additionalDemographics;
        public PD1_Segment additionalDemographics
        {
            get { return _additionalDemographics; }
            set { _additionalDemographics = value; }
        }

        private PV1_Segment _visitSeg;
        public PV1_Segment patientVisit
        {
            get { return _visitSeg; }
            set { _visitSeg = value; }
        }

        private PV2_Segment _additionalInfoSeg;
        public PV2_Segment patientVisitAdditionalInfo
        {
            get { return _additionalInfoSeg; }
            set { _additionalInfoSeg = value; }
        }

        /// <summary>
        /// Empty, not null, after parsing when no OBX is present; null only on an instance made
        /// with the parameterless constructor.
        /// </summary>
        private OBX_Segment[] _obsSeg;
        public OBX_Segment[] observationResult
        {
            get { return _obsSeg; }
            set { _obsSeg = value; }
        }

        private DG1_Segment[] _diagnosisSeg;
        public DG1_Segment[] diagnosis
        {
            get { return _diagnosisSeg; }
            set { _diagnosisSeg = value; }
        }
        #endregion

        /// <summary>
        /// Leaves every member null, so a group can be filled in code before ToString is called.
        /// </summary>
        public SIU_S12_PATIENT_Structure() { }

        public SIU_S12_PATIENT_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public SIU_S12_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Walks the array with one index and a lookahead type: each matched segment is built from
        /// segments[index++], then segmentType is refreshed from the next string, or set to "" once
        /// the array is exhausted, so no later check reads past the end. For example, PID, PV1,
        /// OBX, OBX, DG1 fills patientIdentification, patientVisit, two observations and one
        /// diagnosis, and PD1 and PV2 stay null.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            #region Patient

            Int32 index = 0;
            // Requires a non-empty array whose strings each have at least three characters;
            // otherwise indexing or Substring throws.
            string segmentType = segments[index].Substring(0, 3);

            #region Multiple Segments
            List<OBX_Segment> OBXSegmentsTEMP = new List<OBX_Segment>();
            List<DG1_Segment> DG1SegmentsTEMP = new List<DG1_Segment>();
            #endregion

            #region Single Segments
            // Each single segment is optional and taken at most once; a second PID here matches no
            // later check and ends parsing.
            if (segmentType == "PID")
            {
                patientIdentification = new PID_Segment(segments[index++], fieldSeperator, encodingChars);
                segmentType = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }

            if (segmentType == "PD1")
            {
                additionalDemographics = new PD1_Segment(segments[index++], fieldSeperator, encodingChars);
                segmentType = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }

            if (segmentType == "PV1")
            {
                patientVisit = new PV1_Segment(segments[index++], fieldSeperator, encodingChars);
                segmentType = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }

            if (segmentType == "PV2")
            {
                patientVisitAdditionalInfo = new PV2_Segment(segments[index++], fieldSeperator, encodingChars);
                segmentType = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }

            #endregion

            #region Multiple Segments

            // Repeating segments must be contiguous, with OBX before DG1: an OBX that follows a
            // DG1 ends parsing, and it and everything after it are left only in
            // originalStructureText.
            while (segmentType == "OBX")
            {
                OBXSegmentsTEMP.Add(new OBX_Segment(segments[index++], fieldSeperator, encodingChars));
                segmentType = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }

            while (segmentType == "DG1")
            {
                DG1SegmentsTEMP.Add(new DG1_Segment(segments[index++], fieldSeperator, encodingChars));
                segmentType = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }

            // Lists are converted even when empty, so both arrays are non-null after parsing.
            observationResult = OBXSegmentsTEMP.ToArray();
            diagnosis = DG1SegmentsTEMP.ToArray();

            #endregion

            #endregion
        }

        /// <summary>
        /// Exact, case-sensitive comparison of a segment type against every type this group can
        /// hold, which lets a parent parser decide how far a run of this group extends.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "PID")
                return true;
            else if (str == "PD1")
                return true;
            else if (str == "PV1")
                return true;
            else if (str == "PV2")
                return true;
            else if (str == "OBX")
                return true;
            else if (str == "DG1")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Only PID opens this group, so a parent can begin a new patient group at each PID.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "PID")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Rebuilds the segments in parse order with '\r' before each one, so the result begins
        /// with a carriage return; PID plus two OBX gives "\rPID…\rOBX…\rOBX…". Null members are
        /// skipped, so an absent optional segment leaves no empty line.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder result = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            char delimiter = '\r';

            if (patientIdentification != null) result.Append(delimiter + patientIdentification.ToString(fieldSeperator, encodingChars));
            if (additionalDemographics != null) result.Append(delimiter + additionalDemographics.ToString(fieldSeperator, encodingChars));
            if (patientVisit != null) result.Append(delimiter + patientVisit.ToString(fieldSeperator, encodingChars));
            if (patientVisitAdditionalInfo != null) result.Append(delimiter + patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));            

            if (observationResult != null && observationResult.Count() != 0)
            {
                foreach (OBX_Segment seg in observationResult)
                {
                    temp.Append(delimiter);
                    temp.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                result.Append(temp);
                // A fresh builder keeps the OBX text from being appended a second time along with
                // the DG1 block.
                temp = new StringBuilder();
            }

            if (diagnosis != null && diagnosis.Count() != 0)
            {
                foreach (DG1_Segment seg in diagnosis)
                {
                    temp.Append(delimiter);
                    temp.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                result.Append(temp);
                temp = new StringBuilder();
            }

            return result.ToString();
        }
    }

    /// <summary>
    /// Patient group whose additional demographics and visit parts are nested structures rather
    /// than single segments; expected order is PID, the demographics run, NTE repeats, AL1 repeats,
    /// then the visit run.
    /// </summary>
    public class RSP_K31_RESPONSE_PATIENT_Structure : Structure
    {
        #region PatSegments

        private PID_Segment _idenSeg;
        public PID_Segment patientIdentification
        {
            get { return _idenSeg; }
            set { _idenSeg = value; }
        }

        private NTE_Segment[] _nSeg;
        public NTE_Segment[] notesAndCommentsForPid
        {
            get { return _nSeg; }
            set { _nSeg = value; }
        }

        private AL1_Segment[] _algyn;
        public AL1_Segment[] allergyInformation
        {
            get { return _algyn; }
            set { _algyn = value; }
        }

        /// <summary>
        /// Null after parsing when no following segment matches the demographics group, unlike the
        /// NTE and AL1 arrays, which become empty.
        /// </summary>
        private RSP_K31_RESPONSE_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure _AD_struc;
        public RSP_K31_RESPONSE_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure additionalDemographics
        {
            get { return _AD_struc; }
            set { _AD_struc = value; }
        }

        private RSP_K31_RESPONSE_PATIENT_PATIENT_VISIT_Structure _PV_struc;
        public RSP_K31_RESPONSE_PATIENT_PATIENT_VISIT_Structure patientVisit
        {
            get { return _PV_struc; }
            set { _PV_struc = value; }
        }
        #endregion

        public RSP_K31_RESPONSE_PATIENT_Structure() { }

        public RSP_K31_RESPONSE_PATIENT_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public RSP_K31_RESPONSE_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Uses the same lookahead walk as the other parsers, but for a nested group it collects a
        /// contiguous run of strings whose types that class's Contains accepts and passes the whole
        /// run to its constructor, which parses it. For example, PID, two demographics segments,
        /// NTE, AL1 and two visit segments yield one PID, a demographics structure built from two
        /// strings, one note, one allergy and a visit structure built from the last two.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            #region Patient
            Int32 index = 0;
            string segmentType = segments[index].Substring(0, 3);

            #region Multiple Segments
            List<NTE_Segment> NTESegmentsTEMP = new List<NTE_Segment>();
            List<AL1_Segment> AL1SegmentsTEMP = new List<AL1_Segment>();
            #endregion

            #region Single Segments
            if (segmentType == "PID")
            {
                patientIdentification = new PID_Segment(segments[index++], fieldSeperator, encodingChars);
                segmentType = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }

            // The outer check keeps additionalDemographics null when no matching segment follows,
            // instead of building a structure from an empty array, whose first element the nested
            // parser would need.
            if (RSP_K31_RESPONSE_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure.Contains(segmentType))
            {
                List<string> _tempListString = new List<string>();
                while (RSP_K31_RESPONSE_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure.Contains(segmentType))
                {
                    _tempListString.Add(segments[index++]);
                    // At the end of the array segmentType becomes "" and the loop exits; the
                    // collected run is still parsed below, and the NTE and AL1 loops then match
                    // nothing.
                    if (index < segments.Length)
                        segmentType = segments[index].Substring(0, 3);
                    else
                    {
                        segmentType = "";
                        break;
                    }
                }
                additionalDemographics = new RSP_K31_RESPONSE_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure(_tempListString.ToArray(), fieldSeperator, encodingChars);
            }
            #endregion

            #region Multiple Segments

            while (segmentType == "NTE")
            {
                NTESegmentsTEMP.Add(new NTE_Segment(segments[index++], fieldSeperator, encodingChars));
                segmentType = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }

            while (segmentType == "AL1")
            {
                AL1SegmentsTEMP.Add(new AL1_Segment(segments[index++], fieldSeperator, encodingChars));
                segmentType = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }

            // The visit run is read last; any segment after it, including another NTE or AL1, is
            // not consumed.
            if (RSP_K31_RESPONSE_PATIENT_PATIENT_VISIT_Structure.Contains(segmentType))
            {
                List<string> _tempListString = new List<string>();
                while (RSP_K31_RESPONSE_PATIENT_PATIENT_VISIT_Structure.Contains(segmentType))
                {
                    _tempListString.Add(segments[index++]);
                    if (index < segments.Length)
                        segmentType = segments[index].Substring(0, 3);
                    else
                    {
                        segmentType = "";
                        break;
                    }
                }
                patientVisit = new RSP_K31_RESPONSE_PATIENT_PATIENT_VISIT_Structure(_tempListString.ToArray(), fieldSeperator, encodingChars);
            }
            // Assigned after the visit group but from every NTE and AL1 collected above; both are
            // empty rather than null when none were seen.
            notesAndCommentsForPid = NTESegmentsTEMP.ToArray();
            allergyInformation = AL1SegmentsTEMP.ToArray();
            #endregion

            #endregion
        }

        /// <summary>
        /// Membership includes every type the nested groups accept, so a parent's run for this
        /// group also takes in their segments.
        /// </summary>
        public static bool Contains(string str)
        {
            #region Patient
            if (str == "PID")
                return true;
            else if (str == "NTE")
                return true;
            else if (str == "AL1")
                return true;
            else if (RSP_K31_RESPONSE_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure.Contains(str))
                return true;
            else if (RSP_K31_RESPONSE_PATIENT_PATIENT_VISIT_Structure.Contains(str))
                return true;
            else
                return false;
            #endregion
        }

        /// <summary>
        /// Only PID starts this group, even though Contains accepts other types.
        /// </summary>
        public static bool StartOfStructure(string str)
        {

            #region Patient
            if (str == "PID")
                return true;
            #endregion

            else
                return false;
        }

        /// <summary>
        /// Output follows parse order: PID, demographics, NTE, AL1, visit. The nested structures
        /// are appended without a leading delimiter, so the separator before their segments must
        /// come from their own ToString output, as with the structures here, which put '\r' before
        /// each segment.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder result = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            char delimiter = '\r';

            if (patientIdentification != null) result.Append(delimiter + patientIdentification.ToString(fieldSeperator, encodingChars));
            if (additionalDemographics != null) result.Append(additionalDemographics.ToString(fieldSeperator, encodingChars));

            if (notesAndCommentsForPid != null && notesAndCommentsForPid.Count() != 0)
            {
                foreach (NTE_Segment seg in notesAndCommentsForPid)
                {
                    temp.Append(delimiter);
                    temp.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                result.Append(temp);
                temp = new StringBuilder();
            }

            if (allergyInformation != null && allergyInformation.Count() != 0)
            {
                foreach (AL1_Segment seg in allergyInformation)
                {
                    temp.Append(delimiter);
                    temp.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                result.Append(temp);
                temp = new StringBuilder();
            }

            if (patientVisit != null) result.Append(patientVisit.ToString(fieldSeperator, encodingChars));

            return result.ToString();
        }
    }

    /// <summary>
    /// Group holding only an optional PID; any further strings passed in are kept in
    /// originalStructureText but not parsed.
    /// </summary>
    public class RSP_K23_QUERY_RESPONSE_Structure : Structure
    {
        #region PatSegments

        private PID_Segment _idenSeg;
        public PID_Segment patientIdentification
        {
            get { return _idenSeg; }
            set { _idenSeg = value; }
        }
        #endregion

        public RSP_K23_QUERY_RESPONSE_Structure() { }

        public RSP_K23_QUERY_RESPONSE_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public RSP_K23_QUERY_RESPONSE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Reads at most one segment; the lookahead computed after the PID is not used further.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            #region Patient
            Int32 index = 0;
            string segmentType = segments[index].Substring(0, 3);

            #region Multiple Segments
            #endregion

            #region Single Segments
            if (segmentType == "PID")
            {
                patientIdentification = new PID_Segment(segments[index++], fieldSeperator, encodingChars);
                segmentType = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }
            #endregion

            #region Multiple Segments
            #endregion

            #endregion
        }

        /// <summary>
        /// Contains and StartOfStructure give the same answer here because the group has a single
        /// member type.
        /// </summary>
        public static bool Contains(string str)
        {
            #region Patient
            if (str == "PID")
                return true;
            #endregion

            else
                return false;
        }

        public static bool StartOfStructure(string str)
        {

            #region Patient
            if (str == "PID")
                return true;
            #endregion

            else
                return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder result = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            char delimiter = '\r';

            if (patientIdentification != null) result.Append(delimiter + patientIdentification.ToString(fieldSeperator, encodingChars));
            
            return result.ToString();
        }
    }
    
    /// <summary>
    /// Acknowledgement group made of an optional QAK, an optional QPD, then zero or more
    /// repetitions of the invoice processing results group, each kept as its own nested structure.
    /// </summary>
    public class RSP_E03_QUERY_ACK_Structure : Structure
    {
        #region PatSegments

        private QAK_Segment _queryAckSeg;
        public QAK_Segment queryAcknowledgement
        {
            get { return _queryAckSeg; }
            set { _queryAckSeg = value; }
        }

        private QPD_Segment _queryParameterDefinition;
        public QPD_Segment queryParameterDefinition
        {
            get { return _queryParameterDefinition; }
            set { _queryParameterDefinition = value; }
        }

        /// <summary>
        /// Empty after parsing when no invoice segments follow; null only on an instance built with
        /// the parameterless constructor.
        /// </summary>
        private RSP_E03_QUERY_ACK_INVOICE_PROCESSING_RESULTS_INFO_Structure[] _InvProRes;
        public RSP_E03_QUERY_ACK_INVOICE_PROCESSING_RESULTS_INFO_Structure[] invoiceProcessingResultsInfo
        {
            get { return _InvProRes; }
            set { _InvProRes = value; }
        }

        #endregion

        public RSP_E03_QUERY_ACK_Structure() { }

        public RSP_E03_QUERY_ACK_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public RSP_E03_QUERY_ACK_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Single segments are read with the usual lookahead, then the repeating invoice run is
        /// split into separate repetitions wherever StartOfStructure reports a start type.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            #region Patient
            int index = 0;
            string segmentType = segments[index].Substring(0, 3);

            #region Multiple Segments
            List<RSP_E03_QUERY_ACK_INVOICE_PROCESSING_RESULTS_INFO_Structure> InvProRes_struc_TEMP = new List<RSP_E03_QUERY_ACK_INVOICE_PROCESSING_RESULTS_INFO_Structure>();
            #endregion

            #region Single Segments
            if (segmentType == "QAK")
            {
                queryAcknowledgement = new QAK_Segment(segments[index++], fieldSeperator, encodingChars);
                segmentType = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }


            if (segmentType == "QPD")
            {
                queryParameterDefinition = new QPD_Segment(segments[index++], fieldSeperator, encodingChars);
                segmentType = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }

            if (RSP_E03_QUERY_ACK_INVOICE_PROCESSING_RESULTS_INFO_Structure.Contains(segmentType))
            {
                List<string> _tempListString = new List<string>();
                while (RSP_E03_QUERY_ACK_INVOICE_PROCESSING_RESULTS_INFO_Structure.Contains(segmentType))
                {
                    // A start type closes the group collected so far and opens a new one, and the
                    // Count check stops the first start segment from emitting an empty group. With
                    // start type S and member type M, the run S, M, S, M, M yields structures
                    // built from [S, M] and [S, M, M].
                    if (RSP_E03_QUERY_ACK_INVOICE_PROCESSING_RESULTS_INFO_Structure.StartOfStructure(segmentType) && _tempListString.Count > 0)
                    {
                        InvProRes_struc_TEMP.Add(new RSP_E03_QUERY_ACK_INVOICE_PROCESSING_RESULTS_INFO_Structure(_tempListString.ToArray(), fieldSeperator, encodingChars));
                        _tempListString = new List<string>();
                    }
                    _tempListString.Add(segments[index++]);
                    if (index < segments.Length)
                        segmentType = segments[index].Substring(0, 3);
                    else
                    {
                        segmentType = "";
                        break;
                    }
                }
                // Emits the last repetition, whether the loop ended on a non-member type or at the
                // end of the array; if the run begins with a non-start member, the first group
                // simply has no start segment.
                InvProRes_struc_TEMP.Add(new RSP_E03_QUERY_ACK_INVOICE_PROCESSING_RESULTS_INFO_Structure(_tempListString.ToArray(), fieldSeperator, encodingChars));
            }
            #endregion

            // Assigned outside the if, so the array is empty rather than null when no invoice
            // segments were found.
            invoiceProcessingResultsInfo = InvProRes_struc_TEMP.ToArray();
            #endregion
        }

        /// <summary>
        /// Includes the invoice group's types, so a parent scanning for this group carries on
        /// through the invoice segments.
        /// </summary>
        public static bool Contains(string str)
        {
            #region Patient
            if (str == "QAK")
                return true;
            else if (str == "QPD")
                return true;
            else if (RSP_E03_QUERY_ACK_INVOICE_PROCESSING_RESULTS_INFO_Structure.Contains(str))
                return true;
            else
                return false;
            #endregion
        }

        /// <summary>
        /// A new acknowledgement group begins only at QAK.
        /// </summary>
        public static bool StartOfStructure(string str)
        {

            #region Patient
            if (str == "QAK")
                return true;
            #endregion

            else
                return false;
        }

        /// <summary>
        /// Each invoice structure is appended with no delimiter of its own, so the separator before
        /// its segments must come from its ToString, as with the structures here, which prefix each
        /// segment with '\r'.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder result = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            char delimiter = '\r';

            if (queryAcknowledgement != null) result.Append(delimiter + queryAcknowledgement.ToString(fieldSeperator, encodingChars));
            if (queryParameterDefinition != null) result.Append(delimiter + queryParameterDefinition.ToString(fieldSeperator, encodingChars));

            if (invoiceProcessingResultsInfo != null && invoiceProcessingResultsInfo.Count() != 0)
            {
                foreach (RSP_E03_QUERY_ACK_INVOICE_PROCESSING_RESULTS_INFO_Structure inv_item in invoiceProcessingResultsInfo)
                {
                    temp.Append(inv_item.ToString(fieldSeperator, encodingChars));
                }
                result.Append(temp);
                temp = new StringBuilder();
            }

            

            return result.ToString();
        }
    }

    /// <summary>
    /// Patient group of an optional PID followed by any number of NTE segments.
    /// </summary>
    public class RDR_RDR_DEFINITION_PATIENT_Structure : Structure
    {
        #region PatSegments

        private PID_Segment _idenSeg;
        public PID_Segment patientIdentification
        {
            get { return _idenSeg; }
            set { _idenSeg = value; }
        }

        private NTE_Segment[] _NTE_seg;
        public NTE_Segment[] notesAndCommentsForPid
        {
            get { return _NTE_seg; }
            set { _NTE_seg = value; }
        }


        #endregion

        public RDR_RDR_DEFINITION_PATIENT_Structure() { }

        public RDR_RDR_DEFINITION_PATIENT_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public RDR_RDR_DEFINITION_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Parsing stops at the first segment after the PID that is not NTE, so notes separated
        /// from the PID by another type are not collected.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            #region Patient

            Int32 index = 0;
            string segmentType = segments[index].Substring(0, 3);

            #region Multiple Segments

            List<NTE_Segment> NTESegmentsTEMP = new List<NTE_Segment>();
            
            #endregion

            #region Single Segments
            if (segmentType == "PID")
            {
                patientIdentification = new PID_Segment(segments[index++], fieldSeperator, encodingChars);
                segmentType = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }


            #endregion

            #region Multiple Segments

            while (segmentType == "NTE")
            {
                NTESegmentsTEMP.Add(new NTE_Segment(segments[index++], fieldSeperator, encodingChars));
                segmentType = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }

            // Empty rather than null when no NTE follows the PID.
            notesAndCommentsForPid = NTESegmentsTEMP.ToArray();

            #endregion

            #endregion
        }

        /// <summary>
        /// Accepts NTE while StartOfStructure does not, so a parent treats notes as continuing the
        /// current patient group and never as opening a new one.
        /// </summary>
        public static bool Contains(string str)
        {
            #region Patient
            if (str == "PID")
                return true;
            else if (str == "NTE")
                return true;
            else
                return false;
            #endregion
        }

        public static bool StartOfStructure(string str)
        {

            #region Patient
            if (str == "PID")
                return true;
            #endregion

            else
                return false;
        }

        /// <summary>
        /// A PID with one note gives "\rPID…\rNTE…"; with neither, the result is an empty string.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder result = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            char delimiter = '\r';

            if (patientIdentification != null) result.Append(delimiter + patientIdentification.ToString(fieldSeperator, encodingChars));

            if (notesAndCommentsForPid != null && notesAndCommentsForPid.Count() != 0)
            {
                foreach (NTE_Segment seg in notesAndCommentsForPid)
                {
                    temp.Append(delimiter);
                    temp.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                result.Append(temp);
                temp = new StringBuilder();
            }



            return result.ToString();
        }

    }
}
