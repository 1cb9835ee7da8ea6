/*
 * Turns an ordered run of HL7 segment strings for one visit into typed segment objects plus nested
 * procedure and insurance groups, and writes them back out. Parser walks the array once with a
 * single cursor. It takes each optional segment with an if and each repeating segment with a
 * while, so segments match only in the fixed sequence the method lists. The static Contains and
 * StartOfStructure let an enclosing parser decide which headers belong to this group and which
 * begin a new one, the same way Parser uses the child structures' versions. StructureToString
 * emits the members in the parse order, so a parsed structure writes back in sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    /// <summary>
    /// BAR_P05_VISIT_Structure structure definition
    /// </summary>
    public class BAR_P05_VISIT_Structure : Structure
    {
        /// <summary>
        /// Fields typed as a single segment hold an optional, non-repeating segment and stay null
        /// when it is absent. Array fields hold repeating segments; Parser always sets them, to an
        /// empty array when none matched.
        /// </summary>
        private HL7.Segments.PV1_Segment _patientVisit;
        private HL7.Segments.PV2_Segment _patientVisitAdditionalInfo;
        private HL7.Segments.ROL_Segment[] _role;
        private HL7.Segments.DB1_Segment[] _disabilityInformation;
        private HL7.Segments.OBX_Segment[] _observationResult;
        private HL7.Segments.AL1_Segment[] _allergyInformation;
        private HL7.Segments.DG1_Segment[] _diagnosis;
        private HL7.Segments.DRG_Segment _diagnosisRelatedGroup;
        private HL7.Segments.GT1_Segment[] _guarantor;
        private HL7.Segments.NK1_Segment[] _nextOfKinAssociatedParties;
        private HL7.Segments.ACC_Segment _accidentInformation;
        private HL7.Segments.UB1_Segment _universalBillInformation;
        private HL7.Segments.UB2_Segment _universalBill92Information;
        private HL7.Segments.ABS_Segment _abstract;
        private HL7.Segments.BLC_Segment[] _bloodCode;
        private HL7.Segments.RMI_Segment _riskManagementIncident;
        /// <summary>
        /// The two nested-structure arrays each hold one entry per group of child segments. A group
        /// is split off wherever the child type's StartOfStructure reports a new group.
        /// </summary>
        private BAR_P05_VISIT_PROCEDURE_Structure[] _procedure;
        private BAR_P05_VISIT_INSURANCE_Structure[] _insurance;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="BAR_P05_VISIT_Structure"/> class.
        /// </summary>
        public BAR_P05_VISIT_Structure()
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="BAR_P05_VISIT_Structure"/> class.
        /// </summary>
        /// <param name="segments">The segments in the structure</param>
        public BAR_P05_VISIT_Structure(string[] segments)
        {
            // Uses the HL7 default delimiters: '|' between fields, and '^', '~', '\\', '&' as the
            // component, repetition, escape and subcomponent characters.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="BAR_P05_VISIT_Structure"/> class.
        /// </summary>
        /// <param name="segments">The segments in the structure</param>
        /// <param name="fieldSeperator">The character the message uses to seperate fields</param>
        /// <param name="encodingChars">The encoding chars the message uses</param>
        public BAR_P05_VISIT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Takes the delimiters the surrounding message declared, so segments from messages
            // with non-default delimiters are split the same way the message wrote them.
            StructureParser(segments, fieldSeperator, encodingChars);
        }
        
        /// <summary>
        /// The PV1 patientVisit segment 
        /// </summary>
        public HL7.Segments.PV1_Segment patientVisit
        {
            get { return this._patientVisit; }
            set { this._patientVisit = value; }
        }
        
        /// <summary>
        /// The PV2 patientVisitAdditionalInfo segment 
        /// </summary>
        public HL7.Segments.PV2_Segment patientVisitAdditionalInfo
        {
            get { return this._patientVisitAdditionalInfo; }
            set { this._patientVisitAdditionalInfo = value; }
        }
        
        /// <summary>
        /// The ROL[] role segments 
        /// </summary>
        public HL7.Segments.ROL_Segment[] role
        {
            get { return this._role; }
            set { this._role = value; }
        }
        
        /// <summary>
        /// The DB1[] disabilityInformation segments 
        /// </summary>
        public HL7.Segments.DB1_Segment[] disabilityInformation
        {
            get { return this._disabilityInformation; }
            set { this._disabilityInformation = value; }
        }
        
        /// <summary>
        /// The OBX[] observationResult segments 
        /// </summary>
        public HL7.Segments.OBX_Segment[] observationResult
        {
            get { return this._observationResult; }
            set { this._observationResult = value; }
        }
        
        /// <summary>
        /// The AL1[] allergyInformation segments 
        /// </summary>
        public HL7.Segments.AL1_Segment[] allergyInformation
        {
            get { return this._allergyInformation; }
            set { this._allergyInformation = value; }
        }
        
        /// <summary>
        /// The DG1[] diagnosis segments 
        /// </summary>
        public HL7.Segments.DG1_Segment[] diagnosis
        {
            get { return this._diagnosis; }
            set { this._diagnosis = value; }
        }
        
        /// <summary>
        /// The DRG diagnosisRelatedGroup segment 
        /// </summary>
        public HL7.Segments.DRG_Segment diagnosisRelatedGroup
        {
            get { return this._diagnosisRelatedGroup; }
            set { this._diagnosisRelatedGroup = value; }
        }
        
        /// <summary>
        /// The GT1[] guarantor segments 
        /// </summary>
        public HL7.Segments.GT1_Segment[] guarantor
        {
            get { return this._guarantor; }
            set { this._guarantor = value; }
        }
        
        /// <summary>
        /// The NK1[] nextOfKinAssociatedParties segments 
        /// </summary>
        public HL7.Segments.NK1_Segment[] nextOfKinAssociatedParties
        {
            get { return this._nextOfKinAssociatedParties; }
            set { this._nextOfKinAssociatedParties = value; }
        }
        
        /// <summary>
        /// The ACC accidentInformation segment 
        /// </summary>
        public HL7.Segments.ACC_Segment accidentInformation
        {
            get { return this._accidentInformation; }
            set { this._accidentInformation = value; }
        }
        
        /// <summary>
        /// The UB1 universalBillInformation segment 
        /// </summary>
        public HL7.Segments.UB1_Segment universalBillInformation
        {
            get { return this._universalBillInformation; }
            set { this._universalBillInformation = value; }
        }
        
        /// <summary>
        /// The UB2 universalBill92Information segment 
        /// </summary>
        public HL7.Segments.UB2_Segment universalBill92Information
        {
            get { return this._universalBill92Information; }
            set { this._universalBill92Information = value; }
        }
        
        /// <summary>
        /// The ABS abstract_ segment 
        /// </summary>
        public HL7.Segments.ABS_Segment abstract_
        {
            get { return this._abstract; }
            set { this._abstract = value; }
        }
        
        /// <summary>
        /// The BLC[] bloodCode segments 
        /// </summary>
        public HL7.Segments.BLC_Segment[] bloodCode
        {
            get { return this._bloodCode; }
            set { this._bloodCode = value; }
        }
        
        /// <summary>
        /// The RMI riskManagementIncident segment 
        /// </summary>
        public HL7.Segments.RMI_Segment riskManagementIncident
        {
            get { return this._riskManagementIncident; }
            set { this._riskManagementIncident = value; }
        }
        
        /// <summary>
        /// The BAR_P05_VISIT_PROCEDURE_Structure[] procedure structure 
        /// </summary>
        public BAR_P05_VISIT_PROCEDURE_Structure[] procedure
        {
            get { return this._procedure; }
            set { this._procedure = value; }
        }
        
        /// <summary>
        /// The BAR_P05_VISIT_INSURANCE_Structure[] insurance structure 
        /// </summary>
        public BAR_P05_VISIT_INSURANCE_Structure[] insurance
        {
            get { return this._insurance; }
            set { this._insurance = value; }
        }
 
        /// <summary>
        /// Parses the specified segments, seperator, and encoding chars and sets the structure
        /// </summary>
        /// <param name="segments">The segments being passed</param>
        /// <param name="fieldSeperator">The field seperator used in this structure</param>
        /// <param name="encodingChars">The encoding characters used in this structure</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Parse PV1.
            int hasSegments = 0;
            // The header is the first three characters of each segment. An empty array throws on
            // the index here, and a segment shorter than three characters makes Substring throw,
            // so callers must pass at least one segment, each with a full header.
            string segHeader = segments[hasSegments].Substring(0, 3);
            // The child lists are created up front but filled only inside the procedure and
            // insurance blocks. If a block is skipped, its list stays empty and its property
            // becomes an empty array.
            var procedureArrayList = new System.Collections.Generic.List<BAR_P05_VISIT_PROCEDURE_Structure>();
            var insuranceArrayList = new System.Collections.Generic.List<BAR_P05_VISIT_INSURANCE_Structure>();
            // PV1 has no repetitions
            if (segHeader==@"PV1")
            {
                // The post-increment both passes the current segment and advances the cursor. The
                // next line then peeks at the following header, using "" once the array is used
                // up, so later comparisons simply fail instead of indexing past the end.
                patientVisit = new HL7.Segments.PV1_Segment(segments[hasSegments++], fieldSeperator, encodingChars);
                segHeader = hasSegments < segments.Length ? segments[hasSegments].Substring(0, 3) : "";
            }
            // PV2 has no repetitions
            if (segHeader==@"PV2")
            {
                // Each optional step checks the current header only once, so order matters. With
                // PV1, DG1, PV2, the PV2 arrives after its check has already passed and is not
                // taken here.
                patientVisitAdditionalInfo = new HL7.Segments.PV2_Segment(segments[hasSegments++], fieldSeperator, encodingChars);
                segHeader = hasSegments < segments.Length ? segments[hasSegments].Substring(0, 3) : "";
            }
            // ROL has repetitions
            var roleArrayList = new System.Collections.Generic.List<HL7.Segments.ROL_Segment>();
            // A while consumes every consecutive ROL segment, and a gap ends the run. With ROL,
            // DB1, ROL this loop keeps only the first ROL, because the cursor never moves back.
            while(segHeader==@"ROL")
            {
                roleArrayList.Add(new HL7.Segments.ROL_Segment(segments[hasSegments++], fieldSeperator, encodingChars));
                segHeader = hasSegments < segments.Length ? segments[hasSegments].Substring(0, 3) : "";
            }
            // DB1 has repetitions
            var disabilityInformationArrayList = new System.Collections.Generic.List<HL7.Segments.DB1_Segment>();
            while(segHeader==@"DB1")
            {
                disabilityInformationArrayList.Add(new HL7.Segments.DB1_Segment(segments[hasSegments++], fieldSeperator, encodingChars));
                segHeader = hasSegments < segments.Length ? segments[hasSegments].Substring(0, 3) : "";
            }
            // OBX has repetitions
            var observationResultArrayList = new System.Collections.Generic.List<HL7.Segments.OBX_Segment>();
            while(segHeader==@"OBX")
            {
                observationResultArrayList.Add(new HL7.Segments.OBX_Segment(segments[hasSegments++], fieldSeperator, encodingChars));
                segHeader = hasSegments < segments.Length ? segments[hasSegments].Substring(0, 3) : "";
            }
            // AL1 has repetitions
            var allergyInformationArrayList = new System.Collections.Generic.List<HL7.Segments.AL1_Segment>();
            while(segHeader==@"AL1")
            {
                allergyInformationArrayList.Add(new HL7.Segments.AL1_Segment(segments[hasSegments++], fieldSeperator, encodingChars));
                segHeader = hasSegments < segments.Length ? segments[hasSegments].Substring(0, 3) : "";
            }
            // DG1 has repetitions
            var diagnosisArrayList = new System.Collections.Generic.List<HL7.Segments.DG1_Segment>();
            while(segHeader==@"DG1")
            {
                diagnosisArrayList.Add(new HL7.Segments.DG1_Segment(segments[hasSegments++], fieldSeperator, encodingChars));
                segHeader = hasSegments < segments.Length ? segments[hasSegments].Substring(0, 3) : "";
            }
            // DRG has no repetitions
            if (segHeader==@"DRG")
            {
                // Only one DRG is taken. A second DRG right after it fails every later
                // single-segment check and is not stored in diagnosisRelatedGroup.
                diagnosisRelatedGroup = new HL7.Segments.DRG_Segment(segments[hasSegments++], fieldSeperator, encodingChars);
                segHeader = hasSegments < segments.Length ? segments[hasSegments].Substring(0, 3) : "";
            }
            // The procedure block is entered only when the current header belongs to
            // BAR_P05_VISIT_PROCEDURE_Structure, which guarantees sList holds at least one segment
            // before the final flush below.
            if (BAR_P05_VISIT_PROCEDURE_Structure.Contains(segHeader))
            {
                // sList collects the raw strings of the group being built. They are handed
                // unparsed to the child constructor together with the same delimiters.
                List<string> sList = new System.Collections.Generic.List<string>();
                while (BAR_P05_VISIT_PROCEDURE_Structure.Contains(segHeader))
                {
                    // A start header closes the group collected so far and opens a new one; the
                    // Count check keeps the very first start header from flushing an empty group.
                    // With headers S, X, S, X (S a start header, X another procedure header), this
                    // yields two groups of two segments each.
                    if (BAR_P05_VISIT_PROCEDURE_Structure.StartOfStructure(segHeader) && sList.Count > 0)
                    {
                        procedureArrayList.Add(new BAR_P05_VISIT_PROCEDURE_Structure(sList.ToArray(), fieldSeperator, encodingChars));
                        sList = new System.Collections.Generic.List<string>();
                    }
                    // The cursor advances for every header Contains accepts, start header or not.
                    // So a group may begin with a non-start header when that header is the first
                    // one seen.
                    sList.Add(segments[hasSegments++]);
                    if (hasSegments < segments.Length)
                        segHeader = segments[hasSegments].Substring(0, 3);
                    else
                    {
                        // Clearing segHeader at the end keeps the later if and while checks from
                        // matching the last header again. The break leaves the loop with the final
                        // group still in sList.
                        segHeader = "";
                        break;
                    }
                }
                // Flushes the last group, which the loop never adds itself because it only flushes
                // when a new start header arrives.
                procedureArrayList.Add(new BAR_P05_VISIT_PROCEDURE_Structure(sList.ToArray(), fieldSeperator, encodingChars));
            }
            // GT1 has repetitions
            var guarantorArrayList = new System.Collections.Generic.List<HL7.Segments.GT1_Segment>();
            while(segHeader==@"GT1")
            {
                guarantorArrayList.Add(new HL7.Segments.GT1_Segment(segments[hasSegments++], fieldSeperator, encodingChars));
                segHeader = hasSegments < segments.Length ? segments[hasSegments].Substring(0, 3) : "";
            }
            // NK1 has repetitions
            var nextOfKinAssociatedPartiesArrayList = new System.Collections.Generic.List<HL7.Segments.NK1_Segment>();
            while(segHeader==@"NK1")
            {
                nextOfKinAssociatedPartiesArrayList.Add(new HL7.Segments.NK1_Segment(segments[hasSegments++], fieldSeperator, encodingChars));
                segHeader = hasSegments < segments.Length ? segments[hasSegments].Substring(0, 3) : "";
            }
            // Insurance groups are built with the same collect-and-flush pattern as procedures,
            // split by BAR_P05_VISIT_INSURANCE_Structure's Contains and StartOfStructure, and read
            // only after any GT1 and NK1 runs.
            if (BAR_P05_VISIT_INSURANCE_Structure.Contains(segHeader))
            {
                List<string> sList = new System.Collections.Generic.List<string>();
                while (BAR_P05_VISIT_INSURANCE_Structure.Contains(segHeader))
                {
                    // As with procedures, only a start header seen after at least one collected
                    // segment closes a group.
                    if (BAR_P05_VISIT_INSURANCE_Structure.StartOfStructure(segHeader) && sList.Count > 0)
                    {
                        insuranceArrayList.Add(new BAR_P05_VISIT_INSURANCE_Structure(sList.ToArray(), fieldSeperator, encodingChars));
                        sList = new System.Collections.Generic.List<string>();
                    }
                    sList.Add(segments[hasSegments++]);
                    if (hasSegments < segments.Length)
                        segHeader = segments[hasSegments].Substring(0, 3);
                    else
                    {
                        segHeader = "";
                        break;
                    }
                }
                // Adds the final insurance group; a single insurance header therefore yields an
                // array of one structure.
                insuranceArrayList.Add(new BAR_P05_VISIT_INSURANCE_Structure(sList.ToArray(), fieldSeperator, encodingChars));
            }
            // ACC has no repetitions
            if (segHeader==@"ACC")
            {
                accidentInformation = new HL7.Segments.ACC_Segment(segments[hasSegments++], fieldSeperator, encodingChars);
                segHeader = hasSegments < segments.Length ? segments[hasSegments].Substring(0, 3) : "";
            }
            // UB1 has no repetitions
            if (segHeader==@"UB1")
            {
                universalBillInformation = new HL7.Segments.UB1_Segment(segments[hasSegments++], fieldSeperator, encodingChars);
                segHeader = hasSegments < segments.Length ? segments[hasSegments].Substring(0, 3) : "";
            }
            // UB2 has no repetitions
            if (segHeader==@"UB2")
            {
                universalBill92Information = new HL7.Segments.UB2_Segment(segments[hasSegments++], fieldSeperator, encodingChars);
                segHeader = hasSegments < segments.Length ? segments[hasSegments].Substring(0, 3) : "";
            }
            // ABS has no repetitions
            if (segHeader==@"ABS")
            {
                abstract_ = new HL7.Segments.ABS_Segment(segments[hasSegments++], fieldSeperator, encodingChars);
                segHeader = hasSegments < segments.Length ? segments[hasSegments].Substring(0, 3) : "";
            }
            // BLC has repetitions
            var bloodCodeArrayList = new System.Collections.Generic.List<HL7.Segments.BLC_Segment>();
            // BLC segments are read after ABS and before RMI, and as elsewhere only a contiguous
            // run is collected.
            while(segHeader==@"BLC")
            {
                bloodCodeArrayList.Add(new HL7.Segments.BLC_Segment(segments[hasSegments++], fieldSeperator, encodingChars));
                segHeader = hasSegments < segments.Length ? segments[hasSegments].Substring(0, 3) : "";
            }
            // RMI has no repetitions
            if (segHeader==@"RMI")
            {
                riskManagementIncident = new HL7.Segments.RMI_Segment(segments[hasSegments++], fieldSeperator, encodingChars);
                segHeader = hasSegments < segments.Length ? segments[hasSegments].Substring(0, 3) : "";
            }

            // Nothing checks that the cursor reached the end, so segments still past it are
            // dropped without error. The lists become arrays only here, after all matching, so
            // every array property is replaced even when its list is empty.
            role = roleArrayList.ToArray();
            disabilityInformation = disabilityInformationArrayList.ToArray();
            observationResult = observationResultArrayList.ToArray();
            allergyInformation = allergyInformationArrayList.ToArray();
            diagnosis = diagnosisArrayList.ToArray();
            guarantor = guarantorArrayList.ToArray();
            nextOfKinAssociatedParties = nextOfKinAssociatedPartiesArrayList.ToArray();
            bloodCode = bloodCodeArrayList.ToArray();
            // Child Objects
            procedure = procedureArrayList.ToArray();
            // Properties are assigned rather than merged. Calling Parser again on an instance that
            // already holds data replaces all arrays, while single segments not found this time
            // keep their earlier values.
            insurance = insuranceArrayList.ToArray();
        }
        
        /// <summary>
        /// Determines if the structures contains the specifies segment string
        /// </summary>
        /// <param name="str">The segment string to check</param>
        /// <returns>true or false letting the user know if that segment is contained in this structure</returns>
        public static bool Contains(string str)
        {
            // Returns true for any header this structure or its two child structures can hold, so
            // an enclosing parser can keep feeding segments to one visit group. Comparison is
            // exact and case-sensitive, and a null str fails every literal comparison here.
            if (str==@"PV1")
            {
                return true;
            }
            else if (str==@"PV2")
            {
                return true;
            }
            else if (str==@"ROL")
            {
                return true;
            }
            else if (str==@"DB1")
            {
                return true;
            }
            else if (str==@"OBX")
            {
                return true;
            }
            else if (str==@"AL1")
            {
                return true;
            }
            else if (str==@"DG1")
            {
                return true;
            }
            else if (str==@"DRG")
            {
                return true;
            }
            else if (str==@"GT1")
            {
                return true;
            }
            else if (str==@"NK1")
            {
                return true;
            }
            else if (str==@"ACC")
            {
                return true;
            }
            else if (str==@"UB1")
            {
                return true;
            }
            else if (str==@"UB2")
            {
                return true;
            }
            else if (str==@"ABS")
            {
                return true;
            }
            else if (str==@"BLC")
            {
                return true;
            }
            else if (str==@"RMI")
            {
                return true;
            }
            else if (BAR_P05_VISIT_PROCEDURE_Structure.Contains(str))
            {
                return true;
            }
            else if (BAR_P05_VISIT_INSURANCE_Structure.Contains(str))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// Determines if the segment string is the first in the structure
        /// </summary>
        /// <param name="str">The segment string to check</param>
        /// <returns>true or false letting the user know if that segment is the first in this structure</returns>
        public static bool StartOfStructure(string str)
        {
            // Treats every header of its own segments, and each child's start headers, as a
            // possible beginning. In the grouping pattern Parser uses, an enclosing parser would
            // open a new visit group at any of them.
            if (str==@"PV1")
            {
                return true;
            }
            else if (str==@"PV2")
            {
                return true;
            }
            else if (str==@"ROL")
            {
                return true;
            }
            else if (str==@"DB1")
            {
                return true;
            }
            else if (str==@"OBX")
            {
                return true;
            }
            else if (str==@"AL1")
            {
                return true;
            }
            else if (str==@"DG1")
            {
                return true;
            }
            else if (str==@"DRG")
            {
                return true;
            }
            else if (BAR_P05_VISIT_PROCEDURE_Structure.StartOfStructure(str))
            {
                return true;
            }
            else if (str==@"GT1")
            {
                return true;
            }
            else if (str==@"NK1")
            {
                return true;
            }
            else if (BAR_P05_VISIT_INSURANCE_Structure.StartOfStructure(str))
            {
                return true;
            }
            else if (str==@"ACC")
            {
                return true;
            }
            else if (str==@"UB1")
            {
                return true;
            }
            else if (str==@"UB2")
            {
                return true;
            }
            else if (str==@"ABS")
            {
                return true;
            }
            else if (str==@"BLC")
            {
                return true;
            }
            else if (str==@"RMI")
            {
                return true;
            }
            else
            {
                // Anything else, including a non-start header of either child, returns false.
                return false;
            }
        }
        
        /// <summary>
        /// Converts the structure to a HL7 string
        /// </summary>
        /// <param name="fieldSeperator">The field seperator used in this structure</param>
        /// <param name="encodingChars">The encoding characters used in this structure</param>
        /// <returns>A string representing the structure</returns>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            // Prefixes every segment with segEnd, so a non-empty result starts with that character
            // and has none at the end. With nothing set, as after the parameterless constructor,
            // it returns an empty string.
            System.Text.StringBuilder structure = new System.Text.StringBuilder();
            StringBuilder fieldsString = new System.Text.StringBuilder();
            // segEnd comes from HL7Constants.ASCII_CR and is written before each segment this
            // method appends itself.
            char segEnd = (char)HL7Constants.ASCII_CR;
            if (patientVisit!=null)
            {
                // Single segments are appended only when non-null, which keeps absent optional
                // segments out of the output.
                structure.Append(segEnd + patientVisit.ToString(fieldSeperator, encodingChars));
            }
            if (patientVisitAdditionalInfo!=null)
            {
                structure.Append(segEnd + patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));
            }
            // Count() on an array gives its length. The null check covers instances whose arrays
            // were never set, such as one built with the parameterless constructor.
            if (role!=null && role.Count()!=0)
            {
                foreach (HL7.Segments.ROL_Segment segment in role)
                {
                    fieldsString.Append(segEnd);
                    fieldsString.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                // Repeated segments are gathered in fieldsString and appended in one step. The
                // same builder serves every later block, so without the reset the next block would
                // append these segments a second time.
                structure.Append(fieldsString);
                fieldsString = new System.Text.StringBuilder();
            }
            if (disabilityInformation!=null && disabilityInformation.Count()!=0)
            {
                foreach (HL7.Segments.DB1_Segment segment in disabilityInformation)
                {
                    fieldsString.Append(segEnd);
                    fieldsString.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                structure.Append(fieldsString);
                fieldsString = new System.Text.StringBuilder();
            }
            if (observationResult!=null && observationResult.Count()!=0)
            {
                foreach (HL7.Segments.OBX_Segment segment in observationResult)
                {
                    fieldsString.Append(segEnd);
                    fieldsString.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                structure.Append(fieldsString);
                fieldsString = new System.Text.StringBuilder();
            }
            if (allergyInformation!=null && allergyInformation.Count()!=0)
            {
                foreach (HL7.Segments.AL1_Segment segment in allergyInformation)
                {
                    fieldsString.Append(segEnd);
                    fieldsString.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                structure.Append(fieldsString);
                fieldsString = new System.Text.StringBuilder();
            }
            if (diagnosis!=null && diagnosis.Count()!=0)
            {
                foreach (HL7.Segments.DG1_Segment segment in diagnosis)
                {
                    fieldsString.Append(segEnd);
                    fieldsString.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                structure.Append(fieldsString);
                fieldsString = new System.Text.StringBuilder();
            }
            if (diagnosisRelatedGroup!=null)
            {
                structure.Append(segEnd + diagnosisRelatedGroup.ToString(fieldSeperator, encodingChars));
            }
            // This method adds no segEnd before a nested structure, so each child's string must
            // supply its own separators to stay in line with the plain segments around it.
            if (procedure!=null && procedure.Count()!=0)
            {
                foreach (BAR_P05_VISIT_PROCEDURE_Structure structureElement in procedure)
                {
                    fieldsString.Append(structureElement.ToString(fieldSeperator, encodingChars));
                }
                structure.Append(fieldsString);
                fieldsString = new System.Text.StringBuilder();
            }
            if (guarantor!=null && guarantor.Count()!=0)
            {
                foreach (HL7.Segments.GT1_Segment segment in guarantor)
                {
                    fieldsString.Append(segEnd);
                    fieldsString.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                structure.Append(fieldsString);
                fieldsString = new System.Text.StringBuilder();
            }
            if (nextOfKinAssociatedParties!=null && nextOfKinAssociatedParties.Count()!=0)
            {
                foreach (HL7.Segments.NK1_Segment segment in nextOfKinAssociatedParties)
                {
                    fieldsString.Append(segEnd);
                    fieldsString.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                structure.Append(fieldsString);
                fieldsString = new System.Text.StringBuilder();
            }
            // Insurance groups follow NK1 and precede ACC, matching where Parser reads them, so
            // parse and output order agree.
            if (insurance!=null && insurance.Count()!=0)
            {
                foreach (BAR_P05_VISIT_INSURANCE_Structure structureElement in insurance)
                {
                    fieldsString.Append(structureElement.ToString(fieldSeperator, encodingChars));
                }
                structure.Append(fieldsString);
                fieldsString = new System.Text.StringBuilder();
            }
            if (accidentInformation!=null)
            {
                structure.Append(segEnd + accidentInformation.ToString(fieldSeperator, encodingChars));
            }
            if (universalBillInformation!=null)
            {
                structure.Append(segEnd + universalBillInformation.ToString(fieldSeperator, encodingChars));
            }
            if (universalBill92Information!=null)
            {
                structure.Append(segEnd + universalBill92Information.ToString(fieldSeperator, encodingChars));
            }
            if (abstract_!=null)
            {
                structure.Append(segEnd + abstract_.ToString(fieldSeperator, encodingChars));
            }
            if (bloodCode!=null && bloodCode.Count()!=0)
            {
                foreach (HL7.Segments.BLC_Segment segment in bloodCode)
                {
                    fieldsString.Append(segEnd);
                    fieldsString.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                structure.Append(fieldsString);
                fieldsString = new System.Text.StringBuilder();
            }
            if (riskManagementIncident!=null)
            {
                structure.Append(segEnd + riskManagementIncident.ToString(fieldSeperator, encodingChars));
            }
            // The delimiters used come from the arguments, not from anything saved at parse time,
            // so the same structure can be written with different delimiters.
            return structure.ToString();
        }
    }
}
