/*
 * Handles a group with one optional CSR segment followed by a run of CSP segments, both when
 * parsing segment strings and when writing them back. Parser reads CSR only from the first
 * position, then gathers consecutive CSP lines until another tag or the end of input.
 * StructureToString emits CSR and then each CSP in stored order, every one prefixed by '\r'. The
 * static Contains and StartOfStructure describe the tags that belong here and the one that begins
 * a new occurrence.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
    public class PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_STUDY_Structure : Structure
    {
        /// <summary>
        /// Null unless the first parsed segment is CSR or a caller assigns it.
        /// </summary>
        private CSR_Segment _clinicalStudyRegistration;
        private CSP_Segment[] _clinicalStudyPhaseSegment;
        public CSR_Segment clinicalStudyRegistration
        {
            get
            {
                return _clinicalStudyRegistration;
            }
            set
            {
                _clinicalStudyRegistration = value;
            }
        }
        public CSP_Segment[] clinicalStudyPhaseSegment
        {
            get
            {
                return _clinicalStudyPhaseSegment;
            }
            set
            {
                _clinicalStudyPhaseSegment = value;
            }
        }
        public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_STUDY_Structure()
        {
            return;
        }
        public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_STUDY_Structure(string[] segments): base() {
            // Passes the HL7 default field separator '|' and the encoding characters '^', '~',
            // '\\' and '&'.
            StructureParser(segments, '|', new char[] {
                '^',
                '~',
                '\\',
                '&'});
            return;
        }
        public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_STUDY_Structure(string[] segments, System.Char fieldSeperator, System.Char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
            return;
        }
        protected override void Parser(string[] segments, System.Char fieldSeperator, System.Char[] encodingChars)
        {
            var n = 0;
            // segments must contain at least one entry of three or more characters, or this line
            // throws.
            var str = segments[n].Substring(0, 3);
            var list = new List<CSP_Segment>();
            if (str == "CSR")
            {
                var clinicalStudyRegistration = new CSR_Segment(segments[n++], fieldSeperator, encodingChars);
                str = n < segments.Length ? segments[n].Substring(0, 3) : "";
                this.clinicalStudyRegistration = clinicalStudyRegistration;
            }
            // Stops at the first line whose tag is not CSP. That line and everything after it are
            // left unread here, even if another CSP follows later.
            while (str == "CSP")
            {
                list.Add(new CSP_Segment(segments[n++], fieldSeperator, encodingChars));
                str = n < segments.Length ? segments[n].Substring(0, 3) : "";
            }
            // A parsed instance always holds an array here, empty when no CSP followed.
            this.clinicalStudyPhaseSegment = list.ToArray();
            return;
        }
        public static bool Contains(string str)
        {
            if (str == "CSR")
            {
                return true;
            }
            if (str == "CSP")
            {
                return true;
            }
            return false;
        }
        public static bool StartOfStructure(string str)
        {
            // CSR alone marks a fresh occurrence; CSP lines attach to whichever CSR came before
            // them.
            if (str == "CSR")
            {
                return true;
            }
            return false;
        }
        protected override string StructureToString(char fieldSeperator, System.Char[] encodingChars)
        {
            var sb = new StringBuilder();
            var sb2 = new StringBuilder();
            char c = '\r';
            if (clinicalStudyRegistration != null)
            {
                // The carriage return goes before each segment, so the returned text begins with
                // '\r' when CSR is present.
                sb.Append(c + clinicalStudyRegistration.ToString(fieldSeperator, encodingChars));
            }
            if (clinicalStudyPhaseSegment != null && clinicalStudyPhaseSegment.Count() > 0)
            {
                var array = clinicalStudyPhaseSegment;
                for (var i = 0; i < array.Length; i++)
                {
                    var cSP_Segment = array[i];
                    sb2.Append(c);
                    sb2.Append(cSP_Segment.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb2);
                sb2 = new StringBuilder();
            }
            return sb.ToString();
        }
    }
}
