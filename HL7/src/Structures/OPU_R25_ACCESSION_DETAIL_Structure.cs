/*
 * Parses and rebuilds one accession-detail group of an OPU^R25 HL7 v2 message from segment
 * strings, each identified by its first three characters. The constructors pass the segments and
 * delimiters to the inherited StructureParser, and the Parser override walks them once with a
 * single forward index: a run of NK1 segments, then an optional nested patient group, then one or
 * more nested specimen groups, each nested group built from its own slice of strings.
 * StructureToString writes the parts back in that same order.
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
    public class OPU_R25_ACCESSION_DETAIL_Structure : Structure
    {
        /// <summary>
        /// When Parser completes, both arrays are set, and they are empty if their part is missing,
        /// while the patient group stays null when no patient segment follows the NK1 run.
        /// </summary>
        private HL7.Segments.NK1_Segment[] _nextOfKin;
        private OPU_R25_ACCESSION_DETAIL_PATIENT_Structure _patient;
        private OPU_R25_ACCESSION_DETAIL_SPECIMEN_Structure[] _specimen;

        public HL7.Segments.NK1_Segment[] nextOfKin { get => _nextOfKin; set => _nextOfKin = value; }

        public OPU_R25_ACCESSION_DETAIL_PATIENT_Structure patient1 { get => _patient; set => _patient = value; }

        public OPU_R25_ACCESSION_DETAIL_SPECIMEN_Structure[] specimen111 { get => _specimen; set => _specimen = value; }

        public OPU_R25_ACCESSION_DETAIL_Structure() : base()
        {
        }

        public OPU_R25_ACCESSION_DETAIL_Structure(string[] segments)
        {
            // These are the standard HL7 v2 delimiters: '|' separates fields, and ^ ~ \ & are the
            // component, repetition, escape and subcomponent characters.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public OPU_R25_ACCESSION_DETAIL_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // The array must hold at least one string, and every segment read must be at least
            // three characters long, or the indexing or Substring throws; segments after the first
            // ID that no part accepts are left unread.
            int i = 0;
            string current = segments[i].Substring(0, 3);

            List<HL7.Segments.NK1_Segment> list = new List<HL7.Segments.NK1_Segment>();
            List<OPU_R25_ACCESSION_DETAIL_SPECIMEN_Structure> list2 = new List<OPU_R25_ACCESSION_DETAIL_SPECIMEN_Structure>();

            while (current == "NK1")
            {
                list.Add(new HL7.Segments.NK1_Segment(segments[i++], fieldSeperator, encodingChars));
                current = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            List<string> list5;
            if (OPU_R25_ACCESSION_DETAIL_PATIENT_Structure.Contains(current))
            {
                list5 = new List<string>();
                // The break stops the walk at the end of input whatever the nested Contains
                // returns for the empty ID.
                while (OPU_R25_ACCESSION_DETAIL_PATIENT_Structure.Contains(current))
                {
                    list5.Add(segments[i++]);
                    if (i < segments.Length) current = segments[i].Substring(0, 3);
                    else { current = ""; break; };
                }
                patient1 = new OPU_R25_ACCESSION_DETAIL_PATIENT_Structure(list5.ToArray(), fieldSeperator, encodingChars);
            }

            if (OPU_R25_ACCESSION_DETAIL_SPECIMEN_Structure.Contains(current))
            {
                list5 = new List<string>();
                while (OPU_R25_ACCESSION_DETAIL_SPECIMEN_Structure.Contains(current))
                {
                    // A start ID closes the group being collected once that group holds a segment,
                    // so each repetition becomes its own element: with start ID S, the IDs S,x,S
                    // give [S,x] and [S].
                    if (OPU_R25_ACCESSION_DETAIL_SPECIMEN_Structure.StartOfStructure(current) && list5.Count > 0)
                    {
                        list2.Add(new OPU_R25_ACCESSION_DETAIL_SPECIMEN_Structure(list5.ToArray(), fieldSeperator, encodingChars));
                        list5 = new List<string>();
                    }
                    list5.Add(segments[i++]);
                    if (i < segments.Length) current = segments[i].Substring(0, 3);
                    else { current = ""; break; };
                }
                // Flushes the last group, which is never empty because the entry test has already
                // admitted its first segment.
                list2.Add(new OPU_R25_ACCESSION_DETAIL_SPECIMEN_Structure(list5.ToArray(), fieldSeperator, encodingChars));
            }

            nextOfKin = list.ToArray();
            specimen111 = list2.ToArray();
        }

        public static new bool Contains(string str)
        {
            if (str == "NK1") return true;
            else if (OPU_R25_ACCESSION_DETAIL_PATIENT_Structure.Contains(str)) return true;
            else if (OPU_R25_ACCESSION_DETAIL_SPECIMEN_Structure.Contains(str)) return true;
            else return false;
        }

        public static bool StartOfStructure(string str)
        {
            // Only NK1 counts as an opening ID, so a group that begins with patient or specimen
            // segments is not reported as a start.
            if (str == "NK1") return true;
            else return false;
        }
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.Text.StringBuilder sb2 = new System.Text.StringBuilder();

            char c = '\r';


            // Each NK1 is written after a carriage return, the HL7 segment separator, so the text
            // begins with '\r' whenever NK1 segments exist.
            if (nextOfKin != null && nextOfKin.Count() != 0)
            {
                foreach (var item in nextOfKin)
                {
                    sb2.Append(c);
                    sb2.Append(item.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb2);
                // Replacing sb2 keeps the specimen block below from appending the NK1 text a
                // second time.
                sb2 = new System.Text.StringBuilder();
            }

            if (patient1 != null)
            {
                // Nested groups are appended as their own ToString returns them, with no separator
                // added here.
                sb.Append(patient1.ToString(fieldSeperator, encodingChars));
            }

            if (specimen111 != null && specimen111.Count() != 0)
            {
                foreach (var item in specimen111)
                {
                    sb2.Append(item.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb2);
                sb2 = new System.Text.StringBuilder();
            }

            return sb.ToString();
        }
    }
}
