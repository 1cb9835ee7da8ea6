/*
 * Holds three components and converts them to and from one delimited string: a CWE patient type,
 * an ID flag and a DTM date. Parser, reached through the inherited DataTypeParser, fills each
 * property by its position. DataTypeToString writes them in the same order. A missing middle
 * component still keeps its separator, and a missing last component drops its separator.
 */
using System;
using System.Text;

namespace HL7.DataTypes
{
	public class ICD_DataType : DataType 
	{
		private CWE_DataType _certificationPatientType;
		private ID_DataType _certificationRequired;
		private DTM_DataType _dateTimeCertificationRequired;
		public CWE_DataType certificationPatientType
		{
			get { return this._certificationPatientType; }
		    set { this._certificationPatientType = value; }
		}
		public ID_DataType certificationRequired
		{
			get { return this._certificationRequired; }
		    set { this._certificationRequired = value; }
		}
		public DTM_DataType dateTimeCertificationRequired
		{
			get { return this._dateTimeCertificationRequired; }
		    set { this._dateTimeCertificationRequired = value; }
		}
		public ICD_DataType(){}
		/// <summary>
		/// The default encoding characters are the HL7 standard set: ^ component, ~ repetition, \
		/// escape, &amp; subcomponent.
		/// </summary>
		public ICD_DataType(string str, bool isSubcomponent){ DataTypeParser(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent); }
		public ICD_DataType(string str, char[] encodingChars, bool isSubcomponent){ DataTypeParser(str, encodingChars, isSubcomponent); }

		protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
		{
		    // The split uses the separator for this nesting level, so a component's position
		    // counts only those separators. Positions past 2 are ignored.
		    string [] components = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
		    for(int x = 0; x < components.Length; x++)
		    {
		        // Empty pieces are skipped, so "^^C" with ^ as separator sets only
		        // dateTimeCertificationRequired, and the other two properties stay null.
		        if (components[x] != "") 
		        {
		            switch (x)
		            {
		                case 0:
		                    certificationPatientType = new CWE_DataType(components[x], encodingChars, true);
		                    break;
		                case 1:
		                    // Every child is built with isSubcomponent true, so it splits its text
		                    // on the subcomponent separator.
		                    certificationRequired = new ID_DataType(components[x], encodingChars, true);
		                    break;
		                case 2:
		                    dateTimeCertificationRequired = new DTM_DataType(components[x], encodingChars, true);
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
	        if (certificationPatientType != null)
	        {
	            sb.Append(this.certificationPatientType.ToString(encodingChars, true));
	            st.Append(sb);
	            sb = new StringBuilder();
	        }
	        else
	        {
	            // The first component has no separator before it, so nothing is queued here.
	        }
	        if (certificationRequired != null)
	        {
	            sb.Append(componentSep);
	            sb.Append(this.certificationRequired.ToString(encodingChars, true));
	            st.Append(sb);
	            sb = new StringBuilder();
	        }
	        else
	        {
	            // Unlike the last slot, this separator is added to st at once, so the third
	            // component keeps its position. Only the date "C" gives "^^C", and only the type
	            // "A" gives "A^".
	            sb.Append(componentSep);
	            st.Append(sb);
	            sb = new StringBuilder();
	        }
	        if (dateTimeCertificationRequired != null)
	        {
	            sb.Append(componentSep);
	            sb.Append(this.dateTimeCertificationRequired.ToString(encodingChars, true));
	            st.Append(sb);
	            sb = new StringBuilder();
	        }
	        else
	        {
	            // This separator stays in sb and is never added to st, so a null date adds
	            // nothing. With every property null, the result is "^", which comes from the
	            // middle branch.
	            sb.Append(componentSep);
	        }
	        return st.ToString();
	    }
	}
}
