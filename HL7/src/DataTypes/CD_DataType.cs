/*
 * Holds the six components of a channel definition as nested data types and converts between them
 * and delimited text. Parsing splits the input once on this level's separator and hands each
 * non-empty piece, by its position, to the matching component type. That type is built in
 * subcomponent mode and splits its own piece further. Writing goes the other way: each present
 * component is rendered in subcomponent mode and joined with this level's separator, and queued
 * separators mark the gaps left by missing components so that later components stay at their
 * positions.
 */
using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    /// <summary>
    /// Represents HL7 Data type "Channel Definition (CD)"
    /// </summary>
    public class CD_DataType : DataType
    {
        /// <summary>
        /// Each of the six backing fields holds one component, in the order they are parsed and
        /// written: the channel identifier at position 0 through the minimum and maximum values at
        /// position 5. Null stands for an empty or absent component.
        /// </summary>
        private WVI_DataType _ChannelIdentifier;
        /// <summary>
        /// Channel Identifier
        /// </summary>
        public WVI_DataType channelIdentifier { get { return _ChannelIdentifier; } set { _ChannelIdentifier = value; } }
        private WVS_DataType _WaveformSource;
        /// <summary>
        /// Waveform Source
        /// </summary>
        public WVS_DataType waveformSource { get { return _WaveformSource; } set { _WaveformSource = value; } }
        private CSU_DataType _ChannelSensitivityAndUnits;
        /// <summary>
        /// Channel Sensitivity And Units
        /// </summary>
        public CSU_DataType channelSensitivityAndUnits { get { return _ChannelSensitivityAndUnits; } set { _ChannelSensitivityAndUnits = value; } }
        private CCP_DataType _ChannelCalibrationParameters;
        /// <summary>
        /// Channel Calibration Parameters
        /// </summary>
        public CCP_DataType channelCalibrationParameters { get { return _ChannelCalibrationParameters; } set { _ChannelCalibrationParameters = value; } }
        private NM_DataType _ChannelSamplingFrequency;
        /// <summary>
        /// Channel Sampling Frequency
        /// </summary>
        public NM_DataType channelSamplingFrequency { get { return _ChannelSamplingFrequency; } set { _ChannelSamplingFrequency = value; } }
        private NR_DataType _MinimumAndMaximumDataValues;
        /// <summary>
        /// Minimum And Maximum Data Values
        /// </summary>
        public NR_DataType minimumAndMaximumDataValues { get { return _MinimumAndMaximumDataValues; } set { _MinimumAndMaximumDataValues = value; } }


        public CD_DataType() { }

        /// <summary>
        /// Parses with a built-in array of encoding characters for text that comes without its own
        /// set; the next constructor lets the caller pass the set to use instead.
        /// </summary>
        public CD_DataType(string str, bool isSubcomponent)
        {
            this.DataTypeParser(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent);
        }

        public CD_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            this.DataTypeParser(str, encodingChars, isSubcomponent);
        }

        /// <summary>
        /// Nested composites receive their whole piece, since the split cuts only at this level's
        /// separator, so their own inner parts arrive here intact.
        /// </summary>
        protected override void Parser(String str, char[] encodingChars, bool isSubComponent)
        {
            // The separator depends on context: as a subcomponent the text is cut at the
            // subcomponent separator, otherwise at the component separator, both looked up in
            // encodingChars through the base class's index constants.
            string[] splitArr = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            for (var i = 0; i < splitArr.Length; ++i)
            {
                // Empty pieces are skipped, so a component with nothing between two separators
                // stays null; for example "A^^C" with '^' as the separator sets positions 0 and 2
                // and leaves the waveform source null.
                if (splitArr[i] != "")
                {
                    // Position selects the component type; pieces at index 6 or above match no
                    // branch and are dropped without error.
                    if (i == 0)
                        this.channelIdentifier = new WVI_DataType(splitArr[i], encodingChars, true);
                    else if (i == 1)
                        this.waveformSource = new WVS_DataType(splitArr[i], encodingChars, true);
                    else if (i == 2)
                        this.channelSensitivityAndUnits = new CSU_DataType(splitArr[i], encodingChars, true);
                    else if (i == 3)
                        this.channelCalibrationParameters = new CCP_DataType(splitArr[i], encodingChars, true);
                    else if (i == 4)
                        this.channelSamplingFrequency = new NM_DataType(splitArr[i], encodingChars, true);
                    else if (i == 5)
                        this.minimumAndMaximumDataValues = new NR_DataType(splitArr[i], encodingChars, true);
                }
            }
        }

        /// <summary>
        /// Uses two buffers: dataTypeBuilder holds finished output, while sectionBuilder collects
        /// separators for missing components and is copied into the output only when a later
        /// component is present. As a result, trailing missing components add nothing, and an
        /// object with every component null gives an empty string.
        /// </summary>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder dataTypeBuilder = new StringBuilder();
            StringBuilder sectionBuilder = new StringBuilder();
            char fieldSeperator = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            //ChannelIdentifier
            if (channelIdentifier != null)
            {
                sectionBuilder.Append(channelIdentifier.ToString(encodingChars, true));
                dataTypeBuilder.Append(sectionBuilder);
                sectionBuilder = new StringBuilder();
            }
            else
            {
                // The first component has no separator before it, so nothing is queued here; later
                // missing components queue a separator that is flushed when a later one is present.
            }
            //Waveform Source
            if (waveformSource != null)
            {
                // Each present component after the first is written with its own leading
                // separator, after any separators queued for the gaps before it; with only the
                // channel identifier and calibration parameters set, the output is the identifier,
                // three separators, then the parameters.
                sectionBuilder.Append(fieldSeperator);
                sectionBuilder.Append(waveformSource.ToString(encodingChars, true));
                dataTypeBuilder.Append(sectionBuilder);
                sectionBuilder = new StringBuilder();
            }
            else
            {
                // This separator is queued, not written; if nothing later is present it is
                // discarded along with sectionBuilder when the method returns.
                sectionBuilder.Append(fieldSeperator);
            }
            //Channel Sensitivity And Units
            if (channelSensitivityAndUnits != null)
            {
                sectionBuilder.Append(fieldSeperator);
                sectionBuilder.Append(channelSensitivityAndUnits.ToString(encodingChars, true));
                dataTypeBuilder.Append(sectionBuilder);
                sectionBuilder = new StringBuilder();
            }
            else
            {
                sectionBuilder.Append(fieldSeperator);
            }
            //ChannelCalibrationParameters
            if (channelCalibrationParameters != null)
            {
                sectionBuilder.Append(fieldSeperator);
                sectionBuilder.Append(channelCalibrationParameters.ToString(encodingChars, true));
                dataTypeBuilder.Append(sectionBuilder);
                sectionBuilder = new StringBuilder();
            }
            else
            {
                sectionBuilder.Append(fieldSeperator);
            }
            //Channel Sampling Frequency
            if (channelSamplingFrequency != null)
            {
                sectionBuilder.Append(fieldSeperator);
                sectionBuilder.Append(channelSamplingFrequency.ToString(encodingChars, true));
                dataTypeBuilder.Append(sectionBuilder);
                sectionBuilder = new StringBuilder();
            }
            else
            {
                // For example, only a sampling frequency present yields four separators followed
                // by the value, keeping it at position 4.
                sectionBuilder.Append(fieldSeperator);
            }
            //Minimum And Maximum Data Values
            if (minimumAndMaximumDataValues != null)
            {
                // The last component flushes everything queued before it; if it is missing, every
                // separator still queued is never copied into the output.
                sectionBuilder.Append(fieldSeperator);
                sectionBuilder.Append(minimumAndMaximumDataValues.ToString(encodingChars, true));
                dataTypeBuilder.Append(sectionBuilder);
                sectionBuilder = new StringBuilder();
            }
            else
            {
                sectionBuilder.Append(fieldSeperator);
            }
            return dataTypeBuilder.ToString();
        }
    }
}
