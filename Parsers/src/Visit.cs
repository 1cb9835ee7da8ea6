/*
 * Holds one appointment read from a schedule, with its procedure, diagnosis, surgeon, location and
 * parsed Patient. GenericParser saves these fields into visits.
 */
using System;

namespace Parsers
{
    public class Visit
    {
        public string MRN { get; set; }
        /// <summary>
        /// Date and time of service, already shifted by any configured TimeZoneOffset when
        /// GenericParser builds it.
        /// </summary>
        public DateTime DOS { get; set; }

        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string Procedure { get; set; }
        public string Diagnosis { get; set; }
        public string SurgeonLastName { get; set; }
        public string SurgeonFirstName { get; set; }
        public string SurgeonMiddleName { get; set; }
        public string SurgeonCode { get; set; }
        public string Location { get; set; }
        public string VisitType { get; set; }

        public Patient Patient { get; set; }
    }
}
