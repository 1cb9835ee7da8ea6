using System;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using AnesLink;
using HL7Parsers.AnesLinkService;
using Xunit;

// Job 14: AnesLink uploads through AnesLinkServiceSoapClient, against the stand-in in stubs/AnesLink.
// The client's endpoint is App.config's "AnesLinkServiceSoap" (http://127.0.0.1:47021/AnesLinkService.asmx).
public class AnesLinkTests
{
    const int Port = 47021;
    const string User = "aneslink", Password = "aneslink", Facility = "FAC1";

    [Fact]
    public void UploadsDemographicsAChargeAndAChunkedDocumentThenReadsItsFileInfo()
    {
        using (var service = new AnesLinkStandIn(Port))
        {
            var client = new AnesLinkServiceSoapClient();
            string adt = "MSH|^~\\&|EMR|FAC1|||20240301080000||ADT^A08|1|P|2.3\rPID|1||MRN001||DOE^JANE";
            var dos = new DateTime(2024, 3, 1, 8, 0, 0);

            Assert.Equal("Hello World", client.HelloWorld());
            Assert.Equal(UploadErrorCode.NoError, client.UploadDemos(User, Password, Facility, "MRN001", adt));
            Assert.Equal(UploadErrorCode.NoError, client.UploadCharge(User, Password, Facility, "MRN001", dos, dos.AddDays(1), adt, "MSH|^~\\&|EMR|FAC1|||20240302||DFT^P03|2|P|2.3"));

            var record = new AnesRecord { AccountID = "A100", DateOfService = dos, ASAClassification = "II",
                Surgeons = new[] { new Surgeon() } };
            int id;
            Assert.Equal(UploadErrorCode.NoError, client.UploadChunk(User, Password, "MRN001", dos, 1, Facility, 3, record, adt, out id));
            // 2500 bytes sent 1000 at a time makes three appends of 1000, 1000 and 500 bytes; only
            // the first passes true, at offset 0.
            byte[] pdf = Enumerable.Range(0, 2500).Select(i => (byte)(i * 7)).ToArray();
            for (int offset = 0; offset < pdf.Length; offset += 1000)
                Assert.Equal(UploadErrorCode.NoError, client.AppendChunk(User, Password, Facility, id, pdf.Skip(offset).Take(1000).ToArray(), offset == 0));
            client.EndUpload(Facility, id);

            int size;
            string hash;
            Assert.Equal(UploadErrorCode.NoError, client.GetFileInfo(User, Password, Facility, id, out size, out hash));
            Assert.Equal(pdf.Length, size);
            using (var md5 = MD5.Create())
                Assert.Equal(string.Concat(md5.ComputeHash(pdf).Select(b => b.ToString("x2"))), hash);
            client.Close();

            Assert.Contains("MRN001", service.Demographics.Single().ToString());
            Assert.Contains("DFT^P03", service.Charges.Single().ToString());
            Assert.True(service.Documents[id].Finished);
            Assert.Contains("Surgeon", service.Documents[id].AnesRecord.ToString());
        }
    }

    [Fact]
    public void ReportsAnUnknownDocumentAndAWrongSignIn()
    {
        using (new AnesLinkStandIn(Port))
        {
            var client = new AnesLinkServiceSoapClient();
            int size;
            string hash;
            Assert.Equal(UploadErrorCode.AppendChunkError, client.AppendChunk(User, Password, Facility, 999, new byte[] { 1, 2, 3 }, true));
            Assert.Equal(UploadErrorCode.ComputeHashError, client.GetFileInfo(User, Password, Facility, 999, out size, out hash));
            Assert.Null(hash);
            Assert.Throws<FaultException>(() => client.EndUpload(Facility, 999));
            // The client is aborted after the fault and a new one is made for the next call,
            // instead of calling Close on the old one.
            client.Abort();

            client = new AnesLinkServiceSoapClient();
            Assert.Equal(UploadErrorCode.InvalidLogin, client.UploadDemos(User, "wrong", Facility, "MRN001", "MSH|"));
            client.Close();
        }
    }
}
