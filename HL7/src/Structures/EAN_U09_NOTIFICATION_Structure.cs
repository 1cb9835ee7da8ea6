/*
 * Parses an optional NDS segment followed by an optional NTE segment from an array of raw segment
 * strings, and writes them back as text. Parser takes each segment only if its first three
 * characters match the name expected at that position, so the input must come in the order NDS
 * then NTE. Contains and StartOfStructure let a caller test which names belong to this group and
 * which one opens it. StructureToString emits the set segments in the same order, each preceded by
 * a carriage return.
 */
using System;
using System.Text;

// Message:   Notification,  Event:  ,  Structure: EAN_U09_NOTIFICATION
namespace HL7.Structures
{
    public class EAN_U09_NOTIFICATION_Structure : Structure
    {
        #region Private Attributes
        private HL7.Segments.NDS_Segment nDS;
        private HL7.Segments.NTE_Segment nTE;
        #endregion
        #region Public Attributes
        public HL7.Segments.NDS_Segment notificationDetail
        {
            get { return this.nDS; }
            set { this.nDS = value; }
        }
        public HL7.Segments.NTE_Segment notificationNote
        {
            get { return this.nTE; }
            set { this.nTE = value; }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Empty Constructor
        /// </summary>
        public EAN_U09_NOTIFICATION_Structure() :
            base()
        {
        }

        public EAN_U09_NOTIFICATION_Structure(string[] segments) :
            base()
        {
            // Uses the standard HL7 defaults: '|' between fields, then '^', '~', '\\' and '&' as
            // the component, repetition, escape and subcomponent characters.
            this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public EAN_U09_NOTIFICATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars) :
            base()
        {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        #endregion
        #region Parser
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) 
        {
            int ctr = 0;
            // An empty array, or a first entry shorter than three characters, makes this line
            // throw.
            string curSegmentName = segments[ctr].Substring(0, 3);

            
            if (curSegmentName == "NDS")
            {
                this.notificationDetail = new HL7.Segments.NDS_Segment(segments[ctr++], fieldSeperator, encodingChars);
                curSegmentName = ctr < segments.Length ? segments[ctr].Substring(0, 3) : "";
            }

            if (curSegmentName == "NTE")
            {
                this.notificationNote = new HL7.Segments.NTE_Segment(segments[ctr++], fieldSeperator, encodingChars);
                // Past the last entry the name becomes empty, so nothing further matches. Segments
                // after the first NTE are not read: for {NDS, NTE, NTE} the second NTE is left
                // unread.
                curSegmentName = ctr < segments.Length ? segments[ctr].Substring(0, 3) : "";
            }
        }
        #endregion
        #region Structure Methods
        /// <summary>
        /// Checks if the structure contains the supplied segment
        /// </summary>
        public new static bool Contains(string str)
        {
            if (str == "NDS")
                return true;
            
            if (str == "NTE")
                return true;
            
            return false;
        }

        public static bool StartOfStructure(string str)
        {
            if (str == "NDS")
                return true;
            
            return false;
        }
        #endregion
        #region To String

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder builder = new StringBuilder();
            StringBuilder builder1 = new StringBuilder();
            char separator = '\r';

            // With both segments null the result is an empty string; otherwise it begins with
            // '\r', then the NDS text, then '\r' and the NTE text.
            if (this.notificationDetail != null)
                builder.Append(separator + this.notificationDetail.ToString(fieldSeperator, encodingChars));
            if (this.notificationNote != null)
                builder.Append(separator + this.notificationNote.ToString(fieldSeperator, encodingChars));

            return builder.ToString();
        }

        #endregion
    }
}
