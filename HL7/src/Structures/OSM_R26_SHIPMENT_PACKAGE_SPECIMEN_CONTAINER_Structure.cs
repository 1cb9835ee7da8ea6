/*
 * Parses and rebuilds one specimen-container group inside a package of an OSM^R26 shipment: an
 * optional SAC segment followed by any number of nested container-observation groups. Parser reads
 * segment IDs (the first three characters) with one forward index. It takes the SAC only when it
 * comes first, then cuts the following run of container-observation segments into one nested group
 * per start ID. StructureToString writes the SAC after a carriage return and then each nested
 * group's own text.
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
    public class OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER_Structure : Structure
    {
        /// <summary>
        /// This is null when the first segment is not SAC, while containerObservation is assigned
        /// on every completed Parser run and is empty if no observation segment follows.
        /// </summary>
        private HL7.Segments.SAC_Segment _containerInformation;
        private OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER_CONTAINER_OBSERVATION_Structure[] _containerObservation;

        public HL7.Segments.SAC_Segment containerInformation { get => _containerInformation; set => _containerInformation = value; }

        public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER_CONTAINER_OBSERVATION_Structure[] containerObservation { get => _containerObservation; set => _containerObservation = value; }

        public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER_Structure() : base()
        {
        }

        public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // The array must be non-empty, and every segment read must have at least three
            // characters, or the indexing or Substring throws.
            string current = segments[i].Substring(0, 3);

            List<OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER_CONTAINER_OBSERVATION_Structure> list = new List<OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER_CONTAINER_OBSERVATION_Structure>();

            // SAC is taken only in first position; a later SAC is consumed only if the nested
            // group's Contains accepts it.
            if (current == "SAC")
            {
                containerInformation = new HL7.Segments.SAC_Segment(segments[i++], fieldSeperator, encodingChars);
                current = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            List<string> list2;
            if (OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER_CONTAINER_OBSERVATION_Structure.Contains(current))
            {
                list2 = new List<string>();
                while (OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER_CONTAINER_OBSERVATION_Structure.Contains(current))
                {
                    // A start ID closes the nested group being built once it holds a segment: with
                    // start ID S and another accepted ID x, the IDs S,x,x,S give [S,x,x] and [S].
                    if (OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER_CONTAINER_OBSERVATION_Structure.StartOfStructure(current) && list2.Count > 0)
                    {
                        list.Add(new OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER_CONTAINER_OBSERVATION_Structure(list2.ToArray(), fieldSeperator, encodingChars));
                        list2 = new List<string>();
                    }
                    list2.Add(segments[i++]);
                    // The break ends the walk at the end of input whatever the nested Contains
                    // says about an empty ID.
                    if (i < segments.Length) current = segments[i].Substring(0, 3);
                    else { current = ""; break; };
                }
                // Flushes the last nested group, which is never empty because the entry test
                // admitted its first segment.
                list.Add(new OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER_CONTAINER_OBSERVATION_Structure(list2.ToArray(), fieldSeperator, encodingChars));
            }

            containerObservation = list.ToArray();
        }

        public static new bool Contains(string str)
        {
            if (str == "SAC") return true;
            else if (OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER_CONTAINER_OBSERVATION_Structure.Contains(str)) return true;
            else return false;
        }

        public static bool StartOfStructure(string str)
        {
            // Only SAC opens this group, so a caller that splits containers on StartOfStructure
            // begins a new container at each SAC.
            if (str == "SAC") return true;
            else return false;
        }
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.Text.StringBuilder sb2 = new System.Text.StringBuilder();

            char c = '\r';


            if (containerInformation != null)
            {
                // The SAC is prefixed with '\r', and the nested groups below are appended as
                // returned, with no separator added.
                sb.Append(c + containerInformation.ToString(fieldSeperator, encodingChars));
            }

            if (containerObservation != null && containerObservation.Count() != 0)
            {
                foreach (var item in containerObservation)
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
