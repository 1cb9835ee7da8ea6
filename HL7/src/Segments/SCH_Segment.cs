/*
 * Parses and rebuilds the SCH segment of an HL7 message as a set of typed properties. Parser takes
 * the fields returned by RemoveSegHeadAndSplit and maps each position from 0 to 26 onto one
 * property. Repeating fields are split on the repetition character into arrays. SegmentToString
 * walks the same properties in the same order: it writes "SCH" and the field separator, then each
 * value with its separators, joining array entries with the repetition character. The string
 * constructors pass the text to the base SegmentParser along with a field separator and encoding
 * characters, either the defaults or ones the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    /// <summary>
    /// Single-valued fields hold one data type object or null. Repeating fields hold arrays, which
    /// Parser always assigns, possibly empty.
    /// </summary>
    public class SCH_Segment : Segment
    {
        #region Properties

        /// <summary>
        /// placerAppointmentId is written directly after "SCH" and the field separator, so it is
        /// the first field, and each property below is one position further on; Parser's index i
        /// and the block order in SegmentToString must stay in step with this list.
        /// </summary>
        public EI_DataType placerAppointmentId { get; set; }
        public EI_DataType fillerAppointmentId { get; set; }
        public NM_DataType occurrenceNumber { get; set; }
        public EI_DataType placerGroupNumber { get; set; }
        public CWE_DataType scheduleId { get; set; }
        public CWE_DataType eventReason { get; set; }
        public CWE_DataType appointmentReason { get; set; }
        public CWE_DataType appointmentType { get; set; }
        /// <summary>
        /// Kept as raw field text with no data type parsing: Parser copies it as is and
        /// SegmentToString writes it back unchanged, so any component characters inside it pass
        /// through untouched.
        /// </summary>
        public string appointmentDuration { get; set; }
        public CNE_DataType appointmentDurationUnits { get; set; }
        /// <summary>
        /// Also raw text, handled the same way as appointmentDuration.
        /// </summary>
        public string appointmentTimingQuantity { get; set; }
        /// <summary>
        /// A repeating field: Parser splits its text on the repetition character and stores one
        /// XCN_DataType per repetition, in order.
        /// </summary>
        public XCN_DataType[] placerContactPerson { get; set; }
        public XTN_DataType placerContactPhoneNumber { get; set; }
        /// <summary>
        /// Repeating, like placerContactPerson, with one XAD_DataType per repetition.
        /// </summary>
        public XAD_DataType[] placerContactAddress { get; set; }
        public PL_DataType placerContactLocation { get; set; }
        public XCN_DataType[] fillerContactPerson { get; set; }
        public XTN_DataType fillerContactPhoneNumber { get; set; }
        public XAD_DataType[] fillerContactAddress { get; set; }
        public PL_DataType fillerContactLocation { get; set; }
        public XCN_DataType[] enteredByPerson { get; set; }
        public XTN_DataType[] enteredByPhoneNumber { get; set; }
        public PL_DataType enteredByLocation { get; set; }
        public EI_DataType parentPlacerAppointmentId { get; set; }
        public EI_DataType parentFillerAppointmentId { get; set; }
        public CWE_DataType fillerStatusCode { get; set; }
        /// <summary>
        /// Repeating order identifiers, one EI_DataType per repetition; with fillerOrderNumber this
        /// is one of the last two fields written.
        /// </summary>
        public EI_DataType[] placerOrderNumber { get; set; }
        public EI_DataType[] fillerOrderNumber { get; set; }

        #endregion

        #region Constuctors

        /// <summary>
        /// Leaves every property null, arrays included, so SegmentToString has no field values to
        /// write until properties are set.
        /// </summary>
        public SCH_Segment()
        {
        }

        /// <summary>
        /// The position of each character in this array is what indexes such as
        /// REPETITION_SEPERATOR pick out, so the order of the four characters matters.
        /// </summary>
        public SCH_Segment(string str)
        {
            //The default seperator to parse a segment string
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// encodingChars must be ordered like the default array, because the parsing and writing
        /// code index into it by position rather than searching it.
        /// </summary>
        public SCH_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            //Seperator to parse a segment string
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// A scalar property is assigned only when its field text is non-empty, so an empty field
        /// leaves that property as it was (null on a new instance). Fields past index 26 match no
        /// branch and are ignored.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Repetitions are gathered in these lists during the loop and turned into arrays only
            // after it, once every repetition of each field has been read.
            var placerContactPerson = new List<XCN_DataType>();
            var placerContactAddress = new List<XAD_DataType>();
            var fillerContactPerson = new List<XCN_DataType>();
            var fillerContactAddress = new List<XAD_DataType>();
            var enteredByPerson = new List<XCN_DataType>();
            var enteredByPhoneNumber = new List<XTN_DataType>();
            var placerOrderNumber = new List<EI_DataType>();
            var fillerOrderNumber = new List<EI_DataType>();

            // The segment head is removed, so parts[0] is the first SCH field and lines up with
            // placerAppointmentId.
            var parts = RemoveSegHeadAndSplit(str, fieldSeperator);

            for (var i = 0; i < parts.Length; i++)
            {
                // Empty fields are skipped. For example, "SCH|A||3" sets placerAppointmentId from
                // "A" and occurrenceNumber from "3", and leaves fillerAppointmentId null.
                if (parts[i] != "")
                {
                    // Each index selects one property. Indexes 8 and 10 are copied as raw strings.
                    // The repeating fields (11, 13, 15, 17, 19, 20, 25 and 26) are split on
                    // encodingChars[REPETITION_SEPERATOR], with one data type object per piece, so
                    // "X~Y" with the default set adds two entries.
                    if (i == 0) placerAppointmentId = new EI_DataType(parts[i], encodingChars);
                    else if (i == 1) fillerAppointmentId = new EI_DataType(parts[i], encodingChars);
                    else if (i == 2) occurrenceNumber = new NM_DataType(parts[i], encodingChars);
                    else if (i == 3) placerGroupNumber = new EI_DataType(parts[i], encodingChars);
                    else if (i == 4) scheduleId = new CWE_DataType(parts[i], encodingChars);
                    else if (i == 5) eventReason = new CWE_DataType(parts[i], encodingChars);
                    else if (i == 6) appointmentReason = new CWE_DataType(parts[i], encodingChars);
                    else if (i == 7) appointmentType = new CWE_DataType(parts[i], encodingChars);
                    else if (i == 8) appointmentDuration = parts[i];
                    else if (i == 9) appointmentDurationUnits = new CNE_DataType(parts[i], encodingChars);
                    else if (i == 10) appointmentTimingQuantity = parts[i];
                    else if (i == 11) foreach (string rep in parts[i].Split(encodingChars[REPETITION_SEPERATOR])) placerContactPerson.Add(new XCN_DataType(rep, encodingChars));
                    else if (i == 12) placerContactPhoneNumber = new XTN_DataType(parts[i], encodingChars);
                    else if (i == 13) foreach (string rep in parts[i].Split(encodingChars[REPETITION_SEPERATOR])) placerContactAddress.Add(new XAD_DataType(rep, encodingChars));
                    else if (i == 14) placerContactLocation = new PL_DataType(parts[i], encodingChars);
                    else if (i == 15) foreach (string rep in parts[i].Split(encodingChars[REPETITION_SEPERATOR])) fillerContactPerson.Add(new XCN_DataType(rep, encodingChars));
                    else if (i == 16) fillerContactPhoneNumber = new XTN_DataType(parts[i], encodingChars);
                    else if (i == 17) foreach (string rep in parts[i].Split(encodingChars[REPETITION_SEPERATOR])) fillerContactAddress.Add(new XAD_DataType(rep, encodingChars));
                    else if (i == 18) fillerContactLocation = new PL_DataType(parts[i], encodingChars);
                    else if (i == 19) foreach (string rep in parts[i].Split(encodingChars[REPETITION_SEPERATOR])) enteredByPerson.Add(new XCN_DataType(rep, encodingChars));
                    else if (i == 20) foreach (string rep in parts[i].Split(encodingChars[REPETITION_SEPERATOR])) enteredByPhoneNumber.Add(new XTN_DataType(rep, encodingChars));
                    else if (i == 21) enteredByLocation = new PL_DataType(parts[i], encodingChars);
                    else if (i == 22) parentPlacerAppointmentId = new EI_DataType(parts[i], encodingChars);
                    else if (i == 23) parentFillerAppointmentId = new EI_DataType(parts[i], encodingChars);
                    else if (i == 24) fillerStatusCode = new CWE_DataType(parts[i], encodingChars);
                    else if (i == 25) foreach (string rep in parts[i].Split(encodingChars[REPETITION_SEPERATOR])) placerOrderNumber.Add(new EI_DataType(rep, encodingChars));
                    else if (i == 26) foreach (string rep in parts[i].Split(encodingChars[REPETITION_SEPERATOR])) fillerOrderNumber.Add(new EI_DataType(rep, encodingChars));
                }
            }

            // All eight arrays are replaced even when no repetition was read. After parsing they
            // are empty rather than null, and any arrays set before the parse are discarded.
            this.placerContactPerson = placerContactPerson.ToArray();
            this.placerContactAddress = placerContactAddress.ToArray();
            this.fillerContactPerson = fillerContactPerson.ToArray();
            this.fillerContactAddress = fillerContactAddress.ToArray();
            this.enteredByPerson = enteredByPerson.ToArray();
            this.enteredByPhoneNumber = enteredByPhoneNumber.ToArray();
            this.placerOrderNumber = placerOrderNumber.ToArray();
            this.fillerOrderNumber = fillerOrderNumber.ToArray();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the segment text from the properties. returnSegmentString holds committed text,
        /// and sb holds text not yet committed. For an absent field a separator is added to sb;
        /// when a later field is present, its separator and value are appended to sb and the whole
        /// buffer is copied over. The held separators keep each later field at its proper position.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            var returnSegmentString = new StringBuilder();
            // After each copy, sb is replaced with a new builder, so committed text is never
            // copied a second time.
            var sb = new StringBuilder();
            var fs = fieldSeperator;

            // The head and one separator are written up front, so placerAppointmentId needs no
            // leading separator of its own.
            returnSegmentString.Append("SCH" + fs);

            //Placer appointment ID
            if (this.placerAppointmentId != null)
            {
                // Nothing is added to sb when placerAppointmentId is null, because the separator
                // already written after "SCH" stands for that empty first field.
                sb.Append(this.placerAppointmentId.ToString(encodingChars));
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
            }

            //Filler appointment ID
            if (this.fillerAppointmentId != null)
            {
                // Each present field starts with its own separator, appended after any separators
                // still held in sb for earlier empty fields.
                sb.Append(fs);
                sb.Append(this.fillerAppointmentId.ToString(encodingChars));
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // The separator for the empty field is held in sb, not yet committed.
                sb.Append(fs);
            }

            //Occurrence number
            if (this.occurrenceNumber != null)
            {
                // Trace with only occurrenceNumber set to 5: the null filler ID leaves "|" in sb,
                // this block makes sb "||5", and appending that to "SCH|" gives "SCH|||5", which
                // puts 5 in the third field.
                sb.Append(fs);
                sb.Append(this.occurrenceNumber.ToString(encodingChars));
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fs);
            }

            //Placer group number
            if (this.placerGroupNumber != null)
            {
                sb.Append(fs);
                sb.Append(this.placerGroupNumber.ToString(encodingChars));
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fs);
            }

            //Schedule ID
            if (this.scheduleId != null)
            {
                sb.Append(fs);
                // Each data type is given the same encodingChars used here for its own formatting.
                sb.Append(this.scheduleId.ToString(encodingChars));
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fs);
            }

            //Event reason
            if (this.eventReason != null)
            {
                sb.Append(fs);
                sb.Append(this.eventReason.ToString(encodingChars));
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fs);
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
            }

            //Appointment reason
            if (this.appointmentReason != null)
            {
                sb.Append(fs);
                sb.Append(this.appointmentReason.ToString(encodingChars));
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fs);
            }

            //Appointment type
            if (this.appointmentType != null)
            {
                sb.Append(fs);
                sb.Append(this.appointmentType.ToString(encodingChars));
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fs);
            }

            //Appointment duration
            if (this.appointmentDuration != null)
            {
                sb.Append(fs);
                // Only null is tested, so an empty string set from outside still counts as present
                // and produces a separator followed by nothing.
                sb.Append(this.appointmentDuration);
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fs);
            }

            //Appointment duration units
            if (this.appointmentDurationUnits != null)
            {
                sb.Append(fs);
                sb.Append(this.appointmentDurationUnits.ToString(encodingChars));
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fs);
            }

            //Appointment timing quantity
            if (this.appointmentTimingQuantity != null)
            {
                sb.Append(fs);
                sb.Append(this.appointmentTimingQuantity);
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fs);
            }

            //Placer contact person
            if (this.placerContactPerson != null && this.placerContactPerson.Count() != 0)
            {
                // For a repeating field, the field separator and any held separators are committed
                // first. That leaves sb empty, so the loop below can use sb.Length to tell whether
                // a repetition character is needed.
                sb.Append(fs);
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
                foreach (var element in this.placerContactPerson)
                {
                    // Repetitions are joined with encodingChars[REPETITION_SEPERATOR]. For example, two names "A" and
                    // "B" are written as "A~B" with the default set.
                    if (sb.Length != 0) sb.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb.Append(element.ToString(encodingChars));
                }
                // The joined repetitions are committed and sb is reset, so the next field starts
                // with no held separators.
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // A null array and an empty one, as Parser leaves after an empty field, are both
                // treated as an absent field.
                sb.Append(fs);
            }

            //Placer contact phone number
            if (this.placerContactPhoneNumber != null)
            {
                sb.Append(fs);
                sb.Append(this.placerContactPhoneNumber.ToString(encodingChars));
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fs);
            }

            //Placer contact address
            if (this.placerContactAddress != null && this.placerContactAddress.Count() != 0)
            {
                sb.Append(fs);
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
                foreach (var element in this.placerContactAddress)
                {
                    // As with the contact persons, a repetition character goes before every
                    // element except the first.
                    if (sb.Length != 0) sb.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb.Append(element.ToString(encodingChars));
                }
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fs);
            }

            //Placer contact location
            if (this.placerContactLocation != null)
            {
                sb.Append(fs);
                // The location type is given encodingChars, as the other composite types are.
                sb.Append(this.placerContactLocation.ToString(encodingChars));
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fs);
            }

            //Filler contact person
            if (this.fillerContactPerson != null && this.fillerContactPerson.Count() != 0)
            {
                sb.Append(fs);
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
                foreach (var element in this.fillerContactPerson)
                {
                    if (sb.Length != 0) sb.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb.Append(element.ToString(encodingChars));
                }
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fs);
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
            }

            //Filler contact phone number
            if (this.fillerContactPhoneNumber != null)
            {
                sb.Append(fs);
                sb.Append(this.fillerContactPhoneNumber.ToString(encodingChars));
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fs);
            }

            //Filler contact address
            if (this.fillerContactAddress != null && this.fillerContactAddress.Count() != 0)
            {
                // Same pattern as the other repeating fields: commit the separator, then join the
                // elements in a fresh builder.
                sb.Append(fs);
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
                foreach (var element in this.fillerContactAddress)
                {
                    if (sb.Length != 0) sb.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb.Append(element.ToString(encodingChars));
                }
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fs);
            }

            //Filler contact location
            if (this.fillerContactLocation != null)
            {
                sb.Append(fs);
                sb.Append(this.fillerContactLocation.ToString(encodingChars));
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fs);
            }

            //Entered by person
            if (this.enteredByPerson != null && this.enteredByPerson.Count() != 0)
            {
                sb.Append(fs);
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
                // enteredByPerson entries are joined in array order, so the written repetitions
                // keep the order in which Parser read them.
                foreach (var element in this.enteredByPerson)
                {
                    if (sb.Length != 0) sb.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb.Append(element.ToString(encodingChars));
                }
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fs);
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
            }

            //Entered by phone number
            if (this.enteredByPhoneNumber != null && this.enteredByPhoneNumber.Count() != 0)
            {
                // The phone numbers repeat and are joined with encodingChars[REPETITION_SEPERATOR], unlike the
                // single-valued contact phone fields.
                sb.Append(fs);
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
                foreach (var element in this.enteredByPhoneNumber)
                {
                    if (sb.Length != 0) sb.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb.Append(element.ToString(encodingChars));
                }
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fs);
            }

            //Entered by location
            if (this.enteredByLocation != null)
            {
                sb.Append(fs);
                // A present location is committed together with any separators held for the empty
                // fields before it.
                sb.Append(this.enteredByLocation.ToString(encodingChars));
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fs);
            }

            //Parent placer appointment ID
            if (this.parentPlacerAppointmentId != null)
            {
                sb.Append(fs);
                // The parent appointment identifiers are written as single EI values and are not
                // split on repetitions.
                sb.Append(this.parentPlacerAppointmentId.ToString(encodingChars));
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fs);
            }

            //Parent filler appointment ID
            if (this.parentFillerAppointmentId != null)
            {
                sb.Append(fs);
                sb.Append(this.parentFillerAppointmentId.ToString(encodingChars));
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fs);
            }

            //Filler status code
            if (this.fillerStatusCode != null)
            {
                sb.Append(fs);
                // fillerStatusCode is written through its CWE_DataType with the shared
                // encodingChars.
                sb.Append(this.fillerStatusCode.ToString(encodingChars));
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fs);
            }

            //Placer order number
            if (this.placerOrderNumber != null && this.placerOrderNumber.Count() != 0)
            {
                sb.Append(fs);
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
                // Placer order numbers are joined with the repetition character, like the other
                // arrays.
                foreach (var element in this.placerOrderNumber)
                {
                    if (sb.Length != 0) sb.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb.Append(element.ToString(encodingChars));
                }
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fs);
            }

            //Filler order number
            if (this.fillerOrderNumber != null && this.fillerOrderNumber.Count() != 0)
            {
                // This is the last field, and when its array has entries it commits any separators
                // still held for the fields before it.
                sb.Append(fs);
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
                foreach (var element in this.fillerOrderNumber)
                {
                    if (sb.Length != 0) sb.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb.Append(element.ToString(encodingChars));
                }
                returnSegmentString.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // This separator stays in sb, and sb is not copied into returnSegmentString before
                // the return.
                sb.Append(fs);
            }

            // Only returnSegmentString is returned, so separators still held in sb at this point
            // do not appear in the output. For example, if nothing after placerOrderNumber is
            // present, the text ends with its last element.
            return returnSegmentString.ToString();
        }

        #endregion
    }
}
