using System;
using System.Text;
using HL7;

namespace HL7.DataTypes
{
	#region WVI_DataType
    /// <summary>
    /// Composite with two components, channel number then channel name.
    /// </summary>
    public class WVI_DataType : DataType
    {
        #region Vars
        private NM_DataType _channelNumber;
        private ST_DataType _channelName;
        #endregion
        #region Properties
        public NM_DataType channelNumber { get { return _channelNumber; } set { _channelNumber = value; } }
		public ST_DataType channelName { get { return _channelName; } set { _channelName = value; } }
        #endregion
        #region Constructors
		/// <summary>
		/// Empty Constructor
        /// </summary>
        public WVI_DataType() { }
        /// <summary>
        /// Initilization Constructor
        /// message accepts a string conforming to the HL7 standard defintion
        /// </summary>
        /// <param name="str">String conforming to the HL7 standard defintion</param>
        /// <param name="isSubcomponent">true is data type is a subcomponent</param>
		public WVI_DataType(string str, bool isSubcomponent)
        {
			// This constructor uses the default encoding characters. Component separator is index
			// 0 and subcomponent separator is index 3.
			DataTypeParser(str, new char[]{'^', '~', '\\', '&'}, isSubcomponent);
        }
        /// <summary>
        /// Initilization Constructor
        /// </summary>
        /// <param name="str">String conforming to the HL7 standard defintion</param>
		/// <param name="encodingChars">Encoding components array ('^', '~', '\n', '&')</param>
        /// <param name="isSubcomponent">true is data type is a subcomponent</param>
        public WVI_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
        #endregion
		#region Methods
        /// <summary>
        /// Parses a HL7 string into it's strongly typed Datatype components
        /// </summary>
        /// <param name="str">string to convert</param>
        /// <param name="encodingChars">array of encoding Datatype characters</param>
        /// <param name="isSubComponent">true if Datatype is a subcomponent</param>
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
			// Only this level's separator acts as a split point, so component positions count
			// pieces separated by it. For example, "1^Lead" gives channelNumber from "1" and
			// channelName from "Lead".
			string[] strComponents = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);

			for (int iComponent = 0; iComponent < strComponents.Length; iComponent++)
			{
				// Empty pieces leave the matching property null, and that null makes the writer
				// treat the position as absent. Pieces beyond the second are ignored.
				if (strComponents[iComponent] != "")
				{
					if (iComponent == 0) channelNumber = new NM_DataType(strComponents[iComponent], encodingChars, true);
					else if (iComponent == 1) channelName = new ST_DataType(strComponents[iComponent], encodingChars, true);
				}
			}
        }
        /// <summary>
        /// Converts the Datatype to its respective string representation
        /// </summary>
        /// <param name="encodingChars">array of encoding Datatype characters</param>
        /// <param name="isSubcomponent">>true if Datatype is a subcomponent</param>
        /// <returns>string representation</returns>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder strBdr = new StringBuilder();
            StringBuilder strBdrRepeatingTemp = new StringBuilder();
            // Inside a subcomponent, parts are joined with the subcomponent character at index 3;
            // otherwise the component character at index 0 is used. The array must hold at least
            // four entries.
            char separatorChar = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : separatorChar = encodingChars[COMPONENT_SEPERATOR];

			if (channelNumber != null)
			{
				strBdrRepeatingTemp.Append(channelNumber.ToString(encodingChars, true));
				strBdr.Append(strBdrRepeatingTemp);
				strBdrRepeatingTemp = new StringBuilder();
			}
			else { }
			if (channelName != null)
			{
				// Each later field writes its separator just before its value. A separator kept in
				// the temporary builder for an absent field is written out only when a later field
				// is present, so absent fields at the end add nothing.
				strBdrRepeatingTemp.Append(separatorChar);
				strBdrRepeatingTemp.Append(channelName.ToString(encodingChars, true));
				strBdr.Append(strBdrRepeatingTemp);
				strBdrRepeatingTemp = new StringBuilder();
			}
			else { strBdrRepeatingTemp.Append(separatorChar); }

            return strBdr.ToString();
        }
        #endregion
    }
	#endregion
	#region UVC_DataType
    /// <summary>
    /// Composite with four components: value code, monetary amount, non-monetary quantity and its
    /// units, in that order.
    /// </summary>
    public class UVC_DataType : DataType
    {
        #region Vars
        private CWE_DataType _valueCode;
        private MO_DataType _valueAmount;
        private NM_DataType _nonMonetaryValueAmountQuantity;
        private CWE_DataType _nonMonetaryValueAmountUnits;
        #endregion
        #region Properties
        public CWE_DataType valueCode { get { return _valueCode; } set { _valueCode = value; } }
		public MO_DataType valueAmount { get { return _valueAmount; } set { _valueAmount = value; } }
		public NM_DataType nonMonetaryValueAmountQuantity { get { return _nonMonetaryValueAmountQuantity; } set { _nonMonetaryValueAmountQuantity = value; } }
		public CWE_DataType nonMonetaryValueAmountUnits { get { return _nonMonetaryValueAmountUnits; } set { _nonMonetaryValueAmountUnits = value; } }
        #endregion
        #region Constructors
		/// <summary>
		/// Empty Constructor
        /// </summary>
        public UVC_DataType() { }
        /// <summary>
        /// Initilization Constructor
        /// message accepts a string conforming to the HL7 standard defintion
        /// </summary>
        /// <param name="str">String conforming to the HL7 standard defintion</param>
        /// <param name="isSubcomponent">true is data type is a subcomponent</param>
		public UVC_DataType(string str, bool isSubcomponent)
        {
			DataTypeParser(str, new char[]{'^', '~', '\\', '&'}, isSubcomponent);
        }
        /// <summary>
        /// Initilization Constructor
        /// </summary>
        /// <param name="str">String conforming to the HL7 standard defintion</param>
		/// <param name="encodingChars">Encoding components array ('^', '~', '\n', '&')</param>
        /// <param name="isSubcomponent">true is data type is a subcomponent</param>
        public UVC_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
        public UVC_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }
        #endregion
		#region Methods
        /// <summary>
        /// Parses a HL7 string into it's strongly typed Datatype components
        /// </summary>
        /// <param name="str">string to convert</param>
        /// <param name="encodingChars">array of encoding Datatype characters</param>
        /// <param name="isSubComponent">true if Datatype is a subcomponent</param>
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
			// Positions 0 to 3 map to the four properties in declaration order, and pieces past
			// position 3 are dropped. For example, "A^^5" sets valueCode and
			// nonMonetaryValueAmountQuantity, and leaves valueAmount null. Only this level's
			// separator splits, so the '&' parts of a code or amount stay with it.
			string[] strComponents = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);

			for (int iComponent = 0; iComponent < strComponents.Length; iComponent++)
			{
				if (strComponents[iComponent] != "")
				{
					// Children are built as subcomponents, so they join their own parts with the
					// character at index 3.
					if (iComponent == 0) valueCode = new CWE_DataType(strComponents[iComponent], encodingChars, true);
					else if (iComponent == 1) valueAmount = new MO_DataType(strComponents[iComponent], encodingChars, true);
					else if (iComponent == 2) nonMonetaryValueAmountQuantity = new NM_DataType(strComponents[iComponent], encodingChars, true);
					else if (iComponent == 3) nonMonetaryValueAmountUnits = new CWE_DataType(strComponents[iComponent], encodingChars, true);
				}
			}
        }
        /// <summary>
        /// Converts the Datatype to its respective string representation
        /// </summary>
        /// <param name="encodingChars">array of encoding Datatype characters</param>
        /// <param name="isSubcomponent">>true if Datatype is a subcomponent</param>
        /// <returns>string representation</returns>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder strBdr = new StringBuilder();
            StringBuilder strBdrRepeatingTemp = new StringBuilder();
            char separatorChar = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : separatorChar = encodingChars[COMPONENT_SEPERATOR];

			if (valueCode != null)
			{
				strBdrRepeatingTemp.Append(valueCode.ToString(encodingChars, true));
				strBdr.Append(strBdrRepeatingTemp);
				strBdrRepeatingTemp = new StringBuilder();
			}
			else { }
			if (valueAmount != null)
			{
				strBdrRepeatingTemp.Append(separatorChar);
				strBdrRepeatingTemp.Append(valueAmount.ToString(encodingChars, true));
				strBdr.Append(strBdrRepeatingTemp);
				strBdrRepeatingTemp = new StringBuilder();
			}
			else { strBdrRepeatingTemp.Append(separatorChar); }
			// Absent middle fields keep their separators pending. With only valueCode and the
			// quantity set, the output is the code, two separators, then the quantity.
			if (nonMonetaryValueAmountQuantity != null)
			{
				strBdrRepeatingTemp.Append(separatorChar);
				strBdrRepeatingTemp.Append(nonMonetaryValueAmountQuantity.ToString(encodingChars, true));
				strBdr.Append(strBdrRepeatingTemp);
				strBdrRepeatingTemp = new StringBuilder();
			}
			else { strBdrRepeatingTemp.Append(separatorChar); }
			// If the units are absent, their separator is never copied into the result, so the
			// output ends after the last field that is present.
			if (nonMonetaryValueAmountUnits != null)
			{
				strBdrRepeatingTemp.Append(separatorChar);
				strBdrRepeatingTemp.Append(nonMonetaryValueAmountUnits.ToString(encodingChars, true));
				strBdr.Append(strBdrRepeatingTemp);
				strBdrRepeatingTemp = new StringBuilder();
			}
			else { strBdrRepeatingTemp.Append(separatorChar); }

            return strBdr.ToString();
        }
       #endregion
    }
	#endregion
	#region SNM_DataType
    /// <summary>
    /// Holds one plain string of telephone digits with no typed child parts.
    /// </summary>
    public class SNM_DataType : DataType
    {
        #region Vars
		private string _stringOfTelephoneNumberDigits;
        #endregion
        #region Properties
		public string stringOfTelephoneNumberDigits { get { return _stringOfTelephoneNumberDigits; } set { _stringOfTelephoneNumberDigits = value; } }
        #endregion
        #region Constructors
		/// <summary>
		/// Empty Constructor
        /// </summary>
        public SNM_DataType() { }
        /// <summary>
        /// Initilization Constructor
        /// message accepts a string conforming to the HL7 standard defintion
        /// </summary>
        /// <param name="str">String conforming to the HL7 standard defintion</param>
        /// <param name="isSubcomponent">true is data type is a subcomponent</param>
		public SNM_DataType(string str, bool isSubcomponent)
        {
			DataTypeParser(str, new char[]{'^', '~', '\\', '&'}, isSubcomponent);
        }
        /// <summary>
        /// Initilization Constructor
        /// </summary>
        /// <param name="str">String conforming to the HL7 standard defintion</param>
		/// <param name="encodingChars">Encoding components array ('^', '~', '\n', '&')</param>
        /// <param name="isSubcomponent">true is data type is a subcomponent</param>
        public SNM_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
        #endregion
		#region Methods
        /// <summary>
        /// Parses a HL7 string into it's strongly typed Datatype components
        /// </summary>
        /// <param name="str">string to convert</param>
        /// <param name="encodingChars">array of encoding Datatype characters</param>
        /// <param name="isSubComponent">true if Datatype is a subcomponent</param>
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
			string[] strComponents = str.Split(encodingChars);

			for (int iComponent = 0; iComponent < strComponents.Length; iComponent++)
			{
				if (strComponents[iComponent] != "")
				{
					// Only the first piece is kept. Text after any encoding character is
					// discarded, so "555^1" keeps just "555".
					if (iComponent == 0) stringOfTelephoneNumberDigits = strComponents[iComponent];
				}
			}
        }
        /// <summary>
        /// Converts the Datatype to its respective string representation
        /// </summary>
        /// <param name="encodingChars">array of encoding Datatype characters</param>
        /// <param name="isSubcomponent">>true if Datatype is a subcomponent</param>
        /// <returns>string representation</returns>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder strBdr = new StringBuilder();
            StringBuilder strBdrRepeatingTemp = new StringBuilder();
            char separatorChar = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : separatorChar = encodingChars[COMPONENT_SEPERATOR];

			// A null value yields an empty string, because the separator in the else branch is
			// never copied into the result.
			if (stringOfTelephoneNumberDigits != null)
			{
				strBdrRepeatingTemp.Append(stringOfTelephoneNumberDigits);
				strBdr.Append(strBdrRepeatingTemp);
				strBdrRepeatingTemp = new StringBuilder();
			}
			else { strBdrRepeatingTemp.Append(separatorChar); }

            return strBdr.ToString();
        }
        #endregion
    }
	#endregion
	#region RCD_DataType
    /// <summary>
    /// Composite with three components: segment field name, data type code and maximum column
    /// width.
    /// </summary>
    public class RCD_DataType : DataType
    {
        #region Vars
		private ST_DataType _segmentFieldName;
        private ID_DataType _hl7DataType;
        private NM_DataType _maximumColumnWidth;
        #endregion
        #region Properties
		public ST_DataType segmentFieldName { get { return _segmentFieldName; } set { _segmentFieldName = value; } }
		public ID_DataType hl7DataType { get { return _hl7DataType; } set { _hl7DataType = value; } }
		public NM_DataType maximumColumnWidth { get { return _maximumColumnWidth; } set { _maximumColumnWidth = value; } }
        #endregion
        #region Constructors
		/// <summary>
		/// Empty Constructor
        /// </summary>
        public RCD_DataType() { }
        /// <summary>
        /// Initilization Constructor
        /// message accepts a string conforming to the HL7 standard defintion
        /// </summary>
        /// <param name="str">String conforming to the HL7 standard defintion</param>
        /// <param name="isSubcomponent">true is data type is a subcomponent</param>
		public RCD_DataType(string str, bool isSubcomponent)
        {
			DataTypeParser(str, new char[]{'^', '~', '\\', '&'}, isSubcomponent);
        }
        /// <summary>
        /// Initilization Constructor
        /// </summary>
        /// <param name="str">String conforming to the HL7 standard defintion</param>
		/// <param name="encodingChars">Encoding components array ('^', '~', '\n', '&')</param>
        /// <param name="isSubcomponent">true is data type is a subcomponent</param>
        public RCD_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
        public RCD_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }
        #endregion
		#region Methods
        /// <summary>
        /// Parses a HL7 string into it's strongly typed Datatype components
        /// </summary>
        /// <param name="str">string to convert</param>
        /// <param name="encodingChars">array of encoding Datatype characters</param>
        /// <param name="isSubComponent">true if Datatype is a subcomponent</param>
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
			// Positions map in order to name, type and width. An empty piece leaves its field
			// null, for example "PID-3^^20" leaves hl7DataType unset. Only this level's separator
			// splits.
			string[] strComponents = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);

			for (int iComponent = 0; iComponent < strComponents.Length; iComponent++)
			{
				if (strComponents[iComponent] != "")
				{
					if (iComponent == 0) segmentFieldName = new ST_DataType(strComponents[iComponent], encodingChars, true);
					else if (iComponent == 1) hl7DataType = new ID_DataType(strComponents[iComponent], encodingChars, true);
					else if (iComponent == 2) maximumColumnWidth = new NM_DataType(strComponents[iComponent], encodingChars, true);
				}
			}
        }
        /// <summary>
        /// Converts the Datatype to its respective string representation
        /// </summary>
        /// <param name="encodingChars">array of encoding Datatype characters</param>
        /// <param name="isSubcomponent">>true if Datatype is a subcomponent</param>
        /// <returns>string representation</returns>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder strBdr = new StringBuilder();
            StringBuilder strBdrRepeatingTemp = new StringBuilder();
            char separatorChar = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : separatorChar = encodingChars[COMPONENT_SEPERATOR];

			// Unlike the later fields, the first field writes no separator of its own. Later
			// fields prepend one each, so n present fields give n - 1 separators between them.
			if (segmentFieldName != null)
			{
				strBdrRepeatingTemp.Append(segmentFieldName.ToString(encodingChars, true));
				strBdr.Append(strBdrRepeatingTemp);
				strBdrRepeatingTemp = new StringBuilder();
			}
			else { }
			if (hl7DataType != null)
			{
				strBdrRepeatingTemp.Append(separatorChar);
				strBdrRepeatingTemp.Append(hl7DataType.ToString(encodingChars, true));
				strBdr.Append(strBdrRepeatingTemp);
				strBdrRepeatingTemp = new StringBuilder();
			}
			else { strBdrRepeatingTemp.Append(separatorChar); }
			if (maximumColumnWidth != null)
			{
				strBdrRepeatingTemp.Append(separatorChar);
				strBdrRepeatingTemp.Append(maximumColumnWidth.ToString(encodingChars, true));
				strBdr.Append(strBdrRepeatingTemp);
				strBdrRepeatingTemp = new StringBuilder();
			}
			else { strBdrRepeatingTemp.Append(separatorChar); }

            return strBdr.ToString();
        }
        #endregion
    }
	#endregion
	#region PL_DataType
    /// <summary>
    /// Location composite with eleven components. Their positions, 0 to 10, follow the property
    /// order below, from point of care to assigning authority.
    /// </summary>
    public class PL_DataType : DataType
    {
        #region Vars
		private HD_DataType _pointOfCare;
        private HD_DataType _room;
        private HD_DataType _bed;
        private HD_DataType _facility;
        private IS_DataType _locationStatus;
        private IS_DataType _personLocationType;
        private HD_DataType _building;
        private HD_DataType _floor;
        private ST_DataType _locationDescription;
        private EI_DataType _comprehensiveLocationIdentifier;
        private HD_DataType _assigningAuthorityForLocation;
        #endregion
        #region Properties
		public HD_DataType pointOfCare { get { return _pointOfCare; } set { _pointOfCare = value; } }
		public HD_DataType room { get { return _room; } set { _room = value; } }
		public HD_DataType bed { get { return _bed; } set { _bed = value; } }
		public HD_DataType facility { get { return _facility; } set { _facility = value; } }
		public IS_DataType locationStatus { get { return _locationStatus; } set { _locationStatus = value; } }
		public IS_DataType personLocationType { get { return _personLocationType; } set { _personLocationType = value; } }
		public HD_DataType building { get { return _building; } set { _building = value; } }
		public HD_DataType floor { get { return _floor; } set { _floor = value; } }
		public ST_DataType locationDescription { get { return _locationDescription; } set { _locationDescription = value; } }
		public EI_DataType comprehensiveLocationIdentifier { get { return _comprehensiveLocationIdentifier; } set { _comprehensiveLocationIdentifier = value; } }
		public HD_DataType assigningAuthorityForLocation { get { return _assigningAuthorityForLocation; } set { _assigningAuthorityForLocation = value; } }
        #endregion
        #region Constructors
		/// <summary>
		/// Empty Constructor
        /// </summary>
        public PL_DataType() { }
        /// <summary>
        /// Initilization Constructor
        /// message accepts a string conforming to the HL7 standard defintion
        /// </summary>
        /// <param name="str">String conforming to the HL7 standard defintion</param>
        /// <param name="isSubcomponent">true is data type is a subcomponent</param>
		public PL_DataType(string str, bool isSubcomponent)
        {
			DataTypeParser(str, new char[]{'^', '~', '\\', '&'}, isSubcomponent);
        }
        /// <summary>
        /// Initilization Constructor
        /// </summary>
        /// <param name="str">String conforming to the HL7 standard defintion</param>
		/// <param name="encodingChars">Encoding components array ('^', '~', '\n', '&')</param>
        /// <param name="isSubcomponent">true is data type is a subcomponent</param>
        public PL_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
        public PL_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }
        #endregion
		#region Methods
        /// <summary>
        /// Parses a HL7 string into it's strongly typed Datatype components
        /// </summary>
        /// <param name="str">string to convert</param>
        /// <param name="encodingChars">array of encoding Datatype characters</param>
        /// <param name="isSubComponent">true if Datatype is a subcomponent</param>
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
			// Each position becomes its own typed child, built as a subcomponent. Only this
			// level's separator splits, so a child's '&' parts stay with it. Pieces after
			// position 10 are ignored.
			string[] strComponents = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);

			for (int iComponent = 0; iComponent < strComponents.Length; iComponent++)
			{
				if (strComponents[iComponent] != "")
				{
					// The whole first piece goes to pointOfCare. For example, "W1^101^A" fills
					// pointOfCare, room and bed, and leaves the rest null.
					if (iComponent == 0) pointOfCare = new HD_DataType(strComponents[iComponent], encodingChars, true);
					else if (iComponent == 1) room = new HD_DataType(strComponents[iComponent], encodingChars, true);
					else if (iComponent == 2) bed = new HD_DataType(strComponents[iComponent], encodingChars, true);
					else if (iComponent == 3) facility = new HD_DataType(strComponents[iComponent], encodingChars, true);
					else if (iComponent == 4) locationStatus = new IS_DataType(strComponents[iComponent], encodingChars, true);
					else if (iComponent == 5) personLocationType = new IS_DataType(strComponents[iComponent], encodingChars, true);
					else if (iComponent == 6) building = new HD_DataType(strComponents[iComponent], encodingChars, true);
					else if (iComponent == 7) floor = new HD_DataType(strComponents[iComponent], encodingChars, true);
					else if (iComponent == 8) locationDescription = new ST_DataType(strComponents[iComponent], encodingChars, true);
					else if (iComponent == 9) comprehensiveLocationIdentifier = new EI_DataType(strComponents[iComponent], encodingChars, true);
					else if (iComponent == 10) assigningAuthorityForLocation = new HD_DataType(strComponents[iComponent], encodingChars, true);
				}
			}
        }
        /// <summary>
        /// Converts the Datatype to its respective string representation
        /// </summary>
        /// <param name="encodingChars">array of encoding Datatype characters</param>
        /// <param name="isSubcomponent">>true if Datatype is a subcomponent</param>
        /// <returns>string representation</returns>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder strBdr = new StringBuilder();
            StringBuilder strBdrRepeatingTemp = new StringBuilder();
            char separatorChar = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : separatorChar = encodingChars[COMPONENT_SEPERATOR];

			if (pointOfCare != null)
			{
				strBdrRepeatingTemp.Append(pointOfCare.ToString(encodingChars, true));
				strBdr.Append(strBdrRepeatingTemp);
				strBdrRepeatingTemp = new StringBuilder();
			}
			else { }
			// Every field after the first writes its own leading separator. Absent fields in
			// between keep theirs pending until a present field follows, which preserves
			// positions.
			if (room != null)
			{
				strBdrRepeatingTemp.Append(separatorChar);
				strBdrRepeatingTemp.Append(room.ToString(encodingChars, true));
				strBdr.Append(strBdrRepeatingTemp);
				strBdrRepeatingTemp = new StringBuilder();
			}
			else { strBdrRepeatingTemp.Append(separatorChar); }
			if (bed != null)
			{
				strBdrRepeatingTemp.Append(separatorChar);
				strBdrRepeatingTemp.Append(bed.ToString(encodingChars, true));
				strBdr.Append(strBdrRepeatingTemp);
				strBdrRepeatingTemp = new StringBuilder();
			}
			else { strBdrRepeatingTemp.Append(separatorChar); }
			if (facility != null)
			{
				strBdrRepeatingTemp.Append(separatorChar);
				strBdrRepeatingTemp.Append(facility.ToString(encodingChars, true));
				strBdr.Append(strBdrRepeatingTemp);
				strBdrRepeatingTemp = new StringBuilder();
			}
			else { strBdrRepeatingTemp.Append(separatorChar); }
			if (locationStatus != null)
			{
				strBdrRepeatingTemp.Append(separatorChar);
				strBdrRepeatingTemp.Append(locationStatus.ToString(encodingChars, true));
				strBdr.Append(strBdrRepeatingTemp);
				strBdrRepeatingTemp = new StringBuilder();
			}
			else { strBdrRepeatingTemp.Append(separatorChar); }
			if (personLocationType != null)
			{
				strBdrRepeatingTemp.Append(separatorChar);
				strBdrRepeatingTemp.Append(personLocationType.ToString(encodingChars, true));
				strBdr.Append(strBdrRepeatingTemp);
				strBdrRepeatingTemp = new StringBuilder();
			}
			else { strBdrRepeatingTemp.Append(separatorChar); }
			if (building != null)
			{
				strBdrRepeatingTemp.Append(separatorChar);
				strBdrRepeatingTemp.Append(building.ToString(encodingChars, true));
				strBdr.Append(strBdrRepeatingTemp);
				strBdrRepeatingTemp = new StringBuilder();
			}
			else { strBdrRepeatingTemp.Append(separatorChar); }
			if (floor != null)
			{
				strBdrRepeatingTemp.Append(separatorChar);
				strBdrRepeatingTemp.Append(floor.ToString(encodingChars, true));
				strBdr.Append(strBdrRepeatingTemp);
				strBdrRepeatingTemp = new StringBuilder();
			}
			else { strBdrRepeatingTemp.Append(separatorChar); }
			if (locationDescription != null)
			{
				strBdrRepeatingTemp.Append(separatorChar);
				strBdrRepeatingTemp.Append(locationDescription.ToString(encodingChars, true));
				strBdr.Append(strBdrRepeatingTemp);
				strBdrRepeatingTemp = new StringBuilder();
			}
			else { strBdrRepeatingTemp.Append(separatorChar); }
			if (comprehensiveLocationIdentifier != null)
			{
				strBdrRepeatingTemp.Append(separatorChar);
				strBdrRepeatingTemp.Append(comprehensiveLocationIdentifier.ToString(encodingChars, true));
				strBdr.Append(strBdrRepeatingTemp);
				strBdrRepeatingTemp = new StringBuilder();
			}
			else { strBdrRepeatingTemp.Append(separatorChar); }
			// The last field's pending separator is discarded when it is null, so trailing absent
			// components produce no text.
			if (assigningAuthorityForLocation != null)
			{
				strBdrRepeatingTemp.Append(separatorChar);
				strBdrRepeatingTemp.Append(assigningAuthorityForLocation.ToString(encodingChars, true));
				strBdr.Append(strBdrRepeatingTemp);
				strBdrRepeatingTemp = new StringBuilder();
			}
			else { strBdrRepeatingTemp.Append(separatorChar); }

            return strBdr.ToString();
        }
        #endregion
    }
	#endregion
    #region IS_DataType
    /// <summary>
    /// Holds a single coded value for user-defined tables as a plain string.
    /// </summary>
    public class IS_DataType : DataType
    {
        #region Vars
		private string _codedValueForUserDefinedTables;
        #endregion
        #region Properties
		public string codedValueForUserDefinedTables { get { return _codedValueForUserDefinedTables; } set { _codedValueForUserDefinedTables = value; } }
        #endregion
        #region Constructors
		/// <summary>
		/// Empty Constructor
        /// </summary>
        public IS_DataType() { }
        /// <summary>
        /// Initilization Constructor
        /// message accepts a string conforming to the HL7 standard defintion
        /// </summary>
        /// <param name="str">String conforming to the HL7 standard defintion</param>
        /// <param name="isSubcomponent">true is data type is a subcomponent</param>
		public IS_DataType(string str, bool isSubcomponent)
        {
			DataTypeParser(str, new char[]{'^', '~', '\\', '&'}, isSubcomponent);
        }
        /// <summary>
        /// Initilization Constructor
        /// </summary>
        /// <param name="str">String conforming to the HL7 standard defintion</param>
		/// <param name="encodingChars">Encoding components array ('^', '~', '\n', '&')</param>
        /// <param name="isSubcomponent">true is data type is a subcomponent</param>
        public IS_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
        #endregion
		#region Methods
        /// <summary>
        /// Parses a HL7 string into it's strongly typed Datatype components
        /// </summary>
        /// <param name="str">string to convert</param>
        /// <param name="encodingChars">array of encoding Datatype characters</param>
        /// <param name="isSubComponent">true if Datatype is a subcomponent</param>
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
			string[] strComponents = str.Split(encodingChars);

			for (int iComponent = 0; iComponent < strComponents.Length; iComponent++)
			{
				if (strComponents[iComponent] != "")
				{
					// Only position 0 is read, so a value holding an encoding character is cut at
					// that character.
					if (iComponent == 0) codedValueForUserDefinedTables = strComponents[iComponent];
				}
			}
        }
        /// <summary>
        /// Converts the Datatype to its respective string representation
        /// </summary>
        /// <param name="encodingChars">array of encoding Datatype characters</param>
        /// <param name="isSubcomponent">>true if Datatype is a subcomponent</param>
        /// <returns>string representation</returns>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder strBdr = new StringBuilder();
            StringBuilder strBdrRepeatingTemp = new StringBuilder();
            char separatorChar = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : separatorChar = encodingChars[COMPONENT_SEPERATOR];

			// A null value gives an empty string. The separator in the else branch is never copied
			// into the result.
			if (codedValueForUserDefinedTables != null)
			{
				strBdrRepeatingTemp.Append(codedValueForUserDefinedTables);
				strBdr.Append(strBdrRepeatingTemp);
				strBdrRepeatingTemp = new StringBuilder();
			}
			else { strBdrRepeatingTemp.Append(separatorChar); }

            return strBdr.ToString();
        }
        #endregion
    }
	#endregion
    #region ID_DataType
    /// <summary>
    /// Holds a single coded value for tables defined by the standard as a plain string. The
    /// acknowledgement builder uses it for codes such as ACK and AA.
    /// </summary>
    public class ID_DataType : DataType
    {
        #region Vars
		private string _codedValueForHl7DefinedTables;
        #endregion
        #region Properties
		public string codedValueForHl7DefinedTables { get { return _codedValueForHl7DefinedTables; } set { _codedValueForHl7DefinedTables = value; } }
        #endregion
        #region Constructors
		/// <summary>
		/// Empty Constructor
        /// </summary>
        public ID_DataType() { }
        /// <summary>
        /// Initilization Constructor
        /// message accepts a string conforming to the HL7 standard defintion
        /// </summary>
        /// <param name="str">String conforming to the HL7 standard defintion</param>
        /// <param name="isSubcomponent">true is data type is a subcomponent</param>
		public ID_DataType(string str, bool isSubcomponent)
        {
			DataTypeParser(str, new char[]{'^', '~', '\\', '&'}, isSubcomponent);
        }
        /// <summary>
        /// Initilization Constructor
        /// </summary>
        /// <param name="str">String conforming to the HL7 standard defintion</param>
		/// <param name="encodingChars">Encoding components array ('^', '~', '\n', '&')</param>
        /// <param name="isSubcomponent">true is data type is a subcomponent</param>
        public ID_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
        public ID_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }
        public ID_DataType(string str) : this(str, false) { }
        #endregion
		#region Methods
        /// <summary>
        /// Parses a HL7 string into it's strongly typed Datatype components
        /// </summary>
        /// <param name="str">string to convert</param>
        /// <param name="encodingChars">array of encoding Datatype characters</param>
        /// <param name="isSubComponent">true if Datatype is a subcomponent</param>
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
			string[] strComponents = str.Split(encodingChars);

			for (int iComponent = 0; iComponent < strComponents.Length; iComponent++)
			{
				if (strComponents[iComponent] != "")
				{
					// Only the first piece is kept. For example, "ACK^x" keeps "ACK".
					if (iComponent == 0) codedValueForHl7DefinedTables = strComponents[iComponent];
				}
			}
        }
        /// <summary>
        /// Converts the Datatype to its respective string representation
        /// </summary>
        /// <param name="encodingChars">array of encoding Datatype characters</param>
        /// <param name="isSubcomponent">>true if Datatype is a subcomponent</param>
        /// <returns>string representation</returns>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder strBdr = new StringBuilder();
            StringBuilder strBdrRepeatingTemp = new StringBuilder();
            char separatorChar = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : separatorChar = encodingChars[COMPONENT_SEPERATOR];

			// A null value gives an empty string, because the separator in the else branch is
			// never copied into the result.
			if (codedValueForHl7DefinedTables != null)
			{
				strBdrRepeatingTemp.Append(codedValueForHl7DefinedTables);
				strBdr.Append(strBdrRepeatingTemp);
				strBdrRepeatingTemp = new StringBuilder();
			}
			else { strBdrRepeatingTemp.Append(separatorChar); }

            return strBdr.ToString();
        }
        #endregion
    }
	#endregion
}
