// Stand-in for the outside agsXMPP library, which no package registry serves: the roster item,
// service discovery, vCard and private storage payloads.
using System.Xml.Linq;
using agsXMPP.protocol.client;

namespace agsXMPP.protocol.iq.roster
{
    /// <summary>
    /// These payload wrappers read the attributes and child tags of the element they hold.
    /// DiscoInfo collects the identities and features that the connection hashes into its presence
    /// and returns to disco#info requests.
    /// </summary>
    public class RosterItem : Element
    {
        public RosterItem(XElement node) : base(node)
        {
        }

        public Jid Jid
        {
            get { return new Jid(GetAttribute("jid")); }
        }

        public string Name
        {
            get { return GetAttribute("name"); }
        }
    }
}

namespace agsXMPP.protocol.iq.disco
{
    public class DiscoIdentity : Element
    {
        public DiscoIdentity(string type, string name, string category) : base("identity", DiscoInfo.Namespace)
        {
            SetAttribute("category", category);
            SetAttribute("type", type);
            SetAttribute("name", name);
        }
    }

    public class DiscoFeature : Element
    {
        public DiscoFeature(string var) : base("feature", DiscoInfo.Namespace)
        {
            SetAttribute("var", var);
        }
    }

    /// <summary>
    /// What this client tells others that ask for its disco#info.
    /// </summary>
    public class DiscoInfo : Element
    {
        public const string Namespace = "http://jabber.org/protocol/disco#info";

        public DiscoInfo() : base("query", Namespace)
        {
        }

        public void AddIdentity(DiscoIdentity identity)
        {
            Node.Add(identity.Node);
        }

        public void AddFeature(DiscoFeature feature)
        {
            Node.Add(feature.Node);
        }
    }
}

namespace agsXMPP.protocol.iq.vcard
{
    public class Vcard : Element
    {
        public Vcard(XElement node) : base(node)
        {
        }

        public string Fullname { get { return GetTag("FN"); } }
        public string Nickname { get { return GetTag("NICKNAME"); } }
        public string Description { get { return GetTag("DESC"); } }

        public Element Photo
        {
            get
            {
                XElement photo = Node.Element(Node.Name.Namespace + "PHOTO");
                return photo == null ? null : new Element(photo);
            }
        }
    }
}

namespace agsXMPP.protocol.iq.@private
{
    public class Private : Element
    {
        public Private(XElement node) : base(node)
        {
        }

        /// <summary>
        /// The bookmarks stored in (or asked for from) private XML storage.
        /// </summary>
        public extensions.bookmarks.Storage Storage
        {
            get { return FirstChild as extensions.bookmarks.Storage; }
            set { Node.RemoveNodes(); Node.Add(value.Node); }
        }
    }

    public class PrivateIq : IQ
    {
        public PrivateIq(IqType type) : base(type)
        {
            Node.Add(new XElement(XName.Get("query", "jabber:iq:private")));
        }

        public new Private Query
        {
            get { return (Private)base.Query; }
        }
    }
}

namespace agsXMPP.protocol.extensions.bookmarks
{
    public class Storage : Element
    {
        public Storage(XElement node) : base(node)
        {
        }

        public Storage() : base("storage", "storage:bookmarks")
        {
        }

        public Conference[] GetConferences()
        {
            System.Collections.Generic.List<Conference> conferences = new System.Collections.Generic.List<Conference>();
            foreach (XElement conference in Node.Elements(Node.Name.Namespace + "conference"))
                conferences.Add(new Conference(conference));
            return conferences.ToArray();
        }
    }

    public class Conference : Element
    {
        public Conference(XElement node) : base(node)
        {
        }

        public Jid Jid { get { return new Jid(GetAttribute("jid")); } }
        public string Name { get { return GetAttribute("name"); } }
        public string Nickname { get { return GetTag("nick"); } }
        public bool AutoJoin { get { string a = GetAttribute("autojoin"); return a == "true" || a == "1"; } }
    }
}
