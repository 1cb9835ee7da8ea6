/*
 * Serializes objects to JSON and sends them to a configured comm server as single UDP datagrams.
 * Each datagram is a text header of "$EVT", event type, device id, transaction id and uuid, each
 * followed by a 0x1D separator, then the payload bytes, then 0x1C and a newline. The server
 * address and port are read from app settings on the first send and kept in static fields. A port
 * of 0 turns sending off, and any failure inside the send is swallowed.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using System.Configuration;

namespace CommServiceLibrary
{
    public class Event
    {
        /// <summary>
        /// Guards creation and use of the shared UdpClient.
        /// </summary>
        private static Object lockObj = new object();
        private static UdpClient _udpClient;
        private static String commServer;
        private static int commServerPort;

        /// <summary>
        /// Uses the runtime type of obj, so a null obj throws at GetType.
        /// </summary>
        public static byte[] Serialize(Object obj) 
        {
            byte[] utf8Array = null;

            using (MemoryStream memoryStream = new MemoryStream())
            {
                DataContractJsonSerializer ser = new DataContractJsonSerializer(obj.GetType());
                ser.WriteObject(memoryStream, obj);
                utf8Array = memoryStream.ToArray();
            }

            return utf8Array;
        }

        public static void Send(string eventType, Guid transactionId, string deviceId, Guid uuid, byte[] bytes)
        {
            try
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    StreamWriter writer = new StreamWriter(memoryStream);
                    writer.Write("$EVT");
                    writer.Write(((char)0x1d));
                    writer.Write(eventType);
                    writer.Write(((char)0x1d));
                    writer.Write(deviceId);
                    writer.Write(((char)0x1d));
                    writer.Write(transactionId.ToString());
                    writer.Write(((char)0x1d));
                    writer.Write(uuid.ToString());
                    writer.Write(((char)0x1d));
                    // Flush the header before writing raw bytes straight to the stream, so the
                    // header comes before the payload.
                    writer.Flush();

                    memoryStream.Write(bytes, 0, bytes.Length);
                    // Writes 0x1C and then a newline to end the frame.
                    writer.WriteLine(((char)0x1C));
                    writer.Flush();

                    // Settings are read once, because commServer is non-null after this block.
                    if (commServer == null) 
                    {
                        commServer = ConfigurationManager.AppSettings["CommServerIPAddress"];
                        if (String.IsNullOrEmpty(commServer))
                        {
                            commServer = "127.0.0.1";
                        }
                        String commPort = ConfigurationManager.AppSettings["CommServerPort"];
                        if (String.IsNullOrEmpty(commPort))
                        {
                            // A missing port leaves sending off: the check below skips the
                            // datagram.
                            commServerPort = 0;
                        }
                        else
                        {
                            commServerPort = int.Parse(commPort);
                        }
                    }

                    if (commServerPort != 0)
                    {
                        lock (lockObj)
                        {
                            if (_udpClient == null)
                                _udpClient = new UdpClient();

                            _udpClient.Send(memoryStream.ToArray(), (int)memoryStream.Length, commServer, commServerPort);
                        }
                    }
                }
            }
            catch
            {}
        }

        /// <summary>
        /// Serialize runs outside the inner try, so its exceptions reach the caller.
        /// </summary>
        public static void Send(string eventType, Guid transactionId, string deviceId, Guid uuid, Object obj)
        {
            Send(eventType, transactionId, deviceId, uuid, Serialize(obj));
        }
    }
}
