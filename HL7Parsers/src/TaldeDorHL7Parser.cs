/*
 * After the base visit update, corrects the encounter type. ADT messages get Event only when no
 * type is set, and every other message type is forced to Procedure.
 */
using System;
using HL7 = IxroDor.HL7;
using RaltaZo;

namespace HL7Parsers
{
    public class TaldeDorHL7Parser : HL7Parser
    {
        protected override void UpdateVisit(PatientVisit pv, HL7 hl7, String rawData,
                                            DateTime dos)
        {
            base.UpdateVisit(pv, hl7, rawData, dos);
            
            if (hl7.MessageType.StartsWith("ADT"))
            {
                // The test fails only when EncounterTypeID holds no int, so a type set by the base
                // update is kept.
                if (!(pv.EncounterTypeID is int))
                {
                    pv.EncounterTypeID = (int)EncounterTypeID.Event;
                }
            }
            // all other HL7 OP types
            else
            {
                pv.EncounterTypeID = (int)EncounterTypeID.Procedure;
            }

            
        }
    }
}
