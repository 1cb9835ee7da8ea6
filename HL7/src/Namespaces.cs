using System;

// Namespaces that the using lines of this library name but that hold nothing.
namespace Base { }
namespace CDA.CDA { }
namespace HL7.Base { }
namespace HL7.BaseDataTypes { }
namespace HL7.Codes { }
namespace HL7.Comparators { }
namespace HL7.Components { }
namespace HL7.Constants { }
namespace HL7.DataTypes.Tables { }
namespace HL7.Datatypes { }
namespace HL7.Description.Segments { }
namespace HL7.Elements { }
namespace HL7.Enum { }
namespace HL7.EnumeratedTypes { }
namespace HL7.Enums { }
namespace HL7.Exceptions { }
namespace HL7.Extensions { }
namespace HL7.FieldTypes { }
namespace HL7.Fields.Fields { }
namespace HL7.Groups { }
namespace HL7.Interface { }
namespace HL7.Interfaces { }
namespace HL7.Meta { }
namespace HL7.Model { }
namespace HL7.Parser { }
namespace HL7.Parsers { }
namespace HL7.Tables { }
namespace HL7.Types { }
namespace HL7.Utilities { }
namespace HL7.Utility { }

namespace HL7
{
    /// <summary>
    /// Character codes used when splitting a message into segments.
    /// </summary>
    public class HL7Constants
    {
        public const char SEGMENT_TERMINATOR_CR = '\r';
        public const int ASCII_CR = 13;
    }
}

namespace HL7.Attributes
{
    /// <summary>
    /// Marks a group structure. Nothing reads it at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class StructureAttribute : Attribute
    {
        public bool Repeating { get; set; }
        public bool Required { get; set; }

        public StructureAttribute(bool repeating, bool required)
        {
            Repeating = repeating;
            Required = required;
        }
    }

    /// <summary>
    /// Describes one position (a segment or a group) in a group structure. Nothing reads it at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class SegmentLayoutAttribute : Attribute
    {
        public int Position { get; set; }
        public string Name { get; set; }
        public string LongName { get; set; }
        public string Description { get; set; }
        public Type Type { get; set; }
        public bool IsGroup { get; set; }
        public bool Repeating { get; set; }
        public bool Required { get; set; } = true;

        public SegmentLayoutAttribute(int position, string name)
        {
            Position = position;
            Name = name;
        }
    }
}
