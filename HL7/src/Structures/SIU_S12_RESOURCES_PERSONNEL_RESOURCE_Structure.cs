/*
 * Parses and rebuilds a personnel-resource group: an optional AIP segment followed by any number
 * of NTE notes. Parser moves a cursor over the segment strings. It takes the AIP only if it comes
 * first, then every NTE directly after it. StructureToString writes them back in that order, each
 * after a carriage return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HL7.Segments;

namespace HL7.Structures
{
    public class SIU_S12_RESOURCES_PERSONNEL_RESOURCE_Structure : Structure
    {
        private AIP_Segment _appointmentInformationPersonnelResource;
        private NTE_Segment[] _notesAndCommentsForTheAip;

        public AIP_Segment appointmentInformationPersonnelResource
        {
            get { return _appointmentInformationPersonnelResource; }
            set { _appointmentInformationPersonnelResource = value; }
        }

        public NTE_Segment[] notesAndCommentsForTheAip
        {
            get { return _notesAndCommentsForTheAip; }
            set { _notesAndCommentsForTheAip = value; }
        }

        public SIU_S12_RESOURCES_PERSONNEL_RESOURCE_Structure() {}

        public SIU_S12_RESOURCES_PERSONNEL_RESOURCE_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
        }

        public SIU_S12_RESOURCES_PERSONNEL_RESOURCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Requires a non-empty array whose entries are at least three characters long. Parsing
        /// stops at the first segment that is neither the leading AIP nor an NTE, and that segment
        /// and all after it are ignored without error. For AIP, NTE, NTE, AIP, the second AIP is
        /// not read and two notes are stored.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int segPosition = 0;
            string currentSegment = segments[segPosition].Substring(0, 3);
            List<NTE_Segment> notesAndCommentsForTheAip = new List<NTE_Segment>();
            if (currentSegment == "AIP")
            {
                appointmentInformationPersonnelResource = new AIP_Segment(segments[segPosition++], fieldSeperator, encodingChars);
                // An empty name stands for the end of input and ends the NTE loop.
                currentSegment = (segPosition < segments.Length) ? segments[segPosition].Substring(0, 3) : "";
            }

            while (currentSegment == "NTE")
            {
                notesAndCommentsForTheAip.Add(new NTE_Segment(segments[segPosition++], fieldSeperator, encodingChars));
                currentSegment = (segPosition < segments.Length) ? segments[segPosition].Substring(0, 3) : "";
            }
            // The array is stored even when empty, so a parsed instance has an empty array, not
            // null.
            this.notesAndCommentsForTheAip = notesAndCommentsForTheAip.ToArray();

        }

        public static bool Contains(string str)
        {
            // Contains accepts NTE as well as AIP, while StartOfStructure accepts only AIP. A
            // parent that groups segments the way RSP_K31_RESPONSE_ORDER_ENCODING_Structure groups
            // its timing entries would therefore attach notes to the preceding AIP and open a new
            // group at each AIP.
            switch (str)
            {
                case "AIP":
                case "NTE":
                    return true;
            }
            return false;
        }

        public static bool StartOfStructure(string str)
        {
            // Structure only contains one possible StartOfStructure, so we can check against that
            switch (str)
            {
                case "AIP":
                    return true;
            }
            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            System.Text.StringBuilder repeatingBuilder = new System.Text.StringBuilder();
            char cr = (char) HL7Constants.ASCII_CR;

            if (appointmentInformationPersonnelResource != null)
            {
                builder.Append(cr + appointmentInformationPersonnelResource.ToString(fieldSeperator, encodingChars));
            }

            // Skips the notes when the array is null (default constructor) or empty (parsed with
            // no NTE).
            if (notesAndCommentsForTheAip != null && notesAndCommentsForTheAip.Count() != 0)
            {
                foreach (var seg in notesAndCommentsForTheAip)
                {
                    repeatingBuilder.Append(cr);
                    repeatingBuilder.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(repeatingBuilder);
                repeatingBuilder = new System.Text.StringBuilder();
            }

            return builder.ToString();
        }


    }
}
