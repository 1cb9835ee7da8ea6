/*
 * Specializes HL7 processing for one message format: it reads the MRN from the PID segment and the
 * visit start from SCH-11, and it maps language names through the import mapping table. It moves
 * two visits in a bed-swap message and refines visit fields after the base update. It also cancels
 * or reactivates visits from PV1-41. Each database step opens its own EMREntities context and
 * saves before returning.
 */
using System;
using System.Linq;
using HL7 = IxroDor.HL7;
using PlexusHL7 = IxroDor;
using RaltaZo;

namespace HL7Parsers
{
    public class HCAHL7Parser : HL7Parser
    {
        protected override string GetMRNFromHL7(PlexusHL7.HL7 hl7)
        {
            // The PID field number comes from GetMRNField, and component 0 is read.
            return hl7.Get("PID", GetMRNField(), 0);
        }

        protected override DateTime? GetStarted(HL7 hl7)
        {
            return hl7.GetDateTime("SCH", 11, 0);
        }

        protected override int? GetLanguageID(string lang)
        {
            int? languageID = null;

            if (!string.IsNullOrEmpty(lang))
            {
                using (EMREntities docs = new EMREntities())
                {
                    // Matches are case-insensitive through ToUpper, so "spanish" finds a mapping
                    // described as "Spanish"; the first matching Languages row wins.
                    var idm = docs.ImportDataMappings.FirstOrDefault(o => o.TableName == "Languages" && o.Description.ToUpper() == lang.ToUpper());
                    
                    if (idm != null)
                    {
                        // A mapped ID is returned only if that ID exists in Languages; otherwise
                        // the result stays null.
                        if (docs.Languages.Any(o => o.LanguageID == idm.PlexusID))
                        {
                            languageID = idm.PlexusID;
                        }
                    }
                }
            }

            return languageID;
        }

        protected override int ProcessSwapBed(PlexusHL7.HL7 hl7, string msg, bool processVisit)
        {
            // The message carries two patient groups, indexed 0 and 1. Location carets become
            // spaces, so "4W^12^A" is stored as "4W 12 A".
            string newLoc1 = hl7.Get(0, "PV1", 3).Replace("^", " ");
            string oldLoc1 = hl7.Get(0, "PV1", 6).Replace("^", " ");
            string accountID1 = hl7.Get(0, "PID", 18, 0);

            string newLoc2 = hl7.Get(1, "PV1", 3).Replace("^", " ");
            string oldLoc2 = hl7.Get(1, "PV1", 6).Replace("^", " ");
            string accountID2 = hl7.Get(1, "PID", 18, 0);

            // If either account number is empty, neither visit is touched.
            if (!string.IsNullOrEmpty(accountID1) && !string.IsNullOrEmpty(accountID2))
            {
                using (EMREntities docs = new EMREntities())
                {
                    var pv1 = docs.PatientVisits.FirstOrDefault(o => o.AccountID == accountID1);
                    var pv2 = docs.PatientVisits.FirstOrDefault(o => o.AccountID == accountID2);

                    if (pv1 != null)
                    {
                        pv1.Location = newLoc1;
                        pv1.PriorLocation = oldLoc1;
                        // Each visit is saved on its own, so pv1's change is already stored if
                        // saving pv2 fails.
                        docs.SaveChanges();
                    }

                    if (pv2 != null)
                    {
                        pv2.Location = newLoc2;
                        pv2.PriorLocation = oldLoc2;
                        docs.SaveChanges();
                    }
                }
            }

            return 0;
        }

        protected override void UpdateVisit(PatientVisit pv, PlexusHL7.HL7 hl7, string rawData, DateTime dos)
        {            
            // The base update runs first, so the assignments below override whatever it set for
            // these fields.
            base.UpdateVisit(pv, hl7, rawData, dos);

            bool vip = hl7.Get("PV1", 16) == "Y";
            // This only ever sets the VIP flag and never clears it, so a later message without "Y"
            // leaves an earlier true in place.
            if (vip)
            {
                pv.VIPIndicator = true;
            }

            // ADT messages keep any existing encounter type. Every other message type forces
            // Procedure.
            if (hl7.MessageType.StartsWith("ADT"))
            {
                // We don't have enough information to know if this was a surg therefore we default to SURG.
                if (pv.EncounterTypeID == null)
                {
                    pv.EncounterTypeID = (int)EncounterTypeID.Surgery;
                }
            }
            else
            {
                pv.EncounterTypeID = (int)EncounterTypeID.Procedure;
            }
            
            pv.Description = hl7.Get("PV1", 41);
            pv.Location = hl7.Get("PV1", 3).Replace("^", " ");
            pv.PriorLocation = hl7.Get("PV1", 6).Replace("^", " ");

            // A03 and A09 close the visit and take the end time from PV1-45. A13 reopens it and
            // clears Ended. Any other type marks it active and leaves Ended as it was.
            if (hl7.MessageType == "ADT^A03" || hl7.MessageType == "ADT^A09")
            {
                pv.StatusID = (int)VisitStatus.Closed;
                pv.Ended = hl7.GetDateTime("PV1", 45);
            }
            else if (hl7.MessageType == "ADT^A13")
            {
                pv.StatusID = (int)VisitStatus.Active;
                pv.Ended = null;
            }
            else
            {
                pv.StatusID = (int)VisitStatus.Active;
            }
        }

        protected override int ProcessCancelADT(PlexusHL7.HL7 hl7, string msg)
        {
            string MRN = GetMRNFromHL7(hl7);
            DateTime? started = GetStarted(hl7);
            string accountID = GetAccountNumber(hl7);

            if (!string.IsNullOrEmpty(MRN) && !string.IsNullOrEmpty(accountID) && started != null)
            {
                using (EMREntities docs = new EMREntities())
                {                                       
                    PatientVisit v = docs.PatientVisits.FirstOrDefault(o => o.MRN == MRN && o.AccountID == accountID);
                    if (v != null)
                    {
                        string type = hl7.Get("PV1", 41);
                        // Only the exact value "CAN" cancels the visit; any other PV1-41 value,
                        // including empty, reactivates it. The description is set to that value
                        // either way.
                        if (type == "CAN")
                        {
                            v.StatusID = (int)PatientVisit.STATUS.Cancel;
                            v.Description = type;
                        }
                        else
                        {
                            v.StatusID = (int)PatientVisit.STATUS.Active;
                            v.Description = type;
                        }
                        
                        
                        docs.SaveChanges();
                    }
                }
            }

            // Returns 0 whether or not a visit was found.
            return 0;
        }
    }
}
