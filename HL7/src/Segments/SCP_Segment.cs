/*
 * Converts one SCP segment between its delimited text and eight typed fields held in the
 * properties below. The constructors that take text pass it, with a field separator and encoding
 * characters, to SegmentParser. Parser then builds one data-type object for each non-empty field
 * according to its position. SegmentToString writes the fields back in the same order after the
 * literal "SCP" header. A field that is null, because it was empty when parsed or was never set,
 * is written as an empty slot, or left out if no set field follows it.
 */
namespace HL7.Segments
{
	#region Using Directives

	using System;
	using System.Text;
	using System.Linq;
	using HL7;
	using HL7.DataTypes;

	#endregion

	public class SCP_Segment : Segment
	{
		/// <summary>
		/// Each field below holds one position of the segment, from the first (this one) to the
		/// eighth (_lotControl). Null means the field was empty or absent in the parsed text, or
		/// was never assigned.
		/// </summary>
		private NM_DataType _numberOfDecontaminationSterilizationDevices;
		private CWE_DataType _laborCalculationType;
		private CWE_DataType _dateFormat;
		private EI_DataType _deviceNumber;
		private ST_DataType _deviceName;
		private ST_DataType _deviceModelName;
		private CWE_DataType _deviceType;
		private CWE_DataType _lotControl;

		/// <summary>
		/// Number Of Decontamination/Sterilization Devices
		/// </summary>
		public NM_DataType numberOfDecontaminationSterilizationDevices
		{
			get { return this._numberOfDecontaminationSterilizationDevices; }
			set { this._numberOfDecontaminationSterilizationDevices = value; }
		}

		/// <summary>
		/// Labor Calculation Type
		/// </summary>
		public CWE_DataType laborCalculationType
		{
			get { return this._laborCalculationType; }
			set { this._laborCalculationType = value; }
		}

		/// <summary>
		/// Date Format
		/// </summary>
		public CWE_DataType dateFormat
		{
			get { return this._dateFormat; }
			set { this._dateFormat = value; }
		}

		/// <summary>
		/// Device Number
		/// </summary>
		public EI_DataType deviceNumber
		{
			get { return this._deviceNumber; }
			set { this._deviceNumber = value; }
		}

		/// <summary>
		/// Device Name
		/// </summary>
		public ST_DataType deviceName
		{
			get { return this._deviceName; }
			set { this._deviceName = value; }
		}

		/// <summary>
		/// Device Model Name
		/// </summary>
		public ST_DataType deviceModelName
		{
			get { return this._deviceModelName; }
			set { this._deviceModelName = value; }
		}

		/// <summary>
		/// Device Type
		/// </summary>
		public CWE_DataType deviceType
		{
			get { return this._deviceType; }
			set { this._deviceType = value; }
		}

		/// <summary>
		/// Lot Control
		/// </summary>
		public CWE_DataType lotControl
		{
			get { return this._lotControl; }
			set { this._lotControl = value; }
		}


		#region Constructors

		/// <summary>
		/// SCP Constructor.
		/// </summary>
		public SCP_Segment() { }

		/// <summary>
		/// SCP Constructor.
		/// </summary>
		/// <param name="str">Segment string.</param>
		public SCP_Segment(string str)
		{
			// Uses '|' as the field separator and '^', '~', '\\', '&' as the encoding characters.
			// The three-argument constructor below lets a caller supply other characters instead.
			this.SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
		}

		/// <summary>
		/// SCP Constructor.
		/// </summary>
		/// <param name="str">Segment string.</param>
		/// <param name="fieldSeperator">Field seperator.</param>
		/// <param name="encodingChars">Encoding chars array.</param>
		public SCP_Segment(string str, char fieldSeperator, char[] encodingChars)
		{
			this.SegmentParser(str, fieldSeperator, encodingChars);
		}
		#endregion

		/// <summary>
		/// Read a string to populate the class object structure.
		/// </summary>
		/// <param name="str">String as parameter.</param>
		/// <param name="fieldSeperator">Field seperator.</param>
		/// <param name="encodingChars">Encoding chars array.</param>
		protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
		{
			// The position in this array decides which property is filled: entry 0 fills the first
			// field and entry 7 the eighth. So the array is taken to start at the first data
			// field, not at the segment name.
			string[] fields = this.RemoveSegHeadAndSplit(str, fieldSeperator);
			for (int count = 0; count < fields.Length; count++)
			{
				// Empty entries are skipped, so the matching property keeps its earlier value,
				// which is null on a new object. Entries past index 7 match no branch and are
				// dropped.
				if (fields[count] == "")
					continue;
				else if (count == 0)
					this.numberOfDecontaminationSterilizationDevices = new NM_DataType(fields[count], encodingChars, false);
				else if (count == 1)
					this.laborCalculationType = new CWE_DataType(fields[count], encodingChars, false);
				else if (count == 2)
					this.dateFormat = new CWE_DataType(fields[count], encodingChars, false);
				else if (count == 3)
					this.deviceNumber = new EI_DataType(fields[count], encodingChars, false);
				else if (count == 4)
					this.deviceName = new ST_DataType(fields[count], encodingChars, false);
				else if (count == 5)
					this.deviceModelName = new ST_DataType(fields[count], encodingChars, false);
				else if (count == 6)
					this.deviceType = new CWE_DataType(fields[count], encodingChars, false);
				else if (count == 7)
					this.lotControl = new CWE_DataType(fields[count], encodingChars, false);
			}
		}

		/// <summary>
		/// Converts the segment to string.
		/// </summary>
		/// <param name="fieldSeperator">FiledSeperator.</param>
		/// <param name="encodingChars">Encoding chars.</param>
		protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder finalString = new StringBuilder();
			StringBuilder sb = new StringBuilder();
			char fldsep = fieldSeperator;
			// The text always begins with "SCP" and one separator, so field 1 below is appended
			// without a separator of its own.
			finalString.Append("SCP" + fldsep);
			// 1 - Number Of Decontamination/Sterilization Devices
			if (this.numberOfDecontaminationSterilizationDevices != null)
			{
				// If field 1 is null nothing is written here, and the header's separator alone
				// leaves its slot empty. For example, with only field 2 set to C the result is
				// "SCP||C".
				sb.Append(this.numberOfDecontaminationSterilizationDevices.ToString(encodingChars, false));
				finalString.Append(sb);
				sb = new StringBuilder();
			}
			// 2 - Labor Calculation Type
			if (this.laborCalculationType != null)
			{
				// A present field flushes sb into the result. At that point sb holds the
				// separators of any absent fields just before this one, followed by this field's
				// own separator and value.
				sb.Append(fldsep);
				sb.Append(this.laborCalculationType.ToString(encodingChars, false));
				finalString.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				// An absent field adds its separator to sb only, and that separator reaches the
				// output when a later present field flushes sb. Separators after the last present
				// field are never written, so there are no trailing empty fields. With only fields
				// 1 and 4 set to A and B, the steps are: "SCP|" and "A"; fields 2 and 3 leave "||"
				// in sb; field 4 appends "|||B", giving "SCP|A|||B". Fields 5 to 8 then leave
				// "||||" in sb, which is dropped.
				sb.Append(fldsep);
			}
			// 3 - Date Format
			if (this.dateFormat != null)
			{
				sb.Append(fldsep);
				sb.Append(this.dateFormat.ToString(encodingChars, false));
				finalString.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fldsep);
			}
			// 4 - Device Number
			if (this.deviceNumber != null)
			{
				sb.Append(fldsep);
				sb.Append(this.deviceNumber.ToString(encodingChars, false));
				finalString.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fldsep);
			}
			// 5 - Device Name
			if (this.deviceName != null)
			{
				sb.Append(fldsep);
				sb.Append(this.deviceName.ToString(encodingChars, false));
				finalString.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fldsep);
			}
			// 6 - Device Model Name
			if (this.deviceModelName != null)
			{
				sb.Append(fldsep);
				sb.Append(this.deviceModelName.ToString(encodingChars, false));
				finalString.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fldsep);
			}
			// 7 - Device Type
			if (this.deviceType != null)
			{
				sb.Append(fldsep);
				sb.Append(this.deviceType.ToString(encodingChars, false));
				finalString.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fldsep);
			}
			// 8 - Lot Control
			if (this.lotControl != null)
			{
				sb.Append(fldsep);
				sb.Append(this.lotControl.ToString(encodingChars, false));
				finalString.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fldsep);
			}
			// With no field set, the result is just "SCP" followed by one separator.
			return finalString.ToString();
		}
	}
}
