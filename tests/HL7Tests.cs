/*
 * Exercises the HL7.Core parser end to end. Each test feeds raw pipe-delimited text to
 * HL7MessageParse or IdentifyMessageType and checks typed fields on the returned message class.
 * Most tests also require ToString to reproduce the input exactly. The shared AdtA01 text is
 * varied with Replace calls, so each test changes one thing against a known baseline: line
 * endings, repetitions, subcomponents, an empty set ID or the message type.
 */
using HL7.Messages;
using Xunit;
using HL7Lib = HL7.Core.HL7;

public class HL7Tests
{
    /// <summary>
    /// Four segments separated by \r only, with no trailing break, which is the form ToString is
    /// expected to emit. The first PID identifier field holds two repetitions split by ~.
    /// </summary>
    const string AdtA01 =
        "MSH|^~\\&|SENDAPP|SENDFAC|RECVAPP|RECVFAC|20240101120000||ADT^A01^ADT_A01|MSG00001|P|2.5\r" +
        "EVN|A01|20240101120000\r" +
        "PID|1||123456^^^HOSP^MR~987654321^^^SSA^SS||DOE^JOHN^Q||19800101|M|||1 MAIN ST^^TOWN^ST^12345\r" +
        "PV1|1|I|WARD^101^1||||1234^SMITH^JANE";

    [Fact]
    public void ParsesAdtA01ReadsTheFamilyNameAndWritesItBackIdentical()
    {
        // Assert.IsType checks that the parser chose the concrete ADT_A01 class and returns it
        // typed, so the field access below compiles.
        var msg = Assert.IsType<ADT_A01_Message>(HL7Lib.HL7MessageParse(AdtA01));

        Assert.Equal("DOE", msg.patientIdentification.patientName[0].familyName.ToString());
        // The serialized message must equal the input character for character, so any field the
        // parser drops or reorders fails here.
        Assert.Equal(AdtA01, msg.ToString());
    }

    [Fact]
    public void IdentifiesTheMessageTypeFromTheStructureOrFromCodeAndEvent()
    {
        Assert.Equal(HL7Lib.ADT_A01_TYPE, HL7Lib.IdentifyMessageType(AdtA01));
        // Given only code and event, with no structure component, the type is still expected to
        // resolve to ADT_A01_TYPE, while an unknown pair must give INVALID_MESSAGE_TYPE.
        Assert.Equal(HL7Lib.ADT_A01_TYPE, HL7Lib.IdentifyMessageType(AdtA01.Replace("ADT^A01^ADT_A01", "ADT^A04")));
        Assert.Equal(HL7Lib.INVALID_MESSAGE_TYPE, HL7Lib.IdentifyMessageType(AdtA01.Replace("ADT^A01^ADT_A01", "ZZZ^Z99")));
    }

    [Fact]
    public void AckSwapsSenderAndReceiverAndEchoesTheControlId()
    {
        ACK_Message ack = HL7Lib.HL7MessageParse(AdtA01).CreateACK();
        string text = ack.ToString();

        // The ACK's MSH swaps the sending application and facility with the receiving pair, so the
        // reply is addressed back to the sender.
        Assert.StartsWith("MSH|^~\\&|RECVAPP|RECVFAC|SENDAPP|SENDFAC|", text);
        // The type becomes ACK with the original trigger event, control ID MSG00001 is echoed, and
        // the version is 2.7 although the incoming message says 2.5.
        Assert.Contains("|ACK^A01^ACK|MSG00001|P|2.7", text);
        // MSA must be the last segment, carrying acknowledgment code AA and the original control
        // ID, with no trailing break.
        Assert.EndsWith("\rMSA|AA|MSG00001", text);
        Assert.Equal(HL7Lib.ACK_TYPE, HL7Lib.IdentifyMessageType(text));
    }

    /// <summary>
    /// Every \r is rewritten and a trailing break appended: CRLF with none, CR plus one extra CR,
    /// or LF plus a trailing CRLF. The output must still be the CR-only form with no trailing
    /// break.
    /// </summary>
    [Theory]
    [InlineData("\r\n", "")]
    [InlineData("\r", "\r")]
    [InlineData("\n", "\r\n")]
    public void ParsesCrlfLineEndsAndATrailingBreak(string lineEnd, string trailing)
    {
        var msg = HL7Lib.HL7MessageParse(AdtA01.Replace("\r", lineEnd) + trailing);

        Assert.Equal(AdtA01, msg.ToString());
    }

    [Fact]
    public void SplitsRepeatedPatientIdentifiers()
    {
        var pid = ((ADT_A01_Message)HL7Lib.HL7MessageParse(AdtA01)).patientIdentification;

        Assert.Equal(2, pid.patientIdentifierList.Length);
        Assert.Equal("123456", pid.patientIdentifierList[0].idNumber.ToString());
        Assert.Equal("MR", pid.patientIdentifierList[0].identifierTypeCode.ToString());
        Assert.Equal("987654321", pid.patientIdentifierList[1].idNumber.ToString());
        Assert.Equal("SS", pid.patientIdentifierList[1].identifierTypeCode.ToString());
    }

    [Fact]
    public void KeepsSubcomponentsRepetitionsAndAnAbsentSetIdInTheirPlace()
    {
        // Three edits to the baseline: an assigning authority split by & into subcomponents, an
        // empty PV1 set ID, and a second repetition of the attending doctor.
        string text = AdtA01.Replace("HOSP^MR~", "HOSP&1.2.3&ISO^MR~").Replace("PV1|1|", "PV1||")
            .Replace("1234^SMITH^JANE", "1234^SMITH^JANE~5678^JONES^AMY");
        var msg = (ADT_A01_Message)HL7Lib.HL7MessageParse(text);

        var mrn = msg.patientIdentification.patientIdentifierList[0];
        Assert.Equal("MR", mrn.identifierTypeCode.ToString());
        // universalId is the second subcomponent, the value between the two ampersands.
        Assert.Equal("1.2.3", mrn.assigningAuthority.universalId.ToString());
        Assert.Equal(2, msg.patientVisit.attendingDoctor.Length);
        Assert.Equal("JONES", msg.patientVisit.attendingDoctor[1].familyName.ToString());
        // The empty set ID must survive as an empty field between pipes rather than collapsing.
        Assert.Equal(text, msg.ToString());
    }

    [Fact]
    public void ParsesAHeaderOnlyMessage()
    {
        string header = "MSH|^~\\&|SENDAPP|SENDFAC|RECVAPP|RECVFAC|20240101120000||TCU^U10^TCU_U10|MSG00002|P|2.5";

        // The input ends with \r but the output must not. TCU_U10 with no segments after MSH must
        // still parse.
        Assert.Equal(header, HL7Lib.HL7MessageParse(header + "\r").ToString());
    }

    // Message groups: an optional first segment stays in the group of the segment it leads.
    const string OruR01 =
        "MSH|^~\\&|LAB|LABFAC|EMR|EMRFAC|20240101120000||ORU^R01^ORU_R01|MSG00003|P|2.5\r" +
        "PID|1||123456^^^HOSP^MR||DOE^JOHN\r" +
        "ORC|RE|ORD1\r" +
        "OBR|1|ORD1||CBC^BLOOD COUNT\r" +
        "OBX|1|NM|WBC||7.5\r" +
        "OBX|2|NM|HGB||14.1";

    [Fact]
    public void KeepsTheOrcAndItsObrInOneOruOrderGroup()
    {
        var msg = Assert.IsType<ORU_R01_Message>(HL7Lib.HL7MessageParse(OruR01));

        // PID, ORC, OBR and both OBX rows nest as one patient result holding one order. The ORC
        // that leads the OBR must land in the same order group rather than opening another.
        var result = Assert.Single(msg.patientResult1);
        Assert.Equal("DOE", result.patient1.patientIdentification.patientName[0].familyName.ToString());
        var order = Assert.Single(result.orderObservation11);
        Assert.Equal("RE", order.orderCommon.orderControl.ToString());
        Assert.Equal("CBC", order.observationsRequest.universalServiceIdentifier.identifier.ToString());
        Assert.Equal(2, order.observation.Length);
        Assert.Equal(OruR01, msg.ToString());
    }

    [Fact]
    public void KeepsTheCtdAndItsObrInOneEhcRequestGroup()
    {
        // CTD is expected inside the same request group as the OBR that follows it, along with the
        // NTE and the OBX.
        string requestText = "CTD|PH\rOBR|1|REQ1||SVC\rNTE|1||note\rOBX|1|ST|Q1||answer";
        var msg = Assert.IsType<EHC_E12_Message>(HL7Lib.HL7MessageParse(
            "MSH|^~\\&|PAYER|PAYFAC|PROV|PROVFAC|20240101120000||EHC^E12^EHC_E12|MSG00004|P|2.6\r" +
            "RFI|20240101\rIVC|INV1\rPSS|1\rPSG|1\rPID|1||123456\r" + requestText));

        var request = Assert.Single(msg.request);
        Assert.Equal("CTD|PH", request.contactData.ToString());
        Assert.Equal("REQ1", request.observationRequest.placerOrderNumber.ToString());
        Assert.Single(request.observationResults);
        // EndsWith checks only the request tail for a verbatim round trip.
        Assert.EndsWith("\r" + requestText, msg.ToString());
    }
}
