/*
 * Parses and rebuilds one insurance group of segments. The group is an IN1, an optional IN2, any
 * number of IN3 segments, then any number of ROL segments. Parser walks the segment array in that
 * fixed order, and StructureToString writes whatever was filled back out in the same order.
 * Contains and StartOfStructure report which segment tags belong to the group and which tag opens
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
    public class ADT_A06_INSURANCE_Structure : Structure
    {
        private IN1_Segment _insuranceVal;
        public IN1_Segment insurance
        {
            set { _insuranceVal = value; }
            get { return _insuranceVal; }
        }
        private IN2_Segment _insuranceAdditionalInfoVal;
        public IN2_Segment insuranceAdditionalInfo
        {
            set { _insuranceAdditionalInfoVal = value; }
            get { return _insuranceAdditionalInfoVal; }
        }
        private IN3_Segment[] _insuranceAdditionalInfoCertVal;
        public IN3_Segment[] insuranceAdditionalInfoCert
        {
            set { _insuranceAdditionalInfoCertVal = value; }
            get { return _insuranceAdditionalInfoCertVal; }
        }
        private ROL_Segment[] _roleVal;
        public ROL_Segment[] role
        {
            set { _roleVal = value; }
            get { return _roleVal; }
        }
        public ADT_A06_INSURANCE_Structure()
            : base()
        {
        }
        public ADT_A06_INSURANCE_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        public ADT_A06_INSURANCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
        /// <summary>
        /// Uses i as a cursor and peeks at each segment's three-character tag to fill the slots in
        /// order, stopping at the first tag that fits no later slot. Segments after that point are
        /// left unread. For example, ["IN1|..","IN3|..","IN3|..","ROL|.."] sets insurance, leaves
        /// insuranceAdditionalInfo null, and gives two IN3 entries and one ROL. The array must hold
        /// at least one segment, and every peeked segment needs three or more characters, or the
        /// indexing and Substring calls throw.
        /// </summary>
        override protected void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            string structure = segments[i].Substring(0, 3);
            List<IN3_Segment> insuranceAdditionalInfoCertList = new List<IN3_Segment>();
            List<ROL_Segment> roleList = new List<ROL_Segment>();
            if (structure == "IN1")
            {
                insurance = new IN1_Segment(segments[i++], fieldSeperator, encodingChars);
                // Past the end of the array the tag becomes empty, so every later check fails and
                // parsing ends.
                structure = (i < segments.Length ? segments[i].Substring(0, 3) : "");
            }
            if (structure == "IN2")
            {
                insuranceAdditionalInfo = new IN2_Segment(segments[i++], fieldSeperator, encodingChars);
                structure = (i < segments.Length ? segments[i].Substring(0, 3) : "");
            }
            while (structure == "IN3")
            {
                insuranceAdditionalInfoCertList.Add(new IN3_Segment(segments[i++], fieldSeperator, encodingChars));
                structure = (i < segments.Length ? segments[i].Substring(0, 3) : "");
            }
            while (structure == "ROL")
            {
                roleList.Add(new ROL_Segment(segments[i++], fieldSeperator, encodingChars));
                structure = (i < segments.Length ? segments[i].Substring(0, 3) : "");
            }
            // Both lists are always converted, so after parsing these arrays are empty rather than
            // null when no such segments were present.
            insuranceAdditionalInfoCert = insuranceAdditionalInfoCertList.ToArray();
            role = roleList.ToArray();
        }
        /// <summary>
        /// Hides the base member with new. Returns true for exactly the four tags this group can
        /// hold.
        /// </summary>
        new public static bool Contains(string str)
        {
            if (str == "IN1") return true;
            else if (str == "IN2") return true;
            else if (str == "IN3") return true;
            else if (str == "ROL") return true;
            else return false;
        }
        /// <summary>
        /// Only an IN1 tag starts a new insurance group.
        /// </summary>
        new public static bool StartOfStructure(string str)
        {
            return (str == "IN1");
        }
        /// <summary>
        /// Puts a carriage return before each non-null segment, so the result starts with CR
        /// whenever anything is present. For example, an IN1 plus one ROL gives CR+IN1 text+CR+ROL
        /// text. A missing IN1 or IN2 is simply skipped.
        /// </summary>
        override protected string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder retVal = new StringBuilder();
            StringBuilder tempStr = new StringBuilder();
            char CR = (char)HL7Constants.ASCII_CR;
            if (insurance != null) retVal.Append((CR + insurance.ToString(fieldSeperator, encodingChars)));
            if (insuranceAdditionalInfo != null) retVal.Append((CR + insuranceAdditionalInfo.ToString(fieldSeperator, encodingChars)));
            if (insuranceAdditionalInfoCert != null && insuranceAdditionalInfoCert.Count() != 0)
            {
                foreach (IN3_Segment insuranceAdditionalInfoCertItem in insuranceAdditionalInfoCert)
                {
                    tempStr.Append(CR);
                    tempStr.Append(insuranceAdditionalInfoCertItem.ToString(fieldSeperator, encodingChars));
                }
                retVal.Append(tempStr);
                // The buffer is reset here so the ROL loop below does not append the IN3 text a
                // second time.
                tempStr = new StringBuilder();

            }
            if (role != null && role.Count() != 0)
            {
                foreach (ROL_Segment roleItem in role)
                {
                    tempStr.Append(CR);
                    tempStr.Append(roleItem.ToString(fieldSeperator, encodingChars));
                }
                retVal.Append(tempStr);
                tempStr = new StringBuilder();

            }
            return retVal.ToString();
        }
    }

}
