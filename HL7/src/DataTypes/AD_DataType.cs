using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    /**
     *  @brief A structured data type made up of component/subcomponents.<br/>AD has 8 subcomponents.
     */
    public class AD_DataType : DataType
    {
        
        /**
         *  @brief references to multiple 'ST_DataTypes's.
         */
        private ST_DataType _streetAddress;
        
        /**
         *  @brief references to multiple 'ST_DataTypes's.
         */
        private ST_DataType _otherDesignation;
        
        /**
         *  @brief references to multiple 'ST_DataTypes's.
         */
        private ST_DataType _city;
        
        /**
         *  @brief references to multiple 'ST_DataTypes's.
         */
        private ST_DataType _stateOrProvince;
        
        /**
         *  @brief references to multiple 'ST_DataTypes's.
         */
        private ST_DataType _zipOrPostalCode;
        
        /**
         *  @brief references to multiple 'ID_DataTypes's.
         */
        private ID_DataType _country;
        
        /**
         *  @brief references to multiple 'ID_DataTypes's.
         */
        private ID_DataType _addressType;
        
        /**
         *  @brief references to multiple 'ST_DataTypes's.
         */
        private ST_DataType _otherGeographicDesignation;
        
        /**
         *  @brief A public reference of the property 'streetAddress'.
         */
        public ST_DataType streetAddress {
            get {
                return this._streetAddress;
            }
            set {
                this._streetAddress = value;
            }
        }
        
        /**
         *  @brief A public reference of the property 'otherDesignation'.
         */
        public ST_DataType otherDesignation {
            get {
                return this._otherDesignation;
            }
            set {
                this._otherDesignation = value;
            }
        }
        
        /**
         *  @brief A public reference of the property 'city'.
         */
        public ST_DataType city {
            get {
                return this._city;
            }
            set {
                this._city = value;
            }
        }
        
        /**
         *  @brief A public reference of the property 'stateOrProvince'.
         */
        public ST_DataType stateOrProvince {
            get {
                return this._stateOrProvince;
            }
            set {
                this._stateOrProvince = value;
            }
        }
        
        /**
         *  @brief A public reference of the property 'zipOrPostalCode'.
         */
        public ST_DataType zipOrPostalCode {
            get {
                return this._zipOrPostalCode;
            }
            set {
                this._zipOrPostalCode = value;
            }
        }
        
        /**
         *  @brief A public reference of the property 'country'.
         */
        public ID_DataType country {
            get {
                return this._country;
            }
            set {
                this._country = value;
            }
        }
        
        /**
         *  @brief A public reference of the property 'addressType'.
         */
        public ID_DataType addressType {
            get {
                return this._addressType;
            }
            set {
                this._addressType = value;
            }
        }
        
        /**
         *  @brief A public reference of the property 'otherGeographicDesignation'.
         */
        public ST_DataType otherGeographicDesignation {
            get {
                return this._otherGeographicDesignation;
            }
            set {
                this._otherGeographicDesignation = value;
            }
        }
        
        /**
         *  @brief empty constructor.
         *  @details The reference will be checked to make sure the data is included (unless the constructor is an empty one.)
         */
        public AD_DataType() {
        }
        
        /**
         *  @brief on constructor takes a string as input and parse it as passes it to base constructor.
         *  @details Give the string that holds the message and the character set the shows the fields and subcomponents to be split by and parse.<br/>The reference will be checked to make sure the data is included.
         *  @param segment String is passed in as input.
         *  @param encodingChars char[] is passed as input.
         *  @param isSubcomponent Boolean flag is passed in as input to know whetther this is a subcomponent.
         */
        public AD_DataType(string str, bool isSubcomponent) {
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
        public AD_DataType(string str, char[] encodingChars, bool isSubcomponent) {
            this.DataTypeParser(str, encodingChars, isSubcomponent);
        }
        
        /**
         *  @brief This is a place holder for the constructor, for this datatype, to fill in.
         *  @param str The string to be parsed.
         *  @param encodingChars Character array that shows the fields/subcomponets to be split by.
         *  @param isSubComponent Boolean flag is passed in as input to know whetther this type is a subcomponent.
         */
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent) {
            // Only this level's separator ends a piece, the one the writer joins with, so the
            // eight positions are counted across those separators alone.
            string[] ADArray = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            for (int index = 0; (index < ADArray.Length); index = (index + 1)) {
                // Empty pieces are skipped, so "Main St^^Town" sets the street and the city and
                // leaves otherDesignation null.
                if (ADArray[index] != "") {
                    if (index == 0) {
                        // Each part is parsed as a subcomponent, because it is nested inside this
                        // composite.
                        this.streetAddress = new ST_DataType(ADArray[index], encodingChars, true);
                    }
                    else {
                        if (index == 1) {
                            this.otherDesignation = new ST_DataType(ADArray[index], encodingChars, true);
                        }
                        else {
                            if (index == 2) {
                                this.city = new ST_DataType(ADArray[index], encodingChars, true);
                            }
                            else {
                                if (index == 3) {
                                    this.stateOrProvince = new ST_DataType(ADArray[index], encodingChars, true);
                                }
                                else {
                                    if (index == 4) {
                                        this.zipOrPostalCode = new ST_DataType(ADArray[index], encodingChars, true);
                                    }
                                    else {
                                        if (index == 5) {
                                            // Positions five and six are parsed as ID values,
                                            // while the rest are ST values.
                                            this.country = new ID_DataType(ADArray[index], encodingChars, true);
                                        }
                                        else {
                                            if (index == 6) {
                                                this.addressType = new ID_DataType(ADArray[index], encodingChars, true);
                                            }
                                            else {
                                                if (index == 7) {
                                                    // Pieces after the eighth are ignored.
                                                    this.otherGeographicDesignation = new ST_DataType(ADArray[index], encodingChars, true);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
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
            // The separator depends on nesting: the subcomponent character (index 3) when nested,
            // and the component character (index 0) otherwise.
            char fieldSeperator = (isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            if ((this.streetAddress != null)) {
                // The street has no leading separator, so every later part adds exactly one
                // separator in front of itself.
                temp.Append(this.streetAddress.ToString(encodingChars, true));
                full.Append(temp);
                temp = new StringBuilder();
            }
            if ((this.otherDesignation != null)) {
                temp.Append(fieldSeperator);
                temp.Append(this.otherDesignation.ToString(encodingChars, true));
                // Flushing temp here also writes any separators left pending by earlier null
                // parts, which keeps each part in its own position.
                full.Append(temp);
                temp = new StringBuilder();
            }
            else {
                // The separator is pending and reaches the output only if a later part is present.
                temp.Append(fieldSeperator);
            }
            if ((this.city != null)) {
                temp.Append(fieldSeperator);
                temp.Append(this.city.ToString(encodingChars, true));
                full.Append(temp);
                temp = new StringBuilder();
            }
            else {
                // A null city leaves a pending separator. For example, street and state only
                // produce "Main St^^^ST".
                temp.Append(fieldSeperator);
            }
            if ((this.stateOrProvince != null)) {
                temp.Append(fieldSeperator);
                temp.Append(this.stateOrProvince.ToString(encodingChars, true));
                full.Append(temp);
                temp = new StringBuilder();
            }
            else {
                temp.Append(fieldSeperator);
            }
            if ((this.zipOrPostalCode != null)) {
                temp.Append(fieldSeperator);
                temp.Append(this.zipOrPostalCode.ToString(encodingChars, true));
                full.Append(temp);
                temp = new StringBuilder();
            }
            else {
                // Separators pending here are written only if country, address type or the last
                // part is present.
                temp.Append(fieldSeperator);
            }
            if ((this.country != null)) {
                temp.Append(fieldSeperator);
                temp.Append(this.country.ToString(encodingChars, true));
                full.Append(temp);
                temp = new StringBuilder();
            }
            else {
                temp.Append(fieldSeperator);
            }
            if ((this.addressType != null)) {
                temp.Append(fieldSeperator);
                temp.Append(this.addressType.ToString(encodingChars, true));
                full.Append(temp);
                temp = new StringBuilder();
            }
            else {
                temp.Append(fieldSeperator);
            }
            // This is the last part, so nothing can flush temp after it.
            if ((this.otherGeographicDesignation != null)) {
                temp.Append(fieldSeperator);
                temp.Append(this.otherGeographicDesignation.ToString(encodingChars, true));
                full.Append(temp);
                temp = new StringBuilder();
            }
            else {
                // A separator pending for the null last part is dropped, so trailing empty parts
                // produce no output, and the string ends at the last part that is present.
                temp.Append(fieldSeperator);
            }
            // The result is empty when every part is null.
            return full.ToString();
        }
    }
}
