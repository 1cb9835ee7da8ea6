using HL7.Model;
using HL7.Meta;
using HL7.Segments;
