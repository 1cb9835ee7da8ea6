/*
 * Holds a specialty as a name, a governing board, an eligible-or-certified flag and a
 * certification date, parsed from one delimited string and written back. The constructors send the
 * text through the base DataTypeParser to the Parser override, which assigns pieces by position.
 * DataTypeToString rebuilds the text and holds separators for absent parts until a later part is
 * written.
 */
using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    public class SPD_DataType : DataType
    {
        private ST_DataType specialtyNameField;
        private ST_DataType governingBoardField;
        private ID_DataType eligibleOrCertifiedField;
        private DT_DataType dateOfCertificationField;
        public ST_DataType specialtyName
        {
            get
            {
                return this.specialtyNameField;
            }
            set
            {
                this.specialtyNameField = value;
            }
        }
        public ST_DataType governingBoard
        {
            get
            {
                return this.governingBoardField;
            }
            set
            {
                this.governingBoardField = value;
            }
        }
        public ID_DataType eligibleOrCertified
        {
            get
            {
                return this.eligibleOrCertifiedField;
            }
            set
            {
                this.eligibleOrCertifiedField = value;
            }
        }
        public DT_DataType dateOfCertification
        {
            get
            {
                return this.dateOfCertificationField;
            }
            set
            {
                this.dateOfCertificationField = value;
            }
        }
        public SPD_DataType() : base()
        {
        }
        public SPD_DataType(string str, bool isSubcomponent) : base()
        {
            // The array is the HL7 default order of component, repetition, escape and subcomponent
            // characters.
            this.DataTypeParser(str, new char[] {'^', '~', '\\', '&'}, isSubcomponent);
        }
        public SPD_DataType(string str, char[] encodingChars, bool isSubcomponent) : base()
        {
            this.DataTypeParser(str, encodingChars, isSubcomponent);
        }
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            // The split uses every encoding character at once, not only this level's separator, so
            // a repetition, escape or subcomponent character also ends a piece. An empty piece
            // leaves its property null, and a fifth piece or any later one is ignored.
            string[] components = str.Split(encodingChars);
            for (int index = 0; index < components.Length; index++)
            {
                if (components[index] != "")
                {
                    // Each part is created with isSubcomponent true, so it splits on the
                    // subcomponent separator.
                    if (index == 0)
                        this.specialtyName = new ST_DataType(components[index], encodingChars, true);
                    else
                        if (index == 1)
                            this.governingBoard = new ST_DataType(components[index], encodingChars, true);
                        else
                            if (index == 2)
                                this.eligibleOrCertified = new ID_DataType(components[index], encodingChars, true);
                            else
                                if (index == 3)
                                    this.dateOfCertification = new DT_DataType(components[index], encodingChars, true);
                }
            }
        }
        /// <summary>
        /// pending collects separators for missing parts and is flushed into result only when a
        /// later part is present. Gaps inside the value keep their places, while trailing gaps
        /// disappear.
        /// </summary>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            System.Text.StringBuilder pending = new System.Text.StringBuilder();
            char separator = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            if (this.specialtyName != null)
            {
                pending.Append(this.specialtyName.ToString(encodingChars, true));
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            } else {
                // With no name, pending is empty here, so this adds nothing and the output begins
                // with the board's separator.
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            }
            if (this.governingBoard != null)
            {
                pending.Append(separator);
                pending.Append(this.governingBoard.ToString(encodingChars, true));
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            } else {
                // For example, at component level take name Cardiology, no board, flag Y and no
                // date. The board's separator waits here, and the flag adds another separator and
                // its value, then flushes both. This gives "Cardiology^^Y", and the date's
                // separator is dropped.
                pending.Append(separator);
            }
            if (this.eligibleOrCertified != null)
            {
                pending.Append(separator);
                pending.Append(this.eligibleOrCertified.ToString(encodingChars, true));
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            } else {
                pending.Append(separator);
            }
            if (this.dateOfCertification != null)
            {
                pending.Append(separator);
                pending.Append(this.dateOfCertification.ToString(encodingChars, true));
                result.Append(pending);
                pending = new System.Text.StringBuilder();
            } else {
                // This separator stays in pending and is never written, so a missing date adds no
                // trailing separator.
                pending.Append(separator);
            }
            return result.ToString();
        }
    }
}
