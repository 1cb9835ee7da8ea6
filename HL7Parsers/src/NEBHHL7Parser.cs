/*
 * Site-specific overrides for the base HL7 parser that read the case start, procedure, room,
 * attending doctor and account number from SIU segments. They also extract the MRN by message
 * type: SIU and ORU strip a leading K and its zero padding, while ADT picks one identifier out of
 * PID-3 by pattern.
 */
using System;
using System.Linq;
using HL7 = IxroDor.HL7;
using RaltaZo;
using System.Text.RegularExpressions;

using System.Globalization;

namespace HL7Parsers
{
    public class NEBHHL7Parser : HL7Parser
    {
        protected override DateTime? GetStarted(HL7 hl7)
        {
            DateTime dt;

            var started = hl7.Get("AIS", 4);

            // Only one layout is accepted: yyyyMMdd, a space, then 24-hour time with seconds. Any
            // other form, including an empty field, yields null.
            if (DateTime.TryParseExact(started, "yyyyMMdd HH:mm:ss", null, DateTimeStyles.None, out dt))
            {
                return dt;
            }



            return null;
        }


        protected override string GetAttendingDoctor(HL7 hl7)
        {
            // Last^First^Middle^Suffix
            var doc = hl7.Get("AIP", 3);

            string[] parts = doc.Split('^');
            // Padding lets a short name such as Smith^John be indexed without error. The result is
            // [Smith, John, null, null], which is joined as John^^^.
            if (parts.Length < 4) Array.Resize(ref parts, 4);

            // Drops the first component and appends an empty one; missing components count
            // as empty.
            return string.Join("^", parts[1], parts[2], parts[3], "");
        }

        protected override string GetProcedure(HL7 hl7)
        {
            return hl7.Get("AIS", 3, 1);
        }

        protected override string GetLocation(HL7 hl7)
        {
            // Every "K." occurrence in the room component is removed, not only a leading one.
            return hl7.Get("AIL", 3, 1).Replace("K.", "");
        }
        // IXRIREL's is a different field
        protected override int GetSIUMRNField()
        {
            // GetMRNFromHL7 reads this PID field for SIU messages.
            return 2;
        }

        protected override string GetAccountNumber(HL7 hl7)
        {
            return hl7.Get("PID", 18, 0);
        }

        protected override string GetMRNFromHL7(HL7 hl7)
        {
            if (hl7.MessageType.StartsWith("SIU"))
            {
                var mrn = hl7.Get("PID", GetSIUMRNField());

                // A prefixed value such as K000123 becomes 123. Values without K are returned
                // unchanged.
                if (mrn.StartsWith("K"))
                {
                    mrn = mrn.Substring(1).TrimStart('0');
                }

                return mrn;
            }
            else if (hl7.MessageType.StartsWith("ORU"))
            {
                var mrn = hl7.Get("PID", 3);
                if (mrn.StartsWith("K"))
                {
                    mrn = mrn.Substring(1).TrimStart('0');
                }
                return mrn;
            }
            else if (hl7.MessageType.StartsWith("ADT"))
            {

                var mrn = hl7.Get("PID", 3);
                // The regex takes the digits directly before a ^^^703^MR^ run in PID-3, skipping
                // any other identifiers in the field. No match gives an empty MRN.
                Match m = Regex.Match(mrn, "(?<MRN>\\d+)\\^\\^\\^703\\^MR\\^");
                
                var returnMRN = m.Success ? m.Groups["MRN"].Value.Trim() : "";
                if (returnMRN.StartsWith("K"))
                {
                    returnMRN = returnMRN.Substring(1).TrimStart('0');
                }
                return returnMRN;
                
            }
            else //Default: return field PID-3,0
            {
                // Message types other than SIU, ORU and ADT take the first component, trimmed,
                // with no K handling.
                return hl7.Get("PID", 3, 0).Trim();
            }
        }

    }
}
