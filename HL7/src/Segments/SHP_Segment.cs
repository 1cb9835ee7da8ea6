/*
 * Maps an SHP segment string onto eleven typed, repeating fields and writes those fields back out
 * as delimited text. Parser takes the field strings returned by RemoveSegHeadAndSplit and splits
 * each non-empty one on the repetition character. It builds one data-type object per repetition
 * and stores each field as an array. SegmentToString walks the same eleven fields in the same
 * order, joining repetitions and placing field separators so each value lands back at its parsed
 * position. The constructors that take a string hand it to the base SegmentParser, while the
 * parameterless one leaves every field null, which serialising treats as absent.
 */
using HL7.DataTypes;
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;

namespace HL7.Segments
{
    public class SHP_Segment:Segment
    {
        /// <summary>
        /// Each property holds one element per repetition of its field; after Parser runs, an
        /// absent or empty field is an empty array, while the parameterless constructor leaves it
        /// null.
        /// </summary>
        public EI_DataType[] shipmentId { get; set; }
        public EI_DataType[] internalShipmentId { get; set; }
        public CWE_DataType[] shipmentStatus { get; set; }
        public DTM_DataType[] shipmentStatusDateTime { get; set; }
        public TX_DataType[] shipmentStatusReason { get; set; }
        public CWE_DataType[] shipmentPriority { get; set; }
        public CWE_DataType[] shipmentConfidentiality { get; set; }
        public NM_DataType[] numberOfPackagesInShipment { get; set; }
        public CWE_DataType[] shipmentCondition { get; set; }
        public CWE_DataType[] shipmentHandlingCode { get; set; }
        public CWE_DataType[] shipmentRiskCode { get; set; }

        /// <summary>
        /// Leaves every field null; callers set the properties before serialising, and
        /// SegmentToString treats a null field the same as an empty one.
        /// </summary>
        public SHP_Segment()
        {
        }

        public SHP_Segment(string str)
        {
            // Uses '|' as the field separator and the array '^', '~', '\\', '&' as the encoding
            // characters, which are passed on to every field's data type.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// encodingChars must have at least two entries, because serialising reads encodingChars[REPETITION_SEPERATOR]
        /// as the repeat delimiter.
        /// </summary>
        public SHP_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            // Passes the caller's delimiters through, so Parser and each field type split with
            // them instead of the defaults.
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Fills one local list per field from the split segment string, then replaces every
        /// property with a new array, so earlier contents are discarded even for fields missing
        /// from the input.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            List<EI_DataType> shipmentIdList = new List<EI_DataType>();
            List<EI_DataType> internalShipmentIdList = new List<EI_DataType>();
            List<CWE_DataType> shipmentStatusList = new List<CWE_DataType>();
            List<DTM_DataType> shipmentStatusDateTimeList = new List<DTM_DataType>();
            List<TX_DataType> shipmentStatusReasonList = new List<TX_DataType>();
            List<CWE_DataType> shipmentPriorityList = new List<CWE_DataType>();
            List<CWE_DataType> shipmentConfidentialityList = new List<CWE_DataType>();
            List<NM_DataType> numberOfPackagesInShipmentList = new List<NM_DataType>();
            List<CWE_DataType> shipmentConditionList = new List<CWE_DataType>();
            List<CWE_DataType> shipmentHandlingCodeList = new List<CWE_DataType>();
            List<CWE_DataType> shipmentRiskCodeList = new List<CWE_DataType>();
            // Index 0 of the result is stored as shipmentId, so the split array is read as
            // starting at the first field, and index i maps to the i-th property in declaration
            // order.
            string[] subStr = RemoveSegHeadAndSplit(str, fieldSeperator);
            // Indexes past 10 match no branch and are dropped. Each index adds one element per
            // repetition, split on the repetition separator.
            for (int i = 0; i < subStr.Length; ++i)
            {
                // Empty fields are skipped, leaving that list empty rather than holding an element
                // built from an empty string; an empty repetition inside a non-empty field, such
                // as the part after a trailing repetition character, is still built and kept.
                if (subStr[i] != "")
                {
                    // Example, if the repetition character is '~': "X1~X2" at index 0 gives
                    // shipmentId two EI_DataType elements, built from "X1" and "X2"; a value with
                    // no '~' gives one element.
                    if (i == 0)
                        foreach (string rep in subStr[i].Split(encodingChars[REPETITION_SEPERATOR])) shipmentIdList.Add(new EI_DataType(rep, encodingChars, false));
                    else if (i == 1)
                        foreach (string rep in subStr[i].Split(encodingChars[REPETITION_SEPERATOR])) internalShipmentIdList.Add(new EI_DataType(rep, encodingChars, false));
                    else if (i == 2)
                        foreach (string rep in subStr[i].Split(encodingChars[REPETITION_SEPERATOR])) shipmentStatusList.Add(new CWE_DataType(rep, encodingChars, false));
                    else if (i == 3)
                        foreach (string rep in subStr[i].Split(encodingChars[REPETITION_SEPERATOR])) shipmentStatusDateTimeList.Add(new DTM_DataType(rep, encodingChars, false));
                    else if (i == 4)
                        foreach (string rep in subStr[i].Split(encodingChars[REPETITION_SEPERATOR])) shipmentStatusReasonList.Add(new TX_DataType(rep, encodingChars, false));
                    else if (i == 5)
                        foreach (string rep in subStr[i].Split(encodingChars[REPETITION_SEPERATOR])) shipmentPriorityList.Add(new CWE_DataType(rep, encodingChars, false));
                    else if (i == 6)
                        foreach (string rep in subStr[i].Split(encodingChars[REPETITION_SEPERATOR])) shipmentConfidentialityList.Add(new CWE_DataType(rep, encodingChars, false));
                    else if (i == 7)
                        foreach (string rep in subStr[i].Split(encodingChars[REPETITION_SEPERATOR])) numberOfPackagesInShipmentList.Add(new NM_DataType(rep, encodingChars, false));
                    else if (i == 8)
                        foreach (string rep in subStr[i].Split(encodingChars[REPETITION_SEPERATOR])) shipmentConditionList.Add(new CWE_DataType(rep, encodingChars, false));
                    else if (i == 9)
                        foreach (string rep in subStr[i].Split(encodingChars[REPETITION_SEPERATOR])) shipmentHandlingCodeList.Add(new CWE_DataType(rep, encodingChars, false));
                    else if (i == 10)
                        foreach (string rep in subStr[i].Split(encodingChars[REPETITION_SEPERATOR])) shipmentRiskCodeList.Add(new CWE_DataType(rep, encodingChars, false));
                }
            }

            // Every property gets a non-null array here, empty when its field was missing, so code
            // reading a parsed segment never meets null.
            shipmentId = shipmentIdList.ToArray();
            internalShipmentId = internalShipmentIdList.ToArray();
            shipmentStatus = shipmentStatusList.ToArray();
            shipmentStatusDateTime = shipmentStatusDateTimeList.ToArray();
            shipmentStatusReason = shipmentStatusReasonList.ToArray();
            shipmentPriority = shipmentPriorityList.ToArray();
            shipmentConfidentiality = shipmentConfidentialityList.ToArray();
            numberOfPackagesInShipment = numberOfPackagesInShipmentList.ToArray();
            shipmentCondition = shipmentConditionList.ToArray();
            shipmentHandlingCode = shipmentHandlingCodeList.ToArray();
            shipmentRiskCode = shipmentRiskCodeList.ToArray();
        }

        /// <summary>
        /// Output starts with "SHP" plus the field separator. Fields follow in declaration order,
        /// and repetitions inside a field are joined with encodingChars[REPETITION_SEPERATOR].
        /// </summary>
        protected override string  SegmentToString(char fieldSeperator, char[] encodingChars)
        {
 	        // sb holds the finished output; fieldsb holds either the repetitions of the field
 	        // being written or separators for absent fields that have not yet been written.
 	        StringBuilder sb = new StringBuilder();		
            StringBuilder fieldsb = new StringBuilder();		
			
            char sep = fieldSeperator;
			// The header already supplies the separator in front of shipmentId, which is why the
			// first block adds no separator of its own in either branch.
			sb.Append("SHP" + sep);

            if (shipmentId != null && shipmentId.Count() != 0)
            {
                sb.Append(fieldsb);
                fieldsb = new StringBuilder();
                // fieldsb is empty when the loop starts, so the first repetition goes in without a
                // prefix and each later one is preceded by the repetition character; elements A
                // and B become "A~B" when that character is '~'.
                foreach (EI_DataType field in shipmentId)
                {
                    if (fieldsb.Length != 0)
                        fieldsb.Append(encodingChars[REPETITION_SEPERATOR]);  // repeat delimeter
                    fieldsb.Append(field.ToString(encodingChars, false));
                }
                sb.Append(fieldsb);
                fieldsb = new StringBuilder();    
            }
            else                
            {
                // An absent shipmentId adds nothing, since the header already holds its
                // separator.
                sb.Append(fieldsb);
                fieldsb = new StringBuilder();
            }

            if (internalShipmentId != null && internalShipmentId.Count() != 0)
            {
                // A present field adds its own separator to any held ones, writes them all to sb,
                // and then starts a fresh builder for its repetitions.
                fieldsb.Append(sep);
                sb.Append(fieldsb);
                fieldsb = new StringBuilder();
                foreach (EI_DataType field in internalShipmentId)
                {
                    if (fieldsb.Length != 0)
                        fieldsb.Append(encodingChars[REPETITION_SEPERATOR]);  // repeat delimeter
                    fieldsb.Append(field.ToString(encodingChars, false));
                }
                sb.Append(fieldsb);
                fieldsb = new StringBuilder();
            }
            else
            {
                // An absent field only adds its separator to fieldsb, deferring it until a later
                // block writes fieldsb into sb.
                fieldsb.Append(sep);
            }

            if (shipmentStatus != null && shipmentStatus.Count() != 0)
            {
                // Example with '|': if shipmentId is A and internalShipmentId is absent, fieldsb
                // holds "|" on entry; this block makes it "||", writes it, and appends the status,
                // giving "SHP|A||" followed by the status value.
                fieldsb.Append(sep);
                sb.Append(fieldsb);
                fieldsb = new StringBuilder();
                foreach (CWE_DataType field in shipmentStatus)
                {
                    if (fieldsb.Length != 0)
                        fieldsb.Append(encodingChars[REPETITION_SEPERATOR]);  // repeat delimeter
                    fieldsb.Append(field.ToString(encodingChars, false));
                }
                sb.Append(fieldsb);
                fieldsb = new StringBuilder();
            }
            else
            {
                fieldsb.Append(sep);
            }

            if (shipmentStatusDateTime != null && shipmentStatusDateTime.Count() != 0)
            {
                fieldsb.Append(sep);
                sb.Append(fieldsb);
                fieldsb = new StringBuilder();
                foreach (DTM_DataType field in shipmentStatusDateTime)
                {
                    if (fieldsb.Length != 0)
                        fieldsb.Append(encodingChars[REPETITION_SEPERATOR]);  // repeat delimeter
                    fieldsb.Append(field.ToString(encodingChars, false));
                }
                sb.Append(fieldsb);
                fieldsb = new StringBuilder();
            }
            else
            {
                // This absent branch writes the held separators into sb straight away, instead of
                // only holding them as the other absent branches do.
                fieldsb.Append(sep);
                sb.Append(fieldsb);
                fieldsb = new StringBuilder();
            }

            if (shipmentStatusReason != null && shipmentStatusReason.Count() != 0)
            {
                fieldsb.Append(sep);
                sb.Append(fieldsb);
                fieldsb = new StringBuilder();
                foreach (TX_DataType field in shipmentStatusReason)
                {
                    if (fieldsb.Length != 0)
                        fieldsb.Append(encodingChars[REPETITION_SEPERATOR]);  // repeat delimeter
                    fieldsb.Append(field.ToString(encodingChars, false));
                }
                sb.Append(fieldsb);
                fieldsb = new StringBuilder();
            }
            else
            {
                fieldsb.Append(sep);
            }			

            // Example with '|' and only shipmentId = A and shipmentPriority = P set: the blocks
            // before this leave "SHP|A|||" in sb and "|" held for shipmentStatusReason; this block
            // adds its own to make "||", writes it, and appends P, giving "SHP|A|||||P" with P at
            // the sixth field position.
            if (shipmentPriority != null && shipmentPriority.Count() != 0)
            {
                fieldsb.Append(sep);
                sb.Append(fieldsb);
                fieldsb = new StringBuilder();
                foreach (CWE_DataType field in shipmentPriority)
                {
                    if (fieldsb.Length != 0)
                        fieldsb.Append(encodingChars[REPETITION_SEPERATOR]);  // repeat delimeter
                    fieldsb.Append(field.ToString(encodingChars, false));
                }
                sb.Append(fieldsb);
                fieldsb = new StringBuilder();
            }
            else
            {
                fieldsb.Append(sep);
            }

            if (shipmentConfidentiality != null && shipmentConfidentiality.Count() != 0)
            {
                fieldsb.Append(sep);
                sb.Append(fieldsb);
                fieldsb = new StringBuilder();
                foreach (CWE_DataType field in shipmentConfidentiality)
                {
                    if (fieldsb.Length != 0)
                        fieldsb.Append(encodingChars[REPETITION_SEPERATOR]);  // repeat delimeter
                    fieldsb.Append(field.ToString(encodingChars, false));
                }
                sb.Append(fieldsb);
                fieldsb = new StringBuilder();
            }
            else
            {
                fieldsb.Append(sep);
            }			

            // Repetitions are built and joined exactly as for the coded fields; only the element
            // type differs, and each element is written through its own ToString(encodingChars,
            // false).
            if (numberOfPackagesInShipment != null && numberOfPackagesInShipment.Count() != 0)
            {
                fieldsb.Append(sep);
                sb.Append(fieldsb);
                fieldsb = new StringBuilder();
                foreach (NM_DataType field in numberOfPackagesInShipment)
                {
                    if (fieldsb.Length != 0)
                        fieldsb.Append(encodingChars[REPETITION_SEPERATOR]);  // repeat delimeter
                    fieldsb.Append(field.ToString(encodingChars, false));
                }
                sb.Append(fieldsb);
                fieldsb = new StringBuilder();
            }
            else
            {
                fieldsb.Append(sep);
            }

            if (shipmentCondition != null && shipmentCondition.Count() != 0)
            {
                fieldsb.Append(sep);
                sb.Append(fieldsb);
                fieldsb = new StringBuilder();
                foreach (CWE_DataType field in shipmentCondition)
                {
                    if (fieldsb.Length != 0)
                        fieldsb.Append(encodingChars[REPETITION_SEPERATOR]);  // repeat delimeter
                    fieldsb.Append(field.ToString(encodingChars, false));
                }
                sb.Append(fieldsb);
                fieldsb = new StringBuilder();
            }
            else
            {
                fieldsb.Append(sep);
            }

            if (shipmentHandlingCode != null && shipmentHandlingCode.Count() != 0)
            {
                fieldsb.Append(sep);
                sb.Append(fieldsb);
                fieldsb = new StringBuilder();
                foreach (CWE_DataType field in shipmentHandlingCode)
                {
                    if (fieldsb.Length != 0)
                        fieldsb.Append(encodingChars[REPETITION_SEPERATOR]);  // repeat delimeter
                    fieldsb.Append(field.ToString(encodingChars, false));
                }
                sb.Append(fieldsb);
                fieldsb = new StringBuilder();
            }
            else
            {
                fieldsb.Append(sep);
            }

            // As the last field, shipmentRiskCode decides whether held separators are written: if
            // it is absent, its separator and any still held in fieldsb are never appended to sb,
            // so trailing empty positions are left out of the result.
            if (shipmentRiskCode != null && shipmentRiskCode.Count() != 0)
            {
                fieldsb.Append(sep);
                sb.Append(fieldsb);
                fieldsb = new StringBuilder();
                foreach (CWE_DataType field in shipmentRiskCode)
                {
                    if (fieldsb.Length != 0)
                        fieldsb.Append(encodingChars[REPETITION_SEPERATOR]);  // repeat delimeter
                    fieldsb.Append(field.ToString(encodingChars, false));
                }
                sb.Append(fieldsb);
                fieldsb = new StringBuilder();
            }
            else
            {
                fieldsb.Append(sep);
            }																									

 	        // Returns only what was appended to sb; anything left in fieldsb is dropped, and no
 	        // segment terminator is added here.
 	        return sb.ToString();
       }

	}
}
