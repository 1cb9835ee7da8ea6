/*
 * Site-specific overrides that read the start time from AIL-6, the procedure, room and doctor from
 * AIS, AIL and AIP, and the filler appointment ID from SCH-2. SIU messages are processed only when
 * the cleaned room names an OR or GI location.
 */
using System;
using HL7 = IxroDor.HL7;
using RaltaZo;

namespace HL7Parsers
{
    public class SAMCHL7Parser : HL7Parser
    {
        protected override string GetMRNFromHL7(HL7 hl7)
        {
            return hl7.Get("PID", GetMRNField(), 0);
        }

        protected override DateTime? GetStarted(HL7 hl7)
        {
            return hl7.GetDateTime("AIL", 6, 0);
        }

        protected override string GetProcedure(HL7 hl7)
        {
            return hl7.Get("AIS", 3, 1);
        }

        protected override string GetLocation(HL7 hl7)
        {
            var location = hl7.Get("AIL", 3, 1);

            if (!String.IsNullOrEmpty(location))
            {
                // For example, "ROOM OR 5" becomes "OR 5", which ShouldProcessSIU then accepts.
                location = location.Replace("ROOM ", "");
            }

            return location;
        }

        protected override string GetFillerAppointmentID(HL7 hl7)
        {
            return hl7.Get("SCH", 2, 0);
        }

        protected override string GetAttendingDoctor(HL7 hl7)
        {
            return hl7.Get("AIP", 3);
        }

        protected override bool ShouldProcessSIU(HL7 hl7)
        {
            var process = false;

            var location = GetLocation(hl7);

            // A null or empty location, or one without an "OR " or "GI " prefix, leaves process
            // false, so the message is skipped.
            if (!String.IsNullOrEmpty(location))
            {
                if (location.StartsWith("OR ") || location.StartsWith("GI "))
                {
                    process = true;
                }
            }

            return process;
        }

    }
}
