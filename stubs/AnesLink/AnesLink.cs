// Stand-in for the AnesLink web service (namespace http://talbevex.com/webservices/), which can't
// be had here. A small SOAP 1.1 endpoint on 127.0.0.1 (HttpListener + System.Xml.Linq) that answers
// the seven operations of HL7Parsers.AnesLinkService.AnesLinkServiceSoapClient and keeps, in memory,
// what is uploaded: demographics, charges, and documents by document id.
//   mono AnesLink.exe <port> [userName password]       (default sign-in: aneslink / aneslink)
// Any path answers; the client's configured address is http://127.0.0.1:<port>/AnesLinkService.asmx.
// A document: UploadChunk records it (mrn, dos, type, location, anesRecord, HL7Demo) and gives its id;
// AppendChunk adds bytes (createNew starts the file over); EndUpload finishes it; GetFileInfo gives
// the stored size and hash: MD5 of the bytes as lower-case hex, as md5sum prints it.
// Error codes: a wrong sign-in gives InvalidLogin; a missing facility code or MRN, DatabaseInsertError;
// a document type id below 1, UnknownFileType; AppendChunk to an unknown or finished document,
// AppendChunkError; GetFileInfo of an unknown document, ComputeHashError. EndUpload returns nothing,
// so an unknown document there is a SOAP fault.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace AnesLink
{
    public class AnesLinkStandIn : IDisposable
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Ns = "http://talbevex.com/webservices/";

        public class Document
        {
            public int ID;
            public string FacilityCode, Mrn, HL7Demo;
            public DateTime Dos;
            public int DocumentTypeID, LocationID;
            public XElement AnesRecord;
            public MemoryStream Bytes = new MemoryStream();
            public bool Finished;
        }

        readonly HttpListener listener = new HttpListener();
        readonly string userName, password;
        readonly object gate = new object();
        int lastID;

        // What was uploaded: the request bodies of UploadDemos and UploadCharge, and the documents.
        public readonly List<XElement> Demographics = new List<XElement>();
        public readonly List<XElement> Charges = new List<XElement>();
        public readonly Dictionary<int, Document> Documents = new Dictionary<int, Document>();

        public AnesLinkStandIn(int port, string userName = "aneslink", string password = "aneslink")
        {
            this.userName = userName;
            this.password = password;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose() { listener.Close(); }

        public static void Main(string[] args)
        {
            if (args.Length != 1 && args.Length != 3)
            {
                Console.Error.WriteLine("usage: AnesLink.exe <port> [userName password]");
                Environment.Exit(2);
            }
            var service = args.Length == 3 ? new AnesLinkStandIn(int.Parse(args[0]), args[1], args[2]) : new AnesLinkStandIn(int.Parse(args[0]));
            Console.WriteLine("AnesLink stand-in on http://127.0.0.1:" + args[0] + "/AnesLinkService.asmx");
            Thread.Sleep(Timeout.Infinite);
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }   // closed
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            int status = 200;
            XElement content;
            try
            {
                var body = XDocument.Load(context.Request.InputStream).Root.Element(Soap + "Body").Elements().First();
                lock (gate)
                    content = Handle(body.Name.LocalName, body);
                Console.WriteLine(body.Name.LocalName + ": " + content.ToString(SaveOptions.DisableFormatting));
            }
            catch (Exception e)
            {
                status = 500;
                content = new XElement(Soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", e.Message));
                Console.WriteLine("fault: " + e.Message);
            }
            var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", content));
            byte[] bytes = new UTF8Encoding(false).GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        XElement Handle(string operation, XElement body)
        {
            Func<string, string> text = name => (string)body.Element(Ns + name);
            Func<string, int> number = name => XmlConvert.ToInt32(text(name));
            Func<string, DateTime> date = name => XmlConvert.ToDateTime(text(name), XmlDateTimeSerializationMode.RoundtripKind);
            Func<object[], XElement> answer = children => new XElement(Ns + (operation + "Response"), children);
            bool signedIn = text("userName") == userName && text("password") == password;
            string facility = text("facilityCode");
            Document document;
            switch (operation)
            {
                case "HelloWorld":
                    return answer(new object[] { new XElement(Ns + "HelloWorldResult", "Hello World") });

                case "UploadDemos":
                case "UploadCharge":
                    var code = !signedIn ? "InvalidLogin"
                             : string.IsNullOrEmpty(facility) || string.IsNullOrEmpty(text("mrn")) ? "DatabaseInsertError"
                             : "NoError";
                    if (code == "NoError")
                        (operation == "UploadDemos" ? Demographics : Charges).Add(body);
                    return answer(new object[] { new XElement(Ns + (operation + "Result"), code) });

                case "UploadChunk":
                    code = !signedIn ? "InvalidLogin"
                         : string.IsNullOrEmpty(facility) || string.IsNullOrEmpty(text("mrn")) ? "DatabaseInsertError"
                         : number("documentTypeID") < 1 ? "UnknownFileType"
                         : "NoError";
                    int id = 0;
                    if (code == "NoError")
                    {
                        id = ++lastID;
                        Documents[id] = new Document
                        {
                            ID = id, FacilityCode = facility, Mrn = text("mrn"), Dos = date("dos"), HL7Demo = text("HL7Demo"),
                            DocumentTypeID = number("documentTypeID"), LocationID = number("locationID"),
                            AnesRecord = body.Element(Ns + "anesRecord"),
                        };
                    }
                    return answer(new object[] { new XElement(Ns + "UploadChunkResult", code), new XElement(Ns + "documentID", id) });

                case "AppendChunk":
                    document = Find(facility, number("documentID"));
                    code = !signedIn ? "InvalidLogin" : document == null || document.Finished ? "AppendChunkError" : "NoError";
                    if (code == "NoError")
                    {
                        if (XmlConvert.ToBoolean(text("createNew")))
                            document.Bytes.SetLength(0);
                        byte[] chunk = Convert.FromBase64String(text("pdfBytes") ?? "");
                        document.Bytes.Write(chunk, 0, chunk.Length);
                    }
                    return answer(new object[] { new XElement(Ns + "AppendChunkResult", code) });

                case "EndUpload":
                    document = Find(facility, number("documentID"));
                    if (document == null)
                        throw new ArgumentException("Unknown document " + text("documentID") + " for facility " + facility + ".");
                    document.Finished = true;
                    return answer(new object[0]);

                case "GetFileInfo":
                    document = Find(facility, number("documentID"));
                    if (!signedIn || document == null)
                        return answer(new object[] { new XElement(Ns + "GetFileInfoResult", signedIn ? "ComputeHashError" : "InvalidLogin"), new XElement(Ns + "fileSize", 0) });
                    byte[] stored = document.Bytes.ToArray();
                    string hash;
                    using (var md5 = MD5.Create())
                        hash = string.Concat(md5.ComputeHash(stored).Select(b => b.ToString("x2")));
                    return answer(new object[] { new XElement(Ns + "GetFileInfoResult", "NoError"), new XElement(Ns + "fileSize", stored.Length), new XElement(Ns + "hashCode", hash) });

                default:
                    throw new ArgumentException("Unknown operation " + operation + ".");
            }
        }

        Document Find(string facility, int id)
        {
            Document document;
            return Documents.TryGetValue(id, out document) && document.FacilityCode == facility ? document : null;
        }
    }
}
