using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using RaltaZo;
using Xunit;

/// <summary>
/// The service host run as a process, one copy per configuration in a folder of its own: MLLP
/// messages in, ACKs, event datagrams and database rows out. Each host reports its events to its
/// MLLP port + 1; the hosts are stopped when the class is done.
/// </summary>
public class HostTests : IClassFixture<HostTests.Stop>
{
    /// <summary>
    /// Host and Stop.Dispose both lock hosts before touching this dictionary or the process list.
    /// </summary>
    static readonly Dictionary<string, int> hosts = new Dictionary<string, int>();
    static readonly List<Process> processes = new List<Process>();
    /// <summary>
    /// Id increments this value, so no id repeats within a run, and the random start makes a run
    /// begin at a different point than the previous one.
    /// </summary>
    static int seq = new Random().Next(100000, 900000);   // six-digit ids: MRNs, accounts, control ids

    /// <summary>
    /// Every test instance calls this before it starts a host or opens a database context.
    /// </summary>
    public HostTests() { Services.StartSqlServer(); }

    public class Stop : IDisposable
    {
        public void Dispose()
        {
            lock (hosts)
                foreach (var p in processes)
                    try { p.Kill(); p.WaitForExit(); Directory.Delete(p.StartInfo.WorkingDirectory, true); } catch { }
            hosts.Clear();
        }
    }

    /// <summary>Starts (once per settings) a copy of the host with these appSettings (key, value, ...); returns its port.</summary>
    static int Host(params string[] settings)
    {
        lock (hosts)
        {
            // The key is the settings joined by '|', so Host() with no settings has the empty key,
            // and the same pairs given in another order start a second host.
            string key = string.Join("|", settings);
            if (hosts.TryGetValue(key, out int port)) return port;
            // Binding port 0 makes the system choose a free port; the listener is stopped at once
            // so the host can bind that port itself, and port + 1, used for events, is not
            // checked.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string dir = Path.Combine(Path.GetTempPath(), "hl7host-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (string f in Directory.GetFiles(Path.Combine(Services.Root, "PlexusChartServiceHost/bin/Debug/net48")))
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            string exe = Path.Combine(dir, "PlexusChartServiceHost.exe");
            var config = new XmlDocument();
            config.LoadXml(File.ReadAllText(exe + ".config").Replace(",14330;", "," + Services.SqlPort + ";"));
            // CommServerPort goes first, so a caller's own CommServerPort pair is applied later
            // and wins; a key that is missing from the config's appSettings makes SelectSingleNode
            // give null and the SetAttribute call throw.
            settings = new[] { "CommServerPort", (port + 1).ToString() }.Concat(settings).ToArray();
            for (int i = 0; i < settings.Length; i += 2)
                ((XmlElement)config.SelectSingleNode("//appSettings/add[@key='" + settings[i] + "']")).SetAttribute("value", settings[i + 1]);
            config.Save(exe + ".config");
            processes.Add(Services.Start(exe, port.ToString(), port));
            return hosts[key] = port;
        }
    }

    /// <summary>
    /// The Parser setting is an assembly-qualified type name, for example "HL7Parsers.HCAHL7Parser,
    /// HL7Parsers".
    /// </summary>
    static int Parser(string site) => Host("Parser", "HL7Parsers." + site + ", HL7Parsers");

    /// <summary>Sends one MLLP frame and returns the reply without its frame ("" when there is none).</summary>
    static string Send(int port, string message)
    {
        using (var client = new TcpClient("127.0.0.1", port))
        {
            client.ReceiveTimeout = 60000;
            // The MLLP frame is 0x0B, the message, 0x1C and a carriage return; shutting down the
            // send side ends the request, and ReadToEnd then reads until the host closes the
            // connection or the 60 second timeout expires.
            byte[] frame = Encoding.UTF8.GetBytes("\x0B" + message + "\x1C\r");
            client.GetStream().Write(frame, 0, frame.Length);
            client.Client.Shutdown(SocketShutdown.Send);
            // Trim removes the framing characters from both ends, and only from the ends.
            return new StreamReader(client.GetStream()).ReadToEnd().Trim('\x0B', '\x1C', '\r');
        }
    }

    /// <summary>
    /// Interlocked gives distinct values even when callers run at the same time.
    /// </summary>
    static string Id() => Interlocked.Increment(ref seq).ToString();

    /// <summary>
    /// MSH-10, the control id, is "C" followed by a fresh id; the ack and event tests look for that
    /// C.
    /// </summary>
    static string Msg(string type, params string[] segments) =>
        "MSH|^~\\&|SENDAPP|SENDFAC|RECVAPP|RECVFAC|20240315120000||" + type + "|C" + Id() + "|P|2.3\r" + string.Join("\r", segments) + "\r";

    /// <summary>A segment from (field number, value) pairs; a later pair for a field wins.</summary>
    static string Seg(string name, params object[] pairs)
    {
        // The array is sized by the highest field number, and fields not given stay null, which
        // string.Join writes as empty; Seg("AIS", 3, "a") gives "AIS|||a", and Seg("X") gives "X"
        // through DefaultIfEmpty(0).
        var fields = new string[1 + Enumerable.Range(0, pairs.Length / 2).Select(i => (int)pairs[2 * i]).DefaultIfEmpty(0).Max()];
        fields[0] = name;
        for (int i = 0; i < pairs.Length; i += 2) fields[(int)pairs[i]] = (string)pairs[i + 1];
        return string.Join("|", fields);
    }

    /// <summary>
    /// The defaults for name, birth date and sex come first, so a caller's pair for field 5, 7 or 8
    /// overrides them; Pid(5, "DOE^ANNA") changes only the name.
    /// </summary>
    static string Pid(params object[] pairs) => Seg("PID", new object[] { 5, "DOE^ANN^B", 7, "19800506", 8, "F" }.Concat(pairs).ToArray());

    static RaltaZo.Patient Patient(string mrn)
    {
        // FirstOrDefault gives null when no patient has the MRN, which the SAMC test relies on;
        // Visit below uses Single and throws unless exactly one visit matches.
        using (var db = new EMREntities()) return db.Patients.FirstOrDefault(p => p.MRN == mrn);
    }

    static PatientVisit Visit(string mrn)
    {
        using (var db = new EMREntities()) return db.PatientVisits.Single(v => v.MRN == mrn);
    }

    /// <summary>The code of the surgeon a visit's AttendingNPI names.</summary>
    static string Surgeon(string attendingNPI)
    {
        // AttendingNPI holds the surgeon's SurgeonID as integer text; int.Parse throws on anything
        // else.
        int id = int.Parse(attendingNPI);
        using (var db = new EMREntities()) return db.Surgeons.Single(s => s.SurgeonID == id).Code;
    }

    static DateTime At(int day, int hour, int minute = 0) => new DateTime(2024, 3, day, hour, minute, 0);

    static readonly DateTime Dob = new DateTime(1980, 5, 6, 12, 0, 0);   // Pid's 19800506, stored at noon

    [Fact]
    public void AnHL7MessageIsAnsweredWithItsAck()
    {
        int port = Host();
        string mrn = Id(), message = Msg("ADT^A08", Pid(4, mrn));

        string[] ack = Send(port, message).Split('\r');

        // The ack swaps the sending and receiving application and facility of the incoming MSH.
        Assert.StartsWith("MSH|^~\\&|RECVAPP|RECVFAC|SENDAPP|SENDFAC|", ack[0]);
        // Splitting on '|' puts MSH-10 at index 9, because MSH-1 is the separator itself; the MSA
        // must echo that control id.
        Assert.Equal("MSA|AA|" + message.Split('|')[9] + "|Message Received Successfully|", ack[1]);
        int id = int.Parse(Patient(mrn).HL7);   // the InMessages row the host recorded
        using (var db = new EMREntities()) Assert.Equal(message, db.InMessages.Single(m => m.InMessageID == id).Message);
        Assert.Equal("", Send(port, ""));   // no reply to an empty frame, and the host goes on
        Assert.Contains("MSA|AA|", Send(port, message));
    }

    [Fact]
    public void EachHandledMessageIsReportedByAnEventDatagram()
    {
        int port = Host();
        // The listener must be bound before the message is sent, on port + 1, which Host wrote
        // into CommServerPort.
        using (var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port + 1)))
        {
            udp.Client.ReceiveTimeout = 10000;
            var from = new IPEndPoint(IPAddress.Any, 0);
            foreach (string type in new[] { "ADT^A08", "ORU^R01" })
            {
                // Each handled message must produce one datagram within the 10 second timeout;
                // Receive throws otherwise.
                Send(port, Msg(type, Pid(4, Id())));
                string evt = Encoding.UTF8.GetString(udp.Receive(ref from));
                Assert.StartsWith("$EVT\x1dHL7\x1d", evt);
                Assert.Contains("\"Type\":\"" + type + "\"", evt);
                Assert.Contains("\"ReferenceID\":\"C", evt);
            }
        }
    }

    [Fact]
    public void HcaAdtWritesPatientAndVisitUpdatesClosesReopensSwapsAndCancels()
    {
        int port = Parser("HCAHL7Parser");
        string mrn = Id(), acct = "A" + mrn, mrn2 = Id(), mrn3 = Id();
        // Beyond the Pid defaults this sets race (10), address (11), phone (13), language (15),
        // marital status (16), religion (17), account (18) and SSN (19).
        string pid = Pid(4, mrn, 10, "2106-3^White", 11, "1 MAIN ST^APT 2^SPRINGFIELD^IL^62701", 13, "5551234", 15, "SPANISH", 16, "M", 17, "CAT", 18, acct, 19, "123-45-6789");
        // The assertions below expect PV1-3 "OR^1^A" as location "OR 1 A", PV1-44 as the start
        // At(15, 8), and the name components of PV1-7 joined into the surgeon code "SMITHJOHNQ".
        Send(port, Msg("ADT^A01", pid, Seg("PV1", 3, "OR^1^A", 7, "77^SMITH^JOHN^Q", 16, "Y", 41, "SURG", 44, "202403150800")));

        var p = Patient(mrn);
        Assert.Equal(new object[] { "DOE", "ANN", "B", Dob, 2, 5, "SPRINGFIELD", 14, 2, 2, 5, "123-45-6789" },
            new object[] { p.LastName, p.FirstName, p.MiddleName, p.DateOfBirth, p.GenderID, p.RaceID, p.City, p.USStateID, p.PrimaryLanguageID, p.MaritalStatusID, p.ReligionID, p.SSN });
        var v = Visit(mrn);
        Assert.Equal(new object[] { acct, "OR 1 A", At(15, 8), 1, true, "SURG", 1, "SMITHJOHNQ" },
            new object[] { v.AccountID, v.Location, v.Started, v.EncounterTypeID, v.VIPIndicator, v.Description, v.StatusID, Surgeon(v.AttendingNPI) });

        Send(port, Msg("ADT^A08", Pid(4, mrn, 5, "DOE^ANNA", 11, "2 ELM ST^^CHICAGO^IL^60601", 18, acct)));
        Assert.Equal("ANNA CHICAGO", Patient(mrn).FirstName + " " + Patient(mrn).City);

        // A03 must set StatusID 2 and Ended from PV1-45; the A13 after it must return StatusID to
        // 1 and clear Ended, which prints as nothing after "1 ".
        Send(port, Msg("ADT^A03", pid, Seg("PV1", 3, "OR^1^A", 44, "202403150800", 45, "202403161000")));
        Assert.Equal(2 + " " + At(16, 10), Visit(mrn).StatusID + " " + Visit(mrn).Ended);
        Send(port, Msg("ADT^A13", pid, Seg("PV1", 3, "OR^1^A", 44, "202403150800")));
        Assert.Equal("1 ", Visit(mrn).StatusID + " " + Visit(mrn).Ended);

        Send(port, Msg("ADT^A01", Pid(4, mrn2, 18, "A" + mrn2), Seg("PV1", 3, "OR^2", 44, "202403150900")));
        // An A17 carries two PID/PV1 pairs; each visit takes its PV1-3 as Location and its PV1-6
        // as PriorLocation, so the two patients trade rooms.
        Send(port, Msg("ADT^A17", Pid(4, mrn, 18, acct), Seg("PV1", 3, "OR^2", 6, "OR^1^A"), Pid(4, mrn2, 18, "A" + mrn2), Seg("PV1", 3, "OR^1^A", 6, "OR^2")));
        Assert.Equal("OR 2|OR 1 A|OR 1 A|OR 2", string.Join("|", Visit(mrn).Location, Visit(mrn).PriorLocation, Visit(mrn2).Location, Visit(mrn2).PriorLocation));

        // HCA cancels by MRN, account and the SCH-11 start, when PV1-41 is "CAN".
        string sch = Seg("SCH", 2, "AP" + mrn3, 11, "202403201000");
        // An S12 with an SCH-11 start creates a visit of encounter type 2 starting at that time.
        Send(port, Msg("SIU^S12", sch, Pid(4, mrn3, 18, "A" + mrn3)));
        Assert.Equal(2 + " " + At(20, 10), Visit(mrn3).EncounterTypeID + " " + Visit(mrn3).Started);
        Send(port, Msg("SIU^S15", sch, Pid(4, mrn3, 18, "A" + mrn3), Seg("PV1", 41, "CAN")));
        Assert.Equal(3, Visit(mrn3).StatusID);
    }

    [Fact]
    public void TaldeDorSetsEncounterTypesAndCancelsAVisit()
    {
        int port = Parser("TaldeDorHL7Parser");
        string mrn = Id(), mrn2 = Id();
        string pid = Pid(4, mrn, 5, "T" + mrn + "^ANN", 18, "A" + mrn);
        Send(port, Msg("ADT^A04", pid, Seg("PV1", 3, "PACU^4", 44, "202403150700")));
        Assert.Equal("3 PACU 4 " + At(15, 7), Visit(mrn).EncounterTypeID + " " + Visit(mrn).Location + " " + Visit(mrn).Started);
        Send(port, Msg("ADT^A08", Pid(5, "T" + mrn + "^ANN", 13, "5550100")));   // no MRN: found by name and birth date
        Assert.Equal("5550100", Patient(mrn).PrimaryPhone);
        Send(port, Msg("ADT^A11", pid, Seg("PV1", 44, "202403150700")));
        Assert.Equal(3, Visit(mrn).StatusID);

        // Here the start is the fourth component of SCH-11, the procedure text is the second
        // component of AIS-3, the location is the first component of AIL-3, and the surgeon code
        // comes from the name components of AIP-3.
        Send(port, Msg("SIU^S12", Seg("SCH", 2, "AP" + mrn2, 11, "^^^202403201000"), Pid(3, mrn2), Seg("AIS", 3, "66984^Cataract"), Seg("AIL", 3, "OR^3"), Seg("AIP", 3, "5^JONES^AMY^B")));
        var v = Visit(mrn2);
        Assert.Equal(new object[] { 2, At(20, 10), "AP" + mrn2, "Cataract", "OR", "JONESAMYB" },
            new object[] { v.EncounterTypeID, v.Started, v.ReferenceID, v.Comment, v.Location, Surgeon(v.AttendingNPI) });
    }

    [Fact]
    public void PriroMexPadsTheMrnAndSetsEncounterTypes()
    {
        int port = Parser("PriroMex");
        string n = Id(), n2 = Id();
        Send(port, Msg("ADT^A01", Pid(3, "000" + n, 18, "A" + n), Seg("PV1", 3, "OR^1", 39, "X", 44, "202403150700")));
        Send(port, Msg("ADT^A04", Pid(3, "000" + n, 18, "A" + n), Seg("PV1", 3, "OR^9", 39, "X", 44, "202403150700")));   // A04 never updates a visit
        // With n = 123456, "000123456" is sent and the visit is found under "0123456": the MRN
        // ends up as seven digits.
        Assert.Equal("1 OR 1", Visit(n.PadLeft(7, '0')).EncounterTypeID + " " + Visit(n.PadLeft(7, '0')).Location);

        Send(port, Msg("ADT^A08", Pid(3, n2), Seg("PV1", 39, "PAT", 44, "202403150700")));   // PAT: A08 writes the visit
        // The bare six-digit n2 is also stored padded to seven digits.
        Assert.Equal(2, Visit(n2.PadLeft(7, '0')).EncounterTypeID);
    }

    [Fact]
    public void NebhReadsTheMrRepetitionAndKMrns()
    {
        int port = Parser("NEBHHL7Parser");
        string n = Id(), n2 = Id(), n3 = Id(), n4 = Id();
        // PID-3 has two repetitions split by '~'; the MRN is taken from the one whose fifth
        // component is MR, not from the first.
        Send(port, Msg("ADT^A08", Pid(3, "555^^^999^PI^~" + n + "^^^703^MR^")));
        Assert.Equal("DOE", Patient(n).LastName);

        // PID-2 "K000" plus n2 must give the MRN n2, AIS-4 "20240318 07:30:00" the start At(18, 7,
        // 30), and AIL-3 "^K.OR5" the location "OR5".
        Send(port, Msg("SIU^S12", Seg("SCH", 2, "AP" + n2), Pid(2, "K000" + n2), Seg("AIS", 3, "27447^Knee arthroscopy", 4, "20240318 07:30:00"), Seg("AIL", 3, "^K.OR5"), Seg("AIP", 3, "9^JONES^AMY^B")));
        var v = Visit(n2);
        Assert.Equal(new object[] { At(18, 7, 30), "Knee arthroscopy", "OR5", "AP" + n2, "JONESAMYB" },
            new object[] { v.Started, v.Comment, v.Location, v.ReferenceID, Surgeon(v.AttendingNPI) });

        // "K00" plus n3 must also give the MRN n3.
        Send(port, Msg("ORU^R01", Pid(3, "K00" + n3)));
        Assert.Equal("DOE", Patient(n3).LastName);

        // An AIP-3 without a suffix component still schedules the appointment.
        Send(port, Msg("SIU^S12", Seg("SCH", 2, "AP" + n4), Pid(2, n4), Seg("AIS", 4, "20240318 07:30:00"), Seg("AIP", 3, "9^SMITH^JOHN")));
        Assert.Equal("SMITHJOHN", Surgeon(Visit(n4).AttendingNPI));
    }

    [Fact]
    public void SamcSchedulesOperatingRoomAndGiAppointmentsOnly()
    {
        int port = Parser("SAMCHL7Parser");
        string n = Id(), n2 = Id(), n3 = Id();
        // The start is in AIL-6 and the room in the second component of AIL-3, and AIP-3 has no id
        // component.
        Func<string, string, string, string> siu = (type, mrn, room) => Msg(type, Seg("SCH", 2, "AP" + mrn), Pid(4, mrn),
            Seg("AIS", 3, "49505^Hernia repair"), Seg("AIL", 3, "^" + room, 6, "202403181030"), Seg("AIP", 3, "JONES^AMY^B"));
        Send(port, siu("SIU^S12", n, "OR 3"));
        Send(port, siu("SIU^S12", n2, "ROOM GI 2"));
        Send(port, siu("SIU^S12", n3, "or 3"));

        var v = Visit(n);
        Assert.Equal(new object[] { At(18, 10, 30), "Hernia repair", "OR 3", "AP" + n, 2, 1, "JONESAMYB" },
            new object[] { v.Started, v.Comment, v.Location, v.ReferenceID, v.EncounterTypeID, v.StatusID, Surgeon(v.AttendingNPI) });
        Assert.Equal("GI 2", Visit(n2).Location);
        // "OR 3" and "ROOM GI 2" are scheduled, the latter stored as "GI 2", but lowercase "or 3"
        // is not, so no patient is written for n3.
        Assert.Null(Patient(n3));

        // An S15 for the same appointment must set StatusID 3.
        Send(port, siu("SIU^S15", n, "OR 3"));
        Assert.Equal(3, Visit(n).StatusID);
    }

    [Fact]
    public void GenericParserWritesTheScheduleReport()
    {
        // The generic parser reads a plain-text report through these regexes: the report date, the
        // block for each surgeon, the surgeon's name, and one appointment per line.
        int port = Host("Parser", "Parsers.GenericParser, Parsers",
            "ScheduleDateRegex", @"SCHEDULE FOR (?<MM>\d\d)/(?<DD>\d\d)/(?<YY>\d{4})",
            "ScheduleSegmentRegex", @"(?s)Surgeon:[^\n]*\n(?<Segment>.*?)(?=Surgeon:|$)",
            "ScheduleSurgeonRegex", @"Surgeon: (?<SurgeonLastName>\w+), (?<SurgeonFirstName>\w+) (?<SurgeonMiddleName>\w+)",
            "ScheduleRegex", @"(?<HH>\d\d):(?<MM>\d\d) (?<AMPM>[AP]M) +(?<MRN>\d*) +(?<LastName>\w+), (?<FirstName>\w+) +(?<DOB>[\d/]+) (?<Gender>[MF]) +(?<Procedure>.+?) +Dx: (?<Diagnosis>.+?) +Room: (?<Location>[^\r\n]+)");
        string mrn = Id(), roe = "ROE" + Id();
        // The report is not an HL7 message, and the host sends no reply, so Send gives "".
        Assert.Equal("", Send(port, "SURGERY SCHEDULE FOR 03/18/2024\r\n" +
            "Surgeon: SMITH, JOHN Q\r\n" +
            "07:30 AM " + mrn + "  DOE, ANN  05/06/1980 F  Knee arthroscopy  Dx: Meniscus tear  Room: OR 1\r\n" +
            "Surgeon: JONES, AMY B\r\n" +
            "01:15 PM        " + roe + ", BOB  01/02/1970 M  Hip replacement  Dx: Arthritis  Room: OR 2\r\n"));

        var v = Visit(mrn);
        Assert.Equal(new object[] { "ANN", Dob, 2, At(18, 7, 30), 2, "OR 1", "Knee arthroscopy", "SMITHJOHNQ" },
            new object[] { Patient(mrn).FirstName, Patient(mrn).DateOfBirth, Patient(mrn).GenderID, v.Started, v.EncounterTypeID, v.Location, v.Comment, Surgeon(v.AttendingNPI) });
        using (var db = new Parsers.FendaVikDataContext(ConfigurationManager.ConnectionStrings["FendaVikConnectionString"].ConnectionString))
        {
            Assert.Equal("Knee arthroscopy", db.Pv_Procedures.Single(x => x.PatientVisitGUID == v.PatientVisitGUID).Name);
            Assert.Equal("Meniscus tear", db.Pv_Diagnoses.Single(x => x.PatientVisitGUID == v.PatientVisitGUID).Name);
        }
        using (var db = new EMREntities())
        {
            var p = db.Patients.Single(x => x.LastName == roe);
            Assert.Matches("^ZZZ[0-9]{6}$", p.MRN);
            var v2 = db.PatientVisits.Single(x => x.MRN == p.MRN);
            Assert.Equal(At(18, 13, 15) + " JONESAMYB", v2.Started + " " + Surgeon(v2.AttendingNPI));
        }
    }

    [Fact]
    public void GenericParserWithoutSegmentsTakesTheSurgeonAboveAndTheReportDate()
    {
        // Without ScheduleSegmentRegex, each appointment line must take the surgeon line above it,
        // and the DOS group supplies its date.
        int port = Host("Parser", "Parsers.GenericParser, Parsers",
            "ScheduleDateRegex", @"SCHEDULE FOR (?<MM>\d\d)/(?<DD>\d\d)/(?<YY>\d{4})",
            "ScheduleSurgeonRegex", @"Surgeon: (?<SurgeonLastName>\w+), (?<SurgeonFirstName>\w+) (?<SurgeonMiddleName>\w+)",
            "ScheduleRegex", @"(?<DOS>\S+) (?<HH>\d\d):(?<MM>\d\d) (?<AMPM>[AP]M) +(?<MRN>\d+) +(?<LastName>\w+), (?<FirstName>\w+) +(?<DOB>[\d/]+) (?<Gender>[MF]) +(?<Procedure>.+?) +Dx: (?<Diagnosis>.+?) +Room: (?<Location>[^\r\n]+)");
        string first = Id(), mrn = Id();
        Send(port, "SURGERY SCHEDULE FOR 03/18/2024\r\n" +
            "Surgeon: SMITH, JOHN Q\r\n" +
            "03/19/2024 07:30 AM " + first + "  DOE, ANN  05/06/1980 F  Knee arthroscopy  Dx: Meniscus tear  Room: OR 1\r\n" +
            "Surgeon: JONES, AMY B\r\n" +
            "31/31/2024 01:15 PM " + mrn + "  ROE, BOB  01/02/1970 M  Hip replacement  Dx: Arthritis  Room: OR 2\r\n");   // no such date: the report's

        // The valid date 03/19/2024 is used, while 31/31/2024 falls back to the report's
        // 03/18/2024, giving At(18, 13, 15) below.
        Assert.Equal(At(19, 7, 30) + " SMITHJOHNQ", Visit(first).Started + " " + Surgeon(Visit(first).AttendingNPI));
        Assert.Equal(At(18, 13, 15) + " JONESAMYB", Visit(mrn).Started + " " + Surgeon(Visit(mrn).AttendingNPI));
    }

    /// <summary>
    /// The importer host is configured only by the path of the translation document.
    /// </summary>
    static int Importer() => Host("TranslationDocument", Path.Combine(Services.Root, "tests/Translation.xml"));

    [Fact]
    public void HL7ImporterWritesAdtWithMappedCodesAndKeepsOtherMessagesAsFailed()
    {
        int port = Importer();
        string mrn = Id(), doctor = "D" + Id(), known = "D" + Id();
        // A provider with the foreign code known is stored first, so PV1-7 must resolve to its
        // NPI; the PV1-8 doctor is not stored, must be created from its name components, and
        // leaves ReferringNPI empty.
        using (var db = new IxroDor.PlexusInterfaceDBDataContext())
        {
            db.Providers.InsertOnSubmit(new IxroDor.Provider { ProviderGUID = Guid.NewGuid(), NPI = "1234567890", ForeignCode = known, LastModified = DateTime.Now });
            db.SubmitChanges();
        }
        // The assertions expect PID-8 "2" to map to the sex code whose ForeignCode is "F", and
        // PV1-2 "inp" to the patient class "I", through the translation document.
        Send(port, Msg("ADT^A01", Pid(3, mrn, 8, "2", 11, "1 MAIN ST^^SPRINGFIELD^IL^62701", 16, "M", 18, "A" + mrn),
            Seg("PV1", 2, "inp", 3, "WARD^101", 4, "E", 7, known + "^WELBY^MARCUS", 8, doctor + "^SMITH^JANE^A", 44, "202403150900")));

        using (var db = new IxroDor.PlexusInterfaceDBDataContext())
        {
            var p = db.Patients.Single(x => x.MRN == mrn);
            var v = db.Visits.Single(x => x.MRN == mrn);
            Assert.Equal(new object[] { "DOE", "ANN", new DateTime(1980, 5, 6), "F", 'M', "SPRINGFIELD" },
                new object[] { p.LastName, p.FirstName, p.DateOfBirth, db.SexCodes.Single(x => x.SexID == p.SexID).ForeignCode, (char)p.MaritalStatusID, p.City });
            Assert.Equal(new object[] { "A" + mrn, At(15, 9), "I", "E", "WARD", p.PatientGUID, "1234567890", "" },
                new object[] { v.AccountID, v.Started, v.PatientClassCode.ForeignCode, v.AdmissionTypeCode.ForeignCode, v.Location, v.PatientGUID, v.AttendingNPI, v.ReferringNPI });
            var doc = db.Providers.Single(x => x.ForeignCode == doctor);
            Assert.Equal("SMITH JANE A", doc.LastName + " " + doc.FirstName + " " + doc.MiddleName);
        }

        // A non-ADT message still gets an AA ack, but is stored in FailedMessages with its reason.
        string siu = Msg("SIU^S12", Pid(3, Id()));
        Assert.Contains("MSA|AA|", Send(port, siu));
        using (var db = new IxroDor.PlexusInterfaceDBDataContext())
            Assert.Equal("Not an ADT message", db.FailedMessages.Single(x => x.Message == siu).Text);
    }

    [Fact]
    public void HL7OruImporterWritesTheLabOrderAndItsResults()
    {
        string mrn = Id();
        // Results belong to the OBR above them, so the two OBX segments go to the first order, in
        // order, and the second order gets none; only the first OBX has an OBX-14 time.
        Send(Importer(), Msg("ORU^R01", Pid(3, mrn, 18, "A" + mrn),
            Seg("OBR", 1, "1", 3, "ORD" + mrn, 4, "CBC^CBC^Complete blood count", 7, "202403150800"),
            Seg("OBX", 1, "1", 2, "NM", 3, "WBC^WBC^White cells", 5, "7.5", 6, "10*3/uL", 7, "4-11", 8, "N", 14, "202403150900"),
            Seg("OBX", 1, "2", 2, "NM", 3, "HGB^HGB^Hemoglobin", 5, "13.2", 6, "g/dL", 7, "12-16", 8, "N"),
            Seg("OBR", 1, "2", 3, "PND" + mrn, 4, "BMP^BMP^Basic metabolic panel")));   // no results yet

        using (var db = new IxroDor.PlexusInterfaceDBDataContext())
        {
            var order = db.Pt_LabOrders.Single(x => x.ForeignOrderID == "ORD" + mrn);
            Assert.Equal(new object[] { mrn, "A" + mrn, "CBC", "Complete blood count", At(15, 8) },
                new object[] { order.MRN, order.AccountNumber, order.OrderCode, order.OrderDesc, order.OrderDateTime });
            var results = db.Pt_LabResults.Where(x => x.Pt_LabOrderGUID == order.Pt_LabOrderGUID).OrderBy(x => x.SortOrder).ToList();
            Assert.Equal("WBC 7.5 10*3/uL 4-11 N|HGB 13.2 g/dL 12-16 N", string.Join("|", results.Select(r => string.Join(" ", r.Code, r.ResultValue, r.Unit, r.ReferenceRange, r.AbnormalFlag))));
            Assert.Equal(At(15, 9), results[0].ResultDateTime);
            var pending = db.Pt_LabOrders.Single(x => x.ForeignOrderID == "PND" + mrn);
            Assert.False(db.Pt_LabResults.Any(x => x.Pt_LabOrderGUID == pending.Pt_LabOrderGUID));
        }
    }
}
