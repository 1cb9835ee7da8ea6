using System;
using System.Diagnostics;
using System.Linq;
using RaltaZo;
using HL7 = IxroDor.HL7;

namespace HL7Parsers
{
    /// <summary>
    /// Base of the site parsers: reads an HL7 message and writes its patient and visit into the
    /// EMR database. ADT creates or updates the patient and, except for demographic-only events,
    /// the visit; SIU schedules a visit; the site classes change single fields or rules.
    /// </summary>
    public class HL7Parser : Parsers.ParserBase
    {
        /// <summary>
        /// Returns 0 when the message was handled, -1 when it was skipped or failed; failures are
        /// logged and not rethrown.
        /// </summary>
        public override int Parse(string text)
        {
            int rc = -1;

            try
            {
                HL7 hl7 = new HL7();
                hl7.Import(text);

                // MSH-9 is "ADT^A03" or "ADT^A03^ADT_A03"; the event is its second component.
                string evt = HL7.GetValue(hl7.MessageType, 1);

                if (hl7.MessageType.StartsWith("ADT"))
                {
                    if (evt == "A17")
                    {
                        rc = ProcessSwapBed(hl7, text, true);
                    }
                    else if (evt == "A11" || evt == "A27" || evt == "A38")
                    {
                        rc = ProcessCancelADT(hl7, text);
                    }
                    else
                    {
                        // A08, A28 and A31 change demographics only; a message without PV1 has no
                        // visit to write.
                        bool processVisit = evt != "A08" && evt != "A28" && evt != "A31" && hl7.GetSegmentCount("PV1") > 0;
                        rc = ProcessADT(hl7, text, processVisit);
                    }
                }
                else if (hl7.MessageType.StartsWith("SIU"))
                {
                    rc = 0;
                    if (ShouldProcessSIU(hl7))
                    {
                        // S15 cancels, S16 discontinues and S17 deletes an appointment.
                        if (evt == "S15" || evt == "S16" || evt == "S17")
                            rc = ProcessCancelADT(hl7, text);
                        else
                            rc = ProcessSIU(hl7, text);
                    }
                }
                else if (hl7.MessageType.StartsWith("ORU"))
                {
                    // Results are not written here; only the patient in PID is created or updated.
                    rc = ProcessADT(hl7, text, false);
                }
                else
                {
                    Log("Message type not handled: " + hl7.MessageType, EventLogEntryType.Warning);
                }
            }
            catch (Exception ex)
            {
                Log(ex.Message + " " + ex.StackTrace, EventLogEntryType.Error);
            }

            return rc;
        }

        public virtual int ProcessADT(HL7 hl7, string rawData, bool processVisit = true)
        {
            return UpdatePatientAndVisit(hl7, rawData, processVisit, hl7.GetDateTime("PV1", 44));
        }

        protected virtual int ProcessSIU(HL7 hl7, string rawData)
        {
            DateTime? started = GetStarted(hl7);
            if (started == null)
            {
                Log("SIU message without a start time", EventLogEntryType.Warning);
                return -1;
            }

            return UpdatePatientAndVisit(hl7, rawData, true, started);
        }

        /// <summary>
        /// The patient is matched on MRN (or on name and birth date when the message has none) and
        /// saved before the visit, so a new patient exists when the visit refers to it. A visit
        /// without a start in the message keeps its stored start; a new one starts at the message
        /// time.
        /// </summary>
        protected virtual int UpdatePatientAndVisit(HL7 hl7, string rawData, bool processVisit, DateTime? started)
        {
            string mrn = GetMRNFromHL7(hl7);
            DateTime? dob = hl7.GetDateTime("PID", 7, 0);

            if (string.IsNullOrEmpty(mrn) && dob != null)
            {
                mrn = FindMRNByName(Component(hl7, "PID", 5, 1), Component(hl7, "PID", 5, 0), dob.Value.Date.AddHours(12).ToString("s"));
            }

            if (string.IsNullOrEmpty(mrn))
            {
                Log("Message has no MRN", EventLogEntryType.Error);
                return -1;
            }

            using (EMREntities context = new EMREntities())
            {
                RaltaZo.Patient patient = context.Patients.FirstOrDefault(p => p.MRN == mrn);

                if (patient == null)
                {
                    if (dob == null)
                    {
                        Log("Cannot parse DOB for MRN " + mrn, EventLogEntryType.Error);
                        return -1;
                    }

                    patient = new RaltaZo.Patient
                    {
                        Facility = context.Facilities.First(),
                        PatientGUID = Guid.NewGuid(),
                        MRN = mrn,
                    };

                    UpdatePatient(patient, hl7, rawData);

                    context.Patients.AddObject(patient);
                }
                else
                {
                    UpdatePatient(patient, hl7, rawData);
                }

                context.SaveChanges();

                if (processVisit)
                {
                    PatientVisit pv = FindVisit(context, hl7, mrn, started);

                    if (pv == null)
                    {
                        pv = new PatientVisit
                        {
                            MRN = mrn,
                            PatientGUID = patient.PatientGUID,
                            PatientVisitGUID = Guid.NewGuid(),
                        };

                        context.PatientVisits.AddObject(pv);

                        UpdateVisit(pv, hl7, rawData, started ?? hl7.GetDateTime("MSH", 6) ?? DateTime.Now);
                    }
                    else if (ShouldProcessUpdateVisit(hl7, pv))
                    {
                        UpdateVisit(pv, hl7, rawData, started ?? pv.Started);
                    }

                    context.SaveChanges();
                }
            }

            return 0;
        }

        /// <summary>
        /// Fields missing from the message keep their stored values.
        /// </summary>
        protected virtual void UpdatePatient(RaltaZo.Patient patient, HL7 hl7, string rawData)
        {
            patient.LastName = Value(Component(hl7, "PID", 5, 0), patient.LastName);
            patient.FirstName = Value(Component(hl7, "PID", 5, 1), patient.FirstName);
            patient.MiddleName = Value(Component(hl7, "PID", 5, 2), patient.MiddleName);
            patient.MothersMaidenName = Value(Component(hl7, "PID", 6, 0), patient.MothersMaidenName);

            // DOB is stored at noon, as GenericParser stores it.
            DateTime? dob = hl7.GetDateTime("PID", 7, 0);
            if (dob != null)
                patient.DateOfBirth = dob.Value.Date.AddHours(12);

            string gender = Component(hl7, "PID", 8, 0);
            if (gender != "" || patient.GenderID == 0)
                patient.GenderID = GetGenderID(gender);

            string race = Text(hl7, "PID", 10);
            if (race != "")
                patient.RaceID = GetRaceID(race) ?? patient.RaceID;

            patient.AddressLine1 = Value(Component(hl7, "PID", 11, 0), patient.AddressLine1);
            patient.AddressLine2 = Value(Component(hl7, "PID", 11, 1), patient.AddressLine2);
            patient.City = Value(Component(hl7, "PID", 11, 2), patient.City);
            string state = Component(hl7, "PID", 11, 3);
            if (state != "")
                patient.USStateID = GetUSStateID(state);
            patient.ZIP = Value(Component(hl7, "PID", 11, 4), patient.ZIP);

            patient.PrimaryPhone = Value(Component(hl7, "PID", 13, 0), patient.PrimaryPhone);
            patient.BusinessPhone = Value(Component(hl7, "PID", 14, 0), patient.BusinessPhone);

            patient.PrimaryLanguageID = GetLanguageID(Text(hl7, "PID", 15)) ?? patient.PrimaryLanguageID;

            string marital = Component(hl7, "PID", 16, 0);
            if (marital != "")
                patient.MaritalStatusID = GetMaritalStatus(marital) ?? patient.MaritalStatusID;

            string religion = Text(hl7, "PID", 17);
            if (religion != "")
                patient.ReligionID = GetReligionID(religion) ?? patient.ReligionID;

            patient.SSN = Value(Component(hl7, "PID", 19, 0), patient.SSN);

            patient.HL7 = InMessageID.ToString();
            patient.RawData = rawData;
            patient.ModifiedBy = "InterfaceService";
            patient.LastModified = DateTime.Now;
            patient.StatusID = 1;
        }

        /// <summary>
        /// An SIU visit is matched on its filler appointment ID, any visit on its account number,
        /// and without either on the calendar date of its start.
        /// </summary>
        protected virtual PatientVisit FindVisit(EMREntities context, HL7 hl7, string mrn, DateTime? started)
        {
            string appointmentID = hl7.MessageType.StartsWith("SIU") ? GetFillerAppointmentID(hl7) : null;
            string accountID = GetAccountNumber(hl7);

            if (!string.IsNullOrEmpty(appointmentID))
                return context.PatientVisits.FirstOrDefault(o => o.MRN == mrn && o.ReferenceID == appointmentID);

            if (!string.IsNullOrEmpty(accountID))
                return context.PatientVisits.FirstOrDefault(o => o.MRN == mrn && o.AccountID == accountID);

            if (started != null)
            {
                DateTime day = started.Value.Date;
                DateTime nextDay = day.AddDays(1);
                return context.PatientVisits.FirstOrDefault(o => o.MRN == mrn && o.Started >= day && o.Started < nextDay);
            }

            return null;
        }

        /// <summary>
        /// Sets what every site shares. The encounter type is set only for non-ADT (scheduled)
        /// visits; an ADT visit keeps the one it has, which the site classes fill in when none is
        /// set.
        /// </summary>
        protected virtual void UpdateVisit(PatientVisit pv, HL7 hl7, string rawData, DateTime dos)
        {
            string evt = HL7.GetValue(hl7.MessageType, 1);

            pv.HL7 = InMessageID.ToString();
            pv.RawData = rawData;
            pv.Started = dos;
            pv.LastModified = DateTime.Now;
            pv.ModifiedBy = "InterfaceService";

            if (!hl7.MessageType.StartsWith("ADT"))
            {
                pv.EncounterTypeID = (int)EncounterTypeID.Procedure;

                pv.ReferenceID = Value(GetFillerAppointmentID(hl7), pv.ReferenceID);
                pv.Comment = Value(GetProcedure(hl7), pv.Comment);
            }
            else
            {
                pv.PriorLocation = Value(Location(hl7, 0, 6), pv.PriorLocation);
            }

            pv.AccountID = Value(GetAccountNumber(hl7), pv.AccountID);

            // Location and doctor come from the scheduling segments (AIL, AIP) through the
            // overridable getters for SIU, and from PV1-3 and PV1-7 for ADT.
            bool adt = hl7.MessageType.StartsWith("ADT");
            pv.Location = Value(adt ? Location(hl7, 0, 3) : GetLocation(hl7), pv.Location);

            string doctor = adt ? Doctor(hl7.Get("PV1", 7)) : GetAttendingDoctor(hl7);
            if (!string.IsNullOrEmpty(doctor))
                pv.AttendingNPI = GetSurgeonID(doctor) ?? pv.AttendingNPI;

            // A03 and A09 close the visit, A13 reopens it; anything else leaves it active.
            if (evt == "A03" || evt == "A09")
            {
                pv.StatusID = (int)VisitStatus.Closed;
                pv.Ended = hl7.GetDateTime("PV1", 45);
            }
            else if (evt == "A13")
            {
                pv.StatusID = (int)VisitStatus.Active;
                pv.Ended = null;
            }
            else
            {
                pv.StatusID = (int)VisitStatus.Active;
            }
        }

        protected virtual bool ShouldProcessUpdateVisit(HL7 hl7, PatientVisit pv)
        {
            return true;
        }

        protected virtual bool ShouldProcessSIU(HL7 hl7)
        {
            return true;
        }

        /// <summary>
        /// Both PID/PV1 pairs of the swap are looked up by account number and moved to their new
        /// location.
        /// </summary>
        protected virtual int ProcessSwapBed(HL7 hl7, string msg, bool processVisit)
        {
            using (EMREntities context = new EMREntities())
            {
                for (int i = 0; i < 2 && i < hl7.GetSegmentCount("PID") && i < hl7.GetSegmentCount("PV1"); i++)
                {
                    string accountID = hl7.Get(i, "PID", 18, 0);
                    if (string.IsNullOrEmpty(accountID))
                        continue;

                    PatientVisit pv = context.PatientVisits.FirstOrDefault(o => o.AccountID == accountID);
                    if (pv != null)
                    {
                        pv.Location = Location(hl7, i, 3);
                        pv.PriorLocation = Location(hl7, i, 6);
                        pv.HL7 = InMessageID.ToString();
                        pv.LastModified = DateTime.Now;
                        pv.ModifiedBy = "InterfaceService";
                    }
                }

                context.SaveChanges();
            }

            return 0;
        }

        /// <summary>
        /// Marks the visit the message names as canceled.
        /// </summary>
        protected virtual int ProcessCancelADT(HL7 hl7, string msg)
        {
            string mrn = GetMRNFromHL7(hl7);
            if (string.IsNullOrEmpty(mrn))
            {
                Log("Cancel message has no MRN", EventLogEntryType.Error);
                return -1;
            }

            using (EMREntities context = new EMREntities())
            {
                DateTime? started = hl7.MessageType.StartsWith("SIU") ? GetStarted(hl7) : hl7.GetDateTime("PV1", 44);
                PatientVisit pv = FindVisit(context, hl7, mrn, started);
                if (pv == null)
                {
                    Log("No visit to cancel for MRN " + mrn, EventLogEntryType.Warning);
                    return -1;
                }

                pv.StatusID = (int)VisitStatus.Canceled;
                pv.HL7 = InMessageID.ToString();
                pv.LastModified = DateTime.Now;
                pv.ModifiedBy = "InterfaceService";
                context.SaveChanges();
            }

            return 0;
        }

        /// <summary>
        /// PID-4; PID-3 is the SIU field.
        /// </summary>
        public virtual int GetMRNField()
        {
            return 4;
        }

        protected virtual int GetSIUMRNField()
        {
            return 3;
        }

        protected virtual string GetMRNFromHL7(HL7 hl7)
        {
            int field = hl7.MessageType.StartsWith("SIU") ? GetSIUMRNField() : GetMRNField();
            return hl7.Get("PID", field, 0).Trim();
        }

        /// <summary>
        /// SCH-11 start date/time (its fourth component, or the whole field).
        /// </summary>
        protected virtual DateTime? GetStarted(HL7 hl7)
        {
            return hl7.GetDateTime("SCH", 11, 3);
        }

        protected virtual string GetProcedure(HL7 hl7)
        {
            return Text(hl7, "AIS", 3);
        }

        protected virtual string GetLocation(HL7 hl7)
        {
            return Component(hl7, "AIL", 3, 0);
        }

        protected virtual string GetFillerAppointmentID(HL7 hl7)
        {
            return Component(hl7, "SCH", 2, 0);
        }

        /// <summary>
        /// "Last^First^Middle^Suffix" from AIP-3, without the ID component.
        /// </summary>
        protected virtual string GetAttendingDoctor(HL7 hl7)
        {
            return Doctor(hl7.Get("AIP", 3));
        }

        static string Doctor(string doc)
        {
            if (HL7.GetValue(doc, 1) == "")
                return "";

            return string.Join("^", HL7.GetValue(doc, 1), HL7.GetValue(doc, 2), HL7.GetValue(doc, 3), HL7.GetValue(doc, 4));
        }

        protected virtual string GetAccountNumber(HL7 hl7)
        {
            return hl7.Get("PID", 18, 0);
        }

        protected virtual int? GetLanguageID(string lang)
        {
            int? languageID = null;

            if (!string.IsNullOrEmpty(lang))
            {
                using (EMREntities context = new EMREntities())
                {
                    Language language = context.Languages.FirstOrDefault(o => o.Code.ToUpper() == lang.ToUpper() || o.Description.ToUpper() == lang.ToUpper());
                    if (language != null)
                        languageID = language.LanguageID;
                }
            }

            return languageID;
        }

        /// <summary>
        /// Finds or creates the surgeon named "Last^First^Middle" through ParserBase.GetSurgeon and
        /// returns its SurgeonID as text.
        /// </summary>
        protected virtual string GetSurgeonID(string doctor)
        {
            return GetSurgeon(new Parsers.Visit
            {
                SurgeonLastName = HL7.GetValue(doctor, 0).Trim(),
                SurgeonFirstName = HL7.GetValue(doctor, 1).Trim(),
                SurgeonMiddleName = HL7.GetValue(doctor, 2).Trim(),
            });
        }

        /// <summary>
        /// One component of the first repetition, "" when missing (IxroDor's Get with a group
        /// returns the whole field instead).
        /// </summary>
        protected static string Component(HL7 hl7, string segment, int field, int component)
        {
            return HL7.GetValue(hl7.Get(segment, field).Split('~')[0], component).Trim();
        }

        /// <summary>
        /// The text of a coded field (code^text), or its code when it has no text.
        /// </summary>
        protected static string Text(HL7 hl7, string segment, int field)
        {
            string text = Component(hl7, segment, field, 1);
            return text != "" ? text : Component(hl7, segment, field, 0);
        }

        /// <summary>
        /// A PV1 location (PV1-3 or PV1-6) of the given occurrence, its components joined by spaces.
        /// </summary>
        protected static string Location(HL7 hl7, int index, int field)
        {
            return hl7.Get(index, "PV1", field).Replace("^", " ").Trim();
        }

        private static string Value(string value, string current)
        {
            return string.IsNullOrEmpty(value) ? current : value;
        }
    }
}
