/*
 * Reads a response group made of one optional patient subgroup followed by any number of order
 * subgroups, and writes them back in that order. Parser hands each run of consecutive segments to
 * the child structure whose static Contains accepts their types. It cuts the order run into
 * separate instances wherever the order child's StartOfStructure reports a start. This group's
 * static Contains and StartOfStructure answer by asking both children, so an enclosing parser can
 * group its segments the same way.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;
using HL7.Segments;

namespace HL7.Structures
{
    public class RSP_K31_RESPONSE_Structure : Structure
    {
        #region Private Members

        private RSP_K31_RESPONSE_PATIENT_Structure _patient1;
        private RSP_K31_RESPONSE_ORDER_Structure[] _order111;

        #endregion

        #region Public Members

        public RSP_K31_RESPONSE_PATIENT_Structure patient1 { get { return _patient1; } set { _patient1 = value; } }

        public RSP_K31_RESPONSE_ORDER_Structure[] order111 { get { return _order111; } set { _order111 = value; } }

        #endregion

        public RSP_K31_RESPONSE_Structure()
        {
        }

        public RSP_K31_RESPONSE_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public RSP_K31_RESPONSE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // Expects at least one segment of three or more characters; types are always the first
            // three characters.
            string structure = segments[i].Substring(0, 3);

            // Collects the order instances; order111 is assigned from it even when it is empty, so
            // after parsing it is an empty array rather than null.
            List<RSP_K31_RESPONSE_ORDER_Structure> RSP_K31_RESPONSE_ORDER = new List<RSP_K31_RESPONSE_ORDER_Structure>();

            List<string> l;
            if (RSP_K31_RESPONSE_PATIENT_Structure.Contains(structure))
            {
                l = new List<string>();
                // The whole run of accepted segments goes to a single patient instance.
                while (RSP_K31_RESPONSE_PATIENT_Structure.Contains(structure))
                {
                    l.Add(segments[i++]);
                    if (i < segments.Length)
                    {
                        structure = segments[i].Substring(0, 3);
                    }
                    else
                    {
                        structure = "";
                        // Setting the type to empty and breaking stops the order check below from
                        // reading past the array.
                        break;
                    }
                }
                patient1 = new RSP_K31_RESPONSE_PATIENT_Structure(l.ToArray(), fieldSeperator, encodingChars);
            }
            if (RSP_K31_RESPONSE_ORDER_Structure.Contains(structure))
            {
                l = new List<string>();
                while (RSP_K31_RESPONSE_ORDER_Structure.Contains(structure))
                {
                    // A start type closes the pending instance only when it already holds
                    // segments, so the first start does not add an empty order. Example: if type A
                    // starts an order and type B only belongs to one, the run A B A gives the
                    // orders [A B] and [A].
                    if (RSP_K31_RESPONSE_ORDER_Structure.StartOfStructure(structure) && l.Count > 0)
                    {
                        RSP_K31_RESPONSE_ORDER.Add(new RSP_K31_RESPONSE_ORDER_Structure(l.ToArray(), fieldSeperator, encodingChars));
                        l = new List<string>();
                    }
                    l.Add(segments[i++]);
                    if (i < segments.Length)
                    {
                        structure = segments[i].Substring(0, 3);
                    }
                    else
                    {
                        structure = "";
                        break;
                    }
                }
                // The last pending instance is never closed inside the loop, so it is added here;
                // it holds at least one segment because the loop always runs at least once.
                RSP_K31_RESPONSE_ORDER.Add(new RSP_K31_RESPONSE_ORDER_Structure(l.ToArray(), fieldSeperator, encodingChars));
            }
            order111 = RSP_K31_RESPONSE_ORDER.ToArray();
        }

        public static bool Contains(string str)
        {
            if (RSP_K31_RESPONSE_PATIENT_Structure.Contains(str))
            {
                return true;
            }
            else if (RSP_K31_RESPONSE_ORDER_Structure.Contains(str))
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
            // True if either child starts here, so a new response can begin at a patient start or
            // at an order start.
            if (RSP_K31_RESPONSE_PATIENT_Structure.StartOfStructure(str))
            {
                return true;
            }
            else if (RSP_K31_RESPONSE_ORDER_Structure.StartOfStructure(str))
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
            if (patient1 != null)
            {
                // Children are appended with nothing between them, so any segment separators come
                // from the child strings themselves.
                sb1.Append(patient1.ToString(fieldSeperator, encodingChars));
            }
            // A null or empty order array writes nothing.
            if (order111 != null && order111.Count() != 0)
            {
                foreach (RSP_K31_RESPONSE_ORDER_Structure s in order111)
                {
                    sb2.Append(s.ToString(fieldSeperator, encodingChars));
                }
                sb1.Append(sb2);
                sb2 = new StringBuilder();
            }
            return sb1.ToString();
        }
    }
}
