/*
 * Turns schedule report text into visits and writes them to two databases. ParseSchedule reads a
 * report-wide date and the surgeon headers from the whole text, and can split the text into
 * segments; ParseSegmentSchedule then builds one Visit, with its Patient, for each match of the
 * schedule pattern. UpdateAllVisits matches each patient by MRN and each visit by patient and
 * calendar day in EMREntities. UpdateProcedureAndDiagnosis then replaces the visit's procedure and
 * diagnosis rows in FendaVikDataContext. ParseSchedule sets _dos, _surgeonMatches and
 * _originalText, and ParseSegmentSchedule reads them, so segment parsing needs ParseSchedule to
 * run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using RaltaZo;
using System.Configuration;

namespace Parsers
{
    public class GenericParser : ParserBase
    {
        /// <summary>
        /// Fallback date of service for appointments that carry no usable DOS group. ParseSchedule
        /// resets it to now and then overrides it from the report date pattern.
        /// </summary>
        DateTime _dos = DateTime.Now;
        /// <summary>
        /// Surgeon header matches over the whole report text, kept with _originalText so
        /// appointment positions can be compared against header positions.
        /// </summary>
        MatchCollection _surgeonMatches = null;
        String _originalText;

        /// <summary>
        /// Null or empty text parses nothing. Any exception from parsing or saving is logged with
        /// its stack trace rather than rethrown.
        /// </summary>
        public override int Parse(string text)
        {
            int rc = -1;

            try
            {
                if (!string.IsNullOrEmpty(text))
                {
                    Visit[] appts = ParseSchedule(text);

                    UpdateAllVisits(appts);
                }

            }
            catch (Exception ex)
            {
                Log(ex.Message + " " + ex.StackTrace, System.Diagnostics.EventLogEntryType.Error);
            }

            return rc;
        }

        /// <summary>
        /// Saves visits that were built by other code, taking the same per-appointment save path
        /// that Parse uses after parsing.
        /// </summary>
        public void UploadVisits(Visit[] appts)
        {
            UpdateAllVisits(appts);
        }

        /// <summary>
        /// Each appointment runs in its own try block, so one bad record is logged and the rest
        /// still go through on a fresh context of their own.
        /// </summary>
        private void UpdateAllVisits(Visit[] appts)
        {
            foreach (var appt in appts)
            {
                // A new context for each appointment keeps a failed save from leaving pending
                // changes that would be submitted with the next appointment.
                using (EMREntities context = new EMREntities())
                {
                    try
                    {
                        if (appt.Patient != null)
                        {
                            var pt = appt.Patient;
                            // Appointments whose patient lacks an MRN or a parseable DOB are
                            // skipped, and ValidatePatient logs the reason.
                            if ((!string.IsNullOrEmpty(pt.MRN)) && ValidatePatient(pt))
                            {
                                // Loading PatientVisits with the patient lets the same-day visit
                                // lookup below search the patient's existing visits.
                                RaltaZo.Patient ept = context.Patients.Include("PatientVisits").FirstOrDefault(p => p.MRN == pt.MRN);

                                if (ept == null)
                                {
                                    ept = new RaltaZo.Patient
                                    {
                                        Facility = context.Facilities.First(),
                                        PatientGUID = Guid.NewGuid(),
                                        MRN = pt.MRN,
                                    };

                                    UpdatePatient(ept, pt);

                                    context.Patients.AddObject(ept);
                                }
                                else
                                {
                                    UpdatePatient(ept, pt);
                                }

                                // The patient is saved on its own first, so a later failure on the
                                // visit still leaves the patient row stored.
                                context.SaveChanges();

                                // Visits are matched by calendar day, not by time. A second
                                // appointment for the same patient on the same day overwrites the
                                // first visit's fields instead of adding a new visit.
                                PatientVisit pv = ept.PatientVisits.FirstOrDefault(v => v.Started.Date == appt.DOS.Date);

                                if (pv == null)
                                {
                                    pv = new PatientVisit
                                    {
                                        MRN = pt.MRN,
                                        PatientGUID = ept.PatientGUID,
                                        PatientVisitGUID = Guid.NewGuid(),
                                    };

                                    context.PatientVisits.AddObject(pv);

                                    UpdateVisit(pv, appt);
                                }
                                else
                                {
                                    UpdateVisit(pv, appt);
                                }

                                context.SaveChanges();

                                // Runs only after the visit is saved, and through a separate
                                // database connection. Its failures are logged there and do not
                                // undo the visit.
                                UpdateProcedureAndDiagnosis(pv, appt);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log(ex.Message + " " + ex.StackTrace, System.Diagnostics.EventLogEntryType.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces rather than merges. All existing procedure and diagnosis rows for the visit are
        /// deleted, then at most one of each is inserted from the appointment. The deletes and
        /// inserts go to the database in the single SubmitChanges call.
        /// </summary>
        private void UpdateProcedureAndDiagnosis(PatientVisit pv, Visit appt)
        {
            try
            {
                using (var context = new FendaVikDataContext(ConfigurationManager.ConnectionStrings["FendaVikConnectionString"].ConnectionString))
                {
                    var proc = context.Pv_Procedures.Where(p => p.PatientVisitGUID == pv.PatientVisitGUID);
                    context.Pv_Procedures.DeleteAllOnSubmit(proc);

                    var dx = context.Pv_Diagnoses.Where(d => d.PatientVisitGUID == pv.PatientVisitGUID);
                    context.Pv_Diagnoses.DeleteAllOnSubmit(dx);

                    if (!string.IsNullOrEmpty(appt.Procedure))
                    {
                        Pv_Procedure pp = new Pv_Procedure
                        {
                            PatientVisitGUID = pv.PatientVisitGUID,
                            LastModified = DateTime.Now,
                            ModifiedBy = "InterfaceService",
                            Pv_ProcedureGUID = Guid.NewGuid(),
                            SortOrder = 0,
                            StatusID = 1,
                            Name = appt.Procedure,
                        };

                        context.Pv_Procedures.InsertOnSubmit(pp);
                    }

                    if (!string.IsNullOrEmpty(appt.Diagnosis))
                    {
                        Pv_Diagnose pd = new Pv_Diagnose
                        {
                            PatientVisitGUID = pv.PatientVisitGUID,
                            LastModified = DateTime.Now,
                            ModifiedBy = "InterfaceService",
                            Pv_DiagnosisGUID = Guid.NewGuid(),
                            SortOrder = 0,
                            StatusID = 1,
                            Name = appt.Diagnosis,
                        };

                        context.Pv_Diagnoses.InsertOnSubmit(pd);
                    }

                    context.SubmitChanges();
                }
            }
            catch (Exception ex)
            {
                Log("UpdateProcedureAndDiagnosis threw an exception: " + ex.Message, System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// A DOB equal to DateTime.MinValue is what ParseSegmentSchedule leaves behind when the DOB
        /// text fails to parse.
        /// </summary>
        bool ValidatePatient(Patient pt)
        {
            if (string.IsNullOrEmpty(pt.MRN))
            {
                Log( "Patient has no MRN", System.Diagnostics.EventLogEntryType.Error);
                return false;
            }

            if (pt.DOB == DateTime.MinValue)
            {
                Log("Cannot parse DOB for MRN " + pt.MRN, System.Diagnostics.EventLogEntryType.Error);
                return false;
            }

            return true;
        }

        private void UpdateVisit(PatientVisit pv, Visit appt)
        {
            pv.HL7 = InMessageID.ToString();
            // Every visit written here gets encounter type 2 and Active status, whatever the
            // report contains.
            pv.EncounterTypeID = 2;
            pv.Started = appt.DOS;
            pv.LastModified = DateTime.Now;
            pv.ModifiedBy = "InterfaceService";
            pv.StatusID = (int)PatientVisit.STATUS.Active;
            pv.Location = appt.Location;
            // The visit comment holds the same text as the procedure.
            pv.Comment = appt.Procedure;

            // An empty account number keeps whatever AccountID the existing visit already has.
            if (!string.IsNullOrEmpty(appt.Patient.AccountNumber))
            {
                pv.AccountID = appt.Patient.AccountNumber;
            }

            pv.AttendingNPI = GetSurgeon(appt);
        }

        /// <summary>
        /// Subclasses can override how parsed patient fields are copied onto the stored patient. By
        /// default it forwards to the private overload.
        /// </summary>
        protected virtual void UpdatePatient(RaltaZo.Patient patient, Parsers.Patient pt)
        {
            UpdatePatient(patient, pt, null);
        }

        private void UpdatePatient(RaltaZo.Patient patient, Parsers.Patient pt, string text)
        {
            patient.LastName = pt.LastName;
            patient.FirstName = pt.FirstName;
            patient.MiddleName = pt.MiddleName;
            // The time of day is replaced by 12:00. A later shift of up to 12 hours either way
            // therefore keeps the same calendar date.
            patient.DateOfBirth = pt.DOB.Date.AddHours(12);
            patient.GenderID = GetGenderID(pt.Gender);
            patient.ModifiedBy = "InterfaceService";
            patient.LastModified = DateTime.Now;
            patient.StatusID = 1;
        }

        private Visit[] ParseSchedule(string text)
        {
            _dos = DateTime.Now;
            _surgeonMatches = null;

            // The surgeon pattern runs once over the full text, not per segment, so header
            // positions stay comparable with appointment positions in the original text.
            if (!string.IsNullOrEmpty(ScheduleSurgeonRegex))
            {
                _surgeonMatches = Regex.Matches(text, ScheduleSurgeonRegex);
                _originalText = text;
            }

            if (!string.IsNullOrEmpty(ScheduleDateRegex))
            {
                Match match = Regex.Match(text, ScheduleDateRegex);

                if (match.Success)
                {
                    // A year below 2000 is read as two digits. For example, "07" becomes 2007 and
                    // "2015" stays 2015.
                    int year = Convert.ToInt32(match.Groups["YY"].Value);
                    _dos = new DateTime(
                        year >= 2000 ? year : year + 2000,
                        Convert.ToInt32(match.Groups["MM"].Value),
                        Convert.ToInt32(match.Groups["DD"].Value));
                }
            }

            // When segmenting, each "Segment" group is parsed on its own and the results are
            // joined in match order. Without it, the whole text is one segment.
            if (ScheduleSegmentRegex != null)
            {
                List<Visit> allAppts = new List<Visit>();
                MatchCollection matches = Regex.Matches(text, ScheduleSegmentRegex);

                foreach (Match m in matches)
                {
                    Visit[] appts = ParseSegmentSchedule(m.Groups["Segment"].Value, ScheduleRegex);
                    allAppts.AddRange(appts);
                }

                return allAppts.ToArray();
            }
            else
            {
                return ParseSegmentSchedule(text, ScheduleRegex);
            }
        }

        private Visit[] ParseSegmentSchedule(string text, string scheduleRegex)
        {
            // Only "\r\n" pairs are affected, so a lone "\n" is left in place. Removal takes
            // precedence when both settings are set.
            if (ScheduleRegexRemoveNewlines)
            {
                text = text.Replace("\r\n", "");
            }
            else if (ScheduleRegexReplaceNewlines != null)
            {
                text = text.Replace("\r\n", ScheduleRegexReplaceNewlines);
            }

            List<Visit> appts = new List<Visit>();

            if (!string.IsNullOrEmpty(scheduleRegex))
            {
                MatchCollection matches = Regex.Matches(text, scheduleRegex, RegexOptions.None);

                foreach (Match m in matches)
                {
                    Visit appt = new Visit();

                    appt.Location = null;
                    int hh = 0;
                    // A group name the pattern does not define gives an empty Value, and TryParse
                    // then leaves the hour or minute at 0.
                    int.TryParse(m.Groups["HH"].Value, out hh);
                    int mm = 0;
                    int.TryParse(m.Groups["MM"].Value, out mm);

                    string ampm = m.Groups["AMPM"].Value;

                    // Falls back to the report-wide date; if the DOS group fails to parse,
                    // the fallback is kept.
                    DateTime dos = _dos;

                    if (!string.IsNullOrEmpty(m.Groups["DOS"].Value))
                    {
                        // A DOS group replaces only the date. The time still comes from the HH, MM
                        // and AMPM groups.
                        if (!DateTime.TryParse(m.Groups["DOS"].Value, out dos))
                        {
                            dos = _dos;
                        }
                    }

                    // Converts 12-hour time to 24-hour time. "12" with "AM" gives 0 and "3" with
                    // "PM" gives 15. "12" with "PM" stays 12. An empty AMPM takes HH as already
                    // 24-hour. Any AMPM value not starting with "A" counts as afternoon.
                    appt.DOS = new DateTime(dos.Year, dos.Month, dos.Day, (ampm == "") ? hh : ((ampm.StartsWith("A")) ? ((hh == 12) ? 0 : hh) : ((hh == 12) ? hh : hh+12)), mm, 0);

                    // The offset is subtracted. With TimeZoneOffset "5", an appointment at 14:00
                    // is stored as 09:00. A value that is not an integer is ignored.
                    string offset = ConfigurationManager.AppSettings["TimeZoneOffset"];
                    if (!string.IsNullOrEmpty(offset))
                    {
                        int o = 0;
                        if (int.TryParse(offset, out o))
                        {
                            appt.DOS = appt.DOS.AddHours(o * -1);
                        }
                    }

                    if (!string.IsNullOrEmpty(ScheduleSurgeonRegex))
                    {
                        // Scans surgeon headers from last to first and takes the nearest one that
                        // starts before this appointment, so each appointment gets the surgeon heading
                        // its block.
                        for (int i = _surgeonMatches.Count - 1; i >= 0; i--)
                        {
                            Match sm = _surgeonMatches[i];

                            // Maps the match back to a position in the full report: the segment's
                            // position in _originalText plus the match offset within the segment.
                            // For example, segment at 500 and match at 40 give 540, so a header at
                            // 480 is chosen over one at 600. This works when the segment text is
                            // found unchanged in the original.
                            int apptIndex = _originalText.IndexOf(text);
                            if (apptIndex >= 0) apptIndex += m.Index;
                            if (sm.Captures[0].Index < apptIndex)
                            {
                                appt.SurgeonLastName = Trim(sm.Groups["SurgeonLastName"].Value.Replace("\r", "").Replace("\n", ""));
                                appt.SurgeonFirstName = Trim(sm.Groups["SurgeonFirstName"].Value.Replace("\r", "").Replace("\n", ""));
                                appt.SurgeonMiddleName = Trim(sm.Groups["SurgeonMiddleName"].Value.Replace("\r", "").Replace("\n", ""));
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Without a separate surgeon pattern, each appointment must carry its own
                        // surgeon groups.
                        appt.SurgeonLastName = Trim(m.Groups["SurgeonLastName"].Value.Replace("\r", "").Replace("\n", ""));
                        appt.SurgeonFirstName = Trim(m.Groups["SurgeonFirstName"].Value.Replace("\r", "").Replace("\n", ""));
                        appt.SurgeonMiddleName = Trim(m.Groups["SurgeonMiddleName"].Value.Replace("\r", "").Replace("\n", ""));
                    }

                    appt.Procedure = Trim(m.Groups["Procedure"].Value);
                    appt.Diagnosis = Trim(m.Groups["Diagnosis"].Value);

                    appt.MRN = Trim(m.Groups["MRN"].Value);

                    if (!string.IsNullOrEmpty(m.Groups["Location"].Value))
                    {
                        appt.Location = m.Groups["Location"].Value;
                    }

                    Patient pt = new Patient();

                    pt.MRN = Trim(m.Groups["MRN"].Value);

                    if (string.IsNullOrEmpty(pt.MRN))
                    {
                        // An appointment without an MRN gets a generated placeholder MRN, so it
                        // can still pass the MRN checks when saved.
                        pt.MRN = GetNextNoMRNString();
                    }

                    if (!string.IsNullOrEmpty(m.Groups["AcctNum"].Value))
                    {
                        pt.AccountNumber = Trim(m.Groups["AcctNum"].Value);
                    }
                    
                    pt.LastName = Trim(m.Groups["LastName"].Value.Replace("\r", "").Replace("\n", ""));
                    pt.FirstName = Trim(m.Groups["FirstName"].Value.Replace("\r", "").Replace("\n", ""));
                    pt.MiddleName = Trim(m.Groups["MiddleName"].Value.Replace("\r", "").Replace("\n", ""));

                    DateTime dob = DateTime.MinValue;
                    // Spaces are stripped before parsing. On failure TryParse leaves
                    // DateTime.MinValue, which ValidatePatient later rejects.
                    DateTime.TryParse(m.Groups["DOB"].Value.Replace("\r", "").Replace("\n", "").Replace(" ", ""), out dob);
                    // A birth date in the future is moved back a century. For example, a two-digit
                    // year read as 2045 becomes 1945.
                    if (dob > DateTime.Now)
                    {
                        dob = dob.AddYears(-100);
                    }

                    pt.DOB = dob;
                    
                    pt.Gender = Trim(m.Groups["Gender"].Value);

                    appt.Patient = pt;
                    
                    appts.Add(appt);
                }
            }

            return appts.ToArray();
        }

        /// <summary>
        /// Collapses every run of spaces, CR and LF into one space and drops them at both ends. For
        /// example, "  Smith \r\n Jr " becomes "Smith Jr". Null comes back null.
        /// </summary>
        private string Trim(string p)
        {
            if (p == null)
                return p;

            string[] strings = p.Split(" \r\n".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            return string.Join(" ", strings);
        }

    }

    /// <summary>
    /// Patient data read from the schedule. This parser fills MRN, account number, names, DOB and
    /// gender, and UpdatePatient copies the names, DOB and gender onto the stored patient.
    /// </summary>
    public class Patient
    {
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string MRN { get; set; }
        public string AccountNumber { get; set; }
        public DateTime DOB { get; set; }
        public string Marital { get; set; }
        public string Gender { get; set; }
        public string Religion { get; set; }
        public string Race { get; set; }
        public string SSN { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZIP { get; set; }
        public string HomePhone { get; set; }
        public string BusinessPhone { get; set; }
        public Insurance[] Insurances { get; set; }

    }
}
