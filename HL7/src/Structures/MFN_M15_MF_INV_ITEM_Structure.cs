/*
 * Reads an optional MFE segment followed by an optional IIM segment from an array of HL7 segment
 * strings, and writes the present ones back as text. The constructors pass the lines and
 * delimiters on to the inherited StructureParser. The overriding Parser checks each ID in turn and
 * consumes at most one line per segment type. Contains and StartOfStructure tell a caller whether
 * a segment ID falls within this group and whether it starts a new one, which only MFE does.
 */
using System.Linq;
using System.Text;
using System.IO;
using HL7.Description.Segments;
using HL7.Segments;

/// <summary>
/// Represents the HL7 message sturcture MFN_M15_MF_INV_ITEM. This structure is defined by
/// the following message definitions:
/// MFN_Mxx
/// UNKNOWN
/// </summary>
/// <remarks>
/// Generic HL7 Structure, custom classes should be derived from this class
/// </remarks>
namespace HL7.Structures
{
    public class MFN_M15_MF_INV_ITEM_Structure : Structure
    {
        private MFE_Segment mfe;
        private IIM_Segment iim;

        /// <summary>
        /// Gets or sets the MFE-Master File Entry Segment
        /// </summary>
        public MFE_Segment masterFileEntry { get => mfe; set => mfe = value; }
        /// <summary>
        /// Gets or sets the IIM-Inventory Item Master Segment
        /// </summary>
        public IIM_Segment inventoryItemMaster { get => iim; set => iim = value; }

        public MFN_M15_MF_INV_ITEM_Structure()
        {
        }

        public MFN_M15_MF_INV_ITEM_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public MFN_M15_MF_INV_ITEM_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int segmentIndex = 0;
            // Needs at least one string of three or more characters; anything shorter throws
            // before any segment is read.
            string segmentId = segments[segmentIndex].Substring(0, 3);

            if (segmentId == "MFE")
            {
                masterFileEntry = new MFE_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                segmentId = (segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "");
            }
            // Tested whether or not MFE matched, so an IIM at the head of the array still parses.
            // Lines after IIM are not read here.
            if (segmentId == "IIM")
            {
                inventoryItemMaster = new IIM_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                segmentId = (segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "");
            }
        }

        public static bool Contains(string str)
        {
            if (str == "MFE")
                return true;
            if (str == "IIM")
                return true;
            return false;
        }

        public static bool StartOfStructure(string str)
        {
            if (str == "MFE")
                return true;
            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder builder1 = new StringBuilder();
            StringBuilder builder2 = new StringBuilder();
            char separator = '\r';

            // The output is "\rMFE...\rIIM..." when both are set; null segments are omitted, and
            // the result is empty when neither is set.
            if (masterFileEntry != null) builder1.Append(separator + masterFileEntry.ToString(fieldSeperator, encodingChars));
            if (inventoryItemMaster != null) builder1.Append(separator + inventoryItemMaster.ToString(fieldSeperator, encodingChars));

            return builder1.ToString();
        }
    }
}
