using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    /**
     *  @brief A structured data type made up of component/subcomponents.<br/>PT has 2 subcomponents.
     */
    public class PT_DataType : DataType
    {
        
        /**
         *  @brief references to multiple 'ID_DataTypes's.
         */
        private ID_DataType _processingId;
        
        /**
         *  @brief references to multiple 'ID_DataTypes's.
         */
        private ID_DataType _processingMode;
        
        /**
         *  @brief A public reference of the property 'processingId'.
         */
        public ID_DataType processingId {
            get {
                return this._processingId;
            }
            set {
                this._processingId = value;
            }
        }
        
        /**
         *  @brief A public reference of the property 'processingMode'.
         */
        public ID_DataType processingMode {
            get {
                return this._processingMode;
            }
            set {
                this._processingMode = value;
            }
        }
        
        /**
         *  @brief empty constructor.
         *  @details The reference will be checked to make sure the data is included (unless the constructor is an empty one.)
         */
        public PT_DataType() {
        }
        
        /**
         *  @brief on constructor takes a string as input and parse it as passes it to base constructor.
         *  @details Give the string that holds the message and the character set the shows the fields and subcomponents to be split by and parse.<br/>The reference will be checked to make sure the data is included.
         *  @param segment String is passed in as input.
         *  @param encodingChars char[] is passed as input.
         *  @param isSubcomponent Boolean flag is passed in as input to know whetther this is a subcomponent.
         */
        public PT_DataType(string str, bool isSubcomponent) {
            // Uses the default component, repetition, escape and subcomponent characters, in that
            // order.
            this.DataTypeParser(str, new char[] {
                        '^',
                        '~',
                        '\\',
                        '&'}, isSubcomponent);
        }
        
        /**
         *  @brief on constructor takes a string as input and parse it as passes it to base constructor.
         *  @details The reference will be checked to make sure the data is included.
         *  @param segment String is passed in as input.
         *  @param encodingChars char[] is passed as input.
         *  @param isSubcomponent Boolean flag is passed in as input to know whetther this is a subcomponent.
         */
        public PT_DataType(string str, char[] encodingChars, bool isSubcomponent) {
            this.DataTypeParser(str, encodingChars, isSubcomponent);
        }
        
        /**
         *  @brief This is a place holder for the constructor, for this datatype, to fill in.
         *  @param str The string to be parsed.
         *  @param encodingChars Character array that shows the fields/subcomponets to be split by.
         *  @param isSubComponent Boolean flag is passed in as to know whetther this type is a subcomponent.
         */
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent) {
            // Splits on all four encoding characters at once, so a repetition, escape or
            // subcomponent character also starts a new piece, and every piece is counted as a
            // position.
            string[] PTArray = str.Split(encodingChars);
            for (int index = 0; (index < PTArray.Length); index = (index + 1)) {
                // Empty pieces leave their property null, which keeps each position fixed. For
                // example "P^" sets only processingId.
                if (PTArray[index] != "") {
                    if (index == 0) {
                        this.processingId = new ID_DataType(PTArray[index], encodingChars, true);
                    }
                    else {
                        // Pieces after the second are ignored.
                        if (index == 1) {
                            this.processingMode = new ID_DataType(PTArray[index], encodingChars, true);
                        }
                    }
                }
            }
        }
        
        /**
         *  @brief This is a place holder for the transformation of the data type back into a string, for this datatype, to fill in.
         *  @param encodingChars Character array that shows the fields/subcomponets to be split by.
         *  @param isSubcomponent Boolean flag is passed in as input to know whetther this type is a subcomponent.
         *  @returns String parsed from the datatype.
         */
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent) {
            StringBuilder full = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            // When nested as a subcomponent, the parts are joined with the subcomponent character
            // (index 3); otherwise they are joined with the component character (index 0).
            char fieldSeperator = (isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            if ((this.processingId != null)) {
                // The first part has no leading separator.
                temp.Append(this.processingId.ToString(encodingChars, true));
                full.Append(temp);
                temp = new StringBuilder();
            }
            if ((this.processingMode != null)) {
                temp.Append(fieldSeperator);
                temp.Append(this.processingMode.ToString(encodingChars, true));
                // Separators for missing parts wait in temp and are written only when a later part
                // is present. As a result, trailing empty parts produce no separators.
                full.Append(temp);
                temp = new StringBuilder();
            }
            else {
                // The separator is held in temp but, as the last part, it is never appended to
                // full, so "P" comes out without a trailing separator.
                temp.Append(fieldSeperator);
            }
            return full.ToString();
        }
    }
}
