/*
 * Holds the three parts of a PRL value (a CWE identifier, an ST sub-identifier and a TX
 * descriptor) and converts them to and from one delimited string. The constructors pass through
 * the base DataTypeParser, which stores the raw text and calls Parser. DataTypeToString writes the
 * parts back, using the same separator choice that Parser splits on. Each part is parsed and
 * written as a sub-component of the PRL.
 */
using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    public class PRL_DataType : DataType
    {
        #region Properties
        /// <summary>
        /// PRL.1
        /// </summary>
        public CWE_DataType parentObservationIdentifier { get; set; }

        /// <summary>
        /// PRL.2
        /// </summary>
        public ST_DataType parentObservationSubIdentifier { get; set; }

        /// <summary>
        /// PRL.3
        /// </summary>
        public TX_DataType parentObservationValueDescriptor { get; set; }
        #endregion

        #region Constructors
        public PRL_DataType()
        {

        }

        public PRL_DataType(string str, bool isSubcomponent)
        {
            DataTypeParser(str, new char[]{ '^', '~', '\\', '&' }, isSubcomponent);
        }

        public PRL_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
        /// <summary>
        /// Treats the text as a component, so Parser splits on the component separator.
        /// </summary>
        public PRL_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }
        #endregion

        #region Methods
        /// <summary>
        /// Splits only on the separator that DataTypeToString writes ('&amp;' as a sub-component,
        /// '^' otherwise), so a CWE that contains sub-components stays whole. Empty
        /// pieces leave their property null.
        /// </summary>
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            char seperator = isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            // Splitting on one character only keeps the other encoding characters inside each
            // piece, for that part's own parser.
            string[] components = str.Split(new char[] { seperator });
            for (int index = 0; index < components.Length; index++)
            {
                if (components[index] != "")
                {
                    // Pieces past the third are ignored. Each piece is handed to its type as a
                    // sub-component, matching how DataTypeToString writes them.
                    if (index == 0)
                        parentObservationIdentifier = new CWE_DataType(components[index], encodingChars, true);
                    else if (index == 1)
                        parentObservationSubIdentifier = new ST_DataType(components[index], encodingChars, true);
                    else if (index == 2)
                        parentObservationValueDescriptor = new TX_DataType(components[index], encodingChars, true);
                }
            }
        }

        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder totalString = new StringBuilder();
            StringBuilder stringComponent = new StringBuilder();
            char seperator = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            //all components and subcomponents will be treatasa component

            //PRL.1
            if (parentObservationIdentifier != null)
            {
                // PRL.1 gets no leading separator; the PRL.2 step supplies the one that follows
                // it.
                stringComponent.Append(parentObservationIdentifier.ToString(encodingChars, true));
                totalString.Append(stringComponent);
                stringComponent = new StringBuilder();
            }
            else
            {//blank
            }

            //PRL.2
            if (parentObservationSubIdentifier != null)
            {
                stringComponent.Append(seperator);
                stringComponent.Append(parentObservationSubIdentifier.ToString(encodingChars, true));
                totalString.Append(stringComponent);
                stringComponent = new StringBuilder();
            }
            else
            {
                // Only parts that are set get flushed to totalString. A null part leaves its
                // separator waiting in stringComponent, and it is carried into the next set part.
                // Traces: identifier "A" with the rest null gives "A"; "A", null, "D" gives
                // "A^^D"; null, "S", null gives "^S".
                stringComponent.Append(seperator);
            }

            //PRL.3
            if (parentObservationValueDescriptor != null)
            {
                stringComponent.Append(seperator);
                stringComponent.Append(parentObservationValueDescriptor.ToString(encodingChars, true));
                totalString.Append(stringComponent);
                stringComponent = new StringBuilder();
            }
            else
            {
                stringComponent.Append(seperator);
            }
            // Trailing null parts add nothing, so the string ends at the last set part.
            return totalString.ToString();
        }
        #endregion
    }
}
