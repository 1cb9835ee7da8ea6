using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
	/// <summary>
	//2.9.8 - Original_Style_Query_Definition_Segment (QID)
	/// </summary>
	public class QID_Segment: Segment 
		{ 
		/// <summary>
		/// Query Tag
		/// </summary>
		ST_DataType _queryTag;
		/// <summary>
		/// Query Tag
		/// </summary>
		public ST_DataType queryTag 
		{ 
			get { return _queryTag; } 
			set { _queryTag = value; } 
		}  		
		/// <summary>
		/// Message Query Name
		/// </summary>
		CWE_DataType _messageQueryName;
		/// <summary>
		/// Message Query Name
		/// </summary>
		public CWE_DataType messageQueryName 
		{ 
			get { return _messageQueryName; } 
			set { _messageQueryName = value; } 
		}  		
		/// <summary>
		/// Constructor
		/// </summary>
		public QID_Segment()
			: base()
		{ }
		/// <summary>
		/// Constructor with Segment string
		/// </summary> 
		public QID_Segment (string str)
		{
			// Uses the usual HL7 defaults: '|' between fields, then the component, repetition,
			// escape and subcomponent characters in that order.
			SegmentParser(str,'|',new char[] {'^', '~', '\\', '&'});
		}
		/// <summary>
		/// Constructor with Segment string and fieldSeparator and encodingChars
		/// </summary>
		/// <param name="str"></param>
		/// <param name="fieldSeperator"></param>
		/// <param name="encodingChars"></param>
		public QID_Segment(string str, char fieldSeperator, char[] encodingChars)
		{
			// For messages that declare other delimiters. The caller must give encodingChars in
			// the same order as the defaults.
			SegmentParser(str,fieldSeperator,encodingChars);
		}
		/// <summary>
		/// Divides the Segment is its constituent fields and subfields
		/// Assigns each field and subfield to corresponding class object depending on data type
		/// </summary>
		/// <param name="str"></param>
		/// <param name="fieldSeperator"></param>
		/// <param name="encodingChars"></param>
		protected override void Parser(string str, char fieldSeperator, char[] encodingChars) {
			string[] field;
			// The "QID" tag is removed first, so index 0 is Query Tag.
			field = this.RemoveSegHeadAndSplit(str, fieldSeperator); 
			for (int i=0;i<field.Length;i++) 
				{
				// Empty fields leave their property null, and SegmentToString then writes nothing
				// for that field's value.
				if (field[i] != "") 
					{
					// Only indexes 0 and 1 are mapped. Any further fields in the input are
					// ignored.
					if (i == 0) 
						{ queryTag = new ST_DataType(field[i], encodingChars, false) ;
						}
					else if (i == 1) 
						{ messageQueryName = new CWE_DataType(field[i], encodingChars, false) ;
						}
					}
				}
		}/// <summary>
		/// Constructs a Segment
		/// </summary>
		/// <param name="fieldSeperator"></param>
		/// <param name="encodingChars"></param>
		protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder builder = new StringBuilder();
			StringBuilder fieldBuilder = new StringBuilder();
			char fs = fieldSeperator ;
			
			// The header ends with the separator, so queryTag follows it directly with no
			// separator of its own.
			builder.Append("QID" + fs);			
			if ( queryTag!= null) 
			{
				fieldBuilder.Append(queryTag.ToString(encodingChars,false));
				builder.Append(fieldBuilder);
				fieldBuilder = new StringBuilder();
			}
			// messageQueryName always writes its leading separator, even when it is null, so the
			// output always has both field positions. For example, with only queryTag set to "T"
			// the output is "QID|T|", and with neither field set it is "QID||".
			if ( messageQueryName!= null) 
			{
				fieldBuilder.Append(fs + messageQueryName.ToString(encodingChars,false));
				builder.Append(fieldBuilder);
				fieldBuilder = new StringBuilder();
			}
			else {	fieldBuilder.Append(fs);				builder.Append(fieldBuilder);
				fieldBuilder = new StringBuilder();
}
			// Returns the segment text with no segment terminator.
			return builder.ToString();
		}
	}
} //namespace
