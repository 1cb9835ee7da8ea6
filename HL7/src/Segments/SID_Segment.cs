/*
 * Holds the four fields of an SID segment as typed values and converts between them and a
 * delimited segment string. The string constructors pass the text and delimiters to the base
 * class's SegmentParser, and the Parser override assigns each non-empty split field to a property
 * by its position. SegmentToString writes the same four properties, in the same order, after an
 * "SID" header. It holds back separators for missing fields, so trailing empty fields are left
 * off.
 */
using System;
using System.Text;
using System.Linq;
using HL7.DataTypes;

namespace HL7.Segments
{
	/// <summary>
	/// HL7 Version 2 Segment "SID": originally ST: Substance Identifier
	/// </summary>
	public class SID_Segment : Segment
	{	
		private CWE_DataType _applicationMethodIdentifier;
		private ST_DataType _substanceLotNumber;
		private ST_DataType _substanceContainerIdentifier;
		private CWE_DataType _substanceManufacturerIdentifier;

		public CWE_DataType applicationMethodIdentifier 
		{
			get 
			{
				return _applicationMethodIdentifier;
			}
			set
			{
				_applicationMethodIdentifier = value;
			}
		}

		public ST_DataType substanceLotNumber 
		{
			get 
			{
				return _substanceLotNumber;
			}
			set
			{
				_substanceLotNumber = value;
			}
		}

		public ST_DataType substanceContainerIdentifier 
		{
			get 
			{
				return _substanceContainerIdentifier;
			}
			set
			{
				_substanceContainerIdentifier = value;
			}
		}

		public CWE_DataType substanceManufacturerIdentifier 
		{
			get 
			{
				return _substanceManufacturerIdentifier;
			}
			set
			{
				_substanceManufacturerIdentifier = value;
			}
		}

		public SID_Segment() {}
		/// <summary>
		/// Uses '|' as the field separator and '^', '~', '\\', '&amp;' as encoding characters; the
		/// next constructor takes both from the caller.
		/// </summary>
		public SID_Segment(string str)
		{
			base.SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
		}
		public SID_Segment(string str, char fieldSeperator, char[] encodingChars)
		{
			base.SegmentParser(str, fieldSeperator, encodingChars);
		}
		/// <summary>
		/// Position decides the target: index 0 goes to applicationMethodIdentifier, 1 to
		/// substanceLotNumber, 2 to substanceContainerIdentifier and 3 to
		/// substanceManufacturerIdentifier; indexes past 3 are ignored.
		/// </summary>
		protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);
            for(int i=0 ; i < fields.Length; i++)
            {
                // An empty field leaves its property unassigned, so on a new instance it stays
                // null and SegmentToString treats it as absent.
                if(fields[i] != "")
                {
                    if(i==0) this.applicationMethodIdentifier = new CWE_DataType(fields[i], encodingChars, false);
                    else if(i==1) this.substanceLotNumber = new ST_DataType(fields[i], encodingChars, false);
                    else if(i==2) this.substanceContainerIdentifier = new ST_DataType(fields[i], encodingChars, false);
                    else if(i==3) this.substanceManufacturerIdentifier = new CWE_DataType(fields[i], encodingChars, false);
                }
            }
        }
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {			
            StringBuilder encodedMessage = new StringBuilder();
			// Buffers separators for null fields, which reach the output only when a later field
			// is non-null; with '|' and only the first and fourth fields set to A and M, the
			// result is "SID|A|||M".
			StringBuilder escape = new StringBuilder();
			char Delim;
            
            Delim = fieldSeperator;
            encodedMessage.Append("SID" + Delim);
			if(applicationMethodIdentifier != null)
			{
            	escape.Append(applicationMethodIdentifier.ToString(encodingChars, false));
            	encodedMessage.Append(escape);
                escape= new StringBuilder();
			}
			// An absent first field adds nothing, since the header already holds its separator.
			// If every field is null, the output is just "SID" followed by one separator.
			if(substanceLotNumber != null)
			{
            	escape.Append(Delim);
            	escape.Append(substanceLotNumber.ToString(encodingChars, false));
            	encodedMessage.Append(escape);
                escape= new StringBuilder();
			}
			else
			{
               	escape.Append(Delim);
			}
			if(substanceContainerIdentifier != null)
			{
            	escape.Append(Delim);
            	escape.Append(substanceContainerIdentifier.ToString(encodingChars, false));
            	encodedMessage.Append(escape);
                escape= new StringBuilder();
			}
			else
			{
               	escape.Append(Delim);
			}
			if(substanceManufacturerIdentifier != null)
			{
            	escape.Append(Delim);
            	escape.Append(substanceManufacturerIdentifier.ToString(encodingChars, false));
            	encodedMessage.Append(escape);
                escape= new StringBuilder();
			}
			else
			{
               	escape.Append(Delim);
			}
			// Separators still in escape are dropped, so with only the first two fields set the
			// result ends right after the second value.
			return encodedMessage.ToString();
        }
	}
}
