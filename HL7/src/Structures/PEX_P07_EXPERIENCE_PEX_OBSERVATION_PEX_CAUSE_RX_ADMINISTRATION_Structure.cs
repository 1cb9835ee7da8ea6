/*
 * Holds an administration group: an RXA segment, an optional RXR segment and any number of PRT
 * participation segments, read from raw segment lines and written back out. The constructors pass
 * the lines to StructureParser from the Structure base class, using the standard HL7 delimiters
 * when none are supplied. The Parser override fills the three properties in a fixed order using
 * one running index. The static Contains method lists the names this group accepts, and
 * StartOfStructure marks RXA as the only one that begins a new repeat; an enclosing parser uses
 * the two to cut its own list of lines. StructureToString writes the segments back in the same
 * RXA, RXR, PRT order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Fields;
using HL7.Fields.Fields;
using HL7.Segments;
using HL7.Parser;

namespace HL7.Structures
{
    public class PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ADMINISTRATION_Structure : Structure
    {
        //Private Variables
        private global::HL7.Segments.RXA_Segment _pharmacyTreatmentAdministration;
        private global::HL7.Segments.RXR_Segment _pharmacyTreatmentRoute;
        /// <summary>
        /// Holds every PRT line read in sequence. After a parse it is an empty array rather than
        /// null when no PRT was present.
        /// </summary>
        private global::HL7.Segments.PRT_Segment[] _participationForPharmacyAdministration;

        //Public Properties
        /// <summary>PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ADMINISTRATION.PHARMACY_TREATMENT_ADMINISTRATION Property<para/>
        /// HL7 Definition: Pharmacy/treatment administration information</summary>
        public global::HL7.Segments.RXA_Segment pharmacyTreatmentAdministration
        {
            get { return this._pharmacyTreatmentAdministration; }
            set { this._pharmacyTreatmentAdministration = value; }
        }

        /// <summary>PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ADMINISTRATION.PHARMACY_TREATMENT_ROUTE Property<para/>
        /// HL7 Definition: Pharmacy/treatment route information</summary>
        public global::HL7.Segments.RXR_Segment pharmacyTreatmentRoute
        {
            get { return this._pharmacyTreatmentRoute; }
            set { this._pharmacyTreatmentRoute = value; }
        }

        /// <summary>PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ADMINISTRATION.PARTICIPATION_FOR_PHARMACY_ADMINISTRATION Property<para/>
        /// HL7 Definition: Participation Event (Sequences Do Not Have to Be Unique) Optionality: O Repetition: Y Usage Note: This is for documenting other participants in this treatment/pharmacy administration event.</summary>
        public global::HL7.Segments.PRT_Segment[] participationForPharmacyAdministration
        {
            get { return this._participationForPharmacyAdministration; }
            set { this._participationForPharmacyAdministration = value; }
        }

        //Constructors
        public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ADMINISTRATION_Structure() : base() { }
        public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ADMINISTRATION_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }
        public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ADMINISTRATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }

        //Methods
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // An empty array or a first line of fewer than three characters throws before any slot
            // is checked.
            string segmentName = segments[i].Substring(0, 3);
            List<global::HL7.Segments.PRT_Segment> participationForPharmacyAdministrationList = new List<global::HL7.Segments.PRT_Segment>();

            // The RXA slot is checked only against the first line. If the group begins with RXR or
            // PRT, pharmacyTreatmentAdministration stays null and the later slots are still tried.
            if (segmentName == "RXA") { this.pharmacyTreatmentAdministration = new global::HL7.Segments.RXA_Segment(segments[i++], fieldSeperator, encodingChars); segmentName = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            // RXR is taken at most once and only directly after the optional RXA. An RXR that
            // appears after PRT lines stops the PRT loop and is left unread.
            if (segmentName == "RXR") { this.pharmacyTreatmentRoute = new global::HL7.Segments.RXR_Segment(segments[i++], fieldSeperator, encodingChars); segmentName = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            // For example, lines RXA, PRT, PRT set pharmacyTreatmentAdministration, leave
            // pharmacyTreatmentRoute null and give a participation array of length 2.
            while (segmentName == "PRT") { participationForPharmacyAdministrationList.Add(new global::HL7.Segments.PRT_Segment(segments[i++], fieldSeperator, encodingChars)); segmentName = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            // Assigned on every parse, including when the list is empty, so StructureToString can
            // rely on its Count.
            this.participationForPharmacyAdministration = participationForPharmacyAdministrationList.ToArray();
        }

        public static bool Contains(string str)
        {
            if (str == "RXA") { return true; }
            else if (str == "RXR") { return true; }
            else if (str == "PRT") { return true; }
            else { return false; }
        }

        public static bool StartOfStructure(string str)
        {
            // RXR and PRT are accepted by Contains but never start a new group, so they stay
            // attached to the preceding RXA in an enclosing parser.
            if (str == "RXA") { return true; }
            else { return false; }
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder str = new StringBuilder();
            StringBuilder group = new StringBuilder();
            char terminator = '\r';

            // Each present segment is preceded by a carriage return. The example above serialises
            // as \rRXA...\rPRT...\rPRT..., with no RXR because that property is null.
            if (pharmacyTreatmentAdministration != null) { str.Append(terminator + pharmacyTreatmentAdministration.ToString(fieldSeperator, encodingChars)); }
            if (pharmacyTreatmentRoute != null) { str.Append(terminator + pharmacyTreatmentRoute.ToString(fieldSeperator, encodingChars)); }
            // A null array, left by the default constructor, and an empty array, left by a parse,
            // both add nothing to the output.
            if (participationForPharmacyAdministration != null && participationForPharmacyAdministration.Count() != 0)
            {
                foreach (var seg in participationForPharmacyAdministration) { group.Append(terminator); group.Append(seg.ToString(fieldSeperator, encodingChars)); }
                str.Append(group);
                group = new StringBuilder();
            }
            return str.ToString();
        }
    }
}
