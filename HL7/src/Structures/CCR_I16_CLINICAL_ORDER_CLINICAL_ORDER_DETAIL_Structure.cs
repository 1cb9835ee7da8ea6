using System.Collections.Generic;
using System.Linq;
using System.Text;

using HL7.Segments;
using HL7.DataTypes;

namespace HL7.Structures
{
    /// <summary>
    /// A clinical order object group, followed by any number of OBX observations. The nested group
    /// is read first, so its segments must come before the OBX segments.
    /// </summary>
    public class CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_DETAIL_Structure : Structure
    {
        private OBX_Segment[] _observationResult;
        public OBX_Segment[] observationResult
        {
            get { return this._observationResult; }
            set { this._observationResult = value; }
        }

        private CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_DETAIL_CLINICAL_ORDER_OBJECT_Structure _clinicalOrderObject;
        public CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_DETAIL_CLINICAL_ORDER_OBJECT_Structure clinicalOrderObject
        {
            get { return this._clinicalOrderObject; }
            set { this._clinicalOrderObject = value; }
        }

        /// <summary>
        /// New Structure
        /// </summary>
        public CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_DETAIL_Structure()
        {

        }

        /// <summary>
        /// New Structure taking in string of hl7 structure assuming default delimiters.
        /// </summary>
        /// <param name="segments">string array contains hl7 structure including segment ends</param>
        public CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_DETAIL_Structure(string[] segments)
        {
            this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// New Structure taking in string of hl7 structure, the field delimiter and encoding characters
        /// </summary>
        /// <param name="segments">string array contains hl7 structure including segment ends</param>
        /// <param name="fieldSeperator">the character thats seperating the fields</param>
        /// <param name="encodingChars">array of encoding characters 0=component, 1= repticion, 2=escape, 3=subcomponent</param>
        public CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_DETAIL_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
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
            string segName = segments[counter].Substring(0, 3);

            // The list starts empty, so observationResult is never null after parsing.
            List<OBX_Segment> workobservationResult = new List<OBX_Segment>();


            // All segments that the nested group claims are gathered together and handed to it as
            // one block. The nested group then reads them in its own order.
            if (CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_DETAIL_CLINICAL_ORDER_OBJECT_Structure.Contains(segName))
            {
                List<string> subSet = new List<string>();
                // The loop stops at the first name the nested group does not claim. If that group
                // also claimed OBX, the observations would be swallowed here.
                while (CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_DETAIL_CLINICAL_ORDER_OBJECT_Structure.Contains(segName))
                {
                    subSet.Add(segments[counter++]);
                    if (counter < segments.Length)
                        segName = segments[counter].Substring(0, 3);
                    else
                    {
                        segName = "";
                        // Stops the loop when the input runs out, so the counter never indexes
                        // past the array.
                        break;
                    }
                }
                this.clinicalOrderObject = new CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_DETAIL_CLINICAL_ORDER_OBJECT_Structure(subSet.ToArray(), fieldSeperator, encodingChars);
            }

            // OBX segments are collected until a different name appears. Anything after that is
            // ignored.
            while (segName == "OBX")
            {
                workobservationResult.Add(new OBX_Segment(segments[counter++], fieldSeperator, encodingChars));
                if (counter < segments.Length) segName = segments[counter].Substring(0, 3);
                else segName = "";
            }

            this.observationResult = workobservationResult.ToArray();

        }

        /// <summary>
        /// Tests if the segment structure contains the segment type
        /// </summary>
        /// <param name="str">HL7 Segment Name (e.g. "OBR")</param>
        /// <returns>returns if the segment name is contained with the structure</returns>
        public static bool Contains(string str)
        {
            // Contains is the union of OBX and the nested group's names, so the parent passes
            // every segment this group reads.
            if (str == "OBX") return true;
            else if (CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_DETAIL_CLINICAL_ORDER_OBJECT_Structure.Contains(str)) return true;
            else return false;
        }

        /// <summary>
        /// Tests if the Structure starts with the segment type
        /// </summary>
        /// <param name="str">HL7 Segment Name (e.g. "OBR")</param>
        /// <returns>returns if the segment name is the start of the structure</returns>
        public static bool StartOfStructure(string str)
        {
            // Only the nested group's first segment opens this group. A leading OBX does not.
            if (CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_DETAIL_CLINICAL_ORDER_OBJECT_Structure.StartOfStructure(str)) return true;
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
            char segTerm = (char)HL7Constants.ASCII_CR;

            if (clinicalOrderObject != null)
            {
                // The nested group adds its own leading terminators, so no extra carriage return
                // is written before it.
                messageString.Append(clinicalOrderObject.ToString(fieldSeperator, encodingChars));
            }
            // A null or empty observation array writes nothing.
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
