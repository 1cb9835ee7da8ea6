/*
 * Base type for one parsed segment. SegmentParser stores the raw text in originalSegmentText and
 * then hands it to Parser, which does nothing here. Both ToString overloads end in
 * SegmentToString, which returns an empty string here. A derived class overrides Parser and
 * SegmentToString to read and rebuild its own fields.
 */
using System;

namespace HL7.Segments
{
    public class Segment : Core.HL7
    {
        private string _originalSegmentTextVal;
        public string originalSegmentText
        {
            set { _originalSegmentTextVal = value; }
            get { return _originalSegmentTextVal; }
        }
        /// <summary>
        /// Drops everything up to and including the first separator, then splits the rest, so
        /// "IN1|a|b" gives ["a","b"]. With no separator, IndexOf returns -1 and the whole string is
        /// split.
        /// </summary>
        protected string[] RemoveSegHeadAndSplit(string str, char fieldSeperator)
        {
            string subStr = str.Substring(str.IndexOf(fieldSeperator) + 1);
            return subStr.Split(fieldSeperator);
        }
        virtual protected void SegmentParser(string str, char fieldSeperator, char[] encodingChars)
        {
            originalSegmentText = str;
            Parser(str, fieldSeperator, encodingChars);
        }
        virtual protected void Parser(string str, char fieldeperator, char[] encodingChars)
        {
        }
        public override string ToString()
        {
            return (ToString('|', new char[] { '^', '~', '\\', '&' }));
        }
        public virtual string ToString(char fieldSeperator, char[] encodingChars)
        {
            return (SegmentToString(fieldSeperator, encodingChars));
        }
        virtual protected string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            return ("");
        }
    }
}
