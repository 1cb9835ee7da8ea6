/*
 * Wraps one numeric value and converts it from and to a delimited string. Parsing builds the
 * numeric value from the text before the first encoding character. Writing emits that value at the
 * subcomponent level, or an empty string when it is null.
 */
namespace HL7.DataTypes
{	
	using System;
	using System.Text;
public class MA_DataType : DataType
{
	// Private data
	NM_DataType _sampleYFromChannel1 = null;

	#region properties

	public NM_DataType sampleYFromChannel1
	{
		get { return _sampleYFromChannel1; }
		set { _sampleYFromChannel1 = value; }
	}

	#endregion

	public MA_DataType()
	{
	}
	public MA_DataType(string str, bool isSubcomponent) 
	{DataTypeParser(str, new char[]{'^','~','\\','&'}, isSubcomponent);}
	public MA_DataType(string str, char[] encodingChars,  bool isSubcomponent) 
	{DataTypeParser(str, encodingChars, isSubcomponent);}
	
	protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
	{
		// Split on all possible separators
		string[] strings = str.Split(encodingChars);
		// Because the split uses every encoding character, only the leading piece counts. "12.5^7"
		// with the default characters keeps 12.5 and drops 7, and an empty leading piece leaves
		// the value null.
		for (int i=0; i<strings.Length; i++ )
		{
			if (strings[i] != "")
			{
				if (i==0)
					sampleYFromChannel1 = new HL7.DataTypes.NM_DataType(strings[i], encodingChars, true);
			}
		}
	}
	
	protected override string DataTypeToString(char[] encodingChars,  bool isSubcomponent)
	{
		StringBuilder sb = new StringBuilder();
		StringBuilder sbTemp = new StringBuilder();
		char component = (isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR]:encodingChars[COMPONENT_SEPERATOR]);
		// sampleYFromChannel1 data type optional (ADT)
		if (sampleYFromChannel1 != null)
		{
			// The numeric value is always written at the subcomponent level, whatever level this
			// value is written at.
			sbTemp.Append(sampleYFromChannel1.ToString(encodingChars, true));
			sb.Append(sbTemp);
			sbTemp  = new StringBuilder();
			
		}
		else 
		{ 
			sbTemp.Append(component);
		}
		
		
		return sb.ToString();
	}
	
} // end MA_DataType class

} // end DataTypes
