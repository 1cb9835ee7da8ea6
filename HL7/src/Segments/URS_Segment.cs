/*
 * Keeps a URS segment as raw text: the parse override stores the input string unchanged in
 * segmentText, so no fields are split or typed.
 */
using HL7.DataTypes;

namespace HL7.Segments
{
    public class URS_Segment : Segment
    {

        #region Properties

		public string segmentText
		{
			get { return _segmentText; }
			set { _segmentText = value; }
		}


        #endregion

		#region Backing Fields

		private string _segmentText;


        #endregion

        #region Constructors 
		
		public URS_Segment(string str, char fieldSeperator, char[] encodingChars)
		{
			SegmentParser(str, fieldSeperator, encodingChars);
		}

        #endregion

        #region Methods
		
		/// <summary>
		/// Does not call the base method; the separator and encoding arguments go unused.
		/// </summary>
		protected override void SegmentParser(string str, char fieldSeperator, char[] encodingChars)
		{
			segmentText = str;
		}

        #endregion
    }
}
