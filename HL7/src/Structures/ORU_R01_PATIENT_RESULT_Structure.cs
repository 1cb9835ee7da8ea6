/*
 * Parses and rebuilds one patient-result group of an ORU^R01 message: an optional nested patient
 * group followed by one or more nested order-observation groups. The Parser override moves one
 * index forward through the segment strings and gives each nested group the consecutive segments
 * its Contains accepts. It splits repeated order groups on their start IDs. StructureToString
 * writes the patient text and then each order group's text, exactly as they are returned. The
 * static Contains and StartOfStructure combine the answers of the two nested types.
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
    public class ORU_R01_PATIENT_RESULT_Structure : Structure
    {
        private ORU_R01_PATIENT_RESULT_PATIENT_Structure _patient;
        private ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_Structure[] _orderObservation;

        /// <summary>
        /// This is null when the first segments do not belong to the patient group, while
        /// orderObservation11 is set by every completed Parser run and is empty when no order
        /// segment follows.
        /// </summary>
        public ORU_R01_PATIENT_RESULT_PATIENT_Structure patient1 { get => _patient; set => _patient = value; }

        public ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_Structure[] orderObservation11 { get => _orderObservation; set => _orderObservation = value; }

        public ORU_R01_PATIENT_RESULT_Structure() : base()
        {
        }

        public ORU_R01_PATIENT_RESULT_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public ORU_R01_PATIENT_RESULT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // The array must be non-empty, and each segment read must be at least three characters
            // long, or the indexing or Substring throws.
            string current = segments[i].Substring(0, 3);

            List<ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_Structure> list = new List<ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_Structure>();

            List<string> list2;
            if (ORU_R01_PATIENT_RESULT_PATIENT_Structure.Contains(current))
            {
                list2 = new List<string>();
                // Collection stops at the first ID the patient group does not claim, and that
                // segment is then offered to the order group; if neither claims it, the rest are
                // left unread.
                while (ORU_R01_PATIENT_RESULT_PATIENT_Structure.Contains(current))
                {
                    list2.Add(segments[i++]);
                    if (i < segments.Length) current = segments[i].Substring(0, 3);
                    else { current = ""; break; };
                }
                patient1 = new ORU_R01_PATIENT_RESULT_PATIENT_Structure(list2.ToArray(), fieldSeperator, encodingChars);
            }

            if (ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_Structure.Contains(current))
            {
                list2 = new List<string>();
                while (ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_Structure.Contains(current))
                {
                    // Each order-observation start ID closes the group before it, so repeated
                    // orders become separate array elements; an OBR straight after an ORC is that
                    // order's request and stays with it.
                    if (ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_Structure.StartOfStructure(current) && list2.Count > 0
                        && !(current == "OBR" && list2[list2.Count - 1].StartsWith("ORC")))
                    {
                        // Where ORC and OBR are both start IDs, the IDs ORC,OBR,ORC,OBR give two
                        // groups [ORC,OBR] and [ORC,OBR], while OBR,OBR gives [OBR] and [OBR]. The
                        // test reads the whole previous segment string through StartsWith.
                        list.Add(new ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_Structure(list2.ToArray(), fieldSeperator, encodingChars));
                        list2 = new List<string>();
                    }
                    list2.Add(segments[i++]);
                    if (i < segments.Length) current = segments[i].Substring(0, 3);
                    else { current = ""; break; };
                }
                // Flushes the final order group, which holds at least the segment that passed the
                // entry test.
                list.Add(new ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_Structure(list2.ToArray(), fieldSeperator, encodingChars));
            }

            orderObservation11 = list.ToArray();
        }

        public static new bool Contains(string str)
        {
            if (ORU_R01_PATIENT_RESULT_PATIENT_Structure.Contains(str)) return true;
            else if (ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_Structure.Contains(str)) return true;
            else return false;
        }

        public static bool StartOfStructure(string str)
        {
            // A start of either nested group counts, so a result that has no patient part is still
            // recognised by its first order ID.
            if (ORU_R01_PATIENT_RESULT_PATIENT_Structure.StartOfStructure(str)) return true;
            else if (ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_Structure.StartOfStructure(str)) return true;
            else return false;
        }
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.Text.StringBuilder sb2 = new System.Text.StringBuilder();

            char c = '\r';


            if (patient1 != null)
            {
                // Patient and order text are concatenated with nothing added between them.
                sb.Append(patient1.ToString(fieldSeperator, encodingChars));
            }

            if (orderObservation11 != null && orderObservation11.Count() != 0)
            {
                foreach (var item in orderObservation11)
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
