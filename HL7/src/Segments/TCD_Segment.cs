/*
 * Holds the eight fields of a TCD segment as typed values and converts between them and a
 * delimited segment string. The string constructors pass the text and delimiters to the base
 * class's SegmentParser, and the Parser override assigns each non-empty split field to a property
 * by position. SegmentToString writes the properties back in that same order after a "TCD" header.
 * It buffers separators for null fields, so only gaps before a later value are written and
 * trailing empty fields are left off.
 */
using System;
using System.Text;
using System.Linq;
using HL7.DataTypes;

namespace HL7.Segments
{
	/// <summary>
	/// HL7 Version 2 Segment "TCD": originally ST: Test Code Configuration
	/// </summary>
	public class TCD_Segment : Segment
	{	
		/// <summary>
		/// Each field starts null and is set only by its setter or by Parser finding a non-empty
		/// value at its position.
		/// </summary>
		private CWE_DataType _universalServiceIdentifier;
		private SN_DataType _autoDilutionFactor;
		private SN_DataType _rerunDilutionFactor;
		private SN_DataType _preDilutionFactor;
		private SN_DataType _endogenousContentOfPreDilutionDiluent;
		private ID_DataType _automaticRepeatAllowed;
		private ID_DataType _reflexAllowed;
		private CWE_DataType _analyteRepeatStatus;

		public CWE_DataType universalServiceIdentifier 
		{
			get 
			{
				return _universalServiceIdentifier;
			}
			set
			{
				_universalServiceIdentifier = value;
			}
		}

		public SN_DataType autoDilutionFactor 
		{
			get 
			{
				return _autoDilutionFactor;
			}
			set
			{
				_autoDilutionFactor = value;
			}
		}

		public SN_DataType rerunDilutionFactor 
		{
			get 
			{
				return _rerunDilutionFactor;
			}
			set
			{
				_rerunDilutionFactor = value;
			}
		}

		public SN_DataType preDilutionFactor 
		{
			get 
			{
				return _preDilutionFactor;
			}
			set
			{
				_preDilutionFactor = value;
			}
		}

		public SN_DataType endogenousContentOfPreDilutionDiluent 
		{
			get 
			{
				return _endogenousContentOfPreDilutionDiluent;
			}
			set
			{
				_endogenousContentOfPreDilutionDiluent = value;
			}
		}

		public ID_DataType automaticRepeatAllowed 
		{
			get 
			{
				return _automaticRepeatAllowed;
			}
			set
			{
				_automaticRepeatAllowed = value;
			}
		}

		public ID_DataType reflexAllowed 
		{
			get 
			{
				return _reflexAllowed;
			}
			set
			{
				_reflexAllowed = value;
			}
		}

		public CWE_DataType analyteRepeatStatus 
		{
			get 
			{
				return _analyteRepeatStatus;
			}
			set
			{
				_analyteRepeatStatus = value;
			}
		}

		public TCD_Segment() {}
		/// <summary>
		/// Defaults to '|' for fields and '^', '~', '\\', '&amp;' as encoding characters; the next
		/// constructor takes both from the caller.
		/// </summary>
		public TCD_Segment(string str)
		{
			base.SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
		}
		public TCD_Segment(string str, char fieldSeperator, char[] encodingChars)
		{
			base.SegmentParser(str, fieldSeperator, encodingChars);
		}
		/// <summary>
		/// Index 0 maps to universalServiceIdentifier, 1 to 4 to the four SN dilution fields in
		/// declaration order, 5 and 6 to the two ID flags and 7 to analyteRepeatStatus; later
		/// indexes are ignored.
		/// </summary>
		protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);
            for(int i=0 ; i < fields.Length; i++)
            {
                // Empty fields are skipped and leave the property as it was, which on a fresh
                // instance means null.
                if(fields[i] != "")
                {
                    if(i==0) this.universalServiceIdentifier = new CWE_DataType(fields[i], encodingChars, false);
                    else if(i==1) this.autoDilutionFactor = new SN_DataType(fields[i], encodingChars, false);
                    else if(i==2) this.rerunDilutionFactor = new SN_DataType(fields[i], encodingChars, false);
                    else if(i==3) this.preDilutionFactor = new SN_DataType(fields[i], encodingChars, false);
                    else if(i==4) this.endogenousContentOfPreDilutionDiluent = new SN_DataType(fields[i], encodingChars, false);
                    else if(i==5) this.automaticRepeatAllowed = new ID_DataType(fields[i], encodingChars, false);
                    else if(i==6) this.reflexAllowed = new ID_DataType(fields[i], encodingChars, false);
                    else if(i==7) this.analyteRepeatStatus = new CWE_DataType(fields[i], encodingChars, false);
                }
            }
        }
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {			
            StringBuilder encodedMessage = new StringBuilder();
			// Pending separators for null fields wait here; the next non-null field appends them
			// ahead of its own separator, which keeps each value at its position.
			StringBuilder escape = new StringBuilder();
			char Delim;
            
            Delim = fieldSeperator;
            encodedMessage.Append("TCD" + Delim);
			if(universalServiceIdentifier != null)
			{
            	escape.Append(universalServiceIdentifier.ToString(encodingChars, false));
            	encodedMessage.Append(escape);
                escape= new StringBuilder();
			}
			else
			{
            	// An absent first field adds nothing, since the header already holds its
            	// separator. Later empty fields are held back in the buffer.
            	encodedMessage.Append(escape);
                escape= new StringBuilder();
			}
			// Example with '|': universalServiceIdentifier U, reflexAllowed R and all else null
			// gives "TCD|U" after the first field, five buffered separators through
			// automaticRepeatAllowed, then "||||||R" at reflexAllowed, for "TCD|U||||||R".
			if(autoDilutionFactor != null)
			{
            	escape.Append(Delim);
            	escape.Append(autoDilutionFactor.ToString(encodingChars, false));
            	encodedMessage.Append(escape);
                escape= new StringBuilder();
			}
			else
			{
               	escape.Append(Delim);
			}
			if(rerunDilutionFactor != null)
			{
            	escape.Append(Delim);
            	escape.Append(rerunDilutionFactor.ToString(encodingChars, false));
            	encodedMessage.Append(escape);
                escape= new StringBuilder();
			}
			else
			{
               	escape.Append(Delim);
			}
			if(preDilutionFactor != null)
			{
            	escape.Append(Delim);
            	escape.Append(preDilutionFactor.ToString(encodingChars, false));
            	encodedMessage.Append(escape);
                escape= new StringBuilder();
			}
			else
			{
               	escape.Append(Delim);
			}
			if(endogenousContentOfPreDilutionDiluent != null)
			{
            	escape.Append(Delim);
            	escape.Append(endogenousContentOfPreDilutionDiluent.ToString(encodingChars, false));
            	encodedMessage.Append(escape);
                escape= new StringBuilder();
			}
			else
			{
               	escape.Append(Delim);
			}
			if(automaticRepeatAllowed != null)
			{
            	escape.Append(Delim);
            	escape.Append(automaticRepeatAllowed.ToString(encodingChars, false));
            	encodedMessage.Append(escape);
                escape= new StringBuilder();
			}
			else
			{
               	escape.Append(Delim);
			}
			if(reflexAllowed != null)
			{
            	escape.Append(Delim);
            	escape.Append(reflexAllowed.ToString(encodingChars, false));
            	encodedMessage.Append(escape);
                escape= new StringBuilder();
			}
			else
			{
               	escape.Append(Delim);
			}
			if(analyteRepeatStatus != null)
			{
            	escape.Append(Delim);
            	escape.Append(analyteRepeatStatus.ToString(encodingChars, false));
            	encodedMessage.Append(escape);
                escape= new StringBuilder();
			}
			else
			{
               	// A null last field only adds to the buffer, which is never flushed, so it
               	// produces no trailing separator.
               	escape.Append(Delim);
			}
			return encodedMessage.ToString();
        }
	}
}
