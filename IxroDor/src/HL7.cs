/*
 * Parses a pipe-delimited HL7 message into lists of split field arrays per segment type, and files
 * NTE comment text under the segment occurrence before it. Getters read fields, caret-separated
 * components, dates and header values from those arrays. CreateAck builds an MLLP-framed
 * acceptance reply from the stored MSH values. A second path maps the parsed occurrences through
 * the MinedexHL7.xml schema and a caller's translation document into XMLDOM, where GetValue reads
 * fields with code mapping and Transform rewrites them into another segment layout via Populate.
 * Import must run before any getter, and ParseHL7DOM must run before GetValue or Transform.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.IO;
using System.Xml;

namespace IxroDor
{
    public class HL7
    {
        /// <summary>
        /// Maps each segment type to the split values of every occurrence, in message order; piece
        /// 0 of each array is the type itself.
        /// </summary>
        public Dictionary<string, List<string[]>> Fields;
        public XmlDocument XMLDOM = new XmlDocument();
        /// <summary>
        /// Holds NTE texts keyed by type, a dash and the occurrence number, e.g. OBX-1 for the
        /// second OBX.
        /// </summary>
        Dictionary<string, List<string>> _comments;
        /// <summary>
        /// The occurrences in Fields in message order, each with its segment type.
        /// </summary>
        List<KeyValuePair<string, string[]>> _segments;
        public HL7()
        {
            Fields = new Dictionary<string, List<string[]>>();
            _comments = new Dictionary<string, List<string>>();
            _segments = new List<KeyValuePair<string, string[]>>();
        }
        /// <summary>
        /// Appends to whatever earlier calls stored, so importing twice doubles every occurrence.
        /// Always returns true.
        /// </summary>
        public bool Import(string HL7Message)
        {
            // Splitting on both CR and LF and dropping empty entries gives one entry per segment
            // for CRLF, bare LF or blank lines alike.
            string[] lines = HL7Message.Split(new char[] {'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries);
            List<string[]> segments;
            // Starts as MSH so that an NTE before any other segment is filed under MSH-0.
            string lastNonCommentSegment = "MSH";
            foreach (string line in lines)
            {
                if (line.Length < 3)
                    continue;
                string segmentType = line.Substring(0, 3);
                if (segmentType == "NTE")
                {
                    int count = 0;
                    if (Fields.ContainsKey(lastNonCommentSegment))
                    {
                        // Count - 1 is the latest occurrence of that type. After MSH, OBX, NTE,
                        // OBX, NTE, NTE the first comment goes to OBX-0 and the next two to OBX-1.
                        count = Fields[lastNonCommentSegment].Count - 1;
                    }
                    string segmentKey = lastNonCommentSegment + "-" + count.ToString();
                    List<string> comments;
                    if (_comments.ContainsKey(segmentKey))
                    {
                        comments = _comments[segmentKey];
                    }
                    else
                    {
                        comments = new List<string>();
                        _comments[segmentKey] = comments;
                    }
                    // The comment is piece 3, or piece 2 when the line has exactly three pieces;
                    // with fewer nothing is added, though the key already exists.
                    string[] values = line.Split(new char[] { '|' });
                    if (values.Length > 3)
                    {
                        comments.Add(values[3]);
                    }
                    else if (values.Length > 2)
                    {
                        comments.Add(values[2]);
                    }

                    continue;
                }
                lastNonCommentSegment = segmentType;
                if (Fields.ContainsKey(segmentType))
                {
                    segments = Fields[segmentType];
                }
                else
                {
                    segments = new List<string[]>();
                    Fields[segmentType] = segments;
                }
                // Every index argument in the getters below counts these pieces, with the segment
                // type at 0.
                segments.Add(line.Split(new char[] { '|' }));
                // The same array instance is shared with Fields; ParseHL7DOM walks this list to
                // keep message order across types.
                _segments.Add(new KeyValuePair<string, string[]>(segmentType, segments[segments.Count - 1]));



            }
            return true;

        }
        /// <summary>
        /// segmentIndex counts occurrences of the type from 0. The result is null when no NTE
        /// followed that occurrence.
        /// </summary>
        public List<string> GetComments(int segmentIndex, string segmentType)
        {

            string segmentKey = segmentType + "-" + segmentIndex.ToString();
            if (_comments.ContainsKey(segmentKey))
            {
                return _comments[segmentKey];
            }
            return null;

        }
        public int GetSegmentCount(string segmentType)
        {
            int result = 0;
            if (Fields.ContainsKey(segmentType))
            {
                result = Fields[segmentType].Count;
            }
            return result;
        }
        public string Get(string segmentType, int index)
        {
            return Get(0, segmentType, index);
        }
        /// <summary>
        /// Returns empty text when the type is absent or the array has no piece at index. A
        /// segmentIndex at or past the occurrence count throws from the list indexer.
        /// </summary>
        public string Get(int segmentIndex, string segmentType, int index)
        {
            string result = "";
            if (Fields.ContainsKey(segmentType))
            {
                string[] values = Fields[segmentType][segmentIndex];
                if (values.Length > index)
                {
                    result = values[index];
                }

            }
            return result;
        }

        /// <summary>
        /// Drops the type piece, so element 0 of the result holds piece 1. Returns null when the
        /// type is absent.
        /// </summary>
        public string[] GetSegmentFields(string segmentType)
        {
            if (Fields.ContainsKey(segmentType))
            {
                string[] values = Fields[segmentType][0];

                if (values != null && values.Length > 0)
                {
                    string[] newValues = new string[values.Length - 1];
                    for (int i = 1; i < values.Length; i++)
                    {
                        newValues[i - 1] = values[i];
                    }
                    return newValues;
                }
            }
            return null;

        }
        public string[] GetSegmentFields(int segmentIndex, string segmentType)
        {
            if (Fields.ContainsKey(segmentType))
            {
                string[] values = Fields[segmentType][segmentIndex];

                if (values != null && values.Length > 0)
                {
                    string[] newValues = new string[values.Length - 1];
                    for (int i = 1; i < values.Length; i++)
                    {
                        newValues[i - 1] = values[i];
                    }
                    return newValues;
                }
            }
            return null;

        }

        public char GetChar(string segmentType, int index)
        {
            return GetChar(0, segmentType, index);
        }
        public char GetChar(int segmentIndex, string segmentType, int index)
        {
            char result = ' ';
            string strVal = Get(segmentIndex, segmentType, index);
            if (strVal.Length > 0)
                result = strVal[0];
            return result;
        }
        public DateTime? GetDateTime(string segmentType, int index)
        {
            return GetDateTime(0, segmentType, index, 0);
        }
        public DateTime? GetDateTime(int segmentIndex, string segmentType, int index)
        {
            return GetDateTime(segmentIndex, segmentType, index, 0);
        }
        public DateTime? GetDateTime(string segmentType, int index, int group)
        {
            return GetDateTime(0, segmentType, index, group);
        }
        /// <summary>
        /// The value is one caret component, tried as 14, then 12, then 8 digits; the first match
        /// wins. A value with fractional seconds or an offset matches none and gives null.
        /// </summary>
        public DateTime? GetDateTime(int segmentIndex, string segmentType, int index, int group)
        {
            string dateString = Get(segmentIndex, segmentType, index, group);
            DateTime dateTime;
            if (DateTime.TryParseExact(dateString, "yyyyMMddHHmmss", System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out dateTime))
            {
                return dateTime;
            }
            if (DateTime.TryParseExact(dateString, "yyyyMMddHHmm", System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out dateTime))
            {
                return dateTime;
            }
            if (DateTime.TryParseExact(dateString, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out dateTime))
            {
                return dateTime;
            }
            return null;
        }
        public DateTime? GetDate(string segmentType, int index)
        {
            return GetDate(0, segmentType, index);
        }
        /// <summary>
        /// Unlike GetDateTime, this reads the whole field, not a component, and accepts exactly 8
        /// digits only.
        /// </summary>
        public DateTime? GetDate(int segmentIndex, string segmentType, int index)
        {
            string dateString = Get(segmentIndex, segmentType, index);
            DateTime dateTime;
            if (DateTime.TryParseExact(dateString, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out dateTime))
            {
                return dateTime;
            }
            return null;
        }
        public string Get(string segmentType, int index, int group)
        {
            return Get(0, segmentType, index, group);
        }
        /// <summary>
        /// Components are counted from 0 after splitting on '^'. A group past the last component
        /// returns the whole field: for DOE^JOHN, group 1 gives JOHN but group 2 gives DOE^JOHN.
        /// </summary>
        public string Get(int segmentIndex, string segmentType, int index, int group)
        {
            string result = Get(segmentIndex, segmentType, index);
            string[] values = result.Split(new char[] { '^' });
            if (values.Length > group)
            {
                result = values[group];
            }
            return result;
        }

        public string GetFacility()
        {
            return Get("MSH", 2);
        }
        public string GetAccountNumber()
        {
            return Get("PID", 3);
        }
        public string GetMRN()
        {
            return Get("PID", 4);
        }
        public string GetLastName()
        {
            return Get("PID", 5, 0);
        }
        public string GetFirstName()
        {
            return Get("PID", 5, 1);
        }
        public string GetMI()
        {
            return Get("PID", 5, 2);
        }
        /// <summary>
        /// Slashes go in after the 4th and 6th digits, turning yyyyMMdd into year/month/day for
        /// TryParse. A failed parse returns DateTime.MinValue, and a field under 6 characters makes
        /// Insert throw.
        /// </summary>
        public DateTime GetBirthdate()
        {
            DateTime bd;
            DateTime.TryParse(Get("PID", 7).Insert(4,"/").Insert(7, "/"), out bd);
            return bd;
        }

        public string GetSSN()
        {
            return Get("PID", 19);
        }

        public string MessageType
        {
            get
            {
                return Get("MSH", 8);
            }
        }


        /// <summary>
        /// Frames the reply for MLLP: a 0x0B start byte, segments each ended by CR, then 0x1C and a
        /// final CR. The StreamWriter's default UTF-8 encoding produces the returned bytes.
        /// </summary>
        public byte[] CreateAck()
        {

            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream);
            writer.Write('\x0B');
           
            // Stored MSH pieces 4, 5, 2 and 3 are written in that order, so the incoming receiver
            // pair fills the reply's sender slots and the incoming sender pair fills its receiver
            // slots. After ACK takes piece 8, pieces 9 to 11 keep their positions.
            writer.Write("MSH|^~\\&|");
            writer.Write(Get("MSH", 4));
            writer.Write("|");
            writer.Write(Get("MSH", 5));
            writer.Write("|");
            writer.Write(Get("MSH", 2));
            writer.Write("|");
            writer.Write(Get("MSH", 3));
            writer.Write("|");
            writer.Write(DateTime.Now.ToString("yyyyMMddHHmmss"));
            writer.Write("||");
            writer.Write("ACK");
            writer.Write("|");
            writer.Write(Get("MSH", 9));
            writer.Write("|");
            writer.Write(Get("MSH", 10));
            writer.Write("|");
            writer.Write(Get("MSH", 11));
            writer.Write("|");
            writer.Write('\r');

            writer.Write("MSA|AA|");
            // The acknowledgment code is AA, and piece 9 is echoed, the same value written into
            // the header above.
            writer.Write( Get("MSH", 9));
            writer.Write("|Message Received Successfully|");
            writer.Write('\r');
            writer.Write('\x1C');
            writer.Write('\r');
            writer.Flush();
            // The flush above is required, or bytes still buffered in the writer would be missing
            // from this copy.
            byte[] buffer = new byte[stream.Length];
            stream.Position = 0;
            stream.Read(buffer, 0, (int)stream.Length);
            stream.Close();
            return buffer;


        }

        /// <summary>
        /// Reads XMLDOM, so ParseHL7DOM must have run. segmentIndex picks the nth Field with that
        /// name under Segments with that name, in document order. If a Map child's forigenCode
        /// equals the value after trimming and lowercasing both, its minedexCode is returned;
        /// otherwise the raw text comes back, or empty text when no such Field exists.
        /// </summary>
        public string GetValue(string segmentName, int segmentIndex, string fieldName)
        {
         
            XmlNodeList segmentFields = XMLDOM.DocumentElement.SelectNodes("Segment[@name=\"" + segmentName + "\"]/Field[@name=\"" + fieldName + "\"]");
            XmlNode fieldNode = segmentIndex < segmentFields.Count ? segmentFields[segmentIndex] : null;
            if (fieldNode != null)
            {
                string fieldValue = fieldNode.InnerText;
             
                XmlNodeList mapNodes = fieldNode.SelectNodes("Map");

                if (mapNodes != null && mapNodes.Count > 0)
                {
                    foreach (XmlElement mapNode in mapNodes)
                    {
                        if (mapNode.GetAttribute("forigenCode").Trim().ToLower() == fieldValue.Trim().ToLower())
                        {
                            return mapNode.GetAttribute("minedexCode");
                        }
                    }
                }
                return fieldValue;
            }
            return "";
        }
        /// <summary>
        /// The Map lookup is applied to the whole field before the component is split out.
        /// </summary>
        public string GetValue(string segmentName, int segmentIndex, string fieldName, int groupIndex)
        {
            return HL7.GetValue(GetValue(segmentName, segmentIndex, fieldName), groupIndex);
        }
        /// <summary>
        /// Unlike Get with a group, a groupIndex past the last component gives empty text here.
        /// </summary>
        public static string GetValue(string fieldValue, int groupIndex)
        {
            string[] values = fieldValue.Split(new char[] { '^' });
            if (values.Count() <= groupIndex)
            {
                return "";
            }
            return values[groupIndex];
        }





        /// <summary>
        /// Because Import appends, calling this on an instance that already holds a message maps
        /// both messages together.
        /// </summary>
        public void ParseHL7DOM(string message, XmlDocument translationDOM)
        {
            
            this.Import(message);
            this.ParseHL7DOM(translationDOM);
           
        }
        /// <summary>
        /// The base schema is read from MinedexHL7.xml in the application directory on every call,
        /// and XMLDOM is rebuilt from scratch.
        /// </summary>
        public void ParseHL7DOM(XmlDocument translationDOM)
        {
         

            XmlDocument schemaDOM = new XmlDocument();

            schemaDOM.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MinedexHL7.xml"));





            this.XMLDOM.LoadXml("<HL7Message/>");
            foreach (KeyValuePair<string, string[]> segment in this._segments)
            {
                string segmentType = segment.Key;
                string[] segmentFields = segment.Value;
                // Segment types with no schema entry are left out of XMLDOM.
                XmlNode schemaNode = schemaDOM.DocumentElement.SelectSingleNode("Segment[@name='" + segmentType + "']");
                if (schemaNode == null)
                {
                    continue;
                }
                if (schemaNode.ChildNodes != null)
                {
                    for (int i = 0; i < schemaNode.ChildNodes.Count; i++)
                    {
                       

                        XmlElement hl7Node = null;
                        XmlNode schemaChildNode = schemaNode.ChildNodes[i];
                        // A schema field's seq is its piece number in the split line. A field with
                        // the same segment and name in translationDOM overrides that seq and
                        // supplies the Map elements copied below: schema seq 3 with translation
                        // seq 5 reads piece 5.
                        int index = Convert.ToInt32(schemaChildNode.Attributes["seq"].InnerText);
                        if ((hl7Node = (XmlElement)translationDOM.DocumentElement.SelectSingleNode("Segment[@name=\"" + segmentType + "\"]/Field[@name=\"" + schemaChildNode.Attributes["name"].InnerText + "\"]")) != null)
                        {
                            index = Convert.ToInt32(translationDOM.DocumentElement.SelectSingleNode("Segment[@name=\"" + segmentType + "\"]/Field[@name=\"" + schemaChildNode.Attributes["name"].InnerText + "\"]").Attributes["seq"].InnerText);
                        }
                        // A field beyond the end of this occurrence is empty. Assigning
                        // InnerText replaces all children, including Map nodes appended for an
                        // earlier occurrence. The Maps below are then added again for this
                        // occurrence only.
                        schemaChildNode.InnerText = index < segmentFields.Count() ? segmentFields[index] : "";
                        if (hl7Node != null)
                        {
                            XmlNodeList mapNodes = hl7Node.SelectNodes("Map");
                            if (mapNodes != null && mapNodes.Count > 0)
                            {
                                foreach (XmlNode mapNode in mapNodes)
                                {
                                    schemaChildNode.AppendChild(schemaChildNode.OwnerDocument.ImportNode(mapNode, true));
                                }
                            }
                        }
                    }


                }
                // The schema node is reused for every occurrence of its type, so this deep copy is
                // what keeps the current occurrence's values once the next occurrence overwrites
                // them.
                XMLDOM.DocumentElement.AppendChild(XMLDOM.ImportNode(schemaNode, true));

            }
        }
        /// <summary>
        /// Emits only the segments the target schema names, in XMLDOM order, each followed by the
        /// segments its include chain pulls in. Lines end with Environment.NewLine via AppendLine,
        /// not CR.
        /// </summary>
        public string Transform(XmlDocument targetSchema)
        {
            StringBuilder strHL7s = new System.Text.StringBuilder();
            XmlDocument messageDOM = new XmlDocument();
            messageDOM.LoadXml("<HL7Message/>");
            XmlDocument schemaDOM = new XmlDocument();
            schemaDOM.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MinedexHL7.xml"));
            List<XmlNode> docNodes = new List<XmlNode>();

            foreach (XmlNode node in this.XMLDOM.DocumentElement.ChildNodes)
            {
                if (targetSchema.DocumentElement.SelectSingleNode("Segment[@name='" + node.Attributes["name"].InnerText + "']") != null)
                {
                    foreach (XmlNode populatedNode in Populate(this.XMLDOM, node, targetSchema, targetSchema.DocumentElement.SelectSingleNode("Segment[@name=\"" + node.Attributes["name"].InnerText + "\"]")))
                    {
                        // Populate fills the target schema's own nodes, so a copy keeps this
                        // segment's values when the same segment comes again.
                        docNodes.Add(populatedNode.CloneNode(true));
                    }
                }
            }
            foreach (XmlNode segmentElement in docNodes)
            {
                strHL7s.Append(segmentElement.Attributes["name"].InnerText);
                // The field count is the length attribute, or else the child count. Each position
                // gets a leading '|' and the text of the Field whose seq equals it, or nothing:
                // length 3 with a at seq 1 and c at seq 3 yields XYZ|a||c.
                int maxLegth = segmentElement.Attributes["length"] != null ? Convert.ToInt32(segmentElement.Attributes["length"].InnerText) : segmentElement.ChildNodes.Count;
                for (int iElementCount = 1; iElementCount <= maxLegth; iElementCount++)
                {

                    strHL7s.Append("|");
                    if (segmentElement.SelectSingleNode("Field[@seq = '" + iElementCount.ToString() + "']") != null)
                    {
                        strHL7s.Append(segmentElement.SelectSingleNode("Field[@seq = '" + iElementCount.ToString() + "']").InnerText);
                    }
                }
                strHL7s.AppendLine();
            }
            return strHL7s.ToString();
        }
        /// <summary>
        /// Fills each Field of the target schema segment in place. Its source segment comes from
        /// the field's segment attribute, or else from the schema segment's own name, and the value
        /// is matched by Field name. A source segment or field missing from dataDOM makes the
        /// InnerText access throw. The result lists the schema segment first, then the segments
        /// from its include attribute.
        /// </summary>
        public List<XmlNode> Populate(XmlDocument dataDOM, XmlNode dataNode, XmlDocument schemaDOM, XmlNode schemaNode)
        {
            List<XmlNode> importNodes = new List<XmlNode>();
            foreach (XmlNode xNode in schemaNode.ChildNodes)
            {
                string segmentName = xNode.Attributes["segment"] != null ? xNode.Attributes["segment"].InnerText : schemaNode.Attributes["name"].InnerText;

                // A source segment other than dataNode is always read from its first occurrence in
                // dataDOM.
                XmlNode dNode = (dataNode.Attributes["name"].InnerText == segmentName) ? dataNode : dataDOM.DocumentElement.SelectSingleNode("Segment[@name=\"" + segmentName + "\"]");
                xNode.InnerText = dNode.SelectSingleNode("Field[@name=\"" + xNode.Attributes["name"].InnerText + "\"]").InnerText;
            }

            importNodes.Add(schemaNode);

            if (schemaNode.Attributes["include"] != null)
            {
                string strSegment = schemaNode.Attributes["include"].InnerText;
                // The included segment is filled against the same dataNode, so its fields resolve
                // to this occurrence only when their source name matches dataNode's.
                foreach (XmlNode includedNode in Populate(dataDOM, dataNode, schemaDOM, schemaDOM.DocumentElement.SelectSingleNode("Segment[@name=\"" + strSegment + "\"]")))
                {
                    importNodes.Add(includedNode);
                }
            }
            return importNodes;
        }
  
   }
}
