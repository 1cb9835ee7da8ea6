/*
 * Holds an HL7 error-location value as six typed parts, a text segment id and five numeric
 * positions, and converts it to and from delimited text. Parser splits the input on one separator
 * and fills the part at each index. DataTypeToString writes the parts back in the same order, with
 * that separator between them. Both methods choose the separator by whether the value sits at
 * subcomponent level, and both pass true to every part.
 */
using System;
using System.Text;

namespace HL7.DataTypes
{
	public class ERL_DataType : DataType
	{
		#region Fields
private ST_DataType _segmentId;
public ST_DataType segmentId { get { return _segmentId; } set { _segmentId = value; } }
private NM_DataType _segmentSequence;
public NM_DataType segmentSequence { get { return _segmentSequence; } set { _segmentSequence = value; } }
private NM_DataType _fieldPosition;
public NM_DataType fieldPosition { get { return _fieldPosition; } set { _fieldPosition = value; } }
private NM_DataType _fieldRepetition;
public NM_DataType fieldRepetition { get { return _fieldRepetition; } set { _fieldRepetition = value; } }
private NM_DataType _componentNumber;
public NM_DataType componentNumber { get { return _componentNumber; } set { _componentNumber = value; } }
private NM_DataType _subComponentNumber;
public NM_DataType subComponentNumber { get { return _subComponentNumber; } set { _subComponentNumber = value; } }

		#endregion Fields

        #region Constructors

		public ERL_DataType() { }

		/// <summary>
		/// Uses the default encoding characters ^ ~ \ &amp; in that order; the other constructor
		/// takes them from the caller, for messages that declare their own delimiters.
		/// </summary>
		public ERL_DataType(string str,bool isSubcomponent) 
		{
			DataTypeParser(str,new char[]{'^','~','\\','&'},isSubcomponent);
		}

		public ERL_DataType(string str,char[] encodingChars,bool isSubcomponent) 
		{
			DataTypeParser(str,encodingChars,isSubcomponent);
		}

		#endregion Constructors
		#region Parser

		protected override void Parser(string str,char[] encodingChars,bool isSubComponent) 
		{
			// Splitting only on this level's separator means a subcomponent or repetition
			// delimiter inside the text stays in its position, so the index counts components.
			string[] components = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
			// Each index maps to one part: 0 segmentId, 1 segmentSequence, 2 fieldPosition, 3
			// fieldRepetition, 4 componentNumber, 5 subComponentNumber. Text at index 6 or later
			// is dropped. For example, "PID^3^5" with isSubComponent false splits into three
			// pieces, which fill the first three parts.
			for (int componentNumber = 0; componentNumber < components.Length; componentNumber++) 
			{
				// An empty piece, as in "PID^^5", sets nothing, so that part keeps its prior
				// value, which is null on a freshly built object.
				if(components[componentNumber]!= "")				{
					if (componentNumber == 0) 
					{
						segmentId = new ST_DataType(components[componentNumber],encodingChars,true);
					}
					else if (componentNumber == 1) 
					{
						segmentSequence = new NM_DataType(components[componentNumber],encodingChars,true);
					}
					else if (componentNumber == 2) 
					{
						fieldPosition = new NM_DataType(components[componentNumber],encodingChars,true);
					}
					else if (componentNumber == 3) 
					{
						fieldRepetition = new NM_DataType(components[componentNumber],encodingChars,true);
					}
					else if (componentNumber == 4) 
					{
						// The loop counter shadows the property name, so the this. prefix is what
						// makes this line assign the field.
						this.componentNumber = new NM_DataType(components[componentNumber],encodingChars,true);
					}
					else if (componentNumber == 5) 
					{
						this.subComponentNumber = new NM_DataType(components[componentNumber],encodingChars,true);
					}
				}
			}
		}

		#endregion Parser
		#region Encoding
		protected override string DataTypeToString(char[] encodingChars,bool isSubcomponent) 
		{
			StringBuilder result = new StringBuilder();
			StringBuilder component = new StringBuilder();
			// Must match the separator Parser splits on for the same flag, or the text would not
			// parse back into the same positions.
			char delimiter = isSubcomponent?encodingChars[SUBCOMPONENT_SEPERATOR]:encodingChars[COMPONENT_SEPERATOR];

			if(segmentId != null)
			{
				component.Append(segmentId.ToString(encodingChars,true));
				result.Append(component);
				component = new StringBuilder();
			}
			else
			{
				// A missing segment id emits nothing; the next member's own delimiter marks the
				// empty first position, so later positions stay where they are.
				result.Append(component);
				component = new StringBuilder();
			}

			if(segmentSequence != null)
			{
				component.Append(delimiter);
				component.Append(segmentSequence.ToString(encodingChars,true));
				result.Append(component);
				component = new StringBuilder();
			}
			else
			{
				// Unlike the later members, a missing segmentSequence writes its delimiter
				// straight into result, so a value with only segmentId "PID" encodes as "PID^".
				component.Append(delimiter);
				result.Append(component);
				component = new StringBuilder();
			}

			if(fieldPosition != null)
			{
				component.Append(delimiter);
				component.Append(fieldPosition.ToString(encodingChars,true));
				result.Append(component);
				component = new StringBuilder();
			}
			else
			{
				// The delimiter is held in component rather than result and is carried into the
				// next member's text. With fieldRepetition 3 set, "PID^1" plus "^" plus "^3" gives
				// "PID^1^^3".
				component.Append(delimiter);
			}

			if(fieldRepetition != null)
			{
				component.Append(delimiter);
				component.Append(fieldRepetition.ToString(encodingChars,true));
				result.Append(component);
				component = new StringBuilder();
			}
			else
			{
				component.Append(delimiter);
			}

			if(componentNumber != null)
			{
				component.Append(delimiter);
				component.Append(componentNumber.ToString(encodingChars,true));
				result.Append(component);
				component = new StringBuilder();
			}
			else
			{
				component.Append(delimiter);
			}

			if(subComponentNumber != null)
			{
				component.Append(delimiter);
				component.Append(subComponentNumber.ToString(encodingChars,true));
				result.Append(component);
				component = new StringBuilder();
			}
			else
			{
				// Delimiters held back for trailing missing members never reach result, so with
				// fieldPosition through subComponentNumber all null the output stops at "PID^1".
				component.Append(delimiter);
			}


			return result.ToString();
		}

		#endregion Encoding
	}
}
