/*
 * Parses and renders two HL7-style values: a single date string, and an authorization made of a
 * number, a date and a source. Each class splits its input in Parser and rebuilds text in
 * DataTypeToString, both overrides of the DataType base. The composite passes each piece to its
 * child type's constructor as a subcomponent, and it asks each child for subcomponent-level text
 * when rendering.
 */
using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
	public class DT_DataType : DataType
	{
		/// <summary>
		/// Holds the raw date text as given; nothing here checks its format.
		/// </summary>
		private string _date;
		public string date
		{
			get { return _date; }
			set {_date = value;}
		}
		public DT_DataType()
		: base()
		{
			
		}
		public DT_DataType(string str, bool isSubcomponent)
		: base()
		{
			// Without an explicit encoding set, these four characters are used; DataTypeToString
			// later picks its separator from this array by index.
			DataTypeParser(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent);
		}
		public DT_DataType(string str, char[] encodingChars, bool isSubcomponent)
		: base()
		{
			DataTypeParser(str, encodingChars, isSubcomponent);
		}
		public DT_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }
		/// <summary>
		/// Splits on every encoding character at once and keeps only the first piece, so
		/// "abc&amp;def" sets date to "abc"; an empty first piece, as in "&amp;abc", leaves date
		/// null.
		/// </summary>
		protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
		{
			string[] strCmp = str.Split(encodingChars);
			for (int index = 0; index < strCmp.Length; index++)
			{
				if (strCmp[index] != "")
				{
					if (index == 0) date = strCmp[index];
				}
			}
		}
		/// <summary>
		/// Returns the date text unchanged, or an empty string when date is null.
		/// </summary>
		protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder sbTemp = new StringBuilder();
			char componentSeperator = (isSubcomponent) ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
			// Date
			if (date != null)
			{
				sbTemp.Append(date);
				sb.Append(sbTemp);
				sbTemp = new StringBuilder();
			}
			else
			{
				sbTemp.Append(componentSeperator);
			}
			return sb.ToString();
		}
	}

	public class AUI_DataType : DataType
	{
		private ST_DataType _authorizationNumber;
		private DT_DataType _date;
		private ST_DataType _source;
		public ST_DataType authorizationNumber
		{
			get { return _authorizationNumber; }
			set {_authorizationNumber = value;}
		}
		public DT_DataType date
		{
			get { return _date; }
			set {_date = value;}
		}
		public ST_DataType source
		{
			get { return _source; }
			set {_source = value;}
		}
		public AUI_DataType()
		: base()
		{
			
		}
		public AUI_DataType(string str, bool isSubcomponent)
		: base()
		{
			DataTypeParser(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent);
		}
		public AUI_DataType(string str, char[] encodingChars, bool isSubcomponent)
		: base()
		{
			DataTypeParser(str, encodingChars, isSubcomponent);
		}
		/// <summary>
		/// Splits only on this level's separator, so deeper separators stay inside a piece for the
		/// child type to handle. Pieces 0, 1 and 2 map to the three members in order, an empty
		/// piece leaves its member null, and any piece past the third is dropped.
		/// </summary>
		protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
		{
			string[] strCmp = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
			for (int index = 0; index < strCmp.Length; index++)
			{
				if (strCmp[index] != "")
				{
					if (index == 0) authorizationNumber = new ST_DataType(strCmp[index], encodingChars, true);
					else if (index == 1) date = new DT_DataType(strCmp[index], encodingChars, true);
					else if (index == 2) source = new ST_DataType(strCmp[index], encodingChars, true);
				}
			}
		}
		/// <summary>
		/// Each missing component after the first queues one separator in sbTemp, and the queue is
		/// flushed only when a later component is present, so trailing missing components add
		/// nothing. With '^' as separator and only source "S" set, date queues "^", source adds
		/// "^S", and the result is "^^S".
		/// </summary>
		protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder sbTemp = new StringBuilder();
			char componentSeperator = (isSubcomponent) ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
			// Authorization Number
			if (authorizationNumber != null)
			{
				sbTemp.Append(authorizationNumber.ToString(encodingChars, true));
				sb.Append(sbTemp);
				sbTemp = new StringBuilder();
			}
			else
			{
				// The first component has no separator before it, so nothing is queued here.
			}
			// Date
			if (date != null)
			{
				sbTemp.Append(componentSeperator);
				sbTemp.Append(date.ToString(encodingChars, true));
				sb.Append(sbTemp);
				sbTemp = new StringBuilder();
			}
			else
			{
				sbTemp.Append(componentSeperator);
			}
			// Source
			if (source != null)
			{
				sbTemp.Append(componentSeperator);
				sbTemp.Append(source.ToString(encodingChars, true));
				sb.Append(sbTemp);
				sbTemp = new StringBuilder();
			}
			else
			{
				sbTemp.Append(componentSeperator);
			}
			return sb.ToString();
		}
	}
}
