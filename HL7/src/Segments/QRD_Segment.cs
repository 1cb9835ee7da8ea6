using HL7.DataTypes;
namespace HL7.Segments
{
    /// <summary>
    /// This segment keeps its whole text without field parsing. It has no default constructor.
    /// </summary>
    public class QRD_Segment : Segment
    {
        private string _segmentText;
        public string segmentText
        {
            get { return _segmentText; }
            set { _segmentText = value; }
        }

        /// <summary>
        /// Entry point for parsing the QRD Segment
        /// </summary>
        /// <param name="str"></param>
        /// <param name="fieldSeperator"></param>
        /// <param name="encodingChars"></param>
        public QRD_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Overrides the parse entry point itself, so the raw string is stored unchanged and no
        /// field splitting takes place.
        /// </summary>
        protected override void SegmentParser(string str, char fieldSeperator, char[] encodingChars)
        {
            segmentText = str;
        }
    }
}
