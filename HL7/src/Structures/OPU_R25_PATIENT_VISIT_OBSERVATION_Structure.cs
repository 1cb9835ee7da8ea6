/*
 * Parses and rebuilds one patient-visit observation group of an OPU^R25 message. The group has an
 * optional OBX segment, then any number of NTE segments, then any number of PRT segments, read in
 * that fixed order by one forward index. Each part is matched on the segment's first three
 * characters, and a segment out of that order stops the walk and is left unread. Contains and
 * StartOfStructure report the IDs the group can hold and the one that opens it, and
 * StructureToString writes the parts back in parse order.
 */
#pragma warning disable 108, 162
#region Using

using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using HL7.Segments;
using HL7.Datatypes;
using HL7.Utility;

#endregion


namespace HL7.Structures
{
    public class OPU_R25_PATIENT_VISIT_OBSERVATION_Structure : Structure
    {
        /// <summary>
        /// This stays null when the group has no OBX, while Parser sets both arrays on every
        /// completed run and leaves them empty when their part is absent.
        /// </summary>
        private HL7.Segments.OBX_Segment _observationOnTheVisit;
        private HL7.Segments.NTE_Segment[] _notesAndCommentsOnVisit;
        private HL7.Segments.PRT_Segment[] _participation;

        public HL7.Segments.OBX_Segment observationOnTheVisit { get => _observationOnTheVisit; set => _observationOnTheVisit = value; }

        public HL7.Segments.NTE_Segment[] notesAndCommentsOnVisit { get => _notesAndCommentsOnVisit; set => _notesAndCommentsOnVisit = value; }

        public HL7.Segments.PRT_Segment[] participation { get => _participation; set => _participation = value; }

        public OPU_R25_PATIENT_VISIT_OBSERVATION_Structure() : base()
        {
        }

        public OPU_R25_PATIENT_VISIT_OBSERVATION_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public OPU_R25_PATIENT_VISIT_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // The array must be non-empty, and every segment read must have at least three
            // characters, or the indexing or Substring throws.
            string current = segments[i].Substring(0, 3);

            List<HL7.Segments.NTE_Segment> list = new List<HL7.Segments.NTE_Segment>();
            List<HL7.Segments.PRT_Segment> list2 = new List<HL7.Segments.PRT_Segment>();

            if (current == "OBX")
            {
                observationOnTheVisit = new HL7.Segments.OBX_Segment(segments[i++], fieldSeperator, encodingChars);
                current = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            // Each loop runs only while the current ID matches, so order matters: the IDs NTE,OBX
            // yield one note and no observation, and the OBX is left unread.
            while (current == "NTE")
            {
                list.Add(new HL7.Segments.NTE_Segment(segments[i++], fieldSeperator, encodingChars));
                current = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            while (current == "PRT")
            {
                list2.Add(new HL7.Segments.PRT_Segment(segments[i++], fieldSeperator, encodingChars));
                current = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            notesAndCommentsOnVisit = list.ToArray();
            participation = list2.ToArray();
        }

        public static new bool Contains(string str)
        {
            if (str == "OBX") return true;
            else if (str == "NTE") return true;
            else if (str == "PRT") return true;
            else return false;
        }

        public static bool StartOfStructure(string str)
        {
            // Only OBX opens the group, so a caller that splits repeats on StartOfStructure starts
            // a new visit observation at each OBX.
            if (str == "OBX") return true;
            else return false;
        }
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.Text.StringBuilder sb2 = new System.Text.StringBuilder();

            char c = '\r';


            if (observationOnTheVisit != null)
            {
                // Every part is written after a carriage return, so the result starts with '\r'
                // whenever any part is present.
                sb.Append(c + observationOnTheVisit.ToString(fieldSeperator, encodingChars));
            }

            if (notesAndCommentsOnVisit != null && notesAndCommentsOnVisit.Count() != 0)
            {
                foreach (var item in notesAndCommentsOnVisit)
                {
                    sb2.Append(c);
                    sb2.Append(item.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb2);
                // Replacing sb2 stops the PRT block from appending the notes again.
                sb2 = new System.Text.StringBuilder();
            }

            if (participation != null && participation.Count() != 0)
            {
                foreach (var item in participation)
                {
                    sb2.Append(c);
                    sb2.Append(item.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb2);
                sb2 = new System.Text.StringBuilder();
            }

            return sb.ToString();
        }
    }
}
