/*
 * Holds the fields of an HL7 TXA segment as typed datatype objects and converts between them and
 * segment text. A constructor given text passes it to the base class's SegmentParser, with either
 * the default delimiters or ones the caller supplies. The Parser override splits the text into
 * field positions and assigns each non-empty position to its datatype; repeating positions are
 * split again on the repetition separator and collected into arrays. SegmentToString walks the
 * same 26 positions in the same order and writes them back after the segment name. After parsing,
 * single-valued fields stay null when their text was empty, while every repeating field holds an
 * array, possibly of length zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    /// <summary>
    /// This class is responsible for represented the TXA_Segment details of a HL7 message
    /// </summary>
    public class TXA_Segment : Segment
    {
        /// <summary>
        /// SI datatype representing Sequence ID
        /// </summary>
        SI_DataType _setIdTxa;
        /// <summary>
        /// CWE datatype representing document type
        /// </summary>
        CWE_DataType _documentType;
        /// <summary>
        /// ID datatype representing document content presentation
        /// </summary>
        ID_DataType _documentContentPresentation;
        /// <summary>
        /// DTM datatype representing activity date and time
        /// </summary>
        DTM_DataType _activityDateTime;
        /// <summary>
        /// XCN datatype representing primary activity provider code and name
        /// </summary>
        XCN_DataType[] _primaryActivityProviderCodeName;
        /// <summary>
        /// DTM datatype representing origination date and time
        /// </summary>
        DTM_DataType _originationDateTime;
        /// <summary>
        /// DTM datatype representing transcription date and time
        /// </summary>
        DTM_DataType _transcriptionDateTime;
        /// <summary>
        /// DTM datatype representing edit date and time
        /// </summary>
        DTM_DataType[] _editDateTime;
        /// <summary>
        /// XCN datatype representing originator code and name
        /// </summary>
        XCN_DataType[] _originatorCodeName;
        /// <summary>
        /// XCN datatype representing assigned document authenticator
        /// </summary>
        XCN_DataType[] _assignedDocumentAuthenticator;
        /// <summary>
        /// XCN datatype representing transcriptionist code and name
        /// </summary>
        XCN_DataType[] _transcriptionistCodeName;
        /// <summary>
        /// EI datatype representing unique document number
        /// </summary>
        EI_DataType _uniqueDocumentNumber;
        /// <summary>
        /// EI datatype representing parent document number
        /// </summary>
        EI_DataType _parentDocumentNumber;
        /// <summary>
        /// EI datatype representing placer order number
        /// </summary>
        EI_DataType[] _placerOrderNumber;
        /// <summary>
        /// EI datatype representing filler order number
        /// </summary>
        EI_DataType _fillerOrderNumber;
        /// <summary>
        /// ST datatype representing unique document file name
        /// </summary>
        ST_DataType _uniqueDocumentFileName;
        /// <summary>
        /// ID datatype representing document completion status
        /// </summary>
        ID_DataType _documentCompletionStatus;
        /// <summary>
        /// ID datatype representing document confidentiality status
        /// </summary>
        ID_DataType _documentConfidentialityStatus;
        /// <summary>
        /// ID datatype representing document availability status
        /// </summary>
        ID_DataType _documentAvailabilityStatus;
        /// <summary>
        /// ID datatype representing document storage status
        /// </summary>
        ID_DataType _documentStorageStatus;
        /// <summary>
        /// ST datatype representing document change reason
        /// </summary>
        ST_DataType _documentChangeReason;
        /// <summary>
        /// PPN datatype representing authentication Person, Time Stamp(s)
        /// </summary>
        PPN_DataType[] _authenticationPersonTimeStampSet;
        /// <summary>
        /// XCN datatype representing distributed copies code and name of recipient(s)
        /// </summary>
        XCN_DataType[] _distributedCopiesCodeAndNameOfRecipientS;
        /// <summary>
        /// CWE datatype representing folder assignment
        /// </summary>
        CWE_DataType[] _folderAssignment;
        /// <summary>
        /// ST datatype representing document title
        /// </summary>
        ST_DataType[] _documentTitle;
        /// <summary>
        /// DTM datatype representing agreed due date and time
        /// </summary>
        DTM_DataType _agreedDueDateTime;

        /// <summary>
        /// Property representing Sequence ID
        /// </summary>
        public SI_DataType setIdTxa { get { return this._setIdTxa; } set { this._setIdTxa = value; } }
        /// <summary>
        /// Property representing document type
        /// </summary>
        public CWE_DataType documentType { get { return this._documentType; } set { this._documentType = value; } }
        /// <summary>
        /// Property representing document content presentation
        /// </summary>
        public ID_DataType documentContentPresentation { get { return this._documentContentPresentation; } set { this._documentContentPresentation = value; } }
        /// <summary>
        /// Property representing activity date and time
        /// </summary>
        public DTM_DataType activityDateTime { get { return this._activityDateTime; } set { this._activityDateTime = value; } }
        /// <summary>
        /// Property representing primary activity provider code and name
        /// </summary>
        public XCN_DataType[] primaryActivityProviderCodeName { get { return this._primaryActivityProviderCodeName; } set { this._primaryActivityProviderCodeName = value; } }
        /// <summary>
        /// Property representing origination date and time
        /// </summary>
        public DTM_DataType originationDateTime { get { return this._originationDateTime; } set { this._originationDateTime = value; } }
        /// <summary>
        /// Property representing transcription date and time
        /// </summary>
        public DTM_DataType transcriptionDateTime { get { return this._transcriptionDateTime; } set { this._transcriptionDateTime = value; } }
        /// <summary>
        /// Property representing edit date and time
        /// </summary>
        public DTM_DataType[] editDateTime { get { return this._editDateTime; } set { this._editDateTime = value; } }
        /// <summary>
        /// Property representing originator code and name
        /// </summary>
        public XCN_DataType[] originatorCodeName { get { return this._originatorCodeName; } set { this._originatorCodeName = value; } }
        /// <summary>
        /// Property representing assigned document authenticator
        /// </summary>
        public XCN_DataType[] assignedDocumentAuthenticator { get { return this._assignedDocumentAuthenticator; } set { this._assignedDocumentAuthenticator = value; } }
        /// <summary>
        /// Property representing transcriptionist code and name
        /// </summary>
        public XCN_DataType[] transcriptionistCodeName { get { return this._transcriptionistCodeName; } set { this._transcriptionistCodeName = value; } }
        /// <summary>
        /// Property representing unique document number
        /// </summary>
        public EI_DataType uniqueDocumentNumber { get { return this._uniqueDocumentNumber; } set { this._uniqueDocumentNumber = value; } }
        /// <summary>
        /// Property representing parent document number
        /// </summary>
        public EI_DataType parentDocumentNumber { get { return this._parentDocumentNumber; } set { this._parentDocumentNumber = value; } }
        /// <summary>
        /// Property representing placer order number
        /// </summary>
        public EI_DataType[] placerOrderNumber { get { return this._placerOrderNumber; } set { this._placerOrderNumber = value; } }
        /// <summary>
        /// Property representing filler order number
        /// </summary>
        public EI_DataType fillerOrderNumber { get { return this._fillerOrderNumber; } set { this._fillerOrderNumber = value; } }
        /// <summary>
        /// Property representing unique document file name
        /// </summary>
        public ST_DataType uniqueDocumentFileName { get { return this._uniqueDocumentFileName; } set { this._uniqueDocumentFileName = value; } }
        /// <summary>
        /// Property representing document completion status
        /// </summary>
        public ID_DataType documentCompletionStatus { get { return this._documentCompletionStatus; } set { this._documentCompletionStatus = value; } }
        /// <summary>
        /// Property representing document confidentiality status
        /// </summary>
        public ID_DataType documentConfidentialityStatus { get { return this._documentConfidentialityStatus; } set { this._documentConfidentialityStatus = value; } }
        /// <summary>
        /// Property representing document availability status
        /// </summary>
        public ID_DataType documentAvailabilityStatus { get { return this._documentAvailabilityStatus; } set { this._documentAvailabilityStatus = value; } }
        /// <summary>
        /// Property representing document storage status
        /// </summary>
        public ID_DataType documentStorageStatus { get { return this._documentStorageStatus; } set { this._documentStorageStatus = value; } }
        /// <summary>
        /// Property representing document change reason
        /// </summary>
        public ST_DataType documentChangeReason { get { return this._documentChangeReason; } set { this._documentChangeReason = value; } }
        /// <summary>
        /// Property representing authentication Person, Time Stamp(s)
        /// </summary>
        public PPN_DataType[] authenticationPersonTimeStampSet { get { return this._authenticationPersonTimeStampSet; } set { this._authenticationPersonTimeStampSet = value; } }
        /// <summary>
        /// Property representing distributed copies code and name of recipient(s)
        /// </summary>
        public XCN_DataType[] distributedCopiesCodeAndNameOfRecipientS { get { return this._distributedCopiesCodeAndNameOfRecipientS; } set { this._distributedCopiesCodeAndNameOfRecipientS = value; } }
        /// <summary>
        /// Property representing folder assignment
        /// </summary>
        public CWE_DataType[] folderAssignment { get { return this._folderAssignment; } set { this._folderAssignment = value; } }
        /// <summary>
        /// Property representing document title
        /// </summary>
        public ST_DataType[] documentTitle { get { return this._documentTitle; } set { this._documentTitle = value; } }
        /// <summary>
        /// Property representing agreed due date and time
        /// </summary>
        public DTM_DataType agreedDueDateTime { get { return this._agreedDueDateTime; } set { this._agreedDueDateTime = value; } }

        /// <summary>
        /// Class constructor
        /// </summary>
        public TXA_Segment()
        {
        }

        /// <summary>
        /// Parses text that uses the default delimiters: '|' between fields and the encoding
        /// characters '^', '~', '\\' and '&amp;', in that order. The order matters because Parser
        /// and SegmentToString take the repetition separator from this array by index, not by
        /// value.
        /// </summary>
        public TXA_Segment(String str)
        {
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Parses text whose delimiters differ from the defaults. encodingChars must follow the
        /// same order as the default array, since the repetition separator is read from it by
        /// position; a shorter array can make that lookup fail.
        /// </summary>
        public TXA_Segment(String str, char fieldSeperator, char[] encodingChars)
        {
           SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// This operational method is responsible for parsing the inbound string.
        /// </summary>
        /// <param name="str">string to be parsed</param>
        /// <param name="fieldSeperator">support field seperator</param>
        /// <param name="encodingChars">collection of supported encoded characters</param>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            
            // One list per repeating field gathers its repetitions while the loop runs. Each list
            // becomes an array only after the loop, once every position's text has been split and
            // the number of repetitions is known.
            List<XCN_DataType> dynamicprimaryActivityProviderCodeName = new List<XCN_DataType>();
            List<DTM_DataType> dynamiceditDateTime = new List<DTM_DataType>();
            List<XCN_DataType> dynamicoriginatorCodeName = new List<XCN_DataType>();
            List<XCN_DataType> dynamicassignedDocumentAuthenticator = new List<XCN_DataType>();
            List<XCN_DataType> dynamictranscriptionistCodeName = new List<XCN_DataType>();
            List<EI_DataType> dynamicplacerOrderNumber = new List<EI_DataType>();
            List<PPN_DataType> dynamicauthenticationPersonTimeStampSet = new List<PPN_DataType>();
            List<XCN_DataType> dynamicdistributedCopiesCodeAndNameOfRecipientS = new List<XCN_DataType>();
            List<CWE_DataType> dynamicfolderAssignment = new List<CWE_DataType>();
            List<ST_DataType> dynamicdocumentTitle = new List<ST_DataType>();
            // getData holds the segment's field texts. Index i is written back as field i + 1 by
            // SegmentToString, after the segment name and its separator. The loop reads positions
            // beyond index 25, but they match no branch, so their text is dropped.
            string[] getData = RemoveSegHeadAndSplit(str, fieldSeperator);

            // Every index appears once in the split. A repeating field's text is split on the
            // repetition separator, and each repetition goes to its own datatype constructor.
            for (int i = 0; i < getData.Length; i++)
            {
                // Empty positions are skipped. A single-valued field then keeps its current value,
                // which is null on a new object, and a repeating field gets no entries. Example:
                // for field texts A, empty, B, indices 0 and 2 are assigned and index 1 is left
                // untouched.
                if (getData[i] != "")
                {
                    // Ten positions repeat: indices 4, 7, 8, 9, 10, 13, 21, 22, 23 and 24. Their
                    // text is split on the repetition separator, and each piece becomes its own
                    // datatype object, including an empty piece between two adjacent separators.
                    // Example: if '~' is the repetition separator, "A~~B" gives three objects, and
                    // the middle one is built from empty text.
                    if (i == 0)
                        setIdTxa = new SI_DataType(getData[i], encodingChars, false);
                    else if (i == 1)
                        documentType = new CWE_DataType(getData[i], encodingChars, false);
                    else if (i == 2)
                        documentContentPresentation = new ID_DataType(getData[i], encodingChars, false);
                    else if (i == 3)
                        activityDateTime = new DTM_DataType(getData[i], encodingChars, false);
                    else if (i == 4)
                        foreach (string rep in getData[i].Split(encodingChars[REPETITION_SEPERATOR])) dynamicprimaryActivityProviderCodeName.Add(new XCN_DataType(rep, encodingChars, false));
                    else if (i == 5)
                        originationDateTime = new DTM_DataType(getData[i], encodingChars, false);
                    else if (i == 6)
                        transcriptionDateTime = new DTM_DataType(getData[i], encodingChars, false);
                    else if (i == 7)
                        foreach (string rep in getData[i].Split(encodingChars[REPETITION_SEPERATOR])) dynamiceditDateTime.Add(new DTM_DataType(rep, encodingChars, false));
                    else if (i == 8)
                        foreach (string rep in getData[i].Split(encodingChars[REPETITION_SEPERATOR])) dynamicoriginatorCodeName.Add(new XCN_DataType(rep, encodingChars, false));
                    else if (i == 9)
                        foreach (string rep in getData[i].Split(encodingChars[REPETITION_SEPERATOR])) dynamicassignedDocumentAuthenticator.Add(new XCN_DataType(rep, encodingChars, false));
                    else if (i == 10)
                        foreach (string rep in getData[i].Split(encodingChars[REPETITION_SEPERATOR])) dynamictranscriptionistCodeName.Add(new XCN_DataType(rep, encodingChars, false));
                    else if (i == 11)
                        uniqueDocumentNumber = new EI_DataType(getData[i], encodingChars, false);
                    else if (i == 12)
                        parentDocumentNumber = new EI_DataType(getData[i], encodingChars, false);
                    else if (i == 13)
                        foreach (string rep in getData[i].Split(encodingChars[REPETITION_SEPERATOR])) dynamicplacerOrderNumber.Add(new EI_DataType(rep, encodingChars, false));
                    else if (i == 14)
                        fillerOrderNumber = new EI_DataType(getData[i], encodingChars, false);
                    else if (i == 15)
                        uniqueDocumentFileName = new ST_DataType(getData[i], encodingChars, false);
                    else if (i == 16)
                        documentCompletionStatus = new ID_DataType(getData[i], encodingChars, false);
                    else if (i == 17)
                        documentConfidentialityStatus = new ID_DataType(getData[i], encodingChars, false);
                    else if (i == 18)
                        documentAvailabilityStatus = new ID_DataType(getData[i], encodingChars, false);
                    else if (i == 19)
                        documentStorageStatus = new ID_DataType(getData[i], encodingChars, false);
                    else if (i == 20)
                        documentChangeReason = new ST_DataType(getData[i], encodingChars, false);
                    else if (i == 21)
                        foreach (string rep in getData[i].Split(encodingChars[REPETITION_SEPERATOR])) dynamicauthenticationPersonTimeStampSet.Add(new PPN_DataType(rep, encodingChars, false));
                    else if (i == 22)
                        foreach (string rep in getData[i].Split(encodingChars[REPETITION_SEPERATOR])) dynamicdistributedCopiesCodeAndNameOfRecipientS.Add(new XCN_DataType(rep, encodingChars, false));
                    else if (i == 23)
                        foreach (string rep in getData[i].Split(encodingChars[REPETITION_SEPERATOR])) dynamicfolderAssignment.Add(new CWE_DataType(rep, encodingChars, false));
                    else if (i == 24)
                        foreach (string rep in getData[i].Split(encodingChars[REPETITION_SEPERATOR])) dynamicdocumentTitle.Add(new ST_DataType(rep, encodingChars, false));
                    else if (i == 25)
                        agreedDueDateTime = new DTM_DataType(getData[i], encodingChars, false);
                }
            }

            // Every repeating field is replaced with a fresh array, even when its position was
            // empty or absent, so these properties are non-null after parsing and have length zero
            // when nothing was found. If Parser runs again on the same object, these arrays are
            // overwritten, but empty single-valued positions keep their earlier values.
            primaryActivityProviderCodeName = dynamicprimaryActivityProviderCodeName.ToArray();
            editDateTime = dynamiceditDateTime.ToArray();
            originatorCodeName = dynamicoriginatorCodeName.ToArray();
            assignedDocumentAuthenticator = dynamicassignedDocumentAuthenticator.ToArray();
            transcriptionistCodeName = dynamictranscriptionistCodeName.ToArray();
            placerOrderNumber = dynamicplacerOrderNumber.ToArray();
            authenticationPersonTimeStampSet = dynamicauthenticationPersonTimeStampSet.ToArray();
            distributedCopiesCodeAndNameOfRecipientS = dynamicdistributedCopiesCodeAndNameOfRecipientS.ToArray();
            folderAssignment = dynamicfolderAssignment.ToArray();
            documentTitle = dynamicdocumentTitle.ToArray();
        }

        /// <summary>
        /// This operational method is responsible for building the string object.
        /// </summary>
        /// <param name="fieldSeperator">support field seperator</param>
        /// <param name="encodingChars">collection of supported encoded characters</param>
        /// <returns>a string built to represent overriding ToString method</returns>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // dirtyNest receives committed output, and cleanNest holds text not yet committed,
            // chiefly the separators of absent fields. Queued separators reach the output only
            // when a later field is written. As a result, trailing absent fields leave no trailing
            // separators, while absent fields in the middle keep their positions.
            StringBuilder dirtyNest = new StringBuilder();
            StringBuilder cleanNest = new StringBuilder();
            // Only the field separator goes between fields. encodingChars is passed on to each
            // datatype's ToString and supplies the repetition separator for repeating fields.
            char currentSeperator = fieldSeperator;
            // The segment name and one separator come first, so the first field follows it
            // directly without a separator of its own.
            dirtyNest.Append("TXA" + currentSeperator);

            // The is test works as a null check, because the property's declared type already
            // matches. No separator is written here, since one already follows the segment name.
            if (setIdTxa is SI_DataType)
            {
                cleanNest.Append(setIdTxa.ToString(encodingChars, false));
                dirtyNest.Append(cleanNest);
                // cleanNest is replaced with a new builder after every commit. Each field must
                // start with cleanNest holding only separators that are still pending.
                cleanNest = new StringBuilder();
            }
            else
            {
                // cleanNest is still empty at this point, so with no set ID nothing is added and
                // the output is just "TXA" plus one separator.
                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();
            }

            // Field 2 commits its separator in both branches. Even when every property is null,
            // the output therefore always contains "TXA" and at least two separators.
            if (documentType is CWE_DataType)
            {
                // The separator is written before the value, never after it, so a value is never
                // followed by a separator of its own.
                cleanNest.Append(currentSeperator);
                cleanNest.Append(documentType.ToString(encodingChars, false));
                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();
            }
            else
            {
                // Unlike most absent fields, this field's separator is committed at once instead
                // of being left pending.
                cleanNest.Append(currentSeperator);
                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();
            }

            // From field 3 on, an absent single-valued field only adds its separator to cleanNest.
            // A present field appends its own separator after any pending ones, then its text, and
            // commits everything together.
            if (documentContentPresentation is ID_DataType)
            {
                cleanNest.Append(currentSeperator);
                cleanNest.Append(documentContentPresentation.ToString(encodingChars, false));
                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();
            }
            else
            { cleanNest.Append(currentSeperator); }

            // Example: if fields 3, 4 and 5 are null and field 6 is set, three queued separators
            // plus field 6's own come before field 6's text, giving four separators after field 2.
            if (activityDateTime is DTM_DataType)
            {
                cleanNest.Append(currentSeperator);
                cleanNest.Append(activityDateTime.ToString(encodingChars, false));
                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();
            }
            else
            { cleanNest.Append(currentSeperator); }

            // A repeating field counts as present only when its array is non-null and has at least
            // one element. An empty array, which Parser produces for an empty position, is treated
            // like null and just queues one separator.
            if (primaryActivityProviderCodeName is XCN_DataType[] && primaryActivityProviderCodeName.Count() != 0)
            {
                // The pending separators and this field's own separator are committed before the
                // repetitions are built. cleanNest then starts empty, so its length shows whether
                // any repetition text has been written yet.
                cleanNest.Append(currentSeperator);
                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();

                foreach (XCN_DataType currentprimaryActivityProviderCodeName in primaryActivityProviderCodeName)
                {
                    // Repetitions are joined with encodingChars[REPETITION_SEPERATOR], the repetition separator, so
                    // encodingChars must have at least two entries. A repetition whose text is
                    // empty still gets its separator, so positions are kept.
                    if (cleanNest.Length != 0)
                        cleanNest.Append(encodingChars[REPETITION_SEPERATOR]);
                    // Each repetition is rendered by its own datatype with the same encoding
                    // characters and flag used for single fields. The elements are not
                    // null-checked, so every element of the array must be non-null.
                    cleanNest.Append(currentprimaryActivityProviderCodeName.ToString(encodingChars, false));
                }

                // Committing the joined repetitions leaves cleanNest empty, ready for the next
                // field's pending separators.
                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();
            }
            else
            { cleanNest.Append(currentSeperator); }

            if (originationDateTime is DTM_DataType)
            {
                cleanNest.Append(currentSeperator);
                cleanNest.Append(originationDateTime.ToString(encodingChars, false));
                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();
            }
            else
            { cleanNest.Append(currentSeperator); }

            if (transcriptionDateTime is DTM_DataType)
            {
                cleanNest.Append(currentSeperator);
                cleanNest.Append(transcriptionDateTime.ToString(encodingChars, false));
                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();
            }
            else
            { cleanNest.Append(currentSeperator); }

            // Example: with two repetitions rendered as A and B, the loop writes A. It then finds
            // text already in cleanNest and adds the repetition separator before B, giving A,
            // separator, B.
            if (editDateTime is DTM_DataType[] && editDateTime.Count() != 0)
            {
                cleanNest.Append(currentSeperator);
                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();

                foreach (DTM_DataType currenteditDateTime in editDateTime)
                {
                    // The test looks at the text built so far, not at the element's position. A
                    // leading repetition whose text is empty therefore adds nothing, and the next
                    // repetition gets no separator before it: rendered texts empty, then B, yield
                    // just B.
                    if (cleanNest.Length != 0)
                        cleanNest.Append(encodingChars[REPETITION_SEPERATOR]);
                    cleanNest.Append(currenteditDateTime.ToString(encodingChars, false));
                }

                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();
            }
            else
            { cleanNest.Append(currentSeperator); }

            // Fields 9, 10 and 11 repeat the same pattern with XCN elements. Each one that is null
            // or empty queues exactly one separator.
            if (originatorCodeName is XCN_DataType[] && originatorCodeName.Count() != 0)
            {
                cleanNest.Append(currentSeperator);
                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();

                foreach (XCN_DataType currentoriginatorCodeName in originatorCodeName)
                {
                    if (cleanNest.Length != 0)
                        cleanNest.Append(encodingChars[REPETITION_SEPERATOR]);
                    cleanNest.Append(currentoriginatorCodeName.ToString(encodingChars, false));
                }

                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();
            }
            else
            { cleanNest.Append(currentSeperator); }

            if (assignedDocumentAuthenticator is XCN_DataType[] && assignedDocumentAuthenticator.Count() != 0)
            {
                cleanNest.Append(currentSeperator);
                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();

                foreach (XCN_DataType currentassignedDocumentAuthenticator in assignedDocumentAuthenticator)
                {
                    if (cleanNest.Length != 0)
                        cleanNest.Append(encodingChars[REPETITION_SEPERATOR]);
                    cleanNest.Append(currentassignedDocumentAuthenticator.ToString(encodingChars, false));
                }

                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();
            }
            else
            { cleanNest.Append(currentSeperator); }

            if (transcriptionistCodeName is XCN_DataType[] && transcriptionistCodeName.Count() != 0)
            {
                cleanNest.Append(currentSeperator);
                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();

                foreach (XCN_DataType currenttranscriptionistCodeName in transcriptionistCodeName)
                {
                    if (cleanNest.Length != 0)
                        cleanNest.Append(encodingChars[REPETITION_SEPERATOR]);
                    cleanNest.Append(currenttranscriptionistCodeName.ToString(encodingChars, false));
                }

                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();
            }
            else
            { cleanNest.Append(currentSeperator); }

            // Field 12 commits its separator even when absent. Any separators queued for fields 3
            // through 11 therefore reach the output here, whatever comes after. Example: if fields
            // 3 through 12 are all null, ten separators are committed at this point.
            if (uniqueDocumentNumber is EI_DataType)
            {
                cleanNest.Append(currentSeperator);
                cleanNest.Append(uniqueDocumentNumber.ToString(encodingChars, false));
                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();
            }
            else
            {
                cleanNest.Append(currentSeperator);
                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();
            }

            // Fields 13 through 16 return to the pending rule. When absent, each queues one
            // separator, which is kept only if a later field is written.
            if (parentDocumentNumber is EI_DataType)
            {
                cleanNest.Append(currentSeperator);
                cleanNest.Append(parentDocumentNumber.ToString(encodingChars, false));
                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();
            }
            else
            { cleanNest.Append(currentSeperator); }

            // EI repetitions are joined in the same way as the XCN repetitions above; only the
            // element type differs.
            if (placerOrderNumber is EI_DataType[] && placerOrderNumber.Count() != 0)
            {
                cleanNest.Append(currentSeperator);
                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();

                foreach (EI_DataType currentplacerOrderNumber in placerOrderNumber)
                {
                    if (cleanNest.Length != 0)
                        cleanNest.Append(encodingChars[REPETITION_SEPERATOR]);
                    cleanNest.Append(currentplacerOrderNumber.ToString(encodingChars, false));
                }

                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();
            }
            else
            { cleanNest.Append(currentSeperator); }

            if (fillerOrderNumber is EI_DataType)
            {
                cleanNest.Append(currentSeperator);
                cleanNest.Append(fillerOrderNumber.ToString(encodingChars, false));
                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();
            }
            else
            { cleanNest.Append(currentSeperator); }

            if (uniqueDocumentFileName is ST_DataType)
            {
                cleanNest.Append(currentSeperator);
                cleanNest.Append(uniqueDocumentFileName.ToString(encodingChars, false));
                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();
            }
            else
            { cleanNest.Append(currentSeperator); }

            // Field 17 also commits its separator when absent, which sets the shortest possible
            // output. With every property null, the result is "TXA" followed by seventeen
            // separators, one before each of fields 1 through 17.
            if (documentCompletionStatus is ID_DataType)
            {
                cleanNest.Append(currentSeperator);
                cleanNest.Append(documentCompletionStatus.ToString(encodingChars, false));
                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();
            }
            else
            {
                cleanNest.Append(currentSeperator);
                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();
            }

            // From field 18 on, absent fields only queue separators, so they are left out unless a
            // later field is set. Example: with fields 18 and 19 null and field 20 set, two queued
            // separators plus field 20's own come before its text.
            if (documentConfidentialityStatus is ID_DataType)
            {
                cleanNest.Append(currentSeperator);
                cleanNest.Append(documentConfidentialityStatus.ToString(encodingChars, false));
                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();
            }
            else
            { cleanNest.Append(currentSeperator); }

            if (documentAvailabilityStatus is ID_DataType)
            {
                cleanNest.Append(currentSeperator);
                cleanNest.Append(documentAvailabilityStatus.ToString(encodingChars, false));
                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();
            }
            else
            { cleanNest.Append(currentSeperator); }

            if (documentStorageStatus is ID_DataType)
            {
                cleanNest.Append(currentSeperator);
                cleanNest.Append(documentStorageStatus.ToString(encodingChars, false));
                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();
            }
            else
            { cleanNest.Append(currentSeperator); }

            if (documentChangeReason is ST_DataType)
            {
                cleanNest.Append(currentSeperator);
                cleanNest.Append(documentChangeReason.ToString(encodingChars, false));
                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();
            }
            else
            { cleanNest.Append(currentSeperator); }

            // PPN repetitions for field 22 are joined like the other repeating fields, with an
            // empty array treated as absent.
            if (authenticationPersonTimeStampSet is PPN_DataType[] && authenticationPersonTimeStampSet.Count() != 0)
            {
                cleanNest.Append(currentSeperator);
                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();

                foreach (PPN_DataType currentauthenticationPersonTimeStampSet in authenticationPersonTimeStampSet)
                {
                    if (cleanNest.Length != 0)
                        cleanNest.Append(encodingChars[REPETITION_SEPERATOR]);
                    cleanNest.Append(currentauthenticationPersonTimeStampSet.ToString(encodingChars, false));
                }

                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();
            }
            else
            { cleanNest.Append(currentSeperator); }

            if (distributedCopiesCodeAndNameOfRecipientS is XCN_DataType[] && distributedCopiesCodeAndNameOfRecipientS.Count() != 0)
            {
                cleanNest.Append(currentSeperator);
                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();

                foreach (XCN_DataType currentdistributedCopiesCodeAndNameOfRecipientS in distributedCopiesCodeAndNameOfRecipientS)
                {
                    if (cleanNest.Length != 0)
                        cleanNest.Append(encodingChars[REPETITION_SEPERATOR]);
                    cleanNest.Append(currentdistributedCopiesCodeAndNameOfRecipientS.ToString(encodingChars, false));
                }

                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();
            }
            else
            { cleanNest.Append(currentSeperator); }

            if (folderAssignment is CWE_DataType[] && folderAssignment.Count() != 0)
            {
                cleanNest.Append(currentSeperator);
                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();

                foreach (CWE_DataType currentfolderAssignment in folderAssignment)
                {
                    if (cleanNest.Length != 0)
                        cleanNest.Append(encodingChars[REPETITION_SEPERATOR]);
                    cleanNest.Append(currentfolderAssignment.ToString(encodingChars, false));
                }

                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();
            }
            else
            { cleanNest.Append(currentSeperator); }

            // Field 25 is the last repeating field. Its ST repetitions follow the same joining
            // rule, including the handling of a leading empty repetition.
            if (documentTitle is ST_DataType[] && documentTitle.Count() != 0)
            {
                cleanNest.Append(currentSeperator);
                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();

                foreach (ST_DataType currentdocumentTitle in documentTitle)
                {
                    if (cleanNest.Length != 0)
                        cleanNest.Append(encodingChars[REPETITION_SEPERATOR]);
                    cleanNest.Append(currentdocumentTitle.ToString(encodingChars, false));
                }

                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();
            }
            else
            { cleanNest.Append(currentSeperator); }

            // Field 26 is the last position written. If it is null, its separator is only queued,
            // and nothing after it commits cleanNest.
            if (agreedDueDateTime is DTM_DataType)
            {
                cleanNest.Append(currentSeperator);
                cleanNest.Append(agreedDueDateTime.ToString(encodingChars, false));
                dirtyNest.Append(cleanNest);
                cleanNest = new StringBuilder();
            }
            else
            { cleanNest.Append(currentSeperator); }

            // Only dirtyNest is returned, so anything still in cleanNest, namely the separators of
            // trailing absent fields, is dropped. Example: with fields 18 through 26 all null, the
            // text ends right after field 17's value.
            return dirtyNest.ToString();
        }
    }
}
