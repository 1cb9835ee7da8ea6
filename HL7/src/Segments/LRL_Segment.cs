/*
 * Parses and writes a segment of six fields, of which only the fifth repeats. Parser sets the
 * properties by field position after the segment name. SegmentToString writes them back in the
 * same order and keeps separators for absent fields in bldStr. A field with content writes those
 * pending separators together with its own.
 */
using HL7.DataTypes;
using HL7.Tables;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Segments
{
	public class LRL_Segment : Segment
	{
		#region Constructors
		public LRL_Segment() : base()
		{ }
		public LRL_Segment(String str)
		{
			// Without given separators, '|' separates fields and '^', '~', '\', '&' are used as
			// the encoding characters.
			SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
		}
		public LRL_Segment(String str, Char fieldSeperator, Char[] encodingChars)
		{
			SegmentParser(str, fieldSeperator, encodingChars);
		}
		#endregion
		#region Public Properties
		public PL_DataType primaryKeyValueLrl { get; set; }
		public ID_DataType segmentActionCode { get; set; }
		public EI_DataType segmentUniqueKey { get; set; }
		public CWE_DataType locationRelationshipId { get; set; }
		public XON_DataType[] organizationalLocationRelationshipValue { get; set; }
		public PL_DataType patientLocationRelationshipValue { get; set; }
		#endregion
		#region Methods
		protected override void Parser(String str, Char fieldSeperator, Char[] encodingChars)
		{
			List<XON_DataType> organizationalLocationRelationshipValueList = new List<XON_DataType>();
			// Index 0 is the first field after the segment name, so case numbers are one less than
			// field positions.
			String[] arrLine = RemoveSegHeadAndSplit(str, fieldSeperator);
			for (int i = 0; i < arrLine.Length; i++)
			{
				// Empty fields are skipped, leaving single-valued properties null and the list
				// empty.
				if (arrLine[i] != "")
				{
					switch (i)
					{
						case 0: primaryKeyValueLrl = new PL_DataType(arrLine[i], encodingChars); break;
						case 1: segmentActionCode = new ID_DataType(arrLine[i], encodingChars); break;
						case 2: segmentUniqueKey = new EI_DataType(arrLine[i], encodingChars); break;
						case 3: locationRelationshipId = new CWE_DataType(arrLine[i], encodingChars); break;
						// Repetitions in this field are split on encodingChars[REPETITION_SEPERATOR], one entry each.
						case 4:
							foreach (String repetition in arrLine[i].Split(encodingChars[REPETITION_SEPERATOR]))
								organizationalLocationRelationshipValueList.Add(new XON_DataType(repetition, encodingChars));
							break;
						case 5: patientLocationRelationshipValue = new PL_DataType(arrLine[i], encodingChars); break;
					}
				}
			}
			// The repeating property is always assigned, as an empty array when its field is
			// absent.
			organizationalLocationRelationshipValue = organizationalLocationRelationshipValueList.ToArray();
		}
		protected override String SegmentToString(Char fieldSeperator, Char[] encodingChars)
		{
			StringBuilder segmentString = new StringBuilder();
			StringBuilder bldStr = new StringBuilder();
			Char CurrentSegmentFormat = fieldSeperator;
			// The separator written after "LRL" marks where the first field starts.
			segmentString.Append("LRL" + CurrentSegmentFormat);
			if (primaryKeyValueLrl != null)
			{
				bldStr.Append(primaryKeyValueLrl.ToString(encodingChars));
				segmentString.Append(bldStr);
				bldStr = new StringBuilder();
			}
			else
			{
				// The separator after the segment name already stands for this field.
			}
			if (segmentActionCode != null)
			{
				// Example: key null, action code A, unique key null and relationship id C gives
				// "LRL||A||C".
				bldStr.Append(CurrentSegmentFormat);
				bldStr.Append(segmentActionCode.ToString(encodingChars));
				segmentString.Append(bldStr);
				bldStr = new StringBuilder();
			}
			else
			{
				bldStr.Append(CurrentSegmentFormat);
			}
			if (segmentUniqueKey != null)
			{
				bldStr.Append(CurrentSegmentFormat);
				bldStr.Append(segmentUniqueKey.ToString(encodingChars));
				segmentString.Append(bldStr);
				bldStr = new StringBuilder();
			}
			else
			{
				bldStr.Append(CurrentSegmentFormat);
			}
			if (locationRelationshipId != null)
			{
				bldStr.Append(CurrentSegmentFormat);
				bldStr.Append(locationRelationshipId.ToString(encodingChars));
				segmentString.Append(bldStr);
				bldStr = new StringBuilder();
			}
			else
			{
				bldStr.Append(CurrentSegmentFormat);
				segmentString.Append(bldStr);
				bldStr = new StringBuilder();
			}
			if (organizationalLocationRelationshipValue != null)
			{
				if (organizationalLocationRelationshipValue.Count() > 0)
				{
					// bldStr is flushed and reset before the loop, so only the items after the
					// first get a repetition character.
					bldStr.Append(CurrentSegmentFormat);
					segmentString.Append(bldStr);
					bldStr = new StringBuilder();
					foreach (XON_DataType organizationalLocationRelationshipValueRepeatingItem in organizationalLocationRelationshipValue)
					{
						// Repetitions are joined with encodingChars[REPETITION_SEPERATOR], which is '~' under the
						// default set.
						if (bldStr.Length != 0) bldStr.Append(encodingChars[REPETITION_SEPERATOR]);
						bldStr.Append(organizationalLocationRelationshipValueRepeatingItem.ToString(encodingChars));
					}
					segmentString.Append(bldStr);
					bldStr = new StringBuilder();
				}
				else
				{
					// An empty array is handled like null and leaves one separator pending.
					bldStr.Append(CurrentSegmentFormat);
				}
			}
			else
			{
				bldStr.Append(CurrentSegmentFormat);
			}
			if (patientLocationRelationshipValue != null)
			{
				// The last field writes its separator and value together with any separators still
				// pending before it.
				bldStr.Append(CurrentSegmentFormat);
				bldStr.Append(patientLocationRelationshipValue.ToString(encodingChars));
				segmentString.Append(bldStr);
				bldStr = new StringBuilder();
			}
			else
			{
				bldStr.Append(CurrentSegmentFormat);
			}
			// Separators still pending after the last field with content are not written.
			return segmentString.ToString();
		}
		#endregion
	}
}
