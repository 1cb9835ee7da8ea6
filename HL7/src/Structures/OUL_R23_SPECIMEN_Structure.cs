/*
 * Turns a run of HL7 segment strings into one SPM segment, a list of observation groups and a list
 * of container groups, and writes them back out in the same order. Parser walks the segments with
 * one cursor: an optional leading SPM, then observation groups, then container groups. It uses
 * each child type's static Contains and StartOfStructure to decide where one child ends and the
 * next begins. The static Contains and StartOfStructure here expose the same two tests for this
 * type. StructureToString reverses the process, emitting the segment and then each group in field
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
    public class OUL_R23_SPECIMEN_Structure : Structure
    {
        /// <summary>
        /// Stays null when the first segment is not SPM, or when the object comes from the
        /// parameterless constructor and nothing assigns it.
        /// </summary>
        private SPM_Segment _specimenInformation;
        /// <summary>
        /// After Parser runs, this array and _container are non-null but may be empty; only the
        /// parameterless constructor leaves them null, and StructureToString skips them in that
        /// case.
        /// </summary>
        private OUL_R23_SPECIMEN_SPECIMEN_OBSERVATION_Structure[] _specimenObservation;
        private OUL_R23_SPECIMEN_CONTAINER_Structure[] _container;
        public SPM_Segment specimenInformation
        {
            get
            {
                return _specimenInformation;
            }
            set
            {
                _specimenInformation = value;
            }
        }
        public OUL_R23_SPECIMEN_SPECIMEN_OBSERVATION_Structure[] specimenObservation
        {
            get
            {
                return _specimenObservation;
            }
            set
            {
                _specimenObservation = value;
            }
        }
        public OUL_R23_SPECIMEN_CONTAINER_Structure[] container
        {
            get
            {
                return _container;
            }
            set
            {
                _container = value;
            }
        }
        /// <summary>
        /// Builds an empty structure whose members are all null, for filling through the property
        /// setters instead of parsing.
        /// </summary>
        public OUL_R23_SPECIMEN_Structure()
        {
            return;
        }
        /// <summary>
        /// Supplies the HL7 default delimiters: '|' between fields, then '^' component, '~'
        /// repetition, '\\' escape and '&amp;' subcomponent, in the order the other constructor
        /// expects them.
        /// </summary>
        public OUL_R23_SPECIMEN_Structure(string[] segments): base() {
            StructureParser(segments, '|', new char[] {
                '^',
                '~',
                '\\',
                '&'});
            return;
        }
        public OUL_R23_SPECIMEN_Structure(string[] segments, System.Char fieldSeperator, System.Char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
            return;
        }
        protected override void Parser(string[] segments, System.Char fieldSeperator, System.Char[] encodingChars)
        {
            // n is the cursor into segments, and str holds the first three characters of
            // segments[n], or "" once n runs past the end. segments must be non-empty and every
            // segment read must be at least three characters long, otherwise indexing or Substring
            // throws.
            var n = 0;
            var str = segments[n].Substring(0, 3);
            var list = new List<OUL_R23_SPECIMEN_SPECIMEN_OBSERVATION_Structure>();
            var list2 = new List<OUL_R23_SPECIMEN_CONTAINER_Structure>();
            // The SPM segment is optional: with any other first tag nothing is consumed and
            // parsing goes straight to the observation groups.
            if (str == "SPM")
            {
                var specimenInformation = new SPM_Segment(segments[n++], fieldSeperator, encodingChars);
                str = n < segments.Length ? segments[n].Substring(0, 3) : "";
                this.specimenInformation = specimenInformation;
            }
            if (OUL_R23_SPECIMEN_SPECIMEN_OBSERVATION_Structure.Contains(str))
            {
                var empty = new List<string>();
                while (OUL_R23_SPECIMEN_SPECIMEN_OBSERVATION_Structure.Contains(str))
                {
                    // Lines are buffered until a tag that starts a new child shows up. For
                    // example, if P starts a child and both P and Q belong to it, the tags P Q P Q
                    // give two children [P,Q] and [P,Q]. The Count check keeps the very first
                    // start tag from flushing an empty buffer.
                    if (OUL_R23_SPECIMEN_SPECIMEN_OBSERVATION_Structure.StartOfStructure(str) && empty.Count > 0)
                    {
                        list.Add(new OUL_R23_SPECIMEN_SPECIMEN_OBSERVATION_Structure(empty.ToArray(), fieldSeperator, encodingChars));
                        empty = new List<string>();
                    }
                    empty.Add(segments[n++]);
                    if (n < segments.Length)
                    {
                        str = segments[n].Substring(0, 3);
                    }
                    else
                    {
                        str = "";
                        // Leaving the loop here avoids reading segments[n] past the end; the
                        // buffered lines are still flushed just below.
                        break;
                    }
                }
                // The loop only flushes when a new start tag arrives, so this adds the final
                // buffered child, which would otherwise be dropped.
                list.Add(new OUL_R23_SPECIMEN_SPECIMEN_OBSERVATION_Structure(empty.ToArray(), fieldSeperator, encodingChars));
            }
            // Groups are tried in fixed order only. A tag that fits none of the remaining groups
            // ends parsing, and segments from there on are not read by this method.
            if (OUL_R23_SPECIMEN_CONTAINER_Structure.Contains(str))
            {
                var empty = new List<string>();
                while (OUL_R23_SPECIMEN_CONTAINER_Structure.Contains(str))
                {
                    if (OUL_R23_SPECIMEN_CONTAINER_Structure.StartOfStructure(str) && empty.Count > 0)
                    {
                        list2.Add(new OUL_R23_SPECIMEN_CONTAINER_Structure(empty.ToArray(), fieldSeperator, encodingChars));
                        empty = new List<string>();
                    }
                    empty.Add(segments[n++]);
                    if (n < segments.Length)
                    {
                        str = segments[n].Substring(0, 3);
                    }
                    else
                    {
                        str = "";
                        break;
                    }
                }
                list2.Add(new OUL_R23_SPECIMEN_CONTAINER_Structure(empty.ToArray(), fieldSeperator, encodingChars));
            }
            // Both arrays are built from the lists even when nothing matched, so a parsed instance
            // holds empty arrays rather than null.
            this.specimenObservation = list.ToArray();
            this.container = list2.ToArray();
            return;
        }
        /// <summary>
        /// Reports whether a three-letter tag can appear anywhere inside this structure, including
        /// inside its nested groups.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "SPM")
            {
                return true;
            }
            if (OUL_R23_SPECIMEN_SPECIMEN_OBSERVATION_Structure.Contains(str))
            {
                return true;
            }
            if (OUL_R23_SPECIMEN_CONTAINER_Structure.Contains(str))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Only SPM opens a new instance, so a run of matching tags is split wherever an SPM
        /// appears.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "SPM")
            {
                return true;
            }
            return false;
        }
        protected override string StructureToString(char fieldSeperator, System.Char[] encodingChars)
        {
            var sb = new StringBuilder();
            var sb2 = new StringBuilder();
            // Each segment written here is preceded by '\r', so the output starts with a carriage
            // return rather than ending with one.
            char c = '\r';
            if (specimenInformation != null)
            {
                sb.Append(c + specimenInformation.ToString(fieldSeperator, encodingChars));
            }
            if (specimenObservation != null && specimenObservation.Count() > 0)
            {
                var array = specimenObservation;
                for (var j = 0; j < array.Length; j++)
                {
                    var oUL_R23_SPECIMEN_SPECIMEN_OBSERVATION_Structure = array[j];
                    // Child output is appended exactly as returned. No separator is added here, so
                    // any leading '\r' has to come from the child's own StructureToString.
                    sb2.Append(oUL_R23_SPECIMEN_SPECIMEN_OBSERVATION_Structure.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb2);
                sb2 = new StringBuilder();
            }
            if (container != null && container.Count() > 0)
            {
                var array2 = container;
                for (var j = 0; j < array2.Length; j++)
                {
                    var oUL_R23_SPECIMEN_CONTAINER_Structure = array2[j];
                    sb2.Append(oUL_R23_SPECIMEN_CONTAINER_Structure.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb2);
                sb2 = new StringBuilder();
            }
            return sb.ToString();
        }
    }
}
