/*
 * Maps one procedure group of segment strings to an optional PR1 segment and an optional nested
 * authorization-contact structure, and writes them back out in the same order. Parser reads the
 * group from the front with a cursor: it takes a leading PR1, then every following segment that
 * the nested structure's Contains accepts. The static Contains and StartOfStructure let an
 * enclosing parser decide which segments belong here and where a new group begins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HL7.Segments;

namespace HL7.Structures
{
    public class RRI_I12_PROCEDURE_Structure : Structure
    {
        private PR1_Segment _procedure;
        private RRI_I12_PROCEDURE_AUTHORIZATION_CONTACT_Structure _authorizationContact;

        public PR1_Segment procedure
        {
            get { return _procedure; }
            set { _procedure = value; }
        }

        public RRI_I12_PROCEDURE_AUTHORIZATION_CONTACT_Structure authorizationContact
        {
            get { return _authorizationContact; }
            set { _authorizationContact = value; }
        }

        public RRI_I12_PROCEDURE_Structure() {}

        /// <summary>
        /// Uses the HL7 default delimiters: '|' between fields, and '^', '~', '\\', '&amp;' as the
        /// component, repetition, escape and subcomponent characters.
        /// </summary>
        public RRI_I12_PROCEDURE_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
        }

        public RRI_I12_PROCEDURE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// The array must be non-empty and each entry at least three characters long, because the
        /// first three characters are read as the segment name. Segments after the last recognized
        /// one are left unread and raise no error.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int segPosition = 0;
            string currentSegment = segments[segPosition].Substring(0, 3);
            if (currentSegment == "PR1")
            {
                procedure = new PR1_Segment(segments[segPosition++], fieldSeperator, encodingChars);
                // An empty name marks the end of input, so the checks that follow fail.
                currentSegment = (segPosition < segments.Length) ? segments[segPosition].Substring(0, 3) : "";
            }

            if (RRI_I12_PROCEDURE_AUTHORIZATION_CONTACT_Structure.Contains(currentSegment))
            {
                List<string> rep = new List<string>();
                // All consecutive accepted segments go into one nested structure. No split is made
                // on a start segment, so the property holds a single instance.
                while (RRI_I12_PROCEDURE_AUTHORIZATION_CONTACT_Structure.Contains(currentSegment))
                {
                    rep.Add(segments[segPosition++]);
                    if (segPosition < segments.Length)
                    {
                        currentSegment = segments[segPosition].Substring(0, 3);
                    }
                    else
                    {
                        currentSegment = "";
                        break;
                    }
                }
                authorizationContact = new RRI_I12_PROCEDURE_AUTHORIZATION_CONTACT_Structure(rep.ToArray(), fieldSeperator, encodingChars);
            }

        }

        public static bool Contains(string str)
        {
            switch (str)
            {
                case "PR1":
                    return true;
            }
            if (RRI_I12_PROCEDURE_AUTHORIZATION_CONTACT_Structure.Contains(str))
            {
                return true;
            }
            return false;
        }

        public static bool StartOfStructure(string str)
        {
            // Structure only contains one possible StartOfStructure, so we can check against that
            switch (str)
            {
                case "PR1":
                    return true;
            }
            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            System.Text.StringBuilder repeatingBuilder = new System.Text.StringBuilder();
            char cr = (char) HL7Constants.ASCII_CR;

            if (procedure != null)
            {
                // The PR1 text is prefixed with a carriage return. The nested structure's text is
                // appended exactly as it is returned, with nothing added before it.
                builder.Append(cr + procedure.ToString(fieldSeperator, encodingChars));
            }

            if (authorizationContact != null)
            {
                builder.Append(authorizationContact.ToString(fieldSeperator, encodingChars));
            }

            return builder.ToString();
        }


    }
}
