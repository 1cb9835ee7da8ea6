/*
 * Holds the seven fields of a PTH segment and converts them to and from delimited text. The string
 * constructors give the text and delimiters to the base SegmentParser, and the Parser override
 * assigns each non-empty field by position. SegmentToString writes the fields back after "PTH" and
 * the field separator. Null values in fields 2 to 4 write their separator at once, so those
 * positions always appear in the output. From field 5 on, separators for null fields are held back
 * and dropped if no later field has a value.
 */
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    public class PTH_Segment : Segment
    {
        private ID_DataType _actionCode;

        public ID_DataType actionCode
        {
            get { return _actionCode; }
            set { _actionCode = value; }
        }

        private CWE_DataType _pathwayId;

        public CWE_DataType pathwayId
        {
            get { return _pathwayId; }
            set { _pathwayId = value; }
        }

        private EI_DataType _pathwayInstanceId;

        public EI_DataType pathwayInstanceId
        {
            get { return _pathwayInstanceId; }
            set { _pathwayInstanceId = value; }
        }

        private DTM_DataType _pathwayEstablishedDateTime;

        public DTM_DataType pathwayEstablishedDateTime
        {
            get { return _pathwayEstablishedDateTime; }
            set { _pathwayEstablishedDateTime = value; }
        }

        private CWE_DataType _pathwayLifeCycleStatus;

        public CWE_DataType pathwayLifeCycleStatus
        {
            get { return _pathwayLifeCycleStatus; }
            set { _pathwayLifeCycleStatus = value; }
        }

        private DTM_DataType _changePathwayLifeCycleStatusDateTime;

        public DTM_DataType changePathwayLifeCycleStatusDateTime
        {
            get { return _changePathwayLifeCycleStatusDateTime; }
            set { _changePathwayLifeCycleStatusDateTime = value; }
        }

        private CNE_DataType _moodCode;

        public CNE_DataType moodCode
        {
            get { return _moodCode; }
            set { _moodCode = value; }
        }


        /// <summary>
        /// With every property null, SegmentToString returns "PTH||||", because fields 2 to 4 write
        /// their separators even when empty.
        /// </summary>
        public PTH_Segment()
        { }


        public PTH_Segment(string str)
        {
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        public PTH_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Index 0 is the first field after the segment name; indexes past 6 are ignored. No
            // field here repeats, so this method never splits on the repetition character.
            string[] ss = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int x = 0; x < ss.Length; x++)
            {
                // Empty fields are skipped, so the property keeps its earlier value, null on a new
                // instance.
                if (ss[x] != "")
                {
                    if (x == 0)
                        actionCode = new ID_DataType(ss[x], encodingChars, false);
                    else if (x == 1)
                        pathwayId = new CWE_DataType(ss[x], encodingChars, false);
                    else if (x == 2)
                        pathwayInstanceId = new EI_DataType(ss[x], encodingChars, false);
                    else if (x == 3)
                        pathwayEstablishedDateTime = new DTM_DataType(ss[x], encodingChars, false);
                    else if (x == 4)
                        pathwayLifeCycleStatus = new CWE_DataType(ss[x], encodingChars, false);
                    else if (x == 5)
                        changePathwayLifeCycleStatusDateTime = new DTM_DataType(ss[x], encodingChars, false);
                    else if (x == 6)
                        moodCode = new CNE_DataType(ss[x], encodingChars, false);
                }
            }


        }

        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder segment = new StringBuilder();
            StringBuilder storeDataType = new StringBuilder();
            char fs = fieldSeperator;
            segment.Append("PTH" + fs);


            // The first field follows the header directly; the else branch appends an empty
            // builder and adds nothing.
            if (actionCode != null)
            {
                storeDataType.Append(actionCode.ToString(encodingChars, false));
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }
            else
            {
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }



            // For fields 2 to 4, a null value appends its separator to segment straight away
            // instead of leaving it pending; with only actionCode A set, the output is "PTH|A|||".
            if (pathwayId != null)
            {
                storeDataType.Append(fs);
                storeDataType.Append(pathwayId.ToString(encodingChars, false));
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }
            else
            {
                storeDataType.Append(fs);
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }



            if (pathwayInstanceId != null)
            {
                storeDataType.Append(fs);
                storeDataType.Append(pathwayInstanceId.ToString(encodingChars, false));
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }
            else
            {
                storeDataType.Append(fs);
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }



            if (pathwayEstablishedDateTime != null)
            {
                storeDataType.Append(fs);
                storeDataType.Append(pathwayEstablishedDateTime.ToString(encodingChars, false));
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }
            else
            {
                storeDataType.Append(fs);
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }



            // From field 5 on, a null field only adds fs to storeDataType, which reaches segment
            // when a later field has a value; with only moodCode M set, the line is "PTH|||||||M".
            if (pathwayLifeCycleStatus != null)
            {
                storeDataType.Append(fs);
                storeDataType.Append(pathwayLifeCycleStatus.ToString(encodingChars, false));
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }
            else
                storeDataType.Append(fs);




            if (changePathwayLifeCycleStatusDateTime != null)
            {
                storeDataType.Append(fs);
                storeDataType.Append(changePathwayLifeCycleStatusDateTime.ToString(encodingChars, false));
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }
            else
                storeDataType.Append(fs);




            if (moodCode != null)
            {
                storeDataType.Append(fs);
                storeDataType.Append(moodCode.ToString(encodingChars, false));
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }
            else
                storeDataType.Append(fs);


            // Any separators still in storeDataType belong to trailing null fields from field 5 on
            // and are not written.
            return segment.ToString();
        }





    }







}
