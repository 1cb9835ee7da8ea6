/*
 * Holds a reference range as seven child fields, mostly numeric ranges and text, and converts them
 * to and from a delimited string. The parsing constructors pass the input and encoding characters
 * to the base class's DataTypeParser. The overridden Parser splits on a single separator and
 * builds one child per non-empty piece by its position. DataTypeToString writes the fields back in
 * that same order, rendering each child in subcomponent mode and holding back the separators of
 * missing fields until a later field is present.
 */
using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    /// <summary>
    /// Reference range
    /// </summary>
    public class RFR_DataType : DataType
    {
        /// <summary>
        /// Every property here stays null when its piece of the parsed string is empty or missing,
        /// and a null property contributes no text to DataTypeToString's output.
        /// </summary>
        private NR_DataType _numericRange;
        /// <summary>
        /// Numeric Range
        /// </summary>
        public NR_DataType numericRange{ get { return _numericRange; } set { _numericRange = value; } }

        private CWE_DataType _administrativeSex;
        /// <summary>
        /// Administrative Sex
        /// </summary>
        public CWE_DataType administrativeSex{ get { return _administrativeSex; } set { _administrativeSex = value; } }

        private NR_DataType _ageRange;
        /// <summary>
        /// Age Range
        /// </summary>
        public NR_DataType ageRange{ get { return _ageRange; } set { _ageRange = value; } }

        private NR_DataType _gestationalAgeRange;
        /// <summary>
        /// Gestational Age Range
        /// </summary>
        public NR_DataType gestationalAgeRange{ get { return _gestationalAgeRange; } set { _gestationalAgeRange = value; } }

        private ST_DataType _species;
        /// <summary>
        /// Species
        /// </summary>
        public ST_DataType species{ get { return _species; } set { _species = value; } }

        private ST_DataType _raceSubspecies;
        /// <summary>
        /// Race/Subspecies
        /// </summary>
        public ST_DataType raceSubspecies{ get { return _raceSubspecies; } set { _raceSubspecies = value; } }

        private TX_DataType _conditions;
        /// <summary>
        /// Conditions
        /// </summary>
        public TX_DataType conditions{ get { return _conditions; } set { _conditions = value; } }

        /// <summary>
        /// Constructor
        /// </summary>
        public RFR_DataType(){}

        /// <summary>
        /// Constructor
        /// </summary>
        public RFR_DataType(string str, bool isSubcomponent)
            : base()
        {
            // Uses a fresh default array of four encoding characters when the caller gives none.
            DataTypeParser(str, new char[]{'^', '~', '\\', '&'}, isSubcomponent);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public RFR_DataType(string str, char[] encodingChars, bool isSubcomponent)
            : base()
        {
            // encodingChars is read by index with SUBCOMPONENT_SEPERATOR and COMPONENT_SEPERATOR,
            // so an array too short for those indexes throws IndexOutOfRangeException in Parser or
            // DataTypeToString.
            DataTypeParser(str, encodingChars, isSubcomponent);
        }

        /// <summary>
        /// Parser
        /// </summary>
        protected override void Parser(String str, char[] encodingChars, bool isSubComponent)
        {
            // Split breaks only on the separator that joins this type's fields: encodingChars[SUBCOMPONENT_SEPERATOR] in
            // subcomponent mode, otherwise encodingChars[COMPONENT_SEPERATOR]. The index i therefore counts fields.
            String[] splitComponents = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            // Pieces beyond index 6 are ignored.
            for (int i = 0; i < splitComponents.Length; i++)
            {
                // An empty piece, as between two adjacent separators, leaves its property null but
                // still advances i, so later pieces keep their positions.
                if (splitComponents[i] != "")
                {
                    // The mapping from index to property here has to match the field order in
                    // DataTypeToString; changing one without the other makes written strings parse
                    // into different properties.
                    if (i == 0)
                    {
                        // Each child is parsed in subcomponent mode (true), so it writes itself
                        // back using encodingChars[SUBCOMPONENT_SEPERATOR].
                        numericRange = new NR_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 1)
                    {
                        administrativeSex = new CWE_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 2)
                    {
                        ageRange = new NR_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 3)
                    {
                        gestationalAgeRange = new NR_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 4)
                    {
                        species = new ST_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 5)
                    {
                        raceSubspecies = new ST_DataType(splitComponents[i], encodingChars, true);
                    }
                    if (i == 6)
                    {
                        conditions = new TX_DataType(splitComponents[i], encodingChars, true);
                    }
                }
            }
        }

        /// <summary>
        /// Returns HL7 string representation of this data type.
        /// </summary>
        protected override String DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder dataType = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            // In subcomponent mode the fields are joined with encodingChars[SUBCOMPONENT_SEPERATOR] instead of
            // encodingChars[COMPONENT_SEPERATOR].
            char component = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];

            if (numericRange != null)
            {
                temp.Append(numericRange.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
            {
                // A null numericRange writes nothing, because it is the first field and has no
                // separator before it; the next written field supplies its own separator.
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            // Each later field writes its own leading separator after any separators left pending
            // in temp by null fields before it. For example, numericRange "A", a null
            // administrativeSex and ageRange "B" give A, separator, separator, B, which keeps B at
            // position 2.
            if (administrativeSex != null)
            {
                temp.Append(component);
                temp.Append(administrativeSex.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            if (ageRange != null)
            {
                temp.Append(component);
                temp.Append(ageRange.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            if (gestationalAgeRange != null)
            {
                temp.Append(component);
                temp.Append(gestationalAgeRange.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            if (species != null)
            {
                temp.Append(component);
                temp.Append(species.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            if (raceSubspecies != null)
            {
                temp.Append(component);
                temp.Append(raceSubspecies.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            if (conditions != null)
            {
                temp.Append(component);
                temp.Append(conditions.ToString(encodingChars, true));
                dataType.Append(temp);
                temp = new StringBuilder();
            }
            else
                temp.Append(component);
            // Separators still pending in temp are discarded, so trailing null fields add nothing;
            // with every field null the result is an empty string.
            return dataType.ToString();
        }
    }
}
