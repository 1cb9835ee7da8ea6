/*
 * Holds one medication history group of a CCR_I16 message: a common order segment, two optional
 * single subgroups for order and encoding detail, a repeating administration detail subgroup, and
 * repeating clinical trial segments. Parser reads the raw segment array front to back in that
 * order. It hands runs of segments to nested structures, whose static Contains and
 * StartOfStructure tests decide where each run ends or splits. This class's own Contains accepts
 * every tag of those parts, while its StartOfStructure accepts only ORC, which lets an enclosing
 * parser find where one medication history begins. StructureToString writes the parts back in
 * parse order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Diagnostics;
using HL7.Segments;

namespace HL7.Structures
{
    /// <summary>
    /// CCR_I16_MEDICATION_HISTORY message structure.
    /// </summary> 
    /// <remarks>
    /// Message Type:  CCR_I16 
    /// </remarks>
    public class CCR_I16_MEDICATION_HISTORY_Structure : Structure
    {
        /// <summary>
        /// Single parts stay null when absent. Parser sets the two array fields to arrays that may
        /// be empty, but they remain null on an instance made with the empty constructor.
        /// </summary>
        private ORC_Segment _commonOrder;
        private CTI_Segment[] _clinicalTrialIdentification;
        private CCR_I16_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure _medicationOrderDetail;
        private CCR_I16_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure _medicationEncodingDetail;
        private CCR_I16_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure[] _medicationAdministrationDetail;

        /// <summary>
        /// ORC (Common Order)
        /// </summary>
        public ORC_Segment commonOrder { get { return _commonOrder; } set {_commonOrder = value;}}
        /// <summary>
        /// CTI (Clinical Trial Identification)
        /// </summary>
        public CTI_Segment[] clinicalTrialIdentification { get { return _clinicalTrialIdentification; } set {_clinicalTrialIdentification = value;}}
        /// <summary>
        /// Dynamic Group containing the following segments
        /// <remarks>
        ///RXO (Pharmacy/Treatment Order)
        /// RXO (Pharmacy/Treatment Order)
        /// RXR (Pharmacy/Treatment Route)
        /// RXC (Pharmacy/Treatment Component)
        /// </remarks>
        /// </summary>
        public CCR_I16_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure medicationOrderDetail { get { return _medicationOrderDetail; } set {_medicationOrderDetail = value;}}
        /// <summary>
        /// Dynamic Group containing the following segments
        /// <remarks>
        ///RXE (Pharmacy/Treatment Encoded Order)
        /// RXE (Pharmacy/Treatment Encoded Order)
        /// RXR (Pharmacy/Treatment Route)
        /// RXC (Pharmacy/Treatment Component)
        /// </remarks>
        /// </summary>
        public CCR_I16_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure medicationEncodingDetail { get { return _medicationEncodingDetail; } set {_medicationEncodingDetail = value;}}
        /// <summary>
        /// Dynamic Group containing the following segments
        /// <remarks>
        ///RAS (Pharmacy/Treatment Administration) 
        /// RAS (Pharmacy/Treatment Administration) 
        /// RAT (Treatment Administration Information)
        /// RXC (Pharmacy Component)
        /// </remarks>
        /// </summary>
        public CCR_I16_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure[] medicationAdministrationDetail { get { return _medicationAdministrationDetail; } set {_medicationAdministrationDetail = value;}}
        
        /// <summary>
        /// Empty Constructor
        /// </summary>
        public CCR_I16_MEDICATION_HISTORY_Structure() {}
        /// <summary>
        /// Auto parse HL7 Message.
        /// </summary>
        /// <param name="segments">
        /// Array of String hl7 segments that are defined in this 
        /// structure.
        /// </param> 
        public CCR_I16_MEDICATION_HISTORY_Structure(string[] segments)
        {
            // With no separators given, the standard HL7 defaults are used: '|' between fields,
            // and caret, tilde, backslash and ampersand as the encoding characters.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        /// <summary>
        /// Auto parse HL7 Message.
        /// </summary>
        /// <param name="segments">
        /// Array of String hl7 segments that are defined in this 
        /// structure.
        /// </param>
        /// <param name="fieldSeperator">
        /// HL7 default field sepeator
        /// </param>
        /// <param name="encodingChars">
        /// HL7 default encoding characters
        /// </param>
        public CCR_I16_MEDICATION_HISTORY_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Use this overload when the input uses delimiters other than the defaults; Parser
            // passes the same values to every segment and nested structure it builds.
            StructureParser(segments, fieldSeperator, encodingChars);
        }
      
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int pos = 0;
            // pos indexes the next unread segment and currSeg holds its tag. The array must hold
            // at least one entry of three or more characters, or the indexing or Substring call
            // throws.
            string currSeg = segments[pos].Substring(0, 3);

            // Local list objects for collecting dynamic sectional groups
            var presentClinicalTrialIdentification = new List<CTI_Segment>();
			// Repeating parts are gathered in these lists and copied into the array properties
			// only at the end of Parser.
			var presentMedicationAdministrationDetail = new List<CCR_I16_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure>();
			

            // ORC (Common Order)
            if (currSeg == "ORC")
            {

                commonOrder = new ORC_Segment(segments[pos++], fieldSeperator, encodingChars);
                // At the end of input currSeg becomes empty, so every later tag test and loop
                // fails without reading past the array.
                currSeg = pos < segments.Length ? segments[pos].Substring(0, 3) : "";
            }


            // RXO (Pharmacy/Treatment Order)
            // RXR (Pharmacy/Treatment Route)
            // RXC (Pharmacy/Treatment Component)
            List<string> tempMedicationOrderDetail;  
            // The whole run of consecutive tags accepted by the order detail Contains goes into
            // one nested structure, with no splitting on repeats. Because this loop runs first, a
            // tag that the encoding detail group would also accept stays here while the run
            // continues.
            if (CCR_I16_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure.Contains(currSeg))
            {
                tempMedicationOrderDetail = new List<string>();
				while (CCR_I16_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure.Contains(currSeg))
                {
                    tempMedicationOrderDetail.Add(segments[pos++]);
                    if (pos < segments.Length) currSeg = segments[pos].Substring(0, 3);
                    else
                    {
                        currSeg = "";
                        break;
                    }
                }
                // Left null when the tag after ORC is not accepted, because this line runs only
                // inside the if.
                medicationOrderDetail = new CCR_I16_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure(tempMedicationOrderDetail.ToArray(), fieldSeperator, encodingChars);
            }            

            // RXE (Pharmacy/Treatment Encoded Order)
            // RXR (Pharmacy/Treatment Route)
            // RXC (Pharmacy/Treatment Component)
            List<string> tempMedicationEncodingDetail;  
            // Follows the same single-instance pattern as the order detail group, starting at
            // whatever tag the previous loop stopped on.
            if (CCR_I16_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure.Contains(currSeg))
            {
                tempMedicationEncodingDetail = new List<string>();
				while (CCR_I16_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure.Contains(currSeg))
                {
                    tempMedicationEncodingDetail.Add(segments[pos++]);
                    if (pos < segments.Length) currSeg = segments[pos].Substring(0, 3);
                    else
                    {
                        currSeg = "";
                        break;
                    }
                }
                medicationEncodingDetail = new CCR_I16_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure(tempMedicationEncodingDetail.ToArray(), fieldSeperator, encodingChars);
            }            

            // RAS (Pharmacy/Treatment Administration) 
            // RAT (Treatment Administration Information)
            // RXC (Pharmacy Component)
            List<string> tempMedicationAdministrationDetail;  
            if (CCR_I16_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure.Contains(currSeg))
            {
                tempMedicationAdministrationDetail = new List<string>();
                while (CCR_I16_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure.Contains(currSeg))
                {
                    // A new administration detail instance starts whenever StartOfStructure
                    // accepts the tag and segments are already pending. For tags S, T, S, U where
                    // only S starts a group, [S, T] is flushed when the second S arrives and [S,
                    // U] is added after the loop, giving two instances.
                    if (CCR_I16_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure.StartOfStructure(currSeg) && tempMedicationAdministrationDetail.Count > 0)
                    {
                        presentMedicationAdministrationDetail.Add(new CCR_I16_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure(tempMedicationAdministrationDetail.ToArray(), fieldSeperator, encodingChars));
                        tempMedicationAdministrationDetail = new List<string>();
                    }
                    tempMedicationAdministrationDetail.Add(segments[pos++]);
                    if (pos < segments.Length) currSeg = segments[pos].Substring(0, 3);
                    else
                    {
                        // An empty tag plus break ends the loop at the end of input; the pending
                        // segments are still added below.
                        currSeg = "";
                        break;
                    }
                }
                // The last pending run is never flushed inside the loop, so it is added here. It
                // always holds at least one segment, because the surrounding if guaranteed a
                // matching first tag.
                presentMedicationAdministrationDetail.Add(new CCR_I16_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure(tempMedicationAdministrationDetail.ToArray(), fieldSeperator, encodingChars));
            }


            // Process dynamic sectional groups

            // CTI (Clinical Trial Identification)
            while (currSeg == "CTI")
            {
                // CTI segments are read only after the three groups, and each becomes its own
                // segment. Reading stops at the first other tag, and anything left after that is
                // not parsed.
                presentClinicalTrialIdentification.Add(new CTI_Segment(segments[pos++], fieldSeperator, encodingChars));
                currSeg = pos < segments.Length ? segments[pos].Substring(0, 3) : "";
            }



            // Set dynamic sectional groups to base array & object
            clinicalTrialIdentification = presentClinicalTrialIdentification.ToArray();
            // Both arrays are always non-null once Parser finishes, though either may be empty.
            medicationAdministrationDetail = presentMedicationAdministrationDetail.ToArray();
            

        }
        
        /// <summary>
        /// True for ORC, CTI, or any tag that one of the three nested groups accepts, so a caller
        /// can gather every segment of this group by tag. CTI is tested before the groups here but
        /// is parsed after them.
        /// </summary>
        public static bool Contains(string str)
        {

            if(str == "ORC")
            {
                return true;
            }
            else if(str == "CTI")
            {
                return true;
            }
            else if(CCR_I16_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure.Contains(str))
            {
                return true;
            }
            else if(CCR_I16_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure.Contains(str))
            {
                return true;
            }
            else if(CCR_I16_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure.Contains(str))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Only ORC starts a medication history; a run beginning with any other tag is not treated
        /// as a new group.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "ORC") 
            {
                return true;
            }
            else return false;

        }
        
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
			StringBuilder str = new StringBuilder();
            StringBuilder tempStr = new StringBuilder();
            // sep, converted from HL7Constants.ASCII_CR, is written before each single segment.
            char sep = Convert.ToChar(HL7Constants.ASCII_CR);
            
            if(commonOrder != null)
            {
                str.Append(sep + commonOrder.ToString(fieldSeperator,encodingChars));
            }
            
            if(medicationOrderDetail != null)
            {
                // A nested structure's text is appended as its ToString returns it, with no sep
                // added here, unlike the single segments.
                str.Append(medicationOrderDetail.ToString(fieldSeperator,encodingChars));
            }
            
            if(medicationEncodingDetail != null)
            {
                str.Append(medicationEncodingDetail.ToString(fieldSeperator,encodingChars));
            }
            // These null checks matter for instances built with the empty constructor or whose
            // properties were set to null, because after Parser the arrays are never null.
            if(medicationAdministrationDetail != null)
            {
                if (medicationAdministrationDetail.Count() > 0)
                {
                    foreach (CCR_I16_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure s in medicationAdministrationDetail)
                    {
                    // Administration details are written in parse order, one after another, with
                    // no sep of their own.
                    tempStr.Append(s.ToString(fieldSeperator,encodingChars));
                    }
                    str.Append(tempStr);
                    tempStr = new StringBuilder();
                }
            }        
            // CTI segments come last, each preceded by sep. This matches where Parser reads them,
            // so for the parts it kept, a parsed group is written back in its input order.
            if(clinicalTrialIdentification != null)
            {
                if (clinicalTrialIdentification.Count() > 0)
                {
                    foreach (CTI_Segment s in clinicalTrialIdentification)
                    {
                        tempStr.Append(sep);
                        tempStr.Append(s.ToString(fieldSeperator, encodingChars));
                    }
                    str.Append(tempStr);
                    tempStr = new StringBuilder();
                }
            }

			// With nothing set, the result is an empty string.
			return str.ToString();
		}
    }
}
