using System;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.DataTypes
{
    /// <summary>
    /// Type Class Definition.
    /// </summary>
    public class CCD_DataType : DataType 
	{
        #region " Property Vairables "

        private ID_DataType _InvocationEvent;
	    private DTM_DataType _DateTime;

        #endregion

        #region " Property Declarations "

        /// <summary>
        /// Gets or sets THe Invocation Event property.
        /// </summary>
        /// <value>The Invocation Event property.</value>
        public ID_DataType invocationEvent{ get { return _InvocationEvent; } set { _InvocationEvent = value;}}
        /// <summary>
        /// Gets or sets THe Date/Time property.
        /// </summary>
        /// <value>The Date/Time property.</value>
        public DTM_DataType dateTime{ get { return _DateTime; } set { _DateTime = value; }}

        #endregion

        #region " Constructors "

        /// <summary>
        /// Default Constructor.
        /// </summary>
		public CCD_DataType()
		{
		}

		/// <summary>
		/// Constructor From a string
		/// </summary>
		/// <param name="str">String To Parse.</param>
		/// <param name="isSubcomponent">isSubcomponent parameter.</param>
		public CCD_DataType(string str, bool isSubcomponent) 
		{
			// With no encoding characters given, the default order is component, repetition,
			// escape, subcomponent, which DataTypeToString relies on when it picks
			// encodingChars[COMPONENT_SEPERATOR] or [SUBCOMPONENT_SEPERATOR].
			DataTypeParser(str, "^~\\&".ToCharArray(), isSubcomponent);
		}

		/// <summary>
		/// Constructor From a string with passed encoding Characters
		/// </summary>
		/// <param name="str">String To Parse.</param>
		/// <param name="encodingChars">The array of encoding chars to use.</param>
		/// <param name="isSubcomponent">isSubcomponent parameter.</param>
		public CCD_DataType(string str, char[] encodingChars, bool isSubcomponent) 
		{
			DataTypeParser(str, encodingChars, isSubcomponent);
		}
		#endregion

		/// <summary>
		/// Parses the string passed.
		/// </summary>
		/// <param name="str">String to parse.</param>
		/// <param name="encodingChars">The encoding chars to use when parsing.</param>
		/// <param name="isSubComponent">Defines if the string is a subcomponent in the encoding hierarchy.</param>
		protected override void Parser(string str, char[] encodingChars, bool isSubComponent) 
		{
			// Splitting only on this level's separator means a repetition or escape character
			// inside a value stays in its item; only the first two items are kept and the rest
			// are ignored.
			string[] items = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
			for(int i = 0; i < items.Length; i++) 
			{
				// Empty items leave their property null, so "^20240101" yields a date/time with no
				// invocation event.
				if(items[i] != "") 
				{
					if(i == 0)
						this.invocationEvent = new ID_DataType(items[i], encodingChars, true);
					else if(i == 1)
						this.dateTime = new DTM_DataType(items[i], encodingChars, true);
				}
			}
		}
		#region " Formatter "

		/// <summary>
		/// Formats the object into the string we send over the wire.
		/// </summary>
		/// <param name="encodingChars">The encoding characters used to build the string with</param>
		/// <param name="isSubcomponent">Defines if the string is a subcomponent in the encoding hierarchy.</param>
		/// <returns>string of the data type in encoded form.</returns>
		protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent) 
		{
			StringBuilder returnString = new StringBuilder();
			StringBuilder returnStringTemp = new StringBuilder();
			// A component-level value joins its parts with the component character, a
			// subcomponent-level one with the subcomponent character.
			char delim = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];

			if(this.invocationEvent != null) 
			{
				returnStringTemp.Append(this.invocationEvent.ToString(encodingChars, true));
				returnString.Append(returnStringTemp);
				returnStringTemp = new StringBuilder();
			} 
			else 
			{
				// A missing invocation event writes nothing, so the date/time that follows
				// starts after its own single delimiter.
				returnString.Append(returnStringTemp);
				returnStringTemp = new StringBuilder();
			}
			
			if(this.dateTime != null) 
			{
				returnStringTemp.Append(delim);
				returnStringTemp.Append(this.dateTime.ToString(encodingChars, true));
				returnString.Append(returnStringTemp);
				returnStringTemp = new StringBuilder();
			} 
			else 
			{
				// This trailing delimiter is never appended to the result, so a missing date/time
				// adds nothing to the output.
				returnStringTemp.Append(delim);
			}
			return returnString.ToString();
		}
		#endregion
    }
}
