/*
 * Holds one medication encoding detail group: an optional RXE segment, then runs of RXR, RXC and
 * OBX segments. The group is parsed from an array of segment strings and written back out in the
 * same order. Parser walks the array once with a single index and fills the members in the fixed
 * order RXE, RXR, RXC, OBX. It stops at the first segment name that fits no remaining position.
 * Contains and StartOfStructure report the names this group accepts and the one name, RXE, that
 * opens it, and StructureToString reverses the parse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HL7.Segments;

namespace HL7.Structures
{
    /// <summary>
    /// CCI_I22_MEDICATION_HISTORY.MEDICATION_ENCODING_DETAIL Structure
    /// </summary>
    public class CCI_I22_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure : Structure
    {
        /// <summary>
        /// Stays null when the first segment given to Parser is not RXE, and on instances built
        /// with the parameterless constructor.
        /// </summary>
        private RXE_Segment _pharmacyTreatmentEncodedOrder;
        /// <summary>
        /// Parser always replaces this with an array, which is empty when no RXR follows; only a
        /// parameterless-constructed instance leaves it null, and StructureToString checks for
        /// that.
        /// </summary>
        private RXR_Segment[] _pharmacyTreatmentRoute;
        private RXC_Segment[] _pharmacyTreatmentComponentForRxe;
        private OBX_Segment[] _observationResult;
        /// <summary>
        /// get / set value of RXE
        /// </summary>
        public RXE_Segment pharmacyTreatmentEncodedOrder
        {
            get { return this._pharmacyTreatmentEncodedOrder; }
            set { this._pharmacyTreatmentEncodedOrder = value; }
        }
        /// <summary>
        /// get / set value of RXR
        /// </summary>
        public RXR_Segment[] pharmacyTreatmentRoute
        {
            get { return this._pharmacyTreatmentRoute; }
            set { this._pharmacyTreatmentRoute = value; }
        }
        /// <summary>
        /// get / set value of RXC
        /// </summary>
        public RXC_Segment[] pharmacyTreatmentComponentForRxe
        {
            get { return this._pharmacyTreatmentComponentForRxe; }
            set { this._pharmacyTreatmentComponentForRxe = value; }
        }
        /// <summary>
        /// get / set value of OBX
        /// </summary>
        public OBX_Segment[] observationResult
        {
            get { return this._observationResult; }
            set { this._observationResult = value; }
        }
        /// <summary>
        /// constructor
        /// </summary>
        public CCI_I22_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure() : base() { }
        /// <summary>
        /// constructor with message string
        /// </summary>
        public CCI_I22_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }
        /// <summary>
        /// Works like the one-argument constructor but takes separators from the caller; the
        /// one-argument form passes '|' and the four characters ^ ~ \ &amp;.
        /// </summary>
        public CCI_I22_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }
        /// <summary>
        /// Structure parser
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // i is the single cursor shared by every step below. segments[0] must exist, and every
            // segment read must be at least three characters long, or indexing or Substring
            // throws.
            int i = 0;
            string segmentName = segments[i].Substring(0, 3);
            List<RXR_Segment> temppharmacyTreatmentRoute = new List<RXR_Segment>();
            List<RXC_Segment> temppharmacyTreatmentComponentForRxe = new List<RXC_Segment>();
            List<OBX_Segment> tempobservationResult = new List<OBX_Segment>();
            if (segmentName == "RXE")
            {
                this.pharmacyTreatmentEncodedOrder = new RXE_Segment(segments[i++], fieldSeperator, encodingChars);
                // At the end of the array segmentName becomes an empty string, which matches none
                // of the names below, so the remaining loops end without reading past the array.
                segmentName = (i < segments.Length ? segments[i].Substring(0, 3) : "");
            }
            // Order is fixed, and parsing stops at the first name that fits no later step, leaving
            // the rest unread. For example, RXE, RXR, RXR, OBX gives one order, two routes, no
            // components and one observation. RXE, OBX, RXR stops after the OBX, and the RXR is
            // not collected.
            while (segmentName == "RXR")
            {
                temppharmacyTreatmentRoute.Add(new RXR_Segment(segments[i++], fieldSeperator, encodingChars));
                segmentName = (i < segments.Length ? segments[i].Substring(0, 3) : "");
            }
            while (segmentName == "RXC")
            {
                temppharmacyTreatmentComponentForRxe.Add(new RXC_Segment(segments[i++], fieldSeperator, encodingChars));
                segmentName = (i < segments.Length ? segments[i].Substring(0, 3) : "");
            }
            while (segmentName == "OBX")
            {
                tempobservationResult.Add(new OBX_Segment(segments[i++], fieldSeperator, encodingChars));
                segmentName = (i < segments.Length ? segments[i].Substring(0, 3) : "");
            }
            // Lists are converted even when empty, so these three properties are non-null after a
            // parse.
            this.pharmacyTreatmentRoute = temppharmacyTreatmentRoute.ToArray();
            this.pharmacyTreatmentComponentForRxe = temppharmacyTreatmentComponentForRxe.ToArray();
            this.observationResult = tempobservationResult.ToArray();
        }
        public static bool Contains(string str)
        {
            if (str == "RXE")
                return true;
            else if (str == "RXR")
                return true;
            else if (str == "RXC")
                return true;
            else if (str == "OBX")
                return true;
            else return false;
        }
        /// <summary>
        /// Only RXE opens this group, so a run of RXR, RXC or OBX alone is not a new group start.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "RXE")
                return true;
            else return false;
        }
        /// <summary>
        /// Rebuilds the text in parse order. Each segment is preceded by cr, so the result begins
        /// with cr, and an instance with nothing set yields an empty string.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            System.Text.StringBuilder str = new System.Text.StringBuilder();
            System.Text.StringBuilder tmpstr = new System.Text.StringBuilder();
            char cr = (char)HL7Constants.ASCII_CR;
            if (this.pharmacyTreatmentEncodedOrder != null)
                str.Append(cr + this.pharmacyTreatmentEncodedOrder.ToString(fieldSeperator, encodingChars));
            if (this.pharmacyTreatmentRoute != null && this.pharmacyTreatmentRoute.Count() != 0)
            {
                foreach(RXR_Segment i in this.pharmacyTreatmentRoute)
                {
                    tmpstr.Append(cr);
                    tmpstr.Append(i.ToString(fieldSeperator, encodingChars));
                }
                str.Append(tmpstr);
                // tmpstr is replaced after each section so the next section does not repeat
                // segments already appended.
                tmpstr = new System.Text.StringBuilder();
            }
            if (this.pharmacyTreatmentComponentForRxe != null && this.pharmacyTreatmentComponentForRxe.Count() != 0)
            {
                foreach(RXC_Segment i in this.pharmacyTreatmentComponentForRxe)
                {
                    tmpstr.Append(cr);
                    tmpstr.Append(i.ToString(fieldSeperator, encodingChars));
                }
                str.Append(tmpstr);
                tmpstr = new System.Text.StringBuilder();
            }
            if (this.observationResult != null && this.observationResult.Count() != 0)
            {
                foreach(OBX_Segment i in this.observationResult)
                {
                    tmpstr.Append(cr);
                    tmpstr.Append(i.ToString(fieldSeperator, encodingChars));
                }
                str.Append(tmpstr);
                tmpstr = new System.Text.StringBuilder();
            }
            return str.ToString();
        } 
    }
}
