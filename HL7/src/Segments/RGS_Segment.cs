using System.Text;

namespace HL7.Segments
{
	/// <summary>
	/// RGS – Resource Group Segment
	/// </summary>
	public class RGS_Segment : Segment
	{
		#region " Properties "

		private DataTypes.SI_DataType _setIdRgs;
		public DataTypes.SI_DataType setIdRgs 
		{
			get 
			{ 
				return _setIdRgs;
			}
			set 
			{
				_setIdRgs = value;
			}
		}

		private DataTypes.ID_DataType _segmentActionCode;
		public DataTypes.ID_DataType segmentActionCode 
		{
			get 
			{ 
				return _segmentActionCode;
			}
			set 
			{
				_segmentActionCode = value;
			}
		}

		private DataTypes.CWE_DataType _resourceGroupId;
		public DataTypes.CWE_DataType resourceGroupId 
		{
			get 
			{ 
				return _resourceGroupId;
			}
			set 
			{
				_resourceGroupId = value;
			}
		}
		#endregion

		#region " Constructors "
		
		/// <summary>
		/// Initializes a new instance of the <see cref="RGS_Segment"/> class.
		/// </summary>
		public RGS_Segment()
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="RGS_Segment"/> class.
		/// </summary>
		/// <param name="str">The segment string.</param>
		public RGS_Segment(string str) 
		{
			// Defaults are the usual field separator plus component, repetition, escape and
			// subcomponent characters, in that order; the writer relies on index 1 being the
			// repetition character.
			SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RGS_Segment"/> class.
		/// </summary>
		/// <param name="str">The segment string.</param>
		/// <param name="fieldSeperator">The field seperator.</param>
		/// <param name="encodingChars">The encoding chars.</param>
		public RGS_Segment(string str, char fieldSeperator, char[] encodingChars) 
		{
			SegmentParser(str, fieldSeperator, encodingChars);
		}
		
		#endregion

		#region " Functions "

		/// <summary>
		/// Parses the segment string.
		/// </summary>
		/// <param name="str">The segment string.</param>
		/// <param name="fieldSeperator">The field seperator.</param>
		/// <param name="encodingChars">The encoding chars.</param>
		protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
		{
			// Index 0 is the first field after the segment name, so i maps to RGS-(i+1).
			string[] strArrRemSegHead = RemoveSegHeadAndSplit(str, fieldSeperator);
			for(int i = 0; i < strArrRemSegHead.Length; i++)
			{
				// Empty fields are skipped, so their properties stay null and are written back as
				// empty fields.
				if(strArrRemSegHead[i] != "")
				{
					if(i == 0)
						setIdRgs = new DataTypes.SI_DataType(strArrRemSegHead[i], encodingChars, false);
					else if(i == 1)
						segmentActionCode = new DataTypes.ID_DataType(strArrRemSegHead[i], encodingChars, false);
					else if(i == 2)
						resourceGroupId = new DataTypes.CWE_DataType(strArrRemSegHead[i], encodingChars, false);
				}
			}
		}
		
		/// <summary>
		/// Converts the segment to segment string.
		/// </summary>
		/// <param name="fieldSeperator">The field seperator.</param>
		/// <param name="encodingChars">The encoding chars.</param>
		/// <returns></returns>
		protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder sbStrSegment = new StringBuilder();
			StringBuilder sbStrField = new StringBuilder();
			char fs = fieldSeperator;
			// A separator follows the segment name, so field 1 needs no leading separator of its
			// own.
			sbStrSegment.Append("RGS" + fs);

			if(setIdRgs != null)
			{
				sbStrField.Append(setIdRgs.ToString(encodingChars, false));
				sbStrSegment.Append(sbStrField);
				sbStrField = new StringBuilder();
			}

			if(segmentActionCode != null)
			{
				sbStrField.Append(fs); 
				sbStrField.Append(segmentActionCode.ToString(encodingChars, false));
				sbStrSegment.Append(sbStrField);
				sbStrField = new StringBuilder();
			}
			else
			{
				sbStrField.Append(fs);
			}

			if(resourceGroupId != null)
			{
				sbStrField.Append(fs); 
				sbStrField.Append(resourceGroupId.ToString(encodingChars, false));
				sbStrSegment.Append(sbStrField);
				sbStrField = new StringBuilder();
			}
			else
			{
				sbStrField.Append(fs);
			}

			return sbStrSegment.ToString();
		}

		#endregion
	}
}
