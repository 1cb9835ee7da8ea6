/*
 * Models a composite value of 23 optional typed components and converts it to and from delimited
 * text. The constructors pass a string and an encoding array to the base DataTypeParser. Parser
 * splits that string on either the component or the subcomponent separator and builds one typed
 * child for each non-empty piece, according to its position. DataTypeToString walks the same 23
 * fields in the same order and joins them with a separator chosen the same way, so the positions
 * it writes match the indices Parser reads. Every child is parsed and written with its
 * subcomponent flag set to true.
 */
using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    public class CSU_DataType : DataType
    {
        /// <summary>
        /// Component slots in position order, index 0 through 22. A null slot means the component
        /// was empty or never set. On output it adds only a separator, or nothing when no later
        /// component is set.
        /// </summary>
        private NM_DataType _channelSensitivity;
        private ST_DataType _unitOfMeasureIdentifier;
        private ST_DataType _unitOfMeasureDescription;
        private ID_DataType _unitOfMeasureCodingSystem;
        private ST_DataType _alternateUnitOfMeasureIdentifier;
        private ST_DataType _alternateUnitOfMeasureDescription;
        private ID_DataType _alternateUnitOfMeasureCodingSystem;
        private ST_DataType _unitOfMeasureCodingSystemVersionId;
        private ST_DataType _alternateUnitOfMeasureCodingSystemVersionId;
        private ST_DataType _originalText;
        private ST_DataType _secondAlternateUnitOfMeasureIdentifier;
        private ST_DataType _secondAlternateUnitOfMeasureText;
        private ID_DataType _nameOfSecondAlternateUnitOfMeasureCodingSystem;
        private ST_DataType _secondAlternateUnitOfMeasureCodingSystemVersionId;
        private ST_DataType _unitOfMeasureCodingSystemOid;
        private ST_DataType _unitOfMeasureValueSetOid;
        private DTM_DataType _unitOfMeasureValueSetVersionId;
        private ST_DataType _alternateUnitOfMeasureCodingSystemOid;
        private ST_DataType _alternateUnitOfMeasureValueSetOid;
        private DTM_DataType _alternateUnitOfMeasureValueSetVersionId;
        private ST_DataType _alternateUnitOfMeasureCodingSystemOid1;
        private ST_DataType _alternateUnitOfMeasureValueSetOid1;
        private ST_DataType _alternateUnitOfMeasureValueSetVersionId1;

        /// <summary>
        /// Plain accessors with no validation. Assigning null clears a component so it is skipped
        /// on output. The position each property maps to is fixed only by its place in Parser and
        /// in DataTypeToString, so the two must stay in step.
        /// </summary>
        public NM_DataType channelSensitivity { get { return _channelSensitivity; } set { _channelSensitivity = value; } }
        public ST_DataType unitOfMeasureIdentifier { get { return _unitOfMeasureIdentifier; } set { _unitOfMeasureIdentifier = value; } }
        public ST_DataType unitOfMeasureDescription { get { return _unitOfMeasureDescription; } set { _unitOfMeasureDescription = value; } }
        public ID_DataType unitOfMeasureCodingSystem { get { return _unitOfMeasureCodingSystem; } set { _unitOfMeasureCodingSystem = value; } }
        public ST_DataType alternateUnitOfMeasureIdentifier { get { return _alternateUnitOfMeasureIdentifier; } set { _alternateUnitOfMeasureIdentifier = value; } }
        public ST_DataType alternateUnitOfMeasureDescription { get { return _alternateUnitOfMeasureDescription; } set { _alternateUnitOfMeasureDescription = value; } }
        public ID_DataType alternateUnitOfMeasureCodingSystem { get { return _alternateUnitOfMeasureCodingSystem; } set { _alternateUnitOfMeasureCodingSystem = value; } }
        public ST_DataType unitOfMeasureCodingSystemVersionId { get { return _unitOfMeasureCodingSystemVersionId; } set { _unitOfMeasureCodingSystemVersionId = value; } }
        public ST_DataType alternateUnitOfMeasureCodingSystemVersionId { get { return _alternateUnitOfMeasureCodingSystemVersionId; } set { _alternateUnitOfMeasureCodingSystemVersionId = value; } }
        public ST_DataType originalText { get { return _originalText; } set { _originalText = value; } }
        public ST_DataType secondAlternateUnitOfMeasureIdentifier { get { return _secondAlternateUnitOfMeasureIdentifier; } set { _secondAlternateUnitOfMeasureIdentifier = value; } }
        public ST_DataType secondAlternateUnitOfMeasureText { get { return _secondAlternateUnitOfMeasureText; } set { _secondAlternateUnitOfMeasureText = value; } }
        public ID_DataType nameOfSecondAlternateUnitOfMeasureCodingSystem { get { return _nameOfSecondAlternateUnitOfMeasureCodingSystem; } set { _nameOfSecondAlternateUnitOfMeasureCodingSystem = value; } }
        public ST_DataType secondAlternateUnitOfMeasureCodingSystemVersionId { get { return _secondAlternateUnitOfMeasureCodingSystemVersionId; } set { _secondAlternateUnitOfMeasureCodingSystemVersionId = value; } }
        public ST_DataType unitOfMeasureCodingSystemOid { get { return _unitOfMeasureCodingSystemOid; } set { _unitOfMeasureCodingSystemOid = value; } }
        public ST_DataType unitOfMeasureValueSetOid { get { return _unitOfMeasureValueSetOid; } set { _unitOfMeasureValueSetOid = value; } }
        public DTM_DataType unitOfMeasureValueSetVersionId { get { return _unitOfMeasureValueSetVersionId; } set { _unitOfMeasureValueSetVersionId = value; } }
        public ST_DataType alternateUnitOfMeasureCodingSystemOid { get { return _alternateUnitOfMeasureCodingSystemOid; } set { _alternateUnitOfMeasureCodingSystemOid = value; } }
        public ST_DataType alternateUnitOfMeasureValueSetOid { get { return _alternateUnitOfMeasureValueSetOid; } set { _alternateUnitOfMeasureValueSetOid = value; } }
        public DTM_DataType alternateUnitOfMeasureValueSetVersionId { get { return _alternateUnitOfMeasureValueSetVersionId; } set { _alternateUnitOfMeasureValueSetVersionId = value; } }
        public ST_DataType alternateUnitOfMeasureCodingSystemOid1 { get { return _alternateUnitOfMeasureCodingSystemOid1; } set { _alternateUnitOfMeasureCodingSystemOid1 = value; } }
        public ST_DataType alternateUnitOfMeasureValueSetOid1 { get { return _alternateUnitOfMeasureValueSetOid1; } set { _alternateUnitOfMeasureValueSetOid1 = value; } }
        public ST_DataType alternateUnitOfMeasureValueSetVersionId1 { get { return _alternateUnitOfMeasureValueSetVersionId1; } set { _alternateUnitOfMeasureValueSetVersionId1 = value; } }

        /// <summary>
        /// Leaves every component null, and DataTypeToString then returns an empty string.
        /// </summary>
        public CSU_DataType()
        {
        }

        /// <summary>
        /// Uses the standard HL7 encoding characters in their usual order: component, repetition,
        /// escape, subcomponent. The isSubcomponent flag decides which of them splits the input.
        /// </summary>
        public CSU_DataType(string str, bool isSubcomponent)
        {
            char[] encodingChars = new char[4] { '^', '~', '\\', '&' };
            DataTypeParser(str, encodingChars, isSubcomponent);
        }

        /// <summary>
        /// For messages that declare their own encoding characters. The array must follow the same
        /// layout as the default one, because Parser and DataTypeToString index into it through the
        /// base-class separator constants.
        /// </summary>
        public CSU_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }

        /// <summary>
        /// Splits only on the separator of this level, the one the writer joins with, so each index
        /// below counts those separators. Empty pieces leave their field null. Pieces beyond index 22
        /// are ignored.
        /// </summary>
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            // Example with '^' as the chosen separator: "5^^mV" splits into "5", "" and "mV".
            // Index 0 becomes channelSensitivity, index 1 stays null and index 2 becomes
            // unitOfMeasureDescription.
            string[] fields = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);

            for (int i = 0; i < fields.Length; i++)
            {
                // An empty piece is skipped without touching its field, so on a freshly
                // constructed instance that field stays null.
                if (fields[i] != "")
                {
                    // This index-to-field mapping must match the append order in DataTypeToString.
                    // Index 0 builds an NM value, indices 3, 6 and 12 build ID values, indices 16
                    // and 19 build DTM values, and all the others build ST values.
                    if (i == 0)
                        channelSensitivity = new NM_DataType(fields[i], encodingChars, true);
                    else if (i == 1)
                        unitOfMeasureIdentifier = new ST_DataType(fields[i], encodingChars, true);
                    else if (i == 2)
                        unitOfMeasureDescription = new ST_DataType(fields[i], encodingChars, true);
                    else if (i == 3)
                        unitOfMeasureCodingSystem = new ID_DataType(fields[i], encodingChars, true);
                    else if (i == 4)
                        alternateUnitOfMeasureIdentifier = new ST_DataType(fields[i], encodingChars, true);
                    else if (i == 5)
                        alternateUnitOfMeasureDescription = new ST_DataType(fields[i], encodingChars, true);
                    else if (i == 6)
                        alternateUnitOfMeasureCodingSystem = new ID_DataType(fields[i], encodingChars, true);
                    else if (i == 7)
                        unitOfMeasureCodingSystemVersionId = new ST_DataType(fields[i], encodingChars, true);
                    else if (i == 8)
                        alternateUnitOfMeasureCodingSystemVersionId = new ST_DataType(fields[i], encodingChars, true);
                    else if (i == 9)
                        originalText = new ST_DataType(fields[i], encodingChars, true);
                    else if (i == 10)
                        secondAlternateUnitOfMeasureIdentifier = new ST_DataType(fields[i], encodingChars, true);
                    else if (i == 11)
                        secondAlternateUnitOfMeasureText = new ST_DataType(fields[i], encodingChars, true);
                    else if (i == 12)
                        nameOfSecondAlternateUnitOfMeasureCodingSystem = new ID_DataType(fields[i], encodingChars, true);
                    else if (i == 13)
                        secondAlternateUnitOfMeasureCodingSystemVersionId = new ST_DataType(fields[i], encodingChars, true);
                    else if (i == 14)
                        unitOfMeasureCodingSystemOid = new ST_DataType(fields[i], encodingChars, true);
                    else if (i == 15)
                        unitOfMeasureValueSetOid = new ST_DataType(fields[i], encodingChars, true);
                    else if (i == 16)
                        unitOfMeasureValueSetVersionId = new DTM_DataType(fields[i], encodingChars, true);
                    else if (i == 17)
                        alternateUnitOfMeasureCodingSystemOid = new ST_DataType(fields[i], encodingChars, true);
                    else if (i == 18)
                        alternateUnitOfMeasureValueSetOid = new ST_DataType(fields[i], encodingChars, true);
                    else if (i == 19)
                        alternateUnitOfMeasureValueSetVersionId = new DTM_DataType(fields[i], encodingChars, true);
                    else if (i == 20)
                        alternateUnitOfMeasureCodingSystemOid1 = new ST_DataType(fields[i], encodingChars, true);
                    else if (i == 21)
                        alternateUnitOfMeasureValueSetOid1 = new ST_DataType(fields[i], encodingChars, true);
                    else if (i == 22)
                        alternateUnitOfMeasureValueSetVersionId1 = new ST_DataType(fields[i], encodingChars, true);
                }
            }
        }

        /// <summary>
        /// Uses two buffers. str holds the committed output. field holds separators owed for null
        /// components that have not yet been followed by a set one. Those separators are written
        /// only when a later component is set.
        /// </summary>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {

            StringBuilder str = new StringBuilder();
            StringBuilder field = new StringBuilder();

            // Made the same choice as in Parser, so text written at one level splits back on the
            // same character when read again.
            char seperator = (isSubcomponent) ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];

            // Index 0 is written without a leading separator. When it is null nothing is appended,
            // but the next set component still adds its own separator, which leaves the first
            // position empty.
            if (channelSensitivity != null)
            {
                field.Append(channelSensitivity.ToString(encodingChars, true));
                str.Append(field);
                field = new StringBuilder();
            }

            // The same pattern repeats for indices 1 to 22. A set component flushes the pending
            // separators, then its own separator and value, into str and starts a fresh buffer. A
            // null component only adds its separator to the pending buffer.
            if (unitOfMeasureIdentifier != null)
            {
                // The separator goes before the value, so each component carries the separator
                // that precedes it. Example with '^': channelSensitivity "5", this field null and
                // unitOfMeasureDescription "mV" leave field as "^" here, then "^^mV" is flushed,
                // giving "5^^mV".
                field.Append(seperator);
                field.Append(unitOfMeasureIdentifier.ToString(encodingChars, true));
                str.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(seperator);

            if (unitOfMeasureDescription != null)
            {
                field.Append(seperator);
                field.Append(unitOfMeasureDescription.ToString(encodingChars, true));
                str.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(seperator);

            if (unitOfMeasureCodingSystem != null)
            {
                field.Append(seperator);
                field.Append(unitOfMeasureCodingSystem.ToString(encodingChars, true));
                str.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(seperator);

            if (alternateUnitOfMeasureIdentifier != null)
            {
                field.Append(seperator);
                field.Append(alternateUnitOfMeasureIdentifier.ToString(encodingChars, true));
                str.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(seperator);

            if (alternateUnitOfMeasureDescription != null)
            {
                field.Append(seperator);
                field.Append(alternateUnitOfMeasureDescription.ToString(encodingChars, true));
                str.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(seperator);

            if (alternateUnitOfMeasureCodingSystem != null)
            {
                field.Append(seperator);
                field.Append(alternateUnitOfMeasureCodingSystem.ToString(encodingChars, true));
                str.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(seperator);

            if (unitOfMeasureCodingSystemVersionId != null)
            {
                field.Append(seperator);
                field.Append(unitOfMeasureCodingSystemVersionId.ToString(encodingChars, true));
                str.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(seperator);

            if (alternateUnitOfMeasureCodingSystemVersionId != null)
            {
                field.Append(seperator);
                field.Append(alternateUnitOfMeasureCodingSystemVersionId.ToString(encodingChars, true));
                str.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(seperator);

            if (originalText != null)
            {
                field.Append(seperator);
                field.Append(originalText.ToString(encodingChars, true));
                str.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(seperator);

            if (secondAlternateUnitOfMeasureIdentifier != null)
            {
                field.Append(seperator);
                field.Append(secondAlternateUnitOfMeasureIdentifier.ToString(encodingChars, true));
                str.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(seperator);

            if (secondAlternateUnitOfMeasureText != null)
            {
                field.Append(seperator);
                field.Append(secondAlternateUnitOfMeasureText.ToString(encodingChars, true));
                str.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(seperator);

            if (nameOfSecondAlternateUnitOfMeasureCodingSystem != null)
            {
                field.Append(seperator);
                field.Append(nameOfSecondAlternateUnitOfMeasureCodingSystem.ToString(encodingChars, true));
                str.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(seperator);

            if (secondAlternateUnitOfMeasureCodingSystemVersionId != null)
            {
                field.Append(seperator);
                field.Append(secondAlternateUnitOfMeasureCodingSystemVersionId.ToString(encodingChars, true));
                str.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(seperator);

            if (unitOfMeasureCodingSystemOid != null)
            {
                field.Append(seperator);
                field.Append(unitOfMeasureCodingSystemOid.ToString(encodingChars, true));
                str.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(seperator);

            if (unitOfMeasureValueSetOid != null)
            {
                field.Append(seperator);
                field.Append(unitOfMeasureValueSetOid.ToString(encodingChars, true));
                str.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(seperator);

            // Indices 16 and 19 are DTM children, but they are rendered the same way as the ST and
            // ID children, with the same encoding array and the subcomponent flag.
            if (unitOfMeasureValueSetVersionId != null)
            {
                field.Append(seperator);
                field.Append(unitOfMeasureValueSetVersionId.ToString(encodingChars, true));
                str.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(seperator);

            if (alternateUnitOfMeasureCodingSystemOid != null)
            {
                field.Append(seperator);
                field.Append(alternateUnitOfMeasureCodingSystemOid.ToString(encodingChars, true));
                str.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(seperator);

            if (alternateUnitOfMeasureValueSetOid != null)
            {
                field.Append(seperator);
                field.Append(alternateUnitOfMeasureValueSetOid.ToString(encodingChars, true));
                str.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(seperator);

            if (alternateUnitOfMeasureValueSetVersionId != null)
            {
                field.Append(seperator);
                field.Append(alternateUnitOfMeasureValueSetVersionId.ToString(encodingChars, true));
                str.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(seperator);

            if (alternateUnitOfMeasureCodingSystemOid1 != null)
            {
                field.Append(seperator);
                field.Append(alternateUnitOfMeasureCodingSystemOid1.ToString(encodingChars, true));
                str.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(seperator);

            if (alternateUnitOfMeasureValueSetOid1 != null)
            {
                field.Append(seperator);
                field.Append(alternateUnitOfMeasureValueSetOid1.ToString(encodingChars, true));
                str.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(seperator);

            // Last position. If it is null, its separator and any earlier pending ones stay in
            // field and are never copied into str.
            if (alternateUnitOfMeasureValueSetVersionId1 != null)
            {
                field.Append(seperator);
                field.Append(alternateUnitOfMeasureValueSetVersionId1.ToString(encodingChars, true));
                str.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(seperator);


            // Only str is returned, so trailing empty components add no trailing separators, and
            // an instance with every component null yields an empty string.
            return str.ToString();
        }
    }
}
