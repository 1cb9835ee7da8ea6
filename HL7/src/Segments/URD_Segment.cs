using System;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
	/// <summary>
    /// URD - 
    /// Segment kept as raw text
	/// </summary>
	public class URD_Segment : Segment
	{	
		///<summary>
        ///string
		///URD.1
		///</summary>
        private string _segmentText;

		//////<summary>
        //////string
		//////URD.1
		//////</summary>
		public string segmentText { get { return _segmentText; } set { _segmentText = value; } }
		
        #region Constructors
        /// <summary>
        /// Construct URD_Segment using supplied separators
        /// </summary>
        /// <param name="str">URD Segment Text</param> 
        /// <param name="fieldSeperator">Field Separator</param>
        /// <param name="encodingChars">Encoding Characters</param>
        public URD_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            // There is no constructor without text, so this segment is only built from text.
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }


        #endregion

        /// <summary>
        /// Stores the whole segment text
        /// </summary>
        /// <param name="str">Segment String</param>
        /// <param name="fieldSeperator">Field Separator</param>
        /// <param name="encodingChars">Encoding Characters</param>
        protected override void SegmentParser(string str, char fieldSeperator, char[] encodingChars)
        {
            // The whole text, segment name included, is kept as it is and not split into fields.
            segmentText = str;
        }//end Parser
    }//end ZZZ
}//end Namespace
