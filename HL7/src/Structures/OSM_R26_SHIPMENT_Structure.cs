/*
 * Parses and rebuilds one shipment group of an OSM^R26 message in a fixed order: an optional SHP
 * segment, any number of PRT segments, then nested shipping-observation groups and nested package
 * groups. Parser uses a single forward index and tests each segment's first three characters.
 * Direct segments are parsed in place, while nested groups are gathered as string slices and split
 * into repetitions at their start IDs. A segment reaches the package groups only after the
 * observation loop has stopped on it. StructureToString emits the parts in parse order.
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
    public class OSM_R26_SHIPMENT_Structure : Structure
    {
        /// <summary>
        /// shipmentSegment stays null without a leading SHP, while the three arrays are set on
        /// every completed Parser run and are empty when their part is absent.
        /// </summary>
        private HL7.Segments.SHP_Segment _shipmentSegment;
        private HL7.Segments.PRT_Segment[] _participationForShipment;
        private OSM_R26_SHIPMENT_SHIPPING_OBSERVATION_Structure[] _shippingObservation;
        private OSM_R26_SHIPMENT_PACKAGE_Structure[] _package;

        public HL7.Segments.SHP_Segment shipmentSegment { get => _shipmentSegment; set => _shipmentSegment = value; }

        public HL7.Segments.PRT_Segment[] participationForShipment { get => _participationForShipment; set => _participationForShipment = value; }

        public OSM_R26_SHIPMENT_SHIPPING_OBSERVATION_Structure[] shippingObservation { get => _shippingObservation; set => _shippingObservation = value; }

        public OSM_R26_SHIPMENT_PACKAGE_Structure[] package { get => _package; set => _package = value; }

        public OSM_R26_SHIPMENT_Structure() : base()
        {
        }

        public OSM_R26_SHIPMENT_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public OSM_R26_SHIPMENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // The array must be non-empty, and every segment read must have at least three
            // characters, or the indexing or Substring throws.
            string current = segments[i].Substring(0, 3);

            List<HL7.Segments.PRT_Segment> list = new List<HL7.Segments.PRT_Segment>();
            List<OSM_R26_SHIPMENT_SHIPPING_OBSERVATION_Structure> list2 = new List<OSM_R26_SHIPMENT_SHIPPING_OBSERVATION_Structure>();
            List<OSM_R26_SHIPMENT_PACKAGE_Structure> list3 = new List<OSM_R26_SHIPMENT_PACKAGE_Structure>();

            if (current == "SHP")
            {
                shipmentSegment = new HL7.Segments.SHP_Segment(segments[i++], fieldSeperator, encodingChars);
                current = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            // PRT is read only right after the optional SHP; the IDs SHP,PRT,PRT give one shipment
            // segment and a two-element participation array.
            while (current == "PRT")
            {
                list.Add(new HL7.Segments.PRT_Segment(segments[i++], fieldSeperator, encodingChars));
                current = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            List<string> list5;
            if (OSM_R26_SHIPMENT_SHIPPING_OBSERVATION_Structure.Contains(current))
            {
                list5 = new List<string>();
                while (OSM_R26_SHIPMENT_SHIPPING_OBSERVATION_Structure.Contains(current))
                {
                    // Each observation start ID after the first closes the group being built: with
                    // start ID S, the IDs S,x,S give [S,x] and [S].
                    if (OSM_R26_SHIPMENT_SHIPPING_OBSERVATION_Structure.StartOfStructure(current) && list5.Count > 0)
                    {
                        list2.Add(new OSM_R26_SHIPMENT_SHIPPING_OBSERVATION_Structure(list5.ToArray(), fieldSeperator, encodingChars));
                        list5 = new List<string>();
                    }
                    list5.Add(segments[i++]);
                    if (i < segments.Length) current = segments[i].Substring(0, 3);
                    else { current = ""; break; };
                }
                list2.Add(new OSM_R26_SHIPMENT_SHIPPING_OBSERVATION_Structure(list5.ToArray(), fieldSeperator, encodingChars));
            }

            if (OSM_R26_SHIPMENT_PACKAGE_Structure.Contains(current))
            {
                list5 = new List<string>();
                // list5 is reused after being renewed here, so no observation segment leaks into
                // the first package.
                while (OSM_R26_SHIPMENT_PACKAGE_Structure.Contains(current))
                {
                    // Packages split the same way, so each repeated package becomes its own array
                    // element.
                    if (OSM_R26_SHIPMENT_PACKAGE_Structure.StartOfStructure(current) && list5.Count > 0)
                    {
                        list3.Add(new OSM_R26_SHIPMENT_PACKAGE_Structure(list5.ToArray(), fieldSeperator, encodingChars));
                        list5 = new List<string>();
                    }
                    list5.Add(segments[i++]);
                    // The break ends the walk at the end of input regardless of what the nested
                    // Contains returns for an empty ID.
                    if (i < segments.Length) current = segments[i].Substring(0, 3);
                    else { current = ""; break; };
                }
                // Flushes the last package, which is never empty because the entry test admitted
                // its first segment.
                list3.Add(new OSM_R26_SHIPMENT_PACKAGE_Structure(list5.ToArray(), fieldSeperator, encodingChars));
            }

            participationForShipment = list.ToArray();
            shippingObservation = list2.ToArray();
            package = list3.ToArray();
        }

        public static new bool Contains(string str)
        {
            // Lists every ID the shipment can hold, including those of both nested groups, so a
            // caller can find where the group ends.
            if (str == "SHP") return true;
            else if (str == "PRT") return true;
            else if (OSM_R26_SHIPMENT_SHIPPING_OBSERVATION_Structure.Contains(str)) return true;
            else if (OSM_R26_SHIPMENT_PACKAGE_Structure.Contains(str)) return true;
            else return false;
        }

        public static bool StartOfStructure(string str)
        {
            // Only SHP opens the group.
            if (str == "SHP") return true;
            else return false;
        }
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.Text.StringBuilder sb2 = new System.Text.StringBuilder();

            char c = '\r';


            if (shipmentSegment != null)
            {
                // Direct segments are written after a carriage return, so the text starts with
                // '\r' when the SHP is present.
                sb.Append(c + shipmentSegment.ToString(fieldSeperator, encodingChars));
            }

            if (participationForShipment != null && participationForShipment.Count() != 0)
            {
                foreach (var item in participationForShipment)
                {
                    sb2.Append(c);
                    sb2.Append(item.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb2);
                // Replacing sb2 after each block keeps the later blocks from repeating earlier
                // text.
                sb2 = new System.Text.StringBuilder();
            }

            if (shippingObservation != null && shippingObservation.Count() != 0)
            {
                foreach (var item in shippingObservation)
                {
                    // Nested groups are appended as their own ToString returns them, with no
                    // separator added here.
                    sb2.Append(item.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb2);
                sb2 = new System.Text.StringBuilder();
            }

            if (package != null && package.Count() != 0)
            {
                foreach (var item in package)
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
