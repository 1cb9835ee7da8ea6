/*
 * Maps one IPC segment to nine typed properties and back again. Two of those properties, the
 * protocol code and the scheduled procedure step location, hold repeated values. Parser splits the
 * segment text with the inherited RemoveSegHeadAndSplit and builds each non-empty field by its
 * position. SegmentToString writes the properties back in the same order, joining repetitions with
 * the repetition character. The two methods share only that position order, so a change to one
 * must be mirrored in the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    //IPC
    public class IPC_Segment : Segment
    {

        #region Members
        private EI_DataType _accessionIdentifier;
        private EI_DataType _requestedProcedureId;
        private EI_DataType _studyInstanceUid;
        private EI_DataType _scheduledProcedureStepId;
        private CWE_DataType _modality;
        /// <summary>
        /// Array fields are null on a new object and zero-length or larger after Parser runs.
        /// </summary>
        private CWE_DataType[] _protocolCode;
        private EI_DataType _scheduledStationName;
        private CWE_DataType[] _scheduledProcedureStepLocation;
        /// <summary>
        /// This is the last field, read from position 8. It is the only one built as ST_DataType.
        /// </summary>
        private ST_DataType _scheduledStationAeTitle;
        #endregion

        #region Properties
        public EI_DataType accessionIdentifier
        {
            get { return _accessionIdentifier; }
            set { _accessionIdentifier = value; }
        }

        public EI_DataType requestedProcedureId
        {
            get { return _requestedProcedureId; }
            set { _requestedProcedureId = value; }
        }

        public EI_DataType studyInstanceUid
        {
            get { return _studyInstanceUid; }
            set { _studyInstanceUid = value; }
        }

        public EI_DataType scheduledProcedureStepId
        {
            get { return _scheduledProcedureStepId; }
            set { _scheduledProcedureStepId = value; }
        }

        public CWE_DataType modality
        {
            get { return _modality; }
            set { _modality = value; }
        }

        public CWE_DataType[] protocolCode
        {
            get { return _protocolCode; }
            set { _protocolCode = value; }
        }

        public EI_DataType scheduledStationName
        {
            get { return _scheduledStationName; }
            set { _scheduledStationName = value; }
        }

        public CWE_DataType[] scheduledProcedureStepLocation
        {
            get { return _scheduledProcedureStepLocation; }
            set { _scheduledProcedureStepLocation = value; }
        }

        public ST_DataType scheduledStationAeTitle
        {
            get { return _scheduledStationAeTitle; }
            set { _scheduledStationAeTitle = value; }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Leaves every property null. Written out unchanged, the segment gives "IPC" followed by
        /// four separators, because the null branches for positions 1 to 3 flush immediately.
        /// </summary>
        public IPC_Segment()
        {
        }

        /// <summary>
        /// Parses with '|' between fields and '^', '~', '\\', '&amp;' as the encoding characters,
        /// in that order. The repetition character is read from that array at index
        /// REPETITION_SEPERATOR.
        /// </summary>
        public IPC_Segment(string str)
        {
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// encodingChars must hold a slot at REPETITION_SEPERATOR whenever position 5 or 7 is
        /// present, or the split fails on indexing.
        /// </summary>
        public IPC_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Position 0 maps to accessionIdentifier and position 8 to scheduledStationAeTitle. Any
        /// later positions are ignored. Empty positions are skipped, which leaves the property as
        /// it was.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // These lists hold protocolCode values (index 5) and scheduledProcedureStepLocation
            // values (index 7).
            List<CWE_DataType> protocolCodeList = new List<CWE_DataType>();

            List<CWE_DataType> scheduledProcedureStepLocationList = new List<CWE_DataType>();

            string[] fieldArray = RemoveSegHeadAndSplit(str, fieldSeperator);

            for (int count = 0; count < fieldArray.Length; count++)
            {

                // An empty field creates no object, so a single-valued property stays null on a
                // fresh segment.
                if (fieldArray[count] != "")
                {
                    #region Parser

                    // Positions 5 and 7 are split on the repetition character, giving one
                    // CWE_DataType per piece. Every other position takes the whole field text.
                    if (count == 0)
                        accessionIdentifier = new EI_DataType(fieldArray[count], encodingChars);
                   
                    else if (count == 1)
                        requestedProcedureId = new EI_DataType(fieldArray[count], encodingChars);
                   
                    else if (count == 2)
                        studyInstanceUid = new EI_DataType(fieldArray[count], encodingChars);
                   
                    else if (count == 3)
                        scheduledProcedureStepId = new EI_DataType(fieldArray[count], encodingChars);
                   
                    else if (count == 4)
                        modality = new CWE_DataType(fieldArray[count], encodingChars);
                   
                    else if (count == 5)
                        foreach (string repetition in fieldArray[count].Split(encodingChars[REPETITION_SEPERATOR]))
                            protocolCodeList.Add(new CWE_DataType(repetition, encodingChars));
                        
                    else if (count == 6)
                        scheduledStationName = new EI_DataType(fieldArray[count], encodingChars);
                   
                    else if (count == 7)
                        foreach (string repetition in fieldArray[count].Split(encodingChars[REPETITION_SEPERATOR]))
                            scheduledProcedureStepLocationList.Add(new CWE_DataType(repetition, encodingChars));
                        
                    else if (count == 8)
                        scheduledStationAeTitle = new ST_DataType(fieldArray[count], encodingChars);
                   

                    #endregion
                }
            }

            // Both arrays are assigned even when empty. After parsing they are therefore
            // zero-length rather than null.
            protocolCode = protocolCodeList.ToArray();

            scheduledProcedureStepLocation = scheduledProcedureStepLocationList.ToArray();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Uses the same scheme as CSR_Segment. strEncoding buffers the separators for null fields
        /// until a present value flushes them into strResult. Example: accessionIdentifier "A",
        /// requestedProcedureId null and studyInstanceUid "U" give "IPC|A||U". The null field's
        /// separator is flushed at once, and "|U" follows it.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder strResult = new StringBuilder();

            StringBuilder strEncoding = new StringBuilder();

            char strSeperator = fieldSeperator;

            // The header already ends with a separator, so the first field is written without one.
            strResult.Append("IPC" + strSeperator);

            #region accessionIdentifier

            if (accessionIdentifier != null)
            {
                strEncoding.Append(accessionIdentifier.ToString(encodingChars));
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();
            }
            else
            {
                // Appending the empty buffer changes nothing. An absent first field adds no text.
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();
            }
            #endregion

            #region requestedProcedureId
            if (requestedProcedureId != null)
            {
                strEncoding.Append(strSeperator);
                strEncoding.Append(requestedProcedureId.ToString(encodingChars));
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();
            }
            else
            {
                // The null branches for positions 1, 2 and 3 write their separator at once rather
                // than queuing it.
                strEncoding.Append(strSeperator);
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();
            }
            #endregion

            #region studyInstanceUid
            if (studyInstanceUid != null)
            {
                strEncoding.Append(strSeperator);
                strEncoding.Append(studyInstanceUid.ToString(encodingChars));
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();
            }
            else
            {
                strEncoding.Append(strSeperator);
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();
            }
            #endregion

            #region scheduledProcedureStepId
            if (scheduledProcedureStepId != null)
            {
                strEncoding.Append(strSeperator);
                strEncoding.Append(scheduledProcedureStepId.ToString(encodingChars));
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();
            }
            else
            {
                strEncoding.Append(strSeperator);
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();
            }
            #endregion

            #region modality
            if (modality != null)
            {
                strEncoding.Append(strSeperator);
                strEncoding.Append(modality.ToString(encodingChars));
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();
            }
            else
            {
                // From here on, null branches only queue the separator. Absent fields at the end
                // therefore add no trailing separators.
                strEncoding.Append(strSeperator);

            }
            #endregion

            #region protocolCode
            // A null array and a zero-length array are both treated as absent.
            if (protocolCode != null && protocolCode.Count() != 0)
            {
                // Queued separators and this field's own are flushed first, so strEncoding is
                // empty when the loop begins.
                strEncoding.Append(strSeperator);
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();

                foreach (CWE_DataType item in protocolCode)
                {
                    // Only the first repetition is written without a leading repetition character,
                    // because strEncoding was just emptied.
                    if (strEncoding.Length != 0)
                        strEncoding.Append(encodingChars[REPETITION_SEPERATOR]);

                    strEncoding.Append(item.ToString(encodingChars));
                }

                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();
            }
            else
            {
                strEncoding.Append(strSeperator);

            }
            #endregion

            #region scheduledStationName
            if (scheduledStationName != null)
            {
                strEncoding.Append(strSeperator);
                strEncoding.Append(scheduledStationName.ToString(encodingChars));
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();
            }
            else
            {
                // The separator stays queued and is written only if a later block flushes it.
                strEncoding.Append(strSeperator);
            }
            #endregion

            #region scheduledProcedureStepLocation
            // Written the same way as protocolCode, with elements joined in array order.
            if (scheduledProcedureStepLocation != null && scheduledProcedureStepLocation.Count() != 0)
            {
                strEncoding.Append(strSeperator);
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();

                foreach (CWE_DataType item in scheduledProcedureStepLocation)
                {
                    if (strEncoding.Length != 0)
                        strEncoding.Append(encodingChars[REPETITION_SEPERATOR]);

                    strEncoding.Append(item.ToString(encodingChars));
                }

                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();
            }
            else
            {
                strEncoding.Append(strSeperator);

            }
            #endregion

            #region scheduledStationAeTitle
            if (scheduledStationAeTitle != null)
            {
                strEncoding.Append(strSeperator);
                strEncoding.Append(scheduledStationAeTitle.ToString(encodingChars));
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();
            }
            else
            {
                // This last queued separator is dropped, because nothing flushes strEncoding after
                // it.
                strEncoding.Append(strSeperator);
            }
            #endregion


            // Only strResult is returned. Anything left in strEncoding is discarded.
            return strResult.ToString();
        }

        #endregion
    }
}
