/*
 * Parses and writes a segment with two fields, a coded product and a quantity, using '|' and '^',
 * '~', '\', '&' as separators when none are given.
 */
using HL7.DataTypes;
using HL7.Tables;
using System;
using System.Text;

namespace HL7.Segments
{
	public class BLC_Segment : Segment
	{
		#region Constructors
		public BLC_Segment() : base()
		{ }
		public BLC_Segment(String str)
		{
			SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
		}
		public BLC_Segment(String str, Char fieldSeperator, Char[] encodingChars)
		{
			SegmentParser(str, fieldSeperator, encodingChars);
		}
		#endregion
		#region Public Properties
		public CWE_DataType bloodProductCode { get; set; }
		public CQ_DataType bloodAmount { get; set; }
		#endregion
		#region Methods
		protected override void Parser(String str, Char fieldSeperator, Char[] encodingChars)
		{
			// RemoveSegHeadAndSplit returns the fields after the segment name, so index 0 is the
			// first field. An empty field leaves its property null, and fields past the second are
			// ignored.
			String[] arrLine = RemoveSegHeadAndSplit(str, fieldSeperator);
			for (int i = 0; i < arrLine.Length; i++)
			{
				if (arrLine[i] != "")
				{
					switch (i)
					{
						case 0: bloodProductCode = new CWE_DataType(arrLine[i], encodingChars); break;
						case 1: bloodAmount = new CQ_DataType(arrLine[i], encodingChars); break;
					}
				}
			}
		}
		protected override String SegmentToString(Char fieldSeperator, Char[] encodingChars)
		{
			StringBuilder segmentString = new StringBuilder();
			StringBuilder bldStr = new StringBuilder();
			Char CurrentSegmentFormat = fieldSeperator;
			segmentString.Append("BLC" + CurrentSegmentFormat);
			if (bloodProductCode != null)
			{
				bldStr.Append(bloodProductCode.ToString(encodingChars));
				segmentString.Append(bldStr);
				bldStr = new StringBuilder();
			}
			else
			{
				// A missing code leaves a separator pending in bldStr, which is written only if an
				// amount follows. Examples: code null and amount Q gives "BLC||Q", code C and
				// amount null gives "BLC|C", and both set gives "BLC|C|Q".
				bldStr.Append(CurrentSegmentFormat);
			}
			if (bloodAmount != null)
			{
				// bldStr is empty after a written code, so the separator is added here; after a
				// missing code, the pending separator is used instead.
				if (bldStr.Length == 0) bldStr.Append(CurrentSegmentFormat);
				bldStr.Append(bloodAmount.ToString(encodingChars));
				segmentString.Append(bldStr);
				bldStr = new StringBuilder();
			}
			else
			{
				bldStr.Append(CurrentSegmentFormat);
			}
			return segmentString.ToString();
		}
		#endregion
	}
}
