/*
 * Runs a loopback MLLP server that hands each framed message to Handle. Main sets up one parser
 * from appSettings and may load a translation XmlDocument; both are set before the accept loop
 * starts. The parser and translation are then shared by every connection thread. Each client gets
 * its own thread running Serve, which reads frames with ReadFrame until the stream ends. Handle
 * stores each message, routes it under parseLock, reports it through Event.Send and returns the
 * ACK bytes that Serve writes back.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using CommServiceLibrary;
using IxroDor;
using Parsers;

namespace PlexusChartServiceHost
{
    /// <summary>
    /// The interface service host: listens for MLLP-framed messages (0x0B ... 0x1C 0x0D) on
    /// 127.0.0.1, records each in InMessages, hands it to the configured parser (or, where a
    /// translation document is configured, to the IxroDor importers), answers HL7 with its ACK
    /// and reports the message through CommServiceLibrary.Event.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Serializes storing and routing across connection threads, because parser is one shared
        /// instance whose InMessageID must stay paired with the Parse call that follows it.
        /// </summary>
        static readonly object parseLock = new object();
        static ParserBase parser;
        static XmlDocument translation;

        public static void Main(string[] args)
        {
            var settings = ConfigurationManager.AppSettings;
            // Type.GetType is called with throwOnError true, so an unresolvable Parser name stops
            // start-up. The type also needs a public parameterless constructor and must cast to
            // ParserBase.
            parser = (ParserBase)Activator.CreateInstance(Type.GetType(settings["Parser"], true));
            parser.ScheduleRegex = Setting("ScheduleRegex");
            parser.ScheduleDateRegex = Setting("ScheduleDateRegex");
            parser.ScheduleSegmentRegex = Setting("ScheduleSegmentRegex");
            parser.ScheduleSurgeonRegex = Setting("ScheduleSurgeonRegex");
            // Only the exact string "true" turns this on; "True" or "1" leaves it false.
            parser.ScheduleRegexRemoveNewlines = settings["ScheduleRegexRemoveNewlines"] == "true";
            parser.ScheduleRegexReplaceNewlines = Setting("ScheduleRegexReplaceNewlines");
            if (!string.IsNullOrEmpty(settings["TranslationDocument"]))
            {
                translation = new XmlDocument();
                translation.Load(settings["TranslationDocument"]);
            }

            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args.Length > 0 ? args[0] : settings["MllpPort"]));
            listener.Start();
            Console.WriteLine("PlexusChartServiceHost listening on " + listener.LocalEndpoint + " with " + parser.GetType().FullName);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        /// <summary>An appSetting, null when empty (GenericParser tests some of them against null).</summary>
        static string Setting(string key)
        {
            string value = ConfigurationManager.AppSettings[key];
            return string.IsNullOrEmpty(value) ? null : value;
        }

        static void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                string message;
                while ((message = ReadFrame(stream)) != null)
                {
                    byte[] reply = Handle(message);
                    if (reply != null)
                        stream.Write(reply, 0, reply.Length);
                }
            }
        }

        static string ReadFrame(Stream stream)
        {
            var buffer = new MemoryStream();
            int b;
            // Bytes before the 0x0B start byte are discarded. Reaching end of stream here or
            // inside a frame returns null, which ends Serve's loop and drops any partial frame.
            while ((b = stream.ReadByte()) != 0x0B)
                if (b < 0) return null;
            while ((b = stream.ReadByte()) != 0x1C)
            {
                if (b < 0) return null;
                buffer.WriteByte((byte)b);
            }
            stream.ReadByte(); // the closing CR
            return Encoding.UTF8.GetString(buffer.ToArray());
        }

        /// <summary>Handles one message; returns the ACK for HL7, null for other text.</summary>
        public static byte[] Handle(string message)
        {
            var hl7 = new HL7();
            // Only text beginning with MSH is offered to HL7.Import; anything else, or an import
            // that returns false, is handled as type "Text".
            bool isHL7 = message.StartsWith("MSH") && hl7.Import(message);
            string type = isHL7 ? hl7.MessageType : "Text";
            lock (parseLock)
            {
                if (translation != null && isHL7)
                {
                    // ORU goes to its importer; HL7Importer takes the rest and keeps what is not
                    // ADT as a FailedMessage.
                    RecordInterfaceMessage(message);
                    if (type.StartsWith("ORU"))
                        HL7ORUImporter.Import(message, translation);
                    else
                        HL7Importer.Import(message, translation);
                }
                else
                {
                    // InMessageID is set just before Parse so the parser sees this message's row
                    // ID; both steps sit inside parseLock so another thread cannot replace it in
                    // between.
                    parser.InMessageID = RecordMessage(message);
                    parser.Parse(message);
                }
            }
            Event.Send("HL7", Guid.NewGuid(), Environment.MachineName, Guid.NewGuid(), new EventMessage
            {
                Created = DateTime.Now,
                Type = type,
                Subject = "Message handled by " + (translation != null && isHL7 ? "importer" : parser.GetType().Name),
                Body = message,
                ReferenceID = isHL7 ? hl7.Get("MSH", 9) : null,
                Severity = 0
            });
            // Non-HL7 text gets null, so Serve writes nothing back for it.
            return isHL7 ? hl7.CreateAck() : null;
        }

        static int RecordMessage(string message)
        {
            using (var db = new RaltaZo.EMREntities())
            {
                var row = new RaltaZo.InMessage { Message = message, Received = DateTime.Now };
                db.InMessages.AddObject(row);
                db.SaveChanges();
                return row.InMessageID;
            }
        }

        static void RecordInterfaceMessage(string message)
        {
            using (var db = new PlexusInterfaceDBDataContext())
            {
                db.InMessages.InsertOnSubmit(new IxroDor.InMessage { Message = message, Received = DateTime.Now });
                db.SubmitChanges();
            }
        }
    }
}
