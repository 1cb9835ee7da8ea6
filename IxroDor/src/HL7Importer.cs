/*
 * Imports one HL7 message. The message is parsed with a transform and checked to be an ADT
 * message, then its PID and PV1 segments are mapped onto a patient record and a visit record,
 * which are inserted or updated through one LINQ to SQL data context. Foreign codes in the message
 * are looked up in code tables. A code that is not found is queued as a failed-message entry in
 * the same context, and the record is still saved without it. Doctors named in the visit are
 * resolved to NPIs through provider rows. Any exception aborts the whole import and is logged
 * through a separate context, so the failure is still recorded even though nothing else is saved.
 */
using System;
using System.Linq;
using System.Xml;
using IxroDor;
using MinedexInterfaceDBDataContext = IxroDor.PlexusInterfaceDBDataContext;

namespace IxroDor
{
    /// <summary>
    /// Has only static members and keeps no fields, so imports share no state here. Each Import
    /// call works in its own data context, and the helpers act on whatever context they are handed.
    /// </summary>
    public class HL7Importer
    {
        /// <summary>
        /// With a context, the entry is only queued and is saved by that context's next
        /// SubmitChanges. Without one, it is saved at once in its own context.
        /// </summary>
        private static void LogValidationError(MinedexInterfaceDBDataContext context, string message, string error)
        {
            // Received is stamped with the local clock at the time of logging, not with any time
            // carried in the message.
            FailedMessage fm = new FailedMessage();
            fm.Received = DateTime.Now;
            fm.Message = message;
            fm.Text = error;
            if (context != null)
            {
                context.FailedMessages.InsertOnSubmit(fm);
            }
            else
            {
                // Assigning the new context to the parameter is local only; the caller's null
                // argument is unchanged. This context is disposed right after its single save.
                using (context = new MinedexInterfaceDBDataContext())
                {
                    context.FailedMessages.InsertOnSubmit(fm);
                    context.SubmitChanges();
                }
            }
           
                
            
        }


        /// <summary>
        /// Accepts 12 characters (to minutes), 8 (date), or 6 (month; day set to 1). Any other
        /// length uses only the first four characters as the year, on January 1. Null or empty
        /// gives null.
        /// </summary>
        private static DateTime? ToDateTime(string val)
        {
            // Null and empty both count as absent. The equality operator compares null without
            // throwing, so the order of the two tests does not matter.
            if (val == string.Empty || val == null)
            {
                return null;
            }
            // Positions are fixed: characters 0-3 are the year, 4-5 the month, 6-7 the day, 8-9
            // the hour and 10-11 the minute, and seconds are set to 0. Non-digits make
            // Convert.ToInt32 throw, and out-of-range parts such as month 13 make the DateTime
            // constructor throw. Import turns either into a logged failure.
            if (val.Length == 12)
            {
                return new DateTime(Convert.ToInt32(val.Substring(0, 4)), Convert.ToInt32(val.Substring(4, 2)), Convert.ToInt32(val.Substring(6, 2)), Convert.ToInt32(val.Substring(8, 2)), Convert.ToInt32(val.Substring(10, 2)), 0);
            }
            else if (val.Length == 8)
            {
                return new DateTime(Convert.ToInt32(val.Substring(0, 4)), Convert.ToInt32(val.Substring(4, 2)), Convert.ToInt32(val.Substring(6, 2)), 0, 0, 0);

            }
            else if (val.Length == 6)
            {
                // A 6-character value is a year plus a month, so it lands on the first of that
                // month at midnight.
                return new DateTime(Convert.ToInt32(val.Substring(0, 4)), Convert.ToInt32(val.Substring(4, 2)), 1, 0, 0, 0);
            }
            else
            {
                // A 14-character value that includes seconds, or any other length, reaches this
                // branch and keeps only its year. A value shorter than four characters makes
                // Substring throw.
                return new DateTime(Convert.ToInt32(val.Substring(0, 4)), 1, 1, 0, 0, 0);
            }
        }
        /// <summary>
        /// Returns the stored NPI for a known foreign code. An unknown code queues a new provider
        /// with an empty NPI and returns empty, so the NPI stays blank until filled in elsewhere.
        /// </summary>
        private static string HandleProvider(MinedexInterfaceDBDataContext context, string code, string firstName, string middleName, string lastName)
        {
            // Only saved rows are queried, not providers queued earlier in the same context.
            Provider provider = context.Providers.FirstOrDefault(o => o.ForeignCode == code);
            // A found provider's NPI is returned as stored, so it is also empty for a provider
            // that this method created earlier and that was never filled in.
            if (provider != null)
            {
                return provider.NPI;
            }
            provider = new Provider();
            // A fresh GUID becomes the key. ForeignCode is the field that later messages match on.
            provider.ProviderGUID = Guid.NewGuid();
            provider.NPI = string.Empty;
            provider.FirstName = firstName;
            provider.MiddleName = middleName;
            provider.LastName = lastName;
            provider.ForeignCode = code;
            provider.LastModified = DateTime.Now;
            // Only queued. It is written by Import's SubmitChanges together with the patient and
            // visit, or discarded if that import fails.
            context.Providers.InsertOnSubmit(provider);
            return string.Empty;
        }
        
        /// <summary>
        /// Returns true only when the patient and visit were submitted. Every exception is logged
        /// as a failed message and gives false.
        /// </summary>
        public static bool Import(string message, XmlDocument transform)
        {

            // Parsing, the type check and the database save all run inside this try, so any
            // failure ends as a logged failed message and a return of false.
            try
            {

                HL7 hl7Message = new HL7();
                // Parsing must come before any GetValue call. The transform is passed to the
                // parser and is not used anywhere else in this method.
                hl7Message.ParseHL7DOM(message, transform);
                string mrn = string.Empty;
                string accountId = string.Empty;




                // Anything whose message type does not contain "adt" is rejected before any
                // database work.
                if (hl7Message.GetValue("MSH", 0, "Message Type").ToLower().Contains("adt") == false)
                {
                    // No context is open yet, so this entry is saved immediately in its own
                    // context.
                    LogValidationError(null, message, "Not an ADT message");
                    return false;
                }

                // The MRN is read whole, without a component index. It is the key for the patient
                // lookup and part of the key for the visit lookup below.
                mrn = hl7Message.GetValue("PID", 0, "Patient ID");

                // All lookups, queued inserts and change tracking happen in this one context. It
                // is disposed when the block ends, including when an exception leaves it.
                using (MinedexInterfaceDBDataContext context = new MinedexInterfaceDBDataContext())
                {

                    // These are kept in locals because the same code objects are attached to the
                    // visit later, after the patient fields have been filled in.
                    SexCode sexCode = null;
                    RaceCode raceCode = null;
                    LanguageCode languageCode = null;
                    MaritalStatusCode maritalStatusCode = null;
                    ReligionCode religionCode = null;
                    EthnicGroupCode ethnicGroupCode = null;
                    NationalityCode nationalityCode = null;
                    PatientClassCode patientClassCode = null;
                    AdmissionTypeCode admissionTypeCode = null;
                    HospitalServiceCode hospitalServiceCode = null;
                    PatientTypeCode patientTypeCode = null;

                    // Patients are matched by MRN alone. An existing record is overwritten with
                    // this message's demographics.
                    Patient patient = context.Patients.FirstOrDefault(o => o.MRN == mrn);
                    // Recorded before a new patient replaces the null, so the insert decision can
                    // wait until all fields are set.
                    bool isInsertPatient = patient == null ? true : false;
                    if (patient == null)
                    {
                        patient = new Patient();
                        patient.PatientGUID = Guid.NewGuid();
                        patient.MRN = mrn;
                    }
                    // In the name field, component 0 is the last name, 1 the first name and 2 the
                    // middle name.
                    patient.FirstName = hl7Message.GetValue("PID", 0, "Patient Name", 1);
                    patient.MiddleName = hl7Message.GetValue("PID", 0, "Patient Name", 2);
                    patient.LastName = hl7Message.GetValue("PID", 0, "Patient Name", 0);
                    patient.MothersMaidenName = hl7Message.GetValue("PID", 0, "Mothers Maiden Name", 0);
                    // Value throws when the birth date is empty, which sends the whole message to
                    // the failure log.
                    patient.DateOfBirth = ToDateTime(hl7Message.GetValue("PID", 0, "Date/Time of Birth")).Value;
                    string sexcodevalue = hl7Message.GetValue("PID", 0, "Administrative Sex", 0);
                    // Unlike the fields below, an empty sex code is still looked up. It is only
                    // logged when the value is non-empty.
                    sexCode = context.SexCodes.FirstOrDefault(o => o.ForeignCode == sexcodevalue);
                    // A missing code only adds a failed-message row. The import continues, and the
                    // patient is saved without that ID.
                    if (sexcodevalue != String.Empty && sexCode == null)
                    {
                        LogValidationError(context, message, "SexCode not found in database");

                    }
                    // When nothing matches, an existing patient keeps its previous SexID rather
                    // than having it cleared. The race, religion, ethnic group and marital status
                    // fields behave the same way.
                    if (sexCode != null)
                    {
                        patient.SexID = sexCode.SexID;
                    }
                    string racevalue = hl7Message.GetValue("PID", 0, "Race", 0);
                    // An empty value skips the query and leaves the code null, so nothing is
                    // logged or assigned.
                    raceCode = racevalue != string.Empty ? context.RaceCodes.FirstOrDefault(o => o.ForeignCode == racevalue) : null;
                    if (racevalue != String.Empty && raceCode == null)   
                    {
                        LogValidationError(context, message, "RaceCode not found in database");

                    }
                    if (raceCode != null)
                    {
                        patient.RaceID = raceCode.RaceID;
                    }

                    // Address components are taken by position: 0 and 1 are the street lines, 2
                    // the city, 3 the state and 4 the ZIP.
                    patient.AddressLine1 = hl7Message.GetValue("PID", 0, "Patient Address", 0);
                    patient.AddressLine2 = hl7Message.GetValue("PID", 0, "Patient Address", 1);
                    patient.City = hl7Message.GetValue("PID", 0, "Patient Address", 2);
                    patient.State = hl7Message.GetValue("PID", 0, "Patient Address", 3);
                    patient.ZIP = hl7Message.GetValue("PID", 0, "Patient Address", 4);
                    patient.PrimaryPhone = hl7Message.GetValue("PID", 0, "Phone Number - Home");
                    patient.BusinessPhone = hl7Message.GetValue("PID", 0, "Phone Number - Business");
                    string languagevalue = hl7Message.GetValue("PID", 0, "PrimaryLanugage", 0);
                    // The language code is looked up and checked, but it is stored only on the
                    // visit, not on the patient.
                    languageCode = languagevalue != string.Empty ? context.LanguageCodes.FirstOrDefault(o => o.ForeignCode == languagevalue) : null;
                    if (languagevalue != String.Empty && languageCode == null)
                    {
                        LogValidationError(context, message, "LanguageCode not found in database");

                    }
                    string maritalstatusvalue = hl7Message.GetValue("PID", 0, "Marital Status", 0);
                    maritalStatusCode = maritalstatusvalue != string.Empty ? context.MaritalStatusCodes.FirstOrDefault(o => o.ForeignCode == maritalstatusvalue) : null;
                    if (maritalstatusvalue != String.Empty && maritalStatusCode == null)
                    {
                        LogValidationError(context, message, "MaritalStatusCode not found in database");

                    }
                    if (maritalStatusCode != null)
                    {
                        // The stored ID is the first and only character of the foreign code.
                        // Convert.ToChar throws unless the code is exactly one character.
                        patient.MaritalStatusID = Convert.ToChar(maritalStatusCode.ForeignCode);
                    }
                    string religionvalue = hl7Message.GetValue("PID", 0, "Religion", 0);
                    religionCode = religionvalue != string.Empty ? context.ReligionCodes.FirstOrDefault(o => o.ForeignCode == religionvalue) : null;
                    if (religionvalue != String.Empty && religionCode == null)
                    {
                        LogValidationError(context, message, "ReligionCode not found in database");

                    }
                    if (religionCode != null)
                    {
                        patient.ReligionID = religionCode.ReligionID;
                    }
                    // The account number is held until the visit is built, where it becomes the
                    // visit's AccountID.
                    accountId = hl7Message.GetValue("PID", 0, "Patient Account Number", 0);
                    patient.SSN = hl7Message.GetValue("PID", 0, "SSN Number - Patient");
                  
                    string ethnicvalue = hl7Message.GetValue("PID", 0, "Ethnic Group", 0);
                    ethnicGroupCode = ethnicvalue != string.Empty ? context.EthnicGroupCodes.FirstOrDefault(o => o.ForeignCode == ethnicvalue) : null;
                    if (ethnicvalue != String.Empty && ethnicGroupCode == null)
                    {
                        LogValidationError(context, message, "EthnicGroupCode not found in database");

                    }
                    if (ethnicGroupCode != null)
                    {
                        patient.EthnicGroupID = ethnicGroupCode.EthnicGroupID;
                    }
                    string nationalityvalue = hl7Message.GetValue("PID", 0, "Nationality", 0);
                    // Like the language code, the nationality code is attached only to the visit.
                    nationalityCode = nationalityvalue != string.Empty ? context.NationalityCodes.FirstOrDefault(o => o.ForeignCode == nationalityvalue) : null;
                    if (nationalityvalue != String.Empty && nationalityCode == null)
                    {
                        LogValidationError(context, message, "NationalityCode not found in database");
                    }
                  


                    // An empty death date gives null, which clears any death time already stored
                    // on an existing patient.
                    patient.DeathDateTime = ToDateTime(hl7Message.GetValue("PID", 0, "Patient Death Date and Time"));
                    patient.LastModified = DateTime.Now;
                    // The raw message is stored on the patient and replaces the one from any
                    // earlier import.
                    patient.HL7 = message;
                    



                    // Admit and discharge times are parsed before the visit lookup because the
                    // admit time is part of the visit's key.
                    DateTime? admitDate = ToDateTime(hl7Message.GetValue("PV1", 0, "Admit Date/Time"));
                    DateTime? dischargeDate = ToDateTime(hl7Message.GetValue("PV1", 0, "Discharge Date/Time"));

                    // A visit is identified by MRN plus admit time, so a message with a different
                    // admit time creates a new visit for the same patient.
                    Visit visit = context.Visits.FirstOrDefault(o => o.MRN == mrn && o.Started == admitDate);
                    bool isInsertVisit = visit == null ? true : false;
                    if (visit == null)
                    {
                        visit = new Visit();
                        visit.VisitGUID = Guid.NewGuid();
                    }


                    // Visit fields are copied from the patient as it stands now, so they reflect
                    // this message's demographics after the overwrites above.
                    visit.AccountID =  accountId;
                    visit.Patient = patient;
                    // Both the association and the GUID are set. For a new patient the GUID was
                    // generated above, so the visit refers to a patient that is inserted in the
                    // same SubmitChanges.
                    visit.PatientGUID = patient.PatientGUID;
                    visit.MRN = patient.MRN;
                    visit.FirstName = patient.FirstName;
                    visit.MiddleName = patient.MiddleName;
                    visit.LastName = patient.LastName;
                    visit.SexCode = sexCode;
                    visit.RaceCode = raceCode;
                    visit.LanguageCode = languageCode;
                    visit.MaritalStatusCode = maritalStatusCode;
                    visit.ReligionCode =  religionCode;
                    visit.EthnicGroupCode = ethnicGroupCode;
                    visit.NationalityCode = nationalityCode;
                    
                    visit.AddressLine1 = patient.AddressLine1;
                    visit.AddressLine2 = patient.AddressLine2;
                    visit.City =  patient.City;
                    visit.State =  patient.State;
                    visit.SSN =  patient.SSN;
                    visit.PrimaryPhone = patient.PrimaryPhone;
                    // SecondaryPhone and Email are never set from the message, so they carry
                    // whatever the patient already had, or the defaults for a new patient.
                    visit.SecondaryPhone = patient.SecondaryPhone;
                    visit.BusinessPhone = patient.BusinessPhone;
                    visit.Email = patient.Email;
                    visit.DateOfBirth = patient.DateOfBirth;
                    visit.DeathDateTime = patient.DeathDateTime;
                    // Location and PriorLocation are copied from the patient here and then
                    // replaced by the PV1 values further down.
                    visit.Location = patient.Location;
                    visit.PriorLocation = patient.PriorLocation;
                    // The cast throws when the admit time is missing, and the message is then
                    // logged as a failure.
                    visit.Started = (DateTime)admitDate;
                    // A missing discharge time stores null, which clears any earlier Ended value
                    // on an existing visit.
                    visit.Ended = dischargeDate;
               
                    string patientclassvalue = hl7Message.GetValue("PV1", 0, "Patient Class");
                    // Like the sex code, the patient class is queried even when its value is
                    // empty, but an empty value is never logged as missing. The admission type,
                    // hospital service and patient type lookups work the same way.
                    patientClassCode = context.PatientClassCodes.FirstOrDefault(o => o.ForeignCode == patientclassvalue);
                    if (patientclassvalue != String.Empty && patientClassCode == null)
                    {
                        LogValidationError(context, message, "PatientClassCode not found in database");

                    }
                    if (patientClassCode != null)
                    {
                        visit.PatientClassCode = patientClassCode;
                    }

                    // Replaces the location copied from the patient with component 0 of the
                    // assigned location.
                    visit.Location = hl7Message.GetValue("PV1", 0, "Assigned Patient Location", 0);
                    string admissiontypevalue = hl7Message.GetValue("PV1", 0, "Admission Type");
                    admissionTypeCode = context.AdmissionTypeCodes.FirstOrDefault(o => o.ForeignCode == admissiontypevalue);
                    if (admissiontypevalue != String.Empty && admissionTypeCode == null)
                    {
                        LogValidationError(context, message, "AdmissionTypeCode not found in database");

                    }
                    if (admissionTypeCode != null)
                    {
                        visit.AdmissionTypeCode = admissionTypeCode;
                    }
                    visit.PriorLocation = hl7Message.GetValue("PV1", 0, "Prior Patient Location",0);
                    // The whole doctor field is tested first, so an absent doctor leaves the
                    // stored NPI unchanged instead of clearing it. The referring and consulting
                    // doctors follow the same pattern.
                    if (hl7Message.GetValue("PV1", 0, "Attending Doctor") != string.Empty)
                    {
                        // Components are read as code, last name, first name, middle name, which
                        // is why 2, 3, 1 are passed for the first, middle and last name
                        // parameters.
                        visit.AttendingNPI = HandleProvider(context, hl7Message.GetValue("PV1", 0, "Attending Doctor", 0), hl7Message.GetValue("PV1", 0, "Attending Doctor", 2), hl7Message.GetValue("PV1", 0, "Attending Doctor", 3), hl7Message.GetValue("PV1", 0, "Attending Doctor", 1));
                    }
                    if (hl7Message.GetValue("PV1", 0, "Referring Doctor") != string.Empty)
                    {
                        visit.ReferringNPI = HandleProvider(context, hl7Message.GetValue("PV1", 0, "Referring Doctor", 0), hl7Message.GetValue("PV1", 0, "Referring Doctor", 2), hl7Message.GetValue("PV1", 0, "Referring Doctor", 3), hl7Message.GetValue("PV1", 0, "Referring Doctor", 1));
                    }
                    if (hl7Message.GetValue("PV1", 0, "Consulting Doctor") != string.Empty)
                    {
                        visit.ConsultingNPI = HandleProvider(context, hl7Message.GetValue("PV1", 0, "Consulting Doctor", 0), hl7Message.GetValue("PV1", 0, "Consulting Doctor", 2), hl7Message.GetValue("PV1", 0, "Consulting Doctor", 3), hl7Message.GetValue("PV1", 0, "Consulting Doctor", 1));
                    }

                    string hospitalservicecodevalue = hl7Message.GetValue("PV1", 0, "Hospital Service");
                    hospitalServiceCode = context.HospitalServiceCodes.FirstOrDefault(o => o.ForeignCode == hospitalservicecodevalue);
                    if (hospitalservicecodevalue != String.Empty && hospitalServiceCode == null)                   
                    {
                        LogValidationError(context, message, "HospitalServiceCode not found in database");

                    }
                    if (hospitalServiceCode != null)
                    {
                        visit.HospitalServiceCode = hospitalServiceCode;
                    }
                    visit.TemporaryLocation = hl7Message.GetValue("PV1", 0, "Temporary Location",0);
                    string patienttypecodevalue = hl7Message.GetValue("PV1", 0, "Patient Type");
                    patientTypeCode = context.PatientTypeCodes.FirstOrDefault(o => o.ForeignCode == patienttypecodevalue);
                    if (patienttypecodevalue != String.Empty && patientTypeCode == null)
                    {
                        LogValidationError(context, message, "PatientTypeCode not found in database");

                    }
                    if (patientTypeCode != null)
                    {
                        visit.PatientTypeCode = patientTypeCode;
                    }
                  
                    
                 
                    
                   

                    visit.LastModified = DateTime.Now;
                    visit.HL7 = message;

                    // New records are queued only after all their fields are set. Existing ones
                    // are already tracked by the context, so their changes are saved without an
                    // insert call.
                    if (isInsertVisit)
                    {
                        context.Visits.InsertOnSubmit(visit);
                    }
                    if (isInsertPatient)
                    {
                        context.Patients.InsertOnSubmit(patient);
                    }
                    // The patient, visit, new providers and queued validation errors are all
                    // written in this one SubmitChanges. If an exception occurs first, none of
                    // them are saved.
                    context.SubmitChanges();
                   

                }


                // Reached only after SubmitChanges returns. Validation errors queued along the way
                // do not change the result, so true can come with logged code misses.
                return true;
            }
            catch (Exception ex)
            {
                // Any outer context has already been disposed, so the failure is saved in a fresh
                // context. If that save itself throws, the exception leaves Import.
                LogValidationError(null, message, "General failure: " + ex.Message);
            }
            // Reached only from the catch block, because every other path through the try either
            // returns or throws.
            return false;

        }
      

 
    }
}
