/*
 * Models one insurance group of an ADT A01 message. The group is an optional IN1, an optional IN2,
 * then any number of IN3 and any number of ROL segments, in that order. The Parser override walks
 * the segment strings once, filling each property as its expected ID turns up. StructureToString
 * writes the present segments back out in that same order. The static Contains and
 * StartOfStructure test a three-character segment ID against the group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7;
using HL7.Segments;
namespace HL7.Structures {
    public class ADT_A01_INSURANCE_Structure : Structure {
        public IN1_Segment insurance{ get; set; }
        public IN2_Segment insuranceAdditionalInfo{ get; set; }
        public IN3_Segment[] insuranceAdditionalInfoCert{ get; set; }
        public ROL_Segment[] role{ get; set; }
        public ADT_A01_INSURANCE_Structure () : base () {			
        }
        public ADT_A01_INSURANCE_Structure (string[] segments) {			
            // With no delimiters given, the HL7 defaults are used: '|' between fields, and '^',
            // '~', '\' and '&' as encoding characters.
            StructureParser (segments, '|', new char[] {'^', '~', '\\', '&'});
        }
        public ADT_A01_INSURANCE_Structure (string[] segments, char fieldSeperator, char[] encodingChars) {			
            StructureParser (segments, fieldSeperator, encodingChars);
        }
        protected override void Parser (string[] segments, char fieldSeperator, char[] encodingChars) {
            // index always points at the next unread segment, and segID holds that segment's first
            // three characters, or "" once the array is used up. segments must be non-empty, and
            // every segment reached must have at least three characters, or the indexing or
            // Substring throws.
            int index = 0;
            string segID = segments[index].Substring (0, 3);
            List<IN3_Segment> insuranceAdditionalInfoCert = new List<IN3_Segment>();
            List<ROL_Segment> role = new List<ROL_Segment>();
            /* --- IN1 (insurance) --- */
            
            if (segID == "IN1") {
                insurance = new IN1_Segment (segments[index++], fieldSeperator, encodingChars);
                segID = index < segments.Length ? segments[index].Substring (0, 3) : "";
            }
            /* --- IN2 (insuranceAdditionalInfo) --- */
            
            if (segID == "IN2") {
                insuranceAdditionalInfo = new IN2_Segment (segments[index++], fieldSeperator, encodingChars);
                segID = index < segments.Length ? segments[index].Substring (0, 3) : "";
            }
            /* --- IN3 (insuranceAdditionalInfoCert) --- */
            
            while (segID == "IN3") {
                insuranceAdditionalInfoCert.Add (new IN3_Segment (segments[index++], fieldSeperator, encodingChars));
                segID = index < segments.Length ? segments[index].Substring (0, 3) : "";
            }
            /* --- ROL (role) --- */
            
            while (segID == "ROL") {
                role.Add (new ROL_Segment (segments[index++], fieldSeperator, encodingChars));
                segID = index < segments.Length ? segments[index].Substring (0, 3) : "";
            }
            // The lists become arrays even when empty, so after parsing these properties are
            // zero-length rather than null.
            this.insuranceAdditionalInfoCert = insuranceAdditionalInfoCert.ToArray ();
            this.role = role.ToArray ();
        }
        public static bool Contains (string str) {
            switch (str) {
                case "IN1":
                    return  true;
                case "IN2":
                    return  true;
                case "IN3":
                    return  true;
                case "ROL":
                    return  true;
                default:
                    return  false;
            }
        }

        /// <summary>
        /// Only IN1 opens the group, though Contains also accepts IN2, IN3 and ROL.
        /// </summary>
        public static bool StartOfStructure (string str) {
            switch (str) {
                case "IN1":
                    return  true;
                default:
                    return  false;
            }
        }
        /// <summary>
        /// Every segment written is preceded by '\r', so non-empty output begins with '\r' and an
        /// empty structure yields "".
        /// </summary>
        protected override string StructureToString (char fieldSeperator, char[] encodingChars) {
            StringBuilder message = new StringBuilder();
            StringBuilder structure = new StringBuilder();
            char SegmentSeperator = '\r';
            if (insurance != null) {
                message.Append (SegmentSeperator + insurance.ToString (fieldSeperator, encodingChars));
            }
            if (insuranceAdditionalInfo != null) {
                message.Append (SegmentSeperator + insuranceAdditionalInfo.ToString (fieldSeperator, encodingChars));
            }
            if (insuranceAdditionalInfoCert != null && insuranceAdditionalInfoCert.Count () != 0) {
                foreach (IN3_Segment oneOffinsuranceAdditionalInfoCert in insuranceAdditionalInfoCert) {
                    structure.Append (SegmentSeperator);
                    structure.Append (oneOffinsuranceAdditionalInfoCert.ToString (fieldSeperator, encodingChars));
                }
                message.Append (structure);
                structure = new StringBuilder();
            }
            if (role != null && role.Count () != 0) {
                foreach (ROL_Segment oneOffrole in role) {
                    structure.Append (SegmentSeperator);
                    structure.Append (oneOffrole.ToString (fieldSeperator, encodingChars));
                }
                message.Append (structure);
                structure = new StringBuilder();
            }
            return message.ToString ();
        }
    }
}
