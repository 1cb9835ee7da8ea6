/*
 * Converts a GP1 segment between its delimited text and five typed fields, two of which repeat. A
 * constructor given text passes it and the delimiters to the base SegmentParser. The Parser
 * override then splits the text into fields, builds one data-type object per non-empty field (or
 * one per repetition for the repeating fields), and stores them in the properties. SegmentToString
 * walks the same five fields in the same order to rebuild the text. It holds back the separators
 * for empty fields, so trailing empty fields are left off.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using HL7.DataTypes;

namespace HL7.Segments
{
	/// <summary>
	/// Defines a HL7 GP1 Segment.
	/// </summary>

	public class GP1_Segment : Segment
	{
		#region Member Variables
		private CWE_DataType _typeOfBillCode;
		/// <summary>
		/// After Parser runs, this field and _oceEditsPerVisitCode are arrays, empty when their
		/// field was blank. SegmentToString treats a null array and an empty one alike, as an
		/// absent field.
		/// </summary>
		private CWE_DataType[] _revenueCode;
		private CWE_DataType _overallClaimDispositionCode;
		private CWE_DataType[] _oceEditsPerVisitCode;
		private CP_DataType _outlierCost;
		#endregion

		#region Public Properties
        /// <summary>
        /// GP1.1: Type Of Bill Code (CWE)
        /// </summary>
        public CWE_DataType typeOfBillCode {get{return _typeOfBillCode;} set{_typeOfBillCode=value;}}
        /// <summary>
        /// GP1.2: Revenue Code (CWE)
        /// </summary>
        public CWE_DataType[] revenueCode {get{return _revenueCode;} set{_revenueCode=value;}}
        /// <summary>
        /// GP1.3: Overall Claim Disposition Code (CWE)
        /// </summary>
        public CWE_DataType overallClaimDispositionCode {get{return _overallClaimDispositionCode;} set{_overallClaimDispositionCode=value;}}
        /// <summary>
        /// GP1.4: OCE Edits per Visit Code (CWE)
        /// </summary>
        public CWE_DataType[] oceEditsPerVisitCode {get{return _oceEditsPerVisitCode;} set{_oceEditsPerVisitCode=value;}}
        /// <summary>
        /// GP1.5: Outlier Cost (CP)
        /// </summary>
        public CP_DataType outlierCost {get{return _outlierCost;} set{_outlierCost=value;}}
        #endregion
      
        #region Constructors
        /// <summary>
        /// Leaves every field null, so SegmentToString yields just "GP1" and one field separator,
        /// because the separators held for the empty fields are never written.
        /// </summary>
        public GP1_Segment()
        {
        }

        /// <summary>
        /// Uses the usual HL7 delimiters: '|' between fields, and '^', '~', '\\', '&amp;' as the
        /// encoding characters.
        /// </summary>
        public GP1_Segment(string str)
		{
			this.SegmentParser( str, '|', new char[] { '^', '~', '\\', '&' } );
		}
      
        public GP1_Segment(string str, char fieldSeperator, char[] encodingChars)
		{
			this.SegmentParser( str, fieldSeperator, encodingChars );
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Position i in firstParse is field GP1.(i+1), so index 0 is Type Of Bill Code and index 4
		/// is Outlier Cost; entries after index 4 are ignored.
		/// </summary>
		protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
		{
			List<CWE_DataType> revenueCode_lst0 = new List<CWE_DataType>();
			List<CWE_DataType> oceEditsPerVisitCode_lst0 = new List<CWE_DataType>();

			string[] firstParse = this.RemoveSegHeadAndSplit(str,fieldSeperator);

			for (int i = 0; i < firstParse.Length; i++)
			{
				// A blank field assigns nothing, so its property keeps whatever value it held
				// before the call.
				if( firstParse[i] != "" )
				{
					if( i == 0 )
						this.typeOfBillCode = new CWE_DataType( firstParse[i], encodingChars, false );
					else if( i == 1 )
						foreach (string rep in firstParse[i].Split(encodingChars[REPETITION_SEPERATOR]))
							revenueCode_lst0.Add( new CWE_DataType( rep, encodingChars, false ) );
					else if( i == 2 )
						this.overallClaimDispositionCode = new CWE_DataType( firstParse[i], encodingChars, false );
					else if( i == 3 )
						foreach (string rep in firstParse[i].Split(encodingChars[REPETITION_SEPERATOR]))
							oceEditsPerVisitCode_lst0.Add( new CWE_DataType( rep, encodingChars, false ) );
					else if( i == 4 )
						this.outlierCost = new CP_DataType( firstParse[i], encodingChars, false );
				}
			}
			// The repeating properties are replaced even when no repetition was found, so a blank
			// field leaves an empty array rather than null.
			this.revenueCode = revenueCode_lst0.ToArray();
			this.oceEditsPerVisitCode = oceEditsPerVisitCode_lst0.ToArray();
			return;
		}

		protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
		{	
            StringBuilder builder = new StringBuilder();
            StringBuilder fieldBuilder = new StringBuilder();
	
			char fS = fieldSeperator;
			// The header already ends with the separator, so field 1 is appended bare and each
			// later field adds its own leading separator.
			builder.Append("GP1" + fS);
			if(this.typeOfBillCode != null)
			{
				fieldBuilder.Append( this.typeOfBillCode.ToString(encodingChars, false) );
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			else
			{
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			// Separators held in fieldBuilder for earlier empty fields are written out together
			// with this field's separator before the loop. That also leaves fieldBuilder empty, so
			// the repetition check starts from zero length.
			if (this.revenueCode != null && this.revenueCode.Count() != 0 )
			{
				fieldBuilder.Append( fS );
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
				foreach(CWE_DataType item in this.revenueCode)
				{
					// encodingChars[REPETITION_SEPERATOR] separates repetitions. It goes only between items, never
					// before the first one, because fieldBuilder is empty at the start of the
					// loop.
					if( fieldBuilder.Length != 0 )
						fieldBuilder.Append( encodingChars[REPETITION_SEPERATOR] );
					fieldBuilder.Append( item.ToString(encodingChars, false) );
				}
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			else
			{
				// An empty field only adds a held separator, which reaches builder only if a later
				// field has a value.
				fieldBuilder.Append( fS );
			}
			if(this.overallClaimDispositionCode != null)
			{
				fieldBuilder.Append(fS);
				fieldBuilder.Append( this.overallClaimDispositionCode.ToString(encodingChars, false) );
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			else
			{
				fieldBuilder.Append( fS );
			}
			if (this.oceEditsPerVisitCode != null && this.oceEditsPerVisitCode.Count() != 0 )
			{
				fieldBuilder.Append( fS );
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
				foreach(CWE_DataType item in this.oceEditsPerVisitCode)
				{
					if( fieldBuilder.Length != 0 )
						fieldBuilder.Append( encodingChars[REPETITION_SEPERATOR] );
					fieldBuilder.Append( item.ToString(encodingChars, false) );
				}
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			else
			{
				fieldBuilder.Append( fS );
			}
			if(this.outlierCost != null)
			{
				fieldBuilder.Append(fS);
				fieldBuilder.Append( this.outlierCost.ToString(encodingChars, false) );
				builder.Append( fieldBuilder );
				fieldBuilder = new StringBuilder();
			}
			else
			{
				fieldBuilder.Append( fS );
			}
			// Separators still held for trailing empty fields are dropped here. Example: with only
			// overallClaimDispositionCode set, serializing to Y, builder holds "GP1|", field 2
			// holds "|", field 3 writes "||Y", and fields 4 and 5 hold "||" unused, giving
			// "GP1|||Y".
			return builder.ToString();
		}
		#endregion
	}
}
