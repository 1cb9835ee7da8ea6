/*
 * Parses one patient-information group of an authorization request. The group is an optional PID,
 * any number of ACC segments, any number of nested insurance groups, any number of nested
 * diagnosis groups and any number of OBX segments, taken in that order from the front of the
 * segment list. Single segments are parsed in place. For each nested kind, the child type's static
 * Contains and StartOfStructure mark which segments belong to it and where each instance starts,
 * and the collected strings go to that child type's constructor. StructureToString writes
 * everything back in parsing order. Contains folds in both child types so an enclosing parser
 * keeps their segments inside this group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
    public class EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_Structure : Structure
    {
        private PID_Segment _personIdentification;
        public PID_Segment personIdentification { get { return _personIdentification; } set { _personIdentification = value; } }
        private ACC_Segment[] _accident;
        public ACC_Segment[] accident { get { return _accident; } set { _accident = value; } }
        private OBX_Segment[] _observation;
        public OBX_Segment[] observation { get { return _observation; } set { _observation = value; } }
        private EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_INSURANCE_Structure[] _insurance;
        public EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_INSURANCE_Structure[] insurance { get { return _insurance; } set { _insurance = value; } }
        private EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_DIAGNOSIS_Structure[] _diagnosis;
        public EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_DIAGNOSIS_Structure[] diagnosis { get { return _diagnosis; } set { _diagnosis = value; } }
        
        public EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_Structure() : base() { }

        public EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }

        public EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }
        
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // An empty array or a first string under three characters throws here.
            string name = segments[i].Substring(0, 3);
            
            List<ACC_Segment> accidentList = new List<ACC_Segment>();
            List<OBX_Segment> observationList = new List<OBX_Segment>();
            List<EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_INSURANCE_Structure> insuranceList = new List<EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_INSURANCE_Structure>();
            List<EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_DIAGNOSIS_Structure> diagnosisList = new List<EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_DIAGNOSIS_Structure>();
            
            #region PID
            if (name == "PID") {
                personIdentification = new PID_Segment(segments[i++], fieldSeperator, encodingChars);
                name = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            #endregion
            
            #region ACC
            // Consumes every consecutive ACC; the loop ends at the first other name or at the end
            // of the array.
            while (name == "ACC") {
                accidentList.Add(new ACC_Segment(segments[i++], fieldSeperator, encodingChars));
                name = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            #endregion
            
            #region INSURANCE
            // Gathers consecutive segments the insurance type claims and cuts a new buffer at each
            // name its StartOfStructure accepts. Every buffer after the first therefore opens with
            // a start name, while the first holds whatever led the run.
            if (EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_INSURANCE_Structure.Contains(name)) {
                List<string> tmpStructure = new List<string>();
                while (EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_INSURANCE_Structure.Contains(name)) {
                    // A start name flushes only when the buffer already holds segments, so the
                    // run's opening start name does not create an empty insurance group.
                    if (EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_INSURANCE_Structure.StartOfStructure(name))
                        if (tmpStructure.Count > 0) {
                            insuranceList.Add(new EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_INSURANCE_Structure(tmpStructure.ToArray(), fieldSeperator, encodingChars));
                            tmpStructure = new List<string>();
                        }

                    tmpStructure.Add(segments[i++]);
                    // At the last segment the name becomes empty and the loop stops, so the later
                    // steps match nothing and no index past the end is read.
                    if (i < segments.Length) name = segments[i].Substring(0, 3);
                    else {
                        name = "";
                        break;
                    }
                }
                // The outer check guarantees at least one pass, so this last buffer is never
                // empty.
                insuranceList.Add(new EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_INSURANCE_Structure(tmpStructure.ToArray(), fieldSeperator, encodingChars));
            }
            #endregion
            
            #region DIAGNOSIS
            // Uses the same buffering as the insurance step and runs after it. Insurance segments
            // that appear after the diagnosis run are not grouped as insurance, because no later
            // step looks for insurance again.
            if (EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_DIAGNOSIS_Structure.Contains(name)) {
                List<string> tmpStructure = new List<string>();
                while (EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_DIAGNOSIS_Structure.Contains(name)) {
                    if (EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_DIAGNOSIS_Structure.StartOfStructure(name))
                        if (tmpStructure.Count > 0) {
                            diagnosisList.Add(new EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_DIAGNOSIS_Structure(tmpStructure.ToArray(), fieldSeperator, encodingChars));
                            tmpStructure = new List<string>();
                        }

                    tmpStructure.Add(segments[i++]);
                    if (i < segments.Length) name = segments[i].Substring(0, 3);
                    else {
                        name = "";
                        break;
                    }
                }
                // As with insurance, the final buffer holds at least one segment.
                diagnosisList.Add(new EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_DIAGNOSIS_Structure(tmpStructure.ToArray(), fieldSeperator, encodingChars));
            }
            #endregion
            
            #region OBX
            // This is the last step, so segments after the OBX run stay unparsed.
            while (name == "OBX") {
                observationList.Add(new OBX_Segment(segments[i++], fieldSeperator, encodingChars));
                name = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            #endregion
            
            // All four arrays are assigned even when empty, so after parsing none is null.
            accident = accidentList.ToArray();
            observation = observationList.ToArray();
            insurance = insuranceList.ToArray();
            diagnosis = diagnosisList.ToArray();
        }


        /// <summary>
        /// Also true for any name either nested type claims, so in an enclosing parser this group's
        /// extent includes its insurance and diagnosis segments.
        /// </summary>
        public static new bool Contains(string str) {
            if (str == "PID") return true;
            if (str == "ACC") return true;
            if (str == "OBX") return true;
            if (EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_INSURANCE_Structure.Contains(str)) return true;
            if (EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_DIAGNOSIS_Structure.Contains(str)) return true;
            return false;
        }
        
        /// <summary>
        /// Only PID opens a new patient-information group; ACC, OBX and nested-group segments
        /// continue the current one.
        /// </summary>
        public static bool StartOfStructure(string str) {
            if (str == "PID") return true;
            return false;
        }

        /// <summary>
        /// Segments are written with a leading carriage return and skipped when null, as after the
        /// parameterless constructor.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder builder = new StringBuilder();
            StringBuilder structureBuilder = new StringBuilder();
            char newLine = '\r';
            
            if (personIdentification != null) builder.Append(newLine + personIdentification.ToString(fieldSeperator, encodingChars));

            if (accident != null && accident.Count() != 0) {
                foreach(ACC_Segment seg in accident) {
                    structureBuilder.Append(newLine);
                    structureBuilder.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(structureBuilder);
                structureBuilder = new StringBuilder();
            }

            // Nested groups add no carriage return here, unlike the ACC and OBX segments.
            if (insurance != null && insurance.Count() != 0) {
                foreach(EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_INSURANCE_Structure seg in insurance) {
                    structureBuilder.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(structureBuilder);
                structureBuilder = new StringBuilder();
            }

            if (diagnosis != null && diagnosis.Count() != 0) {
                foreach(EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_DIAGNOSIS_Structure seg in diagnosis) {
                    structureBuilder.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(structureBuilder);
                structureBuilder = new StringBuilder();
            }

            // OBX is written last, after both nested kinds, matching the order Parser reads them.
            if (observation != null && observation.Count() != 0) {
                foreach(OBX_Segment seg in observation) {
                    structureBuilder.Append(newLine);
                    structureBuilder.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(structureBuilder);
                structureBuilder = new StringBuilder();
            }

            return builder.ToString();
        }

    }
}
