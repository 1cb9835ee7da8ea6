/*
 * Holds the seven fields of an HL7 MRG segment as properties and converts them to and from the
 * segment's delimited text. The string constructors pass the text, field separator and encoding
 * characters to the inherited SegmentParser. The overridden Parser fills the properties by field
 * position, and SegmentToString writes them back in the same order. The two repeating fields are
 * split and joined on encodingChars[REPETITION_SEPERATOR]; each other field is handled whole. The
 * separator and encoding characters are passed in on each call and are not kept on the instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    public class MRG_Segment : Segment
    {
        /// <summary>
        /// Field 0, a repeating field held as one CX value per repetition.
        /// </summary>
        private DataTypes.CX_DataType[] _priorPatientIdentifierList;
        public DataTypes.CX_DataType[] priorPatientIdentifierList {
            get { return _priorPatientIdentifierList; }
            set { _priorPatientIdentifierList = value; }
        }

        /// <summary>
        /// Field 1, kept as raw text with no data type parsing and written back exactly as stored.
        /// </summary>
        private string _priorAlternatePatientId;
        public string priorAlternatePatientId {
            get { return _priorAlternatePatientId; }
            set { _priorAlternatePatientId = value; }
        }

        /// <summary>
        /// Field 2; the whole field text goes to a single CX_DataType, with no split on
        /// repetitions.
        /// </summary>
        private DataTypes.CX_DataType _priorPatientAccountNumber;
        public DataTypes.CX_DataType priorPatientAccountNumber {
            get { return _priorPatientAccountNumber; }
            set { _priorPatientAccountNumber = value; }
        }

        /// <summary>
        /// Field 3, raw text handled like field 1.
        /// </summary>
        private string _priorPatientId;
        public string priorPatientId {
            get { return _priorPatientId; }
            set { _priorPatientId = value; }
        }

        /// <summary>
        /// Field 4, one CX value.
        /// </summary>
        private DataTypes.CX_DataType _priorVisitNumber;
        public DataTypes.CX_DataType priorVisitNumber {
            get { return _priorVisitNumber; }
            set { _priorVisitNumber = value; }
        }

        /// <summary>
        /// Field 5, one CX value.
        /// </summary>
        private DataTypes.CX_DataType _priorAlternateVisitId;
        public DataTypes.CX_DataType priorAlternateVisitId {
            get { return _priorAlternateVisitId; }
            set { _priorAlternateVisitId = value; }
        }

        /// <summary>
        /// Field 6, a repeating field held as one XPN value per repetition.
        /// </summary>
        private DataTypes.XPN_DataType[] _priorPatientName;
        public DataTypes.XPN_DataType[] priorPatientName {
            get { return _priorPatientName; }
            set { _priorPatientName = value; }
        }

        /// <summary>
        /// Leaves every property null, so SegmentToString on this instance yields only the header
        /// and one separator.
        /// </summary>
        public MRG_Segment() {
        }

        /// <summary>
        /// Uses '|' as the field separator and the four default encoding characters in this order;
        /// REPETITION_SEPERATOR is an index into this array.
        /// </summary>
        public MRG_Segment(string str) {
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        public MRG_Segment(string str, char fieldSeperator, char[] encodingChars) {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Assigns fields by position, where index 0 is the field SegmentToString writes right
        /// after the header. A blank field is skipped and leaves its property as it was, so on a
        /// new instance it stays null. Indices above 6 match no branch and are ignored.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars) {
            List<DataTypes.CX_DataType> pplList = new List<DataTypes.CX_DataType>();
            List<DataTypes.XPN_DataType> ppnList = new List<DataTypes.XPN_DataType>();
            
            var fieldValues = RemoveSegHeadAndSplit(str, fieldSeperator);

            for (int i = 0; i < fieldValues.Length; i++)
            {
                if (fieldValues[i] != "")
                {
                    // Each piece between repetition characters becomes its own CX value, so a
                    // field holding two repetitions gives a two-element list.
                    if (i == 0)
                        foreach (string rep in fieldValues[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            pplList.Add(new DataTypes.CX_DataType(rep, encodingChars, false));
                    else if (i == 1)
                        priorAlternatePatientId = fieldValues[i];
                    else if (i == 2)
                        priorPatientAccountNumber = new DataTypes.CX_DataType(fieldValues[i], encodingChars, false);
                    else if (i == 3)
                        priorPatientId = fieldValues[i];
                    else if (i == 4)
                        priorVisitNumber = new DataTypes.CX_DataType(fieldValues[i], encodingChars, false);
                    else if (i == 5)
                        priorAlternateVisitId = new DataTypes.CX_DataType(fieldValues[i], encodingChars, false);
                    else if (i == 6)
                        foreach (string rep in fieldValues[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            ppnList.Add(new DataTypes.XPN_DataType(rep, encodingChars, false));
                }
            }
            // Both arrays are assigned even when nothing was added, so after parsing they are
            // empty rather than null; SegmentToString writes empty and null alike as a blank
            // field.
            priorPatientIdentifierList = pplList.ToArray();
            priorPatientName = ppnList.ToArray();

        }

        /// <summary>
        /// bldr holds committed text and bldrFinal holds separators for absent fields that are
        /// still pending. A present field adds its own separator and value to the pending text and
        /// commits it all. An absent one only adds a separator to the pending text. Example with
        /// '|' and only priorPatientId set to P: three separators build up from the blank fields 0
        /// to 2, then P commits them, giving MRG||||P.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars) {
            StringBuilder bldr = new StringBuilder();
            StringBuilder bldrFinal = new StringBuilder();

            char separator = fieldSeperator;

            bldr.Append("MRG" + separator);

            // The first field needs no separator of its own because the header already ends with
            // one, and with no else branch an absent list leaves nothing pending.
            if (priorPatientIdentifierList != null && priorPatientIdentifierList.Count() != 0)
            {           
                bldr.Append(bldrFinal);
                bldrFinal = new StringBuilder();
                foreach (DataTypes.CX_DataType rfv in priorPatientIdentifierList)
                {
                    // A repetition character goes before every entry but the first, so three
                    // entries produce two repetition characters.
                    if (bldrFinal.Length != 0)
                        bldrFinal.Append(encodingChars[REPETITION_SEPERATOR]);

                    bldrFinal.Append(rfv.ToString(encodingChars, false));
                }
                bldr.Append(bldrFinal);
                bldrFinal = new StringBuilder();
            }
            if (priorAlternatePatientId != null)
            {
                bldrFinal.Append(separator);
                bldrFinal.Append(priorAlternatePatientId);
                bldr.Append(bldrFinal);
                bldrFinal = new StringBuilder();
            }
            else
            {
                bldrFinal.Append(separator);
            }
            if (priorPatientAccountNumber != null)
            {
                bldrFinal.Append(separator);
                bldrFinal.Append(priorPatientAccountNumber.ToString(encodingChars, false));
                bldr.Append(bldrFinal);
                bldrFinal = new StringBuilder();
            }
            else
            {
                bldrFinal.Append(separator);
            }
            if (priorPatientId != null)
            {
                bldrFinal.Append(separator);
                bldrFinal.Append(priorPatientId);
                bldr.Append(bldrFinal);
                bldrFinal = new StringBuilder();
            }
            else
            {
                bldrFinal.Append(separator);
            }
            if (priorVisitNumber != null)
            {
                bldrFinal.Append(separator);
                bldrFinal.Append(priorVisitNumber.ToString(encodingChars, false));
                bldr.Append(bldrFinal);
                bldrFinal = new StringBuilder();
            }
            else
            {
                bldrFinal.Append(separator);
            }
            if (priorAlternateVisitId != null)
            {
                bldrFinal.Append(separator);
                bldrFinal.Append(priorAlternateVisitId.ToString(encodingChars, false));
                bldr.Append(bldrFinal);
                bldrFinal = new StringBuilder();
            }
            else
            {
                bldrFinal.Append(separator);
            }
            // An empty array is treated as absent. Pending separators are flushed before the names
            // are joined with encodingChars[REPETITION_SEPERATOR].
            if (priorPatientName != null && priorPatientName.Count() != 0)
            {           
                bldrFinal.Append(separator);
                bldr.Append(bldrFinal);
                bldrFinal = new StringBuilder();
                foreach (DataTypes.XPN_DataType rfv in priorPatientName)
                {
                    if (bldrFinal.Length != 0)
                        bldrFinal.Append(encodingChars[REPETITION_SEPERATOR]);

                    bldrFinal.Append(rfv.ToString(encodingChars, false));
                }
                bldr.Append(bldrFinal);
                bldrFinal = new StringBuilder();
            }
            else
            {
                bldrFinal.Append(separator);
            }
            // Anything left in bldrFinal here is pending separators of trailing blank fields and
            // is dropped, so the text ends at the last present field.
            return bldr.ToString();
        }
    }
}
