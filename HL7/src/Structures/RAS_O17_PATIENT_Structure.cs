/*
 * Converts the patient part of an RAS O17 message between a flat array of segment strings and
 * typed fields, in one fixed order: an optional PID, an optional additional-demographics group,
 * repeating NTE and AL1 segments, and an optional patient-visit group. Parser walks the array with
 * a single cursor, names each segment by its first three characters, and hands runs of group
 * segments to the nested structure constructors. StructureToString writes the fields back in that
 * same order, so a parsed instance serializes its segments in the order they were read. The static
 * Contains and StartOfStructure let an enclosing structure decide which segments to pass in and
 * where this group begins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    using HL7.Segments;

    /// <remarks>
    /// HL7 RAS_O17_PATIENT_Structure.
    /// Structure Name without "_" : RAS_O17_PATIENT
    /// Structure Description : Patient
    /// StructureFieldSeperator : _
    /// </remarks>
    public class RAS_O17_PATIENT_Structure : Structure
    {
        /// <remarks>
        /// Backing field for patientIdentification
        /// </remarks>
        private PID_Segment _patientIdentification;

        /// <summary>
        /// Acessor/Mutator for patientIdentification
        /// </summary>
        public PID_Segment patientIdentification
        {
            get { return _patientIdentification; }
            set { _patientIdentification = value; }
        }

        /// <remarks>
        /// Backing field for notesAndCommentsForPid
        /// </remarks>
        private NTE_Segment[] _notesAndCommentsForPid;

        /// <summary>
        /// Acessor/Mutator for notesAndCommentsForPid
        /// </summary>
        public NTE_Segment[] notesAndCommentsForPid
        {
            // Parser sets this from a list, so after parsing it is an empty array rather than null
            // when no NTE was read; the parameterless constructor leaves it null.
            get { return _notesAndCommentsForPid; }
            set { _notesAndCommentsForPid = value; }
        }

        /// <remarks>
        /// Backing field for allergyInformation
        /// </remarks>
        private AL1_Segment[] _allergyInformation;

        /// <summary>
        /// Acessor/Mutator for allergyInformation
        /// </summary>
        public AL1_Segment[] allergyInformation
        {
            // As with the NTE array, parsing leaves this empty rather than null when no AL1
            // follows.
            get { return _allergyInformation; }
            set { _allergyInformation = value; }
        }

        /// <remarks>
        /// Backing field for additionalDemographics
        /// </remarks>
        private RAS_O17_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure _additionalDemographics;

        /// <summary>
        /// Acessor/Mutator for additionalDemographics
        /// </summary>
        public RAS_O17_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure additionalDemographics
        {
            // Built only when a segment that the demographics structure accepts comes right after
            // PID, or opens the input when PID is absent; otherwise it stays null.
            get { return _additionalDemographics; }
            set { _additionalDemographics = value; }
        }

        /// <remarks>
        /// Backing field for patientVisit
        /// </remarks>
        private RAS_O17_PATIENT_PATIENT_VISIT_Structure _patientVisit;

        /// <summary>
        /// Acessor/Mutator for patientVisit
        /// </summary>
        public RAS_O17_PATIENT_PATIENT_VISIT_Structure patientVisit
        {
            // Built only from segments reached after the NTE and AL1 runs; null when none of them
            // match.
            get { return _patientVisit; }
            set { _patientVisit = value; }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="RAS_O17_PATIENT_Structure"/> class.
        /// </summary>
        public RAS_O17_PATIENT_Structure()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RAS_O17_PATIENT_Structure"/> class
        /// using the default separators.
        /// </summary>
        public RAS_O17_PATIENT_Structure(string[] segments)
        {
            // Uses the standard HL7 default separators: a pipe between fields, then the component,
            // repetition, escape and subcomponent characters in that order.
            this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RAS_O17_PATIENT_Structure"/> class.
        /// </summary>
        public RAS_O17_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Parses the given segments into this structure.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // An empty array, or a first segment shorter than three characters, throws here before
            // any field is assigned.
            int segmentsPosition    = 0;
            string test = segments[segmentsPosition].Substring(0, 3);
            System.Collections.Generic.List<NTE_Segment> NTE = new System.Collections.Generic.List<NTE_Segment>();
            System.Collections.Generic.List<AL1_Segment> AL1 = new System.Collections.Generic.List<AL1_Segment>();

            // decode PID(Optional Type)
            if (test == "PID")
            {
                // The post-increment reads the current segment and moves the cursor. The next line
                // looks at the new position, or sets test to an empty string at the end so every
                // later check fails.
                this.patientIdentification = new PID_Segment(segments[segmentsPosition++], fieldSeperator, encodingChars);
                test = segments.Length > segmentsPosition ? segments[segmentsPosition].Substring(0, 3) : "";
            }


            // One variable serves both groups, but each group gets a fresh list so their segments
            // never mix.
            System.Collections.Generic.List<string> temp;

            // decode RAS_O17_PATIENT_ADDITIONAL_DEMOGRAPHICS(Optional Type )
            if (RAS_O17_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure.Contains(test))
            {
                temp = new System.Collections.Generic.List<string>();
                // Takes every consecutive segment the group accepts. Because this runs before the
                // NTE, AL1 and visit steps, any name this group shares with them is claimed here
                // first.
                while (RAS_O17_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure.Contains(test))
                {
                    temp.Add(segments[segmentsPosition++]);
                    if(segments.Length > segmentsPosition)
                    {
                        test = segments[segmentsPosition].Substring(0, 3);
                    }
                    else
                    {
                        // Reaching the end leaves test empty, so the later NTE, AL1 and visit
                        // checks all fail.
                        test = "";
                        break;
                    }
                }
                // The nested structure parses the collected strings with the same separators.
                this.additionalDemographics = new RAS_O17_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure(temp.ToArray(), fieldSeperator, encodingChars);
            }

            // decode NTE(Optional Type Repeating)
            while (test == "NTE")
            {
                // NTE must come before AL1. An NTE that appears after an AL1 is not collected by
                // this loop.
                NTE.Add(new NTE_Segment(segments[segmentsPosition++], fieldSeperator, encodingChars));
                test = segments.Length > segmentsPosition ? segments[segmentsPosition].Substring(0, 3) : "";
            }

            // decode AL1(Optional Type Repeating)
            while (test == "AL1")
            {
                AL1.Add(new AL1_Segment(segments[segmentsPosition++], fieldSeperator, encodingChars));
                test = segments.Length > segmentsPosition ? segments[segmentsPosition].Substring(0, 3) : "";
            }

            // decode RAS_O17_PATIENT_PATIENT_VISIT(Optional Type )
            if (RAS_O17_PATIENT_PATIENT_VISIT_Structure.Contains(test))
            {
                // This is the last step. Any segment the visit group does not accept, and
                // everything after it, is left unread without error.
                temp = new System.Collections.Generic.List<string>();
                while (RAS_O17_PATIENT_PATIENT_VISIT_Structure.Contains(test))
                {
                    temp.Add(segments[segmentsPosition++]);
                    if(segments.Length > segmentsPosition)
                    {
                        test = segments[segmentsPosition].Substring(0, 3);
                    }
                    else
                    {
                        test = "";
                        break;
                    }
                }
                this.patientVisit = new RAS_O17_PATIENT_PATIENT_VISIT_Structure(temp.ToArray(), fieldSeperator, encodingChars);
            }
            // The arrays are assigned only here, at the end. If a segment constructor throws
            // earlier, PID or a group may already be set while these keep their previous values.
            this.notesAndCommentsForPid = NTE.ToArray();
            this.allergyInformation = AL1.ToArray();
        }

        /// <summary>
        /// Determines whether the segment name belongs to this structure.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public static bool Contains(string str)
        {
            switch (str)
            {
                case "PID":
                    return true;
                case "NTE":
                    return true;
                case "AL1":
                    return true;
                default:
                    // Also accepts any name that either nested group accepts, so one membership
                    // check by a parent covers this whole subtree.
                    if (RAS_O17_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure.Contains(str))
                        return true;
                    if (RAS_O17_PATIENT_PATIENT_VISIT_Structure.Contains(str))
                        return true;
                    return false;
            }
        }

        /// <summary>
        /// Determines whether the segment name starts this structure.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public static bool StartOfStructure(string str)
        {
            switch (str)
            {
                // Only PID counts as a start, although Parser also accepts input that opens with a
                // group, NTE or AL1 segment.
                case "PID":
                    return true;
                default:
                    return false;
            }
        }


        /// <summary>
        /// Writes this structure as segment text.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            System.Text.StringBuilder returnValue       = new System.Text.StringBuilder();
            System.Text.StringBuilder returnValueNested = new System.Text.StringBuilder();

            // Each segment is preceded by a carriage return, not followed by one. For example, PID
            // with two NTE gives CR PID CR NTE CR NTE, so the text starts with a separator and
            // ends without one.
            char segmentDelim = (char)HL7Constants.ASCII_CR;

            if (this.patientIdentification != null)
            {
                returnValue.Append(segmentDelim + this.patientIdentification.ToString(fieldSeperator, encodingChars));
            }

            if (this.additionalDemographics != null)
            {
                // The group's text is appended without adding a separator here. It sits between
                // PID and the NTE run, which matches parse order.
                returnValue.Append(this.additionalDemographics.ToString(fieldSeperator, encodingChars));
            }

            // A null array and an empty one both write nothing. The nested builder is reset after
            // each run; otherwise appending it for AL1 would write the NTE text again.
            if (this.notesAndCommentsForPid != null && this.notesAndCommentsForPid.Count() != 0)
            {
                foreach (var obj in this.notesAndCommentsForPid)
                {
                    returnValueNested.Append(segmentDelim);
                    returnValueNested.Append(obj.ToString(fieldSeperator, encodingChars));
                }
                returnValue.Append(returnValueNested);
                returnValueNested = new System.Text.StringBuilder();
            }

            if (this.allergyInformation != null && this.allergyInformation.Count() != 0)
            {
                foreach (var obj in this.allergyInformation)
                {
                    returnValueNested.Append(segmentDelim);
                    returnValueNested.Append(obj.ToString(fieldSeperator, encodingChars));
                }
                returnValue.Append(returnValueNested);
                returnValueNested = new System.Text.StringBuilder();
            }

            if (this.patientVisit != null)
            {
                returnValue.Append(this.patientVisit.ToString(fieldSeperator, encodingChars));
            }
            // An instance whose fields are all null or empty yields an empty string.
            return returnValue.ToString();
        }
    }
}
