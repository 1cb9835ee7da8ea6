namespace HL7.Segments {
    using System;

    /// <summary>
    ///An instance of an HL7 QRF segment. 
    /// </summary>
    public class QRF_Segment : Segment
    {
        #region Data Elements

        /// <summary>
        /// Holds the segment text exactly as received. No fields are pulled out of it.
        /// </summary>
        private String _segementText;

        /// <summary>
        /// Gets or sets the raw text of the segment.
        /// </summary>
        public String segmentText
        {
            get { return _segementText; }
            set { _segementText = value; }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="QRF_Segment"/> class.
        /// </summary>/// <param name="str">The string.</param>
        /// <param name="fieldSeperator">The field seperator.</param>
        /// <param name="encodingChars">The encoding chars.</param>
        public QRF_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Overrides the whole parse step, not just the field parser, so the text is kept as is and
        /// the separators are ignored.
        /// </summary>
        protected override void SegmentParser(string str, char fieldSeperator, char[] encodingChars)
        {
            segmentText = str;
        }
    }
}
