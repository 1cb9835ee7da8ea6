/*
 * Exercises the IxroDor HL7 class on one ADT message kept in the constant Adt. The tests cover raw
 * import with field, component, comment and date reads, and an ACK built as framed bytes whose
 * payload is imported back into a second instance. They also cover the XML view, which is built
 * from the same text plus a translation document that maps foreign codes to internal ones. Each
 * test creates its own HL7 instance, so the only thing the tests share is the message string.
 */
using System;
using System.Text;
using System.Xml;
using Xunit;

// In the IxroDor namespace so that HL7 means the raw-message class IxroDor.HL7, not the typed
// library's namespace HL7.
namespace IxroDor.Tests
{
    public class IxroDorTests
    {
        /// <summary>
        /// Segments end in carriage returns, and the MSH encoding characters appear escaped as
        /// ^~\\&amp; in the literal. PV1-2 is "inp " with a trailing blank for the mapping test.
        /// PV1 runs out to position 44 through empty fields, with "OP" landing at position 18.
        /// </summary>
        const string Adt =
            "MSH|^~\\&|SENDAPP|SENDFAC|RECVAPP|RECVFAC|20240315123000||ADT^A01|MSG00001|P|2.3\r" +
            "EVN|A01|20240315123000\r" +
            "PID|1|EXT55|123456||DOE^JOHN^Q||19700102|1||2106-3|1 MAIN ST^APT 2^SPRINGFIELD^IL^62701||5555551234||EN|M||ACC789|123-45-6789\r" +
            "NTE|1||First comment\r" +
            "NTE|2||Second comment\r" +
            "PV1|1|inp |WARD^101^A|E|||1234^SMITH^JANE^A|||||||||||OP||||||||||||||||||||||||||202403150900\r";

        [Fact]
        public void ImportReadsFieldsComponentsCommentsAndDates()
        {
            var hl7 = new HL7();
            // Get indexes the pipe-split segment. For MSH this makes the encoding characters index
            // 1 and the sending application index 2, one below standard HL7 numbering, while PID
            // and PV1 positions match the standard.
            hl7.Import(Adt);

            // MessageType holds the whole MSH value at index 8, type and trigger together, not
            // just "ADT".
            Assert.Equal("ADT^A01", hl7.MessageType);
            Assert.Equal("123456", hl7.Get("PID", 3));
            // Components are zero-based: the family name is component 0 and the given name
            // component 1.
            Assert.Equal("JOHN", hl7.Get("PID", 5, 1));
            Assert.Equal("DOE^JOHN^Q", hl7.Get("PID", 5, 9));   // past the last component: the whole field
            Assert.Equal("", hl7.Get("PID", 40));                // past the last field
            Assert.Equal("", hl7.Get("ZZZ", 1));                 // unknown segment
            // GetChar yields the first character of the field text, 'W' from "WARD^101^A".
            Assert.Equal('W', hl7.GetChar("PV1", 3));
            // The first argument picks the first PID occurrence. The NTE segments after it are
            // returned in order as their comment text only, without the set IDs.
            Assert.Equal(new[] { "First comment", "Second comment" }, hl7.GetComments(0, "PID"));
            // With no NTE following PV1 the result is null rather than an empty array.
            Assert.Null(hl7.GetComments(0, "PV1"));
            // MSH index 6 carries fourteen digits, so the parsed value includes hours, minutes and
            // seconds.
            Assert.Equal(new DateTime(2024, 3, 15, 12, 30, 0), hl7.GetDateTime("MSH", 6));
            // PV1-44 has only twelve digits, with no seconds, and still parses.
            Assert.Equal(new DateTime(2024, 3, 15, 9, 0, 0), hl7.GetDateTime("PV1", 44));
            // The eight-digit PID-7 gives a date with no time part.
            Assert.Equal(new DateTime(1970, 1, 2), hl7.GetDate("PID", 7));
            // GetBirthdate reads the same PID-7 value as the line above.
            Assert.Equal(new DateTime(1970, 1, 2), hl7.GetBirthdate());
            // A value that does not parse as a date gives null rather than an exception.
            Assert.Null(hl7.GetDateTime("PID", 3));              // not a date
        }

        [Fact]
        public void CreateAckIsFramedAndSwapsSenderAndReceiver()
        {
            var hl7 = new HL7();
            hl7.Import(Adt);

            // The ACK is framed as MLLP: a 0x0B start byte, the message, then 0x1C and 0x0D.
            byte[] ack = hl7.CreateAck();
            Assert.Equal(0x0B, ack[0]);
            Assert.Equal(new byte[] { 0x1C, 0x0D }, new[] { ack[ack.Length - 2], ack[ack.Length - 1] });

            var reply = new HL7();
            // Offset 1 drops the start byte and the length minus 3 drops all three frame bytes,
            // leaving only the message text.
            reply.Import(Encoding.UTF8.GetString(ack, 1, ack.Length - 3));
            // The original receiver, at indexes 4 and 5, moves to indexes 2 and 3, and the
            // original sender moves the other way.
            Assert.Equal("RECVAPP", reply.Get("MSH", 2));
            Assert.Equal("RECVFAC", reply.Get("MSH", 3));
            Assert.Equal("SENDAPP", reply.Get("MSH", 4));
            Assert.Equal("SENDFAC", reply.Get("MSH", 5));
            Assert.Equal("ACK", reply.MessageType);
            // AA in MSA-1 is an accept. MSA-2 echoes the control ID from the original MSH index 9.
            Assert.Equal("AA", reply.Get("MSA", 1));
            Assert.Equal("MSG00001", reply.Get("MSA", 2));
        }

        [Fact]
        public void XmlViewMapsForeignCodesAndMovesFieldsByTheTranslation()
        {
            var translation = new XmlDocument();
            // Segment names a segment and Field gives a field name with its seq position. Each Map
            // pairs a forigenCode value from the message with the minedexCode returned for it.
            translation.LoadXml(
                "<root>" +
                "<Segment name='PID'>" +
                "<Field name='Patient ID' seq='2'/>" +
                "<Field name='Administrative Sex' seq='8'><Map forigenCode='1' minedexCode='M'/><Map forigenCode='2' minedexCode='F'/></Field>" +
                "</Segment>" +
                "<Segment name='PV1'><Field name='Patient Class' seq='2'><Map forigenCode='INP' minedexCode='I'/></Field></Segment>" +
                "</root>");

            var hl7 = new HL7();
            // ParseHL7DOM builds the XML view that GetValue reads by segment name, occurrence and
            // field name. Field names absent from the translation, such as Race or Patient Name,
            // still resolve.
            hl7.ParseHL7DOM(Adt, translation);

            // Raw PID-8 is "1", which the first Map turns into "M".
            Assert.Equal("M", hl7.GetValue("PID", 0, "Administrative Sex"));       // "1" mapped
            Assert.Equal("I", hl7.GetValue("PV1", 0, "Patient Class"));            // "inp " mapped, case and blanks ignored
            // The raw PID is "PID|1|EXT55|123456", so seq='2' selects the value at split position
            // 2.
            Assert.Equal("EXT55", hl7.GetValue("PID", 0, "Patient ID"));           // moved from PID-3 to PID-2
            Assert.Equal("2106-3", hl7.GetValue("PID", 0, "Race"));                // no Map: the raw text
            Assert.Equal("JOHN", hl7.GetValue("PID", 0, "Patient Name", 1));
            // Address components start at 0 with the street, so index 2 is the city.
            Assert.Equal("SPRINGFIELD", hl7.GetValue("PID", 0, "Patient Address", 2));
            Assert.Equal("ADT^A01", hl7.GetValue("MSH", 0, "Message Type"));
            Assert.Equal("OP", hl7.GetValue("PV1", 0, "Patient Type"));
            // An unmapped field comes back as its raw text; this one is not converted to a date.
            Assert.Equal("202403150900", hl7.GetValue("PV1", 0, "Admit Date/Time"));
            Assert.Equal("", hl7.GetValue("EVN", 0, "Event Type Code"));           // segment not in MinedexHL7.xml
        }

        [Fact]
        public void XmlViewOfAShorterRepeatedSegmentHasOnlyItsOwnFields()
        {
            var translation = new XmlDocument();
            translation.LoadXml("<root><Segment name='PID'><Field name='Administrative Sex' seq='8'><Map forigenCode='1' minedexCode='M'/></Field></Segment></root>");

            var hl7 = new HL7();
            // The second PID stops after the name field, so it has no fields 7 or 8.
            hl7.ParseHL7DOM("MSH|^~\\&|SENDAPP|SENDFAC|RECVAPP|RECVFAC|20240315123000||ADT^A17|MSG00002|P|2.3\r" +
                "PID|1||111||DOE^JOHN||19700102|1\rPID|2||222||ROE^ANN\r", translation);

            Assert.Equal("M", hl7.GetValue("PID", 0, "Administrative Sex"));
            Assert.Equal("", hl7.GetValue("PID", 1, "Administrative Sex"));          // past the end of the second PID
            Assert.Equal("", hl7.GetValue("PID", 1, "Date/Time of Birth"));
            // In the view, the second PID's Administrative Sex field holds exactly one Map, the
            // same count the translation gives that field.
            Assert.Equal(1, hl7.XMLDOM.SelectNodes("//Segment[@name='PID'][2]/Field[@name='Administrative Sex']/Map").Count);
        }
    }
}
