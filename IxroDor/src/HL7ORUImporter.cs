/*
 * Imports HL7 ORU lab-result messages into the interface database through LINQ to SQL. Import
 * parses the raw text with the HL7 helper, rejects any message whose MSH message type lacks "oru",
 * and passes the parsed message to AddLabEntry. AddLabEntry writes one Pt_LabOrder per OBR segment
 * and Pt_LabResult rows for the OBX segments that follow that OBR. Any exception is caught in
 * Import, stored as a FailedMessage row holding the raw text and error text, and turned into a
 * false return. ToDateTime and HandleProvider are helpers for HL7 timestamps and provider lookup
 * by foreign code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Security.Cryptography;

namespace IxroDor
{
    /// <summary>
    /// Every member is static and no state is shared between calls, so each Import opens its own
    /// data contexts.
    /// </summary>
    public class HL7ORUImporter
    {
        /// <summary>
        /// With no context it opens one, inserts the row and submits at once; with a caller's
        /// context it only queues the insert, and the row is written when that caller calls
        /// SubmitChanges.
        /// </summary>
        private static void LogValidationError(PlexusInterfaceDBDataContext context, string message, string error)
        {
            var fm = new FailedMessage() { Received = DateTime.Now, Message = message, Text = error };

            if (context == null)
            {
                using (context = new PlexusInterfaceDBDataContext())
                {
                    context.FailedMessages.InsertOnSubmit(fm);
                    context.SubmitChanges();
                }
            }
            else
            {
                context.FailedMessages.InsertOnSubmit(fm);
            }
        }

        /// <summary>
        /// Reads the leading digits of an HL7 timestamp: 12 characters give year, month, day, hour
        /// and minute; 8 give a date at midnight; 6 give the first of the month; any other length
        /// uses only the first four characters as the year, on January 1.
        /// </summary>
        private static DateTime? ToDateTime(string val)
        {
            // Null and empty both yield null rather than throwing.
            if (val == string.Empty || val == null)
                return null;

            if (val.Length == 12)
            {
                return new DateTime(
                    Convert.ToInt32(val.Substring(0, 4)),
                    Convert.ToInt32(val.Substring(4, 2)),
                    Convert.ToInt32(val.Substring(6, 2)),
                    Convert.ToInt32(val.Substring(8, 2)),
                    Convert.ToInt32(val.Substring(10, 2)),
                    0);
            }
            else if (val.Length == 8)
            {
                return new DateTime(
                    Convert.ToInt32(val.Substring(0, 4)),
                    Convert.ToInt32(val.Substring(4, 2)),
                    Convert.ToInt32(val.Substring(6, 2)),
                    0, 0, 0);
            }
            else if (val.Length == 6)
            {
                return new DateTime(
                    Convert.ToInt32(val.Substring(0, 4)),
                    Convert.ToInt32(val.Substring(4, 2)),
                    1, 0, 0, 0);
            }
            else
            {
                // Strings shorter than four characters make Substring throw, and non-digit
                // characters make Convert.ToInt32 throw a FormatException.
                return new DateTime(
                    Convert.ToInt32(val.Substring(0, 4)),
                    1, 1, 0, 0, 0);
            }
        }

        /// <summary>
        /// Returns the NPI of the provider whose ForeignCode matches code, or an empty string after
        /// queuing a new Provider for that code.
        /// </summary>
        private static string HandleProvider(PlexusInterfaceDBDataContext context, string code, string firstName, string middleName, string lastName)
        {
            var provider = context.Providers.FirstOrDefault(o => o.ForeignCode == code);
            if (provider != null)
            {
                return provider.NPI;
            }
            else 
            {
                provider = new Provider();
                provider.ProviderGUID = Guid.NewGuid();
                // A newly seen provider gets an empty NPI, so callers cannot tell an unknown
                // provider from a known one that has no NPI.
                provider.NPI = string.Empty;
                provider.FirstName = firstName;
                provider.MiddleName = middleName;
                provider.LastName = lastName;
                provider.ForeignCode = code;
                provider.LastModified = DateTime.Now;
                // The insert only reaches the database when the caller submits this context.
                context.Providers.InsertOnSubmit(provider);

                return string.Empty;
            }
        }

        /// <summary>
        /// Returns true only when parsing, the ORU check, AddLabEntry and the final submit all
        /// succeed.
        /// </summary>
        public static bool Import(string message, XmlDocument transform)
        {
            try
            {
                var hl7 = new HL7();

                hl7.ParseHL7DOM(message, transform);

                string mrn = string.Empty; 
               
                // The check is a case-insensitive substring test, so any message type containing
                // "oru" passes.
                string type = hl7.GetValue("MSH", 0, "Message Type");

                // at this point we only support simple ORUs, i.e. no qualifier on oru_r01 etc
                if (!type.ToLower().Contains("oru"))
                {
                    LogValidationError(null, message, "Not an ORU message");
                    return false;
                }
                
                // if we received an ORU we should have patient demog
                mrn = hl7.GetValue("PID", 0, "Patient ID");

                // AddLabEntry opens and submits its own context, so SubmitChanges here writes only
                // changes queued on this outer one.
                using (PlexusInterfaceDBDataContext context = new PlexusInterfaceDBDataContext())
                {

                        AddLabEntry(hl7, message);

                        context.SubmitChanges();
                }
                return true;
            }
            catch (Exception exc)
            {
                // Logs with a null context so the failure row is written by a fresh context,
                // independent of whatever state caused the exception.
                LogValidationError(null, message, "General failure: " + exc.Message);
            }
            return false;
        }


        /// <summary>
        /// OBX segments are consumed in message order across all OBRs through one shared cursor. An
        /// order's results are the OBX segments between its OBR and the next OBR in the message.
        /// </summary>
        private static void AddLabEntry(HL7 hl7, string raw)
        {
            // All orders and results for the message are queued here and written by one
            // SubmitChanges at the end, which LINQ to SQL runs in a single transaction.
            using (PlexusInterfaceDBDataContext context = new PlexusInterfaceDBDataContext())
            {
                int obxIndex = 0;
                int obxCount = hl7.GetSegmentCount("OBX");
                // The number of OBX segments before each OBR, then all of them: order i's results
                // end at obxEnds[i + 1].
                List<int> obxEnds = new List<int>();
                int obxSeen = 0;
                // Counts OBX lines before each OBR in the raw text, for example OBR, OBX, OBX,
                // OBR, OBX gives 0 then 2, and appending the total of 3 yields ends of 0, 2, 3, so
                // order 0 takes OBX 0 and 1 and order 1 takes OBX 2.
                foreach (string line in raw.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (line.StartsWith("OBR"))
                        obxEnds.Add(obxSeen);
                    else if (line.StartsWith("OBX"))
                        obxSeen++;
                }
                // The raw-text scan must find the same number of OBR segments as the parser, or
                // obxEnds[i + 1] is out of range.
                obxEnds.Add(obxCount);
                for (int i = 0; i < hl7.GetSegmentCount("OBR"); i++)
                {
                    Pt_LabOrder order = new Pt_LabOrder();
                    order.Pt_LabOrderGUID = Guid.NewGuid();
                    // Patient identifier and account number come from PID and are copied onto
                    // every order in the message.
                    order.MRN = hl7.Get("PID", 3, 0);
                    order.AccountNumber = hl7.Get("PID", 18, 0);
                    string unique = hl7.Get(i, "OBR", 1);

                    order.ForeignOrderID = hl7.Get(i, "OBR", 3);
                    order.LaboratoryLine1 = hl7.Get(i, "OBR", 20);
                    order.LaboratoryLine2 = hl7.Get(i, "OBR", 21);
                    order.OrderCode = hl7.Get(i, "OBR", 4, 0);
                    order.OrderAbbr = hl7.Get(i, "OBR", 4, 1);
                    order.OrderDesc = hl7.Get(i, "OBR", 4, 2);
                    // A missing OBR-7 falls back to the import time, while a missing OBR-14 leaves
                    // SpecimenObtained unset.
                    if (hl7.GetDateTime(i, "OBR", 7).HasValue)
                    {
                        order.OrderDateTime = hl7.GetDateTime(i, "OBR", 7).Value;
                    }
                    else
                    {
                        order.OrderDateTime = DateTime.Now;
                    }
                    if (hl7.GetDateTime(i, "OBR", 14).HasValue)
                    {
                        order.SpecimenObtained = hl7.GetDateTime(i, "OBR", 14).Value;
                    }

                    order.SpecimenCondition = hl7.Get(i, "OBR", 13);
                    order.SpecimenSource = hl7.Get(i, "OBR", 15);
                    // Joins OBR-16 components 1 and 2 with ", ", so an absent provider name still
                    // yields ", ".
                    order.PlacedBy = hl7.Get(i, "OBR", 16, 1) + ", " + hl7.Get(i, "OBR", 16, 2);

                    order.HL7Message = raw;

                    order.Created = DateTime.Now;
                    order.StatusID = 1;

                    var comms = hl7.GetComments(i, "OBR");
                    if (comms != null)
                        order.Note = string.Join(Environment.NewLine, comms.ToArray());

                    context.Pt_LabOrders.InsertOnSubmit(order);

                    var resultList = new Dictionary<int, Pt_LabResult>();

                    // Reads the OBX segments up to the next OBR, none for an OBR with no OBX of its
                    // own.
                    if (obxIndex < obxEnds[i + 1])
                    do
                    {
                        // OBX-1 is the grouping key, so several OBX segments sharing a set ID
                        // within one order merge into a single result.
                        int resultRank = Convert.ToInt32(hl7.Get(obxIndex, "OBX", 1));
                        Pt_LabResult result = null;
                        if (resultList.ContainsKey(resultRank))
                        {
                            result = resultList[resultRank];
                            // A repeated set ID only appends its trimmed OBX-5 value on a new
                            // line; every other field keeps the first segment's values.
                            result.ResultValue += Environment.NewLine + hl7.Get(obxIndex, "OBX", 5).Trim();
                        }
                        else
                        {
                            result = new Pt_LabResult();
                            result.Pt_LabResultGUID = Guid.NewGuid();
                            result.Pt_LabOrderGUID = order.Pt_LabOrderGUID;
                            // The result's foreign ID is the order's OBR-3 placer ID, not a value
                            // from the OBX segment.
                            result.ForeignResultID = order.ForeignOrderID;


                            result.SortOrder = resultRank;
                            result.Code = hl7.Get(obxIndex, "OBX", 3, 0);
                            result.Abbr = hl7.Get(obxIndex, "OBX", 3, 1);
                            result.Name = hl7.Get(obxIndex, "OBX", 3, 2);
                            result.ResultValue = hl7.Get(obxIndex, "OBX", 5).Trim();

                            result.Unit = hl7.Get(obxIndex, "OBX", 6);
                            result.ReferenceRange = hl7.Get(obxIndex, "OBX", 7);
                            result.AbnormalFlag = hl7.Get(obxIndex, "OBX", 8);
                            if (hl7.GetDateTime(obxIndex, "OBX", 14).HasValue)
                            {
                                result.ResultDateTime = hl7.GetDateTime(obxIndex, "OBX", 14).Value;
                            }
                            else
                            {
                                result.ResultDateTime = DateTime.Now;
                            }
                            result.ResultStatus = "1";

                            result.ProducerID = hl7.Get(obxIndex, "OBX", 16);
                            result.Created = DateTime.Now;
                            result.StatusID = 1;

                            var resultComments = hl7.GetComments(obxIndex, "OBX");
                            if (resultComments != null)
                                result.Note = string.Join(Environment.NewLine, resultComments.ToArray());

                            
                            resultList[resultRank] = result;
                        }

                        obxIndex++;

                        // determine if there are results left
                    } while (obxIndex < obxEnds[i + 1]);
                    // resultList is rebuilt for each order, so set IDs only merge within one OBR.
                    context.Pt_LabResults.InsertAllOnSubmit(resultList.Values);
                }
                context.SubmitChanges();
            }
        }
    }
}
