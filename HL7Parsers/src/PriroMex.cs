using System;
using HL7 = IxroDor.HL7;
using RaltaZo;

namespace HL7Parsers
{
    public class PriroMex : HL7Parser
    {
        public override int GetMRNField()
        {
            return 3;
        }

        protected override string GetMRNFromHL7(HL7 hl7)
        {
            // Leading zeros are dropped and then the value is padded back to seven digits, e.g.
            // "00123" becomes "0000123"; longer values stay as they are.
            string MRN = hl7.Get("PID", GetMRNField(), 0).Trim().TrimStart('0');
            if (MRN.Length < 7)
                MRN = MRN.PadLeft(7, '0');
            return MRN;
        }

        public override int ProcessADT(HL7 hl7, String rawData, Boolean processVisit = true)
        {
            // on a change demographic message, if patient class is PAT,
            // we set the processVisit to true
            if (!processVisit && hl7.Get("PV1", 39) == "PAT")
                processVisit = true;

            return base.ProcessADT(hl7, rawData, processVisit);
        }

        protected override void UpdateVisit(PatientVisit pv, HL7 hl7, String rawData,
                                            DateTime dos)
        {
            // Runs after the base update so the encounter type set here always wins.
            base.UpdateVisit(pv, hl7, rawData, dos);

            // now overwrite any encounter type ID values put in the base method. 
            var ptClassCode = hl7.Get("PV1", 39);
            if (ptClassCode == "PAT")
                pv.EncounterTypeID = (int)PECore.Classes.EncounterTypeID.Procedure;
            else
                pv.EncounterTypeID = (int)PECore.Classes.EncounterTypeID.Surgery;
        }

        // No further conditions for ADT^A04 updating the visit
        protected override bool ShouldProcessUpdateVisit(HL7 hl7, PatientVisit pv)
        {
            var accomodationCode = hl7.Get("PV1", 41);
            // A04 messages, accommodation code "OA" and canceled visits never update the visit.
            return hl7.MessageType != "ADT^A04" &&  
                accomodationCode != "OA" &&
                pv.StatusID != (int)VisitStatus.Canceled;
        }
    }
}
