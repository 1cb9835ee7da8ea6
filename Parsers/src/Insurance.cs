/*
 * Holds one insurance coverage record as plain settable properties with no validation or
 * behaviour; Order is the only integer, and the rest are text.
 */
namespace Parsers
{
    public class Insurance
    {
        public string Name { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZIP { get; set; }
        public string Phone { get; set; }
        public int Order { get; set; }
        public string Subscriber { get; set; }
        public string Relation { get; set; }
        public string PolicyNumber { get; set; }
    }
}
