/*
 * Data contract for an event notification whose six members are all serialized, for example to
 * JSON by Event.Serialize; Severity is a plain integer with no range enforced here.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace CommServiceLibrary
{
    [DataContract]
    public class EventMessage
    {
        [DataMember]
        public DateTime Created { get; set; }
        
        [DataMember]
        public String Type { get; set; }
        
        [DataMember]
        public String Subject { get; set; }
        
        [DataMember]
        public String Body { get; set; }

        [DataMember]
        public String ReferenceID { get; set; }

        [DataMember]
        public int Severity { get; set; }
    }
}
