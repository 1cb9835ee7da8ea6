/*
 * Holds one insurance group of an HL7 message: an IN1 segment, an optional IN2, then any number of
 * IN3 segments and then any number of ROL segments, in that order. The constructors pass the raw
 * segment strings and delimiters to the base StructureParser. The Parser override walks the
 * strings from front to back, builds segment objects and stores them in the four properties.
 * StructureToString turns them back into text, writing each present segment behind a separator
 * character. Contains and StartOfStructure let an enclosing parser tell which segment IDs belong
 * to this group and where a new group starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
    public class ADT_A03_INSURANCE_Structure : Structure
    {
        private IN1_Segment _insurance;
        private IN2_Segment _insuranceAdditionalInfo;
        /// <summary>
        /// Both arrays stay null until they are parsed or assigned. After Parser finishes they are
        /// always arrays, empty when no matching segment was read.
        /// </summary>
        private IN3_Segment[] _insuranceAdditionalInfoCert;
        private ROL_Segment[] _role;

        public IN1_Segment insurance
        {
            get { return _insurance; }
            set { _insurance = value; }
        }

        public IN2_Segment insuranceAdditionalInfo
        {
            get { return _insuranceAdditionalInfo; }
            set { _insuranceAdditionalInfo = value; }
        }

        public IN3_Segment[] insuranceAdditionalInfoCert
        {
            get { return _insuranceAdditionalInfoCert; }
            set { _insuranceAdditionalInfoCert = value; }
        }

        public ROL_Segment[] role
        {
            get { return _role; }
            set { _role = value; }
        }


        public ADT_A03_INSURANCE_Structure() : base() { }

        public ADT_A03_INSURANCE_Structure(string[] segments)
            : base()
        {
            // Uses the standard HL7 delimiters: '|' between fields, then the component,
            // repetition, escape and subcomponent characters.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public ADT_A03_INSURANCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base()
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Reads greedily in a fixed order, and each step consumes a segment only if the
        /// three-character ID at position i matches. A segment out of order ends the walk, and it
        /// and everything after it are left unread. For IN1, ROL, IN3, the IN1 and ROL are parsed,
        /// while the IN2 and IN3 steps both see ROL and are skipped, so the trailing IN3 is
        /// ignored.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            var i = 0;

            // Needs at least one segment of three or more characters; an empty array or a shorter
            // first segment makes the indexing or Substring throw.
            string type = segments[i].Substring(0, 3);

            List<IN3_Segment> InsuranceAdditionalInfoCert = new List<IN3_Segment>();
            List<ROL_Segment> Role = new List<ROL_Segment>();

            // If IN1 is missing, insurance stays null and the IN2 check runs on this same first
            // segment.
            if (type == "IN1")
            {
                insurance = new IN1_Segment(segments[i++], fieldSeperator, encodingChars);
                // Past the end of the array, type becomes empty so every later check fails instead
                // of indexing beyond the last element.
                type = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            if (type == "IN2")
            {
                insuranceAdditionalInfo = new IN2_Segment(segments[i++], fieldSeperator, encodingChars);
                type = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            while (type == "IN3")
            {
                InsuranceAdditionalInfoCert.Add(new IN3_Segment(segments[i++], fieldSeperator, encodingChars));
                type = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            while (type == "ROL")
            {
                Role.Add(new ROL_Segment(segments[i++], fieldSeperator, encodingChars));
                type = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            
            // These are assigned even when the lists are empty, so a parsed structure never
            // exposes null lists.
            insuranceAdditionalInfoCert = InsuranceAdditionalInfoCert.ToArray();
            role = Role.ToArray();
        }

        /// <summary>
        /// True for every segment ID this group can hold; an enclosing parser can use it to keep
        /// adding segments to one group.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "IN1")
                return true;
            if (str == "IN2")
                return true;
            if (str == "IN3")
                return true;
            if (str == "ROL")
                return true;
            return false;
        }

        /// <summary>
        /// Only IN1 opens a new insurance group, so an enclosing parser can split repeated groups
        /// at each IN1.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "IN1")
                return true;
            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder EncodedMessage = new StringBuilder();
            StringBuilder EncodedText = new StringBuilder();
            // Each segment is written with this separator in front, so non-empty output starts
            // with it and has none at the end; an empty structure gives an empty string.
            char Separator = (char)HL7Constants.ASCII_CR;
            if (insurance != null)
            {
                EncodedMessage.Append(Separator + insurance.ToString(fieldSeperator, encodingChars));
            }

            if (insuranceAdditionalInfo != null)
            {
                EncodedMessage.Append(Separator + insuranceAdditionalInfo.ToString(fieldSeperator, encodingChars));
            }

            if (insuranceAdditionalInfoCert != null && insuranceAdditionalInfoCert.Count() != 0)
            {
                foreach (IN3_Segment seg in insuranceAdditionalInfoCert)
                {
                    EncodedText.Append(Separator);
                    EncodedText.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                EncodedMessage.Append(EncodedText);
                // EncodedText is reused for the ROL block, so it must be cleared here or the IN3
                // text would be appended a second time.
                EncodedText = new StringBuilder();
            }

            if (role != null && role.Count() != 0)
            {
                foreach (ROL_Segment seg in role)
                {
                    EncodedText.Append(Separator);
                    EncodedText.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                EncodedMessage.Append(EncodedText);
                EncodedText = new StringBuilder();
            }

            return EncodedMessage.ToString();
        }
    } //end class

} //end namespace
