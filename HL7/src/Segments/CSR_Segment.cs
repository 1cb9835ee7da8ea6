/*
 * Maps one CSR segment to sixteen typed properties and back again. Parser takes the segment text
 * and splits it with the inherited RemoveSegHeadAndSplit. It then builds each non-empty field by
 * its position into a data-type object, and splits five positions on the repetition character into
 * arrays. SegmentToString walks the same sixteen properties in the same order and joins them again
 * with the field and repetition separators. Both directions depend on that fixed
 * position-to-property order, so moving one property in one method but not the other shifts every
 * later field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    //CSR
    public class CSR_Segment : Segment
    {

        #region Members
        /// <summary>
        /// Each single-valued field starts null. It stays null unless Parser finds a non-empty
        /// value at its position or a caller sets it.
        /// </summary>
        private EI_DataType _sponsorStudyId;
        private EI_DataType _alternateStudyId;
        private CWE_DataType _institutionRegisteringThePatient;
        private CX_DataType _sponsorPatientId;
        private CX_DataType _alternatePatientIdCsr;
        private DTM_DataType _dateTimeOfPatientStudyRegistration;
        /// <summary>
        /// Array fields are null on a new object. After Parser runs they hold an array, possibly
        /// empty, with one element per repetition.
        /// </summary>
        private XCN_DataType[] _personPerformingStudyRegistration;
        private XCN_DataType[] _studyAuthorizingProvider;
        private DTM_DataType _dateTimePatientStudyConsentSigned;
        private CWE_DataType _patientStudyEligibilityStatus;
        private DTM_DataType[] _studyRandomizationDateTime;
        private CWE_DataType[] _randomizedStudyArm;
        private CWE_DataType[] _stratumForStudyRandomization;
        private CWE_DataType _patientEvaluabilityStatus;
        private DTM_DataType _dateTimeEndedStudy;
        private CWE_DataType _reasonEndedStudy;
        #endregion

        #region Properties
        /// <summary>
        /// The properties are plain get/set with no checks. A null value is written as an empty
        /// field by SegmentToString.
        /// </summary>
        public EI_DataType sponsorStudyId
        {
            get { return _sponsorStudyId; }
            set { _sponsorStudyId = value; }
        }

        public EI_DataType alternateStudyId
        {
            get { return _alternateStudyId; }
            set { _alternateStudyId = value; }
        }

        public CWE_DataType institutionRegisteringThePatient
        {
            get { return _institutionRegisteringThePatient; }
            set { _institutionRegisteringThePatient = value; }
        }

        public CX_DataType sponsorPatientId
        {
            get { return _sponsorPatientId; }
            set { _sponsorPatientId = value; }
        }

        public CX_DataType alternatePatientIdCsr
        {
            get { return _alternatePatientIdCsr; }
            set { _alternatePatientIdCsr = value; }
        }

        public DTM_DataType dateTimeOfPatientStudyRegistration
        {
            get { return _dateTimeOfPatientStudyRegistration; }
            set { _dateTimeOfPatientStudyRegistration = value; }
        }

        /// <summary>
        /// The getter returns the stored array itself, so changing its elements changes what
        /// SegmentToString writes.
        /// </summary>
        public XCN_DataType[] personPerformingStudyRegistration
        {
            get { return _personPerformingStudyRegistration; }
            set { _personPerformingStudyRegistration = value; }
        }

        public XCN_DataType[] studyAuthorizingProvider
        {
            get { return _studyAuthorizingProvider; }
            set { _studyAuthorizingProvider = value; }
        }

        public DTM_DataType dateTimePatientStudyConsentSigned
        {
            get { return _dateTimePatientStudyConsentSigned; }
            set { _dateTimePatientStudyConsentSigned = value; }
        }

        public CWE_DataType patientStudyEligibilityStatus
        {
            get { return _patientStudyEligibilityStatus; }
            set { _patientStudyEligibilityStatus = value; }
        }

        /// <summary>
        /// Parser fills this array from position 10, one DTM_DataType per repetition. It is
        /// assigned even when that position is empty.
        /// </summary>
        public DTM_DataType[] studyRandomizationDateTime
        {
            get { return _studyRandomizationDateTime; }
            set { _studyRandomizationDateTime = value; }
        }

        public CWE_DataType[] randomizedStudyArm
        {
            get { return _randomizedStudyArm; }
            set { _randomizedStudyArm = value; }
        }

        public CWE_DataType[] stratumForStudyRandomization
        {
            get { return _stratumForStudyRandomization; }
            set { _stratumForStudyRandomization = value; }
        }

        public CWE_DataType patientEvaluabilityStatus
        {
            get { return _patientEvaluabilityStatus; }
            set { _patientEvaluabilityStatus = value; }
        }

        public DTM_DataType dateTimeEndedStudy
        {
            get { return _dateTimeEndedStudy; }
            set { _dateTimeEndedStudy = value; }
        }

        public CWE_DataType reasonEndedStudy
        {
            get { return _reasonEndedStudy; }
            set { _reasonEndedStudy = value; }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Leaves every property null, for building a segment in code. Written out unchanged, such
        /// a segment gives "CSR" followed by eight field separators (see SegmentToString).
        /// </summary>
        public CSR_Segment()
        {
        }

        /// <summary>
        /// Uses '|' as the field separator and '^', '~', '\\', '&amp;' as the encoding characters.
        /// The writer places encodingChars[REPETITION_SEPERATOR] between repeated values.
        /// </summary>
        public CSR_Segment(string str)
        {
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Works like the one-argument form but with caller-chosen separators. encodingChars must
        /// be long enough to index REPETITION_SEPERATOR whenever a repeating field is present,
        /// because both Parser and SegmentToString read that slot.
        /// </summary>
        public CSR_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Fills the properties from one segment string. Each position of the array from
        /// RemoveSegHeadAndSplit maps to one property, from 0 for sponsorStudyId up to 15 for
        /// reasonEndedStudy. Any positions past 15 are ignored. The five lists below collect
        /// repetitions while the loop runs and become the array properties only after it ends.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // These lists hold the repeating fields at index 6 (person performing
            // registration), 7 (authorizing provider), 10 (randomization date/time), 11 (study
            // arm) and 12 (stratum).
            List<XCN_DataType> personPerformingStudyRegistrationList = new List<XCN_DataType>();

            List<XCN_DataType> studyAuthorizingProviderList = new List<XCN_DataType>();

            List<DTM_DataType> studyRandomizationDateTimeList = new List<DTM_DataType>();

            List<CWE_DataType> randomizedStudyArmList = new List<CWE_DataType>();

            List<CWE_DataType> stratumForStudyRandomizationList = new List<CWE_DataType>();

            string[] fieldArray = RemoveSegHeadAndSplit(str, fieldSeperator);

            // The loop walks positions in order, but each position is handled on its own. The
            // result does not depend on how many fields the text holds; missing trailing fields
            // are simply never visited.
            for (int count = 0; count < fieldArray.Length; count++)
            {

                // Empty fields are skipped. A single-valued property then keeps whatever value it
                // already had (null on a fresh object), and a repeating list gets no element.
                if (fieldArray[count] != "")
                {
                    #region Parser

                    // The chain picks the data type by position. For positions 6, 7, 10, 11 and 12
                    // the text is split on encodingChars[REPETITION_SEPERATOR], and each piece
                    // becomes one element. So "A~B" gives two elements when that character is '~',
                    // and an empty piece between two separators is still passed to the
                    // constructor.
                    if (count == 0)
                        sponsorStudyId = new EI_DataType(fieldArray[count], encodingChars);
                   
                    else if (count == 1)
                        alternateStudyId = new EI_DataType(fieldArray[count], encodingChars);
                   
                    else if (count == 2)
                        institutionRegisteringThePatient = new CWE_DataType(fieldArray[count], encodingChars);
                   
                    else if (count == 3)
                        sponsorPatientId = new CX_DataType(fieldArray[count], encodingChars);
                   
                    else if (count == 4)
                        alternatePatientIdCsr = new CX_DataType(fieldArray[count], encodingChars);
                   
                    else if (count == 5)
                        dateTimeOfPatientStudyRegistration = new DTM_DataType(fieldArray[count], encodingChars);
                   
                    else if (count == 6)
                        foreach (string rep in fieldArray[count].Split(encodingChars[REPETITION_SEPERATOR])) personPerformingStudyRegistrationList.Add(new XCN_DataType(rep, encodingChars));
                        
                    else if (count == 7)
                        foreach (string rep in fieldArray[count].Split(encodingChars[REPETITION_SEPERATOR])) studyAuthorizingProviderList.Add(new XCN_DataType(rep, encodingChars));
                        
                    else if (count == 8)
                        dateTimePatientStudyConsentSigned = new DTM_DataType(fieldArray[count], encodingChars);
                   
                    else if (count == 9)
                        patientStudyEligibilityStatus = new CWE_DataType(fieldArray[count], encodingChars);
                   
                    else if (count == 10)
                        foreach (string rep in fieldArray[count].Split(encodingChars[REPETITION_SEPERATOR])) studyRandomizationDateTimeList.Add(new DTM_DataType(rep, encodingChars));
                        
                    else if (count == 11)
                        foreach (string rep in fieldArray[count].Split(encodingChars[REPETITION_SEPERATOR])) randomizedStudyArmList.Add(new CWE_DataType(rep, encodingChars));
                        
                    else if (count == 12)
                        foreach (string rep in fieldArray[count].Split(encodingChars[REPETITION_SEPERATOR])) stratumForStudyRandomizationList.Add(new CWE_DataType(rep, encodingChars));
                        
                    else if (count == 13)
                        patientEvaluabilityStatus = new CWE_DataType(fieldArray[count], encodingChars);
                   
                    else if (count == 14)
                        dateTimeEndedStudy = new DTM_DataType(fieldArray[count], encodingChars);
                   
                    else if (count == 15)
                        reasonEndedStudy = new CWE_DataType(fieldArray[count], encodingChars);
                   

                    #endregion
                }
            }

            // All five arrays are assigned even when their lists are empty. After parsing, these
            // properties are therefore zero-length rather than null when their field was absent.
            personPerformingStudyRegistration = personPerformingStudyRegistrationList.ToArray();

            studyAuthorizingProvider = studyAuthorizingProviderList.ToArray();

            studyRandomizationDateTime = studyRandomizationDateTimeList.ToArray();

            randomizedStudyArm = randomizedStudyArmList.ToArray();

            stratumForStudyRandomization = stratumForStudyRandomizationList.ToArray();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the CSR text in field order. strResult holds what is already committed.
        /// strEncoding collects the separators for null fields and is flushed only when a later
        /// block writes, so absent fields after the last flush add nothing. Example with '|':
        /// sponsorStudyId "S", the next two fields null and sponsorPatientId "P" give "CSR|S|||P".
        /// The two queued separators join the one written before "P".
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder strResult = new StringBuilder();

            StringBuilder strEncoding = new StringBuilder();

            char strSeperator = fieldSeperator;

            // The header carries the separator that comes before the first field, which is why the
            // first field's block adds none.
            strResult.Append("CSR" + strSeperator);

            #region sponsorStudyId

            if (sponsorStudyId != null)
            {
                // strEncoding is empty here, so only the value itself is written.
                strEncoding.Append(sponsorStudyId.ToString(encodingChars));
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();
            }
            else
            {
                // Appending the empty buffer changes nothing. An absent first field leaves just
                // the header's separator.
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();
            }
            #endregion

            #region alternateStudyId
            if (alternateStudyId != null)
            {
                strEncoding.Append(strSeperator);
                strEncoding.Append(alternateStudyId.ToString(encodingChars));
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();
            }
            else
            {
                // For a null field the separator waits in strEncoding. It is written only if a
                // later block flushes the buffer.
                strEncoding.Append(strSeperator);

            }
            #endregion

            #region institutionRegisteringThePatient
            if (institutionRegisteringThePatient != null)
            {
                strEncoding.Append(strSeperator);
                strEncoding.Append(institutionRegisteringThePatient.ToString(encodingChars));
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();
            }
            else
            {
                strEncoding.Append(strSeperator);

            }
            #endregion

            #region sponsorPatientId
            if (sponsorPatientId != null)
            {
                strEncoding.Append(strSeperator);
                strEncoding.Append(sponsorPatientId.ToString(encodingChars));
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();
            }
            else
            {
                // This null branch flushes the buffer at once. Separators up to this position are
                // therefore written even when nothing later is set.
                strEncoding.Append(strSeperator);
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();
            }
            #endregion

            #region alternatePatientIdCsr
            if (alternatePatientIdCsr != null)
            {
                strEncoding.Append(strSeperator);
                strEncoding.Append(alternatePatientIdCsr.ToString(encodingChars));
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();
            }
            else
            {
                // This separator stays queued, the same as the one for alternateStudyId.
                strEncoding.Append(strSeperator);

            }
            #endregion

            #region dateTimeOfPatientStudyRegistration
            if (dateTimeOfPatientStudyRegistration != null)
            {
                strEncoding.Append(strSeperator);
                strEncoding.Append(dateTimeOfPatientStudyRegistration.ToString(encodingChars));
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();
            }
            else
            {
                strEncoding.Append(strSeperator);
                // This branch also flushes immediately, so the output reaches at least this
                // position whenever the method runs.
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();
            }
            #endregion

            #region personPerformingStudyRegistration
            // A null array and a zero-length array are both treated as absent.
            if (personPerformingStudyRegistration != null && personPerformingStudyRegistration.Count() != 0)
            {
                strEncoding.Append(strSeperator);
                // The queued separators plus this field's own are flushed first, leaving
                // strEncoding empty when the loop starts. The loop relies on that emptiness to
                // recognise the first repetition.
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();

                foreach (XCN_DataType item in personPerformingStudyRegistration)
                {
                    // The first value has no leading repetition character. Three providers X, Y
                    // and Z are written as "X~Y~Z" when '~' is encodingChars[REPETITION_SEPERATOR].
                    if (strEncoding.Length != 0)
                        strEncoding.Append(encodingChars[REPETITION_SEPERATOR]);

                    strEncoding.Append(item.ToString(encodingChars));
                }

                // The joined repetitions are committed, and the buffer is reset so the next field
                // starts clean.
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();
            }
            else
            {
                // For an absent repeating field only the separator is queued, and no repetition
                // characters are written.
                strEncoding.Append(strSeperator);

            }
            #endregion

            #region studyAuthorizingProvider
            // Same joining as for personPerformingStudyRegistration. The repetition character goes
            // between elements only.
            if (studyAuthorizingProvider != null && studyAuthorizingProvider.Count() != 0)
            {
                strEncoding.Append(strSeperator);
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();

                foreach (XCN_DataType item in studyAuthorizingProvider)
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
                // This branch flushes too, and it is the last one in the method that does. It
                // fixes the shortest possible output: with every property null, the result is
                // "CSR" followed by eight field separators.
                strEncoding.Append(strSeperator);
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();
            }
            #endregion

            #region dateTimePatientStudyConsentSigned
            if (dateTimePatientStudyConsentSigned != null)
            {
                strEncoding.Append(strSeperator);
                strEncoding.Append(dateTimePatientStudyConsentSigned.ToString(encodingChars));
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();
            }
            else
            {
                strEncoding.Append(strSeperator);

            }
            #endregion

            #region patientStudyEligibilityStatus
            if (patientStudyEligibilityStatus != null)
            {
                strEncoding.Append(strSeperator);
                strEncoding.Append(patientStudyEligibilityStatus.ToString(encodingChars));
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();
            }
            else
            {
                strEncoding.Append(strSeperator);

            }
            #endregion

            #region studyRandomizationDateTime
            // Handles position 10. Each DTM_DataType is written with the same encodingChars used
            // for the whole segment.
            if (studyRandomizationDateTime != null && studyRandomizationDateTime.Count() != 0)
            {
                strEncoding.Append(strSeperator);
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();

                foreach (DTM_DataType item in studyRandomizationDateTime)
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

            #region randomizedStudyArm
            // The study arms are joined in array order, so the order written matches the order
            // parsed.
            if (randomizedStudyArm != null && randomizedStudyArm.Count() != 0)
            {
                strEncoding.Append(strSeperator);
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();

                foreach (CWE_DataType item in randomizedStudyArm)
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

            #region stratumForStudyRandomization
            // Handles the last repeating field. From here on only single-valued fields follow.
            if (stratumForStudyRandomization != null && stratumForStudyRandomization.Count() != 0)
            {
                strEncoding.Append(strSeperator);
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();

                foreach (CWE_DataType item in stratumForStudyRandomization)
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

            #region patientEvaluabilityStatus
            // As with the other single-valued fields, a present value flushes every separator
            // queued by earlier null fields.
            if (patientEvaluabilityStatus != null)
            {
                strEncoding.Append(strSeperator);
                strEncoding.Append(patientEvaluabilityStatus.ToString(encodingChars));
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();
            }
            else
            {
                strEncoding.Append(strSeperator);

            }
            #endregion

            #region dateTimeEndedStudy
            if (dateTimeEndedStudy != null)
            {
                strEncoding.Append(strSeperator);
                strEncoding.Append(dateTimeEndedStudy.ToString(encodingChars));
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();
            }
            else
            {
                strEncoding.Append(strSeperator);

            }
            #endregion

            #region reasonEndedStudy
            if (reasonEndedStudy != null)
            {
                strEncoding.Append(strSeperator);
                strEncoding.Append(reasonEndedStudy.ToString(encodingChars));
                strResult.Append(strEncoding);
                strEncoding = new StringBuilder();
            }
            else
            {
                // Nothing flushes strEncoding after this point, so separators queued for trailing
                // null fields are never written.
                strEncoding.Append(strSeperator);

            }
            #endregion


            // Only strResult is returned. Any separators still in strEncoding are dropped.
            return strResult.ToString();
        }

        #endregion
    }
}
