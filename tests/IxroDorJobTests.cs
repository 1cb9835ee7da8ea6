/*
 * Drives the IxroDor library against live dependencies: XML-driven Transform of parsed HL7,
 * Patient and Visit rows written and read through PlexusInterfaceDBDataContext, ORU result import,
 * and mail delivery. SmtpStandIn is a class fixture, so one SMTP process serves every test in the
 * class and is killed on disposal, while the test constructor calls Services.StartSqlServer before
 * each test. Database tests key their rows on random MRNs or order IDs so repeated runs don't
 * collide with earlier data, and they read back through a fresh data context. Email is verified by
 * finding the .eml file the SMTP process wrote to a per-run folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

// IxroDor's library jobs end to end: Transform, Patient and Visit against the interface database
// on the SQL Server stand-in, and Email through the SMTP stand-in (port as in App.config).
namespace IxroDor.Tests
{
    /// <summary>
    /// The SMTP stand-in for IxroDorJobTests on the port that App.config names, stopped after the
    /// class's tests.
    /// </summary>
    public sealed class SmtpStandIn : IDisposable
    {
        public const int Port = 14326;
        /// <summary>
        /// A GUID-named folder per run, so .eml files left by earlier runs cannot satisfy the
        /// lookup in SendEmailDeliversToTheValidRecipients.
        /// </summary>
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "hl7service-tests-mail-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// As a field initializer, this starts the process when xUnit constructs the fixture,
        /// before the first test of the class, passing the port and the mail folder as arguments.
        /// </summary>
        readonly Process process = Services.Start(Path.Combine(Services.Root, "stubs/Smtp/bin/Debug/net48/Smtp.exe"), Port + " " + Folder, Port);

        public void Dispose()
        {
            // Any exception from Kill, for example when the process has already exited, is
            // swallowed so fixture disposal cannot fail the class.
            try { process.Kill(); } catch { }
        }
    }

    public class IxroDorJobTests : IClassFixture<SmtpStandIn>
    {
        const string Adt =
            "MSH|^~\\&|SENDAPP|SENDFAC|RECVAPP|RECVFAC|20240315123000||ADT^A01|MSG00001|P|2.3\r" +
            "PID|1|EXT55|123456||DOE^JOHN^Q||19700102|1||2106-3|1 MAIN ST^APT 2^SPRINGFIELD^IL^62701\r" +
            "PV1|1|I|WARD^101^A|E||||||||||||||OP||||||||||||||||||||||||||202403150900\r";

        /// <summary>
        /// xUnit creates a new instance for every test, so this call runs before each one.
        /// </summary>
        public IxroDorJobTests() { Services.StartSqlServer(); }

        static XmlDocument Xml(string text)
        {
            var doc = new XmlDocument();
            doc.LoadXml(text);
            return doc;
        }

        /// <summary>A NewPatient saved through another data context.</summary>
        static Patient SavedPatient(string middleName = "B")
        {
            Patient p = Patient.NewPatient();
            p.MRN = Guid.NewGuid().ToString("N").Substring(0, 12);
            p.LastName = "L" + p.MRN;
            p.FirstName = "ANNA";
            p.MiddleName = middleName;
            p.DateOfBirth = new DateTime(1980, 5, 6);
            p.ZIP = "62701";
            p.PrimaryPhone = "555-123-4567";
            using (var db = new PlexusInterfaceDBDataContext())
            {
                db.Patients.InsertOnSubmit(p);
                db.SubmitChanges();
            }
            return p;
        }

        [Fact]
        public void TransformWritesTheTargetLayoutFromTheXmlView()
        {
            var hl7 = new HL7();
            hl7.ParseHL7DOM(Adt, Xml("<root/>"));

            // length='8' gives PID exactly eight fields, with seq as the 1-based position: Patient
            // ID at 2, name at 5, sex at 8, and empty pipes elsewhere. ZPV has no length and ends
            // at its last mapped field, taking both values from PV1 by field name.
            string text = hl7.Transform(Xml(
                "<root>" +
                "<Segment name='PID' length='8' include='ZPV'>" +
                "<Field name='Patient ID' seq='2'/><Field name='Patient Name' seq='5'/><Field name='Administrative Sex' seq='8'/>" +
                "</Segment>" +
                "<Segment name='ZPV'><Field name='Patient Class' segment='PV1' seq='1'/><Field name='Admit Date/Time' segment='PV1' seq='2'/></Segment>" +
                "</root>"));

            // Splitting on both \r and \n and dropping empty entries makes the check independent
            // of which line break Transform writes.
            Assert.Equal(new[] { "PID||123456|||DOE^JOHN^Q|||1", "ZPV|I|202403150900" },
                text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void TransformKeepsTheMessageOrderOfRepeatedSegments()
        {
            var hl7 = new HL7();
            // Two interleaved PID/PV1 pairs. The expected output keeps them interleaved rather
            // than grouping them by segment as the XML view lists them.
            hl7.ParseHL7DOM("MSH|^~\\&|SENDAPP|SENDFAC|RECVAPP|RECVFAC|20240315123000||ADT^A17|MSG00002|P|2.3\r" +
                "PID|1||111||DOE^JOHN\rPV1|1|I|WARD^101\rPID|2||222||ROE^ANN\rPV1|2|O|CLINIC^7\r", Xml("<root/>"));

            string text = hl7.Transform(Xml("<root><Segment name='PID' length='3'><Field name='Patient ID' seq='3'/></Segment>" +
                "<Segment name='PV1' length='3'><Field name='Assigned Patient Location' seq='3'/></Segment></root>"));

            Assert.Equal(new[] { "PID|||111", "PV1|||WARD^101", "PID|||222", "PV1|||CLINIC^7" },
                text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void NewPatientIsSavedWithTheDefaultCodesAndReadBack()
        {
            Patient saved = SavedPatient();

            Patient read = Patient.GetPatient(saved.PatientGUID);
            Assert.Equal(saved.MRN, read.MRN);
            Assert.Equal(new DateTime(1980, 5, 6), read.DateOfBirth);
            Assert.Equal("U", read.SexCode.ForeignCode);               // lowest SortOrder of the active rows
            // SavedPatient sets none of these codes nor StatusID, so the expected values must come
            // from NewPatient or from the save.
            Assert.Equal("E", read.PatientClassCode.ForeignCode);
            Assert.Equal("A", read.AdmissionTypeCode.ForeignCode);
            Assert.Equal(1, read.StatusID);
        }

        [Fact]
        public void PidSegmentsOfASavedPatient()
        {
            Patient p = SavedPatient();

            // GetPID's array is indexed by HL7 field position, so pid[3] is PID-3. Every address
            // part except the ZIP reads Unknown, and the phone is split into area code and number.
            string[] pid = Patient.GetPatient(p.PatientGUID).GetPID();
            Assert.Equal(p.MRN + "^^^^MR", pid[3]);
            Assert.Equal(p.LastName + "^ANNA^B", pid[5]);
            Assert.Equal("19800506", pid[7]);
            Assert.Equal("U", pid[8]);
            Assert.Equal("Unknown^Unknown^Unknown^Unknown^62701^^H^Home^HL70190^", pid[11]);
            Assert.Equal("^PRN^^^^555^1234567", pid[13]);

            // GetHL7PID instead builds one segment line ending in \n, with the address reduced to
            // the ZIP and the phone formatted as (555)123-4567.
            Assert.Equal("PID|||" + p.MRN + "||" + p.LastName + "^ANNA^B||19800506|U|||^^^^62701||(555)123-4567|\n", p.GetHL7PID());
        }

        [Fact]
        public void FindMatchFindsTheSavedPatientByNameBirthDateAndZip()
        {
            Patient p = SavedPatient();

            // The candidate has no MRN and is never saved, so the match must come from name, birth
            // date and ZIP alone.
            var candidate = new Patient { LastName = p.LastName, FirstName = "ANNA", MiddleName = "B", DateOfBirth = p.DateOfBirth, ZIP = "62701" };
            Assert.Equal(p.PatientGUID, candidate.FindMatch(candidate).PatientGUID);

            Patient q = SavedPatient(null);   // no middle name
            // MiddleName is null on both the saved row and the candidate, and they must still
            // match.
            candidate = new Patient { LastName = q.LastName, FirstName = "ANNA", DateOfBirth = q.DateOfBirth, ZIP = "62701" };
            Assert.Equal(q.PatientGUID, candidate.FindMatch(candidate).PatientGUID);
        }

        [Fact]
        public void NewVisitCopiesThePatientAndIsReadBack()
        {
            Guid patientGuid = SavedPatient().PatientGUID;
            Guid visitGuid;
            using (var db = new PlexusInterfaceDBDataContext())
            {
                // The patient is loaded through the same context that inserts the visit, so the
                // visit's Patient reference belongs to that context.
                Visit visit = Visit.NewVisit(db.Patients.Single(o => o.PatientGUID == patientGuid));
                visitGuid = visit.VisitGUID;
                db.Visits.InsertOnSubmit(visit);
                db.SubmitChanges();
            }

            Visit read = Visit.GetVisit(visitGuid);
            Assert.Equal(patientGuid, read.Patient.PatientGUID);
            // The visit keeps its own copies of MRN and LastName, which must equal the patient's.
            Assert.Equal(read.Patient.MRN, read.MRN);
            Assert.Equal(read.Patient.LastName, read.LastName);
            Assert.Equal("U", read.SexCode.ForeignCode);
            Assert.Equal(1, read.StatusID);
        }

        [Fact]
        public void OruImportGivesEachOrderTheResultsThatFollowIt()
        {
            // A random suffix keeps order IDs unique across runs, since the Single lookup below
            // throws when more than one row matches.
            string id = Guid.NewGuid().ToString("N").Substring(0, 10);
            // Three OBRs: the first is followed directly by another OBR, the second by two OBX
            // rows and the third by one. Each OBX is expected to attach to the OBR before it.
            Assert.True(HL7ORUImporter.Import("MSH|^~\\&|LAB|SENDFAC|RECVAPP|RECVFAC|20240315123000||ORU^R01|MSG00003|P|2.3\r" +
                "PID|1||" + id + "||DOE^JOHN\r" +
                "OBR|1||PND" + id + "|BMP^BMP^Basic metabolic panel\r" +                      // no results yet
                "OBR|2||CBC" + id + "|CBC^CBC^Complete blood count\r" +
                "OBX|1|NM|WBC^WBC^White cells||7.5\rOBX|2|NM|HGB^HGB^Hemoglobin||13.2\r" +
                "OBR|3||NA" + id + "|NA^NA^Sodium\r" +
                "OBX|1|NM|NA^NA^Sodium||140\r", Xml("<root/>")));

            using (var db = new PlexusInterfaceDBDataContext())
            {
                // For one order ID, joins its results in SortOrder as Code=Value. ToList ends the
                // database query, so the string formatting runs in memory.
                Func<string, string> results = order => string.Join(" ", db.Pt_LabResults
                    .Where(r => r.Pt_LabOrderGUID == db.Pt_LabOrders.Single(o => o.ForeignOrderID == order + id).Pt_LabOrderGUID)
                    .OrderBy(r => r.SortOrder).ToList().Select(r => r.Code + "=" + r.ResultValue));
                // The pending order has no result rows, so its joined string is empty.
                Assert.Equal(new[] { "", "WBC=7.5 HGB=13.2", "NA=140" }, new[] { results("PND"), results("CBC"), results("NA") });
            }
        }

        [Fact]
        public void SendEmailDeliversToTheValidRecipients()
        {
            string body = "Result ready " + Guid.NewGuid().ToString("N");

            // The second recipient is not a valid address. The call must still return true and
            // deliver to the other recipient.
            Assert.True(Email.SendEmail("lab@site.example", new[] { "nurse@ward.example", "not an address" },
                "Result", body, "127.0.0.1", null, null));

            string base64 = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(body));   // the body goes as UTF-8 in base64
            // Single fails if the body's base64 text appears in no .eml file or in more than one.
            string mail = File.ReadAllText(Directory.GetFiles(SmtpStandIn.Folder, "*.eml").Single(f => File.ReadAllText(f).Contains(base64)));
            // Only the valid recipient appears in the envelope.
            Assert.Contains("X-Envelope-To: <nurse@ward.example>\r\n", mail);
            Assert.Contains("From: lab@site.example\r\n", mail);
            Assert.Contains("Subject: Result\r\n", mail);
        }

        [Fact]
        public void UnknownSegmentMissingFieldAndBadRecipientAreRefused()
        {
            var hl7 = new HL7();
            hl7.ParseHL7DOM(Adt, Xml("<root/>"));

            // An unknown segment: no fields, and a target segment that the message lacks is not written.
            Assert.Null(hl7.GetSegmentFields("ZZZ"));
            // A target segment absent from the message produces nothing, so the result is an empty
            // string rather than an empty line.
            Assert.Equal("", hl7.Transform(Xml("<root><Segment name='ZZZ'><Field name='Patient Name' seq='1'/></Segment></root>")));
            // A field that the XML view lacks.
            Assert.Throws<NullReferenceException>(() =>
                hl7.Transform(Xml("<root><Segment name='PID'><Field name='Nickname' seq='1'/></Segment></root>")));
            // No row with that key.
            Assert.Null(Patient.GetPatient(Guid.NewGuid()));
            Assert.Null(Visit.GetVisit(Guid.NewGuid()));
            // No recipient left once the bad address is dropped: the server refuses the mail.
            Assert.Throws<System.Net.Mail.SmtpException>(() =>
                Email.SendEmail("lab@site.example", new[] { "nurse.ward.example" }, "Result", "x", "127.0.0.1", null, null));
        }
    }
}
