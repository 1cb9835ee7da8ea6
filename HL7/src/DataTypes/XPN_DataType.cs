/*
 * Holds a fifteen-position composite and converts it to and from delimited text. Parser splits on
 * the separator of its level and fills each position from its piece. Most positions become wrapper
 * objects parsed at subcomponent level, while positions 5 and 9 are stored as raw strings.
 * DataTypeToString writes the fifteen properties back in the same order, each wrapper rendered at
 * subcomponent level and joined by the separator of the requested level. Null properties between
 * set ones become empty positions, and null properties after the last set one add nothing.
 */
using System;
using System.Linq;
using System.Text;
using HL7;

namespace HL7.DataTypes
{
    public class XPN_DataType : DataType
    {
        #region "XPN_DataType private variables"

        /// <summary>
        /// Position 0, the only one written without a leading separator.
        /// </summary>
        private FN_DataType _familyName;

        private ST_DataType _givenName;

        private ST_DataType _secondAndFurtherGivenNamesOrInitialsThereof;

        private ST_DataType _suffixEGJrOrIii;

        private ST_DataType _prefixEGDr;

        /// <summary>
        /// Position 5 is a plain string: Parser stores the piece as is and DataTypeToString appends
        /// it directly, with no nested parse or ToString call.
        /// </summary>
        private string _degreeEGMd;

        private ID_DataType _nameTypeCode;

        private ID_DataType _nameRepresentationCode;

        private CWE_DataType _nameContext;

        /// <summary>
        /// Position 9, stored and written as a raw string like _degreeEGMd.
        /// </summary>
        private string _nameValidityRange;

        private ID_DataType _nameAssemblyOrder;

        /// <summary>
        /// Positions 11 and 12 are DTM_DataType values, whose Parser keeps only the text before the
        /// first encoding character of its piece.
        /// </summary>
        private DTM_DataType _effectiveDate;

        private DTM_DataType _expirationDate;

        private ST_DataType _professionalSuffix;

        private ST_DataType _calledBy;

        #endregion

        #region "XPN_DataType public properties"

        ///<summary>
        ///<para>familyName</para>
        ///</summary>
        public FN_DataType familyName
        {
            get { return _familyName; }
            set { _familyName = value; }
        }


        ///<summary>
        ///<para>givenName</para>
        ///</summary>
        public ST_DataType givenName
        {
            get { return _givenName; }
            set { _givenName = value; }
        }


        ///<summary>
        ///<para>secondAndFurtherGivenNamesOrInitialsThereof</para>
        ///</summary>
        public ST_DataType secondAndFurtherGivenNamesOrInitialsThereof
        {
            get { return _secondAndFurtherGivenNamesOrInitialsThereof; }
            set { _secondAndFurtherGivenNamesOrInitialsThereof = value; }
        }


        ///<summary>
        ///<para>suffixEGJrOrIii</para>
        ///</summary>
        public ST_DataType suffixEGJrOrIii
        {
            get { return _suffixEGJrOrIii; }
            set { _suffixEGJrOrIii = value; }
        }


        ///<summary>
        ///<para>prefixEGDr</para>
        ///</summary>
        public ST_DataType prefixEGDr
        {
            get { return _prefixEGDr; }
            set { _prefixEGDr = value; }
        }


        ///<summary>
        ///<para>degreeEGMd</para>
        ///</summary>
        public string degreeEGMd
        {
            get { return _degreeEGMd; }
            set { _degreeEGMd = value; }
        }


        ///<summary>
        ///<para>nameTypeCode</para>
        ///</summary>
        public ID_DataType nameTypeCode
        {
            get { return _nameTypeCode; }
            set { _nameTypeCode = value; }
        }


        ///<summary>
        ///<para>nameRepresentationCode</para>
        ///</summary>
        public ID_DataType nameRepresentationCode
        {
            get { return _nameRepresentationCode; }
            set { _nameRepresentationCode = value; }
        }


        ///<summary>
        ///<para>nameContext</para>
        ///</summary>
        public CWE_DataType nameContext
        {
            get { return _nameContext; }
            set { _nameContext = value; }
        }


        ///<summary>
        ///<para>nameValidityRange</para>
        ///</summary>
        public string nameValidityRange
        {
            get { return _nameValidityRange; }
            set { _nameValidityRange = value; }
        }


        ///<summary>
        ///<para>nameAssemblyOrder</para>
        ///</summary>
        public ID_DataType nameAssemblyOrder
        {
            get { return _nameAssemblyOrder; }
            set { _nameAssemblyOrder = value; }
        }


        ///<summary>
        ///<para>effectiveDate</para>
        ///</summary>
        public DTM_DataType effectiveDate
        {
            get { return _effectiveDate; }
            set { _effectiveDate = value; }
        }


        ///<summary>
        ///<para>expirationDate</para>
        ///</summary>
        public DTM_DataType expirationDate
        {
            get { return _expirationDate; }
            set { _expirationDate = value; }
        }


        ///<summary>
        ///<para>professionalSuffix</para>
        ///</summary>
        public ST_DataType professionalSuffix
        {
            get { return _professionalSuffix; }
            set { _professionalSuffix = value; }
        }


        ///<summary>
        ///<para>calledBy</para>
        ///</summary>
        public ST_DataType calledBy
        {
            get { return _calledBy; }
            set { _calledBy = value; }
        }


        #endregion
        #region "XPN_DataType constructors"
        public XPN_DataType()
        {
        }

        /// <summary>
        /// Uses the default encoding array shown; the separator indices select from it.
        /// </summary>
        public XPN_DataType(string str, bool isSubcomponent)
            : this(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent)
        {

        }

        public XPN_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
        /// <summary>
        /// Defaults to component level, so the input is split on
        /// encodingChars[COMPONENT_SEPERATOR].
        /// </summary>
        public XPN_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }
        #endregion

        #region "XPN_DataType Parser"
        /// <summary>
        /// Splits only on the separator DataTypeToString writes for this level ('&amp;' as a
        /// subcomponent, '^' otherwise), so a family name with subcomponents stays in one piece.
        /// Empty pieces are skipped and leave their property unchanged, usually null.
        /// Pieces past index 14 are ignored.
        /// </summary>
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            // String.Split with one char keeps empty entries, so indices match positions: "^G"
            // gives ["", "G"] and sets givenName but not familyName.
            string[] strArray = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            for (int num = 0; num < strArray.Length; num++)
            {
                // A property that is already set keeps its value when its piece is skipped; on a
                // new instance it stays null and later renders as an empty position.
                if (strArray[num] != "")
                {
                    // This if-else chain maps piece index to property; adding a position needs a
                    // branch here and a matching block at the same place in DataTypeToString so
                    // the two stay in step.
                    if (num == 0)
                    {
                        // Each wrapper is built with isSubcomponent true, so its own Parser
                        // receives the whole piece at subcomponent level.
                        familyName = new FN_DataType(strArray[num], encodingChars, true);
                    }
                    else if (num == 1)
                    {
                        givenName = new ST_DataType(strArray[num], encodingChars, true);
                    }
                    else if (num == 2)
                    {
                        secondAndFurtherGivenNamesOrInitialsThereof = new ST_DataType(strArray[num], encodingChars, true);
                    }
                    else if (num == 3)
                    {
                        suffixEGJrOrIii = new ST_DataType(strArray[num], encodingChars, true);
                    }
                    else if (num == 4)
                    {
                        prefixEGDr = new ST_DataType(strArray[num], encodingChars, true);
                    }
                    else if (num == 5)
                    {
                        // Stored without parsing; encodingChars play no part for this position.
                        degreeEGMd = strArray[num];
                    }
                    else if (num == 6)
                    {
                        nameTypeCode = new ID_DataType(strArray[num], encodingChars, true);
                    }
                    else if (num == 7)
                    {
                        nameRepresentationCode = new ID_DataType(strArray[num], encodingChars, true);
                    }
                    else if (num == 8)
                    {
                        // The CWE piece is likewise handed over whole at subcomponent level.
                        nameContext = new CWE_DataType(strArray[num], encodingChars, true);
                    }
                    else if (num == 9)
                    {
                        // Raw string again, stored as the piece stands.
                        nameValidityRange = strArray[num];
                    }
                    else if (num == 10)
                    {
                        nameAssemblyOrder = new ID_DataType(strArray[num], encodingChars, true);
                    }
                    else if (num == 11)
                    {
                        // A piece such as "abc&def" here would keep only "abc", because
                        // DTM_DataType splits on every encoding character.
                        effectiveDate = new DTM_DataType(strArray[num], encodingChars, true);
                    }
                    else if (num == 12)
                    {
                        // expirationDate is filled from position 12 by the same DTM_DataType
                        // parsing.
                        expirationDate = new DTM_DataType(strArray[num], encodingChars, true);
                    }
                    else if (num == 13)
                    {
                        // Positions 13 and 14 are ST_DataType pieces built at subcomponent level.
                        professionalSuffix = new ST_DataType(strArray[num], encodingChars, true);
                    }
                    else if (num == 14)
                    {
                        calledBy = new ST_DataType(strArray[num], encodingChars, true);
                    }
                }
            }
        }
        #endregion

        #region "XPN_DataType ToString"
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            // sw collects the finished output; sb holds the separators of null positions until a
            // later non-null position appends them to sw, so a separator is emitted only when
            // something follows it.
            StringBuilder sw = new StringBuilder();
            StringBuilder sb = new StringBuilder();
            char thisfield;

            // The level flag chooses only the joining separator here; every nested wrapper is
            // rendered with true.
            thisfield = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];

            if (familyName != null)
            {
                // When familyName is null nothing is written, and the next set position's
                // separators mark position 0 as empty.
                sb.Append(familyName.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            if (givenName != null)
            {
                sb.Append(thisfield);
                sb.Append(givenName.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // Trace with familyName "F", givenName null and
                // secondAndFurtherGivenNamesOrInitialsThereof "M": sw is "F", this separator waits
                // in sb, the next block adds a second separator and "M", and sw becomes F, two
                // separators, M.
                sb.Append(thisfield);
            }
            if (secondAndFurtherGivenNamesOrInitialsThereof != null)
            {
                sb.Append(thisfield);
                sb.Append(secondAndFurtherGivenNamesOrInitialsThereof.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(thisfield);
            }
            if (suffixEGJrOrIii != null)
            {
                sb.Append(thisfield);
                sb.Append(suffixEGJrOrIii.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(thisfield);
            }
            if (prefixEGDr != null)
            {
                sb.Append(thisfield);
                sb.Append(prefixEGDr.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(thisfield);
            }
            // A raw string that is empty but not null still counts as set, so it adds a separator
            // and flushes any pending ones.
            if (degreeEGMd != null)
            {
                sb.Append(thisfield);
                // Appended verbatim, with no nested rendering, so the text goes out exactly as
                // stored.
                sb.Append(degreeEGMd);
                sw.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(thisfield);
            }
            // A non-null wrapper counts as set even if its rendering is empty, so it still flushes
            // the pending separators.
            if (nameTypeCode != null)
            {
                sb.Append(thisfield);
                sb.Append(nameTypeCode.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(thisfield);
            }
            if (nameRepresentationCode != null)
            {
                sb.Append(thisfield);
                sb.Append(nameRepresentationCode.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(thisfield);
            }
            if (nameContext != null)
            {
                sb.Append(thisfield);
                sb.Append(nameContext.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // A missing nameContext leaves its separator pending like any other null position.
                sb.Append(thisfield);
            }
            if (nameValidityRange != null)
            {
                sb.Append(thisfield);
                // Appended verbatim like degreeEGMd.
                sb.Append(nameValidityRange);
                sw.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(thisfield);
            }
            if (nameAssemblyOrder != null)
            {
                sb.Append(thisfield);
                sb.Append(nameAssemblyOrder.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(thisfield);
            }
            if (effectiveDate != null)
            {
                sb.Append(thisfield);
                // Dates go through DTM_DataType, whose DataTypeToString gives the stored string or
                // an empty string.
                sb.Append(effectiveDate.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(thisfield);
            }
            if (expirationDate != null)
            {
                sb.Append(thisfield);
                sb.Append(expirationDate.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(thisfield);
            }
            if (professionalSuffix != null)
            {
                sb.Append(thisfield);
                sb.Append(professionalSuffix.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(thisfield);
            }
            // Position 14 is the last one Parser fills and the last one written.
            if (calledBy != null)
            {
                sb.Append(thisfield);
                sb.Append(calledBy.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // If calledBy is null, this separator and any others still in sb are discarded, so
                // the output ends at the last set position.
                sb.Append(thisfield);
            }
            // All fifteen properties null gives an empty string; all set adds fourteen separators
            // of its own between fifteen renderings.
            return sw.ToString();
        }
        #endregion
    }
}
