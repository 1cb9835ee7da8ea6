/*
 * Holds the fields of an ACC segment as typed values and converts between them and one line of
 * delimited text. Parser builds a value for each non-empty field, choosing the property by the
 * field's position. SegmentToString writes the set fields back in the same positions, keeping
 * empty positions between set fields but dropping empty ones at the end. The one-argument
 * constructor uses '|' with '^', '~', '\' and '&'; the three-argument one takes the separators
 * from the caller.
 */
namespace HL7.Segments
{
	using System;
	
	public class ACC_Segment : Segment
	{
		/// <summary>
		/// Each field stays null until a non-empty value is parsed or assigned; a null field is
		/// written as an empty position.
		/// </summary>
		private DataTypes.DTM_DataType _accidentDateTime;
		
		private DataTypes.CWE_DataType _accidentCode;
		
		private DataTypes.ST_DataType _accidentLocation;
		
		private DataTypes.CWE_DataType _autoAccidentState;
		
		private DataTypes.ID_DataType _accidentJobRelatedIndicator;
		
		private DataTypes.ID_DataType _accidentDeathIndicator;
		
		private DataTypes.XCN_DataType _enteredBy;
		
		private DataTypes.ST_DataType _accidentDescription;
		
		private DataTypes.ST_DataType _broughtInBy;
		
		private DataTypes.ID_DataType _policeNotifiedIndicator;
		
		private DataTypes.XAD_DataType _accidentAddress;
		
		private DataTypes.NM_DataType _degreeOfPatientLiability;
		
		public DataTypes.DTM_DataType accidentDateTime
		{
			get
			{
				return this._accidentDateTime;
			}
			set
			{
				this._accidentDateTime = value;
			}
		}
		
		public DataTypes.CWE_DataType accidentCode
		{
			get
			{
				return this._accidentCode;
			}
			set
			{
				this._accidentCode = value;
			}
		}
		
		public DataTypes.ST_DataType accidentLocation
		{
			get
			{
				return this._accidentLocation;
			}
			set
			{
				this._accidentLocation = value;
			}
		}
		
		public DataTypes.CWE_DataType autoAccidentState
		{
			get
			{
				return this._autoAccidentState;
			}
			set
			{
				this._autoAccidentState = value;
			}
		}
		
		public DataTypes.ID_DataType accidentJobRelatedIndicator
		{
			get
			{
				return this._accidentJobRelatedIndicator;
			}
			set
			{
				this._accidentJobRelatedIndicator = value;
			}
		}
		
		public DataTypes.ID_DataType accidentDeathIndicator
		{
			get
			{
				return this._accidentDeathIndicator;
			}
			set
			{
				this._accidentDeathIndicator = value;
			}
		}
		
		public DataTypes.XCN_DataType enteredBy
		{
			get
			{
				return this._enteredBy;
			}
			set
			{
				this._enteredBy = value;
			}
		}
		
		public DataTypes.ST_DataType accidentDescription
		{
			get
			{
				return this._accidentDescription;
			}
			set
			{
				this._accidentDescription = value;
			}
		}
		
		public DataTypes.ST_DataType broughtInBy
		{
			get
			{
				return this._broughtInBy;
			}
			set
			{
				this._broughtInBy = value;
			}
		}
		
		public DataTypes.ID_DataType policeNotifiedIndicator
		{
			get
			{
				return this._policeNotifiedIndicator;
			}
			set
			{
				this._policeNotifiedIndicator = value;
			}
		}
		
		public DataTypes.XAD_DataType accidentAddress
		{
			get
			{
				return this._accidentAddress;
			}
			set
			{
				this._accidentAddress = value;
			}
		}
		
		public DataTypes.NM_DataType degreeOfPatientLiability
		{
			get
			{
				return this._degreeOfPatientLiability;
			}
			set
			{
				this._degreeOfPatientLiability = value;
			}
		}
		
		public ACC_Segment()
		{
		}
		
		public ACC_Segment(string str)
		{
			this.SegmentParser(str, '|', new char[] {
                        '^',
                        '~',
                        '\\',
                        '&'});
		}
		
		public ACC_Segment(string str, char fieldSeperator, char[] encodingChars)
		{
			this.SegmentParser(str, fieldSeperator, encodingChars);
		}
		
		/// <summary>
		/// Position i picks the property, 0 being accidentDateTime up to 11 for
		/// degreeOfPatientLiability, matching the order SegmentToString writes after "ACC" and the
		/// separator. Positions past 11 are ignored.
		/// </summary>
		protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
		{
			string[] strArray = this.RemoveSegHeadAndSplit(str, fieldSeperator);
			for (int i = 0; i < strArray.Length; i++)
			{
				// Empty entries build no value and leave the property as it was.
				if (!String.IsNullOrEmpty(strArray[i]))
				{
					switch (i)
					{
						case 0:
							this.accidentDateTime = new DataTypes.DTM_DataType(strArray[i], encodingChars);
							break;
						case 1:
							this.accidentCode = new DataTypes.CWE_DataType(strArray[i], encodingChars);
							break;
						case 2:
							this.accidentLocation = new DataTypes.ST_DataType(strArray[i], encodingChars);
							break;
						case 3:
							this.autoAccidentState = new DataTypes.CWE_DataType(strArray[i], encodingChars);
							break;
						case 4:
							this.accidentJobRelatedIndicator = new DataTypes.ID_DataType(strArray[i], encodingChars);
							break;
						case 5:
							this.accidentDeathIndicator = new DataTypes.ID_DataType(strArray[i], encodingChars);
							break;
						case 6:
							this.enteredBy = new DataTypes.XCN_DataType(strArray[i], encodingChars);
							break;
						case 7:
							this.accidentDescription = new DataTypes.ST_DataType(strArray[i], encodingChars);
							break;
						case 8:
							this.broughtInBy = new DataTypes.ST_DataType(strArray[i], encodingChars);
							break;
						case 9:
							this.policeNotifiedIndicator = new DataTypes.ID_DataType(strArray[i], encodingChars);
							break;
						case 10:
							this.accidentAddress = new DataTypes.XAD_DataType(strArray[i], encodingChars);
							break;
						case 11:
							this.degreeOfPatientLiability = new DataTypes.NM_DataType(strArray[i], encodingChars);
							break;
					}
				}
			}
		}
		
		/// <summary>
		/// Separators for null fields gather in dataTypeString and reach hl7String only when a
		/// later field is set, which keeps gaps between set fields and adds nothing for trailing
		/// empty fields. Example: with only accidentDateTime "X" and accidentLocation "L" set, this
		/// writes "ACC|X". The null accidentCode then leaves a pending "|", and accidentLocation
		/// adds "|L", giving "ACC|X||L". The nine separators pending for the null fields after it
		/// are dropped. With no field set the result is "ACC|".
		/// </summary>
		protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
		{
			System.Text.StringBuilder hl7String = new System.Text.StringBuilder();
			System.Text.StringBuilder dataTypeString = new System.Text.StringBuilder();
			char separator = fieldSeperator;
			hl7String.Append("ACC" + separator);
			if ((this.accidentDateTime != null))
			{
				dataTypeString.Append(this.accidentDateTime.ToString(encodingChars));
				hl7String.Append(dataTypeString);
				dataTypeString = new System.Text.StringBuilder();
			}
			else
			{
				// A null first field adds nothing. The separator after the segment name already
				// marks its empty position, and the next non-null field adds its own separator.
			}
			// From the second field on, a set field writes any pending separators, then its own
			// separator and value, and the buffer is cleared.
			if ((this.accidentCode != null))
			{
				dataTypeString.Append(separator);
				dataTypeString.Append(this.accidentCode.ToString(encodingChars));
				hl7String.Append(dataTypeString);
				dataTypeString = new System.Text.StringBuilder();
			}
			else
			{
				// Pending separator for this empty position, written only if a later field is set.
				dataTypeString.Append(separator);
			}
			if ((this.accidentLocation != null))
			{
				dataTypeString.Append(separator);
				dataTypeString.Append(this.accidentLocation.ToString(encodingChars));
				hl7String.Append(dataTypeString);
				dataTypeString = new System.Text.StringBuilder();
			}
			else
			{
				dataTypeString.Append(separator);
			}
			if ((this.autoAccidentState != null))
			{
				dataTypeString.Append(separator);
				dataTypeString.Append(this.autoAccidentState.ToString(encodingChars));
				hl7String.Append(dataTypeString);
				dataTypeString = new System.Text.StringBuilder();
			}
			else
			{
				dataTypeString.Append(separator);
			}
			if ((this.accidentJobRelatedIndicator != null))
			{
				dataTypeString.Append(separator);
				dataTypeString.Append(this.accidentJobRelatedIndicator.ToString(encodingChars));
				hl7String.Append(dataTypeString);
				dataTypeString = new System.Text.StringBuilder();
			}
			else
			{
				dataTypeString.Append(separator);
			}
			if ((this.accidentDeathIndicator != null))
			{
				dataTypeString.Append(separator);
				dataTypeString.Append(this.accidentDeathIndicator.ToString(encodingChars));
				hl7String.Append(dataTypeString);
				dataTypeString = new System.Text.StringBuilder();
			}
			else
			{
				dataTypeString.Append(separator);
			}
			if ((this.enteredBy != null))
			{
				dataTypeString.Append(separator);
				dataTypeString.Append(this.enteredBy.ToString(encodingChars));
				hl7String.Append(dataTypeString);
				dataTypeString = new System.Text.StringBuilder();
			}
			else
			{
				dataTypeString.Append(separator);
			}
			if ((this.accidentDescription != null))
			{
				dataTypeString.Append(separator);
				dataTypeString.Append(this.accidentDescription.ToString(encodingChars));
				hl7String.Append(dataTypeString);
				dataTypeString = new System.Text.StringBuilder();
			}
			else
			{
				dataTypeString.Append(separator);
			}
			if ((this.broughtInBy != null))
			{
				dataTypeString.Append(separator);
				dataTypeString.Append(this.broughtInBy.ToString(encodingChars));
				hl7String.Append(dataTypeString);
				dataTypeString = new System.Text.StringBuilder();
			}
			else
			{
				dataTypeString.Append(separator);
			}
			if ((this.policeNotifiedIndicator != null))
			{
				dataTypeString.Append(separator);
				dataTypeString.Append(this.policeNotifiedIndicator.ToString(encodingChars));
				hl7String.Append(dataTypeString);
				dataTypeString = new System.Text.StringBuilder();
			}
			else
			{
				dataTypeString.Append(separator);
			}
			if ((this.accidentAddress != null))
			{
				dataTypeString.Append(separator);
				dataTypeString.Append(this.accidentAddress.ToString(encodingChars));
				hl7String.Append(dataTypeString);
				dataTypeString = new System.Text.StringBuilder();
			}
			else
			{
				dataTypeString.Append(separator);
			}
			// Last field: if it is null, its separator and any still pending are never appended.
			if ((this.degreeOfPatientLiability != null))
			{
				dataTypeString.Append(separator);
				dataTypeString.Append(this.degreeOfPatientLiability.ToString(encodingChars));
				hl7String.Append(dataTypeString);
				dataTypeString = new System.Text.StringBuilder();
			}
			else
			{
				dataTypeString.Append(separator);
			}
			// Pending separators left here are discarded, so the text ends with the last set
			// field.
			return hl7String.ToString();
		}
	}
}
