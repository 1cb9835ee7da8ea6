using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    /**
     *  @brief A structured data type made up of component/subcomponents.<br/>CCP has 3 subcomponents.
     */
    public class CCP_DataType : DataType
    {
        
        /**
         *  @brief references to multiple 'NM_DataTypes's.
         */
        private NM_DataType _channelCalibrationSensitivityCorrectionFactor;
        
        /**
         *  @brief references to multiple 'NM_DataTypes's.
         */
        private NM_DataType _channelCalibrationBaseline;
        
        /**
         *  @brief references to multiple 'NM_DataTypes's.
         */
        private NM_DataType _channelCalibrationTimeSkew;
        
        /**
         *  @brief A public reference of the property 'channelCalibrationSensitivityCorrectionFactor'.
         */
        public NM_DataType channelCalibrationSensitivityCorrectionFactor {
            get {
                return this._channelCalibrationSensitivityCorrectionFactor;
            }
            set {
                this._channelCalibrationSensitivityCorrectionFactor = value;
            }
        }
        
        /**
         *  @brief A public reference of the property 'channelCalibrationBaseline'.
         */
        public NM_DataType channelCalibrationBaseline {
            get {
                return this._channelCalibrationBaseline;
            }
            set {
                this._channelCalibrationBaseline = value;
            }
        }
        
        /**
         *  @brief A public reference of the property 'channelCalibrationTimeSkew'.
         */
        public NM_DataType channelCalibrationTimeSkew {
            get {
                return this._channelCalibrationTimeSkew;
            }
            set {
                this._channelCalibrationTimeSkew = value;
            }
        }
        
        /**
         *  @brief empty constructor.
         *  @details The reference will be checked to make sure the data is included (unless the constructor is an empty one.)
         */
        public CCP_DataType() {
        }
        
        /**
         *  @brief on constructor takes a string as input and parse it as passes it to base constructor.
         *  @details Give the string that holds the message and the character set the shows the fields and subcomponents to be split by and parse.<br/>The reference will be checked to make sure the data is included.
         *  @param segment String is passed in as input.
         *  @param encodingChars char[] is passed as input.
         *  @param isSubcomponent Boolean flag is passed in as input to know whetther this is a subcomponent.
         */
        public CCP_DataType(string str, bool isSubcomponent) {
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
        public CCP_DataType(string str, char[] encodingChars, bool isSubcomponent) {
            this.DataTypeParser(str, encodingChars, isSubcomponent);
        }
        
        /**
         *  @brief This is a place holder for the constructor, for this datatype, to fill in.
         *  @param str The string to be parsed.
         *  @param encodingChars Character array that shows the fields/subcomponets to be split by.
         *  @param isSubComponent Boolean flag is passed in as input to know whetther this type is a subcomponent.
         */
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent) {
            // Only this level's separator splits, so the three positions are counted across those
            // separators, for example "1.5^^0.2" gives factor 1.5, no baseline, and skew 0.2.
            string[] CCPArray = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            for (int index = 0; (index < CCPArray.Length); index = (index + 1)) {
                // An empty piece leaves the matching property null, which keeps the positions
                // fixed.
                if (CCPArray[index] != "") {
                    if (index == 0) {
                        this.channelCalibrationSensitivityCorrectionFactor = new NM_DataType(CCPArray[index], encodingChars, true);
                    }
                    else {
                        if (index == 1) {
                            this.channelCalibrationBaseline = new NM_DataType(CCPArray[index], encodingChars, true);
                        }
                        else {
                            // Pieces beyond the third are dropped.
                            if (index == 2) {
                                this.channelCalibrationTimeSkew = new NM_DataType(CCPArray[index], encodingChars, true);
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
            // Index 3 is the subcomponent character and index 0 is the component character. The
            // choice depends on whether this value is nested inside another component.
            char fieldSeperator = (isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            if ((this.channelCalibrationSensitivityCorrectionFactor != null)) {
                // The first part is written with no leading separator, so a null factor still
                // leaves the later parts in their positions through their own separators.
                temp.Append(this.channelCalibrationSensitivityCorrectionFactor.ToString(encodingChars, true));
                full.Append(temp);
                temp = new StringBuilder();
            }
            if ((this.channelCalibrationBaseline != null)) {
                temp.Append(fieldSeperator);
                temp.Append(this.channelCalibrationBaseline.ToString(encodingChars, true));
                // Whatever is in temp, including separators still pending from earlier null parts,
                // is flushed here, so the positions stay right. For example, a null baseline with
                // skew 0.2 produces "1.5^^0.2".
                full.Append(temp);
                temp = new StringBuilder();
            }
            else {
                // This placeholder separator is written only if a later part is present.
                temp.Append(fieldSeperator);
            }
            if ((this.channelCalibrationTimeSkew != null)) {
                temp.Append(fieldSeperator);
                temp.Append(this.channelCalibrationTimeSkew.ToString(encodingChars, true));
                full.Append(temp);
                temp = new StringBuilder();
            }
            else {
                // A separator pending for a null final part is discarded, so a trailing empty part
                // adds nothing to the output.
                temp.Append(fieldSeperator);
            }
            return full.ToString();
        }
    }
}
