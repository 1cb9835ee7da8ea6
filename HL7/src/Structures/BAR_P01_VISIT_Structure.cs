/*
 * Holds one visit group of a BAR_P01 message. It combines single segments (PV1, PV2, DRG, ACC,
 * UB1, UB2), repeating segments (ROL, DB1, OBX, AL1, DG1, GT1, NK1) and two kinds of nested group,
 * procedure and insurance. The constructors pass raw segment strings and delimiters to
 * StructureParser from the base. The Parser override walks them once, in one fixed order. Each run
 * of segments for a nested group is split into chunks and handed to that group's own constructor.
 * Contains and StartOfStructure combine this group's codes with those of the nested classes, so an
 * outer caller can tell where a visit starts and ends. StructureToString writes everything back in
 * the same order.
 */
namespace HL7.Structures
{
    using System;
    using HL7.Segments;
    public class BAR_P01_VISIT_Structure : Structure
    {
        private HL7.Segments.PV1_Segment patientVisitField;
        private HL7.Segments.PV2_Segment patientVisitAdditionalInfoField;
        /// <summary>
        /// Parser sets each repeating member to an array that may be empty but is never null. The
        /// parameterless constructor leaves them null.
        /// </summary>
        private HL7.Segments.ROL_Segment[] roleField;
        private HL7.Segments.DB1_Segment[] disabilityInformationField;
        private HL7.Segments.OBX_Segment[] observationResultField;
        private HL7.Segments.AL1_Segment[] allergyInformationField;
        private HL7.Segments.DG1_Segment[] diagnosisField;
        /// <summary>
        /// Holds one segment only. A second DRG in a row is not read and ends the parse.
        /// </summary>
        private HL7.Segments.DRG_Segment diagnosisRelatedGroupField;
        private HL7.Segments.GT1_Segment[] guarantorField;
        private HL7.Segments.NK1_Segment[] nextOfKinAssociatedPartiesField;
        private HL7.Segments.ACC_Segment accidentInformationField;
        private HL7.Segments.UB1_Segment universalBillInformationField;
        private HL7.Segments.UB2_Segment universalBill92InformationField;
        /// <summary>
        /// Each element is built from one chunk of consecutive segments that
        /// BAR_P01_VISIT_PROCEDURE_Structure.Contains accepts. A new chunk begins wherever its
        /// StartOfStructure is true.
        /// </summary>
        private BAR_P01_VISIT_PROCEDURE_Structure[] procedureField;
        /// <summary>
        /// Filled the same way as procedure, using the BAR_P01_VISIT_INSURANCE_Structure tests.
        /// </summary>
        private BAR_P01_VISIT_INSURANCE_Structure[] insuranceField;
        
        public HL7.Segments.PV1_Segment patientVisit
        {
            get
            {
                return this.patientVisitField;
            }
            set
            {
                this.patientVisitField = value;
            }
        }
        public HL7.Segments.PV2_Segment patientVisitAdditionalInfo
        {
            get
            {
                return this.patientVisitAdditionalInfoField;
            }
            set
            {
                this.patientVisitAdditionalInfoField = value;
            }
        }
        public HL7.Segments.ROL_Segment[] role
        {
            get
            {
                return this.roleField;
            }
            set
            {
                this.roleField = value;
            }
        }
        public HL7.Segments.DB1_Segment[] disabilityInformation
        {
            get
            {
                return this.disabilityInformationField;
            }
            set
            {
                this.disabilityInformationField = value;
            }
        }
        public HL7.Segments.OBX_Segment[] observationResult
        {
            get
            {
                return this.observationResultField;
            }
            set
            {
                this.observationResultField = value;
            }
        }
        public HL7.Segments.AL1_Segment[] allergyInformation
        {
            get
            {
                return this.allergyInformationField;
            }
            set
            {
                this.allergyInformationField = value;
            }
        }
        public HL7.Segments.DG1_Segment[] diagnosis
        {
            get
            {
                return this.diagnosisField;
            }
            set
            {
                this.diagnosisField = value;
            }
        }
        public HL7.Segments.DRG_Segment diagnosisRelatedGroup
        {
            get
            {
                return this.diagnosisRelatedGroupField;
            }
            set
            {
                this.diagnosisRelatedGroupField = value;
            }
        }
        public HL7.Segments.GT1_Segment[] guarantor
        {
            get
            {
                return this.guarantorField;
            }
            set
            {
                this.guarantorField = value;
            }
        }
        public HL7.Segments.NK1_Segment[] nextOfKinAssociatedParties
        {
            get
            {
                return this.nextOfKinAssociatedPartiesField;
            }
            set
            {
                this.nextOfKinAssociatedPartiesField = value;
            }
        }
        public HL7.Segments.ACC_Segment accidentInformation
        {
            get
            {
                return this.accidentInformationField;
            }
            set
            {
                this.accidentInformationField = value;
            }
        }
        public HL7.Segments.UB1_Segment universalBillInformation
        {
            get
            {
                return this.universalBillInformationField;
            }
            set
            {
                this.universalBillInformationField = value;
            }
        }
        public HL7.Segments.UB2_Segment universalBill92Information
        {
            get
            {
                return this.universalBill92InformationField;
            }
            set
            {
                this.universalBill92InformationField = value;
            }
        }
        public BAR_P01_VISIT_PROCEDURE_Structure[] procedure
        {
            get
            {
                return this.procedureField;
            }
            set
            {
                this.procedureField = value;
            }
        }
        public BAR_P01_VISIT_INSURANCE_Structure[] insurance
        {
            get
            {
                return this.insuranceField;
            }
            set
            {
                this.insuranceField = value;
            }
        }
        
        /// <summary>
        /// Leaves every member null, so a visit can be built in code. StructureToString skips null
        /// members and null or empty arrays.
        /// </summary>
        public BAR_P01_VISIT_Structure()
            : base()
        {
        }
        
        /// <summary>
        /// Uses '|' and the standard HL7 encoding characters ^ ~ \ &amp; when the caller gives
        /// none.
        /// </summary>
        public BAR_P01_VISIT_Structure(string[] segments)
            : base()
        {
            StructureParser(segments, '|', new char[] {
                        '^',
                        '~',
                        '\\',
                        '&'});
        }
        
        /// <summary>
        /// Passes the caller's delimiters straight through. The nested procedure and insurance
        /// groups are built with the same delimiters.
        /// </summary>
        public BAR_P01_VISIT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base()
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
        
        /// <summary>
        /// Reads in this order: PV1, PV2, ROLs, DB1s, OBXs, AL1s, DG1s, DRG, procedure groups,
        /// GT1s, NK1s, insurance groups, ACC, UB1, UB2. Every step is optional, but the order is
        /// fixed. The first code that fits no remaining step ends the parse, and the rest of the
        /// array is silently left unread. For example, [PV1, GT1, DG1] sets patientVisit, reads the
        /// GT1, and then stops at the DG1, because the DG1 step has already passed.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Needs a non-empty array whose segments are all at least three characters long.
            // Otherwise the indexer or Substring throws. One list is kept per repeating member or
            // nested group until the end of the parse.
            int pos = 0;            string curSeg = segments[pos].Substring(0, 3);            System.Collections.Generic.List<HL7.Segments.ROL_Segment> rollist = new System.Collections.Generic.List<HL7.Segments.ROL_Segment>();            System.Collections.Generic.List<HL7.Segments.DB1_Segment> db1list = new System.Collections.Generic.List<HL7.Segments.DB1_Segment>();            System.Collections.Generic.List<HL7.Segments.OBX_Segment> obxlist = new System.Collections.Generic.List<HL7.Segments.OBX_Segment>();            System.Collections.Generic.List<HL7.Segments.AL1_Segment> al1list = new System.Collections.Generic.List<HL7.Segments.AL1_Segment>();            System.Collections.Generic.List<HL7.Segments.DG1_Segment> dg1list = new System.Collections.Generic.List<HL7.Segments.DG1_Segment>();            System.Collections.Generic.List<HL7.Segments.GT1_Segment> gt1list = new System.Collections.Generic.List<HL7.Segments.GT1_Segment>();            System.Collections.Generic.List<HL7.Segments.NK1_Segment> nk1list = new System.Collections.Generic.List<HL7.Segments.NK1_Segment>();            System.Collections.Generic.List<BAR_P01_VISIT_PROCEDURE_Structure> procedurelist = new System.Collections.Generic.List<BAR_P01_VISIT_PROCEDURE_Structure>();            System.Collections.Generic.List<BAR_P01_VISIT_INSURANCE_Structure> insurancelist = new System.Collections.Generic.List<BAR_P01_VISIT_INSURANCE_Structure>();            if ((curSeg == "PV1"))
            {
                patientVisit = new HL7.Segments.PV1_Segment(segments[pos++], fieldSeperator, encodingChars);                curSeg = ((pos < segments.Length) 
                            ? segments[pos].Substring(0, 3) 
                            : "");
            }
            // Holds one segment only. Only a PV2 directly after the PV1 (or first in the array) is
            // taken.
            if ((curSeg == "PV2"))
            {
                patientVisitAdditionalInfo = new HL7.Segments.PV2_Segment(segments[pos++], fieldSeperator, encodingChars);                curSeg = ((pos < segments.Length) 
                            ? segments[pos].Substring(0, 3) 
                            : "");
            }
            // Each repeating step loops while the next code matches, so consecutive repeats are
            // gathered in order. After each read, curSeg becomes the next code, or "" past the
            // end, so the later steps fail cleanly.
            while ((curSeg == "ROL"))
            {
                rollist.Add(new HL7.Segments.ROL_Segment(segments[pos++], fieldSeperator, encodingChars));                curSeg = ((pos < segments.Length) 
                            ? segments[pos].Substring(0, 3) 
                            : "");
            }
            // Reached only once all ROLs are read. A ROL that appears after a DB1 is therefore not
            // read.
            while ((curSeg == "DB1"))
            {
                db1list.Add(new HL7.Segments.DB1_Segment(segments[pos++], fieldSeperator, encodingChars));                curSeg = ((pos < segments.Length) 
                            ? segments[pos].Substring(0, 3) 
                            : "");
            }
            // Reads OBX segments in the same way as the other repeating segments.
            while ((curSeg == "OBX"))
            {
                obxlist.Add(new HL7.Segments.OBX_Segment(segments[pos++], fieldSeperator, encodingChars));                curSeg = ((pos < segments.Length) 
                            ? segments[pos].Substring(0, 3) 
                            : "");
            }
            // Reads AL1 segments in the same way as the other repeating segments.
            while ((curSeg == "AL1"))
            {
                al1list.Add(new HL7.Segments.AL1_Segment(segments[pos++], fieldSeperator, encodingChars));                curSeg = ((pos < segments.Length) 
                            ? segments[pos].Substring(0, 3) 
                            : "");
            }
            // Reads DG1 segments. The DRG step follows, so any DG1 after a DRG is not read.
            while ((curSeg == "DG1"))
            {
                dg1list.Add(new HL7.Segments.DG1_Segment(segments[pos++], fieldSeperator, encodingChars));                curSeg = ((pos < segments.Length) 
                            ? segments[pos].Substring(0, 3) 
                            : "");
            }
            // Checked before the procedure groups, so a DRG is never handed to the procedure group
            // here.
            if ((curSeg == "DRG"))
            {
                diagnosisRelatedGroup = new HL7.Segments.DRG_Segment(segments[pos++], fieldSeperator, encodingChars);                curSeg = ((pos < segments.Length) 
                            ? segments[pos].Substring(0, 3) 
                            : "");
            }            System.Collections.Generic.List<string> procedureStructSegments = null;            if (BAR_P01_VISIT_PROCEDURE_Structure.Contains(curSeg))
            {
                // The chunk list exists only when the current code belongs to the procedure group.
                // With no such segments, procedurelist stays empty and no empty group is built.
                procedureStructSegments = new System.Collections.Generic.List<string>();
                // Splits one run of procedure codes into groups. Suppose code S opens a group and
                // T only belongs to one: the run S, T, S yields the chunks [S, T] and [S]. The
                // first S starts the chunk because the list is still empty, T is added to it, and
                // the second S flushes [S, T] and starts a new chunk. The final chunk is added
                // after the loop.
                while (BAR_P01_VISIT_PROCEDURE_Structure.Contains(curSeg))
                {
                    // A start code flushes the current chunk only when that chunk is non-empty.
                    // This keeps the first segment of the run from producing an empty group.
                    if (BAR_P01_VISIT_PROCEDURE_Structure.StartOfStructure(curSeg) 
                                && (procedureStructSegments.Count > 0))
                    {
                        procedurelist.Add(new BAR_P01_VISIT_PROCEDURE_Structure(procedureStructSegments.ToArray(), fieldSeperator, encodingChars));
                        procedureStructSegments = new System.Collections.Generic.List<string>();
                    }
                    // Adds the raw segment string unparsed. The nested constructor parses it later
                    // with the same delimiters.
                    procedureStructSegments.Add(segments[pos++]);                    if ((pos < segments.Length))
                    {
                        curSeg = segments[pos].Substring(0, 3);                        continue;
                    }
                    else
                    {
                        // At the end of the array, curSeg is set to "" so that the GT1, NK1,
                        // insurance and trailing single steps all fail without reading past the
                        // end.
                        curSeg = "";                        break;
                    }
                }
                // Adds the last chunk collected. A run that does not begin with a start code still
                // becomes one group here.
                procedurelist.Add(new BAR_P01_VISIT_PROCEDURE_Structure(procedureStructSegments.ToArray(), fieldSeperator, encodingChars));
            }
            // Reached after the procedure groups. A GT1 that appears before them stops the
            // procedure step from running at all.
            while ((curSeg == "GT1"))
            {
                gt1list.Add(new HL7.Segments.GT1_Segment(segments[pos++], fieldSeperator, encodingChars));                curSeg = ((pos < segments.Length) 
                            ? segments[pos].Substring(0, 3) 
                            : "");
            }
            // Reads NK1 segments, which must follow the GT1 run.
            while ((curSeg == "NK1"))
            {
                nk1list.Add(new HL7.Segments.NK1_Segment(segments[pos++], fieldSeperator, encodingChars));                curSeg = ((pos < segments.Length) 
                            ? segments[pos].Substring(0, 3) 
                            : "");
            }            System.Collections.Generic.List<string> insuranceStructSegments = null;            if (BAR_P01_VISIT_INSURANCE_Structure.Contains(curSeg))
            {
                // Works like the procedure grouping: the chunk list exists only if the current
                // code belongs to the insurance group, so insurancelist stays empty when there is
                // none.
                insuranceStructSegments = new System.Collections.Generic.List<string>();
                // Collects consecutive insurance codes and cuts a new chunk at each code for which
                // BAR_P01_VISIT_INSURANCE_Structure.StartOfStructure is true, once the current
                // chunk is non-empty.
                while (BAR_P01_VISIT_INSURANCE_Structure.Contains(curSeg))
                {
                    if (BAR_P01_VISIT_INSURANCE_Structure.StartOfStructure(curSeg) 
                                && (insuranceStructSegments.Count > 0))
                    {
                        // Builds a group from the finished chunk before the start segment that
                        // opens the next group is added.
                        insurancelist.Add(new BAR_P01_VISIT_INSURANCE_Structure(insuranceStructSegments.ToArray(), fieldSeperator, encodingChars));
                        insuranceStructSegments = new System.Collections.Generic.List<string>();
                    }
                    insuranceStructSegments.Add(segments[pos++]);                    if ((pos < segments.Length))
                    {
                        curSeg = segments[pos].Substring(0, 3);                        continue;
                    }
                    else
                    {
                        // At the end of the array, curSeg is set to "" so the ACC, UB1 and UB2
                        // checks fail.
                        curSeg = "";                        break;
                    }
                }
                // Adds the final insurance chunk after the run ends.
                insurancelist.Add(new BAR_P01_VISIT_INSURANCE_Structure(insuranceStructSegments.ToArray(), fieldSeperator, encodingChars));
            }
            // The single trailing segments come only after the insurance groups. An ACC placed
            // before them ends the parse at that point.
            if ((curSeg == "ACC"))
            {
                accidentInformation = new HL7.Segments.ACC_Segment(segments[pos++], fieldSeperator, encodingChars);                curSeg = ((pos < segments.Length) 
                            ? segments[pos].Substring(0, 3) 
                            : "");
            }
            // Reads one UB1, which must come after any ACC.
            if ((curSeg == "UB1"))
            {
                universalBillInformation = new HL7.Segments.UB1_Segment(segments[pos++], fieldSeperator, encodingChars);                curSeg = ((pos < segments.Length) 
                            ? segments[pos].Substring(0, 3) 
                            : "");
            }
            // Reads one UB2 as the last possible step. Anything after it is ignored.
            if ((curSeg == "UB2"))
            {
                universalBill92Information = new HL7.Segments.UB2_Segment(segments[pos++], fieldSeperator, encodingChars);                curSeg = ((pos < segments.Length) 
                            ? segments[pos].Substring(0, 3) 
                            : "");
            }
            
            // Converts every list, including empty ones, so all array members are non-null once
            // Parser returns.
            role = rollist.ToArray();
            
            disabilityInformation = db1list.ToArray();
            
            observationResult = obxlist.ToArray();
            
            allergyInformation = al1list.ToArray();
            
            diagnosis = dg1list.ToArray();
            
            guarantor = gt1list.ToArray();
            
            nextOfKinAssociatedParties = nk1list.ToArray();
            
            // Each element was already parsed by its nested constructor while the segments were
            // being read.
            procedure = procedurelist.ToArray();
            
            insurance = insurancelist.ToArray();
        }
        
        /// <summary>
        /// Returns true for any code this visit reads directly, and for any code that either nested
        /// group's Contains accepts. A caller can therefore treat a visit's whole run, including
        /// procedure and insurance segments, as one block. Any match returns true at once, so the
        /// order of the tests does not change the result.
        /// </summary>
        public static bool Contains(string str)
        {
            if ((str == "PV1"))
            {
                return true;
            }
            else
            {
                if ((str == "PV2"))
                {
                    return true;
                }
                else
                {
                    if ((str == "ROL"))
                    {
                        return true;
                    }
                    else
                    {
                        if ((str == "DB1"))
                        {
                            return true;
                        }
                        else
                        {
                            if ((str == "OBX"))
                            {
                                return true;
                            }
                            else
                            {
                                if ((str == "AL1"))
                                {
                                    return true;
                                }
                                else
                                {
                                    if ((str == "DG1"))
                                    {
                                        return true;
                                    }
                                    else
                                    {
                                        if ((str == "DRG"))
                                        {
                                            return true;
                                        }
                                        else
                                        {
                                            if ((str == "GT1"))
                                            {
                                                return true;
                                            }
                                            else
                                            {
                                                if ((str == "NK1"))
                                                {
                                                    return true;
                                                }
                                                else
                                                {
                                                    if ((str == "ACC"))
                                                    {
                                                        return true;
                                                    }
                                                    else
                                                    {
                                                        if ((str == "UB1"))
                                                        {
                                                            return true;
                                                        }
                                                        else
                                                        {
                                                            if ((str == "UB2"))
                                                            {
                                                                return true;
                                                            }
                                                            else
                                                            {
                                                                // Delegates to the nested classes, so if their
                                                                // accepted codes change, this result changes with
                                                                // them.
                                                                if (BAR_P01_VISIT_PROCEDURE_Structure.Contains(str))
                                                                {
                                                                    return true;
                                                                }
                                                                else
                                                                {
                                                                    if (BAR_P01_VISIT_INSURANCE_Structure.Contains(str))
                                                                    {
                                                                        return true;
                                                                    }
                                                                    else
                                                                    {
                                                                        return false;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns true for every code the visit reads directly, from PV1 to UB2, and for every
        /// code the nested groups' StartOfStructure accepts. A code that a nested Contains accepts
        /// but its StartOfStructure does not gives true from Contains and false here.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if ((str == "PV1"))
            {
                return true;
            }
            else
            {
                if ((str == "PV2"))
                {
                    return true;
                }
                else
                {
                    if ((str == "ROL"))
                    {
                        return true;
                    }
                    else
                    {
                        if ((str == "DB1"))
                        {
                            return true;
                        }
                        else
                        {
                            if ((str == "OBX"))
                            {
                                return true;
                            }
                            else
                            {
                                if ((str == "AL1"))
                                {
                                    return true;
                                }
                                else
                                {
                                    if ((str == "DG1"))
                                    {
                                        return true;
                                    }
                                    else
                                    {
                                        if ((str == "DRG"))
                                        {
                                            return true;
                                        }
                                        else
                                        {
                                            // These tests follow the same order as Parser, with
                                            // the procedure start placed between DRG and GT1. The
                                            // result does not depend on that order.
                                            if (BAR_P01_VISIT_PROCEDURE_Structure.StartOfStructure(str))
                                            {
                                                return true;
                                            }
                                            else
                                            {
                                                if ((str == "GT1"))
                                                {
                                                    return true;
                                                }
                                                else
                                                {
                                                    if ((str == "NK1"))
                                                    {
                                                        return true;
                                                    }
                                                    else
                                                    {
                                                        // Delegates to the insurance class, so only codes
                                                        // that open an insurance group return true here, not
                                                        // every code inside one.
                                                        if (BAR_P01_VISIT_INSURANCE_Structure.StartOfStructure(str))
                                                        {
                                                            return true;
                                                        }
                                                        else
                                                        {
                                                            if ((str == "ACC"))
                                                            {
                                                                return true;
                                                            }
                                                            else
                                                            {
                                                                if ((str == "UB1"))
                                                                {
                                                                    return true;
                                                                }
                                                                else
                                                                {
                                                                    if ((str == "UB2"))
                                                                    {
                                                                        return true;
                                                                    }
                                                                    else
                                                                    {
                                                                        return false;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Writes the members in the same order Parser reads them, so the written order matches the
        /// read order for the segments Parser read. A bare segment is preceded by '\r', and the
        /// output starts with one when PV1 is present.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            // A single segment is written only when it is non-null. A repeating one is written
            // only when the array is non-null and has at least one element.
            System.Text.StringBuilder data = new System.Text.StringBuilder();            System.Text.StringBuilder buffer = new System.Text.StringBuilder();            char sep = '\r';            if ((patientVisit != null))
            {
                data.Append((sep + patientVisit.ToString(fieldSeperator, encodingChars)));
            }
            if ((patientVisitAdditionalInfo != null))
            {
                data.Append((sep + patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars)));
            }            if (((role != null) 
                        && (System.Linq.Enumerable.Count<HL7.Segments.ROL_Segment>(role) != 0)))
            {
                foreach (HL7.Segments.ROL_Segment segment in role)
                {
                    // Each repeat gets its own '\r' prefix inside buffer. The block is appended to
                    // data in one step, and buffer is then reset for the next member.
                    buffer.Append(sep);                    buffer.Append(segment.ToString(fieldSeperator, encodingChars));
                }                data.Append(buffer);                buffer = new System.Text.StringBuilder();
            }            if (((disabilityInformation != null) 
                        && (System.Linq.Enumerable.Count<HL7.Segments.DB1_Segment>(disabilityInformation) != 0)))
            {
                foreach (HL7.Segments.DB1_Segment segment in disabilityInformation)
                {
                    buffer.Append(sep);                    buffer.Append(segment.ToString(fieldSeperator, encodingChars));
                }                data.Append(buffer);                buffer = new System.Text.StringBuilder();
            }            if (((observationResult != null) 
                        && (System.Linq.Enumerable.Count<HL7.Segments.OBX_Segment>(observationResult) != 0)))
            {
                foreach (HL7.Segments.OBX_Segment segment in observationResult)
                {
                    buffer.Append(sep);                    buffer.Append(segment.ToString(fieldSeperator, encodingChars));
                }                data.Append(buffer);                buffer = new System.Text.StringBuilder();
            }            if (((allergyInformation != null) 
                        && (System.Linq.Enumerable.Count<HL7.Segments.AL1_Segment>(allergyInformation) != 0)))
            {
                foreach (HL7.Segments.AL1_Segment segment in allergyInformation)
                {
                    buffer.Append(sep);                    buffer.Append(segment.ToString(fieldSeperator, encodingChars));
                }                data.Append(buffer);                buffer = new System.Text.StringBuilder();
            }            if (((diagnosis != null) 
                        && (System.Linq.Enumerable.Count<HL7.Segments.DG1_Segment>(diagnosis) != 0)))
            {
                foreach (HL7.Segments.DG1_Segment segment in diagnosis)
                {
                    buffer.Append(sep);                    buffer.Append(segment.ToString(fieldSeperator, encodingChars));
                }                data.Append(buffer);                buffer = new System.Text.StringBuilder();
            }            if ((diagnosisRelatedGroup != null))
            {
                // DRG is written between the diagnoses and the procedure groups, matching where
                // Parser takes it.
                data.Append((sep + diagnosisRelatedGroup.ToString(fieldSeperator, encodingChars)));
            }            if (((procedure != null) 
                        && (System.Linq.Enumerable.Count<BAR_P01_VISIT_PROCEDURE_Structure>(procedure) != 0)))
            {
                foreach (BAR_P01_VISIT_PROCEDURE_Structure segment in procedure)
                {
                    // No '\r' is added here for nested groups. Their ToString output is appended
                    // exactly as it is returned.
                    buffer.Append(segment.ToString(fieldSeperator, encodingChars));
                }                data.Append(buffer);                buffer = new System.Text.StringBuilder();
            }            if (((guarantor != null) 
                        && (System.Linq.Enumerable.Count<HL7.Segments.GT1_Segment>(guarantor) != 0)))
            {
                foreach (HL7.Segments.GT1_Segment segment in guarantor)
                {
                    // Writes GT1 segments after the procedure groups, in parse order.
                    buffer.Append(sep);                    buffer.Append(segment.ToString(fieldSeperator, encodingChars));
                }                data.Append(buffer);                buffer = new System.Text.StringBuilder();
            }            if (((nextOfKinAssociatedParties != null) 
                        && (System.Linq.Enumerable.Count<HL7.Segments.NK1_Segment>(nextOfKinAssociatedParties) != 0)))
            {
                foreach (HL7.Segments.NK1_Segment segment in nextOfKinAssociatedParties)
                {
                    buffer.Append(sep);                    buffer.Append(segment.ToString(fieldSeperator, encodingChars));
                }                data.Append(buffer);                buffer = new System.Text.StringBuilder();
            }            if (((insurance != null) 
                        && (System.Linq.Enumerable.Count<BAR_P01_VISIT_INSURANCE_Structure>(insurance) != 0)))
            {
                foreach (BAR_P01_VISIT_INSURANCE_Structure segment in insurance)
                {
                    // Insurance groups, like procedure groups, are appended with no added
                    // separator.
                    buffer.Append(segment.ToString(fieldSeperator, encodingChars));
                }                data.Append(buffer);                buffer = new System.Text.StringBuilder();
            }            if ((accidentInformation != null))
            {
                // ACC, UB1 and UB2 come after the insurance groups, matching where Parser takes
                // them.
                data.Append((sep + accidentInformation.ToString(fieldSeperator, encodingChars)));
            }            if ((universalBillInformation != null))
            {
                data.Append((sep + universalBillInformation.ToString(fieldSeperator, encodingChars)));
            }            if ((universalBill92Information != null))
            {
                // UB2 is always written last when it is present.
                data.Append((sep + universalBill92Information.ToString(fieldSeperator, encodingChars)));
            }            return data.ToString();
        }
    }
}
