/*
 * Holds a provider contact group: one optional PRD segment followed by any number of CTD segments,
 * parsed from raw segment lines and written back out. Parser walks the lines with a single index,
 * taking at most one PRD and then every consecutive CTD. Contains tells an enclosing parser that
 * both names belong here, and StartOfStructure tells it that a PRD starts a new repeat.
 * StructureToString emits the segments in the same PRD-then-CTD order, each preceded by a carriage
 * return.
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
    public class CCU_I20_PROVIDER_CONTACT_Structure : Structure
    {
        //Private Variables
        private global::HL7.Segments.PRD_Segment _providerData;
        private global::HL7.Segments.CTD_Segment[] _contactData;

        //Public Properties
        /// <summary>CCU_I20_PROVIDER_CONTACT.PROVIDER_DATA Property<para/>
        /// HL7 Definition: Provider Data Segment</summary>
        public global::HL7.Segments.PRD_Segment providerData
        {
            get { return this._providerData; }
            set { this._providerData = value; }
        }

        /// <summary>CCU_I20_PROVIDER_CONTACT.CONTACT_DATA Property<para/>
        /// HL7 Definition: Contact Data Segment</summary>
        public global::HL7.Segments.CTD_Segment[] contactData
        {
            get { return this._contactData; }
            set { this._contactData = value; }
        }

        //Constructors
        public CCU_I20_PROVIDER_CONTACT_Structure() : base() { }
        public CCU_I20_PROVIDER_CONTACT_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }
        public CCU_I20_PROVIDER_CONTACT_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }

        //Methods
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // The first three characters are taken as the name, so the first line must be at least
            // three characters long and the array must not be empty.
            string segmentName = segments[i].Substring(0, 3);
            List<global::HL7.Segments.CTD_Segment> contactDataList = new List<global::HL7.Segments.CTD_Segment>();

            // PRD is optional. If the first line is CTD, this check fails, the CTD loop reads from
            // index 0, and providerData stays null.
            if (segmentName == "PRD") { this.providerData = new global::HL7.Segments.PRD_Segment(segments[i++], fieldSeperator, encodingChars); segmentName = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            // For example, lines PRD, CTD, CTD set providerData and give contactData a length of
            // 2. A later name such as a second PRD ends the loop, and that line and any after it
            // are not read.
            while (segmentName == "CTD") { contactDataList.Add(new global::HL7.Segments.CTD_Segment(segments[i++], fieldSeperator, encodingChars)); segmentName = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            // Assigned on every parse, as an empty array when no CTD line was present.
            this.contactData = contactDataList.ToArray();
        }

        public static bool Contains(string str)
        {
            if (str == "PRD") { return true; }
            else if (str == "CTD") { return true; }
            else { return false; }
        }

        public static bool StartOfStructure(string str)
        {
            if (str == "PRD") { return true; }
            else { return false; }
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder str = new StringBuilder();
            StringBuilder group = new StringBuilder();
            char terminator = '\r';

            // Lines PRD, CTD, CTD come back as \rPRD...\rCTD...\rCTD..., with the terminator
            // before each segment rather than after it.
            if (providerData != null) { str.Append(terminator + providerData.ToString(fieldSeperator, encodingChars)); }
            // A null array from the default constructor and an empty array from a parse both
            // produce no contact output.
            if (contactData != null && contactData.Count() != 0)
            {
                foreach (var seg in contactData) { group.Append(terminator); group.Append(seg.ToString(fieldSeperator, encodingChars)); }
                str.Append(group);
                group = new StringBuilder();
            }
            return str.ToString();
        }
    }
}
