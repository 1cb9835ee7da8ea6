// Stand-in SMTP server for IxroDor.Email.SendEmail, since no mail server can be had here.
// Listens on 127.0.0.1 at the given port and writes each accepted message, as received after DATA
// (headers and body, dot-unstuffed), into the given folder as <time>-<n>.eml, with the envelope
// first as X-Envelope-From / X-Envelope-To header lines. Speaks only HELO/EHLO, MAIL FROM, RCPT TO,
// DATA, RSET, NOOP and QUIT; a recipient that is not <local@domain> is refused with 501.
// Usage: mono Smtp.exe <port> <folder>
// SmtpClient finds it through the config: <system.net><mailSettings><smtp><network host="127.0.0.1" port="<port>"/>.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace SmtpStandIn
{
    static class Program
    {
        static string folder;
        static int count;

        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: Smtp.exe <port> <folder>");
                return 2;
            }
            folder = Path.GetFullPath(args[1]);
            Directory.CreateDirectory(folder);
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("SMTP stand-in on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + ", mail to " + folder);
            for (;;)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        static void Serve(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.UTF8);
                var writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true };
                string from = null;
                var to = new List<string>();
                writer.WriteLine("220 localhost SMTP stand-in");
                try
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        string verb = line.Length >= 4 ? line.Substring(0, 4).ToUpperInvariant() : line.ToUpperInvariant();
                        if (verb == "EHLO" || verb == "HELO")
                        {
                            from = null; to.Clear();
                            // Replies with a single 250 line and no extension list, so no
                            // extensions such as AUTH, SIZE or STARTTLS are advertised. Any domain
                            // given after the verb is ignored.
                            writer.WriteLine("250 localhost");
                        }
                        else if (verb == "MAIL" && line.ToUpperInvariant().StartsWith("MAIL FROM:"))
                        {
                            from = line.Substring(10).Trim();
                            to.Clear();
                            writer.WriteLine("250 OK");
                        }
                        else if (verb == "RCPT" && line.ToUpperInvariant().StartsWith("RCPT TO:"))
                        {
                            string address = line.Substring(8).Trim();
                            if (from == null)
                                writer.WriteLine("503 MAIL FROM first");
                            else if (!Regex.IsMatch(address, @"^<[^<>@\s]+@[^<>@\s]+\.[^<>@\s.]+>$"))
                                writer.WriteLine("501 Malformed recipient address " + address);
                            else
                            {
                                to.Add(address);
                                writer.WriteLine("250 OK");
                            }
                        }
                        else if (verb == "DATA")
                        {
                            if (to.Count == 0)
                            {
                                writer.WriteLine("503 RCPT TO first");
                                continue;
                            }
                            writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                            var text = new StringBuilder();
                            text.Append("X-Envelope-From: ").Append(from).Append("\r\n");
                            text.Append("X-Envelope-To: ").Append(string.Join(", ", to)).Append("\r\n");
                            while ((line = reader.ReadLine()) != null && line != ".")
                                text.Append(line.StartsWith(".") ? line.Substring(1) : line).Append("\r\n");
                            if (line == null)
                                break;
                            string name = Save(text.ToString());
                            writer.WriteLine("250 OK queued as " + name);
                            from = null; to.Clear();
                        }
                        else if (verb == "RSET")
                        {
                            from = null; to.Clear();
                            writer.WriteLine("250 OK");
                        }
                        else if (verb == "NOOP")
                            writer.WriteLine("250 OK");
                        else if (verb == "QUIT")
                        {
                            writer.WriteLine("221 Bye");
                            break;
                        }
                        else
                            writer.WriteLine("502 Command not implemented");
                    }
                }
                catch (IOException) { }
            }
        }

        /// <summary>Writes under a temporary name first, so a reader of the folder never sees half a message.</summary>
        static string Save(string message)
        {
            string name = DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + "-" + Interlocked.Increment(ref count) + ".eml";
            string temp = Path.Combine(folder, name + ".tmp");
            File.WriteAllText(temp, message, new UTF8Encoding(false));
            File.Move(temp, Path.Combine(folder, name));
            Console.WriteLine("mail " + name);
            return name;
        }
    }
}
