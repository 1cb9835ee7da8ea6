/*
 * Checks that Event.Send puts one UDP datagram on loopback port 47011 that holds the event's
 * header fields and its message as JSON.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using CommServiceLibrary;
using Xunit;

public class CommServiceTests
{
    [Fact]
    public void SendDeliversOneFramedDatagramWithTheEventMessage()
    {
        using (var listener = new UdpClient(new IPEndPoint(IPAddress.Loopback, 47011)))
        {
            Guid tx = Guid.NewGuid(), uuid = Guid.NewGuid();
            Event.Send("HL7", tx, "dev1", uuid, new EventMessage { Type = "ADT^A01", Subject = "s", Body = "b", Severity = 2 });

            listener.Client.ReceiveTimeout = 5000;
            var from = new IPEndPoint(IPAddress.Any, 0);
            string text = Encoding.UTF8.GetString(listener.Receive(ref from));
            char gs = (char)0x1d;
            // The expected frame is "$EVT", then source, device, transaction id and uuid, each
            // after a 0x1d separator, then the JSON object, then 0x1c and a newline.
            Assert.StartsWith("$EVT" + gs + "HL7" + gs + "dev1" + gs + tx + gs + uuid + gs + "{", text);
            Assert.Contains("\"Type\":\"ADT^A01\"", text);
            Assert.Contains("\"Severity\":2", text);
            Assert.EndsWith("}" + (char)0x1c + Environment.NewLine, text);
        }
    }
}
