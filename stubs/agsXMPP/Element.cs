// Stand-in for the outside agsXMPP library, which no package registry serves: the XML element that
// every stanza and extension is built on, kept as a System.Xml.Linq element.
using System.Linq;
using System.Xml.Linq;

namespace agsXMPP
{
    public class Element
    {
        public XElement Node { get; private set; }

        public Element(XElement node)
        {
            Node = node;
        }

        public Element(string name, string ns) : this(new XElement(XName.Get(name, ns)))
        {
        }

        public bool HasChildElements
        {
            get { return Node.HasElements; }
        }

        public Element FirstChild
        {
            get { return Node.HasElements ? Wrap(Node.Elements().First()) : null; }
        }

        public string InnerXml
        {
            get { return string.Concat(Node.Nodes().Select(n => n.ToString(SaveOptions.DisableFormatting))); }
        }

        public override string ToString()
        {
            return Node.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// The typed class of a known extension element, else a plain Element.
        /// </summary>
        public static Element Wrap(XElement node)
        {
            switch (node.Name.NamespaceName)
            {
                case "jabber:iq:private": return new protocol.iq.@private.Private(node);
                case "storage:bookmarks": return new protocol.extensions.bookmarks.Storage(node);
                case "vcard-temp": return new protocol.iq.vcard.Vcard(node);
                default: return new Element(node);
            }
        }

        protected string GetTag(string name)
        {
            XElement child = Node.Element(Node.Name.Namespace + name);
            return child == null ? null : child.Value;
        }

        protected void SetTag(string name, string value)
        {
            Node.SetElementValue(Node.Name.Namespace + name, value);
        }

        protected string GetAttribute(string name)
        {
            return (string)Node.Attribute(name);
        }

        protected void SetAttribute(string name, object value)
        {
            Node.SetAttributeValue(name, value == null ? null : value.ToString());
        }
    }
}
