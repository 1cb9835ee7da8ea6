/*
 * Reads an authorization group of at most one AUT segment followed by at most one CTD segment from
 * an array of raw segment strings, and writes the present ones back out. Parser compares each
 * segment's first three characters with the next expected type and stops matching once both checks
 * have run. The static Contains and StartOfStructure tell an enclosing parser which types belong
 * here and that an AUT begins a new group.
 */
using System.Linq;
using System.Text;
using HL7.DataTypes;
using HL7.Segments;

namespace HL7.Structures
{
    public class RRI_I12_AUTHORIZATION_CONTACT_Structure : Structure
    {
        #region Private Members

        private global::HL7.Segments.AUT_Segment _authorizationInformation;
        private global::HL7.Segments.CTD_Segment _contactData;

        #endregion

        #region Public Members

        public global::HL7.Segments.AUT_Segment authorizationInformation { get { return _authorizationInformation; } set { _authorizationInformation = value; } }

        public global::HL7.Segments.CTD_Segment contactData { get { return _contactData; } set { _contactData = value; } }

        #endregion

        public RRI_I12_AUTHORIZATION_CONTACT_Structure()
        {
        }

        public RRI_I12_AUTHORIZATION_CONTACT_Structure(string[] segments)
        {
            // Defaults are '|' between fields and '^', '~', '\\', '&' as encoding characters.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public RRI_I12_AUTHORIZATION_CONTACT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // Expects at least one segment of three or more characters. A CTD with no AUT before
            // it is still read into contactData; segments after those read are ignored.
            string structure = segments[i].Substring(0, 3);

            if (structure == "AUT")
            {
                authorizationInformation = new global::HL7.Segments.AUT_Segment(segments[i++], fieldSeperator, encodingChars);
                // An empty type after the last segment stops the CTD check from indexing past the
                // array.
                structure = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (structure == "CTD")
            {
                contactData = new global::HL7.Segments.CTD_Segment(segments[i++], fieldSeperator, encodingChars);
                structure = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
        }

        public static bool Contains(string str)
        {
            // Lists every segment type this group can hold, so an enclosing parser keeps handing
            // segments over while this returns true.
            if (str == "AUT")
            {
                return true;
            }
            else if (str == "CTD")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool StartOfStructure(string str)
        {
            // Only AUT opens a group, so a CTD alone never starts a new instance in an enclosing
            // parser.
            if (str == "AUT")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb1 = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();
            char nl = '\r';
            if (authorizationInformation != null)
            {
                // Each segment is prefixed with a carriage return, so the output starts with one;
                // with both fields null the result is an empty string.
                sb1.Append(nl + authorizationInformation.ToString(fieldSeperator, encodingChars));
            }
            if (contactData != null)
            {
                sb1.Append(nl + contactData.ToString(fieldSeperator, encodingChars));
            }
            return sb1.ToString();
        }
    }
}
