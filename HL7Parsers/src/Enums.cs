namespace HL7Parsers
{
    /// <summary>
    /// PatientVisit.StatusID: 1 active, 2 closed (A03/A09), 3 canceled; the same values as
    /// RaltaZo.PatientVisit.STATUS.
    /// </summary>
    public enum VisitStatus
    {
        Active = 1,
        Closed = 2,
        Canceled = 3,
    }

    /// <summary>
    /// PatientVisit.EncounterTypeID: 1 surgery (HCA's ADT default), 2 procedure (scheduled,
    /// non-ADT visits), 3 event.
    /// </summary>
    public enum EncounterTypeID
    {
        Surgery = 1,
        Procedure = 2,
        Event = 3,
    }
}

namespace PECore.Classes
{
    /// <summary>
    /// The same values as HL7Parsers.EncounterTypeID.
    /// </summary>
    public enum EncounterTypeID
    {
        Surgery = 1,
        Procedure = 2,
    }
}
