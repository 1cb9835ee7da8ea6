/*
 * Holds two short text names and converts them to and from a delimited string. Constructors that
 * take text pass it to the inherited DataTypeParser. Parser fills the two fields by position, and
 * DataTypeToString writes them back in order, choosing the component or subcomponent separator by
 * the isSubcomponent flag.
 */
namespace HL7.DataTypes{
    using System;
    using System.Text;
    
    public class WVS_DataType : DataType {
        

        private ST_DataType sourceOneNameField;
        
        private ST_DataType sourceTwoNameField;

        public ST_DataType sourceOneName {
            get {
                return this.sourceOneNameField;
            }
            set {
                this.sourceOneNameField = value;
            }
        }

        public ST_DataType sourceTwoName {
            get {
                return this.sourceTwoNameField;
            }
            set {
                this.sourceTwoNameField = value;
            }
        }
        #region -- Constructors --
        public WVS_DataType() {
        }
        
        /// <summary>
        /// The default encoding characters are the usual HL7 delimiters ^ ~ \ &amp;, used when the
        /// caller supplies none.
        /// </summary>
        public WVS_DataType(string str, bool isSubcomponent) {
            this.DataTypeParser(str, new char[] {
                        '^',
                        '~',
                        '\\',
                        '&'}, isSubcomponent);
        }
        
        public WVS_DataType(string str, char[] encodingChars, bool isSubcomponent) {
            this.DataTypeParser(str, encodingChars, isSubcomponent);
        }
        #endregion
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent) {
            string[] subcomponents = str.Split(encodingChars);
            for (int i = 0; (i < subcomponents.Length); i = (i + 1)) {
                // Empty pieces leave the matching field unset, and only pieces 0 and 1 are read.
                // Any further pieces are dropped.
                if ((subcomponents[i] != "")) {
                    if ((i == 0)) {
                        // Each name is built as a subcomponent with the full encodingChars.
                        this.sourceOneName = new ST_DataType(subcomponents[i], encodingChars, true);
                    }
                    else if ((i == 1)) {
                        this.sourceTwoName = new ST_DataType(subcomponents[i], encodingChars, true);
                    }
                }
            }
        }
        #region -- Convert components to strings --
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent) {
            System.Text.StringBuilder finalResult = new System.Text.StringBuilder();
            System.Text.StringBuilder tempBuffer = new System.Text.StringBuilder();
            // When nested, this is the subcomponent character; otherwise it is the component
            // character.
            char componentSeparator = (isSubcomponent) ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
                if ((this.sourceOneName != null)) {
                    tempBuffer.Append(this.sourceOneName.ToString(encodingChars, true));
                    finalResult.Append(tempBuffer);
                    tempBuffer = new System.Text.StringBuilder();
                }
                else {
                    // An absent first component writes nothing. sourceTwoName's own separator
                    // keeps it at position 1, and with both null the output is empty.
                }
                // A present sourceTwoName is always preceded by one separator, so "A" and "B" give
                // A^B, and a null sourceOneName with "B" gives ^B.
                if ((this.sourceTwoName != null)) {
                    tempBuffer.Append(componentSeparator);
                    tempBuffer.Append(this.sourceTwoName.ToString(encodingChars, true));
                    finalResult.Append(tempBuffer);
                    tempBuffer = new System.Text.StringBuilder();
                }
                else {
                    // This pending separator is never flushed because no field follows, so a lone
                    // sourceOneName "A" gives A rather than A^.
                    tempBuffer.Append(componentSeparator);
                }
                return finalResult.ToString();
        }
        #endregion
    }
}
