using System.Collections.Generic;
using System.Linq;
using System.Text;

using HL7.Segments;
using HL7.DataTypes;

namespace HL7.Structures
{
    /// <summary>
    /// RXO, then any number of RXR, then RXC, then OBX, read strictly in that order. A segment that
    /// appears out of order ends the parse, and it and everything after it are dropped.
    /// </summary>
    public class CCI_I22_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure : Structure
    {
        private RXO_Segment _pharmacyTreatmentOrder;
        public RXO_Segment pharmacyTreatmentOrder
        {
            get { return this._pharmacyTreatmentOrder; }
            set { this._pharmacyTreatmentOrder = value; }
        }

        private RXR_Segment[] _pharmacyTreatmentRoute;
        public RXR_Segment[] pharmacyTreatmentRoute
        {
            get { return this._pharmacyTreatmentRoute; }
            set { this._pharmacyTreatmentRoute = value; }
        }

        private RXC_Segment[] _pharmacyTreatmentComponentForRxo;
        public RXC_Segment[] pharmacyTreatmentComponentForRxo
        {
            get { return this._pharmacyTreatmentComponentForRxo; }
            set { this._pharmacyTreatmentComponentForRxo = value; }
        }

        private OBX_Segment[] _observationResult;
        public OBX_Segment[] observationResult
        {
            get { return this._observationResult; }
            set { this._observationResult = value; }
        }

        /// <summary>
        /// New Structure
        /// </summary>
        public CCI_I22_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure()
        {

        }

        /// <summary>
        /// New Structure taking in string of hl7 structure assuming default delimiters.
        /// </summary>
        /// <param name="segments">string array contains hl7 structure including segment ends</param>
        public CCI_I22_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure(string[] segments)
        {
            this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// New Structure taking in string of hl7 structure, the field delimiter and encoding characters
        /// </summary>
        /// <param name="segments">string array contains hl7 structure including segment ends</param>
        /// <param name="fieldSeperator">the character thats seperating the fields</param>
        /// <param name="encodingChars">array of encoding characters 0=component, 1= repticion, 2=escape, 3=subcomponent</param>
        public CCI_I22_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Parsers the structure. Called by constructor.
        /// </summary>
        /// <param name="segments">string array contains hl7 structure including segment ends</param>
        /// <param name="fieldSeperator">the character thats seperating the fields</param>
        /// <param name="encodingChars">array of encoding characters 0=component, 1= repticion, 2=escape, 3=subcomponent</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int counter = 0;
            // Throws on an empty array or a segment shorter than three characters.
            string segName = segments[counter].Substring(0, 3);

            List<RXR_Segment> workpharmacyTreatmentRoute = new List<RXR_Segment>();
            List<RXC_Segment> workpharmacyTreatmentComponentForRxo = new List<RXC_Segment>();
            // The three lists are always turned into arrays, so the repeating properties are empty
            // rather than null after parsing.
            List<OBX_Segment> workobservationResult = new List<OBX_Segment>();


            // RXO is optional. Without it, pharmacyTreatmentOrder stays null and parsing starts
            // with the routes.
            if (segName == "RXO")
            {
                this.pharmacyTreatmentOrder = new RXO_Segment(segments[counter++], fieldSeperator, encodingChars);
                if (counter < segments.Length) segName = segments[counter].Substring(0, 3);
                else segName = "";
            }

            // Takes a run of RXR segments. For example, RXO, RXR, RXR, OBX gives two routes, no
            // components and one observation.
            while (segName == "RXR")
            {
                workpharmacyTreatmentRoute.Add(new RXR_Segment(segments[counter++], fieldSeperator, encodingChars));
                if (counter < segments.Length) segName = segments[counter].Substring(0, 3);
                else segName = "";
            }

            // RXC is read only after the RXR run, so an RXR that comes after an RXC is not
            // collected.
            while (segName == "RXC")
            {
                workpharmacyTreatmentComponentForRxo.Add(new RXC_Segment(segments[counter++], fieldSeperator, encodingChars));
                if (counter < segments.Length) segName = segments[counter].Substring(0, 3);
                else segName = "";
            }

            // OBX comes last. Names after the OBX run are not consumed.
            while (segName == "OBX")
            {
                workobservationResult.Add(new OBX_Segment(segments[counter++], fieldSeperator, encodingChars));
                if (counter < segments.Length) segName = segments[counter].Substring(0, 3);
                else segName = "";
            }

            this.pharmacyTreatmentRoute = workpharmacyTreatmentRoute.ToArray();
            this.pharmacyTreatmentComponentForRxo = workpharmacyTreatmentComponentForRxo.ToArray();
            this.observationResult = workobservationResult.ToArray();

        }

        /// <summary>
        /// Tests if the segment structure contains the segment type
        /// </summary>
        /// <param name="str">HL7 Segment Name (e.g. "OBR")</param>
        /// <returns>returns if the segment name is contained with the structure</returns>
        public static bool Contains(string str)
        {
            // Lists all four names, so the parent passes any of them to this group, even ones the
            // parser may later drop because of their order.
            if (str == "RXO") return true;
            else if (str == "RXR") return true;
            else if (str == "RXC") return true;
            else if (str == "OBX") return true;
            else return false;
        }

        /// <summary>
        /// Tests if the Structure starts with the segment type
        /// </summary>
        /// <param name="str">HL7 Segment Name (e.g. "OBR")</param>
        /// <returns>returns if the segment name is the start of the structure</returns>
        public static bool StartOfStructure(string str)
        {
            // Only RXO begins a new group.
            if (str == "RXO") return true;
            else return false;
        }

        /// <summary>
        /// Returns structure in string format. Includes all segments defined for this structure
        /// </summary>
        /// <param name="fieldSeperator">the character thats seperating the fields</param>
        /// <param name="encodingChars">array of encoding characters 0=component, 1= repticion, 2=escape, 3=subcomponent</param>
        /// <returns>a string of the structures represention of HL7</returns>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder messageString = new StringBuilder();
            StringBuilder returnString = new StringBuilder();
            // Carriage return (13) goes before each segment, and the output follows the same order
            // the parser reads.
            char segTerm = (char)HL7Constants.ASCII_CR;

            if (pharmacyTreatmentOrder != null)
            {
                messageString.Append(segTerm + pharmacyTreatmentOrder.ToString(fieldSeperator, encodingChars));
            }
            // Each repeating set is written only when it is non-null and non-empty. Empty sets add
            // nothing.
            if (pharmacyTreatmentRoute != null && pharmacyTreatmentRoute.Count() != 0)
            {
                foreach (RXR_Segment rxrSeg in pharmacyTreatmentRoute)
                {
                    returnString.Append(segTerm);
                    returnString.Append(rxrSeg.ToString(fieldSeperator, encodingChars));
                }
                messageString.Append(returnString);
                returnString = new StringBuilder();
            }
            if (pharmacyTreatmentComponentForRxo != null && pharmacyTreatmentComponentForRxo.Count() != 0)
            {
                foreach (RXC_Segment rxcSeg in pharmacyTreatmentComponentForRxo)
                {
                    returnString.Append(segTerm);
                    returnString.Append(rxcSeg.ToString(fieldSeperator, encodingChars));
                }
                messageString.Append(returnString);
                returnString = new StringBuilder();
            }
            if (observationResult != null && observationResult.Count() != 0)
            {
                foreach (OBX_Segment obxSeg in observationResult)
                {
                    returnString.Append(segTerm);
                    returnString.Append(obxSeg.ToString(fieldSeperator, encodingChars));
                }
                messageString.Append(returnString);
                returnString = new StringBuilder();
            }
            return messageString.ToString();
        }
    }
}
