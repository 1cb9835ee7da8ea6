/*
 * Builds the response group of an order message from its segment lines: an optional patient group,
 * then one or more repeating diet-order groups, then repeating tray-order groups. Parser uses a
 * single running index and, for each child type, gathers the consecutive lines that the child's
 * Contains accepts. Repeating children are cut into separate structures wherever their
 * StartOfStructure reports a new start. Contains and StartOfStructure combine the children's
 * checks, so an enclosing parser can treat this whole response as one unit. StructureToString
 * concatenates the children's text in the order patient, diets, trays.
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
    public class ORD_O04_RESPONSE_Structure : Structure
    {
        //Private Variables
        private ORD_O04_RESPONSE_PATIENT_Structure _patient;
        private ORD_O04_RESPONSE_ORDER_DIET_Structure[] _orderDiet;
        private ORD_O04_RESPONSE_ORDER_TRAY_Structure[] _orderTray;

        //Public Properties
        /// <summary>ORD_O04_RESPONSE.PATIENT Property</summary>
        public ORD_O04_RESPONSE_PATIENT_Structure patient
        {
            get { return this._patient; }
            set { this._patient = value; }
        }

        /// <summary>ORD_O04_RESPONSE.ORDER_DIET_GROUP Property</summary>
        public ORD_O04_RESPONSE_ORDER_DIET_Structure[] orderDiet
        {
            get { return this._orderDiet; }
            set { this._orderDiet = value; }
        }

        /// <summary>ORD_O04_RESPONSE.ORDER_TRAY_GROUP Property</summary>
        public ORD_O04_RESPONSE_ORDER_TRAY_Structure[] orderTray
        {
            get { return this._orderTray; }
            set { this._orderTray = value; }
        }

        //Constructors
        public ORD_O04_RESPONSE_Structure() : base() { }
        public ORD_O04_RESPONSE_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }
        public ORD_O04_RESPONSE_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }

        //Methods
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // Taking the first three characters throws if the array is empty or the first line is
            // shorter than three characters.
            string segmentName = segments[i].Substring(0, 3);
            List<ORD_O04_RESPONSE_ORDER_DIET_Structure> orderDietList = new List<ORD_O04_RESPONSE_ORDER_DIET_Structure>();
            List<ORD_O04_RESPONSE_ORDER_TRAY_Structure> orderTrayList = new List<ORD_O04_RESPONSE_ORDER_TRAY_Structure>();

            if (ORD_O04_RESPONSE_PATIENT_Structure.Contains(segmentName))
            {
                List<string> itemSegments = new List<string>();
                // The patient lines are never split, so all consecutive lines the patient
                // structure accepts become one patient.
                while (ORD_O04_RESPONSE_PATIENT_Structure.Contains(segmentName))
                {
                    itemSegments.Add(segments[i++]);
                    // When the last line is consumed, the name is cleared and the loop is left
                    // explicitly, and the diet and tray checks below then test an empty name.
                    if (i < segments.Length) { segmentName = segments[i].Substring(0, 3); }
                    else { segmentName = ""; break; }
                }
                this.patient = new ORD_O04_RESPONSE_PATIENT_Structure(itemSegments.ToArray(), fieldSeperator, encodingChars);
            }
            if (ORD_O04_RESPONSE_ORDER_DIET_Structure.Contains(segmentName))
            {
                List<string> itemSegments = new List<string>();
                while (ORD_O04_RESPONSE_ORDER_DIET_Structure.Contains(segmentName))
                {
                    // A new diet structure is closed off each time a starting name appears after
                    // lines have been gathered. For example, if A starts a diet group, lines A, B,
                    // A, B produce two diet structures built from A, B and A, B; the Count check
                    // keeps the very first A from flushing an empty list.
                    if (ORD_O04_RESPONSE_ORDER_DIET_Structure.StartOfStructure(segmentName) && itemSegments.Count > 0) { orderDietList.Add(new ORD_O04_RESPONSE_ORDER_DIET_Structure(itemSegments.ToArray(), fieldSeperator, encodingChars)); itemSegments = new List<string>(); }
                    itemSegments.Add(segments[i++]);
                    if (i < segments.Length) { segmentName = segments[i].Substring(0, 3); }
                    else { segmentName = ""; break; }
                }
                // The last gathered diet group is added after the loop ends, whether the loop
                // ended because a name did not match or because the array ran out.
                orderDietList.Add(new ORD_O04_RESPONSE_ORDER_DIET_Structure(itemSegments.ToArray(), fieldSeperator, encodingChars));
            }
            // Tray lines are read only after the diet groups. Once a tray line has been reached, a
            // diet line that follows it cannot be read back into orderDiet.
            if (ORD_O04_RESPONSE_ORDER_TRAY_Structure.Contains(segmentName))
            {
                List<string> itemSegments = new List<string>();
                while (ORD_O04_RESPONSE_ORDER_TRAY_Structure.Contains(segmentName))
                {
                    if (ORD_O04_RESPONSE_ORDER_TRAY_Structure.StartOfStructure(segmentName) && itemSegments.Count > 0) { orderTrayList.Add(new ORD_O04_RESPONSE_ORDER_TRAY_Structure(itemSegments.ToArray(), fieldSeperator, encodingChars)); itemSegments = new List<string>(); }
                    itemSegments.Add(segments[i++]);
                    if (i < segments.Length) { segmentName = segments[i].Substring(0, 3); }
                    else { segmentName = ""; break; }
                }
                // As with diets, the final tray group is flushed here, so at least one tray
                // structure exists whenever this branch is entered.
                orderTrayList.Add(new ORD_O04_RESPONSE_ORDER_TRAY_Structure(itemSegments.ToArray(), fieldSeperator, encodingChars));
            }
            // Both arrays are assigned even when empty, so only the default constructor leaves
            // them null.
            this.orderDiet = orderDietList.ToArray();
            this.orderTray = orderTrayList.ToArray();
        }

        public static bool Contains(string str)
        {
            if (ORD_O04_RESPONSE_PATIENT_Structure.Contains(str)) { return true; }
            else if (ORD_O04_RESPONSE_ORDER_DIET_Structure.Contains(str)) { return true; }
            else if (ORD_O04_RESPONSE_ORDER_TRAY_Structure.Contains(str)) { return true; }
            else { return false; }
        }

        public static bool StartOfStructure(string str)
        {
            // A tray start is not listed, so an enclosing parser does not treat a tray segment as
            // the start of a new response.
            if (ORD_O04_RESPONSE_PATIENT_Structure.StartOfStructure(str)) { return true; }
            else if (ORD_O04_RESPONSE_ORDER_DIET_Structure.StartOfStructure(str)) { return true; }
            else { return false; }
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder str = new StringBuilder();
            StringBuilder group = new StringBuilder();
            char terminator = '\r';

            // Children's text is appended with no terminator added here, so any segment separators
            // come from the children's own output.
            if (patient != null) { str.Append(patient.ToString(fieldSeperator, encodingChars)); }
            if (orderDiet != null && orderDiet.Count() != 0)
            {
                foreach (var seg in orderDiet) { group.Append(seg.ToString(fieldSeperator, encodingChars)); }
                str.Append(group);
                // The builder is reset after the diet groups so that the tray loop starts from an
                // empty buffer; without the reset, the diet text would be appended a second time.
                group = new StringBuilder();
            }
            if (orderTray != null && orderTray.Count() != 0)
            {
                foreach (var seg in orderTray) { group.Append(seg.ToString(fieldSeperator, encodingChars)); }
                str.Append(group);
                group = new StringBuilder();
            }
            return str.ToString();
        }
    }
}
