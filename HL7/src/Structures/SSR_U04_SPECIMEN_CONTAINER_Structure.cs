/*
 * Holds an optional SAC segment followed by any number of SPM segments, parsed from raw segment
 * strings and written back out. Parser walks the array from index 0, taking SAC once and then each
 * consecutive SPM, and stops at the first name that does not fit. Contains reports both names as
 * members, and StartOfStructure treats only SAC as the opening segment. StructureToString outputs
 * SAC and then every stored SPM, with the end-of-segment character in front of each.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    public class SSR_U04_SPECIMEN_CONTAINER_Structure : Structure
    {
        private Segments.SAC_Segment _specimenContainerDetail;
        private Segments.SPM_Segment[] _specimen;

		public Segments.SAC_Segment specimenContainerDetail { get { return _specimenContainerDetail; } set { _specimenContainerDetail = value; } }
        public Segments.SPM_Segment[] specimen { get { return _specimen; } set { _specimen = value; } }

		public SSR_U04_SPECIMEN_CONTAINER_Structure()
        { }

        public SSR_U04_SPECIMEN_CONTAINER_Structure(string[] segments) 
        {
            // Uses '|' and the standard HL7 encoding characters when none are supplied.
            char[] encodingChars = new char[4] { '^', '~', '\\', '&' };
            StructureParser(segments, '|', encodingChars);
        }

        public SSR_U04_SPECIMEN_CONTAINER_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // The first three characters are taken as the name. An empty array or a first segment
            // shorter than three characters throws here.
            string segmentName = segments[i].Substring(0, 3);

            List<Segments.SPM_Segment> specimenList = new List<Segments.SPM_Segment>();

            // Without a leading SAC, specimenContainerDetail stays null and the SPM loop starts at
            // index 0.
            if (segmentName == "SAC")
            {
                this.specimenContainerDetail = new Segments.SAC_Segment(segments[i++], fieldSeperator, encodingChars);
                segmentName = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }

            // Reads SPM segments until another name appears. For SAC, SPM, SPM, SAC, it reads
            // three segments and leaves the second SAC unread.
            while (segmentName == "SPM")
            {
                specimenList.Add(new Segments.SPM_Segment(segments[i++], fieldSeperator, encodingChars));
                segmentName = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }

            // Assigned even when empty, so after parsing specimen is an array rather than null.
            specimen = specimenList.ToArray(); 
        }


        public static bool Contains(string str)
        {
            if (str == "SAC")
                return true;
            else if (str == "SPM")
                return true;
            else
                return false;

        }

        public static bool StartOfStructure(string str)
        {
            if (str == "SAC")
                return true;
            else
                return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder finalStr = new StringBuilder();
            StringBuilder str = new StringBuilder();
            char endOfSeg = (char)HL7Constants.ASCII_CR;
            if (this.specimenContainerDetail != null)
            {
                finalStr.Append(endOfSeg + this.specimenContainerDetail.ToString(fieldSeperator, encodingChars));
            }
            // A null or empty specimen array adds nothing. Otherwise each SPM is prefixed with
            // ASCII_CR, so the text begins with ASCII_CR and has no trailing one.
            if (this.specimen != null && this.specimen.Count() != 0)
            {
                foreach (var s in this.specimen)
                {
                    str.Append(endOfSeg);
                    str.Append(s.ToString(fieldSeperator, encodingChars));
                }
                finalStr.Append(str);
                str = new StringBuilder();
            }

            return finalStr.ToString();
        }


    }
}
