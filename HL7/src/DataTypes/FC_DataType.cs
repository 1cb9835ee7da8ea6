/*
 * Pairs a CWE class code with a DTM date and converts them to and from one delimited string.
 * Parser, reached through the inherited DataTypeParser, fills each property from its position.
 * DataTypeToString writes the code and then a separator and the date, but only when the date is
 * present.
 */
using System;
using System.Text;

namespace HL7.DataTypes
{
	public class FC_DataType : DataType 
	{
		private CWE_DataType _financialClassCode;
		private DTM_DataType _effectiveDate;
		public CWE_DataType financialClassCode
		{
			get { return this._financialClassCode; }
		    set { this._financialClassCode = value; }
		}
		public DTM_DataType effectiveDate
		{
			get { return this._effectiveDate; }
		    set { this._effectiveDate = value; }
		}
		public FC_DataType(){}
		/// <summary>
		/// The fallback encoding characters are the HL7 standard ones: ^, ~, \ and &amp;.
		/// </summary>
		public FC_DataType(string str, bool isSubcomponent){ DataTypeParser(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent); }
		public FC_DataType(string str, char[] encodingChars, bool isSubcomponent){ DataTypeParser(str, encodingChars, isSubcomponent); }

		protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
		{
		    // The split uses the separator for this nesting level, so the position counts only
		    // those separators. Only the first two pieces are read.
		    string [] components = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
		    for(int x = 0; x < components.Length; x++)
		    {
		        // An empty piece leaves its property untouched. Pieces at index 2 or higher do not
		        // match any case and are dropped, so "A^B^C" keeps only A and B.
		        if (components[x] != "") 
		        {
		            switch (x)
		            {
		                case 0:
		                    // The child is parsed as a subcomponent, so its own parts split on the
		                    // subcomponent separator.
		                    financialClassCode = new CWE_DataType(components[x], encodingChars, true);
		                    break;
		                case 1:
		                    effectiveDate = new DTM_DataType(components[x], encodingChars, true);
		                    break;
		            }
		        }
		    }
		}

	    protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
	    {
	        var st = new StringBuilder();
	        var sb = new StringBuilder();
	        char componentSep=isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
	        if (financialClassCode != null)
	        {
	            sb.Append(this.financialClassCode.ToString(encodingChars, true));
	            st.Append(sb);
	            sb = new StringBuilder();
	        }
	        else
	        {
	            st.Append(sb);
	            sb = new StringBuilder();
	        }
	        if (effectiveDate != null)
	        {
	            sb.Append(componentSep);
	            sb.Append(this.effectiveDate.ToString(encodingChars, true));
	            st.Append(sb);
	            sb = new StringBuilder();
	        }
	        else
	        {
	            // Only the local sb gets this separator, so a missing date adds nothing to the
	            // result. The code "A" alone becomes "A", not "A^".
	            sb.Append(componentSep);
	        }
	        return st.ToString();
	    }
	}
}
