/*
 * Turns a run of raw segment strings into one insurance block and back into text. Parser reads the
 * first three characters of each string as the segment name and fills the slots in a fixed order:
 * at most one IN1, at most one IN2, any number of IN3, then any number of ROL. It stops at the
 * first name that fits no remaining slot. StructureToString writes the parts back in the same
 * order. Contains and StartOfStructure let an enclosing parser see which names belong here and
 * which one opens a new block.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using HL7.Segments;

namespace HL7.Structures
{
    /// <summary>
    /// Generated from [[Structure]] "BAR_P01_VISIT_INSURANCE (0480)".<br/>
    /// </summary>

    public class BAR_P01_VISIT_INSURANCE_Structure : Structure
    {



        private IN1_Segment insuranceField;
        private IN2_Segment insuranceAdditionalInfoField;
        /// <summary>
        /// Both arrays stay null after the parameterless constructor. Once Parser runs they are
        /// always arrays, empty when no IN3 or ROL was found.
        /// </summary>
        private IN3_Segment[] insuranceAddLInfoCertField;
        private ROL_Segment[] roleField;







        /// <summary>
        /// IN1_Segment.<br/>
        /// </summary>
        public IN1_Segment insurance
        {
            get { return this.insuranceField; }
            set { this.insuranceField = value; }
        }
        /// <summary>
        /// IN2_Segment.<br/>
        /// </summary>
        public IN2_Segment insuranceAdditionalInfo
        {
            get { return this.insuranceAdditionalInfoField; }
            set { this.insuranceAdditionalInfoField = value; }
        }
        /// <summary>
        /// IN3_Segment (Repeating).<br/>
        /// </summary>
        public IN3_Segment[] insuranceAddLInfoCert
        {
            get { return this.insuranceAddLInfoCertField; }
            set { this.insuranceAddLInfoCertField = value; }
        }
        /// <summary>
        /// ROL_Segment (Repeating).<br/>
        /// </summary>
        public ROL_Segment[] role
        {
            get { return this.roleField; }
            set { this.roleField = value; }
        }
        public BAR_P01_VISIT_INSURANCE_Structure() { }
        public BAR_P01_VISIT_INSURANCE_Structure(string[] segments)
        {
            // These are the HL7 default delimiters: '|' between fields, then the component,
            // repetition, escape and subcomponent separators.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        public BAR_P01_VISIT_INSURANCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int segIndex = 0;
            // Throws if the array is empty or the first string is shorter than three characters. A
            // first name matching none of the slots leaves everything unread and both arrays
            // empty.
            string segmentName = segments[segIndex].Substring(0, 3);
            List<IN3_Segment> insuranceAddLInfoCert = new List<IN3_Segment>();
            List<ROL_Segment> role = new List<ROL_Segment>();
            //untangel all not-repeating, not-grouped and not-complex segments.
            if (segmentName == "IN1")
            {
                insurance = new IN1_Segment(segments[segIndex++], fieldSeperator, encodingChars);
                // Past the last string the name becomes empty, which matches no slot, so the later
                // checks fall through without indexing beyond the array.
                segmentName = (segIndex < segments.Length) ? segments[segIndex].Substring(0, 3) : "";
            }
            //untangel all not-repeating, not-grouped and not-complex segments.
            if (segmentName == "IN2")
            {
                insuranceAdditionalInfo = new IN2_Segment(segments[segIndex++], fieldSeperator, encodingChars);
                segmentName = (segIndex < segments.Length) ? segments[segIndex].Substring(0, 3) : "";
            }
            //untangel all repeating segment, grouped segments and complex structures.
            while (segmentName == "IN3")
            {
                // Slots are read strictly in order. For IN1, IN3, IN3, ROL this sets insurance,
                // leaves IN2 null, collects two IN3 and one ROL. An IN2 placed after an IN3 would
                // not be read.
                insuranceAddLInfoCert.Add(new IN3_Segment(segments[segIndex++], fieldSeperator, encodingChars));
                segmentName = (segIndex < segments.Length) ? segments[segIndex].Substring(0, 3) : "";
            }
            //untangel all repeating segment, grouped segments and complex structures.
            while (segmentName == "ROL")
            {
                role.Add(new ROL_Segment(segments[segIndex++], fieldSeperator, encodingChars));
                segmentName = (segIndex < segments.Length) ? segments[segIndex].Substring(0, 3) : "";
            }
            this.insuranceAddLInfoCert = insuranceAddLInfoCert.ToArray();
            this.role = role.ToArray();
        }



        /// <summary>
        /// Indicates whether the current structure contains the segment as it's start segment.<br/>
        /// </summary>
        public static new bool Contains(string str)
        {
            // True for every name this block can hold, so a group loop like the ones in the
            // clinical-order parser keeps adding segments to this block while it returns true.
            return
                (str == "IN1") ||
                (str == "IN2") ||
                (str == "IN3") ||
                (str == "ROL") ||

                 false;
        }
        /// <summary>
        /// Indicates whether the current segment is the Structures start segment.<br/>
        /// <br/>
        /// Please use Contains(string str) to determin self containment.<br/>
        /// </summary>
        public static new bool StartOfStructure(string str)
        {
            // Only IN1 opens a block. A group loop given IN1, IN3, IN1, ROL would therefore cut
            // before the second IN1 and build two blocks.
            return
                (str == "IN1") ||

                false;
        }
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder result = new StringBuilder();
            StringBuilder sb = new StringBuilder();
            var NL = '\r';
            // Null parts are skipped. Each written segment gets a carriage return in front, so
            // non-empty output starts with one and has none at the end.
            if (insurance != null)
            {
                result.Append(NL + insurance.ToString(fieldSeperator, encodingChars));
            }
            if (insuranceAdditionalInfo != null)
            {
                result.Append(NL + insuranceAdditionalInfo.ToString(fieldSeperator, encodingChars));
            }
            // An empty array writes nothing, just like null.
            if ((insuranceAddLInfoCert != null) && (insuranceAddLInfoCert.Count() != 0))
            {
                foreach (var insuranceAddLInfoCertInstance in insuranceAddLInfoCert)
                {
                    sb.Append(NL);
                    sb.Append(insuranceAddLInfoCertInstance.ToString(fieldSeperator, encodingChars));
                }
                result.Append(sb);
                // sb is replaced after use so the ROL branch does not write the IN3 text a second
                // time.
                sb = new StringBuilder();
            }
            if ((role != null) && (role.Count() != 0))
            {
                foreach (var roleInstance in role)
                {
                    sb.Append(NL);
                    sb.Append(roleInstance.ToString(fieldSeperator, encodingChars));
                }
                result.Append(sb);
                sb = new StringBuilder();
            }
            return result.ToString();
        }
    }
}
