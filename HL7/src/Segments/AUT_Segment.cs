/*
 * Holds the twelve fields of an AUT segment as typed objects and converts between them and
 * delimited text. Parser takes the array that RemoveSegHeadAndSplit returns and reads it by
 * position: it skips empty positions, builds one data-type object per field and splits AUT-11 and
 * AUT-12 at the repetition character into arrays. SegmentToString writes "AUT" and then the fields
 * in order. Separators for null fields wait in a pending builder and reach the output only when a
 * later field has a value. The constructors that take text pass it to SegmentParser, while the
 * parameterless one leaves every field null until it is set through the properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    /// <summary>
    /// Every field starts out null, and any field with no value stays null. For AUT-11 and AUT-12
    /// the writer treats null and an empty array the same way, as an empty field.
    /// </summary>
    public class AUT_Segment : Segment
    {
        /// <summary>
        /// AUT-1: authorizingPayorPlanId (CWE)
        /// </summary>
        private CWE_DataType _authorizingPayorPlanId;
        /// <summary>
        /// AUT-2: authorizingPayorCompanyId (CWE)
        /// </summary>
        private CWE_DataType _authorizingPayorCompanyId;
        /// <summary>
        /// AUT-3: authorizingPayorCompanyName (ST)
        /// </summary>
        private ST_DataType _authorizingPayorCompanyName;
        /// <summary>
        /// AUT-4: authorizationEffectiveDate (DTM)
        /// </summary>
        private DTM_DataType _authorizationEffectiveDate;
        /// <summary>
        /// AUT-5: authorizationExpirationDate (DTM)
        /// </summary>
        private DTM_DataType _authorizationExpirationDate;
        /// <summary>
        /// AUT-6: authorizationIdentifier (EI)
        /// </summary>
        private EI_DataType _authorizationIdentifier;
        /// <summary>
        /// AUT-7: reimbursementLimit (CP)
        /// </summary>
        private CP_DataType _reimbursementLimit;
        /// <summary>
        /// AUT-8: requestedNumberOfTreatments (CQ)
        /// </summary>
        private CQ_DataType _requestedNumberOfTreatments;
        /// <summary>
        /// AUT-9: authorizedNumberOfTreatments (CQ)
        /// </summary>
        private CQ_DataType _authorizedNumberOfTreatments;
        /// <summary>
        /// AUT-10: processDate (DTM)
        /// </summary>
        private DTM_DataType _processDate;
        /// <summary>
        /// AUT-11: requestedDisciplineS (CWE)
        /// </summary>
        private CWE_DataType[] _requestedDisciplineS;
        /// <summary>
        /// AUT-12: authorizedDisciplineS (CWE)
        /// </summary>
        private CWE_DataType[] _authorizedDisciplineS;

        #region Accessors

        /// <summary>
        /// The properties store and return the objects they are given with no checks. Parser and
        /// SegmentToString both go through these properties, not the backing fields, so code placed
        /// in a getter or setter would affect parsing and writing too.
        /// </summary>
        public CWE_DataType authorizingPayorPlanId
        {
            get
            {
                return _authorizingPayorPlanId;
            }
            set
            {
                _authorizingPayorPlanId = value;
            }
        }


        public CWE_DataType authorizingPayorCompanyId
        {
            get
            {
                return _authorizingPayorCompanyId;
            }
            set
            {
                _authorizingPayorCompanyId = value;
            }
        }


        public ST_DataType authorizingPayorCompanyName
        {
            get
            {
                return _authorizingPayorCompanyName;
            }
            set
            {
                _authorizingPayorCompanyName = value;
            }
        }


        public DTM_DataType authorizationEffectiveDate
        {
            get
            {
                return _authorizationEffectiveDate;
            }
            set
            {
                _authorizationEffectiveDate = value;
            }
        }


        public DTM_DataType authorizationExpirationDate
        {
            get
            {
                return _authorizationExpirationDate;
            }
            set
            {
                _authorizationExpirationDate = value;
            }
        }


        public EI_DataType authorizationIdentifier
        {
            get
            {
                return _authorizationIdentifier;
            }
            set
            {
                _authorizationIdentifier = value;
            }
        }


        public CP_DataType reimbursementLimit
        {
            get
            {
                return _reimbursementLimit;
            }
            set
            {
                _reimbursementLimit = value;
            }
        }


        public CQ_DataType requestedNumberOfTreatments
        {
            get
            {
                return _requestedNumberOfTreatments;
            }
            set
            {
                _requestedNumberOfTreatments = value;
            }
        }


        public CQ_DataType authorizedNumberOfTreatments
        {
            get
            {
                return _authorizedNumberOfTreatments;
            }
            set
            {
                _authorizedNumberOfTreatments = value;
            }
        }


        public DTM_DataType processDate
        {
            get
            {
                return _processDate;
            }
            set
            {
                _processDate = value;
            }
        }


        /// <summary>
        /// The setter keeps the caller's array reference, so later changes to its elements show up
        /// in the next SegmentToString. Assigning null or an empty array both make AUT-11 count as
        /// empty.
        /// </summary>
        public CWE_DataType[] requestedDisciplineS
        {
            get
            {
                return _requestedDisciplineS;
            }
            set
            {
                _requestedDisciplineS = value;
            }
        }


        /// <summary>
        /// Works the same way as requestedDisciplineS: the array reference is shared with the
        /// caller, and null or empty means AUT-12 is written as empty.
        /// </summary>
        public CWE_DataType[] authorizedDisciplineS
        {
            get
            {
                return _authorizedDisciplineS;
            }
            set
            {
                _authorizedDisciplineS = value;
            }
        }

        #endregion
        
        #region Constructors
        
        /// <summary>
        /// Constructor wtih no value initilization
        /// </summary>
        public AUT_Segment()
        : base()
        {
        
        }

        /// <summary>
        /// Constructor using default HL7 encode chars ("|", "^", "~", "\", "&amp;") from string
        /// str: "AUT^AUT|field1|field2^component12|field3..."
        /// </summary>
        /// <param name="str"></param>
        public AUT_Segment(string str) : base()
        {
            // The default separators are '|' for fields, then '^', '~', '\' and '&'. The writer
            // uses encodingChars[REPETITION_SEPERATOR] between repeated values.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Constructor using given field seperator and encodgin chars from given string
        /// </summary>
        public AUT_Segment(string str, char fieldSeperator, char[] encodingChars)
            : base()
        {
            // The caller's separators are passed on unchanged. When AUT-11 or AUT-12 has text,
            // Parser indexes encodingChars at REPETITION_SEPERATOR, so the array must be long
            // enough for that index. SegmentToString indexes it only when a repeating field holds
            // more than one item.
            SegmentParser(str, fieldSeperator, encodingChars);
        }
        #endregion

        /// <summary>
        /// Position i of the split array is read as AUT-(i+1), so index 0 is AUT-1 and index 11 is
        /// AUT-12. Any positions after index 11 match no branch and are dropped.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Repetitions are gathered here and turned into the AUT-11 and AUT-12 arrays only
            // after the whole field array has been read.
            List<CWE_DataType> requestedDisciplineSList = new List<CWE_DataType>();
            List<CWE_DataType> authorizedDisciplineSList = new List<CWE_DataType>();

            string[] strArr = RemoveSegHeadAndSplit(str, fieldSeperator);

            for (int i = 0; i < strArr.Length; i++)
            {
                // An empty position leaves its field as it was, which is null on a new segment, so
                // an empty string is never passed to a data-type constructor for a whole field.
                if (strArr[i] != "")
                {
                    // A repeating field's text is split at the repetition character, and each
                    // repetition becomes its own element.
                    if (i == 0)
                        authorizingPayorPlanId = new CWE_DataType(strArr[i], encodingChars);
                    else if (i == 1)
                        authorizingPayorCompanyId = new CWE_DataType(strArr[i], encodingChars);
                    else if (i == 2)
                        authorizingPayorCompanyName = new ST_DataType(strArr[i], encodingChars);
                    else if (i == 3)
                        authorizationEffectiveDate = new DTM_DataType(strArr[i], encodingChars);
                    else if (i == 4)
                        authorizationExpirationDate = new DTM_DataType(strArr[i], encodingChars);
                    else if (i == 5)
                        authorizationIdentifier = new EI_DataType(strArr[i], encodingChars);
                    else if (i == 6)
                        reimbursementLimit = new CP_DataType(strArr[i], encodingChars);
                    else if (i == 7)
                        requestedNumberOfTreatments = new CQ_DataType(strArr[i], encodingChars);
                    else if (i == 8)
                        authorizedNumberOfTreatments = new CQ_DataType(strArr[i], encodingChars);
                    else if (i == 9)
                        processDate = new DTM_DataType(strArr[i], encodingChars);
                    else if (i == 10)
                        foreach (string rep in strArr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            requestedDisciplineSList.Add(new CWE_DataType(rep, encodingChars));
                    else if (i == 11)
                        foreach (string rep in strArr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            authorizedDisciplineSList.Add(new CWE_DataType(rep, encodingChars));
                }
            }
            // Both arrays are assigned even when no repetition was read, so after parsing, AUT-11
            // and AUT-12 are empty arrays rather than null. With default characters, "a~b" gives
            // two elements, and "a~~b" gives three, the middle one built from "".
            requestedDisciplineS = requestedDisciplineSList.ToArray();
            authorizedDisciplineS = authorizedDisciplineSList.ToArray();

        }

        /// <summary>
        /// Returns "AUT", the field separator and the fields in order without their trailing
        /// empties. It uses the separators passed in here, not the ones the segment was parsed
        /// with.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder strRtn = new StringBuilder();
            // pending holds separators that have been decided on but not yet written. Each time a
            // field with a value is written, pending is appended to strRtn and replaced by a new
            // builder.
            StringBuilder pending = new StringBuilder();
            strRtn.Append("AUT" + fieldSeperator);
            // AUT-1 takes no separator of its own, because the one after "AUT" already precedes
            // it. When AUT-1 is null, nothing is written for it.
            if (authorizingPayorPlanId != null)
            {
                pending.Append(authorizingPayorPlanId.ToString(encodingChars));
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            if (authorizingPayorCompanyId != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(authorizingPayorCompanyId.ToString(encodingChars));
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                // A null AUT-2 writes its separator at once instead of leaving it in pending. The
                // result therefore always has at least two separators: "AUT||" when every field is
                // null, or "AUT|X|" when only AUT-1 is "X".
                pending.Append(fieldSeperator);
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            if (authorizingPayorCompanyName != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(authorizingPayorCompanyName.ToString(encodingChars));
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                // From AUT-3 on, a null field's separator only waits in pending. If only AUT-5 is
                // set, to "v", AUT-3 and AUT-4 leave "||" in pending and AUT-5 writes them with
                // its own separator, giving "AUT|||||v".
                pending.Append(fieldSeperator);
            }
            if (authorizationEffectiveDate != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(authorizationEffectiveDate.ToString(encodingChars));
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fieldSeperator);
            }
            if (authorizationExpirationDate != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(authorizationExpirationDate.ToString(encodingChars));
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fieldSeperator);
            }
            if (authorizationIdentifier != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(authorizationIdentifier.ToString(encodingChars));
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fieldSeperator);
            }
            if (reimbursementLimit != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(reimbursementLimit.ToString(encodingChars));
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fieldSeperator);
            }
            if (requestedNumberOfTreatments != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(requestedNumberOfTreatments.ToString(encodingChars));
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fieldSeperator);
            }
            if (authorizedNumberOfTreatments != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(authorizedNumberOfTreatments.ToString(encodingChars));
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fieldSeperator);
            }
            if (processDate != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(processDate.ToString(encodingChars));
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fieldSeperator);
            }
            // Count() is the LINQ extension, which is why System.Linq is imported. An empty array
            // is handled the same way as null.
            if (requestedDisciplineS != null && requestedDisciplineS.Count() > 0)
            {
                // The field separator and any deferred separators are written before the loop, so
                // pending starts the loop empty. The Length test then puts the repetition
                // character only between items: "|a~b" for two items with default characters.
                pending.Append(fieldSeperator);
                strRtn.Append(pending);
                pending = new StringBuilder();
                foreach (var item in this.requestedDisciplineS)
                {
                    if (pending.Length != 0)
                        pending.Append(encodingChars[REPETITION_SEPERATOR]);
                    pending.Append(item.ToString(encodingChars));
                }
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                // An absent AUT-11 adds its separator to pending like a null single field does, so
                // it is written only if AUT-12 has items.
                pending.Append(fieldSeperator);
            }
            if (authorizedDisciplineS != null && authorizedDisciplineS.Count() > 0)
            {
                pending.Append(fieldSeperator);
                strRtn.Append(pending);
                pending = new StringBuilder();
                foreach (var item in this.authorizedDisciplineS)
                {
                    if (pending.Length != 0)
                        pending.Append(encodingChars[REPETITION_SEPERATOR]);
                    pending.Append(item.ToString(encodingChars));
                }
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                // No field follows AUT-12, so anything left in pending here is discarded. This is
                // what keeps trailing empty fields out of the result.
                pending.Append(fieldSeperator);
            }
            // The text ends with the last field that has a value, or with AUT-2's separator when
            // no field after AUT-2 has one.
            return strRtn.ToString();
        }


    }

}
