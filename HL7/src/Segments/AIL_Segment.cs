using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
	/// <summary>
	/// AIL Segment - contains AIL, SI, PL, ID, CWE, DTM, NM, CNE
	/// </summary>
	public class AIL_Segment : Segment
	{	
		///<summary>
        ///SI
		///AIL.1
		///</summary>
        private SI_DataType _setIdAil;
		///<summary>
        ///ID
		///AIL.2
		///</summary>
        private ID_DataType _segmentActionCode;
		///<summary>
        ///PL[]
		///AIL.3
		///</summary>
        private PL_DataType[] _locationResourceId;
		///<summary>
        ///CWE
		///AIL.4
		///</summary>
        private CWE_DataType _locationTypeAil;
		///<summary>
        ///CWE
		///AIL.5
		///</summary>
        private CWE_DataType _locationGroup;
		///<summary>
        ///DTM
		///AIL.6
		///</summary>
        private DTM_DataType _startDateTime;
		///<summary>
        ///NM
		///AIL.7
		///</summary>
        private NM_DataType _startDateTimeOffset;
		///<summary>
        ///CNE
		///AIL.8
		///</summary>
        private CNE_DataType _startDateTimeOffsetUnits;
		///<summary>
        ///NM
		///AIL.9
		///</summary>
        private NM_DataType _duration;
		///<summary>
        ///CNE
		///AIL.10
		///</summary>
        private CNE_DataType _durationUnits;
		///<summary>
        ///CWE
		///AIL.11
		///</summary>
        private CWE_DataType _allowSubstitutionCode;
		///<summary>
        ///CWE
		///AIL.12
		///</summary>
        private CWE_DataType _fillerStatusCode;
		
		/////<summary>
        /////SI
		/////AIL.1
		/////</summary>
		public SI_DataType setIdAil { get { return _setIdAil; } set { _setIdAil = value; } }
		/////<summary>
        /////ID
		/////AIL.2
		/////</summary>
		public ID_DataType segmentActionCode { get { return _segmentActionCode; } set { _segmentActionCode = value; } }
		/////<summary>
        /////PL[]
		/////AIL.3
		/////</summary>
		public PL_DataType[] locationResourceId { get { return _locationResourceId; } set { _locationResourceId = value; } }
		/////<summary>
        /////CWE
		/////AIL.4
		/////</summary>
		public CWE_DataType locationTypeAil { get { return _locationTypeAil; } set { _locationTypeAil = value; } }
		/////<summary>
        /////CWE
		/////AIL.5
		/////</summary>
		public CWE_DataType locationGroup { get { return _locationGroup; } set { _locationGroup = value; } }
		/////<summary>
        /////DTM
		/////AIL.6
		/////</summary>
		public DTM_DataType startDateTime { get { return _startDateTime; } set { _startDateTime = value; } }
		/////<summary>
        /////NM
		/////AIL.7
		/////</summary>
		public NM_DataType startDateTimeOffset { get { return _startDateTimeOffset; } set { _startDateTimeOffset = value; } }
		/////<summary>
        /////CNE
		/////AIL.8
		/////</summary>
		public CNE_DataType startDateTimeOffsetUnits { get { return _startDateTimeOffsetUnits; } set { _startDateTimeOffsetUnits = value; } }
		/////<summary>
        /////NM
		/////AIL.9
		/////</summary>
		public NM_DataType duration { get { return _duration; } set { _duration = value; } }
		/////<summary>
        /////CNE
		/////AIL.10
		/////</summary>
		public CNE_DataType durationUnits { get { return _durationUnits; } set { _durationUnits = value; } }
		/////<summary>
        /////CWE
		/////AIL.11
		/////</summary>
		public CWE_DataType allowSubstitutionCode { get { return _allowSubstitutionCode; } set { _allowSubstitutionCode = value; } }
		/////<summary>
        /////CWE
		/////AIL.12
		/////</summary>
		public CWE_DataType fillerStatusCode { get { return _fillerStatusCode; } set { _fillerStatusCode = value; } }

        #region Constructors

        /// <summary>
        /// Empty Constructor
        /// </summary>
        public AIL_Segment()
        {
        }

        /// <summary>
        /// Construct AIL_Segment using default '|' and '^~\\&' as separators
        /// </summary>
        /// <param name="str">AIL Segment Text</param>
        public AIL_Segment(string str)
        {
            // The standard separators are used here, so text that declares other separators in its
            // header must go through the three-argument constructor instead.
            this.SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Construct AIL_Segment using supplied separators
        /// </summary>
        /// <param name="str">AIL Segment Text</param> 
        /// <param name="fieldSeperator">Field Separator</param>
        /// <param name="encodingChars">Encoding Characters</param>
        public AIL_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            // Parsing runs from the constructor, so every field is set before the caller sees the
            // object.
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }


        #endregion

        /// <summary>
        /// Occurs before __SegmentParser(). Splits str accordingly
        /// to create SegmentFields
        /// </summary>
        /// <param name="str">Segment String</param>
        /// <param name="fieldSeperator">Field Separator</param>
        /// <param name="encodingChars">Encoding Characters</param>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // The repeating field is collected in a list while parsing and becomes an array only
            // at the end, so the property is an empty array, never null, after parsing.
            List<PL_DataType> _locationResourceIdList = new List<PL_DataType>();
            // After the segment name is removed, index 0 holds AIL.1, so field AIL.n sits at index
            // n-1.
            string[] sF = RemoveSegHeadAndSplit(str, fieldSeperator);
                

            // Indexes past 11 are ignored, so extra trailing fields in the text are dropped
            // without error.
            for (int i = 0; i < sF.Length; ++i)
            {
                // An empty field leaves its property null, and the writer then emits only the bare
                // separator for it.
                if (sF[i] != "")
                {
                    // Each field gets the encoding characters so that its type can split its own
                    // components.
                    if (i == 0)
                        setIdAil = new SI_DataType(sF[i], encodingChars);

                    else if (i == 1)
                        segmentActionCode = new ID_DataType(sF[i], encodingChars);

                    else if (i == 2)
                        foreach (string rep in sF[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            _locationResourceIdList.Add(new PL_DataType(rep, encodingChars));

                    else if (i == 3)
                        locationTypeAil = new CWE_DataType(sF[i], encodingChars);

                    else if (i == 4)
                        locationGroup = new CWE_DataType(sF[i], encodingChars);

                    else if (i == 5)
                        startDateTime = new DTM_DataType(sF[i], encodingChars);

                    else if (i == 6)
                        startDateTimeOffset = new NM_DataType(sF[i], encodingChars);

                    else if (i == 7)
                        startDateTimeOffsetUnits = new CNE_DataType(sF[i], encodingChars);

                    else if (i == 8)
                        duration = new NM_DataType(sF[i], encodingChars);

                    else if (i == 9)
                        durationUnits = new CNE_DataType(sF[i], encodingChars);

                    else if (i == 10)
                        allowSubstitutionCode = new CWE_DataType(sF[i], encodingChars);

                    else if (i == 11)
                        fillerStatusCode = new CWE_DataType(sF[i], encodingChars);

                }//end if 
            }//end for
            // One PL value is added for each repeat in the field, so this array holds every
            // location after parsing.
            locationResourceId = _locationResourceIdList.ToArray();
        }//end Parser


        /// <summary>
        /// Occurs inside ToString(). Represents a single segment in textual form without
        /// segment terminating character
        /// </summary>
        /// <param name="fieldSeperator">Field Separator</param>
        /// <param name="encodingChars">Encoding Characters</param>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // sb holds the finished text, and sField holds the field being built together with any
            // separators still owed for null fields before it.
            StringBuilder sb = new StringBuilder();
            StringBuilder sField = new StringBuilder();

            char fs = fieldSeperator;

            // The separator after the name is written at once, so AIL.1 needs no leading separator
            // of its own.
            sb.Append("AIL" + fs);


            if (this.setIdAil != null)
            {
                sField.Append(this.setIdAil.ToString(encodingChars));
                // sField starts empty here, so this append only writes the AIL.1 value.
                sb.Append(sField);
                sField = new StringBuilder();
            }

            if (this.segmentActionCode != null)
            {
                sField.Append(fs);
                sField.Append(this.segmentActionCode.ToString(encodingChars));
                sb.Append(sField);
                sField = new StringBuilder();
            }
            else
            {
                //lose optional fields
                sField.Append(fs);
            }

            // An array that is null or empty is treated the same as a null single field.
            if (this.locationResourceId != null && this.locationResourceId.Count() != 0)
            {
                // The field separator is flushed into sb before the loop, so the repeat check
                // below only sees repeat values.
                sField.Append(fs);
                sb.Append(sField);
                sField = new StringBuilder();
                foreach (PL_DataType el in this.locationResourceId)
                {
                    // encodingChars[REPETITION_SEPERATOR] is the repetition separator, '~' by default, placed between
                    // values but not before the first.
                    if (sField.Length != 0)
                        sField.Append(encodingChars[REPETITION_SEPERATOR]);
                    // With two locations A and B the field comes out as A~B.
                    sField.Append(el.ToString(encodingChars));
                }
                sb.Append(sField);
                sField = new StringBuilder();
            }
            else
            {
                //lose optional fields
                sField.Append(fs);
            }

            if (this.locationTypeAil != null)
            {
                sField.Append(fs);
                sField.Append(this.locationTypeAil.ToString(encodingChars));
                sb.Append(sField);
                sField = new StringBuilder();
            }
            else
            {
                //lose optional fields
                sField.Append(fs);
            }

            if (this.locationGroup != null)
            {
                sField.Append(fs);
                sField.Append(this.locationGroup.ToString(encodingChars));
                sb.Append(sField);
                sField = new StringBuilder();
            }
            else
            {
                //lose optional fields
                sField.Append(fs);
            }

            if (this.startDateTime != null)
            {
                sField.Append(fs);
                sField.Append(this.startDateTime.ToString(encodingChars));
                sb.Append(sField);
                sField = new StringBuilder();
            }
            else
            {
                //lose optional fields
                sField.Append(fs);
            }

            if (this.startDateTimeOffset != null)
            {
                sField.Append(fs);
                sField.Append(this.startDateTimeOffset.ToString(encodingChars));
                sb.Append(sField);
                sField = new StringBuilder();
            }
            else
            {
                //lose optional fields
                sField.Append(fs);
            }

            if (this.startDateTimeOffsetUnits != null)
            {
                sField.Append(fs);
                sField.Append(this.startDateTimeOffsetUnits.ToString(encodingChars));
                sb.Append(sField);
                sField = new StringBuilder();
            }
            else
            {
                //lose optional fields
                sField.Append(fs);
            }

            if (this.duration != null)
            {
                sField.Append(fs);
                sField.Append(this.duration.ToString(encodingChars));
                sb.Append(sField);
                sField = new StringBuilder();
            }
            else
            {
                //lose optional fields
                sField.Append(fs);
            }

            if (this.durationUnits != null)
            {
                sField.Append(fs);
                sField.Append(this.durationUnits.ToString(encodingChars));
                sb.Append(sField);
                sField = new StringBuilder();
            }
            else
            {
                //lose optional fields
                sField.Append(fs);
            }

            if (this.allowSubstitutionCode != null)
            {
                sField.Append(fs);
                sField.Append(this.allowSubstitutionCode.ToString(encodingChars));
                sb.Append(sField);
                sField = new StringBuilder();
            }
            else
            {
                //lose optional fields
                sField.Append(fs);
            }

            if (this.fillerStatusCode != null)
            {
                sField.Append(fs);
                sField.Append(this.fillerStatusCode.ToString(encodingChars));
                sb.Append(sField);
                sField = new StringBuilder();
            }
            else
            {
                //lose optional fields
                sField.Append(fs);
            }



            // Separators owed for trailing null fields are still in sField and are never appended,
            // so trailing empty fields leave no trailing separators.
            return sb.ToString();
        }//end __SegmentToString()


    }//end ZZZ
}//end Namespace
