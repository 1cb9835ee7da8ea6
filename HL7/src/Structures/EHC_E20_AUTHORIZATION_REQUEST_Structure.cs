/*
 * Parses and rebuilds one authorization-request group of HL7 segments: an optional IVC header,
 * runs of CTD, LOC and ROL segments, then one or more patient-info substructures. Parser walks the
 * segment array once with a single index. It takes each part in that fixed order and moves on when
 * the next three-letter name doesn't match, so a segment out of order ends the parse and the rest
 * are left unread. Repeated parts are gathered in lists and stored as arrays at the end. Contains
 * and StartOfStructure tell an outer loop which segments belong here and where a new group begins.
 * StructureToString writes the parts back in the same order.
 */
namespace HL7.Structures
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using HL7.Segments;

    /// <summary>
    /// AUTHORIZATION REQUEST.
    /// </summary>
    public class EHC_E20_AUTHORIZATION_REQUEST_Structure : Structure
    {
        /// <summary>
        /// Stays null when the first segment's name is not IVC.
        /// </summary>
        private IVC_Segment _invoiceHeader;
        private CTD_Segment[] _contactData;
        private LOC_Segment[] _locationIdentification;
        private ROL_Segment[] _providerIdentification;
        /// <summary>
        /// Each element is built from its own slice of consecutive segments, split by the grouping
        /// loop in Parser.
        /// </summary>
        private EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_Structure[] _patInfo1;

        /// <summary>
        /// Gets or sets <see cref="HL7.Segments.IVC_Segment"/>.
        /// </summary>
        public IVC_Segment invoiceHeader { get { return this._invoiceHeader; } set { this._invoiceHeader = value; } }

        /// <summary>
        /// Gets or sets <see cref="HL7.Segments.CTD_Segment"/>.
        /// </summary>
        public CTD_Segment[] contactData { get { return this._contactData; } set { this._contactData = value; } }

        /// <summary>
        /// Gets or sets <see cref="HL7.Segments.LOC_Segment"/>.
        /// </summary>
        public LOC_Segment[] locationIdentification { get { return this._locationIdentification; } set { this._locationIdentification = value; } }

        /// <summary>
        /// Gets or sets <see cref="HL7.Segments.ROL_Segment"/>.
        /// </summary>
        public ROL_Segment[] providerIdentification { get { return this._providerIdentification; } set { this._providerIdentification = value; } }

        /// <summary>
        /// Gets or sets <see cref="EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_Structure"/>.
        /// </summary>
        public EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_Structure[] patInfo1 { get { return this._patInfo1; } set { this._patInfo1 = value; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="HL7.Structures.EHC_E20_AUTHORIZATION_REQUEST_Structure"/> class.
        /// </summary>
        public EHC_E20_AUTHORIZATION_REQUEST_Structure()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see ref="HL7.Structures.EHC_E20_AUTHORIZATION_REQUEST_Structure"/> class.
        /// </summary>
        /// <param name="segments">Array of <see cref="string"/> containing all the Structure segments.</param>
        public EHC_E20_AUTHORIZATION_REQUEST_Structure(string[] segments)
        {
            // Uses the usual HL7 default delimiters: '|' between fields and '^', '~', '\\', '&' as
            // the encoding characters.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Initializes a new instance of the <see ref="HL7.Structures.EHC_E20_AUTHORIZATION_REQUEST_Structure"/> class.
        /// </summary>
        /// <param name="segments">Array of <see cref="string"/> containing all the Structure segments.</param>
        /// <param name="fieldSeperator">Character used as a Field Seperator.</param>
        /// <param name="encodingChars">Character array containing the encoding Characters.</param>
        public EHC_E20_AUTHORIZATION_REQUEST_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Parser for a EHC_E20_AUTHORIZATION_REQUEST_Structure Structure.
        /// </summary>
        /// <param name="segments">Array of <see cref="string"/> containing all the Structure segments.</param>
        /// <param name="fieldSeperator">Character used as a Field Seperator.</param>
        /// <param name="encodingChars">Character array containing the encoding Characters.</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;

            // The name is the first three characters. An empty array throws here, and any segment
            // shorter than three characters throws when its name is read.
            string segName = segments[i].Substring(0, 3);

            List<CTD_Segment> contactDataTemp = new List<CTD_Segment>();
            List<LOC_Segment> locationIdentificationTemp = new List<LOC_Segment>();
            List<ROL_Segment> providerIdentificationTemp = new List<ROL_Segment>();
            List<EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_Structure> patInfo1Temp = new List<EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_Structure>();

            if (segName == "IVC")
            {
                this.invoiceHeader = new IVC_Segment(segments[i++], fieldSeperator, encodingChars);

                // Peeks the next name, using "" once the array is used up; no literal name test
                // below matches "".
                segName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            // Collects consecutive CTD segments. For example, CTD, CTD, LOC gives two contact
            // entries and leaves i pointing at LOC for the next loop.
            while (segName == "CTD")
            {
                contactDataTemp.Add(new CTD_Segment(segments[i++], fieldSeperator, encodingChars));

                segName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            while (segName == "LOC")
            {
                locationIdentificationTemp.Add(new LOC_Segment(segments[i++], fieldSeperator, encodingChars));

                segName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            while (segName == "ROL")
            {
                providerIdentificationTemp.Add(new ROL_Segment(segments[i++], fieldSeperator, encodingChars));

                segName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // Groups the remaining segments into patient-info substructures, as long as the
            // substructure claims each name.
            if (EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_Structure.Contains(segName))
            {
                List<string> structureTemp = new List<string>();

                while (EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_Structure.Contains(segName))
                {
                    // A start segment closes the group collected so far. For start name S and
                    // other member T, the names S, T, S, T yield the two groups [S, T] and [S, T].
                    // Members seen before the first S join the first group, because the flush
                    // needs Count > 0.
                    if (EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_Structure.StartOfStructure(segName))
                    {
                        if (structureTemp.Count > 0)
                        {
                            patInfo1Temp.Add(new EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_Structure(structureTemp.ToArray(), fieldSeperator, encodingChars));
                            structureTemp = new List<string>();
                        }
                    }

                    // Added after the flush, so a start segment opens the new group instead of
                    // ending the old one.
                    structureTemp.Add(segments[i++]);

                    if (i < segments.Length)
                    {
                        segName = segments[i].Substring(0, 3);
                    }
                    else
                    {
                        segName = "";
                        // Leaves the loop at the end of the array; the pending group is still
                        // flushed below.
                        break;
                    }
                }

                // Flushes the last group. It always holds at least one segment, because the
                // enclosing if let the loop add one.
                patInfo1Temp.Add(new EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_Structure(structureTemp.ToArray(), fieldSeperator, encodingChars));
            }

            // Empty lists give empty arrays, so after a parse these properties are never null.
            this.contactData = contactDataTemp.ToArray();
            this.locationIdentification = locationIdentificationTemp.ToArray();
            this.providerIdentification = providerIdentificationTemp.ToArray();
            this.patInfo1 = patInfo1Temp.ToArray();
        }

        /// <summary>
        /// True for this group's own segment names and for any name the patient-info substructure
        /// accepts. This is the same test Parser applies to its substructure.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "IVC") return true;
            if (str == "CTD") return true;
            if (str == "LOC") return true;
            if (str == "ROL") return true;
            if (EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_Structure.Contains(str)) return true;

            return false;
        }

        /// <summary>
        /// Only IVC begins a new instance, so a second IVC starts a new group in the same way
        /// patient-info start segments do in Parser.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "IVC") return true;

            return false;
        }

        /// <summary>
        /// Create a String representation of the Structure.
        /// </summary>
        /// <param name="fieldSeperator">Character that should be used as a Field Seperator.</param>
        /// <param name="encodingChars">Character Array containing the Encoding Characters.</param>
        /// <returns>Returns the HL7 Structure as 1 or more HL7 Segments</returns>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder builder = new StringBuilder();
            StringBuilder sb = new StringBuilder();
            // The carriage return goes before each segment, not after it. Output therefore starts
            // with '\r' whenever anything is written, and has no trailing one.
            char sep = '\x000D';

            if (this.invoiceHeader != null)
            {
                // A null header is omitted rather than written as an empty segment.
                builder.Append(sep + this.invoiceHeader.ToString(fieldSeperator, encodingChars));
            }

            if (this.contactData != null && this.contactData.Count() > 0)
            {
                foreach (var item in this.contactData)
                {
                    sb.Append(sep);
                    sb.Append(item.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(sb);
                // Resetting sb keeps the next block from repeating the segments already copied
                // into builder.
                sb = new StringBuilder();
            }

            if (this.locationIdentification != null && this.locationIdentification.Count() > 0)
            {
                foreach (var item in this.locationIdentification)
                {
                    sb.Append(sep);
                    sb.Append(item.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(sb);
                sb = new StringBuilder();
            }

            if (this.providerIdentification != null && this.providerIdentification.Count() > 0)
            {
                foreach (var item in this.providerIdentification)
                {
                    sb.Append(sep);
                    sb.Append(item.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(sb);
                sb = new StringBuilder();
            }

            if (this.patInfo1 != null && this.patInfo1.Count() > 0)
            {
                foreach (var item in this.patInfo1)
                {
                    // No separator is added here, so each substructure's string must carry its own
                    // leading carriage returns, as this class's output does.
                    sb.Append(item.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(sb);
                sb = new StringBuilder();
            }

            return builder.ToString();
        }
    }
}
