/*
 * Reads and writes a LAN line whose third field may repeat. Parser splits that field on the
 * repetition character and collects each piece in a list that becomes languageAbilityCode. The
 * other three positions each fill one property. SegmentToString writes all four back in the same
 * order, joining the repetitions.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    /// <summary>
    /// Language Detail
    /// </summary>
    public class LAN_Segment : Segment
    {
        private SI_DataType _setIdLan;

        public SI_DataType setIdLan { get => _setIdLan; set => _setIdLan = value; }

        private CWE_DataType _languageCode;

        public CWE_DataType languageCode { get => _languageCode; set => _languageCode = value; }

        private CWE_DataType[] _languageAbilityCode;

        public CWE_DataType[] languageAbilityCode { get => _languageAbilityCode; set => _languageAbilityCode = value; }

        private CWE_DataType _languageProficiencyCode;

        public CWE_DataType languageProficiencyCode { get => _languageProficiencyCode; set => _languageProficiencyCode = value; }

        public LAN_Segment() : base()
        {
        }
        
        public LAN_Segment(string str)
        {
            // Standard HL7 defaults: '|' between fields, then '^', '~', '\\', '&' as the
            // component, repetition, escape and subcomponent characters.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }
        
        public LAN_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }
        
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Collects the repetitions of field index 2, and is turned into the array after the
            // loop.
            List<CWE_DataType> LanguageAbilityCodetemp = new List<CWE_DataType>();
            string[] strArray = base.RemoveSegHeadAndSplit(str, fieldSeperator);

            for (int i = 0; i < strArray.Length; i++)
            {
                // Unbraced, this check guards the whole else-if chain below, so empty positions
                // add nothing.
                if (!(strArray[i] == ""))

                    if (i == 0)
                        setIdLan = new SI_DataType(strArray[i], encodingChars, false);
                    else if (i == 1)
                        languageCode = new CWE_DataType(strArray[i], encodingChars, false);
                    else if (i == 2)
                        foreach (string rep in strArray[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            LanguageAbilityCodetemp.Add(new CWE_DataType(rep, encodingChars, false));
                    else if (i == 3)
                        languageProficiencyCode = new CWE_DataType(strArray[i], encodingChars, false);
            }
            
            // Assigned even when the field was empty or missing, so after parsing
            // languageAbilityCode is an empty array rather than null.
            languageAbilityCode = LanguageAbilityCodetemp.ToArray();
        }
        
        /// <summary>
        /// Writes "LAN" and the fields in parse order. The repeating field's values are joined with
        /// encodingChars[REPETITION_SEPERATOR], the repetition separator.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder strRet = new StringBuilder();
            StringBuilder str = new StringBuilder();
            char delimiter = fieldSeperator;

            // No separator follows "LAN" here, because each field below writes its own leading
            // one. The first two always flush, so the output starts with at least "LAN||".
            strRet.Append("LAN");
            if (setIdLan != null)
            {
                str.Append(delimiter);
                str.Append(setIdLan.ToString(encodingChars, false));
                strRet.Append(str);
                str = new StringBuilder();
            }
            else
            {
                str.Append(delimiter);
                strRet.Append(str);
                str = new StringBuilder();
            }

            if (languageCode != null)
            {
                str.Append(delimiter);
                str.Append(languageCode.ToString(encodingChars, false));
                strRet.Append(str);
                str = new StringBuilder();
            }
            else
            {
                str.Append(delimiter);
                strRet.Append(str);
                str = new StringBuilder();
            }

            // A null or empty array counts as absent and only queues a separator, which is written
            // if languageProficiencyCode is set; for example, "LAN|1|en||P".
            if (languageAbilityCode != null && languageAbilityCode.Count() != 0)
            {
                // The field separator is flushed first, so that the str.Length test below sees
                // only repetition text. For example, codes A and B give "|A~B" when '~' is the
                // repetition character.
                str.Append(delimiter);
                strRet.Append(str);
                str = new StringBuilder();

                foreach (CWE_DataType languageAbilityCode1 in languageAbilityCode)
                {
                    if (str.Length != 0)
                        str.Append(encodingChars[REPETITION_SEPERATOR]);
                    str.Append(languageAbilityCode1.ToString(encodingChars, false));
                }
                strRet.Append(str);
                str = new StringBuilder();
            }
            else
            {
                str.Append(delimiter);
            }

            // If this is null, its separator and any separator queued for an absent ability code
            // are dropped, so the line ends after the last field that has a value.
            if (languageProficiencyCode != null)
            {
                str.Append(delimiter);
                str.Append(languageProficiencyCode.ToString(encodingChars, false));
                strRet.Append(str);
                str = new StringBuilder();
            }
            else
            {
                str.Append(delimiter);
            }

            return strRet.ToString();
        }
    }
}
