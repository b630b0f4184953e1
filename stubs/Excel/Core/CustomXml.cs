// Stand-in for the Office core interop types (Microsoft.Office.Core) the add-in uses: MsoTriState and
// the workbook's custom XML parts, held in memory and queried with System.Xml.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoFalse = 0, msoCTrue = 1, msoTrue = -1 }

    /// <summary>The custom XML parts of a workbook.</summary>
    public class CustomXMLParts : IEnumerable
    {
        internal readonly List<CustomXMLPart> Parts = new List<CustomXMLPart>();

        public int Count => Parts.Count;

        /// <summary>Adds a part parsed from the given XML (an empty string gives an empty part).</summary>
        public CustomXMLPart Add(string XML = "", object SchemaCollection = null)
        {
            var part = new CustomXMLPart(this, XML);
            Parts.Add(part);
            return part;
        }

        /// <summary>Enumerates a copy, so a part may delete itself while the caller walks the parts.</summary>
        public IEnumerator GetEnumerator() => Parts.ToList().GetEnumerator();
    }

    public class CustomXMLPart
    {
        private readonly CustomXMLParts owner;
        private readonly XmlDocument document = new XmlDocument();

        internal CustomXMLPart(CustomXMLParts owner, string xml)
        {
            this.owner = owner;
            if (!string.IsNullOrEmpty(xml))
            {
                document.LoadXml(xml);
            }
        }

        /// <summary>Parts added by the add-in are never built in.</summary>
        public bool BuiltIn => false;

        public string XML => document.DocumentElement?.OuterXml ?? string.Empty;

        public void Delete() => owner.Parts.Remove(this);

        public CustomXMLNode SelectSingleNode(string XPath)
        {
            var node = document.SelectSingleNode(XPath);
            return node == null ? null : new CustomXMLNode(node);
        }

        public CustomXMLNodes SelectNodes(string XPath) => new CustomXMLNodes(document.SelectNodes(XPath).Cast<XmlNode>());
    }

    public class CustomXMLNodes : IEnumerable
    {
        private readonly List<CustomXMLNode> nodes;

        internal CustomXMLNodes(IEnumerable<XmlNode> nodes)
        {
            this.nodes = nodes.Select(n => new CustomXMLNode(n)).ToList();
        }

        public int Count => nodes.Count;

        public IEnumerator GetEnumerator() => nodes.GetEnumerator();
    }

    public class CustomXMLNode
    {
        private readonly XmlNode node;

        internal CustomXMLNode(XmlNode node)
        {
            this.node = node;
        }

        public string BaseName => node.LocalName;

        public CustomXMLNodes ChildNodes => new CustomXMLNodes(node.ChildNodes.Cast<XmlNode>());

        public string NodeValue => node.Value;

        public string Text => node.InnerText;

        public string XML => node.OuterXml;
    }
}
