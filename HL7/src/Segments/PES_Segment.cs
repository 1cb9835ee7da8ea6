/*
 * Turns one PES segment's delimited text into typed properties and writes those properties back
 * out as delimited text. Parsing splits the segment into fields and maps each position to one
 * property: repeating fields become arrays with one element per repetition, and single-valued
 * fields become one object. Writing walks the same properties in the same order. A second buffer
 * holds field separators for empty fields and only adds them to the output once a later field has
 * content, so empty fields at the end add no separators. Both directions take the field separator
 * and encoding characters as parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

#pragma warning disable 1591

namespace HL7.Segments
{

    /// <summary>
    /// Reading a segment fills the properties in place, and writing it reads them back, so callers
    /// may set any property between the two steps.
    /// </summary>
    public class PES_Segment : Segment
    {
        /// <summary>
        /// Array-typed properties hold repeating fields. After Parser runs they are never null,
        /// only empty, and SegmentToString treats null and empty the same way.
        /// </summary>
        public XON_DataType[] senderOrganizationName { get; set; }

        public XCN_DataType[] senderIndividualName { get; set; }

        public XAD_DataType[] senderAddress { get; set; }

        public XTN_DataType[] senderTelephone { get; set; }

        /// <summary>
        /// Single-valued properties stay null when their field is empty or absent. SegmentToString
        /// then writes only a separator for them.
        /// </summary>
        public EI_DataType senderEventIdentifier { get; set; }

        public NM_DataType senderSequenceNumber { get; set; }

        public FT_DataType[] senderEventDescription { get; set; }

        public FT_DataType senderComment { get; set; }

        public DTM_DataType senderAwareDateTime { get; set; }

        public DTM_DataType eventReportDate { get; set; }

        public ID_DataType[] eventReportTimingType { get; set; }

        public ID_DataType eventReportSource { get; set; }

        public ID_DataType[] eventReportedTo { get; set; }

        /// <summary>
        /// Leaves every property null, so a segment built by hand and then written produces just
        /// the segment name and its first separator plus any fields that were set.
        /// </summary>
        public PES_Segment() { }

        /// <summary>
        /// Uses '|' as the field separator and the encoding characters in the order '^', '~', '\\',
        /// '&amp;'. Parser indexes that array with REPETITION_SEPERATOR, so a caller-supplied array
        /// must keep the same order.
        /// </summary>
        public PES_Segment(string str)
        {
            SegmentParser(str, '|', new[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// For messages with other delimiters, the raw text and delimiters go to the base class's
        /// SegmentParser unchanged.
        /// </summary>
        public PES_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        #region Overrides of Segment

        /// <summary>
        /// Fills the properties from one segment's text. Positions 0 to 12 of the split array each
        /// map to one property, and any later positions are read but ignored.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Each list gets one entry per repetition here, because a field is split on the
            // repetition character. Each repetition goes to its own data type constructor.
            var senderOrganizationName = new List<XON_DataType>();
            var senderIndividualName = new List<XCN_DataType>();
            var senderAddress = new List<XAD_DataType>();
            var senderTelephone = new List<XTN_DataType>();
            var senderEventDescription = new List<FT_DataType>();
            var eventReportTimingType = new List<ID_DataType>();
            var eventReportedTo = new List<ID_DataType>();

            // Index 0 of the result is the first data field, not the segment name, which is why
            // the branch for i == 0 fills senderOrganizationName.
            var pesArr = RemoveSegHeadAndSplit(str, fieldSeperator);

            // Non-repeating fields (positions 4, 5, 7, 8, 9 and 11) get the whole field text, so a
            // repetition character inside them is passed on to the data type constructor unsplit.
            for (var i = 0; i < pesArr.Length; i++)
            {
                // Empty fields are skipped entirely. A repeating field then adds nothing to its
                // list, and a single-valued property keeps its earlier value, which is null on a
                // fresh instance.
                if (pesArr[i] != "")
                {
                    // For example, the text "A~B" at position 0 with '~' as the repetition
                    // character yields two XON_DataType entries, built from "A" and "B".
                    if (i == 0)
                        foreach (string rep in pesArr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            senderOrganizationName.Add(new XON_DataType(rep, encodingChars, false));
                    else if (i == 1)
                        foreach (string rep in pesArr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            senderIndividualName.Add(new XCN_DataType(rep, encodingChars, false));
                    else if (i == 2)
                        foreach (string rep in pesArr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            senderAddress.Add(new XAD_DataType(rep, encodingChars, false));
                    else if (i == 3)
                        foreach (string rep in pesArr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            senderTelephone.Add(new XTN_DataType(rep, encodingChars, false));
                    else if (i == 4)
                        this.senderEventIdentifier = new EI_DataType(pesArr[i], encodingChars, false);
                    else if (i == 5)
                        this.senderSequenceNumber = new NM_DataType(pesArr[i], encodingChars, false);
                    else if (i == 6)
                        foreach (string rep in pesArr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            senderEventDescription.Add(new FT_DataType(rep, encodingChars, false));
                    else if (i == 7)
                        this.senderComment = new FT_DataType(pesArr[i], encodingChars, false);
                    else if (i == 8)
                        this.senderAwareDateTime = new DTM_DataType(pesArr[i], encodingChars, false);
                    else if (i == 9)
                        this.eventReportDate = new DTM_DataType(pesArr[i], encodingChars, false);
                    else if (i == 10)
                        foreach (string rep in pesArr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            eventReportTimingType.Add(new ID_DataType(rep, encodingChars, false));
                    else if (i == 11)
                        this.eventReportSource = new ID_DataType(pesArr[i], encodingChars, false);
                    else if (i == 12)
                        foreach (string rep in pesArr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            eventReportedTo.Add(new ID_DataType(rep, encodingChars, false));
                }
            }

            // The arrays are assigned after the loop, so a repeating property built from an empty
            // or missing field is an empty array rather than null.
            this.senderOrganizationName = senderOrganizationName.ToArray();
            this.senderIndividualName = senderIndividualName.ToArray();
            this.senderAddress = senderAddress.ToArray();
            this.senderTelephone = senderTelephone.ToArray();
            this.senderEventDescription = senderEventDescription.ToArray();
            this.eventReportTimingType = eventReportTimingType.ToArray();
            this.eventReportedTo = eventReportedTo.ToArray();
        }

        /// <summary>
        /// Builds the output in strBuilderSeg. strBuilderFld either holds the repetitions of the
        /// current field or holds the separators owed for empty fields. When a field has content,
        /// those owed separators are written first, followed by the field's own separator and
        /// value.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            var strBuilderSeg = new StringBuilder();

            var strBuilderFld = new StringBuilder();

            var fieldSep = fieldSeperator;

            // The separator after "PES" is the one that comes before the first field, so the first
            // field's branch adds none of its own.
            strBuilderSeg.Append("PES" + fieldSep);

            // Nothing is owed yet at this point, so the first append writes an empty buffer. When
            // this field is empty there is no else branch, because its separator is already
            // written.
            if (this.senderOrganizationName != null && this.senderOrganizationName.Count() != 0)
            {
                strBuilderSeg.Append(strBuilderFld);
                strBuilderFld = new StringBuilder();

                foreach (var fld in this.senderOrganizationName)
                {
                    // Repeats are joined with encodingChars[REPETITION_SEPERATOR] ('~' by default). The length check
                    // keeps a separator from going before the first repeat.
                    if (strBuilderFld.Length != 0)
                        strBuilderFld.Append(encodingChars[REPETITION_SEPERATOR]);

                    strBuilderFld.Append(fld.ToString(encodingChars, false));
                }

                strBuilderSeg.Append(strBuilderFld);

                strBuilderFld = new StringBuilder();
            }

            // For every later field, the branch that has content adds its own leading separator to
            // the owed ones and then writes them all. For example, with only senderSequenceNumber
            // = "5" set before field 7, four separators are owed by then, and the output so far
            // becomes "PES|" + "|||||5".
            if (this.senderIndividualName != null && this.senderIndividualName.Count() != 0)
            {
                strBuilderFld.Append(fieldSep);

                strBuilderSeg.Append(strBuilderFld);
                strBuilderFld = new StringBuilder();

                foreach (var fld in this.senderIndividualName)
                {
                    if (strBuilderFld.Length != 0)
                        strBuilderFld.Append(encodingChars[REPETITION_SEPERATOR]);

                    strBuilderFld.Append(fld.ToString(encodingChars, false));
                }

                strBuilderSeg.Append(strBuilderFld);

                strBuilderFld = new StringBuilder();
            }
            else
            {
                // Nothing is written for an empty field. Its separator waits in strBuilderFld
                // until a later field has content.
                strBuilderFld.Append(fieldSep);
            }

            if (this.senderAddress != null && this.senderAddress.Count() != 0)
            {
                strBuilderFld.Append(fieldSep);

                strBuilderSeg.Append(strBuilderFld);
                strBuilderFld = new StringBuilder();

                foreach (var fld in this.senderAddress)
                {
                    if (strBuilderFld.Length != 0)
                        strBuilderFld.Append(encodingChars[REPETITION_SEPERATOR]);

                    strBuilderFld.Append(fld.ToString(encodingChars, false));
                }

                strBuilderSeg.Append(strBuilderFld);

                strBuilderFld = new StringBuilder();
            }
            else
            {
                strBuilderFld.Append(fieldSep);
            }

            if (this.senderTelephone != null && this.senderTelephone.Count() != 0)
            {
                strBuilderFld.Append(fieldSep);

                strBuilderSeg.Append(strBuilderFld);
                strBuilderFld = new StringBuilder();

                foreach (var fld in this.senderTelephone)
                {
                    if (strBuilderFld.Length != 0)
                        strBuilderFld.Append(encodingChars[REPETITION_SEPERATOR]);

                    strBuilderFld.Append(fld.ToString(encodingChars, false));
                }

                strBuilderSeg.Append(strBuilderFld);

                strBuilderFld = new StringBuilder();
            }
            else
            {
                strBuilderFld.Append(fieldSep);
            }

            // A single-valued field is appended to the same buffer as the owed separators and its
            // own separator, so the three go out in one write.
            if (this.senderEventIdentifier != null)
            {
                strBuilderFld.Append(fieldSep);
                strBuilderFld.Append(this.senderEventIdentifier.ToString(encodingChars, false));

                strBuilderSeg.Append(strBuilderFld);

                strBuilderFld = new StringBuilder();
            }
            else
            {
                strBuilderFld.Append(fieldSep);
            }

            if (this.senderSequenceNumber != null)
            {
                strBuilderFld.Append(fieldSep);
                strBuilderFld.Append(this.senderSequenceNumber.ToString(encodingChars, false));

                strBuilderSeg.Append(strBuilderFld);

                strBuilderFld = new StringBuilder();
            }
            else
            {
                strBuilderFld.Append(fieldSep);
            }

            if (this.senderEventDescription != null && this.senderEventDescription.Count() != 0)
            {
                strBuilderFld.Append(fieldSep);

                strBuilderSeg.Append(strBuilderFld);
                strBuilderFld = new StringBuilder();

                foreach (var fld in this.senderEventDescription)
                {
                    if (strBuilderFld.Length != 0)
                        strBuilderFld.Append(encodingChars[REPETITION_SEPERATOR]);

                    strBuilderFld.Append(fld.ToString(encodingChars, false));
                }

                strBuilderSeg.Append(strBuilderFld);

                strBuilderFld = new StringBuilder();
            }
            else
            {
                strBuilderFld.Append(fieldSep);
            }

            if (this.senderComment != null)
            {
                strBuilderFld.Append(fieldSep);
                strBuilderFld.Append(this.senderComment.ToString(encodingChars, false));

                strBuilderSeg.Append(strBuilderFld);

                strBuilderFld = new StringBuilder();
            }
            else
            {
                strBuilderFld.Append(fieldSep);
            }

            if (this.senderAwareDateTime != null)
            {
                strBuilderFld.Append(fieldSep);
                strBuilderFld.Append(this.senderAwareDateTime.ToString(encodingChars, false));

                strBuilderSeg.Append(strBuilderFld);

                strBuilderFld = new StringBuilder();
            }
            else
            {
                strBuilderFld.Append(fieldSep);
            }

            if (this.eventReportDate != null)
            {
                strBuilderFld.Append(fieldSep);
                strBuilderFld.Append(this.eventReportDate.ToString(encodingChars, false));

                strBuilderSeg.Append(strBuilderFld);

                strBuilderFld = new StringBuilder();
            }
            else
            {
                // Unlike the other empty-field branches, this one writes the owed separators at
                // once. When eventReportDate is null, the output therefore always reaches that
                // field's position, whatever follows.
                strBuilderFld.Append(fieldSep);
                strBuilderSeg.Append(strBuilderFld);
                strBuilderFld = new StringBuilder();
            }

            // Repetitions are joined with the same length check as above, and the buffer is
            // cleared before the loop so that owed separators do not count as a first repetition.
            if (this.eventReportTimingType != null && this.eventReportTimingType.Count() != 0)
            {
                strBuilderFld.Append(fieldSep);

                strBuilderSeg.Append(strBuilderFld);
                strBuilderFld = new StringBuilder();

                foreach (var fld in this.eventReportTimingType)
                {
                    if (strBuilderFld.Length != 0)
                        strBuilderFld.Append(encodingChars[REPETITION_SEPERATOR]);

                    strBuilderFld.Append(fld.ToString(encodingChars, false));
                }

                strBuilderSeg.Append(strBuilderFld);

                strBuilderFld = new StringBuilder();
            }
            else
            {
                strBuilderFld.Append(fieldSep);
            }

            if (this.eventReportSource != null)
            {
                strBuilderFld.Append(fieldSep);
                strBuilderFld.Append(this.eventReportSource.ToString(encodingChars, false));

                strBuilderSeg.Append(strBuilderFld);

                strBuilderFld = new StringBuilder();
            }
            else
            {
                strBuilderFld.Append(fieldSep);
            }

            if (this.eventReportedTo != null && this.eventReportedTo.Count() != 0)
            {
                strBuilderFld.Append(fieldSep);

                strBuilderSeg.Append(strBuilderFld);
                strBuilderFld = new StringBuilder();

                foreach (var fld in this.eventReportedTo)
                {
                    if (strBuilderFld.Length != 0)
                        strBuilderFld.Append(encodingChars[REPETITION_SEPERATOR]);

                    strBuilderFld.Append(fld.ToString(encodingChars, false));
                }

                strBuilderSeg.Append(strBuilderFld);

                strBuilderFld = new StringBuilder();
            }
            else
            {
                // Separators owed by empty fields at the end are never written, because nothing
                // flushes strBuilderFld after the last field.
                strBuilderFld.Append(fieldSep);
            }

            // The result does not end with a segment terminator, so joining segments into a
            // message is left to the caller.
            return strBuilderSeg.ToString();
        }

        #endregion
    }
}
